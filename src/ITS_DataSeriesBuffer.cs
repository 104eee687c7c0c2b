// Native types of this library: each is laid out as its callers read and write it through pointers.
using System.Runtime.InteropServices;

namespace ITS_DataSeriesBuffer
{
	[StructLayout(LayoutKind.Sequential, Size = 96)] internal struct SBar { }
	[StructLayout(LayoutKind.Sequential, Size = 24)] internal struct SPriceVolume { }
	[StructLayout(LayoutKind.Sequential, Size = 124)] internal struct STPOBar { }
	[StructLayout(LayoutKind.Sequential, Size = 36)] internal struct STPOBlock { }
}
