/*
 * Small native-layout helpers for hosting ActiveX controls inside MFC control bars and an OLE
 * container frame. Every structure is addressed by raw byte offsets, with pointers stored and
 * compared as 32-bit ints. The helpers fall into a few groups: accessors and resetters for
 * single-pointer interface slots, and freeing of window-procedure thunk memory. Container-frame
 * and control-bar callbacks mostly return fixed results. The rest are a growable 2-byte element
 * array, toolbar index conversions backed by a lazily created agent service singleton, linked-list
 * and map helpers, and chunked archive serialization.
 */
using ATL;
using Microsoft.VisualC;
using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.Windows.Forms;

internal partial class Module1
{
	/// <summary>
	/// Passes the slot 8 bytes into the host window, together with pDispatch, to jgb, and reports 0
	/// whatever jgb does.
	/// </summary>
	internal unsafe static int ReleaseHostDispatch(CAxHostWindow* self, IDispatch* pDispatch)
	{
		jgb((DispatchSlot*)((byte*)self + 8), pDispatch);
		return 0;
	}

	internal unsafe static int ReleaseNoOp(tx* self)
	{
		return 0;
	}

	/// <summary>
	/// Increments and then decrements the count at offset 4, so the count ends where it started and
	/// 0 is returned; neither step is interlocked.
	/// </summary>
	internal unsafe static int TouchRefCount(tx* self)
	{
		int* refCount = (int*)((byte*)self + 4);
		*refCount = *refCount + 1;
		*refCount = *refCount + -1;
		return 0;
	}

	/// <summary>
	/// Non-atomic increment of the count at offset 4, returning the new value (2 becomes 3, and 3
	/// is returned); IncrementReferenceCount is the interlocked counterpart for a different layout.
	/// </summary>
	internal unsafe static uint AddRef(tx* self)
	{
		int* refCount = (int*)((byte*)self + 4);
		*refCount = *refCount + 1;
		return (uint)(*refCount);
	}

	internal unsafe static void FreeThunk(void* pThunk)
	{
		kkl(pThunk);
	}

	/// <summary>
	/// The thunk's allocation is held in its first 4 bytes; a zero value means nothing was
	/// allocated, so kkl is skipped.
	/// </summary>
	internal unsafe static void FreeStdCallThunk(CDynamicStdCallThunk* self)
	{
		uint memory = (uint)(*(int*)self);
		if (memory == 0u)
			return;

		kkl(memory);
	}

	/// <summary>
	/// For this thunk type the allocation pointer sits at offset 12 rather than at the start; zero
	/// skips the free.
	/// </summary>
	internal unsafe static void FreeWndProcThunk(CWndProcThunk* self)
	{
		uint memory = (uint)(*(int*)((byte*)self + 12));
		if (memory == 0u)
			return;

		kkl(memory);
	}

	/// <summary>
	/// The thunk is embedded 8 bytes into the object, so the allocation is read from offset 20 of
	/// self; the Ki, Kl, Ane, CbWindow, Anf and Anq variants repeat this exact layout.
	/// </summary>
	internal unsafe static void ReleaseWndProcThunkOc(oc* self)
	{
		byte* thunk = (byte*)self + 8;
		uint memory = (uint)(*(int*)(thunk + 12));
		if (memory == 0u)
			return;

		kkl(memory);
	}

	internal unsafe static void ReleaseWndProcThunkKi(WindowImpl* self)
	{
		byte* thunk = (byte*)self + 8;
		uint memory = (uint)(*(int*)(thunk + 12));
		if (memory == 0u)
			return;

		kkl(memory);
	}

	internal unsafe static void ReleaseWndProcThunkKl(WindowSlot* self)
	{
		byte* thunk = (byte*)self + 8;
		uint memory = (uint)(*(int*)(thunk + 12));
		if (memory == 0u)
			return;

		kkl(memory);
	}

	/// <summary>
	/// The holder is reinterpreted directly as a host window, so its layout must begin with the
	/// host window's fields.
	/// </summary>
	internal unsafe static void ReleaseHostWindow(ControlHolder2* self)
	{
		jhk((CAxHostWindow*)self);
	}

	/// <summary>
	/// Identity test on the raw pointer stored in the slot's first 4 bytes; no interface query is
	/// made, so two different pointers to the same object compare unequal.
	/// </summary>
	[return: MarshalAs(UnmanagedType.U1)]
	internal unsafe static bool IsSameViewObject(StorageSlot* self, IViewObjectEx* pT)
	{
		return *(int*)self == (nint)pT;
	}

	[return: MarshalAs(UnmanagedType.U1)]
	internal unsafe static bool IsNotSameViewObject(StorageSlot* self, IViewObjectEx* pT)
	{
		return *(int*)self != (nint)pT;
	}

	internal unsafe static ot* GetViewObject(StorageSlot* self)
	{
		return (ot*)(*(int*)self);
	}

	/// <summary>
	/// Every Reset*Slot helper zeroes the single 32-bit pointer field and returns self, so it can
	/// serve as an in-place initializer; any previous pointer is overwritten here without being
	/// released.
	/// </summary>
	internal unsafe static nm* ResetConnectionPointContainerSlot(nm* self)
	{
		*(int*)self = 0;
		return self;
	}

	internal unsafe static ju* ResetJuSlot(ju* self)
	{
		*(int*)self = 0;
		return self;
	}

	internal unsafe static no* ResetConnectionPointSlot(no* self)
	{
		*(int*)self = 0;
		return self;
	}

	internal unsafe static jv* ResetJvSlot(jv* self)
	{
		*(int*)self = 0;
		return self;
	}

	/// <summary>
	/// Hands back the slot itself as the address of its interface pointer, which is the shape an
	/// out-parameter needs, so a callee can write into the slot directly.
	/// </summary>
	internal unsafe static IConnectionPointContainer** AsConnectionPointContainer(nm* self)
	{
		return (IConnectionPointContainer**)self;
	}

	internal unsafe static nn* GetConnectionPointContainerTarget(nm* self)
	{
		return (nn*)(*(int*)self);
	}

	internal unsafe static IConnectionPoint** AsConnectionPoint(no* self)
	{
		return (IConnectionPoint**)self;
	}

	internal unsafe static np* GetConnectionPointEnum(no* self)
	{
		return (np*)(*(int*)self);
	}

	internal unsafe static IOleObject* GetOleObject(OleObjectSlot* self)
	{
		return (IOleObject*)(*(int*)self);
	}

	internal unsafe static ol* GetOleObjectSite(OleObjectSlot* self)
	{
		return (ol*)(*(int*)self);
	}

	internal unsafe static pb* ResetObjectWithSiteSlot(pb* self)
	{
		*(int*)self = 0;
		return self;
	}

	internal unsafe static kx* ResetKxSlot(kx* self)
	{
		*(int*)self = 0;
		return self;
	}

	internal unsafe static IObjectWithSite** AsObjectWithSite(pb* self)
	{
		return (IObjectWithSite**)self;
	}

	[return: MarshalAs(UnmanagedType.U1)]
	internal unsafe static bool IsObjectWithSite(pb* self, IObjectWithSite* pT)
	{
		return *(int*)self == (nint)pT;
	}

	[return: MarshalAs(UnmanagedType.U1)]
	internal unsafe static bool IsNotObjectWithSite(pb* self, IObjectWithSite* pT)
	{
		return *(int*)self != (nint)pT;
	}

	internal unsafe static pc* GetObjectWithSiteTarget(pb* self)
	{
		return (pc*)(*(int*)self);
	}

	internal unsafe static void DestroyAxHostWindow(CAxHostWindow* self)
	{
		jis(self);
	}

	internal unsafe static void DestroyAxHostWindowAt(tx* self)
	{
		jis((CAxHostWindow*)((byte*)self + 8));
	}

	internal unsafe static px* ResetAxWinHostWindowLicSlot(px* self)
	{
		*(int*)self = 0;
		return self;
	}

	internal unsafe static lj* ResetLjSlot(lj* self)
	{
		*(int*)self = 0;
		return self;
	}

	internal unsafe static IAxWinHostWindowLic** AsAxWinHostWindowLic(px* self)
	{
		return (IAxWinHostWindowLic**)self;
	}

	internal unsafe static py* GetAxWinHostWindowLicTarget(px* self)
	{
		return (py*)(*(int*)self);
	}

	/// <summary>
	/// The holder's first 4 bytes are read as a pointer to narrow characters.
	/// </summary>
	internal unsafe static sbyte* GetCharPointer(BufferHolder* self)
	{
		return (sbyte*)(*(int*)self);
	}

	internal unsafe static ml* GetMlTarget(UnknownPointer* self)
	{
		return (ml*)(*(int*)self);
	}

	/// <summary>
	/// With pointers held in 32 bits, the pointer-sized window-long calls map directly onto the
	/// 32-bit ones.
	/// </summary>
	internal unsafe static int SetWindowLongPtrA(HWND__* hWnd, int nIndex, int dwNewLong)
	{
		return SetWindowLongA(hWnd, nIndex, dwNewLong);
	}

	internal unsafe static int GetWindowLongPtrA(HWND__* hWnd, int nIndex)
	{
		return GetWindowLongA(hWnd, nIndex);
	}

	/// <summary>
	/// Placement-style allocation: size is ignored and the caller's storage p is returned
	/// unchanged; NoOpCleanup is its matching release and does nothing.
	/// </summary>
	internal unsafe static void* PassThroughPointer(uint size, ushort* p)
	{
		return p;
	}

	internal unsafe static void NoOpCleanup(void* memory, ushort* value)
	{
	}

	/// <summary>
	/// Copies one 2-byte value into the wrapper and returns it, acting as an in-place initializer.
	/// </summary>
	internal unsafe static my.Wrapper* StoreWrapperValue(my.Wrapper* self, ushort* _t)
	{
		*(ushort*)self = *_t;
		return self;
	}

	/// <summary>
	/// The element address is the data pointer at offset 0 plus nIndex * 2; with data 0x1000 and
	/// nIndex 3 the slot is 0x1006. Neither size nor capacity is checked, so the caller must keep
	/// nIndex below capacity.
	/// </summary>
	internal unsafe static void SetElementAt(my* self, int nIndex, ushort* t)
	{
		my.Wrapper* slot = (my.Wrapper*)(*(int*)self + nIndex * 2);
		// stored is set on both normal exits, so the finally block only reaches NoOpCleanup if the
		// copy itself throws.
		bool stored = false;
		try
		{
			if (slot == null)
			{
				stored = true;
				return;
			}

			*(ushort*)slot = *t;
			stored = true;
		}
		finally
		{
			if (!stored)
				NoOpCleanup(slot, (ushort*)(*(int*)self + nIndex * 2));
		}
	}

	/// <summary>
	/// Appends one 2-byte element to an array laid out as data pointer (offset 0), size (4) and
	/// capacity (8). It grows the buffer when full, then returns 1 on success and 0 when growth
	/// fails.
	/// </summary>
	internal unsafe static int AddElement(my* self, ushort* t)
	{
		int size = *(int*)((byte*)self + 4);
		int capacity = *(int*)((byte*)self + 8);
		if (size == capacity)
		{
			uint data = (uint)(*(int*)self);
			// If t points inside the current buffer, reallocating could move the data out from
			// under t, so fge is called with an error code instead.
			if ((uint)t >= data && (uint)t < (uint)(capacity * 2 + (int)data))
				fge(-2147467259);

			int newCapacity;
			// An empty array grows to 1. Otherwise the capacity doubles from size, which equals
			// capacity here, so 4 becomes 8.
			if (capacity == 0)
			{
				newCapacity = 1;
			}
			else
			{
				newCapacity = size << 1;
				// Doubling is refused when it overflows or exceeds 1073741823 elements, which
				// keeps the byte count (count * 2) within a positive int.
				if (newCapacity < 0 || (uint)newCapacity > 1073741823u)
					return 0;
			}

			// A failed reallocation returns 0 before the fields are touched, so the array keeps
			// its old buffer, size and capacity.
			ushort* buffer = (ushort*)_recalloc(data, (uint)newCapacity, 2u);
			if (buffer == null)
				return 0;

			*(int*)((byte*)self + 8) = newCapacity;
			*(int*)self = (int)buffer;
		}

		// The element is written at index size before size is bumped, so size only ever counts
		// written elements.
		SetElementAt(self, *(int*)((byte*)self + 4), t);
		*(int*)((byte*)self + 4) = *(int*)((byte*)self + 4) + 1;
		return 1;
	}

	/// <summary>
	/// Same raw identity comparison as the other slot helpers, applied to the active-object pointer
	/// held in the first field.
	/// </summary>
	[return: MarshalAs(UnmanagedType.U1)]
	internal unsafe static bool IsActiveObject(BstrHolder* self, IOleInPlaceActiveObject* pT)
	{
		return *(int*)self == (nint)pT;
	}

	[return: MarshalAs(UnmanagedType.U1)]
	internal unsafe static bool IsNotActiveObject(BstrHolder* self, IOleInPlaceActiveObject* pT)
	{
		return *(int*)self != (nint)pT;
	}

	internal unsafe static IOleInPlaceActiveObject* GetActiveObject(BstrHolder* self)
	{
		return (IOleInPlaceActiveObject*)(*(int*)self);
	}

	internal unsafe static BstrHolder* ResetActiveObjectSlot(BstrHolder* self)
	{
		*(int*)self = 0;
		return self;
	}

	internal unsafe static kh* ResetKhSlot(kh* self)
	{
		*(int*)self = 0;
		return self;
	}

	/// <summary>
	/// These As* helpers return their argument unchanged; they exist only to give a pointer a
	/// specific interface type.
	/// </summary>
	internal unsafe static IOleWindow* AsOleWindow(IOleWindow* self)
	{
		return self;
	}

	internal unsafe static IOleInPlaceUIWindow* AsOleInPlaceUIWindow(IOleInPlaceUIWindow* self)
	{
		return self;
	}

	internal unsafe static IOleInPlaceFrame* AsOleInPlaceFrame(IOleInPlaceFrame* self)
	{
		return self;
	}

	internal unsafe static IParseDisplayName* AsParseDisplayName(IParseDisplayName* self)
	{
		return self;
	}

	internal unsafe static IOleContainer* AsOleContainer(IOleContainer* self)
	{
		return self;
	}

	/// <summary>
	/// Always returns the same failure HRESULT; the out-parameters are left untouched.
	/// </summary>
	internal unsafe static int ParseDisplayName(CContainerFrame* self, IBindCtx* bindContext, char* displayName, uint* eaten, IMoniker** moniker)
	{
		return -2147467263;
	}

	/// <summary>
	/// Always fails with the same code; ppenum is not written.
	/// </summary>
	internal unsafe static int EnumObjects(CContainerFrame* self, uint flags, IEnumUnknown** ppenum)
	{
		return -2147467263;
	}

	/// <summary>
	/// fLock is ignored; locking always reports success.
	/// </summary>
	internal unsafe static int LockContainer(CContainerFrame* self, int fLock)
	{
		return 0;
	}

	/// <summary>
	/// Reports the application's main window as the top-level window, or null when there is none,
	/// and always returns 0.
	/// </summary>
	internal unsafe static int GetTopLevelWindow(CContainerFrame* self, HWND__** phwnd)
	{
		HWND__* window;
		CWnd* mainWindow = AfxGetMainWnd();
		if (mainWindow == null)
		{
			window = null;
		}
		else
		{
			// The window handle is read from offset 32 of the main window object.
			window = (HWND__*)(*(int*)((byte*)mainWindow + 32));
		}

		*(int*)phwnd = (int)window;
		return 0;
	}

	internal unsafe static int SetContainerFlag(CContainerFrame* self, int value)
	{
		return 0;
	}

	internal unsafe static int GetBorderSpace(CContainerFrame* self, tagRECT* border)
	{
		return 0;
	}

	/// <summary>
	/// Border-space requests always fail with a fixed code, while GetBorderSpace and SetBorderSpace
	/// report success without reading or writing the rectangle.
	/// </summary>
	internal unsafe static int RequestBorderSpace(CContainerFrame* self, tagRECT* border)
	{
		return -2147221087;
	}

	internal unsafe static int SetBorderSpace(CContainerFrame* self, tagRECT* border)
	{
		return 0;
	}

	/// <summary>
	/// Stores the active object through jjp into the slot at offset 56; objectName is ignored.
	/// </summary>
	internal unsafe static int SetActiveObject(CContainerFrame* self, IOleInPlaceActiveObject* pActiveObject, char* objectName)
	{
		jjp((kh*)((byte*)self + 56), pActiveObject);
		return 0;
	}

	internal unsafe static int InsertMenus(CContainerFrame* self, HMENU__* menu, tagOleMenuGroupWidths* menuWidths)
	{
		return 0;
	}

	internal unsafe static int SetMenu(CContainerFrame* self, HMENU__* menu, void* sharedMenu, HWND__* activeObjectWindow)
	{
		return 0;
	}

	internal unsafe static int RemoveMenus(CContainerFrame* self, HMENU__* menu)
	{
		return 0;
	}

	internal unsafe static int SetStatusText(CContainerFrame* self, char* statusText)
	{
		return 0;
	}

	internal unsafe static int SetContainerMode(CContainerFrame* self, int enable)
	{
		return 0;
	}

	/// <summary>
	/// Returns 1 for every message without looking at it or at id.
	/// </summary>
	internal unsafe static int TranslateAccelerator(CContainerFrame* self, tagMSG* message, ushort id)
	{
		return 1;
	}

	internal unsafe static void ReleaseWndProcThunkAne(ane* self)
	{
		byte* thunk = (byte*)self + 8;
		uint memory = (uint)(*(int*)(thunk + 12));
		if (memory == 0u)
			return;

		kkl(memory);
	}

	internal unsafe static void ReleaseWndProcThunkCbWindow(CAxCbWindow* self)
	{
		byte* thunk = (byte*)self + 8;
		uint memory = (uint)(*(int*)(thunk + 12));
		if (memory == 0u)
			return;

		kkl(memory);
	}

	internal unsafe static void ReleaseWndProcThunkAnf(anf* self)
	{
		byte* thunk = (byte*)self + 8;
		uint memory = (uint)(*(int*)(thunk + 12));
		if (memory == 0u)
			return;

		kkl(memory);
	}

	internal unsafe static CRuntimeClass* GetHostRuntimeClass()
	{
		return kkv();
	}

	/// <summary>
	/// Only iid 38 is answered; anything else gets a fixed error code and ppvObject is not written.
	/// </summary>
	internal unsafe static int QueryControlBarInterface(CAxcControlBar* self, int iid, void** ppvObject)
	{
		if (iid != 38)
			return -2147467262;

		// The returned interface is self plus 4 bytes. The condition compares self's address with
		// 472 rather than with null before adjusting.
		CAxcControlBar* result = ((nint)self - 472 != 0) ? (CAxcControlBar*)((byte*)self + 4) : null;
		*(int*)ppvObject = (int)result;
		return 0;
	}

	/// <summary>
	/// self lies 476 bytes into the control bar object, so subtracting gives the bar's base
	/// address.
	/// </summary>
	internal unsafe static int GetControlBarPointer(CAxcControlBar* self, SECControlBar** pBar)
	{
		*(int*)pBar = (int)((byte*)self - 476);
		return 0;
	}

	/// <summary>
	/// Both style fields sit before self, at 344 and 276 bytes below it, inside the enclosing bar.
	/// </summary>
	internal unsafe static int SetControlBarStyles(CAxcControlBar* self, uint* pdwStyle, uint* pdwExStyle)
	{
		*(int*)((byte*)self - 344) = *(int*)pdwStyle;
		*(int*)((byte*)self - 276) = *(int*)pdwExStyle;
		return 0;
	}

	/// <summary>
	/// Returns pointers to the two style fields rather than their values, so the caller can change
	/// the styles in place.
	/// </summary>
	internal unsafe static int GetControlBarStyles(CAxcControlBar* self, uint** pdwStyle, uint** pdwExStyle)
	{
		*(int*)pdwStyle = (int)((byte*)self - 344);
		*(int*)pdwExStyle = (int)((byte*)self - 276);
		return 0;
	}

	/// <summary>
	/// The window handle is read from offset 8 of self; nPos is ignored.
	/// </summary>
	internal unsafe static int FocusControlBar(CAxcControlBar* self, int nPos)
	{
		SetFocus((HWND__*)(*(int*)((byte*)self + 8)));
		return 0;
	}

	internal unsafe static int ActivateControlBar(CAxcControlBar* self, int bSetFocus)
	{
		kku((CMwtControlBar*)((byte*)self - 476), bSetFocus);
		return 0;
	}

	internal unsafe static AFX_MSGMAP* GetControlBarMessageMap(CAxcControlBar* self)
	{
		return jlr();
	}

	/// <summary>
	/// Runs jlx, then frees the memory only when bit 0 of flags is set; self is returned either
	/// way, even after it has been freed.
	/// </summary>
	internal unsafe static void* DeleteContainerFrame(CContainerFrame* self, uint flags)
	{
		jlx(self);
		if ((flags & 1) != 0)
			delete(self);

		return self;
	}

	internal unsafe static void DestroyControlBar(CAxcControlBar* self)
	{
		kkq((SECControlBar*)self);
	}

	/// <summary>
	/// Filters messages before normal dispatch. A 1 result means the message was consumed; 0 lets
	/// it continue.
	/// </summary>
	internal unsafe static int PreTranslateControlBarMessage(CAxcControlBar* self, tagMSG* pMsg)
	{
		// Reads the message id from offset 4 of the MSG structure.
		uint message = (uint)(*(int*)((byte*)pMsg + 4));
		if (message == 83u)
			return 0;

		// Only messages in 256–265 and 512–526 are handled here; everything else, including 83,
		// returns 0.
		if ((message >= 256u && message <= 265u) || (message >= 512u && message <= 526u))
		{
			if (message <= 258u)
			{
				// For ids up to 258, the key value at offset 8 is checked, and three specific key
				// codes are always passed through unhandled.
				uint key = (uint)(*(int*)((byte*)pMsg + 8));
				if (key == 13u || key == 27u || key == 112u)
					return 0;
			}
			else if (message == 262u && *((byte*)self + 608) != 0)
			{
				// When the byte at offset 608 of the bar is nonzero, message 262 is passed through
				// as well.
				return 0;
			}

			// The bar's window handle comes from offset 32.
			HWND__* barWindow = (HWND__*)(*(int*)((byte*)self + 32));
			HWND__* focus = GetFocus();
			// If the focus window is a deeper descendant of the bar, climb its parent chain until
			// reaching the bar's direct child, which is the control that gets first refusal.
			if (IsChild(barWindow, focus) != 0 && GetParent(focus) != barWindow)
			{
				do
				{
					focus = GetParent(focus);
				}
				while (GetParent(focus) != barWindow);
			}

			// The direct child is sent message 895 with the MSG address as lParam; only an exact
			// result of 1 consumes the message. After that, kko and then kkn get their turn.
			if (SendMessageA(focus, 895u, 0u, (int)(nint)pMsg) == 1)
				return 1;
			if (kko((CWnd*)self, pMsg) != 0)
				return 1;
			return kkn((CControlBar*)self, pMsg);
		}

		return 0;
	}

	/// <summary>
	/// The menu is forwarded to kkm unless pWnd is non-null and its handle at offset 32 equals the
	/// value at offset 484 of the bar.
	/// </summary>
	internal unsafe static void OnControlBarContextMenu(CAxcControlBar* self, CWnd* pWnd, CPoint point)
	{
		if (pWnd == null || *(int*)((byte*)pWnd + 32) != *(int*)((byte*)self + 484))
		{
			kkm((CMwtControlBar*)self, pWnd, point);
		}
	}

	internal unsafe static void OnControlBarInitMenu(CAxcControlBar* self, CMenu* pMenu)
	{
	}

	/// <summary>
	/// Interface lookup is delegated to the host stored at offset 484, the same field the
	/// context-menu handler compares against.
	/// </summary>
	internal unsafe static int QueryControlBarObject(CAxcControlBar* self, _GUID* iid, void** ppRet)
	{
		return imt((oe*)((byte*)self + 484), iid, ppRet);
	}

	/// <summary>
	/// Sends a fixed sequence of five messages to whichever window has focus. Focus is queried
	/// again before each send, so a focus change partway through splits the sequence across
	/// windows. The cut and paste variants differ only in their second and third key values.
	/// </summary>
	internal unsafe static void SendCopyShortcut(CAxcControlBar* self)
	{
		SendMessageA(GetFocus(), 256u, 17u, 1900545);
		SendMessageA(GetFocus(), 256u, 67u, 3080193);
		SendMessageA(GetFocus(), 258u, 3u, 3080193);
		SendMessageA(GetFocus(), 257u, 67u, -1070661631);
		SendMessageA(GetFocus(), 257u, 17u, -1071841279);
	}

	internal unsafe static void SendCutShortcut(CAxcControlBar* self)
	{
		SendMessageA(GetFocus(), 256u, 17u, 1900545);
		SendMessageA(GetFocus(), 256u, 88u, 3080193);
		SendMessageA(GetFocus(), 258u, 24u, 3080193);
		SendMessageA(GetFocus(), 257u, 88u, -1070661631);
		SendMessageA(GetFocus(), 257u, 17u, -1071841279);
	}

	internal unsafe static void SendPasteShortcut(CAxcControlBar* self)
	{
		SendMessageA(GetFocus(), 256u, 17u, 1900545);
		SendMessageA(GetFocus(), 256u, 86u, 3080193);
		SendMessageA(GetFocus(), 258u, 22u, 3080193);
		SendMessageA(GetFocus(), 257u, 86u, -1070661631);
		SendMessageA(GetFocus(), 257u, 17u, -1071841279);
	}

	internal unsafe static void OnControlBarIdle(CAxcControlBar* self)
	{
	}

	internal unsafe static void UpdateControlBarUi(CAxcControlBar* self, CCmdUI* pCmdUI)
	{
	}

	internal unsafe static void UpdateControlBarCommand(CAxcControlBar* self, CCmdUI* pCmdUI)
	{
	}

	internal unsafe static void OnControlBarParentChanged(anf* self, HWND__* parent)
	{
	}

	internal unsafe static void ReleaseWndProcThunkAnq(anq* self)
	{
		byte* thunk = (byte*)self + 8;
		uint memory = (uint)(*(int*)(thunk + 12));
		if (memory == 0u)
			return;

		kkl(memory);
	}

	/// <summary>
	/// Interlocked increment of the count at offset 8, returning the new value; unlike AddRef this
	/// is atomic.
	/// </summary>
	internal unsafe static uint IncrementReferenceCount(ate* self)
	{
		return (uint)InterlockedIncrement((int*)((byte*)self + 8));
	}

	/// <summary>
	/// A zero style is replaced by a fixed default, and any nonzero style is returned unchanged (5
	/// stays 5).
	/// </summary>
	internal static uint NormalizeWindowStyle(uint dwStyle)
	{
		int style;
		if (dwStyle == 0)
		{
			style = 1442840576;
		}
		else
		{
			style = (int)dwStyle;
		}

		return (uint)style;
	}

	internal static uint NormalizeExtendedStyle(uint dwExStyle)
	{
		return dwExStyle;
	}

	/// <summary>
	/// Stores the window handle in the first field, then calls AtlAxWinInit on every construction;
	/// InitAxWinHostWindow does the same for its type.
	/// </summary>
	internal unsafe static aoh* InitAxWinHost(aoh* self, HWND__* hwnd)
	{
		*(int*)self = (int)(nint)hwnd;
		AtlAxWinInit();
		return self;
	}

	internal unsafe static oe* InitAxWinHostWindow(oe* self, HWND__* hWnd)
	{
		*(int*)self = (int)(nint)hWnd;
		AtlAxWinInit();
		return self;
	}

	/// <summary>
	/// Docking and floating are both always permitted, and the related dock, undock and resize
	/// hooks do nothing.
	/// </summary>
	internal unsafe static int CanDockControlBar(SECControlBar* self)
	{
		return 1;
	}

	internal unsafe static int CanFloatControlBar(SECControlBar* self)
	{
		return 1;
	}

	internal unsafe static void PrepareControlBarDock(SECControlBar* self)
	{
	}

	internal unsafe static void OnControlBarUndock(SECControlBar* self)
	{
	}

	internal unsafe static void OnControlBarResized(SECControlBar* self)
	{
	}

	/// <summary>
	/// The union holds the rectangle's address, not a copy of it, so rc must outlive its use.
	/// </summary>
	internal unsafe static _U_RECT* SetUnionRect(_U_RECT* self, tagRECT* rc)
	{
		*(int*)self = (int)(nint)rc;
		return self;
	}

	internal unsafe static CRect* AsCRect(CRect* self)
	{
		return self;
	}

	/// <summary>
	/// The id is stored in the same 4-byte field that would otherwise hold a menu handle.
	/// </summary>
	internal unsafe static _U_MENUorID* SetMenuOrId(_U_MENUorID* self, uint nID)
	{
		*(int*)self = (int)nID;
		return self;
	}

	/// <summary>
	/// Turns the rectangle's right and bottom edges into a width and height for MoveWindow. For
	/// example, {10,20,110,70} moves the window to (10,20) with size 100×50.
	/// </summary>
	internal unsafe static int MoveWindowToRect(CWindow* self, tagRECT* lpRect, int bRepaint)
	{
		int left = *(int*)lpRect;
		int top = *(int*)((byte*)lpRect + 4);
		return MoveWindow((HWND__*)(*(int*)self), left, top, *(int*)((byte*)lpRect + 8) - left, *(int*)((byte*)lpRect + 12) - top, bRepaint);
	}

	internal unsafe static HWND__* FocusWindow(CWindow* self)
	{
		return SetFocus((HWND__*)(*(int*)self));
	}

	internal unsafe static int GetMenuExtFlags(CAxCMenuExt* self)
	{
		return 0;
	}

	internal unsafe static void ResetMenuExt(CAxCMenuExt* self)
	{
	}

	/// <summary>
	/// Lazily creates a single service instance cached in emp, and may run extra setup on any call.
	/// </summary>
	internal unsafe static CWRAgentSvc* GetAgentService()
	{
		if (emp == null)
		{
			CWRAgentSvc* memory = (CWRAgentSvc*)@new(96u);
			bool constructed = false;
			CWRAgentSvc* service;
			try
			{
				// A failed allocation leaves service null. If the constructor throws, the finally
				// block frees the 96 bytes through the unwind deleter.
				service = (memory != null) ? jok(memory) : null;
				constructed = true;
			}
			finally
			{
				if (!constructed)
				{
					___CxxCallUnwindDelDtor((delegate*<void*, void>)(&evf), memory);
				}
			}

			emp = service;
		}

		// jom runs on every call for as long as the byte at offset 84 of the service stays zero.
		if (*((byte*)emp + 84) == 0)
		{
			jom(emp);
		}

		return emp;
	}

	internal unsafe static AFX_MSGMAP* GetAgentServiceMessageMap(CWRAgentSvc* self)
	{
		return jop();
	}

	/// <summary>
	/// Reads the style word at offset 12 of button nIndex and returns 1 when bit 0 or bit 0x80000
	/// is set, and 0 otherwise.
	/// </summary>
	internal unsafe static int IsToolBarButtonVisible(CWRAgentSvc* self, SECCustomToolBar* pCustomToolBar, int nIndex)
	{
		int style = *(int*)((byte*)kkx(pCustomToolBar, nIndex) + 12);
		if ((style & 1) == 0 && (style & 0x80000) == 0)
			return 0;

		return 1;
	}

	/// <summary>
	/// Counts the buttons from 0 through AbsoluteIndex for which IsToolBarButtonVisible returns 1,
	/// then subtracts that count from AbsoluteIndex. For example, with AbsoluteIndex 2 and results
	/// 1, 0, 1, VisibleIndex becomes 0. The method always returns 1.
	/// </summary>
	internal unsafe static int ConvertAbsoluteToVisibleIndex(CWRAgentSvc* self, SECCustomToolBar* pCustomToolBar, int* AbsoluteIndex, int* VisibleIndex)
	{
		int matched = 0;
		int index = 0;
		if (0 <= *AbsoluteIndex)
		{
			do
			{
				if (IsToolBarButtonVisible(self, pCustomToolBar, index) != 0)
				{
					matched++;
				}

				index++;
			}
			while (index <= *AbsoluteIndex);
		}

		*VisibleIndex = *AbsoluteIndex - matched;
		return 1;
	}

	/// <summary>
	/// Scans the button count read from offset 528, counting buttons for which the check returns 0,
	/// and stops once the count reaches VisibleIndex + 1. If those are buttons 0 and 2 and
	/// VisibleIndex is 1, AbsoluteIndex becomes 2.
	/// </summary>
	internal unsafe static int ConvertVisibleToAbsoluteIndex(CWRAgentSvc* self, SECCustomToolBar* pCustomToolBar, int* VisibleIndex, int* AbsoluteIndex)
	{
		int counted = 0;
		int index = 0;
		int visibleIndex = *VisibleIndex;
		int buttonCount = *(int*)((byte*)pCustomToolBar + 528);
		if (0 < buttonCount)
		{
			int target = visibleIndex + 1;
			do
			{
				if (IsToolBarButtonVisible(self, pCustomToolBar, index) == 0)
				{
					counted++;
				}

				if (counted == target)
				{
					break;
				}

				index++;
			}
			while (index < buttonCount);
		}

		// When too few matching buttons exist, 0 is returned and AbsoluteIndex is left unwritten.
		if (counted != visibleIndex + 1)
		{
			return 0;
		}

		*AbsoluteIndex = index;
		return 1;
	}

	/// <summary>
	/// Allocates 540 bytes and constructs the toolbar with jpa. If construction throws, the memory
	/// is freed during unwinding; if allocation fails, null is returned.
	/// </summary>
	internal unsafe static CObject* CreateCustomToolBar()
	{
		CWRCustomToolBar* memory = (CWRCustomToolBar*)@new(540u);
		bool constructed = false;
		CWRCustomToolBar* toolBar;
		try
		{
			toolBar = (memory != null) ? jpa(memory) : null;
			constructed = true;
		}
		finally
		{
			if (!constructed)
			{
				___CxxCallUnwindDelDtor((delegate*<void*, void>)(&evf), memory);
			}
		}

		return (CObject*)toolBar;
	}

	internal unsafe static CRuntimeClass* GetCustomToolBarRuntimeClass()
	{
		return kdz();
	}

	internal unsafe static AFX_MSGMAP* GetCustomToolBarMessageMap(CWRCustomToolBar* self)
	{
		return jpe();
	}

	/// <summary>
	/// Routes the command to the agent singleton, creating it if needed; lParam is ignored.
	/// </summary>
	internal unsafe static int HandleAgentCommand(CWRCustomToolBar* self, uint wParam, int lParam)
	{
		return joq(GetAgentService(), wParam, (SECCustomToolBar*)self);
	}

	internal unsafe static uint GetTransparentColor(SECCustomToolBar* self)
	{
		return (uint)(*(int*)((byte*)self + 504));
	}

	/// <summary>
	/// The color is written to offset 504 and the flag to offset 508; GetTransparentColor reads
	/// offset 504.
	/// </summary>
	internal unsafe static void SetTransparentColor(SECCustomToolBar* self, uint clrBtnTransparent, int bUseCustomBtnTransparentColor)
	{
		*(int*)((byte*)self + 504) = (int)clrBtnTransparent;
		*(int*)((byte*)self + 508) = bUseCustomBtnTransparentColor;
	}

	/// <summary>
	/// Both flags are derived from the same int at offset 404, passed to kla and klb respectively.
	/// </summary>
	internal unsafe static int ToolBarStateFlagA(SECCustomToolBar* self)
	{
		return kla(*(int*)((byte*)self + 404));
	}

	internal unsafe static int ToolBarStateFlagB(SECCustomToolBar* self)
	{
		return klb(*(int*)((byte*)self + 404));
	}

	/// <summary>
	/// Returns bit 8 of the int at offset 200 as 0 or 1; a value of 0x100 yields 1.
	/// </summary>
	internal unsafe static int IsToolBarFlagSet(SECCustomToolBar* self)
	{
		return *(int*)((byte*)self + 200) >>> 8 & 1;
	}

	internal unsafe static atm* ResetAtmSlot(atm* self)
	{
		*(int*)self = 0;
		return self;
	}

	internal unsafe static ats* GetApplicationTarget(atr* self)
	{
		return (ats*)(*(int*)self);
	}

	[return: MarshalAs(UnmanagedType.U1)]
	internal unsafe static bool IsNotApplication(atr* self, _Application* pT)
	{
		return *(int*)self != (nint)pT;
	}

	internal unsafe static atn* ResetAtnSlot(atn* self)
	{
		*(int*)self = 0;
		return self;
	}

	internal unsafe static ISEMInterlinkVariables** AsInterlinkVariables(att* self)
	{
		return (ISEMInterlinkVariables**)self;
	}

	internal unsafe static atu* GetInterlinkTarget(att* self)
	{
		return (atu*)(*(int*)self);
	}

	internal unsafe static ato* ResetAtoSlot(ato* self)
	{
		*(int*)self = 0;
		return self;
	}

	internal unsafe static IVarMan** AsVarManager(atv* self)
	{
		return (IVarMan**)self;
	}

	internal unsafe static atw* GetVarManagerTarget(atv* self)
	{
		return (atw*)(*(int*)self);
	}

	internal unsafe static atp* ResetAtpSlot(atp* self)
	{
		*(int*)self = 0;
		return self;
	}

	internal unsafe static IVarData** AsVarData(atx* self)
	{
		return (IVarData**)self;
	}

	internal unsafe static aty* GetVarDataTarget(atx* self)
	{
		return (aty*)(*(int*)self);
	}

	internal unsafe static atq* ResetAtqSlot(atq* self)
	{
		*(int*)self = 0;
		return self;
	}

	internal unsafe static IVarDataEdit** AsVarDataEdit(atz* self)
	{
		return (IVarDataEdit**)self;
	}

	internal unsafe static aua* GetVarDataEditTarget(atz* self)
	{
		return (aua*)(*(int*)self);
	}

	internal unsafe static atr* ResetApplicationSlot(atr* self)
	{
		*(int*)self = 0;
		return self;
	}

	[return: MarshalAs(UnmanagedType.U1)]
	internal unsafe static bool IsApplication(atr* self, _Application* pT)
	{
		return *(int*)self == (nint)pT;
	}

	internal unsafe static att* ResetInterlinkSlot(att* self)
	{
		*(int*)self = 0;
		return self;
	}

	internal unsafe static atv* ResetVarManagerSlot(atv* self)
	{
		*(int*)self = 0;
		return self;
	}

	internal unsafe static atx* ResetVarDataSlot(atx* self)
	{
		*(int*)self = 0;
		return self;
	}

	internal unsafe static atz* ResetVarDataEditSlot(atz* self)
	{
		*(int*)self = 0;
		return self;
	}

	/// <summary>
	/// The list keeps its head node at offset 4 and its tail at offset 8; a position is simply a
	/// node address.
	/// </summary>
	internal unsafe static __POSITION* GetHeadPosition(aub* self)
	{
		return (__POSITION*)(*(int*)((byte*)self + 4));
	}

	internal unsafe static __POSITION* GetTailPosition(aub* self)
	{
		return (__POSITION*)(*(int*)((byte*)self + 8));
	}

	/// <summary>
	/// Advances the position to the next node, stored at offset 0 of the current one, and returns
	/// the current node's data at offset 8. The position passed in must be non-null.
	/// </summary>
	internal unsafe static uint* GetNextEntry(aub* self, __POSITION** rPosition)
	{
		aub.CNode* node = (aub.CNode*)(*(int*)rPosition);
		*(int*)rPosition = *(int*)node;
		return (uint*)((byte*)node + 8);
	}

	/// <summary>
	/// Same as GetNextEntry but follows the previous-node link at offset 4.
	/// </summary>
	internal unsafe static uint* GetPrevEntry(aub* self, __POSITION** rPosition)
	{
		aub.CNode* node = (aub.CNode*)(*(int*)rPosition);
		*(int*)rPosition = *(int*)((byte*)node + 4);
		return (uint*)((byte*)node + 8);
	}

	/// <summary>
	/// jrp supplies the element slot for the key, and the new value overwrites it.
	/// </summary>
	internal unsafe static void SetValueForKey(auc* self, uint key, uint newValue)
	{
		uint* element = jrp(self, key);
		*(int*)element = (int)newValue;
	}

	/// <summary>
	/// Returns all-ones (-1) when the count at offset 12 is nonzero and null when the map is empty,
	/// so callers can detect an empty map immediately.
	/// </summary>
	internal unsafe static __POSITION* GetStartPosition(auc* self)
	{
		int position = 0;
		if (*(int*)((byte*)self + 12) != 0)
			position = ~position;

		return (__POSITION*)position;
	}

	/// <summary>
	/// Walks the chain from the head to its end, zeroes the count, free-list and head/tail fields,
	/// and hands the block pointer at offset 20 to klf before clearing it.
	/// </summary>
	internal unsafe static void ClearEntries(aub* self)
	{
		aub.CNode* node = (aub.CNode*)(*(int*)((byte*)self + 4));
		if (node != null)
		{
			do
			{
				node = (aub.CNode*)(*(int*)node);
			}
			while (node != null);
		}

		*(int*)((byte*)self + 12) = 0;
		*(int*)((byte*)self + 16) = 0;
		*(int*)((byte*)self + 8) = 0;
		*(int*)((byte*)self + 4) = 0;
		klf(*(int*)((byte*)self + 20));
		*(int*)((byte*)self + 20) = 0;
	}

	internal unsafe static auc.CAssoc* InitAssoc(auc.CAssoc* self, uint key)
	{
		*(int*)self = (int)key;
		return self;
	}

	internal unsafe static auc.CPair* InitPair(auc.CPair* self, uint keyval)
	{
		*(int*)self = (int)keyval;
		return self;
	}

	/// <summary>
	/// Drops the low four bits, so 0x1234 hashes to 0x123 and any keys differing only in those bits
	/// share a bucket.
	/// </summary>
	internal static uint HashKey(uint key)
	{
		return key >> 4;
	}

	/// <summary>
	/// Throws on a null argument; otherwise returns 1 when the two 32-bit values are equal and 0
	/// when they differ.
	/// </summary>
	internal unsafe static int CompareElements(uint* pElement1, uint* pElement2)
	{
		if (pElement1 == null || pElement2 == null)
			AfxThrowInvalidArgException();

		return (*(int*)pElement1 == *(int*)pElement2) ? 1 : 0;
	}

	/// <summary>
	/// Block data begins right after the 4-byte header.
	/// </summary>
	internal unsafe static void* GetPlexData(CPlex* self)
	{
		return (byte*)self + 4;
	}

	/// <summary>
	/// Processes nCount 4-byte elements in chunks. Bit 0 of the flags at offset 24 of the archive
	/// picks the branch: when clear, chunks go to keu with no result check; when set, each chunk
	/// goes to ket and a short count throws.
	/// </summary>
	internal unsafe static void SerializeElements(CArchive* ar, uint* pElements, int nCount)
	{
		if (nCount != 0 && pElements == null)
			AfxThrowInvalidArgException();

		uint remaining = (uint)nCount;
		uint* current = pElements;
		uint chunk;
		if ((*(int*)((byte*)ar + 24) & 1) == 0)
		{
			while (remaining > 0u)
			{
				// Chunks are capped at 536870911 elements so that chunk * 4 (at most 2147483644)
				// cannot overflow; three elements make a single 12-byte chunk.
				if (remaining < 536870911)
					chunk = remaining;
				else
					chunk = 536870911u;

				keu(ar, current, chunk * 4);
				remaining -= chunk;
				current = (uint*)((byte*)current + (chunk * 4));
			}

			return;
		}

		while (remaining > 0u)
		{
			if (remaining < 536870911)
				chunk = remaining;
			else
				chunk = 536870911u;

			uint size = chunk * 4;
			// A byte count that differs from the requested size raises an archive exception, and
			// the return after it stops further chunks.
			if (ket(ar, current, size) != size)
			{
				AfxThrowArchiveException(3, 0);
				return;
			}

			remaining -= chunk;
			current = (uint*)((byte*)current + (chunk * 4));
		}
	}

	internal unsafe static AFX_MSGMAP* GetNetControlBarMessageMap(NetControlBar* self)
	{
		return jsh();
	}

	/// <summary>
	/// A null ppvObject leaves the initial error code in place. Iid 38 yields self plus 4, iid 26
	/// yields self plus 8, and anything else gets a different error code.
	/// </summary>
	internal unsafe static int QueryNetControlBarInterface(NetControlBar* self, int iid, void** ppvObject)
	{
		int result = -2147467259;
		if (ppvObject != null)
		{
			switch (iid)
			{
			case 38:
			{
				NetControlBar* value = ((nint)self - 472 != 0) ? (NetControlBar*)((byte*)self + 4) : null;
				*(int*)ppvObject = (int)value;
				result = 0;
				break;
			}
			case 26:
			{
				NetControlBar* value = ((nint)self - 472 != 0) ? (NetControlBar*)((byte*)self + 8) : null;
				*(int*)ppvObject = (int)value;
				result = 0;
				break;
			}
			default:
				result = -2147467262;
				break;
			}
		}

		return result;
	}

	/// <summary>
	/// As with the other control bar, self sits 476 bytes into the bar object.
	/// </summary>
	internal unsafe static int GetNetControlBarPointer(NetControlBar* self, SECControlBar** pBar)
	{
		*(int*)pBar = (int)((byte*)self - 476);
		return 0;
	}

	/// <summary>
	/// Returns -1 only when kkr returns -1; a null create structure skips kkr and yields 0.
	/// </summary>
	internal unsafe static int OnNetControlBarCreate(NetControlBar* self, tagCREATESTRUCTA* lpCreateStruct)
	{
		int result = 0;
		if (lpCreateStruct != null && kkr((CControlBar*)self, lpCreateStruct) == -1)
			result = -1;

		return result;
	}
}
