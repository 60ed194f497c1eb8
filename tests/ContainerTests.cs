/*
 * Tests the container helpers on raw native blocks: deep copy and reassignment of tag and
 * attribute vectors, byte-buffer assignment, backward copies over overlapping ranges, stream-flag
 * masks and error messages. The helpers build each vector in place. They reserve capacity,
 * construct each element at the end pointer and then move that pointer forward. Checks read the
 * vectors back through the offsets 12 and 16.
 */
using System;
using System.Runtime.InteropServices;
using std;
using Xunit;

public unsafe class ContainerTests
{
	/// <summary>
	/// The ANSI copy stays allocated, and ConstructStorage copies it into a buffer of its own.
	/// </summary>
	private static sbyte* Text(string text) => (sbyte*)Marshal.StringToHGlobalAnsi(text);

	private static string Read(void* storage) => new string(Module1.GetStorageText((Storage*)storage));

	/// <summary>
	/// Returns 24 bytes, the size of each vector block, with whatever the heap held; the tests pass
	/// the block to an Allocate call before they read it.
	/// </summary>
	private static T* Block<T>() where T : unmanaged => (T*)Module1.@new(24u);

	private static XML_Attrib* At(AttribVector* vector, int index) => (XML_Attrib*)(*(int*)((byte*)vector + 12) + index * 56);

	private static XML_Tag* At(TagVector* vector, int index) => (XML_Tag*)(*(int*)((byte*)vector + 12) + index * 108);

	/// <summary>
	/// For two attributes, end minus first is 112, and 112 divided by 56 gives 2.
	/// </summary>
	private static int Count(void* vector, int size) => (*(int*)((byte*)vector + 16) - *(int*)((byte*)vector + 12)) / size;

	/// <summary>
	/// An attribute vector of name and value pairs, constructed in place.
	/// </summary>
	private static AttribVector* Attributes(params string[] pairs)
	{
		AttribVector* vector = Block<AttribVector>();
		// Reserves one slot per name and value pair, so "a","1","b","2" reserves 2.
		Module1.AllocateAttributes(vector, (uint)pairs.Length / 2u);
		for (int i = 0; i < pairs.Length; i += 2)
		{
			// Builds the name at the end pointer and the value 28 bytes after it, then moves end
			// forward by one 56-byte element.
			byte* last = (byte*)*(int*)((byte*)vector + 16);
			Module1.ConstructStorage((Storage*)last, Text(pairs[i]));
			Module1.ConstructStorage((Storage*)(last + 28), Text(pairs[i + 1]));
			*(int*)((byte*)vector + 16) += 56;
		}
		return vector;
	}

	/// <summary>
	/// A tag vector of named tags without attributes or children, constructed in place.
	/// </summary>
	private static TagVector* Tags(params string[] names)
	{
		TagVector* vector = Block<TagVector>();
		Module1.AllocateTags(vector, (uint)names.Length);
		foreach (string name in names)
		{
			byte* last = (byte*)*(int*)((byte*)vector + 16);
			Module1.ConstructStorage((Storage*)last, Text(name));
			// Makes the tag's attribute and child vectors valid and empty before any assignment
			// touches them.
			Module1.AllocateAttributes((AttribVector*)(last + 60), 0u);
			Module1.AllocateTags((TagVector*)(last + 84), 0u);
			*(int*)((byte*)vector + 16) += 108;
		}
		return vector;
	}

	[Fact]
	public void TagTreeCopiesAndReassignsInEachBranch()
	{
		XML_Tag* root = At(Tags("root"), 0);
		Module1.AssignAttribVector((AttribVector*)((byte*)root + 60), Attributes("a", "1", "b", "2"));
		Module1.AssignTagVector((TagVector*)((byte*)root + 84), Tags("child"));
		XML_Tag* copy = At(Tags("other"), 0);
		// The source tag has the name "root", the attributes a=1 and b=2, and one child; the copy
		// must carry all three over its old name "other".
		Module1.CopyTag(copy, root);
		Assert.True(Module1.TagNameEquals(copy, (Storage*)root));
		AttribVector* copiedAttributes = (AttribVector*)((byte*)copy + 60);
		Assert.Equal(2, Count(copiedAttributes, 56));
		Assert.Equal("b", Read(At(copiedAttributes, 1)));
		Assert.Equal("2", Read((byte*)At(copiedAttributes, 1) + 28));
		Assert.Equal("child", Read(At((TagVector*)((byte*)copy + 84), 0)));

		// Takes the copied attribute vector from 2 to 1, then 2, then 3 elements, and checks the
		// last element after each step.
		Module1.AssignAttribVector(copiedAttributes, Attributes("c", "3"));
		Assert.Equal(1, Count(copiedAttributes, 56));
		Module1.AssignAttribVector(copiedAttributes, Attributes("d", "4", "e", "5"));
		Assert.Equal("e", Read(At(copiedAttributes, 1)));
		Module1.AssignAttribVector(copiedAttributes, Attributes("f", "6", "g", "7", "h", "8"));
		Assert.Equal(3, Count(copiedAttributes, 56));
		Assert.Equal("8", Read((byte*)At(copiedAttributes, 2) + 28));

		// Runs the same 2, 1, 2, 3 sequence on a tag vector. DestroyTags must then leave the first
		// pointer null and the count zero.
		TagVector* children = Tags("x", "y");
		Module1.AssignTagVector(children, Tags("z"));
		Assert.Equal(1, Count(children, 108));
		Assert.False(Module1.TagNameEquals(At(children, 0), (Storage*)root));
		Module1.AssignTagVector(children, Tags("u", "v"));
		Assert.Equal("v", Read(At(children, 1)));
		Module1.AssignTagVector(children, Tags("p", "q", "r"));
		Assert.Equal("r", Read(At(children, 2)));
		Module1.DestroyTags(children);
		Assert.Equal(0, *(int*)((byte*)children + 12));
		Assert.Equal(0, Count(children, 108));
	}

	[Fact]
	public void ByteBufferAssignsInEachCase()
	{
		ByteVector* target = Block<ByteVector>();
		ByteVector* source = Block<ByteVector>();
		// A request for zero bytes returns false, and a request for 10 returns true.
		Assert.False(Module1.AllocateBytes(target, 0u));
		Assert.True(Module1.AllocateBytes(target, 10u));
		Module1.AllocateBytes(source, 12u);
		byte value = 7;
		byte* first = (byte*)*(int*)((byte*)source + 12);
		for (byte i = 0; i < 12; i++)
		{
			// Writes byte i at position i, so the source holds 0 through 11.
			Module1.FillBytes(source, first + i, 1u, &i);
		}
		*(int*)((byte*)target + 16) = (int)Module1.FillBytes(target, (byte*)*(int*)((byte*)target + 12), 4u, &value);
		// Records the target's buffer address to check whether a later assignment keeps it.
		int buffer = *(int*)((byte*)target + 12);

		*(int*)((byte*)source + 16) = (int)(first + 7);
		// Seven bytes fit in the 10 requested, so the buffer stays at the same address and byte 6
		// reads 6.
		Module1.AssignBytes(target, source);
		Assert.Equal(7, Count(target, 1));
		Assert.Equal(buffer, *(int*)((byte*)target + 12));
		Assert.Equal(6, ((byte*)buffer)[6]);

		*(int*)((byte*)source + 16) = (int)(first + 3);
		Module1.AssignBytes(target, source);
		Assert.Equal(3, Count(target, 1));

		*(int*)((byte*)source + 16) = (int)(first + 12);
		// Twelve bytes exceed the 10 requested; the last byte must still read 11.
		Module1.AssignBytes(target, source);
		Assert.Equal(12, Count(target, 1));
		Assert.Equal(11, ((byte*)*(int*)((byte*)target + 12))[11]);

		*(int*)((byte*)source + 16) = (int)first;
		Module1.AssignBytes(target, source);
		Assert.Equal(0, Count(target, 1));
	}

	[Fact]
	public void BackwardCopiesHandleOverlappingRanges()
	{
		int* pointers = stackalloc int[] { 1, 2, 3, 4, 5 };
		// Copies [0,3) so that it ends at index 5, working from the back. {1,2,3,4,5} becomes
		// {1,2,1,2,3}, and the returned pointer is the new start at index 2.
		Assert.True((int*)Module1.MoveBackwardPointers((usb_phx.Device**)pointers, (usb_phx.Device**)(pointers + 3), (usb_phx.Device**)(pointers + 5)) == pointers + 2);
		Assert.Equal(new[] { 1, 2, 1, 2, 3 }, new[] { pointers[0], pointers[1], pointers[2], pointers[3], pointers[4] });

		byte* bytes = stackalloc byte[] { 1, 2, 3, 4, 5 };
		Assert.True(Module1.CopyBytesBackward(bytes, bytes + 3, bytes + 5) == bytes + 2);
		Assert.Equal(3, bytes[4]);
		Assert.Equal(1, bytes[2]);

		AttribVector* attributes = Attributes("a", "1", "b", "2", "c", "3");
		XML_Attrib* first = At(attributes, 0);
		// The same backward move on attributes: elements 0 and 1 land at 1 and 2, so index 1 reads
		// name "a" and index 2 reads value "2".
		Assert.True(Module1.CopyAttributesBackward(first, At(attributes, 2), At(attributes, 3), default, default, default) == At(attributes, 1));
		Assert.Equal("a", Read(At(attributes, 1)));
		Assert.Equal("2", Read((byte*)At(attributes, 2) + 28));

		TagVector* tags = Tags("a", "b", "c");
		Assert.True(Module1.CopyTagsBackward(At(tags, 0), At(tags, 2), At(tags, 3), default, default, default) == At(tags, 1));
		Assert.Equal("a", Read(At(tags, 1)));
		Assert.Equal("b", Read(At(tags, 2)));
	}

	[Fact]
	public void StreamFlagsSetHexUnderTheMaskAndApplyOne()
	{
		int flags = 0x4000 | 0x400 | 0x200 | 0x10;
		// SetHex clears 0x200 and 0x400 and sets 0x800. It leaves 0x4000 and 0x10 as they were.
		Module1.SetHex((ios_base*)&flags);
		Assert.Equal(0x4000 | 0x800 | 0x10, flags);
		Module1.ApplyIosBase((ios_base*)&flags);
		Assert.Equal(0x4000 | 0x800 | 0x10 | 1, flags);
	}

	[Fact]
	public void ErrorsCarryTheirMessages()
	{
		logic_error error;
		Module1.ConstructStorage((Storage*)((byte*)&error + 12), Text("bad length"));
		Assert.Equal("bad length", new string(Module1.GetErrorMessage(&error)));
		// 39768216 tags of 108 bytes need 4,294,967,328 bytes, which is 32 more than 2^32.
		Exception failure = Assert.Throws<InvalidOperationException>(() => Module1.AllocateTags(Block<TagVector>(), 39768216u));
		Assert.Equal("vector<T> too long", failure.Message);
	}
}
