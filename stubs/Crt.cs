// Stand-in for the C runtime and the COM support library: operator new/delete, malloc/free, the
// memory copies with their CRT error codes, and the calls that raise a failed HRESULT.
using System;
using System.Runtime.InteropServices;

internal static unsafe partial class Module1
{
	internal static void* @new(ulong size) => NativeMemory.Alloc((nuint)size);

	internal static void delete(void* ptr) => NativeMemory.Free(ptr);

	internal static void* malloc(ulong size) => NativeMemory.Alloc((nuint)size);

	internal static void free(void* ptr) => NativeMemory.Free(ptr);

	internal static void* memmove(void* dest, void* src, ulong count)
	{
		Buffer.MemoryCopy(src, dest, count, count);
		return dest;
	}

	/// <summary>Returns 0, EINVAL (22) for a null pointer, or ERANGE (34) when the destination is too small.</summary>
	internal static int memcpy_s(void* dest, ulong destSize, void* src, ulong count)
	{
		if (count == 0UL)
		{
			return 0;
		}
		if (dest == null || src == null)
		{
			return 22;
		}
		if (destSize < count)
		{
			return 34;
		}
		memmove(dest, src, count);
		return 0;
	}

	internal static int wmemcpy_s(char* dest, ulong destCount, char* src, ulong count)
	{
		return memcpy_s(dest, destCount * 2UL, src, count * 2UL);
	}

	internal static void _com_issue_error(int hr) => throw new COMException(null, hr);

	internal static void ThrowHResult(int hr) => _com_issue_error(hr);
}
