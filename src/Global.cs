// Native types of this library: each is laid out as its callers read and write it through pointers.
using System.Runtime.InteropServices;

/// <summary>
/// Every struct holding only a long Pointer is an 8-byte slot used as a pointer or handle. For
/// example, the ComInstances create calls write an interface pointer into PriceSeriesRef,
/// ComHandle, NullableHandle and RequestHandle.
/// </summary>
internal struct AlertFactoryRef { internal long Pointer; }
internal struct AlertObjectRef { internal long Pointer; }
/// <summary>
/// Pointer is the address of a 24-byte Data_t, or zero for a null BSTR, whose text then reads as
/// empty. The Data_t's count at offset 16 starts at 1, and the last release frees both the BSTR and
/// the Data_t.
/// </summary>
internal struct BstrWrapper
{
	internal long Pointer;
	[StructLayout(LayoutKind.Sequential, Size = 24)] internal struct Data_t { }
}
internal struct BufferRef { internal long Pointer; }
internal struct ComHandle { internal long Pointer; }
internal struct DataAccessRef { internal long Pointer; }
internal struct GcHandleHolder { internal long Pointer; }
internal struct GcHandleRef { internal long Pointer; }
/// <summary>
/// Same 40 bytes as _RTL_CRITICAL_SECTION; the nested Guard adds nothing to that size.
/// </summary>
[StructLayout(LayoutKind.Sequential, Size = 40)] internal struct GuardedSection
{
	internal struct Guard { internal long Pointer; }
}
internal struct HINSTANCE__ { internal long Pointer; }
internal struct HRSRC__ { internal long Pointer; }
internal struct IDispatch { internal long Pointer; }
internal struct IGlobalInterfaceTable { internal long Pointer; }
internal struct IManagePriceSeries { internal long Pointer; }
internal struct IUnknown { internal long Pointer; }
internal struct IUserSink { internal long Pointer; }
internal struct MessageCenterRef { internal long Pointer; }
internal struct NullableHandle { internal long Pointer; }
internal struct PriceSeriesRef { internal long Pointer; }
internal struct PriceVolumesRef { internal long Pointer; }
internal struct QmStorageNotifyHandle { internal long Pointer; }
internal struct RequestHandle { internal long Pointer; }
internal struct ResetHandle { internal long Pointer; }
internal struct SeriesManagerRef { internal long Pointer; }
internal struct SinkHandle { internal long Pointer; }
internal struct TpoDataAccessRef { internal long Pointer; }
internal struct UserSinkRef { internal long Pointer; }
internal struct VariantRef { internal long Pointer; }
/// <summary>
/// 16 bytes, the size of a GUID, which is why CreateInto can pass a System.Guid's address where a
/// _GUID* is expected.
/// </summary>
[StructLayout(LayoutKind.Sequential, Size = 16)] internal struct _GUID { }
[StructLayout(LayoutKind.Sequential, Size = 40)] internal struct _RTL_CRITICAL_SECTION { }
/// <summary>
/// A VARIANT's 24 bytes: the type tag in the first two bytes and the value at offset 8, which is
/// how AddField and DestroyBstrVariantPair address it.
/// </summary>
[StructLayout(LayoutKind.Sequential, Size = 24)] internal struct _variant_t { }
internal struct rp { internal long Pointer; }
internal struct rq { internal long Pointer; }
/// <summary>
/// The SAFEARRAY header followed by the bound of its first dimension, given by cElements and
/// lLbound.
/// </summary>
internal unsafe struct tagSAFEARRAY
{
	internal ushort cDims;
	internal ushort fFeatures;
	internal uint cbElements;
	internal uint cLocks;
	internal void* pvData;
	internal uint cElements;
	internal int lLbound;
}
/// <summary>
/// It has no named values, so only its int size matters to callers.
/// </summary>
internal enum tagTSRESOLUTIONS { }
/// <summary>
/// Also 24 bytes. SendAlertFromImpl reads one at a map node's offset 32, just after the 8-byte BSTR
/// key.
/// </summary>
[StructLayout(LayoutKind.Sequential, Size = 24)] internal struct tagVARIANT { }
internal struct type_info { internal long Pointer; }
internal struct za { internal long Pointer; }
