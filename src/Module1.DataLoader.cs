/*
 * Finds the first bar in a date range, tears down request-handler links, and sets up the symbol
 * storage. InitSymbolStorage runs the lock, exchange-table, symbol-container and callback stages
 * in that order. FindExchangeIndex then reads the exchange table under the lock that the first
 * stage creates.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Runtime.InteropServices;
using PowerLanguage.PLDataLoader.Native;

internal static unsafe partial class Module1
{
	/// <summary>
	/// Walks bars from _First up to _Last and returns the address of the first bar whose date
	/// passes IsWithinRange. If no bar passes, it returns _Last, and an empty range returns at
	/// once.
	/// </summary>
	internal static long FindBarMatchCore(ITS_DataSeriesBuffer.SBar* _First, ITS_DataSeriesBuffer.SBar* _Last, PowerLanguage.PLDataLoader.o.data_filter _Pred)
	{
		// A bar begins with its date.
		while (_First != _Last && !IsWithinRange((tsDateTime.SDateTime*)_First, &_Pred.From, &_Pred.To))
		{
			_First++;
		}
		return (long)_First;
	}

	internal static void DestructRequestHandler(CRequestHandlerImpl* handler)
	{
		*(long*)&handler->Owner = 0L;
	}

	internal static void DestroyHostHandler(CDataLoaderHost* host)
	{
		// The handler is destroyed before its slot is zeroed, because GetHandlerPointer reads that
		// slot.
		DestroyRequestHandler(GetHandlerPointer(&host->Handler));
		*(long*)&host->Handler = 0L;
	}

	/// <summary>The first owner is kept; a reference that already has one is left as it is.</summary>
	internal static void AttachRequestHandler(boost.RequestHandlerRef* pe, boost.HandlerHolder* ppx, CRequestHandlerImpl* py)
	{
		if (*(long*)pe == 0L)
		{
			*(long*)pe = (long)ppx;
		}
	}

	internal static void ReleaseDfName(by_df_and_name* self)
	{
		FreeBstr(&self->Name);
		ReleaseDataFeed(&self->DataFeed);
	}

	internal static void InitSymbolStorageLock(CSymbolStorageImpl* self)
	{
		InitializeCriticalSection((_RTL_CRITICAL_SECTION*)&self->Lock);
	}

	/// <summary>The exchange table: exchanges.txt beside the library, one name a line, indexed from 1.</summary>
	internal static void LoadExchangeTable(CSymbolStorageImpl* self)
	{
		string[] names = File.ReadAllLines(Path.Combine(AppContext.BaseDirectory, "exchanges.txt"));
		// The first line maps to 1, so 0 stays free to mean "not found". A duplicate name makes
		// ToDictionary throw.
		Dictionary<string, int> exchanges = names.Select((name, index) => (name, index)).ToDictionary(entry => entry.name, entry => entry.index + 1);
		// The GCHandle keeps the dictionary alive while only its address is stored.
		self->Exchanges = (long)GCHandle.ToIntPtr(GCHandle.Alloc(exchanges));
	}

	/// <summary>The symbols start as an empty container.</summary>
	internal static void InitSymbolContainer(CSymbolStorageImpl* self)
	{
		self->Symbols = default;
	}

	internal static void InitSymbolCallback(CSymbolStorageImpl* self)
	{
		AllocGcHandle(&self->Callback);
	}

	internal static int FindExchangeIndex(CSymbolStorageImpl* self, string exchange)
	{
		CritSecHelper.Guard guard;
		EnterHelperSection(&guard, &self->Lock);
		try
		{
			// GetValueOrDefault gives 0 for an unknown exchange. The finally block releases the
			// lock even when the lookup throws.
			return ((Dictionary<string, int>)GCHandle.FromIntPtr((nint)self->Exchanges).Target).GetValueOrDefault(exchange);
		}
		finally
		{
			LeaveHelperSection(&guard);
		}
	}
}
