// Stand-in for the platform's COM servers and the COM runtime: object creation, interface lookup
// and the global interface table's registration cookies.
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using System.Threading;

internal static unsafe partial class Module1
{
	private static readonly Guid IID_IUnknown = new Guid("00000000-0000-0000-C000-000000000046");

	private static readonly Dictionary<uint, long> globalInterfaces = new Dictionary<uint, long>();

	private static uint lastCookie;

	/// <summary>
	/// A created object is its reference count, then its class id and the interface it was made
	/// for; the null class id is not registered.
	/// </summary>
	internal static int CoCreateInstance(_GUID* clsid, IUnknown* pOuter, uint dwClsContext, Guid* iid, void** ppv)
	{
		*ppv = null;
		if (*(Guid*)clsid == Guid.Empty)
		{
			return unchecked((int)0x80040154); // REGDB_E_CLASSNOTREG
		}
		byte* instance = (byte*)NativeMemory.AllocZeroed(40);
		*(Guid*)(instance + 8) = *(Guid*)clsid;
		*(Guid*)(instance + 24) = *iid;
		return QueryInterface((IUnknown*)instance, iid, ppv);
	}

	/// <summary>Answers for IUnknown and the interface the object was made for.</summary>
	internal static int QueryInterface(IUnknown* instance, Guid* iid, void** ppv)
	{
		if (*iid != IID_IUnknown && *iid != *(Guid*)((byte*)instance + 24))
		{
			*ppv = null;
			return -2147467262; // E_NOINTERFACE
		}
		Interlocked.Increment(ref *(int*)instance);
		*ppv = instance;
		return 0;
	}

	internal static int RegisterInterfaceInGlobal(IUnknown* pUnk, uint* pdwCookie)
	{
		lock (globalInterfaces)
		{
			*pdwCookie = ++lastCookie;
			globalInterfaces[*pdwCookie] = (long)pUnk;
		}
		return 0;
	}

	internal static int RevokeInterfaceFromGlobal(uint dwCookie)
	{
		lock (globalInterfaces)
		{
			return globalInterfaces.Remove(dwCookie) ? 0 : -2147024809; // E_INVALIDARG
		}
	}
}
