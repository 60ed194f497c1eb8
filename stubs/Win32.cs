// Stand-in for the Win32 file calls the device code makes (kernel32's CreateFileA, GetLastError,
// CloseHandle), on this machine's files through the C library: a file or a device node stands in for
// the USB programmer.
using System;
using System.Runtime.InteropServices;

internal partial class Module1
{
	[ThreadStatic]
	private static uint lastError;

	[DllImport("libc", EntryPoint = "open", SetLastError = true)]
	private static extern unsafe int OpenFile(sbyte* path, int flags);

	[DllImport("libc", EntryPoint = "close", SetLastError = true)]
	private static extern int CloseFile(int descriptor);

	/// <summary>
	/// GENERIC_READ and GENERIC_WRITE choose the open mode; every disposition opens an existing file.
	/// Returns INVALID_HANDLE_VALUE and sets ERROR_FILE_NOT_FOUND (2), ERROR_ACCESS_DENIED (5) or
	/// ERROR_GEN_FAILURE (31) on failure.
	/// </summary>
	internal unsafe static void* CreateFileA(sbyte* lpFileName, uint dwDesiredAccess, uint dwShareMode, void* lpSecurityAttributes, uint dwCreationDisposition, uint dwFlagsAndAttributes, void* hTemplateFile)
	{
		bool read = (dwDesiredAccess & 0x80000000u) != 0u;
		bool write = (dwDesiredAccess & 0x40000000u) != 0u;
		int descriptor = Module1.OpenFile(lpFileName, read && write ? 2 : (write ? 1 : 0));
		Module1.SetLastErrorFromC(descriptor);
		return (void*)descriptor;
	}

	internal static uint GetLastError()
	{
		return Module1.lastError;
	}

	public static unsafe partial int CloseHandle(void* handle)
	{
		int result = Module1.CloseFile((int)handle);
		Module1.SetLastErrorFromC(result);
		return result == -1 ? 0 : 1;
	}

	private static void SetLastErrorFromC(int result)
	{
		int errno = result == -1 ? Marshal.GetLastWin32Error() : 0;
		Module1.lastError = errno == 0 ? 0u : (errno == 2 ? 2u : (errno == 1 || errno == 13 ? 5u : 31u));
	}
}
