using System.Collections.Generic;
using System.Threading;
using ITS_MessageCenter.alerts_sender;

internal static unsafe partial class Module1
{
	/// <summary>The alert object and its copies: a map from BSTR keys to VARIANT values (std.BstrValue pairs).</summary>
	private static readonly NodeKind BstrNodes = new NodeKind
	{
		Less = (delegate*<void*, void*, void*, bool>)(delegate*<std.BstrLess*, BstrWrapper*, BstrWrapper*, bool>)&IsLessBstr,
		Deallocate = (delegate*<void*, void*, ulong, void>)(delegate*<std.BstrBlockAllocator*, std.BstrTreeValue._Node*, ulong, void>)&DeallocateBstrNode,
		DestroyValue = &DestroyBstrVariantPair,
	};

	private static void DestroyBstrVariantPair(void* pair)
	{
		FreeBstr((BstrWrapper*)pair);
		ClearVariant((_variant_t*)((byte*)pair + 8));
	}

	internal static void ConstructBstrValue(std.BstrSourceValue* self, BstrWrapper* key, _variant_t* value)
	{
		InitBstr((BstrWrapper*)self);
		AssignBstr((BstrWrapper*)self, key);
		CopyVariantRef((_variant_t*)((byte*)self + 8), value);
	}

	internal static std.BstrTreeValue._Node* BuyBstrNode(std.BstrTreeVal* tree, std.BstrValue* value)
	{
		long* node = NewNode(null, sizeof(std.BstrValue));
		ConstructBstrValue((std.BstrSourceValue*)(node + 3), AsBstr(value), (_variant_t*)((byte*)value + 8));
		return (std.BstrTreeValue._Node*)node;
	}

	internal static void InsertBstrNode(std.BstrTree* self, std.BstrMapIterator* result, std.BstrSetIterator where, std.BstrTreeValue._Node* node) => *(long**)result = InsertOf(self, (long*)node, BstrNodes, null);

	internal static std.BstrTreeValue._Node* FindBstrNode(std.BstrTree* self, BstrWrapper* key) => (std.BstrTreeValue._Node*)FindOf(self, key, BstrNodes);

	internal static void DestroyBstrTree(std.BstrTree* self) => DestroyOf(self, BstrNodes);

	internal static void IncrementIterator(std.BstrIteratorBase* iterator) => StepNext(iterator);

	internal static void DecrementIterator(std.BstrIteratorBase* iterator) => StepPrevious(iterator);

	internal static void CopyBstrTree(std.BstrTree* self, std.BstrTree* other)
	{
		if (self == other)
		{
			return;
		}
		DestroyBstrTree(self);
		long* head = HeadNode(other);
		std.BstrMapIterator inserted;
		for (long* node = (long*)head[0]; node != head; node = (long*)node[0])
		{
			InsertBstrNode(self, &inserted, default, BuyBstrNode((std.BstrTreeVal*)self, (std.BstrValue*)(node + 3)));
		}
	}

	/// <summary>The Impl holds the message center that its alerts go to.</summary>
	internal static CAlertGenerator.Impl* InitAlertGeneratorImpl(CAlertGenerator.Impl* impl)
	{
		*impl = default;
		*(long*)impl = (long)GetMessageCenter();
		return impl;
	}

	internal static void ClearAlertGeneratorImpl(CAlertGenerator.Impl* impl) => *impl = default;

	internal static void SendAlertFromImpl(CAlertGenerator.Impl* impl, CAlertObj* alert)
	{
		List<KeyValuePair<string, object>> fields = new List<KeyValuePair<string, object>>();
		long* head = HeadNode(alert);
		for (long* node = (long*)head[0]; node != head; node = (long*)node[0])
		{
			fields.Add(new KeyValuePair<string, object>(BstrText((BstrWrapper*)(node + 3)), VariantValue((tagVARIANT*)(node + 4))));
		}
		SendAlert(GetMessageCenterObject((MessageCenterRef*)impl), fields);
	}

	internal static void SendAlertFromImpl(CAlertGenerator.Impl* impl, SinkHandle* alert)
	{
		SendAlert(GetMessageCenterObject((MessageCenterRef*)impl), (long)ExtractDispatch(alert));
	}

	/// <summary>Adds a reference to a shared count, only while the count is not zero.</summary>
	internal static bool AddReferenceIfAlive(long counter)
	{
		int* count = (int*)counter;
		for (int seen = *count; seen != 0; seen = *count)
		{
			if (Interlocked.CompareExchange(ref *count, seen + 1, seen) == seen)
			{
				return true;
			}
		}
		return false;
	}

	/// <summary>Drops one reference of an object that keeps its count in its first 4 bytes; the last frees it.</summary>
	internal static void ReleaseCountedObject(long counted)
	{
		if (counted != 0L && Interlocked.Decrement(ref *(int*)counted) == 0)
		{
			delete((void*)counted);
		}
	}

	/// <summary>A boost exception is its shared error data, the throwing function, file and line.</summary>
	internal static void CopyBoostException(boost.exception* dest, boost.exception* source)
	{
		long data = *(long*)source;
		if (data != 0L)
		{
			Interlocked.Increment(ref *(int*)data);
		}
		ReleaseCountedObject(*(long*)dest);
		*dest = *source;
	}

	/// <summary>A std exception is its message and whether it owns the message.</summary>
	internal static void FreeStdException(std.exception* error)
	{
		if (*((byte*)error + 8) != 0)
		{
			free(*(void**)error);
		}
		*error = default;
	}

	/// <summary>The bound storage: the generator's Impl, then the alert object.</summary>
	internal static void CopyBoundAlertStorage(boost._bi.ru* target, boost._bi.ru* source)
	{
		*(long*)target = *(long*)source;
		CopyAssign((boost._bi.rl*)((long*)target + 1), (boost._bi.rl*)((long*)source + 1));
	}

	/// <summary>The bound storage: the generator's Impl, then a VARIANT.</summary>
	internal static void CopyBoundVariantStorage(boost._bi.rz* target, boost._bi.rz* source)
	{
		*(long*)target = *(long*)source;
		CopyVariant((boost._bi.sb*)((long*)target + 1), (boost._bi.sb*)((long*)source + 1));
	}

	internal static void ClearBoundVariantStorage(boost._bi.rz* storage) => ClearBoundVariant((boost._bi.sb*)((long*)storage + 1));

	/// <summary>The bound function: its target, then its storage.</summary>
	internal static void ClearBoundFunction(boost._bi.rr* bound) => ClearBoundVariantStorage((boost._bi.rz*)((long*)bound + 1));

	/// <summary>Releases the counted object that a holder keeps in its first 8 bytes.</summary>
	private static void ReleaseHeld(void* holder)
	{
		ReleaseCountedObject(*(long*)holder);
		*(long*)holder = 0L;
	}
}
