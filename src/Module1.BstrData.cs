using System.Runtime.InteropServices;
using System.Threading;

internal static unsafe partial class Module1
{
	/// <summary>
	/// A BstrWrapper.Data_t holds the BSTR, a narrow copy (not made by this library) and a
	/// reference count.
	/// </summary>
	private static BstrWrapper.Data_t* InitBstrData(BstrWrapper.Data_t* data, char* text)
	{
		*(char**)data = text;
		((long*)data)[1] = 0L;
		((int*)data)[4] = 1;
		return data;
	}

	internal static BstrWrapper.Data_t* ConstructBstrData(BstrWrapper.Data_t* data, BstrWrapper* bstr, BstrWrapper* s)
	{
		BstrWrapper.Data_t* source = *(BstrWrapper.Data_t**)s;
		return InitBstrData(data, source != null ? AllocBstrFromData(source) : null);
	}

	/// <summary>Drops one reference; the last frees the BSTR and the data.</summary>
	internal static void FreeBstrData(ulong data)
	{
		if (Interlocked.Decrement(ref ((int*)data)[4]) == 0)
		{
			SysFreeString(*(char**)data);
			delete((void*)data);
		}
	}

	/// <summary>Gives the wrapper new data that owns bstr, releasing the data it held.</summary>
	internal static void PrepareBstrData(BstrWrapper* self, long bstr)
	{
		BstrWrapper.Data_t* data = InitBstrData((BstrWrapper.Data_t*)@new(24UL), (char*)bstr);
		FreeBstr(self);
		*(long*)self = (long)data;
	}

	internal static void InitBstrFromChars(BstrWrapper* self, sbyte* text)
	{
		InitBstr(self);
		PrepareBstrData(self, (long)SysAllocString(new string(text)));
	}

	internal static BstrWrapper* AssignBstr(BstrWrapper* bstr, string s)
	{
		BstrWrapper source;
		InitBstr(&source);
		PrepareBstrData(&source, (long)SysAllocString(s));
		AssignBstr(bstr, &source);
		FreeBstr(&source);
		return bstr;
	}

	/// <summary>Ordinal three-way compare of the texts (a null BSTR is empty): negative when left sorts first.</summary>
	internal static int CompareBstr(BstrWrapper* left, BstrWrapper* right)
	{
		return string.CompareOrdinal(BstrText(left), BstrText(right));
	}

	internal static int BstrSameText(BstrWrapper* left, BstrWrapper* right)
	{
		return CompareBstr(left, right) == 0 ? 1 : 0;
	}

	internal static string BstrText(BstrWrapper* bstr)
	{
		BstrWrapper.Data_t* data = *(BstrWrapper.Data_t**)bstr;
		return data == null ? "" : new string(*(char**)data, 0, (int)GetBstrLength(data));
	}
}
