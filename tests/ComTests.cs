/*
 * Checks the COM smart-pointer holders. Instances are created by CLSID and read through checked
 * getters, every getter on an empty holder raises a COMException, and sink cookies are registered,
 * detached and revoked. Holders are built in place from raw memory, and their first word is the
 * interface pointer.
 */
using System;
using System.Runtime.InteropServices;
using Xunit;

public unsafe class ComTests
{
	[Fact]
	public void CreatesHoldersAndChecksThem()
	{
		_GUID clsid;
		*(Guid*)&clsid = Guid.NewGuid();
		ComHandle table;
		NullableHandle storage;
		RequestHandle request;
		PriceSeriesRef series;
		Module1.CreateComInstance(&table, &clsid, null, 1);
		Module1.CreateQmStorageInstance(&storage, &clsid, null, 1);
		Module1.CreateRequestInstance(&request, &clsid, null, 1);
		Module1.InitComPointer(&series, &clsid, null, 1);
		Assert.True(Module1.GetItsTable(&table) != null);
		// The created storage object's first int reads 1.
		Assert.Equal(1, *(int*)Module1.GetQmStorageChecked(&storage));
		Assert.True(Module1.GetItsRequestChecked(&request) != null);
		Assert.True(Module1.GetComPointerOrThrow(&series) != null);
		Assert.True(Module1.HasComPointer(&series));

		_GUID none = default;
		_GUID* noClass = &none;
		ComHandle* failed = &table;
		Assert.Equal(unchecked((int)0x80040154), Assert.Throws<COMException>(() => Module1.CreateComInstance(failed, noClass, null, 1)).HResult);
		Assert.True(Module1.GetItsTable(&table) == null);

		VariantRef reference;
		// The request object yields an empty reference. An object created for VariantRef's IID is
		// held as it is, and its first int rises to 2 once wrapped.
		Module1.InitFromUr(&reference, (ATL.ur*)Module1.GetItsRequest(&request));
		Assert.False(Module1.HasValue(&reference));
		Guid iid = typeof(VariantRef).GUID;
		IUnknown* unknown;
		Module1.CoCreateInstance(&clsid, null, 1, &iid, (void**)&unknown);
		Module1.InitFromUr(&reference, (ATL.ur*)unknown);
		Assert.True(Module1.GetUnknownPointer(&reference) == unknown);
		Assert.Equal(2, *(int*)unknown);
	}

	[Fact]
	public void EmptyHoldersRaiseEPointer()
	{
		// holder points at a zero word, so every holder type below is empty. Each getter, and the
		// null checks called with flag 1, throws with HResult -2147467261.
		long empty = 0;
		void* holder = &empty;
		Action[] getters =
		{
			() => Module1.GetDataAccess((DataAccessRef*)holder),
			() => Module1.GetBufferData((BufferRef*)holder),
			() => Module1.GetPriceVolumesBuffer((PriceVolumesRef*)holder),
			() => Module1.GetDataAccessTpo((TpoDataAccessRef*)holder),
			() => Module1.GetUnknownPointer((VariantRef*)holder),
			() => Module1.GetSeriesOrThrow((rq*)holder),
			() => Module1.GetSeriesManagerOrThrow((SeriesManagerRef*)holder),
			() => Module1.GetComPointerOrThrow((PriceSeriesRef*)holder),
			() => Module1.GetQmStorageChecked((NullableHandle*)holder),
			() => Module1.GetQmStorageNotifyChecked((QmStorageNotifyHandle*)holder),
			() => Module1.GetItsRequestChecked((RequestHandle*)holder),
			() => Module1.GetIRequestInfo((rp*)holder),
			() => Module1.GetIRequestRTInfo((za*)holder),
			() => Module1.GetBugSlayerOrThrow((ResetHandle*)holder),
			() => Module1.GetMessageCenterObject((MessageCenterRef*)holder),
			() => Module1.GetAlertFactory((AlertFactoryRef*)holder),
			() => Module1.GetAlertObjectOrThrow((AlertObjectRef*)holder),
			() => Module1.ExtractDispatch((SinkHandle*)holder),
			() => Module1.IsNullChecked((VariantRef*)holder, 1),
			() => Module1.IsNull((AlertFactoryRef*)holder, 1),
		};
		foreach (Action getter in getters)
		{
			Assert.Equal(-2147467261, Assert.Throws<COMException>(getter).HResult);
		}
		// With flag 0 the checks return instead of throwing: the empty reference is reported as
		// empty but not as null.
		Assert.False(Module1.IsNullChecked((VariantRef*)holder, 0));
		Assert.True(Module1.IsEmptyChecked((VariantRef*)holder, 0));
		// A null count pointer fails; otherwise one type info is reported.
		Assert.Equal(-2147467261, Module1.GetTypeInfoCount(null, null));
		uint count;
		Assert.Equal(0, Module1.GetTypeInfoCount(null, &count));
		Assert.Equal(1u, count);
	}

	[Fact]
	public void RegistersDetachesAndRevokesSinkCookies()
	{
		// Each registration of the same dispatch pointer gets a distinct nonzero cookie. Detach
		// returns the cookie and zeroes the holder. A re-wrapped cookie revokes once, and a second
		// revoke of it returns -2147024809.
		long dispatch = 1;
		ATL.SinkCookie first, second;
		Module1.InitSinkCookie(&first, (IDispatch*)&dispatch);
		Module1.InitSinkCookie(&second, (IDispatch*)&dispatch);
		uint cookie = *(uint*)&first;
		Assert.NotEqual(0u, cookie);
		Assert.NotEqual(cookie, *(uint*)&second);
		Assert.Equal(cookie, Module1.DetachSinkCookie(&first));
		Assert.Equal(0u, *(uint*)&first);
		Module1.DisposeSinkCookie(&first);
		Module1.InitSinkCookie(&first, cookie);
		Assert.Equal(0, Module1.RevokeSinkCookie(&first));
		Assert.Equal(-2147024809, Module1.RevokeInterfaceFromGlobal(cookie));
		// Disposing a live cookie zeroes it.
		Module1.DisposeSinkCookie(&second);
		Assert.Equal(0u, *(uint*)&second);
	}
}
