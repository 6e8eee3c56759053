/*
 * Reads and writes objects through fixed byte offsets to tear down linked node structures, build,
 * step and compare iterators, and run allocator and aux-block helpers. It also backs
 * interface-pointer wrappers, find and replace accessors that return fixed values, guarded
 * critical section deletion, mouse and graphic element handlers, text line buffers, file mode
 * lookup and print support. Iterators share one layout: a container word at offset 0 and a node
 * pointer at offset 4. The init helpers fill both words, and equality rejects an iterator whose
 * first word is still zero. Aux blocks made here hold a back pointer to their owner, which
 * GetAuxContainerBase reads out again.
 */
using System;
using System.Runtime.InteropServices;
using Syritia.ST.Graphic;

internal partial class Module1
{
    /// <summary>
    /// Releases _Rootnode and every node reached from it through the links at offsets 0 and 8,
    /// stopping at sentinels. Example: a chain of three ordinary nodes joined at offset 0 and
    /// ending in the sentinel, each with the sentinel at offset 8, takes three loop passes. Each
    /// recursive call returns at once because it is handed the sentinel. A sentinel passed as
    /// _Rootnode frees nothing.
    /// </summary>
    internal static unsafe void FreeNodeTree(std.go* self, std.hd._Node* _Rootnode)
    {
        std.hd._Node* node = _Rootnode;
        // The tree is freed by walking the link at offset 0 in a loop and recursing only into the
        // link at offset 8, so recursion depth follows that one branch. The byte at offset 33 is
        // nonzero on the nil sentinel, which is never freed here.
        if (*(sbyte*)((nint)_Rootnode + 33) == 0)
        {
            do
            {
                // Each node's offset-8 branch is fully released before the node itself, so no
                // freed node is ever read for its links.
                FreeNodeTree(self, (std.hd._Node*)*(int*)((nint)node + 8));
                // The next link is read before the delete below because the node's memory is
                // invalid afterwards.
                node = (std.hd._Node*)*(int*)node;
                // _Rootnode still points at the node just left, so this frees the current node
                // after its offset-8 subtree has been released.
                delete((void*)_Rootnode);
                // After this assignment both variables name the next node, so the loop test
                // decides whether that node is deleted on the next pass or left alone as the
                // sentinel.
                _Rootnode = node;
            } while (*(sbyte*)((nint)node + 33) == 0);
        }
    }
    /// <summary>
    /// Unlike the rightmost and root forms, no offset is added to the head pointer, so a write
    /// through the result replaces the word at the head's start.
    /// </summary>
    internal static unsafe std.hd._Node** LeftmostNodeRef(std.go* self)
    {
        // Offset 24 holds the head pointer. The leftmost node is found at head plus 0, the
        // rightmost at head plus 8 and the root at head plus 4.
        return (std.hd._Node**)*(int*)((nint)self + 24);
    }
    /// <summary>
    /// Returns a slot address rather than a node, so callers can update the rightmost link in
    /// place. The head pointer at offset 24 of self must already be set.
    /// </summary>
    internal static unsafe std.hd._Node** RightmostNodeRef(std.go* self)
    {
        return (std.hd._Node**)(*(int*)((nint)self + 24) + 8);
    }
    /// <summary>
    /// Same pattern as the rightmost form, four bytes into the head instead of eight.
    /// </summary>
    internal static unsafe std.hd._Node** RootNodeRef(std.go* self)
    {
        return (std.hd._Node**)(*(int*)((nint)self + 24) + 4);
    }
    /// <summary>
    /// No conversion happens: the caller reads the first four bytes of _Val as an unsigned value,
    /// and writes through the result change _Val itself.
    /// </summary>
    internal static unsafe uint* AsUnsignedPtr(std.gx* _Val)
    {
        return (uint*)_Val;
    }
    /// <summary>
    /// The block whose address is held in self's first word is deleted, and that address must not
    /// be used afterward by any holder of self.
    /// </summary>
    internal static unsafe void FreeHandle(std.hw* self)
    {
        delete((void*)*(int*)self);
    }
    internal static unsafe Cursor* ReturnSelfHo(Cursor* self)
    {
        return self;
    }
    /// <summary>
    /// Strict unsigned ordering: 3 against 5 gives true, 5 against 5 gives false, and 0xFFFFFFFF
    /// sorts after every smaller value because no sign is involved. The result is marshaled as one
    /// byte.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool IsLessThan(std.UintLess* self, uint* _Left, uint* _Right)
    {
        return *_Left < *_Right;
    }
    /// <summary>
    /// Clears the container word, stores _Pnode at offset 4, then binds by copying the first word
    /// of _Plist. Example: when that first word is 0, the iterator stays unbound, and a later
    /// EqualTreeConstIterators on it runs the invalid parameter handler.
    /// </summary>
    internal static unsafe std.gn.iterator* InitTreeIterator(std.gn.iterator* self, std.hc._Node* _Pnode, std.gn* _Plist)
    {
        *(int*)self = 0;
        *(std.hc._Node**)((nint)self + 4) = _Pnode;
        // A null _Plist goes to the invalid parameter handler. If that handler returns, the next
        // line still reads through _Plist.
        if (_Plist == null)
        {
            _invalid_parameter_noinfo();
        }
        *(int*)self = *(int*)_Plist;
        return self;
    }
    internal static unsafe std.gn.iterator* AdvanceTreeIterator(std.gn.iterator* self)
    {
        // The const cast works because InitTreeIterator and InitTreeConstIterator fill both
        // iterator forms with the same two words, so whatever cfp changes lands in this iterator.
        // Returning self lets the step be chained.
        cfp((std.gn.const_iterator*)self);
        return self;
    }
    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool EqualTreeConstIterators(std.gn.const_iterator* self, std.gn.const_iterator* _Right)
    {
        // Only self's container word is tested for zero, and _Right's word is checked only by
        // matching it. Example: self bound to 0x10 and _Right unbound at 0 fails the match test,
        // while both bound to 0x10 at the same node return true.
        uint container = *(uint*)self;
        int hasContainer;
        if (container == 0)
        {
            hasContainer = 0;
        }
        else
        {
            hasContainer = 1;
        }
        // Both iterators must be bound to a container, and to the same one. Otherwise the invalid
        // parameter handler runs before the node comparison.
        if ((byte)hasContainer == 0 || (int)container != *(int*)_Right)
        {
            _invalid_parameter_noinfo();
        }
        // Equality rests on the node pointer at offset 4 alone. Two iterators at the same node in
        // the same container compare equal.
        return *(int*)((nint)self + 4) == *(int*)((nint)_Right + 4);
    }
    /// <summary>
    /// Returns the node word as stored, even for an iterator whose container word is zero.
    /// </summary>
    internal static unsafe std.hc._Node* GetTreeConstIteratorNode(std.gn.const_iterator* self)
    {
        return *(std.hc._Node**)((nint)self + 4);
    }
    /// <summary>
    /// Same three steps as InitTreeIterator, for list nodes: clear, store the node, bind to the
    /// first word of _Plist, with the same handler call on a null _Plist.
    /// </summary>
    internal static unsafe std.go.iterator* InitListIterator(std.go.iterator* self, std.hd._Node* _Pnode, std.go* _Plist)
    {
        *(int*)self = 0;
        *(std.hd._Node**)((nint)self + 4) = _Pnode;
        if (_Plist == null)
        {
            _invalid_parameter_noinfo();
        }
        *(int*)self = *(int*)_Plist;
        return self;
    }
    internal static unsafe std.go.iterator* AdvanceListIterator(std.go.iterator* self)
    {
        // Forward and backward steps go through different helpers, cfr here and cfq in
        // RetreatListIterator, each given this iterator reinterpreted as const.
        cfr((std.go.const_iterator*)self);
        return self;
    }
    internal static unsafe std.go.iterator* RetreatListIterator(std.go.iterator* self)
    {
        cfq((std.go.const_iterator*)self);
        return self;
    }
    /// <summary>
    /// Same binding test and node comparison as the tree form, applied to list iterators.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool EqualListConstIterators(std.go.const_iterator* self, std.go.const_iterator* _Right)
    {
        uint container = *(uint*)self;
        int hasContainer;
        if (container == 0)
        {
            hasContainer = 0;
        }
        else
        {
            hasContainer = 1;
        }
        if ((byte)hasContainer == 0 || (int)container != *(int*)_Right)
        {
            _invalid_parameter_noinfo();
        }
        return *(int*)((nint)self + 4) == *(int*)((nint)_Right + 4);
    }
    internal static unsafe std.hd._Node* GetListConstIteratorNode(std.go.const_iterator* self)
    {
        return *(std.hd._Node**)((nint)self + 4);
    }
    /// <summary>
    /// Returns the address of the byte at offset 32, so callers can test or set it in place.
    /// </summary>
    internal static unsafe sbyte* GetTreeNodeIsNil(std.hc._Node* _Pnode)
    {
        return (sbyte*)((nint)_Pnode + 32);
    }
    /// <summary>
    /// Address of the link four bytes into the node, so writing through it relinks the node.
    /// </summary>
    internal static unsafe std.hc._Node** GetTreeNodeLeftLink(std.hc._Node* _Pnode)
    {
        return (std.hc._Node**)((nint)_Pnode + 4);
    }
    /// <summary>
    /// The result points 16 bytes into the node, so it stays usable only while the node is
    /// allocated.
    /// </summary>
    internal static unsafe std.gv* GetTreeNodeValue(std.hc._Node* _Pnode)
    {
        return (std.gv*)((nint)_Pnode + 16);
    }
    /// <summary>
    /// Fixed at 268435455, which is 2 to the 28th minus 1. GetListMaxSize and both
    /// GetAllocatorMaxSize overloads report the same limit, and self does not affect it.
    /// </summary>
    internal static unsafe uint GetTreeMaxSize(std.gn* self)
    {
        return 268435455;
    }
    /// <summary>
    /// Nothing is taken from other. The result is self, so chained assignments still yield the
    /// left-hand object.
    /// </summary>
    [System.Runtime.CompilerServices.SpecialName]
    internal static unsafe Pair* AssignAllocator(Pair* self, Pair* other)
    {
        return self;
    }
    /// <summary>
    /// One delete releases the whole block, whatever count says.
    /// </summary>
    internal static unsafe void DeallocateTreeNode(std.TreeNodeAllocator* self, std.hc._Node* _Ptr, uint count)
    {
        delete((void*)_Ptr);
    }
    /// <summary>
    /// Destroying an element runs no code. The node's memory is released only by
    /// DeallocateTreeNode.
    /// </summary>
    internal static unsafe void DestroyTreeNode(std.TreeNodeAllocator* self, std.hc._Node* _Ptr)
    {
    }
    internal static unsafe void DestroyTreeNodePtr(std.TreeNodePointerAllocator* self, std.hc._Node** _Ptr)
    {
    }
    internal static unsafe sbyte* GetListNodeIsNil(std.hd._Node* _Pnode)
    {
        return (sbyte*)((nint)_Pnode + 32);
    }
    /// <summary>
    /// Left link at offset 4 and value at offset 16, the same offsets the tree node accessors use.
    /// </summary>
    internal static unsafe std.hd._Node** GetListNodeLeftLink(std.hd._Node* _Pnode)
    {
        return (std.hd._Node**)((nint)_Pnode + 4);
    }
    internal static unsafe std.gx* GetListNodeValue(std.hd._Node* _Pnode)
    {
        return (std.gx*)((nint)_Pnode + 16);
    }
    internal static unsafe uint GetListMaxSize(std.go* self)
    {
        return 268435455;
    }
    /// <summary>
    /// Same as the Pair overload: it returns self and copies nothing.
    /// </summary>
    [System.Runtime.CompilerServices.SpecialName]
    internal static unsafe Cursor* AssignAllocator(Cursor* self, Cursor* other)
    {
        return self;
    }
    /// <summary>
    /// Same single delete as DeallocateTreeNode.
    /// </summary>
    internal static unsafe void DeallocateListNode(std.ListNodeAllocator* self, std.hd._Node* _Ptr, uint count)
    {
        delete((void*)_Ptr);
    }
    internal static unsafe void DestroyListNode(std.ListNodeAllocator* self, std.hd._Node* _Ptr)
    {
    }
    internal static unsafe void DestroyListNodePtr(std.ListNodePointerAllocator* self, std.hd._Node** _Ptr)
    {
    }
    /// <summary>
    /// Const form of InitTreeIterator with identical steps, so a const and a non-const iterator
    /// built from the same node and container hold the same two words.
    /// </summary>
    internal static unsafe std.gn.const_iterator* InitTreeConstIterator(std.gn.const_iterator* self, std.hc._Node* _Pnode, std.gn* _Plist)
    {
        *(int*)self = 0;
        *(std.hc._Node**)((nint)self + 4) = _Pnode;
        if (_Plist == null)
        {
            _invalid_parameter_noinfo();
        }
        *(int*)self = *(int*)_Plist;
        return self;
    }
    internal static unsafe std.gn.const_iterator* AdvanceTreeConstIterator(std.gn.const_iterator* self)
    {
        cfp(self);
        return self;
    }
    internal static unsafe std.go.const_iterator* InitListConstIterator(std.go.const_iterator* self, std.hd._Node* _Pnode, std.go* _Plist)
    {
        *(int*)self = 0;
        *(std.hd._Node**)((nint)self + 4) = _Pnode;
        if (_Plist == null)
        {
            _invalid_parameter_noinfo();
        }
        *(int*)self = *(int*)_Plist;
        return self;
    }
    /// <summary>
    /// Steps with cfr, while RetreatListConstIterator uses cfq, matching the non-const pair.
    /// </summary>
    internal static unsafe std.go.const_iterator* AdvanceListConstIterator(std.go.const_iterator* self)
    {
        cfr(self);
        return self;
    }
    internal static unsafe std.go.const_iterator* RetreatListConstIterator(std.go.const_iterator* self)
    {
        cfq(self);
        return self;
    }
    /// <summary>
    /// Only the first word is zeroed, and the bytes after it keep their old values. The same holds
    /// for the three Clear helpers that follow.
    /// </summary>
    internal static unsafe std.ib* ClearIb(std.ib* self)
    {
        *(int*)self = 0;
        return self;
    }
    internal static unsafe std.ic* ClearIc(std.ic* self)
    {
        *(int*)self = 0;
        return self;
    }
    internal static unsafe std.ie* ClearIe(std.ie* self)
    {
        *(int*)self = 0;
        return self;
    }
    internal static unsafe std.ig* ClearIg(std.ig* self)
    {
        *(int*)self = 0;
        return self;
    }
    internal static unsafe uint GetAllocatorMaxSize(Pair* self)
    {
        return 268435455;
    }
    internal static unsafe uint GetAllocatorMaxSize(Cursor* self)
    {
        return 268435455;
    }
    /// <summary>
    /// Stores in self's first word a new 4-byte block that points back at self. Example: after the
    /// call, GetAuxContainerBase on that block returns self.
    /// </summary>
    internal static unsafe std.hc* AllocateTreeAux(std.hc* self, std.gq* _Parg, Pair* _Al)
    {
        // The 4-byte block holds a single back pointer to self.
        void* memory = @new(4);
        std._Aux_cont* auxContainer;
        // @new may return null, and self's first word then becomes null rather than being left
        // unset, so callers can test it.
        if (memory != null)
        {
            *(void**)memory = self;
            auxContainer = (std._Aux_cont*)memory;
        }
        else
        {
            auxContainer = null;
        }
        *(std._Aux_cont**)self = auxContainer;
        return self;
    }
    /// <summary>
    /// A null _Ptr makes the call a no-op. Otherwise _Val must be readable, because it is
    /// dereferenced.
    /// </summary>
    internal static unsafe void AssignTreeNodePtrIfSet(std.TreeNodePointerAllocator* self, std.hc._Node** _Ptr, std.hc._Node** _Val)
    {
        if (_Ptr != null)
        {
            *_Ptr = *_Val;
        }
    }
    /// <summary>
    /// Same back-pointer block as AllocateTreeAux, for the list owner.
    /// </summary>
    internal static unsafe std.hd* AllocateListAux(std.hd* self, std.UintLess* _Parg, Cursor* _Al)
    {
        void* memory = @new(4);
        std._Aux_cont* auxContainer;
        if (memory != null)
        {
            *(void**)memory = self;
            auxContainer = (std._Aux_cont*)memory;
        }
        else
        {
            auxContainer = null;
        }
        *(std._Aux_cont**)self = auxContainer;
        return self;
    }
    internal static unsafe void AssignListNodePtrIfSet(std.ListNodePointerAllocator* self, std.hd._Node** _Ptr, std.hd._Node** _Val)
    {
        if (_Ptr != null)
        {
            *_Ptr = *_Val;
        }
    }
    /// <summary>
    /// Pre-increment uses cge, a different helper from the cfp step in AdvanceTreeConstIterator.
    /// </summary>
    internal static unsafe std.gn.const_iterator* PreIncTreeConstIterator(std.gn.const_iterator* self)
    {
        cge(self);
        return self;
    }
    /// <summary>
    /// Same back-pointer pattern, with the argument after self taken by value. AllocateHfAux,
    /// AllocateHnAux and AllocateHwAux repeat it for their own owner types.
    /// </summary>
    internal static unsafe std.he* AllocateHeAux(std.he* self, std.gq _Parg, Pair* _Al)
    {
        void* memory = @new(4);
        std._Aux_cont* auxContainer;
        if (memory != null)
        {
            *(void**)memory = self;
            auxContainer = (std._Aux_cont*)memory;
        }
        else
        {
            auxContainer = null;
        }
        *(std._Aux_cont**)self = auxContainer;
        return self;
    }
    internal static unsafe std.hf* AllocateHfAux(std.hf* self, std.UintLess _Parg, Cursor* _Al)
    {
        void* memory = @new(4);
        std._Aux_cont* auxContainer;
        if (memory != null)
        {
            *(void**)memory = self;
            auxContainer = (std._Aux_cont*)memory;
        }
        else
        {
            auxContainer = null;
        }
        *(std._Aux_cont**)self = auxContainer;
        return self;
    }
    internal static unsafe std.hn* AllocateHnAux(std.hn* self, Pair* _Al)
    {
        void* memory = @new(4);
        std._Aux_cont* auxContainer;
        if (memory != null)
        {
            *(void**)memory = self;
            auxContainer = (std._Aux_cont*)memory;
        }
        else
        {
            auxContainer = null;
        }
        *(std._Aux_cont**)self = auxContainer;
        return self;
    }
    internal static unsafe std.hw* AllocateHwAux(std.hw* self, Cursor* _Al)
    {
        void* memory = @new(4);
        std._Aux_cont* auxContainer;
        if (memory != null)
        {
            *(void**)memory = self;
            auxContainer = (std._Aux_cont*)memory;
        }
        else
        {
            auxContainer = null;
        }
        *(std._Aux_cont**)self = auxContainer;
        return self;
    }
    internal static unsafe void NoopDestroyTreeNode(std.hc._Node* _Ptr)
    {
    }
    internal static unsafe void NoopDestroyTreeNodeRef(std.hc._Node** _Ptr)
    {
    }
    internal static unsafe void NoopDestroyListNode(std.hd._Node* _Ptr)
    {
    }
    internal static unsafe void NoopDestroyListNodeRef(std.hd._Node** _Ptr)
    {
    }
    /// <summary>
    /// Example: a left byte of 3 and a right byte of 7 end as 7 and 3.
    /// </summary>
    internal static unsafe void SwapBytes(sbyte* _Left, sbyte* _Right)
    {
        // When both pointers address the same byte, the swap is skipped, so the value is
        // unchanged.
        if (_Left != _Right)
        {
            sbyte _Tmp = *_Left;
            *_Left = *_Right;
            *_Right = _Tmp;
        }
    }
    /// <summary>
    /// Construction from source copies nothing and returns self as is. The other allocator init
    /// helpers below behave the same way.
    /// </summary>
    internal static unsafe std.TreeNodePointerAllocator* InitTreeNodePointerAllocator(std.TreeNodePointerAllocator* self, Pair* source)
    {
        return self;
    }
    internal static unsafe std.ListNodePointerAllocator* InitListNodePointerAllocator(std.ListNodePointerAllocator* self, Cursor* source)
    {
        return self;
    }
    internal static unsafe std.TreeNodeAllocator* InitTreeNodeAllocator(std.TreeNodeAllocator* self, Pair* source)
    {
        return self;
    }
    /// <summary>
    /// Same null-guarded store as AssignTreeNodePtrIfSet, without the allocator argument.
    /// </summary>
    internal static unsafe void AssignTreeNodePtr(std.hc._Node** _Ptr, std.hc._Node** _Val)
    {
        if (_Ptr != null)
        {
            *_Ptr = *_Val;
        }
    }
    internal static unsafe std.ListNodeAllocator* InitListNodeAllocator(std.ListNodeAllocator* self, Cursor* source)
    {
        return self;
    }
    /// <summary>
    /// List counterpart of AssignTreeNodePtr, with the same null guard on _Ptr.
    /// </summary>
    internal static unsafe void AssignListNodePtr(std.hd._Node** _Ptr, std.hd._Node** _Val)
    {
        if (_Ptr != null)
        {
            *_Ptr = *_Val;
        }
    }
    /// <summary>
    /// Both overloads return self whatever source is.
    /// </summary>
    internal static unsafe std.bx* ReturnSelfBx(std.bx* self, Pair* source)
    {
        return self;
    }
    internal static unsafe std.bx* ReturnSelfBxAlt(std.bx* self, Cursor* source)
    {
        return self;
    }
    /// <summary>
    /// After this call, IsIteratorNull reports false for self.
    /// </summary>
    internal static unsafe std._Iterator_base_aux* ClearIteratorBase(std._Iterator_base_aux* self)
    {
        *(int*)self = 0;
        return self;
    }
    /// <summary>
    /// Copies the word held at the start of _Pcont, not the address of _Pcont, just as the iterator
    /// init helpers bind to a container.
    /// </summary>
    internal static unsafe void SetIteratorContainer(std._Iterator_base_aux* self, std._Container_base_aux* _Pcont)
    {
        *(int*)self = *(int*)_Pcont;
    }
    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool EqualIteratorBase(std._Iterator_base_aux* self, std._Iterator_base_aux* _Other)
    {
        // Compares the container words only, not the positions.
        return *(nint**)self == *(nint**)_Other;
    }
    /// <summary>
    /// For a block made by one of the aux allocation helpers above, this returns the owner that was
    /// passed as self there.
    /// </summary>
    internal static unsafe std._Container_base_aux* GetAuxContainerBase(std._Aux_cont* self)
    {
        return *(std._Container_base_aux**)self;
    }
    /// <summary>
    /// Returns true for a bound iterator, and false once ClearIteratorBase has zeroed its first
    /// word.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool IsIteratorNull(std._Iterator_base_aux* self)
    {
        int hasContainer;
        // A nonzero first word means the iterator is attached to a container.
        if (*(int*)self == 0)
        {
            hasContainer = 0;
        }
        else
        {
            hasContainer = 1;
        }
        return hasContainer != 0;
    }
    /// <summary>
    /// The message is obtained by handing djf the object that starts 12 bytes into the error.
    /// </summary>
    internal static unsafe sbyte* GetLogicErrorMessage(std.logic_error* self)
    {
        return djf((StdStreamBuffer*)((nint)self + 12));
    }
    /// <summary>
    /// nNull has no effect, and the first word is zeroed for any value passed. The same holds for
    /// ClearIm and the two wrapper Init helpers.
    /// </summary>
    internal static unsafe ATL.il* ClearIl(ATL.il* self, int nNull)
    {
        *(int*)self = 0;
        return self;
    }
    /// <summary>
    /// Reinterprets the wrapper as the address of its interface slot, so writing through the result
    /// replaces the held pointer.
    /// </summary>
    internal static unsafe IBusNavProp** AsBusNavPropPtr(ATL.BusNavPropPtr* self)
    {
        return (IBusNavProp**)self;
    }
    /// <summary>
    /// Returns the held pointer itself, and this code makes no reference count change.
    /// </summary>
    internal static unsafe ATL.BusNavPropRef* GetBusNavPropPointer(ATL.BusNavPropPtr* self)
    {
        return *(ATL.BusNavPropRef**)self;
    }
    /// <summary>
    /// True when the held pointer differs from pT. An empty wrapper checked against a null pT gives
    /// false.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool IsNotBusNavProp(ATL.BusNavPropPtr* self, IBusNavProp* pT)
    {
        return *(int*)self != (nint)pT;
    }
    internal static unsafe ATL.im* ClearIm(ATL.im* self, int nNull)
    {
        *(int*)self = 0;
        return self;
    }
    /// <summary>
    /// The TTIO helpers here and below mirror the BusNavProp forms slot for slot.
    /// </summary>
    internal static unsafe IBusNavTTIO** AsBusNavTTIOPtr(ATL.BusNavTTIOPtr* self)
    {
        return (IBusNavTTIO**)self;
    }
    internal static unsafe ATL.BusNavTTIORef* GetBusNavTTIOPointer(ATL.BusNavTTIOPtr* self)
    {
        return *(ATL.BusNavTTIORef**)self;
    }
    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool IsNotBusNavTTIO(ATL.BusNavTTIOPtr* self, IBusNavTTIO* pT)
    {
        return *(int*)self != (nint)pT;
    }
    /// <summary>
    /// After this call, IsBusNavProp with a null pT returns true.
    /// </summary>
    internal static unsafe ATL.BusNavPropPtr* InitBusNavPropPtr(ATL.BusNavPropPtr* self, int nNull)
    {
        *(int*)self = 0;
        return self;
    }
    /// <summary>
    /// Always the opposite of IsNotBusNavProp for the same arguments.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool IsBusNavProp(ATL.BusNavPropPtr* self, IBusNavProp* pT)
    {
        return *(int*)self == (nint)pT;
    }
    internal static unsafe ATL.BusNavTTIOPtr* InitBusNavTTIOPtr(ATL.BusNavTTIOPtr* self, int nNull)
    {
        *(int*)self = 0;
        return self;
    }
    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool IsBusNavTTIO(ATL.BusNavTTIOPtr* self, IBusNavTTIO* pT)
    {
        return *(int*)self == (nint)pT;
    }
    /// <summary>
    /// Forwards to AfxGetStringManager, and nothing is cached here.
    /// </summary>
    internal static unsafe ATL.IAtlStringMgr* GetStringManager()
    {
        return AfxGetStringManager();
    }
    /// <summary>
    /// Constant 3, independent of any state.
    /// </summary>
    internal static uint GetVersionNumber()
    {
        return 3;
    }
    internal static unsafe ISupportErrorInfo* ReturnSelfSupportErrorInfo(ISupportErrorInfo* self)
    {
        return self;
    }
    internal static unsafe ILocalFind* ReturnSelfLocalFind(ILocalFind* self)
    {
        return self;
    }
    /// <summary>
    /// The window is kept as a full pointer-width value at offset 64.
    /// </summary>
    internal static unsafe void SetFindWindow(CGeLocalFind* self, GeWindow* window)
    {
        *(nint*)((nint)self + 64) = (nint)window;
    }
    internal static unsafe int FindNext(CGeLocalFind* self, int bReplace)
    {
        // Always returns 1 and performs no search.
        return 1;
    }
    /// <summary>
    /// Like FindNext, it returns 1 without touching any text.
    /// </summary>
    internal static unsafe int ReplaceOne(CGeLocalFind* self, int bReplace)
    {
        return 1;
    }
    /// <summary>
    /// Always 0, whatever calls came before.
    /// </summary>
    internal static unsafe int GetLastFindResult(CGeLocalFind* self)
    {
        return 0;
    }
    /// <summary>
    /// Converts the find text at offset 36 to a new BSTR. Under the usual COM rule the caller owns
    /// it and releases it with SysFreeString. The 0 returned is S_OK.
    /// </summary>
    internal static unsafe int GetFindText(CGeLocalFind* self, char** pVal)
    {
        *pVal = SysAllocString(T2BSTR(dig((AtlFileHandle*)((nint)self + 36))));
        return 0;
    }
    internal static unsafe int SetFindText(CGeLocalFind* self, char* newVal)
    {
        // Returns 1, which is S_FALSE, without storing newVal.
        return 1;
    }
    /// <summary>
    /// Same as GetFindText, but the source text is at offset 40.
    /// </summary>
    internal static unsafe int GetReplaceText(CGeLocalFind* self, char** pVal)
    {
        *pVal = SysAllocString(T2BSTR(dig((AtlFileHandle*)((nint)self + 40))));
        return 0;
    }
    internal static unsafe int SetReplaceText(CGeLocalFind* self, char* newVal)
    {
        return 1;
    }
    /// <summary>
    /// Match case is always reported as on, and SetMatchCase stores nothing.
    /// </summary>
    internal static unsafe int GetMatchCase(CGeLocalFind* self, int* pVal)
    {
        *(int*)pVal = 1;
        return 0;
    }
    /// <summary>
    /// The setters in this group return 1, which is S_FALSE, and change nothing.
    /// </summary>
    internal static unsafe int SetMatchCase(CGeLocalFind* self, int newVal)
    {
        return 1;
    }
    internal static unsafe int GetWholeWord(CGeLocalFind* self, int* pVal)
    {
        *(int*)pVal = 1;
        return 0;
    }
    internal static unsafe int SetWholeWord(CGeLocalFind* self, int newVal)
    {
        return 1;
    }
    /// <summary>
    /// Search up and search down are both reported as 0, so neither direction reads as set.
    /// </summary>
    internal static unsafe int GetSearchUp(CGeLocalFind* self, int* pVal)
    {
        *(int*)pVal = 0;
        return 0;
    }
    internal static unsafe int GetReplaceAll(CGeLocalFind* self, int* pVal)
    {
        *(int*)pVal = 0;
        return 0;
    }
    internal static unsafe int GetSearchDown(CGeLocalFind* self, int* pVal)
    {
        *(int*)pVal = 0;
        return 0;
    }
    internal static unsafe int SetSearchDown(CGeLocalFind* self, int newVal)
    {
        return 1;
    }
    /// <summary>
    /// The three Can helpers report 1 whatever the current text.
    /// </summary>
    internal static unsafe int CanFindNext(CGeLocalFind* self)
    {
        return 1;
    }
    internal static unsafe int CanReplace(CGeLocalFind* self)
    {
        return 1;
    }
    internal static unsafe int CanReplaceAll(CGeLocalFind* self)
    {
        return 1;
    }
    internal static unsafe void DeleteAutoCriticalSection(ATL.iu* self)
    {
        ATL.CComAutoDeleteCriticalSection* initialized;
        // The section starts 4 bytes into self, so the flag tested below sits at self plus 28.
        ATL.CComAutoDeleteCriticalSection* section = (ATL.CComAutoDeleteCriticalSection*)((nint)self + 4);
        initialized = (ATL.CComAutoDeleteCriticalSection*)((nint)section + 24);
        // The flag at offset 24 marks the section as initialized. It is cleared before
        // DeleteCriticalSection, so a second call skips the delete rather than deleting twice.
        if (*(byte*)initialized != 0)
        {
            *(sbyte*)initialized = 0;
            DeleteCriticalSection((_RTL_CRITICAL_SECTION*)section);
        }
    }
    internal static unsafe void NoopCriticalSection(ATL.CComCriticalSection* self)
    {
    }
    internal static unsafe int DeleteCriticalSectionRaw(ATL.CComCriticalSection* self)
    {
        // The delete here is unconditional and no flag is touched. The caller must ensure the
        // section was initialized and is deleted only once.
        DeleteCriticalSection((_RTL_CRITICAL_SECTION*)self);
        return 0;
    }
    internal static unsafe void DeleteSafeCriticalSection(ATL.CComSafeDeleteCriticalSection* self)
    {
        ATL.CComSafeDeleteCriticalSection* initialized = (ATL.CComSafeDeleteCriticalSection*)((nint)self + 24);
        // Same guard as the auto-delete form: the flag byte at offset 24 must be nonzero, and it
        // is reset before deletion.
        if (*(byte*)initialized != 0)
        {
            *(sbyte*)initialized = 0;
            DeleteCriticalSection((_RTL_CRITICAL_SECTION*)self);
        }
    }
    /// <summary>
    /// Same guard as DeleteSafeCriticalSection, with the flag 24 bytes into the section passed in
    /// directly.
    /// </summary>
    internal static unsafe void DeleteAutoCriticalSectionRaw(ATL.CComAutoDeleteCriticalSection* self)
    {
        ATL.CComAutoDeleteCriticalSection* initialized = (ATL.CComAutoDeleteCriticalSection*)((nint)self + 24);
        if (*(byte*)initialized != 0)
        {
            *(sbyte*)initialized = 0;
            DeleteCriticalSection((_RTL_CRITICAL_SECTION*)self);
        }
    }
    internal static unsafe ATL._ATL_SAFE_ALLOCA_IMPL.ef* ClearSafeAllocaImpl(ATL._ATL_SAFE_ALLOCA_IMPL.ef* self)
    {
        *(int*)self = 0;
        return self;
    }
    /// <summary>
    /// p must come from the C runtime allocator. Under the C standard, free with a null pointer
    /// does nothing.
    /// </summary>
    internal static unsafe void FreeMemory(void* p)
    {
        free(p);
    }
    internal static unsafe void OnLButtonDown(GeWindow* self, uint nFlags, CPoint point)
    {
        // Every mouse handler forwards to the same call, and the flags and point are ignored.
        djv((Window*)self);
    }
    internal static unsafe void OnLButtonUp(GeWindow* self, uint nFlags, CPoint point)
    {
        djv((Window*)self);
    }
    internal static unsafe void OnMouseMove(GeWindow* self, uint nFlags, CPoint point)
    {
        djv((Window*)self);
    }
    internal static unsafe void OnRButtonDown(GeWindow* self, uint nFlags, CPoint point)
    {
        djv((Window*)self);
    }
    internal static unsafe void OnRButtonUp(GeWindow* self, uint nFlags, CPoint point)
    {
        djv((Window*)self);
    }
    internal static unsafe void OnLButtonDblClk(GeWindow* self, uint nFlags, CPoint point)
    {
        djv((Window*)self);
    }
    internal static unsafe void OnRButtonDblClk(GeWindow* self, uint nFlags, CPoint point)
    {
        djv((Window*)self);
    }
    /// <summary>
    /// The Window forms pass self straight to djv with no cast, and like the GeWindow forms they
    /// ignore flags and point.
    /// </summary>
    internal static unsafe void OnLButtonDownWindow(Window* self, uint nFlags, CPoint point)
    {
        djv(self);
    }
    internal static unsafe void OnLButtonUpWindow(Window* self, uint nFlags, CPoint point)
    {
        djv(self);
    }
    internal static unsafe void OnMouseMoveWindow(Window* self, uint nFlags, CPoint point)
    {
        djv(self);
    }
    internal static unsafe void OnRButtonDownWindow(Window* self, uint nFlags, CPoint point)
    {
        djv(self);
    }
    internal static unsafe void OnRButtonUpWindow(Window* self, uint nFlags, CPoint point)
    {
        djv(self);
    }
    internal static unsafe void OnLButtonDblClkWindow(Window* self, uint nFlags, CPoint point)
    {
        djv(self);
    }
    internal static unsafe void OnRButtonDblClkWindow(Window* self, uint nFlags, CPoint point)
    {
        djv(self);
    }
    /// <summary>
    /// Forwards to dkd, treating the block as a GdBlock.
    /// </summary>
    internal static unsafe void ReleaseBlock(GeBlock* self)
    {
        dkd((GdBlock*)self);
    }
    internal static unsafe void NoopBlockData(GeBlock* self, void* pDat)
    {
    }
    internal static unsafe byte GetBlockHitTest(GeBlock* self, Window* parent, GeWindow* view)
    {
        // The block, fp, line and text line hit tests all return the same fixed byte, whatever the
        // parent and view.
        return 253;
    }
    internal static unsafe void NoopFpData(GeFp* self, void* pDat)
    {
    }
    internal static unsafe byte GetFpHitTest(GeFp* self, Window* parent, GeWindow* view)
    {
        return 253;
    }
    /// <summary>
    /// Returns 0 without reading or writing text, as do the block, line and text line text getters.
    /// </summary>
    internal static unsafe byte GetFpText(FpData* self, sbyte* text)
    {
        return 0;
    }
    /// <summary>
    /// The Gd hit tests and draw calls for fp, block, line and text line all return 0 regardless of
    /// window, point, device context or view.
    /// </summary>
    internal static unsafe byte FpHitTest(FpData* self, UiWindow* window, UiPoint point)
    {
        return 0;
    }
    internal static unsafe byte DrawFp(FpData* self, DeviceContext* dc, GeWindow* view)
    {
        return 0;
    }
    internal static unsafe byte GetBlockText(GdBlock* self, sbyte* text)
    {
        return 0;
    }
    internal static unsafe byte BlockHitTest(GdBlock* self, UiWindow* window, UiPoint point)
    {
        return 0;
    }
    /// <summary>
    /// Empty, so width and height are not kept.
    /// </summary>
    internal static unsafe void SetObjectSize(GdObject* self, int width, int height)
    {
    }
    internal static unsafe byte DrawBlock(GdBlock* self, DeviceContext* dc, GeWindow* view)
    {
        return 0;
    }
    /// <summary>
    /// Every GeLine gets the same start values, whatever pDat holds.
    /// </summary>
    internal static unsafe void InitLine(GeLine* self, void* pDat)
    {
        GeLine* secondPoint;
        // The first point at offset 36 is set to (0,0) and the second at offset 44 to (1,0). The
        // two points always differ, so the line never starts out degenerate.
        GeLine* firstPoint = (GeLine*)((nint)self + 36);
        *dka((UiPoint*)firstPoint) = 0;
        *djy((UiPoint*)firstPoint) = 0;
        secondPoint = (GeLine*)((nint)self + 44);
        *dka((UiPoint*)secondPoint) = 1;
        *djy((UiPoint*)secondPoint) = 0;
        *(int*)((nint)self + 216) = 0;
    }
    internal static unsafe byte GetLineHitTest(GeLine* self, Window* parent, GeWindow* view)
    {
        return 253;
    }
    internal static unsafe byte GetLineText(GdLine* self, sbyte* text)
    {
        return 0;
    }
    internal static unsafe byte LineHitTest(GdLine* self, UiWindow* window, UiPoint point)
    {
        return 0;
    }
    internal static unsafe byte DrawLine(GdLine* self, DeviceContext* dc, GeWindow* view)
    {
        return 0;
    }
    /// <summary>
    /// The buffer runs from offset 228 to the terminator at 429, so at most 201 characters are
    /// kept. A 300-character text keeps its first 201, while a 5-character text is copied with its
    /// zero and strncpy pads the rest with zeros.
    /// </summary>
    internal static unsafe byte SetTextLineText(GeTextLine* self, sbyte* text)
    {
        // Only line types 4 and 8 take text. Any other type leaves the buffer unchanged and still
        // returns 0.
        int lineType = *(int*)((nint)self + 216);
        if (lineType == 4 || lineType == 8)
        {
            // strncpy writes no terminator when the source is 201 bytes or longer, so the explicit
            // zero below is what ends the string.
            strncpy((sbyte*)((nint)self + 228), text, 201);
            *(sbyte*)((nint)self + 429) = 0;
        }
        return 0;
    }
    internal static unsafe byte GetTextLineHitTest(GeTextLine* self, Window* parent, GeWindow* view)
    {
        return 253;
    }
    internal static unsafe void DrawTextLine(GeTextLine* self, GeWindow* view, DeviceContext* pDC)
    {
    }
    /// <summary>
    /// Copies a_text up to and including its terminating zero into the buffer at offset 228, with
    /// no line type check like the one in SetTextLineText. Example: the text AB writes A, B and a
    /// zero at offsets 228, 229 and 230.
    /// </summary>
    internal static unsafe byte CopyTextLine(GdTextLine* self, sbyte* a_text)
    {
        sbyte* source = a_text;
        sbyte current;
        // Offset is the distance from the source to the buffer at offset 228, so each source byte
        // is written at the same index in the buffer.
        int offset = (int)((nint)self + 228 - (nint)a_text);
        do
        {
            // The terminator is written before the loop tests it, so the copy always ends with a
            // zero byte.
            current = *source;
            *(sbyte*)(offset + (nint)source) = current;
            source = (sbyte*)((nint)source + 1);
        } while (current != 0);
        return 0;
    }
    internal static unsafe byte TextLineHitTest(GdTextLine* self, UiWindow* window, UiPoint point)
    {
        return 0;
    }
    internal static unsafe byte DrawTextLineGd(GdTextLine* self, DeviceContext* dc, GeWindow* view)
    {
        return 0;
    }
    internal static unsafe byte GetHdFileFlag(HdFile* self)
    {
        // Base mode byte. It serves as the fallback for the file IO and read modes.
        return *(byte*)((nint)self + 4);
    }
    internal static unsafe byte GetHdFileMode(HdFileIO* self)
    {
        byte mode;
        // A nonzero byte at offset 276 overrides the base mode at offset 4. Zero means unset, and
        // the base value is used instead.
        byte ioMode = *(byte*)((nint)self + 276);
        if (ioMode == 0)
        {
            mode = *(byte*)((nint)self + 4);
        }
        else
        {
            mode = ioMode;
        }
        return mode;
    }
    internal static unsafe byte GetReadAscMode(HdReadAsc* self)
    {
        byte mode, ioMode;
        // The lookup order is offset 280, then 276, then 4, and the first nonzero value wins. If
        // all three are zero, the result is 0.
        byte ascMode = *(byte*)((nint)self + 280);
        if (ascMode == 0)
        {
            ioMode = *(byte*)((nint)self + 276);
            if (ioMode == 0)
            {
                mode = *(byte*)((nint)self + 4);
            }
            else
            {
                mode = ioMode;
            }
            return mode;
        }
        return ascMode;
    }
    /// <summary>
    /// Runs the same lookup chain as GetReadAscMode, and returns 1 exactly when that method would
    /// return 0.
    /// </summary>
    internal static unsafe int IsReadAscAtEnd(HdReadAsc* self)
    {
        byte mode, ioMode;
        byte ascMode = *(byte*)((nint)self + 280);
        if (ascMode == 0)
        {
            ioMode = *(byte*)((nint)self + 276);
            if (ioMode == 0)
            {
                mode = *(byte*)((nint)self + 4);
            }
            else
            {
                mode = ioMode;
            }
            ascMode = mode;
        }
        // Reports 1 only when all three mode bytes are zero, and 0 as soon as any of them is set.
        return ascMode == 0 ? 1 : 0;
    }
    internal static unsafe int GetPrintPage(PrtPrintInfo* self)
    {
        // Page number is the first int of the print info.
        return *(int*)self;
    }
    /// <summary>
    /// Overwrites the first int, the one GetPrintPage reads.
    /// </summary>
    internal static unsafe void SetPrintPage(PrtPrintInfo* self, int nPage)
    {
        *(int*)self = nPage;
    }
    internal static unsafe void SetPouName(PrtPrintInfo* self, Handle* sPouName)
    {
        // The POU name is stored at offset 12 and the sub name at offset 40, both through the same
        // assign helper.
        dih((Handle*)((nint)self + 12), sPouName);
    }
    /// <summary>
    /// The getter and SetPageLayout move the pointer at offset 16 in and out as is.
    /// </summary>
    internal static unsafe IPld* GetPageLayout(PrtPrintInfo* self)
    {
        return *(IPld**)((nint)self + 16);
    }
    internal static unsafe void SetPageLayout(PrtPrintInfo* self, IPld* _pPagelayout)
    {
        *(IPld**)((nint)self + 16) = _pPagelayout;
    }
    internal static unsafe CRect* GetPrintRect(PrtPrintInfo* self)
    {
        // Returns the address of the embedded rectangle, so writes through it change the print
        // info directly.
        return (CRect*)((nint)self + 20);
    }
    internal static unsafe void SetSubName(PrtPrintInfo* self, Handle* sSubName)
    {
        dih((Handle*)((nint)self + 40), sSubName);
    }
    /// <summary>
    /// The result is cmk applied to what dkx returns, and this method keeps no state of its own.
    /// </summary>
    internal static unsafe IPld* GetDefaultPageLayout()
    {
        return cmk(dkx());
    }
    internal static unsafe int ShowPrintSetupDialog(GeWindow* self)
    {
        // Offset 44 holds a 32-bit GCHandle value for the managed print service. The cast below
        // throws if its target does not implement IGraphicEditorPrint.
        nint handleValue = *(int*)((nint)self + 44);
        GCHandle printHandle = (GCHandle)new IntPtr(handleValue);
        ((IGraphicEditorPrint)printHandle.Target).ShowPrintInitializeDialog();
        return 0;
    }
    /// <summary>
    /// PrintSetupDone and OnPreparePrinting both return 0 without reading their arguments.
    /// </summary>
    internal static unsafe int PrintSetupDone(GeWindow* self)
    {
        return 0;
    }
    internal static unsafe int OnPreparePrinting(GeWindow* self, CPrintInfo* pInfo, [MarshalAs(UnmanagedType.U1)] bool initView)
    {
        return 0;
    }
    internal static unsafe int EndPrintingHandler(GeWindow* self, DeviceContext* pDC, CPrintInfo* pInfo)
    {
        nint handleValue = *(int*)((nint)self + 44);
        // Same handle lookup as the setup dialog. EndPrinting is called before the flag is reset.
        GCHandle printHandle = (GCHandle)new IntPtr(handleValue);
        ((IGraphicEditorPrint)printHandle.Target).EndPrinting();
        *(int*)((nint)self + 84) = 0;
        // The int at offset 84 is 0 whenever this method returns normally.
        return 0;
    }
    /// <summary>
    /// Forwards to dkp with the window treated as a CView.
    /// </summary>
    internal static unsafe void OnPrintPrepareView(GeWindow* self)
    {
        dkp((CView*)self);
    }
    internal static unsafe void OnPrintView(GeWindow* self, DeviceContext* pDC, CPrintInfo* pInfo)
    {
        // Both branches make the same dko call, so the int 12 bytes into pDC does not change what
        // happens.
        if (*(int*)((nint)pDC + 12) == 0)
        {
            dko((CView*)self, pDC, pInfo);
        }
        else
        {
            dko((CView*)self, pDC, pInfo);
        }
    }
    internal static unsafe IGraphicEditorPrint GetPrintEditor(ji* self)
    {
        // The first word of self holds the GCHandle value, and the target is returned with no null
        // check.
        nint handleValue = *(int*)self;
        GCHandle printHandle = (GCHandle)new IntPtr(handleValue);
        return ((IGraphicEditorPrint)printHandle.Target);
    }
    internal static unsafe void RemoveAll(RectangleArray* self)
    {
        // All clearing work is done by cmy, and this wrapper only fixes its two integer arguments
        // at 0 and -1.
        cmy(self, 0, -1);
    }
}
