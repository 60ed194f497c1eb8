/*
 * Declares the program's own native types and those of usb_phx as opaque blocks of fixed size,
 * reached only through pointers at byte offsets. The sizes set the stride when code steps through
 * arrays of them; the tests step by 108 for XML_Tag and by 56 for XML_Attrib.
 */
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

// The program's own native blocks. Sizes are those the code reads at fixed offsets.
[NativeCppClass] [StructLayout(LayoutKind.Sequential, Size = 8)] internal unsafe struct App { }
[NativeCppClass] [StructLayout(LayoutKind.Sequential, Size = 4)] internal unsafe struct MainFrameBase { }
[NativeCppClass] [StructLayout(LayoutKind.Sequential, Size = 8)] internal unsafe struct MainFrame { }
[NativeCppClass] [StructLayout(LayoutKind.Sequential, Size = 8)] internal unsafe struct USBProgrammerDialogBase { }
[NativeCppClass] [StructLayout(LayoutKind.Sequential, Size = 124)] internal unsafe struct USBProgrammerDialog
{
	[NativeCppClass] internal unsafe struct Device { }
}
[NativeCppClass] [StructLayout(LayoutKind.Sequential, Size = 4)] internal unsafe struct ScreenProgrammer { }
[NativeCppClass] internal unsafe struct USBTimerDevice { }
/// <summary>
/// As the tests lay it out, a tag holds its name string at 0, its attribute vector at 60 and its
/// child tag vector at 84.
/// </summary>
[NativeCppClass] [StructLayout(LayoutKind.Sequential, Size = 108)] internal unsafe struct XML_Tag { }
/// <summary>
/// Holds two 28-byte std.Storage strings: the name at 0 and the value at 28.
/// </summary>
[NativeCppClass] [StructLayout(LayoutKind.Sequential, Size = 56)] internal unsafe struct XML_Attrib { }
[NativeCppClass] [StructLayout(LayoutKind.Sequential, Size = 4)] internal unsafe struct HandleBlock { }

namespace usb_phx
{
	[NativeCppClass] [StructLayout(LayoutKind.Sequential, Size = 28)] internal unsafe struct Device { }
	[NativeCppClass] [StructLayout(LayoutKind.Sequential, Size = 84)] internal unsafe struct Transfer { }
}
