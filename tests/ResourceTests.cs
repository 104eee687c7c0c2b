/*
 * Writes a temporary file of "id=text" lines, loads it as a string resource library and reads
 * strings by id. An empty entry and absent ids read as null. Freeing twice is accepted and leaves
 * no module handle, and loading a missing file also yields none.
 */
using System.IO;
using Xunit;

public unsafe class ResourceTests
{
	private static string Read(HINSTANCE__* module, uint id)
	{
		ATL.ATLSTRINGRESOURCEIMAGE* image = Module1.FindStringResourceImage(module, id);
		if (image == null)
		{
			return null;
		}
		// The length comes from the image header, and exactly that many characters are copied into
		// a stack buffer.
		int length = Module1.GetStringResourceLength(&image->achString, image->nLength);
		char* text = stackalloc char[length];
		Module1.CopyStringResourceChars(text, (ulong)length, &image->achString, length);
		return new string(text, 0, length);
	}

	[Fact]
	public void LoadsAndFindsStringResources()
	{
		string path = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
		File.WriteAllLines(path, new[] { "3=Connected", "35=Data feed lost", "36=" });
		common_res.CCommonRes resources;
		fixed (char* name = path)
		{
			Module1.LoadResourceLibrary(&resources, name);
		}
		HINSTANCE__* module = Module1.GetResourceModuleHandle(&resources);
		Assert.True(module != null);
		Assert.Equal("Connected", Read(module, 3));
		Assert.Equal("Data feed lost", Read(module, 35));
		Assert.Null(Read(module, 36));
		Assert.Null(Read(module, 4));
		Assert.Null(Read(module, 100));
		Module1.FreeResourceLibrary(&resources);
		// A second free of an already freed library is expected to do no harm.
		Module1.FreeResourceLibrary(&resources);
		Assert.True(Module1.GetResourceModuleHandle(&resources) == null);

		fixed (char* missing = path + ".missing")
		{
			Module1.LoadResourceLibrary(&resources, missing);
		}
		Assert.True(Module1.GetResourceModuleHandle(&resources) == null);
		File.Delete(path);
	}
}
