/*
 * Exercises Module1's module lifecycle directly: each test writes its static fields, calls load,
 * unload, exit-list or device routines, and asserts on the fields afterwards. The tests share and
 * rewrite statics such as Initialized, DomainCount and the lock reference count, so parallel
 * execution is disabled for the assembly and each test sets up the state it relies on. Device
 * checks use Files.OpenCount to count this process's descriptors open on a temporary file.
 */
using System;
using System.IO;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public unsafe class ModuleTests
{
	[Fact]
	public void ModuleLoadRunsTheInitializersAndReportsAFailedStage()
	{
		// Record the event id so the test can show that InitializeModule assigned a new one.
		int before = Module1.wxEVT_SCREEN_PROGRAM;
		// Seed ExitStarted and Loaded with the opposite of their expected values, so the
		// assertions prove the initializers reset them.
		Module1.ExitStarted = 1;
		Module1.Loaded = true;
		int block;
		// The local int block supplies the storage for the object, so cliMain points into this
		// stack frame and must not outlive the test.
		CrtImplementationDetails.LanguageSupport* cliMain = Module1.ConstructLanguageSupport((CrtImplementationDetails.LanguageSupport*)&block);
		Module1.InitializeModule(cliMain);
		Assert.NotEqual(before, Module1.wxEVT_SCREEN_PROGRAM);
		Assert.Equal(0, Module1.ExitStarted);
		Assert.False(Module1.Loaded);
		Assert.Equal(1, Module1.Initialized);
		Assert.Equal("The C++ module failed to load during registration for the unload events.\n", Module1.GetHandleMessage((HandleBlock*)cliMain));

		int references = Module1.DomainCount;
		// A dllmain reason of 1 makes the next load throw, and the unchanged DomainCount shows the
		// failed load kept no domain reference.
		Module1.__native_dllmain_reason = 1;
		try
		{
			Exception failure = Assert.Throws<InvalidOperationException>(() => Module1.InitializeModule(cliMain));
			Assert.Equal("The C++ module failed to load.\n", failure.Message);
			Assert.Equal(references, Module1.DomainCount);
		}
		finally
		{
			// Reset in finally so a failed assertion cannot leave later tests loading with reason
			// 1.
			Module1.__native_dllmain_reason = uint.MaxValue;
			Module1.DestroyLanguageSupport(cliMain);
		}
	}

	[Fact]
	public void ModuleUnloadRunsOnceAndTheLastReferenceCleansUp()
	{
		// With Initialized at 0, unloading leaves DomainCount at 1.
		Module1.Initialized = 0;
		Module1.DomainCount = 1;
		Module1.OnDomainUnload(null, EventArgs.Empty);
		Assert.Equal(1, Module1.DomainCount);

		Module1.Initialized = 1;
		Module1.ExitStarted = 0;
		Module1.InitializedPerProcess = true;
		Module1.OnDomainUnload(null, EventArgs.Empty);
		Assert.Equal(0, Module1.DomainCount);
		Assert.Equal(1, Module1.ExitStarted);
		Assert.False(Module1.InitializedPerProcess);
		// A repeated unload after ExitStarted became 1 leaves DomainCount at 0 rather than
		// decrementing again.
		Module1.OnDomainUnload(null, EventArgs.Empty);
		Assert.Equal(0, Module1.DomainCount);

		Module1.__native_startup_state = __enative_startup_state.__initialized;
		// Cleanup resets the startup state only when CRuntimeStarted is true, and it clears that
		// flag.
		Module1.CRuntimeStarted = false;
		Module1.OnProcessExitCleanup(null);
		Assert.Equal(__enative_startup_state.__initialized, Module1.__native_startup_state);
		Module1.CRuntimeStarted = true;
		Module1.OnProcessExitCleanup(null);
		Assert.Equal(__enative_startup_state.__uninitialized, Module1.__native_startup_state);
		Assert.False(Module1.CRuntimeStarted);
	}

	[Fact]
	public void ExitListsHoldTheLockUntilTheyAreFreed()
	{
		// Start from a freed lock and zero references; both fresh exit lists then hold 32 slots
		// with begin equal to end.
		Module1.FreeLockObject();
		Module1.LockReferenceCount = 0;
		Assert.Equal(1, Module1._initatexit_m());
		Assert.Equal(1, Module1._initatexit_app_domain());
		Assert.Equal(32u, Module1.__exit_list_size);
		Assert.Equal(32u, Module1.__exit_list_size_app_domain);
		Assert.True(Module1.__onexitbegin_m != null && Module1.__onexitbegin_m == Module1.__onexitend_m);
		Module1.AddLockReference();
		Assert.True(Module1.EnterLock());
		Assert.True(Module1.ExitLock());
		Module1.ReleaseLockReference();
		// The lock survives _exit_callback, and only _app_exit_callback drops the last reference
		// and frees it, after which EnterLock fails.
		Module1._exit_callback();
		Assert.True(Module1.IsLockCreated());
		Module1._app_exit_callback();
		Assert.Equal(0, Module1.LockReferenceCount);
		Assert.False(Module1.IsLockCreated());
		Assert.False(Module1.EnterLock());
	}

	[Fact]
	public void DeviceHandlesOpenOnAFileAndCloseOnce()
	{
		// A successful open holds two descriptors on the file, and closing twice releases both and
		// leaves the handle fields at -1.
		string path = Path.GetTempFileName();
		byte* transfer = stackalloc byte[84];
		usb_phx.Device device;
		Module1.InitDevice(&device, (sbyte*)System.Runtime.InteropServices.Marshal.StringToHGlobalAnsi(path));
		Assert.True(Module1.OpenDevice((usb_phx.Transfer*)transfer, &device));
		Assert.Equal(0, *(int*)(transfer + 80));
		Assert.Equal(2, Files.OpenCount(path));
		Module1.CloseTimerHandles((USBTimerDevice*)transfer);
		Module1.CloseTimerHandles((USBTimerDevice*)transfer);
		Assert.Equal(0, Files.OpenCount(path));
		Assert.Equal(-1, *(int*)(transfer + 4));
		Assert.Equal(-1, *(int*)(transfer + 8));

		File.Delete(path);
		Assert.False(Module1.OpenDevice((usb_phx.Transfer*)transfer, &device));
		Assert.Equal(2, *(int*)(transfer + 80));
		Assert.Equal(0, *transfer);
	}
}
