/*
 * Lets managed code reach native frame, application and ATL holder structures by reading and
 * writing fields at fixed byte offsets through raw pointers. Managed objects (the simulation, the
 * library manager, delegate proxies, controls) are kept alive through GCHandles whose handle
 * values are stored as 32-bit ints inside those native structures, so each handle slot must be
 * allocated before a Set or Get on it and freed at most once. The ATL-style holder helpers each
 * treat their struct as a single 32-bit pointer that they zero, read, reinterpret or compare. The
 * frame helpers forward messages and commands to base-class routines, track preview, timer and
 * active flags in the frame's own bytes, and edit toolbar button lists, while the collection
 * helpers index arrays laid out as a data pointer at offset 4 and a count at offset 8.
 */
using System;
using System.Runtime.InteropServices;

internal partial class Module1
{
    /// <summary>
    /// Turns a Win32 error code into an HRESULT; for example 5 becomes 0x80070005, which is
    /// -2147024891 as an int.
    /// </summary>
    internal static int ErrorToHResult(uint nError)
    {
        uint num;
        // Zero stays zero (success), and values with the top bit set already look like HRESULTs,
        // so both pass through unchanged.
        if ((int)nError <= 0)
        {
            num = nError;
        }
        else
        {
            // Keeps only the low 16 bits and ORs in the failure bit and the Win32 facility, so any
            // bits above bit 15 are lost.
            num = (nError & 65535) | 2147942400U;
        }
        return (int)num;
    }

    /// <summary>
    /// Ignores both arguments and always reports the same negative HRESULT, so any caller sees a
    /// failure.
    /// </summary>
    internal static unsafe int UnsupportedParseResult(ATL.CRegParser* pThis, uint chCurrent)
    {
        return -2147352567;
    }

    /// <summary>
    /// Returns 1 only for tab (9), line feed (10), carriage return (13) and space (32), and 0 for
    /// every other character.
    /// </summary>
    internal static unsafe int IsRegistrySpace(ATL.CRegParser* pThis, sbyte ch)
    {
        int result;
        if (ch != 9 && ch != 10 && ch != 13 && ch != 32)
        {
            result = 0;
        }
        else
        {
            result = 1;
        }
        return result;
    }

    internal static unsafe sbyte* GetBufferPointer(ATL.NativePointerBox* pThis)
    {
        // The struct's first 32-bit field is read and handed back as the buffer address.
        return (sbyte*)(*(int*)pThis);
    }

    internal static unsafe int RegisterModuleResource(ATL.CComModule* pThis, uint nResID, int bRegister, ATL._ATL_REGMAP_ENTRY* pMapEntries)
    {
        // The module pointer is passed unchanged as an ATL.CAtlModule pointer, and grd's result is
        // returned as is.
        return grd((ATL.CAtlModule*)pThis, nResID, bRegister, pMapEntries);
    }

    internal static unsafe void NoOpDispose(ATL.ObjectRootHolder* pThis)
    {
    }

    /// <summary>
    /// Only the first 32-bit field is zeroed; the pointer is returned so the call can be chained.
    /// </summary>
    internal static unsafe ATL.CComObjectRootBase* ResetRootBase(ATL.CComObjectRootBase* pThis)
    {
        *(int*)pThis = 0;
        return pThis;
    }

    internal static unsafe void FinalReleaseRootBase(ATL.CComObjectRootBase* pThis)
    {
    }

    internal static unsafe ATL.ObjectRootHolder* ResetObject(ATL.ObjectRootHolder* pThis)
    {
        *(int*)pThis = 0;
        return pThis;
    }

    /// <summary>
    /// Does nothing unless the IUtility service exists and has a Simulation object.
    /// </summary>
    internal static unsafe void ConnectSimulationEvents(CElvazoApp* pThis)
    {
        Syritia.Utilities.IUtility iutility = Syritia.ST.AFIntegration.AFHost.GetService(typeof(Syritia.Utilities.IUtility)) as Syritia.Utilities.IUtility;
        if (iutility != null && iutility.Simulation != null)
        {
            // The GCHandle value stored at offset 392 of the app must already be allocated,
            // because casting a zero IntPtr to GCHandle throws.
            IntPtr value = new IntPtr(*(int*)((byte*)pThis + 392));
            GCHandle value2 = (GCHandle)value;
            value2.Target = iutility.Simulation;
            // Reads the simulation back through the same handle; the cast throws if Simulation
            // does not implement IEasySim.
            Syritia.Utilities.IEasySim easySim = (Syritia.Utilities.IEasySim)((GCHandle)new IntPtr(*(int*)((byte*)pThis + 392))).Target;
            // The proxy factory at offset 468 supplies a lazily created proxy bound to this app;
            // each call adds one more UnexpectedStop subscription.
            easySim.UnexpectedStop += new EventHandler(GetOrCreateEasySimProxy((msclr.delegate_map.@internal.AppDelegateProxyFactory*)((byte*)pThis + 468), pThis).OnEasySimStopped);
        }
    }

    /// <summary>
    /// Calls Start only when ConnectSimulationEvents or SetSimulationHandle has put a simulation
    /// into the handle at offset 392; with a null target it returns without doing anything.
    /// </summary>
    internal static unsafe void StartSimulation(CElvazoApp* pThis)
    {
        if (((GCHandle)new IntPtr(*(int*)((byte*)pThis + 392))).Target != null)
        {
            ((Syritia.Utilities.IEasySim)((GCHandle)new IntPtr(*(int*)((byte*)pThis + 392))).Target).Start();
        }
    }

    /// <summary>
    /// Mirrors StartSimulation: Stop is called only when the handle at offset 392 holds a
    /// simulation.
    /// </summary>
    internal static unsafe void StopSimulation(CElvazoApp* pThis)
    {
        if (((GCHandle)new IntPtr(*(int*)((byte*)pThis + 392))).Target != null)
        {
            ((Syritia.Utilities.IEasySim)((GCHandle)new IntPtr(*(int*)((byte*)pThis + 392))).Target).Stop();
        }
    }

    /// <summary>
    /// Replaces the target of an already allocated handle; the previous target is dropped, not
    /// freed, and the handle itself stays the same.
    /// </summary>
    [System.Diagnostics.DebuggerStepThrough]
    internal static unsafe SimHandleHolder* SetSimulationHandle(SimHandleHolder* pThis, Syritia.Utilities.IEasySim t)
    {
        IntPtr value = new IntPtr(*(int*)pThis);
        GCHandle value2 = (GCHandle)value;
        value2.Target = t;
        return pThis;
    }

    /// <summary>
    /// Reads the handle value, so the slot must hold an allocated handle; this and
    /// ReadSimulationHandle return the same object.
    /// </summary>
    internal static unsafe Syritia.Utilities.IEasySim GetSimulationHandle(SimHandleHolder* pThis)
    {
        IntPtr value = new IntPtr(*(int*)pThis);
        GCHandle gchandle = (GCHandle)value;
        return (Syritia.Utilities.IEasySim)gchandle.Target;
    }

    internal static unsafe Syritia.Utilities.IEasySim ReadSimulationHandle(SimHandleHolder* pThis)
    {
        IntPtr value = new IntPtr(*(int*)pThis);
        GCHandle gchandle = (GCHandle)value;
        return (Syritia.Utilities.IEasySim)gchandle.Target;
    }

    /// <summary>
    /// The proxy is created on the first call, when the handle at offset 4 has no target; after
    /// that the stored proxy is returned and pNativeTarget is ignored.
    /// </summary>
    internal static unsafe CElvazoApp.delegate_proxy_type GetOrCreateEasySimProxy(msclr.delegate_map.@internal.AppDelegateProxyFactory* pThis, CElvazoApp* pNativeTarget)
    {
        if (((GCHandle)new IntPtr(*(int*)((byte*)pThis + 4))).Target == null)
        {
            CElvazoApp.delegate_proxy_type target = new CElvazoApp.delegate_proxy_type(pNativeTarget);
            GCHandle handle = (GCHandle)new IntPtr(*(int*)((byte*)pThis + 4));
            handle.Target = target;
        }
        return (CElvazoApp.delegate_proxy_type)((GCHandle)new IntPtr(*(int*)((byte*)pThis + 4))).Target;
    }

    /// <summary>
    /// Same pattern as SetSimulationHandle: the handle slot must already be allocated, and only its
    /// target changes.
    /// </summary>
    [System.Diagnostics.DebuggerStepThrough]
    internal static unsafe ProxyHandleHolder* SetDelegateProxy(ProxyHandleHolder* pThis, CElvazoApp.delegate_proxy_type t)
    {
        IntPtr value = new IntPtr(*(int*)pThis);
        GCHandle value2 = (GCHandle)value;
        value2.Target = t;
        return pThis;
    }

    /// <summary>
    /// Neither this nor GetMessageMap reads its argument; both just return the pointer from the
    /// routine they call.
    /// </summary>
    internal static unsafe CRuntimeClass* GetRuntimeClass2()
    {
        return keo();
    }

    internal static unsafe AFX_MSGMAP* GetMessageMap(CMainFrame* pThis)
    {
        return gyd();
    }

    /// <summary>
    /// The flag is stored in the frame's byte at offset 3048 before the toolbar manager pointer
    /// read from offset 272 is passed to hcx; both branches pass the same value as bPreviewMode.
    /// Always returns 0.
    /// </summary>
    internal static unsafe int SetPreviewMode(CMainFrame* pThis, [MarshalAs(UnmanagedType.U1)] bool bPreviewMode)
    {
        *(bool*)((byte*)pThis + 3048) = bPreviewMode;
        SECToolBarManager* ptr = (SECToolBarManager*)(*(int*)((byte*)pThis + 272));
        if (bPreviewMode)
        {
            hcx(pThis, ptr, true);
        }
        else
        {
            hcx(pThis, ptr, false);
        }
        return 0;
    }

    /// <summary>
    /// Copies the single byte stored by SetPreviewMode into the caller's bool.
    /// </summary>
    internal static unsafe int GetPreviewMode(CMainFrame* pThis, bool* pbPreviewMode)
    {
        *(sbyte*)pbPreviewMode = *(sbyte*)((byte*)pThis + 3048);
        return 0;
    }

    internal static unsafe int ForwardToFrameWindow(CMainFrame* pThis, uint wParam, int lParam)
    {
        // The frame pointer is reinterpreted as its SECMDIFrameWnd base, so this relies on that
        // base sitting at offset 0.
        return kek((SECMDIFrameWnd*)pThis, wParam, lParam);
    }

    internal static unsafe int ForwardUpdateLayout(CMainFrame* pThis, uint wParam, int lParam)
    {
        // wParam is ignored; only lParam reaches gyl, as the layout value.
        gyl(pThis, (uint)lParam);
        return 0;
    }

    /// <summary>
    /// Returns 1 to swallow a message and skips base handling in that case; otherwise returns
    /// whatever kej returns.
    /// </summary>
    internal static unsafe int PreTranslateMessage(CMainFrame* pThis, tagMSG* pMsg)
    {
        int result = 0;
        // Reads the message field at offset 4 of tagMSG; offset 8 below is wParam.
        int num = (int)(*(uint*)((byte*)pMsg + 4));
        if (num != 1774)
        {
            // WM_KEYDOWN (256) with wParam 45, the Insert key, is always swallowed.
            if (num != 256 || *(int*)((byte*)pMsg + 8) != 45)
            {
                // WM_SYSKEYDOWN (260) with wParam 115, the F4 key, is swallowed only while the
                // frame byte at offset 3051 is nonzero; when that byte is zero the result stays 0
                // and kej is not called.
                if (num != 260 || *(int*)((byte*)pMsg + 8) != 115)
                {
                    result = kej((SECMDIFrameWnd*)pThis, pMsg);
                }
                else if (*(sbyte*)((byte*)pThis + 3051) != 0)
                {
                    result = 1;
                }
            }
            else
            {
                result = 1;
            }
        }
        else
        {
            result = 1;
        }
        return result;
    }

    internal static unsafe int InitializeModuleState(CMainFrame* pThis, uint wParam, int lParam)
    {
        // Reads the pointer at offset 4 of the current module state, the same pointer
        // BeginSuspendAutoconnect treats as the app object, and passes it to fsk.
        fsk(*(int*)((byte*)AfxGetModuleState() + 4));
        return 0;
    }

    internal static unsafe int HandleStatusBarCommand(CMainFrame* pThis, uint wParam, int lParam)
    {
        // The status bar is embedded in the frame at offset 2500, and wParam is passed to it as an
        // int.
        kei((SECCustomStatusBar*)((byte*)pThis + 2500), (int)wParam);
        return 0;
    }

    internal static unsafe void ResetCommandList(ElvazoSECCommandList* pThis)
    {
        keg((SECCommandList*)pThis);
    }

    internal static unsafe void OnCloseShortcutDialog(ElvazoShortcutDlg* pThis)
    {
        jxm((CDialog*)pThis);
    }

    internal static unsafe void ShowExtendedContextMenu(CMainFrame* pThis, uint uiID)
    {
        // Nothing happens while the static djv is null; otherwise kea gets it with zero for its
        // second and third arguments.
        if (Module1.djv != null)
        {
            kea((CExtendContextMenu*)Module1.djv, 0, 0U, uiID);
        }
    }

    /// <summary>
    /// Walks the frame's control-bar list, whose head node pointer is at offset 136; each node
    /// keeps its next pointer at offset 0 and its bar pointer at offset 8.
    /// </summary>
    internal static unsafe int UpdateToolbarsCommandState(CMainFrame* pThis, uint wParam, int lParam)
    {
        __POSITION* ptr = (__POSITION*)(*(int*)((byte*)pThis + 136));
        if (ptr != null)
        {
            do
            {
                CPtrList.CNode* ptr2 = (CPtrList.CNode*)ptr;
                // Moves to the next node before the current bar is used, so the walk goes on from
                // the saved next pointer.
                ptr = (__POSITION*)(*(int*)ptr);
                SECControlBar* ptr3 = (SECControlBar*)(*(int*)((byte*)ptr2 + 8));
                // Only bars for which kad returns nonzero with kdz's result are treated as
                // toolbars.
                if (kad((CObject*)ptr3, kdz()) != 0)
                {
                    uint num = (uint)kdy((SECCustomToolBar*)ptr3, wParam);
                    // kdy returns uint.MaxValue (-1) when the command is not on that toolbar, and
                    // such bars are skipped.
                    if (num != uint.MaxValue)
                    {
                        kdx((SECCustomToolBar*)ptr3, (int)num, lParam);
                    }
                }
            }
            while (ptr != null);
        }
        return 0;
    }

    internal static unsafe void RefreshLayout(CMainFrame* pThis)
    {
        // Calls the same layout routine as ForwardUpdateLayout with a zero value.
        gyl(pThis, 0U);
    }

    internal static unsafe void ShowLibraryUpdateDialog(CMainFrame* pThis)
    {
        // The library manager handle at offset 3056 is read only after hai allows it; this and the
        // two methods below share that guard.
        if (hai(pThis))
        {
            IntPtr value = new IntPtr(*(int*)((byte*)pThis + 3056));
            GCHandle gchandle = (GCHandle)value;
            ((Syritia.ST.CommonServices.LibraryManager.ILibraryManager)gchandle.Target).ShowUpdateDialog(true);
        }
    }

    internal static unsafe void ShowLibraryManagementDialog(CMainFrame* pThis)
    {
        if (hai(pThis))
        {
            IntPtr value = new IntPtr(*(int*)((byte*)pThis + 3056));
            GCHandle gchandle = (GCHandle)value;
            ((Syritia.ST.CommonServices.LibraryManager.ILibraryManager)gchandle.Target).ShowManagementDialog();
        }
    }

    internal static unsafe void OnLibrarySelectionChanged(CMainFrame* pThis, object sender, EventArgs e)
    {
        if (hai(pThis))
        {
            IntPtr value = new IntPtr(*(int*)((byte*)pThis + 3056));
            GCHandle gchandle = (GCHandle)value;
            Syritia.ST.CommonServices.LibraryManager.ILibraryManager ILibraryManager = (Syritia.ST.CommonServices.LibraryManager.ILibraryManager)gchandle.Target;
            // The selected libraries are copied into a new list before hdh gets them, and hda runs
            // afterwards.
            hdh(pThis, new System.Collections.Generic.List<string>(ILibraryManager.SelectedLibraries));
            hda(pThis);
        }
    }

    /// <summary>
    /// Keeps the frame pointer in the object's first field, sets the frame byte at offset 3024 to 1
    /// and turns the app flag off, in that order.
    /// </summary>
    internal static unsafe CSuspendAutoconnect* BeginSuspendAutoconnect(CSuspendAutoconnect* pThis, CMainFrame* pMain)
    {
        *(int*)pThis = (int)pMain;
        *(sbyte*)((byte*)pMain + 3024) = 1;
        ToggleAppFlag((CElvazoApp*)(*(int*)((byte*)AfxGetModuleState() + 4)), false);
        return pThis;
    }

    internal static unsafe ATL.InterfacePtrSlot* ClearPointer(ATL.InterfacePtrSlot* pThis)
    {
        *(int*)pThis = 0;
        return pThis;
    }

    internal static unsafe IContextMenuExtension** AsContextMenuExtensionPtr(ATL.ContextMenuHolder* pThis)
    {
        return (IContextMenuExtension**)pThis;
    }

    internal static unsafe ATL.ContextMenuNoAddRef* GetPointerValue(ATL.ContextMenuHolder* pThis)
    {
        return (ATL.ContextMenuNoAddRef*)(*(int*)pThis);
    }

    internal static unsafe Syritia.ST.CommonServices.LibraryManager.ILibraryManager GetLibraryManager(LibraryManagerHandle* pThis)
    {
        IntPtr value = new IntPtr(*(int*)pThis);
        GCHandle gchandle = (GCHandle)value;
        return (Syritia.ST.CommonServices.LibraryManager.ILibraryManager)gchandle.Target;
    }

    internal static unsafe Syritia.ST.CommonServices.LibraryManager.ILibraryManager GetLibraryManagerHandle(LibraryManagerHandle* pThis)
    {
        IntPtr value = new IntPtr(*(int*)pThis);
        GCHandle gchandle = (GCHandle)value;
        return (Syritia.ST.CommonServices.LibraryManager.ILibraryManager)gchandle.Target;
    }

    internal static unsafe ATL.NullPtrHolder* InitNullPointer(ATL.NullPtrHolder* pThis, int nNull)
    {
        *(int*)pThis = 0;
        return pThis;
    }

    internal static unsafe IBusNavCompileNotify** AsCompileNotifyPtr(ATL.CompileNotifyHolder* pThis)
    {
        return (IBusNavCompileNotify**)pThis;
    }

    internal static unsafe ATL.CompileNotifyNoAddRef* GetCompileNotifyValue(ATL.CompileNotifyHolder* pThis)
    {
        return (ATL.CompileNotifyNoAddRef*)(*(int*)pThis);
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool IsNotCompileNotify(ATL.CompileNotifyHolder* pThis, IBusNavCompileNotify* pT)
    {
        // Returns true when the stored pointer differs from pT; IsCompileNotify below is its exact
        // opposite.
        return (byte)((*(int*)pThis == (int)((IBusNavCompileNotify*)pT)) ? 0 : 1) != 0;
    }

    internal static unsafe ATL.NullWrapperHolder* InitNullWrapper(ATL.NullWrapperHolder* pThis, int nNull)
    {
        *(int*)pThis = 0;
        return pThis;
    }

    internal static unsafe IBusNavOnline** AsOnlinePtr(ATL.OnlineHolder* pThis)
    {
        return (IBusNavOnline**)pThis;
    }

    internal static unsafe ATL.OnlineNoAddRef* GetOnlineValue(ATL.OnlineHolder* pThis)
    {
        return (ATL.OnlineNoAddRef*)(*(int*)pThis);
    }

    internal static unsafe ATL.ContextMenuHolder* ResetContextMenuPointer(ATL.ContextMenuHolder* pThis)
    {
        *(int*)pThis = 0;
        return pThis;
    }

    internal static unsafe ATL.CompileNotifyHolder* InitNullCompileNotify(ATL.CompileNotifyHolder* pThis, int nNull)
    {
        *(int*)pThis = 0;
        return pThis;
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool IsCompileNotify(ATL.CompileNotifyHolder* pThis, IBusNavCompileNotify* pT)
    {
        return (byte)((*(int*)pThis == (int)((IBusNavCompileNotify*)pT)) ? 1 : 0) != 0;
    }

    internal static unsafe ATL.OnlineHolder* InitNullOnline(ATL.OnlineHolder* pThis, int nNull)
    {
        *(int*)pThis = 0;
        return pThis;
    }

    /// <summary>
    /// The count lives at offset 8; GetCommandAt checks against the same field.
    /// </summary>
    internal static unsafe int GetCommandCount(CommandCollection* pThis)
    {
        return *(int*)((byte*)pThis + 8);
    }

    /// <summary>
    /// Entries are 12 bytes each, starting at the data pointer at offset 4, so index 2 resolves to
    /// that pointer plus 24.
    /// </summary>
    internal static unsafe SECCommand* GetCommandAt(CommandCollection* pThis, int nIndex)
    {
        SECCommand* result;
        if (nIndex >= 0 && nIndex < *(int*)((byte*)pThis + 8))
        {
            result = (SECCommand*)(nIndex * 12 + *(int*)((byte*)pThis + 4));
        }
        else
        {
            // Indexes below 0 or at or above the count throw instead of returning an address.
            AfxThrowInvalidArgException();
            result = null;
        }
        return result;
    }

    /// <summary>
    /// Wraps memmove_s: 0 means success, and 80 (STRUNCATE) is accepted as success too.
    /// </summary>
    internal static unsafe void CopyMemorySecure(void* _S1, uint _S1max, void* _S2, uint _N)
    {
        int num = memmove_s(_S1, _S1max, _S2, _N);
        if (num == 0 || num == 80)
        {
            return;
        }
        // 12 (ENOMEM) throws a memory exception, and any other nonzero code throws an
        // invalid-argument exception.
        if (num == 12)
        {
            AfxThrowMemoryException();
        }
        AfxThrowInvalidArgException();
    }

    /// <summary>
    /// Steps a CPtrList position: reads the node, throws if it is null, writes the node's next
    /// pointer back into the position, and returns the address of the node's data at offset 8.
    /// </summary>
    internal static unsafe void** GetNextPtr(CPtrList* pThis, __POSITION** rPosition)
    {
        CPtrList.CNode* ptr = (CPtrList.CNode*)(*(int*)rPosition);
        if (ptr == null)
        {
            AfxThrowInvalidArgException();
        }
        *(int*)rPosition = *(int*)ptr;
        return (void**)((byte*)ptr + 8);
    }

    internal static unsafe __POSITION* GetHeadPosition(CPtrList* pThis)
    {
        // The list's head node pointer is at offset 4; it is null for an empty list.
        return (__POSITION*)(*(int*)((byte*)pThis + 4));
    }

    internal static unsafe void OnTimerForward(CWnd* pThis, uint nIDEvent)
    {
        jzb(pThis);
    }

    internal static unsafe void ResetPtrArray(PointerArrayAccessor* pThis)
    {
        kdh((CPtrArray*)pThis);
    }

    /// <summary>
    /// Starts from E_FAIL (-2147467259); a timer ID of zero at offset 3040 means no timer is
    /// running, so S_OK is returned at once.
    /// </summary>
    internal static unsafe int StopTimer(CMainFrame* pThis)
    {
        int result = -2147467259;
        uint num = (uint)(*(int*)((byte*)pThis + 3040));
        if (num != 0U)
        {
            uint num2 = num;
            // KillTimer gets the window handle at offset 32; the ID is cleared only when the call
            // returns 1, so after a failure the ID stays and a later call retries.
            if (KillTimer(*(int*)((byte*)pThis + 32), num2) == 1)
            {
                *(int*)((byte*)pThis + 3040) = 0;
                result = 0;
            }
        }
        else
        {
            result = 0;
        }
        return result;
    }

    /// <summary>
    /// Gives 1 only when the byte at offset 3050 is exactly 1; any other value, including 2, gives
    /// 0.
    /// </summary>
    internal static unsafe int GetIsActive(CMainFrame* pThis, int* bIsActive)
    {
        *bIsActive = (*(sbyte*)((byte*)pThis + 3050) == 1) ? 1 : 0;
        return 0;
    }

    /// <summary>
    /// Allows every submenu command for every submenu.
    /// </summary>
    internal static unsafe int CanDoSubMenuCommand(CMainFrame* pThis, uint uSubMenuID, uint uCommandID)
    {
        return 1;
    }

    /// <summary>
    /// Removes every occurrence of uCommandID from a button-ID list in which 0 marks a separator,
    /// shrinking *anzElements, and then drops a separator left leading, doubled or trailing.
    /// </summary>
    internal static unsafe void RemoveToolbarItem(uint uCommandID, uint* anzElements, uint* lpBtnIDs)
    {
        uint num = 0U;
        if (num < *anzElements)
        {
            do
            {
                // On a match, later entries shift one slot left over the removed ID and the count
                // drops by one.
                if (lpBtnIDs[num] == uCommandID)
                {
                    uint num2 = num + 1U;
                    uint num3 = num2;
                    if (num3 < *anzElements)
                    {
                        do
                        {
                            lpBtnIDs[num3 - 1U] = lpBtnIDs[num3];
                            num3++;
                        }
                        while (num3 < *anzElements);
                    }
                    *anzElements = *anzElements - 1U;
                    uint num4 = *anzElements;
                    if (num4 > 0U)
                    {
                        // A separator now at the removed position that starts the list or follows
                        // another separator is removed the same way; for example [10,0,20,30]
                        // without 10 becomes [0,20,30] and then [20,30].
                        if (num < num4 && lpBtnIDs[num] == 0U)
                        {
                            if (num == 0U || lpBtnIDs[num - 1U] == 0U)
                            {
                                uint num5 = num2;
                                if (num5 < num4)
                                {
                                    do
                                    {
                                        lpBtnIDs[num5 - 1U] = lpBtnIDs[num5];
                                        num5++;
                                    }
                                    while (num5 < *anzElements);
                                }
                                *anzElements = *anzElements - 1U;
                            }
                        }
                        else if (num == num4 && lpBtnIDs[num - 1U] == 0U)
                        {
                            *anzElements = num4 - 1U;
                        }
                    }
                }
                // The index moves on even after a removal, so the entry shifted into the current
                // slot is not compared again.
                num += 1U;
            }
            while (num < *anzElements);
        }
    }

    /// <summary>
    /// Same lazy pattern as GetOrCreateEasySimProxy, for the frame's proxy held at offset 4 of its
    /// factory.
    /// </summary>
    internal static unsafe CMainFrame.delegate_proxy_type GetOrCreateMainFrameProxy(msclr.delegate_map.@internal.MainFrameDelegateProxyFactory* pThis, CMainFrame* pNativeTarget)
    {
        if (((GCHandle)new IntPtr(*(int*)((byte*)pThis + 4))).Target == null)
        {
            CMainFrame.delegate_proxy_type target = new CMainFrame.delegate_proxy_type(pNativeTarget);
            GCHandle handle = (GCHandle)new IntPtr(*(int*)((byte*)pThis + 4));
            handle.Target = target;
        }
        return (CMainFrame.delegate_proxy_type)((GCHandle)new IntPtr(*(int*)((byte*)pThis + 4))).Target;
    }

    /// <summary>
    /// Appends by storing at index = current count from offset 8 and returns that index; with 3
    /// elements the new one goes to index 3.
    /// </summary>
    internal static unsafe int AddPtrElement(PointerArrayAccessor* pThis, IElvazoUnknown* newElement)
    {
        int index = *(int*)((byte*)pThis + 8);
        jzt((CPtrArray*)pThis, index, (void*)newElement);
        return index;
    }

    internal static unsafe ATL.ClearableValue* ClearValue(ATL.ClearableValue* pThis)
    {
        *(int*)pThis = 0;
        return pThis;
    }

    internal static unsafe ATL.SafeExchangeNoAddRef* GetSafeHolderValue(ATL.SafeExchangeHolder* pThis)
    {
        return (ATL.SafeExchangeNoAddRef*)(*(int*)pThis);
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool IsNotSafeExchangeManager(ATL.SafeExchangeHolder* pThis, ISafeExchangeManager* pT)
    {
        // Returns true when the stored pointer differs from pT.
        return *(int*)pThis != (int)pT;
    }

    /// <summary>
    /// Allocates a normal GCHandle with no target and stores its value as a 32-bit int;
    /// SetLibraryManager and the getters need this to run first.
    /// </summary>
    [System.Diagnostics.DebuggerStepThrough]
    internal static unsafe LibraryManagerHandle* AllocHandle(LibraryManagerHandle* pThis)
    {
        IntPtr handle = (IntPtr)GCHandle.Alloc(null);
        *(int*)pThis = (int)handle.ToPointer();
        return pThis;
    }

    /// <summary>
    /// Frees the handle and zeroes the slot; a second call would cast zero to GCHandle and throw.
    /// </summary>
    [System.Diagnostics.DebuggerStepThrough]
    internal static unsafe void FreeHandle(LibraryManagerHandle* pThis)
    {
        IntPtr value = new IntPtr(*(int*)pThis);
        GCHandle gchandle = (GCHandle)value;
        gchandle.Free();
        *(int*)pThis = 0;
    }

    /// <summary>
    /// Sets the target of the handle made by AllocHandle; it fails if the slot is zero.
    /// </summary>
    [System.Diagnostics.DebuggerStepThrough]
    internal static unsafe LibraryManagerHandle* SetLibraryManager(LibraryManagerHandle* pThis, Syritia.ST.CommonServices.LibraryManager.ILibraryManager t)
    {
        IntPtr value = new IntPtr(*(int*)pThis);
        GCHandle gchandle = (GCHandle)value;
        gchandle.Target = t;
        return pThis;
    }

    /// <summary>
    /// The slot must hold an allocated handle whose target is a Control, or the cast throws.
    /// </summary>
    internal static unsafe System.Windows.Forms.Control GetControl(ControlHandle* pThis)
    {
        IntPtr value = new IntPtr(*(int*)pThis);
        GCHandle gchandle = (GCHandle)value;
        return (System.Windows.Forms.Control)gchandle.Target;
    }

    internal static unsafe ATL.HandleHolder* ResetHandle(ATL.HandleHolder* pThis)
    {
        *(int*)pThis = 0;
        return pThis;
    }

    internal static unsafe ICfConfig** AsConfigPtr(ATL.ConfigHolder* pThis)
    {
        return (ICfConfig**)pThis;
    }

    internal static unsafe ATL.ConfigNoAddRef* GetConfigValue(ATL.ConfigHolder* pThis)
    {
        return (ATL.ConfigNoAddRef*)(*(int*)pThis);
    }

    internal static unsafe ATL.ResettableValue* ResetValue(ATL.ResettableValue* pThis)
    {
        *(int*)pThis = 0;
        return pThis;
    }

    internal static unsafe IXMLDOMDocument* GetDocument(ATL.DocumentHolder* pThis)
    {
        return (IXMLDOMDocument*)(*(int*)pThis);
    }

    internal static unsafe IXMLDOMDocument** AsDocumentPtr(ATL.DocumentHolder* pThis)
    {
        return (IXMLDOMDocument**)pThis;
    }

    internal static unsafe ATL.DocumentNoAddRef* GetDocumentValue(ATL.DocumentHolder* pThis)
    {
        return (ATL.DocumentNoAddRef*)(*(int*)pThis);
    }

    internal static unsafe ATL.XmlPointerHolder* ResetXmlPointer(ATL.XmlPointerHolder* pThis)
    {
        *(int*)pThis = 0;
        return pThis;
    }

    internal static unsafe IXMLDOMNode* GetNode(ATL.NodeHolder* pThis)
    {
        return (IXMLDOMNode*)(*(int*)pThis);
    }

    internal static unsafe IXMLDOMNode** AsNodePtr(ATL.NodeHolder* pThis)
    {
        return (IXMLDOMNode**)pThis;
    }

    internal static unsafe ATL.NodeNoAddRef* GetNodeValue(ATL.NodeHolder* pThis)
    {
        return (ATL.NodeNoAddRef*)(*(int*)pThis);
    }

    internal static unsafe ATL.NodePtrSlot* ResetNodeHolder(ATL.NodePtrSlot* pThis)
    {
        *(int*)pThis = 0;
        return pThis;
    }

    internal static unsafe IXMLDOMElement** AsElementPtr(ATL.ElementHolder* pThis)
    {
        return (IXMLDOMElement**)pThis;
    }

    internal static unsafe ATL.ElementNoAddRef* GetElementValue(ATL.ElementHolder* pThis)
    {
        return (ATL.ElementNoAddRef*)(*(int*)pThis);
    }

    internal static unsafe ATL.ListPointerHolder* ResetListPointer(ATL.ListPointerHolder* pThis)
    {
        *(int*)pThis = 0;
        return pThis;
    }

    internal static unsafe IXMLDOMNodeList** AsNodeListPtr(ATL.NodeListHolder* pThis)
    {
        return (IXMLDOMNodeList**)pThis;
    }

    internal static unsafe ATL.NodeListNoAddRef* GetNodeListValue(ATL.NodeListHolder* pThis)
    {
        return (ATL.NodeListNoAddRef*)(*(int*)pThis);
    }

    internal static unsafe ATL.NullWrapperHolder* ResetWrapper(ATL.NullWrapperHolder* pThis)
    {
        *(int*)pThis = 0;
        return pThis;
    }

    /// <summary>
    /// Returns true when the stored pointer differs from pT.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool IsNotDioDevices(ATL.DioDevicesHolder* pThis, ISDIODevices* pT)
    {
        return *(int*)pThis != (int)pT;
    }

    /// <summary>
    /// The nNull argument is ignored; the slot is always set to zero.
    /// </summary>
    internal static unsafe ATL.DevicePtrHolder* InitNullDevice(ATL.DevicePtrHolder* pThis, int nNull)
    {
        *(int*)pThis = 0;
        return pThis;
    }

    internal static unsafe IBusNavSignalData** AsSignalDataPtr(ATL.SignalDataHolder* pThis)
    {
        return (IBusNavSignalData**)pThis;
    }

    internal static unsafe ATL.SignalDataNoAddRef* GetSignalDataValue(ATL.SignalDataHolder* pThis)
    {
        return (ATL.SignalDataNoAddRef*)(*(int*)pThis);
    }

    internal static unsafe ATL.NullWrapperHolder2* InitNullWrapper2(ATL.NullWrapperHolder2* pThis, int nNull)
    {
        *(int*)pThis = 0;
        return pThis;
    }

    internal static unsafe IBusNavProp3** AsProp3Ptr(ATL.Prop3Holder* pThis)
    {
        return (IBusNavProp3**)pThis;
    }

    internal static unsafe ATL.Prop3NoAddRef* GetProp3Value(ATL.Prop3Holder* pThis)
    {
        return (ATL.Prop3NoAddRef*)(*(int*)pThis);
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool IsNotProp3(ATL.Prop3Holder* pThis, IBusNavProp3* pT)
    {
        return *(int*)pThis != (int)pT;
    }

    /// <summary>
    /// Same allocate, set, get and free sequence as AllocHandle, here for the frame's delegate
    /// proxy.
    /// </summary>
    [System.Diagnostics.DebuggerStepThrough]
    internal static unsafe FormProxyHandle* AllocFormHandle(FormProxyHandle* pThis)
    {
        IntPtr handle = (IntPtr)GCHandle.Alloc(null);
        *(int*)pThis = (int)handle.ToPointer();
        return pThis;
    }

    [System.Diagnostics.DebuggerStepThrough]
    internal static unsafe void FreeFormHandle(FormProxyHandle* pThis)
    {
        IntPtr value = new IntPtr(*(int*)pThis);
        GCHandle gchandle = (GCHandle)value;
        gchandle.Free();
        *(int*)pThis = 0;
    }

    [System.Diagnostics.DebuggerStepThrough]
    internal static unsafe FormProxyHandle* SetFormProxy(FormProxyHandle* pThis, CMainFrame.delegate_proxy_type t)
    {
        IntPtr value = new IntPtr(*(int*)pThis);
        GCHandle gchandle = (GCHandle)value;
        gchandle.Target = t;
        return pThis;
    }

    internal static unsafe CMainFrame.delegate_proxy_type GetFormProxy(FormProxyHandle* pThis)
    {
        IntPtr value = new IntPtr(*(int*)pThis);
        GCHandle gchandle = (GCHandle)value;
        return (CMainFrame.delegate_proxy_type)gchandle.Target;
    }

    /// <summary>
    /// Identical to GetFormProxy: both return the same proxy object, not a copy.
    /// </summary>
    internal static unsafe CMainFrame.delegate_proxy_type GetFormProxyCopy(FormProxyHandle* pThis)
    {
        IntPtr value = new IntPtr(*(int*)pThis);
        GCHandle gchandle = (GCHandle)value;
        return (CMainFrame.delegate_proxy_type)gchandle.Target;
    }

    internal static unsafe ATL.SafeExchangeHolder* ResetSafeHolder(ATL.SafeExchangeHolder* pThis)
    {
        *(int*)pThis = 0;
        return pThis;
    }

    internal static unsafe ISafeExchangeManager* GetSafeExchangeManager(ATL.SafeExchangeHolder* pThis)
    {
        return (ISafeExchangeManager*)(*(int*)pThis);
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool IsSafeExchangeManager(ATL.SafeExchangeHolder* pThis, ISafeExchangeManager* pT)
    {
        // Returns true when the stored pointer equals pT.
        return *(int*)pThis == (int)pT;
    }

    internal static unsafe ATL.ConfigHolder* ResetConfigHolder(ATL.ConfigHolder* pThis)
    {
        *(int*)pThis = 0;
        return pThis;
    }

    internal static unsafe ATL.DocumentHolder* ResetDocumentHolder(ATL.DocumentHolder* pThis)
    {
        *(int*)pThis = 0;
        return pThis;
    }

    internal static unsafe ATL.NodeHolder* ResetNodeWrapper(ATL.NodeHolder* pThis)
    {
        *(int*)pThis = 0;
        return pThis;
    }

    internal static unsafe ATL.ElementHolder* ResetElementHolder(ATL.ElementHolder* pThis)
    {
        *(int*)pThis = 0;
        return pThis;
    }

    internal static unsafe ATL.NodeListHolder* ResetNodeListHolder(ATL.NodeListHolder* pThis)
    {
        *(int*)pThis = 0;
        return pThis;
    }

    internal static unsafe ATL.OnlineHolder* ResetOnlineWrapper(ATL.OnlineHolder* pThis)
    {
        *(int*)pThis = 0;
        return pThis;
    }

    /// <summary>
    /// Returns true when the stored pointer equals pT, the same as IsSafeExchangeManager's
    /// comparison.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool IsNotDioDevice(ATL.DioDevicesHolder* pThis, ISDIODevices* pT)
    {
        return *(int*)pThis == (int)pT;
    }

    internal static unsafe ATL.SignalDataHolder* InitNullSignal(ATL.SignalDataHolder* pThis, int nNull)
    {
        *(int*)pThis = 0;
        return pThis;
    }

    internal static unsafe ATL.Prop3Holder* InitNullProp3(ATL.Prop3Holder* pThis, int nNull)
    {
        *(int*)pThis = 0;
        return pThis;
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool IsProp3(ATL.Prop3Holder* pThis, IBusNavProp3* pT)
    {
        return *(int*)pThis == (int)pT;
    }

    internal static unsafe int GetBarCount(BarCollection* pThis)
    {
        return *(int*)((byte*)pThis + 8);
    }

    /// <summary>
    /// Appends at the current count from offset 8 through hgi and returns the index used.
    /// </summary>
    internal static unsafe int AddBar(BarCollection* pThis, CAxcControlBar* newElement)
    {
        int index = *(int*)((byte*)pThis + 8);
        hgi(pThis, index, newElement);
        return index;
    }

    /// <summary>
    /// Bar entries are 4-byte pointers, so index 3 resolves to the data pointer plus 12;
    /// out-of-range indexes throw.
    /// </summary>
    internal static unsafe CAxcControlBar** GetBarAt(BarCollection* pThis, int nIndex)
    {
        CAxcControlBar** result;
        if (nIndex >= 0 && nIndex < *(int*)((byte*)pThis + 8))
        {
            result = (CAxcControlBar**)(nIndex * 4 + *(int*)((byte*)pThis + 4));
        }
        else
        {
            AfxThrowInvalidArgException();
            result = null;
        }
        return result;
    }

    internal static unsafe void SerializeBars(BarCollection* pThis, CArchive* ar)
    {
        // Bit 0 of the archive mode at offset 24 clear means storing, so only the count is written
        // here.
        if ((*(int*)((byte*)ar + 24) & 1) == 0)
        {
            kew(ar, (uint)(*(int*)((byte*)pThis + 8)));
        }
        else
        {
            // When loading, the count is read first and the collection is resized to it through
            // hgg before the pointers are read.
            uint count = kev(ar);
            hgg(pThis, (int)count, -1);
        }
        // The data pointer and count are read after any resize, so loading fills the resized
        // buffer.
        SerializeControlBarPointers(ar, (CAxcControlBar**)(*(int*)((byte*)pThis + 4)), *(int*)((byte*)pThis + 8));
    }

    /// <summary>
    /// Identical to GetBarAt: same bounds check, same 4-byte stride and the same exception for a
    /// bad index.
    /// </summary>
    internal static unsafe CAxcControlBar** GetBarPointerAt(BarCollection* pThis, int nIndex)
    {
        CAxcControlBar** result;
        if (nIndex >= 0 && nIndex < *(int*)((byte*)pThis + 8))
        {
            result = (CAxcControlBar**)(nIndex * 4 + *(int*)((byte*)pThis + 4));
        }
        else
        {
            AfxThrowInvalidArgException();
            result = null;
        }
        return result;
    }
}
