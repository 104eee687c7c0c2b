/*
 * Gathers low-level helpers over a set of native-style structures that are reached only through
 * raw pointers, and in most of them the first pointer-sized word of the structure is read or
 * written directly. The iterator, pointer and allocator helpers move, compare or free that stored
 * address. The resource, BSTR, VARIANT and COM helpers turn Win32 and COM failure codes into
 * thrown errors through ThrowHResult or _com_issue_error. The date helpers keep a timestamp as one
 * 64-bit tick count and change its day part or its time part without touching the other. A
 * GCHandle holder lets unmanaged-side storage hold a managed ISymbolsStorageCallback; it is set up
 * by AllocGcHandle, then SetGcHandleTarget and GetGcHandleTarget, and it ends with FreeGcHandle.
 */
using System;
using System.Diagnostics;
using System.Runtime.InteropServices;
using System.Security;

internal static unsafe partial class Module1
{
    /// <summary>
    /// Stores only the node address in the iterator's first word; the list head argument is
    /// accepted to match the constructor shape but is not recorded.
    /// </summary>
    internal static std.ListIterator* InitIteratorNode(std.ListIterator* self, std.ValueList._Node* _Pnode, std.ListHead* _Plist)
    {
        *(void**)self = _Pnode;
        return self;
    }

    /// <summary>
    /// Only the character address is kept; the container argument is ignored, so the iterator has
    /// no back-link to its string.
    /// </summary>
    internal static std.WCharIterator* InitCharIterator(std.WCharIterator* self, char* _Parg, std._Container_base0* _Pstring)
    {
        *(void**)self = _Parg;
        return self;
    }

    internal static char* GetCharPointer(std.WCharIterator* self)
    {
        return *(char**)self;
    }

    /// <summary>
    /// Pointer arithmetic on char advances by one 2-byte UTF-16 unit, not one byte.
    /// </summary>
    internal static std.WCharIterator* AdvanceCharByOne(std.WCharIterator* self)
    {
        *(char**)self = *(char**)self + 1;
        return self;
    }

    /// <summary>
    /// The result is a count of characters, not bytes, and it is negative when self lies before
    /// _Right; for example, pointers 0x1008 and 0x1000 give 4.
    /// </summary>
    internal static long CharIteratorDistance(std.WCharIterator* self, std.WCharIterator* _Right)
    {
        return *(char**)self - *(char**)_Right;
    }

    internal static bool CharIteratorsDiffer(std.WCharIterator* self, std.WCharIterator* _Right)
    {
        return *(char**)self != *(char**)_Right;
    }

    /// <summary>
    /// Reinterprets the node so that its leading link fields can be read as an array of node
    /// pointers.
    /// </summary>
    internal static std.ValueList._Node** NodeAsPointerArray(std.ValueList._Node* _Pnode)
    {
        return (std.ValueList._Node**)_Pnode;
    }

    internal static std.AllocatorRef* ReturnAllocatorRef(std.AllocatorRef* self, std.AllocatorRef* other)
    {
        return self;
    }

    /// <summary>
    /// The count is ignored because the whole block is released through one delete on its start
    /// address.
    /// </summary>
    internal static void FreeNodeBlock(std.NodeAllocator2* self, std.ValueList._Node* _Ptr, ulong count)
    {
        delete((void*)_Ptr);
    }

    /// <summary>
    /// A negative _Off moves the pointer backwards, and the offset is scaled by the 2-byte char
    /// size.
    /// </summary>
    internal static std.WCharPointer* OffsetWCharPointer(std.WCharPointer* self, long _Off)
    {
        *(char**)self = *(char**)self + _Off;
        return self;
    }

    internal static ulong GetMaxAllocationSize(std.StdBlock32F* self)
    {
        return 461168601842738790ul;
    }

    internal static void FreeByteBlock(std.ByteAllocator* self, std.ByteIterator* _Ptr, ulong count)
    {
        delete((void*)_Ptr);
    }

    /// <summary>
    /// Maps mode bits to a state mask as follows: bit 1 clear sets 4, bit 2 clear sets 2, bit 8
    /// copies to 8, and bit 4 maps to 16. For example, mode 0 gives 4|2 = 6, mode 3 gives 0, and
    /// mode 12 gives 4|2|8|16 = 30.
    /// </summary>
    internal static int ComputeOpenFlags(std.OpenModeHelper* self, int _Mode)
    {
        int state = (_Mode & 1) != 0 ? 0 : 4;
        if ((_Mode & 2) == 0)
        {
            state = state | 2;
        }
        if ((_Mode & 8) != 0)
        {
            state = state | 8;
        }
        if ((_Mode & 4) != 0)
        {
            state = state | 16;
        }
        return state;
    }

    internal static std.ListIteratorBase* InitListIterator(std.ListIteratorBase* self, std.ValueList._Node* _Pnode, std.ListHead* _Plist)
    {
        *(void**)self = _Pnode;
        return self;
    }

    /// <summary>
    /// Leaves the holder empty, so later pointer comparisons treat it as a null position.
    /// </summary>
    internal static std.PointerHolder* ResetPointerToNull(std.PointerHolder* self)
    {
        *(void**)self = null;
        return self;
    }

    /// <summary>
    /// Same arithmetic as OffsetWCharPointer, applied to an iterator; the caller must keep the
    /// result within the string.
    /// </summary>
    internal static std.WCharIterator* AdvanceCharByOffset(std.WCharIterator* self, long _Off)
    {
        *(char**)self = *(char**)self + _Off;
        return self;
    }

    /// <summary>
    /// Equality is address identity, so two iterators over different strings with the same text
    /// still differ.
    /// </summary>
    internal static bool CharIteratorsEqual(std.WCharIterator* self, std.WCharIterator* _Right)
    {
        return *(char**)self == *(char**)_Right;
    }

    internal static void DiscardCharIteratorCopy(std.WCharIterator* self, std.WCharIterator* other)
    {
    }

    internal static std.ValueList* ConstructListFromValue(std.ValueList* self, std.PairRef* _Parg, std.AllocatorRef* _Al)
    {
        return self;
    }

    internal static ulong GetMaxBlockCount(std.ByteAllocator* self)
    {
        return 461168601842738790ul;
    }

    internal static std.PointerHolder* SetPointerToNode(std.PointerHolder* self, std.ValueList._Node* _Pnode, std.ListHead* _Plist)
    {
        *(void**)self = _Pnode;
        return self;
    }

    internal static std.ValueReturner* ReturnValueCopy(std.ValueReturner* self, std.PairRef _Parg)
    {
        return self;
    }

    // insert a new node holding _Val before _Where
    internal static std.ListIterator* InsertValueAtIterator(std.ListInserter* self, std.ListIterator* result, std.ListIteratorBase _Where, std.ValuePointer* _Val)
    {
        InsertNodeAt(self, result, _Where, AllocateNode((std.ListHead*)self, _Val));
        return result;
    }

    internal static std.ByteIterator* ReturnBytePointer(std.ByteIterator* _Val)
    {
        return _Val;
    }

    internal static std.ValuePointer* ReturnValuePointer(std.ValuePointer* _Val)
    {
        return _Val;
    }

    /// <summary>
    /// Reinterprets the stored value as an int so that its leading 32-bit field can be read in
    /// place.
    /// </summary>
    internal static int* ValuePointerAsInt(std.ValuePointer* _Val)
    {
        return (int*)_Val;
    }

    internal static std.NodeAllocator2* ReturnNodeAllocator(std.NodeAllocator2* self, std.AllocatorRef* other)
    {
        return self;
    }

    internal static std.RangeIterator* AssignRangeIterator(std.RangeIterator* self, std.RangeIterator* other)
    {
        return self;
    }

    /// <summary>
    /// Forwards to the PointerHolder overload, which works because both types keep the node address
    /// in their first word; the same cast is used by the ListIterator overload below.
    /// </summary>
    internal static std.ListIteratorBase* IncrementIterator(std.ListIteratorBase* self)
    {
        IncrementIterator((std.PointerHolder*)self);
        return self;
    }

    internal static ulong GetMaxListSize(std.ListInserter* self)
    {
        return 576460752303423487ul;
    }

    internal static std.ListIterator* IncrementIterator(std.ListIterator* self)
    {
        IncrementIterator((std.PointerHolder*)self);
        return self;
    }

    internal static ulong GetMaxElementCount(std.AllocatorRef* self)
    {
        return 576460752303423487ul;
    }

    internal static std.ValuePointer* ReturnValueArg(std.ValuePointer* _Arg)
    {
        return _Arg;
    }

    internal static std.ByteIterator* ReturnByteArg(std.ByteIterator* _Arg)
    {
        return _Arg;
    }

    internal static std.ByteIterator* ReturnByteArgCopy(std.ByteIterator* _Arg)
    {
        return _Arg;
    }

    /// <summary>
    /// The returned tag carries no data and exists only to steer overload selection toward the
    /// non-scalar copy path.
    /// </summary>
    internal static std._Nonscalar_ptr_iterator_tag SelectIteratorTagNonScalar(std.ByteIterator* first, std.ByteIterator* second)
    {
        return new std._Nonscalar_ptr_iterator_tag();
    }

    /// <summary>
    /// The typed null and the tag serve only to pick the UninitializedCopyBytes overload; the
    /// return value is the end of the written destination range as produced by that call.
    /// </summary>
    internal static std.ByteIterator* CopyBytesToDestination(std.ByteIterator* _First, std.ByteIterator* _Last, std.ByteIterator* _Dest, std.ByteAllocator* _Al)
    {
        return UninitializedCopyBytes(_First, _Last, _Dest, _Al, (std.ByteIterator*)null, new std._Nonscalar_ptr_iterator_tag());
    }

    internal static std.ListIterator* ReturnIteratorArg(std.ListIterator* _Arg)
    {
        return _Arg;
    }

    internal static void NoOpBoostZy(boost.algorithm.FindHelper* self)
    {
    }

    internal static void NoOpBoostZz(boost.algorithm.FormatHelper* self)
    {
    }

    // construct a copy of _Src in place at _Pdest
    internal static void ConstructValueAtPointer(std.AllocatorRef* _Alval, std.ValuePointer* _Pdest, std.ValuePointer* _Src)
    {
        std.ValuePointer* place = _Pdest;
        bool constructed = false;
        try
        {
            if (_Pdest != null)
            {
                CopyConstructValue(_Pdest, _Src);
            }
            constructed = true;
        }
        finally
        {
            if (!constructed)
            {
                delete((void*)place, (void*)_Pdest);
            }
        }
    }

    internal static std.ByteIterator* ReturnNullBytePointer(std.ByteIterator* self)
    {
        return null;
    }

    internal static std.ListIterator* ReturnIteratorCopy(std.ListIterator* _Arg)
    {
        return _Arg;
    }

    internal static char* GetBoostCharPointer(boost.BoostString* range)
    {
        return *(char**)range;
    }

    /// <summary>
    /// Same construct-or-clean-up pattern as ConstructValueAtPointer, used through an allocator
    /// reference.
    /// </summary>
    internal static void ConstructValueAt(std.AllocatorRef* self, std.ValuePointer* _Ptr, std.ValuePointer* _Val)
    {
        std.ValuePointer* place = _Ptr;
        bool constructed = false;
        try
        {
            if (_Ptr != null)
            {
                CopyConstructValue(_Ptr, _Val);
            }
            constructed = true;
        }
        finally
        {
            if (!constructed)
            {
                delete((void*)place, (void*)_Ptr);
            }
        }
    }

    internal static std.WCharPointer* SetWCharPointer(std.WCharPointer* self, char* _Right)
    {
        *(void**)self = _Right;
        return self;
    }

    internal static char* GetWCharPointer(std.WCharPointer* self)
    {
        return *(char**)self;
    }

    internal static std.WCharPointer* AdvanceWCharPointer(std.WCharPointer* self)
    {
        *(char**)self = *(char**)self + 1;
        return self;
    }

    internal static char* GetBoostStringChars(boost.BoostString* self)
    {
        return *(char**)self;
    }

    /// <summary>
    /// Compares raw 16-bit code units, so the match is exact and case-sensitive; 'A' and 'a'
    /// differ.
    /// </summary>
    internal static bool CharsEqualUnsigned(boost.algorithm.is_equal* self, char* Arg1, char* Arg2)
    {
        return *(ushort*)Arg1 == *(ushort*)Arg2;
    }

    /// <summary>
    /// The range argument is unused, and the helper object itself is reinterpreted as the string.
    /// </summary>
    internal static boost.BoostString* CastToBoostString(boost.algorithm.detail.BoostStringCast* self, boost.BoostStringRange* range)
    {
        return (boost.BoostString*)self;
    }

    internal static char* GetBoostStringData(boost.BoostString* text)
    {
        return *(char**)text;
    }

    internal static void NoOpAabIterator(std.AabIterator* self)
    {
    }

    internal static void NoOpAacIterator(std.AacIterator* self)
    {
    }

    /// <summary>
    /// The element count is ignored because the array is freed as a single block.
    /// </summary>
    internal static void FreeCharPointerArray(std.CharPointerAllocator* self, char** _Ptr, ulong count)
    {
        delete((void*)_Ptr);
    }

    internal static void FreeContainerProxyArray(std.ProxyAllocator* self, std._Container_proxy* _Ptr, ulong count)
    {
        delete((void*)_Ptr);
    }

    /// <summary>
    /// A null deque pointer leaves the iterator unchanged, so it keeps whatever value it had
    /// before.
    /// </summary>
    internal static void CopyDequeIterator(std.AacIterator* self, std.DequeIterator* _Pdeque)
    {
        if (_Pdeque != null)
        {
            *(void**)self = *(void**)_Pdeque;
        }
    }

    /// <summary>
    /// From and To are turned into character iterators before the call, and Input is passed first
    /// as the source side of CopyRangeInto; self is returned so that the calls can be chained.
    /// </summary>
    internal static std.WCharPointer* CopyWCharRange(std.WCharPointer* self, std.ByteIterator* Input, std.WCharPointer From, std.WCharPointer To)
    {
        std.WCharIterator to = To;
        std.WCharIterator from = From;
        CopyRangeInto(Input, self, from, to);
        return self;
    }

    internal static int* ReturnIntPointer(int* _Arg)
    {
        return _Arg;
    }

    internal static int* ReturnIntPointerCopy(int* _Arg)
    {
        return _Arg;
    }

    internal static void NoOpCharPointerAssign(std.CharPointerAllocator* _Alval, char** _Pdest)
    {
    }

    internal static std.CharPointerAllocator* ReturnCharPointerAllocator(std.CharPointerAllocator* self, std.CharAllocator* other)
    {
        return self;
    }

    internal static std.ProxyAllocator* ReturnProxyAllocator(std.ProxyAllocator* self, std.CharAllocator* other)
    {
        return self;
    }

    internal static void NoOpProxyAssign(std.ProxyAllocator* _Alval, std._Container_proxy* _Pdest)
    {
    }

    internal static void NoOpCharAssign(std.CharAllocator* _Alval, char* _Pdest)
    {
    }

    internal static void NoOpCharDestroy(std.CharAllocator* self, char* _Ptr)
    {
    }

    internal static void NoOpCharPointerDestroy(std.CharPointerAllocator* self, char** _Ptr)
    {
    }

    internal static void NoOpProxyDestroy(std.ProxyAllocator* self, std._Container_proxy* _Ptr)
    {
    }

    internal static std._Container_proxy* ReturnContainerProxy(std._Container_proxy* _Arg)
    {
        return _Arg;
    }

    internal static void NoOpCharPointerArrayRelease(char** _Ptr)
    {
    }

    internal static void NoOpProxyRelease(std._Container_proxy* _Ptr)
    {
    }

    /// <summary>
    /// Delegates through a cast, which relies on both iterator types sharing the same leading
    /// layout.
    /// </summary>
    internal static char* GetAabChars(std.AabIterator* self)
    {
        return GetAacChars((std.AacIterator*)self);
    }

    internal static ulong GetMaxDequeSize(std.DequeIterator* self)
    {
        return 9223372036854775807ul;
    }

    internal static std.random_access_iterator_tag* ReturnRandomAccessTag(std.random_access_iterator_tag* self, std.AabIterator* iterator)
    {
        return self;
    }

    /// <summary>
    /// Copies a single UTF-16 unit with the same guard pattern as the value constructors. The plain
    /// assignment cannot throw, so the clean-up branch is only reached through an asynchronous
    /// fault.
    /// </summary>
    internal static void ConstructWCharAt(std.CharAllocator* _Alval, char* _Pdest, char* _Src)
    {
        char* place = _Pdest;
        bool constructed = false;
        try
        {
            if (_Pdest != null)
            {
                *_Pdest = *_Src;
            }
            constructed = true;
        }
        finally
        {
            if (!constructed)
            {
                delete((void*)place, (void*)_Pdest);
            }
        }
    }

    internal static void NoOpCharPointerRangeDestroy(char** _First, char** _Last, std.CharPointerAllocator* _Al)
    {
    }

    internal static void ConstructWCharValue(std.CharAllocator* self, char* _Ptr, char* _Val)
    {
        char* place = _Ptr;
        bool constructed = false;
        try
        {
            if (_Ptr != null)
            {
                *_Ptr = *_Val;
            }
            constructed = true;
        }
        finally
        {
            if (!constructed)
            {
                delete((void*)place, (void*)_Ptr);
            }
        }
    }

    internal static void NoOpAacPair(std.AacIterator* first, std.AacIterator* second)
    {
    }

    internal static char* ReturnCharArg(char* _Arg)
    {
        return _Arg;
    }

    /// <summary>
    /// Returns an empty tag whose only role is to pick the scalar overload of range helpers; it is
    /// used by NoOpScalarCharRangeDestroy, where scalar ranges need no per-element destruction.
    /// </summary>
    internal static std._Scalar_ptr_iterator_tag SelectScalarIteratorTag(char** first, char** second)
    {
        return new std._Scalar_ptr_iterator_tag();
    }

    internal static char** ReturnNullCharPointerArray(char** self)
    {
        return null;
    }

    internal static void NoOpScalarCharRangeDestroy(char** _First, char** _Last, std.CharPointerAllocator* _Al, std._Scalar_ptr_iterator_tag tag)
    {
    }

    internal static void ConstructWCharPlain(char* _Ptr, char* _Val)
    {
        char* place = _Ptr;
        bool constructed = false;
        try
        {
            if (_Ptr != null)
            {
                *_Ptr = *_Val;
            }
            constructed = true;
        }
        finally
        {
            if (!constructed)
            {
                delete((void*)place, (void*)_Ptr);
            }
        }
    }

    /// <summary>
    /// The typed null arguments carry no data and only fix the difference and value types used by
    /// PartialSortRange.
    /// </summary>
    internal static void SortRandomAccessRange(std.RandomIterator _First, std.RandomIterator _Mid, std.RandomIterator _Last, std.random_access_iterator_tag tag)
    {
        PartialSortRange(_First, _Mid, _Last, (long*)null, (char*)null);
    }

    /// <summary>
    /// Supplies offset 0 and ulong.MaxValue for _Right, which selects all of _Right from its start
    /// when the callee clamps the count to the length.
    /// </summary>
    internal static std.ByteIterator* SubstrByteRange(std.ByteIterator* self, ulong _Off, ulong _N0, std.ByteIterator* _Right)
    {
        return SubstrByteRange(self, _Off, _N0, _Right, 0ul, ulong.MaxValue);
    }

    internal static long* ReturnNullLongPointer(std.RandomIterator iterator)
    {
        return null;
    }

    internal static char* ReturnNullCharPointer(std.RandomIterator iterator)
    {
        return null;
    }

    internal static char* ReturnWCharArg(char* _Arg)
    {
        return _Arg;
    }

    /// <summary>
    /// Swaps through a temporary copy of *_Left, so passing the same pointer twice leaves the value
    /// unchanged.
    /// </summary>
    internal static void SwapWChars(char* _Left, char* _Right)
    {
        char saved = *_Left;
        *_Left = *_Right;
        *_Right = saved;
    }

    internal static std._Scalar_ptr_iterator_tag SelectScalarTagForChars(char* first, char* second)
    {
        return new std._Scalar_ptr_iterator_tag();
    }

    internal static std.random_access_iterator_tag* ReturnRandomAccessTagForChars(std.random_access_iterator_tag* self, char** iterator)
    {
        return self;
    }

    internal static void NoOpWCharRelease(char* self)
    {
    }

    /// <summary>
    /// A null parent leaves the iterator's first word untouched; otherwise it copies the parent's
    /// first word, which links the iterator to the parent's proxy.
    /// </summary>
    internal static void AttachIteratorToContainer(std._Iterator_base12* self, std._Container_base12* _Parent)
    {
        if (_Parent != null)
        {
            *(void**)self = *(void**)_Parent;
        }
    }

    internal static void NoOpIteratorBase(std._Iterator_base12* self)
    {
    }

    internal static HINSTANCE__* GetResourceModuleHandle(common_res.CCommonRes* self)
    {
        return *(HINSTANCE__**)self;
    }

    /// <summary>
    /// Stores whatever LoadLibraryW returns, including null on failure, so callers should check
    /// GetResourceModuleHandle before using the handle.
    /// </summary>
    internal static common_res.CCommonRes* LoadResourceLibrary(common_res.CCommonRes* self, char* ResourceFileName)
    {
        *(void**)self = LoadLibraryW(ResourceFileName);
        return self;
    }

    /// <summary>
    /// Clearing the slot after FreeLibrary makes a second call a no-op and keeps a freed module
    /// handle from being reused.
    /// </summary>
    internal static void FreeResourceLibrary(common_res.CCommonRes* self)
    {
        HINSTANCE__* module = *(HINSTANCE__**)self;
        if (module != null)
        {
            FreeLibrary(module);
            *(void**)self = null;
        }
    }

    internal static char* GetAtlStringChars(ATL.AtlStringHandle* self)
    {
        return *(char**)self;
    }

    // string resources are stored in blocks of 16 (RT_STRING = 6)
    internal static ATL.ATLSTRINGRESOURCEIMAGE* FindStringResourceImage(HINSTANCE__* hInstance, uint id)
    {
        HRSRC__* resource = FindResourceW(hInstance, (char*)(ushort)((id >> 4) + 1u), (char*)6);
        if (resource == null)
        {
            return null;
        }
        return GetStringResourceImage(hInstance, resource, id);
    }

    /// <summary>
    /// Returns the stored length as given and does not scan pszSrc for a terminator.
    /// </summary>
    internal static int GetStringResourceLength(char* pszSrc, int nLength)
    {
        return nLength;
    }

    /// <summary>
    /// Both sizes are converted from characters to bytes by doubling, since each char is 2 bytes;
    /// for example, nChars 5 copies 10 bytes, and memcpy_s refuses the copy when nDestLen * 2 is
    /// smaller.
    /// </summary>
    internal static void CopyStringResourceChars(char* pchDest, ulong nDestLen, char* pchSrc, int nChars)
    {
        memcpy_s((void*)pchDest, nDestLen * 2ul, (void*)pchSrc, (ulong)nChars * 2ul);
    }

    internal static void ThrowOutOfMemory()
    {
        ThrowHResult(-2147024882); // E_OUTOFMEMORY
    }

    // map a CRT error code to an HRESULT exception
    internal static int ThrowForErrorCode(int nError)
    {
        switch (nError)
        {
            case 0:
            case 80:
                break;
            case 12:
                ThrowHResult(-2147024882); // E_OUTOFMEMORY
                break;
            case 22:
            case 34:
                ThrowHResult(-2147024809); // E_INVALIDARG
                break;
            default:
                ThrowHResult(-2147467259); // E_FAIL
                break;
        }
        return nError;
    }

    /// <summary>
    /// Routes the wmemcpy_s result through ThrowForErrorCode, so a destination too small for _N
    /// characters raises an HRESULT instead of returning a status.
    /// </summary>
    internal static void CopyWCharsChecked(char* _S1, ulong _N1, char* _S2, ulong _N)
    {
        ThrowForErrorCode(wmemcpy_s(_S1, _N1, _S2, _N));
    }

    internal static bool UShortsEqual(ushort* _Left, ushort* _Right)
    {
        return *_Left == *_Right;
    }

    internal static ushort GetMaxUShort()
    {
        return 65535;
    }

    /// <summary>
    /// BstrSameText reports a match as non-zero, and BstrNotEquals is its exact negation.
    /// </summary>
    internal static bool BstrEquals(BstrWrapper* self, BstrWrapper* str)
    {
        return BstrSameText(self, str) != 0;
    }

    internal static bool BstrNotEquals(BstrWrapper* self, BstrWrapper* str)
    {
        return BstrSameText(self, str) == 0;
    }

    /// <summary>
    /// PrepareBstrData is called first so that the wrapper's data is in place before its first word
    /// is returned as the pointer to the text.
    /// </summary>
    internal static char** GetBstrChars(BstrWrapper* self)
    {
        PrepareBstrData(self, 0L);
        return *(char***)self;
    }

    // days since 1899-12-30
    internal static int GetDayNumber(tsDateTime.SDateTime* self)
    {
        return (int)((*(long*)self - 599264352000000000L) / 864000000000L);
    }

    /// <summary>
    /// Uses exactly the same formula as GetDayNumber.
    /// </summary>
    internal static int GetOrdinalDay(tsDateTime.SDateTime* self)
    {
        return (int)((*(long*)self - 599264352000000000L) / 864000000000L);
    }

    /// <summary>
    /// Reads *from rather than self and keeps only the ticks past midnight; for example, 1.25 days
    /// of ticks gives 216000000000, which is 6 hours.
    /// </summary>
    internal static long GetTimeOfDayTicks(tsDateTime.SDateTime* self, long* from)
    {
        return *from % 864000000000L;
    }

    /// <summary>
    /// Replaces only the day: the remainder keeps the time of day, and adding 693593 converts the
    /// day number back to ticks from year 1. For example, aValue 0 yields 599264352000000000 plus
    /// the old time-of-day ticks.
    /// </summary>
    internal static void SetDayNumber(tsDateTime.SDateTime* self, int aValue)
    {
        *(long*)self = (aValue + 693593L) * 864000000000L + *(long*)self % 864000000000L;
    }

    /// <summary>
    /// Both bounds are inclusive, and the month enumeration values are compared as plain integers.
    /// </summary>
    internal static bool IsShortInMonthRange(short* X, tsDateTime.EMonth* XMin, tsDateTime.EMonth* XMax)
    {
        short value = *X;
        return value >= (int)*XMin && value <= (int)*XMax;
    }

    internal static bool IsShortInRange(short* X, int* XMin, int* XMax)
    {
        short value = *X;
        return value >= *XMin && value <= *XMax;
    }

    internal static bool IsIntInMonthRange(int* X, tsDateTime.EMonth* XMin, tsDateTime.EMonth* XMax)
    {
        int value = *X;
        return value >= (int)*XMin && value <= (int)*XMax;
    }

    /// <summary>
    /// Applies the Gregorian rule: 2024 gives true, 1900 gives false because it divides by 100 but
    /// not by 400, and 2000 gives true.
    /// </summary>
    internal static bool IsLeapYear(int aYear)
    {
        return aYear % 4 == 0 && (aYear % 100 != 0 || aYear % 400 == 0);
    }

    internal static bool IsValidDate(tsDateTime.TDate* aDate, int* aDays)
    {
        return IsValidDateCore(aDate, aDays);
    }

    /// <summary>
    /// Reduces the value to whole days counted in seconds, adds aValue and scales back by 10^7. Any
    /// sub-second ticks are dropped, and aValue of 86400 or more spills into the next day; for
    /// example, aValue 3600 sets 01:00:00.
    /// </summary>
    internal static void SetSecondsOfDay(tsDateTime.SDateTime* self, int aValue)
    {
        *(long*)self = (*(long*)self / 864000000000L * 86400L + aValue) * 10000000L;
    }

    /// <summary>
    /// Same arithmetic as SetSecondsOfDay, but it reads the seconds through a pointer and returns
    /// self for chaining.
    /// </summary>
    internal static tsDateTime.SDateTime* SetTimeOfDay(tsDateTime.SDateTime* self, int* aTime)
    {
        *(long*)self = (*(long*)self / 864000000000L * 86400L + *aTime) * 10000000L;
        return self;
    }

    internal static bool IsIntInRange(int* X, int* XMin, int* XMax)
    {
        int value = *X;
        return value >= *XMin && value <= *XMax;
    }

    /// <summary>
    /// Uses the same bit mapping as ComputeOpenFlags; for example, mode 1 gives 2 and mode 2 gives
    /// 4.
    /// </summary>
    internal static int ComputeStreamFlags(std.StreamFlagsHolder* self, int _Mode)
    {
        int state = (_Mode & 1) != 0 ? 0 : 4;
        if ((_Mode & 2) == 0)
        {
            state = state | 2;
        }
        if ((_Mode & 8) != 0)
        {
            state = state | 8;
        }
        if ((_Mode & 4) != 0)
        {
            state = state | 16;
        }
        return state;
    }

    internal static void NoOpBoolStruct(std._Bool_struct* self)
    {
    }

    internal static bool IntsEqual(int* _Left, int* _Right)
    {
        return *_Left == *_Right;
    }

    /// <summary>
    /// A value of -1 works as a not-found marker because valid indexes are non-negative.
    /// </summary>
    internal static int GetInvalidIndex()
    {
        return -1;
    }

    internal static void ThrowIosFailure(std.ios_base.failure* self)
    {
        RaiseException((std.exception*)self);
    }

    internal static void ThrowSystemError(std.system_error* self)
    {
        RaiseException((std.exception*)self);
    }

    internal static std.OeValue* ReturnOeArg(std.OeValue* _Arg)
    {
        return _Arg;
    }

    /// <summary>
    /// These constant comparisons let the allocator-equality check always pass and the inequality
    /// check always fail.
    /// </summary>
    internal static bool AlwaysEqualOe(std.OeValue* first, std.OeValue* second)
    {
        return true;
    }

    internal static bool NeverEqualOe(std.OeValue* _Left, std.OeValue* _Right)
    {
        return false;
    }

    internal static std.OeValue* ReturnSecondOe(std.SubstrOd* self, std.OeValue* other)
    {
        return other;
    }

    /// <summary>
    /// The bounds 0 and ulong.MaxValue request all of _Right starting at its beginning, and
    /// SubstrOdFromStart forwards the same arguments.
    /// </summary>
    internal static std.SubstrOd* SubstrOdRange(std.SubstrOd* self, std.SubstrOd* _Right)
    {
        return SubstrOdRange(self, _Right, 0ul, ulong.MaxValue);
    }

    internal static std.SubstrOd* SubstrOdFromStart(std.SubstrOd* self, std.SubstrOd* _Right)
    {
        return SubstrOdRange(self, _Right, 0ul, ulong.MaxValue);
    }

    internal static std.SubstrOd* ReturnOdSelf(std.SubstrOd* _Arg)
    {
        return _Arg;
    }

    internal static void ThrowRangeError(std.range_error* self)
    {
        RaiseException((std.exception*)self);
    }

    /// <summary>
    /// Converts the parts to seconds, rebuilds whole days in seconds and adds them, then scales to
    /// milliseconds and then to ticks. One millisecond adds 10000 ticks, and existing sub-second
    /// ticks are replaced.
    /// </summary>
    internal static tsDateTime.SDateTime* SetTimeFromParts(tsDateTime.SDateTime* self, int aHour, int aMinute, int aSecond, int aMilisecond)
    {
        int seconds = ToSecondsOfDay(aHour, aMinute, aSecond);
        *(long*)self = ((*(long*)self / 864000000000L * 86400L + seconds) * 1000L + aMilisecond) * 10000L;
        return self;
    }

    /// <summary>
    /// Copies by byte length rather than by the terminator, so embedded null characters survive. A
    /// null source returns null, and a failed allocation is reported as out of memory.
    /// </summary>
    internal static char* AllocBstrFromData(BstrWrapper.Data_t* self)
    {
        char* source = *(char**)self;
        if (source != null)
        {
            char* copy = (char*)SysAllocStringByteLen((sbyte*)source, SysStringByteLen(source));
            if (copy == null)
            {
                _com_issue_error(-2147024882); // E_OUTOFMEMORY
            }
            return copy;
        }
        return null;
    }

    /// <summary>
    /// VariantCopy releases what self held before copying, and any negative HRESULT is raised
    /// instead of being returned.
    /// </summary>
    internal static _variant_t* CopyVariant(_variant_t* self, tagVARIANT* varSrc)
    {
        int result = VariantCopy((tagVARIANT*)self, varSrc);
        if (result < 0)
        {
            _com_issue_error(result);
        }
        return self;
    }

    internal static std.CharAllocator* ReturnOkArg(std.CharAllocator* _Arg)
    {
        return _Arg;
    }

    internal static bool AlwaysEqualOk(std.CharAllocator* first, std.CharAllocator* second)
    {
        return true;
    }

    internal static bool NeverEqualOk(std.CharAllocator* _Left, std.CharAllocator* _Right)
    {
        return false;
    }

    internal static std.CharAllocator* ReturnSecondOk(std.ByteIterator* self, std.CharAllocator* other)
    {
        return other;
    }

    internal static std.ByteIterator* SubstrOjRange(std.ByteIterator* self, std.ByteIterator* _Right)
    {
        return SubstrOjRange(self, _Right, 0ul, ulong.MaxValue);
    }

    internal static std.ByteIterator* SubstrOjFromStart(std.ByteIterator* self, std.ByteIterator* _Right)
    {
        return SubstrOjRange(self, _Right, 0ul, ulong.MaxValue);
    }

    internal static std.ByteIterator* ReturnOjSelf(std.ByteIterator* _Arg)
    {
        return _Arg;
    }

    /// <summary>
    /// Copies the implementation pointer and adds a reference for the new holder, so the source and
    /// the target share one implementation.
    /// </summary>
    internal static std.locale* AssignLocale(std.locale* self, std.locale* _Right)
    {
        long impl = *(long*)_Right;
        *(long*)self = impl;
        IncrementLocaleRef(impl);
        return self;
    }

    /// <summary>
    /// The character pointer points 24 bytes past the start of its header, so stepping back by 24
    /// reaches the CStringData record.
    /// </summary>
    internal static ATL.CStringData* GetCStringData(ATL.AtlStringHandle* self)
    {
        return (ATL.CStringData*)(*(byte**)self - 24);
    }

    /// <summary>
    /// Unsigned addition wraps around, so the sum is smaller than an addend only on overflow; for
    /// example, 0xFFFFFFFF + 2 wraps to 1, which is below 2. On failure *puResult is left
    /// unchanged.
    /// </summary>
    internal static int AddUIntChecked(uint uAugend, uint uAddend, uint* puResult)
    {
        uint sum = uAugend + uAddend;
        if (sum < uAddend)
        {
            return -2147024362; // arithmetic overflow
        }
        *puResult = sum;
        return 0;
    }

    /// <summary>
    /// Multiplying in 64 bits cannot overflow for two 32-bit inputs; for example, 65536 × 65536 =
    /// 2^32 exceeds uint.MaxValue and fails, while 65535 × 65537 = 0xFFFFFFFF fits.
    /// </summary>
    internal static int MultiplyUIntChecked(uint uMultiplicand, uint uMultiplier, uint* puResult)
    {
        ulong product = (ulong)uMultiplicand * uMultiplier;
        if (product <= uint.MaxValue)
        {
            *puResult = (uint)product;
            return 0;
        }
        return -2147024362; // arithmetic overflow
    }

    internal static PowerLanguage.PLDataLoader.Native.by_data_feed* InitDataFeed(PowerLanguage.PLDataLoader.Native.by_data_feed* self, string data_feed)
    {
        AssignBstr((BstrWrapper*)self, data_feed);
        return self;
    }

    /// <summary>
    /// The slot is cleared after freeing so that a repeated release does nothing.
    /// </summary>
    internal static void ReleaseDataFeed(PowerLanguage.PLDataLoader.Native.by_data_feed* self)
    {
        void* data = *(void**)self;
        if (data != null)
        {
            FreeBstrData((ulong)data);
            *(void**)self = null;
        }
    }

    internal static void ReleaseDfNameCategory(PowerLanguage.PLDataLoader.Native.by_df_and_name_and_category* self)
    {
        ReleaseDfName((PowerLanguage.PLDataLoader.Native.by_df_and_name*)self);
    }

    internal static void NoOpSinkRelease(PowerLanguage.PLDataLoader.Native.details.NativeSink* self)
    {
    }

    internal static void ReleaseAdc(std.AdcHandle* self)
    {
        ReleaseMapAllocator((std.MapAllocator*)self);
    }

    internal static void ReleaseAde(std.AdeHandle* self)
    {
        ReleaseTreeAllocator((std.TreeAllocator*)self);
    }

    internal static void ReleaseAdf(std.AdfHandle* self)
    {
        ReleaseNodeTreeAllocator((std.NodeTreeAllocator*)self);
    }

    internal static DateTime FromOADateSource(int Source)
    {
        return DateTime.FromOADate(Source);
    }

    /// <summary>
    /// Runs the four setup steps in a fixed order on the same storage object: lock, exchange table,
    /// container, then callback.
    /// </summary>
    internal static void InitSymbolStorage(PowerLanguage.PLDataLoader.Native.CSymbolStorageImpl* self)
    {
        InitSymbolStorageLock(self);
        LoadExchangeTable(self);
        InitSymbolContainer(self);
        InitSymbolCallback(self);
    }

    // unknown exchanges fall back to the undefined exchange entry
    internal static int LookupExchangeIndex(PowerLanguage.PLDataLoader.Native.CSymbolStorageImpl* self, string exchange)
    {
        int index = FindExchangeIndex(self, exchange);
        if (0 == index)
        {
            index = FindExchangeIndex(self, "UNDEF");
        }
        return index;
    }

    /// <summary>
    /// Uses a fixed absolute tolerance, so 1.0 and 1.0 + 1e-13 compare equal regardless of
    /// magnitude; a NaN operand always compares unequal.
    /// </summary>
    internal static bool DoublesNearlyEqual(double* _1, double* _2)
    {
        return Math.Abs(*_1 - *_2) <= 1e-12;
    }

    internal static ComHandle* ClearComPointer(ComHandle* self)
    {
        *(void**)self = null;
        return self;
    }

    /// <summary>
    /// The holder is cleared before creation so that it never keeps a stale pointer. E_NOINTERFACE
    /// is tolerated without raising, and the holder then keeps whatever the core call stored.
    /// </summary>
    internal static ComHandle* CreateComInstance(ComHandle* self, _GUID* clsid, IUnknown* pOuter, uint dwClsContext)
    {
        *(void**)self = null;
        int result = CreateComHandleInstance(self, clsid, pOuter, dwClsContext);
        if (result < 0 && result != -2147467262) // E_NOINTERFACE
        {
            _com_issue_error(result);
        }
        return self;
    }

    internal static ITS_tsudfcom.ItsTable* GetItsTable(ComHandle* self)
    {
        return *(ITS_tsudfcom.ItsTable**)self;
    }

    /// <summary>
    /// Reports exactly one type-information object, and a null output pointer returns an error code
    /// instead of being written.
    /// </summary>
    internal static int GetTypeInfoCount(ATL.ModuleLock* self, uint* pctinfo)
    {
        if (pctinfo == null)
        {
            return -2147467261; // E_POINTER
        }
        *pctinfo = 1;
        return 0;
    }

    internal static NullableHandle* CreateQmStorageInstance(NullableHandle* self, _GUID* clsid, IUnknown* pOuter, uint dwClsContext)
    {
        *(void**)self = null;
        int result = CreateQmStorageCore(self, clsid, pOuter, dwClsContext);
        if (result < 0 && result != -2147467262) // E_NOINTERFACE
        {
            _com_issue_error(result);
        }
        return self;
    }

    /// <summary>
    /// Raises instead of returning null, so callers can dereference the result directly.
    /// </summary>
    internal static ITS_qmStorage.IqmStorage* GetQmStorageChecked(NullableHandle* self)
    {
        ITS_qmStorage.IqmStorage* storage = *(ITS_qmStorage.IqmStorage**)self;
        if (storage == null)
        {
            _com_issue_error(-2147467261); // E_POINTER
        }
        return storage;
    }

    internal static boost.SinkHandle* ClearSinkPointer(boost.SinkHandle* self)
    {
        *(void**)self = null;
        return self;
    }

    internal static PowerLanguage.PLDataLoader.Native.details.NativeSink* GetSinkPointer(boost.SinkHandle* self)
    {
        return *(PowerLanguage.PLDataLoader.Native.details.NativeSink**)self;
    }

    internal static PowerLanguage.PLDataLoader.Native.details.NativeSink* GetSinkPointerCopy(boost.SinkHandle* self)
    {
        return *(PowerLanguage.PLDataLoader.Native.details.NativeSink**)self;
    }

    internal static void ReleaseAdi(std.StdBlock32C* self)
    {
        ReleaseBlock(self);
    }

    [DebuggerStepThrough]
    [SecuritySafeCritical]
    internal static GcHandleHolder* AllocGcHandle(GcHandleHolder* self)
    {
        GCHandle handle = GCHandle.Alloc(null);
        *(void**)self = GCHandle.ToIntPtr(handle).ToPointer();
        return self;
    }

    [SecurityCritical]
    [DebuggerStepThrough]
    internal static void FreeGcHandle(GcHandleHolder* self)
    {
        GCHandle handle = GCHandle.FromIntPtr(new IntPtr(*(void**)self));
        handle.Free();
        *(void**)self = null;
    }

    [SecurityCritical]
    [DebuggerStepThrough]
    internal static GcHandleHolder* SetGcHandleTarget(GcHandleHolder* self, PowerLanguage.ISymbolsStorageCallback t)
    {
        GCHandle handle = GCHandle.FromIntPtr(new IntPtr(*(void**)self));
        handle.Target = t;
        return self;
    }

    [SecuritySafeCritical]
    internal static PowerLanguage.ISymbolsStorageCallback GetGcHandleTarget(GcHandleHolder* self)
    {
        GCHandle handle = GCHandle.FromIntPtr(new IntPtr(*(void**)self));
        return (PowerLanguage.ISymbolsStorageCallback)handle.Target;
    }

    internal static std.MapIteratorBase* IncrementIterator(std.MapIteratorBase* self)
    {
        IncrementIterator((std.HeadIterator*)self);
        return self;
    }

    /// <summary>
    /// Compares node addresses only, which is the test used to detect reaching the end of
    /// iteration.
    /// </summary>
    internal static bool AcxsDiffer(std.MapIteratorBase* self, std.MapIteratorBase* _Right)
    {
        return *(void**)self != *(void**)_Right;
    }

    /// <summary>
    /// The value sits 24 bytes into the node, after the node's leading fields.
    /// </summary>
    internal static std.ValueRef* GetAdpFromAdo(std.HeadIterator* self)
    {
        return (std.ValueRef*)(*(byte**)self + 24);
    }

    internal static ITS_qmStorage.IqmStorageNotify* GetQmStorageNotifyChecked(QmStorageNotifyHandle* self)
    {
        ITS_qmStorage.IqmStorageNotify* notify = *(ITS_qmStorage.IqmStorageNotify**)self;
        if (notify == null)
        {
            _com_issue_error(-2147467261); // E_POINTER
        }
        return notify;
    }

    /// <summary>
    /// Follows the same clear, create and tolerate-E_NOINTERFACE pattern as CreateComInstance.
    /// </summary>
    internal static RequestHandle* CreateRequestInstance(RequestHandle* self, _GUID* clsid, IUnknown* pOuter, uint dwClsContext)
    {
        *(void**)self = null;
        int result = CreateRequestCore(self, clsid, pOuter, dwClsContext);
        if (result < 0 && result != -2147467262) // E_NOINTERFACE
        {
            _com_issue_error(result);
        }
        return self;
    }

    internal static ITS_tsudfcom.ItsRequest* GetItsRequest(RequestHandle* self)
    {
        return *(ITS_tsudfcom.ItsRequest**)self;
    }

    /// <summary>
    /// Unlike GetItsRequest, this variant raises on a null pointer instead of returning it.
    /// </summary>
    internal static ITS_tsudfcom.ItsRequest* GetItsRequestChecked(RequestHandle* self)
    {
        ITS_tsudfcom.ItsRequest* request = *(ITS_tsudfcom.ItsRequest**)self;
        if (request == null)
        {
            _com_issue_error(-2147467261); // E_POINTER
        }
        return request;
    }
}
