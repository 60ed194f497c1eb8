/*
 * Checks Module1's reference-counted string helpers against raw memory, and its event dispatch on
 * a main frame.
 */
using System;
using System.IO;
using Xunit;

public unsafe class WxTests
{
	[Fact]
	public void StringsShareCountedData()
	{
		// The string data of this fake empty block starts at empty + 3, and first and second both
		// point there before either assignment.
		int* empty = stackalloc int[] { -1, 0, 0, 0 };
		int first = (int)(empty + 3), second = first;
		fixed (char* hello = "hello")
		{
			Module1.AssignWideString((wxString*)&first, hello);
		}
		fixed (char* other = "hellp")
		{
			Assert.True(Module1.StringDiffers((wxString*)&first, other));
		}
		Module1.AssignString((wxString*)&second, (wxString*)&first);
		Assert.Equal(first, second);
		// The header sits 12 bytes before the data, with the reference count followed by the
		// length, so sharing "hello" gives 2 and 5.
		int* refs = (int*)(first - 12);
		Assert.Equal(2, *refs);
		Assert.Equal(5, refs[1]);
		fixed (char* hello = "hello")
		{
			Assert.False(Module1.StringDiffers((wxString*)&second, hello));
		}
		Module1.ReleaseStringData((wxString*)&second);
		Assert.Equal(1, *refs);

		// Assigning null yields a string of length 0.
		Module1.AssignWideString((wxString*)&second, null);
		Assert.Equal(0, ((int*)(second - 12))[1]);
		int shared = (int)(empty + 3);
		Module1.ReleaseStringData((wxString*)&shared);
		// Releasing the shared empty block leaves its -1 count unchanged.
		Assert.Equal(-1, *empty);
	}

	[Fact]
	public void EventsReachTheirHandlersAndCloseDestroysTheFrame()
	{
		TextWriter console = Console.Out;
		StringWriter output = new StringWriter();
		Console.SetOut(output);
		try
		{
			MainFrame* frame = Module1.ConstructMainFrame((MainFrame*)Module1.@new((uint)sizeof(MainFrame)));
			Module1.Show((wxWindowBase*)frame);
			// The frame does not handle ID_COMMAND1, so SendEvent returns false, while ID_QUIT is
			// handled and removes the frame from wxWindows.
			Assert.False(Module1.SendEvent((wxEvtHandler*)frame, Module1.wxEVT_COMMAND_MENU_SELECTED, Module1.ID_COMMAND1, 0, 0));
			Assert.True(Module1.SendEvent((wxEvtHandler*)frame, Module1.wxEVT_COMMAND_MENU_SELECTED, Module1.ID_QUIT, 0, 0));
			Assert.DoesNotContain(Module1.wxWindows, window => window.Window == (int)frame);
			Assert.Equal("shown: Program\nclosed: Program\n", output.ToString().Replace("\r", ""));
		}
		finally
		{
			Console.SetOut(console);
		}
	}
}
