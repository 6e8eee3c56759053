internal partial class Module1 {
	/// <summary>
	/// Negates ListIteratorEqual, so the same container check runs first. An iterator with no
	/// owner, or two iterators from different containers, call the invalid-parameter handler before
	/// the offsets are compared.
	/// </summary>
	[return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
	internal static unsafe bool ListIteratorNotEquals(std.ListIterator* self, std.ListIterator* _Right) {
		return !Module1.ListIteratorEqual(self, _Right);
	}

	/// <summary>
	/// Counts the 8-byte slots between _Myfirst and _Myend, and gives 0 when _Myfirst is null
	/// because there is no buffer. Example: first 0x1000 and end 0x1040 give 0x40 &gt;&gt; 3 = 8.
	/// It measures to _Myend, the end of the block set by AllocateVectorStorage, not to _Mylast.
	/// </summary>
	internal static unsafe uint VectorSize(std.VectorStorage* self) {
		uint num = self->_Myfirst;
		int n;
		if (num == 0U) {
			n = 0;
		} else {
			// Addresses are handled as 32-bit integers, so the difference is in bytes and the
			// shift divides by the 8-byte element size.
			n = (int)self->_Myend - (int)num >> 3;
		}
		return (uint)n;
	}

	/// <summary>
	/// Writes _Count copies of *_Val into raw storage starting at _Ptr, using the allocator held in
	/// _Mypair._Myval2. Returns the address just past the last copy. Example: _Count 3 returns _Ptr
	/// plus 24 bytes.
	/// </summary>
	internal static unsafe stdext.HashTable._List_position* ListEmplaceRange(std.VectorStorage* self, stdext.HashTable._List_position* _Ptr, uint _Count, stdext.HashTable._List_position* _Val) {
		Module1.UninitializedFillList(_Ptr, _Count, _Val, &self->_Mypair._Myval2);
		return (stdext.HashTable._List_position*)((byte*)_Ptr + _Count * 8U);
	}

	/// <summary>
	/// Releases the whole block at _Ptr with a single delete.
	/// </summary>
	internal static unsafe void ListDeallocate(std.TreeNodeBase2* self, stdext.HashTable._List_position* _Ptr, uint count) {
		delete((void*)_Ptr);
	}

	/// <summary>
	/// Same slot count as VectorSize, for the deque-backed storage: (_Myend - _Myfirst) / 8, or 0
	/// when _Myfirst is null.
	/// </summary>
	internal static unsafe uint DequeSize(std.DequeOwnerBase* self) {
		uint num = self->_Myfirst;
		int n;
		if (num == 0U) {
			n = 0;
		} else {
			n = (int)self->_Myend - (int)num >> 3;
		}
		return (uint)n;
	}

	/// <summary>
	/// Deque counterpart of ListEmplaceRange: it fills _Count 8-byte slots from *_Val and returns
	/// _Ptr + 8 * _Count.
	/// </summary>
	internal static unsafe stdext.DequeStorage._List_position* DequeEmplaceRange(std.DequeOwnerBase* self, stdext.DequeStorage._List_position* _Ptr, uint _Count, stdext.DequeStorage._List_position* _Val) {
		Module1.UninitializedFillDeque(_Ptr, _Count, _Val, &self->_Mypair._Myval2);
		return (stdext.DequeStorage._List_position*)((byte*)_Ptr + _Count * 8U);
	}

	internal static unsafe void DequeDeallocate(std.VectorBaseA* self, stdext.DequeStorage._List_position* _Ptr, uint count) {
		delete((void*)_Ptr);
	}

	/// <summary>
	/// Builds a checked iterator. _Ptr must lie within [_Myfirst, _Mylast] of the container,
	/// inclusive at both ends, so the one-past-the-end position is accepted. A null container or an
	/// address outside that range calls the invalid-parameter handler. The iterator then records
	/// the container's first word as its owner and the raw address as its offset.
	/// </summary>
	internal static unsafe std.ListHandle* ListIteratorInit(std.ListHandle* self, stdext.HashTable._List_position* _Ptr, std._Container_base_aux* _Pvector) {
		// Cleared first so the iterator holds no owner while the range check runs.
		self->_Mycont = null;
		if (_Pvector == null || _Pvector->_Myfirst > (uint)_Ptr || (uint)_Ptr > _Pvector->_Mylast) {
			_invalid_parameter_noinfo();
		}
		// The owner is the first word of the container; this is the value the equality checks
		// compare between two iterators.
		self->_Mycont = *(void**)_Pvector;
		self->_Myoff = (int)_Ptr;
		return self;
	}

	/// <summary>
	/// Two iterators are equal when their offsets match. self must have an owner, and _Right must
	/// share it, otherwise the invalid-parameter handler runs first.
	/// </summary>
	[return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
	internal static unsafe bool ListIteratorEquals(std.ListHandle* self, std.ListHandle* _Right) {
		bool flag = self->_Mycont != null;
		if (!flag || self->_Mycont != _Right->_Mycont) {
			_invalid_parameter_noinfo();
		}
		return self->_Myoff == _Right->_Myoff;
	}

	/// <summary>
	/// Same construction and range check as ListIteratorInit, for deque positions.
	/// </summary>
	internal static unsafe std.ListIterator* DequeIteratorInit(std.ListIterator* self, stdext.DequeStorage._List_position* _Ptr, std._Container_base_aux* _Pvector) {
		self->_Mycont = null;
		if (_Pvector == null || _Pvector->_Myfirst > (uint)_Ptr || (uint)_Ptr > _Pvector->_Mylast) {
			_invalid_parameter_noinfo();
		}
		self->_Mycont = *(void**)_Pvector;
		self->_Myoff = (int)_Ptr;
		return self;
	}

	/// <summary>
	/// Same rule as ListIteratorEquals: a shared non-null owner is required before the offsets are
	/// compared.
	/// </summary>
	[return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
	internal static unsafe bool ListIteratorEqual(std.ListIterator* self, std.ListIterator* _Right) {
		bool flag = self->_Mycont != null;
		if (!flag || self->_Mycont != _Right->_Mycont) {
			_invalid_parameter_noinfo();
		}
		return self->_Myoff == _Right->_Myoff;
	}

	/// <summary>
	/// Reallocates the buffer to exactly m_nSize elements when capacity exceeds size. Example: size
	/// 5 and capacity 16 give a new 20-byte buffer holding the five values, with capacity 5. With
	/// size 0 the old buffer is freed and m_pData becomes null. When size already equals capacity
	/// nothing changes.
	/// </summary>
	internal static unsafe void DwordArrayShrinkToFit(DwordArray* self) {
		bool flag = self->m_nSize != self->m_nMaxSize;
		if (flag) {
			uint* ptr = null;
			bool flag2 = self->m_nSize != 0;
			if (flag2) {
				ptr = (uint*)Module1.AllocateMemory((uint)(self->m_nSize * 4));
				Module1.SafeMemCopy(ptr, (uint)(self->m_nSize * 4), self->m_pData, (uint)(self->m_nSize * 4));
			}
			// The old buffer is freed only after the copy into the new one, and SafeMemCopy throws
			// on a copy error before any field is changed.
			Module1.FreeMemory(self->m_pData);
			self->m_pData = ptr;
			self->m_nMaxSize = self->m_nSize;
		}
	}

	/// <summary>
	/// Passing -1 keeps the stored growth step. A new size of 0 frees the buffer and zeroes size
	/// and capacity.
	/// </summary>
	internal static unsafe void DwordArrayClear(DwordArray* self) {
		Module1.DwordArraySetSize(self, 0, -1);
	}

	/// <summary>
	/// Stores the value at index m_nSize through SetAtGrow and returns that index. Example: on a
	/// 3-element array the value lands at index 3 and 3 is returned.
	/// </summary>
	internal static unsafe int DwordArrayAdd(DwordArray* self, uint newElement) {
		int nSize = self->m_nSize;
		Module1.DwordArraySetAtGrow(self, nSize, newElement);
		return nSize;
	}

	/// <summary>
	/// Bit 0 of m_nMode clear means storing: the count is written, then the elements. When the bit
	/// is set, the count is read and the array resized to it first, so the element read below has a
	/// buffer of that length to fill.
	/// </summary>
	internal static unsafe void DwordArraySerialize(DwordArray* self, CArchive* archive) {
		bool flag = (archive->m_nMode & 1) == 0;
		if (flag) {
			Module1.WriteCount(archive, (uint)self->m_nSize);
		} else {
			int nNewSize = (int)Module1.ReadCount(archive);
			Module1.DwordArraySetSize(self, nNewSize, -1);
		}
		Module1.DwordArraySerializeElements(archive, self->m_pData, self->m_nSize);
	}

	internal static unsafe int NodeListCount(NodeList* self) {
		return self->m_nCount;
	}

	/// <summary>
	/// Walks the nodes from head to tail, destroying each node's string payload at byte offset 8.
	/// Flag 0 destroys only the payload, not the node memory. The block chain is freed afterwards,
	/// and the count and every node pointer are reset, so the list reads as empty.
	/// </summary>
	internal static unsafe void NodeListClear(NodeList* self) {
		for (NodeList.CNode* ptr = self->m_pNodeHead; ptr != null; ptr = ptr->pNext) {
			Module1.AtlDestroyDelete((ATL.CopyableHandle*)((byte*)ptr + 8), 0U);
		}
		self->m_nCount = 0;
		self->m_pNodeTail = null;
		self->m_pNodeFree = null;
		self->m_pNodeHead = null;
		Module1.FreeDataChain(self->m_pBlocks);
		self->m_pBlocks = null;
	}

	/// <summary>
	/// Returns the head node as an opaque position; for an empty list it is null.
	/// </summary>
	internal static unsafe __POSITION* NodeListHead(NodeList* self) {
		return (__POSITION*)self->m_pNodeHead;
	}

	/// <summary>
	/// Reads the node at *rPosition, advances *rPosition to the next node (null after the tail) and
	/// returns the payload at byte offset 8. The list and m_nCount are not modified. *rPosition
	/// must be non-null, since it is dereferenced.
	/// </summary>
	internal static unsafe ATL.CopyableHandle* NodeListPopFront(NodeList* self, __POSITION** rPosition) {
		NodeList.CNode* pNodeHead = (NodeList.CNode*)*rPosition;
		*rPosition = (__POSITION*)pNodeHead->pNext;
		return (ATL.CopyableHandle*)((byte*)pNodeHead + 8);
	}

	/// <summary>
	/// Copy-constructs a pair in place at _Ptr; a null _Ptr skips the copy. If PointerPairCopy
	/// throws, constructed stays false and the finally block calls the matching delete with the
	/// placement arguments. On success nothing is released.
	/// </summary>
	internal static unsafe void PointerPairConstruct(std.PointerPair* _Ptr, std.PointerPair* _Val) {
		std.PointerPair* ptr = _Ptr;
		void* ptr2 = (void *)_Ptr;
		bool constructed = false;
		try {
			bool flag = _Ptr != null;
			if (flag) {
				Module1.PointerPairCopy(_Ptr, _Val);
			}
			constructed = true;
		} finally {
			if (!constructed) {
				delete(ptr, ptr2);
			}
		}
	}

	/// <summary>
	/// Moves the elements [_First, _Last) to start at _Ptr with the container's allocator and
	/// returns what MoveListRange returns.
	/// </summary>
	internal static unsafe stdext.HashTable._List_position* ListEraseSpan(std.VectorStorage* self, stdext.HashTable._List_position* _First, stdext.HashTable._List_position* _Last, stdext.HashTable._List_position* _Ptr) {
		return Module1.MoveListRange(_First, _Last, _Ptr, &self->_Mypair._Myval2);
	}

	internal static unsafe stdext.DequeStorage._List_position* DequeEraseSpan(std.DequeOwnerBase* self, stdext.DequeStorage._List_position* _First, stdext.DequeStorage._List_position* _Last, stdext.DequeStorage._List_position* _Ptr) {
		return Module1.MoveDequeRange(_First, _Last, _Ptr, &self->_Mypair._Myval2);
	}

	/// <summary>
	/// Destroys the string, then frees the object itself only when bit 0 of flags is set; flag 0
	/// only destroys it in place. Returns self either way.
	/// </summary>
	internal static unsafe void* AtlDestroyDelete(ATL.CopyableHandle* self, uint flags) {
		Module1.DestroyString(self);
		bool flag = (flags & 1U) != 0U;
		if (flag) {
			delete(self);
		}
		return self;
	}

	/// <summary>
	/// Copies _Myval by value, then copies the string at byte offset 4 through CopyString. Returns
	/// self.
	/// </summary>
	internal static unsafe std.PointerPair* PointerPairCopy(std.PointerPair* self, std.PointerPair* source) {
		self->_Myval = source->_Myval;
		Module1.CopyString((ATL.CopyableHandle*)((int)self + 4), (ATL.CopyableHandle*)((int)source + 4));
		return self;
	}

	/// <summary>
	/// Destroys the string payload at byte offset 12 of the node; the node memory is not freed
	/// here.
	/// </summary>
	internal static unsafe void PointerNodeDestroy(std.TreeNodeBase._Node* self) {
		std.NodeHeader* ptr = (std.NodeHeader*)((byte*)self + 12);
		Module1.DestroyString((ATL.CopyableHandle*)ptr);
	}

	/// <summary>
	/// Destroys the pair stored at byte offset 8 of the node without freeing the node.
	/// </summary>
	internal static unsafe void ValueNodeDestroy(std.PairTreeBase._Node* self) {
		Module1.DestroyPointerPair((std.PointerPair*)((byte*)self + 8));
	}

	/// <summary>
	/// Negative sizes throw. A nonnegative nGrowBy replaces the stored step, and -1 keeps it. A
	/// size of zero frees everything. With no buffer yet, max(nNewSize, m_nGrowBy) zeroed elements
	/// are allocated. With an existing buffer, the array either resizes within capacity or is
	/// reallocated.
	/// </summary>
	internal static unsafe void DwordArraySetSize(DwordArray* self, int nNewSize, int nGrowBy) {
		bool flag = nNewSize < 0;
		if (flag) {
			AfxThrowInvalidArgException();
		}
		bool flag2 = nGrowBy >= 0;
		if (flag2) {
			self->m_nGrowBy = nGrowBy;
		}
		bool flag3 = nNewSize == 0;
		if (flag3) {
			uint* pData = self->m_pData;
			bool flag4 = pData != null;
			if (flag4) {
				Module1.FreeMemory(pData);
				self->m_pData = null;
			}
			self->m_nSize = 0;
			self->m_nMaxSize = 0;
		} else {
			uint* pData2 = self->m_pData;
			bool flag5 = pData2 == null;
			if (flag5) {
				int num = self->m_nGrowBy;
				// Example: nNewSize 3 with m_nGrowBy 10 allocates 10 elements, giving size 3 and
				// capacity 10.
				int num2 = (nNewSize > num) ? nNewSize : num;
				void* ptr = Module1.AllocateMemory((uint)(num2 * 4));
				self->m_pData = (uint*)ptr;
				memset(ptr, 0, (uint)(num2 * 4));
				self->m_nSize = nNewSize;
				self->m_nMaxSize = num2;
			} else {
				int nMaxSize = self->m_nMaxSize;
				// Within capacity nothing is reallocated: only newly exposed slots are zeroed.
				// Shrinking just lowers m_nSize and keeps the data and capacity.
				bool flag6 = nNewSize <= nMaxSize;
				if (flag6) {
					int nSize = self->m_nSize;
					bool flag7 = nNewSize > nSize;
					int num3;
					uint* ptr2;
					if (flag7) {
						ptr2 = pData2 + nSize;
						num3 = nNewSize - nSize;
						memset((void*)ptr2, 0, (uint)(num3 * 4));
					}
					self->m_nSize = nNewSize;
				} else {
					nGrowBy = self->m_nGrowBy;
					// With a stored step of 0, the step is one eighth of the current size clamped
					// to [4, 1024]. Example: size 40 gives 5, size 16 gives 2 raised to 4, and
					// size 10000 gives 1250 cut to 1024.
					bool flag8 = nGrowBy == 0;
					if (flag8) {
						int num4 = self->m_nSize / 8;
						int num5 = (num4 < 4) ? 4 : ((num4 > 1024) ? 1024 : num4);
						nGrowBy = num5;
					}
					int num6 = nGrowBy + nMaxSize;
					// The new capacity is the larger of old capacity plus step and nNewSize.
					// Example: capacity 40, step 5 and nNewSize 41 give 45; nNewSize 100 gives
					// 100.
					int num7 = (nNewSize < num6) ? num6 : nNewSize;
					// A result below the old capacity can only come from the int sum wrapping
					// negative, and that throws before any allocation.
					bool flag9 = num7 < nMaxSize;
					if (flag9) {
						AfxThrowInvalidArgException();
					}
					uint* ptr3 = (uint*)Module1.AllocateMemory((uint)(num7 * 4));
					// The old elements are copied, then the range from the old size up to nNewSize
					// is zeroed. Slots from nNewSize to the capacity are left as allocated.
					Module1.SafeMemCopy(ptr3, (uint)(num7 * 4), self->m_pData, (uint)(self->m_nSize * 4));
					int num8 = self->m_nSize;
					memset((void*)(ptr3 + num8), 0, (uint)((nNewSize - num8) * 4));
					Module1.FreeMemory(self->m_pData);
					self->m_pData = ptr3;
					self->m_nSize = nNewSize;
					self->m_nMaxSize = num7;
				}
			}
		}
	}

	/// <summary>
	/// Transfers the raw elements in chunks. Null pElements with a nonzero count throws, and a zero
	/// count does nothing.
	/// </summary>
	internal static unsafe void DwordArraySerializeElements(CArchive* ar, uint* pElements, int nCount) {
		bool flag = nCount != 0 && pElements == null;
		if (flag) {
			AfxThrowInvalidArgException();
		}
		bool flag2 = (ar->m_nMode & 1) == 0;
		if (flag2) {
			uint* ptr = pElements;
			uint num2;
			for (uint num = (uint)nCount; num > 0U; num -= num2) {
				// At most 536870911 elements go per call, so the byte count stays within a 32-bit
				// uint: 536870911 * 4 = 2147483644.
				num2 = (num < 536870911U) ? num : 536870911U;
				Module1.ArchiveWrite(ar, ptr, num2 * 4U);
				ptr += num2;
			}
		} else {
			uint* ptr2 = pElements;
			uint num4;
			for (uint num3 = (uint)nCount; num3 > 0U; num3 -= num4) {
				num4 = (num3 < 536870911U) ? num3 : 536870911U;
				uint num5 = num4 * 4U;
				Module1.ArchiveRead(ar, ptr2, num5);
				// The pointer advances by the byte count just read, which is num4 elements.
				uint* ptr3 = (uint*)(num5 + (uint)ptr2);
				ptr2 = ptr3;
			}
		}
	}

	/// <summary>
	/// Converts the narrow string to a BSTR through A2WBSTR, passing -1 as the length.
	/// </summary>
	internal static unsafe char* ConvertToBstr(sbyte* lp) {
		return Module1.A2WBSTR(lp, -1);
	}

	/// <summary>
	/// Copies _N bytes into a destination of _S1max bytes. The memcpy_s result goes through
	/// AfxCrtErrorCheck, which turns failures into exceptions.
	/// </summary>
	internal static unsafe void SafeMemCopy(void* _S1, uint _S1max, void* _S2, uint _N) {
		Module1.AfxCrtErrorCheck(memcpy_s(_S1, _S1max, _S2, _N));
	}

	/// <summary>
	/// 0 and 0x50 return normally, and 0xC throws a memory exception. 0x16, 0x22 and every other
	/// value throw an invalid-argument exception. The code is returned only when nothing was
	/// thrown.
	/// </summary>
	internal static int AfxCrtErrorCheck(int error) {
		int num = error;
		int num2 = num;
		switch (num2) {
		case 0x0:
		case 0x50:
			break;
		case 0xC:
			Module1.AfxThrowMemoryException();
			break;
		case 0x16:
		case 0x22:
			Module1.AfxThrowInvalidArgException();
			break;
		default:
			Module1.AfxThrowInvalidArgException();
			break;
		}
		return error;
	}

	/// <summary>
	/// These typed arrays share one teardown: each is cast to CPtrArray at the same address and
	/// destroyed through DestroyPtrArray.
	/// </summary>
	internal static unsafe void DestroyElementPtrArray(ElementPtrArray* self) {
		Module1.DestroyPtrArray((CPtrArray*)self);
	}

	internal static unsafe void DestroyHotspotArray(HotspotArray* self) {
		Module1.DestroyPtrArray((CPtrArray*)self);
	}

	internal static unsafe void DestroySignalArray(AdditionalItemArray* self) {
		Module1.DestroyPtrArray((CPtrArray*)self);
	}

	internal static unsafe void DestroyProcessItemArray(ProcessDataArray* self) {
		Module1.DestroyPtrArray((CPtrArray*)self);
	}

	internal static unsafe void DestroyListenerArray(DescPictureArray* self) {
		Module1.DestroyPtrArray((CPtrArray*)self);
	}

	internal static unsafe void DestroyEntityArray(DeviceGroupList* self) {
		Module1.DestroyPtrArray((CPtrArray*)self);
	}

	internal static unsafe void DestroyConnectorArray(ConnectorArray* self) {
		Module1.DestroyPtrArray((CPtrArray*)self);
	}

	internal static unsafe void DestroyTerminalArray(DeviceMetaBitstreamList* self) {
		Module1.DestroyPtrArray((CPtrArray*)self);
	}

	internal static unsafe void DestroyPropertyArray(DeviceMetaCrcList* self) {
		Module1.DestroyPtrArray((CPtrArray*)self);
	}

	/// <summary>
	/// The legacy list and deque wrappers forward to the core destructor of the hash table and
	/// deque storage they are cast to.
	/// </summary>
	internal static unsafe void DestroyListLegacy(stdext.ListLegacy* self) {
		Module1.DestroyHashTableCore((stdext.HashTable*)self);
	}

	internal static unsafe void DestroyDequeLegacy(stdext.DequeLegacy* self) {
		Module1.DestroyDequeStorageCore((stdext.DequeStorage*)self);
	}

	/// <summary>
	/// Stores the seven slot widths as given, with no range checks. GetSlotWidths returns them in
	/// the same order.
	/// </summary>
	internal static unsafe void SetSlotWidths(CDeviceDescription* self, uint ulConfigNSISlotWidth, uint ulConfigNSQSlotWidth, uint ulConfigSISlotWidth, uint ulConfigSQSlotWidth, uint ulConfigDISlotWidth, uint ulConfigDQSlotWidth, uint ulConfigFBQSlotWidth) {
		self->m_ulConfigNSISlotWidth = ulConfigNSISlotWidth;
		self->m_ulConfigNSQSlotWidth = ulConfigNSQSlotWidth;
		self->m_ulConfigSISlotWidth = ulConfigSISlotWidth;
		self->m_ulConfigSQSlotWidth = ulConfigSQSlotWidth;
		self->m_ulConfigDISlotWidth = ulConfigDISlotWidth;
		self->m_ulConfigDQSlotWidth = ulConfigDQSlotWidth;
		self->m_ulConfigFBQSlotWidth = ulConfigFBQSlotWidth;
	}

	/// <summary>
	/// Writes through every pointer without a null check, so all seven must be valid.
	/// </summary>
	internal static unsafe void GetSlotWidths(CDeviceDescription* self, uint* ulConfigNSISlotWidth, uint* ulConfigNSQSlotWidth, uint* ulConfigSISlotWidth, uint* ulConfigSQSlotWidth, uint* ulConfigDISlotWidth, uint* ulConfigDQSlotWidth, uint* ulConfigFBQSlotWidth) {
		*ulConfigNSISlotWidth = self->m_ulConfigNSISlotWidth;
		*ulConfigNSQSlotWidth = self->m_ulConfigNSQSlotWidth;
		*ulConfigSISlotWidth = self->m_ulConfigSISlotWidth;
		*ulConfigSQSlotWidth = self->m_ulConfigSQSlotWidth;
		*ulConfigDISlotWidth = self->m_ulConfigDISlotWidth;
		*ulConfigDQSlotWidth = self->m_ulConfigDQSlotWidth;
		*ulConfigFBQSlotWidth = self->m_ulConfigFBQSlotWidth;
	}

	/// <summary>
	/// Returns a negative error code for a null pBuffers. Returns 1 without writing when
	/// m_ucSiemensDiagClass is not 1. Returns 0 after copying the seven values from m_CTO.
	/// </summary>
	internal static unsafe int GetBuffers(CDeviceDescription* self, T_BUSNAV_IOBUFFERS* pBuffers) {
		bool flag = pBuffers == null;
		int num;
		if (flag) {
			num = -2147467261;
		} else {
			int num2 = 1;
			bool flag2 = self->m_ucSiemensDiagClass == 1;
			if (flag2) {
				pBuffers->ulInputDQ = self->m_CTO.ulInputDQ;
				pBuffers->ulOutputDQ = self->m_CTO.ulOutputDQ;
				pBuffers->ulInputSI = self->m_CTO.ulInputSI;
				pBuffers->ulOutputSI = self->m_CTO.ulOutputSI;
				pBuffers->ulInputDI = self->m_CTO.ulInputDI;
				pBuffers->ulOutputDI = self->m_CTO.ulOutputDI;
				pBuffers->ulFirstByteQualifier = self->m_CTO.ulFirstByteQualifier;
				num2 = 0;
			}
			num = num2;
		}
		return num;
	}

	/// <summary>
	/// Same result convention as GetBuffers. 0 is returned only when m_ucSiemensDiagClass is 1 and
	/// the ID is 1007 to 1012, each picking one m_CTO field. Any other ID returns 1 and leaves
	/// *pulTargetAddr untouched.
	/// </summary>
	internal static unsafe int GetTargetAddress(CDeviceDescription* self, uint ulTargetAddrID, uint* pulTargetAddr) {
		bool flag = pulTargetAddr == null;
		int num;
		if (flag) {
			num = -2147467261;
		} else {
			int num2 = 1;
			bool flag2 = self->m_ucSiemensDiagClass == 1;
			if (flag2) {
				switch (ulTargetAddrID) {
				case 1007U:
					*pulTargetAddr = self->m_CTO.ulAccessPoint;
					num2 = 0;
					break;
				case 1008U:
					*pulTargetAddr = self->m_CTO.ulAdr;
					num2 = 0;
					break;
				case 1009U:
					*pulTargetAddr = self->m_CTO.ulLogAdr;
					num2 = 0;
					break;
				case 1010U:
					*pulTargetAddr = self->m_CTO.ulPort;
					num2 = 0;
					break;
				case 1011U:
					*pulTargetAddr = self->m_CTO.ulSlID;
					num2 = 0;
					break;
				case 1012U:
					*pulTargetAddr = self->m_CTO.ulSubSlot;
					num2 = 0;
					break;
				}
			}
			num = num2;
		}
		return num;
	}

	/// <summary>
	/// ulMaxLen is a byte count capped at 1536 and divided by 4 to get the number of uints. ID 1107
	/// copies consecutive fields from m_ulPDevIDs, and 1108 from m_CTOSubslots. Example: ulMaxLen
	/// 16 copies four values. A null output, a length over 1536 or an unknown ID returns the
	/// negative code. A length under 4 copies nothing but still returns 0.
	/// </summary>
	internal static unsafe int GetPropertyData(CDeviceDescription* self, uint ulPropID, uint ulMaxLen, uint* pulData) {
		bool flag = pulData != null && ulMaxLen <= 1536U;
		int result;
		if (flag) {
			int num = -2147467259;
			uint num2 = ulMaxLen >> 2;
			uint num4;
			if (ulPropID != 1107U) {
				if (ulPropID == 1108U) {
					uint num3 = 0U;
					if (num3 < num2) {
						uint* ptr = &self->m_CTOSubslots;
						do {
							pulData[num3] = *(ptr++);
							num3 += 1U;
						} while (num3 < num2);
					}
					num = 0;
				}
			} else {
				num4 = 0U;
				if (num4 < num2) {
					uint* ptr2 = &self->m_ulPDevIDs;
					do {
						pulData[num4] = *(ptr2++);
						num4 += 1U;
					} while (num4 < num2);
				}
				num = 0;
			}
			result = num;
		} else {
			result = -2147467259;
		}
		return result;
	}

	/// <summary>
	/// ID 1105 reports m_bPDevIDsManual and 1106 reports m_bUsePDevIDForPD. Any other ID returns
	/// false, the same as a cleared flag.
	/// </summary>
	[return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
	internal static unsafe bool GetFlag(CDeviceDescription* self, uint ulPropID) {
		bool result = false;
		if (ulPropID != 1105U) {
			if (ulPropID == 1106U) {
				result = (self->m_bUsePDevIDForPD != 0);
			}
		} else {
			result = (self->m_bPDevIDsManual != 0);
		}
		return result;
	}

	/// <summary>
	/// Like AtlDestroyDelete, each scalar-deleting routine below destroys its object in place,
	/// frees it only when bit 0 of flags is set, and returns self.
	/// </summary>
	internal static unsafe void* ProcessDataItemScalarDelete(T_PROCESS_DATA_ITEM* self, uint flags) {
		Module1.DestroyProcessDataItem(self);
		bool flag = (flags & 1U) != 0U;
		if (flag) {
			delete(self);
		}
		return self;
	}

	internal static unsafe void* DescPictureScalarDelete(T_DESC_PICTURE* self, uint flags) {
		Module1.DestroyDescPicture(self);
		bool flag = (flags & 1U) != 0U;
		if (flag) {
			delete(self);
		}
		return self;
	}

	internal static unsafe void* DeviceTerminalScalarDelete(T_DEVICE_TERMINAL* self, uint flags) {
		Module1.DestroyDeviceTerminal(self);
		bool flag = (flags & 1U) != 0U;
		if (flag) {
			delete(self);
		}
		return self;
	}

	internal static unsafe void* SpecificPropertyScalarDelete(T_SPECIFIC_PROPERTY* self, uint flags) {
		Module1.DestroySpecificProperty(self);
		bool flag = (flags & 1U) != 0U;
		if (flag) {
			delete(self);
		}
		return self;
	}

	internal static unsafe void* AdditionalItemScalarDelete(T_ADDITIONAL_ITEM* self, uint flags) {
		Module1.DestroyAdditionalItem(self);
		bool flag = (flags & 1U) != 0U;
		if (flag) {
			delete(self);
		}
		return self;
	}

	internal static unsafe void* SdioParamScalarDelete(D_SDIODEVICE_PARAM* self, uint flags) {
		Module1.SdioParamDestroy(self);
		bool flag = (flags & 1U) != 0U;
		if (flag) {
			delete(self);
		}
		return self;
	}

	internal static unsafe void* SdioGroupScalarDelete(D_SDIODEVICE_GROUP* self, uint flags) {
		Module1.DestroySdioGroup(self);
		bool flag = (flags & 1U) != 0U;
		if (flag) {
			delete(self);
		}
		return self;
	}

	/// <summary>
	/// Only the slot-type pointer array held in the parameter is destroyed.
	/// </summary>
	internal static unsafe void SdioParamDestroy(D_SDIODEVICE_PARAM* self) {
		DeviceParamEnumList* ptr = &self->rgSlotType;
		Module1.DestroyPtrArray((CPtrArray*)ptr);
	}

	/// <summary>
	/// Returns the inputs counter widened to uint; GetSecondCounter does the same for outputs.
	/// </summary>
	internal static unsafe uint GetFirstCounter(CDeviceDescription* self) {
		return self->m_ucNoOfInputsSlaveIO;
	}

	internal static unsafe uint GetSecondCounter(CDeviceDescription* self) {
		return self->m_ucNoOfOutputsSlaveIO;
	}

	internal static unsafe void SetUseCustomDiagAddresses(CDeviceDescription* self, [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)] bool bUseCustomDiagAddresses) {
		self->m_bUseCustDiagAddr = bUseCustomDiagAddresses;
	}

	/// <summary>
	/// Clears the list base embedded at byte offset 8, then destroys the base with the argument 8.
	/// </summary>
	internal static unsafe void DestroyListStorage(stdext.HashTable* self) {
		Module1.ClearListBase((std.ListBase*)((int)self + 8));
		Module1.DestroyHashTableBase(self, 8U);
	}

	/// <summary>
	/// Deque version of DestroyListStorage: it clears the set base at offset 8, then destroys the
	/// storage base.
	/// </summary>
	internal static unsafe void DestroyDequeStorage(stdext.DequeStorage* self) {
		Module1.ClearSetBase((std.SetBase*)((int)self + 8));
		Module1.DestroyDequeStorageBase(self, 8U);
	}

	/// <summary>
	/// These typed accessors return the address of slot nIndex in the pointer array; bounds
	/// handling is whatever PtrArrayElementAt does.
	/// </summary>
	internal static unsafe T_ELEMENT_REFERENCE** GetElementReference(ElementArray* self, int nIndex) {
		return (T_ELEMENT_REFERENCE**)Module1.PtrArrayElementAt((CPtrArray*)self, nIndex);
	}

	internal static unsafe T_DEVICE_HOTSPOT** GetDeviceHotspot(HotspotArray* self, int nIndex) {
		return (T_DEVICE_HOTSPOT**)Module1.PtrArrayElementAt((CPtrArray*)self, nIndex);
	}

	internal static unsafe T_PROCESS_DATA_ITEM** GetProcessDataItem(ProcessDataArray* self, int nIndex) {
		return (T_PROCESS_DATA_ITEM**)Module1.PtrArrayElementAt((CPtrArray*)self, nIndex);
	}

	/// <summary>
	/// The release helpers all end by deleting the pointer held in the first word of the object.
	/// </summary>
	internal static unsafe void ReleaseDeleterOwnerA(std.DeleterOwnerA* self) {
		Module1.ReleaseDeleter((std.DeleterA*)self);
	}

	internal static unsafe void ReleaseDeleterHandle(std.DeleterHandleA* self) {
		delete(*(void**)self);
	}

	internal static unsafe void ReleaseDeleterOwnerB(std.DeleterOwnerB* self) {
		Module1.ReleaseDeleterBase((std.DeleterB*)self);
	}

	internal static unsafe void ReleaseDeleterHandleB(std.DeleterHandleB* self) {
		delete(*(void**)self);
	}

	internal static unsafe void ReleaseDeleter(std.DeleterA* self) {
		delete(*(void**)self);
	}

	internal static unsafe void ReleaseDeleterBase(std.DeleterB* self) {
		delete(*(void**)self);
	}

	/// <summary>
	/// Clears the list, deletes the _Pdata block and sets _Pdata to null afterwards.
	/// </summary>
	internal static unsafe void ClearVectorOwner(std.ListBase* self) {
		Module1.ClearListBase(self);
		delete(self->_Pdata);
		self->_Pdata = null;
	}

	/// <summary>
	/// Frees the buffer if present and resets all three pointers to 0, the empty state that
	/// VectorSize reports as 0.
	/// </summary>
	internal static unsafe void ResetVectorStorage(std.VectorStorage* self) {
		uint myfirst = self->_Myfirst;
		bool flag = myfirst != 0U;
		if (flag) {
			delete((void*)myfirst);
		}
		self->_Myfirst = 0U;
		self->_Mylast = 0U;
		self->_Myend = 0U;
	}

	internal static unsafe void ClearDequeOwner(std.SetBase* self) {
		Module1.ClearSetBase(self);
		delete(self->_Pdata);
		self->_Pdata = null;
	}

	internal static unsafe void ResetDequeStorage(std.DequeOwnerBase* self) {
		uint myfirst = self->_Myfirst;
		bool flag = myfirst != 0U;
		if (flag) {
			delete((void*)myfirst);
		}
		self->_Myfirst = 0U;
		self->_Mylast = 0U;
		self->_Myend = 0U;
	}

	/// <summary>
	/// Starts from the empty state, so a zero capacity returns false with no buffer. Capacities
	/// above 0x1FFFFFFF throw, since 8 * capacity must fit in 32 bits. On success _Mylast equals
	/// _Myfirst (no elements) and _Myend lies 8 bytes per slot past it. Example: capacity 4 at
	/// 0x2000 gives _Myend 0x2020.
	/// </summary>
	[return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
	internal static unsafe bool AllocateVectorStorage(std.VectorStorage* self, uint _Capacity) {
		self->_Myfirst = 0U;
		self->_Mylast = 0U;
		self->_Myend = 0U;
		bool result;
		if (_Capacity == 0U) {
			result = false;
		} else {
			bool flag = 0x1FFFFFFFU < _Capacity;
			if (flag) {
				Module1.ThrowVectorLengthError();
			}
			uint num = (uint)Module1.AllocateListPositions(_Capacity, 0U);
			self->_Myfirst = num;
			self->_Mylast = num;
			self->_Myend = 8U * _Capacity + num;
			result = true;
		}
		return result;
	}

	/// <summary>
	/// Deque version of AllocateVectorStorage, with the same empty start, the same limit and the
	/// same pointer layout.
	/// </summary>
	[return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
	internal static unsafe bool AllocateDequeStorage(std.DequeOwnerBase* self, uint _Capacity) {
		self->_Myfirst = 0U;
		self->_Mylast = 0U;
		self->_Myend = 0U;
		bool result;
		if (_Capacity == 0U) {
			result = false;
		} else {
			bool flag = 0x1FFFFFFFU < _Capacity;
			if (flag) {
				Module1.ThrowDequeLengthError();
			}
			uint num = (uint)Module1.AllocateDequePositions(_Capacity, 0U);
			self->_Myfirst = num;
			self->_Mylast = num;
			self->_Myend = 8U * _Capacity + num;
			result = true;
		}
		return result;
	}

	/// <summary>
	/// Allocates one auxiliary container, stores the holder's own address in its first word and
	/// keeps the container in _Myptr. A null allocation leaves _Myptr null. The flag is set on both
	/// branches, so the finally block deletes only if an exception escapes before that point.
	/// </summary>
	internal static unsafe std.AuxHolderList* CreateAuxHolderList(std.AuxHolderList* self, std.TreeNodeBase2* _Al) {
		void* ptr = Module1.AllocateAuxContainer(1U, 0U);
		std._Aux_cont* result2;
		std._Aux_cont* ptr2 = (std._Aux_cont*)ptr;
		bool flag = false;
		try {
			bool flag2 = ptr != null;
			if (flag2) {
				*(void**)ptr = (void*)self;
				flag = true;
				result2 = (std._Aux_cont*)ptr;
			} else {
				result2 = null;
				flag = true;
			}
		} finally {
			if (!flag) {
				delete(ptr2, ptr);
			}
		}
		self->_Myptr = result2;
		return self;
	}

	/// <summary>
	/// Same construction as CreateAuxHolderList, for a node holder.
	/// </summary>
	internal static unsafe std.AuxHolderNode* CreateAuxHolderNode(std.AuxHolderNode* self, std.VectorBaseA* _Al) {
		void* ptr = Module1.AllocateAuxContainer(1U, 0U);
		std._Aux_cont* result2;
		std._Aux_cont* ptr2 = (std._Aux_cont*)ptr;
		bool flag = false;
		try {
			bool flag2 = ptr != null;
			if (flag2) {
				*(void**)ptr = (void*)self;
				flag = true;
				result2 = (std._Aux_cont*)ptr;
			} else {
				result2 = null;
				flag = true;
			}
		} finally {
			if (!flag) {
				delete(ptr2, ptr);
			}
		}
		self->_Myptr = result2;
		return self;
	}

	/// <summary>
	/// Same construction as CreateAuxHolderList, for a handle holder.
	/// </summary>
	internal static unsafe std.AuxHolderHandle* CreateAuxHolderHandle(std.AuxHolderHandle* self, std.MapNodeBase* _Al) {
		void* ptr = Module1.AllocateAuxContainer(1U, 0U);
		std._Aux_cont* result2;
		std._Aux_cont* ptr2 = (std._Aux_cont*)ptr;
		bool flag = false;
		try {
			bool flag2 = ptr != null;
			if (flag2) {
				*(void**)ptr = (void*)self;
				flag = true;
				result2 = (std._Aux_cont*)ptr;
			} else {
				result2 = null;
				flag = true;
			}
		} finally {
			if (!flag) {
				delete(ptr2, ptr);
			}
		}
		self->_Myptr = result2;
		return self;
	}

	/// <summary>
	/// Same construction as CreateAuxHolderList, for a value holder.
	/// </summary>
	internal static unsafe std.AuxHolderValue* CreateAuxHolderValue(std.AuxHolderValue* self, std.StringBaseA* _Al) {
		void* ptr = Module1.AllocateAuxContainer(1U, 0U);
		std._Aux_cont* result2;
		std._Aux_cont* ptr2 = (std._Aux_cont*)ptr;
		bool flag = false;
		try {
			bool flag2 = ptr != null;
			if (flag2) {
				*(void**)ptr = (void*)self;
				flag = true;
				result2 = (std._Aux_cont*)ptr;
			} else {
				result2 = null;
				flag = true;
			}
		} finally {
			if (!flag) {
				delete(ptr2, ptr);
			}
		}
		self->_Myptr = result2;
		return self;
	}

	/// <summary>
	/// Example: entity 0 gives 1 and entity 3 gives 1537; consecutive entity numbers are 512 apart.
	/// </summary>
	internal static unsafe uint GetEntityBaseId(CDeviceEntity* self) {
		return (uint)(self->m_nEntityNumber * 512 + 1);
	}

	/// <summary>
	/// Passes the caller's string and the string at byte offset 4076 of the entity to AssignString.
	/// </summary>
	internal static unsafe void SetToolTipText(CDeviceEntity* self, ATL.CopyableHandle* strToolTipText) {
		Module1.AssignString(strToolTipText, (ATL.CopyableHandle*)((byte*)self + 4076));
	}

	[return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
	internal static unsafe bool IsErrorHandlerActive(CDeviceEntity* self) {
		bool result;
		if (self->m_bIsOnline == 1) {
			result = Module1.ErrorHandlerIsActive((CDeviceErrorHandler*)((byte*)self + 4080));
		} else {
			result = false;
		}
		return result;
	}

	/// <summary>
	/// Empties the string passed in through EmptyString.
	/// </summary>
	internal static unsafe void ClearCustomAttribute(CDeviceEntity* self, ATL.CopyableHandle* strCustomAttribute, T_DEVICE_HOTSPOT* pzHotspot) {
		Module1.EmptyString((ATL.BinaryWrapper*)strCustomAttribute);
	}

	internal static unsafe void GetMarkedSignalHotspot(CDeviceEntity* self, T_DEVICE_HOTSPOT** ppzMarkedSignalHotspot) {
		// A null out-pointer is ignored and nothing is written.
		bool flag = ppzMarkedSignalHotspot != null;
		if (flag) {
			*ppzMarkedSignalHotspot = self->m_pzMarkedSignalHotspot;
		}
	}

	/// <summary>
	/// Stored as 1 or 0, which matches the exact test for 1 in IsErrorHandlerActive.
	/// </summary>
	internal static unsafe void SetOnline(CDeviceEntity* self, [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)] bool bIsOnline) {
		self->m_bIsOnline = bIsOnline ? 1 : 0;
	}

	[return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
	internal static unsafe bool HasAddressSwitch(CDeviceEntity* self) {
		return self->m_bDrawAddressSwitch != 0;
	}

	/// <summary>
	/// Treats the entity as a CDeviceGraphic at the same address and passes its slot width and slot
	/// count along with the flag.
	/// </summary>
	internal static unsafe void DrawAddressSwitch(CDeviceEntity* self, [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)] bool bDrawAddressSwitch) {
		Module1.SetGraphicAddressSwitch((CDeviceGraphic*)self, bDrawAddressSwitch, self->m_nSlotWidth, self->m_nNoOfSlots);
	}

	internal static unsafe T_TWIN_SIGNAL** GetTwinSignal(TwinSignalArray2* self, int nIndex) {
		return (T_TWIN_SIGNAL**)Module1.PtrArrayElementAt((CPtrArray*)self, nIndex);
	}

	/// <summary>
	/// Returns the index that PtrArrayAdd reports for the new element.
	/// </summary>
	internal static unsafe int AddTwoChannelSignal(ChannelSignalArray* self, T_TWO_CHANNEL_SIGNAL* newElement) {
		return Module1.PtrArrayAdd((CPtrArray*)self, (void*)newElement);
	}

	internal static unsafe T_TWO_CHANNEL_SIGNAL** GetTwoChannelSignal(ChannelSignalArray* self, int nIndex) {
		return (T_TWO_CHANNEL_SIGNAL**)Module1.PtrArrayElementAt((CPtrArray*)self, nIndex);
	}

	internal static unsafe int GetElementCount(DwordArray* self) {
		return self->m_nSize;
	}

	internal static unsafe uint* GetElementAt(DwordArray* self, int nIndex) {
		return Module1.GetElementPointer(self, nIndex);
	}

	/// <summary>
	/// Valid indices are 0 to m_nSize - 1; any other throws an invalid-argument exception. Example:
	/// on a 3-element array, index 3 throws. GetElementAt forwards here.
	/// </summary>
	internal static unsafe uint* GetElementPointer(DwordArray* self, int nIndex) {
		bool flag = nIndex >= 0 && nIndex < self->m_nSize;
		uint* result;
		if (flag) {
			result = self->m_pData + nIndex;
		} else {
			Module1.AfxThrowInvalidArgException();
			result = null;
		}
		return result;
	}

	internal static unsafe void FreeGdiplusMemory(void* in_pVoid) {
		GdipFree(in_pVoid);
	}

	internal static unsafe void DeleteGraphics(Gdiplus.Graphics* self) {
		GdipDeleteGraphics(self->nativeGraphics);
	}

	/// <summary>
	/// A null image passes a null native image to GDI+. A non-Ok status is stored in lastResult and
	/// returned, and success leaves lastResult unchanged.
	/// </summary>
	internal static unsafe Gdiplus.Status DrawImageAt(Gdiplus.Graphics* self, Gdiplus.Image* image, int x, int y) {
		Gdiplus.GpImage* ptr = (image != null) ? image->nativeImage : null;
		Gdiplus.Status status = GdipDrawImageI(self->nativeGraphics, ptr, x, y);
		bool flag = status != Gdiplus.Status.Ok;
		Gdiplus.Status result;
		if (flag) {
			self->lastResult = status;
			result = status;
		} else {
			result = Gdiplus.Status.Ok;
		}
		return result;
	}

	/// <summary>
	/// Same status handling as DrawImageAt: only a failed call updates lastResult.
	/// </summary>
	internal static unsafe Gdiplus.Status GetImagePalette(Gdiplus.Image* self, Gdiplus.ColorPalette* palette, int size) {
		Gdiplus.Status status = GdipGetImagePalette(self->nativeImage, palette, size);
		bool flag = status != Gdiplus.Status.Ok;
		Gdiplus.Status result;
		if (flag) {
			self->lastResult = status;
			result = status;
		} else {
			result = Gdiplus.Status.Ok;
		}
		return result;
	}
}
