using System.IO;
using System.Linq;
using System.Runtime.InteropServices;
using System.Text;

internal static class Files
{
	[DllImport("libc")]
	private static extern int readlink(string path, byte[] buffer, int size);

	/// <summary>
	/// How many of this process's file descriptors are open on the file.
	/// </summary>
	internal static int OpenCount(string file)
	{
		byte[] buffer = new byte[4096];
		return Directory.GetFileSystemEntries("/proc/self/fd").Count(fd =>
		{
			int length = readlink(fd, buffer, buffer.Length);
			return length > 0 && Encoding.UTF8.GetString(buffer, 0, length) == file;
		});
	}
}
