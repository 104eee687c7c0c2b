// Stand-in for Windows' kernel32: virtual memory, critical sections, the thread's last error and
// RaiseException.
using System;
using System.Runtime.InteropServices;
using System.Threading;

/// <summary>The exception that RaiseException throws: it carries the native exception object.</summary>
internal sealed unsafe class NativeException(std.exception* exception) : Exception
{
	internal readonly std.exception* Exception = exception;
}

internal static unsafe partial class Module1
{
	[ThreadStatic]
	private static uint lastError;

	internal static void* VirtualAlloc(long address, ulong size, uint allocationType, uint protect)
	{
		return NativeMemory.AllocZeroed((nuint)size);
	}

	internal static int VirtualFree(void* address, ulong size, uint freeType)
	{
		// MEM_RELEASE (0x8000) with a size of 0 frees the whole block.
		if (freeType != 32768U || size != 0UL)
		{
			return 0;
		}
		NativeMemory.Free(address);
		return 1;
	}

	internal static int VirtualFree(long address, ulong size, uint freeType) => VirtualFree((void*)address, size, freeType);

	/// <summary>The section's first 8 bytes hold a handle to the monitor that does the locking.</summary>
	internal static void InitializeCriticalSection(_RTL_CRITICAL_SECTION* section)
	{
		*(long*)section = (long)GCHandle.ToIntPtr(GCHandle.Alloc(new object()));
	}

	internal static int InitializeCriticalSectionAndSpinCount(_RTL_CRITICAL_SECTION* section, uint spinCount)
	{
		InitializeCriticalSection(section);
		return 1;
	}

	internal static void EnterCriticalSection(_RTL_CRITICAL_SECTION* section) => Monitor.Enter(SectionLock(section));

	internal static void LeaveCriticalSection(_RTL_CRITICAL_SECTION* section) => Monitor.Exit(SectionLock(section));

	internal static void DeleteCriticalSection(_RTL_CRITICAL_SECTION* section)
	{
		GCHandle.FromIntPtr((nint)(*(long*)section)).Free();
		*(long*)section = 0L;
	}

	private static object SectionLock(_RTL_CRITICAL_SECTION* section) => GCHandle.FromIntPtr((nint)(*(long*)section)).Target;

	internal static uint GetLastError() => lastError;

	internal static void SetLastError(uint error) => lastError = error;

	internal static void RaiseException(std.exception* exception) => throw new NativeException(exception);
}
