/*
 * Tests data-loader helpers: finding the first bar whose date falls in a filter window, mapping
 * exchange names to indexes, spotting restricted data feeds, converting resolutions and releasing
 * lookup keys. It also runs the create and release steps of request handlers and loader hosts,
 * allocated with the module's own allocator and zeroed before use.
 */
using System;
using PowerLanguage;
using PowerLanguage.PLDataLoader.Native;
using PowerLanguage.PLDataLoader.o;
using Xunit;

public unsafe class DataLoaderTests
{
	[Fact]
	public void FindsTheFirstBarInTheDateRange()
	{
		BarBufferHandle buffer;
		Module1.AllocBarBuffer(&buffer, 4);
		ITS_DataSeriesBuffer.SBar* bars = Module1.GetBarBuffer(&buffer);
		for (int i = 0; i < 4; i++)
		{
			// Bar i is dated January 1 + 2i, so the four bars fall on the 1st, 3rd, 5th and 7th.
			Module1.SetDateFromDateTime((tsDateTime.SDateTime*)(bars + i), new DateTime(2024, 1, 1 + i * 2));
		}
		data_filter filter;
		Module1.SetDateFromDateTime(&filter.From, new DateTime(2024, 1, 4));
		Module1.SetDateFromDateTime(&filter.To, new DateTime(2024, 1, 5));
		// The window from January 4 to January 5 first holds the bar dated the 5th, at index 2.
		Assert.Equal((long)(bars + 2), Module1.FindBarMatch(bars, bars + 4, filter));
		Module1.SetDateFromDateTime(&filter.To, new DateTime(2024, 1, 4));
		// A window of only January 4 holds no bar, so the search returns the end pointer.
		Assert.Equal((long)(bars + 4), Module1.FindBarMatch(bars, bars + 4, filter));
		Module1.FreeBarBuffer(&buffer);
	}

	[Fact]
	public void LooksUpExchangesAndDataFeeds()
	{
		CSymbolStorageImpl storage;
		Module1.InitSymbolStorage(&storage);
		// Unknown names such as "NOWHERE" get the same nonzero index as "UNDEF", distinct from a
		// known exchange.
		int cme = Module1.LookupExchangeIndex(&storage, "CME");
		int undefined = Module1.LookupExchangeIndex(&storage, "UNDEF");
		Assert.NotEqual(0, cme);
		Assert.NotEqual(0, undefined);
		Assert.NotEqual(cme, undefined);
		Assert.Equal(undefined, Module1.LookupExchangeIndex(&storage, "NOWHERE"));
		Assert.Null(Module1.GetGcHandleTarget(&storage.Callback));

		Assert.False(Module1.IsRestrictedDataFeed(new InstrumentDataRequest { DataFeed = "Free Quotes" }));
		Assert.False(Module1.IsRestrictedDataFeed(new InstrumentDataRequest { DataFeed = "ASCII Mapping" }));
		Assert.False(Module1.IsRestrictedDataFeed(new InstrumentDataRequest { DataFeed = "Quik" }));
		// The match is case-sensitive: the listed feed names are unrestricted, but a lower-case
		// "free quotes" counts as restricted.
		Assert.True(Module1.IsRestrictedDataFeed(new InstrumentDataRequest { DataFeed = "free quotes" }));
		Assert.Equal(3, (int)Module1.ToResolutionEnum(EResolution.Day));

		by_df_and_name_and_category key;
		Module1.InitDataFeed(&key.DataFeedAndName.DataFeed, "Quik");
		Module1.InitBstr(&key.DataFeedAndName.Name);
		Module1.AssignBstr(&key.DataFeedAndName.Name, "ESZ4");
		// Releasing the key sets both string handles back to zero.
		Module1.ReleaseDfNameCategory(&key);
		Assert.Equal(0L, *(long*)&key.DataFeedAndName.DataFeed);
		Assert.Equal(0L, *(long*)&key.DataFeedAndName.Name);
	}

	private static CRequestHandlerImpl* NewHandler()
	{
		CRequestHandlerImpl* handler = (CRequestHandlerImpl*)Module1.@new((ulong)sizeof(CRequestHandlerImpl));
		*handler = default;
		return handler;
	}

	[Fact]
	public void RunsTheRequestHandlerAndHostLifecycle()
	{
		CRequestHandlerImpl* handler = NewHandler();
		boost.HandlerHolder holder, other;
		*(long*)&holder = (long)handler;
		Assert.True(Module1.GetHandlerPointer(&holder) == handler);
		// With no owner slot passed, nothing is recorded and Owner stays zero.
		Module1.ReleaseHandlerIfPresent(&holder, handler, null);
		Assert.Equal(0L, *(long*)&handler->Owner);
		Module1.ReleaseHandlerIfPresent(&holder, handler, &handler->Owner);
		// Owner already holds the first holder's address, and the second holder's call leaves it
		// unchanged.
		Module1.ReleaseHandlerIfPresent(&other, handler, &handler->Owner);
		Assert.Equal((long)&holder, *(long*)&handler->Owner);

		// With flag 0 the handler is returned and its Owner cleared, and the test still reads it
		// afterwards; the call with flag 1 is its last use.
		Assert.True(Module1.ReleaseRequestHandler(handler, 0) == handler);
		Assert.Equal(0L, *(long*)&handler->Owner);
		Module1.ReleaseRequestHandler(handler, 1);
		// A null handler is accepted.
		Module1.DestroyRequestHandler(null);
		Module1.DestroyRequestHandler(NewHandler());

		CDataLoaderHost* host = (CDataLoaderHost*)Module1.@new((ulong)sizeof(CDataLoaderHost));
		*(long*)&host->Handler = (long)NewHandler();
		// With flag 0 the host is returned and its handler pointer cleared; the call with flag 1
		// is the last use of the host.
		Assert.True(Module1.DeleteDataLoaderHost(host, 0) == host);
		Assert.Equal(0L, *(long*)&host->Handler);
		Module1.DeleteDataLoaderHost(host, 1);
	}
}
