// Native types of this library: each is laid out as its callers read and write it through pointers.
using System.Runtime.InteropServices;

namespace ITS_MessageCenter
{
	internal struct IAlertFactory { internal long Pointer; }
	internal struct IMessageCenterObject { internal long Pointer; }
	namespace alerts_sender
	{
		internal struct CAlertGenerator
		{
			internal long Pointer;
			[StructLayout(LayoutKind.Sequential, Size = 40)] internal struct Impl { }
		}
		[StructLayout(LayoutKind.Sequential, Size = 16)] internal struct CAlertObj { }
	}
}
