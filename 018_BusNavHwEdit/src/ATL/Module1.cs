/*
 * Provides native-interop helpers for a mixed native and managed module. Small value structs
 * forward their copy and destroy hooks to Module1 routines, and the CSafeGridDlg helpers read and
 * write native memory at fixed byte offsets. The rest runs module startup and shutdown.
 * LoadNativeModule raises the shared counter cym and runs gui. OnDomainUnload or
 * HandleLoadFailureCleanup lowers it, and whichever reaches zero calls gul. Failure text is kept
 * in a GCHandle slot through SetHandleMessage and read back when a load fails, while a lock
 * counted in cyz guards setup of the encoded 32-entry exit tables.
 */
using System;
using System.Diagnostics;
using System.Runtime.CompilerServices;
using System.Runtime.ConstrainedExecution;
using System.Runtime.InteropServices;
using System.Threading;
using ATL;
using CoreRuntime;
using Microsoft.VisualC;

/// <summary>
/// Eight-byte native value whose copy and destroy hooks only pass the raw pointers on to
/// Module1.dbj and Module1.dbk.
/// </summary>
[StructLayout(LayoutKind.Sequential, Size = 8)]
[NativeCppClass]
[DebugInfoInPDB]
[MiscellaneousBits(65)]
internal struct T_PROJECT_FILE_TWINSIGNAL
{
    [SpecialName]
    public static unsafe void CopyConstructTwinSignal(T_PROJECT_FILE_TWINSIGNAL* target, T_PROJECT_FILE_TWINSIGNAL* source)
    {
        Module1.dbj(target, source);
    }

    [SpecialName]
    public static unsafe void RunTwinSignalDestructor(T_PROJECT_FILE_TWINSIGNAL* target)
    {
        Module1.dbk(target);
    }
}

internal partial class Module1
{
    /// <summary>
    /// Allocates two bytes per character plus two for the terminator, so "abc" takes 3*2+2 = 8
    /// bytes; a null input or a failed allocation returns null, and the result belongs to
    /// CoTaskMemFree.
    /// </summary>
    internal static unsafe char* CoTaskMemAllocW2W(char* szStr)
    {
        char* result = null;
        if (szStr != null)
        {
            result = (char*)CoTaskMemAlloc(wcslen(szStr) * 2u + 2u);
            if (result != null)
            {
                wcscpy(result, szStr);
            }
        }
        return result;
    }

    internal static unsafe void CoTaskMemFreeChecked(void* pv)
    {
        if (pv != null)
        {
            CoTaskMemFree(pv);
        }
    }

    internal static unsafe CRuntimeClass* GetRuntimeClass()
    {
        return gzw();
    }

    internal static unsafe void DoDataExchange(CSafeGridDlg* pThis, CDataExchange* pDX)
    {
        // Binds the dialog item with ID 1 to the CWnd member stored 140 bytes into the dialog
        // object, so this offset must match the dialog's native layout.
        DDX_Control(pDX, 1, (CWnd*)((byte*)pThis + 140));
    }

    internal static unsafe AFX_MSGMAP* GetMessageMap(CSafeGridDlg* pThis)
    {
        return gst();
    }

    /// <summary>
    /// MINMAXINFO keeps ptMinTrackSize at byte offsets 24 and 28, so these writes set the smallest
    /// size the user can drag the window to: 540 by 340 pixels.
    /// </summary>
    internal static unsafe void SetMinMaxInfo(CSafeGridDlg* pThis, tagMINMAXINFO* lpMMI)
    {
        *(int*)((byte*)lpMMI + 24) = 540;
        *(int*)((byte*)lpMMI + 28) = 340;
    }

    internal static unsafe void ReleaseComBase(ComBase* pThis)
    {
        gtc((ComBaseImpl*)pThis);
    }

    internal static unsafe void DestroyDialogBase(CSafeGridDlg* pThis)
    {
        gzn((CDialog*)pThis);
    }

    internal static unsafe void ClearDialogState(CSafeGridDlg* pThis)
    {
    }

    internal static unsafe int CreateDialogFromResource(CDialog* pThis, uint nIDTemplate, CWnd* pParentWnd)
    {
        return gte(pThis, unchecked((ushort)nIDTemplate), pParentWnd);
    }

    /// <summary>
    /// RECT stores left, top, right and bottom at offsets 0, 4, 8 and 12, but the move call takes a
    /// width and height; a rect of (10, 20, 110, 70) becomes position (10, 20) with size 100 by 50.
    /// </summary>
    internal static unsafe void MoveWindowFromRect(CWnd* pThis, tagRECT* lpRect, int bRepaint)
    {
        int top = *(int*)((byte*)lpRect + 4);
        int left = *(int*)lpRect;
        gtf(pThis, left, top, *(int*)((byte*)lpRect + 8) - left, *(int*)((byte*)lpRect + 12) - top, bRepaint);
    }

    /// <summary>
    /// The first int records whether the module is a DLL and the second holds the instance handle;
    /// ShutdownPostDllMain reads both back. InternalDllMain gets reason 1 (process attach) only for
    /// a DLL.
    /// </summary>
    internal static unsafe PostDllMain* InitPostDllMain(PostDllMain* pThis)
    {
        *(int*)pThis = 0;
        *(int*)pThis = AfxIsModuleDll();
        HINSTANCE__* instanceHandle = AfxGetInstanceHandleHelper();
        *(int*)((byte*)pThis + 4) = (int)instanceHandle;
        if (*(int*)pThis != 0)
        {
            InternalDllMain(instanceHandle, 1u, null);
        }
        return pThis;
    }

    /// <summary>
    /// Mirrors InitPostDllMain with reason 0 (process detach), using the handle saved at offset 4;
    /// it does nothing when the module was not a DLL.
    /// </summary>
    internal static unsafe void ShutdownPostDllMain(PostDllMain* pThis)
    {
        if (*(int*)pThis != 0)
        {
            InternalDllMain((HINSTANCE__*)(*(int*)((byte*)pThis + 4)), 0u, null);
        }
    }

    internal static unsafe PostRawDllMain* RunRawDllMain(PostRawDllMain* pThis)
    {
        RawDllMain(null, 1u, null);
        return pThis;
    }

    /// <summary>
    /// Runs RawDllMain's attach step now and registers RawDllMainExit through _atexit_m, so the
    /// matching call with reason 0 runs at exit.
    /// </summary>
    internal static unsafe void RegisterRawDllMainExit()
    {
        RawDllMain(null, 1u, null);
        _atexit_m(&RawDllMainExit);
    }

    internal static unsafe void RawDllMainExit()
    {
        RawDllMain(null, 0u, null);
    }

    /// <summary>
    /// Returns false only when the DLL-main reason is 0 or 1 and the vcclrit reason is still the
    /// uint.MaxValue marker; an unset DLL-main reason or any vcclrit reason returns true.
    /// </summary>
    internal static bool IsNativeStartupPending()
    {
        if (__native_dllmain_reason == uint.MaxValue)
        {
            return true;
        }
        if (__native_vcclrit_reason != uint.MaxValue)
        {
            return true;
        }
        return __native_dllmain_reason != 1u && __native_dllmain_reason != 0u;
    }

    internal static unsafe int KeepAliveCookie(void* cookie)
    {
        GC.KeepAlive(int.MaxValue);
        return 0;
    }

    internal static bool ShouldRunNativeStartup()
    {
        return (gtr() && !cyj) || (gts() && !cyl && __native_startup_state == __enative_startup_state.__uninitialized);
    }

    internal static void ResetExitPending()
    {
        cyb = 0;
    }

    internal static void ResetExitRegistered()
    {
        cxr = 0;
    }

    internal static void ClearUnloadFlag()
    {
        cxw = false;
    }

    internal static void ResetCyeState()
    {
        cye = CoreRuntime.Progress.State.not_started;
    }

    internal static void ResetCxzState()
    {
        cxz = CoreRuntime.Progress.State.not_started;
    }

    internal static void ResetCyhState()
    {
        cyh = CoreRuntime.Progress.State.not_started;
    }

    internal static void ResetCxuState()
    {
        cxu = CoreRuntime.Progress.State.not_started;
    }

    internal static unsafe void ReportDefaultAppDomainFailure(LanguageSupport* pThis)
    {
        // The message goes into the handle slot before gtu runs, so if gtu throws, a later
        // GetHandleMessage reads text that names this stage.
        SetHandleMessage((NativeHandle*)pThis, "The C++ module failed to load while attempting to initialize the default appdomain.\n");
        gtu();
    }

    [DebuggerStepThrough]
    internal static unsafe void ReportUnloadRegistrationFailure(LanguageSupport* pThis)
    {
        SetHandleMessage((NativeHandle*)pThis, "The C++ module failed to load during registration for the unload events.\n");
        haa(new EventHandler(OnDomainUnload));
    }

    internal static void RunAppExitCallback()
    {
        _app_exit_callback();
    }

    /// <summary>
    /// Clears cyj and cyl after the exit callback. _cexit runs, and the startup state returns to
    /// uninitialized, only while cyp is set, and clearing cyp makes a second call skip that step.
    /// </summary>
    internal static unsafe int CleanupNativeExit(void* cookie)
    {
        _exit_callback();
        cyj = false;
        if (cyp)
        {
            _cexit();
            __native_startup_state = __enative_startup_state.__uninitialized;
            cyp = false;
        }
        cyl = false;
        return 0;
    }

    [ReliabilityContract(Consistency.WillNotCorruptState, Cer.Success)]
    [PrePrepareMethod]
    internal static void OnDomainUnload(object source, EventArgs arguments)
    {
        // The Exchange lets only the first unload with cyb set go on, so repeated events never
        // rerun the exit callbacks; whichever path brings cym to zero also calls gul.
        if (cyb != 0 && Interlocked.Exchange(ref cxr, 1) == 0)
        {
            bool flag = Interlocked.Decrement(ref cym) == 0;
            _app_exit_callback();
            if (flag)
            {
                gul();
            }
        }
    }

    [ReliabilityContract(Consistency.WillNotCorruptState, Cer.Success)]
    [DebuggerStepThrough]
    internal static unsafe void HandleLoadFailureCleanup(LanguageSupport* pThis, Exception innerException)
    {
        try
        {
            // Undoes the cym increment made by LoadNativeModule. An exception thrown during this
            // cleanup goes to gzz together with the original load failure instead of escaping.
            bool flag = Interlocked.Decrement(ref cym) == 0;
            RunAppExitCallback();
            if (flag)
            {
                gul();
            }
        }
        catch (Exception innerException2)
        {
            gzz(innerException, innerException2);
        }
        catch
        {
            gzz(innerException, null);
        }
    }

    [DebuggerStepThrough]
    [ReliabilityContract(Consistency.WillNotCorruptState, Cer.Success)]
    internal static unsafe void LoadNativeModule(LanguageSupport* pThis)
    {
        bool flag = false;
        RuntimeHelpers.PrepareConstrainedRegions();
        try
        {
            // A generic message is stored first, so a failure in gui that sets no more specific
            // text is still reported with one.
            SetHandleMessage((NativeHandle*)pThis, "The C++ module failed to load.\n");
            RuntimeHelpers.PrepareConstrainedRegions();
            // The increment and the flag sit in a finally inside a constrained region, so an
            // asynchronous abort cannot separate them; the catch blocks rely on the flag to undo
            // the increment only when it happened.
            try
            {
            }
            finally
            {
                Interlocked.Increment(ref cym);
                flag = true;
            }
            gui(pThis);
        }
        catch (Exception innerException)
        {
            if (flag)
            {
                HandleLoadFailureCleanup(pThis, innerException);
            }
            gzx(GetHandleMessage((NativeHandle*)pThis), innerException);
        }
        catch
        {
            if (flag)
            {
                HandleLoadFailureCleanup(pThis, null);
            }
            gzx(GetHandleMessage((NativeHandle*)pThis), (Exception)null);
        }
    }

    internal static unsafe LanguageSupport* InitHandleSlot(LanguageSupport* pThis)
    {
        AllocGcHandle((NativeHandle*)pThis);
        return pThis;
    }

    internal static unsafe void FreeHandleSlot(LanguageSupport* pThis)
    {
        FreeGcHandle((NativeHandle*)pThis);
    }

    [DebuggerStepThrough]
    internal static unsafe NativeHandle* AllocGcHandle(NativeHandle* pThis)
    {
        // The handle starts with a null target, and its value is stored as an int in the first
        // four bytes of the slot. SetHandleMessage and GetHandleMessage need this to have run, and
        // FreeGcHandle zeroes the slot afterwards.
        IntPtr intPtr = (IntPtr)GCHandle.Alloc(null);
        *(int*)pThis = (int)intPtr.ToPointer();
        return pThis;
    }

    [DebuggerStepThrough]
    internal static unsafe void FreeGcHandle(NativeHandle* pThis)
    {
        IntPtr intPtr = new IntPtr(*(int*)pThis);
        GCHandle gCHandle = (GCHandle)intPtr;
        gCHandle.Free();
        *(int*)pThis = 0;
    }

    [DebuggerStepThrough]
    internal static unsafe NativeHandle* SetHandleMessage(NativeHandle* pThis, string val)
    {
        IntPtr intPtr = new IntPtr(*(int*)pThis);
        GCHandle gCHandle = (GCHandle)intPtr;
        gCHandle.Target = val;
        return pThis;
    }

    internal static unsafe string GetHandleMessage(NativeHandle* pThis)
    {
        IntPtr intPtr = new IntPtr(*(int*)pThis);
        GCHandle gCHandle = (GCHandle)intPtr;
        return (string)gCHandle.Target;
    }

    [DebuggerStepThrough]
    internal static unsafe ValueType GetLockHandle()
    {
        // cyy holds a raw GCHandle value; without one the method returns null instead of a handle.
        if (cyy != null)
        {
            IntPtr intPtr = new IntPtr(cyy);
            return GCHandle.FromIntPtr(intPtr);
        }
        return null;
    }

    [DebuggerStepThrough]
    internal static bool HasLockObject()
    {
        return (guy() == null) ? false : true;
    }

    [DebuggerStepThrough]
    internal static unsafe void AddLockUser()
    {
        // The first caller creates the lock object and resets the user count. Each call adds one
        // user, which RemoveLockUser removes; the lock is released when the count reaches
        // zero.
        if (!HasLockObject())
        {
            object obj = new object();
            cyy = null;
            gux(obj);
            cyz = 0;
        }
        cyz++;
    }

    [DebuggerStepThrough]
    internal static bool TryEnterLock()
    {
        // TryEnterLock and TryExitLock both return false and do nothing when no lock object
        // exists, so an exit should follow only an enter that returned true.
        bool result = false;
        if (HasLockObject())
        {
            Monitor.Enter(guy());
            result = true;
        }
        return result;
    }

    [DebuggerStepThrough]
    internal static bool TryExitLock()
    {
        bool result = false;
        if (HasLockObject())
        {
            Monitor.Exit(guy());
            result = true;
        }
        return result;
    }

    [DebuggerStepThrough]
    internal static bool EnsureAndCheckLock()
    {
        AddLockUser();
        return HasLockObject();
    }

    [DebuggerStepThrough]
    internal static void RemoveLockUser()
    {
        // guz runs when the last user counted by AddLockUser leaves, so each AddLockUser pairs
        // with exactly one RemoveLockUser.
        cyz--;
        if (cyz == 0)
        {
            guz();
        }
    }

    [DebuggerStepThrough]
    internal static unsafe int _initatexit_m()
    {
        bool flag = true;
        int num = 0;
        // 128 bytes hold 32 four-byte entries, the capacity kept in cyv. The table pointer is
        // stored encoded, and a begin equal to the end marks an empty list; the method returns 0
        // when no lock object is available.
        if (EnsureAndCheckLock() == flag)
        {
            void* value = (Marshal.AllocHGlobal(128).ToPointer());
            cyw = (delegate*<void>*)_encode_pointer(value);
            cyx = cyw;
            cyv = 32u;
            num = 1;
        }
        return num;
    }

    [DebuggerStepThrough]
    internal static unsafe int _initatexit_app_domain()
    {
        // Same 32-entry setup as _initatexit_m but for the per-appdomain list, except that it
        // returns 1 even when the lock check fails and nothing is allocated.
        if (EnsureAndCheckLock() == true)
        {
            IntPtr intPtr = Marshal.AllocHGlobal(128);
            __onexitbegin_app_domain = (delegate*<void>*)_encode_pointer(intPtr.ToPointer());
            __onexitend_app_domain = __onexitbegin_app_domain;
            __exit_list_size_app_domain = 32u;
        }
        return 1;
    }

    [DebuggerStepThrough]
    internal static ModuleHandle GetThisModuleHandle()
    {
        return typeof(ThisModule).Module.ModuleHandle;
    }

    [DebuggerStepThrough]
    internal static unsafe delegate*<void*> ResolveFunctionPointer(delegate*<void*> methodToken)
    {
        ModuleHandle moduleHandle = GetThisModuleHandle();
        // The incoming pointer value is treated as a metadata method token of this module,
        // resolved to a method handle, and its native entry point is returned.
        RuntimeMethodHandle methodHandle = moduleHandle.ResolveMethodHandle((int)methodToken);
        IntPtr functionPointer = methodHandle.GetFunctionPointer();
        return (delegate*<void*>)functionPointer.ToPointer();
    }
}

namespace ATL
{
    /// <summary>
    /// Four-byte native value whose copy and destroy hooks forward to Module1.gvu and Module1.gyd.
    /// </summary>
    [NativeCppClass]
    [MiscellaneousBits(64)]
    [DebugInfoInPDB]
    [StructLayout(LayoutKind.Sequential, Size = 4)]
    public struct CopyableHandle
    {
        [SpecialName]
        public static unsafe void CopyConstructString(CopyableHandle* target, CopyableHandle* source)
        {
            Module1.gvu(target, source);
        }

        [SpecialName]
        public static unsafe void RunStringDestructor(CopyableHandle* target)
        {
            Module1.gyd(target);
        }
    }
}

[StructLayout(LayoutKind.Sequential, Size = 4)]
[MiscellaneousBits(64)]
[DebugInfoInPDB]
[NativeCppClass]
internal struct OwnedIntHandle
{
    /// <summary>
    /// Copies the raw four-byte value first and only then passes the target to drt, so drt sees the
    /// new value; release forwards to drp.
    /// </summary>
    [SpecialName]
    public static unsafe void CopyAssignOwnedHandle(OwnedIntHandle* target, OwnedIntHandle* source)
    {
        *(int*)target = *(int*)source;
        Module1.drt(target);
    }

    [SpecialName]
    public static unsafe void ReleaseOwnedHandle(OwnedIntHandle* target)
    {
        Module1.drp(target);
    }
}

[NativeCppClass]
[MiscellaneousBits(64)]
[DebugInfoInPDB]
[StructLayout(LayoutKind.Sequential, Size = 4)]
internal struct CountedIntHandle
{
    /// <summary>
    /// Same copy-then-call order as OwnedIntHandle, with dwa after the copy and drr on release.
    /// </summary>
    [SpecialName]
    public static unsafe void CopyAssignCountedHandle(CountedIntHandle* target, CountedIntHandle* source)
    {
        *(int*)target = *(int*)source;
        Module1.dwa(target);
    }

    [SpecialName]
    public static unsafe void ReleaseCountedHandle(CountedIntHandle* target)
    {
        Module1.drr(target);
    }
}
