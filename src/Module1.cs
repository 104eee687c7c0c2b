/*
 * Declares shared static fields, some of type g.Progress.State and some int, bool or raw pointer,
 * each pinned by FixedAddressValueType; nothing shown here reads or writes them.
 */
using System.Runtime.CompilerServices;

internal partial class Module1
{
	/// <summary>
	/// FixedAddressValueType keeps each field at one address for its whole lifetime, so a pointer
	/// taken to it stays valid.
	/// </summary>
	[FixedAddressValueType]
	internal static g.Progress.State CurrentProgressState;

	[FixedAddressValueType]
	internal static bool IsInitialized;

	[FixedAddressValueType]
	internal static g.Progress.State PreviousProgressState;

	[FixedAddressValueType]
	internal static g.Progress.State PendingProgressState;

	[FixedAddressValueType]
	internal static int PendingCount;

	[FixedAddressValueType]
	internal static int ActiveCount;

	[FixedAddressValueType]
	internal static g.Progress.State FinalProgressState;

	[FixedAddressValueType]
	internal static int ErrorCode;

	[FixedAddressValueType]
	internal static unsafe void* ContextHandle;
}
