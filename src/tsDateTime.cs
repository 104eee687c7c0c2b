// Native types of this library: each is laid out as its callers read and write it through pointers.
using System.Runtime.InteropServices;

namespace tsDateTime
{
	internal enum EMonth { January = 1, February, March, April, May, June, July, August, September, October, November, December }
	internal struct SDateTime { internal long Pointer; }
	internal struct TDate { internal short Year; internal short Month; internal short Day; }
}
