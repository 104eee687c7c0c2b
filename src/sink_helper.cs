// Native types of this library: each is laid out as its callers read and write it through pointers.
using System.Runtime.InteropServices;

namespace sink_helper
{
	namespace details
	{
		internal struct ut { internal long Pointer; }
	}
}
