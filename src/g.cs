// Native types of this library: each is laid out as its callers read and write it through pointers.
using System.Runtime.InteropServices;

namespace g
{
	namespace Progress
	{
		internal enum State { }
	}
}
