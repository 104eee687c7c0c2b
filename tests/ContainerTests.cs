/*
 * Tests native container, string, locale and token helpers by building their structures on the
 * stack and reading their words through raw pointers. The first test inserts 30, 10 and 20 into
 * five ordered containers, checks the order by lower bound and by stepping iterators, then clears
 * each container and expects its words to be zero. A second test covers a uint set with a
 * duplicate insert and move assignment, and a third covers string replace, substring views,
 * element copies, tokens, partial sort and locale reference counts. Every node is read as a plain
 * address, with its key at a fixed offset.
 */
using System;
using Xunit;

public unsafe class ContainerTests
{
	private static readonly uint[] Keys = { 30, 10, 20 };

	/// <summary>
	/// Every checked node keeps its 32-bit key 24 bytes past the node address, so one reader serves
	/// all the containers.
	/// </summary>
	private static uint Key(long node) => *(uint*)(node + 24);

	/// <summary>Keys 10, 20 and 30 come back in order by stepping, and lower bound finds the right node.</summary>
	private static void CheckOrder(Func<uint, long> lowerBound, Func<long, long> next, Func<long, long> previous)
	{
		// 99 is above every stored key, so its lower bound is the end position: stepping forward
		// from 30 must land on it, and stepping back from it must reach 30.
		long end = lowerBound(99);
		long node = lowerBound(0);
		foreach (uint key in new uint[] { 10, 20, 30 })
		{
			Assert.Equal(key, Key(node));
			node = next(node);
		}
		Assert.Equal(end, node);
		Assert.Equal(30u, Key(previous(end)));
		// No node holds 15, so the lower bound moves up to 20; an exact key such as 20 finds its
		// own node.
		Assert.Equal(20u, Key(lowerBound(15)));
		Assert.Equal(20u, Key(lowerBound(20)));
	}

	[Fact]
	public void OrderedContainersKeepKeyOrder()
	{
		// Each container starts all-zero, and the insert functions are expected to work from that
		// state.
		std.NodeTree nodes = default;
		std.HashTree hashes = default;
		std.iv ivs = default;
		std.jn jns = default;
		std.ListInserter list = default;
		std.NodeTree* nodeTree = &nodes;
		std.HashTree* hashTree = &hashes;
		std.iv* ivTree = &ivs;
		std.jn* jnTree = &jns;
		std.ListInserter* listTree = &list;
		foreach (uint key in Keys)
		{
			std.NodeMapIterator nodeResult;
			// The value buffer is zeroed and the key goes into its first four bytes; the default
			// iterator passed as the hint is the insert position.
			std.NodeValue nodeValue = default;
			*(uint*)&nodeValue = key;
			Module1.InsertAtPosition(nodeTree, &nodeResult, default, &nodeValue);
			std.HashMapIterator hashResult;
			std.HashSourceValue hashValue = default;
			*(uint*)&hashValue = key;
			Module1.InsertHashAt(hashTree, &hashResult, default, &hashValue);
			std.iu ivResult;
			std.ix ivValue = default;
			*(uint*)&ivValue = key;
			Module1.InsertAt(ivTree, &ivResult, default, &ivValue);
			std.jm jnResult;
			std.jp jnValue = default;
			*(uint*)&jnValue = key;
			Module1.InsertPosition(jnTree, &jnResult, default, &jnValue);
			std.ListIterator listResult;
			std.ValuePointer listValue = default;
			*(uint*)&listValue = key;
			Module1.InsertValueAtIterator(listTree, &listResult, default, &listValue);
			// The list insert's result iterator leads back to the value just stored.
			Assert.Equal(key, *(uint*)Module1.GetYyFromXz(&listResult));
		}
		// The node tree's second 8-byte word is its element count, 3 after three distinct keys.
		Assert.Equal(3L, ((long*)nodeTree)[1]);

		// Each iterator is one address wide, so the lambdas copy it into a long, step it in place
		// through a cast pointer and return the new node address.
		CheckOrder(key => { std.NodeMapIterator it; Module1.LowerBoundNode(nodeTree, &it, &key); return *(long*)&it; },
			node => { Module1.IncrementIterator((std.NodeMapIterator*)&node); return node; },
			node => { Module1.DecrementIterator((std.NodeSetIterator*)&node); return node; });
		CheckOrder(key => { std.HashMapIterator it; Module1.LowerBoundHash(hashTree, &it, &key); return *(long*)&it; },
			node => { Module1.IncrementIterator((std.HashMapIterator*)&node); return node; },
			node => { Module1.DecrementIterator((std.HashSetIterator*)&node); return node; });
		CheckOrder(key => { std.ListIterator it; Module1.LowerBoundList((std.ListTree*)listTree, &it, &key); return *(long*)&it; },
			node => { Module1.IncrementIterator((std.ListIterator*)&node); return node; },
			node => { Module1.DecrementIterator((std.ListIterator*)&node); return node; });
		// ConstructXzFromKey acts as the list's lower bound here and takes the key as an int
		// pointer.
		CheckOrder(key => { std.ListIterator it; Module1.ConstructXzFromKey(listTree, &it, (int*)&key); return *(long*)&it; },
			node => { Module1.IncrementIterator((std.ListIteratorBase*)&node); return node; },
			node => { Module1.DecrementIterator((std.ListIteratorBase*)&node); return node; });

		// The container's first word is an address whose own first word is the node with the
		// smallest key, 10.
		long ivFirst = *(long*)ivTree;
		long ivNode = *(long*)ivFirst;
		Assert.Equal(10u, Key(ivNode));
		Module1.IncrementIterator((std.iu*)&ivNode);
		Assert.Equal(20u, Key(ivNode));
		Module1.DecrementIterator((std.bt*)&ivNode);
		Assert.Equal(10u, Key(ivNode));

		// FindKey only reports exact matches: for the missing 25 it returns the address in the
		// container's first word, not the next greater key.
		uint twenty = 20, missing = 25;
		std.jm found, absent;
		Module1.FindKey(jnTree, &found, &twenty);
		Module1.FindKey(jnTree, &absent, &missing);
		Assert.Equal(20u, Key(*(long*)&found));
		Assert.Equal(*(long*)jnTree, *(long*)&absent);
		Module1.IncrementIterator(&found);
		Assert.Equal(30u, Key(*(long*)&found));
		Module1.DecrementIterator((std.bu*)&found);
		Assert.Equal(20u, Key(*(long*)&found));

		// Each container is released through a cast to the type its cleanup function expects;
		// afterwards every first word, and the node tree's count, must be zero.
		Module1.ClearDeque((std.NodeTreeHolder*)nodeTree);
		Module1.ClearHashSet((std.HashTreeHolder*)hashTree);
		Module1.DestroyList((std.jh*)ivTree);
		Module1.DestroyTree((std.kb*)jnTree);
		Module1.ReleaseCustomParams((custom_params.CCustomParams*)listTree);
		Assert.Equal(0L, *(long*)nodeTree | *(long*)hashTree | *(long*)ivTree | *(long*)jnTree | *(long*)listTree);
		Assert.Equal(0L, ((long*)nodeTree)[1]);
	}

	[Fact]
	public void UintSetRejectsDuplicatesAndMovesItsNodes()
	{
		std.UintTree set = default, other = default;
		std.UintTree* tree = &set;
		// The fourth key repeats 10, which the set must reject.
		uint* keys = stackalloc uint[] { 30, 10, 20, 10 };
		for (int i = 0; i < 4; i++)
		{
			std.UintInsertResult result;
			Module1.InsertTreeAt(tree, &result, &keys[i]);
			Assert.Equal(keys[i], Key(*(long*)&result));
			// The byte at offset 8 of the result is the inserted flag: true for the first three
			// keys and false for the repeated 10, whose result still points at the existing node
			// with key 10.
			Assert.Equal(i < 3, *((bool*)&result + 8));
		}
		Assert.Equal(3L, ((long*)tree)[1]);
		// Moving from tree into other takes its nodes, leaving the source's first word zero.
		Module1.MoveAssignIterator((std.UintTreeWrapper*)&other, (std.UintTreeWrapper*)tree);
		Assert.Equal(0L, *(long*)tree);
		std.UintTree* moved = &other;
		CheckOrder(key => { std.UintTreeIterator it; Module1.LowerBoundTree(moved, &it, &key); return *(long*)&it; },
			node => { Module1.IncrementIterator((std.UintTreeIterator*)&node); return node; },
			node => { Module1.DecrementIterator((std.UintTreeIterator*)&node); return node; });
		// Moving the now-empty source back into other sets other's count to zero.
		Module1.MoveAssignIterator((std.UintTreeWrapper*)moved, (std.UintTreeWrapper*)tree);
		Assert.Equal(0L, ((long*)moved)[1]);
	}

	/// <summary>
	/// Fills a zeroed string by copying the UTF-16 range [chars, chars + length) and checks that
	/// the returned end pointer equals the new data pointer plus the length.
	/// </summary>
	private static void SetString(std.ByteIterator* target, string text)
	{
		*target = default;
		fixed (char* chars = text)
		{
			std.WCharPointer from, to;
			Module1.SetWCharPointer(&from, chars);
			Module1.SetWCharPointer(&to, chars + text.Length);
			std.WCharPointer end;
			Module1.CopyWCharRange(&end, target, from, to);
			Assert.True(Module1.GetWCharPointer(&end) == *(char**)target + text.Length);
		}
	}

	/// <summary>
	/// A string's first word is its character pointer and its second word is its length.
	/// </summary>
	private static string Text(std.ByteIterator* str) => new string(*(char**)str, 0, (int)((long*)str)[1]);

	[Fact]
	public void ReplacesAssignsAndSortsStrings()
	{
		std.ByteIterator hello, world, copy = default;
		SetString(&hello, "hello");
		SetString(&world, "world");
		// Replaces 3 characters from index 1 ("ell") with "world": "h" + "world" + "o" gives
		// "hworldo".
		Module1.SubstrByteRange(&hello, 1, 3, &world);
		Assert.Equal("hworldo", Text(&hello));
		// Replaces 1 character at index 0 with "world" from index 3; the count of 10 is cut to the
		// 2 characters left, "ld", giving "ldworldo".
		Module1.SubstrByteRange(&hello, 0, 1, &world, 3, 10);
		Assert.Equal("ldworldo", Text(&hello));
		Module1.SubstrOjRange(&copy, &world, 1, 2);
		Assert.Equal("or", Text(&copy));
		Module1.SubstrOjFromStart(&copy, &hello);
		Assert.Equal("ldworldo", Text(&copy));
		// Assigning a string to itself with the default range keeps its contents.
		Module1.SubstrOjRange(&copy, &copy);
		Assert.Equal("ldworldo", Text(&copy));

		// SubstrOd is a view of a byte pointer and a length; it is set by hand to point at "abc".
		std.SubstrOd narrow = default, source = default;
		byte* bytes = stackalloc byte[] { (byte)'a', (byte)'b', (byte)'c' };
		*(byte**)&source = bytes;
		((long*)&source)[1] = 3;
		Module1.SubstrOdRange(&narrow, &source);
		// Narrowing the view to itself from index 1 with length 1 leaves it pointing at 'b' with
		// length 1.
		Module1.SubstrOdRange(&narrow, &narrow, 1, 1);
		Assert.Equal((byte)'b', **(byte**)&narrow);
		Assert.Equal(1L, ((long*)&narrow)[1]);

		std.ByteIterator* copies = stackalloc std.ByteIterator[2];
		// Copying the one-element range returns the destination end, one past the first slot.
		Assert.True(Module1.CopyBytesToDestination(&hello, &hello + 1, copies, null) == copies + 1);
		Assert.Equal("ldworldo", Text(copies));
		std.StdBlock32F tokens = default;
		Module1.AddToken((token_parser.CTokens*)&tokens, &world);
		Module1.AddToken((token_parser.CTokens*)&tokens, &hello);
		// Tokens are kept in the order added, so index 0 is "world" and index 1 is the replaced
		// string.
		Assert.Equal("ldworldo", Text(Module1.GetElementAtPos(&tokens, 1)));
		Assert.Equal("world", Text(Module1.GetElementAtPos(&tokens, 0)));

		char* letters = stackalloc char[] { 'e', 'b', 'd', 'a', 'c' };
		std.RandomIterator first, mid, last;
		*(char**)&first = letters;
		*(char**)&mid = letters + 3;
		*(char**)&last = letters + 5;
		// Partial sort: the first three slots get the three smallest letters of all five, in
		// order.
		Module1.SortRandomAccessRange(first, mid, last, default);
		Assert.Equal("abc", new string(letters, 0, 3));

		// The fake locale body's first int is its reference count; assigning the locale raises it
		// from 1 to 2 and copies the pointer.
		int* impl = stackalloc int[] { 1 };
		std.locale one, two;
		*(long*)&one = (long)impl;
		Module1.AssignLocale(&two, &one);
		Assert.Equal(2, *impl);
		Assert.Equal((long)impl, *(long*)&two);
		std.AabIterator chars;
		*(char**)&chars = letters;
		Assert.True(Module1.GetAabChars(&chars) == letters);
	}
}
