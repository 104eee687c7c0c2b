// Native types of this library: each is laid out as its callers read and write it through pointers.
using System.Runtime.InteropServices;

namespace CritSecHelper
{
	internal struct Guard { internal long Pointer; }
}
