// Native types of this library: each is laid out as its callers read and write it through pointers.
using System.Runtime.InteropServices;

namespace ts
{
	internal struct SNanoDT { internal long Pointer; }
	internal struct SVariantFieldArray { internal long Pointer; }
}
