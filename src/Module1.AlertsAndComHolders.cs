/*
 * Helpers over native memory in which every iterator, handle and COM pointer holder is one 64-bit
 * word, read or written through pointer casts. Iterators hold a node address, values sit 24 bytes
 * into their node, and two iterators are equal when their addresses match. Holders start zeroed.
 * Checked getters raise E_POINTER through _com_issue_error when the word is zero, while raw
 * getters return it as it is. Guards store a critical-section pointer and then enter it, and the
 * matching leave reads that pointer back, so an enter must come before its leave. The static flags
 * avs, avt and avu are only ever lowered here, and SetBugSlayerClient writes one shared static
 * client.
 */
using System;
using System.Diagnostics;
using System.Runtime.CompilerServices;
using System.Runtime.ExceptionServices;
using System.Runtime.InteropServices;
using System.Security;
using ITS_MessageCenter.alerts_sender;

internal partial class Module1
{
    /// <summary>
    /// Advances through the overload for the other iterator type, using the same pointer word. It
    /// returns self, so the caller sees the advanced position in place.
    /// </summary>
    internal static unsafe std.iu* IncrementIterator(std.iu* self)
    {
        IncrementIterator((std.iw*)self);
        return self;
    }

    /// <summary>
    /// Reinterprets the element's storage as a uint without copying it.
    /// </summary>
    internal static unsafe uint* AsUIntPointer(std.ix* value) => (uint*)value;

    /// <summary>
    /// Identity: the argument comes back unchanged, with no conversion or copy.
    /// </summary>
    internal static unsafe std.iu* PassThroughIu(std.iu* arg) => arg;

    /// <summary>
    /// Largest element count for this allocator: 2^60 - 1, so count * 16 bytes still fits in 64
    /// bits.
    /// </summary>
    internal static unsafe ulong MaxAllocCount(std.jd* self) => 1152921504606846975UL;

    /// <summary>
    /// Gives the same 2^60 - 1 bound as MaxAllocCount and never reads self. For example,
    /// 1152921504606846975 * 16 = 18446744073709551600, which is 16 below 2^64.
    /// </summary>
    internal static unsafe ulong MaxAllocCountOf(std.iv* self) => 1152921504606846975UL;

    internal static unsafe std.iu* ForwardIu(std.iu* arg) => arg;

    internal static unsafe std.ix* PassThroughIx(std.ix* arg) => arg;

    /// <summary>
    /// The node is built from value by BuyListNode before InsertListNode links it at where. The
    /// result pointer passed in is also what comes back.
    /// </summary>
    internal static unsafe std.iu* InsertAt(std.iv* self, std.iu* result, std.bt where, std.ix* value)
    {
        InsertListNode(self, result, where, BuyListNode((std.ja*)self, value));
        return result;
    }

    /// <summary>
    /// Node layout puts the stored value 24 bytes into the node, after three 8-byte link fields.
    /// </summary>
    internal static unsafe std.ix* ValueSlot(std.bt* self) => (std.ix*)(*(long*)self + 24L);

    /// <summary>
    /// Uses the same 24-byte offset as ValueSlot but starts from the other iterator type. For
    /// example, a node word of 4096 gives a value slot at 4120.
    /// </summary>
    internal static unsafe std.ix* ValueSlotOf(std.iu* self) => (std.ix*)(*(long*)self + 24L);

    /// <summary>
    /// Stores nothing: compare is not kept, and self's memory is left untouched and returned.
    /// </summary>
    internal static unsafe std.iz* ConstructWithCompare(std.iz* self, std.bo compare) => self;

    /// <summary>
    /// Rebinding copies no state from source; self is returned as it was.
    /// </summary>
    internal static unsafe std.ji* RebindAllocator(std.ji* self, std.jd* source) => self;

    /// <summary>
    /// Neither compare nor allocator is recorded; self is returned unchanged.
    /// </summary>
    internal static unsafe std.iy* InitListValue(std.iy* self, std.bo* compare, std.jd* allocator) => self;

    /// <summary>
    /// Assignment is a no-op: other is not read.
    /// </summary>
    [SpecialName]
    internal static unsafe std.jd* AssignAllocator(std.jd* self, std.jd* other) => self;

    /// <summary>
    /// Leaves self's bytes as they are.
    /// </summary>
    internal static unsafe std.jd* InitAllocator(std.jd* self) => self;

    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool IsEqualNode(std.bt* self, std.bt* right)
    {
        // Iterators are equal only when they refer to the same node address.
        return *(long*)self == *(long*)right;
    }

    /// <summary>
    /// Always the exact negation of IsEqualNode on the same two words.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool IsNotEqualNode(std.bt* self, std.bt* right)
    {
        return *(long*)self != *(long*)right;
    }

    /// <summary>
    /// The iterator's first 8 bytes are the node address, and this returns them without
    /// dereferencing.
    /// </summary>
    internal static unsafe std.iy._Node* NodeOf(std.iw* self) => (std.iy._Node*)(*(long*)self);

    /// <summary>
    /// Runs no code, so elements are not torn down one by one. Their storage, 24 bytes into a node,
    /// goes away only when DeallocateNode deletes the node.
    /// </summary>
    internal static unsafe void DestroyElement(std.ix* ptr)
    {
    }

    /// <summary>
    /// Also runs no code: nothing is freed for ptr itself.
    /// </summary>
    internal static unsafe void DeallocateElement(std.jd* self, std.ix* ptr)
    {
    }

    /// <summary>
    /// No element cleanup happens at dest.
    /// </summary>
    internal static unsafe void DestroyElementAt(std.jd* allocator, std.ix* dest)
    {
    }

    /// <summary>
    /// Forwards value unchanged, with no copy or move.
    /// </summary>
    internal static unsafe std.ix* ForwardValue(std.ix* value) => value;

    internal static unsafe void DeallocateNode(std.ji* self, std.iy._Node* ptr, ulong count)
    {
        // The element count is ignored; each node was allocated on its own and is freed with a
        // single delete.
        delete((void*)ptr);
    }

    /// <summary>
    /// Steps back through the overload for the other iterator type and returns self for chaining.
    /// </summary>
    internal static unsafe std.bt* DecrementIterator(std.bt* self)
    {
        DecrementIterator((std.iw*)self);
        return self;
    }

    /// <summary>
    /// Only the node pointer is kept. The container argument is not recorded, so the iterator
    /// cannot tell which list it belongs to.
    /// </summary>
    internal static unsafe std.iw* InitDequeList(std.iw* self, std.iy._Node* node, std.ja* list)
    {
        *(long*)self = (long)node;
        return self;
    }

    /// <summary>
    /// Same layout as InitDequeList: the node address goes in the first word and list is ignored.
    /// </summary>
    internal static unsafe std.bt* InitDequeSet(std.bt* self, std.iy._Node* node, std.ja* list)
    {
        *(long*)self = (long)node;
        return self;
    }

    /// <summary>
    /// As above, only the node address is stored.
    /// </summary>
    internal static unsafe std.iu* InitDequeIterator(std.iu* self, std.iy._Node* node, std.ja* list)
    {
        *(long*)self = (long)node;
        return self;
    }

    /// <summary>
    /// Reads the node's first 8 bytes as a node pointer, the first of its link fields, and returns
    /// their address so callers can read or overwrite that link.
    /// </summary>
    internal static unsafe std.iy._Node** NodeLinkSlot(std.iy._Node* node) => (std.iy._Node**)node;

    /// <summary>
    /// Node teardown is handed to DestroyListNodes through a cast of the same address.
    /// </summary>
    internal static unsafe void DestroyList(std.jh* self)
    {
        DestroyListNodes((std.iv*)self);
    }

    /// <summary>
    /// Replaces the shared static CurrentBugSlayerClient for every caller. self is neither read nor
    /// changed.
    /// </summary>
    internal static unsafe BugSlayerUtil.jj* SetBugSlayerClient(BugSlayerUtil.jj* self, BugSlayerUtil.BugSlayerClient* client)
    {
        CurrentBugSlayerClient = client;
        return self;
    }

    /// <summary>
    /// Reports avu. Within these methods only the ClearFlagJk overloads assign it, and they can
    /// only turn it from true to false.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    internal static bool IsFlagSet() => avu;

    /// <summary>
    /// Tree nodes use the same layout, with the value at offset 24.
    /// </summary>
    internal static unsafe std.jp* TreeValueSlot(std.jo* self) => (std.jp*)(*(long*)self + 24L);

    /// <summary>
    /// Same 24-byte offset as TreeValueSlot. The two differ only in intent, not in the address
    /// computed.
    /// </summary>
    internal static unsafe std.jp* TreeConstValueSlot(std.jo* self) => (std.jp*)(*(long*)self + 24L);

    /// <summary>
    /// Catching the structured exception here needs HandleProcessCorruptedStateExceptions; without
    /// it the runtime would not deliver it to this catch, and it would leave the method instead of
    /// becoming an HRESULT.
    /// </summary>
    [HandleProcessCorruptedStateExceptions]
    internal static unsafe int InitCriticalSectionSafe(BugSlayerUtil.CComCriticalSection* section)
    {
        try {
            InitializeCriticalSection((_RTL_CRITICAL_SECTION*)section);
        }
        catch {
            // Exception code -1073741801 (0xC0000017) is STATUS_NO_MEMORY and maps to
            // E_OUTOFMEMORY; any other failure maps to E_FAIL. Success returns S_OK (0).
            return (Marshal.GetExceptionCode() == -1073741801) ? -2147024882 : -2147467259;
        }
        // Reached only when InitializeCriticalSection raised nothing.
        return 0;
    }

    /// <summary>
    /// Whatever FindTreeNode returns is stored unchanged as the iterator's only word. The same
    /// result pointer is handed back for chaining.
    /// </summary>
    internal static unsafe std.jm* FindKey(std.jn* self, std.jm* result, uint* key)
    {
        *(long*)result = (long)FindTreeNode(self, key);
        return result;
    }

    /// <summary>
    /// A default reference holds node 0. Under address comparison it equals only other zeroed
    /// iterators.
    /// </summary>
    internal static unsafe std.jo* InitTreeNodeRef(std.jo* self)
    {
        *(long*)self = 0L;
        return self;
    }

    /// <summary>
    /// Zeroed the same way, so two default iterators compare equal.
    /// </summary>
    internal static unsafe std.bu* InitTreeIterator(std.bu* self)
    {
        *(long*)self = 0L;
        return self;
    }

    /// <summary>
    /// Advances through the overload for the other node-reference type, on the same word.
    /// </summary>
    internal static unsafe std.bu* IncrementIterator(std.bu* self)
    {
        IncrementIterator((std.jo*)self);
        return self;
    }

    /// <summary>
    /// Same forwarding for the other iterator type.
    /// </summary>
    internal static unsafe std.jm* IncrementIterator(std.jm* self)
    {
        IncrementIterator((std.jo*)self);
        return self;
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool IsLessThan(std.bo* self, uint* left, uint* right)
    {
        // Keys are ordered as unsigned integers, so the order follows plain numeric value.
        return *left < *right;
    }

    /// <summary>
    /// Reads the tree value's first four bytes as a uint, the type that IsLessThan and FindKey work
    /// with.
    /// </summary>
    internal static unsafe uint* AsUIntPointer(std.jp* value) => (uint*)value;

    /// <summary>
    /// Identity on a bool pointer.
    /// </summary>
    internal static unsafe bool* PassThroughBool(bool* arg) => arg;

    internal static unsafe std.jm* PassThroughJm(std.jm* arg) => arg;

    /// <summary>
    /// Same 2^60 - 1 limit as MaxAllocCount.
    /// </summary>
    internal static unsafe ulong MaxSizeOfJx(std.jx* self) => 1152921504606846975UL;

    /// <summary>
    /// Returns the same constant as MaxSizeOfJx and ignores self.
    /// </summary>
    internal static unsafe ulong MaxSizeOfJn(std.jn* self) => 1152921504606846975UL;

    internal static unsafe bool* ForwardBool(bool* arg) => arg;

    internal static unsafe std.jm* ForwardJm(std.jm* arg) => arg;

    /// <summary>
    /// Placement form: no memory is allocated and the given address is returned.
    /// </summary>
    internal static unsafe void* @new(ulong size, void* where) => where;

    internal static unsafe void delete(void* ptr, void* place)
    {
    }

    internal static unsafe uint* PassThroughUInt(uint* arg) => arg;

    internal static unsafe uint* ForwardUInt(uint* arg) => arg;

    /// <summary>
    /// Returns the tree value pointer unchanged.
    /// </summary>
    internal static unsafe std.jp* PassThroughJp(std.jp* arg) => arg;

    /// <summary>
    /// The node is built from value by BuyTreeNode before InsertTreeNode places it at where. result
    /// is passed to InsertTreeNode and then returned.
    /// </summary>
    internal static unsafe std.jm* InsertPosition(std.jn* self, std.jm* result, std.bu where, std.jp* value)
    {
        InsertTreeNode(self, result, where, BuyTreeNode((std.ju*)self, value));
        return result;
    }

    /// <summary>
    /// The value lies 24 bytes past the node address held in the iterator.
    /// </summary>
    internal static unsafe std.jp* TreeIteratorValue(std.bu* self) => (std.jp*)(*(long*)self + 24L);

    /// <summary>
    /// Same offset for the other iterator type.
    /// </summary>
    internal static unsafe std.jp* TreeIteratorValue(std.jm* self) => (std.jp*)(*(long*)self + 24L);

    /// <summary>
    /// compare is taken by value and dropped, and self is left unchanged.
    /// </summary>
    internal static unsafe std.jt* ConstructWithCompare(std.jt* self, std.bo compare) => self;

    internal static unsafe std.kc* RebindAllocator(std.kc* self, std.jx* source) => self;

    /// <summary>
    /// Stores neither argument.
    /// </summary>
    internal static unsafe std.js* InitTreeValue(std.js* self, std.bo* compare, std.jx* allocator) => self;

    [SpecialName]
    internal static unsafe std.jx* AssignAllocator(std.jx* self, std.jx* other) => self;

    internal static unsafe std.jx* InitAllocator(std.jx* self) => self;

    /// <summary>
    /// Iterators match only when both hold the same node address, so a zeroed iterator matches only
    /// another zeroed one.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool IsEqualTreeIterator(std.bu* self, std.bu* right)
    {
        return *(long*)self == *(long*)right;
    }

    /// <summary>
    /// Negation of IsEqualTreeIterator.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool IsNotEqualTreeIterator(std.bu* self, std.bu* right)
    {
        return *(long*)self != *(long*)right;
    }

    /// <summary>
    /// Returns the stored node address as a node pointer, without reading the node.
    /// </summary>
    internal static unsafe std.js._Node* TreeNodeOf(std.jo* self) => (std.js._Node*)(*(long*)self);

    internal static unsafe sbyte* AsSBytePointer(sbyte* arg) => arg;

    /// <summary>
    /// Swaps through a temporary. If left and right are the same address, the byte comes out
    /// unchanged.
    /// </summary>
    internal static unsafe void SwapSBytes(sbyte* left, sbyte* right)
    {
        sbyte temp = *left;
        *left = *right;
        *right = temp;
    }

    /// <summary>
    /// Tree values get no per-element cleanup. Their memory is released with the node in
    /// DeallocateTreeNode.
    /// </summary>
    internal static unsafe void DestroyValue(std.jp* ptr)
    {
    }

    internal static unsafe void DeallocateValue(std.jx* self, std.jp* ptr)
    {
    }

    internal static unsafe void DestroyValueAt(std.jx* allocator, std.jp* dest)
    {
    }

    internal static unsafe std.jp* ForwardValue(std.jp* value) => value;

    /// <summary>
    /// As in DeallocateNode, count is ignored and the single node is freed with one delete.
    /// </summary>
    internal static unsafe void DeallocateTreeNode(std.kc* self, std.js._Node* ptr, ulong count)
    {
        delete((void*)ptr);
    }

    /// <summary>
    /// Steps back through the node-reference overload and returns self.
    /// </summary>
    internal static unsafe std.bu* DecrementIterator(std.bu* self)
    {
        DecrementIterator((std.jo*)self);
        return self;
    }

    /// <summary>
    /// Does nothing. Iterators here keep no link to their container, which matches the Init
    /// overloads that ignore list.
    /// </summary>
    internal static unsafe void AdoptIterator(std._Iterator_base0* self, void* container)
    {
    }

    /// <summary>
    /// Only node is kept, and list is ignored.
    /// </summary>
    internal static unsafe std.jo* InitTreeNodeRef(std.jo* self, std.js._Node* node, std.ju* list)
    {
        *(long*)self = (long)node;
        return self;
    }

    internal static unsafe std.bu* InitTreeIterator(std.bu* self, std.js._Node* node, std.ju* list)
    {
        *(long*)self = (long)node;
        return self;
    }

    /// <summary>
    /// Same single-word layout as the other tree iterator initializers.
    /// </summary>
    internal static unsafe std.jm* InitTreeIterator(std.jm* self, std.js._Node* node, std.ju* list)
    {
        *(long*)self = (long)node;
        return self;
    }

    /// <summary>
    /// The node's first 8 bytes are treated as a link to another node.
    /// </summary>
    internal static unsafe std.js._Node** TreeNodeLinkSlot(std.js._Node* node) => (std.js._Node**)node;

    /// <summary>
    /// Teardown goes to DestroyTreeNodes on the same address.
    /// </summary>
    internal static unsafe void DestroyTree(std.kb* self)
    {
        DestroyTreeNodes((std.jn*)self);
    }

    internal static unsafe int DeleteCriticalSectionSafe(BugSlayerUtil.CComCriticalSection* section)
    {
        // Always reports S_OK; DeleteCriticalSection has no failure result to pass on.
        DeleteCriticalSection((_RTL_CRITICAL_SECTION*)section);
        return 0;
    }

    /// <summary>
    /// After this, the section must not be entered by any thread or used again unless it is
    /// reinitialized.
    /// </summary>
    internal static unsafe void DeleteAutoCriticalSection(BugSlayerUtil.CComAutoCriticalSection* section)
    {
        DeleteCriticalSection((_RTL_CRITICAL_SECTION*)section);
    }

    /// <summary>
    /// Same deletion, applied to the guarded-section type.
    /// </summary>
    internal static unsafe void DeleteGuardSection(GuardedSection* section)
    {
        DeleteCriticalSection((_RTL_CRITICAL_SECTION*)section);
    }

    /// <summary>
    /// Example: with avs true, a flag byte of 0 makes avs false, and a later byte of 1 leaves it
    /// false.
    /// </summary>
    internal static unsafe void ClearFlagGt(BugSlayerUtil.gt* flag)
    {
        // The flag can only be cleared here, never set: avs stays true only while both it and the
        // byte are nonzero.
        avs = *(byte*)flag != 0 && avs;
    }

    /// <summary>
    /// Only the first byte of *flag is read, whatever the flag type's size.
    /// </summary>
    internal static unsafe void ClearFlagGt(BugSlayerUtil.gy* flag)
    {
        avs = *(byte*)flag != 0 && avs;
    }

    internal static unsafe void ClearFlagHk(BugSlayerUtil.hk* flag)
    {
        // Same one-way rule for avt.
        avt = *(byte*)flag != 0 && avt;
    }

    /// <summary>
    /// Same one-byte test as the other ClearFlagHk.
    /// </summary>
    internal static unsafe void ClearFlagHk(BugSlayerUtil.it* flag)
    {
        avt = *(byte*)flag != 0 && avt;
    }

    internal static unsafe void ClearFlagJk(BugSlayerUtil.jk* flag)
    {
        // Same one-way rule for avu, which IsFlagSet reports.
        avu = *(byte*)flag != 0 && avu;
    }

    /// <summary>
    /// Same one-byte test as the other ClearFlagJk.
    /// </summary>
    internal static unsafe void ClearFlagJk(BugSlayerUtil.jq* flag)
    {
        avu = *(byte*)flag != 0 && avu;
    }

    internal static unsafe int EnterSection(BugSlayerUtil.CComCriticalSection* section)
    {
        EnterCriticalSection((_RTL_CRITICAL_SECTION*)section);
        // Always reports S_OK, since entering blocks until the section is owned.
        return 0;
    }

    /// <summary>
    /// Stores lock_ before entering, so LeaveGuard can find the same section. A thread that already
    /// owns it enters again, and each enter needs its own leave.
    /// </summary>
    internal static unsafe GuardedSection.Guard* EnterGuard(GuardedSection.Guard* guard, BugSlayerUtil.CComAutoCriticalSection* lock_)
    {
        *(long*)guard = (long)lock_;
        EnterCriticalSection((_RTL_CRITICAL_SECTION*)lock_);
        return guard;
    }

    /// <summary>
    /// Always returns S_OK. The section must be owned by the calling thread, since
    /// LeaveCriticalSection reports nothing back.
    /// </summary>
    internal static unsafe int LeaveSection(BugSlayerUtil.CComCriticalSection* section)
    {
        LeaveCriticalSection((_RTL_CRITICAL_SECTION*)section);
        return 0;
    }

    internal static unsafe void LeaveGuard(GuardedSection.Guard* guard)
    {
        // Reads the section pointer stored by EnterGuard; the guard must have been set by
        // EnterGuard, not merely zeroed.
        LeaveCriticalSection(*(_RTL_CRITICAL_SECTION**)guard);
    }

    internal static unsafe void* AllocateBytes(ulong sz) => @new(sz);

    internal static unsafe void FreeBstr(BstrWrapper* bstr)
    {
        ulong num = (ulong)(*(long*)bstr);
        // A zero handle means nothing is held; after release the slot is zeroed so a second call
        // does nothing.
        if (num != 0UL) {
            FreeBstrData(num);
            *(long*)bstr = 0L;
        }
    }

    internal static unsafe void ReleaseBstr(BstrWrapper* bstr)
    {
        ulong num = (ulong)(*(long*)bstr);
        // Same rule as FreeBstr: release only a nonzero handle, then clear it to prevent a double
        // release.
        if (num != 0UL) {
            FreeBstrData(num);
            *(long*)bstr = 0L;
        }
    }

    /// <summary>
    /// VariantInit marks the variant empty without freeing anything, so it belongs on fresh memory
    /// before the first ClearVariant.
    /// </summary>
    internal static unsafe _variant_t* InitVariant(_variant_t* variant)
    {
        VariantInit((tagVARIANT*)variant);
        return variant;
    }

    /// <summary>
    /// VariantClear releases what the variant holds and leaves it empty. Its HRESULT is discarded
    /// here.
    /// </summary>
    internal static unsafe void ClearVariant(_variant_t* variant) => VariantClear((tagVARIANT*)variant);

    /// <summary>
    /// Reinterprets the data block's first 8 bytes as a slot holding a wide-character pointer.
    /// </summary>
    internal static unsafe char** AsCharPointerPointer(BstrWrapper.Data_t* data) => (char**)data;

    internal static unsafe ITS_BugSlayerUtil.IBugSlayer* GetBugSlayerOrThrow(ResetHandle* handle)
    {
        ulong num = (ulong)(*(long*)handle);
        if (num == 0UL) {
            // An empty pointer raises E_POINTER (-2147467261) as a COM error rather than returning
            // null.
            _com_issue_error(-2147467261);
        }
        return (ITS_BugSlayerUtil.IBugSlayer*)num;
    }

    /// <summary>
    /// Captures the thread's last-error code so code in between can call Win32 functions without
    /// losing it. Stored as int and cast back to uint in RestoreLastError, it round-trips every
    /// 32-bit value unchanged.
    /// </summary>
    internal static unsafe BugSlayerUtil.SaveLastError* SaveLastError(BugSlayerUtil.SaveLastError* saved)
    {
        *(int*)saved = (int)GetLastError();
        return saved;
    }

    /// <summary>
    /// Puts back the code saved by SaveLastError. It is meaningful only after that call filled
    /// saved.
    /// </summary>
    internal static unsafe void RestoreLastError(BugSlayerUtil.SaveLastError* saved)
    {
        SetLastError((uint)(*(int*)saved));
    }

    /// <summary>
    /// Takes no lock and writes nothing to guard; it only returns it, so there is no leave call to
    /// pair with.
    /// </summary>
    internal static unsafe BugSlayerUtil.NoLock.Guard* NoLockGuard(BugSlayerUtil.NoLock* self, BugSlayerUtil.NoLock.Guard* guard) => guard;

    /// <summary>
    /// Unlike GetBugSlayerOrThrow, returns null for an empty handle without raising.
    /// </summary>
    internal static unsafe ITS_BugSlayerUtil.IBugSlayer* GetBugSlayer(ResetHandle* handle) => (ITS_BugSlayerUtil.IBugSlayer*)(*(long*)handle);

    /// <summary>
    /// Runs no cleanup for the manager.
    /// </summary>
    internal static unsafe void DisposeFakeBuilderManager(BugSlayerUtil.FakeBuilderManager* manager)
    {
    }

    /// <summary>
    /// True exactly when GetBugSlayerOrThrow would not raise.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool HasValue(ResetHandle* handle)
    {
        return *(long*)handle != 0L;
    }

    internal static unsafe ITS_BugSlayerUtil.IBugSlayer* ReleaseValue(ResetHandle* handle)
    {
        // Ownership moves to the caller: the handle is cleared and the previous pointer is
        // returned without being released.
        long num = *(long*)handle;
        *(long*)handle = 0L;
        return (ITS_BugSlayerUtil.IBugSlayer*)num;
    }

    /// <summary>
    /// The client pointer becomes the result's first word; result is returned for chaining.
    /// </summary>
    internal static unsafe BugSlayerUtil.ProcessResult* SetProcessClient(BugSlayerUtil.ProcessResult* result, BugSlayerUtil.BugSlayerClient* bugSlayer)
    {
        *(long*)result = (long)bugSlayer;
        return result;
    }

    /// <summary>
    /// Copies the 8-byte value as is, with no conversion.
    /// </summary>
    internal static unsafe tsDateTime.SDateTime* SetDateFromLong(tsDateTime.SDateTime* self, long* aDate)
    {
        *(long*)self = *aDate;
        return self;
    }

    /// <summary>
    /// The 64-bit value moves across unchanged; no scaling or offset is applied.
    /// </summary>
    internal static unsafe tsDateTime.SDateTime* ConvertNanoToDate(ts.SNanoDT* self, tsDateTime.SDateTime* dt)
    {
        *(long*)dt = *(long*)self;
        return dt;
    }

    /// <summary>
    /// Compares the 64-bit values as signed integers. Equal dates give false here and in
    /// IsLessDate.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool IsGreaterDate(tsDateTime.SDateTime* self, tsDateTime.SDateTime* dt)
    {
        return *(long*)self > *(long*)dt;
    }

    /// <summary>
    /// Mirror of IsGreaterDate with the comparison reversed.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool IsLessDate(tsDateTime.SDateTime* self, tsDateTime.SDateTime* dt)
    {
        return *(long*)self < *(long*)dt;
    }

    /// <summary>
    /// Stores DateTime.Ticks, which counts 100-nanosecond units. Source.Kind is not stored, so
    /// local and UTC values with the same ticks give the same number.
    /// </summary>
    internal static unsafe tsDateTime.SDateTime* SetDateFromDateTime(tsDateTime.SDateTime* self, DateTime Source)
    {
        *(long*)self = Source.Ticks;
        return self;
    }

    /// <summary>
    /// Assignment reads nothing from other.
    /// </summary>
    [SpecialName]
    internal static unsafe std.mb* AssignTraits(std.mb* self, std.mb* other) => self;

    /// <summary>
    /// Example: flags 1 destroys the handler and frees host; flags 0 only destroys it. When bit 0
    /// is set, the returned pointer refers to freed memory and must not be used.
    /// </summary>
    internal static unsafe void* DeleteDataLoaderHost(PowerLanguage.PLDataLoader.Native.CDataLoaderHost* host, uint flags)
    {
        DestroyHostHandler(host);
        // Bit 0 of flags chooses between destruction in place and destruction followed by freeing
        // the memory; the pointer is returned either way.
        if ((flags & 1U) != 0U) {
            delete((void*)host);
        }
        return (void*)host;
    }

    /// <summary>
    /// The critical section is always deleted first. Freeing the object follows only for bit 0, as
    /// in DeleteDataLoaderHost.
    /// </summary>
    internal static unsafe void* DeleteAutoSection(ATL.CComAutoCriticalSection* section, uint flags)
    {
        DeleteCriticalSection((_RTL_CRITICAL_SECTION*)section);
        // As above, bit 0 decides whether the section's own memory is freed after the critical
        // section is deleted.
        if ((flags & 1U) != 0U) {
            delete((void*)section);
        }
        return (void*)section;
    }

    /// <summary>
    /// Identity assignment.
    /// </summary>
    [SpecialName]
    internal static unsafe std.OeValue* IdentityOe(std.OeValue* self, std.OeValue* other) => self;

    /// <summary>
    /// The pointer is passed without adjustment, treating the object's start as its std.exception
    /// part.
    /// </summary>
    internal static unsafe void DisposeRuntimeError(std.runtime_error* error)
    {
        FreeStdException((std.exception*)error);
    }

    /// <summary>
    /// Same base cleanup for the RPC exception type.
    /// </summary>
    internal static unsafe void DisposeRpcException(LocalRPC.local_rpc_exception* error)
    {
        FreeStdException((std.exception*)error);
    }

    [SpecialName]
    internal static unsafe std.CharAllocator* IdentityOk(std.CharAllocator* self, std.CharAllocator* other) => self;

    /// <summary>
    /// Frees the BSTR held in the entry's first 8 bytes. SysFreeString accepts null, so an empty
    /// entry is allowed; the slot keeps its old value afterwards.
    /// </summary>
    internal static unsafe void FreeStringDispId(ATL.CComTypeInfoHolder.stringdispid* info) => SysFreeString(*(char**)info);

    /// <summary>
    /// Same release for a CComBSTR, whose single word is the BSTR.
    /// </summary>
    internal static unsafe void FreeComBstr(ATL.CComBSTR* bstr)
    {
        SysFreeString(*(char**)bstr);
    }

    /// <summary>
    /// No offset is applied, so the map lies at the start of the 16-byte alert object.
    /// </summary>
    internal static unsafe std.rg* AlertAsMap(CAlertObj* alert) => (std.rg*)alert;

    /// <summary>
    /// Cleanup is handed entirely to ReleaseHeld.
    /// </summary>
    internal static unsafe void DisposeActiveThread(LocalRPC.CActiveObject_thread* thread) => ReleaseHeld(thread);

    /// <summary>
    /// The same CopyBstrTree routine backs AssignMap, so alerts copy like the maps they wrap.
    /// </summary>
    [SpecialName]
    internal static unsafe CAlertObj* AssignAlert(CAlertObj* self, CAlertObj* other)
    {
        CopyBstrTree((std.BstrTree*)self, (std.BstrTree*)other);
        return self;
    }

    /// <summary>
    /// An alert's cleanup is only its BSTR tree's destruction.
    /// </summary>
    internal static unsafe void DisposeAlert(CAlertObj* alert)
    {
        DestroyBstrTree((std.BstrTree*)alert);
    }

    /// <summary>
    /// Same destruction for a bare map.
    /// </summary>
    internal static unsafe void DisposeMap(std.rg* map)
    {
        DestroyBstrTree((std.BstrTree*)map);
    }

    /// <summary>
    /// The bound argument list is torn down as a BSTR tree too.
    /// </summary>
    internal static unsafe void DisposeBoundList(boost._bi.rl* list) => DestroyBstrTree((std.BstrTree*)list);

    internal static unsafe CAlertGenerator* CreateAlertGenerator(CAlertGenerator* self)
    {
        // Impl occupies 40 bytes; the block is allocated before construction so it can be freed if
        // the constructor throws.
        CAlertGenerator.Impl* memory = (CAlertGenerator.Impl*)@new(40UL);
        bool constructed = false;
        CAlertGenerator.Impl* impl;
        try {
            // A null block from the allocator gives a null Impl instead of constructing into null.
            impl = (memory != null) ? InitAlertGeneratorImpl(memory) : null;
            constructed = true;
        }
        finally {
            // constructed stays false only when InitAlertGeneratorImpl throws, so the raw block is freed here and the
            // exception keeps propagating; after success the block belongs to self.
            if (!constructed) {
                delete((void*)memory);
            }
        }
        *(long*)self = (long)impl;
        return self;
    }

    internal static unsafe void DisposeAlertGenerator(CAlertGenerator* self)
    {
        // A null Impl is allowed and means nothing was created, so neither the destructor nor
        // delete runs.
        CAlertGenerator.Impl* impl = *(CAlertGenerator.Impl**)self;
        if (impl != null) {
            ClearAlertGeneratorImpl(impl);
            delete((void*)impl);
        }
    }

    /// <summary>
    /// Takes impl directly rather than the owning slot, so the caller supplies a non-null Impl.
    /// </summary>
    internal static unsafe void* DeleteAlertGeneratorImpl(CAlertGenerator.Impl* impl, uint flags)
    {
        ClearAlertGeneratorImpl(impl);
        // Bit 0 of flags also controls freeing here; ClearAlertGeneratorImpl always runs first.
        if ((flags & 1U) != 0U) {
            delete((void*)impl);
        }
        return (void*)impl;
    }

    /// <summary>
    /// The generator must hold an Impl: the slot is read and passed on without a null check.
    /// </summary>
    internal static unsafe void RaiseAlert(CAlertGenerator* self, CAlertObj* _alert)
    {
        SendAlertFromImpl(*(CAlertGenerator.Impl**)self, _alert);
    }

    /// <summary>
    /// Same forwarding for a sink handle instead of an alert object.
    /// </summary>
    internal static unsafe void RaiseAlert(CAlertGenerator* self, SinkHandle* _alert_obj)
    {
        SendAlertFromImpl(*(CAlertGenerator.Impl**)self, _alert_obj);
    }

    /// <summary>
    /// The bound storage is cleared through its variant-holding part.
    /// </summary>
    internal static unsafe void DisposeBoundStorage(boost._bi.ry* storage) => ClearBoundVariantStorage((boost._bi.rz*)storage);

    /// <summary>
    /// Clears the variant at the start of storage; VariantClear's result is discarded.
    /// </summary>
    internal static unsafe void ClearBoundVariant(boost._bi.sb* storage) => VariantClear((tagVARIANT*)storage);

    /// <summary>
    /// Zeroed, so HasComPointer is false and GetComPointerOrThrow raises until a pointer is stored.
    /// </summary>
    internal static unsafe PriceSeriesRef* InitComPointer(PriceSeriesRef* self)
    {
        *(long*)self = 0L;
        return self;
    }

    /// <summary>
    /// The slot is zeroed before creation so that it reads as empty if creation does not store an
    /// interface.
    /// </summary>
    internal static unsafe PriceSeriesRef* InitComPointer(PriceSeriesRef* self, _GUID* clsid, IUnknown* pOuter, uint dwClsContext)
    {
        *(long*)self = 0L;
        // A failing HRESULT is thrown as a COM error, except E_NOINTERFACE (-2147467262), which is
        // swallowed and leaves the pointer as set by CreateComPointerCore.
        int hr = CreateComPointerCore(self, clsid, pOuter, dwClsContext);
        // Worked case: hr -2147467262 skips the throw and returns self as is, while hr -2147024882
        // is raised. Non-negative results such as 1 never throw.
        if (hr < 0) {
            if (hr != -2147467262) {
                _com_issue_error(hr);
            }
        }
        return self;
    }

    internal static unsafe IManagePriceSeries* GetComPointerOrThrow(PriceSeriesRef* self)
    {
        ulong num = (ulong)(*(long*)self);
        if (num == 0UL) {
            // Dereferencing an empty interface slot raises E_POINTER instead of returning null.
            _com_issue_error(-2147467261);
        }
        return (IManagePriceSeries*)num;
    }

    /// <summary>
    /// True exactly when GetComPointerOrThrow would return without raising.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool HasComPointer(PriceSeriesRef* self)
    {
        return *(long*)self != 0L;
    }

    /// <summary>
    /// Starts empty, so GetSeriesManagerOrThrow raises E_POINTER until a manager is stored.
    /// </summary>
    internal static unsafe SeriesManagerRef* InitSeriesManager(SeriesManagerRef* self)
    {
        *(long*)self = 0L;
        return self;
    }

    /// <summary>
    /// Same check as GetComPointerOrThrow: zero raises E_POINTER, anything else is returned.
    /// </summary>
    internal static unsafe ITS_mcdam.ImcSeriesManage* GetSeriesManagerOrThrow(SeriesManagerRef* self)
    {
        ulong num = (ulong)(*(long*)self);
        if (num == 0UL) {
            _com_issue_error(-2147467261);
        }
        return (ITS_mcdam.ImcSeriesManage*)num;
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool HasSeriesManager(SeriesManagerRef* self)
    {
        return *(long*)self != 0L;
    }

    /// <summary>
    /// Starts empty: HasUserSink is false and GetUserSink returns null.
    /// </summary>
    internal static unsafe UserSinkRef* InitUserSink(UserSinkRef* self)
    {
        *(long*)self = 0L;
        return self;
    }

    /// <summary>
    /// Unlike the checked getters, this returns the stored pointer as is, possibly null.
    /// </summary>
    internal static unsafe IUserSink* GetUserSink(UserSinkRef* self) => (IUserSink*)(*(long*)self);

    /// <summary>
    /// Same zero test as the other holders.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool HasUserSink(UserSinkRef* self)
    {
        return *(long*)self != 0L;
    }

    /// <summary>
    /// Whatever self held before is overwritten, not freed.
    /// </summary>
    internal static unsafe GcHandleRef* PinDelegate(GcHandleRef* self, PowerLanguage.PLDataLoader.SendDataDelegate t)
    {
        // The GCHandle keeps the delegate alive while native code holds the raw handle; it is
        // stored as a 64-bit value in self.
        IntPtr ptr = (IntPtr)GCHandle.Alloc(t);
        *(long*)self = (long)ptr.ToPointer();
        return self;
    }

    /// <summary>
    /// Casting a zero stored value to GCHandle throws InvalidOperationException, so self must
    /// already hold a handle from PinDelegate.
    /// </summary>
    [SecurityCritical]
    [DebuggerStepThrough]
    internal static unsafe GcHandleRef* SetDelegateTarget(GcHandleRef* self, PowerLanguage.PLDataLoader.SendDataDelegate t)
    {
        // Retargets the existing handle rather than allocating a new one, so the stored raw value
        // stays valid.
        GCHandle handle = (GCHandle)new IntPtr(*(long*)self);
        handle.Target = t;
        return self;
    }

    /// <summary>
    /// Same deep copy as AssignAlert, through CopyBstrTree.
    /// </summary>
    [SpecialName]
    internal static unsafe std.rg* AssignMap(std.rg* self, std.rg* right)
    {
        CopyBstrTree((std.BstrTree*)self, (std.BstrTree*)right);
        return self;
    }

    /// <summary>
    /// Starts empty, so GetMessageCenterObject raises until a pointer is stored.
    /// </summary>
    internal static unsafe MessageCenterRef* InitMessageCenterObject(MessageCenterRef* self)
    {
        *(long*)self = 0L;
        return self;
    }

    internal static unsafe ITS_MessageCenter.IMessageCenterObject* GetMessageCenterObject(MessageCenterRef* self)
    {
        ulong num = (ulong)(*(long*)self);
        if (num == 0UL) {
            _com_issue_error(-2147467261);
        }
        return (ITS_MessageCenter.IMessageCenterObject*)num;
    }

    /// <summary>
    /// Starts empty, so both alert-factory getters raise until a pointer is stored.
    /// </summary>
    internal static unsafe AlertFactoryRef* InitAlertFactory(AlertFactoryRef* self)
    {
        *(long*)self = 0L;
        return self;
    }

    internal static unsafe ITS_MessageCenter.IAlertFactory* GetAlertFactory(AlertFactoryRef* self)
    {
        ulong num = (ulong)(*(long*)self);
        if (num == 0UL) {
            _com_issue_error(-2147467261);
        }
        return (ITS_MessageCenter.IAlertFactory*)num;
    }

    /// <summary>
    /// Same check and result as GetAlertFactory.
    /// </summary>
    internal static unsafe ITS_MessageCenter.IAlertFactory* AccessAlertFactory(AlertFactoryRef* self)
    {
        ulong num = (ulong)(*(long*)self);
        if (num == 0UL) {
            _com_issue_error(-2147467261);
        }
        return (ITS_MessageCenter.IAlertFactory*)num;
    }

    internal static unsafe ATL.SinkCookie* InitSinkCookie(ATL.SinkCookie* self)
    {
        *(int*)self = 0;
        return self;
    }

    internal static unsafe ATL.SinkCookie* InitSinkCookie(ATL.SinkCookie* self, IDispatch* p)
    {
        *(int*)self = 0;
        int hr = RegisterSinkCookie(self, p);
        // A failed advise is reported through ThrowHResult with its HRESULT; the cookie stays 0 unless RegisterSinkCookie
        // stored one.
        if (hr < 0) {
            ThrowHResult(hr);
        }
        return self;
    }

    /// <summary>
    /// Adopts an existing cookie value as is, without registering anything.
    /// </summary>
    internal static unsafe ATL.SinkCookie* InitSinkCookie(ATL.SinkCookie* self, uint dwCookie)
    {
        *(int*)self = (int)dwCookie;
        return self;
    }

    /// <summary>
    /// Hands the cookie to RevokeSinkCookie, including a cookie of 0 after InitSinkCookie(self) or
    /// DetachSinkCookie.
    /// </summary>
    internal static unsafe void DisposeSinkCookie(ATL.SinkCookie* self)
    {
        RevokeSinkCookie(self);
    }

    internal static unsafe uint DetachSinkCookie(ATL.SinkCookie* self)
    {
        // Detaching hands the cookie to the caller and zeroes the slot, so disposing this object
        // afterwards has no cookie to act on.
        int num = *(int*)self;
        *(int*)self = 0;
        return (uint)num;
    }

    /// <summary>
    /// Starts with a null dispatch pointer, which GetDispatch returns as is.
    /// </summary>
    internal static unsafe SinkHandle* InitSinkHandle(SinkHandle* self)
    {
        *(long*)self = 0L;
        return self;
    }

    internal static unsafe IDispatch* GetDispatch(SinkHandle* self)
    {
        // Returns the stored pointer without a null check.
        return (IDispatch*)(*(long*)self);
    }

    /// <summary>
    /// Zero raises E_POINTER; otherwise the stored alert object pointer is returned.
    /// </summary>
    internal static unsafe ITS_AlertObject.IAlertObject* GetAlertObjectOrThrow(AlertObjectRef* self)
    {
        ulong num = (ulong)(*(long*)self);
        if (num == 0UL) {
            _com_issue_error(-2147467261);
        }
        return (ITS_AlertObject.IAlertObject*)num;
    }

    /// <summary>
    /// Steps back through the base iterator overload on the same word.
    /// </summary>
    internal static unsafe std.BstrSetIterator* DecrementIterator(std.BstrSetIterator* self)
    {
        DecrementIterator((std.BstrIteratorBase*)self);
        return self;
    }

    /// <summary>
    /// Address comparison, the negation of IsEqualTreeNode.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool IsNotEqualTreeNode(std.BstrSetIterator* self, std.BstrSetIterator* right)
    {
        return *(long*)self != *(long*)right;
    }

    /// <summary>
    /// Value at the usual 24-byte offset from the node address.
    /// </summary>
    internal static unsafe std.BstrValue* TreeHeadValue(std.BstrIteratorBase* self) => (std.BstrValue*)(*(long*)self + 24L);

    /// <summary>
    /// Returns the stored generator pointer without a check; IsNullGenerator tells whether it is
    /// zero.
    /// </summary>
    internal static unsafe CAlertGenerator* GetGenerator(boost.rm* self) => (CAlertGenerator*)(*(long*)self);

    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool IsNullGenerator(boost.rm* self)
    {
        // A zero slot means no generator is attached.
        return *(long*)self == 0L;
    }

    /// <summary>
    /// The guard's single Pointer field receives section before entering, and LeaveHelperSection
    /// reads it back. The same owning-thread rule applies as for EnterGuard.
    /// </summary>
    internal static unsafe CritSecHelper.Guard* EnterHelperSection(CritSecHelper.Guard* self, ATL.CComAutoCriticalSection* section)
    {
        *(long*)self = (long)section;
        EnterCriticalSection((_RTL_CRITICAL_SECTION*)section);
        return self;
    }

    /// <summary>
    /// Valid only after EnterHelperSection stored the section in this guard.
    /// </summary>
    internal static unsafe void LeaveHelperSection(CritSecHelper.Guard* self)
    {
        LeaveCriticalSection(*(_RTL_CRITICAL_SECTION**)self);
    }

    /// <summary>
    /// Raw read: null comes back for an empty slot, unlike GetSeriesOrThrow.
    /// </summary>
    internal static unsafe ITS_mcdam.ImcSeria* GetSeriesRaw(rq* self) => (ITS_mcdam.ImcSeria*)(*(long*)self);

    /// <summary>
    /// Zero raises E_POINTER; otherwise the series pointer is returned.
    /// </summary>
    internal static unsafe ITS_mcdam.ImcSeria* GetSeriesOrThrow(rq* self)
    {
        ulong num = (ulong)(*(long*)self);
        if (num == 0UL) {
            _com_issue_error(-2147467261);
        }
        return (ITS_mcdam.ImcSeria*)num;
    }

    /// <summary>
    /// Returns the stored pointer with no null check.
    /// </summary>
    internal static unsafe ITS_mcdam.IRequestInfo* GetRequestInfo(rp* self) => (ITS_mcdam.IRequestInfo*)(*(long*)self);

    /// <summary>
    /// Zeroed so the reference starts empty.
    /// </summary>
    internal static unsafe VariantRef* InitVariantRef(VariantRef* self)
    {
        *(long*)self = 0L;
        return self;
    }

    /// <summary>
    /// Returns the stored buffer interface pointer unchecked.
    /// </summary>
    internal static unsafe ITS_mcdam.IBufferGetData* GetBufferData2(BufferRef* self) => (ITS_mcdam.IBufferGetData*)(*(long*)self);

    /// <summary>
    /// Stores FindBstrNode's node as the iterator word and hands back result.
    /// </summary>
    internal static unsafe std.BstrMapIterator* FindBstrKey(std.BstrTree* self, std.BstrMapIterator* result, BstrWrapper* key)
    {
        *(long*)result = (long)FindBstrNode(self, key);
        return result;
    }

    /// <summary>
    /// No allocator state to set up; self is returned.
    /// </summary>
    internal static unsafe std.BstrAllocator* InitBstrAllocator(std.BstrAllocator* self) => self;

    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool IsLessBstr(std.BstrLess* self, BstrWrapper* left, BstrWrapper* right)
    {
        // BSTR keys are ordered by CompareBstr's three-way result; a negative value means left sorts
        // first.
        return CompareBstr(left, right) < 0;
    }

    /// <summary>
    /// Construction is delegated to ConstructBstrValue; ConstructBstrVariantPair does the same.
    /// </summary>
    internal static unsafe std.BstrValue* InitBstrVariantPair(std.BstrValue* self, BstrWrapper* key, _variant_t* value)
    {
        ConstructBstrValue((std.BstrSourceValue*)self, key, value);
        return self;
    }

    /// <summary>
    /// Keeps only the node address, and list is ignored.
    /// </summary>
    internal static unsafe std.BstrSetIterator* InitBstrIterator(std.BstrSetIterator* self, std.BstrTreeValue._Node* node, std.BstrTreeVal* list)
    {
        *(long*)self = (long)node;
        return self;
    }

    /// <summary>
    /// Same-address test, so two iterators over the same node match.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool IsEqualTreeNode(std.BstrSetIterator* self, std.BstrSetIterator* right)
    {
        return *(long*)self == *(long*)right;
    }

    /// <summary>
    /// Same 24-byte value offset as TreeHeadValue.
    /// </summary>
    internal static unsafe std.BstrValue* HeadValueSlot(std.BstrIteratorBase* self) => (std.BstrValue*)(*(long*)self + 24L);

    /// <summary>
    /// Returns the node address itself, without the value offset.
    /// </summary>
    internal static unsafe std.BstrTreeValue._Node* TreeHeadNode(std.BstrIteratorBase* self) => (std.BstrTreeValue._Node*)(*(long*)self);

    /// <summary>
    /// Value at offset 24 from the map iterator's node.
    /// </summary>
    internal static unsafe std.BstrValue* TreeIteratorSlot(std.BstrMapIterator* self) => (std.BstrValue*)(*(long*)self + 24L);

    /// <summary>
    /// Zeroed so the interface pointer starts empty.
    /// </summary>
    internal static unsafe ATL.si* InitInterfacePointer(ATL.si* self)
    {
        *(long*)self = 0L;
        return self;
    }

    /// <summary>
    /// The entry's first word is the interface-table pointer slot. Its address is returned so a
    /// caller can store into it.
    /// </summary>
    internal static unsafe IGlobalInterfaceTable** GlobalInterfaceTableSlot(ATL.sp* self) => (IGlobalInterfaceTable**)self;

    /// <summary>
    /// Reads that same first word, typed as an entry pointer.
    /// </summary>
    internal static unsafe ATL.sq* GetGitEntry(ATL.sp* self) => (ATL.sq*)(*(long*)self);

    /// <summary>
    /// result is returned untouched, with nothing copied from self.
    /// </summary>
    internal static unsafe std.BstrLess* KeyComparator(std.BstrTree* self, std.BstrLess* result) => result;

    /// <summary>
    /// The node's first 8 bytes are a link to another node.
    /// </summary>
    internal static unsafe std.BstrTreeValue._Node** BstrNodeLinkSlot(std.BstrTreeValue._Node* node) => (std.BstrTreeValue._Node**)node;

    /// <summary>
    /// Assignment reads nothing from other.
    /// </summary>
    [SpecialName]
    internal static unsafe std.BstrAllocator* AssignBstrAllocator(std.BstrAllocator* self, std.BstrAllocator* other) => self;

    /// <summary>
    /// count is ignored, and each node is freed with a single delete.
    /// </summary>
    internal static unsafe void DeallocateBstrNode(std.BstrBlockAllocator* self, std.BstrTreeValue._Node* ptr, ulong count)
    {
        delete((void*)ptr);
    }

    /// <summary>
    /// Value slot 24 bytes past the node.
    /// </summary>
    internal static unsafe std.BstrValue* BstrNodeValue(std.BstrSetIterator* self) => (std.BstrValue*)(*(long*)self + 24L);

    /// <summary>
    /// Stores the node address only.
    /// </summary>
    internal static unsafe std.BstrIteratorBase* InitBstrIterator(std.BstrIteratorBase* self, std.BstrTreeValue._Node* node, std.BstrTreeVal* list)
    {
        *(long*)self = (long)node;
        return self;
    }

    /// <summary>
    /// Same single-word layout for the map iterator.
    /// </summary>
    internal static unsafe std.BstrMapIterator* InitBstrIterator(std.BstrMapIterator* self, std.BstrTreeValue._Node* node, std.BstrTreeVal* list)
    {
        *(long*)self = (long)node;
        return self;
    }

    /// <summary>
    /// Zeroed, so GetGitEntry returns null until an entry is stored.
    /// </summary>
    internal static unsafe ATL.sp* InitGitEntry(ATL.sp* self)
    {
        *(long*)self = 0L;
        return self;
    }

    /// <summary>
    /// Stores neither compare nor allocator.
    /// </summary>
    internal static unsafe std.BstrTreeValue* InitBstrTreeValue(std.BstrTreeValue* self, std.BstrLess* compare, std.BstrAllocator* allocator) => self;

    /// <summary>
    /// compare is dropped and self is left unchanged.
    /// </summary>
    internal static unsafe std.su* ConstructWithCompare(std.su* self, std.BstrLess compare) => self;

    /// <summary>
    /// Same construction path as InitBstrVariantPair.
    /// </summary>
    internal static unsafe std.BstrValue* ConstructBstrVariantPair(std.BstrValue* self, BstrWrapper* key, _variant_t* value)
    {
        ConstructBstrValue((std.BstrSourceValue*)self, key, value);
        return self;
    }

    /// <summary>
    /// BuyBstrNode builds the node from value, and InsertBstrNode places it at where. result is
    /// passed through and returned.
    /// </summary>
    internal static unsafe std.BstrMapIterator* InsertBstrPair(std.BstrTree* self, std.BstrMapIterator* result, std.BstrSetIterator where, std.BstrValue* value)
    {
        InsertBstrNode(self, result, where, BuyBstrNode((std.BstrTreeVal*)self, value));
        return result;
    }

    /// <summary>
    /// No offset is applied, so the BSTR key sits at the start of the pair.
    /// </summary>
    internal static unsafe BstrWrapper* AsBstr(std.BstrValue* value) => (BstrWrapper*)value;

    /// <summary>
    /// Identity on a variant pointer.
    /// </summary>
    internal static unsafe _variant_t* PassThroughVariant(_variant_t* arg) => arg;

    /// <summary>
    /// Forwards the pair pointer unchanged.
    /// </summary>
    internal static unsafe std.BstrValue* ForwardPair(std.BstrValue* value) => value;

    /// <summary>
    /// Copies no state from source.
    /// </summary>
    internal static unsafe std.BstrBlockAllocator* RebindAllocator(std.BstrBlockAllocator* self, std.BstrAllocator* source) => self;
}
