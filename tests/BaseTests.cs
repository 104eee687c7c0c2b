/*
 * Checks Module1's low-level helpers one area at a time. Covered are tick and bar status bit
 * decoding, day-number and tick-based date arithmetic, native buffer allocation and bounded
 * copies, and Win32-to-HRESULT mapping with overflow-checked unsigned math. Also covered are
 * reentrant critical sections, saved last-error values, GC-handle pinning of callbacks, open-mode
 * flag computation and one-way global flags. Each test writes raw memory through pointers and
 * compares the result with values built from DateTime, TimeSpan or literal constants, so the
 * expectations serve as worked examples of each helper's contract.
 */
using System;
using System.Runtime.InteropServices;
using System.Threading;
using PowerLanguage;
using Xunit;

public unsafe class BaseTests
{
	[Fact]
	public void DecodesTickAndBarStatus()
	{
		// Bit 16 marks ask and bit 17 marks bid. With both set (0x30000) ask wins, and with
		// neither the result is 0, ttsUnknown.
		Assert.Equal(ETickTradedSide.ttsAsk, Module1.DecodeTradedSide(0x10000));
		Assert.Equal(ETickTradedSide.ttsAsk, Module1.DecodeTradedSide(0x30000));
		Assert.Equal(ETickTradedSide.ttsBid, Module1.DecodeTradedSide(0x20000));
		Assert.Equal((ETickTradedSide)0, Module1.DecodeTradedSide(0));
		ETickTradedSideEx[] sides = { ETickTradedSideEx.ttseAtAsk, ETickTradedSideEx.ttseAtBid, ETickTradedSideEx.ttseAtOrAboveAsk, ETickTradedSideEx.ttseAtOrBelowBid, ETickTradedSideEx.ttseOutsideBidAsk };
		// Bits 11 to 15 (2048 shifted by 0 to 4) map in order to the five known sides. When
		// several bits are set the lowest wins (2048 | 32768 gives at-ask), and no bits give
		// ttseUnknown.
		for (int bit = 0; bit < 5; bit++)
		{
			Assert.Equal(sides[bit], Module1.DecodeTradedSideEx(2048u << bit));
		}
		Assert.Equal(ETickTradedSideEx.ttseAtAsk, Module1.DecodeTradedSideEx(2048u | 32768u));
		Assert.Equal(ETickTradedSideEx.ttseUnknown, Module1.DecodeTradedSideEx(0));
		// The raw flag is inverted: 0 gives in-progress, 1 gives close, and any other value, such
		// as 9, gives invalid.
		Assert.Equal((EBarState)1, Module1.DecodeBarState(0));
		Assert.Equal((EBarState)0, Module1.DecodeBarState(1));
		Assert.Equal(EBarState.bsInvalid, Module1.DecodeBarState(9));
	}

	[Fact]
	public void WorksWithDatesAndTimes()
	{
		tsDateTime.SDateTime date, from, to;
		// Day numbers count from the OLE epoch, so 2020-01-02 is day 43832. The struct's first
		// long holds DateTime ticks, and SetDayNumber moves the date while keeping 15:00.
		Module1.SetDateFromDateTime(&date, new DateTime(2020, 1, 2, 15, 0, 0));
		Assert.Equal(43832, Module1.GetDayNumber(&date));
		Assert.Equal(43832, Module1.GetOrdinalDay(&date));
		Module1.SetDayNumber(&date, 43831);
		Assert.Equal(new DateTime(2020, 1, 1, 15, 0, 0).Ticks, *(long*)&date);
		// The parts replace only the time of day; GetTimeOfDayTicks returns the ticks since
		// midnight.
		Module1.SetTimeFromParts(&date, 9, 30, 15, 250);
		Assert.Equal(new DateTime(2020, 1, 1, 9, 30, 15, 250).Ticks, *(long*)&date);
		Assert.Equal(new TimeSpan(0, 9, 30, 15, 250).Ticks, Module1.GetTimeOfDayTicks(&date, (long*)&date));
		// The 60 is overwritten by SetTimeOfDay(120), and the result of 00:02:00 shows the int is
		// read as seconds past midnight.
		Module1.SetSecondsOfDay(&date, 60);
		int time = 120;
		Module1.SetTimeOfDay(&date, &time);
		Assert.Equal(new DateTime(2020, 1, 1, 0, 2, 0).Ticks, *(long*)&date);

		ts.SNanoDT nano;
		// An OLE date round-trips through the nanosecond form to the same ticks, and day 44348
		// converts to 2021-06-01 (44197 on January 1 plus 151 days).
		double oleDate = new DateTime(2021, 6, 1, 12, 0, 0).ToOADate();
		Module1.ConvertOleDate(&nano, &oleDate);
		Module1.ConvertNanoToDate(&nano, &date);
		Assert.Equal(new DateTime(2021, 6, 1, 12, 0, 0).Ticks, *(long*)&date);
		Assert.Equal(new DateTime(2021, 6, 1), Module1.FromOADateSource(44348));

		Module1.SetDateFromDateTime(&from, new DateTime(2020, 1, 1));
		Module1.SetDateFromDateTime(&to, new DateTime(2020, 1, 2));
		// The range check includes both ends. date, still 2021-06-01 at noon, falls outside. The
		// greater and less comparisons are strict.
		Assert.True(Module1.IsWithinRange(&from, &from, &to));
		Assert.True(Module1.IsWithinRange(&to, &from, &to));
		Assert.False(Module1.IsWithinRange(&date, &from, &to));
		Assert.False(Module1.IsGreaterDate(&from, &to));
		Assert.False(Module1.IsGreaterDate(&from, &from));
		Assert.True(Module1.IsGreaterDate(&to, &from));
		Assert.True(Module1.IsLessDate(&from, &to));
		Assert.False(Module1.IsLessDate(&from, &from));
		// The long is stored unchanged as ticks.
		long ticks = 42;
		Module1.SetDateFromLong(&date, &ticks);
		Assert.Equal(42, *(long*)&date);

		// Gregorian rule: years divisible by 400 are leap, other years divisible by 100 are not,
		// and other years divisible by 4 are.
		Assert.True(Module1.IsLeapYear(2000));
		Assert.False(Module1.IsLeapYear(1900));
		Assert.True(Module1.IsLeapYear(2024));
		// For a valid date, IsValidDate also writes its OLE day number to days. February 29 fails
		// outside leap years, month 13 fails, and month lengths follow the calendar (April 30
		// days, August 31).
		int days = 0;
		tsDateTime.TDate valid = new tsDateTime.TDate { Year = 2024, Month = 2, Day = 29 };
		Assert.True(Module1.IsValidDate(&valid, &days));
		Assert.Equal((int)new DateTime(2024, 2, 29).ToOADate(), days);
		tsDateTime.TDate notLeap = new tsDateTime.TDate { Year = 2023, Month = 2, Day = 29 };
		tsDateTime.TDate badMonth = new tsDateTime.TDate { Year = 2023, Month = 13, Day = 1 };
		Assert.False(Module1.IsValidDate(&notLeap, &days));
		Assert.False(Module1.IsValidDate(&badMonth, &days));
		tsDateTime.TDate april = new tsDateTime.TDate { Year = 2023, Month = 4, Day = 31 };
		tsDateTime.TDate august = new tsDateTime.TDate { Year = 2023, Month = 8, Day = 31 };
		Assert.False(Module1.IsValidDate(&april, &days));
		Assert.True(Module1.IsValidDate(&august, &days));
		// Both bounds are inclusive: 5 is within 1..5, 6 is not.
		int low = 1, high = 5, value = 5;
		Assert.True(Module1.IsIntInRange(&value, &low, &high));
		value = 6;
		Assert.False(Module1.IsIntInRange(&value, &low, &high));
	}

	[Fact]
	public void AllocatesAndFreesNativeBuffers()
	{
		// SBar is 96 bytes, or 12 longs. Long 11 of the third bar is long 35 of the buffer (2 * 12
		// + 11), so the check shows bars are contiguous and start zeroed.
		PowerLanguage.PLDataLoader.o.BarBufferHandle bars;
		Module1.AllocBarBuffer(&bars, 3);
		ITS_DataSeriesBuffer.SBar* bar = Module1.GetBarBuffer(&bars);
		Assert.Equal(96, (int)((byte*)(bar + 1) - (byte*)bar));
		Assert.Equal(0L, ((long*)bar)[35]);
		((long*)(bar + 2))[11] = 7;
		Assert.Equal(7L, ((long*)bar)[35]);
		Module1.FreeBarBuffer(&bars);
		// TPO blocks are laid out 36 bytes apart.
		PowerLanguage.PLDataLoader.o.TpoBlockBufferHandle blocks;
		Module1.AllocTpoBlockBuffer(&blocks, 2);
		Assert.Equal(36, (int)((byte*)(Module1.GetTpoBlockBuffer(&blocks) + 1) - (byte*)Module1.GetTpoBlockBuffer(&blocks)));
		Module1.FreeTpoBlockBuffer(&blocks);
		// Writing byte 63 touches the last of the 64 requested bytes.
		byte* arena = (byte*)Module1.AllocateArena(64);
		arena[63] = 1;
		Module1.ReleaseArena(arena);

		byte* memory = (byte*)Module1.AllocMemory(16);
		for (byte i = 0; i < 16; i++)
		{
			memory[i] = i;
		}
		// Moving 8 bytes forward by 2 over overlapping memory yields 0,1,0,1,2,3, not a repeating
		// 0,1,0,1, so the source is read before it is overwritten.
		Module1.MemMoveSbyte((sbyte*)memory + 2, (sbyte*)memory, 8);
		Assert.Equal(new byte[] { 0, 1, 0, 1, 2, 3 }, new ReadOnlySpan<byte>(memory, 6).ToArray());
		Module1.FreeMemory(memory);

		char* wide = stackalloc char[4];
		char* text = stackalloc char[] { 'a', 'b', 'c', 'd' };
		// The destination count must cover the source. Four characters into 2 slots throws a
		// COMException with HResult -2147024809.
		Module1.CopyWCharsChecked(wide, 4, text, 4);
		Assert.Equal("abcd", new string(wide, 0, 4));
		Assert.Equal(-2147024809, Assert.Throws<COMException>(() => Module1.CopyWCharsChecked(wide, 2, text, 4)).HResult);
	}

	[Fact]
	public void MapsErrorCodesAndChecksArithmetic()
	{
		// Positive codes get the severity bit and facility 7, so 5 becomes 0x80070005. Zero stays
		// 0, and values that are already negative pass through unchanged.
		Assert.Equal(unchecked((int)0x80070005), Module1.HRESULT_FROM_WIN32(5));
		Assert.Equal(0, Module1.HRESULT_FROM_WIN32(0));
		Assert.Equal(-5, Module1.HRESULT_FROM_WIN32(unchecked((uint)-5)));
		// Code 80 is returned as is; 12, 34 and 5 each throw with the HResult shown.
		Assert.Equal(80, Module1.ThrowForErrorCode(80));
		Assert.Equal(-2147024882, Assert.Throws<COMException>(() => Module1.ThrowForErrorCode(12)).HResult);
		Assert.Equal(-2147024809, Assert.Throws<COMException>(() => Module1.ThrowForErrorCode(34)).HResult);
		Assert.Equal(-2147467259, Assert.Throws<COMException>(() => Module1.ThrowForErrorCode(5)).HResult);
		Assert.Equal(-2147024882, Assert.Throws<COMException>(() => Module1.ThrowOutOfMemory()).HResult);
		Assert.Equal(-2147467261, Assert.Throws<COMException>(() => Module1.ThrowIfFailed(-2147467261)).HResult);
		Module1.ThrowIfFailed(1);
		Assert.True(Module1.IsErrorCodeFatal(0x80004005));
		Assert.False(Module1.IsErrorCodeFatal(0));

		// On overflow the checked add and multiply return -2147024362 and leave result untouched
		// (still 9). On success they return 0 and store the value; 65535 * 65537 reaches exactly
		// uint.MaxValue.
		uint result = 9;
		Assert.Equal(-2147024362, Module1.TryAddUInt(uint.MaxValue, 2, &result));
		Assert.Equal(-2147024362, Module1.AddUInt32Checked(uint.MaxValue, 1, &result));
		Assert.Equal(-2147024362, Module1.AddUIntChecked(1, uint.MaxValue, &result));
		Assert.Equal(9u, result);
		Assert.Equal(0, Module1.AddUIntChecked(2, 3, &result));
		Assert.Equal(5u, result);
		Assert.Equal(-2147024362, Module1.TryMultiplyUInt(65536, 65536, &result));
		Assert.Equal(-2147024362, Module1.MultiplyUInt32Checked(65536, 65536, &result));
		Assert.Equal(-2147024362, Module1.MultiplyUIntChecked(65536, 65536, &result));
		Assert.Equal(0, Module1.MultiplyUInt32Checked(65535, 65537, &result));
		Assert.Equal(uint.MaxValue, result);

		ATL.CAtlException atl;
		// The HRESULT becomes the exception's first int.
		Module1.InitAtlException(&atl, -2147467263);
		Assert.Equal(-2147467263, *(int*)&atl);
		Assert.Equal(-2147467263, Module1.GetValueFail(null, null));
		std.range_error* range = stackalloc std.range_error[1];
		// The NativeException carries the same pointer it was given.
		Assert.True((std.exception*)range == Assert.Throws<NativeException>(() => Module1.ThrowRangeError(range)).Exception);
	}

	[Fact]
	public void CriticalSectionMakesAnotherThreadWait()
	{
		ATL.CComCriticalSection section;
		// The section is entered twice on this thread. After one leave the other thread must still
		// be blocked, and only the second leave lets it in. The 100 ms sleep gives the thread time
		// to reach its enter call.
		Assert.Equal(0, Module1.InitCriticalSection2(&section));
		ATL.CComCriticalSection* shared = &section;
		Module1.EnterCriticalSectionWrap(shared);
		Module1.EnterCriticalSectionWrap(shared);
		bool entered = false;
		Thread other = new Thread(() =>
		{
			Module1.EnterCriticalSectionWrap(shared);
			Volatile.Write(ref entered, true);
			Module1.LeaveCriticalSectionWrap(shared);
		});
		other.Start();
		Thread.Sleep(100);
		Module1.LeaveCriticalSectionWrap(shared);
		Assert.False(Volatile.Read(ref entered));
		Module1.LeaveCriticalSectionWrap(shared);
		other.Join();
		Assert.True(entered);
		Module1.DestroyCriticalSection(shared);

		GuardedSection guarded;
		GuardedSection.Guard guard;
		// The GuardedSection is first initialised as a plain critical section. The guard enters it
		// on EnterGuard and leaves it on LeaveGuard.
		Module1.InitializeCriticalSection((_RTL_CRITICAL_SECTION*)&guarded);
		Module1.EnterGuard(&guard, (BugSlayerUtil.CComAutoCriticalSection*)&guarded);
		Module1.LeaveGuard(&guard);
		Module1.DeleteGuardSection(&guarded);

		BugSlayerUtil.SaveLastError saved;
		// The saved 5 survives the error being set to 0, and RestoreLastError puts it back.
		Module1.SetLastError(5);
		Module1.SaveLastError(&saved);
		Module1.SetLastError(0);
		Assert.Equal(5u, Module1.GetLastErrorValue(&saved));
		Module1.RestoreLastError(&saved);
		Assert.Equal(5u, Module1.GetLastError());
	}

	[Fact]
	public void PinsAndRetargetsCallbacks()
	{
		int calls = 0;
		PowerLanguage.PLDataLoader.SendDataDelegate first = () => calls++;
		PowerLanguage.PLDataLoader.SendDataDelegate second = () => calls += 10;
		GcHandleRef reference;
		// SetDelegateTarget swaps the delegate behind the existing handle. Invoking the target
		// runs only second (+10), and freeing zeroes the stored handle.
		Module1.PinDelegate(&reference, first);
		Module1.SetDelegateTarget(&reference, second);
		((PowerLanguage.PLDataLoader.SendDataDelegate)GCHandle.FromIntPtr((nint)(*(long*)&reference)).Target)();
		Assert.Equal(10, calls);
		Module1.FreeGcHandle(&reference);
		Assert.Equal(0L, *(long*)&reference);

		GcHandleHolder holder;
		// A new holder's target is null until SetGcHandleTarget sets it.
		Module1.AllocGcHandle(&holder);
		Assert.Null(Module1.GetGcHandleTarget(&holder));
		Callback callback = new Callback();
		Module1.SetGcHandleTarget(&holder, callback);
		Assert.Same(callback, Module1.GetGcHandleTarget(&holder));
		Module1.FreeGcHandle(&holder);
		Assert.Equal(0L, *(long*)&holder);
	}

	private sealed class Callback : ISymbolsStorageCallback
	{
	}

	[Fact]
	public void ComputesOpenModeFlags()
	{
		// Expected mappings: 0 gives 6, 3 gives 0, 1 gives 2, and 2|4|8 gives 4|8|16. The stream
		// and open computations agree for 13.
		Assert.Equal(6, Module1.ComputeOpenFlags(null, 0));
		Assert.Equal(0, Module1.ComputeOpenFlags(null, 3));
		Assert.Equal(2, Module1.ComputeOpenFlags(null, 1));
		Assert.Equal(4 | 8 | 16, Module1.ComputeOpenFlags(null, 2 | 4 | 8));
		Assert.Equal(Module1.ComputeOpenFlags(null, 13), Module1.ComputeStreamFlags(null, 13));
	}

	[Fact]
	public void FlagsClearAndStayCleared()
	{
		// The global flags only clear. A byte of 1 leaves a flag as it is, a byte of 0 clears it,
		// and a later 1 does not restore it. IsFlagSet stays true after the Avt flag is cleared.
		byte set = 1, clear = 0;
		Module1.ClearFlagGt((BugSlayerUtil.gt*)&set);
		Assert.True(Module1.GetAvsFlag());
		Module1.ClearFlagGt((BugSlayerUtil.gy*)&clear);
		Module1.ClearFlagGt((BugSlayerUtil.gt*)&set);
		Assert.False(Module1.GetAvsFlag());
		Module1.ClearFlagHk((BugSlayerUtil.it*)&clear);
		Assert.False(Module1.GetAvtFlag());
		Assert.True(Module1.IsFlagSet());
		Module1.ClearFlagJk((BugSlayerUtil.jq*)&clear);
		Module1.ClearFlagJk((BugSlayerUtil.jk*)&set);
		Assert.False(Module1.IsFlagSet());
	}
}
