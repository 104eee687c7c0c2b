// Native types of this library: each is laid out as its callers read and write it through pointers.
using System.Runtime.InteropServices;

namespace LocalRPC
{
	/// <summary>
	/// Each single-long struct here is 8 bytes and is read and written through a pointer to it.
	/// </summary>
	internal struct CActiveObject_base { internal long Pointer; }
	internal struct CActiveObject_thread { internal long Pointer; }
	/// <summary>
	/// 16 bytes with no declared fields: only the size is fixed, and the bytes are reached by
	/// pointer.
	/// </summary>
	[StructLayout(LayoutKind.Sequential, Size = 16)] internal struct local_rpc_exception { }
	internal struct mr { internal long Pointer; }
	namespace n
	{
		/// <summary>
		/// The nested namespaces each hold a single 8-byte struct of the same form.
		/// </summary>
		internal struct CFakeEvent { internal long Pointer; }
	}
	internal struct tg { internal long Pointer; }
	internal struct ti { internal long Pointer; }
	namespace tj
	{
		internal struct tk { internal long Pointer; }
	}
	internal struct tn { internal long Pointer; }
	namespace to
	{
		internal struct tp { internal long Pointer; }
	}
	internal struct tr { internal long Pointer; }
	namespace tt
	{
		internal struct tu { internal long Pointer; }
	}
	internal struct tw { internal long Pointer; }
	/// <summary>
	/// ty is nested in tx but adds nothing to tx's size, which stays 8 bytes.
	/// </summary>
	internal struct tx
	{
		internal long Pointer;
		internal struct ty { internal long Pointer; }
	}
	internal struct uf { internal long Pointer; }
	namespace ug
	{
		internal struct uh { internal long Pointer; }
	}
	internal struct ui { internal long Pointer; }
	namespace uj
	{
		internal struct uk { internal long Pointer; }
	}
	internal struct ul { internal long Pointer; }
	namespace um
	{
		internal struct un { internal long Pointer; }
	}
	internal struct uo { internal long Pointer; }
}
