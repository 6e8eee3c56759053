/*
 * Bridges native editor structures and managed editor objects. Most helpers read or write 32-bit
 * fields at fixed byte offsets of native structs, or forward to native routines with short names.
 * Native splitter and window objects are allocated with cleanup if construction fails. Managed
 * objects are kept in native memory as GCHandle values in Alloc/Assign/Get/Free families, and the
 * window handlers reach the managed side through them. A window holds an IGraphicEditor handle at
 * offset 364, a GraphicEditorControl handle at 360 and an IGeInfoClient handle at 376. A slot must
 * be allocated before it is assigned or read, and freeing it zeroes it.
 */
using System;
using System.Diagnostics;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using Syritia.GraphicData;
using Syritia.ST.Graphic;
using Syritia.ST.Graphic.GraphicSafeEditor;
using GE_WRAPPER;

internal partial class Module1
{
    /// <summary>
    /// Maps a CRT error code to an outcome: 0 and 80 are returned unchanged. 12 goes to
    /// AfxThrowMemoryException, then AfxThrowInvalidArgException. 22 and 34 go to
    /// AfxThrowInvalidArgException and are returned if that call comes back. Any other code also
    /// goes to AfxThrowInvalidArgException, but the return value in that case is 0, not the code.
    /// </summary>
    internal static int AfxCrtErrorCheck(int error)
    {
        switch (error)
        {
            case 0:
            case 80:
                return error;
            case 12:
                Module1.AfxThrowMemoryException();
                Module1.AfxThrowInvalidArgException();
                return error;
            case 22:
            case 34:
                Module1.AfxThrowInvalidArgException();
                return error;
            default:
                Module1.AfxThrowInvalidArgException();
                return 0;
        }
    }

    /// <summary>
    /// Runs memcpy_s with the destination capacity _S1max and byte count _N, then routes its result
    /// through the same code groups as AfxCrtErrorCheck: 0 and 80 pass silently, and 12, 22/34 and
    /// other codes go to the Afx throw helpers. Nothing is returned, so callers only see failure
    /// through those helpers.
    /// </summary>
    internal unsafe static void CheckedMemcpy(void* _S1, uint _S1max, void* _S2, uint _N)
    {
        switch (Module1.memcpy_s(_S1, _S1max, _S2, _N))
        {
            case 0:
            case 80:
                break;
            case 12:
                Module1.AfxThrowMemoryException();
                Module1.AfxThrowInvalidArgException();
                Module1.AfxThrowInvalidArgException();
                break;
            case 22:
            case 34:
                Module1.AfxThrowInvalidArgException();
                Module1.AfxThrowInvalidArgException();
                break;
            default:
                Module1.AfxThrowInvalidArgException();
                break;
        }
    }

    /// <summary>
    /// Returns the raw int at offset 12 of the device context; callers treat a nonzero value as
    /// true.
    /// </summary>
    internal unsafe static int IsPrinting(DeviceContext* b)
    {
        return *(int*)((byte*)b + 12);
    }

    /// <summary>
    /// Copies the four edges from lpSrcRect into b through CopyRect and returns b so the call can
    /// be chained.
    /// </summary>
    internal unsafe static CRect* InitRect(CRect* b, tagRECT* lpSrcRect)
    {
        Module1.CopyRect((tagRECT*)((System.IntPtr)(void*)b), lpSrcRect);
        return b;
    }

    /// <summary>
    /// A null region yields null; otherwise the handle is the int stored at offset 4 of the CRgn.
    /// </summary>
    internal unsafe static HRGN__* GetRegionHandle(CRgn* b)
    {
        HRGN__* result;
        if (b == null)
        {
            result = null;
        }
        else
        {
            result = (HRGN__*)(*(int*)((byte*)b + 4));
        }
        return result;
    }

    /// <summary>
    /// Creates a native rectangular region from the two corners and hands it to dkr together with
    /// the CRgn, returning whatever dkr reports.
    /// </summary>
    internal unsafe static int CreateRectRegion(CRgn* b, int x1, int y1, int x2, int y2)
    {
        return Module1.dkr((CGdiObject*)b, (void*)Module1.CreateRectRgn(x1, y1, x2, y2));
    }

    /// <summary>
    /// Returns the address of offset 32 inside the document, not a copy, so writes through the
    /// result change the document.
    /// </summary>
    internal unsafe static Handle* GetDocumentTitle(CDocument* b)
    {
        return (Handle*)((byte*)b + 32);
    }

    internal unsafe static CObject* InitObject(CObject* b)
    {
        return b;
    }

    internal unsafe static void ReleaseObject(CObject* b)
    {
    }

    /// <summary>
    /// Height is the bottom edge (offset 12) minus the top edge (offset 4). For a rect built by
    /// InitRect(c, 10, 20, 110, 70), this gives 70 - 20 = 50.
    /// </summary>
    internal unsafe static int RectHeight(CRect* b)
    {
        return *(int*)((byte*)b + 12) - *(int*)((byte*)b + 4);
    }

    /// <summary>
    /// Width is the right edge (offset 8) minus the left edge (offset 0). For InitRect(c, 10, 20,
    /// 110, 70), this gives 110 - 10 = 100. Nothing stops a negative result when right is less than
    /// left.
    /// </summary>
    internal unsafe static int RectWidth(CRect* b)
    {
        return *(int*)((byte*)b + 8) - *(int*)b;
    }

    internal unsafe static uint MenuEnableItem(CMenu* b, uint nIDEnableItem, uint nEnable)
    {
        // Passes the menu's int at offset 4 to EnableMenuItem and returns its result as uint.
        return (uint)Module1.EnableMenuItem(*(int*)((byte*)b + 4), nIDEnableItem, nEnable);
    }

    internal unsafe static CMenu* GetWindowSystemMenu(Window* b, int bRevert)
    {
        // Uses the int at offset 32 of the window as the argument to GetSystemMenu, then wraps the
        // returned menu through dku.
        return Module1.dku(Module1.GetSystemMenu(*(int*)((byte*)b + 32), bRevert));
    }

    internal unsafe static int ShowMessageBox(Window* b, sbyte* lpszText, sbyte* lpszCaption, uint nType)
    {
        return Module1.dkv(b, lpszText, lpszCaption, nType);
    }

    /// <summary>
    /// Lays out a rect as four ints at offsets 0, 4, 8 and 12 in left, top, right, bottom order.
    /// RectWidth and RectHeight read this same layout.
    /// </summary>
    internal unsafe static CRect* InitRect(CRect* c, int l, int t, int r, int b)
    {
        *(int*)c = l;
        *(int*)((byte*)c + 4) = t;
        *(int*)((byte*)c + 8) = r;
        *(int*)((byte*)c + 12) = b;
        return c;
    }

    /// <summary>
    /// Allocates 508 bytes and runs cnz on them as the splitter constructor. The flag is set only
    /// once cnz has returned. If cnz throws, the finally block sees the flag still false and frees
    /// the raw buffer through FreeBuffer, so the memory is not leaked. A null allocation returns
    /// null without calling cnz.
    /// </summary>
    internal unsafe static CObject* CreateSplitterObject()
    {
        GE_WRAPPER.GeSplitter* ptr = (GE_WRAPPER.GeSplitter*)Module1.@new(508u);
        bool flag = false;
        GE_WRAPPER.GeSplitter* result;
        try
        {
            if (ptr != null)
            {
                result = Module1.cnz(ptr);
                flag = true;
            }
            else
            {
                result = (GE_WRAPPER.GeSplitter*)((void*)0);
                flag = true;
            }
        }
        finally
        {
            if (!flag)
            {
                Module1.___CxxCallUnwindDelDtor((delegate* <void*, void>)(&Module1.FreeBuffer), (void*)ptr);
            }
        }
        return (CObject*)result;
    }

    /// <summary>
    /// Returns the runtime class descriptor supplied by dlc; the splitter argument is not involved.
    /// </summary>
    internal unsafe static CRuntimeClass* GetSplitterRuntimeClass()
    {
        return Module1.dlc();
    }

    /// <summary>
    /// The parameter b is ignored; the map comes from cod alone.
    /// </summary>
    internal unsafe static AFX_MSGMAP* GetSplitterMessageMap(GE_WRAPPER.GeSplitter* b)
    {
        return Module1.cod();
    }

    internal unsafe static void DoDataExchange(Window* b, CDataExchange* pDX)
    {
    }

    /// <summary>
    /// Stores cx at offset 0 and cy at offset 4, the layout the size struct is read with.
    /// </summary>
    internal unsafe static CSize* InitSize(CSize* b, int initCX, int initCY)
    {
        *(int*)b = initCX;
        *(int*)((byte*)b + 4) = initCY;
        return b;
    }

    internal unsafe static int TranslateGetText(CGeTranslate* b, uint* dwHandle, sbyte** text)
    {
        return 0;
    }

    internal unsafe static int TranslateSetText(CGeTranslate* b, uint dwHandle, sbyte* pszText)
    {
        return 0;
    }

    internal unsafe static int TranslateReset(CGeTranslate* b)
    {
        return 0;
    }

    internal unsafe static void TranslateSetDocument(CGeTranslate* b, GE_WRAPPER.GeDocument* pDoc)
    {
    }

    /// <summary>
    /// Treats the first int of the smart pointer as the object address and returns it.
    /// </summary>
    internal unsafe static ATL.ObjectData* GetObjectData(ATL.ObjectPtr* b)
    {
        return (ATL.ObjectData*)(*(int*)b);
    }

    /// <summary>
    /// Zeroes the stored pointer no matter what nNull holds.
    /// </summary>
    internal unsafe static ATL.NullablePtr* InitNullablePtr(ATL.NullablePtr* b, int nNull)
    {
        *(int*)b = 0;
        return b;
    }

    /// <summary>
    /// Returns the address of the pointer slot itself, so a callee can write a new interface
    /// pointer into it.
    /// </summary>
    internal unsafe static IVarData** GetVarDataAddress(ATL.VarDataPtr* b)
    {
        return (IVarData**)b;
    }

    /// <summary>
    /// Reads the pointer stored in the slot, as opposed to GetVarDataAddress, which returns the
    /// slot's address.
    /// </summary>
    internal unsafe static ATL.VarDataRef* GetVarDataPointer(ATL.VarDataPtr* b)
    {
        return (ATL.VarDataRef*)(*(int*)b);
    }

    internal unsafe static ATL.RawPtr* InitRawPtr(ATL.RawPtr* b)
    {
        *(int*)b = 0;
        return b;
    }

    /// <summary>
    /// Returns the slot address for out-parameter use; the slot should be empty beforehand, as
    /// InitBusNavPtr leaves it.
    /// </summary>
    internal unsafe static IBusNavIO2** GetBusNavAddress(ATL.BusNavPtr* b)
    {
        return (IBusNavIO2**)b;
    }

    internal unsafe static ATL.BusNavRef* GetBusNavPointer(ATL.BusNavPtr* b)
    {
        return (ATL.BusNavRef*)(*(int*)b);
    }

    /// <summary>
    /// True when the stored pointer differs from pT; compares addresses only.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    internal unsafe static bool BusNavNotEquals(ATL.BusNavPtr* b, IBusNavIO2* pT)
    {
        return *(int*)b != (int)pT;
    }

    internal unsafe static ATL.VarDataPtr* InitVarDataPtr(ATL.VarDataPtr* b, int nNull)
    {
        *(int*)b = 0;
        return b;
    }

    internal unsafe static ATL.BusNavPtr* InitBusNavPtr(ATL.BusNavPtr* b)
    {
        *(int*)b = 0;
        return b;
    }

    /// <summary>
    /// True when the stored pointer equals pT; a freshly initialized pointer equals a null pT.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    internal unsafe static bool BusNavEquals(ATL.BusNavPtr* b, IBusNavIO2* pT)
    {
        return *(int*)b == (int)pT;
    }

    internal unsafe static int GetDebugEventCode(GeDebugEvent* b)
    {
        return 0;
    }

    internal unsafe static int GetDebugEventData(GeDebugEvent* b)
    {
        return 0;
    }

    /// <summary>
    /// Same pattern as CreateSplitterObject, with a 492-byte buffer and cpy as the constructor. The
    /// buffer is freed through FreeBuffer only if cpy throws, and a failed allocation returns null.
    /// </summary>
    internal unsafe static CObject* CreateWindowObject()
    {
        GE_WRAPPER.GeWindow* ptr = (GE_WRAPPER.GeWindow*)Module1.@new(492u);
        bool flag = false;
        GE_WRAPPER.GeWindow* result;
        try
        {
            if (ptr != null)
            {
                result = Module1.cpy(ptr);
                flag = true;
            }
            else
            {
                result = (GE_WRAPPER.GeWindow*)((void*)0);
                flag = true;
            }
        }
        finally
        {
            if (!flag)
            {
                Module1.___CxxCallUnwindDelDtor((delegate* <void*, void>)(&Module1.FreeBuffer), (void*)ptr);
            }
        }
        return (CObject*)result;
    }

    internal unsafe static CRuntimeClass* GetWindowRuntimeClass()
    {
        return Module1.dnh();
    }

    /// <summary>
    /// b is ignored; the message map comes from cpx.
    /// </summary>
    internal unsafe static AFX_MSGMAP* GetWindowMessageMap(GE_WRAPPER.GeWindow* b)
    {
        return Module1.cpx();
    }

    /// <summary>
    /// Always runs ReleaseIndexManager. The memory is deleted only when bit 0 of flag is set: flag
    /// 1 releases and frees, while flag 0 releases and leaves the memory to the caller. The pointer
    /// is returned either way.
    /// </summary>
    internal unsafe static void* DeleteIndexManager(GE_WRAPPER.GeIndexManager* permanentifnotdeleted, uint flag)
    {
        Module1.ReleaseIndexManager(permanentifnotdeleted);
        if ((flag & 1u) != 0u)
        {
            Module1.delete((void*)permanentifnotdeleted);
        }
        return permanentifnotdeleted;
    }

    /// <summary>
    /// Same scheme as DeleteIndexManager: diq runs first, then delete only when bit 0 of flag is
    /// set.
    /// </summary>
    internal unsafe static void* DeleteHandle(Handle* c, uint flag)
    {
        Module1.diq(c);
        if ((flag & 1u) != 0u)
        {
            Module1.delete((void*)c);
        }
        return c;
    }

    internal unsafe static void WindowDefaultHandler(GE_WRAPPER.GeWindow* b)
    {
    }

    /// <summary>
    /// Only interfaceId 65 is answered. It writes b + 4 into *ppvObject, or null when b lies
    /// exactly 320 bytes above address zero, and returns 0. Every other id returns the negative
    /// failure code and leaves *ppvObject untouched.
    /// </summary>
    internal unsafe static int QueryWindowInterface(GE_WRAPPER.GeWindow* b, int interfaceId, void** ppvObject)
    {
        if (interfaceId == 65)
        {
            GE_WRAPPER.GeWindow* value;
            if ((byte*)b - 320 != (byte*)0)
            {
                value = (GE_WRAPPER.GeWindow*)((byte*)b + 4);
            }
            else
            {
                value = (GE_WRAPPER.GeWindow*)((void*)0);
            }
            *(int*)ppvObject = (int)value;
            return 0;
        }
        return -2147467262;
    }

    /// <summary>
    /// The document pointer is the int stored at offset 84 of the window.
    /// </summary>
    internal unsafe static GE_WRAPPER.GeDocument* GetWindowDocument(GE_WRAPPER.GeWindow* b)
    {
        return (GE_WRAPPER.GeDocument*)(*(int*)((byte*)b + 84));
    }

    /// <summary>
    /// The shift and control key states read here are not used. The event itself is forwarded to
    /// djv with the window.
    /// </summary>
    internal unsafe static void OnWindowKeyDown(GE_WRAPPER.GeWindow* b, uint nChar, uint nRepCnt, uint nFlags)
    {
        Module1.GetKeyState(16);
        Module1.GetKeyState(17);
        Module1.djv((Window*)((void*)b));
    }

    /// <summary>
    /// cqh runs first on the native window. Then the IGraphicEditor held at offset 364 refreshes
    /// its view and then its scroll bars. There is no null check, so the handle's target must
    /// already be set.
    /// </summary>
    internal unsafe static void OnWindowUpdate(GE_WRAPPER.GeWindow* b, CView* pSender, int lHint, CObject* pHint)
    {
        Module1.cqh(b);
        IntPtr target = new IntPtr(*(int*)((byte*)b + 364));
        GCHandle gchandle = (GCHandle)target;
        ((IGraphicEditor)gchandle.Target).UpdateView();
        IntPtr target2 = new IntPtr(*(int*)((byte*)b + 364));
        GCHandle gchandle2 = (GCHandle)target2;
        ((IGraphicEditor)gchandle2.Target).UpdateScrollBars();
    }

    /// <summary>
    /// The managed editor gets BeforeCloseEditor only when its handle has a target. dmt runs in
    /// both cases, and only after the editor was notified.
    /// </summary>
    internal unsafe static void OnWindowDestroy(GE_WRAPPER.GeWindow* b)
    {
        IntPtr target = new IntPtr(*(int*)((byte*)b + 364));
        GCHandle gchandle = (GCHandle)target;
        if (gchandle.Target != null)
        {
            IntPtr target2 = new IntPtr(*(int*)((byte*)b + 364));
            GCHandle gchandle2 = (GCHandle)target2;
            ((IGraphicEditor)gchandle2.Target).BeforeCloseEditor();
        }
        Module1.dmt((CView*)((void*)b));
    }

    internal unsafe static int OnWindowMessage(GE_WRAPPER.GeWindow* b, uint wparam, int lparam)
    {
        return 0;
    }

    internal unsafe static int OnWindowMouseWheel(GE_WRAPPER.GeWindow* b, uint nFlags, short zDelta, CPoint pt)
    {
        return 1;
    }

    /// <summary>
    /// Skips the call when no editor is attached, unlike ZoomIn, ZoomOut and ZoomNorm, which call
    /// without checking.
    /// </summary>
    internal unsafe static void ShowOverview(GE_WRAPPER.GeWindow* b)
    {
        IntPtr target = new IntPtr(*(int*)((byte*)b + 364));
        GCHandle gchandle = (GCHandle)target;
        if (gchandle.Target != null)
        {
            IntPtr target2 = new IntPtr(*(int*)((byte*)b + 364));
            GCHandle gchandle2 = (GCHandle)target2;
            ((IGraphicEditor)gchandle2.Target).ShowOverview();
        }
    }

    /// <summary>
    /// Forwards to the IGraphicEditor at offset 364; a null target raises NullReferenceException.
    /// </summary>
    internal unsafe static void ZoomIn(GE_WRAPPER.GeWindow* b)
    {
        IntPtr target = new IntPtr(*(int*)((byte*)b + 364));
        GCHandle gchandle = (GCHandle)target;
        ((IGraphicEditor)gchandle.Target).ZoomIn();
    }

    internal unsafe static void ZoomOut(GE_WRAPPER.GeWindow* b)
    {
        IntPtr target = new IntPtr(*(int*)((byte*)b + 364));
        GCHandle gchandle = (GCHandle)target;
        ((IGraphicEditor)gchandle.Target).ZoomOut();
    }

    internal unsafe static void ZoomNorm(GE_WRAPPER.GeWindow* b)
    {
        IntPtr target = new IntPtr(*(int*)((byte*)b + 364));
        GCHandle gchandle = (GCHandle)target;
        ((IGraphicEditor)gchandle.Target).ZoomNorm();
    }

    /// <summary>
    /// Stores id at offset 440; RequestHelp does not read this field.
    /// </summary>
    internal unsafe static void SetHelpId(GE_WRAPPER.GeWindow* b, int id)
    {
        *(int*)((byte*)b + 440) = id;
    }

    /// <summary>
    /// Sends the given id, not the one stored by SetHelpId, along with the int at offset 32, the
    /// same field GetWindowSystemMenu passes to GetSystemMenu.
    /// </summary>
    internal unsafe static void RequestHelp(GE_WRAPPER.GeWindow* b, int id)
    {
        Module1.UtlHelpRequest(*(int*)((byte*)b + 32), (uint)id);
    }

    /// <summary>
    /// Forwards to the editor at offset 364 with no null check.
    /// </summary>
    internal unsafe static void CreateNewWorkSheet(GE_WRAPPER.GeWindow* b)
    {
        IntPtr target = new IntPtr(*(int*)((byte*)b + 364));
        GCHandle gchandle = (GCHandle)target;
        ((IGraphicEditor)gchandle.Target).CreateNewWorkSheet();
    }

    /// <summary>
    /// Stores the unsigned start and end coordinates as ints in the order sx, sy, ex, ey at offsets
    /// 0 to 12.
    /// </summary>
    internal unsafe static LineCoor* InitLineCoordinates(LineCoor* b, uint sx, uint sy, uint ex, uint ey)
    {
        *(int*)b = (int)sx;
        *(int*)((byte*)b + 4) = (int)sy;
        *(int*)((byte*)b + 8) = (int)ex;
        *(int*)((byte*)b + 12) = (int)ey;
        return b;
    }

    internal unsafe static void ConnectGraphicObject(GE_WRAPPER.GeWindow* b, IGraphicObject graphObject, long connectorNumber, gd.GdRichtung dir, GE_WRAPPER.GeGraficData* pGe)
    {
    }

    /// <summary>
    /// Reads offset 360, the GraphicEditorControl handle, rather than the IGraphicEditor handle at
    /// 364 that the other forwarders use.
    /// </summary>
    internal unsafe static uint GetCompilerCrc(GE_WRAPPER.GeWindow* b)
    {
        IntPtr target = new IntPtr(*(int*)((byte*)b + 360));
        GCHandle gchandle = (GCHandle)target;
        return ((GraphicEditorControl)gchandle.Target).GetCompilerCrc();
    }

    /// <summary>
    /// The info client at offset 376 is optional here: with no target the notification is dropped.
    /// </summary>
    internal unsafe static void NotifyBusNavHardwareChanged(GE_WRAPPER.GeWindow* b)
    {
        IntPtr target = new IntPtr(*(int*)((byte*)b + 376));
        GCHandle gchandle = (GCHandle)target;
        if (gchandle.Target != null)
        {
            IntPtr target2 = new IntPtr(*(int*)((byte*)b + 376));
            GCHandle gchandle2 = (GCHandle)target2;
            ((IGeInfoClient)gchandle2.Target).BusNavHWChangedNotification();
        }
    }

    /// <summary>
    /// Like NotifyBusNavHardwareChanged, this does nothing when no info client is attached.
    /// </summary>
    internal unsafe static void NotifySignalDataDescriptionChanged(GE_WRAPPER.GeWindow* b)
    {
        IntPtr target = new IntPtr(*(int*)((byte*)b + 376));
        GCHandle gchandle = (GCHandle)target;
        if (gchandle.Target != null)
        {
            IntPtr target2 = new IntPtr(*(int*)((byte*)b + 376));
            GCHandle gchandle2 = (GCHandle)target2;
            ((IGeInfoClient)gchandle2.Target).SignalDataDescriptionChangedNotification();
        }
    }

    /// <summary>
    /// Unlike the two notifications above, the three compile notifications call the info client
    /// without checking, so one must be attached.
    /// </summary>
    internal unsafe static void NotifyPreCompile(GE_WRAPPER.GeWindow* b)
    {
        IntPtr target = new IntPtr(*(int*)((byte*)b + 376));
        GCHandle gchandle = (GCHandle)target;
        ((IGeInfoClient)gchandle.Target).PreCompileNotification();
    }

    internal unsafe static void NotifyCompileStarted(GE_WRAPPER.GeWindow* b)
    {
        IntPtr target = new IntPtr(*(int*)((byte*)b + 376));
        GCHandle gchandle = (GCHandle)target;
        ((IGeInfoClient)gchandle.Target).CompileStartedNotification();
    }

    internal unsafe static void NotifyCompileFinished(GE_WRAPPER.GeWindow* b)
    {
        IntPtr target = new IntPtr(*(int*)((byte*)b + 376));
        GCHandle gchandle = (GCHandle)target;
        ((IGeInfoClient)gchandle.Target).CompileFinishedNotification();
    }

    /// <summary>
    /// True when dmo returns 0 for str1 and the value dig produces from str2.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    internal unsafe static bool HandlesEqual(Handle* str1, Handle* str2)
    {
        return Module1.dmo(str1, Module1.dig((AtlFileHandle*)str2)) == 0;
    }

    /// <summary>
    /// Allocates a normal GCHandle with a null target and stores its value as an int in the slot.
    /// The target can then be set later with AssignEditorControlHandle without allocating again.
    /// </summary>
    [DebuggerStepThrough]
    internal unsafe static EditorControlHandle* AllocEditorControlHandle(EditorControlHandle* b)
    {
        IntPtr value = (IntPtr)GCHandle.Alloc(null);
        *(int*)b = (int)value.ToPointer();
        return b;
    }

    /// <summary>
    /// Allocates a normal GCHandle for t, which keeps t reachable until FreeEditorControlHandle,
    /// and stores the handle value in the slot.
    /// </summary>
    internal unsafe static EditorControlHandle* AllocEditorControlHandle(EditorControlHandle* b, GraphicEditorControl t)
    {
        IntPtr value = (IntPtr)GCHandle.Alloc(t);
        *(int*)b = (int)value.ToPointer();
        return b;
    }

    /// <summary>
    /// Frees the handle and zeroes the slot. The slot must hold a live handle, because reading or
    /// freeing it again afterwards uses a zero value.
    /// </summary>
    [DebuggerStepThrough]
    internal unsafe static void FreeEditorControlHandle(EditorControlHandle* b)
    {
        IntPtr target = new IntPtr(*(int*)b);
        GCHandle gchandle = (GCHandle)target;
        gchandle.Free();
        *(int*)b = 0;
    }

    /// <summary>
    /// Replaces the target of the handle already in the slot. The handle value itself does not
    /// change, so native copies of the slot stay valid.
    /// </summary>
    [DebuggerStepThrough]
    internal unsafe static EditorControlHandle* AssignEditorControlHandle(EditorControlHandle* b, GraphicEditorControl t)
    {
        IntPtr target = new IntPtr(*(int*)b);
        GCHandle gchandle = (GCHandle)target;
        gchandle.Target = t;
        return b;
    }

    /// <summary>
    /// Copies only the target object from r's handle into b's handle. Both slots keep their own
    /// handles and must each be freed.
    /// </summary>
    internal unsafe static EditorControlHandle* AssignEditorControlHandle(EditorControlHandle* b, EditorControlHandle* r)
    {
        IntPtr target = new IntPtr(*(int*)r);
        GCHandle gchandle = (GCHandle)target;
        IntPtr target2 = new IntPtr(*(int*)b);
        GCHandle gchandle2 = (GCHandle)target2;
        gchandle2.Target = gchandle.Target;
        return b;
    }

    /// <summary>
    /// Returns the current target, which is null for a handle allocated without one.
    /// </summary>
    internal unsafe static GraphicEditorControl GetEditorControl(EditorControlHandle* b)
    {
        IntPtr target = new IntPtr(*(int*)b);
        GCHandle gchandle = (GCHandle)target;
        return (GraphicEditorControl)gchandle.Target;
    }

    /// <summary>
    /// Identical to GetEditorControl.
    /// </summary>
    internal unsafe static GraphicEditorControl ToEditorControl(EditorControlHandle* b)
    {
        IntPtr target = new IntPtr(*(int*)b);
        GCHandle gchandle = (GCHandle)target;
        return (GraphicEditorControl)gchandle.Target;
    }

    /// <summary>
    /// Same allocation scheme as AllocEditorControlHandle, for IGraphicEditor; window handlers read
    /// such a slot at offset 364.
    /// </summary>
    [DebuggerStepThrough]
    internal unsafe static GraphicEditorHandle* AllocGraphicEditorHandle(GraphicEditorHandle* b)
    {
        IntPtr value = (IntPtr)GCHandle.Alloc(null);
        *(int*)b = (int)value.ToPointer();
        return b;
    }

    internal unsafe static GraphicEditorHandle* AllocGraphicEditorHandle(GraphicEditorHandle* b, IGraphicEditor t)
    {
        IntPtr value = (IntPtr)GCHandle.Alloc(t);
        *(int*)b = (int)value.ToPointer();
        return b;
    }

    /// <summary>
    /// Frees the editor handle and zeroes the slot. Window handlers that read offset 364 must not
    /// run after this.
    /// </summary>
    [DebuggerStepThrough]
    internal unsafe static void FreeGraphicEditorHandle(GraphicEditorHandle* b)
    {
        IntPtr target = new IntPtr(*(int*)b);
        GCHandle gchandle = (GCHandle)target;
        gchandle.Free();
        *(int*)b = 0;
    }

    [DebuggerStepThrough]
    internal unsafe static GraphicEditorHandle* AssignGraphicEditorHandle(GraphicEditorHandle* b, IGraphicEditor t)
    {
        IntPtr target = new IntPtr(*(int*)b);
        GCHandle gchandle = (GCHandle)target;
        gchandle.Target = t;
        return b;
    }

    /// <summary>
    /// Shares r's target with b while keeping both handles separate.
    /// </summary>
    internal unsafe static GraphicEditorHandle* AssignGraphicEditorHandle(GraphicEditorHandle* b, GraphicEditorHandle* r)
    {
        IntPtr target = new IntPtr(*(int*)r);
        GCHandle gchandle = (GCHandle)target;
        IntPtr target2 = new IntPtr(*(int*)b);
        GCHandle gchandle2 = (GCHandle)target2;
        gchandle2.Target = gchandle.Target;
        return b;
    }

    internal unsafe static IGraphicEditor GetGraphicEditor(GraphicEditorHandle* b)
    {
        IntPtr target = new IntPtr(*(int*)b);
        GCHandle gchandle = (GCHandle)target;
        return (IGraphicEditor)gchandle.Target;
    }

    internal unsafe static IGraphicEditor ToGraphicEditor(GraphicEditorHandle* b)
    {
        IntPtr target = new IntPtr(*(int*)b);
        GCHandle gchandle = (GCHandle)target;
        return (IGraphicEditor)gchandle.Target;
    }

    /// <summary>
    /// Allocates an empty print handle whose target can be set later by AssignEditorPrintHandle.
    /// </summary>
    [DebuggerStepThrough]
    internal unsafe static EditorPrintHandle* AllocEditorPrintHandle(EditorPrintHandle* b)
    {
        IntPtr value = (IntPtr)GCHandle.Alloc(null);
        *(int*)b = (int)value.ToPointer();
        return b;
    }

    internal unsafe static EditorPrintHandle* AllocEditorPrintHandle(EditorPrintHandle* b, IGraphicEditorPrint t)
    {
        IntPtr value = (IntPtr)GCHandle.Alloc(t);
        *(int*)b = (int)value.ToPointer();
        return b;
    }

    /// <summary>
    /// Frees the print handle and zeroes its slot.
    /// </summary>
    [DebuggerStepThrough]
    internal unsafe static void FreeEditorPrintHandle(EditorPrintHandle* b)
    {
        IntPtr target = new IntPtr(*(int*)b);
        GCHandle gchandle = (GCHandle)target;
        gchandle.Free();
        *(int*)b = 0;
    }

    [DebuggerStepThrough]
    internal unsafe static EditorPrintHandle* AssignEditorPrintHandle(EditorPrintHandle* b, IGraphicEditorPrint t)
    {
        IntPtr target = new IntPtr(*(int*)b);
        GCHandle gchandle = (GCHandle)target;
        gchandle.Target = t;
        return b;
    }

    /// <summary>
    /// Copies the print target from r into b's existing handle.
    /// </summary>
    internal unsafe static EditorPrintHandle* AssignEditorPrintHandle(EditorPrintHandle* b, EditorPrintHandle* r)
    {
        IntPtr target = new IntPtr(*(int*)r);
        GCHandle gchandle = (GCHandle)target;
        IntPtr target2 = new IntPtr(*(int*)b);
        GCHandle gchandle2 = (GCHandle)target2;
        gchandle2.Target = gchandle.Target;
        return b;
    }

    /// <summary>
    /// Allocates an empty handle for a UserControl, using the same slot scheme as the other
    /// families.
    /// </summary>
    [DebuggerStepThrough]
    internal unsafe static UserControlHandle* AllocUserControlHandle(UserControlHandle* b)
    {
        IntPtr value = (IntPtr)GCHandle.Alloc(null);
        *(int*)b = (int)value.ToPointer();
        return b;
    }

    internal unsafe static UserControlHandle* AllocUserControlHandle(UserControlHandle* b, UserControl t)
    {
        IntPtr value = (IntPtr)GCHandle.Alloc(t);
        *(int*)b = (int)value.ToPointer();
        return b;
    }

    /// <summary>
    /// Frees the UserControl handle and resets the slot to zero.
    /// </summary>
    [DebuggerStepThrough]
    internal unsafe static void FreeUserControlHandle(UserControlHandle* b)
    {
        IntPtr target = new IntPtr(*(int*)b);
        GCHandle gchandle = (GCHandle)target;
        gchandle.Free();
        *(int*)b = 0;
    }

    [DebuggerStepThrough]
    internal unsafe static UserControlHandle* AssignUserControlHandle(UserControlHandle* b, UserControl t)
    {
        IntPtr target = new IntPtr(*(int*)b);
        GCHandle gchandle = (GCHandle)target;
        gchandle.Target = t;
        return b;
    }

    /// <summary>
    /// Copies the control from r's handle into b's handle, leaving both handles allocated.
    /// </summary>
    internal unsafe static UserControlHandle* AssignUserControlHandle(UserControlHandle* b, UserControlHandle* r)
    {
        IntPtr target = new IntPtr(*(int*)r);
        GCHandle gchandle = (GCHandle)target;
        IntPtr target2 = new IntPtr(*(int*)b);
        GCHandle gchandle2 = (GCHandle)target2;
        gchandle2.Target = gchandle.Target;
        return b;
    }

    internal unsafe static UserControl GetUserControl(UserControlHandle* b)
    {
        IntPtr target = new IntPtr(*(int*)b);
        GCHandle gchandle = (GCHandle)target;
        return (UserControl)gchandle.Target;
    }

    internal unsafe static UserControl ToUserControl(UserControlHandle* b)
    {
        IntPtr target = new IntPtr(*(int*)b);
        GCHandle gchandle = (GCHandle)target;
        return (UserControl)gchandle.Target;
    }

    /// <summary>
    /// Allocates an empty info client handle. The notification forwarders read such a slot at
    /// offset 376, and the checked ones then skip the call while the target is null.
    /// </summary>
    [DebuggerStepThrough]
    internal unsafe static InfoClientHandle* AllocInfoClientHandle(InfoClientHandle* b)
    {
        IntPtr value = (IntPtr)GCHandle.Alloc(null);
        *(int*)b = (int)value.ToPointer();
        return b;
    }

    internal unsafe static InfoClientHandle* AllocInfoClientHandle(InfoClientHandle* b, IGeInfoClient t)
    {
        IntPtr value = (IntPtr)GCHandle.Alloc(t);
        *(int*)b = (int)value.ToPointer();
        return b;
    }

    /// <summary>
    /// Frees the info client handle and zeroes its slot.
    /// </summary>
    [DebuggerStepThrough]
    internal unsafe static void FreeInfoClientHandle(InfoClientHandle* b)
    {
        IntPtr target = new IntPtr(*(int*)b);
        GCHandle gchandle = (GCHandle)target;
        gchandle.Free();
        *(int*)b = 0;
    }

    [DebuggerStepThrough]
    internal unsafe static InfoClientHandle* AssignInfoClientHandle(InfoClientHandle* b, IGeInfoClient t)
    {
        IntPtr target = new IntPtr(*(int*)b);
        GCHandle gchandle = (GCHandle)target;
        gchandle.Target = t;
        return b;
    }

    /// <summary>
    /// Copies the info client from r's handle into b's handle.
    /// </summary>
    internal unsafe static InfoClientHandle* AssignInfoClientHandle(InfoClientHandle* b, InfoClientHandle* r)
    {
        IntPtr target = new IntPtr(*(int*)r);
        GCHandle gchandle = (GCHandle)target;
        IntPtr target2 = new IntPtr(*(int*)b);
        GCHandle gchandle2 = (GCHandle)target2;
        gchandle2.Target = gchandle.Target;
        return b;
    }

    internal unsafe static IGeInfoClient GetInfoClient(InfoClientHandle* b)
    {
        IntPtr target = new IntPtr(*(int*)b);
        GCHandle gchandle = (GCHandle)target;
        return (IGeInfoClient)gchandle.Target;
    }

    internal unsafe static IGeInfoClient ToInfoClient(InfoClientHandle* b)
    {
        IntPtr target = new IntPtr(*(int*)b);
        GCHandle gchandle = (GCHandle)target;
        return (IGeInfoClient)gchandle.Target;
    }

    /// <summary>
    /// Allocates a GCHandle with a null target and stores its value in the slot, like the other
    /// Alloc helpers.
    /// </summary>
    [DebuggerStepThrough]
    internal unsafe static InfoHandle* AllocInfoHandle(InfoHandle* b)
    {
        IntPtr value = (IntPtr)GCHandle.Alloc(null);
        *(int*)b = (int)value.ToPointer();
        return b;
    }
}
