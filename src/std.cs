// Native types of this library: each is laid out as its callers read and write it through pointers.
using System.Runtime.InteropServices;

namespace std
{
	/// <summary>
	/// Each one-long struct here is exactly 8 bytes, a single native word kept as a long; having no
	/// managed reference, it can be taken by address, copied byte for byte and embedded in other
	/// native structs.
	/// </summary>
	internal struct AabIterator { internal long Pointer; }
	internal struct AacIterator { internal long Pointer; }
	internal struct AdcHandle { internal long Pointer; }
	internal struct AdeHandle { internal long Pointer; }
	internal struct AdfHandle { internal long Pointer; }
	internal struct AllocatorArg { internal long Pointer; }
	internal struct AllocatorRef { internal long Pointer; }
	internal struct BstrAllocator { internal long Pointer; }
	internal struct BstrBlockAllocator { internal long Pointer; }
	internal struct BstrIteratorBase { internal long Pointer; }
	internal struct BstrLess { internal long Pointer; }
	internal struct BstrMapIterator { internal long Pointer; }
	internal struct BstrSetIterator { internal long Pointer; }
	/// <summary>
	/// The empty structs given a Size carry no fields: Size alone makes this one 32 bytes instead
	/// of the 1 byte an empty struct would take, and its contents are read only by pointer and
	/// offset.
	/// </summary>
	[StructLayout(LayoutKind.Sequential, Size = 32)] internal struct BstrSourceValue { }
	[StructLayout(LayoutKind.Sequential, Size = 16)] internal struct BstrTree { }
	[StructLayout(LayoutKind.Sequential, Size = 16)] internal struct BstrTreeVal { }
	/// <summary>
	/// A nested type adds no field, so BstrTreeValue stays one 8-byte long, and BstrTreeValue._Node
	/// is a separate 8-byte type with no conversion to or from its outer struct.
	/// </summary>
	internal struct BstrTreeValue
	{
		internal long Pointer;
		internal struct _Node { internal long Pointer; }
	}
	[StructLayout(LayoutKind.Sequential, Size = 32)] internal struct BstrValue { }
	internal struct ByteAllocator { internal long Pointer; }
	/// <summary>
	/// ByteIterator is declared at 40 bytes, not 8 like the one-long iterator types around it, so
	/// pointer arithmetic on a ByteIterator* advances 40 bytes per element.
	/// </summary>
	[StructLayout(LayoutKind.Sequential, Size = 40)] internal struct ByteIterator { }
	internal struct CharAllocator { internal long Pointer; }
	internal struct CharPointerAllocator { internal long Pointer; }
	internal struct DequeIterator { internal long Pointer; }
	internal struct HashAllocator { internal long Pointer; }
	internal struct HashAllocatorBase { internal long Pointer; }
	internal struct HashBlockAllocator { internal long Pointer; }
	internal struct HashIteratorBase { internal long Pointer; }
	internal struct HashMapIterator { internal long Pointer; }
	internal struct HashSetIterator { internal long Pointer; }
	[StructLayout(LayoutKind.Sequential, Size = 40)] internal struct HashSourceValue { }
	[StructLayout(LayoutKind.Sequential, Size = 16)] internal struct HashTree { }
	[StructLayout(LayoutKind.Sequential, Size = 16)] internal struct HashTreeHolder { }
	[StructLayout(LayoutKind.Sequential, Size = 16)] internal struct HashTreeVal { }
	internal struct HashTreeValue
	{
		internal long Pointer;
		internal struct _Node { internal long Pointer; }
	}
	[StructLayout(LayoutKind.Sequential, Size = 40)] internal struct HashValue { }
	internal struct HeadIterator { internal long Pointer; }
	[StructLayout(LayoutKind.Sequential, Size = 16)] internal struct ListHead { }
	[StructLayout(LayoutKind.Sequential, Size = 16)] internal struct ListInserter { }
	internal struct ListIterator { internal long Pointer; }
	internal struct ListIteratorBase { internal long Pointer; }
	internal struct ListSetIterator { internal long Pointer; }
	[StructLayout(LayoutKind.Sequential, Size = 16)] internal struct ListTree { }
	[StructLayout(LayoutKind.Sequential, Size = 32)] internal struct ListValue { }
	[StructLayout(LayoutKind.Sequential, Size = 16)] internal struct MapAllocator { }
	internal struct MapIteratorBase { internal long Pointer; }
	internal struct NodeAllocator { internal long Pointer; }
	internal struct NodeAllocator2 { internal long Pointer; }
	internal struct NodeAllocatorBase { internal long Pointer; }
	internal struct NodeBlockAllocator { internal long Pointer; }
	internal struct NodeIteratorBase { internal long Pointer; }
	internal struct NodeMapIterator { internal long Pointer; }
	internal struct NodeSetIterator { internal long Pointer; }
	/// <summary>
	/// CSymbolStorageImpl embeds this struct as its Symbols field, between Exchanges and Callback,
	/// so changing this Size moves Callback within that struct.
	/// </summary>
	[StructLayout(LayoutKind.Sequential, Size = 16)] internal struct NodeTree { }
	[StructLayout(LayoutKind.Sequential, Size = 16)] internal struct NodeTreeAllocator { }
	[StructLayout(LayoutKind.Sequential, Size = 16)] internal struct NodeTreeHolder { }
	[StructLayout(LayoutKind.Sequential, Size = 16)] internal struct NodeTreeVal { }
	internal struct NodeTreeValue
	{
		internal long Pointer;
		internal struct _Node { internal long Pointer; }
	}
	[StructLayout(LayoutKind.Sequential, Size = 16)] internal struct NodeValue { }
	internal struct OeValue { internal long Pointer; }
	internal struct OpenModeHelper { internal long Pointer; }
	internal struct PairRef { internal long Pointer; }
	internal struct PointerHolder { internal long Pointer; }
	internal struct ProxyAllocator { internal long Pointer; }
	internal struct RandomIterator { internal long Pointer; }
	internal struct RangeIterator { internal long Pointer; }
	[StructLayout(LayoutKind.Sequential, Size = 24)] internal struct StdBlock32C { }
	[StructLayout(LayoutKind.Sequential, Size = 24)] internal struct StdBlock32F { }
	internal struct StreamFlagsHolder { internal long Pointer; }
	[StructLayout(LayoutKind.Sequential, Size = 40)] internal struct SubstrOd { }
	[StructLayout(LayoutKind.Sequential, Size = 16)] internal struct TreeAllocator { }
	internal struct UintAllocator { internal long Pointer; }
	internal struct UintAllocatorBase { internal long Pointer; }
	internal struct UintBlockAllocator { internal long Pointer; }
	/// <summary>
	/// These 16 bytes have no named fields, so whatever they hold must be read by offset from the
	/// struct's address.
	/// </summary>
	[StructLayout(LayoutKind.Sequential, Size = 16)] internal struct UintInsertResult { }
	internal struct UintIteratorBase { internal long Pointer; }
	internal struct UintLess { internal long Pointer; }
	[StructLayout(LayoutKind.Sequential, Size = 16)] internal struct UintTree { }
	internal struct UintTreeIterator { internal long Pointer; }
	[StructLayout(LayoutKind.Sequential, Size = 16)] internal struct UintTreeVal { }
	internal struct UintTreeValue
	{
		internal long Pointer;
		internal struct _Node { internal long Pointer; }
	}
	[StructLayout(LayoutKind.Sequential, Size = 16)] internal struct UintTreeWrapper { }
	internal struct ValueList
	{
		internal long Pointer;
		internal struct _Node { internal long Pointer; }
	}
	[StructLayout(LayoutKind.Sequential, Size = 32)] internal struct ValuePointer { }
	internal struct ValueRef { internal long Pointer; }
	internal struct ValueReturner { internal long Pointer; }
	internal struct WCharIterator { internal long Pointer; }
	/// <summary>
	/// The implicit operator copies the long unchanged, so a WCharPointer can be passed where a
	/// WCharIterator is wanted with no cast; it is the only conversion declared between the two, so
	/// going the other way means building a WCharPointer by hand.
	/// </summary>
	internal struct WCharPointer { internal long Pointer; public static implicit operator WCharIterator(WCharPointer p) => new WCharIterator { Pointer = p.Pointer }; }
	internal struct _Bool_struct { internal long Pointer; }
	internal struct _Container_base0 { internal long Pointer; }
	internal struct _Container_base12 { internal long Pointer; }
	internal struct _Container_proxy { internal long Pointer; }
	internal struct _Iterator_base0 { internal long Pointer; }
	internal struct _Iterator_base12 { internal long Pointer; }
	internal struct _Nonscalar_ptr_iterator_tag { internal long Pointer; }
	internal struct _Scalar_ptr_iterator_tag { internal long Pointer; }
	internal struct bo { internal long Pointer; }
	internal struct bt { internal long Pointer; }
	internal struct bu { internal long Pointer; }
	/// <summary>
	/// Two types named exception exist, this 16-byte one and the 32-byte boost.exception;
	/// NativeException and RaiseException take std.exception pointers, so they mean this type.
	/// </summary>
	[StructLayout(LayoutKind.Sequential, Size = 16)] internal struct exception { }
	namespace ios_base
	{
		/// <summary>
		/// ios_base is a namespace here rather than a class, so this type's full name is
		/// std.ios_base.failure.
		/// </summary>
		[StructLayout(LayoutKind.Sequential, Size = 16)] internal struct failure { }
	}
	internal struct iu { internal long Pointer; }
	[StructLayout(LayoutKind.Sequential, Size = 16)] internal struct iv { }
	internal struct iw { internal long Pointer; }
	[StructLayout(LayoutKind.Sequential, Size = 16)] internal struct ix { }
	/// <summary>
	/// iy has the same shape as BstrTreeValue: one long, plus a nested _Node that is its own 8-byte
	/// type and adds nothing to iy's size.
	/// </summary>
	internal struct iy
	{
		internal long Pointer;
		internal struct _Node { internal long Pointer; }
	}
	internal struct iz { internal long Pointer; }
	[StructLayout(LayoutKind.Sequential, Size = 16)] internal struct ja { }
	internal struct jd { internal long Pointer; }
	[StructLayout(LayoutKind.Sequential, Size = 16)] internal struct jh { }
	internal struct ji { internal long Pointer; }
	internal struct jm { internal long Pointer; }
	[StructLayout(LayoutKind.Sequential, Size = 16)] internal struct jn { }
	internal struct jo { internal long Pointer; }
	[StructLayout(LayoutKind.Sequential, Size = 16)] internal struct jp { }
	internal struct js
	{
		internal long Pointer;
		internal struct _Node { internal long Pointer; }
	}
	internal struct jt { internal long Pointer; }
	[StructLayout(LayoutKind.Sequential, Size = 16)] internal struct ju { }
	internal struct jx { internal long Pointer; }
	[StructLayout(LayoutKind.Sequential, Size = 16)] internal struct kb { }
	internal struct kc { internal long Pointer; }
	/// <summary>
	/// locale is a one-long struct here, 8 bytes, with no members beyond Pointer.
	/// </summary>
	internal struct locale { internal long Pointer; }
	internal struct mb { internal long Pointer; }
	internal struct og { internal long Pointer; }
	internal struct om { internal long Pointer; }
	internal struct random_access_iterator_tag { internal long Pointer; }
	/// <summary>
	/// range_error, runtime_error and system_error are each 16 bytes and unrelated types in C#, so
	/// a pointer to one becomes a pointer to another only by an explicit cast.
	/// </summary>
	[StructLayout(LayoutKind.Sequential, Size = 16)] internal struct range_error { }
	[StructLayout(LayoutKind.Sequential, Size = 16)] internal struct rg { }
	[StructLayout(LayoutKind.Sequential, Size = 16)] internal struct runtime_error { }
	internal struct su { internal long Pointer; }
	[StructLayout(LayoutKind.Sequential, Size = 16)] internal struct system_error { }
	internal struct vb { internal long Pointer; }
	[StructLayout(LayoutKind.Sequential, Size = 16)] internal struct xx { }
	namespace zl
	{
		/// <summary>
		/// zl is a namespace, so this _Node is the type std.zl._Node, distinct from every _Node
		/// nested in a struct above even though all of them hold one long.
		/// </summary>
		internal struct _Node { internal long Pointer; }
	}
	internal struct zp { internal long Pointer; }
}
