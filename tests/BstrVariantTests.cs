/*
 * Exercises the BSTR wrapper, VARIANT and SAFEARRAY helpers. BSTR wrappers are assigned from
 * strings and from each other, compared, rebuilt from raw data and freed, and double frees must be
 * harmless. Variants are filled by writing the type tag at offset 0 and the value at offset 8,
 * then copied, converted and cleared. Safe arrays go through lock, element read, detach and
 * destroy, including the error codes returned when the lock count does not allow the step.
 */
using System.Runtime.InteropServices;
using PowerLanguage.PLDataLoader.Native;
using Xunit;

public unsafe class BstrVariantTests
{
	[Fact]
	public void AssignsComparesAndFreesBstrWrappers()
	{
		BstrWrapper first, second;
		Module1.InitBstr(&first);
		Module1.InitBstr(&second);
		Module1.AssignBstr(&first, "alpha");
		// Copying a wrapper gives an equal string of length 5. Ordering follows the text, so alpha
		// sorts before beta, and self-assignment keeps "beta" intact.
		Module1.AssignBstr(&second, &first);
		Assert.Equal(5u, Module1.GetBstrLength(*(BstrWrapper.Data_t**)&second));
		Assert.True(Module1.BstrEquals(&first, &second));
		Module1.AssignBstr(&second, "beta");
		Assert.True(Module1.BstrNotEquals(&first, &second));
		Assert.True(Module1.IsBstrLess(&first, &second));
		Assert.False(Module1.IsLessBstr(null, &second, &first));
		Module1.AssignBstr(&second, &second);
		Assert.Equal("beta", Module1.BstrText(&second));

		// The embedded NUL does not cut the data: the copy's byte length is 6 (three UTF-16
		// characters) and 'b' is still at index 2.
		char* raw = Module1.SysAllocString("a\0b");
		Module1.PrepareBstrData(&second, (long)raw);
		char* copy = Module1.AllocBstrFromData(*(BstrWrapper.Data_t**)&second);
		Assert.Equal(6u, Module1.SysStringByteLen(copy));
		Assert.Equal('b', copy[2]);
		Module1.SysFreeString(copy);

		// GetBstrChars exposes the wrapper's string slot for direct assignment; an empty wrapper
		// holds null there.
		char** slot = Module1.GetBstrChars(&first);
		Assert.True(*slot == null);
		*slot = Module1.SysAllocString("set");
		Assert.Equal("set", Module1.BstrText(&first));
		// Freeing and releasing twice must be harmless, and a released wrapper's first word is
		// zero.
		Module1.FreeBstr(&first);
		Module1.FreeBstr(&first);
		Module1.ReleaseBstr(&second);
		Module1.ReleaseBstr(&second);
		Assert.Equal(0L, *(long*)&second);

		BugSlayerUtil.Formatter formatter;
		sbyte* message = stackalloc sbyte[] { (sbyte)'h', (sbyte)'i', 0 };
		// The formatter is built from a NUL-terminated narrow string and reads back as BSTR text.
		Module1.InitFormatterFromMsg(&formatter, message);
		Assert.Equal("hi", Module1.BstrText((BstrWrapper*)&formatter));
		Module1.ReleaseFormatter(&formatter);
		Module1.ReleaseFormatter(&formatter);

		by_data_feed feed;
		Module1.InitDataFeed(&feed, "Quik");
		Assert.Equal("Quik", Module1.BstrText((BstrWrapper*)&feed));
		Module1.ReleaseDataFeed(&feed);
		Assert.Equal(0L, *(long*)&feed);
		ATL.CComBSTR com;
		*(char**)&com = Module1.SysAllocString("x");
		Module1.FreeComBstr(&com);
	}

	/// <summary>
	/// Writes VT_BSTR and a newly allocated string straight over the variant without clearing its
	/// old content.
	/// </summary>
	private static void SetBstr(_variant_t* variant, string text)
	{
		*(ushort*)variant = Module1.VT_BSTR;
		*(char**)((byte*)variant + 8) = Module1.SysAllocString(text);
	}

	[Fact]
	public void CopiesConvertsAndClearsVariants()
	{
		_variant_t number, real, text, copy;
		Module1.InitVariant(&number);
		Module1.InitVariant(&real);
		Module1.InitVariant(&text);
		Module1.InitVariant(&copy);
		*(ushort*)&number = Module1.VT_I4;
		*(int*)((byte*)&number + 8) = 42;
		*(ushort*)&real = Module1.VT_R8;
		*(double*)((byte*)&real + 8) = 2.5;
		SetBstr(&text, "text");

		// Each copy replaces the previous content of copy. For a BSTR the copy gets its own
		// string, shown by the differing pointers at offset 8.
		Module1.CopyVariantRef(&copy, &number);
		Assert.Equal(42, Module1.VariantValue((tagVARIANT*)&copy));
		Module1.CopyVariantChecked(&copy, &real);
		Assert.Equal(2.5, Module1.VariantValue((tagVARIANT*)&copy));
		Module1.CopyVariant(&copy, (tagVARIANT*)&text);
		Assert.Equal("text", Module1.VariantValue((tagVARIANT*)&copy));
		Assert.True(*(long*)((byte*)&copy + 8) != *(long*)((byte*)&text + 8));
		Module1.ClearVariant(&copy);
		Assert.Equal(Module1.VT_EMPTY, *(ushort*)&copy);

		// With a null source, copy is converted in place, so the BSTR "42" becomes the double
		// 42.0. "text" cannot become VT_I4: it throws with HResult 0x80020005 and leaves the
		// source unchanged.
		Module1.ChangeVariantType(&copy, Module1.VT_BSTR, &number);
		Assert.Equal("42", Module1.VariantValue((tagVARIANT*)&copy));
		Module1.ChangeVariantType(&copy, Module1.VT_R8, null);
		Assert.Equal(42.0, Module1.VariantValue((tagVARIANT*)&copy));
		_variant_t* word = &text;
		Assert.Equal(unchecked((int)0x80020005), Assert.Throws<COMException>(() => Module1.ChangeVariantType(word, Module1.VT_I4, null)).HResult);
		Assert.Equal("text", Module1.VariantValue((tagVARIANT*)&text));
		Module1.ClearVariant(&copy);
		Module1.ClearVariant(&text);
	}

	[Fact]
	public void LocksReadsAndDestroysSafeArrays()
	{
		ATL.VariantSafeArray array;
		Module1.InitSafeArray(&array);
		// The vector has lower bound 1 and two VARIANT elements, so index 2 is the last one and 3
		// is out of bounds. Unlocking before any lock returns 0x8000FFFF.
		tagSAFEARRAY* psa = Module1.SafeArrayCreateVector(Module1.VT_VARIANT, 1, 2);
		*(long*)&array = (long)psa;
		_variant_t* items = (_variant_t*)psa->pvData;
		SetBstr(items + 1, "second");
		Assert.Equal(unchecked((int)0x8000FFFF), Module1.UnlockSafeArray(&array));
		Assert.Equal(0, Module1.LockSafeArray(&array));
		tagVARIANT element;
		int index = 2;
		Assert.Equal(0, Module1.GetSafeArrayElement(&array, &index, &element));
		Assert.Equal("second", Module1.VariantValue(&element));
		Module1.VariantClear(&element);
		index = 3;
		Assert.Equal(unchecked((int)0x8002000B), Module1.GetSafeArrayElement(&array, &index, &element));
		// A locked array refuses a direct destroy (0x8002000D). UnlockAndDestroySafeArray drops
		// the lock first and zeroes the holder.
		Assert.Equal(unchecked((int)0x8002000D), Module1.SafeArrayDestroy((long)psa));
		Assert.Equal(0, Module1.UnlockAndDestroySafeArray(&array));
		Assert.Equal(0L, *(long*)&array);

		*(long*)&array = (long)Module1.SafeArrayCreateVector(Module1.VT_VARIANT, 0, 1);
		Module1.LockSafeArray(&array);
		Module1.DestroySafeArray(&array);
		Assert.Equal(0L, *(long*)&array);

		// Detach returns the array with its lock released and empties the holder. ReleaseSafeArray
		// leaves an unlocked array's pointer in place and clears it only once the array is locked.
		tagSAFEARRAY* handed = Module1.SafeArrayCreateVector(Module1.VT_VARIANT, 0, 1);
		*(long*)&array = (long)handed;
		Module1.LockSafeArray(&array);
		Assert.True(Module1.DetachSafeArray(&array) == handed);
		Assert.Equal(0L, *(long*)&array);
		Assert.Equal(0U, handed->cLocks);
		ts.SVariantFieldArray fields;
		*(long*)&fields = (long)handed;
		Module1.ReleaseSafeArray(&fields);
		Assert.Equal((long)handed, *(long*)&fields);
		Module1.LockSafeArray((ATL.VariantSafeArray*)&fields);
		Module1.ReleaseSafeArray(&fields);
		Assert.Equal(0L, *(long*)&fields);
	}
}
