/*
 * Creates COM instances, queries interfaces and registers interfaces in the global interface table
 * for holder structs, each of which keeps an interface pointer or cookie in its first bytes. Each
 * Create method passes its own holder type to CreateInto, and that type's GUID becomes the
 * requested interface id. CoCreateInstance then writes the new pointer into the holder. Sink
 * cookies are written into a SinkCookie on registration and read back from it on revoke.
 */
using System;

internal static unsafe partial class Module1
{
	/// <summary>
	/// Creates an instance of clsid into the holder, asking for the interface that the holder's
	/// type stands for.
	/// </summary>
	private static int CreateInto<THolder>(void* holder, _GUID* clsid, IUnknown* pOuter, uint dwClsContext)
	{
		// The holder type chooses the interface id, so two wrappers with the same holder type
		// would ask for the same interface.
		Guid iid = typeof(THolder).GUID;
		// Guid and _GUID are both 16 bytes, so a Guid's address can be passed where a _GUID* is
		// expected.
		return CoCreateInstance(clsid, pOuter, dwClsContext, &iid, (void**)holder);
	}

	internal static int CreateComPointerCore(PriceSeriesRef* self, _GUID* clsid, IUnknown* pOuter, uint dwClsContext) => CreateInto<PriceSeriesRef>(self, clsid, pOuter, dwClsContext);

	internal static int CreateComHandleInstance(ComHandle* self, _GUID* clsid, IUnknown* pOuter, uint dwClsContext) => CreateInto<ComHandle>(self, clsid, pOuter, dwClsContext);

	internal static int CreateQmStorageCore(NullableHandle* self, _GUID* clsid, IUnknown* pOuter, uint dwClsContext) => CreateInto<NullableHandle>(self, clsid, pOuter, dwClsContext);

	internal static int CreateRequestCore(RequestHandle* self, _GUID* clsid, IUnknown* pOuter, uint dwClsContext) => CreateInto<RequestHandle>(self, clsid, pOuter, dwClsContext);

	internal static int QueryVariantRef(VariantRef* obj, ATL.ur* p)
	{
		Guid iid = typeof(VariantRef).GUID;
		return QueryInterface((IUnknown*)p, &iid, (void**)obj);
	}

	internal static int RegisterSinkCookie(ATL.SinkCookie* self, IDispatch* p) => RegisterInterfaceInGlobal((IUnknown*)p, (uint*)self);

	internal static int RevokeSinkCookie(ATL.SinkCookie* self)
	{
		uint cookie = *(uint*)self;
		// A zero cookie counts as not registered. Because the cookie is cleared before the revoke,
		// a second call returns 0 and does not revoke again.
		if (cookie == 0U)
		{
			return 0;
		}
		*(uint*)self = 0U;
		return RevokeInterfaceFromGlobal(cookie);
	}
}
