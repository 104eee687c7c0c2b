/*
 * Drives the alert plumbing through raw pointers. Alerts are ordered maps from BSTR keys to
 * VARIANT values: they are built, copied, iterated and raised through a generator, and what was
 * raised is read back from Module1.ReceivedAlerts. A second test exercises the shared and weak
 * count helpers and the copy and dispose routines for bound-argument storage and exception
 * objects. A third releases reference-counted LocalRPC handles. Fields are written at fixed byte
 * offsets (a variant's type tag at 0, its value at 8), so the tests depend on those layouts.
 */
using System.Collections.Generic;
using ITS_MessageCenter.alerts_sender;
using Xunit;

public unsafe class AlertTests
{
	/// <summary>
	/// Builds a key/value pair from a BSTR key and a VT_I4 variant and inserts it into the alert's
	/// tree. Afterwards it frees the key and the pair's leading BSTR, reached by casting the pair
	/// to BstrWrapper.
	/// </summary>
	private static void AddField(CAlertObj* alert, string name, int value)
	{
		BstrWrapper key;
		Module1.InitBstr(&key);
		Module1.AssignBstr(&key, name);
		_variant_t number;
		// After init, the tag at offset 0 is set to VT_I4 and the int is written at offset 8,
		// where a VARIANT keeps its value.
		Module1.InitVariant(&number);
		*(ushort*)&number = Module1.VT_I4;
		*(int*)((byte*)&number + 8) = value;
		std.BstrValue pair;
		Module1.InitBstrVariantPair(&pair, &key, &number);
		std.BstrMapIterator inserted;
		// default is passed as the position hint; the position written to inserted is not used.
		Module1.InsertBstrPair((std.BstrTree*)alert, &inserted, default, &pair);
		Module1.FreeBstr(&key);
		Module1.FreeBstr((BstrWrapper*)&pair);
	}

	[Fact]
	public void RaisesAlertsWithTheirFields()
	{
		CAlertGenerator generator;
		Module1.CreateAlertGenerator(&generator);
		// Both alerts start zeroed before fields are added.
		CAlertObj alert = default, copy = default;
		AddField(&alert, "Volume", 200);
		AddField(&alert, "Bars", 3);
		AddField(&alert, "Bars", 4);
		Module1.AssignAlert(&copy, &alert);
		// Disposing the source after the copy checks that copy stands on its own; a disposed
		// alert's first word is expected to be zero.
		Module1.DisposeAlert(&alert);
		Assert.Equal(0L, *(long*)&alert);

		BstrWrapper key;
		Module1.InitBstr(&key);
		Module1.AssignBstr(&key, "Volume");
		std.BstrMapIterator found;
		// Find lands on Volume. Keys are ordered, so one step back reaches Bars and one step
		// forward returns to Volume. The value sits 8 bytes after the key in the node slot.
		Module1.FindBstrKey((std.BstrTree*)&copy, &found, &key);
		Assert.Equal(200, Module1.VariantValue((tagVARIANT*)((byte*)Module1.TreeIteratorSlot(&found) + 8)));
		Module1.DecrementIterator((std.BstrSetIterator*)&found);
		Assert.Equal("Bars", Module1.BstrText(Module1.AsBstr(Module1.TreeIteratorSlot(&found))));
		Module1.IncrementIterator(&found);
		Assert.Equal("Volume", Module1.BstrText(Module1.AsBstr(Module1.TreeIteratorSlot(&found))));
		Module1.FreeBstr(&key);

		// Holding the list's lock while raising keeps before and before + 1 pointing at this
		// test's two entries, as long as other writers take the same lock.
		lock (Module1.ReceivedAlerts)
		{
			int before = Module1.ReceivedAlerts.Count;
			Module1.RaiseAlert(&generator, &copy);
			// A sink whose first word points at a local dispatch value is also raised; the list is
			// expected to record that pointer as a long, not as a field list.
			long dispatch = 1;
			SinkHandle sink;
			*(long*)&sink = (long)&dispatch;
			Module1.RaiseAlert(&generator, &sink);
			var fields = (List<KeyValuePair<string, object>>)Module1.ReceivedAlerts[before];
			// Fields come back sorted by key, and Bars keeps its first value, 3.
			Assert.Equal(new[] { new KeyValuePair<string, object>("Bars", 3), new KeyValuePair<string, object>("Volume", 200) }, fields);
			Assert.Equal((long)&dispatch, Module1.ReceivedAlerts[before + 1]);
		}
		Module1.DisposeMap(Module1.AlertAsMap(&copy));
		Module1.DisposeAlertGenerator(&generator);

		Module1.CreateAlertGenerator(&generator);
		// With flag 0, release is expected to return the same pointer. Flag 1 and
		// DestroyAlertGenerator are used only on generators allocated with Module1.@new(8).
		Assert.True(Module1.ReleaseAlertGenerator(&generator, 0) == &generator);
		CAlertGenerator* owned = (CAlertGenerator*)Module1.@new(8);
		Module1.CreateAlertGenerator(owned);
		Module1.ReleaseAlertGenerator(owned, 1);
		owned = (CAlertGenerator*)Module1.@new(8);
		Module1.CreateAlertGenerator(owned);
		Module1.DestroyAlertGenerator(owned);
		// Destroying null, and disposing a generator whose handle word is zeroed, must both
		// complete without error.
		Module1.DestroyAlertGenerator(null);
		*(long*)&generator = 0;
		Module1.DisposeAlertGenerator(&generator);
	}

	[Fact]
	public void SharesCountsAndCopiesBoundArguments()
	{
		// live counts one owner and expired counts none. Locking a weak count on live shares that
		// counter and raises it to 2; on expired the shared count stays null and the counter stays
		// 0.
		int* live = stackalloc int[] { 1 };
		int* expired = stackalloc int[] { 0 };
		boost.detail.weak_count weak;
		boost.detail.shared_count shared, other;
		*(long*)&weak = (long)live;
		Module1.InitSharedCountFromWeak(&shared, &weak, default);
		Assert.Equal((long)live, *(long*)&shared);
		Assert.Equal(2, *live);
		*(long*)&weak = (long)expired;
		Module1.InitSharedCountFromWeak(&other, &weak, default);
		Assert.True(Module1.IsSharedCountNull(&other));
		Assert.Equal(0, *expired);
		// Swap exchanges the counter pointers, leaving shared null and other holding live.
		Module1.SwapSharedCount(&shared, &other);
		Assert.Equal((long)live, *(long*)&other);
		Assert.True(Module1.IsSharedCountNull(&shared));

		// An ry block keeps a VARIANT at offset 8. A BSTR placed there is copied, and the copy's
		// tag is expected to be back at VT_EMPTY (0) after disposal.
		boost._bi.ry bound = default, copy = default;
		*(ushort*)((byte*)&bound + 8) = Module1.VT_BSTR;
		*(char**)((byte*)&bound + 16) = Module1.SysAllocString("bound");
		Module1.CopyRyBlock(&copy, &bound);
		Assert.Equal("bound", Module1.VariantValue((tagVARIANT*)((byte*)&copy + 8)));
		Module1.DisposeBoundStorage(&bound);
		Module1.DisposeBoundStorage(&copy);
		Assert.Equal(0, *(ushort*)((byte*)&copy + 8));

		boost._bi.rs storage = default, storageCopy = default;
		*(long*)&storage = 7;
		AddField((CAlertObj*)((long*)&storage + 1), "Field", 1);
		Module1.CopyRsBlock(&storageCopy, &storage);
		Assert.Equal(7L, *(long*)&storageCopy);
		Assert.Equal(1L, ((long*)&storageCopy)[2]);
		Module1.DisposeMap((std.rg*)((long*)&storage + 1));
		Module1.DisposeMap((std.rg*)((long*)&storageCopy + 1));

		// source's first word points at an int counter of 1, and its int at index 6 is 42.
		// Assignment is expected to raise the counter to 2 and carry 42 across.
		int* data = (int*)Module1.@new(4);
		*data = 1;
		boost.exception source = default, target = default;
		*(long*)&source = (long)data;
		((int*)&source)[6] = 42;
		Module1.AssignBoostException(&target, &source);
		Assert.Equal(2, *data);
		Assert.Equal(42, ((int*)&target)[6]);

		// The runtime_error gets a malloc'd pointer and a set flag byte at offset 8; disposal is
		// expected to zero the pointer.
		std.runtime_error error;
		*(void**)&error = Module1.malloc(8);
		*((byte*)&error + 8) = 1;
		Module1.DisposeRuntimeError(&error);
		Assert.Equal(0L, *(long*)&error);
	}

	[Fact]
	public void ReleasesLocalRpcObjects()
	{
		BugSlayerUtil.BugSlayerClient client;
		// With null as the first argument, the only check is that CurrentBugSlayerClient then
		// points at client.
		Module1.SetBugSlayerClient(null, &client);
		Assert.True(Module1.CurrentBugSlayerClient == &client);

		// One int counter of 4 backs every handle below. Releasing ug takes it to 3, and the
		// thread and tw releases take it to 1. Each released handle's word is expected to be zero.
		int* counted = (int*)Module1.@new(4);
		*counted = 4;
		LocalRPC.ug.uh ug;
		*(long*)&ug = (long)counted;
		Module1.ReleaseUgHandle(&ug);
		Assert.Equal(3, *counted);
		LocalRPC.CActiveObject_thread thread;
		LocalRPC.tw tw;
		usersink_helper.details.SinkBuffer sink;
		*(long*)&thread = *(long*)&tw = *(long*)&sink = (long)counted;
		Module1.DisposeActiveThread(&thread);
		Module1.ReleaseTxFromTw(&tw);
		Assert.Equal(1, *counted);
		Assert.Equal(0L, *(long*)&thread | *(long*)&tw);
		Module1.ReleaseUserSink(&sink);
		Assert.Equal(0L, *(long*)&sink);

		// rr blocks are 40 bytes from Module1.@new and are zeroed. Destroying with flag 0 is
		// expected to return the same pointer; flag 1 is used for the last call on that block.
		boost._bi.rr* bound = (boost._bi.rr*)Module1.@new(40);
		*bound = default;
		std.vb holder;
		Module1.StoreVbPointer(&holder, bound);
		Module1.ReleaseVbHandle(&holder);
		bound = (boost._bi.rr*)Module1.@new(40);
		*bound = default;
		Assert.True(Module1.DestroyRrHandle(bound, 0) == bound);
		Module1.DestroyRrHandle(bound, 1);
	}
}
