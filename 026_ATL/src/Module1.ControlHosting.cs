/*
 * Gives raw-pointer helpers over fixed native object layouts: bounds-checked access to 6-byte
 * accelerator and 12-byte command arrays, archive serialization of those arrays, menu and dialog
 * glue, ActiveX host attach logic, dirty-flag persistence wrappers, critical-section teardown, and
 * BSTR and ANSI buffer management. Every method reads or writes 32-bit fields at fixed byte
 * offsets from the pointer it receives. AccelTable and CommandCollection keep their element
 * pointer at +4 and their element count at +8. Host controls share a flag word at +244 whose bit 0
 * marks unsaved state; MarkDirty sets it, and a successful load or save clears it. AnsiString
 * keeps its active buffer pointer at +0 next to a 128-byte inline buffer at +4; EnsureBufferSize
 * switches between the two, and FreeDynamicBuffer frees only the heap one.
 */
using System;
using System.Windows.Forms;
using System.Resources;
using System.Runtime.InteropServices;
using System.Runtime.CompilerServices;

internal partial class Module1
{
    /// <summary>
    /// Removes nCount 6-byte accelerator entries starting at nIndex. It slides the entries after
    /// the range down over the gap, then lowers the count at +8. Bad ranges throw through
    /// AfxThrowInvalidArgException instead of returning.
    /// </summary>
    internal unsafe static void RemoveAccelRange(AccelTable* b, int nIndex, int nCount)
    {
        int c;
        int d, e;
        uint f;
        int h;
        int k;
        // c is one past the last removed index. For a count of 10 with nIndex 2 and nCount 3, c is
        // 5 and five tail entries (30 bytes) are moved from byte offset 30 to byte offset 12,
        // leaving a count of 7.
        c = nIndex + nCount;
        if (nIndex >= 0 && nCount >= 0)
        {
            k = (*(int*)((nint)b + 8));
            // c must not exceed the stored count. Because both inputs are non-negative, c >=
            // nIndex and c >= nCount fail only when nIndex + nCount has wrapped past int range.
            if (c <= k && c >= nIndex && c >= nCount)
            {
                h = k - c;
                // When h is zero the range ends exactly at the tail, so no copy is needed and only
                // the count changes.
                if (h != 0)
                {
                    f = (uint)(h * 6);
                    e = (nIndex * 6);
                    d = (*(int*)((nint)b + 4));
                    // Uses the tail byte size f as both the destination size and the copy length.
                    // The source and destination can overlap, since the tail is moved downward
                    // within the same array.
                    CopyMemorySecure((void*)(e + d), f, (void*)(c * 6 + d), f);
                }
                *(int*)((nint)b + 8) = (*(int*)((nint)b + 8)) - nCount;
                return;
            }
        }
        // Reached for negative arguments or for a range that runs past the stored count.
        AfxThrowInvalidArgException();
    }
    /// <summary>
    /// Returns the address of the nIndex-th 12-byte command inside the array at +4. The index must
    /// lie in [0, count), where the count is read from +8.
    /// </summary>
    internal unsafe static SECCommand* GetCommandAt2(CommandCollection* b, int nIndex)
    {
        if (nIndex >= 0 && nIndex < *(int*)((nint)b + 8))
        {
            return (SECCommand*)((nint)(nIndex * 12) + *(int*)((nint)b + 4));
        }
        AfxThrowInvalidArgException();
        // Only reached if the throw helper returns.
        return null;
    }
    /// <summary>
    /// Same bounds rule as GetCommandAt2, but over 6-byte accelerator entries: index 3 maps to byte
    /// offset 18.
    /// </summary>
    internal unsafe static tagACCEL* GetAccelAt(AccelTable* b, int nIndex)
    {
        if (nIndex >= 0 && nIndex < *(int*)((nint)b + 8))
        {
            return (tagACCEL*)((nint)(nIndex * 6) + *(int*)((nint)b + 4));
        }
        AfxThrowInvalidArgException();
        return null;
    }
    /// <summary>
    /// Moves nCount 12-byte commands between memory and the archive as raw bytes. Bit 0 of the
    /// archive field at +24 picks the direction: when clear the data is written with keu, and when
    /// set it is read with ket. A null array is allowed only when nCount is zero.
    /// </summary>
    internal unsafe static void SerializeCommands(CArchive* ar, SECCommand* pElements, int nCount)
    {
        if (nCount != 0 && pElements == null)
        {
            AfxThrowInvalidArgException();
        }
        uint num;
        SECCommand* ptr;
        uint num2;
        SECCommand* ptr2;
        uint num3;
        uint num4;
        if (((*(int*)((nint)ar + 24)) & 1) == 0)
        {
            num2 = (uint)nCount;
            ptr2 = pElements;
            if ((uint)nCount > 0u)
            {
                uint num5;
                do
                {
                    // Caps each chunk at 178956970 elements, so the chunk's byte size (at most
                    // 2147483640) fits in a uint and in the int used to advance the pointer. With
                    // 5 commands there is a single 60-byte chunk.
                    if (num2 < 178956970u)
                    {
                        num = num2;
                    }
                    else
                    {
                        num = 178956970u;
                    }
                    num5 = num * 12u;
                    keu(ar, (void*)ptr2, num5);
                    num2 = num2 - num;
                    // Moves the pointer forward by the bytes just written, so the next chunk
                    // continues from where this one ended.
                    ptr2 = (SECCommand*)((nint)(int)num5 + (nint)ptr2);
                }
                while (num2 > 0u);
            }
        }
        else
        {
            num4 = (uint)nCount;
            ptr = pElements;
            if ((uint)nCount > 0u)
            {
                do
                {
                    if (num4 < 178956970u)
                    {
                        num3 = num4;
                    }
                    else
                    {
                        num3 = 178956970u;
                    }
                    uint num6;
                    num6 = (num3 * 12u);
                    num = num6;
                    // Loading requires ket to return exactly the requested byte count. A short
                    // read raises an archive exception with code 3 and stops the loop.
                    if (ket(ar, (void*)ptr, num) != num)
                    {
                        AfxThrowArchiveException(3, 0);
                        break;
                    }
                    num4 = num4 - num3;
                    ptr = (SECCommand*)((nint)(int)num6 + (nint)ptr);
                }
                while (num4 > 0u);
            }
        }
    }
    /// <summary>
    /// Writes or reads the element count ahead of the elements, so the loading side knows how large
    /// the array must be before raw data arrives. When loading, ijv resizes the collection to the
    /// stored count (with -1 as its third argument) before SerializeCommands runs.
    /// </summary>
    internal unsafe static void SerializeCommandList(CommandCollection* b, CArchive* c)
    {
        if (((*(int*)((nint)c + 24)) & 1) == 0)
        {
            kew(c, (uint)(*(int*)((nint)b + 8)));
        }
        else
        {
            uint num;
            num = kev(c);
            ijv(b, (int)num, -1);
        }
        // Reads +4 and +8 after any resize, so loading fills the newly sized array and not the old
        // one.
        SerializeCommands(c, (SECCommand*)(*(int*)((nint)b + 4)), *(int*)((nint)b + 8));
    }
    /// <summary>
    /// Returns the menu handle at +4, or a null handle for a null CMenu, so callers can pass an
    /// absent menu without dereferencing it.
    /// </summary>
    internal unsafe static HMENU__* SafeMenuHandle(CMenu* b)
    {
        int result = ((!(b != null)) ? 0 : (*(int*)((nint)b + 4)));
        return (HMENU__*)result;
    }
    /// <summary>
    /// Forwards the handle at +4. Unlike SafeMenuHandle, it does not check for a null menu.
    /// </summary>
    internal unsafe static uint GetMenuItemIdAt(CMenu* b, int nPos)
    {
        return GetMenuItemID(*(int*)((nint)b + 4), nPos);
    }
    internal unsafe static uint CountMenuItems(CMenu* b)
    {
        return (uint)GetMenuItemCount(*(int*)((nint)b + 4));
    }
    /// <summary>
    /// Stores two 16-bit masks side by side, at +20 and +22 of the command list.
    /// </summary>
    internal unsafe static void SetModifierMasks(SECCommandList* b, ushort wInvalidComb, ushort wModifiers)
    {
        *(ushort*)((nint)b + 20) = wInvalidComb;
        *(ushort*)((nint)b + 22) = wModifiers;
    }
    internal unsafe static int CopyFile(sbyte* lpExistingFileName, sbyte* lpNewFileName, int bFailIfExists)
    {
        return CopyFileA(lpExistingFileName, lpNewFileName, bFailIfExists);
    }
    /// <summary>
    /// Ignores the dialog pointer and returns the map from ikg, which does not depend on any
    /// instance.
    /// </summary>
    internal unsafe static AFX_MSGMAP* GetMessageMap(CPlcPwdDlg* b)
    {
        return ikg();
    }
    /// <summary>
    /// Binds dialog control IDs to the control objects embedded in the dialog at fixed offsets, and
    /// binds text fields at +708 and +712. The mode value at +116 decides which controls are bound
    /// and then adjusted. Modes 2 and 3 bind five extra controls, including a second text field.
    /// </summary>
    internal unsafe static void DoDataExchange(CPlcPwdDlg* b, CDataExchange* pDX)
    {
        DDX_Control(pDX, 1, (CWnd*)((nint)b + 120));
        CPlcPwdDlg* ptr;
        CPlcPwdDlg* ptr2;
        int num;
        int num2;
        ptr = (CPlcPwdDlg*)((nint)b + 540);
        DDX_Control(pDX, 1031, (CWnd*)ptr);
        ptr2 = (CPlcPwdDlg*)((nint)b + 204);
        DDX_Control(pDX, 931, (CWnd*)ptr2);
        DDX_Text(pDX, 931, (ATL.CollectionItem*)((nint)b + 708));
        num2 = *(int*)((nint)b + 116);
        if (num2 == 2 || num2 == 3)
        {
            DDX_Control(pDX, 1030, (CWnd*)((nint)b + 456));
            DDX_Control(pDX, 933, (CWnd*)((nint)b + 372));
            DDX_Text(pDX, 933, (ATL.CollectionItem*)((nint)b + 712));
            DDX_Control(pDX, 932, (CWnd*)((nint)b + 288));
            DDX_Control(pDX, 935, (CWnd*)((nint)b + 624));
        }
        // The first field of a CDataExchange is its save-and-validate flag, so this block runs
        // only when data flows into the controls, not when it is being read back.
        if (*(int*)pDX == 0)
        {
            // Calls ikm before the per-mode calls, so those calls act on controls after ikm has
            // run.
            ikm(b);
            num = *(int*)((nint)b + 116);
            switch (num)
            {
                // Mode 1 calls jzz with 5 on only two controls (offsets 204 and 540). Modes other
                // than 1, 2 and 3 skip this step entirely.
                case 1:
                    jzz((CWnd*)ptr2, 5);
                    jzz((CWnd*)ptr, 5);
                    break;
                // Mode 2 also calls jzx with 0 on the control at +372, which is the only
                // difference from mode 3. Both modes touch the same six controls.
                case 2:
                    {
                        CPlcPwdDlg* ptr3;
                        ptr3 = (CPlcPwdDlg*)((nint)b + 372);
                        jzz((CWnd*)ptr3, 5);
                        jzx((CWnd*)ptr3, 0);
                        jzz((CWnd*)((nint)b + 456), 5);
                        jzz((CWnd*)ptr2, 5);
                        jzz((CWnd*)ptr, 5);
                        jzz((CWnd*)((nint)b + 288), 5);
                        jzz((CWnd*)((nint)b + 624), 5);
                        break;
                    }
                case 3:
                    {
                        jzz((CWnd*)((nint)b + 372), 5);
                        jzz((CWnd*)((nint)b + 456), 5);
                        jzz((CWnd*)ptr2, 5);
                        jzz((CWnd*)ptr, 5);
                        jzz((CWnd*)((nint)b + 288), 5);
                        jzz((CWnd*)((nint)b + 624), 5);
                        break;
                    }
            }
        }
    }
    internal unsafe static void ResetControls(CPlcPwdDlg* b)
    {
        ikm(b);
    }
    /// <summary>
    /// Calls kbo on the dialog first and then ikr, and returns kbo's result, not ikr's.
    /// </summary>
    internal unsafe static int DestroyDialog(CPlcPwdDlg* b)
    {
        int result = kbo((CDialog*)b);
        ikr(b);
        return result;
    }
    internal unsafe static void SetLimitText(CEdit* b, uint nMax)
    {
        // Sends message 197 to the window handle held at +32 of the edit object, with nMax as the
        // wParam.
        SendMessageA(*(int*)((nint)b + 32), 197u, nMax, 0);
    }
    internal unsafe static void ExchangeCheckState(CRestrictedWarning* b, CDataExchange* pExchangeData)
    {
        // Binds check box 1055 to the int at +116, so that field holds the check state after a
        // save.
        DDX_Check(pExchangeData, 1055, (int*)((nint)b + 116));
    }
    /// <summary>
    /// Stores the frame pointer as a 32-bit value at +40 and always reports 0.
    /// </summary>
    internal unsafe static int SetContainerFrame(CAxCbWindow* b, CContainerFrame* pFrame)
    {
        *(int*)((nint)b + 40) = (int)pFrame;
        return 0;
    }
    internal unsafe static IOleContainer** AsContainerPointer(ATL.ContainerSlot* b)
    {
        return (IOleContainer**)b;
    }
    /// <summary>
    /// Increments the count at +44 without any interlocking and returns the new value. Compare
    /// AddRefInterlocked, which increments atomically at a different offset.
    /// </summary>
    internal unsafe static uint AddRefCount(ATL.RefCounter* b)
    {
        *(int*)((nint)b + 44) = (*(int*)((nint)b + 44)) + 1;
        return (uint)(*(int*)((nint)b + 44));
    }
    /// <summary>
    /// The control's IUnknown lives inline at +236. This returns its address, not a pointer loaded
    /// from that slot.
    /// </summary>
    internal unsafe static IUnknown* GetControlUnknown(AxHostControl* b)
    {
        return (IUnknown*)((nint)b + 236);
    }
    /// <summary>
    /// b points 36 bytes into a host window, so b - 36 recovers the host and b - 32 is the host's
    /// window handle at +4. First it detaches the current control with imi, then tears down the old
    /// window, and only then attaches pUnkControl to hWnd. Returns 1 when hWnd is not a window,
    /// otherwise the result of ivj.
    /// </summary>
    internal unsafe static int AttachControl(AxHostControl* b, IUnknown* pUnkControl, HWND__* hWnd)
    {
        int result;
        uint num;
        result = 1;
        imi((AxHostControl*)((nint)b - 36));
        num = (uint)(*(int*)((nint)b - 32));
        if (num != 0u)
        {
            // The old window is redrawn before teardown. If bit 16 of the host flags at +200 is
            // set, ivv is called and the bit is cleared only if ivv returns non-null. If the bit
            // is clear, the old window is destroyed.
            RedrawWindow(num, null, null, 1287u);
            ATL.CAxHostWindow* ptr;
            ptr = (ATL.CAxHostWindow*)((nint)b - 36);
            if (((*(int*)((nint)ptr + 200)) & 16) != 0)
            {
                if (ivv((ATL.WindowImpl*)ptr, 1) != null)
                {
                    *(int*)((nint)ptr + 200) &= -17;
                }
            }
            else
            {
                DestroyWindow(*(int*)((nint)ptr + 4));
            }
        }
        if (IsWindow(hWnd) != 0)
        {
            ATL.CAxHostWindow* ptr2;
            int num2;
            uint num3;
            ptr2 = (ATL.CAxHostWindow*)((nint)b - 36);
            num2 = itq((ATL.WindowImpl*)ptr2, hWnd);
            *(int*)((nint)ptr2 + 200) ^= ((num2 << 4) ^ *(int*)((nint)ptr2 + 200)) & 16;
            result = ivj((ATL.CAxHostWindow*)((nint)b - 36), pUnkControl, true, 0);
            // A negative result from ivj rolls the attach back: the control is detached again, and
            // the window, if there is one, is redrawn and passed to ivw.
            if (result < 0)
            {
                imi((AxHostControl*)((nint)b - 36));
                num3 = (uint)(*(int*)((nint)b - 32));
                if (num3 != 0u)
                {
                    RedrawWindow(num3, null, null, 1287u);
                    ivw((ATL.CAxHostWindow*)((nint)b - 36));
                }
            }
        }
        return result;
    }
    /// <summary>
    /// A ControlSite sits 236 bytes into its AxHostControl, so subtracting 236 recovers the host,
    /// mapping null to null the way a base-class cast does. It then sets dirty bit 0 of the flags
    /// at +244.
    /// </summary>
    internal unsafe static int MarkDirty(ATL.ControlSite* b)
    {
        AxHostControl* ptr;
        if (b != null)
        {
            ptr = (AxHostControl*)((nint)b - 236);
        }
        else
        {
            ptr = null;
        }
        *(int*)((nint)ptr + 244) = *(int*)((nint)ptr + 244) | 1;
        return 0;
    }
    /// <summary>
    /// A ControlWrapper sits 240 bytes into its host. Returns 1 when dirty bit 0 is clear and 0
    /// when it is set: flags 3 give ~3 &amp; 1 = 0.
    /// </summary>
    internal unsafe static int IsNotDirty(ATL.ControlWrapper* b)
    {
        nint num;
        if (b != null)
        {
            num = (nint)b - 240;
        }
        else
        {
            num = 0;
        }
        return ~(*(int*)(num + 244)) & 1;
    }
    /// <summary>
    /// Same effect as MarkDirty, but reached from the wrapper interface at offset 240.
    /// </summary>
    internal unsafe static int MarkDirtyState(ATL.ControlWrapper* b)
    {
        AxHostControl* ptr;
        if (b != null)
        {
            ptr = (AxHostControl*)((nint)b - 240);
        }
        else
        {
            ptr = null;
        }
        *(int*)((nint)ptr + 244) = *(int*)((nint)ptr + 244) | 1;
        return 0;
    }
    internal unsafe static IUnknown* GetControlUnknownRef(AxHostControl* b)
    {
        return (IUnknown*)((nint)b + 236);
    }
    internal unsafe static void ReleaseHostWindow(AxHostControl* b)
    {
        jis((ATL.CAxHostWindow*)b);
    }
    /// <summary>
    /// Loads properties into the host through ipy, passing the host and its inline IUnknown at
    /// +236. The dirty bit is cleared only when ipy returns a non-negative result, so a failed load
    /// leaves the flag unchanged.
    /// </summary>
    internal unsafe static int LoadProperties(ATL.ControlWrapper* b, IStream* pStm, ATL.ATL_PROPMAP_ENTRY* pMap)
    {
        AxHostControl* ptr;
        if (b != null)
        {
            ptr = (AxHostControl*)((nint)b - 240);
        }
        else
        {
            ptr = null;
        }
        IUnknown* iUnknown;
        iUnknown = (IUnknown*)((nint)ptr + 236);
        int num = ipy(pStm, pMap, (void*)ptr, iUnknown);
        if (num >= 0)
        {
            *(int*)((nint)ptr + 244) = *(int*)((nint)ptr + 244) & -2;
        }
        return num;
    }
    /// <summary>
    /// Saves properties through ipr. The dirty bit is cleared only when the caller asked for it
    /// with a nonzero fClearDirty and the save succeeded.
    /// </summary>
    internal unsafe static int SaveProperties(ATL.ControlWrapper* b, IStream* pStm, int fClearDirty, ATL.ATL_PROPMAP_ENTRY* pMap)
    {
        AxHostControl* ptr;
        if (b != null)
        {
            ptr = (AxHostControl*)((nint)b - 240);
        }
        else
        {
            ptr = null;
        }
        IUnknown* iUnknown;
        iUnknown = (IUnknown*)((nint)ptr + 236);
        int num = ipr(pStm, fClearDirty, pMap, (void*)ptr, iUnknown);
        if (fClearDirty != 0 && num >= 0)
        {
            *(int*)((nint)ptr + 244) = *(int*)((nint)ptr + 244) & -2;
        }
        return num;
    }
    internal unsafe static IUnknown* GetOuterUnknown(AxHostControl* b)
    {
        return (IUnknown*)((nint)b + 236);
    }
    internal unsafe static int QueryInterfaceSafe(void* pv, _GUID* iid, void** ppvObject, uint dw)
    {
        int result;
        // This preset is replaced by jka's result whenever jka returns normally.
        result = -2147467259;
        try
        {
            result = jka(pv, iid, ppvObject, dw);
        }
        finally
        {
        }
        return result;
    }
    /// <summary>
    /// Adjusts the counter at +80 without interlocking. Each increment needs a matching
    /// DecrementLockCount.
    /// </summary>
    internal unsafe static void IncrementLockCount(AxHostControl* b)
    {
        *(int*)((nint)b + 80) = (*(int*)((nint)b + 80)) + 1;
    }
    internal unsafe static void DecrementLockCount(AxHostControl* b)
    {
        *(int*)((nint)b + 80) = (*(int*)((nint)b + 80)) - 1;
    }
    /// <summary>
    /// Initializes the critical section embedded at +20 with gsu. On success it sets the byte at
    /// section + 24, which the delete helpers test before calling DeleteCriticalSection. Any
    /// non-negative result is reported as 0, and failures pass their negative code through.
    /// </summary>
    internal unsafe static int InitLock(ATL.SafeLock* b)
    {
        int result;
        ATL.CComSafeDeleteCriticalSection* ptr;
        ptr = (ATL.CComSafeDeleteCriticalSection*)((nint)b + 20);
        result = gsu((ATL.CComCriticalSection*)ptr);
        if (result >= 0)
        {
            *(sbyte*)((nint)ptr + 24) = 1;
        }
        result = ((result < 0) ? result : 0);
        return result;
    }
    /// <summary>
    /// Atomically increments the count at +4 and returns the new value.
    /// </summary>
    internal unsafe static uint AddRefInterlocked(ATL.SafeLock* b)
    {
        return (uint)InterlockedIncrement((int*)((nint)b + 4));
    }
    internal unsafe static ATL.ControlSite* ToControlSite(ATL.ControlSite* b)
    {
        return b;
    }
    internal unsafe static ATL.ControlWrapper* ToControlWrapper(ATL.ControlWrapper* b)
    {
        return b;
    }
    /// <summary>
    /// Zeroes the stored pointer without releasing what it pointed to.
    /// </summary>
    internal unsafe static ATL.SlotHolder* ClearSlotValue(ATL.SlotHolder* b)
    {
        *(int*)b = 0;
        return b;
    }
    /// <summary>
    /// The critical section lies at b + 8 and its initialized flag at b + 32. The flag is cleared
    /// before DeleteCriticalSection, so a second call finds it zero and does not delete the section
    /// twice.
    /// </summary>
    internal unsafe static void DeleteAutoLock(ATL.AutoLockHost* b)
    {
        ATL.CComAutoDeleteCriticalSection* ptr;
        ATL.AutoLockCore* ptr2;
        ATL.CComAutoDeleteCriticalSection* ptr3;
        ptr2 = (ATL.AutoLockCore*)((nint)b + 4);
        ptr3 = (ATL.CComAutoDeleteCriticalSection*)((nint)ptr2 + 4);
        ptr = (ATL.CComAutoDeleteCriticalSection*)((nint)ptr3 + 24);
        if (*(byte*)ptr != 0)
        {
            *(sbyte*)ptr = 0;
            DeleteCriticalSection((_RTL_CRITICAL_SECTION*)ptr3);
        }
    }
    internal unsafe static IPersistPropertyBag* AsPersistPropertyBag(IPersistPropertyBag* b)
    {
        return b;
    }
    internal unsafe static IPersistStreamInit* AsPersistStreamInit(IPersistStreamInit* b)
    {
        return b;
    }
    internal unsafe static IPersist* AsPersist(IPersist* b)
    {
        return b;
    }
    internal unsafe static ATL.BoolFlag* ClearBoolFlag(ATL.BoolFlag* b)
    {
        *(int*)b = 0;
        return b;
    }
    internal unsafe static void NoOpRelease(ATL.SafeLock* b)
    {
    }
    /// <summary>
    /// Same layout and repeat-safe teardown as DeleteAutoLock, applied to a CriticalSectionOwner.
    /// </summary>
    internal unsafe static void DeleteLock(CriticalSectionOwner* b)
    {
        ATL.CComAutoDeleteCriticalSection* ptr;
        ATL.AutoLockCore* ptr2;
        ATL.CComAutoDeleteCriticalSection* ptr3;
        ptr2 = (ATL.AutoLockCore*)((nint)b + 4);
        ptr3 = (ATL.CComAutoDeleteCriticalSection*)((nint)ptr2 + 4);
        ptr = (ATL.CComAutoDeleteCriticalSection*)((nint)ptr3 + 24);
        if (*(byte*)ptr != 0)
        {
            *(sbyte*)ptr = 0;
            DeleteCriticalSection((_RTL_CRITICAL_SECTION*)ptr3);
        }
    }
    internal unsafe static void NoOpInit(ATL.SlotHolder* b)
    {
    }
    internal unsafe static int ReturnZero(ATL.SlotHolder* b)
    {
        return 0;
    }



    /// <summary>
    /// Here the section starts at b + 4, with its initialized flag 24 bytes beyond it. The section
    /// is deleted only while that flag is set.
    /// </summary>
    internal unsafe static void DeleteAutoCriticalSection(ATL.AutoLockCore* b)
    {
        ATL.CComAutoDeleteCriticalSection* ptr;
        ATL.CComAutoDeleteCriticalSection* ptr2;
        ptr2 = (ATL.CComAutoDeleteCriticalSection*)((nint)b + 4);
        ptr = (ATL.CComAutoDeleteCriticalSection*)((nint)ptr2 + 24);
        if (*(byte*)ptr != 0)
        {
            *(sbyte*)ptr = 0;
            DeleteCriticalSection((_RTL_CRITICAL_SECTION*)ptr2);
        }
    }
    internal unsafe static ATL.ContainerSlot* ClearContainerSlot(ATL.ContainerSlot* b)
    {
        *(int*)b = 0;
        return b;
    }
    internal unsafe static ISimpleFrameSite* AsFrameSite(ISimpleFrameSite* b)
    {
        return b;
    }
    internal unsafe static int NoOpLock(ATL.CComFakeCriticalSection* b)
    {
        return 0;
    }

    /// <summary>
    /// Fetches the hosted control of window h by sending message ble and storing the returned value
    /// as the interface pointer. A null pp returns a negative code without sending anything. A zero
    /// reply stores null and returns a different negative code.
    /// </summary>
    internal unsafe static int AtlAxGetControl(HWND__* h, IUnknown** pp)
    {
        int result;
        if (pp == null)
        {
            return -2147467261;
        }
        int num = SendMessageA(h, ble, 0u, 0);
        *(int*)pp = num;
        result = ((num == 0) ? (-2147467259) : 0);
        return result;
    }
    /// <summary>
    /// Ignores every argument and returns the same negative code.
    /// </summary>
    internal unsafe static int LoadUnsupported(void* b, _GUID* c, void** e, uint f)
    {
        return -2147467262;
    }
    /// <summary>
    /// Hands the stored pointer to the caller and zeroes the slot, so ownership moves without any
    /// release call.
    /// </summary>
    internal unsafe static IUnknown* DetachPointer(ATL.UnknownPointer* b)
    {
        int result;
        result = *(int*)b;
        *(int*)b = 0;
        return (IUnknown*)result;
    }
    /// <summary>
    /// Zeroes the slot after freeing, so a second call passes null to SysFreeString.
    /// </summary>
    internal unsafe static void FreeBstr(ATL.CComBSTR* b)
    {
        SysFreeString(*(int*)b);
        *(int*)b = 0;
    }
    /// <summary>
    /// A null pSrc makes the variant convert itself in place.
    /// </summary>
    internal unsafe static int ChangeVariantType(ATL.CComVariant* b, ushort vtNew, tagVARIANT* pSrc)
    {
        pSrc = ((pSrc != null) ? pSrc : ((tagVARIANT*)b));
        return VariantChangeType((tagVARIANT*)b, pSrc, 0, vtNew);
    }



    internal unsafe static int GetDispatchValue(ATL.DispatchSlot* b, int dwDispID, tagVARIANT* pVar)
    {
        return iqc((IDispatch*)(*(int*)b), dwDispID, pVar);
    }
    internal unsafe static IPersistStream** AsStreamPointer(ATL.StreamHolder* b)
    {
        return (IPersistStream**)b;
    }
    [return: MarshalAs(UnmanagedType.U1)]
    internal unsafe static bool IsSamePointer(ATL.StreamHolder* b, IPersistStream* pT)
    {
        // Compares only the stored 32-bit pointer value with pT, with no interface identity check.
        return (byte)((*(int*)b == (int)pT) ? 1 : 0) != 0;
    }
    [return: MarshalAs(UnmanagedType.U1)]
    internal unsafe static bool IsNotSamePointer(ATL.StreamHolder* b, IPersistStream* pT)
    {
        return (byte)((((*(int*)b == (int)pT) ? 1 : 0) == 0) ? 1 : 0) != 0;
    }
    internal unsafe static IDispatch** AsDispatchPointer(ATL.DispatchHolder* b)
    {
        return (IDispatch**)b;
    }
    /// <summary>
    /// Computes the bytes a BSTR occupies: the byte length, plus 4 for its length prefix and 2 for
    /// its terminator. A 2-character string has a byte length of 4, giving 10. Null gives 4.
    /// </summary>
    internal unsafe static uint GetBstrAllocSize(char* bstr)
    {
        int num;
        num = 4;
        if (bstr != null)
        {
            num = (int)SysStringByteLen(bstr) + 6;
        }
        return (uint)num;
    }
    /// <summary>
    /// Appends nLen characters from lpsz by building a new BSTR of the combined length, copying
    /// both parts into it, terminating it, and then freeing the old string. A null lpsz leaves the
    /// string as it is and returns 0.
    /// </summary>
    internal unsafe static int AppendString(ATL.CComBSTR* b, char* lpsz, int nLen)
    {
        if (lpsz != null)
        {
            int num;
            char* psz;
            uint num2;
            uint num3;
            num3 = (uint)(*(int*)b);
            // If a string already exists and nLen is 0 there is nothing to add, so the method
            // returns 0 without reallocating.
            if (num3 == 0u || nLen != 0)
            {
                num = (int)SysStringLen(num3);
                // A sum smaller than num means nLen + num has wrapped around, so the method fails
                // before allocating anything.
                if (nLen + num < num)
                {
                    return -2147024882;
                }
                psz = SysAllocStringLen(null, (uint)(nLen + num));
                if (psz == null)
                {
                    return -2147024882;
                }
                if (SysStringLen(*(int*)b) > 0u)
                {
                    // Copies the old content in bytes, two per character. Appending "cd" to "ab"
                    // copies 4 bytes here, puts 4 more at byte offset 4, and writes the terminator
                    // at byte offset 8.
                    gus((void*)psz, (uint)((nLen + num) << 1), (void*)(*(int*)b), (uint)(num << 1));
                }
                num2 = (uint)(nLen * 2);
                gus((void*)((nint)(num * 2) + (nint)psz), num2, (void*)lpsz, num2);
                *(short*)((nint)((nLen + num) * 2) + (nint)psz) = 0;
                // The old string is freed only after the new one is complete, so an allocation
                // failure above leaves the original untouched.
                SysFreeString(*(int*)b);
                *(int*)b = (int)psz;
                return 0;
            }
        }
        return 0;
    }
    internal unsafe static ATL.HandleValue* GetHandleValue(ATL.WindowHandleHolder* b)
    {
        return (ATL.HandleValue*)(*(int*)b);
    }
    internal unsafe static IAxWinHostWindow** AsAxWindowPointer(ATL.WindowHandleHolder* b)
    {
        return (IAxWinHostWindow**)b;
    }
    internal unsafe static ATL.WindowHandleHolder* ResetHandle(ATL.WindowHandleHolder* b)
    {
        *(int*)b = 0;
        return b;
    }
    internal unsafe static ATL.HandleSlot* ClearHandleSlot(ATL.HandleSlot* b)
    {
        *(int*)b = 0;
        return b;
    }
    internal unsafe static ATL.BufferHolder* SetPointerValue(ATL.BufferHolder* b, sbyte* p)
    {
        *(int*)b = (int)p;
        return b;
    }
    /// <summary>
    /// Writes _Marker into the first 4 bytes of the block and returns a pointer 8 bytes further on.
    /// _freea and the buffer-release helpers step back by the same 8 bytes to find that header.
    /// </summary>
    internal unsafe static void* _MarkAllocaS(void* _Ptr, uint _Marker)
    {
        if (_Ptr != null)
        {
            *(int*)_Ptr = (int)_Marker;
            _Ptr = (void*)((nint)_Ptr + 8);
        }
        return _Ptr;
    }
    internal unsafe static void _freea(void* _Memory)
    {
        if (_Memory != null)
        {
            _Memory = (void*)((nint)_Memory - 8);
            // Frees the block only when its header holds 56797. A block with any other marker is
            // left alone.
            if (*(int*)_Memory == 56797)
            {
                free(_Memory);
            }
        }
    }
    /// <summary>
    /// Frees the held block only when its header holds 56797, then zeroes the slot in every case.
    /// </summary>
    internal unsafe static void FreeBuffer(ATL.BufferHolder* b)
    {
        void* num;
        num = (void*)(*(int*)b);
        if (num != null)
        {
            num = (void*)((nint)num - 8);
            if (*(int*)num == 56797)
            {
                free(num);
            }
        }
        *(int*)b = 0;
    }
    /// <summary>
    /// Same steps as FreeBuffer: free on a matching marker, then zero the slot.
    /// </summary>
    internal unsafe static void ReleaseBuffer(ATL.BufferHolder* b)
    {
        void* num;
        num = (void*)(*(int*)b);
        if (num != null)
        {
            num = (void*)((nint)num - 8);
            if (*(int*)num == 56797)
            {
                free(num);
            }
        }
        *(int*)b = 0;
    }
    /// <summary>
    /// A size of 0 stores a null BSTR without allocating. An allocation failure stores null and
    /// then calls fge with a negative code.
    /// </summary>
    internal unsafe static ATL.CComBSTR* AllocateBstr(ATL.CComBSTR* b, int nSize)
    {
        if (nSize == 0)
        {
            *(int*)b = 0;
        }
        else
        {
            char* ptr;
            ptr = SysAllocStringLen(null, (uint)nSize);
            *(int*)b = (int)ptr;
            if ((byte)((ptr == null) ? 1 : 0) != 0)
            {
                fge(-2147024882);
            }
        }
        return b;
    }
    internal unsafe static ATL.WindowSlot* InitializeState(ATL.WindowSlot* b)
    {
        ixx((ATL.WindowImpl*)b);
        return b;
    }
    internal unsafe static IAxWinHostWindow* AsHostWindow(IAxWinHostWindow* b)
    {
        return b;
    }
    internal unsafe static IAxWinHostWindowLic* AsHostWindowLic(IAxWinHostWindowLic* b)
    {
        return b;
    }
    internal unsafe static IOleClientSite* AsClientSite(IOleClientSite* b)
    {
        return b;
    }
    internal unsafe static IOleInPlaceSite* AsInPlaceSite(IOleInPlaceSite* b)
    {
        return b;
    }
    internal unsafe static IOleInPlaceSiteEx* AsInPlaceSiteEx(IOleInPlaceSiteEx* b)
    {
        return b;
    }
    internal unsafe static IOleInPlaceSiteWindowless* AsInPlaceSiteWindowless(IOleInPlaceSiteWindowless* b)
    {
        return b;
    }
    internal unsafe static IOleControlSite* AsControlSite(IOleControlSite* b)
    {
        return b;
    }
    internal unsafe static IObjectWithSite* AsObjectWithSite(IObjectWithSite* b)
    {
        return b;
    }
    /// <summary>
    /// Zeroes the field at +4, not the one at the start of the object.
    /// </summary>
    internal unsafe static ATL.NestedSlot* ClearNestedHandle(ATL.NestedSlot* b)
    {
        ATL.InnerSlot* ptr;
        ptr = (ATL.InnerSlot*)((nint)b + 4);
        *(int*)ptr = 0;
        return b;
    }
    internal unsafe static IServiceProvider* AsServiceProvider(IServiceProvider* b)
    {
        return b;
    }



    internal unsafe static IAdviseSink* AsAdviseSink(IAdviseSink* b)
    {
        return b;
    }
    internal unsafe static IDocHostUIHandler* AsDocHostUIHandler(IDocHostUIHandler* b)
    {
        return b;
    }
    internal unsafe static IAxWinAmbientDispatch* AsAmbientDispatch(IAxWinAmbientDispatch* b)
    {
        return b;
    }
    internal unsafe static IAxWinAmbientDispatchEx* AsAmbientDispatchEx(IAxWinAmbientDispatchEx* b)
    {
        return b;
    }
    internal unsafe static ATL.BoundSlot* AsBoundSlot(ATL.BoundSlot* b)
    {
        return b;
    }
    internal unsafe static ATL.OleObjectSlot* ClearPointer(ATL.OleObjectSlot* b)
    {
        *(int*)b = 0;
        return b;
    }
    internal unsafe static ATL.ObjectSlot* ClearPointer(ATL.ObjectSlot* b)
    {
        *(int*)b = 0;
        return b;
    }
    internal unsafe static ATL.MonikerSlot* ClearPointer(ATL.MonikerSlot* b)
    {
        *(int*)b = 0;
        return b;
    }
    internal unsafe static ATL.PointSlot* ClearPointer(ATL.PointSlot* b)
    {
        *(int*)b = 0;
        return b;
    }
    internal unsafe static ATL.PropertySlot* ClearPointer(ATL.PropertySlot* b)
    {
        *(int*)b = 0;
        return b;
    }
    internal unsafe static ATL.QuerySlot* ClearPointer(ATL.QuerySlot* b)
    {
        *(int*)b = 0;
        return b;
    }
    internal unsafe static ATL.StorageSlot* ClearPointer(ATL.StorageSlot* b)
    {
        *(int*)b = 0;
        return b;
    }
    internal unsafe static ATL.RegisterSlot* ClearPointer(ATL.RegisterSlot* b)
    {
        *(int*)b = 0;
        return b;
    }
    internal unsafe static ATL.UnknownHolder* ClearPointer(ATL.UnknownHolder* b)
    {
        *(int*)b = 0;
        return b;
    }
    internal unsafe static ATL.ServiceSlot* ClearPointer(ATL.ServiceSlot* b)
    {
        *(int*)b = 0;
        return b;
    }
    internal unsafe static ATL.DispatchHolder* ClearPointer(ATL.DispatchHolder* b)
    {
        *(int*)b = 0;
        return b;
    }
    internal unsafe static ATL.DispatchSlot* ClearPointer(ATL.DispatchSlot* b)
    {
        *(int*)b = 0;
        return b;
    }
    internal unsafe static ATL.UiHandlerHolder* ClearPointer(ATL.UiHandlerHolder* b)
    {
        *(int*)b = 0;
        return b;
    }



    internal unsafe static ATL.UiHandlerSlot* ClearPointer(ATL.UiHandlerSlot* b)
    {
        *(int*)b = 0;
        return b;
    }
    internal unsafe static ATL.ViewHolder* ClearPointer(ATL.ViewHolder* b)
    {
        *(int*)b = 0;
        return b;
    }
    internal unsafe static ATL.UnknownSlot* ClearPointer(ATL.UnknownSlot* b)
    {
        *(int*)b = 0;
        return b;
    }
    internal unsafe static ATL.OwnerHolder* ClearPointer(ATL.OwnerHolder* b)
    {
        *(int*)b = 0;
        return b;
    }
    internal unsafe static ATL.ViewSlot* ClearPointer(ATL.ViewSlot* b)
    {
        *(int*)b = 0;
        return b;
    }
    [return: MarshalAs(UnmanagedType.U1)]
    internal unsafe static bool IsSameOleObject(ATL.OleObjectSlot* b, IOleObject* pT)
    {
        return (byte)((*(int*)b == (int)pT) ? 1 : 0) != 0;
    }
    [return: MarshalAs(UnmanagedType.U1)]
    internal unsafe static bool IsNotSameOleObject(ATL.OleObjectSlot* b, IOleObject* pT)
    {
        return (byte)((((*(int*)b == (int)pT) ? 1 : 0) == 0) ? 1 : 0) != 0;
    }
    internal unsafe static IOleClientSite** AsClientSitePointer(ATL.ClientSiteSlot* b)
    {
        return (IOleClientSite**)b;
    }
    [return: MarshalAs(UnmanagedType.U1)]
    internal unsafe static bool IsSameClientSite(ATL.ClientSiteSlot* b, IOleClientSite* pT)
    {
        return (byte)((*(int*)b == (int)pT) ? 1 : 0) != 0;
    }
    [return: MarshalAs(UnmanagedType.U1)]
    internal unsafe static bool IsNotSameClientSite(ATL.ClientSiteSlot* b, IOleClientSite* pT)
    {
        return (byte)((((*(int*)b == (int)pT) ? 1 : 0) == 0) ? 1 : 0) != 0;
    }
    internal unsafe static int IsChildWindow(ATL.CWindow* b, HWND__* hWnd)
    {
        return IsChild(*(int*)b, hWnd);
    }
    /// <summary>
    /// Passes the message currently being processed (the pointer stored at +24) to the window
    /// procedure at +32, for the window handle at +4. Message, wParam and lParam are read from
    /// offsets 4, 8 and 12, following the MSG layout. With no current message it returns 0.
    /// </summary>
    internal unsafe static int InvokeOriginalWndProc(ATL.WindowImpl* b)
    {
        ATL._ATL_MSG* ptr;
        int num;
        int result;
        ptr = (ATL._ATL_MSG*)(*(int*)((nint)b + 24));
        if (ptr != null)
        {
            uint num2, num3;
            num = *(int*)((nint)ptr + 12);
            num3 = (uint)(*(int*)((nint)ptr + 8));
            num2 = (uint)(*(int*)((nint)ptr + 4));
            result = CallWindowProcA(*(int*)((nint)b + 32), *(int*)((nint)b + 4), num2, num3, num);
        }
        else
        {
            result = 0;
        }
        return result;
    }
    /// <summary>
    /// Writes the child handle into c and returns c, so the result is a window wrapper rather than
    /// a raw handle.
    /// </summary>
    internal unsafe static ATL.CWindow* GetDialogItem(ATL.CWindow* b, ATL.CWindow* c, int nID)
    {
        *(int*)c = GetDlgItem(*(int*)b, nID);
        return c;
    }
    internal unsafe static ATL.StoredPointer* GetStoredPointer(ATL.BstrHolder* b)
    {
        return (ATL.StoredPointer*)(*(int*)b);
    }
    internal unsafe static IUnknown* GetStoredUnknown(ATL.ControlHolder2* b)
    {
        // Loads the interface pointer stored at +80, not the address of that slot.
        return (IUnknown*)(*(int*)((nint)b + 80));
    }
    /// <summary>
    /// Works like AttachControl but detaches with jis, and skips teardown and re-setup when hWnd is
    /// already the host window. The local flag records whether this call ran itq, so a failed ivj
    /// calls ivw only for a window that this call set up.
    /// </summary>
    internal unsafe static int ReattachControl(ATL.CAxHostWindow* b, IUnknown* pUnkControl, HWND__* hWnd)
    {
        int result;
        uint num;
        bool subclassed;
        result = 1;
        jis((ATL.CAxHostWindow*)((nint)b - 36));
        subclassed = false;
        num = (uint)(*(int*)((nint)b - 32));
        // The old window is redrawn and passed to ivw only when it differs from the target hWnd.
        if (num != 0u && !((int)num == (int)hWnd))
        {
            RedrawWindow(num, null, null, 1287u);
            ivw((ATL.CAxHostWindow*)((nint)b - 36));
        }
        if (IsWindow(hWnd) != 0)
        {
            ATL.CAxHostWindow* ptr2;
            int num2;
            if (!(*(int*)((nint)b - 32) == (int)hWnd))
            {
                ptr2 = (ATL.CAxHostWindow*)((nint)b - 36);
                num2 = itq((ATL.WindowImpl*)ptr2, hWnd);
                *(int*)((nint)ptr2 + 200) ^= ((num2 << 4) ^ *(int*)((nint)ptr2 + 200)) & 16;
                subclassed = true;
            }
            result = ivj((ATL.CAxHostWindow*)((nint)b - 36), pUnkControl, true, 0);
            if (result < 0)
            {
                jis((ATL.CAxHostWindow*)((nint)b - 36));
                num = (uint)(*(int*)((nint)b - 32));
                if (num != 0u)
                {
                    RedrawWindow(num, null, null, 1287u);
                    if (subclassed)
                    {
                        ivw((ATL.CAxHostWindow*)((nint)b - 36));
                    }
                }
            }
        }
        return result;
    }
    internal unsafe static int SetAmbientDispatch(ATL.CAxHostWindow* b, IDispatch* pDisp)
    {
        // Stores the dispatch pointer into the slot at +84 through jgb and always reports 0.
        jgb((ATL.DispatchSlot*)((nint)b + 84), pDisp);
        return 0;
    }
    internal unsafe static IDocHostUIHandlerDispatch* GetDocHostUIHandler(ATL.UiHandlerHolder* b)
    {
        return (IDocHostUIHandlerDispatch*)(*(int*)b);
    }



    /// <summary>
    /// Stores the handler into the slot at +88 through itn and always reports 0.
    /// </summary>
    internal unsafe static int SetDocHostUIHandler(ATL.CAxHostWindow* b, IDocHostUIHandlerDispatch* pUIHandler)
    {
        itn((ATL.UiHandlerSlot*)((nint)b + 88), pUIHandler);
        return 0;
    }
    internal unsafe static int GetClassName(HWND__* hWnd, sbyte* lpClassName, int nMaxCount)
    {
        return GetClassNameA(hWnd, lpClassName, nMaxCount);
    }
    /// <summary>
    /// Walks p1 one character at a time with CharNextA, so multibyte characters are skipped whole,
    /// and checks each one against every character in p2. It returns the position just after the
    /// first match: p1 "a=b" with p2 "=;" returns a pointer to "b". Returns null when p1 is null or
    /// nothing matches, and comparisons use only the lead byte.
    /// </summary>
    internal unsafe static sbyte* FindAnyChar(sbyte* p1, sbyte* p2)
    {
        if (p1 != null)
        {
            sbyte* ptr;
            sbyte ch;
            while (*p1 != 0)
            {
                ptr = p2;
                if (p2 != null)
                {
                    while ((ch = *ptr) != 0)
                    {
                        if (*p1 == ch)
                        {
                            return CharNextA(p1);
                        }
                        ptr = CharNextA(ptr);
                        if (ptr == null)
                        {
                            break;
                        }
                    }
                }
                p1 = CharNextA(p1);
                if (p1 == null)
                {
                    break;
                }
            }
        }
        return null;
    }
    internal unsafe static sbyte* GetStringBuffer(ATL.AnsiString* b)
    {
        return (sbyte*)(*(int*)b);
    }
    /// <summary>
    /// Makes *ppBuff point to at least nLength bytes. The inline buffer is used when nLength fits
    /// in nFixedBufferLength, and the heap otherwise. Null arguments and negative lengths call fge
    /// with a negative code before any change is made.
    /// </summary>
    internal unsafe static void EnsureBufferSize(sbyte** ppBuff, int nLength, sbyte* pszFixedBuffer, int nFixedBufferLength)
    {
        if (ppBuff == null)
        {
            fge(-2147024809);
        }
        if (nLength < 0)
        {
            fge(-2147024809);
        }
        if (pszFixedBuffer == null)
        {
            fge(-2147024809);
        }
        uint old;
        old = (uint)(*(int*)ppBuff);
        // When the current buffer is on the heap, a larger need grows it with _recalloc. A need
        // that fits frees the heap block and switches back to the inline buffer.
        if (!((int)old == (int)pszFixedBuffer))
        {
            if (nLength > nFixedBufferLength)
            {
                sbyte* ptr2;
                ptr2 = (sbyte*)_recalloc((void*)old, (uint)nLength, 1u);
                if (ptr2 == null)
                {
                    fge(-2147024882);
                }
                *(int*)ppBuff = (int)ptr2;
            }
            else
            {
                free((void*)old);
                *(int*)ppBuff = (int)pszFixedBuffer;
            }
        }
        else if (nLength > nFixedBufferLength)
        {
            *(int*)ppBuff = (int)calloc((uint)nLength, 1u);
        }
        else
        {
            *(int*)ppBuff = (int)pszFixedBuffer;
        }
        // Catches a failed calloc from the branch that starts on the inline buffer, since that
        // branch has no check of its own.
        if (*(int*)ppBuff == 0)
        {
            fge(-2147024882);
        }
    }
    /// <summary>
    /// Converts a UTF-16 string into the ANSI buffer using the given code page. A null psz stores a
    /// null pointer.
    /// </summary>
    internal unsafe static void SetConvertedString(ATL.AnsiString* b, char* psz, uint nConvertCodePage)
    {
        if (psz == null)
        {
            *(int*)b = 0;
        }
        else
        {
            int num2, num3;
            // Allows 4 bytes per UTF-16 unit, terminator included: "abc" is 4 units, so 16 bytes
            // are reserved.
            num2 = (int)(lstrlenW(psz) + 1);
            num3 = num2 << 2;
            EnsureBufferSize((sbyte**)b, num3, (sbyte*)((nint)b + 4), 128);



            if (0 == WideCharToMultiByte(nConvertCodePage, 0u, psz, num2, *(int*)b, num3, 0, 0))
            {
                // When GetLastError returns 122, the retry first calls WideCharToMultiByte with no
                // output buffer to get the exact size, then resizes and converts again. Any other
                // failure, or a failed retry, ends in ThrowLastError.
                if (GetLastError() == 122u)
                {
                    num3 = WideCharToMultiByte(nConvertCodePage, 0u, psz, num2, 0, 0, 0, 0);
                    EnsureBufferSize((sbyte**)b, num3, (sbyte*)((nint)b + 4), 128);
                    if (0 != WideCharToMultiByte(nConvertCodePage, 0u, psz, num2, *(int*)b, num3, 0, 0))
                    {
                        return;
                    }
                }
                ThrowLastError();
            }
        }
    }
    /// <summary>
    /// Points the buffer at the inline storage before converting, because EnsureBufferSize frees
    /// any pointer that differs from the inline buffer. Code page 3 is passed to the conversion.
    /// </summary>
    internal unsafe static ATL.AnsiString* InitFromWide(ATL.AnsiString* b, char* psz)
    {
        *(int*)b = (int)((nint)b + 4);
        SetConvertedString(b, psz, 3u);
        return b;
    }
    /// <summary>
    /// Frees pBuff unless it is the fixed buffer. nFixedBufferLength is not used.
    /// </summary>
    internal unsafe static void FreeBufferIfDynamic(sbyte* pBuff, sbyte* pszFixedBuffer, int nFixedBufferLength)
    {
        if ((nint)pBuff != (nint)pszFixedBuffer)
        {
            free((void*)pBuff);
        }
    }
    /// <summary>
    /// Frees the active buffer only when it is not the inline storage at +4. The slot is not zeroed
    /// afterward.
    /// </summary>
    internal unsafe static void FreeDynamicBuffer(ATL.AnsiString* b)
    {
        sbyte* ptr;
        ptr = (sbyte*)(*(int*)b);
        if ((nint)ptr != (nint)b + 4)
        {
            free((void*)ptr);
        }
    }
}
