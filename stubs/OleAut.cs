// Stand-in for OLE Automation (oleaut32): BSTR, VARIANT and SAFEARRAY in their standard layouts.
using System;
using System.Globalization;
using System.Runtime.InteropServices;

internal static unsafe partial class Module1
{
	internal const ushort VT_EMPTY = 0, VT_I4 = 3, VT_R8 = 5, VT_BSTR = 8, VT_VARIANT = 12;

	/// <summary>A BSTR is its characters with the byte length in the 4 bytes before them.</summary>
	internal static char* SysAllocStringByteLen(sbyte* psz, uint len)
	{
		byte* block = (byte*)NativeMemory.AllocZeroed(len + 6U);
		*(uint*)block = len;
		if (psz != null)
		{
			Buffer.MemoryCopy(psz, block + 4, len, len);
		}
		return (char*)(block + 4);
	}

	internal static char* SysAllocString(string text)
	{
		fixed (char* chars = text)
		{
			return SysAllocStringByteLen((sbyte*)chars, (uint)text.Length * 2U);
		}
	}

	internal static uint SysStringByteLen(char* bstr) => bstr == null ? 0U : *((uint*)bstr - 1);

	internal static uint SysStringLen(ulong bstr) => SysStringByteLen((char*)bstr) / 2U;

	internal static void SysFreeString(char* bstr)
	{
		if (bstr != null)
		{
			NativeMemory.Free((uint*)bstr - 1);
		}
	}

	internal static void VariantInit(tagVARIANT* v) => *(ushort*)v = VT_EMPTY;

	/// <summary>
	/// In this stub, only a BSTR payload is freed before the whole variant is zeroed; oleaut32's
	/// VariantClear also releases VT_DISPATCH and VT_UNKNOWN pointers and destroys arrays, which
	/// here stay allocated.
	/// </summary>
	internal static int VariantClear(tagVARIANT* v)
	{
		if (*(ushort*)v == VT_BSTR)
		{
			SysFreeString(*(char**)((byte*)v + 8));
		}
		*v = default;
		return 0;
	}

	/// <summary>
	/// Only a BSTR is duplicated here; oleaut32 also calls AddRef on interface pointers and copies
	/// arrays, which this stub shares byte for byte.
	/// </summary>
	internal static int VariantCopy(tagVARIANT* dest, tagVARIANT* src)
	{
		if (dest == src)
		{
			return 0;
		}
		VariantClear(dest);
		*dest = *src;
		if (*(ushort*)src == VT_BSTR)
		{
			char* text = *(char**)((byte*)src + 8);
			*(char**)((byte*)dest + 8) = SysAllocStringByteLen((sbyte*)text, SysStringByteLen(text));
		}
		return 0;
	}

	/// <summary>Converts among VT_EMPTY, VT_I4, VT_R8 and VT_BSTR; DISP_E_TYPEMISMATCH where it can't.</summary>
	internal static int VariantChangeType(tagVARIANT* dest, tagVARIANT* src, ushort flags, ushort vt)
	{
		object value;
		try
		{
			object source = VariantValue(src);
			// The flags argument is ignored and text is parsed under the invariant culture,
			// whereas oleaut32 applies the flags and the user default locale.
			value = vt switch
			{
				VT_EMPTY => null,
				VT_I4 => Convert.ToInt32(source, CultureInfo.InvariantCulture),
				VT_R8 => Convert.ToDouble(source, CultureInfo.InvariantCulture),
				VT_BSTR => Convert.ToString(source, CultureInfo.InvariantCulture),
				_ => throw new InvalidCastException(),
			};
		}
		catch (OverflowException)
		{
			return unchecked((int)0x8002000A); // DISP_E_OVERFLOW
		}
		catch (Exception e) when (e is FormatException || e is InvalidCastException)
		{
			return unchecked((int)0x80020005); // DISP_E_TYPEMISMATCH
		}
		VariantClear(dest);
		SetVariant(dest, value);
		return 0;
	}

	/// <summary>The variant's value as null, int, double or string.</summary>
	internal static object VariantValue(tagVARIANT* v)
	{
		byte* value = (byte*)v + 8;
		return *(ushort*)v switch
		{
			VT_EMPTY => null,
			VT_I4 => *(int*)value,
			VT_R8 => *(double*)value,
			VT_BSTR => new string(*(char**)value, 0, (int)SysStringLen(*(ulong*)value)),
			_ => throw new InvalidCastException(),
		};
	}

	private static void SetVariant(tagVARIANT* v, object value)
	{
		byte* slot = (byte*)v + 8;
		switch (value)
		{
			case int number:
				*(ushort*)v = VT_I4;
				*(int*)slot = number;
				break;
			case double number:
				*(ushort*)v = VT_R8;
				*(double*)slot = number;
				break;
			case string text:
				*(ushort*)v = VT_BSTR;
				*(char**)slot = SysAllocString(text);
				break;
		}
	}

	/// <summary>A one-dimensional array of VARIANTs (FADF_VARIANT); other element types are not made here.</summary>
	internal static tagSAFEARRAY* SafeArrayCreateVector(ushort vt, int lowerBound, uint count)
	{
		if (vt != VT_VARIANT)
		{
			return null;
		}
		tagSAFEARRAY* psa = (tagSAFEARRAY*)NativeMemory.AllocZeroed((nuint)sizeof(tagSAFEARRAY));
		psa->cDims = 1;
		psa->fFeatures = 0x800;
		psa->cbElements = 24U;
		psa->pvData = NativeMemory.AllocZeroed(count * 24U);
		psa->cElements = count;
		psa->lLbound = lowerBound;
		return psa;
	}

	internal static int SafeArrayLock(long psa)
	{
		if (psa == 0L)
		{
			return -2147024809; // E_INVALIDARG
		}
		((tagSAFEARRAY*)psa)->cLocks++;
		return 0;
	}

	internal static int SafeArrayUnlock(long psa)
	{
		if (psa == 0L)
		{
			return -2147024809; // E_INVALIDARG
		}
		tagSAFEARRAY* array = (tagSAFEARRAY*)psa;
		if (array->cLocks == 0U)
		{
			return unchecked((int)0x8000FFFF); // E_UNEXPECTED
		}
		array->cLocks--;
		return 0;
	}

	internal static int SafeArrayUnlock(ulong psa) => SafeArrayUnlock((long)psa);

	internal static int SafeArrayDestroy(long psa)
	{
		tagSAFEARRAY* array = (tagSAFEARRAY*)psa;
		if (array == null)
		{
			return 0;
		}
		if (array->cLocks != 0U)
		{
			return unchecked((int)0x8002000D); // DISP_E_ARRAYISLOCKED
		}
		for (uint i = 0; i < array->cElements; i++)
		{
			VariantClear((tagVARIANT*)array->pvData + i);
		}
		NativeMemory.Free(array->pvData);
		NativeMemory.Free(array);
		return 0;
	}

	internal static int SafeArrayGetElement(long psa, int* indices, void* pv)
	{
		tagSAFEARRAY* array = (tagSAFEARRAY*)psa;
		if (array == null || indices == null || pv == null)
		{
			return -2147024809; // E_INVALIDARG
		}
		long index = (long)*indices - array->lLbound;
		if (index < 0L || index >= array->cElements)
		{
			return unchecked((int)0x8002000B); // DISP_E_BADINDEX
		}
		VariantInit((tagVARIANT*)pv);
		return VariantCopy((tagVARIANT*)pv, (tagVARIANT*)array->pvData + index);
	}
}
