// Native types of this library: each is laid out as its callers read and write it through pointers.
using System.Runtime.InteropServices;

namespace BugSlayerUtil
{
	/// <summary>
	/// Module1.CurrentBugSlayerClient holds a pointer to one of these.
	/// </summary>
	internal struct BugSlayerClient { internal long Pointer; }
	/// <summary>
	/// Both types are 40 bytes, the size of _RTL_CRITICAL_SECTION. They share their names with the
	/// ATL types but are kept apart by namespace.
	/// </summary>
	[StructLayout(LayoutKind.Sequential, Size = 40)] internal struct CComAutoCriticalSection { }
	[StructLayout(LayoutKind.Sequential, Size = 40)] internal struct CComCriticalSection { }
	internal struct FakeBuilderManager { internal long Pointer; }
	internal struct Formatter { internal long Pointer; }
	/// <summary>
	/// NoLock stays 8 bytes; its nested Guard is a separate type and adds nothing to NoLock's size.
	/// </summary>
	internal struct NoLock
	{
		internal long Pointer;
		internal struct Guard { internal long Pointer; }
	}
	internal struct ProcessResult { internal long Pointer; }
	internal struct SaveLastError { internal long Pointer; }
	internal struct gt { internal long Pointer; }
	internal struct gy { internal long Pointer; }
	internal struct hk { internal long Pointer; }
	internal struct it { internal long Pointer; }
	internal struct jj { internal long Pointer; }
	internal struct jk { internal long Pointer; }
	internal struct jq { internal long Pointer; }
}
