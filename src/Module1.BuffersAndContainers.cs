/*
 * Collects small unmanaged helpers: status bit fields decoded into tick and bar enums, getters
 * that raise a COM error instead of returning a null interface pointer, VirtualAlloc buffers sized
 * per element, SAFEARRAY, VARIANT and BSTR handling, overflow-checked uint arithmetic, and the
 * plumbing of three node-based containers. Many wrappers and iterators are one 64-bit slot read or
 * written through a long pointer, so init, compare and dereference reduce to zeroing, comparing or
 * offsetting that slot. Memory from the VirtualAlloc helpers goes back through VirtualFree with
 * release semantics, and node memory through delete.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

internal partial class Module1
{
	[return: MarshalAs(UnmanagedType.U1)]
	internal unsafe static bool IsWithinRange(tsDateTime.SDateTime* _dt, tsDateTime.SDateTime* _from, tsDateTime.SDateTime* _to)
	{
		// Compares the first 64 bits of each date as plain integers, so the range is inclusive at
		// both ends and only holds if that field orders the same way as the dates do.
		return *(long*)_dt >= *(long*)_from && *(long*)_dt <= *(long*)_to;
	}

	/// <summary>
	/// Runs the same unlock-then-destroy sequence as DestroySafeArray, but on a field array slot.
	/// It reports no HRESULT, unlike UnlockAndDestroySafeArray, so a caller can only tell whether
	/// the array was released by rereading the slot afterwards.
	/// </summary>
	internal unsafe static void ReleaseSafeArray(ts.SVariantFieldArray* fieldArray)
	{
		ulong array = (ulong)(*(long*)fieldArray);
		// Unlock must succeed before destroy, and the stored pointer is cleared only after both
		// succeed. On any failure the pointer stays set, so a later call can retry. A zero pointer
		// is a no-op.
		if (array != 0L && SafeArrayUnlock(array) >= 0 && SafeArrayDestroy(*(long*)fieldArray) >= 0)
		{
			*(long*)fieldArray = 0L;
		}
	}

	/// <summary>
	/// Maps bits 16 and 17 of the status to a traded side, and no other bits are read. Examples:
	/// 0x10000 and 0x30000 both give ttsAsk, because bit 16 is tested first. 0x20000 gives the enum
	/// member with value 2, and a status with neither bit set gives the member with value 0.
	/// </summary>
	internal static PowerLanguage.ETickTradedSide DecodeTradedSide(uint _status)
	{
		if ((_status & 65536u) != 0u)
		{
			return PowerLanguage.ETickTradedSide.ttsAsk;
		}
		// Bit 16 was handled above, so here only bit 17 (value 2 after the shift) can survive the
		// mask. The enum value is therefore 0 or 2, taken directly from the status bits.
		return (PowerLanguage.ETickTradedSide)((int)(_status >> 16) & 2);
	}

	/// <summary>
	/// Bits 11 through 15 (2048 to 32768) each select one side, and a status with none of them set
	/// gives ttseUnknown. Example: 0x3000 has bits 12 and 13 set, so the 4096 test matches first
	/// and the result is ttseAtBid.
	/// </summary>
	internal static PowerLanguage.ETickTradedSideEx DecodeTradedSideEx(uint _status)
	{
		// The checks run in bit order and the first set bit wins, so when several flags are set
		// the lowest one decides. Reordering these checks changes the result.
		if ((_status & 2048u) != 0u)
		{
			return PowerLanguage.ETickTradedSideEx.ttseAtAsk;
		}
		if ((_status & 4096u) != 0u)
		{
			return PowerLanguage.ETickTradedSideEx.ttseAtBid;
		}
		if ((_status & 8192u) != 0u)
		{
			return PowerLanguage.ETickTradedSideEx.ttseAtOrAboveAsk;
		}
		if ((_status & 16384u) != 0u)
		{
			return PowerLanguage.ETickTradedSideEx.ttseAtOrBelowBid;
		}
		if ((_status & 32768u) != 0u)
		{
			return PowerLanguage.ETickTradedSideEx.ttseOutsideBidAsk;
		}
		return PowerLanguage.ETickTradedSideEx.ttseUnknown;
	}

	/// <summary>
	/// Only bits 0 and 3 are read. Examples: status 8 or 9 gives bsInvalid, status 1 gives the
	/// member with value 0, and status 0 or 2 gives the member with value 1.
	/// </summary>
	internal static PowerLanguage.EBarState DecodeBarState(uint _status)
	{
		// The invalid flag overrides everything else, so bit 0 is ignored when bit 3 is set.
		if ((_status & 8u) != 0u)
		{
			return PowerLanguage.EBarState.bsInvalid;
		}
		// The inverted bit 0 becomes the enum value: a clear bit 0 gives 1 and a set bit gives 0.
		return (PowerLanguage.EBarState)(~_status & 1u);
	}

	/// <summary>
	/// Reads the holder's first 64-bit field as the handler pointer. Unlike the checked getters
	/// below it does no null check, so a holder with no handler yields null.
	/// </summary>
	internal unsafe static PowerLanguage.PLDataLoader.Native.CRequestHandlerImpl* GetHandlerPointer(boost.HandlerHolder* holder)
	{
		return (PowerLanguage.PLDataLoader.Native.CRequestHandlerImpl*)(*(long*)holder);
	}

	/// <summary>
	/// True when the wrapped pointer is nonzero. The pointee is never touched, so this is the test
	/// to run before GetUnknownPointer, which raises a COM error on a null slot.
	/// </summary>
	[return: MarshalAs(UnmanagedType.U1)]
	internal unsafe static bool HasValue(VariantRef* variant)
	{
		return *(long*)variant != 0L;
	}

	/// <summary>
	/// The first 64-bit field of the reference is taken as the interface pointer. GetBufferData,
	/// GetPriceVolumesBuffer, GetDataAccessTpo and GetUnknownPointer follow the same pattern and
	/// raise the same error code.
	/// </summary>
	internal unsafe static ITS_mcdam.ImcSeriaDataAccess* GetDataAccess(DataAccessRef* reference)
	{
		ITS_mcdam.ImcSeriaDataAccess* access = (ITS_mcdam.ImcSeriaDataAccess*)(*(long*)reference);
		if (access == null)
		{
			// A null interface pointer is turned into a COM error instead of being returned, so
			// callers never receive null from this getter.
			_com_issue_error(-2147467261);
		}
		return access;
	}

	internal unsafe static ITS_mcdam.IBufferGetData* GetBufferData(BufferRef* reference)
	{
		ITS_mcdam.IBufferGetData* buffer = (ITS_mcdam.IBufferGetData*)(*(long*)reference);
		if (buffer == null)
		{
			_com_issue_error(-2147467261);
		}
		return buffer;
	}

	/// <summary>
	/// Stores a fresh VirtualAlloc block of _count × 96 bytes in the handle's first field. For
	/// example, 100 bars request 9,600 bytes, which VirtualAlloc rounds up to whole pages. If the
	/// allocation fails the slot holds null, and GetBarBuffer returns that null unchanged.
	/// </summary>
	internal unsafe static PowerLanguage.PLDataLoader.o.BarBufferHandle* AllocBarBuffer(PowerLanguage.PLDataLoader.o.BarBufferHandle* handle, ulong _count)
	{
		*(void**)handle = VirtualAlloc(0L, _count * 96uL, 12288u, 4u);
		return (PowerLanguage.PLDataLoader.o.BarBufferHandle*)handle;
	}

	/// <summary>
	/// Pairs only with AllocBarBuffer. Freeing a handle twice, or one that holds null, passes an
	/// address VirtualFree does not own.
	/// </summary>
	internal unsafe static void FreeBarBuffer(PowerLanguage.PLDataLoader.o.BarBufferHandle* handle)
	{
		// Release requires a size of 0 and the exact base address returned by VirtualAlloc, so the
		// handle must not have been offset.
		VirtualFree(*(long*)handle, 0uL, 32768u);
	}

	/// <summary>
	/// Returns the block as an array of SBar. The handle does not record the count passed to
	/// AllocBarBuffer, so the caller must keep indexes below it.
	/// </summary>
	internal unsafe static ITS_DataSeriesBuffer.SBar* GetBarBuffer(PowerLanguage.PLDataLoader.o.BarBufferHandle* handle)
	{
		return (ITS_DataSeriesBuffer.SBar*)(*(long*)handle);
	}

	internal unsafe static ITS_mcdam.IBufferGetPriceVolumes* GetPriceVolumesBuffer(PriceVolumesRef* reference)
	{
		ITS_mcdam.IBufferGetPriceVolumes* buffer = (ITS_mcdam.IBufferGetPriceVolumes*)(*(long*)reference);
		if (buffer == null)
		{
			_com_issue_error(-2147467261);
		}
		return buffer;
	}

	internal unsafe static ITS_mcdam.ImcSeriaDataAccessTPO* GetDataAccessTpo(TpoDataAccessRef* reference)
	{
		ITS_mcdam.ImcSeriaDataAccessTPO* access = (ITS_mcdam.ImcSeriaDataAccessTPO*)(*(long*)reference);
		if (access == null)
		{
			_com_issue_error(-2147467261);
		}
		return access;
	}

	/// <summary>
	/// Uses the same scheme as AllocBarBuffer with 124 bytes per element. Example: 10 elements
	/// request 1,240 bytes. Release the block with FreeTpoBarBuffer.
	/// </summary>
	internal unsafe static PowerLanguage.PLDataLoader.o.TpoBarBufferHandle* AllocTpoBarBuffer(PowerLanguage.PLDataLoader.o.TpoBarBufferHandle* handle, ulong _count)
	{
		*(void**)handle = VirtualAlloc(0L, _count * 124uL, 12288u, 4u);
		return (PowerLanguage.PLDataLoader.o.TpoBarBufferHandle*)handle;
	}

	internal unsafe static void FreeTpoBarBuffer(PowerLanguage.PLDataLoader.o.TpoBarBufferHandle* handle)
	{
		VirtualFree(*(long*)handle, 0uL, 32768u);
	}

	internal unsafe static ITS_DataSeriesBuffer.STPOBar* GetTpoBarBuffer(PowerLanguage.PLDataLoader.o.TpoBarBufferHandle* handle)
	{
		return (ITS_DataSeriesBuffer.STPOBar*)(*(long*)handle);
	}

	/// <summary>
	/// Uses the same scheme with 24 bytes per element, so 1,000 price/volume entries request 24,000
	/// bytes. GetPriceVolumeBuffer returns the base address as an SPriceVolume array.
	/// </summary>
	internal unsafe static PowerLanguage.PLDataLoader.o.PriceVolumeBufferHandle* AllocPriceVolumeBuffer(PowerLanguage.PLDataLoader.o.PriceVolumeBufferHandle* handle, ulong _count)
	{
		*(void**)handle = VirtualAlloc(0L, _count * 24uL, 12288u, 4u);
		return (PowerLanguage.PLDataLoader.o.PriceVolumeBufferHandle*)handle;
	}

	internal unsafe static void FreePriceVolumeBuffer(PowerLanguage.PLDataLoader.o.PriceVolumeBufferHandle* handle)
	{
		VirtualFree(*(long*)handle, 0uL, 32768u);
	}

	internal unsafe static ITS_DataSeriesBuffer.SPriceVolume* GetPriceVolumeBuffer(PowerLanguage.PLDataLoader.o.PriceVolumeBufferHandle* handle)
	{
		return (ITS_DataSeriesBuffer.SPriceVolume*)(*(long*)handle);
	}

	/// <summary>
	/// Uses the same scheme with 36 bytes per element. Example: 50 blocks request 1,800 bytes,
	/// which fits in a single page.
	/// </summary>
	internal unsafe static PowerLanguage.PLDataLoader.o.TpoBlockBufferHandle* AllocTpoBlockBuffer(PowerLanguage.PLDataLoader.o.TpoBlockBufferHandle* handle, ulong _count)
	{
		*(void**)handle = VirtualAlloc(0L, _count * 36uL, 12288u, 4u);
		return (PowerLanguage.PLDataLoader.o.TpoBlockBufferHandle*)handle;
	}

	internal unsafe static void FreeTpoBlockBuffer(PowerLanguage.PLDataLoader.o.TpoBlockBufferHandle* handle)
	{
		VirtualFree(*(long*)handle, 0uL, 32768u);
	}

	internal unsafe static ITS_DataSeriesBuffer.STPOBlock* GetTpoBlockBuffer(PowerLanguage.PLDataLoader.o.TpoBlockBufferHandle* handle)
	{
		return (ITS_DataSeriesBuffer.STPOBlock*)(*(long*)handle);
	}

	internal unsafe static void* AllocateMemory(ulong _chunk_size)
	{
		// Reserves and commits read/write pages in one call. Memory from this function must be
		// released with VirtualFree, never with delete.
		return VirtualAlloc(0L, _chunk_size, 12288u, 4u);
	}

	internal unsafe static void ReleaseMemory(void* ptr)
	{
		VirtualFree(ptr, 0uL, 32768u);
	}

	/// <summary>
	/// AllocateBuffer, AllocateSegment and AllocateArena repeat AllocateMemory exactly. Each result
	/// must go back through a Release method, which frees the whole region from its base address.
	/// </summary>
	internal unsafe static void* AllocateBuffer(ulong _chunk_size)
	{
		return VirtualAlloc(0L, _chunk_size, 12288u, 4u);
	}

	internal unsafe static void ReleaseBuffer(void* ptr)
	{
		VirtualFree(ptr, 0uL, 32768u);
	}

	internal unsafe static void* AllocateSegment(ulong _chunk_size)
	{
		return VirtualAlloc(0L, _chunk_size, 12288u, 4u);
	}

	internal unsafe static void ReleaseSegment(void* ptr)
	{
		VirtualFree(ptr, 0uL, 32768u);
	}

	internal unsafe static void* AllocateArena(ulong _chunk_size)
	{
		return VirtualAlloc(0L, _chunk_size, 12288u, 4u);
	}

	internal unsafe static void ReleaseArena(void* ptr)
	{
		VirtualFree(ptr, 0uL, 32768u);
	}

	/// <summary>
	/// Passes the range and filter unchanged to FindBarMatchCore and adds no checks of its own. The
	/// filter is taken by value.
	/// </summary>
	internal unsafe static long FindBarMatch(ITS_DataSeriesBuffer.SBar* _First, ITS_DataSeriesBuffer.SBar* _Last, PowerLanguage.PLDataLoader.o.data_filter _Pred)
	{
		return FindBarMatchCore(_First, _Last, _Pred);
	}

	/// <summary>
	/// Calls AttachRequestHandler only when pe is non-null. With a null pe, the holder and the
	/// handler are left untouched.
	/// </summary>
	internal unsafe static void ReleaseHandlerIfPresent(boost.HandlerHolder* ppx, PowerLanguage.PLDataLoader.Native.CRequestHandlerImpl* py, boost.RequestHandlerRef* pe)
	{
		if (pe != null)
		{
			AttachRequestHandler(pe, ppx, py);
		}
	}

	internal unsafe static ITS_DataSeriesBuffer.SBar* IdentityBar(ITS_DataSeriesBuffer.SBar* _Src)
	{
		return _Src;
	}

	internal unsafe static IUnknown* GetUnknownPointer(VariantRef* variant)
	{
		IUnknown* unknown = (IUnknown*)(*(long*)variant);
		if (unknown == null)
		{
			_com_issue_error(-2147467261);
		}
		return unknown;
	}

	[return: MarshalAs(UnmanagedType.U1)]
	internal unsafe static bool IsNullChecked(VariantRef* variant, int @null)
	{
		// A nonzero argument is treated as a comparison with a non-null literal and raises a COM
		// error. Only a comparison against zero is accepted.
		if (@null != 0)
		{
			_com_issue_error(-2147467261);
		}
		return *(long*)variant != 0L;
	}

	/// <summary>
	/// Applies the same rule as IsNullChecked to a buffer reference: the argument must be zero, and
	/// the result is true when the slot is nonzero.
	/// </summary>
	[return: MarshalAs(UnmanagedType.U1)]
	internal unsafe static bool IsBufferNullChecked(BufferRef* buffer, int @null)
	{
		if (@null != 0)
		{
			_com_issue_error(-2147467261);
		}
		return *(long*)buffer != 0L;
	}

	/// <summary>
	/// Always returns null, whatever type is asked for, so any type lookup through this holder
	/// reports no match.
	/// </summary>
	internal unsafe static void* MatchNoType(boost.detail.TypeInfoHolder* holder, type_info* type)
	{
		return null;
	}

	/// <summary>
	/// Has the opposite sense to IsNullChecked: after the same zero-argument check, it returns true
	/// when the slot is zero.
	/// </summary>
	[return: MarshalAs(UnmanagedType.U1)]
	internal unsafe static bool IsEmptyChecked(VariantRef* variant, int @null)
	{
		if (@null != 0)
		{
			_com_issue_error(-2147467261);
		}
		return *(long*)variant == 0L;
	}

	[return: MarshalAs(UnmanagedType.U1)]
	internal unsafe static bool IsBufferEmptyChecked(BufferRef* buffer, int @null)
	{
		if (@null != 0)
		{
			_com_issue_error(-2147467261);
		}
		// Returns true for a zero slot, so an empty buffer reference and a null one are the same
		// state.
		return *(long*)buffer == 0L;
	}

	internal unsafe static void DestroyRequestHandler(PowerLanguage.PLDataLoader.Native.CRequestHandlerImpl* handler)
	{
		if (handler != null)
		{
			// The destructor runs before the memory is freed; a null handler does nothing.
			DestructRequestHandler(handler);
			delete((void*)handler);
		}
	}

	/// <summary>
	/// Unlike DestroyRequestHandler, this has no null check, so the handler must be a valid object.
	/// </summary>
	internal unsafe static void* ReleaseRequestHandler(PowerLanguage.PLDataLoader.Native.CRequestHandlerImpl* handler, uint flags)
	{
		DestructRequestHandler(handler);
		// Bit 0 of flags selects whether the memory is freed as well as destructed. The pointer is
		// returned either way, so it may already be freed when it comes back.
		if ((flags & 1u) != 0u)
		{
			delete((void*)handler);
		}
		return handler;
	}

	[System.Diagnostics.DebuggerStepThrough]
	[System.Security.SecurityCritical]
	internal unsafe static void FreeGcHandle(GcHandleRef* reference)
	{
		// Freeing the handle twice is invalid, so the slot is zeroed afterwards. Calling this with
		// a zero slot is also invalid, since FromIntPtr rejects it.
		GCHandle.FromIntPtr(new IntPtr(*(long*)reference)).Free();
		*(long*)reference = 0L;
	}

	/// <summary>
	/// Does nothing, so the section is not initialized here. DestroyCriticalSection must only be
	/// given a section that was initialized elsewhere.
	/// </summary>
	internal unsafe static void InitCriticalSection(ATL.CComCriticalSection* section)
	{
	}

	/// <summary>
	/// Deletes the Win32 critical section at the start of the wrapper and always reports 0, since
	/// DeleteCriticalSection returns nothing.
	/// </summary>
	internal unsafe static int DestroyCriticalSection(ATL.CComCriticalSection* section)
	{
		DeleteCriticalSection((_RTL_CRITICAL_SECTION*)section);
		return 0;
	}

	internal unsafe static void DestroyAutoCriticalSection(ATL.CComAutoCriticalSection* section)
	{
		DeleteCriticalSection((_RTL_CRITICAL_SECTION*)section);
	}

	internal unsafe static tagSAFEARRAY* DetachSafeArray(ATL.VariantSafeArray* safeArray)
	{
		// The unlock result is ignored. Ownership passes to the caller, who must destroy the
		// array, and the wrapper is zeroed so it no longer frees it.
		SafeArrayUnlock(*(long*)safeArray);
		tagSAFEARRAY* result = (tagSAFEARRAY*)(*(long*)safeArray);
		*(long*)safeArray = 0L;
		return result;
	}

	/// <summary>
	/// Any negative HRESULT has the failure bit set and is raised. Zero and positive success codes,
	/// such as S_FALSE, return normally.
	/// </summary>
	internal static void ThrowIfFailed(int hr)
	{
		if (hr < 0)
		{
			_com_issue_error(hr);
		}
	}

	internal unsafe static void ChangeVariantType(_variant_t* variant, ushort vartype, _variant_t* pSrc)
	{
		// A null source means an in-place conversion. It is skipped when the variant already has
		// the requested type, because the first 16 bits hold the variant type.
		if (pSrc == null)
		{
			pSrc = (_variant_t*)variant;
		}
		if (variant == pSrc && *(ushort*)variant == vartype)
		{
			return;
		}
		// When pSrc differs from variant, nothing skips the call, so even a source that already
		// has the requested type is converted into variant. The flags argument is 0.
		int hr = VariantChangeType((tagVARIANT*)variant, (tagVARIANT*)pSrc, 0, vartype);
		if (hr < 0)
		{
			_com_issue_error(hr);
		}
	}

	/// <summary>
	/// Zeroes the slot, so DestroySafeArray and UnlockAndDestroySafeArray treat the wrapper as
	/// holding no array and do nothing.
	/// </summary>
	internal unsafe static ATL.VariantSafeArray* InitSafeArray(ATL.VariantSafeArray* safeArray)
	{
		*(long*)safeArray = 0L;
		return (ATL.VariantSafeArray*)safeArray;
	}

	internal unsafe static void DestroySafeArray(ATL.VariantSafeArray* safeArray)
	{
		ulong array = (ulong)(*(long*)safeArray);
		if (array != 0L && SafeArrayUnlock(array) >= 0 && SafeArrayDestroy(*(long*)safeArray) >= 0)
		{
			*(long*)safeArray = 0L;
		}
	}

	/// <summary>
	/// Returns a fixed type code and never looks at the array. GetSafeArrayElement writes each
	/// element into a tagVARIANT, so the elements are read as variants.
	/// </summary>
	internal unsafe static ushort GetSafeArrayVarType(ATL.VariantSafeArray* safeArray)
	{
		return 12;
	}

	/// <summary>
	/// Returns the HRESULT instead of raising it. Unlocking an array that is not locked fails, and
	/// the failure is only visible in the returned value.
	/// </summary>
	internal unsafe static int UnlockSafeArray(ATL.VariantSafeArray* safeArray)
	{
		return SafeArrayUnlock(*(long*)safeArray);
	}

	/// <summary>
	/// Returns the first failing HRESULT, or 0 when the array is empty; the pointer is cleared only
	/// after a successful destroy.
	/// </summary>
	internal unsafe static int UnlockAndDestroySafeArray(ATL.VariantSafeArray* safeArray)
	{
		// Starting at 0 means an empty slot reports success. Example: if unlock returns a negative
		// HRESULT, that value is returned, destroy is not attempted, and the slot keeps its
		// pointer.
		int hr = 0;
		ulong array = (ulong)(*(long*)safeArray);
		if (array != 0L)
		{
			hr = SafeArrayUnlock(array);
			if (hr >= 0)
			{
				hr = SafeArrayDestroy(*(long*)safeArray);
				if (hr >= 0)
				{
					*(long*)safeArray = 0L;
				}
			}
		}
		return hr;
	}

	/// <summary>
	/// SafeArrayDestroy fails while the lock count is above zero, and the destroy helpers unlock
	/// only once. So the array must hold exactly one lock from here when they run; otherwise the
	/// slot stays set.
	/// </summary>
	internal unsafe static int LockSafeArray(ATL.VariantSafeArray* safeArray)
	{
		return SafeArrayLock(*(long*)safeArray);
	}

	/// <summary>
	/// Stores only the HRESULT, in the first 32-bit field, and nothing else in the exception is
	/// set.
	/// </summary>
	internal unsafe static ATL.CAtlException* InitAtlException(ATL.CAtlException* exception, int hr)
	{
		*(int*)exception = hr;
		return (ATL.CAtlException*)exception;
	}

	/// <summary>
	/// Reads the element at the indices in alIndex into t. The HRESULT is returned, not raised, so
	/// callers must check it, for example with ThrowIfFailed.
	/// </summary>
	internal unsafe static int GetSafeArrayElement(ATL.VariantSafeArray* safeArray, int* alIndex, tagVARIANT* t)
	{
		return SafeArrayGetElement(*(long*)safeArray, alIndex, (void*)t);
	}

	/// <summary>
	/// Multiplies days by 8.64E+09 (86,400 seconds × 10^7) to get 100-nanosecond units. Adding 0.5
	/// before truncation rounds non-negative values to the nearest unit. A fixed offset in those
	/// units is then added, and the sum is multiplied by 100 to give nanoseconds. Example: 0.5 days
	/// gives 4,320,000,000 units before the offset.
	/// </summary>
	internal unsafe static ts.SNanoDT* ConvertOleDate(ts.SNanoDT* nanoTime, double* _Date)
	{
		*(long*)nanoTime = ((long)(*_Date * 8.64E+09 + 0.5) + 5992643520000000L) * 100L;
		return (ts.SNanoDT*)nanoTime;
	}

	[return: MarshalAs(UnmanagedType.U1)]
	internal static bool PassThroughBool([MarshalAs(UnmanagedType.U1)] bool value)
	{
		return value;
	}

	/// <summary>
	/// Returns the 32-bit value saved at the start of the structure, reinterpreted as unsigned; it
	/// does not call GetLastError again.
	/// </summary>
	internal unsafe static uint GetLastErrorValue(BugSlayerUtil.SaveLastError* saved)
	{
		return (uint)(*(int*)saved);
	}

	/// <summary>
	/// A zero data pointer is the empty state. BstrText returns an empty string for it, and
	/// AssignBstr skips freeing when it replaces it.
	/// </summary>
	internal unsafe static BstrWrapper* InitBstr(BstrWrapper* bstr)
	{
		*(long*)bstr = 0L;
		return bstr;
	}

	internal unsafe static uint GetBstrLength(BstrWrapper.Data_t* data)
	{
		ulong text = (ulong)(*(long*)data);
		uint length;
		// A null BSTR counts as an empty string of length 0.
		if (text != 0L)
		{
			// SysStringLen counts characters, not bytes, and leaves out the terminator, which
			// matches the length BstrText passes to the string constructor.
			length = SysStringLen(text);
		}
		else
		{
			length = 0u;
		}
		return length;
	}

	internal unsafe static int TryAddUInt(uint uAugend, uint uAddend, uint* puResult)
	{
		uint sum = uAugend + uAddend;
		// Unsigned addition wraps on overflow, and a wrapped sum is always smaller than either
		// operand. Example: 0xFFFFFFFF + 2 wraps to 1, and 1 < 2 signals the overflow. The result
		// is left unwritten on failure.
		if (sum < uAddend)
		{
			// TryMultiplyUInt returns the same failure code, so callers can test both helpers with
			// one comparison.
			return -2147024362;
		}
		*(int*)puResult = (int)sum;
		return 0;
	}

	internal unsafe static int TryMultiplyUInt(uint uMultiplicand, uint uMultiplier, uint* puResult)
	{
		// Widening to 64 bits makes the product exact, so the range check is reliable; puResult is
		// only written when the product fits in 32 bits.
		ulong product = (ulong)uMultiplicand * (ulong)uMultiplier;
		// Example: 0x10000 × 0x10000 = 0x100000000, which is one above uint.MaxValue, so the call
		// fails and puResult is untouched.
		if (product <= uint.MaxValue)
		{
			*puResult = (uint)product;
			return 0;
		}
		return -2147024362;
	}

	internal unsafe static BstrWrapper* AssignBstr(BstrWrapper* bstr, BstrWrapper* s)
	{
		// Allocates the same 24 bytes that PrepareBstrData uses for a data block.
		// ConstructBstrData builds it from s's data, or with a null BSTR when s has none, and sets
		// the reference count to 1.
		BstrWrapper.Data_t* data = (BstrWrapper.Data_t*)@new(24uL);
		bool constructed = false;
		BstrWrapper.Data_t* value;
		try
		{
			// A failed allocation gives null, which is reported below as an out-of-memory COM
			// error. If construction throws, the finally block frees the raw block.
			if (data != null)
			{
				value = Module1.ConstructBstrData(data, bstr, s);
				constructed = true;
			}
			else
			{
				value = null;
				constructed = true;
			}
		}
		finally
		{
			if (!constructed)
			{
				delete((void*)data);
			}
		}
		if (value == null)
		{
			_com_issue_error(-2147024882);
		}
		// The new data is fully built before the old data is freed, so a failure leaves the
		// previous value intact. This also keeps self-assignment working.
		BstrWrapper.Data_t* previous = (BstrWrapper.Data_t*)(*(long*)bstr);
		// FreeBstrData drops only one reference. If another wrapper still shares previous, its
		// BSTR stays alive for that wrapper.
		if (previous != null)
		{
			Module1.FreeBstrData((ulong)previous);
			*(long*)bstr = 0L;
		}
		*(long*)bstr = (long)value;
		return bstr;
	}

	internal unsafe static ResetHandle* ResetNodeHandle(ResetHandle* handle)
	{
		*(long*)handle = 0L;
		return (ResetHandle*)handle;
	}

	[return: MarshalAs(UnmanagedType.U1)]
	internal static bool GetAvsFlag()
	{
		return Module1.avs;
	}

	internal unsafe static std.NodeValue* GetNodeValuePtr(std.NodeIteratorBase* iterator)
	{
		// The node value starts 24 bytes into the node, after its link fields. This offset must
		// match the node layout.
		return (std.NodeValue*)(*(long*)iterator + 24L);
	}

	internal unsafe static std.NodeValue* GetNodeHeadPtr(std.NodeIteratorBase* iterator)
	{
		return (std.NodeValue*)(*(long*)iterator + 24L);
	}

	/// <summary>
	/// Stores the node that FindNodeLowerBound returns in the result's single slot. LowerBoundHash,
	/// LowerBoundTree and LowerBoundList have the same shape for the other containers.
	/// </summary>
	internal unsafe static std.NodeMapIterator* LowerBoundNode(std.NodeTree* tree, std.NodeMapIterator* result, uint* _Keyval)
	{
		*(long*)result = (long)Module1.FindNodeLowerBound(tree, _Keyval);
		return result;
	}

	/// <summary>
	/// A zeroed iterator points at no node. The comparisons check only this slot, so two default
	/// iterators compare equal.
	/// </summary>
	internal unsafe static std.NodeIteratorBase* InitNodeIterator(std.NodeIteratorBase* iterator)
	{
		*(long*)iterator = 0L;
		return (std.NodeIteratorBase*)iterator;
	}

	internal unsafe static std.NodeSetIterator* InitNodeSetIterator(std.NodeSetIterator* iterator)
	{
		*(long*)iterator = 0L;
		return (std.NodeSetIterator*)iterator;
	}

	/// <summary>
	/// Forwards to the base overload and returns the same pointer, so calls can be chained. The
	/// map, hash and uint tree overloads do the same.
	/// </summary>
	internal unsafe static std.NodeSetIterator* IncrementIterator(std.NodeSetIterator* iterator)
	{
		Module1.IncrementIterator((std.NodeIteratorBase*)iterator);
		return (std.NodeSetIterator*)iterator;
	}

	internal unsafe static std.NodeMapIterator* IncrementIterator(std.NodeMapIterator* iterator)
	{
		Module1.IncrementIterator((std.NodeIteratorBase*)iterator);
		return (std.NodeMapIterator*)iterator;
	}

	internal unsafe static uint* GetRawPointer(std.NodeValue* _Val)
	{
		return (uint*)_Val;
	}

	internal unsafe static std.NodeMapIterator* IdentityIterator(std.NodeMapIterator* _Arg)
	{
		return _Arg;
	}

	internal unsafe static ulong GetMaxSizeAlloc(std.NodeAllocator* allocator)
	{
		// The largest element count this allocator reports; the tree and the allocator must report
		// the same value.
		return 1152921504606846975uL;
	}

	/// <summary>
	/// 1152921504606846975 is ulong.MaxValue / 16 rounded down, so that count times 16 still fits
	/// in 64 bits.
	/// </summary>
	internal unsafe static ulong GetMaxSizeMap(std.NodeTree* tree)
	{
		return 1152921504606846975uL;
	}

	internal unsafe static std.NodeMapIterator* IdentityNode(std.NodeMapIterator* _Arg)
	{
		return _Arg;
	}

	internal unsafe static std.NodeValue* IdentityValue(std.NodeValue* _Arg)
	{
		return _Arg;
	}

	/// <summary>
	/// BuyNode first allocates a node filled from _Val. InsertNode then links it using _Where as
	/// the position and writes the resulting iterator into result.
	/// </summary>
	internal unsafe static std.NodeMapIterator* InsertAtPosition(std.NodeTree* tree, std.NodeMapIterator* result, std.NodeSetIterator _Where, std.NodeValue* _Val)
	{
		Module1.InsertNode(tree, result, _Where, Module1.BuyNode((std.NodeTreeVal*)tree, _Val));
		return result;
	}

	internal unsafe static std.NodeValue* GetSetHeadPtr(std.NodeSetIterator* iterator)
	{
		return (std.NodeValue*)(*(long*)iterator + 24L);
	}

	internal unsafe static std.NodeValue* GetMapHeadPtr(std.NodeMapIterator* iterator)
	{
		return (std.NodeValue*)(*(long*)iterator + 24L);
	}

	/// <summary>
	/// The allocator constructors here keep no state and only return their argument. InitListNode
	/// reads *_Parg and discards it, so _Parg must still point at readable memory.
	/// </summary>
	internal unsafe static std.NodeAllocatorBase* InitAllocatorRef(std.NodeAllocatorBase* allocator, std.AllocatorArg _Parg)
	{
		return (std.NodeAllocatorBase*)allocator;
	}

	internal unsafe static std.NodeBlockAllocator* InitAllocatorCopy(std.NodeBlockAllocator* allocator, std.NodeAllocator* other)
	{
		return (std.NodeBlockAllocator*)allocator;
	}

	internal unsafe static std.NodeTreeValue* InitListNode(std.NodeTreeValue* value, std.AllocatorArg* _Parg, std.NodeAllocator* _Al)
	{
		_ = *_Parg;
		return (std.NodeTreeValue*)value;
	}

	[SpecialName]
	internal unsafe static std.NodeAllocator* InitNodeAllocator(std.NodeAllocator* allocator, std.NodeAllocator* other)
	{
		return (std.NodeAllocator*)allocator;
	}

	internal unsafe static std.NodeAllocator* InitNodeAllocator(std.NodeAllocator* allocator)
	{
		return (std.NodeAllocator*)allocator;
	}

	[return: MarshalAs(UnmanagedType.U1)]
	internal unsafe static bool IsSetEqual(std.NodeSetIterator* iterator, std.NodeSetIterator* _Right)
	{
		return *(long*)iterator == *(long*)_Right;
	}

	[return: MarshalAs(UnmanagedType.U1)]
	internal unsafe static bool IsSetNotEqual(std.NodeSetIterator* iterator, std.NodeSetIterator* _Right)
	{
		return *(long*)iterator != *(long*)_Right;
	}

	internal unsafe static std.NodeTreeValue._Node* GetListHeadNode(std.NodeIteratorBase* iterator)
	{
		return (std.NodeTreeValue._Node*)(*(long*)iterator);
	}

	/// <summary>
	/// The three destroy hooks are empty, so erasing an element runs no per-value cleanup, and
	/// DeallocateNode alone frees memory.
	/// </summary>
	internal unsafe static void DestroyValue(std.NodeValue* _Ptr)
	{
	}

	internal unsafe static void DestroyElement(std.NodeAllocator* allocator, std.NodeValue* _Ptr)
	{
	}

	internal unsafe static void DestroyTarget(std.NodeAllocator* _Alval, std.NodeValue* _Pdest)
	{
	}

	internal unsafe static std.NodeValue* IdentityPointer(std.NodeValue* _Val)
	{
		return _Val;
	}

	/// <summary>
	/// Ignores count; each call frees exactly the one block at _Ptr with delete.
	/// </summary>
	internal unsafe static void DeallocateNode(std.NodeBlockAllocator* allocator, std.NodeTreeValue._Node* _Ptr, ulong count)
	{
		delete((void*)_Ptr);
	}

	internal unsafe static std.NodeSetIterator* DecrementIterator(std.NodeSetIterator* iterator)
	{
		Module1.DecrementIterator((std.NodeIteratorBase*)iterator);
		return (std.NodeSetIterator*)iterator;
	}

	/// <summary>
	/// Ignores the list argument. An iterator is only its node pointer, so iterators from different
	/// containers are never told apart beyond that pointer.
	/// </summary>
	internal unsafe static std.NodeIteratorBase* InitNodeIterator(std.NodeIteratorBase* iterator, std.NodeTreeValue._Node* _Pnode, std.NodeTreeVal* _Plist)
	{
		*(long*)iterator = (long)_Pnode;
		return (std.NodeIteratorBase*)iterator;
	}

	internal unsafe static std.NodeSetIterator* InitNodeSetIterator(std.NodeSetIterator* iterator, std.NodeTreeValue._Node* _Pnode, std.NodeTreeVal* _Plist)
	{
		*(long*)iterator = (long)_Pnode;
		return (std.NodeSetIterator*)iterator;
	}

	internal unsafe static std.NodeMapIterator* InitMapFromNode(std.NodeMapIterator* iterator, std.NodeTreeValue._Node* _Pnode, std.NodeTreeVal* _Plist)
	{
		*(long*)iterator = (long)_Pnode;
		return (std.NodeMapIterator*)iterator;
	}

	/// <summary>
	/// The node's first field is a link pointer, so the node address also serves as the address of
	/// that link.
	/// </summary>
	internal unsafe static std.NodeTreeValue._Node** GetNodeLinkPointer(std.NodeTreeValue._Node* _Pnode)
	{
		return (std.NodeTreeValue._Node**)_Pnode;
	}

	/// <summary>
	/// Hands the holder to DestroyNodeTree as a tree, so the holder must begin with the tree
	/// layout. ClearHashSet relies on the same arrangement for the hash container.
	/// </summary>
	internal unsafe static void ClearDeque(std.NodeTreeHolder* holder)
	{
		Module1.DestroyNodeTree((std.NodeTree*)holder);
	}

	[return: MarshalAs(UnmanagedType.U1)]
	internal static bool GetAvtFlag()
	{
		return Module1.avt;
	}

	internal unsafe static std.HashAllocatorBase* InitVectorRef(std.HashAllocatorBase* allocator, std.AllocatorArg _Parg)
	{
		return (std.HashAllocatorBase*)allocator;
	}

	internal unsafe static std.HashBlockAllocator* InitVectorCopy(std.HashBlockAllocator* allocator, std.HashAllocator* other)
	{
		return (std.HashBlockAllocator*)allocator;
	}

	internal unsafe static std.HashTreeValue* InitVectorFill(std.HashTreeValue* value, std.AllocatorArg* _Parg, std.HashAllocator* _Al)
	{
		_ = *_Parg;
		return (std.HashTreeValue*)value;
	}

	[SpecialName]
	internal unsafe static std.HashAllocator* InitHashAllocator(std.HashAllocator* allocator, std.HashAllocator* other)
	{
		return (std.HashAllocator*)allocator;
	}

	internal unsafe static std.HashAllocator* InitHashAllocator(std.HashAllocator* allocator)
	{
		return (std.HashAllocator*)allocator;
	}

	[return: MarshalAs(UnmanagedType.U1)]
	internal unsafe static bool IsNotEqualHandle(std.HashSetIterator* iterator, std.HashSetIterator* _Right)
	{
		return *(long*)iterator != *(long*)_Right;
	}

	internal unsafe static void ClearHashSet(std.HashTreeHolder* holder)
	{
		Module1.DestroyHashTree((std.HashTree*)holder);
	}

	internal unsafe static std.HashMapIterator* LowerBoundHash(std.HashTree* tree, std.HashMapIterator* result, uint* _Keyval)
	{
		*(long*)result = (long)Module1.FindHashLowerBound(tree, _Keyval);
		return result;
	}

	internal unsafe static std.HashIteratorBase* InitHashIterator(std.HashIteratorBase* iterator)
	{
		*(long*)iterator = 0L;
		return (std.HashIteratorBase*)iterator;
	}

	internal unsafe static std.HashSetIterator* InitHashSetIterator(std.HashSetIterator* iterator)
	{
		*(long*)iterator = 0L;
		return (std.HashSetIterator*)iterator;
	}

	internal unsafe static std.HashSetIterator* DecrementIterator(std.HashSetIterator* iterator)
	{
		Module1.DecrementIterator((std.HashIteratorBase*)iterator);
		return (std.HashSetIterator*)iterator;
	}

	[return: MarshalAs(UnmanagedType.U1)]
	internal unsafe static bool IsHashEqual(std.HashSetIterator* iterator, std.HashSetIterator* _Right)
	{
		return *(long*)iterator == *(long*)_Right;
	}

	internal unsafe static std.HashSetIterator* IncrementIterator(std.HashSetIterator* iterator)
	{
		Module1.IncrementIterator((std.HashIteratorBase*)iterator);
		return (std.HashSetIterator*)iterator;
	}

	internal unsafe static std.HashMapIterator* IncrementIterator(std.HashMapIterator* iterator)
	{
		Module1.IncrementIterator((std.HashIteratorBase*)iterator);
		return (std.HashMapIterator*)iterator;
	}

	internal unsafe static uint* GetHashRaw(std.HashValue* _Val)
	{
		return (uint*)_Val;
	}

	internal unsafe static std.HashTreeValue._Node* GetHashHead(std.HashIteratorBase* iterator)
	{
		return (std.HashTreeValue._Node*)(*(long*)iterator);
	}

	internal unsafe static std.HashMapIterator* IdentityHashMap(std.HashMapIterator* _Arg)
	{
		return _Arg;
	}

	internal unsafe static ulong GetHashMaxSize(std.HashAllocator* allocator)
	{
		// The hash container's maximum element count. It is smaller than the tree limits, which
		// matches a larger node size.
		return 461168601842738790uL;
	}

	/// <summary>
	/// 461168601842738790 is ulong.MaxValue / 40 rounded down, so that count times 40 still fits in
	/// 64 bits.
	/// </summary>
	internal unsafe static ulong GetHashMaxSizeMap(std.HashTree* tree)
	{
		return 461168601842738790uL;
	}

	internal unsafe static std.HashIteratorBase* InitHashIterator(std.HashIteratorBase* iterator, std.HashTreeValue._Node* _Pnode, std.HashTreeVal* _Plist)
	{
		*(long*)iterator = (long)_Pnode;
		return (std.HashIteratorBase*)iterator;
	}

	internal unsafe static std.HashSetIterator* InitHashSetIterator(std.HashSetIterator* iterator, std.HashTreeValue._Node* _Pnode, std.HashTreeVal* _Plist)
	{
		*(long*)iterator = (long)_Pnode;
		return (std.HashSetIterator*)iterator;
	}

	internal unsafe static std.HashMapIterator* InitHashMapFromNode(std.HashMapIterator* iterator, std.HashTreeValue._Node* _Pnode, std.HashTreeVal* _Plist)
	{
		*(long*)iterator = (long)_Pnode;
		return (std.HashMapIterator*)iterator;
	}

	internal unsafe static std.HashMapIterator* IdentityHashNode(std.HashMapIterator* _Arg)
	{
		return _Arg;
	}

	internal unsafe static std.HashTreeValue._Node** GetHashLinkPointer(std.HashTreeValue._Node* _Pnode)
	{
		return (std.HashTreeValue._Node**)_Pnode;
	}

	internal unsafe static std.UintTreeWrapper* IdentityIter(std.UintTreeWrapper* _Arg)
	{
		return _Arg;
	}

	internal unsafe static uint* IdentityUintPtr(uint* _Arg)
	{
		return _Arg;
	}

	/// <summary>
	/// Unlike ConstructUint, this does no null check itself and hands all construction to
	/// ConstructHashElement.
	/// </summary>
	internal unsafe static void ConstructVectorElement(std.HashAllocator* _Alval, std.HashValue* _Pdest, std.HashSourceValue* _Src)
	{
		Module1.ConstructHashElement(_Alval, _Pdest, _Src);
	}

	internal unsafe static std.HashValue* IdentityHashValue(std.HashValue* _Val)
	{
		return _Val;
	}

	internal unsafe static void DeallocateVectorNode(std.HashBlockAllocator* allocator, std.HashTreeValue._Node* _Ptr, ulong count)
	{
		delete((void*)_Ptr);
	}

	internal unsafe static std.HashSourceValue* IdentityVectorValue(std.HashSourceValue* _Arg)
	{
		return _Arg;
	}

	/// <summary>
	/// Follows the same two steps as InsertAtPosition: BuyHashNode builds the node from _Val, then
	/// InsertHashNode links it at _Where and fills result.
	/// </summary>
	internal unsafe static std.HashMapIterator* InsertHashAt(std.HashTree* tree, std.HashMapIterator* result, std.HashSetIterator _Where, std.HashSourceValue* _Val)
	{
		Module1.InsertHashNode(tree, result, _Where, Module1.BuyHashNode((std.HashTreeVal*)tree, _Val));
		return result;
	}

	/// <summary>
	/// The comparator and allocator hooks for the uint tree carry no state. Swapping or moving
	/// comparators does nothing, and AlwaysEqual reports any two allocators as equal.
	/// </summary>
	internal unsafe static std.UintLess* PassThroughPointer(std.UintTree* tree, std.UintLess* comparer)
	{
		return comparer;
	}

	[return: MarshalAs(UnmanagedType.U1)]
	internal unsafe static bool AlwaysEqual(std.UintAllocator* left, std.UintAllocator* right)
	{
		return true;
	}

	[return: MarshalAs(UnmanagedType.U1)]
	internal unsafe static bool NeverEqual(std.UintAllocator* _Left, std.UintAllocator* _Right)
	{
		return false;
	}

	internal unsafe static std.UintAllocator* IdentityMutable(std.UintTree* tree, std.UintAllocator* allocator)
	{
		return allocator;
	}

	internal unsafe static std.UintLess* IdentityConstPtr(std.UintLess* _Arg)
	{
		return _Arg;
	}

	internal unsafe static void NoOpSwap(std.UintLess* _Left, std.UintLess* _Right)
	{
	}

	internal unsafe static void NoOpMove(std.UintLess* _Left, std.UintLess* _Right)
	{
	}

	internal unsafe static std.UintTreeValue._Node** IdentityNodeSlot(std.UintTreeValue._Node** _Arg)
	{
		return _Arg;
	}

	internal unsafe static void SwapNodeSlots(std.UintTreeValue._Node** _Left, std.UintTreeValue._Node** _Right)
	{
		// Only the pointers are exchanged; the nodes themselves are not moved.
		std.UintTreeValue._Node* node = *_Left;
		*_Left = *_Right;
		*_Right = node;
	}

	internal unsafe static ulong* IdentitySize(ulong* _Arg)
	{
		return _Arg;
	}

	/// <summary>
	/// Exchanges two 64-bit counts through long casts. The bits are copied unchanged, so the signed
	/// view has no effect on the values.
	/// </summary>
	internal unsafe static void SwapSizes(ulong* _Left, ulong* _Right)
	{
		ulong value = (ulong)(*(long*)_Left);
		*(long*)_Left = *(long*)_Right;
		*(long*)_Right = (long)value;
	}

	internal unsafe static std.UintTree* IdentityAllocRef(std.UintTree* _Arg)
	{
		return _Arg;
	}

	/// <summary>
	/// Moves the right tree's contents into target through MoveAssignUintTree and returns target
	/// for chaining.
	/// </summary>
	internal unsafe static std.UintTreeWrapper* MoveAssignIterator(std.UintTreeWrapper* target, std.UintTreeWrapper* _Right)
	{
		Module1.MoveAssignUintTree((std.UintTree*)target, (std.UintTree*)_Right);
		return (std.UintTreeWrapper*)target;
	}

	internal unsafe static std.UintTreeWrapper* IdentityIterPtr(std.UintTreeWrapper* _Arg)
	{
		return _Arg;
	}

	internal unsafe static std.UintAllocatorBase* InitSetCopy(std.UintAllocatorBase* allocator, std.UintLess _Parg)
	{
		return (std.UintAllocatorBase*)allocator;
	}

	internal unsafe static std.UintBlockAllocator* InitPairCopy(std.UintBlockAllocator* allocator, std.UintAllocator* other)
	{
		return (std.UintBlockAllocator*)allocator;
	}

	internal unsafe static std.UintTreeValue* InitTreeFill(std.UintTreeValue* value, std.UintLess* _Parg, std.UintAllocator* _Al)
	{
		_ = *_Parg;
		return (std.UintTreeValue*)value;
	}

	[SpecialName]
	internal unsafe static std.UintAllocator* InitUintAllocator(std.UintAllocator* allocator, std.UintAllocator* other)
	{
		return (std.UintAllocator*)allocator;
	}

	internal unsafe static std.UintAllocator* InitUintAllocator(std.UintAllocator* allocator)
	{
		return (std.UintAllocator*)allocator;
	}

	internal unsafe static uint* IdentityUintSlot(uint* _Arg)
	{
		return _Arg;
	}

	internal unsafe static std.UintTreeIterator* IncrementIterator(std.UintTreeIterator* iterator)
	{
		Module1.IncrementIterator((std.UintIteratorBase*)iterator);
		return (std.UintTreeIterator*)iterator;
	}

	internal unsafe static std.HashValue* GetHashSetHeadPtr(std.HashSetIterator* iterator)
	{
		return (std.HashValue*)(*(long*)iterator + 24L);
	}

	internal unsafe static std.HashValue* GetHashMapHeadPtr(std.HashMapIterator* iterator)
	{
		return (std.HashValue*)(*(long*)iterator + 24L);
	}

	internal unsafe static std.UintTreeIterator* LowerBoundTree(std.UintTree* tree, std.UintTreeIterator* result, uint* _Keyval)
	{
		*(long*)result = (long)Module1.FindUintLowerBound(tree, _Keyval);
		return result;
	}

	[return: MarshalAs(UnmanagedType.U1)]
	internal unsafe static bool IsTreeNotEqual(std.UintTreeIterator* iterator, std.UintTreeIterator* _Right)
	{
		return *(long*)iterator != *(long*)_Right;
	}

	[return: MarshalAs(UnmanagedType.U1)]
	internal unsafe static bool IsTreeEqual(std.UintTreeIterator* iterator, std.UintTreeIterator* _Right)
	{
		return *(long*)iterator == *(long*)_Right;
	}

	internal unsafe static std.UintTreeIterator* DecrementIterator(std.UintTreeIterator* iterator)
	{
		Module1.DecrementIterator((std.UintIteratorBase*)iterator);
		return (std.UintTreeIterator*)iterator;
	}

	[return: MarshalAs(UnmanagedType.U1)]
	internal unsafe static bool IsLessUint(std.UintLess* comparer, uint* _Left, uint* _Right)
	{
		// A strict less-than, which gives the tree its ascending uint order; equal keys count as
		// equivalent.
		return *_Left < *_Right;
	}

	internal unsafe static uint* IdentityUintPointer(uint* _Val)
	{
		return _Val;
	}

	internal unsafe static std.UintTreeValue._Node* GetTreeHeadNode(std.UintIteratorBase* iterator)
	{
		return (std.UintTreeValue._Node*)(*(long*)iterator);
	}

	internal unsafe static std.UintTreeIterator* IdentityTreeSet(std.UintTreeIterator* _Arg)
	{
		return _Arg;
	}

	/// <summary>
	/// 4611686018427387903 is ulong.MaxValue / 4 rounded down, so that count times 4 still fits in
	/// 64 bits. GetAllocMaxSizeRef reports the same value.
	/// </summary>
	internal unsafe static ulong GetAllocMaxSize(std.UintAllocator* allocator)
	{
		return 4611686018427387903uL;
	}

	internal unsafe static ulong GetAllocMaxSizeRef(std.UintTree* tree)
	{
		return 4611686018427387903uL;
	}

	internal unsafe static std.UintIteratorBase* InitTreeFromNode(std.UintIteratorBase* iterator, std.UintTreeValue._Node* _Pnode, std.UintTreeVal* _Plist)
	{
		*(long*)iterator = (long)_Pnode;
		return (std.UintIteratorBase*)iterator;
	}

	internal unsafe static std.UintTreeIterator* InitTreeSetFromNode(std.UintTreeIterator* iterator, std.UintTreeValue._Node* _Pnode, std.UintTreeVal* _Plist)
	{
		*(long*)iterator = (long)_Pnode;
		return (std.UintTreeIterator*)iterator;
	}

	internal unsafe static void DestroyUintSlot(uint* _Ptr)
	{
	}

	internal unsafe static void DestroyAlloc(std.UintAllocator* allocator, uint* _Ptr)
	{
	}

	internal unsafe static void ReleaseAllocSlot(std.UintAllocator* _Alval, uint* _Pdest)
	{
	}

	internal unsafe static std.UintTreeIterator* IdentityTreeRef(std.UintTreeIterator* _Arg)
	{
		return _Arg;
	}

	internal unsafe static std.UintTreeValue._Node** GetTreeLinkPointer(std.UintTreeValue._Node* _Pnode)
	{
		return (std.UintTreeValue._Node**)_Pnode;
	}

	internal unsafe static void ConstructUint(std.UintAllocator* allocator, uint* _Ptr, uint* _Val)
	{
		uint* target = _Ptr;
		bool constructed = false;
		try
		{
			// Placement-style construction onto a null slot does nothing. The finally block frees
			// the slot only if the copy throws.
			if (_Ptr == null)
			{
				constructed = true;
			}
			else
			{
				*(int*)_Ptr = *(int*)_Val;
				constructed = true;
			}
		}
		finally
		{
			if (!constructed)
			{
				delete((void*)target, (void*)_Ptr);
			}
		}
	}

	/// <summary>
	/// Makes the same null-tolerant copy as ConstructUint: a null destination is skipped, and
	/// otherwise the 32-bit value is copied bit for bit.
	/// </summary>
	internal unsafe static void AssignUint(std.UintAllocator* _Alval, uint* _Pdest, uint* _Src)
	{
		uint* target = _Pdest;
		bool constructed = false;
		try
		{
			if (_Pdest == null)
			{
				constructed = true;
			}
			else
			{
				*(int*)_Pdest = *(int*)_Src;
				constructed = true;
			}
		}
		finally
		{
			if (!constructed)
			{
				delete((void*)target, (void*)_Pdest);
			}
		}
	}

	internal unsafe static uint* IdentityUintValue(uint* _Val)
	{
		return _Val;
	}

	internal unsafe static void DeallocateTreeNode(std.UintBlockAllocator* allocator, std.UintTreeValue._Node* _Ptr, ulong count)
	{
		delete((void*)_Ptr);
	}

	internal unsafe static uint* IdentityUintHandle(uint* _Arg)
	{
		return _Arg;
	}

	internal unsafe static std.UintInsertResult* InsertTreeAt(std.UintTree* tree, std.UintInsertResult* result, uint* _Val)
	{
		// The false argument is passed through to InsertUintNode; a duplicate key is handled by
		// the result that InsertUintNode fills in.
		Module1.InsertUintNode(tree, result, Module1.BuyUintNode((std.UintTreeVal*)tree, _Val), false);
		return result;
	}

	/// <summary>
	/// Passes false as CheckErrorCode's second argument and returns its answer unchanged.
	/// </summary>
	[return: MarshalAs(UnmanagedType.U1)]
	internal static bool IsErrorCodeFatal(uint code)
	{
		return Module1.CheckErrorCode(code, false);
	}

	/// <summary>
	/// List nodes use the same 24-byte offset to their value as the other node types, so
	/// GetListTailPtr returns the same address as GetListNodeHeadPtr.
	/// </summary>
	internal unsafe static std.ListValue* GetListNodeHeadPtr(std.ListIteratorBase* iterator)
	{
		return (std.ListValue*)(*(long*)iterator + 24L);
	}

	internal unsafe static std.ListValue* GetListTailPtr(std.ListIteratorBase* iterator)
	{
		return (std.ListValue*)(*(long*)iterator + 24L);
	}

	/// <summary>
	/// Stores the node that FindListLowerBound returns in the result's single slot; the iterator
	/// holds nothing else.
	/// </summary>
	internal unsafe static std.ListIterator* LowerBoundList(std.ListTree* tree, std.ListIterator* result, uint* _Keyval)
	{
		*(long*)result = (long)Module1.FindListLowerBound(tree, _Keyval);
		return result;
	}

	internal unsafe static std.ListIteratorBase* InitDequeList(std.ListIteratorBase* iterator)
	{
		*(long*)iterator = 0L;
		return (std.ListIteratorBase*)iterator;
	}

	internal unsafe static std.ListSetIterator* InitDequeSet(std.ListSetIterator* iterator)
	{
		*(long*)iterator = 0L;
		return (std.ListSetIterator*)iterator;
	}

	/// <summary>
	/// Advances the iterator one step through the base IncrementIterator and returns it. No element
	/// is removed.
	/// </summary>
	internal unsafe static std.ListSetIterator* ClearDequeSet(std.ListSetIterator* iterator)
	{
		Module1.IncrementIterator((std.ListIteratorBase*)iterator);
		return (std.ListSetIterator*)iterator;
	}
}
