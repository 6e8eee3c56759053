/*
 * Implements the COM interface entry points of ActiveX controls and of an ATL host window as
 * static functions. Each takes a pointer to one interface sub-object and steps back by a fixed
 * offset to reach the containing object. Most entries either forward that base pointer to a
 * helper, return a fixed HRESULT such as S_OK or E_NOTIMPL, or read and write fields at fixed
 * offsets, chiefly a flags word and a window handle. Stream load and save clear a flag bit after
 * success, advise and unadvise share a cookie sentinel, and the host-window routines record
 * whether a window was subclassed so teardown can release it the same way. Small buffer, string,
 * variant and dialog-template utilities sit alongside.
 */
using System.Runtime.InteropServices;

internal partial class Module1
{
    /// <summary>
    /// The ControlSite sub-object lives 120 bytes into the control, so subtracting 120 recovers the
    /// base pointer, and a null self stays null instead of becoming a small negative address. The
    /// other forwarding entries below repeat this pattern with their own offsets.
    /// </summary>
    internal unsafe static int GetClientSite(ATL.ControlSite* self, IOleClientSite** ppClientSite)
    {
        nint num;
        if (self != null)
        {
            num = (nint)self - 120;
        }
        else
        {
            num = 0;
        }
        return gmb((ATL.CComControlBase*)num, ppClientSite);
    }

    /// <summary>
    /// Accepts and ignores both strings and reports S_OK.
    /// </summary>
    internal unsafe static int NoOpStringPair(ATL.ControlSite* self, char* containerApp, char* containerObject)
    {
        return 0;
    }

    internal unsafe static int SetSaveOptions(ATL.ControlSite* self, uint dwSaveOption)
    {
        nint num;
        if (self != null)
        {
            num = (nint)self - 120;
        }
        else
        {
            num = 0;
        }
        return gma((ATL.CComControlBase*)num, dwSaveOption);
    }

    /// <summary>
    /// Every NotSupported entry in this class returns E_NOTIMPL (0x80004001) without reading its
    /// arguments.
    /// </summary>
    internal unsafe static int NotSupportedWithMoniker(ATL.ControlSite* self, uint whichMoniker, IMoniker* moniker)
    {
        return -2147467263;
    }

    internal unsafe static int NotSupportedMonikerOut(ATL.ControlSite* self, uint assign, uint whichMoniker, IMoniker** moniker)
    {
        return -2147467263;
    }

    internal unsafe static int NotSupportedDataObject(ATL.ControlSite* self, IDataObject* dataObject, int creation, uint reserved)
    {
        return -2147467263;
    }

    internal unsafe static int NotSupportedEnumData(ATL.ControlSite* self, uint reserved, IDataObject** dataObject)
    {
        return -2147467263;
    }

    /// <summary>
    /// Dispatches an OLE verb. Positive verbs run fdy and report the fixed code 262528 whatever fdy
    /// returned. Verbs from -7 to 0 are shifted by 7 into the switch, so iVerb -7 lands on case 0
    /// and iVerb 0 on case 7. Verbs below -7 match no case and keep E_NOTIMPL.
    /// </summary>
    internal unsafe static int DoControlVerb(ATL.ControlSite* self, int iVerb, tagMSG* msg, IOleClientSite* pActiveSite, int index, HWND__* hwndParent, tagRECT* lprcPosRect)
    {
        int result;
        CHwEditWizCtrl* chwEditWizCtrl;
        if (self != null)
        {
            chwEditWizCtrl = (CHwEditWizCtrl*)((nint)self - 120);
        }
        else
        {
            chwEditWizCtrl = null;
        }
        // fdf checks pActiveSite against the container sub-object at offset 16. A false result
        // ends the call with E_UNEXPECTED before any verb runs.
        if (!fdf((ATL.ControlContainer*)((nint)chwEditWizCtrl + 16), (IUnknown*)pActiveSite))
        {
            return -2147418113;
        }
        if (iVerb > 0)
        {
            fdy((ATL.ControlSite*)((nint)chwEditWizCtrl + 120), lprcPosRect, hwndParent);
            result = 262528;
        }
        else
        {
            result = -2147467263;
            switch (iVerb + 7)
            {
            // iVerb -7 goes to glt with the position rectangle and the parent window.
            case 0:
                result = glt((ATL.CComControlBase*)chwEditWizCtrl, lprcPosRect, hwndParent);
                break;
            // iVerb -6 here and iVerb -2 in case 5 succeed without doing anything.
            case 1:
                result = 0;
                break;
            // iVerb -5 and -4 reuse the rectangle helpers, which pass that same verb number on to
            // gid.
            case 2:
                result = ApplyWindowRect((ATL.ControlSite*)((nint)chwEditWizCtrl + 120), lprcPosRect, hwndParent);
                break;
            case 3:
                result = ApplyVisibleWindowRect((ATL.ControlSite*)((nint)chwEditWizCtrl + 120), lprcPosRect, hwndParent);
                break;
            case 4:
                result = feb((ATL.ControlSite*)((nint)chwEditWizCtrl + 120), lprcPosRect, hwndParent);
                break;
            case 5:
                result = 0;
                break;
            case 6:
                int num;
                // Adding and then removing 120 returns the same base pointer and keeps a zero base
                // as zero. gid gets -1 as its verb; any non-negative HRESULT, including S_FALSE,
                // becomes S_OK, while failures pass through.
                nint controlBase = (nint)chwEditWizCtrl + 120;
                if (controlBase != 0)
                {
                    controlBase -= 120;
                }
                if ((num = gid((ATL.CComControlBase*)controlBase, -1, lprcPosRect)) >= 0)
                {
                    num = 0;
                }
                result = num;
                break;
            // iVerb 0 makes the same fdy call as the positive verbs but returns fdy's own result.
            case 7:
                result = fdy((ATL.ControlSite*)((nint)chwEditWizCtrl + 120), lprcPosRect, hwndParent);
                break;
            }
        }
        return result;
    }

    internal unsafe static int ReturnOkState(ATL.ControlSite* self)
    {
        return 0;
    }

    internal unsafe static int ReturnOkFlag(ATL.ControlSite* self)
    {
        return 0;
    }

    /// <summary>
    /// Forwards the aspect and size pointer unchanged. GetDrawingSize reaches this entry with
    /// aspect 1.
    /// </summary>
    internal unsafe static int GetControlExtent(ATL.ControlSite* self, uint dwDrawAspect, tagSIZE* psizel)
    {
        nint num;
        if (self != null)
        {
            num = (nint)self - 120;
        }
        else
        {
            num = 0;
        }
        return gli((ATL.CComControlBase*)num, dwDrawAspect, psizel);
    }

    internal unsafe static int AdviseControlSink(ATL.ControlSite* self, IAdviseSink* pAdvSink, uint* pdwConnection)
    {
        nint num;
        if (self != null)
        {
            num = (nint)self - 120;
        }
        else
        {
            num = 0;
        }
        return gle((ATL.CComControlBase*)num, pAdvSink, pdwConnection);
    }

    internal unsafe static int NotSupportedLogPalette(ATL.ControlSite* self, tagLOGPALETTE* palette)
    {
        return -2147467263;
    }

    /// <summary>
    /// Reads the control's window handle. The 0x100 bit of the flags word at offset 68 is checked
    /// first and fails the call with E_FAIL, even when phwnd is null. Otherwise a null phwnd gives
    /// E_POINTER. A zero handle is still written out but returns E_UNEXPECTED, and a nonzero handle
    /// returns S_OK.
    /// </summary>
    internal unsafe static int GetInPlaceWindow(ATL.InPlaceObject* self, HWND__** phwnd)
    {
        CHwEditWizCtrl* chwEditWizCtrl;
        if (self != null)
        {
            // InPlaceObject sits 124 bytes into the control object.
            chwEditWizCtrl = (CHwEditWizCtrl*)((nint)self - 124);
        }
        else
        {
            chwEditWizCtrl = null;
        }
        int result = -2147467261;
        if ((*(int*)((nint)chwEditWizCtrl + 68) & 256) != 0)
        {
            return -2147467259;
        }
        if (phwnd != null)
        {
            // The handle is copied as a 32-bit int, so this layout assumes 4-byte window handles.
            int window = *(int*)((nint)chwEditWizCtrl + 76);
            *(int*)phwnd = window;
            if (window != 0)
            {
                result = 0;
            }
            else
            {
                result = -2147418113;
            }
        }
        return result;
    }

    internal unsafe static int NotSupportedContextHelp(ATL.InPlaceObject* self, int enterMode)
    {
        return -2147467263;
    }

    internal unsafe static int ContextSensitiveOk(ATL.InPlaceObject* self, int enterMode)
    {
        return 0;
    }

    /// <summary>
    /// Only deactivation (fActivate 0) does work, calling fds on the control. Activation requests
    /// return S_OK with no action.
    /// </summary>
    internal unsafe static int OnInPlaceActivate(ATL.InPlaceObject* self, int fActivate)
    {
        CHwEditWizCtrl* chwEditWizCtrl;
        if (self != null)
        {
            chwEditWizCtrl = (CHwEditWizCtrl*)((nint)self - 124);
        }
        else
        {
            chwEditWizCtrl = null;
        }
        if (fActivate == 0)
        {
            fds((ATL.ControlWindow*)chwEditWizCtrl);
        }
        return 0;
    }

    internal unsafe static int SetObjectRectsStub(ATL.InPlaceObject* self, tagRECT* border, IOleInPlaceUIWindow* uiWindow, int frameWindow)
    {
        return 0;
    }

    internal unsafe static int OnUIActivateStub(ATL.InPlaceObject* self, int activate)
    {
        return 0;
    }

    internal unsafe static int NotSupportedDraw(ATL.ViewObject* self, uint drawAspect, int index, void* aspect, tagDVTARGETDEVICE* targetDevice, HDC__* targetDeviceContext, tagLOGPALETTE** colorSet)
    {
        return -2147467263;
    }

    internal unsafe static int NotSupportedGetAdvise(ATL.ViewObject* self, uint drawAspect, int index, void* aspect, uint* freeze)
    {
        return -2147467263;
    }

    internal unsafe static int NotSupportedUnadvise(ATL.ViewObject* self, uint freeze)
    {
        return -2147467263;
    }

    /// <summary>
    /// ViewObject sits at offset 128. The sink is stored in the holder 20 bytes into the control,
    /// aspects and advise flags are ignored, and the call always returns S_OK.
    /// </summary>
    internal unsafe static int SetAdviseSinkOnControl(ATL.ViewObject* self, uint aspects, uint advise, IAdviseSink* pAdvSink)
    {
        nint num;
        if (self != null)
        {
            num = (nint)self - 128;
        }
        else
        {
            num = 0;
        }
        SwapAdviseSink((ATL.AdviseHolder*)(num + 20), pAdvSink);
        return 0;
    }

    internal unsafe static int NotSupportedBounds(ATL.ViewObject* self, uint aspect, _RECTL* rect)
    {
        return -2147467263;
    }

    /// <summary>
    /// Reports no misc status bits. Only a null output pointer fails, with E_POINTER.
    /// </summary>
    internal unsafe static int GetMiscStatus(ATL.ViewObject* self, uint* pdwStatus)
    {
        if (pdwStatus == null)
        {
            return -2147467261;
        }
        *pdwStatus = 0u;
        return 0;
    }

    /// <summary>
    /// Hit testing is answered only for aspect 1 (DVASPECT_CONTENT), and other aspects zero the
    /// result and return E_FAIL. Example: bounds (0,0)-(10,10) with point (3,4) give HITRESULT_HIT,
    /// while point (10,4) gives HITRESULT_OUTSIDE because PtInRect excludes the right edge.
    /// </summary>
    internal unsafe static int QueryHitTest(ATL.ViewObject* self, uint dwAspect, tagRECT* pRectBounds, tagPOINT ptlLoc, int closeHint, uint* pHitResult)
    {
        if (pHitResult == null)
        {
            return -2147467261;
        }
        if (dwAspect == 1u)
        {
            tagHITRESULT hitResult;
            if (PtInRect(pRectBounds, ptlLoc) == 0)
            {
                hitResult = tagHITRESULT.HITRESULT_OUTSIDE;
            }
            else
            {
                hitResult = tagHITRESULT.HITRESULT_HIT;
            }
            *pHitResult = (uint)hitResult;
            return 0;
        }
        *pHitResult = 0u;
        return -2147467259;
    }

    /// <summary>
    /// Same checks and results as GetInPlaceWindow, reached through the InPlaceObjectEx sub-object
    /// at offset 132.
    /// </summary>
    internal unsafe static int GetInPlaceWindowOnSite(ATL.InPlaceObjectEx* self, HWND__** phwnd)
    {
        CHwEditWizCtrl* chwEditWizCtrl;
        if (self != null)
        {
            chwEditWizCtrl = (CHwEditWizCtrl*)((nint)self - 132);
        }
        else
        {
            chwEditWizCtrl = null;
        }
        int result = -2147467261;
        if ((*(int*)((nint)chwEditWizCtrl + 68) & 256) != 0)
        {
            return -2147467259;
        }
        if (phwnd != null)
        {
            int window = *(int*)((nint)chwEditWizCtrl + 76);
            *(int*)phwnd = window;
            if (window != 0)
            {
                result = 0;
            }
            else
            {
                result = -2147418113;
            }
        }
        return result;
    }

    internal unsafe static int NotSupportedEnableModeless(ATL.InPlaceObjectEx* self, int enable)
    {
        return -2147467263;
    }

    /// <summary>
    /// Both deactivation entries act on the base recovered from offset 132. This one goes through
    /// CloseControlWindow, while UIDeactivateControl only calls fds.
    /// </summary>
    internal unsafe static int DeactivateControl(ATL.InPlaceObjectEx* self)
    {
        nint num;
        if (self != null)
        {
            num = (nint)self - 132;
        }
        else
        {
            num = 0;
        }
        return CloseControlWindow((ATL.ControlWindow*)num);
    }

    internal unsafe static int UIDeactivateControl(ATL.InPlaceObjectEx* self)
    {
        nint num;
        if (self != null)
        {
            num = (nint)self - 132;
        }
        else
        {
            num = 0;
        }
        return fds((ATL.ControlWindow*)num);
    }

    /// <summary>
    /// The position and clip rectangles go to gkn unchanged.
    /// </summary>
    internal unsafe static int SetControlRects(ATL.InPlaceObjectEx* self, tagRECT* prcPos, tagRECT* prcClip)
    {
        nint num;
        if (self != null)
        {
            num = (nint)self - 132;
        }
        else
        {
            num = 0;
        }
        return gkn((ATL.CComControlBase*)num, prcPos, prcClip);
    }

    internal unsafe static int NotSupportedReactivate(ATL.InPlaceObjectEx* self)
    {
        return -2147467263;
    }

    internal unsafe static int NotSupportedDragDrop(ATL.InPlaceObjectEx* self, IDropTarget** dropTarget)
    {
        return -2147467263;
    }

    internal unsafe static int SaveCompletedOk(ATL.StorageHolder* self, IStorage* storage)
    {
        return 0;
    }

    internal unsafe static int SaveCompletedNoOp(ATL.StorageHolder* self)
    {
        return 0;
    }

    /// <summary>
    /// QuickActivateHolder sits at offset 144 in the control.
    /// </summary>
    internal unsafe static int GetQuickActivateData(ATL.QuickActivateHolder* self, tagQACONTAINER* pQACont, tagQACONTROL* pQACtrl)
    {
        nint num;
        if (self != null)
        {
            num = (nint)self - 144;
        }
        else
        {
            num = 0;
        }
        return gkg((ATL.CComControlBase*)num, pQACont, pQACtrl);
    }

    internal unsafe static int GetDrawingSize(ATL.QuickActivateHolder* self, tagSIZE* pSize)
    {
        nint num;
        if (self != null)
        {
            num = (nint)self - 144;
        }
        else
        {
            num = 0;
        }
        // Adds 120 back to build the ControlSite pointer that GetControlExtent expects; that
        // function subtracts 120 again. The aspect is fixed at 1.
        return GetControlExtent((ATL.ControlSite*)(num + 120), 1u, pSize);
    }

    internal unsafe static int GetNaturalSize(ATL.QuickActivateHolder* self, tagSIZE* pSize)
    {
        nint num;
        if (self != null)
        {
            num = (nint)self - 144;
        }
        else
        {
            num = 0;
        }
        // far receives the same rebuilt ControlSite pointer and the fixed aspect 1.
        return far((ATL.ControlSite*)(num + 120), 1u, pSize);
    }

    /// <summary>
    /// DataObjectHolder sits at offset 148, and gjs produces the data.
    /// </summary>
    internal unsafe static int GetDataFromControl(ATL.DataObjectHolder* self, tagFORMATETC* pformatetcIn, tagSTGMEDIUM* pmedium)
    {
        nint num;
        if (self != null)
        {
            num = (nint)self - 148;
        }
        else
        {
            num = 0;
        }
        return gjs((ATL.CComControlBase*)num, pformatetcIn, pmedium);
    }

    internal unsafe static int NotSupportedSetData(ATL.DataObjectHolder* self, tagFORMATETC* format, tagSTGMEDIUM* medium)
    {
        return -2147467263;
    }

    internal unsafe static int NotSupportedQueryGetData(ATL.DataObjectHolder* self, tagFORMATETC* format)
    {
        return -2147467263;
    }

    internal unsafe static int NotSupportedGetCanonicalFormat(ATL.DataObjectHolder* self, tagFORMATETC* formatIn, tagFORMATETC* formatOut)
    {
        return -2147467263;
    }

    internal unsafe static int NotSupportedSetDataRelease(ATL.DataObjectHolder* self, tagFORMATETC* format, tagSTGMEDIUM* medium, int release)
    {
        return -2147467263;
    }

    internal unsafe static int NotSupportedEnumFormats(ATL.DataObjectHolder* self, uint direction, IEnumFORMATETC** enumerator)
    {
        return -2147467263;
    }

    /// <summary>
    /// Both string accessors return null.
    /// </summary>
    internal unsafe static sbyte* NullAnsiStringOne()
    {
        return null;
    }

    internal unsafe static sbyte* NullAnsiStringTwo()
    {
        return null;
    }

    /// <summary>
    /// A null pv hands creation to fek. A non-null pv is refused: a null ppv gives E_POINTER.
    /// Otherwise *ppv is cleared first and CLASS_E_NOAGGREGATION is returned, so callers never keep
    /// a stale interface pointer.
    /// </summary>
    internal unsafe static int QueryControlInterface(void* pv, _GUID* riid, void** ppv)
    {
        int result;
        if (pv == null)
        {
            result = fek(null, riid, ppv);
        }
        else if (ppv == null)
        {
            result = -2147467261;
        }
        else
        {
            *(int*)ppv = 0;
            result = -2147221232;
        }
        return result;
    }

    /// <summary>
    /// Unlike its two neighbours, a non-null pv is not refused but passed to fer together with riid
    /// and ppv.
    /// </summary>
    internal unsafe static int QueryInterfaceForwarded(void* pv, _GUID* riid, void** ppv)
    {
        int result;
        if (pv == null)
        {
            result = feq(null, riid, ppv);
        }
        else
        {
            result = fer(pv, riid, ppv);
        }
        return result;
    }

    /// <summary>
    /// Same shape as QueryControlInterface, with fez on the null-pv path.
    /// </summary>
    internal unsafe static int QueryInterfaceOrDefault(void* pv, _GUID* riid, void** ppv)
    {
        int result;
        if (pv == null)
        {
            result = fez(null, riid, ppv);
        }
        else if (ppv == null)
        {
            result = -2147467261;
        }
        else
        {
            *(int*)ppv = 0;
            result = -2147221232;
        }
        return result;
    }

    /// <summary>
    /// The Free and Release wrappers in this class forward self, cast to another type, to a single
    /// helper.
    /// </summary>
    internal unsafe static void ReleaseControlObject(ATL.ControlHandle* self)
    {
        dgx((ATL.ControlReleaser*)self);
    }

    /// <summary>
    /// dey is called only when the new sink differs from the stored one. Assigning the same pointer
    /// again skips dey and returns the stored sink; otherwise dey's result is returned.
    /// </summary>
    internal unsafe static IAdviseSink* SwapAdviseSink(ATL.AdviseHolder* self, IAdviseSink* lp)
    {
        IAdviseSink* current = *(IAdviseSink**)self;
        if (current != lp)
        {
            return (IAdviseSink*)dey((IUnknown**)self, (IUnknown*)lp);
        }
        return current;
    }

    /// <summary>
    /// CBusNavHwEditCtrl places this host at offset 112. gin reads properties from the stream into
    /// the control, using the IUnknown sub-object at offset 128.
    /// </summary>
    internal unsafe static int LoadFromStream(ATL.PersistStreamHost* self, IStream* pStm, ATL.ATL_PROPMAP_ENTRY* pMap)
    {
        CBusNavHwEditCtrl* cbusNavHwEditCtrl;
        if (self != null)
        {
            cbusNavHwEditCtrl = (CBusNavHwEditCtrl*)((nint)self - 112);
        }
        else
        {
            cbusNavHwEditCtrl = null;
        }
        IUnknown* unknown = (IUnknown*)((nint)cbusNavHwEditCtrl + 128);
        int num;
        // Bit 0x80 of the flags word at offset 72 is cleared only when gin succeeds; a failed load
        // leaves the flags as they were.
        if ((num = gin(pStm, pMap, (void*)cbusNavHwEditCtrl, unknown)) >= 0)
        {
            *(int*)((nint)cbusNavHwEditCtrl + 72) = *(int*)((nint)cbusNavHwEditCtrl + 72) & -129;
        }
        return num;
    }

    /// <summary>
    /// gig's HRESULT is returned either way. Bit 0x80 at offset 72 is cleared only when fClearDirty
    /// is nonzero and gig succeeds.
    /// </summary>
    internal unsafe static int SaveToStream(ATL.PersistStreamHost* self, IStream* pStm, int fClearDirty, ATL.ATL_PROPMAP_ENTRY* pMap)
    {
        CBusNavHwEditCtrl* cbusNavHwEditCtrl;
        if (self != null)
        {
            cbusNavHwEditCtrl = (CBusNavHwEditCtrl*)((nint)self - 112);
        }
        else
        {
            cbusNavHwEditCtrl = null;
        }
        IUnknown* unknown = (IUnknown*)((nint)cbusNavHwEditCtrl + 128);
        int num = gig(pStm, fClearDirty, pMap, (void*)cbusNavHwEditCtrl, unknown);
        if (fClearDirty != 0 && num >= 0)
        {
            *(int*)((nint)cbusNavHwEditCtrl + 72) = *(int*)((nint)cbusNavHwEditCtrl + 72) & -129;
        }
        return num;
    }

    /// <summary>
    /// Acts on the CComControlBase 4 bytes past the recovered base. gid runs with verb -5, and only
    /// on success is the result forced to S_OK and gox called afterwards.
    /// </summary>
    internal unsafe static int SetControlWindowRect(ATL.PersistRectHost* self, tagRECT* prcPosRect, HWND__* parentWindow)
    {
        nint num;
        if (self != null)
        {
            num = (nint)self - 120;
        }
        else
        {
            num = 0;
        }
        int num2;
        if ((num2 = gid((ATL.CComControlBase*)(num + 4), -5, prcPosRect)) >= 0)
        {
            num2 = 0;
            gox((ATL.CComControlBase*)(num + 4));
        }
        return num2;
    }

    /// <summary>
    /// With bit 8 of the flags word at offset 72 set, gid is skipped and S_OK returned. Otherwise
    /// gid runs with verb -4; any success becomes S_OK and failures propagate.
    /// </summary>
    internal unsafe static int ResizeControlWindow(ATL.PersistRectHost* self, tagRECT* prcPosRect, HWND__* parentWindow)
    {
        int num;
        CBusNavHwEditCtrl* cbusNavHwEditCtrl;
        if (self != null)
        {
            cbusNavHwEditCtrl = (CBusNavHwEditCtrl*)((nint)self - 120);
        }
        else
        {
            cbusNavHwEditCtrl = null;
        }
        num = 0;
        if ((*(int*)((nint)cbusNavHwEditCtrl + 72) & 8) == 0 && (num = gid((ATL.CComControlBase*)((nint)cbusNavHwEditCtrl + 4), -4, prcPosRect)) >= 0)
        {
            num = 0;
        }
        return num;
    }

    /// <summary>
    /// A nonzero window handle at offset 76 first triggers fhm with false. gko then runs whether or
    /// not a window existed, and its HRESULT is returned.
    /// </summary>
    internal unsafe static int CloseControlWindow(ATL.ControlWindow* self)
    {
        if (*(int*)((nint)self + 76) != 0)
        {
            fhm((CHwEditWizCtrl*)self, false);
        }
        return gko((ATL.CComControlBase*)self);
    }

    /// <summary>
    /// Chooses which child window gets focus. GetKeyState is negative while a key is down; the keys
    /// tested are Shift (16), Tab (9), Up (38), Left (37), Down (40) and Right (39).
    /// </summary>
    internal unsafe static int HandleTabKey(ATL.ControlWindow* self, uint message, uint wParam, int lParam, int* bHandled)
    {
        // gmy runs first with zeroed message arguments. bHandled is later set to 1 on every path,
        // so the message is always reported as handled.
        gmy((ATL.CComControlBase*)self, 0u, 0u, 0, bHandled);
        // Shift and Tab held together, Up, or Left take the else branch to the last child;
        // everything else enters here.
        if ((GetKeyState(16) >= 0 || GetKeyState(9) >= 0) && GetKeyState(38) >= 0 && GetKeyState(37) >= 0)
        {
            // With none of Tab, Down or Right held, the remembered child at offset 108 is
            // restored. If it is no longer a window, or no longer a child of the control window at
            // offset 76, it is first reset to the first child (GW_CHILD is 5).
            if (GetKeyState(9) >= 0 && GetKeyState(40) >= 0 && GetKeyState(39) >= 0)
            {
                if (IsWindow(*(HWND__**)((nint)self + 108)) == 0 || IsChild(*(HWND__**)((nint)self + 76), *(HWND__**)((nint)self + 108)) == 0)
                {
                    *(HWND__**)((nint)self + 108) = GetWindow(*(HWND__**)((nint)self + 76), 5u);
                }
                SetFocus(*(HWND__**)((nint)self + 108));
            }
            else
            {
                // Tab, Down or Right without Shift+Tab move focus to the first child.
                SetFocus(GetWindow(*(HWND__**)((nint)self + 76), 5u));
            }
        }
        else
        {
            // GW_CHILD and then GW_HWNDLAST (1) give the last child of the control window.
            SetFocus(GetWindow(GetWindow(*(HWND__**)((nint)self + 76), 5u), 1u));
        }
        *bHandled = 1;
        return 0;
    }

    /// <summary>
    /// Same load sequence as LoadFromStream, for CHwEditWizCtrl. Its IUnknown sub-object is at
    /// offset 156 and its flags word at offset 68, whose bit 0x80 is cleared on success.
    /// </summary>
    internal unsafe static int LoadPropertiesFromStream(ATL.PropertyBagHost* self, IStream* pStm, ATL.ATL_PROPMAP_ENTRY* pMap)
    {
        CHwEditWizCtrl* chwEditWizCtrl;
        if (self != null)
        {
            chwEditWizCtrl = (CHwEditWizCtrl*)((nint)self - 112);
        }
        else
        {
            chwEditWizCtrl = null;
        }
        IUnknown* unknown = (IUnknown*)((nint)chwEditWizCtrl + 156);
        int num;
        if ((num = gin(pStm, pMap, (void*)chwEditWizCtrl, unknown)) >= 0)
        {
            *(int*)((nint)chwEditWizCtrl + 68) = *(int*)((nint)chwEditWizCtrl + 68) & -129;
        }
        return num;
    }

    /// <summary>
    /// Mirrors SaveToStream with the CHwEditWizCtrl offsets 156 and 68.
    /// </summary>
    internal unsafe static int SavePropertiesToStream(ATL.PropertyBagHost* self, IStream* pStm, int fClearDirty, ATL.ATL_PROPMAP_ENTRY* pMap)
    {
        CHwEditWizCtrl* chwEditWizCtrl;
        if (self != null)
        {
            chwEditWizCtrl = (CHwEditWizCtrl*)((nint)self - 112);
        }
        else
        {
            chwEditWizCtrl = null;
        }
        IUnknown* unknown = (IUnknown*)((nint)chwEditWizCtrl + 156);
        int num = gig(pStm, fClearDirty, pMap, (void*)chwEditWizCtrl, unknown);
        if (fClearDirty != 0 && num >= 0)
        {
            *(int*)((nint)chwEditWizCtrl + 68) = *(int*)((nint)chwEditWizCtrl + 68) & -129;
        }
        return num;
    }

    /// <summary>
    /// Verb -5 path for DoControlVerb: gid runs, then gox runs on success, and the result is
    /// normalized to S_OK.
    /// </summary>
    internal unsafe static int ApplyWindowRect(ATL.ControlSite* self, tagRECT* prcPosRect, HWND__* parentWindow)
    {
        int num;
        CHwEditWizCtrl* chwEditWizCtrl;
        if (self != null)
        {
            chwEditWizCtrl = (CHwEditWizCtrl*)((nint)self - 120);
        }
        else
        {
            chwEditWizCtrl = null;
        }
        if ((num = gid((ATL.CComControlBase*)chwEditWizCtrl, -5, prcPosRect)) >= 0)
        {
            num = 0;
            gox((ATL.CComControlBase*)chwEditWizCtrl);
        }
        return num;
    }

    /// <summary>
    /// Verb -4 path: bit 8 of the flags word at offset 68 skips gid and returns S_OK. Otherwise
    /// gid's failure propagates and any success becomes S_OK.
    /// </summary>
    internal unsafe static int ApplyVisibleWindowRect(ATL.ControlSite* self, tagRECT* prcPosRect, HWND__* parentWindow)
    {
        int num;
        CHwEditWizCtrl* chwEditWizCtrl;
        if (self != null)
        {
            chwEditWizCtrl = (CHwEditWizCtrl*)((nint)self - 120);
        }
        else
        {
            chwEditWizCtrl = null;
        }
        num = 0;
        if ((*(int*)((nint)chwEditWizCtrl + 68) & 8) == 0 && (num = gid((ATL.CComControlBase*)chwEditWizCtrl, -4, prcPosRect)) >= 0)
        {
            num = 0;
        }
        return num;
    }

    internal unsafe static void ReleaseWrapper(ATL.ControlPointer* self)
    {
        ffq((ATL.ControlWrapper*)self);
    }

    /// <summary>
    /// Returns self after ReleaseCoreObject has run deo on the same pointer.
    /// </summary>
    internal unsafe static ATL.ControlHandle* ReleaseObjectAndReturn(ATL.ControlHandle* self)
    {
        ReleaseCoreObject((ATL.ControlRef*)self);
        return self;
    }

    internal unsafe static ATL.ControlRef* ReleaseCoreObject(ATL.ControlRef* self)
    {
        deo((ATL.ControlReleaser*)self);
        return self;
    }

    /// <summary>
    /// Zeroes the first int, then passes the section 4 bytes in through DeleteSafeCriticalSection,
    /// which calls InitCriticalSection.
    /// </summary>
    internal unsafe static ATL.SafeCritSection* InitDeleteCriticalSection(ATL.SafeCritSection* self)
    {
        *(int*)self = 0;
        DeleteSafeCriticalSection((ATL.CComAutoDeleteCriticalSection*)((nint)self + 4));
        return self;
    }

    internal unsafe static ATL.CComAutoDeleteCriticalSection* DeleteSafeCriticalSection(ATL.CComAutoDeleteCriticalSection* self)
    {
        InitCriticalSection((ATL.CComSafeDeleteCriticalSection*)self);
        return self;
    }

    /// <summary>
    /// Each AddRef variant increments a counter at its own offset (160, 48, 4 and 120 here) with a
    /// plain read-modify-write and returns the new count; a count of 2 becomes 3, and 3 is
    /// returned.
    /// </summary>
    internal unsafe static uint AddRefCount(ATL.RefCountedA* self)
    {
        *(int*)((nint)self + 160) = *(int*)((nint)self + 160) + 1;
        return (uint)(*(int*)((nint)self + 160));
    }

    internal unsafe static uint AddRefTargetA(ATL.RefCountedB* self)
    {
        *(int*)((nint)self + 48) = *(int*)((nint)self + 48) + 1;
        return (uint)(*(int*)((nint)self + 48));
    }

    internal unsafe static uint AddRefDeleter(ATL.RefCountedC* self)
    {
        *(int*)((nint)self + 4) = *(int*)((nint)self + 4) + 1;
        return (uint)(*(int*)((nint)self + 4));
    }

    internal unsafe static uint AddRefOwner(ATL.RefCountedD* self)
    {
        *(int*)((nint)self + 120) = *(int*)((nint)self + 120) + 1;
        return (uint)(*(int*)((nint)self + 120));
    }

    internal unsafe static void FreeLinkedObject(ATL.LinkedControl* self)
    {
        ezk((ATL.ControlWindow*)self);
    }

    /// <summary>
    /// The first field points at inline storage starting 4 bytes in, which lets
    /// FreeAnsiStringBuffer tell an inline buffer from a heap one by address. The pointer is set
    /// before the copy because gsc is given that same inline area.
    /// </summary>
    internal unsafe static ATL.AnsiStringBuffer* InitAnsiStringBuffer(ATL.AnsiStringBuffer* self, sbyte* psz)
    {
        *(sbyte**)self = (sbyte*)((nint)self + 4);
        CopyAnsiStringBuffer(self, psz);
        return self;
    }

    /// <summary>
    /// free is called only when the pointer differs from the inline address at offset 4. A null
    /// pointer left by copying a null string also differs and reaches free, which ignores null.
    /// </summary>
    internal unsafe static void FreeAnsiStringBuffer(ATL.AnsiStringBuffer* self)
    {
        sbyte* ptr = *(sbyte**)self;
        if ((nint)ptr != (nint)self + 4)
        {
            free((void*)ptr);
        }
    }

    /// <summary>
    /// A null source sets the buffer pointer to null and copies nothing. Otherwise the size counts
    /// the terminator, so "abc" gives 4 bytes. gsc gets the inline area with 128 as its capacity,
    /// then memcpy_s copies into whatever *self points to, and AfxCrtErrorCheck receives its error
    /// code.
    /// </summary>
    internal unsafe static void CopyAnsiStringBuffer(ATL.AnsiStringBuffer* self, sbyte* psz)
    {
        if (psz == null)
        {
            *(sbyte**)self = null;
            return;
        }
        int num = lstrlenA(psz) + 1;
        gsc((sbyte**)self, num, (sbyte*)((nint)self + 4), 128);
        AfxCrtErrorCheck(memcpy_s(*(void**)self, (uint)num, (void*)psz, (uint)num));
    }

    /// <summary>
    /// Sends the message whose id is held in age to window h and stores the reply in *pp as a
    /// 32-bit int. A zero reply gives E_FAIL with *pp zero. A null pp gives E_POINTER and sends
    /// nothing.
    /// </summary>
    internal unsafe static int AtlAxGetHost(HWND__* h, IUnknown** pp)
    {
        if (pp == null)
        {
            return -2147467261;
        }
        int num = SendMessageA(h, age, 0u, 0);
        *(int*)pp = num;
        int result;
        if (num == 0)
        {
            result = -2147467259;
        }
        else
        {
            result = 0;
        }
        return result;
    }

    /// <summary>
    /// ggq receives the cookie at offset 40. The cookie is then set to the sentinel -16843010
    /// whatever ggq returned, which AdviseEventConnection requires before it will advise again.
    /// </summary>
    internal unsafe static int UnadviseEventSink(ATL._IDispEvent* self, IUnknown* pUnk, _GUID* piid)
    {
        int result = ggq(pUnk, piid, *(uint*)((nint)self + 40));
        *(int*)((nint)self + 40) = -16843010;
        return result;
    }

    /// <summary>
    /// Returns true when the stored pointer differs from pT and false when they match.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    internal unsafe static bool IsSameConnectionPoint(ATL.ConnectionPointHost* self, IProvideClassInfo2* pT)
    {
        return *(IProvideClassInfo2**)self != pT;
    }

    internal unsafe static void FinalReleaseWrapper(ATL.FrameWrapper* self)
    {
        fvm((ATL.FrameObject*)self);
    }

    /// <summary>
    /// A cookie other than the sentinel makes the call go to ThrowIfFailed with E_FAIL. Otherwise
    /// fxm receives the address of the cookie at offset 40 to fill in.
    /// </summary>
    internal unsafe static int AdviseEventConnection(ATL._IDispEvent* self, IUnknown* pUnk, _GUID* piid)
    {
        uint* cookie = (uint*)((nint)self + 40);
        if (*(int*)cookie != -16843010)
        {
            ThrowIfFailed(-2147467259);
        }
        return fxm(pUnk, (IUnknown*)self, piid, cookie);
    }

    internal unsafe static void OnHandleChangedStub(ATL.ControlRef* self, HWND__* window)
    {
    }

    /// <summary>
    /// Copies a dialog template without the items whose class word equals 123. A second word of
    /// 65535 marks the extended layout, which moves that word from offset 18 to offset 24 in each
    /// item. With no such item the original template comes back; otherwise a new GlobalAlloc block
    /// is returned. unused is never read.
    /// </summary>
    internal unsafe static DLGTEMPLATE* BuildDialogTemplate(DLGTEMPLATE* pTemplate, byte* unused)
    {
        DLGITEMTEMPLATE* firstItem = GetFirstDialogItem(pTemplate);
        uint headerSize = (uint)((nint)firstItem - (nint)pTemplate);
        uint totalSize = headerSize;
        int isExtended;
        if (*(ushort*)((nint)pTemplate + 2) == 65535)
        {
            isExtended = 1;
        }
        else
        {
            isExtended = 0;
        }
        // The first pass adds the kept items to the header size. Example: a 40-byte header with
        // items of 30, 24 and 28 bytes, where the 24-byte one matches, gives 40+30+28 = 98 bytes.
        int count = *giv(pTemplate);
        bool hasControlItem = false;
        DLGITEMTEMPLATE* item = firstItem;
        DLGITEMTEMPLATE* next;
        for (int remaining = count; remaining > 0; remaining--)
        {
            next = SkipDialogItemTemplate(item, isExtended);
            nint classField;
            if (isExtended != 0)
            {
                classField = (nint)item + 24;
            }
            else
            {
                classField = (nint)item + 18;
            }
            if (*(ushort*)classField == 123)
            {
                hasControlItem = true;
            }
            else
            {
                totalSize += (uint)((nint)next - (nint)item);
            }
            item = next;
        }
        if (!hasControlItem)
        {
            return pTemplate;
        }
        // GlobalAlloc flags 0 request fixed memory, so the returned value can be used directly as
        // the template pointer.
        byte* destination = (byte*)GlobalAlloc(0u, totalSize);
        DLGTEMPLATE* result = (DLGTEMPLATE*)destination;
        SafeMemCopy(destination, totalSize, pTemplate, headerSize);
        destination += headerSize;
        uint previousSize = totalSize;
        // totalSize now tracks the space left in the new block. Because it is unsigned, a value
        // larger than before the subtraction means it wrapped, and that case goes to ThrowIfFailed
        // with E_FAIL.
        totalSize -= headerSize;
        if (totalSize > previousSize)
        {
            ThrowIfFailed(-2147467259);
        }
        *(short*)giv(result) = 0;
        item = firstItem;
        for (int index = 0; index < count; index++)
        {
            next = SkipDialogItemTemplate(item, isExtended);
            nint classField;
            if (isExtended != 0)
            {
                classField = (nint)item + 24;
            }
            else
            {
                classField = (nint)item + 18;
            }
            if (*(ushort*)classField != 123)
            {
                uint itemSize = (uint)((nint)next - (nint)item);
                SafeMemCopy(destination, totalSize, item, itemSize);
                destination += itemSize;
                previousSize = totalSize;
                totalSize -= itemSize;
                if (totalSize > previousSize)
                {
                    ThrowIfFailed(-2147467259);
                    break;
                }
                ushort* itemCount = giv(result);
                *itemCount = (ushort)(*itemCount + 1);
            }
            item = next;
        }
        return result;
    }

    /// <summary>
    /// Writes the marker into the first int of the block and returns the address 8 bytes in. A null
    /// block is returned as null.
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

    /// <summary>
    /// Steps back 8 bytes to the marker and frees the block only when the marker equals 56797;
    /// null, and blocks with any other marker, are left alone.
    /// </summary>
    internal unsafe static void _freea(void* _Memory)
    {
        if (_Memory != null)
        {
            _Memory = (void*)((nint)_Memory - 8);
            if (*(int*)_Memory == 56797)
            {
                free(_Memory);
            }
        }
    }

    /// <summary>
    /// The stored pointer is cleared after _freea, so a second call passes null and does nothing.
    /// </summary>
    internal unsafe static void FreeStackBuffer(ATL.StackBuffer* self)
    {
        _freea(*(void**)self);
        *(void**)self = null;
    }

    internal unsafe static ATL.ControlLink* DestroyHostObject(ATL.ControlLink* self)
    {
        dep((ATL.HostBase*)self);
        return self;
    }

    /// <summary>
    /// Zeroes only the int 4 bytes into the holder.
    /// </summary>
    internal unsafe static ATL.HostPointer* ClearHostPointer(ATL.HostPointer* self)
    {
        ATL.HostInner* ptr = (ATL.HostInner*)((nint)self + 4);
        *(int*)ptr = 0;
        return self;
    }

    /// <summary>
    /// The current message pointer at offset 24 supplies message, wParam and lParam from offsets 4,
    /// 8 and 12 to CallPreviousWindowProc. With no current message the result is 0.
    /// </summary>
    internal unsafe static int ReplayMessage(ATL.HostBase* self)
    {
        ATL._ATL_MSG* ptr = *(ATL._ATL_MSG**)((nint)self + 24);
        int result = 0;
        if (ptr != null)
        {
            result = CallPreviousWindowProc(self, *(uint*)((nint)ptr + 4), *(uint*)((nint)ptr + 8), *(int*)((nint)ptr + 12));
        }
        return result;
    }

    /// <summary>
    /// The handle GetDlgItem returns for nID under self's window is written into child, which is
    /// returned; an unknown id leaves child holding a null handle.
    /// </summary>
    internal unsafe static ATL.CWindow* GetDialogItemWindow(ATL.CWindow* self, ATL.CWindow* child, int nID)
    {
        *(HWND__**)child = GetDlgItem(*(HWND__**)self, nID);
        return child;
    }

    internal unsafe static void ReleaseEventObject(ATL.EventHolder* self)
    {
        ghw((ATL.EventObject*)self);
    }

    internal unsafe static IUnknown* GetHostedControlUnknown(ATL.HostedControl* self)
    {
        return *(IUnknown**)((nint)self + 80);
    }

    /// <summary>
    /// self points 36 bytes into the host object, so the host is self-36 and its window handle sits
    /// at self-32 (host+4). result starts at 1 (S_FALSE) and stays there when hWnd is not a window.
    /// </summary>
    internal unsafe static int AttachControl(ATL.CAxHostWindow* self, IUnknown* pUnkControl, HWND__* hWnd)
    {
        HWND__* currentWindow;
        int result = 1;
        ghe((ATL.CAxHostWindow*)((nint)self - 36));
        bool releaseWindowOnFailure = false;
        currentWindow = *(HWND__**)((nint)self - 32);
        // A different window already attached is redrawn and released through DestroyHostWindow
        // before the new one is taken.
        if (currentWindow != null && currentWindow != hWnd)
        {
            RedrawWindow(currentWindow, null, null, 1287u);
            DestroyHostWindow((ATL.CAxHostWindow*)((nint)self - 36));
        }
        if (IsWindow(hWnd) != 0)
        {
            if (*(HWND__**)((nint)self - 32) != hWnd)
            {
                ATL.CAxHostWindow* host = (ATL.CAxHostWindow*)((nint)self - 36);
                // The XOR expression copies bit 0 of fwx's result into bit 16 of the flags at
                // host+200 and keeps the other bits; flags 0x25 with a result of 1 become 0x35.
                // DestroyHostWindow reads this bit.
                int subclassed = fwx((ATL.HostBase*)host, hWnd);
                *(int*)((nint)host + 200) = *(int*)((nint)host + 200) ^ (subclassed << 4 ^ *(int*)((nint)host + 200)) & 16;
                // Records that this call attached the window, so a failed fxl releases only a
                // window this call attached.
                releaseWindowOnFailure = true;
            }
            result = fxl((ATL.CAxHostWindow*)((nint)self - 36), pUnkControl, true, 0);
            // On failure ghe runs again and the window is redrawn. It is destroyed only when this
            // call attached it.
            if (result < 0)
            {
                ghe((ATL.CAxHostWindow*)((nint)self - 36));
                currentWindow = *(HWND__**)((nint)self - 32);
                if (currentWindow != null)
                {
                    RedrawWindow(currentWindow, null, null, 1287u);
                    if (releaseWindowOnFailure)
                    {
                        DestroyHostWindow((ATL.CAxHostWindow*)((nint)self - 36));
                    }
                }
            }
        }
        return result;
    }

    /// <summary>
    /// The dispatch goes to the holder at offset 84, and the call returns S_OK regardless.
    /// </summary>
    internal unsafe static int SetAmbientDispatch(ATL.CAxHostWindow* self, IDispatch* pDisp)
    {
        AssignDispatch((ATL.AmbientHost*)((nint)self + 84), pDisp);
        return 0;
    }

    /// <summary>
    /// Same compare-then-assign as SwapAdviseSink: dey runs only for a different pointer.
    /// </summary>
    internal unsafe static IDocHostUIHandlerDispatch* SetDocHostUIHandler(ATL.DocHostHandler* self, IDocHostUIHandlerDispatch* lp)
    {
        IDocHostUIHandlerDispatch* ptr = *(IDocHostUIHandlerDispatch**)self;
        if (ptr != lp)
        {
            return (IDocHostUIHandlerDispatch*)dey((IUnknown**)self, (IUnknown*)lp);
        }
        return ptr;
    }

    /// <summary>
    /// The handler is stored in the holder at offset 88, and the call always returns S_OK.
    /// </summary>
    internal unsafe static int AttachDocHostUIHandler(ATL.CAxHostWindow* self, IDocHostUIHandlerDispatch* pUIHandler)
    {
        SetDocHostUIHandler((ATL.DocHostHandler*)((nint)self + 88), pUIHandler);
        return 0;
    }

    /// <summary>
    /// Walks p1 with CharNextA and returns the position just past the first character that also
    /// appears in p2. Null p1, or no match, gives null. Example: p1 "key=val" with p2 "=" returns a
    /// pointer to "val". Characters are compared by their first byte only.
    /// </summary>
    internal unsafe static sbyte* FindCharInSet(sbyte* p1, sbyte* p2)
    {
        if (p1 != null)
        {
            while (*p1 != 0)
            {
                sbyte* ptr = p2;
                if (p2 != null)
                {
                    while (true)
                    {
                        sbyte current = *ptr;
                        if (current == 0)
                        {
                            break;
                        }
                        if (*p1 == current)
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

    internal unsafe static void FreeHostLinks(ATL.HostLink* self)
    {
        fxa((ATL.InternalLink*)self);
    }

    internal unsafe static void FreeConnectionHost(ATL.ConnectionHost* self)
    {
        gkl((ATL.ConnectionHolder*)self);
    }

    internal unsafe static void FreeExtentHolder(ATL.ExtentHolder* self)
    {
        gmf((ATL.ExtentObject*)self);
    }

    internal unsafe static void FreeSinkHolder(ATL.SinkHolder* self)
    {
        dhg((ATL.SinkObject*)self);
    }

    internal unsafe static void FreeStateHolder(ATL.StateHolder* self)
    {
        dhe((ATL.ControlContainer*)self);
    }

    internal unsafe static void FreeMiscHolder(ATL.MiscHolder* self)
    {
        fxn((ATL.MiscObject*)self);
    }

    /// <summary>
    /// Clears the variant, sets vt 8 (VT_BSTR) and stores a BSTR copy at offset 8. If allocation
    /// fails for a non-null source, the variant becomes vt 10 (VT_ERROR) holding E_OUTOFMEMORY
    /// before ThrowIfFailed is called. A null source leaves VT_BSTR with a null value.
    /// </summary>
    internal unsafe static ATL.CComVariant* SetVariantString(ATL.CComVariant* self, char* lpszSrc)
    {
        VariantClear((tagVARIANT*)self);
        *(short*)self = 8;
        char* value = SysAllocString(lpszSrc);
        *(char**)((nint)self + 8) = value;
        if (value == null && lpszSrc != null)
        {
            *(short*)self = 10;
            *(int*)((nint)self + 8) = -2147024882;
            ThrowIfFailed(-2147024882);
        }
        return self;
    }

    internal unsafe static int RedrawControlRegion(ATL.CWindow* self, tagRECT* lpRectUpdate, HRGN__* hRgnUpdate, uint flags)
    {
        return RedrawWindow(*(HWND__**)self, lpRectUpdate, hRgnUpdate, flags);
    }

    /// <summary>
    /// Bit 16 at offset 200 selects how the window is released; AttachControl sets it when fwx
    /// returned 1. With the bit set, fxq runs with 1 and the bit is cleared only if fxq returns
    /// non-null. Without it, the window at offset 4 is destroyed.
    /// </summary>
    internal unsafe static void DestroyHostWindow(ATL.CAxHostWindow* self)
    {
        if ((*(int*)((nint)self + 200) & 16) != 0)
        {
            if (fxq((ATL.HostBase*)self, 1) != null)
            {
                *(int*)((nint)self + 200) = *(int*)((nint)self + 200) & -17;
            }
        }
        else
        {
            DestroyWindow(*(HWND__**)((nint)self + 4));
        }
    }

    internal unsafe static int NotSupportedCreateLink(ATL.CAxHostWindow* self)
    {
        return -2147467263;
    }

    internal unsafe static int NotSupportedBindToObject(ATL.CAxHostWindow* self, uint assign, uint whichMoniker, IMoniker** moniker)
    {
        return -2147467263;
    }

    internal unsafe static int NotSupportedSetHost(ATL.CAxHostWindow* self, int value)
    {
        return -2147467263;
    }

    internal unsafe static int NotSupportedRunStub(ATL.CAxHostWindow* self)
    {
        return -2147467263;
    }

    /// <summary>
    /// Writes the handle found 40 bytes before self as a 32-bit int. A null phwnd gives E_FAIL.
    /// </summary>
    internal unsafe static int GetHostWindowHandle(ATL.CAxHostWindow* self, HWND__** phwnd)
    {
        if (phwnd == null)
        {
            return -2147467259;
        }
        *(int*)phwnd = *(int*)((nint)self - 40);
        return 0;
    }

    internal unsafe static int NotSupportedSetHostAlignment(ATL.CAxHostWindow* self, int value)
    {
        return -2147467263;
    }

    internal unsafe static int ReturnOkFrame(ATL.CAxHostWindow* self)
    {
        return 0;
    }

    /// <summary>
    /// Sets bit 2 of the flags word at offset 108 and returns S_OK.
    /// </summary>
    internal unsafe static int SetHostUIFlag(ATL.CAxHostWindow* self)
    {
        *(int*)((nint)self + 108) = *(int*)((nint)self + 108) | 2;
        return 0;
    }

    internal unsafe static ATL.HostFrameBase* ReleaseHostBase(ATL.HostFrameBase* self)
    {
        dep((ATL.HostBase*)self);
        return self;
    }

    /// <summary>
    /// Returns 0 for every message and leaves handled untouched.
    /// </summary>
    internal unsafe static int TranslateFrameAccelerator(ATL.CAxFrameWindow* self, HWND__* window, uint message, uint wParam, int lParam, int* handled, uint mapId)
    {
        return 0;
    }

    /// <summary>
    /// Same increment-and-return pattern as the other AddRef variants, with the counter at offset
    /// 4.
    /// </summary>
    internal unsafe static uint AddRefHostFrame(ATL.HostFrame* self)
    {
        *(int*)((nint)self + 4) = *(int*)((nint)self + 4) + 1;
        return (uint)(*(int*)((nint)self + 4));
    }
}
