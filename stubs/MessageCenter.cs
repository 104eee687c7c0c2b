// Stand-in for the platform's message center, a host service: it receives each alert and keeps
// it, in order.
using System.Collections.Generic;
using System.Runtime.InteropServices;

internal static unsafe partial class Module1
{
	private static readonly long messageCenter = (long)NativeMemory.AllocZeroed(8);

	/// <summary>Each alert received: its fields (name and value, in key order), or the address of its IDispatch.</summary>
	internal static readonly List<object> ReceivedAlerts = new List<object>();

	internal static ITS_MessageCenter.IMessageCenterObject* GetMessageCenter() => (ITS_MessageCenter.IMessageCenterObject*)messageCenter;

	internal static void SendAlert(ITS_MessageCenter.IMessageCenterObject* center, object alert)
	{
		lock (ReceivedAlerts)
		{
			ReceivedAlerts.Add(alert);
		}
	}
}
