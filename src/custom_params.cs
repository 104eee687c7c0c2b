// Native types of this library: each is laid out as its callers read and write it through pointers.
using System.Runtime.InteropServices;

namespace custom_params
{
	[StructLayout(LayoutKind.Sequential, Size = 16)] internal struct CCustomParams { }
}
