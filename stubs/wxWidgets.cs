// Stand-in for wxWidgets, which is native C++ and cannot be had here: the wx types the program names as
// opaque blocks, dynamic event tables (Connect), windows, a modal dialog, a gauge, a timer, refcounted
// wxString data, and wxEntry with a main loop that reads command ids from standard input. What a person
// would see on the screen is written to standard output, a line each.
using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.Threading;

[NativeCppClass] internal unsafe struct wxAcceleratorArray { }
[NativeCppClass] internal unsafe struct wxApp { }
[NativeCppClass] internal unsafe struct wxArrayInt { }
[NativeCppClass] internal unsafe struct wxBaseArrayInt { }
[NativeCppClass] internal unsafe struct wxBaseArrayPtrVoid { }
[NativeCppClass] internal unsafe struct wxButtonBase { }
[NativeCppClass] internal unsafe struct wxCharBuffer { }
[NativeCppClass] internal unsafe struct wxCheckBox { }
[NativeCppClass] internal unsafe struct wxCheckBoxBase { }
[NativeCppClass] internal unsafe struct wxChildFocusEvent { }
[NativeCppClass] internal unsafe struct wxClipboardTextEvent { }
[NativeCppClass] internal unsafe struct wxCloseEvent { }
[NativeCppClass] internal unsafe struct wxCommandEvent { }
[NativeCppClass] internal unsafe struct wxContextMenuEvent { }
[NativeCppClass] internal unsafe struct wxControl { }
[NativeCppClass] internal unsafe struct wxEraseEvent { }
[NativeCppClass] internal unsafe struct wxEvent { }
[NativeCppClass] internal unsafe struct wxEvtHandler { }
[NativeCppClass] internal unsafe struct wxFlexGridSizer { }
[NativeCppClass] internal unsafe struct wxGauge95 { }
[NativeCppClass] internal unsafe struct wxGaugeBase { }
[NativeCppClass] internal unsafe struct wxGDIImageHandlerList { }
[NativeCppClass] internal unsafe struct wxListBase { }
[NativeCppClass] internal unsafe struct wxMenuInfoList { }
[NativeCppClass] internal unsafe struct wxMenuItemBase { }
[NativeCppClass] internal unsafe struct wxMenuItemList { }
[NativeCppClass] internal unsafe struct wxMenuList { }
[NativeCppClass] internal unsafe struct wxModuleList { }
[NativeCppClass] internal unsafe struct wxNodeBase { }
[NativeCppClass] internal unsafe struct wxNotifyEvent { }
[NativeCppClass] internal unsafe struct wxObject { }
[NativeCppClass] internal unsafe struct wxObjectListNode { }
[NativeCppClass] internal unsafe struct wxScrollEvent { }
[NativeCppClass] internal unsafe struct wxSize { }
[NativeCppClass] internal unsafe struct wxSizerItemList { }
[NativeCppClass] internal unsafe struct wxStaticLine { }
[NativeCppClass] internal unsafe struct wxStaticLineBase { }
[NativeCppClass] internal unsafe struct wxStaticText { }
[NativeCppClass] internal unsafe struct wxStaticTextBase { }
[NativeCppClass] internal unsafe struct wxString { }
[NativeCppClass] internal unsafe struct wxStringBase { }
[NativeCppClass] internal unsafe struct wxStringData { }
[NativeCppClass] internal unsafe struct wxStringList { }
[NativeCppClass] internal unsafe struct wxStringListNode { }
[NativeCppClass] internal unsafe struct wxTimer { }
[NativeCppClass] internal unsafe struct wxTimerEvent { }
[NativeCppClass] internal unsafe struct wxToolBarToolsList { }
[NativeCppClass] internal unsafe struct wxTopLevelWindow { }
[NativeCppClass] internal unsafe struct wxTopLevelWindowMSW { }
[NativeCppClass] internal unsafe struct wxWindowBase { }
[NativeCppClass] internal unsafe struct wxWindowCreateEvent { }
[NativeCppClass] internal unsafe struct wxWindowDestroyEvent { }
[NativeCppClass] internal unsafe struct wxWindowList { }
[NativeCppClass] internal unsafe struct wxWindowListNode { }
[NativeCppClass] internal unsafe struct wxwxGDIImageHandlerListNode { }
[NativeCppClass] internal unsafe struct wxwxMenuInfoListNode { }
[NativeCppClass] internal unsafe struct wxwxMenuItemListNode { }
[NativeCppClass] internal unsafe struct wxwxMenuListNode { }
[NativeCppClass] internal unsafe struct wxwxModuleListNode { }
[NativeCppClass] internal unsafe struct wxwxSizerItemListNode { }
[NativeCppClass] internal unsafe struct wxwxToolBarToolsListNode { }
internal enum wxFlexSizerGrowMode { }

internal unsafe delegate void EventCallback(wxEvtHandler* handler, wxEvent* @event);

internal partial class Module1
{
	internal const int wxID_OK = 5100, wxID_CANCEL = 5101, wxID_APPLY = 5102;
	private static int lastEventType;
	internal static readonly int wxEVT_COMMAND_BUTTON_CLICKED = Module1.wxNewEventType(), wxEVT_COMMAND_MENU_SELECTED = Module1.wxNewEventType(), wxEVT_CLOSE_WINDOW = Module1.wxNewEventType(), wxEVT_ERASE_BACKGROUND = Module1.wxNewEventType(), wxEVT_TIMER = Module1.wxNewEventType();
	internal unsafe static wxApp* wxTheApp;
	internal static readonly List<wxWindowState> wxWindows = new List<wxWindowState>();
	private static readonly List<int> wxRunningTimers = new List<int>();

	/// <summary>
	/// What the stand-in keeps for a window: its parent, its title, whether it was shown, the gauge value
	/// or the modal return code, and its dynamic event table.
	/// </summary>
	internal sealed class wxWindowState
	{
		internal int Window, Parent, Value;
		internal string Title;
		internal bool Modal, Shown;
		internal readonly List<(int id, int lastId, int eventType, EventCallback callback, int userData, int sink)> Bindings = new List<(int, int, int, EventCallback, int, int)>();
	}

	internal static int wxNewEventType()
	{
		return ++Module1.lastEventType;
	}

	private unsafe static wxWindowState FindWindow(void* window)
	{
		int address = (int)window;
		return Module1.wxWindows.Find(state => state.Window == address);
	}

	/// <summary>
	/// wxEvtHandler::Connect: records the binding in the handler's dynamic event table.
	/// </summary>
	internal unsafe static void Connect(wxEvtHandler* pthis, int id, int lastId, int eventType, EventCallback func, wxObject* userData, wxEvtHandler* eventSink)
	{
		Module1.FindWindow(pthis).Bindings.Add((id, lastId, eventType, func, (int)userData, (int)eventSink));
	}

	/// <summary>
	/// Builds an event (type at 0, id at 4, skip flag at 32, command int at 36, extra long at 40) and
	/// passes it to the matching bindings, newest first, until one leaves it unskipped. Returns whether
	/// one did.
	/// </summary>
	internal unsafe static bool SendEvent(wxEvtHandler* handler, int eventType, int id, int commandInt, int extraLong)
	{
		int* @event = stackalloc int[11];
		@event[0] = eventType;
		@event[1] = id;
		@event[9] = commandInt;
		@event[10] = extraLong;
		var bindings = Module1.FindWindow(handler).Bindings;
		for (int i = bindings.Count - 1; i >= 0; i--)
		{
			var binding = bindings[i];
			if (binding.eventType == eventType && (binding.id == -1 || (binding.lastId == -1 ? id == binding.id : binding.id <= id && id <= binding.lastId)))
			{
				*(sbyte*)(@event + 8) = 0;
				binding.callback(binding.sink != 0 ? (wxEvtHandler*)binding.sink : handler, (wxEvent*)@event);
				if (*(sbyte*)(@event + 8) == 0)
				{
					return true;
				}
			}
		}
		return false;
	}

	internal unsafe static void CreateWindow(wxWindowBase* window, wxWindowBase* parent, string title)
	{
		Module1.wxWindows.Add(new wxWindowState { Window = (int)window, Parent = (int)parent, Title = title });
	}

	/// <summary>
	/// Shows the window, which erases its background.
	/// </summary>
	internal unsafe static void Show(wxWindowBase* window)
	{
		wxWindowState state = Module1.FindWindow(window);
		state.Shown = true;
		Console.WriteLine("shown: " + state.Title);
		Module1.SendEvent((wxEvtHandler*)window, Module1.wxEVT_ERASE_BACKGROUND, 0, 0, 0);
	}

	/// <summary>
	/// wxWindowBase::Close: a window whose close event no handler takes is destroyed.
	/// </summary>
	internal unsafe static bool Close(wxWindowBase* pthis, bool force)
	{
		if (!Module1.SendEvent((wxEvtHandler*)pthis, Module1.wxEVT_CLOSE_WINDOW, 0, 0, 0))
		{
			Module1.DestroyWindow(pthis);
		}
		return true;
	}

	/// <summary>
	/// Destroys the children first, then the window itself, and deletes it.
	/// </summary>
	private unsafe static void DestroyWindow(wxWindowBase* window)
	{
		int address = (int)window;
		foreach (wxWindowState child in Module1.wxWindows.FindAll(state => state.Parent == address))
		{
			Module1.DestroyWindow((wxWindowBase*)child.Window);
		}
		Module1.ReleaseWindow(window);
		Module1.delete(window);
	}

	private unsafe static void ReleaseWindow(void* window)
	{
		wxWindowState state = Module1.FindWindow(window);
		if (state.Shown)
		{
			Console.WriteLine("closed: " + state.Title);
		}
		Module1.wxWindows.Remove(state);
	}

	internal unsafe static int ShowModal(wxWindowBase* dialog)
	{
		wxWindowState state = Module1.FindWindow(dialog);
		Module1.Show(dialog);
		state.Modal = true;
		Module1.RunLoop(state);
		return state.Value;
	}

	internal unsafe static void EndModal(wxWindowBase* dialog, int returnCode)
	{
		wxWindowState state = Module1.FindWindow(dialog);
		state.Modal = false;
		state.Value = returnCode;
		Console.WriteLine("dialog ended: " + returnCode);
	}

	internal unsafe static int GetGaugeValue(wxGauge95* gauge)
	{
		return Module1.FindWindow(gauge).Value;
	}

	internal unsafe static void SetGaugeValue(wxGauge95* gauge, int value)
	{
		Module1.FindWindow(gauge).Value = value;
		Console.WriteLine("gauge: " + value);
	}

	/// <summary>
	/// A timer block holds its owner at 0 and its interval at 4.
	/// </summary>
	internal unsafe static void InitTimer(wxTimer* timer, wxEvtHandler* owner)
	{
		*(int*)timer = (int)owner;
	}

	internal unsafe static void StartTimer(wxTimer* timer, int milliseconds)
	{
		*(int*)((byte*)timer + 4) = milliseconds;
		Module1.wxRunningTimers.Add((int)timer);
	}

	internal unsafe static void StopTimer(wxTimer* timer)
	{
		Module1.wxRunningTimers.Remove((int)timer);
	}

	/// <summary>
	/// Runs until the modal dialog ends, or, with none, until no top window is left. Each running timer
	/// waits its interval and ticks once before each line is read. A line is a command id: a button
	/// event for the modal dialog, else a menu event for the top frame. End of input cancels the dialog
	/// or closes the top frame.
	/// </summary>
	private unsafe static void RunLoop(wxWindowState modal)
	{
		Func<bool> running = () => modal != null ? modal.Modal : Module1.wxWindows.Exists(state => state.Parent == 0);
		while (running())
		{
			foreach (int timer in Module1.wxRunningTimers.ToArray())
			{
				Thread.Sleep(*(int*)(timer + 4));
				Module1.SendEvent(*(wxEvtHandler**)timer, Module1.wxEVT_TIMER, 0, 0, 0);
			}
			if (!running())
			{
				return;
			}
			wxWindowState top = Module1.wxWindows.Find(state => state.Parent == 0);
			string line = Console.ReadLine();
			int id = line == null ? wxID_CANCEL : int.Parse(line);
			if (modal == null && line == null)
			{
				Module1.Close((wxWindowBase*)top.Window, true);
			}
			else if (modal == null)
			{
				Module1.SendEvent((wxEvtHandler*)top.Window, Module1.wxEVT_COMMAND_MENU_SELECTED, id, 0, 0);
			}
			else if ((line == null || !Module1.SendEvent((wxEvtHandler*)modal.Window, Module1.wxEVT_COMMAND_BUTTON_CLICKED, id, 0, 0)) && (id == wxID_OK || id == wxID_CANCEL))
			{
				Module1.EndModal((wxWindowBase*)modal.Window, id);
			}
		}
	}

	/// <summary>
	/// Keeps the command line as the application's arguments (argc at 0, argv at 4), creates the
	/// application, runs OnInit and the main loop, then destroys the application.
	/// </summary>
	internal unsafe static int wxEntry(HINSTANCE__* hInstance, HINSTANCE__* hPrevInstance, sbyte* lpCmdLine, int nCmdShow)
	{
		string[] arguments = (AppDomain.CurrentDomain.FriendlyName + " " + new string(lpCmdLine)).Split((char[])null, StringSplitOptions.RemoveEmptyEntries);
		sbyte** argv = (sbyte**)Module1.@new((uint)(arguments.Length + 1) * 4u);
		for (int i = 0; i < arguments.Length; i++)
		{
			argv[i] = (sbyte*)Marshal.StringToHGlobalAnsi(arguments[i]);
		}
		argv[arguments.Length] = null;
		wxApp* app = Module1.wxCreateApp();
		*(int*)app = arguments.Length;
		*(sbyte***)((byte*)app + 4) = argv;
		Module1.wxTheApp = app;
		int exitCode = Module1.OnInit((App*)app) ? 0 : -1;
		if (exitCode == 0)
		{
			Module1.RunLoop(null);
		}
		Module1.DestroyApp((App*)app);
		Module1.delete(app);
		return exitCode;
	}

	/// <summary>
	/// wxApp's destructor: frees the arguments.
	/// </summary>
	internal unsafe static void DestroyWxApp(wxApp* pthis)
	{
		sbyte** argv = *(sbyte***)((byte*)pthis + 4);
		for (int i = 0; i < *(int*)pthis; i++)
		{
			Module1.free(argv[i]);
		}
		Module1.free(argv);
		Module1.wxTheApp = null;
	}

	/// <summary>
	/// The destructors of the top-level window, the control and the gauge drop the window's state.
	/// </summary>
	internal unsafe static void DestroyTopLevelWindowMSW(wxTopLevelWindowMSW* pthis)
	{
		Module1.ReleaseWindow(pthis);
	}

	internal unsafe static void DestroyControl(wxControl* pthis)
	{
		Module1.ReleaseWindow(pthis);
	}

	internal unsafe static void DestroyGaugeBase(wxGaugeBase* pthis)
	{
		Module1.ReleaseWindow(pthis);
	}

	/// <summary>
	/// The destructors of command events, list nodes, lists and arrays: the stand-in holds nothing for them.
	/// </summary>
	internal unsafe static void DestroyCommandEvent(wxCommandEvent* pthis) { }

	internal unsafe static void DestroyNodeBase(wxNodeBase* pthis) { }

	internal unsafe static void DestroyListBase(wxListBase* pthis) { }

	internal unsafe static void DestroyBaseArrayInt(wxBaseArrayInt* pthis) { }

	internal unsafe static void DestroyBaseArrayPtrVoid(wxBaseArrayPtrVoid* pthis) { }

	/// <summary>
	/// wxString assignment: shares the data and counts the new reference (never on a count of -1).
	/// </summary>
	internal unsafe static wxStringBase* AssignStringBase(wxStringBase* pthis, wxStringBase* source)
	{
		if (*(int*)pthis != *(int*)source)
		{
			int* refs = (int*)(*(int*)source - 12);
			if (*refs != -1)
			{
				(*refs)++;
			}
			Module1.ReleaseStringData((wxString*)pthis);
			*(int*)pthis = *(int*)source;
		}
		return pthis;
	}

	/// <summary>
	/// Assigns count characters into new data of the given length, after the 12-byte header (refs,
	/// length, allocated), allocated so that free releases it.
	/// </summary>
	internal unsafe static wxStringBase* AssignChars(wxStringBase* pthis, uint length, char* psz, uint count)
	{
		int* header = (int*)Module1.@new(12u + (length + 1u) * 2u);
		header[0] = 1;
		header[1] = header[2] = (int)length;
		char* data = (char*)(header + 3);
		Buffer.MemoryCopy(psz, data, length * 2L, count * 2L);
		data[length] = '\0';
		Module1.ReleaseStringData((wxString*)pthis);
		*(char**)pthis = data;
		return pthis;
	}

	internal unsafe static int CompareString(wxString* pthis, char* text)
	{
		return string.CompareOrdinal(new string(*(char**)pthis), new string(text));
	}
}
