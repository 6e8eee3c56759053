internal partial class Module1 {
	internal static unsafe std.ElementList.const_iterator* ElementListIteratorInit(std.ElementList.const_iterator* self, std.TreeNode._Node* _Pnode, std.ElementList* _Plist) {
		*(int*)self = 0;
		*(int*)((nint)self + 4) = (int)_Pnode;
		if (_Plist == null) {
			_invalid_parameter_noinfo();
		}
		*(int*)self = *(int*)_Plist;
		return self;
	}

	[return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
	internal static unsafe bool ElementListIterNotEquals(std.ElementList.const_iterator* self, std.ElementList.const_iterator* _Right) {
		return (byte)(!IterEquals(self, _Right) ? 1 : 0) != 0;
	}

	/// <summary>
	/// Allocates a one-word proxy block through dow(1u, 0) and stores self in it as a back-pointer.
	/// Self's first word then points at the proxy, so an iterator that copies that word can find
	/// the container. If dow returns null, the proxy word is set to null.
	/// </summary>
	internal static unsafe std.ListHead* ListHeadInit(std.ListHead* self, std.AllocatorBase* _Al) {
		void* memory = (void*)dow(1u, 0);
		std._Aux_cont* proxy;
		std._Aux_cont* allocated = (std._Aux_cont*)memory;
		bool constructed = false;
		try {
			if (memory != null) {
				*(int*)memory = (int)self;
				proxy = (std._Aux_cont*)memory;
			} else {
				proxy = null;
			}
			constructed = true;
		} finally {
			if (!constructed) {
				delete((void*)allocated, memory);
			}
		}
		*(int*)self = (int)proxy;
		return self;
	}

	/// <summary>
	/// Comparing the two addresses first turns a swap of a byte with itself into a no-op.
	/// </summary>
	internal static unsafe void SwapBytes(sbyte* _Left, sbyte* _Right) {
		if ((nint)_Left != (nint)_Right) {
			sbyte temp = *_Left;
			*_Left = *_Right;
			*_Right = temp;
		}
	}

	/// <summary>
	/// Computes the power in double through pow and then narrows the result to float.
	/// </summary>
	internal static float powf(float _X, float _Y) {
		return (float)pow(_X, _Y);
	}

	/// <summary>
	/// Subtracts the left edge (first int) from the right edge (int at offset 8). For example, left
	/// 10 and right 110 give 100. A rectangle whose right edge lies left of its left edge gives a
	/// negative width.
	/// </summary>
	internal static unsafe int RectWidth(CRect* rect) {
		return *(int*)((nint)rect + 8) - *(int*)rect;
	}

	/// <summary>
	/// Moves each edge inward: left and top grow by their amounts, and right and bottom shrink by
	/// theirs. For example, {0,0,100,50} deflated by 5 on every side becomes {5,5,95,45}, whose
	/// width is 90.
	/// </summary>
	internal static unsafe void RectDeflate(CRect* rect, int left, int top, int right, int bottom) {
		*(int*)rect = *(int*)rect + left;
		*(int*)((nint)rect + 4) = *(int*)((nint)rect + 4) + top;
		*(int*)((nint)rect + 8) = *(int*)((nint)rect + 8) - right;
		*(int*)((nint)rect + 12) = *(int*)((nint)rect + 12) - bottom;
	}

	/// <summary>
	/// Passes the device-context handle stored at offset 4 of dc, followed by the four edges of
	/// lpRect in left, top, right, bottom order.
	/// </summary>
	internal static unsafe int DrawRectangle(CDC* dc, tagRECT* lpRect) {
		return Rectangle(*(int*)((nint)dc + 4), *(int*)lpRect, *(int*)((nint)lpRect + 4), *(int*)((nint)lpRect + 8), *(int*)((nint)lpRect + 12));
	}

	/// <summary>
	/// The cast works only because CRect begins with the same four ints that tagRECT holds.
	/// </summary>
	internal static unsafe tagRECT* RectToTagRect(CRect* rect) {
		return (tagRECT*)rect;
	}

	internal static unsafe int DrawTextString(CDC* dc, ATL.CopyableHandle* str, tagRECT* lpRect, uint nFormat) {
		return dpb(dc, str, lpRect, nFormat);
	}

	/// <summary>
	/// Reads the handle at offset 8 of dc, while DrawRectangle reads offset 4, so the two helpers
	/// use different handle fields of the same object.
	/// </summary>
	internal static unsafe int GetDcTextMetrics(CDC* dc, tagTEXTMETRICA* lpMetrics) {
		return GetTextMetricsA(*(int*)((nint)dc + 8), lpMetrics);
	}

	/// <summary>
	/// Returns the destination rectangle so that calls can be chained.
	/// </summary>
	internal static unsafe CRect* RectCopy(CRect* rect, tagRECT* lpSrcRect) {
		CopyRect((tagRECT*)rect, lpSrcRect);
		return rect;
	}

	internal static unsafe void VariantDestroy(ATL.CComVariant* variant) {
		VariantClear((tagVARIANT*)variant);
	}

	internal static unsafe ATL.CComVariant* VariantCreate(ATL.CComVariant* variant) {
		VariantInit((tagVARIANT*)variant);
		return variant;
	}

	/// <summary>
	/// Treats hr as an offset from the base -2147220992 and returns that offset as a 16-bit code
	/// when it lies between 0 and 65023. For example, hr = -2147220990 gives 2. An hr below the
	/// base wraps to a huge unsigned value in the comparison and yields 0, as does any offset above
	/// 65023.
	/// </summary>
	internal static ushort ItfErrorCode(int hr) {
		int code;
		if ((uint)(hr + 2147220992) <= 65023u) {
			code = (ushort)(hr + 2147220992);
		} else {
			code = 0;
		}
		return (ushort)code;
	}

	/// <summary>
	/// Releases the pointer array itself through gxq; the elements it points to are not visited
	/// here.
	/// </summary>
	internal static unsafe void PointerArrayDestroy(PointerArray* array) {
		gxq((CPtrArray*)array);
	}

	[return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
	internal static unsafe bool ProjectFileExists(CBnProject* project) {
		// Opens the path that gxu returns for the project, requesting no access rights, sharing
		// both read and write, and only if the file already exists. The handle is closed at once,
		// so the call only tests whether the open succeeds.
		void* handle = CreateFileA((sbyte*)gxu((ATL.BinaryWrapper*)project), 0u, 3u, null, 3u, 128u, null);
		// CreateFileA returns -1 on failure. Any failure, not just a missing file, therefore gives
		// false.
		if (!((nint)handle != -1)) {
			return false;
		}
		CloseHandle(handle);
		return true;
	}

	internal static unsafe void TwinSignalArrayDestroy(TwinSignalArray* array) {
		gxq((CPtrArray*)array);
	}

	/// <summary>
	/// Runs dbk on the signal, then frees its memory only when bit 0 of flags is set. The pointer
	/// is returned in both cases, so with flags 0 the caller still owns the storage.
	/// </summary>
	internal static unsafe void* TwinSignalDelete(T_PROJECT_FILE_TWINSIGNAL* signal, uint flags) {
		dbk(signal);
		if ((flags & 1u) != 0u) {
			delete((void*)signal);
		}
		return (void*)signal;
	}

	/// <summary>
	/// Follows the same destroy-then-optionally-free pattern as TwinSignalDelete, using dqe as the
	/// destroy step.
	/// </summary>
	internal static unsafe void* ProjectDeviceDelete(T_PROJECT_FILE_DEVICE* device, uint flags) {
		dqe(device);
		if ((flags & 1u) != 0u) {
			delete((void*)device);
		}
		return (void*)device;
	}

	/// <summary>
	/// Calls dqf on the project first, then returns the int at offset 12 reinterpreted as unsigned.
	/// </summary>
	internal static unsafe uint ProjectGetState(CBnProject* project) {
		dqf(project);
		return (uint)(*(int*)((nint)project + 12));
	}

	/// <summary>
	/// All typed Add wrappers in this class forward to der on the underlying CPtrArray and return
	/// its result. Only the element pointer type differs between them, so the signature is the only
	/// type check.
	/// </summary>
	internal static unsafe int TwinSignalArrayAdd(TwinSignalArray* array, T_PROJECT_FILE_TWINSIGNAL* newElement) {
		return der((CPtrArray*)array, newElement);
	}

	/// <summary>
	/// Returns the address of the slot rather than the element, so the caller can either read the
	/// stored pointer or replace it. Any index check is whatever deq performs.
	/// </summary>
	internal static unsafe T_PROJECT_FILE_TWINSIGNAL** TwinSignalArrayAt(TwinSignalArray* array, int nIndex) {
		return (T_PROJECT_FILE_TWINSIGNAL**)deq((CPtrArray*)array, nIndex);
	}

	internal static unsafe int PointerArrayAdd(PointerArray* array, T_PROJECT_FILE_DEVICE* newElement) {
		return der((CPtrArray*)array, newElement);
	}

	internal static unsafe T_PROJECT_FILE_DEVICE** PointerArrayAt(PointerArray* array, int nIndex) {
		return (T_PROJECT_FILE_DEVICE**)deq((CPtrArray*)array, nIndex);
	}

	internal static unsafe OwnedIntHandle* ElementPtrInit(OwnedIntHandle* self, int @null) {
		*(int*)self = 0;
		if (@null != 0) {
			_com_issue_error(-2147467261);
		}
		return self;
	}

	internal static unsafe void ElementPtrRelease(OwnedIntHandle* self) {
		drp(self);
	}

	/// <summary>
	/// Returns the stored pointer without a null check, unlike ElementPtrDeref.
	/// </summary>
	internal static unsafe IXMLDOMElement* ElementPtrGet(OwnedIntHandle* self) {
		return (IXMLDOMElement*)(*(int*)self);
	}

	/// <summary>
	/// Out-parameter accessor. drp runs on the held pointer and the slot is zeroed, so a callee
	/// writing through the returned address installs a new value. Calling it while a pointer is
	/// held drops that pointer.
	/// </summary>
	internal static unsafe IXMLDOMElement** ElementPtrAddress(OwnedIntHandle* self) {
		drp(self);
		*(int*)self = 0;
		return (IXMLDOMElement**)self;
	}

	/// <summary>
	/// An empty slot is routed to _com_issue_error instead of returning null, so callers never get
	/// a null from this method when that call raises.
	/// </summary>
	internal static unsafe IXMLDOMElement* ElementPtrDeref(OwnedIntHandle* self) {
		uint pointer = (uint)(*(int*)self);
		if (pointer == 0u) {
			_com_issue_error(-2147467261);
		}
		return (IXMLDOMElement*)pointer;
	}

	[return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
	internal static unsafe bool ElementPtrIsNull(OwnedIntHandle* self, int @null) {
		if (@null != 0) {
			_com_issue_error(-2147467261);
		}
		return (byte)(*(int*)self == 0 ? 1 : 0) != 0;
	}

	[return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
	internal static unsafe bool ElementPtrIsNotNull(OwnedIntHandle* self, int @null) {
		return (byte)(!ElementPtrIsNull(self, @null) ? 1 : 0) != 0;
	}

	internal static unsafe CountedIntHandle* NodePtrInit(CountedIntHandle* self, int @null) {
		*(int*)self = 0;
		if (@null != 0) {
			_com_issue_error(-2147467261);
		}
		return self;
	}

	internal static unsafe void NodePtrRelease(CountedIntHandle* self) {
		drr(self);
	}

	/// <summary>
	/// Works like ElementPtrAddress: drr runs on the held node, the slot is zeroed, and the address
	/// of the slot is returned.
	/// </summary>
	internal static unsafe IXMLDOMNode** NodePtrAddress(CountedIntHandle* self) {
		drr(self);
		*(int*)self = 0;
		return (IXMLDOMNode**)self;
	}

	/// <summary>
	/// Raises through _com_issue_error on an empty slot instead of returning null.
	/// </summary>
	internal static unsafe IXMLDOMNode* NodePtrDeref(CountedIntHandle* self) {
		uint pointer = (uint)(*(int*)self);
		if (pointer == 0u) {
			_com_issue_error(-2147467261);
		}
		return (IXMLDOMNode*)pointer;
	}

	[return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
	internal static unsafe bool NodePtrIsNotNull(CountedIntHandle* self, int @null) {
		return (byte)(!NodePtrIsNull(self, @null) ? 1 : 0) != 0;
	}

	internal static unsafe NodeListPtr* NodeListPtrInit(NodeListPtr* self, int @null) {
		*(int*)self = 0;
		if (@null != 0) {
			_com_issue_error(-2147467261);
		}
		return self;
	}

	internal static unsafe void NodeListPtrRelease(NodeListPtr* self) {
		drs(self);
	}

	/// <summary>
	/// Runs drs on the held list and zeroes the slot before handing out its address, so a callee
	/// can write a fresh list pointer.
	/// </summary>
	internal static unsafe IXMLDOMNodeList** NodeListPtrAddress(NodeListPtr* self) {
		drs(self);
		*(int*)self = 0;
		return (IXMLDOMNodeList**)self;
	}

	/// <summary>
	/// Raises through _com_issue_error on an empty slot instead of returning null.
	/// </summary>
	internal static unsafe IXMLDOMNodeList* NodeListPtrDeref(NodeListPtr* self) {
		uint pointer = (uint)(*(int*)self);
		if (pointer == 0u) {
			_com_issue_error(-2147467261);
		}
		return (IXMLDOMNodeList*)pointer;
	}

	[return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
	internal static unsafe bool NodePtrIsNull(CountedIntHandle* self, int @null) {
		if (@null != 0) {
			_com_issue_error(-2147467261);
		}
		return (byte)(*(int*)self == 0 ? 1 : 0) != 0;
	}

	/// <summary>
	/// Writes type tag 19 into the leading 16-bit field and nSrc into the 4-byte value slot at
	/// offset 8. Any previous contents are overwritten without being cleared first.
	/// </summary>
	internal static unsafe ATL.CComVariant* VariantCreate(ATL.CComVariant* variant, uint nSrc) {
		*(short*)variant = 19;
		*(int*)((nint)variant + 8) = (int)nSrc;
		return variant;
	}

	/// <summary>
	/// Uses the same layout as the overload above, but the caller supplies the type tag.
	/// </summary>
	internal static unsafe ATL.CComVariant* VariantCreate(ATL.CComVariant* variant, int nSrc, ushort vtSrc) {
		*(ushort*)variant = vtSrc;
		*(int*)((nint)variant + 8) = nSrc;
		return variant;
	}

	/// <summary>
	/// Multiplies in 64 bits and accepts the product only when product + 2^31 fits in an unsigned
	/// 32-bit value, which is exactly the int range. For example, 50000 * 40000 = 2000000000 is
	/// stored and 0 is returned. 65536 * 65536 = 2^32 is rejected, leaving *piResult unchanged.
	/// </summary>
	internal static unsafe int SafeMultiply(int* piResult, int iLeft, int iRight) {
		long product = (long)iLeft * (long)iRight;
		if ((ulong)(product + 2147483648L) <= 4294967295ul) {
			*piResult = (int)product;
			return 0;
		}
		return -2147024809;
	}

	internal static unsafe int SafeAdd(uint* ptResult, uint tLeft, uint tRight) {
		// Testing uint.MaxValue - tLeft < tRight detects overflow without computing the wrapped
		// sum. For example, 4294967290 + 10 is rejected and *ptResult is left untouched.
		if (uint.MaxValue - tLeft < tRight) {
			return -2147024809;
		}
		*(int*)ptResult = (int)(tLeft + tRight);
		return 0;
	}

	/// <summary>
	/// Uses the same overflow test as SafeAdd, but failure is reported through ThrowIfFailed
	/// instead of a return code. If that call returns, the method yields 0.
	/// </summary>
	internal static uint CheckedAdd(uint tLeft, uint tRight) {
		uint sum = default;
		if (uint.MaxValue - tLeft >= tRight) {
			sum = tLeft + tRight;
		} else {
			ThrowIfFailed(-2147024809);
		}
		return sum;
	}

	/// <summary>
	/// Allocates the requested size plus an 8-byte header, with the addition checked by CheckedAdd.
	/// The new node is pushed onto the singly linked list whose head is the buffer's first word,
	/// and the address just past the header is returned. For example, a 100-byte request mallocs
	/// 108 bytes. If malloc fails, null is returned and the list is unchanged.
	/// </summary>
	internal static unsafe void* SafeAllocaAllocate(ATL._ATL_SAFE_ALLOCA_IMPL.SafeAllocaBuffer* buffer, uint nRequestedSize) {
		ATL._ATL_SAFE_ALLOCA_IMPL.SafeAllocaBuffer.CAtlSafeAllocBufferNode* node = (ATL._ATL_SAFE_ALLOCA_IMPL.SafeAllocaBuffer.CAtlSafeAllocBufferNode*)malloc((nint)CheckedAdd(nRequestedSize, 8u));
		if (node == null) {
			return null;
		}
		*(int*)node = *(int*)buffer;
		*(int*)buffer = (int)node;
		return (void*)((nint)node + 8);
	}

	internal static unsafe ATL.CComVariant* VariantCreate(ATL.CComVariant* variant, sbyte* lpszSrc) {
		*(short*)variant = 0;
		SetVariantString(variant, (char*)lpszSrc);
		return variant;
	}

	/// <summary>
	/// The token lives at offset 0 and the critical section at offset 4. Shutdown runs only when a
	/// token is held. The token is zeroed either way, so a second call does nothing.
	/// </summary>
	internal static unsafe void GdiPlusShutdownLocked(ATL.CImage.CInitGDIPlus* init) {
		uint token;
		ATL.CImage.CInitGDIPlus* section = (ATL.CImage.CInitGDIPlus*)((nint)init + 4);
		EnterCriticalSection((_RTL_CRITICAL_SECTION*)section);
		token = (uint)(*(int*)init);
		if (token != 0u) {
			GdiplusShutdown(token);
		}
		*(int*)init = 0;
		LeaveCriticalSection((_RTL_CRITICAL_SECTION*)section);
	}

	internal static unsafe void GdiPlusIncreaseRef(ATL.CImage.CInitGDIPlus* init) {
		ATL.CImage.CInitGDIPlus* section = (ATL.CImage.CInitGDIPlus*)((nint)init + 4);
		EnterCriticalSection((_RTL_CRITICAL_SECTION*)section);
		*(int*)((nint)init + 28) = *(int*)((nint)init + 28) + 1;
		LeaveCriticalSection((_RTL_CRITICAL_SECTION*)section);
	}

	/// <summary>
	/// The count is decremented under the lock, and when it reaches zero the shutdown runs while
	/// the lock is still held. GdiPlusShutdownLocked enters the same critical section again, which
	/// works because a Windows critical section can be re-entered by the thread that owns it. A
	/// decrement from 0 leaves -1 and does not shut down.
	/// </summary>
	internal static unsafe void GdiPlusDecreaseRef(ATL.CImage.CInitGDIPlus* init) {
		ATL.CImage.CInitGDIPlus* section = (ATL.CImage.CInitGDIPlus*)((nint)init + 4);
		EnterCriticalSection((_RTL_CRITICAL_SECTION*)section);
		*(int*)((nint)init + 28) = *(int*)((nint)init + 28) + -1;
		if (*(int*)((nint)init + 28) == 0) {
			GdiPlusShutdownLocked(init);
		}
		LeaveCriticalSection((_RTL_CRITICAL_SECTION*)section);
	}

	internal static unsafe void ImageDestroy(ATL.CImage* image) {
		// The bitmap handle is at offset 4. DeleteObject runs only when that handle is nonzero,
		// and it receives the handle returned by ImageDetach after the image fields have been
		// reset.
		if (*(int*)((nint)image + 4) != 0) {
			DeleteObject(ImageDetach(image));
		}
	}

	/// <summary>
	/// Gives the bitmap handle to the caller and resets the image to its empty state. The ints at
	/// offsets 4 through 24 become 0, offset 32 becomes -1, and the bytes at 28 and 29 are cleared.
	/// The caller then owns the handle.
	/// </summary>
	internal static unsafe HBITMAP__* ImageDetach(ATL.CImage* image) {
		int bitmap = *(int*)((nint)image + 4);
		*(int*)((nint)image + 4) = 0;
		*(int*)((nint)image + 8) = 0;
		*(int*)((nint)image + 12) = 0;
		*(int*)((nint)image + 16) = 0;
		*(int*)((nint)image + 24) = 0;
		*(int*)((nint)image + 20) = 0;
		*(int*)((nint)image + 32) = -1;
		*(sbyte*)((nint)image + 29) = 0;
		*(sbyte*)((nint)image + 28) = 0;
		return (HBITMAP__*)bitmap;
	}

	[return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
	internal static unsafe bool DescriptionCompare(CDescriptionFileParser.cmp_str* comparer, ATL.CopyableHandle* strFirst, ATL.CopyableHandle* strSecond) {
		// Orders the description map by forwarding to StringLess; the comparer object itself is
		// never read.
		return StringLess(strFirst, strSecond);
	}

	internal static unsafe void TreeMapDestroy(std.TreeMap* map) {
		duv((std.TreeContainer*)map);
	}

	internal static unsafe T_SPECIFIC_PROPERTY* SpecificPropertyInit(T_SPECIFIC_PROPERTY* property) {
		// Constructs only the string member at offset 4 through gvu; the other fields are left as
		// they were.
		gvu((ATL.CopyableHandle*)((nint)property + 4));
		return property;
	}

	internal static unsafe void SpecificPropertyDestroy(T_SPECIFIC_PROPERTY* property) {
		// Destroys only the string member at offset 4 through gyd.
		gyd((ATL.CopyableHandle*)((nint)property + 4));
	}

	internal static unsafe void ElementArrayDestroy(ElementArray* array) {
		gxq((CPtrArray*)array);
	}

	internal static unsafe void PropertyArrayDestroy(PropertyArray* array) {
		gxq((CPtrArray*)array);
	}

	internal static unsafe D_SDIODEVICE_PARAM* DeviceParamInit(D_SDIODEVICE_PARAM* param) {
		// Initializes the embedded enum list at offset 56 through dud; nothing else in the
		// parameter is touched.
		dud((DeviceParamEnumList*)((nint)param + 56));
		return param;
	}

	internal static unsafe void DeviceParamListDestroy(DeviceParamList* list) {
		gxq((CPtrArray*)list);
	}

	internal static unsafe void DeviceParamEnumListDestroy(DeviceParamEnumList* list) {
		gxq((CPtrArray*)list);
	}

	[return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
	internal static unsafe bool StringLess(ATL.CopyableHandle* str1, ATL.CopyableHandle* str2) {
		// gvw compares str1 against the raw buffer that gxu returns for str2, and a negative
		// result means less. Equal strings give false, so the comparison is a strict ordering.
		return (byte)(gvw(str1, gxu((ATL.BinaryWrapper*)str2)) < 0 ? 1 : 0) != 0;
	}

	internal static unsafe int DeviceParamEnumListAdd(DeviceParamEnumList* list, T_SDIODEVICE_PARAM_ENUM* newElement) {
		return der((CPtrArray*)list, newElement);
	}

	internal static unsafe int DeviceParamListAdd(DeviceParamList* list, D_SDIODEVICE_PARAM* newElement) {
		return der((CPtrArray*)list, newElement);
	}

	internal static unsafe int DeviceGroupListAdd(DeviceGroupList* list, D_SDIODEVICE_GROUP* newElement) {
		return der((CPtrArray*)list, newElement);
	}

	internal static unsafe int ConnectorArrayAdd(ConnectorArray* array, T_SDIODEVICE_BITSTREAM* newElement) {
		return der((CPtrArray*)array, newElement);
	}

	internal static unsafe int DeviceMetaBitstreamListAdd(DeviceMetaBitstreamList* list, T_SDIODEVICE_METABITSTREAM* newElement) {
		return der((CPtrArray*)list, newElement);
	}

	internal static unsafe int DeviceMetaCrcListAdd(DeviceMetaCrcList* list, T_SDIODEVICE_METABITSTREAM_CUSTOM_CRC* newElement) {
		return der((CPtrArray*)list, newElement);
	}

	internal static unsafe int PropertyArrayAdd(PropertyArray* array, T_SPECIFIC_PROPERTY* newElement) {
		return der((CPtrArray*)array, newElement);
	}

	internal static unsafe T_SPECIFIC_PROPERTY** PropertyArrayAt(PropertyArray* array, int nIndex) {
		return (T_SPECIFIC_PROPERTY**)deq((CPtrArray*)array, nIndex);
	}

	internal static unsafe int ElementArrayAdd(ElementArray* array, T_ELEMENT_REFERENCE* newElement) {
		return der((CPtrArray*)array, newElement);
	}

	internal static unsafe std.TreeContainer.iterator* TreeEnd(std.TreeContainer* tree, std.TreeContainer.iterator* result) {
		// The tree's head node is at offset 24, and an iterator on that head node is the end
		// position.
		TreeConstIteratorInit((std.TreeContainer.const_iterator*)result, (std.TreeNodeBase._Node*)(*(int*)((nint)tree + 24)), tree);
		return result;
	}

	[System.Runtime.CompilerServices.SpecialName]
	internal static unsafe CountedIntHandle* NodePtrInit(CountedIntHandle* self, CountedIntHandle* cp) {
		*(int*)self = *(int*)cp;
		dwa(self);
		return self;
	}

	internal static unsafe int DescPictureArrayAdd(DescPictureArray* array, T_DESC_PICTURE* newElement) {
		return der((CPtrArray*)array, newElement);
	}

	internal static unsafe T_DESC_PICTURE** DescPictureArrayAt(DescPictureArray* array, int nIndex) {
		return (T_DESC_PICTURE**)deq((CPtrArray*)array, nIndex);
	}

	[return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
	internal static unsafe bool NodeListPtrIsNotNull(NodeListPtr* self, int @null) {
		return (byte)(!NodeListPtrIsNull(self, @null) ? 1 : 0) != 0;
	}

	internal static unsafe int ElementPtrArrayAdd(ElementPtrArray* array, T_DEVICE_TERMINAL* newElement) {
		return der((CPtrArray*)array, newElement);
	}

	internal static unsafe T_DEVICE_TERMINAL** ElementPtrArrayAt(ElementPtrArray* array, int nIndex) {
		return (T_DEVICE_TERMINAL**)deq((CPtrArray*)array, nIndex);
	}

	internal static unsafe int AdditionalItemArrayAdd(AdditionalItemArray* array, T_ADDITIONAL_ITEM* newElement) {
		return der((CPtrArray*)array, newElement);
	}

	internal static unsafe T_ADDITIONAL_ITEM** AdditionalItemArrayAt(AdditionalItemArray* array, int nIndex) {
		return (T_ADDITIONAL_ITEM**)deq((CPtrArray*)array, nIndex);
	}

	internal static unsafe int HotspotArrayAdd(HotspotArray* array, T_DEVICE_HOTSPOT* newElement) {
		return der((CPtrArray*)array, newElement);
	}

	internal static unsafe int ProcessDataArrayAdd(ProcessDataArray* array, T_PROCESS_DATA_ITEM* newElement) {
		return der((CPtrArray*)array, newElement);
	}

	[return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
	internal static unsafe bool TreeIterNotEquals(std.TreeContainer.const_iterator* self, std.TreeContainer.const_iterator* _Right) {
		return (byte)(!TreeIterEquals(self, _Right) ? 1 : 0) != 0;
	}

	internal static unsafe void PointerPairDestroy(std.PointerPair* pair) {
		// Only the string half at offset 4 is destroyed; the first word is a plain value and needs
		// no cleanup.
		gyd((ATL.CopyableHandle*)((nint)pair + 4));
	}

	internal static unsafe void NodeHeaderDestroy(std.NodeHeader* header) {
		gyd((ATL.CopyableHandle*)header);
	}

	internal static unsafe void TreeNodeHolderDestroy(std.TreeNodeHolder* holder) {
		TreeNodeBaseDestroy((std.TreeNodeBase*)holder);
	}

	internal static unsafe void TreeNodeBaseDestroy(std.TreeNodeBase* nodeBase) {
		// Deletes the block whose address is stored in the holder's first word.
		delete((void*)(*(int*)nodeBase));
	}

	internal static unsafe std.ListBase.ListIteratorRef* HashTableListEnd(stdext.HashTable* table, std.ListBase.ListIteratorRef* result) {
		// The list is embedded at offset 8 of the table, and its head node pointer is at offset 20
		// of the list. An iterator on that head node is the end position.
		std.ListBase* list = (std.ListBase*)((nint)table + 8);
		ListIteratorInit((std.ListBase.ListIterator*)result, (std.HashListNode._Node*)(*(int*)((nint)list + 20)), list);
		return result;
	}

	internal static unsafe std.SetBase.SetIteratorRef* DequeStorageListEnd(stdext.DequeStorage* storage, std.SetBase.SetIteratorRef* result) {
		// Uses the same layout as HashTableListEnd: the list at offset 8 and its head node at
		// offset 20.
		std.SetBase* list = (std.SetBase*)((nint)storage + 8);
		SetIteratorInit((std.SetBase.SetIterator*)result, (std.SetListNode._Node*)(*(int*)((nint)list + 20)), list);
		return result;
	}

	internal static unsafe ATL.CopyableHandle* TreeNodeKey(std.TreeNodeBase._Node* _Pnode) {
		// A tree node holds its left, parent and right links at offsets 0, 4 and 8, its key at 12,
		// its color byte at 20 and its nil flag at 21.
		return (ATL.CopyableHandle*)((nint)_Pnode + 12);
	}

	internal static unsafe std.TreeContainer.iterator* TreeLowerBound(std.TreeContainer* tree, std.TreeContainer.iterator* result, ATL.CopyableHandle* _Keyval) {
		// dwz locates the node and the result is wrapped as an iterator over this tree.
		std.TreeNodeBase._Node* node = dwz(tree, _Keyval);
		TreeConstIteratorInit((std.TreeContainer.const_iterator*)result, node, tree);
		return result;
	}

	/// <summary>
	/// Frees a whole subtree without rebalancing. For each node it recurses into the right child,
	/// steps to the left child, destroys and deletes the current node, and repeats down the left
	/// spine until it reaches a node whose nil flag is set. Passing the nil sentinel does nothing,
	/// so the head node survives.
	/// </summary>
	internal static unsafe void TreeErase(std.TreeContainer* tree, std.TreeNodeBase._Node* _Rootnode) {
		std.TreeNodeBase._Node* node = _Rootnode;
		if (*(sbyte*)((nint)_Rootnode + 21) == 0) {
			do {
				TreeErase(tree, (std.TreeNodeBase._Node*)(*(int*)((nint)node + 8)));
				node = (std.TreeNodeBase._Node*)(*(int*)node);
				PointerNodeDestroy(_Rootnode);
				delete((void*)_Rootnode);
				_Rootnode = node;
			} while (*(sbyte*)((nint)node + 21) == 0);
		}
	}

	internal static unsafe std.TreeNodeBase._Node** TreeRoot(std.TreeContainer* tree) {
		// The root is the head node's parent link, the word at offset 4 of the head.
		return (std.TreeNodeBase._Node**)(*(int*)((nint)tree + 24) + 4);
	}

	[return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
	internal static unsafe bool NodeListPtrIsNull(NodeListPtr* self, int @null) {
		if (@null != 0) {
			_com_issue_error(-2147467261);
		}
		return (byte)(*(int*)self == 0 ? 1 : 0) != 0;
	}

	internal static unsafe std.TreeContainer.iterator* TreeIteratorInit(std.TreeContainer.iterator* self, std.TreeNodeBase._Node* _Pnode, std.TreeContainer* _Plist) {
		TreeConstIteratorInit((std.TreeContainer.const_iterator*)self, _Pnode, _Plist);
		return self;
	}

	[return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
	internal static unsafe bool TreeIterEquals(std.TreeContainer.const_iterator* self, std.TreeContainer.const_iterator* _Right) {
		uint container = (uint)(*(int*)self);
		int valid;
		if (container == 0u) {
			valid = 0;
		} else {
			valid = 1;
		}
		if ((byte)valid == 0 || (byte)((int)container == *(int*)_Right ? 1 : 0) == 0) {
			_invalid_parameter_noinfo();
		}
		return (byte)(*(int*)((nint)self + 4) == *(int*)((nint)_Right + 4) ? 1 : 0) != 0;
	}

	internal static unsafe std.TreeNodeBase._Node* TreeIterNode(std.TreeContainer.const_iterator* self) {
		return (std.TreeNodeBase._Node*)(*(int*)((nint)self + 4));
	}

	[return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
	internal static unsafe bool HashListIterEquals(std.ListBase.ListIterator* self, std.ListBase.ListIterator* _Right) {
		uint container = (uint)(*(int*)self);
		int valid;
		if (container == 0u) {
			valid = 0;
		} else {
			valid = 1;
		}
		if ((byte)valid == 0 || (byte)((int)container == *(int*)_Right ? 1 : 0) == 0) {
			_invalid_parameter_noinfo();
		}
		return (byte)(*(int*)((nint)self + 4) == *(int*)((nint)_Right + 4) ? 1 : 0) != 0;
	}

	[return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
	internal static unsafe bool SetIterEquals(std.SetBase.SetIterator* self, std.SetBase.SetIterator* _Right) {
		uint container = (uint)(*(int*)self);
		int valid;
		if (container == 0u) {
			valid = 0;
		} else {
			valid = 1;
		}
		if ((byte)valid == 0 || (byte)((int)container == *(int*)_Right ? 1 : 0) == 0) {
			_invalid_parameter_noinfo();
		}
		return (byte)(*(int*)((nint)self + 4) == *(int*)((nint)_Right + 4) ? 1 : 0) != 0;
	}

	internal static unsafe std.PointerPair* PointerPairCopy(std.PointerPair* pair, uint* _Val1, ATL.CopyableHandle* _Val2) {
		*(int*)pair = *(int*)_Val1;
		gvu((ATL.CopyableHandle*)((nint)pair + 4), _Val2);
		return pair;
	}

	internal static unsafe std.ListBase.ListIteratorRef* HashTableIterAt(stdext.HashTable* table, std.ListBase.ListIteratorRef* result, stdext.HashTable._List_position* _Pos) {
		// A position entry holds its node pointer at offset 4, and the node is wrapped over the
		// list at offset 8 of the table.
		ListIteratorInit((std.ListBase.ListIterator*)result, (std.HashListNode._Node*)(*(int*)((nint)_Pos + 4)), (std.ListBase*)((nint)table + 8));
		return result;
	}

	/// <summary>
	/// Masks the hash with the mask at offset 60. When the result reaches the bucket count at
	/// offset 64, it subtracts (mask &gt;&gt; 1) + 1 using unsigned wraparound. For example, with
	/// mask 7, count 6 and a masked hash of 6, 4294967295 - 3 + 6 wraps to 2.
	/// </summary>
	internal static unsafe uint HashTableBucket(stdext.HashTable* table, uint* _Keyval) {
		uint bucket;
		uint mask = (uint)(*(int*)((nint)table + 60));
		bucket = dxm((stdext.HashTraits*)((nint)table + 4), (uint*)_Keyval) & mask;
		if ((uint)(*(int*)((nint)table + 64)) <= bucket) {
			bucket = uint.MaxValue - (mask >> 1) + bucket;
		}
		return bucket;
	}

	internal static unsafe stdext.HashTable._List_position* VectorStorageAt(std.VectorStorage* storage, uint _Pos) {
		// Entries are 8 bytes long, so the entry count is (end at offset 16 minus begin at offset
		// 12) >> 3. For example, a 48-byte span holds 6 entries and index 6 goes to
		// _invalid_parameter_noinfo.
		if (_Pos >= (uint)(*(int*)((nint)storage + 16) - *(int*)((nint)storage + 12) >> 3)) {
			_invalid_parameter_noinfo();
		}
		return (stdext.HashTable._List_position*)((int)(_Pos * 8u) + *(int*)((nint)storage + 12));
	}

	internal static unsafe std.SetBase.SetIteratorRef* DequeStorageIterAt(stdext.DequeStorage* storage, std.SetBase.SetIteratorRef* result, stdext.DequeStorage._List_position* _Pos) {
		SetIteratorInit((std.SetBase.SetIterator*)result, (std.SetListNode._Node*)(*(int*)((nint)_Pos + 4)), (std.SetBase*)((nint)storage + 8));
		return result;
	}

	/// <summary>
	/// Uses the same bucket folding as HashTableBucket, with the mask at offset 60 and the bucket
	/// count at offset 64.
	/// </summary>
	internal static unsafe uint DequeStorageBucket(stdext.DequeStorage* storage, uint* _Keyval) {
		uint bucket;
		uint mask = (uint)(*(int*)((nint)storage + 60));
		bucket = dxm((stdext.HashTraits*)((nint)storage + 4), (uint*)_Keyval) & mask;
		if ((uint)(*(int*)((nint)storage + 64)) <= bucket) {
			bucket = uint.MaxValue - (mask >> 1) + bucket;
		}
		return bucket;
	}

	internal static unsafe stdext.DequeStorage._List_position* DequeOwnerAt(std.DequeOwnerBase* owner, uint _Pos) {
		// Uses the same 8-byte entry bounds check as VectorStorageAt.
		if (_Pos >= (uint)(*(int*)((nint)owner + 16) - *(int*)((nint)owner + 12) >> 3)) {
			_invalid_parameter_noinfo();
		}
		return (stdext.DequeStorage._List_position*)((int)(_Pos * 8u) + *(int*)((nint)owner + 12));
	}

	internal static unsafe sbyte* TreeNodeIsNil(std.TreeNodeBase._Node* _Pnode) {
		return (sbyte*)((nint)_Pnode + 21);
	}

	internal static unsafe std.TreeNodeBase._Node** TreeNodeLeft(std.TreeNodeBase._Node* _Pnode) {
		return (std.TreeNodeBase._Node**)_Pnode;
	}

	internal static unsafe std.TreeNodeBase._Node** TreeNodeParent(std.TreeNodeBase._Node* _Pnode) {
		return (std.TreeNodeBase._Node**)((nint)_Pnode + 4);
	}

	internal static unsafe std.TreeNodeBase._Node** TreeNodeRight(std.TreeNodeBase._Node* _Pnode) {
		return (std.TreeNodeBase._Node**)((nint)_Pnode + 8);
	}

	internal static unsafe ATL.CopyableHandle* NodeHeaderKey(std.NodeHeader* _Val) {
		return (ATL.CopyableHandle*)_Val;
	}

	internal static unsafe void TreeNodeDeallocate(std.TreeNodeAllocator* allocator, std.TreeNodeBase._Node* _Ptr, uint count) {
		// Frees one node by itself; both the count and the allocator are ignored.
		delete((void*)_Ptr);
	}

	internal static unsafe void TreeNodeDestroy(std.TreeNodeAllocator* allocator, std.TreeNodeBase._Node* _Ptr) {
		PointerNodeDestroy(_Ptr);
	}

	/// <summary>
	/// The container word is zeroed before the list check, and a null list is reported through
	/// _invalid_parameter_noinfo.
	/// </summary>
	internal static unsafe std.TreeContainer.const_iterator* TreeConstIteratorInit(std.TreeContainer.const_iterator* self, std.TreeNodeBase._Node* _Pnode, std.TreeContainer* _Plist) {
		*(int*)self = 0;
		*(int*)((nint)self + 4) = (int)_Pnode;
		if (_Plist == null) {
			_invalid_parameter_noinfo();
		}
		*(int*)self = *(int*)_Plist;
		return self;
	}

	/// <summary>
	/// Rejects an iterator with no container and an end iterator, which is one whose node equals
	/// the head at offset 24 of the container that dsc returns. On success it returns the value
	/// stored at node + 12.
	/// </summary>
	internal static unsafe std.NodeHeader* TreeIterValue(std.TreeContainer.const_iterator* self) {
		int valid;
		if (*(int*)self == 0) {
			valid = 0;
		} else {
			valid = 1;
		}
		if ((byte)valid == 0) {
			_invalid_parameter_noinfo();
		}
		if (*(int*)((nint)self + 4) == *(int*)((nint)dsc((std._Iterator_base_aux*)self) + 24)) {
			_invalid_parameter_noinfo();
		}
		return (std.NodeHeader*)(*(int*)((nint)self + 4) + 12);
	}

	internal static unsafe std.TreeContainer.const_iterator* TreeIterAdvance(std.TreeContainer.const_iterator* self) {
		// dyg moves the iterator in place, and self is returned so calls can be chained.
		dyg(self);
		return self;
	}

	internal static unsafe std.TreeContainer.const_iterator* TreeIterRetreat(std.TreeContainer.const_iterator* self) {
		// dyf moves the iterator in place, and self is returned so calls can be chained.
		dyf(self);
		return self;
	}

	/// <summary>
	/// Makes the same validity and end checks as TreeIterValue, but the head is at offset 20 and
	/// the value sits at node + 8, after the two link words.
	/// </summary>
	internal static unsafe std.HashListValue* HashListIterValue(std.ListBase.ListIterator* self) {
		int valid;
		if (*(int*)self == 0) {
			valid = 0;
		} else {
			valid = 1;
		}
		if ((byte)valid == 0) {
			_invalid_parameter_noinfo();
		}
		if (*(int*)((nint)self + 4) == *(int*)((nint)dsc((std._Iterator_base_aux*)self) + 20)) {
			_invalid_parameter_noinfo();
		}
		return (std.HashListValue*)(*(int*)((nint)self + 4) + 8);
	}

	/// <summary>
	/// Makes the same checks as HashListIterValue, with the head at offset 20 and the value at node
	/// + 8.
	/// </summary>
	internal static unsafe std.PointerPair* SetIterValue(std.SetBase.SetIterator* self) {
		int valid;
		if (*(int*)self == 0) {
			valid = 0;
		} else {
			valid = 1;
		}
		if ((byte)valid == 0) {
			_invalid_parameter_noinfo();
		}
		if (*(int*)((nint)self + 4) == *(int*)((nint)dsc((std._Iterator_base_aux*)self) + 20)) {
			_invalid_parameter_noinfo();
		}
		return (std.PointerPair*)(*(int*)((nint)self + 4) + 8);
	}

	[return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
	internal static unsafe bool HashPositionNotEquals(stdext.HashTable._List_position* self, std.ListBase.ListIterator* _Right) {
		// Compares only the node words at offset 4, without the container check that
		// HashListIterEquals performs.
		return (byte)((byte)(*(int*)((nint)self + 4) == *(int*)((nint)_Right + 4) ? 1 : 0) == 0 ? 1 : 0) != 0;
	}

	[return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
	internal static unsafe bool DequePositionNotEquals(stdext.DequeStorage._List_position* self, std.SetBase.SetIterator* _Right) {
		return (byte)((byte)(*(int*)((nint)self + 4) == *(int*)((nint)_Right + 4) ? 1 : 0) == 0 ? 1 : 0) != 0;
	}

	internal static unsafe float HashTableLoadFactor(stdext.HashTable* table) {
		// Divides the element count at offset 32 by the bucket count at offset 64 in floating
		// point. For example, 12 elements in 8 buckets give 1.5. Zero buckets give infinity, or
		// NaN when both values are zero, rather than an exception.
		return (float)((double)(float)(double)(uint)(*(int*)((nint)table + 32)) / (double)(float)(double)(uint)(*(int*)((nint)table + 64)));
	}

	internal static unsafe float DequeStorageLoadFactor(stdext.DequeStorage* storage) {
		// Uses the same ratio as HashTableLoadFactor, with the count at offset 32 and the bucket
		// count at offset 64.
		return (float)((double)(float)(double)(uint)(*(int*)((nint)storage + 32)) / (double)(float)(double)(uint)(*(int*)((nint)storage + 64)));
	}

	internal static unsafe sbyte* TreeNodeColor(std.TreeNodeBase._Node* _Pnode) {
		return (sbyte*)((nint)_Pnode + 20);
	}

	[return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
	internal static unsafe bool HashListIterNotEquals(std.ListBase.ListIterator* self, std.ListBase.ListIterator* _Right) {
		return (byte)(!HashListIterEquals(self, _Right) ? 1 : 0) != 0;
	}

	[return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
	internal static unsafe bool SetIterNotEquals(std.SetBase.SetIterator* self, std.SetBase.SetIterator* _Right) {
		return (byte)(!SetIterEquals(self, _Right) ? 1 : 0) != 0;
	}

	internal static unsafe void HashNodeDeallocate(std.HashNodeAllocator* allocator, std.HashListNode._Node* _Ptr, uint count) {
		// Frees one node by itself; both the count and the allocator are ignored.
		delete((void*)_Ptr);
	}

	internal static unsafe void SetNodeDeallocate(std.SetNodeAllocator* allocator, std.SetListNode._Node* _Ptr, uint count) {
		delete((void*)_Ptr);
	}

	/// <summary>
	/// Zeroes the container word first and reports a null list through _invalid_parameter_noinfo.
	/// </summary>
	internal static unsafe std.ListBase.ListIterator* ListIteratorInit(std.ListBase.ListIterator* self, std.HashListNode._Node* _Pnode, std.ListBase* _Plist) {
		*(int*)self = 0;
		*(int*)((nint)self + 4) = (int)_Pnode;
		if (_Plist == null) {
			_invalid_parameter_noinfo();
		}
		*(int*)self = *(int*)_Plist;
		return self;
	}

	internal static unsafe std.SetBase.SetIterator* SetIteratorInit(std.SetBase.SetIterator* self, std.SetListNode._Node* _Pnode, std.SetBase* _Plist) {
		*(int*)self = 0;
		*(int*)((nint)self + 4) = (int)_Pnode;
		if (_Plist == null) {
			_invalid_parameter_noinfo();
		}
		*(int*)self = *(int*)_Plist;
		return self;
	}

	/// <summary>
	/// Follows the same proxy-allocation sequence as ListHeadInit, including freeing the block when
	/// the try body does not finish.
	/// </summary>
	internal static unsafe std.ListHeadAux* ListHeadAuxInit(std.ListHeadAux* self, std.ListNodeBase* _Al) {
		void* memory = (void*)dow(1u, 0);
		std._Aux_cont* proxy;
		std._Aux_cont* allocated = (std._Aux_cont*)memory;
		bool constructed = false;
		try {
			if (memory != null) {
				*(int*)memory = (int)self;
				proxy = (std._Aux_cont*)memory;
			} else {
				proxy = null;
			}
			constructed = true;
		} finally {
			if (!constructed) {
				delete((void*)allocated, memory);
			}
		}
		*(int*)self = (int)proxy;
		return self;
	}

	[return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
	internal static unsafe bool ListHandleNotEquals(std.ListHandle* self, std.ListHandle* _Right) {
		// Returns the inverse of ListIteratorEquals.
		return (byte)(!ListIteratorEquals(self, _Right) ? 1 : 0) != 0;
	}
}
