/*
 * Implements the COM callbacks behind an ActiveX host window, its frame and UI windows, plus
 * helpers for enumerators, BSTRs, critical sections and dialog templates. Most methods take a raw
 * pointer to a 32-bit object and read or write its fields at fixed offsets, mostly counted in
 * 4-byte words, so these layouts must match the objects exactly. Many interface methods are stubs
 * that return success, S_FALSE or E_NOTIMPL. The live state is kept in a few places: a flag word
 * (word 31 of the host) that is set and read one bit at a time, colour, locale and flag words, and
 * interface pointers swapped through the Assign helpers. Several setters write their field and
 * then call FireAmbientPropertyChange on the object 76 bytes below the pointer they were given.
 */
using System;

internal partial class Module1 {
	internal static unsafe int FrameAcceptInt(ATL.CAxFrameWindow* b, int e) {
		return 0;
	}

	internal static unsafe int FrameRequestBorderSpace(ATL.CAxFrameWindow* b, tagRECT* e) {
		return 0;
	}

	internal static unsafe int FrameRejectBorderSpace(ATL.CAxFrameWindow* b, tagRECT* e) {
		// Always refuses border space with a failure HRESULT, while the Request and Get variants
		// report success without doing anything.
		return -2147221087;
	}

	internal static unsafe int FrameGetBorderSpace(ATL.CAxFrameWindow* b, tagRECT* e) {
		return 0;
	}

	/// <summary>
	/// Stores the active object in the interface pointer at byte offset 8, ignores the name
	/// argument and always reports success.
	/// </summary>
	internal static unsafe int FrameSetActiveObject(ATL.CAxFrameWindow* b, IOleInPlaceActiveObject* pActiveObject, char* __unnamed001) {
		Module1.AssignActiveObject((ATL.ActiveObjectPtr*)((byte*)b + (nint)2 * 4), pActiveObject);
		return 0;
	}

	internal static unsafe int FrameInsertMenus(ATL.CAxFrameWindow* b, HMENU__* e, tagOleMenuGroupWidths* h) {
		return 0;
	}

	internal static unsafe int FrameSetMenu(ATL.CAxFrameWindow* b, HMENU__* e, void* h, HWND__* l) {
		return 0;
	}

	internal static unsafe int FrameRemoveMenus(ATL.CAxFrameWindow* b, HMENU__* e) {
		return 0;
	}

	internal static unsafe int FrameSetStatusText(ATL.CAxFrameWindow* b, char* e) {
		return 0;
	}

	internal static unsafe int FrameSetStatusVisible(ATL.CAxFrameWindow* b, int e) {
		return 0;
	}

	/// <summary>
	/// Returns 1 (S_FALSE), telling the caller the accelerator was not handled here.
	/// </summary>
	internal static unsafe int FrameTranslateAccelerator(ATL.CAxFrameWindow* b, tagMSG* e, ushort h) {
		return 1;
	}

	internal static unsafe void FrameReleaseOwner(ATL.HostFrameBase* b) {
		Module1.ReleaseControl((ATL.ControlReleaser*)b);
	}

	/// <summary>
	/// Releases the reference at byte offset 44 first, then destroys the window whose handle sits
	/// at byte offset 4; a zero handle means there is no window, so DestroyWindow is skipped.
	/// </summary>
	internal static unsafe void FrameDestroy(ATL.CAxFrameWindow* b) {
		Module1.ReleaseActiveObjectRef((ATL.EventObject*)((byte*)b + (nint)11 * 4));
		uint num = (uint)(*(int*)((byte*)b + (nint)1 * 4));
		if (num != 0u) {
			DestroyWindow((HWND__*)num);
		}
	}

	/// <summary>
	/// Reinitialises the host base in place and returns the same pointer so the call can be
	/// chained.
	/// </summary>
	internal static unsafe ATL.WindowImplBase* FrameResetObject(ATL.WindowImplBase* b) {
		Module1.InitHostBase((ATL.HostBase*)b);
		return b;
	}

	internal static unsafe int UIWindowProcessMessage(ATL.CAxUIWindow* b, HWND__* e, uint h, uint l, int p, int* r, uint s) {
		return 0;
	}

	/// <summary>
	/// Increments the count in word 1 and returns the new value, so a count of 2 becomes 3 and 3 is
	/// returned.
	/// </summary>
	internal static unsafe uint UIAddRef(ATL.UIWindowObject* b) {
		*(int*)((byte*)b + (nint)1 * 4) = *(int*)((byte*)b + (nint)1 * 4) + 1;
		return (uint)(*(int*)((byte*)b + (nint)1 * 4));
	}

	internal static unsafe void UISetParentWindow(ATL.HostBase* b, HWND__* e) {
	}

	internal static unsafe int UISetVisibility(ATL.CAxUIWindow* b, int e) {
		return 0;
	}

	internal static unsafe int UIRequestBorderSpace(ATL.CAxUIWindow* b, tagRECT* e) {
		return 0;
	}

	internal static unsafe int UIRejectBorderSpace(ATL.CAxUIWindow* b, tagRECT* e) {
		return -2147221087;
	}

	internal static unsafe int UISetBorderSpace(ATL.CAxUIWindow* b, tagRECT* e) {
		return 0;
	}

	/// <summary>
	/// Compares the held pointer with the new one first; when they are equal it returns the held
	/// value without calling AssignInterface, so reassigning the same object changes no reference
	/// counts.
	/// </summary>
	internal static unsafe IOleInPlaceActiveObject* AssignActiveObject(ATL.ActiveObjectPtr* b, IOleInPlaceActiveObject* lp) {
		int num = *(int*)b;
		bool flag = num == (int)((IntPtr)((void*)lp));
		IOleInPlaceActiveObject* result;
		if (flag) {
			result = (IOleInPlaceActiveObject*)num;
		} else {
			result = (IOleInPlaceActiveObject*)Module1.AssignInterface((IUnknown**)b, (IUnknown*)lp);
		}
		return result;
	}

	/// <summary>
	/// Mirrors FrameSetActiveObject for the UI window: the pointer at byte offset 8 is updated
	/// through AssignActiveObject.
	/// </summary>
	internal static unsafe int UISetActiveObject(ATL.CAxUIWindow* b, IOleInPlaceActiveObject* pActiveObject, char* __unnamed001) {
		Module1.AssignActiveObject((ATL.ActiveObjectPtr*)((byte*)b + (nint)2 * 4), pActiveObject);
		return 0;
	}

	internal static unsafe void UIReleaseOwner(ATL.WindowImplBase* b) {
		Module1.ReleaseControl((ATL.ControlReleaser*)b);
	}

	/// <summary>
	/// Uses the same teardown order as FrameDestroy: the reference at byte offset 44 is released
	/// before the window at byte offset 4 is destroyed.
	/// </summary>
	internal static unsafe void UIDestroy(ATL.CAxUIWindow* b) {
		Module1.ReleaseActiveObjectRef((ATL.EventObject*)((byte*)b + (nint)11 * 4));
		uint num = (uint)(*(int*)((byte*)b + (nint)1 * 4));
		if (num != 0u) {
			DestroyWindow((HWND__*)num);
		}
	}

	internal static unsafe int HostSetExtent(ATL.CAxHostWindow* b, tagSIZE e) {
		return -2147467263;
	}

	/// <summary>
	/// Ignores the argument and always clears bit 1 of the state word at byte offset 108 (word 27).
	/// </summary>
	internal static unsafe int HostSetInPlaceActive(ATL.CAxHostWindow* b, int e) {
		*(int*)((byte*)b + (nint)27 * 4) = *(int*)((byte*)b + (nint)27 * 4) & -3;
		return 0;
	}

	internal static unsafe int HostGetExtent(ATL.CAxHostWindow* b) {
		return -2147467263;
	}

	internal static unsafe int HostGetNaturalExtent(ATL.CAxHostWindow* b) {
		return -2147467263;
	}

	internal static unsafe int HostGetDefaultBehavior(ATL.CAxHostWindow* b) {
		return 0;
	}

	/// <summary>
	/// Returns 1 when bit 0 of word 39 is clear and 0 when it is set, because ~ inverts the word
	/// before the mask.
	/// </summary>
	internal static unsafe int HostGetUIActive(ATL.CAxHostWindow* b) {
		return (int)(~(int)(*(int*)((byte*)b + (nint)39 * 4)) & 1);
	}

	/// <summary>
	/// Shifts word 27 right by 4 and inverts it, so the result is 1 when bit 4 is clear;
	/// HostSetCapture sets that bit while it holds the capture.
	/// </summary>
	internal static unsafe int HostGetCaptured(ATL.CAxHostWindow* b) {
		return (int)(~(int)((uint)(*(int*)((byte*)b + (nint)27 * 4)) >> 4) & 1);
	}

	internal static unsafe int HostSetCapture(ATL.CAxHostWindow* b, int fCapture) {
		// The window handle lives 40 bytes below this interface pointer. Capture is taken or
		// released on that handle, and bit 4 (value 16) of word 27 records the choice; & -17
		// clears only that bit.
		if (fCapture != 0) {
			SetCapture((HWND__*)(*(int*)((byte*)b - (nint)10 * 4)));
			*(int*)((byte*)b + (nint)27 * 4) = *(int*)((byte*)b + (nint)27 * 4) | 16;
		} else {
			ReleaseCapture();
			*(int*)((byte*)b + (nint)27 * 4) = *(int*)((byte*)b + (nint)27 * 4) & -17;
		}
		return 0;
	}

	internal static unsafe int HostGetFocusFlag(ATL.CAxHostWindow* b) {
		return (int)(~(int)((uint)(*(int*)((byte*)b + (nint)27 * 4)) >> 5) & 1);
	}

	/// <summary>
	/// Copies bit 0 of fGotFocus into bit 5 of word 27. x ^ ((v&lt;&lt;5 ^ x) &amp; 32) changes
	/// only bit 5: for x = 0x21 and v = 0 the result is 0x01.
	/// </summary>
	internal static unsafe int HostSetGotFocus(ATL.CAxHostWindow* b, int fGotFocus) {
		*(int*)((byte*)b + (nint)27 * 4) = *(int*)((byte*)b + (nint)27 * 4) ^ (fGotFocus << 5 ^ *(int*)((byte*)b + (nint)27 * 4)) & 32;
		return 0;
	}

	/// <summary>
	/// Invalidates the given region of the window found 40 bytes below this interface.
	/// InvalidateRgn's result is dropped and success is returned.
	/// </summary>
	internal static unsafe int HostInvalidateRegion(ATL.CAxHostWindow* b, HRGN__* hRGN, int fErase) {
		InvalidateRgn((HWND__*)(*(int*)((byte*)b - (nint)10 * 4)), hRGN, fErase);
		return 0;
	}

	internal static unsafe int HostNotifyRectChange(ATL.CAxHostWindow* b, int e, int h, tagRECT* l, tagRECT* p) {
		return 0;
	}

	internal static unsafe int HostGetRectangle(ATL.CAxHostWindow* b, tagRECT* e) {
		return 0;
	}

	/// <summary>
	/// Forwards the message through CallWindowProcA to the window procedure saved in word 8, for
	/// the handle in word 1.
	/// </summary>
	internal static unsafe int CallPreviousWindowProc(ATL.HostBase* b, uint uMsg, uint wParam, int lParam) {
		return CallWindowProcA(*(int*)((byte*)b + (nint)8 * 4), *(int*)((byte*)b + (nint)1 * 4), uMsg, wParam, lParam);
	}

	/// <summary>
	/// Steps 44 bytes back to the host base and reads the same words 8 and 1 that
	/// CallPreviousWindowProc uses. The LRESULT goes to plResult and the method itself returns
	/// success.
	/// </summary>
	internal static unsafe int HostCallPreviousWindowProc(ATL.CAxHostWindow* b, uint msg, uint wParam, int lParam, int* plResult) {
		*plResult = CallWindowProcA(*(int*)((byte*)b - (nint)11 * 4 + (nint)8 * 4), *(int*)((byte*)b - (nint)11 * 4 + (nint)1 * 4), msg, wParam, lParam);
		return 0;
	}

	internal static unsafe int HostNoOpRequest(ATL.CAxHostWindow* b) {
		return 0;
	}

	internal static unsafe int HostNoOpFlag(ATL.CAxHostWindow* b, int e) {
		return 0;
	}

	internal static unsafe int HostDragEnter(ATL.CAxHostWindow* b, _POINTL* e, tagPOINTF* h, uint l) {
		return -2147467263;
	}

	internal static unsafe int HostTranslateAccelerator(ATL.CAxHostWindow* b, tagMSG* e, uint h) {
		return 1;
	}

	/// <summary>
	/// Does the same bit-5 copy as HostSetGotFocus, but on the word at byte offset 104 (word 26)
	/// instead of 108.
	/// </summary>
	internal static unsafe int HostSetFocusFlag(ATL.CAxHostWindow* b, int fGotFocus) {
		*(int*)((byte*)b + (nint)26 * 4) = *(int*)((byte*)b + (nint)26 * 4) ^ (fGotFocus << 5 ^ *(int*)((byte*)b + (nint)26 * 4)) & 32;
		return 0;
	}

	internal static unsafe int HostQueryUnsupported(ATL.CAxHostWindow* b) {
		return -2147467263;
	}

	/// <summary>
	/// Display-name parsing is not supported; every call returns E_NOTIMPL.
	/// </summary>
	internal static unsafe int HostParseDisplayName(ATL.CAxHostWindow* b, IBindCtx* __unnamed000, char* __unnamed001, uint* __unnamed002, IMoniker** __unnamed003) {
		return -2147467263;
	}

	/// <summary>
	/// The reference count lives in word 6 here, not in word 1 as in UIAddRef and AddRefObject.
	/// </summary>
	internal static unsafe uint IncrementRefCount(ATL.RefCountedObject* b) {
		*(int*)((byte*)b + (nint)6 * 4) = *(int*)((byte*)b + (nint)6 * 4) + 1;
		return (uint)(*(int*)((byte*)b + (nint)6 * 4));
	}

	/// <summary>
	/// Copies up to celt interface pointers into rgelt, starting at the current position. Words 2,
	/// 3 and 4 hold the begin, end and current addresses of an array with 4 bytes per entry. A celt
	/// of zero gives E_INVALIDARG. A null array, or a request for more than one item without
	/// pceltFetched, gives E_POINTER. A null bound gives E_FAIL.
	/// </summary>
	internal static unsafe int EnumNext(ATL.UnknownEnumerator* b, uint celt, IUnknown** rgelt, uint* pceltFetched) {
		// The fetched count is zeroed first, so every early return leaves it at 0.
		if (pceltFetched != null) {
			*pceltFetched = 0u;
		}
		if (celt == 0u) {
			return -2147024809;
		}
		if (rgelt == null || (celt != 1u && pceltFetched == null)) {
			return -2147467261;
		}
		int begin = *(int*)((byte*)b + (nint)2 * 4);
		int end = *(int*)((byte*)b + (nint)3 * 4);
		int current = *(int*)((byte*)b + (nint)4 * 4);
		if (begin == 0 || end == 0 || current == 0) {
			return -2147467259;
		}
		// Entries left equal the byte distance divided by 4; for example, current 0x100 and end
		// 0x10C give 3.
		uint available = (uint)(end - current >> 2);
		int result = 0;
		// Asking for more entries than remain yields S_FALSE (1) but still returns what is left:
		// celt 5 with 3 left copies 3 and returns 1.
		if (available < celt) {
			result = 1;
		}
		uint count = (celt < available) ? celt : available;
		if (pceltFetched != null) {
			*pceltFetched = count;
		}
		IUnknown** target = rgelt;
		for (uint i = 0u; i < count; i++) {
			// Each entry is copied through CopyUnknown from the current position, which moves
			// forward 4 bytes only after a successful copy.
			int hr = Module1.CopyUnknown(target, *(int*)((byte*)b + (nint)4 * 4));
			// On a failed copy, every element copied so far in this call is destroyed by walking
			// rgelt up to target. The fetched count is then reset, so the caller sees no items
			// returned.
			if (hr < 0) {
				while ((void*)rgelt < (void*)target) {
					Module1.DestroyUnknown(rgelt);
					rgelt = (IUnknown**)((byte*)rgelt + (nint)1 * 4);
				}
				if (pceltFetched != null) {
					*pceltFetched = 0u;
				}
				return hr;
			}
			target = (IUnknown**)((byte*)target + (nint)1 * 4);
			*(int*)((byte*)b + (nint)4 * 4) = *(int*)((byte*)b + (nint)4 * 4) + 4;
		}
		return result;
	}

	/// <summary>
	/// Moves current forward by no more than the number of entries left. With 2 left, celt 5 moves
	/// to the end and returns 1, while celt 2 returns 0. A celt of 0 gives E_INVALIDARG.
	/// </summary>
	internal static unsafe int EnumSkip(ATL.UnknownEnumerator* b, uint celt) {
		bool flag = celt == 0u;
		int result;
		if (flag) {
			result = -2147024809;
		} else {
			int num = *(int*)((byte*)b + (nint)4 * 4);
			uint num2 = (uint)(*(int*)((byte*)b + (nint)3 * 4) - num >> 2);
			uint num3;
			if (celt > num2) {
				num3 = num2;
			} else {
				num3 = celt;
			}
			*(int*)((byte*)b + (nint)4 * 4) = (int)num3 * 4 + num;
			bool flag2 = celt != num3;
			int num4;
			if (flag2) {
				num4 = 1;
			} else {
				num4 = 0;
			}
			result = num4;
		}
		return result;
	}

	/// <summary>
	/// Rewinds current (word 4) to begin (word 2), so the next EnumNext starts from the first
	/// entry.
	/// </summary>
	internal static unsafe int EnumReset(ATL.UnknownEnumerator* b) {
		*(int*)((byte*)b + (nint)4 * 4) = *(int*)((byte*)b + (nint)2 * 4);
		return 0;
	}

	internal static unsafe void EnumReleaseCopy(ATL.UnknownEnumeratorCopy* b) {
		Module1.ReleaseEnumerator((ATL.UnknownEnumerator*)b);
	}

	/// <summary>
	/// Copies bit 0 of fLock into bit 7 (value 128) of word 25 and leaves the other bits unchanged.
	/// </summary>
	internal static unsafe int HostSetLocked(ATL.CAxHostWindow* b, int fLock) {
		*(int*)((byte*)b + (nint)25 * 4) = *(int*)((byte*)b + (nint)25 * 4) ^ (fLock << 7 ^ *(int*)((byte*)b + (nint)25 * 4)) & 128;
		return 0;
	}

	internal static unsafe IUnknown* AssignUnknown(ATL.HostInner* b, IUnknown* lp) {
		int num = *(int*)b;
		bool flag = num == (int)((IntPtr)((void*)lp));
		IUnknown* result;
		if (flag) {
			result = (IUnknown*)num;
		} else {
			result = Module1.AssignInterface((IUnknown**)b, lp);
		}
		return result;
	}

	/// <summary>
	/// Advise-sink notifications are accepted and ignored.
	/// </summary>
	internal static unsafe void HostOnDataChange(ATL.CAxHostWindow* b, tagFORMATETC* e, tagSTGMEDIUM* h) {
	}

	internal static unsafe void HostOnViewChange(ATL.CAxHostWindow* b, uint e, int h) {
	}

	internal static unsafe void HostOnRenameMoniker(ATL.CAxHostWindow* b, IMoniker* e) {
	}

	internal static unsafe void HostOnSaved(ATL.CAxHostWindow* b) {
	}

	internal static unsafe void HostOnClosed(ATL.CAxHostWindow* b) {
	}

	/// <summary>
	/// Reports exactly one type info whenever the out pointer is non-null; a null pointer gives
	/// E_POINTER.
	/// </summary>
	internal static unsafe int GetTypeInfoCount(ATL.TypeInfoDispatch* b, uint* pctinfo) {
		bool flag = pctinfo == null;
		int result;
		if (flag) {
			result = -2147467261;
		} else {
			*pctinfo = 1u;
			result = 0;
		}
		return result;
	}

	/// <summary>
	/// Loads the type info only while word 3 or word 5 is still zero. Once both are set, later
	/// calls return 0 without doing any work, and a failed load passes its HRESULT back.
	/// </summary>
	internal static unsafe int GetTypeInfoLoaded(ATL.CComTypeInfoHolder* b, uint lcid) {
		int num = 0;
		bool flag = *(int*)((byte*)b + (nint)3 * 4) == 0 || *(int*)((byte*)b + (nint)5 * 4) == 0;
		if (flag) {
			num = Module1.LoadTypeInfo(b, lcid);
		}
		return num;
	}

	/// <summary>
	/// Makes bit 0 of the option word 31 equal to bit 0 of the argument. A VARIANT_BOOL true (-1)
	/// sets it and false (0) clears it.
	/// </summary>
	internal static unsafe int SetAllowWindowless(ATL.CAxHostWindow* b, short bAllowWindowless) {
		*(int*)((byte*)b + (nint)31 * 4) = (*(int*)((byte*)b + (nint)31 * 4) ^ ((int)bAllowWindowless ^ *(int*)((byte*)b + (nint)31 * 4)) & 1);
		return 0;
	}

	internal static unsafe int GetAllowWindowless(ATL.CAxHostWindow* b, short* pbAllowWindowless) {
		bool flag = pbAllowWindowless == null;
		int result;
		if (flag) {
			result = -2147467261;
		} else {
			// Starts at -1 and flips to 0 when the bit is clear, so the caller gets the
			// VARIANT_BOOL value -1 or 0 rather than 1 or 0.
			int num = -1;
			bool flag2 = (*(int*)((byte*)b + (nint)31 * 4) & 1) == 0;
			if (flag2) {
				num = ~num;
			}
			short num2 = (short)num;
			*pbAllowWindowless = num2;
			result = 0;
		}
		return result;
	}

	internal static unsafe int HostInvalidateRect(ATL.CAxHostWindow* b, tagRECT* pRect, int fErase) {
		InvalidateRect((HWND__*)(*(int*)((byte*)b - (nint)10 * 4)), pRect, fErase);
		return 0;
	}

	/// <summary>
	/// Copies the colour held in word 32 to the caller, or returns E_POINTER for a null out
	/// pointer.
	/// </summary>
	internal static unsafe int GetBackColor(ATL.CAxHostWindow* b, uint* pclrBackground) {
		bool flag = pclrBackground == null;
		int result;
		if (flag) {
			result = -2147467261;
		} else {
			*pclrBackground = (uint)(*(int*)((byte*)b + (nint)32 * 4));
			result = 0;
		}
		return result;
	}

	/// <summary>
	/// Stores the colour in word 33, then calls FireAmbientPropertyChange on the object 76 bytes
	/// below, with -704 as the property id.
	/// </summary>
	internal static unsafe int SetForeColor(ATL.CAxHostWindow* b, uint clrForeground) {
		*(int*)((byte*)b + (nint)33 * 4) = (int)clrForeground;
		Module1.FireAmbientPropertyChange((ATL.CAxHostWindow*)((byte*)b - (nint)19 * 4), -704);
		return 0;
	}

	internal static unsafe int GetForeColor(ATL.CAxHostWindow* b, uint* pclrForeground) {
		bool flag = pclrForeground == null;
		int result;
		if (flag) {
			result = -2147467261;
		} else {
			*pclrForeground = (uint)(*(int*)((byte*)b + (nint)33 * 4));
			result = 0;
		}
		return result;
	}

	/// <summary>
	/// Follows the same store-then-notify order as SetForeColor, for the locale in word 34 and id
	/// -705.
	/// </summary>
	internal static unsafe int SetLocaleId(ATL.CAxHostWindow* b, uint lcidLocaleID) {
		*(int*)((byte*)b + (nint)34 * 4) = (int)lcidLocaleID;
		Module1.FireAmbientPropertyChange((ATL.CAxHostWindow*)((byte*)b - (nint)19 * 4), -705);
		return 0;
	}

	internal static unsafe int GetLocaleId(ATL.CAxHostWindow* b, uint* plcidLocaleID) {
		bool flag = plcidLocaleID == null;
		int result;
		if (flag) {
			result = -2147467261;
		} else {
			*plcidLocaleID = (uint)(*(int*)((byte*)b + (nint)34 * 4));
			result = 0;
		}
		return result;
	}

	/// <summary>
	/// Copies bit 0 of the argument into bit 1 of word 31 before notifying with id -709; the shift
	/// by 1 lines the argument's low bit up with mask 2.
	/// </summary>
	internal static unsafe int SetUserMode(ATL.CAxHostWindow* b, short bUserMode) {
		*(int*)((byte*)b + (nint)31 * 4) = (*(int*)((byte*)b + (nint)31 * 4) ^ ((int)bUserMode << 1 ^ *(int*)((byte*)b + (nint)31 * 4)) & 2);
		Module1.FireAmbientPropertyChange((ATL.CAxHostWindow*)((byte*)b - (nint)19 * 4), -709);
		return 0;
	}

	internal static unsafe int GetUserMode(ATL.CAxHostWindow* b, short* pbUserMode) {
		bool flag = pbUserMode == null;
		int result;
		if (flag) {
			result = -2147467261;
		} else {
			int num = -1;
			// Reads bit 1 of word 31, the bit that SetUserMode writes, and returns -1 or 0 as in
			// GetAllowWindowless.
			bool flag2 = (*(int*)((byte*)b + (nint)31 * 4) & 2) == 0;
			if (flag2) {
				num = ~num;
			}
			short num2 = (short)num;
			*pbUserMode = num2;
			result = 0;
		}
		return result;
	}

	/// <summary>
	/// Copies bit 0 of the argument into bit 2 (mask 4) of word 31, then notifies with id -713.
	/// </summary>
	internal static unsafe int SetDisplayAsDefault(ATL.CAxHostWindow* b, short bDisplayAsDefault) {
		*(int*)((byte*)b + (nint)31 * 4) = (*(int*)((byte*)b + (nint)31 * 4) ^ ((int)bDisplayAsDefault << 2 ^ *(int*)((byte*)b + (nint)31 * 4)) & 4);
		Module1.FireAmbientPropertyChange((ATL.CAxHostWindow*)((byte*)b - (nint)19 * 4), -713);
		return 0;
	}

	internal static unsafe int GetDisplayAsDefault(ATL.CAxHostWindow* b, short* pbDisplayAsDefault) {
		bool flag = pbDisplayAsDefault == null;
		int result;
		if (flag) {
			result = -2147467261;
		} else {
			int num = -1;
			bool flag2 = (*(int*)((byte*)b + (nint)31 * 4) & 4) == 0;
			if (flag2) {
				num = ~num;
			}
			short num2 = (short)num;
			*pbDisplayAsDefault = num2;
			result = 0;
		}
		return result;
	}

	internal static unsafe IFontDisp* AssignFont(ATL.FontPtr* b, IFontDisp* lp) {
		int num = *(int*)b;
		bool flag = num == (int)((IntPtr)((void*)lp));
		IFontDisp* result;
		if (flag) {
			result = (IFontDisp*)num;
		} else {
			result = (IFontDisp*)Module1.AssignInterface((IUnknown**)b, (IUnknown*)lp);
		}
		return result;
	}

	/// <summary>
	/// Stores the font pointer at word 35 through AssignFont, which skips the swap when the pointer
	/// is unchanged, and then notifies with id -703.
	/// </summary>
	internal static unsafe int SetFont(ATL.CAxHostWindow* b, IFontDisp* pFont) {
		Module1.AssignFont((ATL.FontPtr*)((byte*)b + (nint)35 * 4), pFont);
		Module1.FireAmbientPropertyChange((ATL.CAxHostWindow*)((byte*)b - (nint)19 * 4), -703);
		return 0;
	}

	/// <summary>
	/// Copies bit 0 of the argument into bit 3 (mask 8) of word 31, then notifies with id -706.
	/// </summary>
	internal static unsafe int SetMessageReflect(ATL.CAxHostWindow* b, short bMessageReflect) {
		*(int*)((byte*)b + (nint)31 * 4) = (*(int*)((byte*)b + (nint)31 * 4) ^ ((int)bMessageReflect << 3 ^ *(int*)((byte*)b + (nint)31 * 4)) & 8);
		Module1.FireAmbientPropertyChange((ATL.CAxHostWindow*)((byte*)b - (nint)19 * 4), -706);
		return 0;
	}

	internal static unsafe int GetMessageReflect(ATL.CAxHostWindow* b, short* pbMessageReflect) {
		bool flag = pbMessageReflect == null;
		int result;
		if (flag) {
			result = -2147467261;
		} else {
			int num = -1;
			bool flag2 = (*(int*)((byte*)b + (nint)31 * 4) & 8) == 0;
			if (flag2) {
				num = ~num;
			}
			short num2 = (short)num;
			*pbMessageReflect = num2;
			result = 0;
		}
		return result;
	}

	/// <summary>
	/// Always reports false by writing 0, and returns success.
	/// </summary>
	internal static unsafe int GetShowGrabHandles(ATL.CAxHostWindow* b, short* pbShowGrabHandles) {
		*pbShowGrabHandles = 0;
		return 0;
	}

	/// <summary>
	/// Reports 0 (false) for hatching whenever the out pointer is non-null.
	/// </summary>
	internal static unsafe int GetShowHatching(ATL.CAxHostWindow* b, short* pbShowHatching) {
		bool flag = pbShowHatching == null;
		int result;
		if (flag) {
			result = -2147467261;
		} else {
			*pbShowHatching = 0;
			result = 0;
		}
		return result;
	}

	internal static unsafe void ReleaseListenerA(ATL.ListenerA* b) {
		Module1.ReleaseListener((ATL.ListenerBase*)b);
	}

	internal static unsafe void ReleaseListenerB(ATL.ListenerB* b) {
		Module1.ReleaseListener((ATL.ListenerBase*)b);
	}

	/// <summary>
	/// Stores the flags in word 37 and then notifies with id -1.
	/// </summary>
	internal static unsafe int SetDocHostFlags(ATL.CAxHostWindow* b, uint dwDocHostFlags) {
		*(int*)((byte*)b + (nint)37 * 4) = (int)dwDocHostFlags;
		Module1.FireAmbientPropertyChange((ATL.CAxHostWindow*)((byte*)b - (nint)19 * 4), -1);
		return 0;
	}

	internal static unsafe int GetDocHostFlags(ATL.CAxHostWindow* b, uint* pdwDocHostFlags) {
		bool flag = pdwDocHostFlags == null;
		int result;
		if (flag) {
			result = -2147467261;
		} else {
			*pdwDocHostFlags = (uint)(*(int*)((byte*)b + (nint)37 * 4));
			result = 0;
		}
		return result;
	}

	/// <summary>
	/// Stores the double-click flags in word 38 without any notification, unlike SetDocHostFlags.
	/// </summary>
	internal static unsafe int SetDocHostDoubleClickFlags(ATL.CAxHostWindow* b, uint dwDocHostDoubleClickFlags) {
		*(int*)((byte*)b + (nint)38 * 4) = (int)dwDocHostDoubleClickFlags;
		return 0;
	}

	internal static unsafe int GetDocHostDoubleClickFlags(ATL.CAxHostWindow* b, uint* pdwDocHostDoubleClickFlags) {
		bool flag = pdwDocHostDoubleClickFlags == null;
		int result;
		if (flag) {
			result = -2147467261;
		} else {
			*pdwDocHostDoubleClickFlags = (uint)(*(int*)((byte*)b + (nint)38 * 4));
			result = 0;
		}
		return result;
	}

	/// <summary>
	/// Copies bit 0 of the argument into bit 5 (mask 32) of word 31 and fires no notification.
	/// </summary>
	internal static unsafe int SetAllowContextMenu(ATL.CAxHostWindow* b, short bAllowContextMenu) {
		*(int*)((byte*)b + (nint)31 * 4) = (*(int*)((byte*)b + (nint)31 * 4) ^ ((int)bAllowContextMenu << 5 ^ *(int*)((byte*)b + (nint)31 * 4)) & 32);
		return 0;
	}

	internal static unsafe int GetAllowContextMenu(ATL.CAxHostWindow* b, short* pbAllowContextMenu) {
		bool flag = pbAllowContextMenu == null;
		int result;
		if (flag) {
			result = -2147467261;
		} else {
			int num = -1;
			bool flag2 = (*(int*)((byte*)b + (nint)31 * 4) & 32) == 0;
			if (flag2) {
				num = ~num;
			}
			short num2 = (short)num;
			*pbAllowContextMenu = num2;
			result = 0;
		}
		return result;
	}

	/// <summary>
	/// Copies bit 0 of the argument into bit 6 (mask 64) of word 31, again without notification.
	/// </summary>
	internal static unsafe int SetAllowShowUI(ATL.CAxHostWindow* b, short bAllowShowUI) {
		*(int*)((byte*)b + (nint)31 * 4) = (*(int*)((byte*)b + (nint)31 * 4) ^ ((int)bAllowShowUI << 6 ^ *(int*)((byte*)b + (nint)31 * 4)) & 64);
		return 0;
	}

	internal static unsafe int GetAllowShowUI(ATL.CAxHostWindow* b, short* pbAllowShowUI) {
		bool flag = pbAllowShowUI == null;
		int result;
		if (flag) {
			result = -2147467261;
		} else {
			int num = -1;
			bool flag2 = (*(int*)((byte*)b + (nint)31 * 4) & 64) == 0;
			if (flag2) {
				num = ~num;
			}
			short num2 = (short)num;
			*pbAllowShowUI = num2;
			result = 0;
		}
		return result;
	}

	/// <summary>
	/// Replaces the BSTR held in the first word with a new copy of pSrc. Passing the pointer
	/// already held does nothing. Otherwise the old string is freed first, and a null pSrc leaves
	/// the holder at 0.
	/// </summary>
	internal static unsafe ATL.BstrHolder* AssignBstr(ATL.BstrHolder* b, char* pSrc) {
		uint num = (uint)(*(int*)b);
		bool flag = (void*)pSrc != (void*)num;
		if (flag) {
			SysFreeString((char*)num);
			bool flag2 = pSrc != null;
			if (flag2) {
				// If allocation fails, ThrowIfFailed gets E_OUTOFMEMORY; if that call returns, the
				// holder is set to 0 below, so it ends up null.
				char* ptr = SysAllocString(pSrc);
				*(int*)b = (int)((IntPtr)((void*)ptr));
				bool flag3 = ptr != null;
				if (flag3) {
					return b;
				}
				Module1.ThrowIfFailed(-2147024882);
			}
			*(int*)b = 0;
		}
		return b;
	}

	/// <summary>
	/// Keeps its own copy of the string in word 39, so the caller still owns bstrOptionKeyPath.
	/// </summary>
	internal static unsafe int SetOptionKeyPath(ATL.CAxHostWindow* b, char* bstrOptionKeyPath) {
		Module1.AssignBstr((ATL.BstrHolder*)((byte*)b + (nint)39 * 4), bstrOptionKeyPath);
		return 0;
	}

	internal static unsafe int GetOptionKeyPath(ATL.CAxHostWindow* b, char** pbstrOptionKeyPath) {
		bool flag = pbstrOptionKeyPath == null;
		int result;
		if (flag) {
			result = -2147467261;
		} else {
			char* chars = (char*)(*(int*)((byte*)b + (nint)39 * 4));
			// Hands back a new copy from SysAllocString, which the caller must free; a null stored
			// value gives a null result.
			char* value = SysAllocString(chars);
			*(int*)pbstrOptionKeyPath = (int)((IntPtr)((void*)value));
			result = 0;
		}
		return result;
	}

	/// <summary>
	/// Returns true when the held pointer differs from pT.
	/// </summary>
	internal static unsafe bool IsDifferentDispatch(ATL.DispatchPtr* b, IDispatch* pT) {
		int num = *(int*)b;
		return num != (int)((IntPtr)((void*)pT));
	}

	internal static unsafe IDispatch* AssignDispatch(ATL.AmbientHost* b, IDispatch* lp) {
		int num = *(int*)b;
		bool flag = num == (int)((IntPtr)((void*)lp));
		IDispatch* result;
		if (flag) {
			result = (IDispatch*)num;
		} else {
			result = (IDispatch*)Module1.AssignInterface((IUnknown**)b, (IUnknown*)lp);
		}
		return result;
	}

	/// <summary>
	/// Stores the dispatch pointer at word 2 through AssignDispatch and always reports success.
	/// </summary>
	internal static unsafe int SetDispatch(ATL.CAxHostWindow* b, IDispatch* pDispatch) {
		Module1.AssignDispatch((ATL.AmbientHost*)((byte*)b + (nint)2 * 4), pDispatch);
		return 0;
	}

	internal static unsafe uint AddRefObject(ATL.RefObject* b) {
		*(int*)((byte*)b + (nint)1 * 4) = *(int*)((byte*)b + (nint)1 * 4) + 1;
		return (uint)(*(int*)((byte*)b + (nint)1 * 4));
	}

	internal static unsafe void ReleaseObject(ATL.ControlLink* b) {
		Module1.ReleaseControl((ATL.ControlReleaser*)b);
	}

	/// <summary>
	/// The interface pointer to release sits one word into the holder, so the base release receives
	/// b + 4.
	/// </summary>
	internal static unsafe void ReleaseSite(ATL.HostPointer* b) {
		ATL.HostInner* b2 = (ATL.HostInner*)((byte*)b + (nint)1 * 4);
		Module1.ReleaseUnknownBase((ATL.UnknownPtrBase*)b2);
	}

	internal static unsafe void ReleaseSubObject(ATL.SubObjectPtr* b) {
		Module1.ReleaseSubObjectBase((ATL.SubObjectPtrBase*)b);
	}

	internal static unsafe void ReleaseSubStream(ATL.DocHostHandler* b) {
		Module1.ReleaseSubStreamBase((ATL.SubStreamPtrBase*)b);
	}

	internal static unsafe void ReleaseFontHolder(ATL.FontPtr* b) {
		Module1.ReleaseFontBase((ATL.FontPtrBase*)b);
	}

	internal static unsafe void ReleaseSubPicture(ATL.SubPicturePtr* b) {
		Module1.ReleaseSubPictureBase((ATL.SubPicturePtrBase*)b);
	}

	internal static unsafe void ReleaseHostWindow(ATL.HostedControl* b) {
		Module1.DestroyHostWindow((ATL.CAxHostWindow*)b);
	}

	/// <summary>
	/// Returns true only when the held pointer differs from pT.
	/// </summary>
	internal static unsafe bool IsSameUnknown(ATL.UnknownPtrBase* b, IUnknown* pT) {
		int num = *(int*)b;
		return num != (int)((IntPtr)((void*)pT));
	}

	/// <summary>
	/// Zeroes the held pointer without releasing it and returns the holder.
	/// </summary>
	internal static unsafe ATL.SitePtr* ClearPointer(ATL.SitePtr* b) {
		*(int*)b = 0;
		return b;
	}

	internal static unsafe void ReleaseSiteRef(ATL.SitePtr* b) {
		Module1.ReleaseSiteBase((ATL.SitePtrBase*)b);
	}

	internal static unsafe IObjectWithSite** AsObjectWithSite(ATL.SitePtrBase* b) {
		return (IObjectWithSite**)b;
	}

	/// <summary>
	/// Returns true only when the held site pointer differs from pT.
	/// </summary>
	internal static unsafe bool IsSameSite(ATL.SitePtrBase* b, IObjectWithSite* pT) {
		int num = *(int*)b;
		return num != (int)((IntPtr)((void*)pT));
	}

	internal static unsafe ATL.SiteObject* GetSiteValue(ATL.SitePtrBase* b) {
		return (ATL.SiteObject*)(*(int*)b);
	}

	internal static unsafe ATL.AuxiliaryPtr* ClearPointerNt(ATL.AuxiliaryPtr* b) {
		*(int*)b = 0;
		return b;
	}

	internal static unsafe void ReleaseAuxiliary(ATL.AuxiliaryPtr* b) {
		Module1.ReleaseAuxiliaryBase((ATL.AuxiliaryPtrBase*)b);
	}

	/// <summary>
	/// Unlike AssignBstr, frees nothing that is already held. A null source stores 0, and a failed
	/// copy passes E_OUTOFMEMORY to ThrowIfFailed.
	/// </summary>
	internal static unsafe ATL.BstrHolder* AssignBstrFromString(ATL.BstrHolder* b, char* pSrc) {
		bool flag = pSrc == null;
		if (flag) {
			*(int*)b = 0;
		} else {
			char* ptr = SysAllocString(pSrc);
			*(int*)b = (int)((IntPtr)((void*)ptr));
			bool flag2 = ptr == null;
			if (flag2) {
				Module1.ThrowIfFailed(-2147024882);
			}
		}
		return b;
	}

	/// <summary>
	/// Zeroes the 24-byte critical section area and clears the flag byte at offset 24 that marks it
	/// as initialised; no OS object is created here.
	/// </summary>
	internal static unsafe ATL.CComSafeDeleteCriticalSection* InitCriticalSection(ATL.CComSafeDeleteCriticalSection* b) {
		memset((void*)b, 0, 24u);
		*(sbyte*)((byte*)b + (nint)24 * 1) = 0;
		return b;
	}

	/// <summary>
	/// Clears the flag before calling DeleteCriticalSection, so a second call finds it zero and
	/// deletes nothing.
	/// </summary>
	internal static unsafe void DeleteCriticalSectionIfInit(ATL.CComSafeDeleteCriticalSection* b) {
		bool flag = *(sbyte*)((byte*)b + (nint)24 * 1) != 0;
		if (flag) {
			*(sbyte*)((byte*)b + (nint)24 * 1) = 0;
			DeleteCriticalSection((_RTL_CRITICAL_SECTION*)b);
		}
	}

	/// <summary>
	/// The critical section starts one word into the holder.
	/// </summary>
	internal static unsafe void DeleteAutoCriticalSection(ATL.SafeCritSection* b) {
		ATL.CComAutoDeleteCriticalSection* b2 = (ATL.CComAutoDeleteCriticalSection*)((byte*)b + (nint)1 * 4);
		Module1.DeleteCriticalSectionIfInit((ATL.CComSafeDeleteCriticalSection*)b2);
	}

	/// <summary>
	/// Asks the window for its control by sending the message id stored in GetControlMessage. The
	/// reply is written to pp even when it is zero, and a zero reply gives E_FAIL.
	/// </summary>
	internal static unsafe int AtlAxGetControl(HWND__* h, IUnknown** pp) {
		bool flag = pp == null;
		int result;
		if (flag) {
			result = -2147467261;
		} else {
			int num = SendMessageA(h, Module1.GetControlMessage, 0u, 0);
			*(int*)pp = num;
			bool flag2 = num == 0;
			if (flag2) {
				result = -2147467259;
			} else {
				result = 0;
			}
		}
		return result;
	}

	/// <summary>
	/// Writes the next tab-stop handle into e's handle word and returns e, not b.
	/// </summary>
	internal static unsafe ATL.CWindow* GetNextDialogTabItem(ATL.CWindow* b, ATL.CWindow* e, HWND__* hWndCtl, int bPrevious) {
		*(int*)e = (int)GetNextDlgTabItem((HWND__*)(*(int*)b), hWndCtl, bPrevious);
		return e;
	}

	internal static unsafe int IsChildWindow(ATL.CWindow* b, HWND__* hWnd) {
		return IsChild((HWND__*)(*(int*)b), hWnd);
	}

	internal static unsafe bool IsNullPointer(ATL.WindowBlock* b) {
		return *(int*)b == 0;
	}

	internal static unsafe ATL.ActiveObjectPtr* ClearActiveObject(ATL.ActiveObjectPtr* b) {
		*(int*)b = 0;
		return b;
	}

	internal static unsafe void ReleaseActiveObject(ATL.ActiveObjectPtr* b) {
		Module1.DestroyActiveObjectPointer((ATL.EventObject*)b);
	}

	internal static unsafe IOleInPlaceActiveObject** AsActiveObjectPointer(ATL.EventObject* b) {
		return (IOleInPlaceActiveObject**)b;
	}

	/// <summary>
	/// Returns 1 only for verbs -5, -4, -1 and 0. Values below -5 fail the first test, and -3 and
	/// -2 fall in neither range.
	/// </summary>
	internal static unsafe int IsInPlaceVerb(ATL.CComControlBase* b, int iVerb) {
		int num = 0;
		bool flag = iVerb >= -5;
		if (flag) {
			bool flag2 = iVerb <= -4 || (iVerb > -2 && iVerb <= 0);
			if (flag2) {
				num = 1;
			}
		}
		return num;
	}

	/// <summary>
	/// Always returns 1 for -4 and 0. It returns 1 for the other in-place verbs (-5 and -1) only
	/// while word 6 of the control is zero.
	/// </summary>
	internal static unsafe int IsUIActivateVerb(ATL.CComControlBase* b, int iVerb) {
		int num = 0;
		bool flag = iVerb == -4 || iVerb == 0;
		if (flag) {
			num = 1;
		}
		bool flag2 = Module1.IsInPlaceVerb(b, iVerb) != 0 && *(int*)((byte*)b + (nint)6 * 4) == 0;
		if (flag2) {
			num = 1;
		}
		return num;
	}

	internal static unsafe IOleInPlaceActiveObject* GetActiveObject(ATL.EventObject* b) {
		return (IOleInPlaceActiveObject*)(*(int*)b);
	}

	/// <summary>
	/// A null pSrc makes the variant convert in place, with b as both source and destination; flags
	/// 0 are passed to VariantChangeType.
	/// </summary>
	internal static unsafe int ChangeVariantType(ATL.CComVariant* b, ushort vtNew, tagVARIANT* pSrc) {
		tagVARIANT* tagVARIANT = pSrc;
		bool flag = pSrc == null;
		if (flag) {
			tagVARIANT = (tagVARIANT*)b;
		}
		return VariantChangeType((tagVARIANT*)b, tagVARIANT, 0, vtNew);
	}

	/// <summary>
	/// Reads the property with id dwDispID from the dispatch pointer held in the first word.
	/// </summary>
	internal static unsafe int InvokeDispatchById(ATL.AmbientHost* b, int dwDispID, tagVARIANT* pVar) {
		return Module1.GetDispatchProperty((IDispatch*)(*(int*)b), dwDispID, pVar);
	}

	/// <summary>
	/// Marks the section as initialised only when InitCriticalSectionCore succeeds, so
	/// DeleteCriticalSectionIfInit skips a section that failed to start.
	/// </summary>
	internal static unsafe int InitializeCriticalSectionSafe(ATL.CComSafeDeleteCriticalSection* b) {
		int num = Module1.InitCriticalSectionCore((ATL.CComCriticalSection*)b);
		bool flag = num >= 0;
		if (flag) {
			*(sbyte*)((byte*)b + (nint)24 * 1) = 1;
		}
		return num;
	}

	/// <summary>
	/// Returns the item that follows pItem in a dialog template. The fixed header is 24 bytes in
	/// the extended form and 18 in the classic one. Next come the class and the title, each either
	/// 0xFFFF plus an ordinal word or a zero-terminated UTF-16 string, and then a word giving the
	/// size of the creation data.
	/// </summary>
	internal static unsafe DLGITEMTEMPLATE* SkipDialogItemTemplate(DLGITEMTEMPLATE* pItem, int bDialogEx) {
		ushort* ptr;
		if (bDialogEx != 0) {
			ptr = (ushort*)((byte*)pItem + 24);
		} else {
			ptr = (ushort*)((byte*)pItem + 18);
		}
		ushort ch;
		// 0xFFFF marks an ordinal, so two words are skipped; otherwise the loop steps past the
		// terminating zero.
		if (*ptr == 65535) {
			ptr = (ushort*)((byte*)ptr + (nint)2 * 2);
		} else {
			do {
				ch = *ptr;
				ptr = (ushort*)((byte*)ptr + (nint)2 * 1);
			}
			while (ch != 0);
		}
		if (*ptr == 65535) {
			ptr = (ushort*)((byte*)ptr + (nint)2 * 2);
		} else {
			do {
				ch = *ptr;
				ptr = (ushort*)((byte*)ptr + (nint)2 * 1);
			}
			while (ch != 0);
		}
		ushort num5 = *ptr;
		ptr = (ushort*)((byte*)ptr + (nint)2 * 1);
		// In the classic form a nonzero count includes its own word, so 2 is subtracted; a count
		// of 6 means 4 data bytes follow the word.
		bool flag3 = num5 != 0 && bDialogEx == 0;
		if (flag3) {
			num5 -= 2;
		}
		// Adds the data bytes and rounds up to a 4-byte boundary, where every item starts. An
		// address ending in 0x1E plus 4 bytes gives 0x22, which rounds up to 0x24.
		return (DLGITEMTEMPLATE*)(((nint)ptr + num5 + 3) & -4);
	}

	/// <summary>
	/// A zero size stores 0 without allocating. Otherwise SysAllocStringLen reserves nSize
	/// characters with no source text, and a failure goes to ThrowIfFailed with E_OUTOFMEMORY.
	/// </summary>
	internal static unsafe ATL.BstrHolder* AllocBstrWithLength(ATL.BstrHolder* b, int nSize) {
		bool flag = nSize == 0;
		if (flag) {
			*(int*)b = 0;
		} else {
			char* ptr = SysAllocStringLen(null, (uint)nSize);
			*(int*)b = (int)((IntPtr)((void*)ptr));
			bool flag2 = ptr == null;
			if (flag2) {
				Module1.ThrowIfFailed(-2147024882);
			}
		}
		return b;
	}

	/// <summary>
	/// Walks init-data records looking for dwID; each record is a control id word, a message word,
	/// a 32-bit size and then size bytes of data. On a match it points pData at the message word
	/// and returns size + 6, the length from there to the end of the record, so size 10 returns 16.
	/// A match whose message word is 888 returns 0 and leaves pData unset.
	/// </summary>
	internal static unsafe uint FindDialogInitData(uint dwID, byte* pInitData, byte** pData) {
		if (pInitData != null) {
			do {
				ushort id = *(ushort*)pInitData;
				pInitData += 2;
				byte* messageData = pInitData;
				ushort message = *(ushort*)pInitData;
				pInitData += 2;
				uint size = (uint)(*(int*)pInitData);
				if ((uint)id == dwID) {
					if ((uint)message == 888u) {
						return 0u;
					}
					*(int*)pData = (int)((IntPtr)((void*)messageData));
					return size + 6u;
				}
				// Skips the size field and the data to reach the next record.
				pInitData = pInitData + size + 4;
			}
			while (pInitData != null);
		}
		return 0u;
	}

	internal static unsafe HWND__* GetWindowHandle(ATL.CWindow* b) {
		return (HWND__*)(*(int*)b);
	}

	/// <summary>
	/// Finds the first item of a dialog template. A second word of 0xFFFF marks the extended form,
	/// whose header is 26 bytes with the style at byte 12; otherwise the header is 18 bytes with
	/// the style first.
	/// </summary>
	internal static unsafe DLGITEMTEMPLATE* GetFirstDialogItem(DLGTEMPLATE* pTemplate) {
		ushort* ptr;
		uint style;
		int dialogEx;
		if (*(ushort*)((byte*)pTemplate + (nint)2) == 65535) {
			dialogEx = 1;
			ptr = (ushort*)((byte*)pTemplate + (nint)13 * 2);
			style = (uint)(*(int*)((byte*)pTemplate + (nint)3 * 4));
		} else {
			dialogEx = 0;
			ptr = (ushort*)((byte*)pTemplate + (nint)9 * 2);
			style = (uint)(*(int*)pTemplate);
		}
		ushort ch;
		// The menu and the class come next, each an ordinal after 0xFFFF or a zero-terminated
		// string.
		if (*ptr == 65535) {
			ptr = (ushort*)((byte*)ptr + (nint)2 * 2);
		} else {
			do {
				ch = *ptr;
				ptr = (ushort*)((byte*)ptr + (nint)2 * 1);
			}
			while (ch != 0);
		}
		if (*ptr == 65535) {
			ptr = (ushort*)((byte*)ptr + (nint)2 * 2);
		} else {
			do {
				ch = *ptr;
				ptr = (ushort*)((byte*)ptr + (nint)2 * 1);
			}
			while (ch != 0);
		}
		// The title is always a string, so it is skipped without an ordinal check.
		do {
			ch = *ptr;
			ptr = (ushort*)((byte*)ptr + (nint)2 * 1);
		}
		while (ch != 0);
		// Style bit 64 means a font block follows: one point-size word in the classic form, or
		// three words (size, weight, then italic and charset) in the extended form, followed by
		// the face name string.
		bool flag3 = (style & 64u) != 0u;
		if (flag3) {
			bool flag4 = dialogEx != 0;
			if (flag4) {
				ptr = (ushort*)((byte*)ptr + (nint)3 * 2);
			} else {
				ptr = (ushort*)((byte*)ptr + (nint)1 * 2);
			}
			do {
				ch = *ptr;
				ptr = (ushort*)((byte*)ptr + (nint)2 * 1);
			}
			while (ch != 0);
		}
		// Items start on a 4-byte boundary, so the address is rounded up before it is returned.
		return (DLGITEMTEMPLATE*)(((nint)ptr + 3) & -4);
	}
}
