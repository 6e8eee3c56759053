/*
 * Static helpers serving as the flat-function bodies of a graphic editor add-in's native objects.
 * Every helper takes a raw object pointer (usually named @this) and reads or writes at fixed byte
 * offsets, assuming 4-byte pointers, as the 32-bit zero writes and the second-pointer-at-offset-4
 * layouts show. They fall into groups: COM add-in entry points that mostly return 0; document
 * helpers that step back 88 bytes to the owning document before forwarding to window helpers; flag
 * and field accessors; reference-count helpers; and container and tree helpers for two index maps
 * keyed by long and uint. The only shared state is g_pGeWrapper, set by SetGeWrapper and nulled by
 * ClearGeWrapper.
 */
using System;
using System.Runtime.InteropServices;
using Syritia.ST.Graphic.GraphicSafeEditor;

internal unsafe partial class Module1
{
    /// <summary>
    /// The add-in lifecycle calls (connect, disconnect, startup, shutdown) ignore their arguments
    /// and report 0, so any setup must be done elsewhere.
    /// </summary>
    internal static unsafe int ConnectAddIn(CGeWrapper* @this, IUnknown* Application, __MIDL___MIDL_itf_IMwtAddIn_0000_0000_0002 ConnectMode, int lAddInId)
    {
        return 0;
    }

    internal static unsafe int DisconnectAddIn(CGeWrapper* @this, __MIDL___MIDL_itf_IMwtAddIn_0000_0000_0001 DisconnectMode)
    {
        return 0;
    }

    internal static unsafe int BeginStartup(CGeWrapper* @this)
    {
        return 0;
    }

    internal static unsafe int EndShutdown(CGeWrapper* @this)
    {
        return 0;
    }

    /// <summary>
    /// Writes the constant 1 through pVal as a 32-bit integer regardless of the enum's declared
    /// type, then reports 0; pVal must be non-null and writable.
    /// </summary>
    internal static unsafe int GetLoadBehavior(CGeWrapper* @this, __MIDL___MIDL_itf_IMwtAddIn_0000_0000_0003* pVal)
    {
        *(int*)pVal = 1;
        return 0;
    }

    internal static unsafe int GetUiVisibility(CGeWrapper* @this, __MIDL___MIDL_itf_IMwtAddIn_0000_0000_0004* pVal)
    {
        *(int*)pVal = 1;
        return 0;
    }

    /// <summary>
    /// Publishes the wrapper in the static g_pGeWrapper so other code can reach it; a later call
    /// overwrites the earlier pointer without any release.
    /// </summary>
    internal static unsafe int SetGeWrapper(CGeWrapper* @this)
    {
        g_pGeWrapper = @this;
        return 0;
    }

    /// <summary>
    /// Nulls g_pGeWrapper whatever pointer is passed in, so clearing from any wrapper drops the
    /// current one.
    /// </summary>
    internal static unsafe void ClearGeWrapper(CGeWrapper* @this)
    {
        g_pGeWrapper = null;
    }

    internal static unsafe INetGETestClient GetTestClientFromHandle(ClientHandle* @this)
    {
        return (INetGETestClient)GCHandle.FromIntPtr(new IntPtr(*(int*)@this)).Target;
    }

    /// <summary>
    /// Zeroes the first 32-bit word and returns the same pointer so the call can be chained; nNull
    /// is ignored.
    /// </summary>
    internal static unsafe ATL.ComValuePtr* ZeroComValue(ATL.ComValuePtr* @this, int nNull)
    {
        *(int*)@this = 0;
        return @this;
    }

    internal static unsafe IComponentManagement** CastToComPointerArray(ATL.ComponentManagementPtr* @this)
    {
        return (IComponentManagement**)@this;
    }

    internal static unsafe ATL.ComponentManagementNoAddRef* GetPointerField(ATL.ComponentManagementPtr* @this)
    {
        return *(ATL.ComponentManagementNoAddRef**)@this;
    }

    internal static unsafe std.Allocator* AssignIterator(std.Allocator* @this, std.Allocator* other)
    {
        return @this;
    }

    internal static unsafe ATL.ComponentManagementPtr* ZeroPointerField(ATL.ComponentManagementPtr* @this, int nNull)
    {
        *(int*)@this = 0;
        return @this;
    }

    /// <summary>
    /// Stores the view pointer in the second 32-bit slot (offset 4) of the event object.
    /// </summary>
    internal static unsafe void SetDebugView(GeDebugEvent* @this, GeWindow* pView)
    {
        *(GeWindow**)((byte*)@this + 4) = pView;
    }

    internal static unsafe int IsDebugEventHandled(GeDebugEvent* @this)
    {
        return 0;
    }

    internal static unsafe int IsEditorViewReady(IEditorView* @this)
    {
        return 0;
    }

    internal static unsafe int IsDocumentReady(GeDocument* @this)
    {
        return 0;
    }

    /// <summary>
    /// Reads the debug-server interface pointer held 444 bytes into the window object; no reference
    /// count is taken.
    /// </summary>
    internal static unsafe IDebugServer* GetDebugServer(GeWindow* @this)
    {
        return *(IDebugServer**)((byte*)@this + 444);
    }

    /// <summary>
    /// Offset 8 holds the receiver's counter, the same word InitEventReceiver zeroes and
    /// DecrementEventRefCount lowers; there is no overflow or underflow check.
    /// </summary>
    internal static unsafe void IncrementEventRefCount(CGeEventReceiver* @this)
    {
        *(int*)((byte*)@this + 8) = *(int*)((byte*)@this + 8) + 1;
    }

    internal static unsafe void DecrementEventRefCount(CGeEventReceiver* @this)
    {
        *(int*)((byte*)@this + 8) = *(int*)((byte*)@this + 8) - 1;
    }

    /// <summary>
    /// Builds a 136-byte document and returns it as a CObject, or null if allocation returned null.
    /// </summary>
    internal static unsafe CObject* CreateDocument()
    {
        GeDocument* memory = (GeDocument*)@new(136u);
        GeDocument* document = null;
        bool constructed = false;
        try
        {
            // A null allocation skips construction, so document stays null and null is returned
            // without an exception.
            if (memory != null)
            {
                document = ConstructDocument(memory);
            }
            constructed = true;
        }
        finally
        {
            // constructed is still false only when ConstructDocument threw, so the raw block is
            // freed here and the exception keeps propagating to the caller.
            if (!constructed)
            {
                FreeBuffer(memory);
            }
        }
        return (CObject*)document;
    }

    internal static unsafe CRuntimeClass* GetDocumentRuntimeClass()
    {
        return GetDocumentThisClass();
    }

    internal static unsafe AFX_MSGMAP* GetDocumentMessageMap(GeDocument* @this)
    {
        return GetDocumentThisMessageMap();
    }

    /// <summary>
    /// Ignores every argument and returns the same constant failure code as GetTextPosition, so
    /// nothing is saved and the CRC is not checked.
    /// </summary>
    internal static unsafe int SaveFileWithCrc(GeDocument* @this, [MarshalAs(UnmanagedType.U1)] bool keyword, [MarshalAs(UnmanagedType.U1)] bool firmware, sbyte* pouName, sbyte* fileName, sbyte* groupName, uint ulCRC)
    {
        return unchecked((int)0x80004001);
    }

    internal static unsafe int GetDocumentFlags(GeDocument* @this)
    {
        return QueryDocumentFlags((CDocument*)@this);
    }

    internal static unsafe int ShouldPromptSave(GeDocument* @this)
    {
        return 0;
    }

    internal static unsafe int CloseDocumentWindow(GeDocument* @this)
    {
        NotifyAllViews((CDocument*)((byte*)@this - 88), null, 0, null);
        return 0;
    }

    internal static unsafe int QueryWindowState(GeDocument* @this, int state, uint flags)
    {
        // Result defaults to 1, so a document without a window reports 1; otherwise the window's
        // own answer for state and flags is returned.
        int result = 1;
        GeWindow* window = GetDocumentWindow((GeDocument*)((byte*)@this - 88));
        if (window != null)
        {
            result = QueryGeWindowState(window, state, flags);
        }
        return result;
    }

    internal static unsafe int GetTextPosition(GeDocument* @this, ATL.Handle* strPosition)
    {
        return unchecked((int)0x80004001);
    }

    internal static unsafe int GetLocalFinder(GeDocument* @this, ILocalFind** ppvObject)
    {
        // GetLocalFinder and GetTranslator both return a constant failure code and leave the
        // output pointer untouched, so callers must not read it.
        return unchecked((int)0x80004005);
    }

    internal static unsafe int GetTranslator(GeDocument* @this, ITranslate** ppITranslate)
    {
        return unchecked((int)0x80004005);
    }

    internal static unsafe int CanCloseDocument(GeDocument* @this)
    {
        return 0;
    }

    /// <summary>
    /// Activate, show and hide share one pattern: step back 88 bytes to the document, look up its
    /// window, act only when one exists, and always report 0 either way.
    /// </summary>
    internal static unsafe int ActivateDocumentWindow(GeDocument* @this)
    {
        GeWindow* window = GetDocumentWindow((GeDocument*)((byte*)@this - 88));
        if (window != null)
        {
            ActivateGeWindow(window);
        }
        return 0;
    }

    internal static unsafe int SetPlcAccessState(GeDocument* @this, PlcPwdManUtl_PlcAccessType lNewPlcAccessState)
    {
        return 0;
    }

    internal static unsafe int ShowDocumentWindow(GeDocument* @this)
    {
        GeWindow* window = GetDocumentWindow((GeDocument*)((byte*)@this - 88));
        if (window != null)
        {
            ShowGeWindow(window);
        }
        return 0;
    }

    internal static unsafe int HideDocumentWindow(GeDocument* @this)
    {
        GeWindow* window = GetDocumentWindow((GeDocument*)((byte*)@this - 88));
        if (window != null)
        {
            HideGeWindow(window);
        }
        return 0;
    }

    /// <summary>
    /// The count lives at offset 8. The incremented value is returned as uint, so a count of 4
    /// becomes 5 and 5 is returned.
    /// </summary>
    internal static unsafe uint AddRef(ATL.RefCountedObject* @this)
    {
        int* refCount = (int*)((byte*)@this + 8);
        *refCount = *refCount + 1;
        return (uint)*refCount;
    }

    /// <summary>
    /// Clears the stored pointer to zero without releasing whatever it held.
    /// </summary>
    internal static unsafe ATL.ComPointer* ZeroComPointer(ATL.ComPointer* @this)
    {
        *(int*)@this = 0;
        return @this;
    }

    internal static unsafe ISecurityManager** CastToSecurityManagerArray(ATL.SecurityManagerPtr* @this)
    {
        return (ISecurityManager**)@this;
    }

    internal static unsafe ATL.SecurityManagerNoAddRef* GetFieldPointer(ATL.SecurityManagerPtr* @this)
    {
        return *(ATL.SecurityManagerNoAddRef**)@this;
    }

    /// <summary>
    /// Each Free* helper deletes the block whose address sits in the container's first word, as
    /// written by the matching Allocate* helper; the first word itself is left unchanged.
    /// </summary>
    internal static unsafe void FreeContainerHead(std.HeadContainer* @this)
    {
        @delete(*(void**)@this);
    }

    internal static unsafe void FreeContainerTail(std.TailContainer* @this)
    {
        @delete(*(void**)@this);
    }

    internal static unsafe void FreeContainerRoot(std.RootContainer* @this)
    {
        @delete(*(void**)@this);
    }

    /// <summary>
    /// Allocates the 4-byte auxiliary block, links it back to this container and stores it in the
    /// container's first word, which becomes null if allocation returned null; the allocator
    /// argument _Al is unused.
    /// </summary>
    internal static unsafe std.HeadContainer* AllocateContainerHead(std.HeadContainer* @this, std.Buffer* _Al)
    {
        void* memory = @new(4u);
        std._Aux_cont* aux = null;
        if (memory != null)
        {
            // The auxiliary block's only word is set to point back at the owning container, so
            // owner and block point at each other.
            aux = SetAuxContainerBase((std._Aux_cont*)memory, (std._Container_base_aux*)@this);
        }
        *(std._Aux_cont**)@this = aux;
        return @this;
    }

    internal static unsafe void FreeAuxiliaryBuffer(std.AuxiliaryContainer* @this)
    {
        @delete(*(void**)@this);
    }

    internal static unsafe std.Buffer* GetAllocator(std.Buffer* @this)
    {
        return @this;
    }

    internal static unsafe std.Buffer* SetAllocator(std.Buffer* @this, std.Buffer* other)
    {
        return @this;
    }

    internal static unsafe ATL.SecurityManagerPtr* ZeroFieldPointer(ATL.SecurityManagerPtr* @this)
    {
        *(int*)@this = 0;
        return @this;
    }

    /// <summary>
    /// A node's first word is returned as its link slot; GetNodeNextLink returns the slot at offset
    /// 4.
    /// </summary>
    internal static unsafe std.RootContainer._Node** GetNodeLink(std.RootContainer._Node* _Pnode)
    {
        return (std.RootContainer._Node**)_Pnode;
    }

    internal static unsafe std.RootContainer._Node** GetNodeNextLink(std.RootContainer._Node* _Pnode)
    {
        return (std.RootContainer._Node**)((byte*)_Pnode + 4);
    }

    internal static unsafe std.TailContainer* AllocateContainerTail(std.TailContainer* @this, std.Buffer* _Al)
    {
        void* memory = @new(4u);
        std._Aux_cont* aux = null;
        if (memory != null)
        {
            aux = SetAuxContainerBase((std._Aux_cont*)memory, (std._Container_base_aux*)@this);
        }
        *(std._Aux_cont**)@this = aux;
        return @this;
    }

    /// <summary>
    /// The count is ignored: exactly one node is deleted per call.
    /// </summary>
    internal static unsafe void DestroyNode(std.NodeAllocator* @this, std.RootContainer._Node* _Ptr, uint count)
    {
        @delete(_Ptr);
    }

    /// <summary>
    /// Writes *_Val into *_Ptr only when the destination is non-null; _Val itself is dereferenced
    /// unconditionally inside that branch.
    /// </summary>
    internal static unsafe void CopyNodePointer(std.NodePointerAllocator* @this, std.RootContainer._Node** _Ptr, std.RootContainer._Node** _Val)
    {
        if (_Ptr != null)
        {
            *_Ptr = *_Val;
        }
    }

    /// <summary>
    /// ResetNodePointer, ReleaseNodeHead, ClearNodeLink and DestroyNodeEntry do nothing, since node
    /// pointers need no teardown.
    /// </summary>
    internal static unsafe void ResetNodePointer(std.NodePointerAllocator* @this, std.RootContainer._Node** _Ptr)
    {
    }

    internal static unsafe std.RootContainer* AllocateContainerRoot(std.RootContainer* @this, std.Buffer* _Al)
    {
        void* memory = @new(4u);
        std._Aux_cont* aux = null;
        if (memory != null)
        {
            aux = SetAuxContainerBase((std._Aux_cont*)memory, (std._Container_base_aux*)@this);
        }
        *(std._Aux_cont**)@this = aux;
        return @this;
    }

    internal static unsafe void ReleaseNodeHead(std.NodeAllocator* @this, std.RootContainer._Node* _Ptr)
    {
    }

    internal static unsafe std.AuxiliaryContainer* AllocateAuxBuffer(std.AuxiliaryContainer* @this, std.Buffer* _Al)
    {
        void* memory = @new(4u);
        std._Aux_cont* aux = null;
        if (memory != null)
        {
            aux = SetAuxContainerBase((std._Aux_cont*)memory, (std._Container_base_aux*)@this);
        }
        *(std._Aux_cont**)@this = aux;
        return @this;
    }

    internal static unsafe std.NodePointerAllocator* GetAllocatorRef(std.NodePointerAllocator* @this, std.Buffer* other)
    {
        return @this;
    }

    internal static unsafe void CopyNodeLink(std.RootContainer._Node** _Ptr, std.RootContainer._Node** _Val)
    {
        if (_Ptr != null)
        {
            *_Ptr = *_Val;
        }
    }

    internal static unsafe void ClearNodeLink(std.RootContainer._Node** _Ptr)
    {
    }

    internal static unsafe std.NodeAllocator* GetAllocatorHandle(std.NodeAllocator* @this, std.Buffer* other)
    {
        return @this;
    }

    internal static unsafe void DestroyNodeEntry(std.RootContainer._Node* _Ptr)
    {
    }

    internal static unsafe std.AuxAllocator* GetAuxAllocator(std.AuxAllocator* @this, std.Buffer* other)
    {
        return @this;
    }

    internal static unsafe void DumpObject(CObject* @this, CDumpContext* dc)
    {
    }

    internal static unsafe void DisposeObject(CObject* @this)
    {
    }

    internal static unsafe int GetComRefCount(ATL.CComObjectRootBase* @this)
    {
        return 0;
    }

    internal static unsafe int GetComCount(ATL.ComRefCount* @this)
    {
        return 0;
    }

    internal static unsafe void InitializeComRoot(ATL.CComObjectRootBase* @this, void* outer)
    {
    }

    internal static unsafe void SerializeObject(CObject* @this, CArchive* ar)
    {
    }

    /// <summary>
    /// Stores the owner pointer in the auxiliary block's first word and returns the block, letting
    /// Allocate* assign the result in one step.
    /// </summary>
    internal static unsafe std._Aux_cont* SetAuxContainerBase(std._Aux_cont* @this, std._Container_base_aux* _Pcont)
    {
        *(std._Container_base_aux**)@this = _Pcont;
        return @this;
    }

    internal static unsafe void @delete(void* pointer, void* place)
    {
    }

    internal static unsafe void* PlacementAllocate(uint size, void* _Where)
    {
        return _Where;
    }

    internal static unsafe std._Container_base_aux* GetContainerBase(std._Container_base_aux* @this)
    {
        return @this;
    }

    internal static unsafe void FreeAuxiliaryNode(std.AuxAllocator* @this, std._Aux_cont* _Ptr, uint count)
    {
        @delete(_Ptr);
    }

    internal static unsafe void ResetContainerBase(std._Container_base_aux* @this)
    {
    }

    /// <summary>
    /// The project version is a float kept 84 bytes into the grafic data; GetProjectVersion reads
    /// the same slot.
    /// </summary>
    internal static unsafe void SetProjectVersion(GdGraficData* @this, float fProjectVersion)
    {
        *(float*)((byte*)@this + 84) = fProjectVersion;
    }

    internal static unsafe float GetProjectVersion(GdGraficData* @this)
    {
        return *(float*)((byte*)@this + 84);
    }

    /// <summary>
    /// Returns only bit 0 of the 32-bit word at offset 100; for example 7 gives 1 and 6 gives 0.
    /// </summary>
    internal static unsafe int IsObjectFlagSet(GdObject* @this)
    {
        return *(int*)((byte*)@this + 100) & 1;
    }

    /// <summary>
    /// Reads the object table pointer at offset 180 and delegates the lookup to GetTabObject; no
    /// index check is done here, and GetTabCount reads the table's count from offset 12.
    /// </summary>
    internal static unsafe GdObject* GetObjectByIndex(GdGraficData* @this, uint index)
    {
        return GetTabObject(*(GdGesObjectTab**)((byte*)@this + 180), index);
    }

    internal static unsafe uint GetTabCount(GdGesObjectTab* @this)
    {
        return *(uint*)((byte*)@this + 12);
    }

    /// <summary>
    /// Forwards to the ANSI Win32 MessageBoxA, so the text and caption must be null-terminated byte
    /// strings.
    /// </summary>
    internal static unsafe int MessageBox(WindowNative* hWnd, sbyte* lpText, sbyte* lpCaption, uint uType)
    {
        return MessageBoxA(hWnd, lpText, lpCaption, uType);
    }

    /// <summary>
    /// The modified flag is the 32-bit word 72 bytes into the document; SetDocumentModified writes
    /// the same word.
    /// </summary>
    internal static unsafe int IsDocumentModified(CDocument* @this)
    {
        return *(int*)((byte*)@this + 72);
    }

    internal static unsafe void SetDocumentModified(CDocument* @this, int bModified)
    {
        *(int*)((byte*)@this + 72) = bModified;
    }

    internal static unsafe void FreeBuffer(void* p)
    {
        @delete(p);
    }

    internal static unsafe void* AllocateBuffer(uint nSize)
    {
        return @new(nSize);
    }

    /// <summary>
    /// Compares the GUID as four 32-bit words against fixed constants rather than testing for all
    /// zeros, returning 1 only when every word matches.
    /// </summary>
    internal static unsafe int IsNullGuid(_GUID* rguid1)
    {
        int* guid = (int*)rguid1;
        if (guid[0] == 0 && guid[1] == 0 && guid[2] == 0xC0 && guid[3] == 0x46000000)
        {
            return 1;
        }
        return 0;
    }

    /// <summary>
    /// Word-by-word comparison of all 16 bytes; returns 1 when all four 32-bit words match and 0 at
    /// the first difference.
    /// </summary>
    internal static unsafe int InlineIsEqualGUID(_GUID* rguid1, _GUID* rguid2)
    {
        int* left = (int*)rguid1;
        int* right = (int*)rguid2;
        if (left[0] == right[0] && left[1] == right[1] && left[2] == right[2] && left[3] == right[3])
        {
            return 1;
        }
        return 0;
    }

    /// <summary>
    /// Decrements and returns the new value as uint; a count that drops from 0 to -1 comes back as
    /// 4294967295.
    /// </summary>
    internal static unsafe uint ReleaseRefCount(int* p)
    {
        *p = *p - 1;
        return (uint)*p;
    }

    /// <summary>
    /// Same as ReleaseRefCount but with the count in the object's first word; neither this nor
    /// IncrementComRef frees anything at zero.
    /// </summary>
    internal static unsafe uint DecrementComRef(ATL.ComRefCount* @this)
    {
        int* count = (int*)@this;
        *count = *count - 1;
        return (uint)*count;
    }

    internal static unsafe uint IncrementRefCount(int* p)
    {
        *p = *p + 1;
        return (uint)*p;
    }

    internal static unsafe uint IncrementComRef(ATL.ComRefCount* @this)
    {
        int* count = (int*)@this;
        *count = *count + 1;
        return (uint)*count;
    }

    /// <summary>
    /// Reinterprets the receiver's own address as IUnknown with no pointer adjustment or AddRef;
    /// GetNotifySinkAsUnknown returns the same address.
    /// </summary>
    internal static unsafe IUnknown* GetSinkAsUnknown(CGeEventReceiver* @this)
    {
        return (IUnknown*)@this;
    }

    internal static unsafe IUnknown* GetNotifySinkAsUnknown(CGeEventReceiver* @this)
    {
        return (IUnknown*)@this;
    }

    /// <summary>
    /// Zeroes the counter at 8, the document pointer at 12 and the word at 16, and must run before
    /// the counter or document slot is used.
    /// </summary>
    internal static unsafe CGeEventReceiver* InitEventReceiver(CGeEventReceiver* @this)
    {
        *(int*)((byte*)@this + 8) = 0;
        *(int*)((byte*)@this + 12) = 0;
        *(int*)((byte*)@this + 16) = 0;
        return @this;
    }

    internal static unsafe IMwtOnlineSink* GetOnlineSink(IMwtOnlineSink* @this)
    {
        return @this;
    }

    internal static unsafe IMwtCompilerSink* GetCompilerSink(IMwtCompilerSink* @this)
    {
        return @this;
    }

    internal static unsafe ATL.ComRefCount* ZeroComRefCount(ATL.ComRefCount* @this)
    {
        *(int*)@this = 0;
        return @this;
    }

    internal static unsafe void ResetEventReceiver(CGeEventReceiver* @this)
    {
    }

    internal static unsafe int IsEventReceiverActive(CGeEventReceiver* @this)
    {
        return 0;
    }

    /// <summary>
    /// Forwards to UnadviseEventReceiver and reports nothing back.
    /// </summary>
    internal static unsafe void DisconnectEventReceiver(CGeEventReceiver* @this)
    {
        UnadviseEventReceiver(@this);
    }

    /// <summary>
    /// Stores the document that HandleNotifyEvent later refreshes, so it must be set before
    /// notifications arrive.
    /// </summary>
    internal static unsafe void SetEventDocument(CGeEventReceiver* @this, GeDocument* pGeDocument)
    {
        *(GeDocument**)((byte*)@this + 12) = pGeDocument;
    }

    internal static unsafe int CanNotifyCondition(CGeEventReceiver* @this, __MIDL___MIDL_itf_IMwtNotifications_0000_0000_0002 cond)
    {
        return 0;
    }

    internal static unsafe int ShouldHandleNotify(CGeEventReceiver* @this, __MIDL___MIDL_itf_IMwtNotifications_0000_0000_0002 cond)
    {
        return 0;
    }

    /// <summary>
    /// Refreshes the stored document for every condition and mode; both arguments are ignored.
    /// </summary>
    internal static unsafe int HandleNotifyEvent(CGeEventReceiver* @this, __MIDL___MIDL_itf_IMwtNotifications_0000_0000_0002 cond, __MIDL___MIDL_itf_IMwtNotifications_0000_0000_0003 mode)
    {
        // This reads offset 12, where SetEventDocument writes the document. Offset 8 is the event
        // counter used by InitEventReceiver and the Increment/Decrement methods.
        RefreshDocument(*(GeDocument**)((byte*)@this + 12));
        return 0;
    }

    internal static unsafe int OnNotifyAfter(CGeEventReceiver* @this, __MIDL___MIDL_itf_IMwtNotifications_0000_0000_0002 cond, __MIDL___MIDL_itf_IMwtNotifications_0000_0000_0003 mode)
    {
        return 0;
    }

    internal static unsafe int OnNotifyComplete(CGeEventReceiver* @this, __MIDL___MIDL_itf_IMwtNotifications_0000_0000_0002 cond, __MIDL___MIDL_itf_IMwtNotifications_0000_0000_0003 mode, uint nErrors, uint nWarnings)
    {
        return 0;
    }

    /// <summary>
    /// Returns the stored interface pointer as-is; no reference count is changed here.
    /// </summary>
    internal static unsafe IMwtNotifyAdvise* GetNotifyAdvise(ATL.NotifyAdvisePtr* @this)
    {
        return *(IMwtNotifyAdvise**)@this;
    }

    internal static unsafe ATL.NotifyAdviseNoAddRef* GetNotifyHandle(ATL.NotifyAdvisePtr* @this)
    {
        return *(ATL.NotifyAdviseNoAddRef**)@this;
    }

    internal static unsafe ATL.NotifyHolder* ClearNotifyHolder(ATL.NotifyHolder* @this)
    {
        *(int*)@this = 0;
        return @this;
    }

    internal static unsafe ATL.NotifyAdvisePtr* ClearNotifyPointer(ATL.NotifyAdvisePtr* @this)
    {
        *(int*)@this = 0;
        return @this;
    }

    internal static unsafe IUnknown* GetUnknownPointer(ATL.UnknownPtr* @this)
    {
        return *(IUnknown**)@this;
    }

    internal static unsafe IUnknown** GetUnknownPointerRef(ATL.UnknownPtr* @this)
    {
        return (IUnknown**)@this;
    }

    internal static unsafe ATL.UnknownPtr* ClearUnknownPointer(ATL.UnknownPtr* @this)
    {
        *(int*)@this = 0;
        return @this;
    }

    internal static unsafe ATL.InterfacePtr* ClearInterfacePointer(ATL.InterfacePtr* @this)
    {
        *(int*)@this = 0;
        return @this;
    }

    internal static unsafe ATL.CComObjectRootBase* ClearComRootBase(ATL.CComObjectRootBase* @this)
    {
        *(int*)@this = 0;
        return @this;
    }

    internal static unsafe IUnknown* AsUnknown(IUnknown* @this)
    {
        return @this;
    }

    internal static unsafe void NoOpComRootRelease(ATL.CComObjectRootBase* @this)
    {
    }

    internal static unsafe void NoOpRelease(ATL.ComRefCount* @this)
    {
    }

    /// <summary>
    /// The grafic flag has a primary byte at offset 192 and a fallback byte at offset 12.
    /// </summary>
    internal static unsafe void SetGraficFlag(GeGraficData* @this, byte flag)
    {
        *((byte*)@this + 192) = flag;
    }

    internal static unsafe byte GetGraficFlag(GeGraficData* @this)
    {
        byte flag = *((byte*)@this + 192);
        // Zero at 192 means unset, so the byte at 12 is used; for example 192=0 and 12=5 gives 5,
        // while 192=3 gives 3.
        if (flag == 0)
        {
            return *((byte*)@this + 12);
        }
        return flag;
    }

    /// <summary>
    /// Both bytes must be cleared, since clearing only 192 would let the fallback at 12 show
    /// through.
    /// </summary>
    internal static unsafe void ResetGraficFlags(GeGraficData* @this)
    {
        *((byte*)@this + 192) = 0;
        *((byte*)@this + 12) = 0;
    }

    /// <summary>
    /// Each of these getters reads one 32-bit unsigned field at the offset in its name, spaced 4
    /// bytes apart from 96 to 132.
    /// </summary>
    internal static unsafe uint GetGraficValue132(GdGraficData* @this)
    {
        return *(uint*)((byte*)@this + 132);
    }

    internal static unsafe uint GetGraficValue128(GdGraficData* @this)
    {
        return *(uint*)((byte*)@this + 128);
    }

    internal static unsafe uint GetGraficValue124(GdGraficData* @this)
    {
        return *(uint*)((byte*)@this + 124);
    }

    internal static unsafe uint GetGraficValue120(GdGraficData* @this)
    {
        return *(uint*)((byte*)@this + 120);
    }

    internal static unsafe uint GetGraficValue116(GdGraficData* @this)
    {
        return *(uint*)((byte*)@this + 116);
    }

    internal static unsafe uint GetGraficValue112(GdGraficData* @this)
    {
        return *(uint*)((byte*)@this + 112);
    }

    internal static unsafe uint GetGraficValue108(GdGraficData* @this)
    {
        return *(uint*)((byte*)@this + 108);
    }

    internal static unsafe uint GetGraficValue104(GdGraficData* @this)
    {
        return *(uint*)((byte*)@this + 104);
    }

    internal static unsafe uint GetGraficValue100(GdGraficData* @this)
    {
        return *(uint*)((byte*)@this + 100);
    }

    internal static unsafe uint GetGraficValue96(GdGraficData* @this)
    {
        return *(uint*)((byte*)@this + 96);
    }

    /// <summary>
    /// Touches the same offset-12 byte of grafic data that GetGraficFlag uses as its fallback.
    /// </summary>
    internal static unsafe void ClearGraficByte12(GdGraficData* @this)
    {
        *((byte*)@this + 12) = 0;
    }

    internal static unsafe byte GetGraficByte12(GdGraficData* @this)
    {
        return *((byte*)@this + 12);
    }

    /// <summary>
    /// All nine tab types (line, text line, block, fp, action, step, trans, kontakt, verzweig,
    /// inline box) keep their flag byte at offset 36, and each gets a set, get and clear helper.
    /// </summary>
    internal static unsafe void SetLineTabFlag(GeLineTab* @this, byte flag)
    {
        *((byte*)@this + 36) = flag;
    }

    internal static unsafe byte GetLineTabFlag(GeLineTab* @this)
    {
        return *((byte*)@this + 36);
    }

    internal static unsafe void ClearLineTabFlag(GeLineTab* @this)
    {
        *((byte*)@this + 36) = 0;
    }

    internal static unsafe void SetTextLineTabFlag(GeTextLineTab* @this, byte flag)
    {
        *((byte*)@this + 36) = flag;
    }

    internal static unsafe byte GetTextLineTabFlag(GeTextLineTab* @this)
    {
        return *((byte*)@this + 36);
    }

    internal static unsafe void ClearTextLineTabFlag(GeTextLineTab* @this)
    {
        *((byte*)@this + 36) = 0;
    }

    internal static unsafe void SetBlockTabFlag(GeBlockTab* @this, byte flag)
    {
        *((byte*)@this + 36) = flag;
    }

    internal static unsafe byte GetBlockTabFlag(GeBlockTab* @this)
    {
        return *((byte*)@this + 36);
    }

    internal static unsafe void ClearBlockTabFlag(GeBlockTab* @this)
    {
        *((byte*)@this + 36) = 0;
    }

    internal static unsafe void SetFpTabFlag(GeFpTab* @this, byte flag)
    {
        *((byte*)@this + 36) = flag;
    }

    internal static unsafe byte GetFpTabFlag(GeFpTab* @this)
    {
        return *((byte*)@this + 36);
    }

    internal static unsafe void ClearFpTabFlag(GeFpTab* @this)
    {
        *((byte*)@this + 36) = 0;
    }

    internal static unsafe void SetActionTabFlag(GeActionTab* @this, byte flag)
    {
        *((byte*)@this + 36) = flag;
    }

    internal static unsafe byte GetActionTabFlag(GeActionTab* @this)
    {
        return *((byte*)@this + 36);
    }

    internal static unsafe void ClearActionTabFlag(GeActionTab* @this)
    {
        *((byte*)@this + 36) = 0;
    }

    internal static unsafe void SetStepTabFlag(GeStepTab* @this, byte flag)
    {
        *((byte*)@this + 36) = flag;
    }

    internal static unsafe byte GetStepTabFlag(GeStepTab* @this)
    {
        return *((byte*)@this + 36);
    }

    internal static unsafe void ClearStepTabFlag(GeStepTab* @this)
    {
        *((byte*)@this + 36) = 0;
    }

    internal static unsafe void SetTransTabFlag(GeTransTab* @this, byte flag)
    {
        *((byte*)@this + 36) = flag;
    }

    internal static unsafe byte GetTransTabFlag(GeTransTab* @this)
    {
        return *((byte*)@this + 36);
    }

    internal static unsafe void ClearTransTabFlag(GeTransTab* @this)
    {
        *((byte*)@this + 36) = 0;
    }

    internal static unsafe void SetKontaktTabFlag(GeKontaktTab* @this, byte flag)
    {
        *((byte*)@this + 36) = flag;
    }

    internal static unsafe byte GetKontaktTabFlag(GeKontaktTab* @this)
    {
        return *((byte*)@this + 36);
    }

    internal static unsafe void ClearKontaktTabFlag(GeKontaktTab* @this)
    {
        *((byte*)@this + 36) = 0;
    }

    internal static unsafe void SetVerzweigTabFlag(GeVerzweigTab* @this, byte flag)
    {
        *((byte*)@this + 36) = flag;
    }

    internal static unsafe byte GetVerzweigTabFlag(GeVerzweigTab* @this)
    {
        return *((byte*)@this + 36);
    }

    internal static unsafe void ClearVerzweigTabFlag(GeVerzweigTab* @this)
    {
        *((byte*)@this + 36) = 0;
    }

    internal static unsafe void SetInlineBoxTabFlag(GeInlineBoxTab* @this, byte flag)
    {
        *((byte*)@this + 36) = flag;
    }

    internal static unsafe byte GetInlineBoxTabFlag(GeInlineBoxTab* @this)
    {
        return *((byte*)@this + 36);
    }

    internal static unsafe void ClearInlineBoxTabFlag(GeInlineBoxTab* @this)
    {
        *((byte*)@this + 36) = 0;
    }

    /// <summary>
    /// The Is*TabEmpty helpers return 0 for every tab, whatever it contains.
    /// </summary>
    internal static unsafe byte IsActionTabEmpty(GeActionTab* @this)
    {
        return 0;
    }

    internal static unsafe byte IsStepTabEmpty(GeStepTab* @this)
    {
        return 0;
    }

    internal static unsafe byte IsTransTabEmpty(GeTransTab* @this)
    {
        return 0;
    }

    internal static unsafe byte IsKontaktTabEmpty(GeKontaktTab* @this)
    {
        return 0;
    }

    internal static unsafe byte IsVerzweigTabEmpty(GeVerzweigTab* @this)
    {
        return 0;
    }

    internal static unsafe byte IsInlineBoxTabEmpty(GeInlineBoxTab* @this)
    {
        return 0;
    }

    /// <summary>
    /// Builds the long-keyed map at offset 0 and the uint-keyed map at offset 4, each from a
    /// 32-byte allocation.
    /// </summary>
    internal static unsafe GeIndexManager* InitIndexManager(GeIndexManager* @this)
    {
        std.LongIndexMap* longMemory = (std.LongIndexMap*)@new(32u);
        std.LongIndexMap* longMap = null;
        bool longConstructed = false;
        try
        {
            if (longMemory != null)
            {
                longMap = ConstructLongIndexMap(longMemory);
            }
            longConstructed = true;
        }
        finally
        {
            // Runs only when ConstructLongIndexMap threw, freeing the raw block before the
            // exception propagates.
            if (!longConstructed)
            {
                @delete(longMemory);
            }
        }
        *(std.LongIndexMap**)@this = longMap;

        // If this second construction throws, the long map already stored at offset 0 stays in
        // place.
        std.UintIndexMap* uintMemory = (std.UintIndexMap*)@new(32u);
        std.UintIndexMap* uintMap = null;
        bool uintConstructed = false;
        try
        {
            if (uintMemory != null)
            {
                uintMap = ConstructUintIndexMap(uintMemory);
            }
            uintConstructed = true;
        }
        finally
        {
            if (!uintConstructed)
            {
                @delete(uintMemory);
            }
        }
        *(std.UintIndexMap**)((byte*)@this + 4) = uintMap;
        return @this;
    }

    /// <summary>
    /// Passes 1 to each delete helper; null slots are skipped and the field values are left as they
    /// were.
    /// </summary>
    internal static unsafe void ReleaseIndexManager(GeIndexManager* @this)
    {
        std.LongIndexMap* longMap = *(std.LongIndexMap**)@this;
        if (longMap != null)
        {
            DeleteLongIndexMap(longMap, 1u);
        }
        std.UintIndexMap* uintMap = *(std.UintIndexMap**)((byte*)@this + 4);
        if (uintMap != null)
        {
            DeleteUintIndexMap(uintMap, 1u);
        }
    }

    /// <summary>
    /// Unlike ReleaseIndexManager, this calls the Destroy* helpers with no flag; null slots are
    /// skipped.
    /// </summary>
    internal static unsafe void DestroyIndexManager(GeIndexManager* @this)
    {
        std.LongIndexMap* longMap = *(std.LongIndexMap**)@this;
        if (longMap != null)
        {
            DestroyLongIndexMap(longMap);
        }
        std.UintIndexMap* uintMap = *(std.UintIndexMap**)((byte*)@this + 4);
        if (uintMap != null)
        {
            DestroyUintIndexMap(uintMap);
        }
    }

    /// <summary>
    /// result gets the tree's first word as its container at 0 and the leftmost node at offset 4.
    /// </summary>
    internal static unsafe std.LongIndexTree.iterator* GetBeginIterator(std.LongIndexTree* @this, std.LongIndexTree.iterator* result)
    {
        // The first element is the head's leftmost link, at offset 0 of the head.
        *(void**)((byte*)result + 4) = **(void***)((byte*)@this + 24);
        *(void**)result = *(void**)@this;
        return result;
    }

    internal static unsafe std.UintIndexTree.iterator* GetBeginIteratorOrdered(std.UintIndexTree* @this, std.UintIndexTree.iterator* result)
    {
        *(void**)((byte*)result + 4) = **(void***)((byte*)@this + 24);
        *(void**)result = *(void**)@this;
        return result;
    }

    /// <summary>
    /// Lays the pair out as a long at 0 and a uint at 8; ConstructUintLongPair swaps the order with
    /// the uint at 0 and the long at 8.
    /// </summary>
    internal static unsafe std.LongUintPair* ConstructLongUintPair(std.LongUintPair* @this, long* _Val1, uint* _Val2)
    {
        *(long*)@this = *_Val1;
        *(uint*)((byte*)@this + 8) = *_Val2;
        return @this;
    }

    /// <summary>
    /// Returns true when the two iterators point at different nodes, and false when they share one.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool IsConstIteratorEqual(std.LongIndexTree.const_iterator* @this, std.LongIndexTree.const_iterator* _Right)
    {
        void* container = *(void**)@this;
        if (container == null || container != *(void**)_Right)
        {
            // Iterators with no container, or with different containers, go to the runtime's
            // invalid-parameter handler before the node comparison.
            _invalid_parameter_noinfo();
        }
        return *(void**)((byte*)@this + 4) != *(void**)((byte*)_Right + 4);
    }

    internal static unsafe std.UintLongPair* ConstructUintLongPair(std.UintLongPair* @this, uint* _Val1, long* _Val2)
    {
        *(uint*)@this = *_Val1;
        *(long*)((byte*)@this + 8) = *_Val2;
        return @this;
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool IsOrderedConstIteratorEqual(std.UintIndexTree.const_iterator* @this, std.UintIndexTree.const_iterator* _Right)
    {
        void* container = *(void**)@this;
        if (container == null || container != *(void**)_Right)
        {
            _invalid_parameter_noinfo();
        }
        return *(void**)((byte*)@this + 4) != *(void**)((byte*)_Right + 4);
    }

    internal static unsafe void FreeLongTreeStorageAux(std.LongTreeStorage* @this)
    {
        @delete(*(void**)@this);
    }

    internal static unsafe void FreeUintTreeStorageAux(std.UintTreeStorage* @this)
    {
        @delete(*(void**)@this);
    }

    internal static unsafe void FreeLongTreeAux(std.LongTreeAux* @this)
    {
        @delete(*(void**)@this);
    }

    internal static unsafe void FreeUintTreeAux(std.UintTreeAux* @this)
    {
        @delete(*(void**)@this);
    }

    internal static unsafe void FreeLongTreeNodesAux(std.LongTreeNodes* @this)
    {
        @delete(*(void**)@this);
    }

    internal static unsafe void FreeUintTreeNodesAux(std.UintTreeNodes* @this)
    {
        @delete(*(void**)@this);
    }

    internal static unsafe void FreeLongTreeHeadAux(std.LongTreeHead* @this)
    {
        @delete(*(void**)@this);
    }

    internal static unsafe void FreeUintTreeHeadAux(std.UintTreeHead* @this)
    {
        @delete(*(void**)@this);
    }

    /// <summary>
    /// Node layout: left link at 0, right link at 8, the long key at 16, and the nil marker byte at
    /// 33.
    /// </summary>
    internal static unsafe sbyte* GetNodeIsNilPtr(std.LongTreeNodes._Node* _Pnode)
    {
        return (sbyte*)((byte*)_Pnode + 33);
    }

    internal static unsafe long* GetNodeValuePtr(std.LongTreeNodes._Node* _Pnode)
    {
        return (long*)((byte*)_Pnode + 16);
    }

    internal static unsafe std.LongTreeNodes._Node** GetNodeLeftLink(std.LongTreeNodes._Node* _Pnode)
    {
        return (std.LongTreeNodes._Node**)_Pnode;
    }

    internal static unsafe std.LongTreeNodes._Node** GetNodeRightLink(std.LongTreeNodes._Node* _Pnode)
    {
        return (std.LongTreeNodes._Node**)((byte*)_Pnode + 8);
    }

    /// <summary>
    /// Finds the lower-bound node and builds an iterator whose offset 4 holds that node and whose
    /// first word holds the tree's first word.
    /// </summary>
    internal static unsafe std.LongIndexTree.iterator* FindIteratorByKey(std.LongIndexTree* @this, std.LongIndexTree.iterator* result, long* _Keyval)
    {
        std.LongTreeNodes._Node* node = FindLowerBound(@this, _Keyval);
        *(void**)result = null;
        *(std.LongTreeNodes._Node**)((byte*)result + 4) = node;
        if (@this == null)
        {
            _invalid_parameter_noinfo();
        }
        *(void**)result = *(void**)@this;
        return result;
    }

    /// <summary>
    /// Frees a subtree by recursing only into right children and looping down left children, so
    /// recursion depth follows right-going paths rather than the whole height.
    /// </summary>
    internal static unsafe void DestroyTreeSubtree(std.LongIndexTree* @this, std.LongTreeNodes._Node* _Rootnode)
    {
        std.LongTreeNodes._Node* node = _Rootnode;
        // The loop stops at a node whose nil byte is non-zero, so the sentinel is never deleted.
        while (*GetNodeIsNilPtr(node) == 0)
        {
            DestroyTreeSubtree(@this, *GetNodeRightLink(node));
            node = *GetNodeLeftLink(node);
            // _Rootnode still names the node just processed; it is deleted only after its left
            // child has been saved in node.
            @delete(_Rootnode);
            _Rootnode = node;
        }
    }

    internal static unsafe std.LongTreeNodes._Node** GetLeftmostLinkPtr(std.LongIndexTree* @this)
    {
        // The head node pointer lives at offset 24. The head's left link (0) holds the leftmost
        // node, its parent link (4) the root and its right link (8) the rightmost node.
        byte* head = *(byte**)((byte*)@this + 24);
        return (std.LongTreeNodes._Node**)head;
    }

    /// <summary>
    /// The rightmost node sits in the head's link at offset 8; GetRootLinkPtr returns the root slot
    /// at offset 4.
    /// </summary>
    internal static unsafe std.LongTreeNodes._Node** GetRightmostLinkPtr(std.LongIndexTree* @this)
    {
        byte* head = *(byte**)((byte*)@this + 24);
        return (std.LongTreeNodes._Node**)(head + 8);
    }

    internal static unsafe std.LongTreeNodes._Node** GetRootLinkPtr(std.LongIndexTree* @this)
    {
        byte* head = *(byte**)((byte*)@this + 24);
        return (std.LongTreeNodes._Node**)(head + 4);
    }

    /// <summary>
    /// The key is the pair's first field, so the pair's address is the key's address.
    /// </summary>
    internal static unsafe long* GetPairValuePtr(std.LongUintPair* _Val)
    {
        return (long*)_Val;
    }

    internal static unsafe void FreePairStorageAux(std.PairStorage* @this)
    {
        @delete(*(void**)@this);
    }

    internal static unsafe std.Pair* GetHolderSelf(std.Pair* @this)
    {
        return @this;
    }

    /// <summary>
    /// Strict ordering: equal keys give false both ways.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool IsLessLong(std.LongLess* @this, long* _Left, long* _Right)
    {
        return *_Left < *_Right;
    }

    /// <summary>
    /// The uint node uses the same layout as the long node: left link at 0, right at 8, key at 16
    /// and nil byte at 33.
    /// </summary>
    internal static unsafe sbyte* GetUintNodeIsNilPtr(std.UintTreeNodes._Node* _Pnode)
    {
        return (sbyte*)((byte*)_Pnode + 33);
    }

    internal static unsafe uint* GetUintNodeValuePtr(std.UintTreeNodes._Node* _Pnode)
    {
        return (uint*)((byte*)_Pnode + 16);
    }

    internal static unsafe std.UintTreeNodes._Node** GetUintNodeLeftLink(std.UintTreeNodes._Node* _Pnode)
    {
        return (std.UintTreeNodes._Node**)_Pnode;
    }

    internal static unsafe std.UintTreeNodes._Node** GetUintNodeRightLink(std.UintTreeNodes._Node* _Pnode)
    {
        return (std.UintTreeNodes._Node**)((byte*)_Pnode + 8);
    }

    /// <summary>
    /// Same construction as FindIteratorByKey, but it uses FindUintLowerBound on the uint-keyed
    /// tree.
    /// </summary>
    internal static unsafe std.UintIndexTree.iterator* FindIteratorByUintKey(std.UintIndexTree* @this, std.UintIndexTree.iterator* result, uint* _Keyval)
    {
        std.UintTreeNodes._Node* node = FindUintLowerBound(@this, _Keyval);
        *(void**)result = null;
        *(std.UintTreeNodes._Node**)((byte*)result + 4) = node;
        if (@this == null)
        {
            _invalid_parameter_noinfo();
        }
        *(void**)result = *(void**)@this;
        return result;
    }
}
