/*
 * Implements ordered map and set operations, plus string and vector helpers, over raw memory that
 * is laid out the way the std container callers read it. Each container kind's Buy, Insert, Find
 * and Destroy wrappers pass that kind's NodeKind to the shared routines HeadNode, LowerBoundOf,
 * FindOf, InsertOf and DestroyOf. The NodeKind supplies the key comparison, the deallocation and
 * any value destruction. A Buy call builds a node with its value at offset 24, and an Insert call
 * then links it or frees it as a duplicate. Lookups and inserts walk the list linearly from the
 * head. The string helpers rebuild a new buffer on every change.
 */
using System;

internal static unsafe partial class Module1
{
	/// <summary>
	/// How one kind of container orders and frees its nodes: Less compares two keys (the first
	/// argument stands for the comparer object), Deallocate is that container's own deallocate
	/// member, and DestroyValue, where set, destroys a node's value first.
	/// </summary>
	private struct NodeKind
	{
		/// <summary>
		/// Called with a null comparer object and two key pointers, which are a node's value at
		/// offset 24 or the searched key. Returns true when the first sorts before the second.
		/// </summary>
		internal delegate*<void*, void*, void*, bool> Less;

		/// <summary>
		/// FreeNode calls it with a null allocator, the node and a count of 1.
		/// </summary>
		internal delegate*<void*, void*, ulong, void> Deallocate;

		/// <summary>
		/// None of the kinds declared here set it, so FreeNode skips it for them. BstrNodes sets it
		/// to free a key and clear its VARIANT.
		/// </summary>
		internal delegate*<void*, void> DestroyValue;
	}

	private static readonly NodeKind NodeMapNodes = new NodeKind
	{
		Less = (delegate*<void*, void*, void*, bool>)(delegate*<std.UintLess*, uint*, uint*, bool>)&IsLessUint,
		Deallocate = (delegate*<void*, void*, ulong, void>)(delegate*<std.NodeBlockAllocator*, std.NodeTreeValue._Node*, ulong, void>)&DeallocateNode,
	};

	/// <summary>
	/// Also keyed by uint and compared with IsLessUint like the map nodes above; only the
	/// deallocator differs.
	/// </summary>
	private static readonly NodeKind HashNodes = new NodeKind
	{
		Less = (delegate*<void*, void*, void*, bool>)(delegate*<std.UintLess*, uint*, uint*, bool>)&IsLessUint,
		Deallocate = (delegate*<void*, void*, ulong, void>)(delegate*<std.HashBlockAllocator*, std.HashTreeValue._Node*, ulong, void>)&DeallocateVectorNode,
	};

	private static readonly NodeKind UintNodes = new NodeKind
	{
		Less = (delegate*<void*, void*, void*, bool>)(delegate*<std.UintLess*, uint*, uint*, bool>)&IsLessUint,
		Deallocate = (delegate*<void*, void*, ulong, void>)(delegate*<std.UintBlockAllocator*, std.UintTreeValue._Node*, ulong, void>)&DeallocateTreeNode,
	};

	/// <summary>
	/// ListNodes and TreeNodes share IsLessThan over uint keys and differ only in their
	/// deallocator.
	/// </summary>
	private static readonly NodeKind ListNodes = new NodeKind
	{
		Less = (delegate*<void*, void*, void*, bool>)(delegate*<std.bo*, uint*, uint*, bool>)&IsLessThan,
		Deallocate = (delegate*<void*, void*, ulong, void>)(delegate*<std.ji*, std.iy._Node*, ulong, void>)&DeallocateNode,
	};

	private static readonly NodeKind TreeNodes = new NodeKind
	{
		Less = (delegate*<void*, void*, void*, bool>)(delegate*<std.bo*, uint*, uint*, bool>)&IsLessThan,
		Deallocate = (delegate*<void*, void*, ulong, void>)(delegate*<std.kc*, std.js._Node*, ulong, void>)&DeallocateTreeNode,
	};

	/// <summary>
	/// The only kind here with int keys.
	/// </summary>
	private static readonly NodeKind ValueListNodes = new NodeKind
	{
		Less = (delegate*<void*, void*, void*, bool>)(delegate*<std.PairRef*, int*, int*, bool>)&IsLessThanInt,
		Deallocate = (delegate*<void*, void*, ulong, void>)(delegate*<std.NodeAllocator2*, std.ValueList._Node*, ulong, void>)&FreeNodeBlock,
	};

	/// <summary>
	/// Every ordered container here is a sorted, circular, doubly linked list behind a head node
	/// that is made on first use. A node is [0] the next node, [8] the previous one, [16] unused and
	/// [24] the value; a container is [0] its head node and [8] its element count. The head is
	/// the end iterator.
	/// </summary>
	private static long* HeadNode(void* tree)
	{
		// A zeroed container, whose head pointer is null, counts as valid and empty. The head is
		// made here so that callers can compare against it as the end.
		long* head = *(long**)tree;
		if (head == null)
		{
			head = (long*)@new(24UL);
			// An empty container's head links to itself in both directions, so a walk starting at
			// head[0] stops at once.
			head[0] = head[1] = (long)head;
			*(long**)tree = head;
		}
		return head;
	}

	private static long* NewNode(void* value, int size)
	{
		// The node header is three 8-byte words (next, previous, unused) followed by size bytes of
		// value.
		long* node = (long*)@new(24UL + (ulong)size);
		// With a null value the value bytes are left as allocated. The caller then constructs the
		// value at node + 3, as BuyHashNode, BuyUintNode and AllocateNode do.
		if (value != null)
		{
			memmove(node + 3, value, (ulong)size);
		}
		return node;
	}

	private static long* LowerBoundOf(void* tree, void* key, in NodeKind kind)
	{
		long* head = HeadNode(tree);
		long* node = (long*)head[0];
		// The walk stops at the first node whose key is not less than key, or at the head if every
		// key is less. For example, with keys 3 and 7, key 5 stops at the node for 7 and key 9
		// stops at the head.
		while (node != head && kind.Less(null, node + 3, key))
		{
			node = (long*)node[0];
		}
		return node;
	}

	private static long* FindOf(void* tree, void* key, in NodeKind kind)
	{
		long* node = LowerBoundOf(tree, key, kind);
		// The lower bound holds key only when key is also not less than that node's key. With keys
		// 3 and 7, key 7 finds its node and key 5 gets the head. The head pointer read here is
		// never null, because LowerBoundOf has already made it.
		return node == *(long**)tree || kind.Less(null, key, node + 3) ? *(long**)tree : node;
	}

	/// <summary>Links the node in key order; with a key already present the node is freed and the present one returned.</summary>
	private static long* InsertOf(void* tree, long* node, in NodeKind kind, bool* inserted)
	{
		long* at = LowerBoundOf(tree, node + 3, kind);
		// Because at's key is not less than the new key, a fresh node means the keys differ or at
		// is the end.
		bool fresh = at == *(long**)tree || kind.Less(null, node + 3, at + 3);
		if (inserted != null)
		{
			*inserted = fresh;
		}
		if (!fresh)
		{
			// A duplicate node is freed along with its value, so the caller's node pointer must
			// not be used after the call; the node already present is returned instead.
			FreeNode(node, kind);
			return at;
		}
		// Linking before at keeps the order. Inserting 5 into 3, 7 makes previous the node for 3
		// and at the node for 7, giving 3, 5, 7 and raising the count from 2 to 3.
		long* previous = (long*)at[1];
		node[0] = (long)at;
		node[1] = (long)previous;
		// When at or previous is the head, the head's own links are updated here too, which keeps
		// the first and last nodes correct.
		previous[0] = at[1] = (long)node;
		((long*)tree)[1]++;
		return node;
	}

	private static void FreeNode(long* node, in NodeKind kind)
	{
		if (kind.DestroyValue != null)
		{
			kind.DestroyValue(node + 3);
		}
		// The value is destroyed before the node's memory is handed back, because DestroyValue
		// reads inside the node.
		kind.Deallocate(null, node, 1UL);
	}

	private static void DestroyOf(void* tree, in NodeKind kind)
	{
		long* head = *(long**)tree;
		if (head == null)
		{
			return;
		}
		for (long* node = (long*)head[0]; node != head;)
		{
			// The next link is read before FreeNode runs, since the freed node can no longer be
			// read.
			long* next = (long*)node[0];
			FreeNode(node, kind);
			node = next;
		}
		// The head is deleted and both words are zeroed, so the container returns to its zeroed
		// empty state and HeadNode makes a fresh head on next use.
		delete(head);
		((long*)tree)[0] = ((long*)tree)[1] = 0L;
	}

	/// <summary>
	/// An iterator holds its node pointer in its first 8 bytes. Because the list is circular,
	/// stepping past the last node reaches the head, and stepping from the head reaches the first
	/// node.
	/// </summary>
	private static void StepNext(void* iterator) => *(long*)iterator = **(long**)iterator;

	/// <summary>
	/// Decrementing the head (end) gives the last node.
	/// </summary>
	private static void StepPrevious(void* iterator) => *(long*)iterator = (*(long**)iterator)[1];

	internal static std.NodeTreeValue._Node* BuyNode(std.NodeTreeVal* tree, std.NodeValue* _Val) => (std.NodeTreeValue._Node*)NewNode(_Val, sizeof(std.NodeValue));

	/// <summary>
	/// The _Where hint is not used; the position comes from the key alone, as in the other Insert
	/// wrappers.
	/// </summary>
	internal static void InsertNode(std.NodeTree* tree, std.NodeMapIterator* result, std.NodeSetIterator _Where, std.NodeTreeValue._Node* node) => *(long**)result = InsertOf(tree, (long*)node, NodeMapNodes, null);

	internal static std.NodeTreeValue._Node* FindNodeLowerBound(std.NodeTree* tree, uint* _Keyval) => (std.NodeTreeValue._Node*)LowerBoundOf(tree, _Keyval, NodeMapNodes);

	internal static void DestroyNodeTree(std.NodeTree* tree) => DestroyOf(tree, NodeMapNodes);

	internal static void IncrementIterator(std.NodeIteratorBase* iterator) => StepNext(iterator);

	internal static void DecrementIterator(std.NodeIteratorBase* iterator) => StepPrevious(iterator);

	internal static std.HashTreeValue._Node* BuyHashNode(std.HashTreeVal* tree, std.HashSourceValue* _Val)
	{
		// The value is left unset by NewNode and is then built in place from _Val.
		long* node = NewNode(null, sizeof(std.HashValue));
		ConstructVectorElement(null, (std.HashValue*)(node + 3), _Val);
		return (std.HashTreeValue._Node*)node;
	}

	internal static void ConstructHashElement(std.HashAllocator* _Alval, std.HashValue* _Pdest, std.HashSourceValue* _Src) => *_Pdest = *(std.HashValue*)_Src;

	internal static void InsertHashNode(std.HashTree* tree, std.HashMapIterator* result, std.HashSetIterator _Where, std.HashTreeValue._Node* node) => *(long**)result = InsertOf(tree, (long*)node, HashNodes, null);

	internal static std.HashTreeValue._Node* FindHashLowerBound(std.HashTree* tree, uint* _Keyval) => (std.HashTreeValue._Node*)LowerBoundOf(tree, _Keyval, HashNodes);

	internal static void DestroyHashTree(std.HashTree* tree) => DestroyOf(tree, HashNodes);

	internal static void IncrementIterator(std.HashIteratorBase* iterator) => StepNext(iterator);

	internal static void DecrementIterator(std.HashIteratorBase* iterator) => StepPrevious(iterator);

	internal static std.UintTreeValue._Node* BuyUintNode(std.UintTreeVal* tree, uint* _Val)
	{
		long* node = NewNode(null, sizeof(uint));
		ConstructUint(null, (uint*)(node + 3), _Val);
		return (std.UintTreeValue._Node*)node;
	}

	/// <summary>Fills the result with the node of the key and whether the node was inserted.</summary>
	internal static void InsertUintNode(std.UintTree* tree, std.UintInsertResult* result, std.UintTreeValue._Node* node, bool _Leftish)
	{
		*(long**)result = InsertOf(tree, (long*)node, UintNodes, (bool*)result + 8);
	}

	internal static std.UintTreeValue._Node* FindUintLowerBound(std.UintTree* tree, uint* _Keyval) => (std.UintTreeValue._Node*)LowerBoundOf(tree, _Keyval, UintNodes);

	internal static void IncrementIterator(std.UintIteratorBase* iterator) => StepNext(iterator);

	internal static void DecrementIterator(std.UintIteratorBase* iterator) => StepPrevious(iterator);

	internal static void MoveAssignUintTree(std.UintTree* target, std.UintTree* _Right)
	{
		// A self-move does nothing. Otherwise the target's nodes are freed and the target takes
		// over the source's head and count. The source is zeroed so that the nodes belong to the
		// target alone.
		if (target != _Right)
		{
			DestroyOf(target, UintNodes);
			*target = *_Right;
			*_Right = default;
		}
	}

	internal static std.ValueList._Node* FindListLowerBound(std.ListTree* tree, uint* _Keyval) => (std.ValueList._Node*)LowerBoundOf(tree, _Keyval, UintNodes);

	internal static std.iy._Node* BuyListNode(std.ja* tree, std.ix* value) => (std.iy._Node*)NewNode(value, sizeof(std.ix));

	internal static void InsertListNode(std.iv* tree, std.iu* result, std.bt where, std.iy._Node* node) => *(long**)result = InsertOf(tree, (long*)node, ListNodes, null);

	internal static void IncrementIterator(std.iw* iterator) => StepNext(iterator);

	internal static void DecrementIterator(std.iw* iterator) => StepPrevious(iterator);

	internal static void DestroyListNodes(std.iv* tree) => DestroyOf(tree, ListNodes);

	internal static std.js._Node* FindTreeNode(std.jn* tree, uint* key) => (std.js._Node*)FindOf(tree, key, TreeNodes);

	internal static std.js._Node* BuyTreeNode(std.ju* tree, std.jp* value) => (std.js._Node*)NewNode(value, sizeof(std.jp));

	internal static void InsertTreeNode(std.jn* tree, std.jm* result, std.bu where, std.js._Node* node) => *(long**)result = InsertOf(tree, (long*)node, TreeNodes, null);

	internal static void IncrementIterator(std.jo* iterator) => StepNext(iterator);

	internal static void DecrementIterator(std.jo* iterator) => StepPrevious(iterator);

	internal static void DestroyTreeNodes(std.jn* tree) => DestroyOf(tree, TreeNodes);

	/// <summary>
	/// The node is allocated bare, then its value is constructed from _Val at offset 24.
	/// </summary>
	internal static std.ValueList._Node* AllocateNode(std.ListHead* list, std.ValuePointer* _Val)
	{
		long* node = NewNode(null, sizeof(std.ValuePointer));
		ConstructValueAt(null, (std.ValuePointer*)(node + 3), _Val);
		return (std.ValueList._Node*)node;
	}

	internal static void CopyConstructValue(std.ValuePointer* _Pdest, std.ValuePointer* _Src) => *_Pdest = *_Src;

	/// <summary>
	/// List nodes are also kept in key order, here with int keys, and _Where is not used.
	/// </summary>
	internal static void InsertNodeAt(std.ListInserter* list, std.ListIterator* result, std.ListIteratorBase _Where, std.ValueList._Node* node) => *(long**)result = InsertOf(list, (long*)node, ValueListNodes, null);

	internal static std.ValueList._Node* FindValueListLowerBound(std.ListInserter* list, int* _Keyval) => (std.ValueList._Node*)LowerBoundOf(list, _Keyval, ValueListNodes);

	internal static void IncrementIterator(std.PointerHolder* iterator) => StepNext(iterator);

	internal static void DecrementIterator(std.PointerHolder* iterator) => StepPrevious(iterator);

	internal static void DestroyValueList(std.ListInserter* list) => DestroyOf(list, ValueListNodes);

	internal static void IncrementIterator(std.HeadIterator* iterator) => StepNext(iterator);

	/// <summary>
	/// These release every node and the head, exactly as the Destroy wrapper for the same NodeKind
	/// does.
	/// </summary>
	internal static void ReleaseMapAllocator(std.MapAllocator* tree) => DestroyOf(tree, HashNodes);

	internal static void ReleaseTreeAllocator(std.TreeAllocator* tree) => DestroyOf(tree, UintNodes);

	internal static void ReleaseNodeTreeAllocator(std.NodeTreeAllocator* tree) => DestroyOf(tree, NodeMapNodes);

	/// <summary>A vector is [0] its first element, [8] its end, [16] the end of its storage.</summary>
	internal static void ReleaseBlock(std.StdBlock32C* vector)
	{
		// Only the element block is freed; the elements are not destroyed one by one. All three
		// pointers are then zeroed.
		delete(*(void**)vector);
		*vector = default;
	}

	/// <summary>
	/// Replaces n0 characters at off of a string ([0] its characters, [8] their count) with count
	/// characters from text; offsets and counts past the end are cut to it.
	/// </summary>
	private static void* ReplaceChars(void* self, ulong off, ulong n0, void* text, ulong count, int charSize)
	{
		// For example, with "abcdef" (size 6), off 2, n0 3 and text "XY" (count 2), length is 6 -
		// 3 + 2 = 5 and the result is "abXYf".
		byte* chars = *(byte**)self;
		ulong size = ((ulong*)self)[1];
		off = Math.Min(off, size);
		// Clamping means an offset past the end appends, and an n0 of ulong.MaxValue replaces
		// everything from off onwards.
		n0 = Math.Min(n0, size - off);
		ulong width = (ulong)charSize;
		ulong length = size - n0 + count;
		// The allocation has room for length characters plus one zero terminator character.
		byte* result = (byte*)@new((length + 1UL) * width);
		// All copies go into the new buffer and the old one is deleted only afterwards, so text
		// may point into self's own characters.
		memmove(result, chars, off * width);
		memmove(result + off * width, text, count * width);
		memmove(result + (off + count) * width, chars + (off + n0) * width, (size - off - n0) * width);
		new Span<byte>(result + length * width, charSize).Clear();
		delete(chars);
		*(byte**)self = result;
		((ulong*)self)[1] = length;
		return self;
	}

	private static void* ReplaceRange(void* self, ulong off, ulong n0, void* right, ulong roff, ulong count, int charSize)
	{
		// right is clamped the same way. With right of size 4 and roff 6, roff becomes 4 and the
		// count becomes 0, so nothing is inserted.
		ulong size = ((ulong*)right)[1];
		roff = Math.Min(roff, size);
		return ReplaceChars(self, off, n0, *(byte**)right + roff * (ulong)charSize, Math.Min(count, size - roff), charSize);
	}

	/// <summary>
	/// charSize 2 means each character is two bytes wide.
	/// </summary>
	internal static std.ByteIterator* SubstrByteRange(std.ByteIterator* self, ulong _Off, ulong _N0, std.ByteIterator* _Right, ulong _Roff, ulong _Count) => (std.ByteIterator*)ReplaceRange(self, _Off, _N0, _Right, _Roff, _Count, 2);

	/// <summary>
	/// Off 0 with n0 ulong.MaxValue replaces all of self, so self becomes a copy of the chosen
	/// range of right.
	/// </summary>
	internal static std.ByteIterator* SubstrOjRange(std.ByteIterator* self, std.ByteIterator* _Right, ulong _Roff, ulong _Count) => (std.ByteIterator*)ReplaceRange(self, 0UL, ulong.MaxValue, _Right, _Roff, _Count, 2);

	/// <summary>
	/// This is the one-byte character form of the same assignment.
	/// </summary>
	internal static std.SubstrOd* SubstrOdRange(std.SubstrOd* self, std.SubstrOd* _Right, ulong _Roff, ulong _Count) => (std.SubstrOd*)ReplaceRange(self, 0UL, ulong.MaxValue, _Right, _Roff, _Count, 1);

	/// <summary>Input becomes the characters of [From, To); the result points past them in Input.</summary>
	internal static void CopyRangeInto(std.ByteIterator* Input, std.WCharPointer* result, std.WCharIterator From, std.WCharIterator To)
	{
		// The distance is used as the number of two-byte characters copied, starting at From.
		long count = CharIteratorDistance(&To, &From);
		ReplaceChars(Input, 0UL, ulong.MaxValue, GetCharPointer(&From), (ulong)count, 2);
		// result points just past the copied characters in Input's new buffer, and stays valid
		// only until Input changes again.
		SetWCharPointer(result, *(char**)Input + count);
	}

	internal static std.ByteIterator* UninitializedCopyBytes(std.ByteIterator* _First, std.ByteIterator* _Last, std.ByteIterator* _Dest, std.ByteAllocator* _Al, std.ByteIterator* unused, std._Nonscalar_ptr_iterator_tag tag)
	{
		// The destination slots are raw memory. Each slot is zeroed first, so ReplaceChars sees an
		// empty string with no buffer and size 0 instead of stale bytes.
		for (; _First != _Last; _First++, _Dest++)
		{
			*_Dest = default;
			SubstrOjRange(_Dest, _First);
		}
		return _Dest;
	}

	/// <summary>Leaves the smallest characters of [first, last) in [first, mid), in order.</summary>
	internal static void PartialSortRange(std.RandomIterator _First, std.RandomIterator _Mid, std.RandomIterator _Last, long* unused1, char* unused2)
	{
		char* mid = *(char**)&_Mid;
		char* last = *(char**)&_Last;
		// This is a selection pass: each place before mid receives the smallest character still in
		// [place, last). Characters from mid onwards are left in no defined order.
		for (char* place = *(char**)&_First; place < mid; place++)
		{
			char* smallest = place;
			// For example, "dcab" with mid after two characters: the first pass swaps 'a' to the
			// front giving "acdb", and the second swaps 'b' in giving "abdc".
			for (char* other = place + 1; other < last; other++)
			{
				if (*other < *smallest)
				{
					smallest = other;
				}
			}
			// The search always includes place itself, so when place already holds the smallest
			// character the swap exchanges it with itself.
			SwapWChars(place, smallest);
		}
	}

	internal static char* GetAacChars(std.AacIterator* self) => *(char**)self;

	/// <summary>A locale's implementation keeps its reference count in its first 4 bytes.</summary>
	internal static void IncrementLocaleRef(long impl) => System.Threading.Interlocked.Increment(ref *(int*)impl);

	/// <summary>Appends a copy of str to the vector of strings.</summary>
	internal static void AppendString(std.StdBlock32F* vector, std.ByteIterator* str)
	{
		std.ByteIterator* first = *(std.ByteIterator**)vector;
		// count is the number of strings, found by pointer subtraction between the end and first
		// pointers.
		long count = ((std.ByteIterator**)vector)[1] - first;
		// Each append allocates exactly count + 1 slots, so capacity equals size afterwards, and n
		// appends copy about n²/2 elements in total.
		std.ByteIterator* items = (std.ByteIterator*)@new((ulong)(count + 1) * (ulong)sizeof(std.ByteIterator));
		// The existing string structs are moved bytewise, so their character buffers now belong to
		// the new block, and only the old block is freed.
		memmove(items, first, (ulong)count * (ulong)sizeof(std.ByteIterator));
		// The appended string is a copy; the caller's str keeps its own buffer.
		CopyBytesToDestination(str, str + 1, items + count, null);
		delete(first);
		((std.ByteIterator**)vector)[0] = items;
		((std.ByteIterator**)vector)[1] = ((std.ByteIterator**)vector)[2] = items + count + 1;
	}
}
