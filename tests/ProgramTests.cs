/*
 * Drives Module1.Main end to end by feeding numbered lines through a replaced Console.In,
 * capturing Console.Out and matching the printed window events. The device argument decides
 * whether the device action finds a file. Input lets a test act after the windows exist but before
 * the first line is consumed.
 */
using System;
using System.Collections.Generic;
using System.IO;
using Xunit;

public unsafe class ProgramTests
{
	/// <summary>
	/// Standard input that runs an action before its first line is read.
	/// </summary>
	private sealed class Input : StringReader
	{
		internal Action BeforeFirstLine;

		internal Input(string text) : base(text) { }

		public override string ReadLine()
		{
			// Clear the action before invoking it, so it runs once even if it reads input itself.
			Action action = BeforeFirstLine;
			BeforeFirstLine = null;
			action?.Invoke();
			return base.ReadLine();
		}
	}

	private static string Run(Input input, string device)
	{
		// Restore both streams in finally so a failed assertion cannot leave later tests writing
		// into this StringWriter.
		TextReader stdin = Console.In;
		TextWriter stdout = Console.Out;
		StringWriter output = new StringWriter();
		Console.SetIn(input);
		Console.SetOut(output);
		try
		{
			Assert.Equal(0, Module1.Main(new[] { device }));
		}
		finally
		{
			Console.SetIn(stdin);
			Console.SetOut(stdout);
		}
		// Stripping carriage returns lets the expected strings use bare newlines on every
		// platform.
		return output.ToString().Replace("\r", "");
	}

	[Fact]
	public void QuitClosesTheFrameAndEndsWithZero()
	{
		Assert.Equal("shown: Program\nclosed: Program\n", Run(new Input("1004\n"), "/nonexistent"));
	}

	[Fact]
	public void ActionFindsAnExistingDeviceAndClosesItsHandles()
	{
		string path = Path.GetTempFileName();
		// With a real file the dialog ends with 5100 without any gauge output, and no descriptors
		// on the file stay open.
		string output = Run(new Input("1005\n1004\n"), path);
		Assert.Contains("shown: USB programmer\ndialog ended: 5100\nclosed: USB programmer\n", output);
		Assert.DoesNotContain("gauge", output);
		Assert.Equal(0, Files.OpenCount(path));
	}

	[Fact]
	public void ActionAdvancesTheGaugeUntilCancel()
	{
		// With a path that cannot exist, the gauge advances until the 5101 line ends the dialog.
		string output = Run(new Input("1005\n0\n5101\n1004\n"), "/nonexistent/programmer");
		Assert.Contains("gauge: 1\ngauge: 2\ndialog ended: 5101\nclosed: USB programmer\n", output);
	}

	[Fact]
	public void StartAndStartAlternateSendTheScreenProgramEvent()
	{
		List<int[]> flags = new List<int[]>();
		Input input = new Input("1006\n1007\n");
		input.BeforeFirstLine = () =>
		{
			// Connect a recording handler that stores the ints at offsets 36 and 40 of each
			// screen-program event; 1006 should yield {0,0} and 1007 {0,1}.
			Module1.wxWindowState screen = Module1.wxWindows.Find(window => window.Title == "Screen programmer");
			Module1.Connect((wxEvtHandler*)screen.Window, Module1.wxEVT_SCREEN_PROGRAM, (handler, @event) => flags.Add(new[] { *(int*)((byte*)@event + 36), *(int*)((byte*)@event + 40) }), null, null);
		};
		Assert.Contains("shown: Screen programmer\nshown: Screen programmer\n", Run(input, "/nonexistent"));
		Assert.Equal(new[] { new[] { 0, 0 }, new[] { 0, 1 } }, flags);
	}
}
