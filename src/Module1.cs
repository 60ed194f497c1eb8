/*
 * Runs the module's managed start-up and shutdown, then a small wxWidgets program. Main constructs
 * a LanguageSupport block whose first word holds a GCHandle to the current failure message, passes
 * it through InitializeModule, frees it, and hands the joined command line to WinMain and wxEntry.
 * OnInit builds the main frame, whose menu commands open the USB programmer dialog or show the
 * ScreenProgrammer window. The dialog polls a device path on a timer until Win32 handles open. The
 * remaining helpers manage raw vectors of bytes, device pointers, 108-byte XML tags and 56-byte
 * attributes, reached through fixed byte offsets.
 */
using System;
using std;
using usb_phx;

internal partial class Module1
{
	
	/// <summary>
	/// False only when __native_vcclrit_reason is uint.MaxValue and __native_dllmain_reason is 0 or
	/// 1. Any other pair of values yields true, including a dllmain reason of uint.MaxValue.
	/// </summary>
	internal static bool IsSafeForManagedCode()
	{
		return (Module1.__native_dllmain_reason == uint.MaxValue || (Module1.__native_vcclrit_reason != uint.MaxValue || (Module1.__native_dllmain_reason != 1u && Module1.__native_dllmain_reason != 0u)));
	}
	
	/// <summary>
	/// Has the same int(void*) shape as OnProcessExitCleanup. It ignores the cookie, touches no
	/// module state and returns 0.
	/// </summary>
	internal unsafe static int DoNothing(void* cookie)
	{
		GC.KeepAlive(2147483647);
		return 0;
	}
	
	/// <summary>
	/// Pending means HasPerProcessInitializers holds but InitializedPerProcess is not set, or
	/// HasNativeInitializers holds, InitializedNative is not set and native startup is still
	/// uninitialized.
	/// </summary>
	internal static bool IsInitializationPending()
	{
		// Once OnProcessExitCleanup has cleared the Initialized flags, this reports pending again
		// whenever the matching Has... check still holds.
		return (Module1.HasPerProcessInitializers() && !Module1.InitializedPerProcess) || (Module1.HasNativeInitializers() && !Module1.InitializedNative && Module1.__native_startup_state == __enative_startup_state.__uninitialized);
	}
	
	/// <summary>
	/// While Initialized is 0, OnDomainUnload does nothing.
	/// </summary>
	internal static void ResetInitialized()
	{
		Module1.Initialized = 0;
	}
	
	/// <summary>
	/// Clearing ExitStarted lets the OnDomainUnload exit path run again.
	/// </summary>
	internal static void ResetExitStarted()
	{
		Module1.ExitStarted = 0;
	}
	
	internal static void ResetLoaded()
	{
		Module1.Loaded = false;
	}
	
	/// <summary>
	/// Each of the four progress states is its own field. A reset puts only that one back to
	/// Unknown.
	/// </summary>
	internal static void ResetFirstState()
	{
		Module1.FirstState = CrtImplementationDetails.Progress.State.Unknown;
	}
	
	internal static void ResetSecondState()
	{
		Module1.SecondState = CrtImplementationDetails.Progress.State.Unknown;
	}
	
	internal static void ResetThirdState()
	{
		Module1.ThirdState = CrtImplementationDetails.Progress.State.Unknown;
	}
	
	internal static void ResetFourthState()
	{
		Module1.FourthState = CrtImplementationDetails.Progress.State.Unknown;
	}
	
	
	/// <summary>
	/// The message is stored before RunDefaultDomainInitializers runs, so a failure in
	/// RunDefaultDomainInitializers is reported with this stage's text.
	/// </summary>
	internal unsafe static void InitializeDefaultDomain(CrtImplementationDetails.LanguageSupport* cliMain)
	{
		// The cast relies on the LanguageSupport block starting with the handle word that
		// AllocHandle wrote.
		HandleBlock* @object = (HandleBlock*)cliMain;
		string message = "The C++ module failed to load while attempting to initialize the default appdomain.\n";
		// This replaces the general message that InitializeModule stored earlier.
		Module1.SetHandleMessage(@object, message);
		Module1.RunDefaultDomainInitializers();
	}
	
	internal unsafe static void RegisterUnloadEvents(CrtImplementationDetails.LanguageSupport* cliMain)
	{
		HandleBlock* @object = (HandleBlock*)cliMain;
		string message = "The C++ module failed to load during registration for the unload events.\n";
		// The message is stored before the handler is registered, so a failure while registering
		// reports the registration text.
		Module1.SetHandleMessage(@object, message);
		// OnDomainUnload becomes the handler, so unload runs the exit callback and, for the last
		// domain, UninitializeModule.
		Module1.RegisterUnloadHandler(new System.EventHandler(Module1.OnDomainUnload));
	}
	
	internal static void InvokeAppExitCallback()
	{
		Module1._app_exit_callback();
	}
	
	/// <summary>
	/// The order matters. The exit callback runs first, then _cexit runs only if CRuntimeStarted is
	/// set. After that the startup state is reset and CRuntimeStarted is cleared, so _cexit runs at
	/// most once and IsInitializationPending can report pending again. Always returns 0.
	/// </summary>
	internal unsafe static int OnProcessExitCleanup(void* cookie)
	{
		// The exit callback runs while the C runtime is still up, before _cexit tears it down.
		Module1._exit_callback();
		Module1.InitializedPerProcess = false;
		if (Module1.CRuntimeStarted)
		{
			Module1._cexit();
			Module1.__native_startup_state = __enative_startup_state.__uninitialized;
			Module1.CRuntimeStarted = false;
		}
		Module1.InitializedNative = false;
		return 0;
	}
	
	[System.Runtime.ConstrainedExecution.PrePrepareMethod]
	[System.Runtime.ConstrainedExecution.ReliabilityContract(System.Runtime.ConstrainedExecution.Consistency.WillNotCorruptState, System.Runtime.ConstrainedExecution.Cer.Success)]
	internal static void OnDomainUnload(object source, EventArgs arguments)
	{
		// After ResetInitialized has set this to 0, or before anything sets it, an unload event
		// changes nothing, not even DomainCount.
		if (Module1.Initialized != 0)
		{
			// Exchange returns the old value, so only the first caller to see 0 goes on. Later
			// calls skip everything until ResetExitStarted clears the flag.
			if (System.Threading.Interlocked.Exchange(ref Module1.ExitStarted, 1) == 0)
			{
				// The decrement happens before the app exit callback so that only the caller that takes
				// DomainCount to zero runs UninitializeModule. The callback itself runs in every case.
				bool flag2 = System.Threading.Interlocked.Decrement(ref Module1.DomainCount) == 0;
				Module1._app_exit_callback();
				if (flag2)
				{
					Module1.UninitializeModule();
				}
			}
		}
	}
	
	[System.Runtime.ConstrainedExecution.ReliabilityContract(System.Runtime.ConstrainedExecution.Consistency.WillNotCorruptState, System.Runtime.ConstrainedExecution.Cer.Success)]
	internal unsafe static void CleanupAfterFailure(CrtImplementationDetails.LanguageSupport* cliMain, Exception innerException)
	{
		try
		{
			// Undoes the increment that InitializeModule made before the failure. If that brings
			// DomainCount back to 0, the module is uninitialized just as in OnDomainUnload.
			bool flag = System.Threading.Interlocked.Decrement(ref Module1.DomainCount) == 0;
			Module1.InvokeAppExitCallback();
			if (flag)
			{
				Module1.UninitializeModule();
			}
		}
		catch (Exception ex)
		{
			// A second failure during cleanup is raised as a nested load exception carrying the
			// original failure and the new one. For a non-Exception throw, the second slot is
			// null.
			Module1.ThrowNestedModuleLoadException(innerException, ex);
		}
		catch
		{
			Module1.ThrowNestedModuleLoadException(innerException, null);
		}
	}
	
	[System.Runtime.ConstrainedExecution.ReliabilityContract(System.Runtime.ConstrainedExecution.Consistency.WillNotCorruptState, System.Runtime.ConstrainedExecution.Cer.Success)]
	internal unsafe static void InitializeModule(CrtImplementationDetails.LanguageSupport* cliMain)
	{
		// This stays false until DomainCount has been incremented, so a failure before that point must
		// not call CleanupAfterFailure.
		bool flag = false;
		// Inside a constrained region, the empty try with the work in its finally keeps an
		// asynchronous exception from landing between the increment and the flag assignment.
		// DomainCount and flag therefore stay in step.
		System.Runtime.CompilerServices.RuntimeHelpers.PrepareConstrainedRegions();
		try
		{
			HandleBlock* @object = (HandleBlock*)cliMain;
			// GetHandleMessage reports whichever text was stored last. A later stage that stores
			// its own message changes what ThrowModuleLoadException receives on failure.
			string message = "The C++ module failed to load.\n";
			Module1.SetHandleMessage(@object, message);
			System.Runtime.CompilerServices.RuntimeHelpers.PrepareConstrainedRegions();
			try
			{
			}
			finally
			{
				System.Threading.Interlocked.Increment(ref Module1.DomainCount);
				flag = true;
			}
			// Any exception from here on sees flag true and goes through CleanupAfterFailure
			// before ThrowModuleLoadException.
			Module1.InitializeLanguageSupport(cliMain);
		}
		catch (Exception ex)
		{
			if (flag)
			{
				Module1.CleanupAfterFailure(cliMain, ex);
			}
			Module1.ThrowModuleLoadException(Module1.GetHandleMessage((HandleBlock*)cliMain), ex);
		}
		catch
		{
			// This untyped catch takes throws that are not Exception objects and passes null as
			// the inner exception.
			if (flag)
			{
				Module1.CleanupAfterFailure(cliMain, null);
			}
			Module1.ThrowModuleLoadException(Module1.GetHandleMessage((HandleBlock*)cliMain), null);
		}
	}
	
	
	internal unsafe static CrtImplementationDetails.LanguageSupport* ConstructLanguageSupport(CrtImplementationDetails.LanguageSupport* pthis)
	{
		// Must be matched by DestroyLanguageSupport, which frees the handle. Main calls the two
		// around InitializeModule.
		Module1.AllocHandle((HandleBlock*)pthis);
		return pthis;
	}
	
	
	internal unsafe static void DestroyLanguageSupport(CrtImplementationDetails.LanguageSupport* pthis)
	{
		Module1.FreeHandle((HandleBlock*)pthis);
	}
	
	
	internal unsafe static HandleBlock* AllocHandle(HandleBlock* pthis)
	{
		// The handle starts with no target; SetHandleMessage fills it in later. Its IntPtr is
		// stored as an int in the first four bytes of the block, and the Set, Get and Free helpers
		// read it back from there.
		System.IntPtr value = (System.IntPtr)System.Runtime.InteropServices.GCHandle.Alloc(null);
		*(int*)pthis = value.ToInt32();
		return pthis;
	}
	
	
	internal unsafe static void FreeHandle(HandleBlock* pthis)
	{
		// The word is zeroed after Free, so the block no longer names a handle.
		System.IntPtr value = new System.IntPtr(*(int*)pthis);
		System.Runtime.InteropServices.GCHandle gchandle = (System.Runtime.InteropServices.GCHandle)value;
		gchandle.Free();
		*(int*)pthis = 0;
	}
	
	
	internal unsafe static HandleBlock* SetHandleMessage(HandleBlock* pthis, string message)
	{
		System.IntPtr value = new System.IntPtr(*(int*)pthis);
		System.Runtime.InteropServices.GCHandle gchandle = (System.Runtime.InteropServices.GCHandle)value;
		// Replaces the target in place; the handle word itself is unchanged. Returns pthis.
		gchandle.Target = message;
		return pthis;
	}
	
	
	internal unsafe static string GetHandleMessage(HandleBlock* pthis)
	{
		System.IntPtr value = new System.IntPtr(*(int*)pthis);
		System.Runtime.InteropServices.GCHandle gchandle = (System.Runtime.InteropServices.GCHandle)value;
		// Returns null if no message has been set since AllocHandle. Otherwise it returns the last
		// string stored.
		return (string)gchandle.Target;
	}
	
	
	internal unsafe static sbyte* GetErrorMessage(std.logic_error* pthis)
	{
		// The error text is the Storage string that starts 12 bytes into the logic_error.
		return Module1.GetStorageText((Storage*)((byte*)pthis + 12));
	}
	
	
	internal unsafe static System.ValueType GetLockHandle()
	{
		System.ValueType result;
		// A null LockHandle yields null. Otherwise the pointer is turned back into a GCHandle and
		// returned boxed as a ValueType.
		if (Module1.LockHandle != null)
		{
			System.IntPtr value = new System.IntPtr(Module1.LockHandle);
			result = (System.ValueType)System.Runtime.InteropServices.GCHandle.FromIntPtr(value);
		}
		else
		{
			result = null;
		}
		return result;
	}
	
	
	
	internal static bool IsLockCreated()
	{
		// Lock existence is judged only by GetLockObject, not by LockHandle.
		return Module1.GetLockObject() != null;
	}
	
	
	/// <summary>
	/// The first reference creates the lock and sets LockReferenceCount to 0 before the increment, so
	/// the count starts at 1.
	/// </summary>
	internal unsafe static void AddLockReference()
	{
		// When no lock object exists, a new one is made and the count restarts from 0. A count
		// left over from a freed lock is therefore discarded.
		if (!Module1.IsLockCreated())
		{
			object lockObject = new object();
			Module1.LockHandle = null;
			Module1.SetLockObject(lockObject);
			Module1.LockReferenceCount = 0;
		}
		Module1.LockReferenceCount = Module1.LockReferenceCount + 1;
	}
	
	
	internal static bool EnterLock()
	{
		bool flag = false;
		// Returns false without entering anything when no lock object exists. A caller should call
		// ExitLock only after EnterLock returned true on the same thread, since Monitor.Exit
		// throws for a lock the thread does not hold.
		if (Module1.IsLockCreated())
		{
			System.Threading.Monitor.Enter(Module1.GetLockObject());
			flag = true;
		}
		return flag;
	}
	
	
	internal static bool ExitLock()
	{
		bool flag = false;
		if (Module1.IsLockCreated())
		{
			System.Threading.Monitor.Exit(Module1.GetLockObject());
			flag = true;
		}
		return flag;
	}
	
	
	internal static bool EnsureLock()
	{
		// Each call adds one reference, even when the lock already exists, so every EnsureLock
		// needs its own ReleaseLockReference.
		Module1.AddLockReference();
		return Module1.IsLockCreated();
	}
	
	
	/// <summary>
	/// FreeLockObject runs when the count returns to zero. Each call must match an earlier
	/// AddLockReference.
	/// </summary>
	internal static void ReleaseLockReference()
	{
		// At zero the lock object is freed, and the next AddLockReference creates a new one.
		// Example: two AddLockReference calls give 2; one release gives 1 and keeps the lock; a
		// second gives 0 and frees it.
		Module1.LockReferenceCount = Module1.LockReferenceCount - 1;
		if (Module1.LockReferenceCount == 0)
		{
			Module1.FreeLockObject();
		}
	}
	
	
	internal unsafe static int _initatexit_m()
	{
		int result = 0;
		// Returns 1 only when the lock exists; otherwise it returns 0 and leaves the list fields
		// unchanged. Each successful call also holds one lock reference.
		if (Module1.EnsureLock())
		{
			// Begin and end hold the same encoded pointer to a 128-byte native block, which marks
			// the list as empty. The recorded size is 32.
			System.IntPtr intPtr = System.Runtime.InteropServices.Marshal.AllocHGlobal(128);
			Module1.__onexitbegin_m = (delegate*<void>*)_encode_pointer(intPtr.ToPointer());
			Module1.__onexitend_m = Module1.__onexitbegin_m;
			Module1.__exit_list_size = 32u;
			result = 1;
		}
		return result;
	}
	
	
	internal unsafe static int _initatexit_app_domain()
	{
		// Unlike _initatexit_m, this returns 1 even when EnsureLock fails and no list is set up.
		if (Module1.EnsureLock())
		{
			System.IntPtr intPtr = System.Runtime.InteropServices.Marshal.AllocHGlobal(128);
			Module1.__onexitbegin_app_domain = (delegate*<void>*)_encode_pointer(intPtr.ToPointer());
			Module1.__onexitend_app_domain = Module1.__onexitbegin_app_domain;
			Module1.__exit_list_size_app_domain = 32u;
		}
		return 1;
	}
	
	
	internal static ModuleHandle GetThisModuleHandle()
	{
		// The handle is taken from the module that declares ThisModule, so tokens are resolved
		// against that module.
		return typeof(CrtImplementationDetails.ThisModule).Module.ModuleHandle;
	}
	
	
	internal unsafe static delegate*<void*> ResolveMethodPointer(delegate*<void*> methodToken)
	{
		ModuleHandle moduleHandle = Module1.GetThisModuleHandle();
		// The pointer's value is used as a metadata method token of this module. The resolved
		// method's native entry point is returned.
		RuntimeMethodHandle runtimeMethodHandle = moduleHandle.ResolveMethodHandle((int)(void*)methodToken);
		IntPtr functionPointer = runtimeMethodHandle.GetFunctionPointer();
		return (delegate*<void*>)functionPointer.ToPointer();
	}
	
	
	internal unsafe static void ReleaseStringData(wxString* pthis)
	{
		// The string's data pointer sits 12 bytes after a header whose first int is the reference
		// count.
		wxStringData* ptr = (wxStringData*)(*(int*)pthis - 12);
		// A count of -1 marks shared data that is never decremented or freed.
		if (*(int*)ptr != -1)
		{
			// Post-decrement yields the old count. Old 1 means the count is now 0, so the header
			// block is freed; old 2 leaves 1 and keeps it.
			int num = (*(int*)ptr)--;
			if (num == 1)
			{
				Module1.free(ptr);
			}
		}
	}
	
	
	internal unsafe static wxString* AssignString(wxString* pthis, wxString* rhs)
	{
		// Assignment is done by the base string code on the same pointers. Returns pthis for
		// chaining.
		Module1.AssignStringBase((wxStringBase*)pthis, (wxStringBase*)rhs);
		return pthis;
	}
	
	
	/// <summary>
	/// This and the other node and list destroyers below cast to the base node or list type and run
	/// its destructor, with the pointer unchanged.
	/// </summary>
	internal unsafe static void DestroyObjectListNode(wxObjectListNode* pthis)
	{
		Module1.DestroyNodeBase((wxNodeBase*)pthis);
	}
	
	
	internal unsafe static void DestroyStringListNode(wxStringListNode* pthis)
	{
		Module1.DestroyNodeBase((wxNodeBase*)pthis);
	}
	
	
	internal unsafe static void DestroyStringList(wxStringList* pthis)
	{
		Module1.DestroyListBase((wxListBase*)pthis);
	}
	
	
	internal unsafe static wxSize* InitSize(wxSize* pthis, int xx, int yy)
	{
		*(int*)pthis = xx;
		*(int*)((byte*)pthis + 4) = yy;
		return pthis;
	}
	
	
	internal unsafe static void DestroyImageHandlerListNode(wxwxGDIImageHandlerListNode* pthis)
	{
		Module1.DestroyNodeBase((wxNodeBase*)pthis);
	}
	
	
	internal unsafe static void DestroyImageHandlerList(wxGDIImageHandlerList* pthis)
	{
		Module1.DestroyListBase((wxListBase*)pthis);
	}
	
	
	/// <summary>
	/// The event destroyers from here to DestroyContextMenuEvent all forward to DestroyCommandEvent
	/// on the same pointer.
	/// </summary>
	internal unsafe static void DestroyNotifyEvent(wxNotifyEvent* pthis)
	{
		Module1.DestroyCommandEvent((wxCommandEvent*)pthis);
	}
	
	
	internal unsafe static void DestroyScrollEvent(wxScrollEvent* pthis)
	{
		Module1.DestroyCommandEvent((wxCommandEvent*)pthis);
	}
	
	
	internal unsafe static void DestroyChildFocusEvent(wxChildFocusEvent* pthis)
	{
		Module1.DestroyCommandEvent((wxCommandEvent*)pthis);
	}
	
	
	internal unsafe static void DestroyWindowCreateEvent(wxWindowCreateEvent* pthis)
	{
		Module1.DestroyCommandEvent((wxCommandEvent*)pthis);
	}
	
	
	internal unsafe static void DestroyWindowDestroyEvent(wxWindowDestroyEvent* pthis)
	{
		Module1.DestroyCommandEvent((wxCommandEvent*)pthis);
	}
	
	
	internal unsafe static void DestroyClipboardTextEvent(wxClipboardTextEvent* pthis)
	{
		Module1.DestroyCommandEvent((wxCommandEvent*)pthis);
	}
	
	
	internal unsafe static void DestroyContextMenuEvent(wxContextMenuEvent* pthis)
	{
		Module1.DestroyCommandEvent((wxCommandEvent*)pthis);
	}
	
	
	internal unsafe static void DestroyModuleListNode(wxwxModuleListNode* pthis)
	{
		Module1.DestroyNodeBase((wxNodeBase*)pthis);
	}
	
	
	internal unsafe static void DestroyModuleList(wxModuleList* pthis)
	{
		Module1.DestroyListBase((wxListBase*)pthis);
	}
	
	
	internal unsafe static void DestroyWindowListNode(wxWindowListNode* pthis)
	{
		Module1.DestroyNodeBase((wxNodeBase*)pthis);
	}
	
	
	internal unsafe static void DestroyWindowList(wxWindowList* pthis)
	{
		Module1.DestroyListBase((wxListBase*)pthis);
	}
	
	
	internal unsafe static void DestroyTopLevelWindow(wxTopLevelWindow* pthis)
	{
		// DestroyUSBProgrammerDialog calls this last, after the dialog's own members are released.
		Module1.DestroyTopLevelWindowMSW((wxTopLevelWindowMSW*)pthis);
	}
	
	
	internal unsafe static void DestroyButtonBase(wxButtonBase* pthis)
	{
		// Button, static text, static line and check box destroyers all forward to DestroyControl.
		Module1.DestroyControl((wxControl*)pthis);
	}
	
	
	internal unsafe static void DestroyMenuListNode(wxwxMenuListNode* pthis)
	{
		Module1.DestroyNodeBase((wxNodeBase*)pthis);
	}
	
	
	internal unsafe static void DestroyMenuList(wxMenuList* pthis)
	{
		Module1.DestroyListBase((wxListBase*)pthis);
	}
	
	
	internal unsafe static void DestroyMenuItemListNode(wxwxMenuItemListNode* pthis)
	{
		Module1.DestroyNodeBase((wxNodeBase*)pthis);
	}
	
	
	internal unsafe static void DestroyMenuItemList(wxMenuItemList* pthis)
	{
		Module1.DestroyListBase((wxListBase*)pthis);
	}
	
	
	internal unsafe static void DestroyMenuInfoListNode(wxwxMenuInfoListNode* pthis)
	{
		Module1.DestroyNodeBase((wxNodeBase*)pthis);
	}
	
	
	internal unsafe static void DestroyMenuInfoList(wxMenuInfoList* pthis)
	{
		Module1.DestroyListBase((wxListBase*)pthis);
	}
	
	
	internal unsafe static void DestroyStaticTextBase(wxStaticTextBase* pthis)
	{
		Module1.DestroyControl((wxControl*)pthis);
	}
	
	
	internal unsafe static void DestroyStaticText(wxStaticText* pthis)
	{
		Module1.DestroyControl((wxControl*)pthis);
	}
	
	
	internal unsafe static void DestroyToolBarToolsListNode(wxwxToolBarToolsListNode* pthis)
	{
		Module1.DestroyNodeBase((wxNodeBase*)pthis);
	}
	
	
	internal unsafe static void DestroyToolBarToolsList(wxToolBarToolsList* pthis)
	{
		Module1.DestroyListBase((wxListBase*)pthis);
	}
	
	
	internal unsafe static void DestroySizerItemListNode(wxwxSizerItemListNode* pthis)
	{
		Module1.DestroyNodeBase((wxNodeBase*)pthis);
	}
	
	
	internal unsafe static void DestroySizerItemList(wxSizerItemList* pthis)
	{
		Module1.DestroyListBase((wxListBase*)pthis);
	}
	
	
	internal unsafe static void DestroyIntArray(wxArrayInt* pthis)
	{
		Module1.DestroyBaseArrayInt((wxBaseArrayInt*)pthis);
	}
	
	
	internal unsafe static void Connect(wxEvtHandler* pthis, int winid, int eventType, EventCallback func, wxObject* userData, wxEvtHandler* eventSink)
	{
		// The single id is passed as the first id, with -1 as the last id of the range.
		Module1.Connect(pthis, winid, -1, eventType, func, userData, eventSink);
	}
	
	
	internal unsafe static void Connect(wxEvtHandler* pthis, int eventType, EventCallback func, wxObject* userData, wxEvtHandler* eventSink)
	{
		// With no id, both ids are -1, so the handler is connected without an id restriction.
		Module1.Connect(pthis, -1, -1, eventType, func, userData, eventSink);
	}
	
	
	/// <summary>
	/// Writes the direction as an int at byte 164 of the sizer; SetNonFlexibleGrowMode writes the
	/// mode at byte 168.
	/// </summary>
	internal unsafe static void SetFlexibleDirection(wxFlexGridSizer* pthis, int direction)
	{
		*(int*)((byte*)pthis + 164) = direction;
	}
	
	
	internal unsafe static void SetNonFlexibleGrowMode(wxFlexGridSizer* pthis, wxFlexSizerGrowMode mode)
	{
		*(int*)((byte*)pthis + 168) = (int)mode;
	}
	
	
	internal unsafe static void DestroyStaticLineBase(wxStaticLineBase* pthis)
	{
		Module1.DestroyControl((wxControl*)pthis);
	}
	
	
	internal unsafe static void DestroyStaticLine(wxStaticLine* pthis)
	{
		Module1.DestroyControl((wxControl*)pthis);
	}
	
	
	internal unsafe static int GetMenuItemId(wxMenuItemBase* pthis)
	{
		// Reads the item id from byte 8.
		return *(int*)((byte*)pthis + 8);
	}
	
	
	internal unsafe static void DestroyAcceleratorArray(wxAcceleratorArray* pthis)
	{
		Module1.DestroyBaseArrayPtrVoid((wxBaseArrayPtrVoid*)pthis);
	}
	
	
	internal unsafe static void DestroyCheckBoxBase(wxCheckBoxBase* pthis)
	{
		Module1.DestroyControl((wxControl*)pthis);
	}
	
	
	internal unsafe static void DestroyCheckBox(wxCheckBox* pthis)
	{
		Module1.DestroyControl((wxControl*)pthis);
	}
	
	
	/// <summary>
	/// Each base handler only writes 1 to the byte at offset 32 of the event and does nothing else.
	/// The close event is connected only here, so closing the frame runs just that write.
	/// </summary>
	internal unsafe static void OnBaseClose(MainFrameBase* pthis, wxCloseEvent* @event)
	{
		*(sbyte*)((byte*)@event + 32) = 1;
	}
	
	
	internal unsafe static void OnBaseCommand1(MainFrameBase* pthis, wxCommandEvent* @event)
	{
		*(sbyte*)((byte*)@event + 32) = 1;
	}
	
	
	internal unsafe static void OnBaseCommand2(MainFrameBase* pthis, wxCommandEvent* @event)
	{
		*(sbyte*)((byte*)@event + 32) = 1;
	}
	
	
	internal unsafe static void OnBaseCommand3(MainFrameBase* pthis, wxCommandEvent* @event)
	{
		*(sbyte*)((byte*)@event + 32) = 1;
	}
	
	
	internal unsafe static void OnBaseCommand4(MainFrameBase* pthis, wxCommandEvent* @event)
	{
		*(sbyte*)((byte*)@event + 32) = 1;
	}
	
	
	internal unsafe static void OnBaseCommand5(MainFrameBase* pthis, wxCommandEvent* @event)
	{
		*(sbyte*)((byte*)@event + 32) = 1;
	}
	
	
	internal unsafe static void OnBaseCommand6(MainFrameBase* pthis, wxCommandEvent* @event)
	{
		*(sbyte*)((byte*)@event + 32) = 1;
	}
	
	
	internal unsafe static void OnBaseCommand7(MainFrameBase* pthis, wxCommandEvent* @event)
	{
		*(sbyte*)((byte*)@event + 32) = 1;
	}
	
	
	/// <summary>
	/// The dialog's three button handlers do the same single write at offset 32 of the event.
	/// </summary>
	internal unsafe static void OnDialogCommand1(USBProgrammerDialogBase* pthis, wxCommandEvent* @event)
	{
		*(sbyte*)((byte*)@event + 32) = 1;
	}
	
	
	internal unsafe static void OnDialogCommand2(USBProgrammerDialogBase* pthis, wxCommandEvent* @event)
	{
		*(sbyte*)((byte*)@event + 32) = 1;
	}
	
	
	internal unsafe static void OnDialogCommand3(USBProgrammerDialogBase* pthis, wxCommandEvent* @event)
	{
		*(sbyte*)((byte*)@event + 32) = 1;
	}
	
	
	internal unsafe static void FreeCharBuffer(wxCharBuffer* pthis)
	{
		// Frees the pointer held in the buffer's first word. GetCharBufferData returns that same
		// pointer without copying.
		Module1.free((void*)*(int*)pthis);
	}
	
	
	internal unsafe static sbyte* GetCharBufferData(wxCharBuffer* pthis)
	{
		return (sbyte*)*(int*)pthis;
	}
	
	
	internal unsafe static void delete(void* ptr, void* end)
	{
	}
	
	
	internal unsafe static wxString* AssignWideString(wxString* pthis, char* psz)
	{
		uint count;
		// Counts characters up to the terminator. Example: "ab" ends at index 2, so count is 2. A
		// null psz gives count 0 and passes null through.
		if (psz != null)
		{
			char* ptr = psz;
			if (*ptr != '\0')
			{
				do
				{
					ptr++;
				}
				while (*ptr != '\0');
			}
			count = (uint)(ptr - psz);
		}
		else
		{
			count = 0u;
		}
		// The same length is passed both as the count and as the source length.
		Module1.AssignChars((wxStringBase*)pthis, count, psz, count);
		return pthis;
	}
	
	
	internal unsafe static bool StringDiffers(wxString* s1, char* s2)
	{
		// Any nonzero comparison result counts as different, whatever its sign.
		return Module1.CompareString(s1, s2) != 0;
	}
	
	
	internal unsafe static bool TagNameEquals(XML_Tag* pthis, Storage* name)
	{
		// The tag's name is the Storage at offset 0 of the tag, so only names are compared.
		return Module1.CompareStorage((Storage*)pthis, name) == 0;
	}
	
	
	internal unsafe static void OnQuit(MainFrame* pthis, wxCommandEvent* @event)
	{
		// Passes true as Close's second argument.
		Module1.Close((wxWindowBase*)pthis, true);
	}
	
	
	internal unsafe static void DestroyApp(App* pthis)
	{
		Module1.DestroyWxApp((wxApp*)pthis);
	}
	
	
	
	internal unsafe static int WinMain(HINSTANCE__* hInstance, HINSTANCE__* hPrevInstance, sbyte* lpCmdLine, int nCmdShow)
	{
		// hInstance, hPrevInstance, the command line and nCmdShow are passed through to wxEntry
		// unchanged.
		return Module1.wxEntry(hInstance, hPrevInstance, lpCmdLine, nCmdShow);
	}
	
	
	
	internal unsafe static void OnActionCommand(MainFrame* pthis, wxCommandEvent* @event)
	{
		// Runs the whole modal dialog before returning to the frame's event loop.
		Module1.RunUSBProgrammerDialog(pthis);
	}
	
	
	internal unsafe static void OnStartCommand(MainFrame* pthis, wxCommandEvent* @event)
	{
		// Both flags are false.
		Module1.ShowScreenProgrammer(pthis, false, false);
	}
	
	
	/// <summary>
	/// This differs from OnStartCommand only in the third argument passed to ShowScreenProgrammer.
	/// </summary>
	internal unsafe static void OnStartAlternateCommand(MainFrame* pthis, wxCommandEvent* @event)
	{
		Module1.ShowScreenProgrammer(pthis, false, true);
	}
	
	
	/// <summary>
	/// The main frame's menu commands: the first three have only the base's handlers, the last four
	/// are MainFrame's.
	/// </summary>
	internal const int ID_COMMAND1 = 1001, ID_COMMAND2 = 1002, ID_COMMAND3 = 1003, ID_QUIT = 1004, ID_ACTION = 1005, ID_START = 1006, ID_START_ALTERNATE = 1007;
	
	/// <summary>
	/// Stays 0 until RegisterScreenProgramEvent assigns a new type. ShowScreenProgrammer sends
	/// whatever value it holds at that moment.
	/// </summary>
	internal static int wxEVT_SCREEN_PROGRAM;
	
	
	/// <summary>
	/// The start: the module start-up, then WinMain with the command line.
	/// </summary>
	internal unsafe static int Main(string[] args)
	{
		CrtImplementationDetails.LanguageSupport languageSupport;
		// The LanguageSupport lives on the stack. Its handle word is set up by
		// ConstructLanguageSupport before InitializeModule reads it, and freed right after.
		Module1.InitializeModule(Module1.ConstructLanguageSupport(&languageSupport));
		Module1.DestroyLanguageSupport(&languageSupport);
		// Arguments are joined with single spaces into one ANSI copy in native memory, and 1 is
		// passed as nCmdShow.
		return Module1.WinMain(null, null, (sbyte*)System.Runtime.InteropServices.Marshal.StringToHGlobalAnsi(string.Join(" ", args)), 1);
	}
	
	
	/// <summary>
	/// IMPLEMENT_APP's part: wxEntry creates the application with this.
	/// </summary>
	internal unsafe static wxApp* wxCreateApp()
	{
		// Returns raw memory of App's size from @new. wxEntry receives it as the wxApp.
		return (wxApp*)Module1.@new((uint)sizeof(App));
	}
	
	
	internal unsafe static bool OnInit(App* pthis)
	{
		// The frame is built in memory from @new and shown. Returning true lets the program go on
		// running.
		MainFrame* frame = Module1.ConstructMainFrame((MainFrame*)Module1.@new((uint)sizeof(MainFrame)));
		Module1.Show((wxWindowBase*)frame);
		return true;
	}
	
	
	/// <summary>
	/// Connects the callbacks to the ids from firstId on, one each.
	/// </summary>
	internal unsafe static void ConnectCommands(wxEvtHandler* pthis, int firstId, int eventType, params EventCallback[] callbacks)
	{
		// Ids are assigned in order. Example: firstId 1001 with seven callbacks connects ids 1001
		// through 1007.
		for (int i = 0; i < callbacks.Length; i++)
		{
			Module1.Connect(pthis, firstId + i, eventType, callbacks[i], null, null);
		}
	}
	
	
	internal unsafe static MainFrameBase* ConstructMainFrameBase(MainFrameBase* pthis)
	{
		// Created with no parent and the title "Program".
		Module1.CreateWindow((wxWindowBase*)pthis, null, "Program");
		Module1.Connect((wxEvtHandler*)pthis, Module1.wxEVT_CLOSE_WINDOW, (handler, @event) => Module1.OnBaseClose((MainFrameBase*)handler, (wxCloseEvent*)@event), null, null);
		// The seven base handlers cover ids 1001 through 1007, so every menu id has at least this
		// handler.
		Module1.ConnectCommands((wxEvtHandler*)pthis, ID_COMMAND1, Module1.wxEVT_COMMAND_MENU_SELECTED,
			(handler, @event) => Module1.OnBaseCommand1((MainFrameBase*)handler, (wxCommandEvent*)@event),
			(handler, @event) => Module1.OnBaseCommand2((MainFrameBase*)handler, (wxCommandEvent*)@event),
			(handler, @event) => Module1.OnBaseCommand3((MainFrameBase*)handler, (wxCommandEvent*)@event),
			(handler, @event) => Module1.OnBaseCommand4((MainFrameBase*)handler, (wxCommandEvent*)@event),
			(handler, @event) => Module1.OnBaseCommand5((MainFrameBase*)handler, (wxCommandEvent*)@event),
			(handler, @event) => Module1.OnBaseCommand6((MainFrameBase*)handler, (wxCommandEvent*)@event),
			(handler, @event) => Module1.OnBaseCommand7((MainFrameBase*)handler, (wxCommandEvent*)@event));
		return pthis;
	}
	
	
	/// <summary>
	/// MainFrame's handlers are connected after the base's, so they are found first and take their
	/// place. The ScreenProgrammer pointer is kept at offset 4.
	/// </summary>
	internal unsafe static MainFrame* ConstructMainFrame(MainFrame* pthis)
	{
		// The base part is built first, so its connections exist before MainFrame adds its own.
		Module1.ConstructMainFrameBase((MainFrameBase*)pthis);
		Module1.ConnectCommands((wxEvtHandler*)pthis, ID_QUIT, Module1.wxEVT_COMMAND_MENU_SELECTED,
			(handler, @event) => Module1.OnQuit((MainFrame*)handler, (wxCommandEvent*)@event),
			(handler, @event) => Module1.OnActionCommand((MainFrame*)handler, (wxCommandEvent*)@event),
			(handler, @event) => Module1.OnStartCommand((MainFrame*)handler, (wxCommandEvent*)@event),
			(handler, @event) => Module1.OnStartAlternateCommand((MainFrame*)handler, (wxCommandEvent*)@event));
		*(ScreenProgrammer**)((byte*)pthis + 4) = Module1.ConstructScreenProgrammer((ScreenProgrammer*)Module1.@new((uint)sizeof(ScreenProgrammer)), (wxWindowBase*)pthis);
		return pthis;
	}
	
	
	internal unsafe static ScreenProgrammer* ConstructScreenProgrammer(ScreenProgrammer* pthis, wxWindowBase* parent)
	{
		// Created as a child of the frame, titled "Screen programmer", and kept hidden until
		// ShowScreenProgrammer shows it.
		Module1.CreateWindow((wxWindowBase*)pthis, parent, "Screen programmer");
		Module1.Connect((wxEvtHandler*)pthis, Module1.wxEVT_ERASE_BACKGROUND, (handler, @event) => Module1.OnEraseBackground((ScreenProgrammer*)handler, (wxEraseEvent*)@event), null, null);
		return pthis;
	}
	
	
	/// <summary>
	/// The gauge pointer is kept at offset 4; the OK, Cancel and Apply buttons go to
	/// OnDialogCommand1..3.
	/// </summary>
	internal unsafe static USBProgrammerDialogBase* ConstructUSBProgrammerDialogBase(USBProgrammerDialogBase* pthis, wxWindowBase* parent)
	{
		// The gauge is created as a child of the dialog. The dialog holds its pointer, and
		// DestroyUSBProgrammerDialog destroys and deletes it.
		Module1.CreateWindow((wxWindowBase*)pthis, parent, "USB programmer");
		wxGauge95* gauge = (wxGauge95*)Module1.@new(4u);
		Module1.CreateWindow((wxWindowBase*)gauge, (wxWindowBase*)pthis, null);
		*(wxGauge95**)((byte*)pthis + 4) = gauge;
		// Connected from wxID_OK upward: wxID_OK and the next two ids.
		Module1.ConnectCommands((wxEvtHandler*)pthis, wxID_OK, Module1.wxEVT_COMMAND_BUTTON_CLICKED,
			(handler, @event) => Module1.OnDialogCommand1((USBProgrammerDialogBase*)handler, (wxCommandEvent*)@event),
			(handler, @event) => Module1.OnDialogCommand2((USBProgrammerDialogBase*)handler, (wxCommandEvent*)@event),
			(handler, @event) => Module1.OnDialogCommand3((USBProgrammerDialogBase*)handler, (wxCommandEvent*)@event));
		return pthis;
	}
	
	
	/// <summary>
	/// The timer is at offset 8, the device list at 16 (first, last and end at 28, 32 and 36) and the
	/// transfer at 40, closed until a device opens.
	/// </summary>
	internal unsafe static USBProgrammerDialog* ConstructUSBProgrammerDialog(USBProgrammerDialog* pthis, wxWindowBase* parent)
	{
		Module1.ConstructUSBProgrammerDialogBase((USBProgrammerDialogBase*)pthis, parent);
		// The timer is built inside the dialog with the dialog as its owner, so its ticks reach
		// the dialog's wxEVT_TIMER handler.
		Module1.InitTimer((wxTimer*)((byte*)pthis + 8), (wxEvtHandler*)pthis);
		Module1.Connect((wxEvtHandler*)pthis, Module1.wxEVT_TIMER, (handler, @event) => Module1.HandleTimerEvent((USBProgrammerDialog*)handler, (wxTimerEvent*)@event), null, null);
		*(int*)((byte*)pthis + 28) = *(int*)((byte*)pthis + 32) = *(int*)((byte*)pthis + 36) = 0;
		*((byte*)pthis + 40) = 0;
		return pthis;
	}
	
	
	/// <summary>
	/// The timer is stopped first, so no tick runs PollDevice while the transfer, device list or
	/// gauge are being released.
	/// </summary>
	internal unsafe static void DestroyUSBProgrammerDialog(USBProgrammerDialog* pthis)
	{
		Module1.StopTimer((wxTimer*)((byte*)pthis + 8));
		Module1.CloseTimerHandles((USBTimerDevice*)((byte*)pthis + 40));
		Device** first = *(Device***)((byte*)pthis + 28);
		// Visits each slot from first up to last, not to end.
		for (Device** slot = first; slot != *(Device***)((byte*)pthis + 32); slot++)
		{
			Module1.DestroyDeviceArray((USBProgrammerDialog.Device*)slot);
		}
		// The pointer buffer is freed only after every slot has been visited.
		Module1.FreeDevicePointers((OwnerSlot*)((byte*)pthis + 24), first, 0u);
		wxGauge95* gauge = *(wxGauge95**)((byte*)pthis + 4);
		Module1.DestroyGauge(gauge);
		Module1.delete(gauge);
		// The window part is destroyed last, after the members stored at its offsets.
		Module1.DestroyTopLevelWindow((wxTopLevelWindow*)pthis);
	}
	
	
	/// <summary>
	/// The Action command: the USB programmer dialog, shown modally with its timer running, and
	/// destroyed when it ends.
	/// </summary>
	internal unsafe static void RunUSBProgrammerDialog(MainFrame* pthis)
	{
		USBProgrammerDialog dialog;
		// The dialog lives on this method's stack, so it must be destroyed before the method
		// returns.
		Module1.ConstructUSBProgrammerDialog(&dialog, (wxWindowBase*)pthis);
		// Polling starts before ShowModal, so PollDevice can end the modal loop.
		Module1.StartTimer((wxTimer*)((byte*)&dialog + 8), 100);
		Module1.ShowModal((wxWindowBase*)&dialog);
		// Runs whether the dialog ended through PollDevice or another way.
		Module1.DestroyUSBProgrammerDialog(&dialog);
	}
	
	
	/// <summary>
	/// Each timer tick: a device for the path in the program's first argument joins the device list
	/// and is opened on the transfer. Once it opens, the timer stops and the dialog ends with wxID_OK;
	/// until then the gauge advances by one.
	/// </summary>
	internal unsafe static void PollDevice(USBProgrammerDialog* pthis)
	{
		std.DeviceVector* devices = (std.DeviceVector*)((byte*)pthis + 16);
		// A new Device is built on every tick, whether or not an earlier one opened.
		Device* device = Module1.InitDevice((Device*)Module1.@new((uint)sizeof(Device)), *(sbyte**)(*(int*)((byte*)Module1.wxTheApp + 4) + 4));
		Device** first = *(Device***)((byte*)devices + 12);
		Device** last = *(Device***)((byte*)devices + 16);
		// The new buffer has room for one more pointer than the list holds. Example: two pointers
		// (8 bytes) get a 12-byte buffer.
		Device** buffer = (Device**)Module1.@new((uint)((byte*)last - (byte*)first) + 4u);
		*(Device***)((byte*)devices + 16) = *(Device***)((byte*)devices + 20) = Module1.FillDevicePointers(devices, Module1.CopyDevicePointers(devices, first, last, buffer), 1u, &device);
		// Old pointers are copied into the new buffer and the new device is placed after them;
		// last and end both move to the slot just past it. The old buffer is then freed.
		Module1.FreeDevicePointers((OwnerSlot*)((byte*)devices + 8), first, 0u);
		*(Device***)((byte*)devices + 12) = buffer;
		// A successful open leaves both handles of the transfer open for later use.
		if (Module1.OpenDevice((Transfer*)((byte*)pthis + 40), device))
		{
			Module1.StopTimer((wxTimer*)((byte*)pthis + 8));
			Module1.EndModal((wxWindowBase*)pthis, wxID_OK);
		}
		else
		{
			wxGauge95* gauge = *(wxGauge95**)((byte*)pthis + 4);
			// The gauge value grows by one per failed tick, and nothing here caps it.
			Module1.SetGaugeValue(gauge, Module1.GetGaugeValue(gauge) + 1);
		}
	}
	
	
	/// <summary>
	/// Start and Start alternate: shows the ScreenProgrammer and sends it the screen program command
	/// event with the two flags as its int and extra long.
	/// </summary>
	internal unsafe static void ShowScreenProgrammer(MainFrame* pthis, bool flag, bool alternate)
	{
		// Reads the ScreenProgrammer pointer that ConstructMainFrame stored at offset 4.
		ScreenProgrammer* screen = *(ScreenProgrammer**)((byte*)pthis + 4);
		Module1.Show((wxWindowBase*)screen);
		// Passes 0 as the id, then flag and alternate as 1 or 0.
		Module1.SendEvent((wxEvtHandler*)screen, Module1.wxEVT_SCREEN_PROGRAM, 0, flag ? 1 : 0, alternate ? 1 : 0);
	}
	
	
	internal unsafe static bool IteratorsDiffer(std.CheckedIterator* pthis, std.CheckedIterator* _Right)
	{
		// Both iterators must name the same nonzero container in their first word. Otherwise
		// _invalid_parameter_noinfo is called before the positions are compared.
		uint num = (uint)*(int*)pthis;
		if (num == 0u || num != (uint)*(int*)_Right)
		{
			Module1._invalid_parameter_noinfo();
		}
		int num2 = *(int*)((byte*)pthis + 4);
		// Only the position in the second word decides the result.
		return num2 != *(int*)((byte*)_Right + 4);
	}
	
	
	internal unsafe static void ReleaseBuffer(std.el* pthis)
	{
		// Deletes the buffer held in the first word. The three overloads do the same thing for
		// their types.
		Module1.delete((void*)*(int*)pthis);
	}
	
	
	internal unsafe static void ReleaseBuffer(std.en* pthis)
	{
		Module1.delete((void*)*(int*)pthis);
	}
	
	
	internal unsafe static void ReleaseBuffer(std.ep* pthis)
	{
		Module1.delete((void*)*(int*)pthis);
	}
	
	
	/// <summary>
	/// First, last and end sit at offsets 12, 16 and 20. They are zeroed before anything else, so a
	/// zero capacity leaves an empty vector with no buffer.
	/// </summary>
	internal unsafe static bool AllocateBytes(std.ByteVector* pthis, uint _Capacity)
	{
		*(int*)((byte*)pthis + 12) = 0;
		*(int*)((byte*)pthis + 16) = 0;
		*(int*)((byte*)pthis + 20) = 0;
		bool result;
		if (_Capacity == 0u)
		{
			result = false;
		}
		else
		{
			if (uint.MaxValue < _Capacity)
			{
				Module1.ThrowBytesTooLong();
			}
			// The allocator at offset 8 supplies the block. First and last both start at its
			// beginning, and end is the block's start plus the capacity.
			byte* value = Module1.NewBytes((ChunkHandle*)((byte*)pthis + 8), _Capacity);
			*(int*)((byte*)pthis + 12) = (int)value;
			*(int*)((byte*)pthis + 16) = (int)value;
			*(int*)((byte*)pthis + 20) = (int)(value + (int)_Capacity);
			result = true;
		}
		return result;
	}
	
	
	internal unsafe static byte* FillBytes(std.ByteVector* pthis, byte* _Ptr, uint _Count, byte* _Val)
	{
		// Copies the byte at _Val into each of _Count bytes. A count of 0 writes nothing and
		// returns _Ptr.
		uint num = _Count;
		byte* ptr = _Ptr;
		if (0u < _Count)
		{
			do
			{
				*ptr = *_Val;
				num -= 1u;
				++ptr;
			}
			while (num > 0u);
		}
		return _Ptr + (int)_Count;
	}
	
	
	internal unsafe static bool AllocateTags(TagVector* pthis, uint _Capacity)
	{
		*(int*)((byte*)pthis + 12) = 0;
		*(int*)((byte*)pthis + 16) = 0;
		*(int*)((byte*)pthis + 20) = 0;
		bool result;
		if (_Capacity == 0u)
		{
			result = false;
		}
		else
		{
			// Capacities above this constant throw before NewTags multiplies by 108.
			if (39768215u < _Capacity)
			{
				Module1.ThrowTagsTooLong();
			}
			// End is the start plus capacity times 108. Example: capacity 2 puts end 216 bytes
			// past the start.
			XML_Tag* value = Module1.NewTags((ElementRef*)((byte*)pthis + 8), _Capacity);
			*(int*)((byte*)pthis + 12) = (int)value;
			*(int*)((byte*)pthis + 16) = (int)value;
			*(int*)((byte*)pthis + 20) = (int)_Capacity * 108 + (int)value;
			result = true;
		}
		return result;
	}
	
	
	internal unsafe static void DestroyTags(TagVector* pthis)
	{
		// With no buffer, only the three pointers are zeroed. Otherwise each tag from first to
		// last is destroyed before the buffer is deleted.
		uint num = (uint)*(int*)((byte*)pthis + 12);
		if (num != 0u)
		{
			XML_Tag* ptr = (XML_Tag*)*(int*)((byte*)pthis + 16);
			XML_Tag* ptr2 = (XML_Tag*)num;
			if (ptr2 != ptr)
			{
				do
				{
					Module1.DestroyTag(ptr2);
					ptr2 = (XML_Tag*)((byte*)ptr2 + 108);
				}
				while (ptr2 != ptr);
			}
			Module1.delete((void*)*(int*)((byte*)pthis + 12));
		}
		*(int*)((byte*)pthis + 12) = 0;
		*(int*)((byte*)pthis + 16) = 0;
		*(int*)((byte*)pthis + 20) = 0;
	}
	
	
	internal unsafe static bool AllocateAttributes(AttribVector* pthis, uint _Capacity)
	{
		*(int*)((byte*)pthis + 12) = 0;
		*(int*)((byte*)pthis + 16) = 0;
		*(int*)((byte*)pthis + 20) = 0;
		bool result;
		if (_Capacity == 0u)
		{
			result = false;
		}
		else
		{
			// Capacities above this constant throw before NewAttributes multiplies by 56.
			if (76695844u < _Capacity)
			{
				Module1.ThrowAttributesTooLong();
			}
			// End is the start plus capacity times 56. Example: capacity 3 puts end 168 bytes past
			// the start.
			XML_Attrib* value = Module1.NewAttributes((ValueBox*)((byte*)pthis + 8), _Capacity);
			*(int*)((byte*)pthis + 12) = (int)value;
			*(int*)((byte*)pthis + 16) = (int)value;
			*(int*)((byte*)pthis + 20) = (int)_Capacity * 56 + (int)value;
			result = true;
		}
		return result;
	}
	
	
	internal unsafe static void FreeBytes(ChunkHandle* pthis, byte* _Ptr, uint count)
	{
		// The count is ignored; the whole block is deleted. FreeTags and FreeAttributes below do
		// the same.
		Module1.delete(_Ptr);
	}
	
	
	/// <summary>
	/// Runs DestroyTag on each tag in the range but frees no memory.
	/// </summary>
	internal unsafe static void DestroyTagRange(TagVector* pthis, XML_Tag* _First, XML_Tag* _Last)
	{
		// Tags are visited in order, stepping 108 bytes at a time.
		XML_Tag* ptr = _First;
		if (_First != _Last)
		{
			do
			{
				Module1.DestroyTag(ptr);
				ptr = (XML_Tag*)((byte*)ptr + 108);
			}
			while (ptr != _Last);
		}
	}
	
	
	internal unsafe static void FreeTags(ElementRef* pthis, XML_Tag* _Ptr, uint count)
	{
		Module1.delete(_Ptr);
	}
	
	
	internal unsafe static void FreeAttributes(ValueBox* pthis, XML_Attrib* _Ptr, uint count)
	{
		Module1.delete(_Ptr);
	}
	
	
	/// <summary>
	/// The allocators of the byte, tag and attribute vectors take n elements of 1, 108 or 56 bytes
	/// from new; FreeBytes, FreeTags and FreeAttributes give them back.
	/// </summary>
	internal unsafe static byte* NewBytes(ChunkHandle* pthis, uint _Count)
	{
		// Allocates _Count bytes. The tag and attribute versions below multiply by 108 and 56
		// first.
		return (byte*)Module1.@new(_Count);
	}
	
	
	internal unsafe static XML_Tag* NewTags(ElementRef* pthis, uint _Count)
	{
		return (XML_Tag*)Module1.@new(_Count * 108u);
	}
	
	
	internal unsafe static XML_Attrib* NewAttributes(ValueBox* pthis, uint _Count)
	{
		return (XML_Attrib*)Module1.@new(_Count * 56u);
	}
	
	
	/// <summary>
	/// The length errors that AllocateBytes, AllocateTags and AllocateAttributes raise past their
	/// limits.
	/// </summary>
	internal static void ThrowBytesTooLong()
	{
		// All three throw the same InvalidOperationException text.
		throw new InvalidOperationException("vector<T> too long");
	}
	
	
	internal static void ThrowTagsTooLong()
	{
		throw new InvalidOperationException("vector<T> too long");
	}
	
	
	internal static void ThrowAttributesTooLong()
	{
		throw new InvalidOperationException("vector<T> too long");
	}
	
	
	/// <summary>
	/// Copy-constructs a tag in raw memory: its name, then empty vectors that CopyTag fills.
	/// </summary>
	internal unsafe static XML_Tag* CopyConstructTag(XML_Tag* pthis, XML_Tag* _Right)
	{
		// The name is built at offset 0, the attribute vector at 60 and the child tag vector at
		// 84. Zero capacities leave both vectors without a buffer.
		Module1.ConstructStorage((Storage*)pthis, Module1.GetStorageText((Storage*)_Right));
		Module1.AllocateAttributes((AttribVector*)((byte*)pthis + 60), 0u);
		Module1.AllocateTags((TagVector*)((byte*)pthis + 84), 0u);
		return Module1.CopyTag(pthis, _Right);
	}
	
	
	/// <summary>
	/// Destroys a tag: its child tags, its attributes with their buffer, and its name.
	/// </summary>
	internal unsafe static void DestroyTag(XML_Tag* pthis)
	{
		// Children go first. The attribute buffer is deleted directly after its strings, and the
		// name is destroyed last.
		Module1.DestroyTags((TagVector*)((byte*)pthis + 84));
		AttribVector* attributes = (AttribVector*)((byte*)pthis + 60);
		Module1.DestroyAttribRange(attributes, *(XML_Attrib**)((byte*)attributes + 12), *(XML_Attrib**)((byte*)attributes + 16));
		Module1.delete((void*)*(int*)((byte*)attributes + 12));
		Module1.DestroyStorage((Storage*)pthis);
	}
	
	
	/// <summary>
	/// Constructs copies of [_First, _Last) in the raw memory at _Dest and returns their end.
	/// </summary>
	internal unsafe static XML_Tag* ConstructTagRange(TagVector* pthis, XML_Tag* _First, XML_Tag* _Last, XML_Tag* _Dest)
	{
		for (; _First != _Last; _First = (XML_Tag*)((byte*)_First + 108))
		{
			// Each copy is built through the allocator at offset 8 of the vector.
			Module1.ConstructTag((ElementRef*)((byte*)pthis + 8), _Dest, _First);
			_Dest = (XML_Tag*)((byte*)_Dest + 108);
		}
		return _Dest;
	}
	
	
	internal unsafe static XML_Attrib* ConstructAttribRange(AttribVector* pthis, XML_Attrib* _First, XML_Attrib* _Last, XML_Attrib* _Dest)
	{
		for (; _First != _Last; _First = (XML_Attrib*)((byte*)_First + 56))
		{
			// Each attribute holds two strings, at offsets 0 and 28. Both are built from the
			// source's text.
			Module1.ConstructStorage((Storage*)_Dest, Module1.GetStorageText((Storage*)_First));
			Module1.ConstructStorage((Storage*)((byte*)_Dest + 28), Module1.GetStorageText((Storage*)((byte*)_First + 28)));
			_Dest = (XML_Attrib*)((byte*)_Dest + 56);
		}
		return _Dest;
	}
	
	
	/// <summary>
	/// Destroys both strings of each attribute in the range but frees no buffer.
	/// </summary>
	internal unsafe static void DestroyAttribRange(AttribVector* pthis, XML_Attrib* _First, XML_Attrib* _Last)
	{
		for (; _First != _Last; _First = (XML_Attrib*)((byte*)_First + 56))
		{
			Module1.DestroyStorage((Storage*)_First);
			Module1.DestroyStorage((Storage*)((byte*)_First + 28));
		}
	}
	
	
	/// <summary>
	/// The clears destroy the elements and set last back to first, keeping the buffer.
	/// </summary>
	internal unsafe static void ClearTags(TagVector* pthis)
	{
		// Capacity is kept: only last moves back, and end is unchanged.
		Module1.DestroyTagRange(pthis, *(XML_Tag**)((byte*)pthis + 12), *(XML_Tag**)((byte*)pthis + 16));
		*(int*)((byte*)pthis + 16) = *(int*)((byte*)pthis + 12);
	}
	
	
	internal unsafe static void ClearAttributes(AttribVector* pthis)
	{
		Module1.DestroyAttribRange(pthis, *(XML_Attrib**)((byte*)pthis + 12), *(XML_Attrib**)((byte*)pthis + 16));
		*(int*)((byte*)pthis + 16) = *(int*)((byte*)pthis + 12);
	}
	
	
	/// <summary>
	/// Bytes need no destruction, so only last is reset to first.
	/// </summary>
	internal unsafe static void ClearBytes(std.ByteVector* pthis)
	{
		*(int*)((byte*)pthis + 16) = *(int*)((byte*)pthis + 12);
	}
	
	
	internal unsafe static byte* MoveBytes(std.ByteVector* pthis, byte* _First, byte* _Last, byte* _Ptr)
	{
		// Returns _Ptr plus the byte count, even when nothing is copied.
		uint num = (uint)((int)_Last - (int)_First);
		byte* result = (int)num + _Ptr;
		if (num > 0u)
		{
			Module1.memmove_s(_Ptr, num, _First, num);
		}
		return result;
	}
	
	
	internal unsafe static byte* CopyBytesBackward(byte* _First, byte* _Last, byte* _Dest)
	{
		// The block is placed to end at _Dest. Example: 6 bytes with _Dest at 100 are copied to
		// 94..99, and 94 is returned.
		int num = (int)_Last - (int)_First;
		byte* ptr = _Dest - num;
		if (num > 0)
		{
			Module1.memmove_s(ptr, (uint)num, _First, (uint)num);
		}
		return ptr;
	}
	
	
	internal unsafe static void FillAttributes(XML_Attrib* _First, XML_Attrib* _Last, XML_Attrib* _Val)
	{
		XML_Attrib* ptr = _First;
		if (_First != _Last)
		{
			// Both strings of _Val are assigned into each attribute in the range.
			XML_Attrib* ptr2 = (XML_Attrib*)((byte*)_Val + 28);
			do
			{
				Module1.AssignStorage((Storage*)ptr, (Storage*)_Val);
				Module1.AssignStorage((Storage*)((byte*)ptr + 28), (Storage*)ptr2);
				ptr = (XML_Attrib*)((byte*)ptr + 56);
			}
			while (ptr != _Last);
		}
	}
	
	
	internal unsafe static XML_Attrib* CopyAttributesBackward(XML_Attrib* _First, XML_Attrib* _Last, XML_Attrib* _Dest, std.random_access_iterator_tag iteratorCategory, std._Nonscalar_ptr_iterator_tag pointerCategory, std._Range_checked_iterator_tag rangeCheck)
	{
		// The returned start is _Dest minus the element count times 56. Elements are assigned from
		// the last one back, so a destination above an overlapping source is written before those
		// source elements are overwritten.
		XML_Attrib* ptr = (XML_Attrib*)((byte*)_Dest - ((byte*)_Last - (byte*)_First) / 56 * 56);
		XML_Attrib* ptr2 = _Last;
		if (_First != _Last)
		{
			long offset = (byte*)_Dest - (byte*)_Last;
			do
			{
				ptr2 = (XML_Attrib*)((byte*)ptr2 - 56);
				Module1.AssignStorage((Storage*)((byte*)ptr2 + offset), (Storage*)ptr2);
				XML_Attrib* ptr4 = (XML_Attrib*)((byte*)ptr2 + 28);
				Module1.AssignStorage((Storage*)((byte*)ptr4 + offset), (Storage*)ptr4);
			}
			while (ptr2 != _First);
		}
		return ptr;
	}
	
	
	internal unsafe static void DestroyGauge(wxGauge95* pthis)
	{
		// Forwards to the gauge base destroyer.
		Module1.DestroyGaugeBase((wxGaugeBase*)pthis);
	}
	
	
	
	/// <summary>
	/// Has no body. Erase events reaching the ScreenProgrammer do nothing here.
	/// </summary>
	internal unsafe static void OnEraseBackground(ScreenProgrammer* pthis, wxEraseEvent* @event)
	{
	}
	
	
	internal static void RegisterScreenProgramEvent()
	{
		// Must run before ShowScreenProgrammer for the event to carry a new type rather than 0.
		Module1.wxEVT_SCREEN_PROGRAM = Module1.wxNewEventType();
	}
	
	
	internal unsafe static std.ByteVector* AssignBytes(std.ByteVector* pthis, std.ByteVector* _Right)
	{
		// Self-assignment returns pthis without touching anything.
		if (pthis != _Right)
		{
			uint rightLast = (uint)*(int*)((byte*)_Right + 16);
			uint rightFirst = (uint)*(int*)((byte*)_Right + 12);
			uint size = rightLast - rightFirst;
			// An empty source goes to ClearBytes instead of copying zero bytes.
			if (size == 0u)
			{
				Module1.ClearBytes(pthis);
			}
			else
			{
				uint last = (uint)*(int*)((byte*)pthis + 16);
				uint first = (uint)*(int*)((byte*)pthis + 12);
				// Case one: the source fits within the current size. It is copied over the start,
				// and last becomes first plus the source size.
				if (size <= last - first)
				{
					Module1.CopyBytes((byte*)rightFirst, (byte*)rightLast, (byte*)first);
					*(int*)((byte*)pthis + 16) = *(int*)((byte*)pthis + 12) - *(int*)((byte*)_Right + 12) + *(int*)((byte*)_Right + 16);
				}
				else
				{
					int capacity = 0;
					if (first != 0u)
					{
						capacity = *(int*)((byte*)pthis + 20) - (int)first;
					}
					// Case two: it fits within capacity. The part as long as the current size is
					// copied over existing bytes, and the rest goes after last. Example: size 4,
					// capacity 16, source 10 copies 4 then 6, so last ends 10 past first.
					if (size <= (uint)capacity)
					{
						byte* source = (byte*)*(int*)((byte*)_Right + 12);
						byte* middle = source + (last - first);
						Module1.CopyBytes(source, middle, (byte*)first);
						*(int*)((byte*)pthis + 16) = (int)Module1.CopyBytesTo(pthis, middle, (byte*)*(int*)((byte*)_Right + 16), (byte*)*(int*)((byte*)pthis + 16));
					}
					else
					{
						// Case three: the old buffer is deleted, a new one of the source's size is
						// allocated, and the whole source is copied into it.
						if (first != 0u)
						{
							Module1.delete((void*)first);
						}
						uint newSize = (uint)(*(int*)((byte*)_Right + 16) - *(int*)((byte*)_Right + 12));
						if (Module1.AllocateBytes(pthis, newSize))
						{
							*(int*)((byte*)pthis + 16) = (int)Module1.CopyBytesTo(pthis, (byte*)*(int*)((byte*)_Right + 12), (byte*)*(int*)((byte*)_Right + 16), (byte*)*(int*)((byte*)pthis + 12));
						}
					}
				}
			}
		}
		return pthis;
	}
	
	
	internal unsafe static byte* CopyBytes(byte* _First, byte* _Last, byte* _Dest)
	{
		// Returns _Dest plus the length. A zero or negative length copies nothing.
		int num = (int)_Last - (int)_First;
		byte* end = num + _Dest;
		if (num > 0)
		{
			Module1.memmove_s(_Dest, (uint)num, _First, (uint)num);
		}
		return end;
	}
	
	
	internal unsafe static byte* CopyBytesTo(std.ByteVector* pthis, byte* _First, byte* _Last, byte* _Ptr)
	{
		// Same as CopyBytes, apart from the unused vector argument.
		uint num = (uint)((int)_Last - (int)_First);
		byte* end = (int)num + _Ptr;
		if (num > 0u)
		{
			Module1.memmove_s(_Ptr, num, _First, num);
		}
		return end;
	}
	
	
	internal unsafe static std.ios_base* SetHex(std.ios_base* _Iosbase)
	{
		// Sets the 2048 bit within the 3584 mask of the stream's format flags. Returns the stream.
		Module1.SetFlags(_Iosbase, 2048, 3584);
		return _Iosbase;
	}
	
	
	internal unsafe static Device* InitDevice(Device* pthis, sbyte* i_path)
	{
		// The device is just a Storage string holding the path.
		Module1.ConstructStorage((Storage*)pthis, i_path);
		return pthis;
	}
	
	
	/// <summary>
	/// Open handles are closed and set to -1 before reopening. The write handle is opened first at
	/// offset 8 and the read handle second at offset 4, and the write handle is closed again when the
	/// read open fails. Success is judged only by GetLastError being zero, and that value is kept at
	/// offset 80.
	/// </summary>
	internal unsafe static bool OpenDevice(Transfer* pthis, Device* device)
	{
		// The byte at offset 0 is the open flag. A set flag closes both old handles before opening
		// new ones.
		if (*(sbyte*)pthis != 0)
		{
			Module1.CloseHandle((void*)*(int*)((byte*)pthis + 8));
			Module1.CloseHandle((void*)*(int*)((byte*)pthis + 4));
			*(int*)((byte*)pthis + 4) = -1;
			*(int*)((byte*)pthis + 8) = -1;
			*(sbyte*)pthis = 0;
		}
		*(sbyte*)pthis = 0;
		*(int*)((byte*)pthis + 8) = (int)Module1.CreateFileA(Module1.GetStorageText((Storage*)device), 1073741824u, 3u, null, 3u, 0u, null);
		// The error is read right after the call and kept at offset 80, even when it is 0.
		uint lastError = Module1.GetLastError();
		*(int*)((byte*)pthis + 80) = (int)lastError;
		bool result;
		if (lastError != 0u)
		{
			result = false;
		}
		else
		{
			*(int*)((byte*)pthis + 4) = (int)Module1.CreateFileA(Module1.GetStorageText((Storage*)device), 2147483648u, 3u, null, 3u, 0u, null);
			uint lastError2 = Module1.GetLastError();
			*(int*)((byte*)pthis + 80) = (int)lastError2;
			// The open flag is set only when the second open also reports 0.
			sbyte b = (sbyte)((lastError2 == 0u) ? 1 : 0);
			*(sbyte*)pthis = b;
			if (b == 0)
			{
				Module1.CloseHandle((void*)*(int*)((byte*)pthis + 8));
				*(int*)((byte*)pthis + 8) = -1;
			}
			result = b != 0;
		}
		return result;
	}
	
	
	internal unsafe static Device** FillDevicePointers(std.DeviceVector* pthis, Device** _Ptr, uint _Count, Device** _Val)
	{
		// Stores the pointer at _Val into each of _Count 4-byte slots. It returns the slot past
		// the last one, or _Ptr for a count of 0.
		Device** ptr = _Ptr;
		uint num = _Count;
		if (0u < _Count)
		{
			do
			{
				*(int*)ptr = *(int*)_Val;
				num -= 1u;
				ptr = (Device**)((byte*)ptr + 4);
			}
			while (num > 0u);
		}
		return (Device**)((byte*)_Ptr + (int)(_Count * 4u));
	}
	
	
	internal unsafe static void FreeDevicePointers(OwnerSlot* pthis, Device** _Ptr, uint count)
	{
		// The count is ignored, and the whole pointer buffer is deleted.
		Module1.delete(_Ptr);
	}
	
	
	internal unsafe static Device** CopyDevicePointers(std.DeviceVector* pthis, Device** _First, Device** _Last, Device** _Ptr)
	{
		// The byte distance shifted right by 2 gives the pointer count. Example: 8 bytes give 2
		// pointers, which are copied to _Ptr, and _Ptr plus 8 is returned.
		int num = (int)_Last - (int)_First >> 2;
		int num2 = num * 4;
		Device** end = (Device**)((byte*)_Ptr + num2);
		if (num > 0)
		{
			Module1.memmove_s(_Ptr, (uint)num2, _First, (uint)num2);
		}
		return end;
	}
}
