internal partial class Module1
{
    /// <summary>
    /// Offset where each window wrapper (window, tool tip, button, combo box, page) keeps its
    /// window handle; every SendMessageA call below reads the handle from here.
    /// </summary>
    private const int WindowHandleOffset = 32;
    /// <summary>
    /// The pointer-array layout used below puts the data pointer at 4, the element count at 8 and
    /// the allocated capacity at 12, with 4-byte slots.
    /// </summary>
    private const int ArrayDataOffset = 4;
    private const int ArraySizeOffset = 8;
    private const int ArrayMaxSizeOffset = 12;
    /// <summary>
    /// The archive's mode word; bit ArchiveLoadFlag set means the archive is loading, clear means
    /// it is storing.
    /// </summary>
    private const int ArchiveModeOffset = 24;
    private const int ArchiveLoadFlag = 1;
    /// <summary>
    /// Caps a chunk so that chunk * 4 still fits in a uint: 536870911 * 4 = 2147483644, which is
    /// below 2^32.
    /// </summary>
    private const uint MaxChunkElements = 536870911u;
    private const int ArchiveEndOfFile = 3;
    /// <summary>
    /// The HRESULT for out of memory, used when a BSTR allocation returns null.
    /// </summary>
    private const int EOutOfMemory = -2147024882;
    /// <summary>
    /// memcpy_s error codes: 12 (no memory) becomes a memory exception, 80 (truncate) is tolerated,
    /// and any other nonzero code becomes an invalid-argument exception.
    /// </summary>
    private const int ErrorNoMemory = 12;
    private const int ErrorTruncate = 80;
    /// <summary>
    /// Resource type passed to AfxFindResourceHandle so the icon lookup searches group-icon
    /// resources.
    /// </summary>
    private const int ResourceTypeGroupIcon = 14;

    private const uint ButtonGetCheck = 240u;
    private const uint ButtonSetCheck = 241u;
    private const uint ComboAddString = 323u;
    private const uint ComboGetCount = 326u;
    private const uint ComboGetCurSel = 327u;
    private const uint ComboFindString = 332u;
    private const uint ComboSelectString = 333u;
    private const uint ComboSetCurSel = 334u;
    private const uint ComboGetItemData = 336u;
    private const uint ComboSetItemData = 337u;
    private const uint ComboFindStringExact = 344u;
    private const uint ToolTipActivate = 1025u;
    private const uint ToolTipRelayEvent = 1031u;

    /// <summary>
    /// Moves nCount 4-byte pointer slots to or from the archive in chunks of at most
    /// MaxChunkElements, picking the direction from the archive's load bit; a zero count does
    /// nothing and may pass a null array.
    /// </summary>
    internal static unsafe void SerializeControlBarPointers(CArchive* ar, CAxcControlBar** pElements, int nCount)
    {
        // A null array is only rejected when there is something to transfer.
        if (nCount != 0 && pElements == null)
        {
            AfxThrowInvalidArgException();
        }
        uint remaining = (uint)nCount;
        byte* cursor = (byte*)pElements;
        // Load bit clear means storing, so the pointer bytes are written straight from the
        // caller's buffer.
        if ((*(int*)((nint)ar + ArchiveModeOffset) & ArchiveLoadFlag) == 0)
        {
            while (remaining > 0u)
            {
                // Example: with 600000000 elements the first pass moves 536870911 (2147483644
                // bytes) and the second moves the remaining 63129089.
                uint chunk = remaining < MaxChunkElements ? remaining : MaxChunkElements;
                WriteArchive(ar, cursor, chunk * 4u);
                remaining -= chunk;
                cursor += chunk * 4u;
            }
        }
        else
        {
            while (remaining > 0u)
            {
                uint chunk = remaining < MaxChunkElements ? remaining : MaxChunkElements;
                uint byteCount = chunk * 4u;
                // A short read means the stream ended early, so the load stops with an end-of-file
                // archive exception and does not leave a half-read chunk.
                if (ReadArchive(ar, cursor, byteCount) != byteCount)
                {
                    AfxThrowArchiveException(ArchiveEndOfFile, 0);
                    return;
                }
                remaining -= chunk;
                cursor += byteCount;
            }
        }
    }

    /// <summary>
    /// Reads the frame's style word from a fixed offset inside the frame object.
    /// </summary>
    internal static unsafe int GetMdiFrameStyle(SECMDIFrameWnd* frame)
    {
        return *(int*)((nint)frame + 2196);
    }

    internal static unsafe uint GetBmpTransparentColor(SECMDIFrameWnd* frame)
    {
        return *(uint*)((nint)frame + 2280);
    }

    /// <summary>
    /// Stores the transparent color and the flag that says whether to use it, in two adjacent
    /// fields.
    /// </summary>
    internal static unsafe void SetBmpTransparentColor(SECMDIFrameWnd* frame, uint clrBmpTransparent, int bUseCustomBmpTransparentColor)
    {
        *(uint*)((nint)frame + 2280) = clrBmpTransparent;
        *(int*)((nint)frame + 2284) = bUseCustomBmpTransparentColor;
    }

    internal static unsafe void WriteArchiveBuffer(CArchive* ar, void* lpBuf, uint nCount)
    {
        // Reads exactly nCount bytes into lpBuf; any shortfall raises an end-of-file archive
        // exception.
        if (ReadArchive(ar, lpBuf, nCount) != nCount)
        {
            AfxThrowArchiveException(ArchiveEndOfFile, 0);
        }
    }

    internal static unsafe int IsArchiveStoring(CArchive* ar)
    {
        // Returns 1 when the load bit is clear and 0 when it is set; for example, a mode word of 1
        // gives ~1 & 1 = 0.
        return ~*(int*)((nint)ar + ArchiveModeOffset) & ArchiveLoadFlag;
    }

    /// <summary>
    /// Bounds-checked element access: index 0..count-1 gives the address of slot nIndex in the
    /// 4-byte data buffer, and anything else throws an invalid-argument exception; the trailing
    /// null is only reached if that throw returns.
    /// </summary>
    internal static unsafe ATL.CollectionItem* GetStringElementPtr(CStringArray* array, int nIndex)
    {
        if (nIndex >= 0 && nIndex < *(int*)((nint)array + ArraySizeOffset))
        {
            return (ATL.CollectionItem*)(*(int*)((nint)array + ArrayDataOffset) + nIndex * 4);
        }
        AfxThrowInvalidArgException();
        return null;
    }

    internal static unsafe ATL.CollectionItem* GetStringElementRef(CStringArray* array, int nIndex)
    {
        if (nIndex >= 0 && nIndex < *(int*)((nint)array + ArraySizeOffset))
        {
            return (ATL.CollectionItem*)(*(int*)((nint)array + ArrayDataOffset) + nIndex * 4);
        }
        AfxThrowInvalidArgException();
        return null;
    }

    internal static unsafe int GetStringCount(CStringArray* array)
    {
        // Count only; the allocated capacity at ArrayMaxSizeOffset may be larger.
        return *(int*)((nint)array + ArraySizeOffset);
    }

    /// <summary>
    /// Multibyte-aware character search, so a byte inside a double-byte character is not matched as
    /// _c.
    /// </summary>
    internal static unsafe sbyte* _tcschr(sbyte* _s1, uint _c)
    {
        return (sbyte*)_mbschr((byte*)_s1, _c);
    }

    internal static unsafe sbyte* FindCharMultibyte(sbyte* _S, uint _C)
    {
        return (sbyte*)_mbschr((byte*)_S, _C);
    }

    /// <summary>
    /// Same bounds-checked 4-byte slot lookup as the string array, returning the address of the
    /// stored button pointer rather than the button itself.
    /// </summary>
    internal static unsafe SECStdBtn** GetButtonPtr(SECCustomToolBar.SECBtnArray* array, int nIndex)
    {
        if (nIndex >= 0 && nIndex < *(int*)((nint)array + ArraySizeOffset))
        {
            return (SECStdBtn**)(*(int*)((nint)array + ArrayDataOffset) + nIndex * 4);
        }
        AfxThrowInvalidArgException();
        return null;
    }

    internal static unsafe CWnd* FindTopWindow(sbyte* lpszClassName, sbyte* lpszWindowName)
    {
        // Looks up a top-level window by class and title and wraps the handle in a window object;
        // a failed lookup passes a null handle on.
        return WindowFromHandle(FindWindowA(lpszClassName, lpszWindowName));
    }

    internal static unsafe int IsWindowZoomed(CWnd* window)
    {
        return IsZoomed(*(HWND__**)((nint)window + WindowHandleOffset));
    }

    /// <summary>
    /// Writes x at offset 0 and y at offset 4, then returns the same point so the call can be
    /// chained.
    /// </summary>
    internal static unsafe CPoint* InitPoint(CPoint* point, int initX, int initY)
    {
        *(int*)point = initX;
        *(int*)((nint)point + 4) = initY;
        return point;
    }

    internal static unsafe void SetAutoHide(SECControlBar* bar, int _bAutoHide)
    {
        *(int*)((nint)bar + 356) = _bAutoHide;
        UpdateControlBarAutoHide(bar);
    }

    internal static unsafe HICON__* LoadAppIcon(CWinApp* app, uint nIDResource)
    {
        // Only the low 16 bits of the ID are kept, because a resource ID passed as a name is a
        // 16-bit integer.
        ushort resourceId = (ushort)nIDResource;
        return LoadIconA(AfxFindResourceHandle(resourceId, ResourceTypeGroupIcon), resourceId);
    }

    internal static unsafe int CreateFontObject(CFont* font, int nHeight, int nWidth, int nEscapement, int nOrientation, int nWeight, byte bItalic, byte bUnderline, byte cStrikeOut, byte nCharSet, byte nOutPrecision, byte nClipPrecision, byte nQuality, byte nPitchAndFamily, sbyte* lpszFacename)
    {
        // Creates the GDI font from the given parameters and attaches its handle to the CFont
        // wrapper; the return value is the attach result.
        return AttachGdiObject((CGdiObject*)font, (void*)CreateFontA(nHeight, nWidth, nEscapement, nOrientation, nWeight, bItalic, bUnderline, cStrikeOut, nCharSet, nOutPrecision, nClipPrecision, nQuality, nPitchAndFamily, lpszFacename));
    }

    internal static unsafe int ClearVariantResult(ATL.CComVariant* variant)
    {
        // Returns the HRESULT from clearing the variant, while ReleaseVariant below discards it.
        return VariantClear((tagVARIANT*)variant);
    }

    internal static unsafe void ReleaseVariant(ATL.CComVariant* variant)
    {
        VariantClear((tagVARIANT*)variant);
    }

    internal static unsafe ATL.CComVariant* InitVariant(ATL.CComVariant* variant)
    {
        // Puts the variant into the empty state and returns it so the call can be chained.
        VariantInit((tagVARIANT*)variant);
        return variant;
    }

    /// <summary>
    /// Stores a new BSTR copy of a wide string in the wrapper's single pointer field; the old
    /// pointer is overwritten without being freed.
    /// </summary>
    internal static unsafe ATL.CComBSTR* AssignBstr(ATL.CComBSTR* bstr, char* pSrc)
    {
        // A null source leaves the wrapper empty with no allocation and no error.
        if (pSrc == null)
        {
            *(char**)bstr = null;
        }
        else
        {
            char* allocated = SysAllocString(pSrc);
            *(char**)bstr = allocated;
            // The null result is stored first, so the wrapper is already empty when the
            // out-of-memory COM error is raised.
            if (allocated == null)
            {
                ThrowComError(EOutOfMemory);
            }
        }
        return bstr;
    }

    internal static unsafe ATL.IAtlStringMgr* GetStringManager()
    {
        return AfxGetStringManager();
    }

    internal static unsafe int OpenProjectOfType(CMainFrame* frame, int zType, sbyte* szProjPath)
    {
        return OpenProject(frame, zType, szProjPath);
    }

    internal static unsafe int DispatchMessage(tagMSG* lpMsg)
    {
        return DispatchMessageA(lpMsg);
    }

    internal static unsafe sbyte* _tcsncpy(sbyte* _Dst, sbyte* _Source, uint _Count)
    {
        // Copies at most _Count bytes using the multibyte routine, so the count is in bytes, not
        // characters.
        return (sbyte*)_mbsnbcpy((byte*)_Dst, (byte*)_Source, _Count);
    }

    /// <summary>
    /// Converts an ANSI string into a new BSTR and stores it in the wrapper; the -1 length means
    /// the source's whole null-terminated length.
    /// </summary>
    internal static unsafe ATL.CComBSTR* AssignBstrFromAnsi(ATL.CComBSTR* bstr, sbyte* pSrc)
    {
        if (pSrc != null)
        {
            char* allocated = A2WBSTR(pSrc, -1);
            *(char**)bstr = allocated;
            // On success the converted string stays in the wrapper; on failure the out-of-memory
            // COM error is raised.
            if (allocated != null)
            {
                return bstr;
            }
            ThrowComError(EOutOfMemory);
        }
        *(char**)bstr = null;
        return bstr;
    }

    internal static unsafe sbyte* strstr(sbyte* _Str, sbyte* _SubStr)
    {
        return FindSubstring(_Str, _SubStr);
    }

    internal static unsafe int _tcsnicmp(sbyte* _String1, sbyte* _String2, uint _Char_count)
    {
        // Case-insensitive multibyte compare limited to _Char_count bytes; a result of 0 means the
        // prefixes match.
        return _mbsnbicmp((byte*)_String1, (byte*)_String2, _Char_count);
    }

    /// <summary>
    /// Dynamic-creation factory: allocates the page's 280 bytes, runs its constructor, and returns
    /// it as a CObject.
    /// </summary>
    internal static unsafe CObject* CreateBackupPage()
    {
        CBackupPage* page = (CBackupPage*)@new(280u);
        bool constructed = false;
        CBackupPage* result;
        try
        {
            result = page != null ? ConstructBackupPage(page) : null;
            // Set only once the constructor has returned, so the finally block can tell a normal
            // exit from an exception.
            constructed = true;
        }
        finally
        {
            // If the constructor threw, the raw storage from @new is released during unwinding so
            // it does not leak; a null allocation gives a null result with no constructor call.
            if (!constructed)
            {
                ___CxxCallUnwindDelDtor(&DeleteObjectStorage, (void*)page);
            }
        }
        return (CObject*)result;
    }

    internal static unsafe CRuntimeClass* GetBackupPageClass()
    {
        return GetPropertyPageClass();
    }

    /// <summary>
    /// Binds the two numeric interval fields and the two radio groups to their controls; each
    /// interval is range-checked right after its exchange so values outside 5..9999 are rejected.
    /// </summary>
    internal static unsafe void ExchangeBackupPageData(CBackupPage* page, CDataExchange* pDX)
    {
        uint* firstInterval = (uint*)((nint)page + 136);
        DDX_Text(pDX, 716, firstInterval);
        // On a save pass the check runs on the value just read from the control, for example 3
        // fails and 5 passes.
        DDV_MinMaxUInt(pDX, *firstInterval, 5u, 9999u);
        DDX_Radio(pDX, 713, (int*)((nint)page + 140));
        uint* secondInterval = (uint*)((nint)page + 144);
        DDX_Text(pDX, 712, secondInterval);
        DDV_MinMaxUInt(pDX, *secondInterval, 5u, 9999u);
        DDX_Radio(pDX, 709, (int*)((nint)page + 148));
    }

    internal static unsafe AFX_MSGMAP* GetBackupPageMessageMap(CBackupPage* page)
    {
        return BackupPageMessageMap();
    }

    internal static unsafe int InitBackupPageDialog(CBackupPage* page)
    {
        // Pulls control values into the page fields before handing off to the base property-page
        // logic.
        UpdateWindowData((CWnd*)page, 1);
        return PropertyPageOnKillActive((CPropertyPage*)page);
    }

    internal static unsafe int PreTranslateBackupPageMessage(CBackupPage* page, tagMSG* pMsg)
    {
        // Relays only after the page window exists; before that the message is not forwarded and 0
        // is returned.
        if (*(HWND__**)((nint)page + WindowHandleOffset) != null)
        {
            // Forwards the message to the tool tip whose handle is stored at offset 200 so it can
            // show tips for mouse activity, then lets the base page translate it.
            SendMessageA(*(HWND__**)((nint)page + 200), ToolTipRelayEvent, 0u, (int)pMsg);
            return PropertyPagePreTranslate((CPropertyPage*)page, pMsg);
        }
        return 0;
    }

    /// <summary>
    /// Re-enables dependent controls first, then marks the page modified only if a field now
    /// differs from its saved copy.
    /// </summary>
    internal static unsafe void OnBackupEditChanged(CBackupPage* page)
    {
        UpdateBackupControls(page);
        SetPageModified((CPropertyPage*)page, HasBackupChanges(page) ? 1 : 0);
    }

    internal static unsafe void OnBackupModeChanged(CBackupPage* page)
    {
        UpdateBackupControls(page);
        SetPageModified((CPropertyPage*)page, HasBackupChanges(page) ? 1 : 0);
    }

    internal static unsafe void OnBackupTypeChanged(CBackupPage* page)
    {
        // Marks the page modified unconditionally, without comparing against saved values.
        SetPageModified((CPropertyPage*)page, 1);
    }

    internal static unsafe void OnBackupValueChanged(CBackupPage* page)
    {
        SetPageModified((CPropertyPage*)page, HasBackupChanges(page) ? 1 : 0);
    }

    internal static unsafe void OnBackupFlagChanged(CBackupPage* page)
    {
        UpdateBackupControls(page);
        SetPageModified((CPropertyPage*)page, HasBackupChanges(page) ? 1 : 0);
    }

    internal static unsafe void OnBackupRadioChanged(CBackupPage* page)
    {
        UpdateBackupControls(page);
        SetPageModified((CPropertyPage*)page, HasBackupChanges(page) ? 1 : 0);
    }

    internal static unsafe void OnBackupCheckChanged(CBackupPage* page)
    {
        UpdateBackupControls(page);
        SetPageModified((CPropertyPage*)page, HasBackupChanges(page) ? 1 : 0);
    }

    internal static unsafe void OnBackupApplyChanged(CBackupPage* page)
    {
        SetPageModified((CPropertyPage*)page, 1);
    }

    internal static unsafe void OnBackupCommandChanged(CBackupPage* page)
    {
        SetPageModified((CPropertyPage*)page, HasBackupChanges(page) ? 1 : 0);
    }

    [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
    internal static unsafe bool HasBackupChanges(CBackupPage* page)
    {
        // Pulls current control values first; without this the comparison would use stale field
        // values.
        UpdateWindowData((CWnd*)page, 1);
        // Example: saved 30 and current 45 for the first interval makes unchanged false, so the
        // page reports a change.
        bool unchanged = *(int*)((nint)page + 152) == *(int*)((nint)page + 136)
            && *(int*)((nint)page + 156) == *(int*)((nint)page + 140)
            && *(int*)((nint)page + 160) == *(int*)((nint)page + 144)
            && *(int*)((nint)page + 164) == *(int*)((nint)page + 148);
        return !unchanged;
    }

    /// <summary>
    /// Enables each interval edit and its partner control only when its radio group is on the
    /// choice that uses it.
    /// </summary>
    internal static unsafe void UpdateBackupControls(CBackupPage* page)
    {
        UpdateWindowData((CWnd*)page, 1);
        // The second pair (712, 717) is enabled only when the radio value at 148 is 2; any other
        // value disables it.
        int secondEnabled = *(int*)((nint)page + 148) == 2 ? 1 : 0;
        EnableDialogWindow(GetDialogItem((CWnd*)page, 712), secondEnabled);
        EnableDialogWindow(GetDialogItem((CWnd*)page, 717), secondEnabled);
        // The first pair (716, 718) is enabled only when the radio value at 140 is 1.
        int firstEnabled = *(int*)((nint)page + 140) == 1 ? 1 : 0;
        EnableDialogWindow(GetDialogItem((CWnd*)page, 716), firstEnabled);
        EnableDialogWindow(GetDialogItem((CWnd*)page, 718), firstEnabled);
    }

    internal static unsafe void RelayToolTipMessage(CToolTipCtrl* toolTip, tagMSG* lpMsg)
    {
        // Passes the message pointer in lParam so the tool tip can examine mouse messages.
        SendMessageA(*(HWND__**)((nint)toolTip + WindowHandleOffset), ToolTipRelayEvent, 0u, (int)lpMsg);
    }

    internal static unsafe CWnd* GetRelatedWindow(CWnd* window, uint nCmd)
    {
        // Wraps whatever window GetWindow returns for nCmd; when there is no such window, a null
        // handle is passed to the wrapper lookup.
        return WindowFromHandle(GetWindow(*(HWND__**)((nint)window + WindowHandleOffset), nCmd));
    }

    internal static unsafe void ActivateToolTip(CToolTipCtrl* toolTip, int bActivate)
    {
        // bActivate is sent as wParam, where nonzero turns the tool tip on and zero turns it off.
        SendMessageA(*(HWND__**)((nint)toolTip + WindowHandleOffset), ToolTipActivate, (uint)bActivate, 0);
    }

    /// <summary>
    /// Same create-then-construct factory as the backup page, with 140 bytes of storage and the
    /// same release of storage if construction throws.
    /// </summary>
    internal static unsafe CObject* CreateBuildPage()
    {
        CBuildPage* page = (CBuildPage*)@new(140u);
        bool constructed = false;
        CBuildPage* result;
        try
        {
            result = page != null ? ConstructBuildPage(page) : null;
            constructed = true;
        }
        finally
        {
            if (!constructed)
            {
                ___CxxCallUnwindDelDtor(&DeleteObjectStorage, (void*)page);
            }
        }
        return (CObject*)result;
    }

    internal static unsafe CRuntimeClass* GetBuildPageClass()
    {
        return GetPropertyPageClass();
    }

    internal static unsafe void ExchangeBuildPageData(CBuildPage* page, CDataExchange* pDX)
    {
        // A single check box whose state is exchanged with the int field at offset 136.
        DDX_Check(pDX, 627, (int*)((nint)page + 136));
    }

    internal static unsafe AFX_MSGMAP* GetBuildPageMessageMap(CBuildPage* page)
    {
        return BuildPageMessageMap();
    }

    internal static unsafe void OnBuildPageChanged(CBuildPage* page)
    {
        SetPageModified((CPropertyPage*)page, 1);
    }

    /// <summary>
    /// Same factory pattern with 152 bytes of storage.
    /// </summary>
    internal static unsafe CObject* CreateCrossReferencesPage()
    {
        CCrossReferencesPage* page = (CCrossReferencesPage*)@new(152u);
        bool constructed = false;
        CCrossReferencesPage* result;
        try
        {
            result = page != null ? ConstructCrossReferencesPage(page) : null;
            constructed = true;
        }
        finally
        {
            if (!constructed)
            {
                ___CxxCallUnwindDelDtor(&DeleteObjectStorage, (void*)page);
            }
        }
        return (CObject*)result;
    }

    internal static unsafe CRuntimeClass* GetCrossReferencesPageClass()
    {
        return GetPropertyPageClass();
    }

    /// <summary>
    /// Exchanges four single-character text fields, each limited by DDV_MaxChars to at most 1
    /// character, so a two-character entry fails validation.
    /// </summary>
    internal static unsafe void ExchangeCrossReferencesData(CCrossReferencesPage* page, CDataExchange* pDX)
    {
        ATL.CollectionItem* first = (ATL.CollectionItem*)((nint)page + 136);
        DDX_Text(pDX, 632, first);
        DDV_MaxChars(pDX, first, 1);
        ATL.CollectionItem* second = (ATL.CollectionItem*)((nint)page + 140);
        DDX_Text(pDX, 641, second);
        DDV_MaxChars(pDX, second, 1);
        ATL.CollectionItem* third = (ATL.CollectionItem*)((nint)page + 144);
        DDX_Text(pDX, 635, third);
        DDV_MaxChars(pDX, third, 1);
        ATL.CollectionItem* fourth = (ATL.CollectionItem*)((nint)page + 148);
        DDX_Text(pDX, 636, fourth);
        DDV_MaxChars(pDX, fourth, 1);
    }

    internal static unsafe AFX_MSGMAP* GetCrossReferencesMessageMap(CCrossReferencesPage* page)
    {
        return CrossReferencesMessageMap();
    }

    internal static unsafe void OnCrossRefFirstChanged(CCrossReferencesPage* page)
    {
        SetPageModified((CPropertyPage*)page, 1);
    }

    internal static unsafe void OnCrossRefSecondChanged(CCrossReferencesPage* page)
    {
        SetPageModified((CPropertyPage*)page, 1);
    }

    internal static unsafe void OnCrossRefThirdChanged(CCrossReferencesPage* page)
    {
        SetPageModified((CPropertyPage*)page, 1);
    }

    internal static unsafe void OnCrossRefFourthChanged(CCrossReferencesPage* page)
    {
        SetPageModified((CPropertyPage*)page, 1);
    }

    internal static unsafe void ClearPageArray(PropertyPageArray* pages)
    {
        // Empties the pointer array; the pages it pointed to are not deleted here.
        RemoveAllPointers((CPtrArray*)pages);
    }

    internal static unsafe AFX_MSGMAP* GetCustomizeMessageMap(CCustomize* customize)
    {
        return CustomizeMessageMap();
    }

    internal static unsafe int HandleCustomizeCommand(CCustomize* customize, uint command, int parameter)
    {
        return ToolBarSheetCommand((SECToolBarSheet*)customize, command, 0);
    }

    internal static unsafe void ProcessCustomizeState(CCustomize* customize, uint nState, CWnd* pWndOther, int bMinimized)
    {
        // Hands activation handling to the toolbar sheet's base handler unchanged.
        ToolBarSheetOnActivate((SECToolBarSheet*)customize, nState, pWndOther, bMinimized);
    }

    /// <summary>
    /// Appends by writing at index == current count, which makes the array grow by one; returns the
    /// new element's index, for example 3 when it held 3 pages.
    /// </summary>
    internal static unsafe int AddPropertyPage(PropertyPageArray* pages, CPropertyPage* newElement)
    {
        int index = *(int*)((nint)pages + ArraySizeOffset);
        SetPointerAtGrow((CPtrArray*)pages, index, (void*)newElement);
        return index;
    }

    /// <summary>
    /// Bounds-checked access to the stored page pointer slot; out-of-range indexes throw an
    /// invalid-argument exception.
    /// </summary>
    internal static unsafe CPropertyPage** GetPropertyPageAt(PropertyPageArray* pages, int nIndex)
    {
        if (nIndex >= 0 && nIndex < *(int*)((nint)pages + ArraySizeOffset))
        {
            return (CPropertyPage**)(*(int*)((nint)pages + ArrayDataOffset) + nIndex * 4);
        }
        AfxThrowInvalidArgException();
        return null;
    }

    internal static unsafe void InitToolBarSheet(SECToolBarSheet* sheet)
    {
        InitPropertySheet((CPropertySheet*)sheet);
    }

    /// <summary>
    /// Same factory pattern with 220 bytes of storage.
    /// </summary>
    internal static unsafe CObject* CreateDebugPropertyPage()
    {
        CDebugPropertyPage* page = (CDebugPropertyPage*)@new(220u);
        bool constructed = false;
        CDebugPropertyPage* result;
        try
        {
            result = page != null ? ConstructDebugPropertyPage(page) : null;
            constructed = true;
        }
        finally
        {
            if (!constructed)
            {
                ___CxxCallUnwindDelDtor(&DeleteObjectStorage, (void*)page);
            }
        }
        return (CObject*)result;
    }

    internal static unsafe CRuntimeClass* GetDebugPropertyPageClass()
    {
        return GetPropertyPageClass();
    }

    internal static unsafe void ExchangeDebugPageData(CDebugPropertyPage* page, CDataExchange* pDX)
    {
        // Subclasses control 684 into the embedded control object at offset 136 so later calls can
        // use its window handle.
        DDX_Control(pDX, 684, (CWnd*)((nint)page + 136));
    }

    internal static unsafe AFX_MSGMAP* GetDebugPageMessageMap(CDebugPropertyPage* page)
    {
        return DebugPageMessageMap();
    }

    /// <summary>
    /// Saves the check state of the button whose handle is at offset 168 under property ID 400
    /// before the base apply runs.
    /// </summary>
    internal static unsafe int OnDebugPageApply(CDebugPropertyPage* page)
    {
        HWND__* checkBox = *(HWND__**)((nint)page + 168);
        WriteSinglePropertyInt(400u, SendMessageA(checkBox, ButtonGetCheck, 0u, 0));
        return PropertyPageApply((CPropertyPage*)page);
    }

    internal static unsafe void OnDebugPageChanged(CDebugPropertyPage* page)
    {
        SetPageModified((CPropertyPage*)page, 1);
    }

    internal static unsafe void SetButtonCheck(CButton* button, int nCheck)
    {
        // nCheck goes in wParam; the button takes the same values that GetButtonCheck reports.
        SendMessageA(*(HWND__**)((nint)button + WindowHandleOffset), ButtonSetCheck, (uint)nCheck, 0);
    }

    internal static unsafe int GetButtonCheck(CButton* button)
    {
        return SendMessageA(*(HWND__**)((nint)button + WindowHandleOffset), ButtonGetCheck, 0u, 0);
    }

    /// <summary>
    /// Same factory pattern with 508 bytes; the page embeds four controls of 84 bytes each,
    /// starting at offset 136.
    /// </summary>
    internal static unsafe CObject* CreateDefPgLayoutPage()
    {
        CDefPgLayoutPage* page = (CDefPgLayoutPage*)@new(508u);
        bool constructed = false;
        CDefPgLayoutPage* result;
        try
        {
            result = page != null ? ConstructDefPgLayoutPage(page) : null;
            constructed = true;
        }
        finally
        {
            if (!constructed)
            {
                ___CxxCallUnwindDelDtor(&DeleteObjectStorage, (void*)page);
            }
        }
        return (CObject*)result;
    }

    internal static unsafe CRuntimeClass* GetDefPgLayoutPageClass()
    {
        return GetPropertyPageClass();
    }

    /// <summary>
    /// Binds four dialog controls to embedded control objects spaced 84 bytes apart (136, 220, 304,
    /// 388).
    /// </summary>
    internal static unsafe void ExchangeDefPgLayoutData(CDefPgLayoutPage* page, CDataExchange* pDX)
    {
        DDX_Control(pDX, 703, (CWnd*)((nint)page + 136));
        DDX_Control(pDX, 663, (CWnd*)((nint)page + 220));
        DDX_Control(pDX, 664, (CWnd*)((nint)page + 304));
        DDX_Control(pDX, 665, (CWnd*)((nint)page + 388));
    }

    internal static unsafe AFX_MSGMAP* GetDefPgLayoutMessageMap(CDefPgLayoutPage* page)
    {
        return DefPgLayoutMessageMap();
    }

    internal static unsafe void OnDefPgLayoutFirstChanged(CDefPgLayoutPage* page)
    {
        SetPageModified((CPropertyPage*)page, 1);
    }

    internal static unsafe void OnDefPgLayoutSecondChanged(CDefPgLayoutPage* page)
    {
        SetPageModified((CPropertyPage*)page, 1);
    }

    internal static unsafe void OnDefPgLayoutThirdChanged(CDefPgLayoutPage* page)
    {
        SetPageModified((CPropertyPage*)page, 1);
    }

    internal static unsafe void OnDefPgLayoutFourthChanged(CDefPgLayoutPage* page)
    {
        SetPageModified((CPropertyPage*)page, 1);
    }

    internal static unsafe int GetLastElementIndex(ElementArray* elements)
    {
        // The index of the last element; an empty array gives -1.
        return *(int*)((nint)elements + ArraySizeOffset) - 1;
    }

    /// <summary>
    /// Resizes the buffer to hold exactly the current element count, releasing extra capacity; it
    /// does nothing when capacity already equals the count.
    /// </summary>
    internal static unsafe void GrowElementBuffer(ElementArray* elements)
    {
        int size = *(int*)((nint)elements + ArraySizeOffset);
        if (size == *(int*)((nint)elements + ArrayMaxSizeOffset))
        {
            return;
        }
        ATL.CollectionItem* buffer = null;
        // With zero elements no new buffer is allocated, so the old buffer is freed, the data
        // pointer becomes null and the capacity becomes 0.
        if (size != 0)
        {
            buffer = (ATL.CollectionItem*)AllocateMemory((uint)(size << 2));
            uint byteCount = (uint)(*(int*)((nint)elements + ArraySizeOffset) * 4);
            ATL.CollectionItem* oldData = *(ATL.CollectionItem**)((nint)elements + ArrayDataOffset);
            // Copies count * 4 bytes of old slots into the new buffer; for example 5 elements copy
            // 20 bytes.
            int error = memcpy_s((void*)buffer, byteCount, (void*)oldData, byteCount);
            if (error == ErrorNoMemory)
            {
                AfxThrowMemoryException();
            }
            if (error != 0 && error != ErrorTruncate)
            {
                AfxThrowInvalidArgException();
            }
        }
        // The old buffer is freed only after the copy, then the new pointer and the capacity are
        // stored together so capacity stays equal to count.
        FreeMemory((void*)*(ATL.CollectionItem**)((nint)elements + ArrayDataOffset));
        *(ATL.CollectionItem**)((nint)elements + ArrayDataOffset) = buffer;
        *(int*)((nint)elements + ArrayMaxSizeOffset) = *(int*)((nint)elements + ArraySizeOffset);
    }

    internal static unsafe void ClearElements(ElementArray* elements)
    {
        // Sets the count to 0; the -1 passes the grow-by default to the resize routine.
        SetElementCount(elements, 0, -1);
    }

    /// <summary>
    /// Bounds-checked access to element slot nIndex; indexes outside 0..count-1 throw an
    /// invalid-argument exception.
    /// </summary>
    internal static unsafe ATL.CollectionItem* GetElementAt(ElementArray* elements, int nIndex)
    {
        if (nIndex >= 0 && nIndex < *(int*)((nint)elements + ArraySizeOffset))
        {
            return (ATL.CollectionItem*)(*(int*)((nint)elements + ArrayDataOffset) + nIndex * 4);
        }
        AfxThrowInvalidArgException();
        return null;
    }

    internal static unsafe int AddElement(ElementArray* elements, ATL.CollectionItem* newElement)
    {
        // Appends by assigning at index == count, which makes SetElementAt grow the array; returns
        // that index.
        int index = *(int*)((nint)elements + ArraySizeOffset);
        SetElementAt(elements, index, newElement);
        return index;
    }

    /// <summary>
    /// Stores or loads the element count and then the element data, in that order, so a reader
    /// learns the size before the data arrives.
    /// </summary>
    internal static unsafe void SerializeElements(ElementArray* elements, CArchive* ar)
    {
        if ((*(int*)((nint)ar + ArchiveModeOffset) & ArchiveLoadFlag) == 0)
        {
            ArchiveWriteCount(ar, (uint)(*(int*)((nint)elements + ArraySizeOffset)));
        }
        else
        {
            // The array is resized to the loaded count before the data pass, so the buffer has
            // room for the incoming elements.
            uint count = ArchiveReadCount(ar);
            SetElementCount(elements, (int)count, -1);
        }
        // Reads the data pointer and count after the resize, so on load these are the new values.
        SerializeElementData(ar, *(ATL.CollectionItem**)((nint)elements + ArrayDataOffset), *(int*)((nint)elements + ArraySizeOffset));
    }

    /// <summary>
    /// Runs the element's destructor and frees its memory only when bit 1 of flags is set; the same
    /// pointer is returned either way.
    /// </summary>
    internal static unsafe void* DestroyElement(ATL.CollectionItem* element, uint flags)
    {
        DestructElement(element);
        if ((flags & 1u) != 0u)
        {
            delete((void*)element);
        }
        return (void*)element;
    }

    /// <summary>
    /// Assigns into slot nIndex, growing the array to nIndex + 1 elements when the index is past
    /// the end; for example, index 7 in a 3-element array resizes it to 8 first.
    /// </summary>
    internal static unsafe void SetElementAt(ElementArray* elements, int nIndex, ATL.CollectionItem* newElement)
    {
        // A negative index throws an invalid-argument exception before any resize.
        if (nIndex < 0)
        {
            AfxThrowInvalidArgException();
        }
        if (nIndex >= *(int*)((nint)elements + ArraySizeOffset))
        {
            SetElementCount(elements, nIndex + 1, -1);
        }
        AssignElement((ATL.CollectionItem*)(*(int*)((nint)elements + ArrayDataOffset) + nIndex * 4), newElement);
    }

    internal static unsafe int SelectComboItem(CComboBox* comboBox, int nSelect)
    {
        // Sends the set-current-selection message; the combo box returns the selected index, or
        // its error value if the index is out of range.
        return SendMessageA(*(HWND__**)((nint)comboBox + WindowHandleOffset), ComboSetCurSel, (uint)nSelect, 0);
    }

    internal static unsafe int FindComboItemExactAfter(CComboBox* comboBox, int nIndexStart, sbyte* lpszFind)
    {
        // Searches for an exact text match starting after nIndexStart and returns the combo box's
        // result index.
        return SendMessageA(*(HWND__**)((nint)comboBox + WindowHandleOffset), ComboFindStringExact, (uint)nIndexStart, (int)lpszFind);
    }

    internal static unsafe int AddComboString(CComboBox* comboBox, sbyte* lpszString)
    {
        // Returns the index at which the combo box placed the string, which depends on whether it
        // sorts its items.
        return SendMessageA(*(HWND__**)((nint)comboBox + WindowHandleOffset), ComboAddString, 0u, (int)lpszString);
    }

    /// <summary>
    /// Same factory pattern with 256 bytes of storage.
    /// </summary>
    internal static unsafe CObject* CreateDirectoriesPage()
    {
        CDirectoriesPage* page = (CDirectoriesPage*)@new(256u);
        bool constructed = false;
        CDirectoriesPage* result;
        try
        {
            result = page != null ? ConstructDirectoriesPage(page) : null;
            constructed = true;
        }
        finally
        {
            if (!constructed)
            {
                ___CxxCallUnwindDelDtor(&DeleteObjectStorage, (void*)page);
            }
        }
        return (CObject*)result;
    }

    internal static unsafe CRuntimeClass* GetDirectoriesPageClass()
    {
        return GetPropertyPageClass();
    }

    /// <summary>
    /// Exchanges two directory strings, each limited to 255 characters; field 136 belongs to
    /// control 639 and field 140 to control 637.
    /// </summary>
    internal static unsafe void ExchangeDirectoriesData(CDirectoriesPage* page, CDataExchange* pDX)
    {
        ATL.CollectionItem* firstDirectory = (ATL.CollectionItem*)((nint)page + 136);
        DDX_Text(pDX, 639, firstDirectory);
        DDV_MaxChars(pDX, firstDirectory, 255);
        ATL.CollectionItem* secondDirectory = (ATL.CollectionItem*)((nint)page + 140);
        DDX_Text(pDX, 637, secondDirectory);
        DDV_MaxChars(pDX, secondDirectory, 255);
    }

    internal static unsafe AFX_MSGMAP* GetDirectoriesMessageMap(CDirectoriesPage* page)
    {
        return DirectoriesMessageMap();
    }

    internal static unsafe void InitDirSelectDialog(SECDirSelectDlg* dialog)
    {
        InitFileDialog((CFileDialog*)dialog);
    }

    internal static unsafe void OnDirectoriesChanged(CDirectoriesPage* page)
    {
        SetPageModified((CPropertyPage*)page, 1);
    }

    /// <summary>
    /// Pulls typed values first so they are not lost, lets the user browse into field 140, then
    /// pushes all fields back to the controls so the result appears.
    /// </summary>
    internal static unsafe void OnFirstDirectoryChanged(CDirectoriesPage* page)
    {
        UpdateWindowData((CWnd*)page, 1);
        BrowseDirectory(page, (ATL.CollectionItem*)((nint)page + 140));
        UpdateWindowData((CWnd*)page, 0);
    }

    internal static unsafe void OnDirectoriesModified(CDirectoriesPage* page)
    {
        SetPageModified((CPropertyPage*)page, 1);
    }

    /// <summary>
    /// Same pull, browse, push order as above, but writes field 136.
    /// </summary>
    internal static unsafe void OnSecondDirectoryChanged(CDirectoriesPage* page)
    {
        UpdateWindowData((CWnd*)page, 1);
        BrowseDirectory(page, (ATL.CollectionItem*)((nint)page + 136));
        UpdateWindowData((CWnd*)page, 0);
    }

    /// <summary>
    /// Blocks leaving the page when either directory fails CheckDirectory: it focuses the edit
    /// bound to the failing field and returns 0.
    /// </summary>
    internal static unsafe int ValidateDirectories(CDirectoriesPage* page)
    {
        UpdateWindowData((CWnd*)page, 1);
        // Field 140 is checked first and maps to edit 637; a failing first field means the second
        // is never checked.
        if (CheckDirectory(page, GetHandleString((ATL.ControlHandle*)((nint)page + 140)), 0) == 0)
        {
            CEdit* edit = (CEdit*)GetDialogItem((CWnd*)page, 637);
            if (edit != null)
            {
                FocusWindow((CWindow*)(CWnd*)edit);
            }
            return 0;
        }
        // Field 136 maps to edit 639.
        if (CheckDirectory(page, GetHandleString((ATL.ControlHandle*)((nint)page + 136)), 0) == 0)
        {
            CEdit* edit = (CEdit*)GetDialogItem((CWnd*)page, 639);
            if (edit != null)
            {
                FocusWindow((CWindow*)(CWnd*)edit);
            }
            return 0;
        }
        // Only when both directories pass does control go to the base kill-active logic.
        return PropertyPageOnKillActive((CPropertyPage*)page);
    }

    internal static unsafe int PreTranslateDirectoriesMessage(CDirectoriesPage* page, tagMSG* pMsg)
    {
        if (*(HWND__**)((nint)page + WindowHandleOffset) != null)
        {
            // Relays to the tool tip whose handle is at offset 176 for this page, then runs the
            // base page translation.
            SendMessageA(*(HWND__**)((nint)page + 176), ToolTipRelayEvent, 0u, (int)pMsg);
            return PropertyPagePreTranslate((CPropertyPage*)page, pMsg);
        }
        return 0;
    }

    internal static unsafe int HandleDirectoriesCommand(CDirectoriesPage* page, uint wParam, int lParam)
    {
        return 0;
    }

    /// <summary>
    /// Same factory pattern with 232 bytes of storage.
    /// </summary>
    internal static unsafe CObject* CreateGeneralPage()
    {
        CGeneralPage* page = (CGeneralPage*)@new(232u);
        bool constructed = false;
        CGeneralPage* result;
        try
        {
            result = page != null ? ConstructGeneralPage(page) : null;
            constructed = true;
        }
        finally
        {
            if (!constructed)
            {
                ___CxxCallUnwindDelDtor(&DeleteObjectStorage, (void*)page);
            }
        }
        return (CObject*)result;
    }

    internal static unsafe CRuntimeClass* GetGeneralPageClass()
    {
        return GetPropertyPageClass();
    }

    /// <summary>
    /// Binds one embedded control at offset 136 and three check boxes to int fields at 220, 224 and
    /// 228.
    /// </summary>
    internal static unsafe void ExchangeGeneralPageData(CGeneralPage* page, CDataExchange* pDX)
    {
        DDX_Control(pDX, 621, (CWnd*)((nint)page + 136));
        DDX_Check(pDX, 509, (int*)((nint)page + 220));
        DDX_Check(pDX, 508, (int*)((nint)page + 224));
        DDX_Check(pDX, 510, (int*)((nint)page + 228));
    }

    internal static unsafe AFX_MSGMAP* GetGeneralPageMessageMap(CGeneralPage* page)
    {
        return GeneralPageMessageMap();
    }

    internal static unsafe void InitGeneralPageControls(CGeneralPage* page)
    {
        InitializeWindow((CWnd*)page);
    }

    internal static unsafe void OnGeneralFirstChanged(CGeneralPage* page)
    {
        SetPageModified((CPropertyPage*)page, 1);
    }

    internal static unsafe void OnGeneralSecondChanged(CGeneralPage* page)
    {
        SetPageModified((CPropertyPage*)page, 1);
    }

    internal static unsafe void OnGeneralThirdChanged(CGeneralPage* page)
    {
        SetPageModified((CPropertyPage*)page, 1);
    }

    internal static unsafe void OnGeneralFourthChanged(CGeneralPage* page)
    {
        SetPageModified((CPropertyPage*)page, 1);
    }

    internal static unsafe int HandleGeneralCommand(CGeneralPage* page, uint wParam, int lParam)
    {
        return 0;
    }

    internal static unsafe int FindComboItemAfter(CComboBox* comboBox, int nStartAfter, sbyte* lpszString)
    {
        // Sends the select-string message, which searches from after nStartAfter and returns the
        // resulting index.
        return SendMessageA(*(HWND__**)((nint)comboBox + WindowHandleOffset), ComboSelectString, (uint)nStartAfter, (int)lpszString);
    }

    internal static unsafe int GetComboItemCount(CComboBox* comboBox)
    {
        return SendMessageA(*(HWND__**)((nint)comboBox + WindowHandleOffset), ComboGetCount, 0u, 0);
    }

    internal static unsafe int SelectComboItemByText(CComboBox* comboBox, int nStartAfter, sbyte* lpszString)
    {
        // Sends the find-string message, which searches from after nStartAfter without changing
        // the selection.
        return SendMessageA(*(HWND__**)((nint)comboBox + WindowHandleOffset), ComboFindString, (uint)nStartAfter, (int)lpszString);
    }

    internal static unsafe int SetComboItemData(CComboBox* comboBox, int nIndex, uint dwItemData)
    {
        // Attaches a 32-bit value to item nIndex; the value is passed through lParam.
        return SendMessageA(*(HWND__**)((nint)comboBox + WindowHandleOffset), ComboSetItemData, (uint)nIndex, (int)dwItemData);
    }

    internal static unsafe int GetComboSelection(CComboBox* comboBox)
    {
        return SendMessageA(*(HWND__**)((nint)comboBox + WindowHandleOffset), ComboGetCurSel, 0u, 0);
    }

    /// <summary>
    /// Returns the 32-bit value attached to item nIndex by SetComboItemData.
    /// </summary>
    internal static unsafe uint GetComboItemData(CComboBox* comboBox, int nIndex)
    {
        return (uint)SendMessageA(*(HWND__**)((nint)comboBox + WindowHandleOffset), ComboGetItemData, (uint)nIndex, 0);
    }

    internal static unsafe CApplication* GetApplication()
    {
        return theApplication;
    }

    internal static unsafe ATL.ComHandle* GetHandleValue(ATL.HandleHolder* holder)
    {
        // Returns the pointer held in the holder's first field.
        return *(ATL.ComHandle**)holder;
    }

    /// <summary>
    /// Fills span from the collection's first field and the pointer stored at offset 12, checking
    /// that pointer against the value stored at offset 16.
    /// </summary>
    internal static unsafe std.ComponentSpan* CreateComponentSpan(std.ComHandleCollection* collection, std.ComponentSpan* span)
    {
        ComponentInfo** last = *(ComponentInfo***)((nint)collection + 12);
        *(int*)span = 0;
        // A pointer past the value at offset 16 is reported through the invalid-parameter handler,
        // and the span is still filled afterwards.
        if ((nuint)last > (uint)(*(int*)((nint)collection + 16)))
        {
            _invalid_parameter_noinfo();
        }
        *(int*)span = *(int*)collection;
        *(ComponentInfo***)((nint)span + 4) = last;
        return span;
    }
}
