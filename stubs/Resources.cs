// Stand-in for Windows' module loader and resource lookup. A "resource library" is a plain text
// file of "id=text" lines; it is laid out as string-table blocks (RT_STRING, type 6), block
// (id >> 4) + 1 holding 16 length-prefixed UTF-16 strings.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Runtime.InteropServices;

internal static unsafe partial class Module1
{
	/// <summary>The module handle is a GCHandle to its blocks: block id to a native block (its byte size, then the strings).</summary>
	internal static HINSTANCE__* LoadLibraryW(char* lpLibFileName)
	{
		string path = new string(lpLibFileName);
		if (!File.Exists(path))
		{
			SetLastError(2U); // ERROR_FILE_NOT_FOUND
			return null;
		}
		Dictionary<uint, long> blocks = new Dictionary<uint, long>();
		var entries = File.ReadAllLines(path).Where(line => line.Contains('=')).Select(line => line.Split('=', 2));
		foreach (var group in entries.GroupBy(entry => (uint.Parse(entry[0]) >> 4) + 1U))
		{
			string[] texts = new string[16];
			foreach (string[] entry in group)
			{
				texts[uint.Parse(entry[0]) & 15U] = entry[1];
			}
			int bytes = texts.Sum(text => 1 + (text?.Length ?? 0)) * 2;
			byte* block = (byte*)NativeMemory.AllocZeroed((nuint)(8 + bytes));
			*(int*)block = bytes;
			char* chars = (char*)(block + 8);
			foreach (string text in texts)
			{
				*chars = (char)(text?.Length ?? 0);
				text?.CopyTo(new Span<char>(chars + 1, text.Length));
				chars += 1 + *chars;
			}
			blocks[group.Key] = (long)block;
		}
		return (HINSTANCE__*)GCHandle.ToIntPtr(GCHandle.Alloc(blocks));
	}

	internal static int FreeLibrary(HINSTANCE__* hLibModule)
	{
		GCHandle handle = GCHandle.FromIntPtr((nint)hLibModule);
		foreach (long block in ((Dictionary<uint, long>)handle.Target).Values)
		{
			NativeMemory.Free((void*)block);
		}
		handle.Free();
		return 1;
	}

	internal static HRSRC__* FindResourceW(HINSTANCE__* hModule, char* lpName, char* lpType)
	{
		Dictionary<uint, long> blocks = (Dictionary<uint, long>)GCHandle.FromIntPtr((nint)hModule).Target;
		return (long)lpType == 6L && blocks.TryGetValue((uint)lpName, out long block) ? (HRSRC__*)block : null;
	}

	internal static void* LoadResource(HINSTANCE__* hModule, HRSRC__* hResInfo) => (byte*)hResInfo + 8;

	internal static void* LockResource(void* hResData) => hResData;

	internal static uint SizeofResource(HINSTANCE__* hModule, HRSRC__* hResInfo) => *(uint*)hResInfo;
}
