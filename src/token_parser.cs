// Native types of this library: each is laid out as its callers read and write it through pointers.
using System.Runtime.InteropServices;

namespace token_parser
{
	[StructLayout(LayoutKind.Sequential, Size = 24)] internal struct CTokens { }
}
