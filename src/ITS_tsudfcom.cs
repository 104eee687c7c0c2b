// Native types of this library: each is laid out as its callers read and write it through pointers.
using System.Runtime.InteropServices;

namespace ITS_tsudfcom
{
	internal struct ItsRequest { internal long Pointer; }
	internal struct ItsTable { internal long Pointer; }
}
