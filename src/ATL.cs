// Native types of this library: each is laid out as its callers read and write it through pointers.
using System.Runtime.InteropServices;

namespace ATL
{
	/// <summary>
	/// The text starts at achString and continues past the struct for nLength characters, as in an
	/// ATL string resource image; only the first character is declared as a field.
	/// </summary>
	internal struct ATLSTRINGRESOURCEIMAGE { internal ushort nLength; internal char achString; }
	internal struct AtlStringHandle { internal long Pointer; }
	internal struct CAtlException { internal long Pointer; }
	/// <summary>
	/// Its 40 bytes match _RTL_CRITICAL_SECTION. It declares no fields, and its bytes are reached
	/// only through pointers.
	/// </summary>
	[StructLayout(LayoutKind.Sequential, Size = 40)] internal struct CComAutoCriticalSection { }
	internal struct CComBSTR { internal long Pointer; }
	[StructLayout(LayoutKind.Sequential, Size = 40)] internal struct CComCriticalSection { }
	/// <summary>
	/// Each single-long struct here is an 8-byte slot that is passed around by pointer.
	/// </summary>
	internal struct CComObjectRootBase { internal long Pointer; }
	namespace CComTypeInfoHolder
	{
		internal struct stringdispid { internal long Pointer; }
	}
	internal struct CStringData { internal long Pointer; }
	internal struct ModuleLock { internal long Pointer; }
	internal struct SinkCookie { internal long Pointer; }
	internal struct VariantSafeArray { internal long Pointer; }
	internal struct si { internal long Pointer; }
	internal struct sp { internal long Pointer; }
	internal struct sq { internal long Pointer; }
	internal struct ur { internal long Pointer; }
}
