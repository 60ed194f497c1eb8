// Stand-in for the C runtime's part of a mixed-mode C++ module: the heap (new, delete, free),
// memmove_s, pointer encoding, and the module start-up and shut-down state that Module1.cs drives.
using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace CrtImplementationDetails
{
	[NativeCppClass] [StructLayout(LayoutKind.Sequential, Size = 4)] internal unsafe struct LanguageSupport { }
	[NativeCppClass] internal unsafe struct ThisModule { }
	[NativeCppClass] internal unsafe struct Progress
	{
		internal enum State { Unknown }
	}
}

internal enum __enative_startup_state { __uninitialized, __initializing, __initialized }

[NativeCppClass] internal unsafe struct HINSTANCE__ { }

internal partial class Module1
{
	internal static bool InitializedPerProcess, InitializedNative, CRuntimeStarted, Loaded;
	internal static int Initialized, ExitStarted, DomainCount, LockReferenceCount;
	internal static CrtImplementationDetails.Progress.State SecondState, FirstState, ThirdState, FourthState;
	internal unsafe static void* LockHandle;
	internal static uint __exit_list_size;
	internal unsafe static void* __onexitbegin_m, __onexitend_m, __onexitbegin_app_domain, __onexitend_app_domain;
	internal static uint __exit_list_size_app_domain;
	internal static uint __native_dllmain_reason = uint.MaxValue, __native_vcclrit_reason = uint.MaxValue;
	internal static __enative_startup_state __native_startup_state;
	private static readonly int pointerCookie = Environment.TickCount | 1;

	/// <summary>
	/// operator new: the C heap, so that free and delete release what it gives.
	/// </summary>
	internal unsafe static void* @new(uint size)
	{
		return Marshal.AllocHGlobal((int)size).ToPointer();
	}

	public static unsafe partial void delete(void* pointer)
	{
		Module1.free(pointer);
	}

	internal unsafe static void free(void* pointer)
	{
		if (pointer != null)
		{
			Marshal.FreeHGlobal(new IntPtr(pointer));
		}
	}

	/// <summary>
	/// Copies as if through a temporary buffer, so the ranges may overlap. Returns EINVAL for a null
	/// pointer and ERANGE when count is larger than the destination.
	/// </summary>
	public static unsafe partial int memmove_s(void* destination, uint destinationSize, void* source, uint count)
	{
		if (count == 0u)
		{
			return 0;
		}
		if (destination == null || source == null)
		{
			return 22;
		}
		if (count > destinationSize)
		{
			return 34;
		}
		byte[] copy = new byte[count];
		Marshal.Copy(new IntPtr(source), copy, 0, (int)count);
		Marshal.Copy(copy, 0, new IntPtr(destination), (int)count);
		return 0;
	}

	internal unsafe static void* _encode_pointer(void* pointer)
	{
		return (void*)((int)pointer ^ Module1.pointerCookie);
	}

	internal unsafe static void* _decode_pointer(void* pointer)
	{
		return Module1._encode_pointer(pointer);
	}

	internal static void _invalid_parameter_noinfo()
	{
		throw new ArgumentException("Invalid parameter passed to a C runtime function.");
	}

	/// <summary>
	/// The module has per-process initializers.
	/// </summary>
	internal static bool HasPerProcessInitializers()
	{
		return true;
	}

	/// <summary>
	/// The module has native initializers.
	/// </summary>
	internal static bool HasNativeInitializers()
	{
		return true;
	}

	/// <summary>
	/// Default-domain initialization: the per-process and native stages run once each.
	/// </summary>
	internal unsafe static void RunDefaultDomainInitializers()
	{
		while (Module1.IsInitializationPending())
		{
			Module1.DoNothing(null);
			if (!Module1.InitializedPerProcess)
			{
				Module1.InitializedPerProcess = true;
			}
			else
			{
				Module1.__native_startup_state = __enative_startup_state.__initialized;
				Module1.InitializedNative = true;
				Module1.CRuntimeStarted = true;
			}
		}
	}

	internal unsafe static void InitializeLanguageSupport(CrtImplementationDetails.LanguageSupport* cliMain)
	{
		if (!Module1.IsSafeForManagedCode())
		{
			throw new InvalidOperationException("Managed code cannot run while the loader lock is held.");
		}
		Module1.InitializeDefaultDomain(cliMain);
		Module1._initatexit_m();
		Module1._initatexit_app_domain();
		foreach (Action initializer in new Action[] { Module1.RegisterScreenProgramEvent, Module1.ResetInitialized, Module1.ResetExitStarted, Module1.ResetLoaded, Module1.ResetFirstState, Module1.ResetSecondState, Module1.ResetThirdState, Module1.ResetFourthState })
		{
			((delegate*<void>)Module1.ResolveMethodPointer((delegate*<void*>)initializer.Method.MetadataToken))();
		}
		Module1.RegisterUnloadEvents(cliMain);
		Module1.Initialized = 1;
	}

	internal unsafe static void UninitializeModule()
	{
		Module1.OnProcessExitCleanup(null);
	}

	internal unsafe static void SetLockObject(object lockObject)
	{
		Module1.LockHandle = GCHandle.ToIntPtr(GCHandle.Alloc(lockObject)).ToPointer();
	}

	internal static object GetLockObject()
	{
		object handle = Module1.GetLockHandle();
		return handle == null ? null : ((GCHandle)handle).Target;
	}

	internal unsafe static void FreeLockObject()
	{
		object handle = Module1.GetLockHandle();
		if (handle != null)
		{
			((GCHandle)handle).Free();
			Module1.LockHandle = null;
		}
	}

	internal static void ThrowModuleLoadException(string message, Exception innerException)
	{
		throw new InvalidOperationException(message, innerException);
	}

	internal static void ThrowNestedModuleLoadException(Exception innerException, Exception nestedException)
	{
		throw new InvalidOperationException(innerException == null ? null : innerException.Message, nestedException);
	}

	internal static void RegisterUnloadHandler(EventHandler handler)
	{
		AppDomain.CurrentDomain.DomainUnload += handler;
		AppDomain.CurrentDomain.ProcessExit += handler;
	}

	internal unsafe static void _app_exit_callback()
	{
		Module1.RunExitList(ref Module1.__onexitbegin_app_domain, ref Module1.__onexitend_app_domain);
	}

	internal unsafe static void _exit_callback()
	{
		Module1.RunExitList(ref Module1.__onexitbegin_m, ref Module1.__onexitend_m);
	}

	/// <summary>
	/// Calls the encoded entries last registered first, frees the list and drops the lock reference
	/// that its _initatexit call took.
	/// </summary>
	private unsafe static void RunExitList(ref void* begin, ref void* end)
	{
		void** first = (void**)Module1._decode_pointer(begin);
		void** last = (void**)Module1._decode_pointer(end);
		if (begin != null)
		{
			while (last != first)
			{
				((delegate*<void>)Module1._decode_pointer(*--last))();
			}
			Marshal.FreeHGlobal(new IntPtr(first));
			begin = end = null;
			Module1.ReleaseLockReference();
		}
	}

	internal static void _cexit()
	{
		Console.Out.Flush();
	}
}
