/*
 * A set of small native-memory helpers that copy, cast, compare and release fields stored in raw
 * pointer-sized slots. Each value is read or written through its first 4 or 8 bytes (`*(int*)` or
 * `*(long*)`). VARIANT copies go through VariantInit and VariantCopy, and any negative HRESULT is
 * passed to _com_issue_error. Release helpers run a type-specific clear routine before delete, and
 * bit 0 of a flags argument decides whether the object's own memory is freed. The file also has
 * checked 32-bit add and multiply, the Win32-to-HRESULT mapping, and thin critical-section
 * wrappers that return S_OK.
 */
using System.Runtime.InteropServices;

internal unsafe partial class Module1
{
    /// <summary>
    /// Copies a bound string-tree argument by treating both blocks as BstrTree and handing them to
    /// CopyBstrTree. It returns target so assignments can be chained.
    /// </summary>
    [System.Runtime.CompilerServices.SpecialName]
    internal static unsafe boost._bi.rl* CopyAssign(boost._bi.rl* target, boost._bi.rl* source)
    {
        CopyBstrTree((std.BstrTree*)(target), (std.BstrTree*)(source));
        return target;
    }

    /// <summary>
    /// Target is first set up as an empty VARIANT because VariantCopy clears the destination before
    /// copying. Without VariantInit it would try to clear whatever stale bytes the slot held.
    /// </summary>
    [System.Runtime.CompilerServices.SpecialName]
    internal static unsafe boost._bi.sb* CopyVariant(boost._bi.sb* target, boost._bi.sb* source)
    {

        VariantInit((tagVARIANT*)(target));
        int hr = VariantCopy((tagVARIANT*)(target), (tagVARIANT*)(source));
        // Only negative HRESULTs count as failures. Success codes such as S_FALSE fall through and
        // target is returned.
        if (hr < 0)
            _com_issue_error(hr);
        return target;
    }

    /// <summary>
    /// Copies the Impl pointer as a raw 8-byte value. Nothing is reference-counted or cleared in
    /// the source, so both slots now name the same Impl.
    /// </summary>
    internal static unsafe boost._bi.qv* StoreImplPointer(boost._bi.qv* target, ITS_MessageCenter.alerts_sender.CAlertGenerator.Impl** t)
    {
        *(long*)(target) = *(long*)(t);
        return target;
    }

    /// <summary>
    /// Same raw 8-byte pointer copy as StoreImplPointer, into a qx slot instead of a qv slot.
    /// </summary>
    internal static unsafe boost._bi.qx* StoreImplHandle(boost._bi.qx* target, ITS_MessageCenter.alerts_sender.CAlertGenerator.Impl** t)
    {
        *(long*)(target) = *(long*)(t);
        return target;
    }

    /// <summary>
    /// Takes a CAlertObj as the source but follows the same CopyBstrTree path as the rl overload.
    /// Both layouts are therefore read as a BstrTree from their first byte.
    /// </summary>
    internal static unsafe boost._bi.rl* CopyAssign(boost._bi.rl* target, ITS_MessageCenter.alerts_sender.CAlertObj* t)
    {
        CopyBstrTree((std.BstrTree*)(target), (std.BstrTree*)(t));
        return target;
    }

    /// <summary>
    /// Copies exactly 4 bytes. The uint is stored by bit pattern, so a value such as 0xFFFFFFFF
    /// keeps its bits in the slot.
    /// </summary>
    internal static unsafe boost._bi.qy* StoreUInt(boost._bi.qy* target, uint* t)
    {
        *(int*)(target) = *(int*)(t);
        return target;
    }

    /// <summary>
    /// Stores the pointer value itself, not the uint it points to, so the pointed-to uint must
    /// outlive the slot.
    /// </summary>
    internal static unsafe boost._bi.qz* StoreUIntPointer(boost._bi.qz* target, uint** t)
    {
        *(long*)(target) = *(long*)(t);
        return target;
    }

    /// <summary>
    /// Copies one 32-bit int into the bound-argument slot.
    /// </summary>
    internal static unsafe boost._bi.ra* StoreInt(boost._bi.ra* target, int* t)
    {
        *(int*)(target) = *(t);
        return target;
    }

    /// <summary>
    /// Same VariantInit-then-VariantCopy sequence as the sb-to-sb overload, with a _variant_t as
    /// the source.
    /// </summary>
    internal static unsafe boost._bi.sb* CopyVariant(boost._bi.sb* target, _variant_t* t)
    {

        VariantInit((tagVARIANT*)(target));
        int hr = VariantCopy((tagVARIANT*)(target), (tagVARIANT*)(t));
        if (hr < 0)
            _com_issue_error(hr);
        return target;
    }

    /// <summary>
    /// Reads the first 8 bytes of the holder as a pointer. An empty holder yields null and is not
    /// checked.
    /// </summary>
    internal static unsafe LocalRPC.tg* ReadTgPointer(boost.tf* holder)
    {
        return (LocalRPC.tg*)(*(long*)(holder));
    }

    internal static unsafe LocalRPC.mr* ReadMrPointer(boost.mq* holder)
    {
        return (LocalRPC.mr*)(*(long*)(holder));
    }

    /// <summary>
    /// Returns 0 whatever value and flags are passed. The ti, tn, tr and tw variants below follow
    /// the same pattern, and their bool forms return false.
    /// </summary>
    internal static unsafe uint StubUIntTi(LocalRPC.ti* self, uint value, int flags)
    {
        return default;
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool StubFalseTi(LocalRPC.ti* self)
    {
        return default;
    }

    internal static unsafe uint StubUIntTn(LocalRPC.tn* self, uint value, int flags)
    {
        return default;
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool StubFalseTn(LocalRPC.tn* self)
    {
        return default;
    }

    internal static unsafe uint StubUIntTr(LocalRPC.tr* self, uint value, int flags)
    {
        return default;
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool StubFalseTr(LocalRPC.tr* self)
    {
        return default;
    }

    internal static unsafe uint StubUIntTw(LocalRPC.tw* self, uint value, int flags)
    {
        return default;
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool StubFalseTw(LocalRPC.tw* self)
    {
        return default;
    }

    /// <summary>
    /// The rs block is copied by reinterpreting both sides as ru and calling CopyBoundAlertStorage.
    /// CopyRtBlock below uses the same routine, so rs and rt share ru's layout.
    /// </summary>
    [System.Runtime.CompilerServices.SpecialName]
    internal static unsafe boost._bi.rs* CopyRsBlock(boost._bi.rs* target, boost._bi.rs* source)
    {
        CopyBoundAlertStorage((boost._bi.ru*)(target), (boost._bi.ru*)(source));
        return target;
    }

    /// <summary>
    /// ry blocks are copied through CopyBoundVariantStorage on their rz view.
    /// </summary>
    [System.Runtime.CompilerServices.SpecialName]
    internal static unsafe boost._bi.ry* CopyRyBlock(boost._bi.ry* target, boost._bi.ry* source)
    {
        CopyBoundVariantStorage((boost._bi.rz*)(target), (boost._bi.rz*)(source));
        return target;
    }

    [System.Runtime.CompilerServices.SpecialName]
    internal static unsafe boost._bi.rt* CopyRtBlock(boost._bi.rt* target, boost._bi.rt* source)
    {
        CopyBoundAlertStorage((boost._bi.ru*)(target), (boost._bi.ru*)(source));
        return target;
    }

    /// <summary>
    /// Clears the iterator's node pointer so it refers to no node.
    /// </summary>
    internal static unsafe std.BstrSetIterator* InitBstrIterator(std.BstrSetIterator* target)
    {
        *(long*)(target) = 0L;
        return target;
    }

    /// <summary>
    /// Advances by delegating to the BstrIteratorBase overload. The set and map iterators share
    /// that base layout, and the same pointer comes back for chaining.
    /// </summary>
    internal static unsafe std.BstrSetIterator* IncrementIterator(std.BstrSetIterator* target)
    {
        IncrementIterator((std.BstrIteratorBase*)(target));
        return target;
    }

    internal static unsafe void NoOpReleaseTk(LocalRPC.tj.tk* p)
    {
    }

    internal static unsafe void NoOpReleaseTp(LocalRPC.to.tp* p)
    {
    }

    internal static unsafe void NoOpReleaseTu(LocalRPC.tt.tu* p)
    {
    }

    internal static unsafe void NoOpReleaseTy(LocalRPC.tx.ty* p)
    {
    }

    /// <summary>
    /// Returns a fixed element-count limit that does not depend on the tree's contents.
    /// GetMaxBstrAllocSize returns the same constant, so tree and allocator limits agree.
    /// </summary>
    internal static unsafe ulong GetMaxBstrTreeSize(std.BstrTree* self)
    {
        return 576460752303423487UL;
    }

    internal static unsafe std.BstrIteratorBase* InitBstrIterator(std.BstrIteratorBase* target)
    {
        *(long*)(target) = 0L;
        return target;
    }

    /// <summary>
    /// Map iterators advance through the same base IncrementIterator as set iterators.
    /// </summary>
    internal static unsafe std.BstrMapIterator* IncrementIterator(std.BstrMapIterator* target)
    {
        IncrementIterator((std.BstrIteratorBase*)(target));
        return target;
    }

    internal static unsafe ulong GetMaxBstrAllocSize(std.BstrAllocator* self)
    {
        return 576460752303423487UL;
    }

    /// <summary>
    /// Returns its argument unchanged. The other Identity helpers in this file do the same for
    /// their own pointer types.
    /// </summary>
    internal static unsafe BstrWrapper* IdentityBstr(BstrWrapper* _Arg)
    {
        return _Arg;
    }

    internal static unsafe _variant_t* IdentityVariant(_variant_t* _Arg)
    {
        return _Arg;
    }

    internal static unsafe std.BstrValue* IdentityBstrValue(std.BstrValue* _Arg)
    {
        return _Arg;
    }

    internal static unsafe std.BstrValue* IdentityBstrValueRef(std.BstrValue* _Arg)
    {
        return _Arg;
    }

    /// <summary>
    /// Exchanges the two 8-byte generator pointers through a temporary. Neither pointed-to object
    /// is touched. For example, if left holds A and right holds B, afterwards left holds B and
    /// right holds A.
    /// </summary>
    internal static unsafe void SwapImplPointers(ITS_MessageCenter.alerts_sender.CAlertGenerator** _Left, ITS_MessageCenter.alerts_sender.CAlertGenerator** _Right)
    {
        ITS_MessageCenter.alerts_sender.CAlertGenerator* temp = (ITS_MessageCenter.alerts_sender.CAlertGenerator*)(*(long*)(_Left));
        *(long*)(_Left) = *(long*)(_Right);
        *(long*)(_Right) = (long)temp;
    }

    internal static unsafe std.BstrMapIterator* IdentityBstrIterator(std.BstrMapIterator* _Arg)
    {
        return _Arg;
    }

    /// <summary>
    /// Any nonzero second argument raises E_POINTER through _com_issue_error before the slot is
    /// read. With 0 it reports whether the stored pointer is nonzero: a slot holding 0 gives false.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool HasValue(AlertFactoryRef* ptr, int @null)
    {
        if (@null != 0)
            _com_issue_error(-2147467261); // E_POINTER
        return *(long*)(ptr) != 0L;
    }

    /// <summary>
    /// Returns the IDispatch held in the sink's first field. A null pointer is reported as
    /// E_POINTER instead of being returned.
    /// </summary>
    internal static unsafe IDispatch* ExtractDispatch(SinkHandle* p)
    {
        IDispatch* dispatch = (IDispatch*)(*(long*)(p));
        if (dispatch == null)
            _com_issue_error(-2147467261); // E_POINTER

        return dispatch;
    }

    /// <summary>
    /// Same rule as the AlertFactoryRef overload, applied to a SinkHandle slot.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool HasValue(SinkHandle* ptr, int @null)
    {
        if (@null != 0)
            _com_issue_error(-2147467261); // E_POINTER

        return *(long*)(ptr) != 0L;
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool HasValue(AlertObjectRef* ptr, int @null)
    {
        if (@null != 0)
            _com_issue_error(-2147467261); // E_POINTER

        return *(long*)(ptr) != 0L;
    }

    /// <summary>
    /// Same 8-byte read as ReadTgPointer. The th, tl, tq and tv readers below follow the same shape
    /// for their own types.
    /// </summary>
    internal static unsafe LocalRPC.tg* ReadTgFromTf(boost.tf* holder)
    {
        return (LocalRPC.tg*)(*(long*)(holder));
    }

    internal static unsafe LocalRPC.mr* ReadMrFromMq(boost.mq* holder)
    {
        return (LocalRPC.mr*)(*(long*)(holder));
    }

    internal static unsafe LocalRPC.ti* ReadTiFromTh(boost.th* holder)
    {
        return (LocalRPC.ti*)(*(long*)(holder));
    }

    internal static unsafe LocalRPC.tn* ReadTnFromTl(boost.tl* holder)
    {
        return (LocalRPC.tn*)(*(long*)(holder));
    }

    internal static unsafe LocalRPC.tr* ReadTrFromTq(boost.tq* holder)
    {
        return (LocalRPC.tr*)(*(long*)(holder));
    }

    internal static unsafe LocalRPC.tw* ReadTwFromTv(boost.tv* holder)
    {
        return (LocalRPC.tw*)(*(long*)(holder));
    }

    /// <summary>
    /// Reports true for every instance, whatever its state.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool AlwaysTrueUf(LocalRPC.uf* self)
    {
        return true;
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool AlwaysTrueUi(LocalRPC.ui* self)
    {
        return true;
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool AlwaysTrueUl(LocalRPC.ul* self)
    {
        return true;
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool AlwaysTrueUo(LocalRPC.uo* self)
    {
        return true;
    }

    /// <summary>
    /// Returns f unchanged and ignores the int argument. The other ReturnFirst helpers behave the
    /// same way.
    /// </summary>
    internal static unsafe boost._mfi.pt* ReturnFirstPt(boost._mfi.pt* f, int unused)
    {
        return f;
    }

    internal static unsafe boost._mfi.pv* ReturnFirstPv(boost._mfi.pv* f, int unused)
    {
        return f;
    }

    internal static unsafe boost._mfi.pz* ReturnFirstPz(boost._mfi.pz* f, int unused)
    {
        return f;
    }

    internal static unsafe boost._mfi.rb* ReturnFirstRb(boost._mfi.rb* f, int unused)
    {
        return f;
    }

    internal static unsafe void NoOpReleaseFakeEvent(LocalRPC.n.CFakeEvent* p)
    {
    }

    /// <summary>
    /// Release is handed entirely to ReleaseHeld.
    /// </summary>
    internal static unsafe void ReleaseUserSink(usersink_helper.details.SinkBuffer* p)
    {
        ReleaseHeld(p);
    }

    /// <summary>
    /// Uses the same ReleaseHeld path as ReleaseUserSink, here for a tw object.
    /// </summary>
    internal static unsafe void ReleaseTxFromTw(LocalRPC.tw* p)
    {
        ReleaseHeld(p);
    }

    /// <summary>
    /// Mirrors HasValue with the result inverted: with a second argument of 0, a stored 0 gives
    /// true. Any nonzero second argument raises E_POINTER first.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool IsNull(AlertFactoryRef* ptr, int @null)
    {
        if (@null != 0)
            _com_issue_error(-2147467261); // E_POINTER

        return *(long*)(ptr) == 0L;
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool IsNull(SinkHandle* ptr, int @null)
    {
        if (@null != 0)
            _com_issue_error(-2147467261); // E_POINTER

        return *(long*)(ptr) == 0L;
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool IsNull(AlertObjectRef* ptr, int @null)
    {
        if (@null != 0)
            _com_issue_error(-2147467261); // E_POINTER

        return *(long*)(ptr) == 0L;
    }

    /// <summary>
    /// A null handle is ignored; otherwise the object is destroyed with ClearBoundFunction before its memory is
    /// released.
    /// </summary>
    internal static unsafe void ReleaseVbHandle(std.vb* p)
    {
        boost._bi.rr* handle = (boost._bi.rr*)(*(long*)(p));
        if (handle != null)
        {
            ClearBoundFunction(handle);
            delete(handle);
        }
    }

    /// <summary>
    /// Passes the raw stored value, null included, straight to ReleaseCountedObject. The uj and um
    /// variants below do the same.
    /// </summary>
    internal static unsafe void ReleaseUgHandle(LocalRPC.ug.uh* p)
    {
        ReleaseCountedObject(*(long*)(p));
    }

    internal static unsafe void ReleaseUjHandle(LocalRPC.uj.uk* p)
    {
        ReleaseCountedObject(*(long*)(p));
    }

    internal static unsafe void ReleaseUmHandle(LocalRPC.um.un* p)
    {
        ReleaseCountedObject(*(long*)(p));
    }

    /// <summary>
    /// ClearBoundFunction runs unconditionally; delete happens only when bit 0 of flags is set, so the same
    /// routine serves in-place destruction and heap deletion.
    /// </summary>
    internal static unsafe void* DestroyRrHandle(boost._bi.rr* handle, uint flags)
    {
        ClearBoundFunction(handle);
        if ((flags & 1U) != 0U)
            delete(handle);
        // The handle is returned even after it has been deleted. When bit 0 was set, the caller
        // may compare this value but must not dereference it.
        return handle;
    }

    /// <summary>
    /// Reads the rr pointer from the first field of vb, the same slot that StoreVbPointer writes
    /// and ReleaseVbHandle frees.
    /// </summary>
    internal static unsafe boost._bi.rr* ReadRrPointer(std.vb* holder)
    {
        return (boost._bi.rr*)(*(long*)(holder));
    }

    internal static unsafe boost._bi.rr* ReadRrPointerAlt(std.vb* holder)
    {
        return (boost._bi.rr*)(*(long*)(holder));
    }

    /// <summary>
    /// Returns d unchanged; the node argument is ignored.
    /// </summary>
    internal static unsafe boost.detail.sp_any_pointer* IdentitySpAnyFromRm(boost.detail.sp_any_pointer* d, boost.rm* n)
    {
        return d;
    }

    internal static unsafe boost.detail.sp_any_pointer* IdentitySpAny(boost.detail.sp_any_pointer* d, ITS_MessageCenter.alerts_sender.CAlertGenerator* n)
    {
        return d;
    }

    /// <summary>
    /// obj starts with a zeroed pointer so it begins empty before QueryVariantRef runs.
    /// </summary>
    internal static unsafe VariantRef* InitFromUr(VariantRef* obj, ATL.ur* p)
    {
        (*(long*)(obj)) = 0L;
        int hr = QueryVariantRef(obj, p);
        // E_NOINTERFACE (0x80004002) is tolerated, so obj is returned to the caller. Any other
        // negative HRESULT goes to _com_issue_error.
        if (hr < 0 && hr != unchecked((int)0x80004002))
            _com_issue_error(hr);
        return obj;
    }

    internal static unsafe ITS_MessageCenter.alerts_sender.CAlertGenerator** IdentityImplPtrPtr(ITS_MessageCenter.alerts_sender.CAlertGenerator** _Arg)
    {
        return _Arg;
    }

    internal static unsafe std.BstrMapIterator* IdentityBstrIteratorAlt(std.BstrMapIterator* _Arg)
    {
        return _Arg;
    }

    /// <summary>
    /// Reinterprets the bound slot as the stored Impl pointer; the list0 argument is ignored. The
    /// other Cast helpers read their slots the same way as their target types.
    /// </summary>
    internal static unsafe ITS_MessageCenter.alerts_sender.CAlertGenerator.Impl** CastQxToImplPtr(boost._bi.list0* t, boost._bi.qx* r)
    {
        return (ITS_MessageCenter.alerts_sender.CAlertGenerator.Impl**)(r);
    }

    internal static unsafe ITS_MessageCenter.alerts_sender.CAlertObj* CastRlToAlertObj(boost._bi.list0* t, boost._bi.rl* r)
    {
        return (ITS_MessageCenter.alerts_sender.CAlertObj*)(r);
    }

    internal static unsafe uint* CastQyToUint(boost._bi.list0* t, boost._bi.qy* r)
    {
        return (uint*)(r);
    }

    internal static unsafe boost.HandlerHolder* CastRwToCa(boost._bi.list0* t, boost._bi.rw* r)
    {
        return (boost.HandlerHolder*)(r);
    }

    internal static unsafe int* CastRaToInt(boost._bi.list0* t, boost._bi.ra* r)
    {
        return (int*)(r);
    }

    internal static unsafe _variant_t* CastSbToVariant(boost._bi.list0* t, boost._bi.sb* r)
    {
        return (_variant_t*)(r);
    }

    /// <summary>
    /// Same reinterpretation as CastQxToImplPtr without the list0 argument. The other Handle casts
    /// below pair with their list0 forms in the same way.
    /// </summary>
    internal static unsafe ITS_MessageCenter.alerts_sender.CAlertGenerator.Impl** CastQxToImplHandle(boost._bi.qx* p)
    {
        return (ITS_MessageCenter.alerts_sender.CAlertGenerator.Impl**)(p);
    }

    internal static unsafe ITS_MessageCenter.alerts_sender.CAlertObj* CastRlToAlertHandle(boost._bi.rl* p)
    {
        return (ITS_MessageCenter.alerts_sender.CAlertObj*)(p);
    }

    internal static unsafe uint* CastQyToUintHandle(boost._bi.qy* p)
    {
        return (uint*)(p);
    }

    internal static unsafe boost.HandlerHolder* CastRwToCaHandle(boost._bi.rw* p)
    {
        return (boost.HandlerHolder*)(p);
    }

    internal static unsafe int* CastRaToIntHandle(boost._bi.ra* p)
    {
        return (int*)(p);
    }

    internal static unsafe _variant_t* CastSbToVariantHandle(boost._bi.sb* p)
    {
        return (_variant_t*)(p);
    }

    /// <summary>
    /// Yields null for every type queried.
    /// </summary>
    internal static unsafe void* NullVcPointer(boost.detail.vc* p, type_info* type)
    {
        return default;
    }

    internal static unsafe boost._mfi.qw* ReturnFirstQw(boost._mfi.qw* f, int unused)
    {
        return f;
    }

    /// <summary>
    /// Stores the rr pointer in the first 8 bytes of vb, so ReadRrPointer and ReleaseVbHandle later
    /// find it there.
    /// </summary>
    internal static unsafe std.vb* StoreVbPointer(std.vb* target, boost._bi.rr* _Ptr)
    {
        *(long*)(target) = (long)(_Ptr);
        return target;
    }

    /// <summary>
    /// Stores the address of the int, not its value, so the int must stay alive while the vh slot
    /// is used.
    /// </summary>
    internal static unsafe boost._bi.vh* StoreVhPointer(boost._bi.vh* target, int* value)
    {
        *(long*)(target) = (long)(value);
        return target;
    }

    /// <summary>
    /// Destroys the Impl through ClearAlertGeneratorImpl before freeing it, then frees the generator itself; a null
    /// generator or a null Impl is skipped.
    /// </summary>
    internal static unsafe void DestroyAlertGenerator(ITS_MessageCenter.alerts_sender.CAlertGenerator* x)
    {
        if (x != null)
        {
            ITS_MessageCenter.alerts_sender.CAlertGenerator.Impl* impl = (ITS_MessageCenter.alerts_sender.CAlertGenerator.Impl*)(*(long*)(x));
            if (impl != null)
            {
                ClearAlertGeneratorImpl(impl);
                delete(impl);
            }
            delete(x);
        }
    }

    /// <summary>
    /// Same reinterpretation as CastQxToImplPtr, for a qv slot.
    /// </summary>
    internal static unsafe ITS_MessageCenter.alerts_sender.CAlertGenerator.Impl** CastQvToImplPtr(boost._bi.list0* t, boost._bi.qv* r)
    {
        return (ITS_MessageCenter.alerts_sender.CAlertGenerator.Impl**)(r);
    }

    /// <summary>
    /// The Impl pointer is read from the generator's first field without checking the generator
    /// itself, so generator must be non-null.
    /// </summary>
    internal static unsafe void* ReleaseAlertGenerator(ITS_MessageCenter.alerts_sender.CAlertGenerator* generator, uint flags)
    {
        ITS_MessageCenter.alerts_sender.CAlertGenerator.Impl* impl = (ITS_MessageCenter.alerts_sender.CAlertGenerator.Impl*)(*(long*)(generator));
        // A null Impl skips ClearAlertGeneratorImpl and delete. The generator is still handled by
        // the flags check below.
        if (impl != null)
        {
            ClearAlertGeneratorImpl(impl);
            delete(impl);
        }
        // Bit 0 selects heap deletion. With flags 0 only the Impl is torn down and the generator's
        // memory is left to its owner.
        if ((flags & 1U) != 0U)
            delete(generator);
        return generator;
    }

    internal static unsafe ITS_MessageCenter.alerts_sender.CAlertGenerator.Impl** CastQvToImplHandle(boost._bi.qv* holder)
    {
        return (ITS_MessageCenter.alerts_sender.CAlertGenerator.Impl**)(holder);
    }

    internal static unsafe boost.qn* IdentityQn(boost.qn* @this)
    {
        return @this;
    }

    internal static unsafe boost.qo* IdentityQo(boost.qo* @this)
    {
        return @this;
    }

    internal static unsafe boost._mfi.qp* ReturnFirstQp(boost._mfi.qp* f, int unused)
    {
        return f;
    }

    internal static unsafe boost._mfi.pm* ReturnFirstPm(boost._mfi.pm* f, int unused)
    {
        return f;
    }

    internal static unsafe boost._mfi.qb* ReturnFirstQb(boost._mfi.qb* f, int unused)
    {
        return f;
    }

    internal static unsafe ITS_MessageCenter.alerts_sender.CAlertGenerator.Impl* IdentityImplPointer(ITS_MessageCenter.alerts_sender.CAlertGenerator.Impl* p)
    {
        return p;
    }

    /// <summary>
    /// Returns the request-handler pointer stored in the holder's first 8 bytes, unchecked for
    /// null.
    /// </summary>
    internal static unsafe PowerLanguage.PLDataLoader.Native.CRequestHandlerImpl* ReadCRequestHandlerPtr(boost.HandlerHolder* p)
    {
        return (PowerLanguage.PLDataLoader.Native.CRequestHandlerImpl*)(*(long*)(p));
    }

    /// <summary>
    /// The vd list argument is ignored; the rw slot is read as a HandlerHolder.
    /// </summary>
    internal static unsafe boost.HandlerHolder* CastRwToCaBase(boost._bi.vd* list, boost._bi.rw* v)
    {
        return (boost.HandlerHolder*)(v);
    }

    internal static unsafe BstrWrapper* IdentityBstrRef(BstrWrapper* _Arg)
    {
        return _Arg;
    }

    internal static unsafe uint** CastQzToUintPtr(boost._bi.list0* t, boost._bi.qz* r)
    {
        return (uint**)(r);
    }

    internal static unsafe BstrWrapper* IdentityBstrAlt(BstrWrapper* _Arg)
    {
        return _Arg;
    }

    internal static unsafe uint** CastQzToUintPtrHandle(boost._bi.qz* holder)
    {
        return (uint**)(holder);
    }

    internal static unsafe PowerLanguage.PLDataLoader.Native.CRequestHandlerImpl* ReadCRequestHandlerAlt(boost.HandlerHolder* p)
    {
        return (PowerLanguage.PLDataLoader.Native.CRequestHandlerImpl*)(*(long*)(p));
    }

    internal static unsafe BstrWrapper* IdentityBstrOther(BstrWrapper* _Arg)
    {
        return _Arg;
    }

    internal static unsafe _variant_t* IdentityVariantRef(_variant_t* _Arg)
    {
        return _Arg;
    }

    /// <summary>
    /// Same init-then-copy sequence as CopyVariant, but the source is a raw tagVARIANT.
    /// </summary>
    internal static unsafe _variant_t* CopyVariantFromTag(_variant_t* varDest, tagVARIANT* varSrc)
    {
        VariantInit((tagVARIANT*)(varDest));
        int hr = VariantCopy((tagVARIANT*)(varDest), varSrc);
        if (hr < 0)
            _com_issue_error(hr);
        return varDest;
    }

    /// <summary>
    /// Sets only the first 32-bit field of the root to 0.
    /// </summary>
    internal static unsafe ATL.CComObjectRootBase* ZeroComObjectRoot(ATL.CComObjectRootBase* root)
    {
        (*(int*)(root)) = 0;
        return root;
    }

    internal static unsafe IUnknown* IdentityIUnknown(IUnknown* p)
    {
        return p;
    }

    internal static unsafe void NoOpComRoot(ATL.CComObjectRootBase* p)
    {
    }

    /// <summary>
    /// Returns 0 (S_OK) without reading the root.
    /// </summary>
    internal static unsafe int ComRootZero(ATL.CComObjectRootBase* p)
    {
        return 0;
    }

    internal static unsafe int ComRootZeroAlt(ATL.CComObjectRootBase* p)
    {
        return 0;
    }

    internal static unsafe void NoOpComRootA(ATL.CComObjectRootBase* p)
    {
    }

    internal static unsafe void NoOpComRootB(ATL.CComObjectRootBase* p, void* pv)
    {
    }

    internal static unsafe void NoOpComRootC(ATL.CComObjectRootBase* p)
    {
    }

    internal static unsafe void NoOpComRootD(ATL.CComObjectRootBase* p)
    {
    }

    internal static unsafe LocalRPC.n.CFakeEvent* IdentityFakeEvent(LocalRPC.n.CFakeEvent* _obj)
    {
        return _obj;
    }

    internal static void NoOpSpAnyTriple(boost.detail.sp_any_pointer D, boost.detail.sp_any_pointer unused1, boost.detail.sp_any_pointer unused2)
    {
    }

    /// <summary>
    /// Releases memory with the C runtime's free, so it pairs with AllocMemory, which uses malloc.
    /// </summary>
    internal static unsafe void FreeMemory(void* _Ptr)
    {
        free(_Ptr);
    }

    internal static unsafe void* AllocMemory(ulong _N)
    {
        return malloc(_N);
    }

    internal static unsafe boost._bi.list0* IdentityList0(boost._bi.list0* @this)
    {
        return @this;
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool AlwaysTrueFakeEvent(LocalRPC.n.CFakeEvent* p)
    {
        return true;
    }

    internal static unsafe void NoOpNoncopyable(boost.noncopyable_.noncopyable* p)
    {
    }

    internal static unsafe boost.noncopyable_.noncopyable* IdentityNoncopyable(boost.noncopyable_.noncopyable* value)
    {
        return value;
    }

    /// <summary>
    /// Swaps the two counter pointers through a temporary. No reference counts change, because
    /// ownership simply moves between the two slots.
    /// </summary>
    internal static unsafe void SwapSharedCount(boost.detail.shared_count* lhs, boost.detail.shared_count* r)
    {
        boost.detail.sp_counted_base* t = (boost.detail.sp_counted_base*)(*(long*)(r));
        (*(long*)(r)) = (*(long*)(lhs));
        (*(long*)(lhs)) = (long)t;
    }

    /// <summary>
    /// An empty shared count is one whose counter pointer is 0.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool IsSharedCountNull(boost.detail.shared_count* count)
    {
        return *(long*)(count) == 0L;
    }

    /// <summary>
    /// Takes the counter from the weak count and keeps it only if AddReferenceIfAlive succeeds; otherwise the
    /// target is cleared, so an expired object yields an empty shared count rather than an
    /// exception (the nothrow tag).
    /// </summary>
    internal static unsafe boost.detail.shared_count* InitSharedCountFromWeak(boost.detail.shared_count* target, boost.detail.weak_count* r, boost.detail.sp_nothrow_tag tag)
    {
        long counter = (*(long*)(r));
        (*(long*)(target)) = counter;
        // A zero counter means the weak count was empty and is copied as is without calling AddReferenceIfAlive.
        if (counter != 0L && !AddReferenceIfAlive(counter))
            (*(long*)(target)) = 0L;
        return target;
    }

    internal static unsafe void NoOpStdException(std.exception* this_)
    {
    }

    /// <summary>
    /// Assignment is handed entirely to CopyBoostException.
    /// </summary>
    internal static unsafe void AssignBoostException(boost.exception* dest, boost.exception* source)
    {
        CopyBoostException(dest, source);
    }

    /// <summary>
    /// Clears the first 8-byte field of the exception detail.
    /// </summary>
    internal static unsafe boost.exception_detail.wm* ZeroExceptionDetail(boost.exception_detail.wm* @this)
    {
        (*(long*)(@this)) = 0L;
        return @this;
    }

    /// <summary>
    /// A bad_weak_ptr is released by handing it to FreeStdException as a std.exception.
    /// </summary>
    internal static unsafe void ReleaseBadWeakPtr(boost.bad_weak_ptr* error)
    {
        FreeStdException((std.exception*)(error));
    }

    /// <summary>
    /// The formatter is initialised as a BstrWrapper from the narrow message characters.
    /// </summary>
    internal static unsafe BugSlayerUtil.Formatter* InitFormatterFromMsg(BugSlayerUtil.Formatter* p, sbyte* _msg)
    {
        InitBstrFromChars((BstrWrapper*)(p), _msg);
        return p;
    }

    internal static unsafe std.om* IdentityOm(std.om* target, std.CharAllocator* _Al)
    {
        return target;
    }

    internal static unsafe std.CharAllocator* IdentityOk(std.CharAllocator* allocator)
    {
        return allocator;
    }

    /// <summary>
    /// _N counts 16-bit characters and is converted to bytes before memmove, so overlapping ranges
    /// are handled. For example, _N = 10 moves 20 bytes.
    /// </summary>
    internal static unsafe char* wmemmove(char* _S1, char* _S2, ulong _N)

    {
        return (char*)memmove(_S1, _S2, _N * 2UL);
    }

    /// <summary>
    /// Same character-to-byte conversion as wmemmove: _Count = 3 moves 6 bytes.
    /// </summary>
    internal static unsafe char* WideMemMoveAlt(char* _First1, char* _First2, ulong _Count)
    {
        return (char*)(memmove(_First1, _First2, _Count * 2UL));
    }

    /// <summary>
    /// Returns long.MaxValue as the allocator's size limit.
    /// </summary>
    internal static unsafe ulong MaxSizeOk(std.CharAllocator* @this)
    {
        return 9223372036854775807UL;
    }

    /// <summary>
    /// Returns long.MaxValue minus 1.
    /// </summary>
    internal static unsafe ulong MaxSizeOj(std.ByteIterator* iterator)
    {
        return 9223372036854775806UL;
    }

    internal static unsafe void NoOpOm(std.om* this_)
    {
    }

    /// <summary>
    /// The count argument is ignored; the buffer is released with delete.
    /// </summary>
    internal static unsafe void ReleaseOkBuffer(std.CharAllocator* this_, char* _Ptr, ulong count)
    {
        delete(_Ptr);
    }

    /// <summary>
    /// Copies exactly one 16-bit character unit.
    /// </summary>
    internal static unsafe void CopyChar16(char* _Left, char* _Right)
    {

        *(ushort*)(_Left) = *(ushort*)(_Right);
    }

    /// <summary>
    /// Clears the formatter's buffer pointer without freeing it. ReleaseFormatter is the routine
    /// that frees the buffer.
    /// </summary>
    internal static unsafe BugSlayerUtil.Formatter* ZeroFormatter(BugSlayerUtil.Formatter* p)
    {
        (*(long*)(p)) = 0L;
        return p;
    }

    internal static unsafe void NoOpMr(LocalRPC.mr* @this)
    {
    }

    internal static unsafe std.og* IdentityOg(std.og* target, std.OeValue* _Al)
    {
        return target;
    }

    internal static unsafe std.OeValue* IdentityOe(std.OeValue* value)
    {
        return value;
    }

    internal static unsafe void NoOpOg(std.og* this_)
    {
    }

    /// <summary>
    /// _Count is already a byte count, so no scaling is applied, unlike wmemmove.
    /// </summary>
    internal static unsafe sbyte* MemMoveSbyte(sbyte* _First1, sbyte* _First2, ulong _Count)
    {
        return (sbyte*)(memmove(_First1, _First2, _Count));
    }

    /// <summary>
    /// Returns ulong.MaxValue.
    /// </summary>
    internal static unsafe ulong MaxSizeOe(std.OeValue* @this)
    {
        return 18446744073709551615UL;
    }

    internal static unsafe ulong MaxSizeOd(std.SubstrOd* value)
    {
        // Returns ulong.MaxValue minus 1.
        return 18446744073709551614UL;
    }

    /// <summary>
    /// Like ReleaseOkBuffer, the count is ignored and delete frees the buffer.
    /// </summary>
    internal static unsafe void ReleaseOeBuffer(std.OeValue* this_, sbyte* _Ptr, ulong count)
    {
        delete(_Ptr);
    }

    internal static unsafe void CopySbyte(sbyte* _Left, sbyte* _Right)
    {

        (*_Left) = (*_Right);
    }

    /// <summary>
    /// Orders by the sign of CompareBstr: strictly negative means left sorts before right, so equal strings
    /// are not less.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool IsBstrLess(BstrWrapper* _Left, BstrWrapper* _Right)
    {
        return CompareBstr(_Left, _Right) < 0;
    }

    /// <summary>
    /// Clears the weak count's counter pointer without releasing anything it held.
    /// </summary>
    internal static unsafe boost.detail.weak_count* ZeroWeakCount(boost.detail.weak_count* @this)
    {
        (*(long*)(@this)) = 0L;
        return @this;
    }
    /// <summary>
    /// Same VariantInit-then-VariantCopy sequence as CopyVariant, on _variant_t views.
    /// </summary>
    [System.Runtime.CompilerServices.SpecialName]
    internal static unsafe _variant_t* CopyVariantRef(_variant_t* varDest, _variant_t* varSrc)
    {
        VariantInit((tagVARIANT*)(varDest));
        int hr = VariantCopy((tagVARIANT*)(varDest), (tagVARIANT*)(varSrc));
        if (hr < 0)
            _com_issue_error(hr);
        return varDest;
    }

    internal static unsafe boost.qo* IdentityQo2(boost.qo* @this)
    {
        return @this;
    }

    internal static unsafe boost.qn* IdentityQn2(boost.qn* @this)
    {
        return @this;
    }

    /// <summary>
    /// Maps a Win32 error code to an HRESULT, leaving values that are already zero or negative as
    /// int unchanged. For example, 5 becomes (5 &amp; 0xFFFF) | 0x80070000 = 0x80070005, 0 stays 0,
    /// and 0x80004005 passes through.
    /// </summary>
    internal static int HRESULT_FROM_WIN32(uint x)
    {
        uint t;
        if ((int)(x) <= 0)
            t = x;
        else
            t = (x & 65535U) | 2147942400U;
        return unchecked((int)(t));
    }

    internal static unsafe int InitCriticalSection2(ATL.CComCriticalSection* p)
    {
        uint dwRet;
        int __retVal = 0;
        // A spin count of 0 is requested. On failure GetLastError is mapped with the same rule as
        // HRESULT_FROM_WIN32, and on success 0 is returned.
        if (InitializeCriticalSectionAndSpinCount((_RTL_CRITICAL_SECTION*)(p), 0U) == 0)
        {
            dwRet = GetLastError();
            uint t;
            if ((int)(dwRet) <= 0)
                t = dwRet;
            else
                t = (dwRet & 65535U) | 2147942400U;
            __retVal = unchecked((int)(t));
        }

        return __retVal;
    }

    /// <summary>
    /// The buffer is released through FreeBstrData and the slot cleared, so a second call is a no-op.
    /// </summary>
    internal static unsafe void ReleaseFormatter(BugSlayerUtil.Formatter* this_)
    {
        ulong buffer = (ulong)(*(long*)(this_));
        if (buffer != 0UL)
        {
            FreeBstrData(buffer);
            (*(long*)(this_)) = 0L;
        }
    }

    /// <summary>
    /// Unlike CopyVariantRef, this does not call VariantInit. varDest must already hold a valid
    /// VARIANT, because VariantCopy clears it first.
    /// </summary>
    internal static unsafe _variant_t* CopyVariantChecked(_variant_t* varDest, _variant_t* varSrc)
    {
        int hr = VariantCopy((tagVARIANT*)(varDest), (tagVARIANT*)(varSrc));
        if (hr < 0)
            _com_issue_error(hr);
        return varDest;
    }

    /// <summary>
    /// Returns 0x80070216 (arithmetic overflow) when the sum wraps. On overflow puResult is left
    /// unwritten.
    /// </summary>
    internal static unsafe int AddUInt32Checked(uint uAugend, uint uAddend, uint* puResult)
    {
        uint uTemp = uAugend + uAddend;
        // A wrapped unsigned sum is always smaller than either operand. For example, 0xFFFFFFFF +
        // 2 wraps to 1, which is less than 2, so overflow is reported.
        if (uTemp < uAddend)
            return unchecked((int)0x80070216);
        (*(int*)(puResult)) = unchecked((int)(uTemp));
        return 0;
    }

    internal static unsafe int MultiplyUInt32Checked(uint uMultiplicand, uint uMultiplier, uint* puResult)
    {
        // Multiplying in 64 bits cannot overflow, so the product can be range-checked afterwards.
        ulong uTemp = (ulong)(uMultiplicand) * (ulong)(uMultiplier);

        // 65535 * 65537 = 4294967295 fits and is stored. 65536 * 65536 = 4294967296 exceeds the
        // limit and returns the overflow HRESULT without writing puResult.
        if (uTemp <= 4294967295UL)
        {
            (*puResult) = (uint)(uTemp);
            return 0;
        }

        return unchecked((int)0x80070216);
    }

    /// <summary>
    /// Always returns 0 (S_OK). The section must have been entered by the calling thread
    /// beforehand.
    /// </summary>
    internal static unsafe int LeaveCriticalSectionWrap(ATL.CComCriticalSection* p)
    {
        LeaveCriticalSection((_RTL_CRITICAL_SECTION*)(p));
        return 0;
    }

    /// <summary>
    /// Blocks until the calling thread owns the section, then returns 0 (S_OK).
    /// </summary>
    internal static unsafe int EnterCriticalSectionWrap(ATL.CComCriticalSection* p)
    {
        EnterCriticalSection((_RTL_CRITICAL_SECTION*)(p));
        return 0;
    }

    /// <summary>
    /// The escaped_list_error is released through FreeStdException, like ReleaseBadWeakPtr.
    /// </summary>
    internal static unsafe void ReleaseEscapedListError(boost.escaped_list_error* this_)
    {
        FreeStdException((std.exception*)(this_));
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool AlwaysTrueChar(char* p)
    {
        return true;
    }

    /// <summary>
    /// Tokens are stored as a StdBlock32F view, and each string is appended through AppendString.
    /// </summary>
    internal static unsafe void AddToken(token_parser.CTokens* this_, std.ByteIterator* str)
    {
        AppendString((std.StdBlock32F*)(this_), str);
    }

    internal static unsafe void ReleaseXxBase(std.xx* this_)
    {
        // std.xx and CCustomParams are both torn down by DestroyValueList on their ListInserter
        // view.
        DestroyValueList((std.ListInserter*)(this_));
    }

    /// <summary>
    /// A direct numeric cast with no range check, so each EResolution value must equal the matching
    /// tagTSRESOLUTIONS value.
    /// </summary>
    internal static tagTSRESOLUTIONS ToResolutionEnum(PowerLanguage.EResolution Source)
    {
        return ((tagTSRESOLUTIONS)Source);
    }

    internal static unsafe void ReleaseCustomParams(custom_params.CCustomParams* this_)
    {
        DestroyValueList((std.ListInserter*)(this_));
    }

    /// <summary>
    /// Returns E_NOTIMPL (0x80004001) without writing Description, so callers must not read it
    /// afterwards. The Alt and GetValue variants behave the same way.
    /// </summary>
    internal static unsafe int GetDescriptionFail(PowerLanguage.PLDataLoader.Native.CRequestInfoWrapper* _this, char** Description)
    {
        return unchecked((int)0x80004001);
    }

    internal static unsafe int GetDescriptionFailAlt(PowerLanguage.PLDataLoader.Native.CRequestInfoWrapper* _this, char* Description)
    {
        return unchecked((int)0x80004001);
    }

    internal static unsafe int GetValueFail(PowerLanguage.PLDataLoader.Native.CRequestInfoWrapper* _this, char** Value)
    {
        return unchecked((int)0x80004001);
    }

    internal static unsafe int GetValueFailAlt(PowerLanguage.PLDataLoader.Native.CRequestInfoWrapper* _this, char* Value)
    {
        return unchecked((int)0x80004001);
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal static bool IsRestrictedDataFeed(PowerLanguage.InstrumentDataRequest Request)

    {
        // True only when DataFeed matches none of the three listed names. The comparison is exact
        // and case-sensitive, so a feed differing only in case counts as restricted.
        return ((((string)Request.DataFeed != "Free Quotes") && ((string)Request.DataFeed != "ASCII Mapping")) && ((string)Request.DataFeed != "Quik")) ? true : false;
    }

    internal static unsafe std.ByteIterator* GetElementAtPos(std.StdBlock32F* block, ulong _Pos)
    {
        // Elements are 40 bytes apart from the base pointer stored in the block's first field. For
        // example, _Pos 3 resolves to base + 120. No bounds check is made, so _Pos must be within
        // the block.
        return (std.ByteIterator*)((long)(_Pos * 40UL) + (*(long*)(block)));
    }

    internal static unsafe std.ListIteratorBase* DecrementIterator(std.ListIteratorBase* @this)
    {
        // Steps back through the PointerHolder overload, then returns the same iterator.
        DecrementIterator((std.PointerHolder*)(@this));
        return @this;
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool IsEqualXd(std.ListIteratorBase* left, std.ListIteratorBase* _Right)
    {
        // Two iterators are equal when they hold the same node pointer. IsNotEqualXd is the exact
        // negation.
        return (*(long*)(left)) == (*(long*)(_Right));
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool IsNotEqualXd(std.ListIteratorBase* left, std.ListIteratorBase* _Right)
    {
        return (*(long*)(left)) != (*(long*)(_Right));
    }

    internal static unsafe std.ValuePointer* GetYyOffset(std.PointerHolder* p)
    {
        // The value lives 24 bytes past the start of the node pointed to by the holder's first
        // field. The Xz, Xd and Yx readers below use the same offset.
        return (std.ValuePointer*)(24L + (*(long*)(p)));
    }

    /// <summary>
    /// Clears the iterator's node pointer.
    /// </summary>
    internal static unsafe std.ListIterator* ZeroXz(std.ListIterator* target)
    {
        (*(long*)(target)) = 0L;
        return target;
    }

    internal static unsafe std.ValuePointer* GetYyFromXz(std.ListIterator* p)
    {
        return (std.ValuePointer*)(24L + (*(long*)(p)));
    }

    internal static unsafe std.ListIterator* DecrementIterator(std.ListIterator* @this)
    {
        // The ListIterator overload reaches the same PointerHolder decrement as the base iterator.
        DecrementIterator((std.PointerHolder*)(@this));
        return @this;
    }

    /// <summary>
    /// Clears the interface slot. GetIRequestInfo reports this empty state as E_POINTER.
    /// </summary>
    internal static unsafe rp* ZeroRp(rp* target)
    {
        (*(long*)(target)) = 0L;
        return target;
    }

    internal static unsafe ITS_mcdam.IRequestInfo* GetIRequestInfo(rp* p)
    {
        // A null interface is reported as E_POINTER instead of being returned.
        ITS_mcdam.IRequestInfo* info = (ITS_mcdam.IRequestInfo*)(*(long*)(p));
        if (info == null)
            _com_issue_error(-2147467261); // E_POINTER

        return info;
    }

    /// <summary>
    /// Clears the slot so GetIRequestRTInfo raises E_POINTER until it is assigned.
    /// </summary>
    internal static unsafe za* ZeroZa(za* target)
    {
        (*(long*)(target)) = 0L;
        return target;
    }

    internal static unsafe ITS_mcdam.IRequestRTInfo* GetIRequestRTInfo(za* p)
    {
        ITS_mcdam.IRequestRTInfo* info = (ITS_mcdam.IRequestRTInfo*)(*(long*)(p));
        if (info == null)
            _com_issue_error(-2147467261); // E_POINTER

        return info;
    }

    /// <summary>
    /// The node pointer returned by FindValueListLowerBound for the key is stored into the iterator, which is then
    /// returned.
    /// </summary>
    internal static unsafe std.ListIterator* ConstructXzFromKey(std.ListInserter* this_, std.ListIterator* _Pnode, int* _Keyval)
    {
        (*(long*)(_Pnode)) = (long)FindValueListLowerBound(this_, _Keyval);
        return _Pnode;
    }

    internal static unsafe std.AllocatorRef* IdentityZi(std.AllocatorRef* @this)
    {
        return @this;
    }

    /// <summary>
    /// Compares the two ints with a strict less-than, so equal keys are not less. The comparer
    /// argument is ignored.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool IsLessThanInt(std.PairRef* comparer, int* _Left, int* _Right)
    {
        return (*_Left) < (*_Right);
    }

    /// <summary>
    /// Stores only the character pointer; the container argument is ignored.
    /// </summary>
    internal static unsafe std.WCharPointer* InitStringView(std.WCharPointer* this_, char* _Parg, std._Container_base0* _Pstring)
    {
        (*(long*)(this_)) = (long)(_Parg);
        return this_;
    }

    /// <summary>
    /// Returns the character pointer stored by InitStringView.
    /// </summary>
    internal static unsafe char* ReadXpChar(std.WCharPointer* @this)
    {
        return (char*)(*(long*)(@this));
    }

    internal static unsafe void NoOpYt(std.StdBlock32F* this_, std.ByteIterator* first, std.ByteIterator* last)
    {
    }

    internal static unsafe void NoOpZp(std.zp* this_)
    {
    }

    internal static unsafe std.ByteAllocator* IdentityZb(std.ByteAllocator* p)
    {
        return p;
    }

    /// <summary>
    /// Nothing is copied; target is returned unchanged.
    /// </summary>
    [System.Runtime.CompilerServices.SpecialName]
    internal static unsafe std.ByteAllocator* AssignZb(std.ByteAllocator* target, std.ByteAllocator* source)
    {
        return target;
    }

    internal static unsafe std.ListIteratorBase* ZeroXd(std.ListIteratorBase* @this)
    {
        (*(long*)(@this)) = 0L;
        return @this;
    }

    internal static unsafe std.ValuePointer* GetYyFromXd(std.ListIteratorBase* p)
    {
        return (std.ValuePointer*)(24L + (*(long*)(p)));
    }

    internal static unsafe std.ValuePointer* GetYyFromYx(std.PointerHolder* p)
    {
        return (std.ValuePointer*)(24L + (*(long*)(p)));
    }

    /// <summary>
    /// Returns the node pointer stored in the holder's first field, where the value readers add
    /// their 24-byte offset.
    /// </summary>
    internal static unsafe std.zl._Node* GetZlNode(std.PointerHolder* p)
    {
        return (std.zl._Node*)(*(long*)(p));
    }
}
