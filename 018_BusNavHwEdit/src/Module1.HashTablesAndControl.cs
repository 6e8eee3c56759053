internal partial class Module1 
{
  /// <summary>
  /// Bounds-checked slot access. The vector keeps three pointers: first at offset 12, last at 16
  /// and end at 20, over 8-byte slots. The bound is the used count, last minus first shifted right
  /// by 3. With first 0x1000 and last 0x1018, positions 0 to 2 pass and 3 reports an invalid
  /// parameter.
  /// </summary>
  internal static unsafe stdext.ListHashTable._List_position* ListElementAt(std.ListBucketVector* self, uint _Pos)
  {
    if (_Pos >= (((uint) (*(int*) ((byte*) self + 16))) - ((uint) (*(int*) ((byte*) self + 12)))) >> 3)
    {
      _invalid_parameter_noinfo();
    }
    // The slot address is first plus _Pos times 8, so position 2 of a block at 0x1000 is 0x1010.
    return (stdext.ListHashTable._List_position*) ((int) (_Pos * 8) + (*(int*) ((byte*) self + 12)));
  }

  /// <summary>
  /// Frees the slot block and then zeroes first, last and end. A later GetListSize or a second
  /// release then sees an empty vector instead of freed memory.
  /// </summary>
  internal static unsafe void ReleaseListStorage(std.ListBucketVector* self)
  {
    stdext.ListHashTable._List_position* storage;
    
    // First at offset 12 is the start of the allocation, so it is the pointer that must be handed
    // to delete.
    storage = (stdext.ListHashTable._List_position*) (int) *(uint*) ((byte*) self + 12);
    if (storage != null)
    {
      delete((void*) storage);
    }
    *(int*) ((byte*) self + 12) = 0;
    *(int*) ((byte*) self + 16) = 0;
    *(int*) ((byte*) self + 20) = 0;
    return;
  }

  /// <summary>
  /// Dereferences a list iterator. Word 0 of the iterator is the owning container proxy and word 4
  /// is the current node.
  /// </summary>
  internal static unsafe std.ListEntry* GetIteratorValue(std.ListEntries.ConstIterator* self)
  {
    bool isBound;
    
    // An iterator whose proxy word is zero belongs to no container and cannot be read.
    isBound = *(int*) self != 0;
    if (isBound)
    {
      isBound = true;
    }
    else
    {
      isBound = false;
    }
    if (!isBound)
    {
      _invalid_parameter_noinfo();
    }
    // The node stored at offset 20 of the iterator's container acts as the end sentinel, so
    // dereferencing it is rejected.
    if (*(int*) ((byte*) self + 4) == *(int*) ((byte*) GetIteratorContainer((std._Iterator_base_aux*) self) + 20))
    {
      _invalid_parameter_noinfo();
    }
    // The stored entry begins 8 bytes into the node, after the node's first two 32-bit words.
    return (std.ListEntry*) (*(int*) ((byte*) self + 4) + 8);
  }

  [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
  internal static unsafe bool IsPositionNotEqual(stdext.ListHashTable._List_position* self, std.ListEntries.ConstIterator* _Right)
  {
    // Compares only the node words at offset 4. Unlike IsIteratorEqual, this does not require both
    // sides to share a container proxy.
    return (*(int*) ((byte*) self + 4) != *(int*) ((byte*) _Right + 4))? true: false;
  }

  internal static unsafe float GetListLoadFactor(stdext.ListHashTable* self)
  {
    
    // Divides the element count at offset 32 by the bucket count at offset 64 in float. Twelve
    // elements over 8 buckets gives 1.5. A zero bucket count gives an infinite or NaN float
    // instead of an exception.
    return ((float) ((float) ((uint) (*(int*) ((byte*) self + 32))))) / ((float) ((float) ((uint) (*(int*) ((byte*) self + 64)))));
  }

  [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
  internal static unsafe bool InitListCapacity(std.ListBucketVector* self, uint _Capacity)
  {
    stdext.ListHashTable._List_position* positions;
    
    *(int*) ((byte*) self + 12) = 0;
    *(int*) ((byte*) self + 16) = 0;
    *(int*) ((byte*) self + 20) = 0;
    // The three pointers are reset first, so a zero request or a throw from the length check
    // leaves a valid empty vector. A zero capacity allocates nothing and reports false.
    if (_Capacity == 0)
    {
      return false;
    }
    // 536870911 is the largest slot count whose byte size still fits in 32 bits: 536870911 × 8 =
    // 4294967288.
    if (536870911 < _Capacity)
    {
      ThrowListLengthError();
    }
    // First and last both start at the new block, marking it empty, while end marks the capacity.
    // Four slots at 0x2000 give an end of 0x2020.
    positions = AllocateListPositions(_Capacity, 0);
    *(int*) ((byte*) self + 12) = (int) positions;
    *(int*) ((byte*) self + 16) = (int) positions;
    *(int*) ((byte*) self + 20) = (int) ((((int) _Capacity) * 8) + ((int) positions));
    return true;
  }

  internal static unsafe void FreeListPosition(std.StringViewBase* self, stdext.ListHashTable._List_position* _Ptr, uint count)
  {
    
    // The count is not used; the whole block is released by its start pointer.
    delete((void*) _Ptr);
  }

  /// <summary>
  /// Binds an iterator to a node. The node goes into word 4 before the list check, so it is set
  /// even when _Plist is null.
  /// </summary>
  internal static unsafe std.ListEntries.ConstIterator* InitListIterator(std.ListEntries.ConstIterator* self, std.ListEntryNodes._Node* _Pnode, std.ListEntries* _Plist)
  {
    
    *(int*) self = 0;
    *(int*) ((byte*) self + 4) = (int) _Pnode;
    if (_Plist == null)
    {
      _invalid_parameter_noinfo();
    }
    *(int*) self = *(int*) _Plist;
    return self;
  }

  /// <summary>
  /// Builds the proxy object that iterators point at and links owner and proxy both ways. The
  /// proxy's first word holds self, and self's first word holds the proxy. The allocator argument
  /// is not used.
  /// </summary>
  internal static unsafe std.ListAuxContainer* CreateAuxContainer(std.ListAuxContainer* self, std.StringViewBase* _Al)
  {
    void* memory;
    std._Aux_cont* container;
    std._Aux_cont* pending;
    bool constructed;
    
    memory = (void*) AllocateRaw(1, 0);
    pending = (std._Aux_cont*) memory;
    constructed = false;
    // If anything inside the try block throws, the finally block releases the raw memory before
    // the exception leaves.
    try
    {
      if (memory != null)
      {
        *(int*) memory = (int) self;
        container = (std._Aux_cont*) memory;
      }
      else
      {
        // A null allocation does not throw here. Self simply ends up with a null proxy, which
        // later iterator checks treat as unbound.
        container = null;
      }
      constructed = true;
    }
    finally
    {
      if (!constructed)
      {
        delete((void*) pending, memory);
      }
    }
    *(int*) self = (int) container;
    return self;
  }

  [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
  internal static unsafe bool IsIteratorNotEqual(std.ListBucketIterator* self, std.ListBucketIterator* _Right)
  {
    // Negates IsIteratorEqual, so it also reports an invalid parameter for iterators of different
    // containers.
    return IsIteratorEqual(self, _Right)? false: true;
  }

  /// <summary>
  /// Same two-way proxy construction as CreateAuxContainer, for the item container. The _Al
  /// argument is ignored.
  /// </summary>
  internal static unsafe std.ItemAuxContainer* CreateVectorProxy(std.ItemAuxContainer* self, std.ItemIterator* _Al)
  {
    void* memory;
    std._Aux_cont* container;
    std._Aux_cont* pending;
    bool constructed;
    
    memory = (void*) AllocateRaw(1, 0);
    pending = (std._Aux_cont*) memory;
    constructed = false;
    try
    {
      if (memory != null)
      {
        *(int*) memory = (int) self;
        container = (std._Aux_cont*) memory;
      }
      else
      {
        container = null;
      }
      constructed = true;
    }
    finally
    {
      if (!constructed)
      {
        delete((void*) pending, memory);
      }
    }
    *(int*) self = (int) container;
    return self;
  }

  /// <summary>
  /// Counts slots up to the end pointer at offset 20, which gives the allocated capacity rather
  /// than last minus first. A zero first pointer means nothing was allocated and gives 0. Four
  /// slots at 0x2000 with end 0x2020 give (0x2020 - 0x2000) &gt;&gt; 3 = 4.
  /// </summary>
  internal static unsafe uint GetListSize(std.ListBucketVector* self)
  {
    uint _Off;
    
    _Off = (uint) (*(int*) ((byte*) self + 12));
    return (_Off == 0)? 0: (uint) ((*(int*) ((byte*) self + 20) - (int) _Off) >> 3);
  }

  internal static unsafe stdext.ListHashTable._List_position* InsertListRange(std.ListBucketVector* self, stdext.ListHashTable._List_position* _Ptr, uint _Count, stdext.ListHashTable._List_position* _Val)
  {
    
    // Fills _Count slots from _Ptr with copies of _Val, using the allocator embedded at offset 8.
    // It then returns the address just past them: _Ptr 0x1000 and _Count 3 give 0x1018.
    FillListPositions(_Ptr, _Count, _Val, (std.StringViewBase*) ((byte*) self + 8));
    return (stdext.ListHashTable._List_position*) (((int) (_Count * 8)) + ((int) _Ptr));
  }

  internal static unsafe std.ListBucketIterator* MakeListIterator(std.ListBucketIterator* self, stdext.ListHashTable._List_position* _Ptr, std._Container_base_aux* _Pvector)
  {
    
    *(int*) self = 0;
    // The position must lie between first and last inclusive, so an end iterator equal to last is
    // accepted. A null vector or a pointer outside that range reports an invalid parameter.
    if (((_Pvector == null) || ((uint) (*(int*) ((byte*) _Pvector + 12))) > ((uint) _Ptr)) || (((uint) _Ptr) > ((uint) (*(int*) ((byte*) _Pvector + 16)))))
    {
      _invalid_parameter_noinfo();
    }
    *(int*) self = *(int*) _Pvector;
    *(int*) ((byte*) self + 4) = (int) _Ptr;
    return self;
  }

  [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
  internal static unsafe bool IsIteratorEqual(std.ListBucketIterator* self, std.ListBucketIterator* _Right)
  {
    uint _Mypvc;
    bool isBound;
    
    // Equality is only defined between iterators of one container. An unbound left side, or a
    // right side with a different proxy word, reports an invalid parameter before the positions
    // are compared.
    _Mypvc = (uint) (*(int*) self);
    isBound = _Mypvc != 0;
    if (isBound)
    {
      isBound = true;
    }
    else
    {
      isBound = false;
    }
    if ((!isBound) || ((((int) _Mypvc) != (*(int*) _Right))? true: false))
    {
      _invalid_parameter_noinfo();
    }
    return (*(int*) ((byte*) self + 4) == *(int*) ((byte*) _Right + 4))? true: false;
  }

  internal static unsafe stdext.ListHashTable._List_position* EraseListRange(std.ListBucketVector* self, stdext.ListHashTable._List_position* _First, stdext.ListHashTable._List_position* _Last, stdext.ListHashTable._List_position* _Ptr)
  {
    
    // Moves the slots in [_First, _Last) to _Ptr through the allocator at offset 8, and passes
    // back whatever CopyListPositions returns.
    return CopyListPositions(_First, _Last, _Ptr, (std.StringViewBase*) ((byte*) self + 8));
  }

  internal static unsafe void ReleaseVectorBuffer(stdext.VectorHashMap* self)
  {
    
    // The map pointer is passed unchanged as the table pointer, so the hash table must begin at
    // offset 0 of the map.
    DestroyVectorHashTable((stdext.VectorHashTable*) self);
  }

  internal static unsafe int GetPropertyIndex(CPropertyHandler* self)
  {
    
    return ComputePropertyIndex(self);
  }

  /// <summary>
  /// The entry list sits at offset 8 of the table. The iterator starts at the node stored at offset
  /// 20 of that list, the same offset the dereference check compares against.
  /// </summary>
  internal static unsafe std.VectorEntries.Iterator* InitHeadIterator(stdext.VectorHashTable* self, std.VectorEntries.Iterator* result)
  {
    std.VectorEntries* _Plist;
    
    _Plist = (std.VectorEntries*) ((byte*) self + 8);
    InitNodeIterator((std.VectorEntries.ConstIterator*) result, (std.VectorEntryNodes._Node*) *(int*) ((byte*) _Plist + 20), _Plist);
    return result;
  }

  [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
  internal static unsafe bool IsNodeNotEqual(std.VectorEntries.ConstIterator* self, std.VectorEntries.ConstIterator* _Right)
  {
    // Negates IsNodeEqual, including its same-container requirement.
    return IsNodeEqual(self, _Right)? false: true;
  }

  /// <summary>
  /// Same checks as GetIteratorValue, for the vector entry list: the iterator must be bound and
  /// must not sit on the sentinel, and the entry begins 8 bytes into the node.
  /// </summary>
  internal static unsafe std.VectorEntry* GetNodeValuePointer(std.VectorEntries.ConstIterator* self)
  {
    bool isBound;
    
    isBound = *(int*) self != 0;
    if (isBound)
    {
      isBound = true;
    }
    else
    {
      isBound = false;
    }
    if (!isBound)
    {
      _invalid_parameter_noinfo();
    }
    if (*(int*) ((byte*) self + 4) == *(int*) ((byte*) GetIteratorContainer((std._Iterator_base_aux*) self) + 20))
    {
      _invalid_parameter_noinfo();
    }
    return (std.VectorEntry*) (*(int*) ((byte*) self + 4) + 8);
  }

  [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
  internal static unsafe bool IsNodeEqual(std.VectorEntries.ConstIterator* self, std.VectorEntries.ConstIterator* _Right)
  {
    uint _Mypvc;
    bool isBound;
    
    // The same-container rule applies: an unbound left side or a differing proxy word is reported
    // before the node words are compared.
    _Mypvc = (uint) (*(int*) self);
    isBound = _Mypvc != 0;
    if (isBound)
    {
      isBound = true;
    }
    else
    {
      isBound = false;
    }
    if ((!isBound) || ((((int) _Mypvc) != (*(int*) _Right))? true: false))
    {
      _invalid_parameter_noinfo();
    }
    return (*(int*) ((byte*) self + 4) == *(int*) ((byte*) _Right + 4))? true: false;
  }

  internal static unsafe void FreeVectorBuffer(std.HandleBufferOwner* self)
  {
    
    // Frees the block held in the buffer's first word through DeleteHandleBuffer.
    DeleteHandleBuffer((std.HandleBuffer*) self);
  }

  internal static unsafe void DeleteHandle(std.HandleOwner* self)
  {
    // The first word is freed but left unchanged, so it still holds the old address afterwards.
    delete((void*) (*(int*) self));
  }

  internal static unsafe void DeleteHandleBuffer(std.HandleBuffer* self)
  {
    delete((void*) (*(int*) self));
  }

  internal static unsafe std.VectorEntries.Iterator* GetIteratorAt(stdext.VectorHashTable* self, std.VectorEntries.Iterator* result, stdext.VectorHashTable._List_position* _Pos)
  {
    
    // A bucket entry stores its node pointer in its second word, at offset 4. The iterator is
    // bound to the entry list at offset 8 of the table.
    InitNodeIterator((std.VectorEntries.ConstIterator*) result, (std.VectorEntryNodes._Node*) *(int*) ((byte*) _Pos + 4), (std.VectorEntries*) ((byte*) self + 8));
    return result;
  }

  /// <summary>
  /// Maps a key to a bucket using a power-of-two mask at offset 60 and a bucket count at offset 64,
  /// which may be smaller than mask + 1.
  /// </summary>
  internal static unsafe uint ComputeBucketIndex(stdext.VectorHashTable* self, uint* _Keyval)
  {
    uint _Idx;
    uint mask;
    
    mask = (uint) (*(int*) ((byte*) self + 60));
    _Idx = HashKey((stdext.KeyHashCompare*) ((byte*) self + 4), _Keyval) & mask;
    // Indexes at or past the bucket count fold back into the lower half. 0xffffffff - (mask >> 1)
    // + idx wraps to idx - (mask >> 1) - 1. With mask 7 and 6 buckets, a hash ending in 6 gives 6
    // - 3 - 1 = 2.
    if (((uint) (*(int*) ((byte*) self + 64))) <= _Idx)
    {
      _Idx = 0xffffffff - (mask >> 1) + _Idx;
    }
    return _Idx;
  }

  internal static unsafe void ClearHashTable(std.VectorEntries* self)
  {
    
    // All nodes are cleared first. The head node at offset 20 is then freed and zeroed, so the
    // list no longer holds its address.
    ClearListNodes(self);
    delete((void*) (*(int*) ((byte*) self + 20)));
    *(int*) ((byte*) self + 20) = 0;
    return;
  }

  /// <summary>
  /// Same bound as ListElementAt: _Pos must be below (last - first) / 8 for the vector of the entry
  /// table.
  /// </summary>
  internal static unsafe stdext.VectorHashTable._List_position* GetPositionAt(std.VectorBucketVector* self, uint _Pos)
  {
    if (_Pos >= (((uint) (*(int*) ((byte*) self + 16))) - ((uint) (*(int*) ((byte*) self + 12)))) >> 3)
    {
      _invalid_parameter_noinfo();
    }
    return (stdext.VectorHashTable._List_position*) ((int) (_Pos * 8) + (*(int*) ((byte*) self + 12)));
  }

  /// <summary>
  /// Frees the block at first and zeroes all three pointers, leaving an empty vector that
  /// GetVectorSize reports as 0.
  /// </summary>
  internal static unsafe void ClearVectorStorage(std.VectorBucketVector* self)
  {
    stdext.VectorHashTable._List_position* storage;
    
    storage = (stdext.VectorHashTable._List_position*) (int) *(uint*) ((byte*) self + 12);
    if (storage != null)
    {
      delete((void*) storage);
    }
    *(int*) ((byte*) self + 12) = 0;
    *(int*) ((byte*) self + 16) = 0;
    *(int*) ((byte*) self + 20) = 0;
    return;
  }

  [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
  internal static unsafe bool IsVectorPositionNotEqual(stdext.VectorHashTable._List_position* self, std.VectorEntries.ConstIterator* _Right)
  {
    // Compares only the node words at offset 4, with no container check.
    return (*(int*) ((byte*) self + 4) != *(int*) ((byte*) _Right + 4))? true: false;
  }

  internal static unsafe float GetVectorLoadFactor(stdext.VectorHashTable* self)
  {
    
    // Element count at offset 32 over bucket count at offset 64; a zero bucket count gives an
    // infinite or NaN float.
    return ((float) ((float) ((uint) (*(int*) ((byte*) self + 32))))) / ((float) ((float) ((uint) (*(int*) ((byte*) self + 64)))));
  }

  internal static unsafe void FreeMapNodeBlock(std.NodeAllocator* self, std.VectorEntryNodes._Node* _Ptr, uint count)
  {
    
    // The count is not used; the node block is freed by pointer.
    delete((void*) _Ptr);
  }

  [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
  internal static unsafe bool AllocateVectorBuffer(std.VectorBucketVector* self, uint _Capacity)
  {
    stdext.VectorHashTable._List_position* positions;
    
    *(int*) ((byte*) self + 12) = 0;
    *(int*) ((byte*) self + 16) = 0;
    *(int*) ((byte*) self + 20) = 0;
    // The pointers are zeroed before any check. Zero capacity returns false without allocating.
    if (_Capacity == 0)
    {
      return false;
    }
    // Same limit as InitListCapacity, so the byte size, capacity times 8, stays within 32 bits.
    if (536870911 < _Capacity)
    {
      ThrowVectorLengthError();
    }
    // First and last start equal, which means empty, and end is the block plus capacity × 8.
    positions = AllocateVectorPositions(_Capacity, 0);
    *(int*) ((byte*) self + 12) = (int) positions;
    *(int*) ((byte*) self + 16) = (int) positions;
    *(int*) ((byte*) self + 20) = (int) ((((int) _Capacity) * 8) + ((int) positions));
    return true;
  }

  internal static unsafe void FreeVectorElement(std.ValueHolderBase* self, stdext.VectorHashTable._List_position* _Ptr, uint count)
  {
    
    // The count is ignored; the block is freed as a whole.
    delete((void*) _Ptr);
  }

  /// <summary>
  /// The node is stored before the null check on _Plist. Word 0 then takes the list's proxy
  /// pointer.
  /// </summary>
  internal static unsafe std.VectorEntries.ConstIterator* InitNodeIterator(std.VectorEntries.ConstIterator* self, std.VectorEntryNodes._Node* _Pnode, std.VectorEntries* _Plist)
  {
    
    *(int*) self = 0;
    *(int*) ((byte*) self + 4) = (int) _Pnode;
    if (_Plist == null)
    {
      _invalid_parameter_noinfo();
    }
    *(int*) self = *(int*) _Plist;
    return self;
  }

  /// <summary>
  /// Same two-way proxy construction as CreateAuxContainer, for the value holder container.
  /// </summary>
  internal static unsafe std.ValueAuxContainer* CreateContainerProxy(std.ValueAuxContainer* self, std.ValueHolderBase* _Al)
  {
    void* memory;
    std._Aux_cont* container;
    std._Aux_cont* pending;
    bool constructed;
    
    memory = (void*) AllocateRaw(1, 0);
    pending = (std._Aux_cont*) memory;
    constructed = false;
    try
    {
      if (memory != null)
      {
        *(int*) memory = (int) self;
        container = (std._Aux_cont*) memory;
      }
      else
      {
        container = null;
      }
      constructed = true;
    }
    finally
    {
      if (!constructed)
      {
        delete((void*) pending, memory);
      }
    }
    *(int*) self = (int) container;
    return self;
  }

  /// <summary>
  /// Same proxy construction again, for the set container. The allocator argument is ignored.
  /// </summary>
  internal static unsafe std.SetAuxContainer* CreateListProxy(std.SetAuxContainer* self, std.SetNodeBase* _Al)
  {
    void* memory;
    std._Aux_cont* container;
    std._Aux_cont* pending;
    bool constructed;
    
    memory = (void*) AllocateRaw(1, 0);
    pending = (std._Aux_cont*) memory;
    constructed = false;
    try
    {
      if (memory != null)
      {
        *(int*) memory = (int) self;
        container = (std._Aux_cont*) memory;
      }
      else
      {
        container = null;
      }
      constructed = true;
    }
    finally
    {
      if (!constructed)
      {
        delete((void*) pending, memory);
      }
    }
    *(int*) self = (int) container;
    return self;
  }

  [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
  internal static unsafe bool IsProxyNotEqual(std.VectorBucketIterator* self, std.VectorBucketIterator* _Right)
  {
    // Negates IsVectorIteratorEqual and inherits its container-mismatch report.
    return IsVectorIteratorEqual(self, _Right)? false: true;
  }

  internal static unsafe uint GetVectorSize(std.VectorBucketVector* self)
  {
    uint _Off;
    
    _Off = (uint) (*(int*) ((byte*) self + 12));
    // Returns capacity slots, (end - first) >> 3, or 0 when no block was allocated.
    return (_Off == 0)? 0: (uint) ((*(int*) ((byte*) self + 20) - (int) _Off) >> 3);
  }

  internal static unsafe stdext.VectorHashTable._List_position* InsertVectorRange(std.VectorBucketVector* self, stdext.VectorHashTable._List_position* _Ptr, uint _Count, stdext.VectorHashTable._List_position* _Val)
  {
    
    // Fills _Count slots with _Val and returns _Ptr + _Count × 8, the first unfilled slot.
    FillVectorPositions(_Ptr, _Count, _Val, (std.ValueHolderBase*) ((byte*) self + 8));
    return (stdext.VectorHashTable._List_position*) (((int) (_Count * 8)) + ((int) _Ptr));
  }

  internal static unsafe std.VectorBucketIterator* MakeVectorIterator(std.VectorBucketIterator* self, stdext.VectorHashTable._List_position* _Ptr, std._Container_base_aux* _Pvector)
  {
    
    *(int*) self = 0;
    // Accepts a position from first to last inclusive of the vector. Anything else, or a null
    // vector, is reported as an invalid parameter.
    if (((_Pvector == null) || ((uint) (*(int*) ((byte*) _Pvector + 12))) > ((uint) _Ptr)) || (((uint) _Ptr) > ((uint) (*(int*) ((byte*) _Pvector + 16)))))
    {
      _invalid_parameter_noinfo();
    }
    *(int*) self = *(int*) _Pvector;
    *(int*) ((byte*) self + 4) = (int) _Ptr;
    return self;
  }

  [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
  internal static unsafe bool IsVectorIteratorEqual(std.VectorBucketIterator* self, std.VectorBucketIterator* _Right)
  {
    uint _Mypvc;
    bool isBound;
    
    // Both iterators must carry the same non-zero proxy word before their positions at offset 4
    // are compared.
    _Mypvc = (uint) (*(int*) self);
    isBound = _Mypvc != 0;
    if (isBound)
    {
      isBound = true;
    }
    else
    {
      isBound = false;
    }
    if ((!isBound) || ((((int) _Mypvc) != (*(int*) _Right))? true: false))
    {
      _invalid_parameter_noinfo();
    }
    return (*(int*) ((byte*) self + 4) == *(int*) ((byte*) _Right + 4))? true: false;
  }

  internal static unsafe stdext.VectorHashTable._List_position* EraseVectorRange(std.VectorBucketVector* self, stdext.VectorHashTable._List_position* _First, stdext.VectorHashTable._List_position* _Last, stdext.VectorHashTable._List_position* _Ptr)
  {
    
    // Moves [_First, _Last) to _Ptr through the value holder at offset 8 and returns
    // CopyVectorPositions's result.
    return CopyVectorPositions(_First, _Last, _Ptr, (std.ValueHolderBase*) ((byte*) self + 8));
  }

  internal static unsafe int SetErrorTerminal(CDeviceErrorHandler* self, T_DEVICE_TERMINAL* pzErrorTerminal, uint ulChannel)
  {
    // Channel 0 stores the terminal pointer at offset 8 and channel 1 at offset 12; any other
    // channel stores nothing.
    if (ulChannel == 0)
    {
      *(int*) ((byte*) self + 8) = (int) pzErrorTerminal;
    }
    else if (ulChannel == 1)
    {
      *(int*) ((byte*) self + 12) = (int) pzErrorTerminal;
    }
    // The same fixed negative code is returned for every channel, so the result does not show
    // whether a slot was written.
    return -2147467259;
  }

  internal static unsafe void SetApplicationPath(CDeviceErrorHandler* self, ATL.CopyableHandle* strApplicationPath)
  {
    
    // The application path string is the handler's first field, at offset 0.
    AssignString((ATL.CopyableHandle*) self, strApplicationPath);
  }

  internal static unsafe void SetActiveLanguage(CDeviceErrorHandler* self, ATL.CopyableHandle* strActiveLanguage)
  {
    
    // The active language string is the field at offset 4.
    AssignString((ATL.CopyableHandle*) ((byte*) self + 4), strActiveLanguage);
  }

  internal static unsafe int ProcessWindowMessage(CHwEditWizCtrl* self, HWND__* hWnd, uint uMsg, uint wParam, int lParam, int* lResult, uint dwMsgMapID)
  {
    // Only message map 0 is routed to the control's handler. A nonzero handler result returns 1,
    // meaning handled; any other map ID returns 0.
    if ((dwMsgMapID == 0) && (HandleControlMessage((ATL.ControlWindow*) self, hWnd, uMsg, wParam, lParam, lResult, 0) != 0))
    {
      return 1;
    }
    return 0;
  }

  internal static unsafe int HandleDispatchInvoke(CHwEditWizCtrl* self, int dispid)
  {
    CHwEditWizCtrl* control;
    
    // Only dispatch ID -701 causes a refresh and a view-change notification. Every other ID
    // returns 0 and does nothing.
    if (dispid == -701)
    {
      // The incoming pointer sits 116 bytes into the control, so subtracting 116 recovers the
      // control object.
      control = (CHwEditWizCtrl*) ((byte*) self - 116);
      RefreshControlAppearance((ATL.ControlWindow*) control);
      FireViewChange((ATL.CComControlBase*) control);
    }
    return 0;
  }

  internal static unsafe void ReleaseControlResources(CHwEditWizCtrl* self)
  {
    
    DestroyControlWindow((ATL.ControlWindow*) self);
  }

  internal static unsafe AFX_MSGMAP* GetMessageMap(CBusNavHwEditApp* self)
  {
    
    return GetThisMessageMap();
  }

  internal static unsafe void ReleaseWinApp(CBusNavHwEditApp* self)
  {
    
    DestroyWinApp((CWinApp*) self);
  }

  internal static unsafe HWND__* CreateHwEditWindow(ATL.WindowHost* self, HWND__* hWndParent, tagRECT* rcPos)
  {
    // The window host sits 4 bytes into the control. The null test keeps a null host null instead
    // of producing address -4.
    return CreateControlWindow((CBusNavHwEditCtrl*) ((self != null)? (byte*) self - 4: null), hWndParent, rcPos, 0);
  }

  internal static unsafe int IsControlVisible(ATL.PersistStreamHost* self)
  {
    // Tests bit 7, value 128, of the flag word at offset 72 of the control 112 bytes before self,
    // and returns it inverted. Flags 0x80 give 0; flags 0 give 1. MarkControlInvalid sets this
    // bit.
    return (int) ((~(((uint) (*(int*) ((((self != null)? (byte*) self - 112: null)) + 72))) >> 7)) & 1);
  }

  internal static unsafe int MarkControlInvalid(ATL.PersistStreamHost* self)
  {
    CBusNavHwEditCtrl* control;
    
    // OR-ing in 128 keeps every other flag bit. Nothing in this class clears the bit again.
    control = (CBusNavHwEditCtrl*) ((self != null)? (byte*) self - 112: null);
    *(int*) ((byte*) control + 72) = *(int*) ((byte*) control + 72) | 128;
    return 0;
  }

  internal static unsafe int GetControlInfo(ATL.OleControlHost* self, tagCONTROLINFO* controlInfo)
  {
    // Returns the same fixed failure code as the other stubs here, and controlInfo is left
    // untouched.
    return -2147467263;
  }

  internal static unsafe int TranslateAccelerator(ATL.OleControlHost* self, tagMSG* message)
  {
    return -2147467263;
  }

  internal static unsafe int OnAmbientPropertyChange(ATL.OleControlHost* self, int dispid)
  {
    // Ambient property changes are ignored and reported as success.
    return 0;
  }

  internal static unsafe int FreezeEvents(ATL.OleControlHost* self, int bFreeze)
  {
    CBusNavHwEditCtrl* control;
    
    control = (CBusNavHwEditCtrl*) ((self != null)? (byte*) self - 116: null);
    // Freeze requests nest through the counter at offset 68. Each nonzero bFreeze adds one and
    // each zero subtracts one, so two freezes need two thaws to bring it back to 0.
    if (bFreeze != 0)
    {
      *(int*) ((byte*) control + 68) = *(int*) ((byte*) control + 68) + 1;
    }
    else
    {
      *(int*) ((byte*) control + 68) = *(int*) ((byte*) control + 68) + -1;
    }
    return 0;
  }

  internal static unsafe int SetClientSite(ATL.PersistRectHost* self, IOleClientSite* pClientSite)
  {
    // Steps from the host back 120 bytes to the control, then forward 4 to its control-base part.
    return SetOleClientSite((ATL.CComControlBase*) (((self != null)? (byte*) self - 120: null) + 4), pClientSite);
  }

  internal static unsafe int GetClientSite(ATL.PersistRectHost* self, IOleClientSite** ppClientSite)
  {
    return GetOleClientSite((ATL.CComControlBase*) (((self != null)? (byte*) self - 120: null) + 4), ppClientSite);
  }

  internal static unsafe int SetMonikerName(ATL.PersistRectHost* self, char* containerApp, char* containerObject)
  {
    // Moniker names are accepted and discarded.
    return 0;
  }

  internal static unsafe int SaveObject(ATL.PersistRectHost* self, uint dwSaveOption)
  {
    // Save requests are passed to CloseOleObject with the same option value.
    return CloseOleObject((ATL.CComControlBase*) (((self != null)? (byte*) self - 120: null) + 4), dwSaveOption);
  }

  internal static unsafe int BindToObject(ATL.PersistRectHost* self, uint whichMoniker, IMoniker* moniker)
  {
    return -2147467263;
  }

  internal static unsafe int BindToStorage(ATL.PersistRectHost* self, uint assign, uint whichMoniker, IMoniker** moniker)
  {
    return -2147467263;
  }

  internal static unsafe int SetDataObject(ATL.PersistRectHost* self, IDataObject* dataObject, int creation, uint reserved)
  {
    return -2147467263;
  }

  internal static unsafe int GetDataObject(ATL.PersistRectHost* self, uint reserved, IDataObject** dataObject)
  {
    return -2147467263;
  }

  internal static unsafe int DoVerb(ATL.PersistRectHost* self, int iVerb, tagMSG* message, IOleClientSite* pActiveSite, int index, HWND__* hwndParent, tagRECT* lprcPosRect)
  {
    int result;
    CBusNavHwEditCtrl* control;
    int activated;
    
    control = (CBusNavHwEditCtrl*) ((self != null)? (byte*) self - 120: null);
    // The active site must pass CheckActiveSite on the container part at offset 20. Otherwise the
    // verb is refused before any window work.
    if (!CheckActiveSite((ATL.ControlContainer*) ((byte*) control + 20), (IUnknown*) pActiveSite))
    {
      return -2147418113;
    }
    // Any positive verb runs the primary verb and returns a fixed positive code, ignoring
    // DoPrimaryVerb's own result.
    if (iVerb > 0)
    {
      DoPrimaryVerb((ATL.PersistRectHost*) ((byte*) control + 120), lprcPosRect, hwndParent);
      result = 262528;
    }
    else
    {
      result = -2147467263;
      // Verbs -7 through 0 map to cases 0 through 7, so iVerb -3 reaches case 4 and hides the
      // window. Verbs below -7 match no case and keep the default failure code.
      switch (iVerb + 7)
      {
      case 0:
        result = ShowPropertyPages((ATL.CComControlBase*) ((byte*) control + 4), lprcPosRect, hwndParent);
        break;
      // Case 1, verb -6, and case 5, verb -2, succeed without doing anything.
      case 1:
        result = 0;
        break;
      case 2:
        result = SetControlWindowRect((ATL.PersistRectHost*) ((byte*) control + 120), lprcPosRect, hwndParent);
        break;
      case 3:
        result = ResizeControlWindow((ATL.PersistRectHost*) ((byte*) control + 120), lprcPosRect, hwndParent);
        break;
      case 4:
        result = HideControlWindow((ATL.PersistRectHost*) ((byte*) control + 120), lprcPosRect, hwndParent);
        break;
      case 5:
        result = 0;
        break;
      case 6:
        activated = InPlaceActivate((ATL.CComControlBase*) ((byte*) control + 4), -1, lprcPosRect);
        // Any non-negative activation result becomes 0; negative results pass through unchanged.
        if (-1 < activated)
        {
          activated = 0;
        }
        result = activated;
        break;
      case 7:
        result = DoPrimaryVerb((ATL.PersistRectHost*) ((byte*) control + 120), lprcPosRect, hwndParent);
        break;
      }
    }
    return result;
  }

  internal static unsafe int OnDataChange(ATL.PersistRectHost* self)
  {
    return 0;
  }

  internal static unsafe int OnViewChange(ATL.PersistRectHost* self)
  {
    return 0;
  }

  internal static unsafe int GetExtent(ATL.PersistRectHost* self, uint dwDrawAspect, tagSIZE* psizel)
  {
    // Adjusts to the control-base part, 120 back and 4 forward, and forwards the aspect and size
    // pointer.
    return GetControlExtent((ATL.ControlSite*)(ATL.CComControlBase*) (((self != null)? (byte*) self - 120: null) + 4), dwDrawAspect, psizel);
  }

  internal static unsafe int Advise(ATL.PersistRectHost* self, IAdviseSink* pAdvSink, uint* pdwConnection)
  {
    // Registration goes to the control-base part, which fills pdwConnection.
    return AddAdviseSink((ATL.CComControlBase*) (((self != null)? (byte*) self - 120: null) + 4), pAdvSink, pdwConnection);
  }

  internal static unsafe int SetPalette(ATL.PersistRectHost* self, tagLOGPALETTE* palette)
  {
    return -2147467263;
  }

  internal static unsafe int GetWindow2(ATL.InPlaceObjectHost* self, HWND__** phwnd)
  {
    int windowHandle;
    CBusNavHwEditCtrl* control;
    int result;
    
    // Recovers the control 124 bytes before the in-place host. Bit 256 of its flags at offset 72
    // makes the call fail before phwnd is touched.
    control = (CBusNavHwEditCtrl*) ((self != null)? (byte*) self - 124: null);
    result = -2147467261;
    if ((*(int*) ((byte*) control + 72) & 256) != 0)
    {
      return -2147467259;
    }
    // With a non-null phwnd, the handle at offset 80 is always written, even when zero. A zero
    // handle then gives a different failure code, while a null phwnd keeps the pointer failure
    // code.
    if (phwnd != null)
    {
      windowHandle = *(int*) ((byte*) control + 80);
      *(int*) phwnd = windowHandle;
      if (windowHandle != 0)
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

  internal static unsafe int ContextSensitiveHelp(ATL.InPlaceObjectHost* self, int enterMode)
  {
    return -2147467263;
  }

  internal static unsafe int SetContextHelpMode(ATL.InPlaceObjectHost* self, int enterMode)
  {
    return 0;
  }

  internal static unsafe int SetObjectActive(ATL.InPlaceObjectHost* self, int fActivate)
  {
    CBusNavHwEditCtrl* control;
    
    control = (CBusNavHwEditCtrl*) ((self != null)? (byte*) self - 124: null);
    // Only deactivation is acted on; an activation request returns success with no change.
    if (fActivate == 0)
    {
      DeactivateInPlace((ATL.CComControlBase*) ((byte*) control + 4));
    }
    return 0;
  }

  internal static unsafe int SetObjectRects(ATL.InPlaceObjectHost* self, tagRECT* border, IOleInPlaceUIWindow* window, int isFrameWindow)
  {
    return 0;
  }

  internal static unsafe int ReactivateAndUndo(ATL.InPlaceObjectHost* self, int isActive)
  {
    return 0;
  }

  internal static unsafe int DrawObject(ATL.ViewObjectHost* self, uint drawAspect, int index, void* aspect, tagDVTARGETDEVICE* targetDevice, HDC__* targetDeviceContext, tagLOGPALETTE** colorSet)
  {
    return -2147467263;
  }

  internal static unsafe int GetColorSet(ATL.ViewObjectHost* self, uint drawAspect, int index, void* aspect, uint* freeze)
  {
    return -2147467263;
  }

  internal static unsafe int FreezeObject(ATL.ViewObjectHost* self, uint freeze)
  {
    return -2147467263;
  }

  internal static unsafe int Unadvise(ATL.ViewObjectHost* self, uint aspects, uint flags, IAdviseSink* pAdvSink)
  {
    
    // Aspects and flags are ignored. pAdvSink goes to the advise holder at offset 24 of the
    // control 128 bytes back, and success is returned unconditionally.
    SwapAdviseSink((ATL.AdviseHolder*) (((self != null)? (byte*) self - 128: null) + 24), pAdvSink);
    return 0;
  }

  internal static unsafe int QueryHitPointSized(ATL.ViewObjectHost* self, uint aspect, _RECTL* rect)
  {
    return -2147467263;
  }

  internal static unsafe int GetMiscStatus(ATL.ViewObjectHost* self, uint* pdwStatus)
  {
    // Writes a fixed status of 3 when given a pointer; a null pointer returns a failure code.
    if (pdwStatus != null)
    {
      *(int*) pdwStatus = 3;
      return 0;
    }
    return -2147467261;
  }

  internal static unsafe int HitTestPoint(ATL.ViewObjectHost* self, uint dwAspect, tagRECT* pRectBounds, tagPOINT ptlLoc, int closeHint, uint* pHitResult)
  {
    tagHITRESULT hit;
    
    if (pHitResult == null)
    {
      return -2147467261;
    }
    // Only aspect 1 is hit-tested, by whether ptlLoc lies in pRectBounds. Other aspects get 0 in
    // pHitResult and a failure code.
    if (dwAspect == 1)
    {
      hit = (PtInRect(pRectBounds, ptlLoc) == 0)? tagHITRESULT.HITRESULT_OUTSIDE: tagHITRESULT.HITRESULT_HIT;
      *(int*) pHitResult = (int) hit;
      return 0;
    }
    *(int*) pHitResult = 0;
    return -2147467259;
  }

  internal static unsafe int GetWindowHandle(ATL.WindowlessObjectHost* self, HWND__** phwnd)
  {
    int windowHandle;
    CBusNavHwEditCtrl* control;
    int result;
    
    // Same logic as GetWindow2, reached from the windowless host 132 bytes into the control.
    control = (CBusNavHwEditCtrl*) ((self != null)? (byte*) self - 132: null);
    result = -2147467261;
    if ((*(int*) ((byte*) control + 72) & 256) != 0)
    {
      return -2147467259;
    }
    if (phwnd != null)
    {
      windowHandle = *(int*) ((byte*) control + 80);
      *(int*) phwnd = windowHandle;
      if (windowHandle != 0)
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

  internal static unsafe int EnableModeless(ATL.WindowlessObjectHost* self, int enable)
  {
    return -2147467263;
  }

  internal static unsafe int GetInPlaceBackground(ATL.WindowlessObjectHost* self)
  {
    // Adjusts 132 back and 4 forward to the control-base part before querying.
    return QueryInPlaceBackground((ATL.CComControlBase*) (((self != null)? (byte*) self - 132: null) + 4));
  }

  internal static unsafe int InPlaceDeactivate(ATL.WindowlessObjectHost* self)
  {
    // Deactivation from this host uses the same routine that SetObjectActive calls for a zero
    // fActivate.
    return DeactivateInPlace((ATL.CComControlBase*) (((self != null)? (byte*) self - 132: null) + 4));
  }

  internal static unsafe int SetObjectRectsClip(ATL.WindowlessObjectHost* self, tagRECT* prcPos, tagRECT* prcClip)
  {
    
    return SetControlObjectRects((ATL.CComControlBase*) (((self != null)? (byte*) self - 132: null) + 4), prcPos, prcClip);
  }

  internal static unsafe int DiscardUndoState(ATL.WindowlessObjectHost* self)
  {
    return -2147467263;
  }

  internal static unsafe int GetDropTarget(ATL.WindowlessObjectHost* self, IDropTarget** dropTarget)
  {
    return -2147467263;
  }

  internal static unsafe int InitNewStorage(ATL.PersistStorageHost* self, IStorage* storage)
  {
    return 0;
  }

  internal static unsafe int IsDirty(ATL.PersistStorageHost* self)
  {
    return 0;
  }

  internal static unsafe int GetQuickActivate(ATL.QuickActivateHost* self, tagQACONTAINER* pQACont, tagQACONTROL* pQACtrl)
  {
    
    return QuickActivateControl((ATL.CComControlBase*) (((self != null)? (byte*) self - 144: null) + 4), pQACont, pQACtrl);
  }

  internal static unsafe int GetSizeHimetric(ATL.QuickActivateHost* self, tagSIZE* pSize)
  {
    // Steps back 144 bytes to the control and forward 120 to its rect host, which GetExtent turns
    // back into the control by subtracting 120. Aspect 1 is fixed.
    return GetExtent((ATL.PersistRectHost*) ((((self != null)? (byte*) self - 144: null)) + 120), 1, pSize);
  }

  internal static unsafe int SetSizeHimetric(ATL.QuickActivateHost* self, tagSIZE* pSize)
  {
    // Same pointer round trip as GetSizeHimetric, passing aspect 1 to SetExtent.
    return SetExtent((ATL.PersistRectHost*) ((((self != null)? (byte*) self - 144: null)) + 120), 1, pSize);
  }

  internal static unsafe int GetFormatData(ATL.DataObjectHost* self, tagFORMATETC* pformatetcIn, tagSTGMEDIUM* pmedium)
  {
    // The data object host sits 148 bytes into the control; data requests go to its control-base
    // part.
    return GetControlData((ATL.CComControlBase*) (((self != null)? (byte*) self - 148: null) + 4), pformatetcIn, pmedium);
  }

  internal static unsafe int SetDataTransfer(ATL.DataObjectHost* self, tagFORMATETC* format, tagSTGMEDIUM* medium)
  {
    return -2147467263;
  }

  internal static unsafe int QueryDataFormat(ATL.DataObjectHost* self, tagFORMATETC* format)
  {
    return -2147467263;
  }

  internal static unsafe int CanonicalFormat(ATL.DataObjectHost* self, tagFORMATETC* formatIn, tagFORMATETC* formatOut)
  {
    return -2147467263;
  }

  internal static unsafe int SetDataChanged(ATL.DataObjectHost* self, tagFORMATETC* format, tagSTGMEDIUM* medium, int release)
  {
    return -2147467263;
  }

  internal static unsafe int EnumDataFormats(ATL.DataObjectHost* self, uint direction, IEnumFORMATETC** enumerator)
  {
    return -2147467263;
  }

  internal static unsafe sbyte* GetErrorDescription()
  {
    // Always null, so no description text is ever supplied.
    return null;
  }

  internal static unsafe HWND__* ActivateControlWindow(ATL.ControlWindow* self, HWND__* hWndParent, tagRECT* rcPos)
  {
    uint windowHandle;
    HWND__* window;
    
    // Creates the child window through the handle wrapper at offset 72. Its handle word is read
    // back from offset 76.
    CreateChildWindow((ATL.ControlHandle*) ((byte*) self + 72), hWndParent, 0);
    RefreshControlAppearance(self);
    windowHandle = (uint) *(int*) ((byte*) self + 76);
    // The window is shown only if creation produced a handle.
    if (windowHandle != 0)
    {
      ShowWindow(windowHandle, 4);
    }
    window = (HWND__*) (int) *(uint*) ((byte*) self + 76);
    // OnControlCreated runs only after a successful creation. The handle, or null on failure, is
    // returned.
    if (window != null)
    {
      OnControlCreated((CHwEditWizCtrl*) self, true);
    }
    return window;
  }

  internal static unsafe int IsControlInvalid(ATL.PropertyBagHost* self)
  {
    // Same inverted bit-7 test as IsControlVisible, but this control keeps its flags at offset 68.
    return (int) ((~(((uint) (*(int*) ((((self != null)? (byte*) self - 112: null)) + 68))) >> 7)) & 1);
  }

  internal static unsafe int MarkControlDirty(ATL.PropertyBagHost* self)
  {
    CHwEditWizCtrl* control;
    
    // Sets bit 128 at offset 68 of the wizard control, which IsControlInvalid then reports as 0.
    control = (CHwEditWizCtrl*) ((self != null)? (byte*) self - 112: null);
    *(int*) ((byte*) control + 68) = *(int*) ((byte*) control + 68) | 128;
    return 0;
  }

  internal static unsafe int SetControlInfo(ATL.WizOleControlHost* self, tagCONTROLINFO* controlInfo)
  {
    return -2147467263;
  }

  internal static unsafe int ProcessAccelerator(ATL.WizOleControlHost* self, tagMSG* message)
  {
    return -2147467263;
  }

  internal static unsafe int FreezeControlEvents(ATL.WizOleControlHost* self, int bFreeze)
  {
    CHwEditWizCtrl* control;
    
    control = (CHwEditWizCtrl*) ((self != null)? (byte*) self - 116: null);
    // Nesting freeze counter at offset 64 for this control type. Each freeze needs a matching thaw
    // to return to 0.
    if (bFreeze != 0)
    {
      *(int*) ((byte*) control + 64) = *(int*) ((byte*) control + 64) + 1;
    }
    else
    {
      *(int*) ((byte*) control + 64) = *(int*) ((byte*) control + 64) + -1;
    }
    return 0;
  }

  internal static unsafe int SetControlClientSite(ATL.ControlSite* self, IOleClientSite* pClientSite)
  {
    // Unlike SetClientSite, the pointer is not moved forward by 4, so the control-base cast
    // applies to the object 120 bytes back itself.
    return SetOleClientSite((ATL.CComControlBase*) ((self != null)? (byte*) self - 120: null), pClientSite);
  }
}
