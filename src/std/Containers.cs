/*
 * Declares the C++ library types the program uses as opaque blocks: a 28-byte string, four 24-byte
 * vectors, an error type and iterator tags. The other files reach their data only at fixed
 * offsets. Changing a size moves every offset that depends on it.
 */
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace std
{
	[NativeCppClass] [StructLayout(LayoutKind.Sequential, Size = 28)] internal unsafe struct Storage { }
	/// <summary>
	/// In each vector, as the tests read it, the first-element pointer is at offset 12 and the end
	/// pointer at 16, so the count is their difference divided by the element size.
	/// </summary>
	[NativeCppClass] [StructLayout(LayoutKind.Sequential, Size = 24)] internal unsafe struct TagVector { }
	[NativeCppClass] [StructLayout(LayoutKind.Sequential, Size = 24)] internal unsafe struct AttribVector { }
	[NativeCppClass] [StructLayout(LayoutKind.Sequential, Size = 24)] internal unsafe struct ByteVector { }
	[NativeCppClass] [StructLayout(LayoutKind.Sequential, Size = 24)] internal unsafe struct DeviceVector { }
	[NativeCppClass] internal unsafe struct AuxContainerHolder { }
	[NativeCppClass] internal unsafe struct _Aux_cont { }
	[NativeCppClass] internal unsafe struct ChunkTable { }
	[NativeCppClass] internal unsafe struct ListAllocator { }
	[NativeCppClass] internal unsafe struct NodeList
	{
		[NativeCppClass] internal unsafe struct _Node { }
	}
	[NativeCppClass] internal unsafe struct CheckedIterator { }
	[NativeCppClass] internal unsafe struct el { }
	[NativeCppClass] internal unsafe struct en { }
	[NativeCppClass] internal unsafe struct ep { }
	/// <summary>
	/// The first word holds the stream's format flags, which SetFlags reads and rewrites.
	/// </summary>
	[NativeCppClass] [StructLayout(LayoutKind.Sequential, Size = 4)] internal unsafe struct ios_base { }
	/// <summary>
	/// The message is a Storage string at offset 12, which GetErrorMessage returns.
	/// </summary>
	[NativeCppClass] [StructLayout(LayoutKind.Sequential, Size = 40)] internal unsafe struct logic_error { }
	[NativeCppClass] internal unsafe struct random_access_iterator_tag { }
	[NativeCppClass] internal unsafe struct forward_iterator_tag { }
	[NativeCppClass] internal unsafe struct _Nonscalar_ptr_iterator_tag { }
	[NativeCppClass] internal unsafe struct _Range_checked_iterator_tag { }
}
