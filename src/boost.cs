// Native types of this library: each is laid out as its callers read and write it through pointers.
using System.Runtime.InteropServices;

namespace boost
{
	/// <summary>
	/// One long named Pointer makes this struct exactly 8 bytes, one native word; most types in
	/// this namespace share that shape, and since none holds a managed reference, each can be read
	/// or written through a pointer and embedded in other native structs.
	/// </summary>
	internal struct BoostString { internal long Pointer; }
	internal struct BoostStringRange { internal long Pointer; }
	internal struct HandlerHolder { internal long Pointer; }
	internal struct RequestHandlerRef { internal long Pointer; }
	internal struct SinkHandle { internal long Pointer; }
	namespace _bi
	{
		/// <summary>
		/// _bi is a namespace, not a type, so these are reached as boost._bi.list0 and so on; two
		/// types with the same one-long shape are still distinct, with no conversion declared
		/// between them.
		/// </summary>
		internal struct list0 { internal long Pointer; }
		internal struct qv { internal long Pointer; }
		internal struct qx { internal long Pointer; }
		internal struct qy { internal long Pointer; }
		internal struct qz { internal long Pointer; }
		internal struct ra { internal long Pointer; }
		/// <summary>
		/// Without the Size argument an empty struct takes 1 byte; here it takes 16, so sizeof and
		/// the offset of any field placed after it in a containing struct count 16 bytes, whose
		/// contents are left to pointer-and-offset access.
		/// </summary>
		[StructLayout(LayoutKind.Sequential, Size = 16)] internal struct rl { }
		[StructLayout(LayoutKind.Sequential, Size = 40)] internal struct rr { }
		[StructLayout(LayoutKind.Sequential, Size = 24)] internal struct rs { }
		[StructLayout(LayoutKind.Sequential, Size = 24)] internal struct rt { }
		[StructLayout(LayoutKind.Sequential, Size = 24)] internal struct ru { }
		internal struct rw { internal long Pointer; }
		[StructLayout(LayoutKind.Sequential, Size = 32)] internal struct ry { }
		[StructLayout(LayoutKind.Sequential, Size = 32)] internal struct rz { }
		[StructLayout(LayoutKind.Sequential, Size = 24)] internal struct sb { }
		internal struct vd { internal long Pointer; }
		internal struct vh { internal long Pointer; }
	}
	namespace _mfi
	{
		internal struct pm { internal long Pointer; }
		internal struct pt { internal long Pointer; }
		internal struct pv { internal long Pointer; }
		internal struct pz { internal long Pointer; }
		internal struct qb { internal long Pointer; }
		internal struct qp { internal long Pointer; }
		internal struct qw { internal long Pointer; }
		internal struct rb { internal long Pointer; }
	}
	namespace algorithm
	{
		internal struct FindHelper { internal long Pointer; }
		internal struct FormatHelper { internal long Pointer; }
		namespace detail
		{
			internal struct BoostStringCast { internal long Pointer; }
		}
		internal struct is_equal { internal long Pointer; }
	}
	[StructLayout(LayoutKind.Sequential, Size = 16)] internal struct bad_weak_ptr { }
	namespace detail
	{
		internal struct TypeInfoHolder { internal long Pointer; }
		internal struct shared_count { internal long Pointer; }
		internal struct sp_any_pointer { internal long Pointer; }
		internal struct sp_counted_base { internal long Pointer; }
		internal struct sp_nothrow_tag { internal long Pointer; }
		internal struct vc { internal long Pointer; }
		internal struct weak_count { internal long Pointer; }
	}
	[StructLayout(LayoutKind.Sequential, Size = 16)] internal struct escaped_list_error { }
	/// <summary>
	/// boost.exception is 32 bytes while std.exception is 16; inside namespace boost the bare name
	/// exception means this one, so a missing qualifier silently changes a containing struct's
	/// size.
	/// </summary>
	[StructLayout(LayoutKind.Sequential, Size = 32)] internal struct exception { }
	namespace exception_detail
	{
		internal struct wm { internal long Pointer; }
	}
	internal struct mq { internal long Pointer; }
	namespace noncopyable_
	{
		internal struct noncopyable { internal long Pointer; }
	}
	internal struct qn { internal long Pointer; }
	internal struct qo { internal long Pointer; }
	internal struct rm { internal long Pointer; }
	internal struct tf { internal long Pointer; }
	internal struct th { internal long Pointer; }
	internal struct tl { internal long Pointer; }
	internal struct tq { internal long Pointer; }
	internal struct tv { internal long Pointer; }
}
