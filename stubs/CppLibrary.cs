// Stand-in for the C++ library's std::string (Storage: the first word points at the text, kept
// NUL-terminated on the C heap) and for the format flags of std::ios_base (the block's first word).
using System;

internal partial class Module1
{
	public static unsafe partial std.Storage* AssignStorage(std.Storage* storage, sbyte* text)
	{
		int length = 0;
		while (text[length] != 0)
		{
			length++;
		}
		sbyte* data = (sbyte*)Module1.@new((uint)length + 1u);
		Buffer.MemoryCopy(text, data, length + 1, length + 1);
		Module1.free(*(sbyte**)storage);
		*(sbyte**)storage = data;
		return storage;
	}

	public static unsafe partial std.Storage* AssignStorage(std.Storage* storage, std.Storage* source)
	{
		return Module1.AssignStorage(storage, Module1.GetStorageText(source));
	}

	public static unsafe partial void DestroyStorage(std.Storage* storage)
	{
		Module1.free(*(sbyte**)storage);
		*(sbyte**)storage = null;
	}

	/// <summary>
	/// Constructs the string in raw memory from a NUL-terminated text.
	/// </summary>
	internal unsafe static std.Storage* ConstructStorage(std.Storage* storage, sbyte* text)
	{
		*(sbyte**)storage = null;
		return Module1.AssignStorage(storage, text);
	}

	internal unsafe static sbyte* GetStorageText(std.Storage* storage)
	{
		return *(sbyte**)storage;
	}

	internal unsafe static int CompareStorage(std.Storage* left, std.Storage* right)
	{
		return string.CompareOrdinal(new string(Module1.GetStorageText(left)), new string(Module1.GetStorageText(right)));
	}

	public static unsafe partial int SetFlags(std.ios_base* iosBase, int flags)
	{
		int old = *(int*)iosBase;
		*(int*)iosBase = old | flags;
		return old;
	}

	public static unsafe partial int SetFlags(std.ios_base* iosBase, int flags, int mask)
	{
		int old = *(int*)iosBase;
		*(int*)iosBase = (old & ~mask) | (flags & mask);
		return old;
	}
}
