// Native types of this C++/CLI part that no file declares: the plainest declarations
// (their layout lives in the native half, which runs only inside the Windows host).
using System.Runtime.InteropServices;

[StructLayout(LayoutKind.Sequential, Size = 1)]
internal partial struct __MIDL___MIDL_itf_IMwtAddIn_0000_0000_0001
{
}

[StructLayout(LayoutKind.Sequential, Size = 1)]
internal partial struct __MIDL___MIDL_itf_IMwtAddIn_0000_0000_0002
{
}

[StructLayout(LayoutKind.Sequential, Size = 1)]
internal partial struct __MIDL___MIDL_itf_IMwtAddIn_0000_0000_0003
{
}

[StructLayout(LayoutKind.Sequential, Size = 1)]
internal partial struct __MIDL___MIDL_itf_IMwtAddIn_0000_0000_0004
{
}

[StructLayout(LayoutKind.Sequential, Size = 1)]
internal partial struct __MIDL___MIDL_itf_IMwtNotifications_0000_0000_0002
{
}

[StructLayout(LayoutKind.Sequential, Size = 1)]
internal partial struct __MIDL___MIDL_itf_IMwtNotifications_0000_0000_0003
{
}

[StructLayout(LayoutKind.Sequential, Size = 1)]
internal partial struct _GUID
{
}

[StructLayout(LayoutKind.Sequential, Size = 1)]
internal partial struct _RTL_CRITICAL_SECTION
{
}

[StructLayout(LayoutKind.Sequential, Size = 1)]
internal partial struct AFX_MSGMAP
{
}

/// <summary>
/// Its underlying type is int, and that int is what ReArrangePages passes across the native
/// boundary.
/// </summary>
internal enum ArrangementDataKind
{
    /// <summary>
    /// Takes the value 0, so it is also what default(ArrangementDataKind) yields.
    /// </summary>
    ge_ArrangementDataKindNone,
}

[StructLayout(LayoutKind.Sequential, Size = 1)]
internal partial struct AtlFileHandle
{
}

[StructLayout(LayoutKind.Sequential, Size = 1)]
internal partial struct RectangleArray
{
}

[StructLayout(LayoutKind.Sequential, Size = 1)]
internal partial struct CArchive
{
}

[StructLayout(LayoutKind.Sequential, Size = 1)]
internal partial struct CDataExchange
{
}

[StructLayout(LayoutKind.Sequential, Size = 1)]
internal partial struct CDialog
{
}

[StructLayout(LayoutKind.Sequential, Size = 1)]
internal partial struct CDocument
{
}

[StructLayout(LayoutKind.Sequential, Size = 1)]
internal partial struct CDumpContext
{
}

[StructLayout(LayoutKind.Sequential, Size = 1)]
internal partial struct CGdiObject
{
}

[StructLayout(LayoutKind.Sequential, Size = 1)]
internal partial struct CGeEventReceiver
{
}

[StructLayout(LayoutKind.Sequential, Size = 1)]
internal partial struct CGeLocalFind
{
}

[StructLayout(LayoutKind.Sequential, Size = 1)]
internal partial struct CGeTranslate
{
}

[StructLayout(LayoutKind.Sequential, Size = 1)]
internal partial struct ClientHandle
{
}

[StructLayout(LayoutKind.Sequential, Size = 1)]
internal partial struct CMenu
{
}

[StructLayout(LayoutKind.Sequential, Size = 1)]
internal partial struct CObject
{
}

[StructLayout(LayoutKind.Sequential, Size = 1)]
internal partial struct CPoint
{
}

[StructLayout(LayoutKind.Sequential, Size = 1)]
internal partial struct CPrintInfo
{
}

[StructLayout(LayoutKind.Sequential, Size = 1)]
internal partial struct CRect
{
}

[StructLayout(LayoutKind.Sequential, Size = 1)]
internal partial struct CRgn
{
}

[StructLayout(LayoutKind.Sequential, Size = 1)]
internal partial struct CRuntimeClass
{
}

[StructLayout(LayoutKind.Sequential, Size = 1)]
internal partial struct CSize
{
}

[StructLayout(LayoutKind.Sequential, Size = 1)]
internal partial struct CStringArray
{
}

[StructLayout(LayoutKind.Sequential, Size = 1)]
internal partial struct CUIntArray
{
}

[StructLayout(LayoutKind.Sequential, Size = 1)]
internal partial struct Cursor
{
}

[StructLayout(LayoutKind.Sequential, Size = 1)]
internal partial struct CView
{
}

[StructLayout(LayoutKind.Sequential, Size = 1)]
internal partial struct CWinApp
{
}

[StructLayout(LayoutKind.Sequential, Size = 1)]
internal partial struct DeviceContext
{
}

[StructLayout(LayoutKind.Sequential, Size = 1)]
internal partial struct EditorControlHandle
{
}

[StructLayout(LayoutKind.Sequential, Size = 1)]
internal partial struct EditorPrintHandle
{
}

[StructLayout(LayoutKind.Sequential, Size = 1)]
internal partial struct FpData
{
}

[StructLayout(LayoutKind.Sequential, Size = 1)]
internal partial struct GdBlock
{
}

[StructLayout(LayoutKind.Sequential, Size = 1)]
internal partial struct GdFpStatus
{
}

[StructLayout(LayoutKind.Sequential, Size = 1)]
internal partial struct GdGesObjectTab
{
}

[StructLayout(LayoutKind.Sequential, Size = 1)]
internal partial struct GdGraficData
{
}

[StructLayout(LayoutKind.Sequential, Size = 1)]
internal partial struct GdIntDoubleList
{
}

[StructLayout(LayoutKind.Sequential, Size = 1)]
internal partial struct GdLine
{
}

[StructLayout(LayoutKind.Sequential, Size = 1)]
internal partial struct GdObject
{
}

[StructLayout(LayoutKind.Sequential, Size = 1)]
internal partial struct GdTextLine
{
}

[StructLayout(LayoutKind.Sequential, Size = 1)]
internal partial struct GeActionTab
{
}

[StructLayout(LayoutKind.Sequential, Size = 1)]
internal partial struct GeBlock
{
}

[StructLayout(LayoutKind.Sequential, Size = 1)]
internal partial struct GeBlockTab
{
}

[StructLayout(LayoutKind.Sequential, Size = 1)]
internal partial struct GeDebugEvent
{
}

[StructLayout(LayoutKind.Sequential, Size = 1)]
internal partial struct GeFp
{
}

[StructLayout(LayoutKind.Sequential, Size = 1)]
internal partial struct GeFpTab
{
}

[StructLayout(LayoutKind.Sequential, Size = 1)]
internal partial struct GeInlineBoxTab
{
}

[StructLayout(LayoutKind.Sequential, Size = 1)]
internal partial struct GeKontaktTab
{
}

[StructLayout(LayoutKind.Sequential, Size = 1)]
internal partial struct GeLine
{
}

[StructLayout(LayoutKind.Sequential, Size = 1)]
internal partial struct GeLineTab
{
}

[StructLayout(LayoutKind.Sequential, Size = 1)]
internal partial struct GeStepTab
{
}

[StructLayout(LayoutKind.Sequential, Size = 1)]
internal partial struct GeTextLine
{
}

[StructLayout(LayoutKind.Sequential, Size = 1)]
internal partial struct GeTextLineTab
{
}

[StructLayout(LayoutKind.Sequential, Size = 1)]
internal partial struct GeTransTab
{
}

[StructLayout(LayoutKind.Sequential, Size = 1)]
internal partial struct GeVerzweigTab
{
}

[StructLayout(LayoutKind.Sequential, Size = 1)]
internal partial struct GraphicEditorHandle
{
}

[StructLayout(LayoutKind.Sequential, Size = 1)]
internal partial struct Handle
{
}

[StructLayout(LayoutKind.Sequential, Size = 1)]
internal partial struct HdFile
{
}

[StructLayout(LayoutKind.Sequential, Size = 1)]
internal partial struct HdFileIO
{
}

[StructLayout(LayoutKind.Sequential, Size = 1)]
internal partial struct HdReadAsc
{
}

[StructLayout(LayoutKind.Sequential, Size = 1)]
internal partial struct HRGN__
{
}

[StructLayout(LayoutKind.Sequential, Size = 1)]
internal partial struct IBusNavIO2
{
}

[StructLayout(LayoutKind.Sequential, Size = 1)]
internal partial struct IBusNavProp
{
}

[StructLayout(LayoutKind.Sequential, Size = 1)]
internal partial struct IBusNavTTIO
{
}

[StructLayout(LayoutKind.Sequential, Size = 1)]
internal partial struct IComponentManagement
{
}

[StructLayout(LayoutKind.Sequential, Size = 1)]
internal partial struct IDebugServer
{
}

[StructLayout(LayoutKind.Sequential, Size = 1)]
internal partial struct IEditorView
{
}

[StructLayout(LayoutKind.Sequential, Size = 1)]
internal partial struct ILocalFind
{
}

[StructLayout(LayoutKind.Sequential, Size = 1)]
internal partial struct IMwtCompilerSink
{
}

[StructLayout(LayoutKind.Sequential, Size = 1)]
internal partial struct IMwtNotifyAdvise
{
}

[StructLayout(LayoutKind.Sequential, Size = 1)]
internal partial struct IMwtOnlineSink
{
}

[StructLayout(LayoutKind.Sequential, Size = 1)]
internal partial struct InfoClientHandle
{
}

[StructLayout(LayoutKind.Sequential, Size = 1)]
internal partial struct InfoHandle
{
}

[StructLayout(LayoutKind.Sequential, Size = 1)]
internal partial struct IOwMessageStruct
{
}

[StructLayout(LayoutKind.Sequential, Size = 1)]
internal partial struct IPld
{
}

[StructLayout(LayoutKind.Sequential, Size = 1)]
internal partial struct ISecurityManager
{
}

[StructLayout(LayoutKind.Sequential, Size = 1)]
internal partial struct ISignalInfo
{
}

[StructLayout(LayoutKind.Sequential, Size = 1)]
internal partial struct ISupportErrorInfo
{
}

[StructLayout(LayoutKind.Sequential, Size = 1)]
internal partial struct ITranslate
{
}

[StructLayout(LayoutKind.Sequential, Size = 1)]
internal partial struct IUnknown
{
}

[StructLayout(LayoutKind.Sequential, Size = 1)]
internal partial struct IVarData
{
}

[StructLayout(LayoutKind.Sequential, Size = 1)]
internal partial struct IVarDataEdit
{
}

[StructLayout(LayoutKind.Sequential, Size = 1)]
internal partial struct ji
{
}

[StructLayout(LayoutKind.Sequential, Size = 1)]
internal partial struct PouClientHandle
{
}

[StructLayout(LayoutKind.Sequential, Size = 1)]
internal partial struct VarDataClientHandle
{
}

[StructLayout(LayoutKind.Sequential, Size = 1)]
internal partial struct LineCoorArray
{
}

[StructLayout(LayoutKind.Sequential, Size = 1)]
internal partial struct LongArray
{
}

[StructLayout(LayoutKind.Sequential, Size = 1)]
internal partial struct MessageArray
{
}

[StructLayout(LayoutKind.Sequential, Size = 1)]
internal partial struct LineCoor
{
}

[StructLayout(LayoutKind.Sequential, Size = 1)]
internal partial struct Pair
{
}

[StructLayout(LayoutKind.Sequential, Size = 1)]
internal partial struct PlcPwdManUtl_PlcAccessType
{
}

[StructLayout(LayoutKind.Sequential, Size = 1)]
internal partial struct PouHandle
{
}

[StructLayout(LayoutKind.Sequential, Size = 1)]
internal partial struct PrtPrintInfo
{
}

[StructLayout(LayoutKind.Sequential, Size = 1)]
internal partial struct StdStreamBuffer
{
}

[StructLayout(LayoutKind.Sequential, Size = 1)]
internal partial struct tagRECT
{
}

[StructLayout(LayoutKind.Sequential, Size = 1)]
internal partial struct TestHandle
{
}

[StructLayout(LayoutKind.Sequential, Size = 1)]
internal partial struct UiPoint
{
}

[StructLayout(LayoutKind.Sequential, Size = 1)]
internal partial struct UiRectangle
{
}

/// <summary>
/// Declares no named values and, being an enum, has no StructLayout unlike the structs around it. A
/// variable of this type still holds an int, 0 by default, and any int can be cast into it.
/// </summary>
internal enum UiTextAlign
{
}

[StructLayout(LayoutKind.Sequential, Size = 1)]
internal partial struct UiWindow
{
}

[StructLayout(LayoutKind.Sequential, Size = 1)]
internal partial struct UserControlHandle
{
}

[StructLayout(LayoutKind.Sequential, Size = 1)]
internal partial struct VarDataHandle
{
}

[StructLayout(LayoutKind.Sequential, Size = 1)]
internal partial struct Window
{
}

[StructLayout(LayoutKind.Sequential, Size = 1)]
internal partial struct WindowNative
{
}

namespace ATL
{

    [StructLayout(LayoutKind.Sequential, Size = 1)]
    internal partial struct _ATL_SAFE_ALLOCA_IMPL
    {

        [StructLayout(LayoutKind.Sequential, Size = 1)]
        internal partial struct ef
        {
        }
    }

    [StructLayout(LayoutKind.Sequential, Size = 1)]
    internal partial struct bg
    {
    }

    [StructLayout(LayoutKind.Sequential, Size = 1)]
    internal partial struct BusNavPtr
    {
    }

    [StructLayout(LayoutKind.Sequential, Size = 1)]
    internal partial struct BusNavRef
    {
    }

    [StructLayout(LayoutKind.Sequential, Size = 1)]
    internal partial struct CComAutoDeleteCriticalSection
    {
    }

    [StructLayout(LayoutKind.Sequential, Size = 1)]
    internal partial struct CComCriticalSection
    {
    }

    [StructLayout(LayoutKind.Sequential, Size = 1)]
    internal partial struct CComObjectRootBase
    {
    }

    [StructLayout(LayoutKind.Sequential, Size = 1)]
    internal partial struct CComSafeDeleteCriticalSection
    {
    }

    [StructLayout(LayoutKind.Sequential, Size = 1)]
    internal partial struct ComPointer
    {
    }

    [StructLayout(LayoutKind.Sequential, Size = 1)]
    internal partial struct ComponentManagementNoAddRef
    {
    }

    [StructLayout(LayoutKind.Sequential, Size = 1)]
    internal partial struct ComponentManagementPtr
    {
    }

    [StructLayout(LayoutKind.Sequential, Size = 1)]
    internal partial struct ComRefCount
    {
    }

    [StructLayout(LayoutKind.Sequential, Size = 1)]
    internal partial struct ComValuePtr
    {
    }

    [StructLayout(LayoutKind.Sequential, Size = 1)]
    internal partial struct Handle
    {
    }

    [StructLayout(LayoutKind.Sequential, Size = 1)]
    internal partial struct IAtlStringMgr
    {
    }

    [StructLayout(LayoutKind.Sequential, Size = 1)]
    internal partial struct il
    {
    }

    [StructLayout(LayoutKind.Sequential, Size = 1)]
    internal partial struct im
    {
    }

    [StructLayout(LayoutKind.Sequential, Size = 1)]
    internal partial struct InterfacePtr
    {
    }

    [StructLayout(LayoutKind.Sequential, Size = 1)]
    internal partial struct BusNavPropPtr
    {
    }

    [StructLayout(LayoutKind.Sequential, Size = 1)]
    internal partial struct BusNavPropRef
    {
    }

    [StructLayout(LayoutKind.Sequential, Size = 1)]
    internal partial struct BusNavTTIOPtr
    {
    }

    [StructLayout(LayoutKind.Sequential, Size = 1)]
    internal partial struct BusNavTTIORef
    {
    }

    [StructLayout(LayoutKind.Sequential, Size = 1)]
    internal partial struct iu
    {
    }

    [StructLayout(LayoutKind.Sequential, Size = 1)]
    internal partial struct jp
    {
    }

    [StructLayout(LayoutKind.Sequential, Size = 1)]
    internal partial struct SignalInfoPtr
    {
    }

    [StructLayout(LayoutKind.Sequential, Size = 1)]
    internal partial struct jt
    {
    }

    [StructLayout(LayoutKind.Sequential, Size = 1)]
    internal partial struct jx
    {
    }

    [StructLayout(LayoutKind.Sequential, Size = 1)]
    internal partial struct jy
    {
    }

    [StructLayout(LayoutKind.Sequential, Size = 1)]
    internal partial struct VarDataEditPtr
    {
    }

    [StructLayout(LayoutKind.Sequential, Size = 1)]
    internal partial struct VarDataEditRef
    {
    }

    [StructLayout(LayoutKind.Sequential, Size = 1)]
    internal partial struct NotifyAdviseNoAddRef
    {
    }

    [StructLayout(LayoutKind.Sequential, Size = 1)]
    internal partial struct NotifyAdvisePtr
    {
    }

    [StructLayout(LayoutKind.Sequential, Size = 1)]
    internal partial struct NotifyHolder
    {
    }

    [StructLayout(LayoutKind.Sequential, Size = 1)]
    internal partial struct NullablePtr
    {
    }

    [StructLayout(LayoutKind.Sequential, Size = 1)]
    internal partial struct ObjectData
    {
    }

    [StructLayout(LayoutKind.Sequential, Size = 1)]
    internal partial struct ObjectPtr
    {
    }

    [StructLayout(LayoutKind.Sequential, Size = 1)]
    internal partial struct RawPtr
    {
    }

    [StructLayout(LayoutKind.Sequential, Size = 1)]
    internal partial struct RefCountedObject
    {
    }

    [StructLayout(LayoutKind.Sequential, Size = 1)]
    internal partial struct SecurityManagerNoAddRef
    {
    }

    [StructLayout(LayoutKind.Sequential, Size = 1)]
    internal partial struct SecurityManagerPtr
    {
    }

    [StructLayout(LayoutKind.Sequential, Size = 1)]
    internal partial struct UnknownPtr
    {
    }

    [StructLayout(LayoutKind.Sequential, Size = 1)]
    internal partial struct VarDataPtr
    {
    }

    [StructLayout(LayoutKind.Sequential, Size = 1)]
    internal partial struct VarDataRef
    {
    }
}

namespace e
{

    [StructLayout(LayoutKind.Sequential, Size = 1)]
    internal partial struct __l5
    {

        [StructLayout(LayoutKind.Sequential, Size = 1)]
        internal partial struct LineCoor
        {
        }
    }
}

namespace gd
{

    /// <summary>
    /// Like every enum in the gd namespace, it declares no members. Its values exist only as casts
    /// from int, with 0 as the default.
    /// </summary>
    internal enum GdBlockType
    {
    }

    internal enum GdDirection
    {
    }

    internal enum GdLineArt
    {
    }

    internal enum GdObjectTyp
    {
    }

    [StructLayout(LayoutKind.Sequential, Size = 1)]
    internal partial struct GdRichtung
    {
    }

    internal enum GdSeite
    {
    }

    internal enum GdTextTyp
    {
    }
}

namespace std
{

    [StructLayout(LayoutKind.Sequential, Size = 1)]
    internal partial struct _Aux_cont
    {
    }

    [StructLayout(LayoutKind.Sequential, Size = 1)]
    internal partial struct _Container_base_aux
    {
    }

    [StructLayout(LayoutKind.Sequential, Size = 1)]
    internal partial struct _Iterator_base_aux
    {
    }

    [StructLayout(LayoutKind.Sequential, Size = 1)]
    internal partial struct Allocator
    {
    }

    [StructLayout(LayoutKind.Sequential, Size = 1)]
    internal partial struct AuxAllocator
    {
    }

    [StructLayout(LayoutKind.Sequential, Size = 1)]
    internal partial struct AuxiliaryContainer
    {
    }

    [StructLayout(LayoutKind.Sequential, Size = 1)]
    internal partial struct Buffer
    {
    }

    [StructLayout(LayoutKind.Sequential, Size = 1)]
    internal partial struct bx
    {
    }

    [StructLayout(LayoutKind.Sequential, Size = 1)]
    internal partial struct gn
    {

        [StructLayout(LayoutKind.Sequential, Size = 1)]
        internal partial struct const_iterator
        {
        }

        [StructLayout(LayoutKind.Sequential, Size = 1)]
        internal partial struct iterator
        {
        }
    }

    [StructLayout(LayoutKind.Sequential, Size = 1)]
    internal partial struct go
    {

        [StructLayout(LayoutKind.Sequential, Size = 1)]
        internal partial struct const_iterator
        {
        }

        [StructLayout(LayoutKind.Sequential, Size = 1)]
        internal partial struct iterator
        {
        }
    }

    [StructLayout(LayoutKind.Sequential, Size = 1)]
    internal partial struct gq
    {
    }

    [StructLayout(LayoutKind.Sequential, Size = 1)]
    internal partial struct UintLess
    {
    }

    [StructLayout(LayoutKind.Sequential, Size = 1)]
    internal partial struct gv
    {
    }

    [StructLayout(LayoutKind.Sequential, Size = 1)]
    internal partial struct gx
    {
    }

    [StructLayout(LayoutKind.Sequential, Size = 1)]
    internal partial struct hc
    {

        [StructLayout(LayoutKind.Sequential, Size = 1)]
        internal partial struct _Node
        {
        }
    }

    [StructLayout(LayoutKind.Sequential, Size = 1)]
    internal partial struct hd
    {

        [StructLayout(LayoutKind.Sequential, Size = 1)]
        internal partial struct _Node
        {
        }
    }

    [StructLayout(LayoutKind.Sequential, Size = 1)]
    internal partial struct he
    {
    }

    [StructLayout(LayoutKind.Sequential, Size = 1)]
    internal partial struct HeadContainer
    {
    }

    [StructLayout(LayoutKind.Sequential, Size = 1)]
    internal partial struct hf
    {
    }

    [StructLayout(LayoutKind.Sequential, Size = 1)]
    internal partial struct hn
    {
    }

    [StructLayout(LayoutKind.Sequential, Size = 1)]
    internal partial struct hw
    {
    }

    [StructLayout(LayoutKind.Sequential, Size = 1)]
    internal partial struct TreeNodeAllocator
    {
    }

    [StructLayout(LayoutKind.Sequential, Size = 1)]
    internal partial struct TreeNodePointerAllocator
    {
    }

    [StructLayout(LayoutKind.Sequential, Size = 1)]
    internal partial struct ListNodeAllocator
    {
    }

    [StructLayout(LayoutKind.Sequential, Size = 1)]
    internal partial struct ListNodePointerAllocator
    {
    }

    [StructLayout(LayoutKind.Sequential, Size = 1)]
    internal partial struct ib
    {
    }

    [StructLayout(LayoutKind.Sequential, Size = 1)]
    internal partial struct ic
    {
    }

    [StructLayout(LayoutKind.Sequential, Size = 1)]
    internal partial struct ie
    {
    }

    [StructLayout(LayoutKind.Sequential, Size = 1)]
    internal partial struct ig
    {
    }

    [StructLayout(LayoutKind.Sequential, Size = 1)]
    internal partial struct logic_error
    {
    }

    [StructLayout(LayoutKind.Sequential, Size = 1)]
    internal partial struct LongIndexMap
    {
    }

    [StructLayout(LayoutKind.Sequential, Size = 1)]
    internal partial struct LongIndexTree
    {

        [StructLayout(LayoutKind.Sequential, Size = 1)]
        internal partial struct const_iterator
        {
        }

        [StructLayout(LayoutKind.Sequential, Size = 1)]
        internal partial struct iterator
        {
        }
    }

    [StructLayout(LayoutKind.Sequential, Size = 1)]
    internal partial struct LongLess
    {
    }

    [StructLayout(LayoutKind.Sequential, Size = 1)]
    internal partial struct LongTreeAux
    {
    }

    [StructLayout(LayoutKind.Sequential, Size = 1)]
    internal partial struct LongTreeHead
    {
    }

    [StructLayout(LayoutKind.Sequential, Size = 1)]
    internal partial struct LongTreeNodes
    {

        [StructLayout(LayoutKind.Sequential, Size = 1)]
        internal partial struct _Node
        {
        }
    }

    [StructLayout(LayoutKind.Sequential, Size = 1)]
    internal partial struct LongTreeStorage
    {
    }

    [StructLayout(LayoutKind.Sequential, Size = 1)]
    internal partial struct LongUintPair
    {
    }

    [StructLayout(LayoutKind.Sequential, Size = 1)]
    internal partial struct NodeAllocator
    {
    }

    [StructLayout(LayoutKind.Sequential, Size = 1)]
    internal partial struct NodePointerAllocator
    {
    }

    [StructLayout(LayoutKind.Sequential, Size = 1)]
    internal partial struct Pair
    {
    }

    [StructLayout(LayoutKind.Sequential, Size = 1)]
    internal partial struct PairStorage
    {
    }

    [StructLayout(LayoutKind.Sequential, Size = 1)]
    internal partial struct RootContainer
    {

        [StructLayout(LayoutKind.Sequential, Size = 1)]
        internal partial struct _Node
        {
        }
    }

    [StructLayout(LayoutKind.Sequential, Size = 1)]
    internal partial struct TailContainer
    {
    }

    [StructLayout(LayoutKind.Sequential, Size = 1)]
    internal partial struct UintIndexMap
    {
    }

    [StructLayout(LayoutKind.Sequential, Size = 1)]
    internal partial struct UintIndexTree
    {

        [StructLayout(LayoutKind.Sequential, Size = 1)]
        internal partial struct const_iterator
        {
        }

        [StructLayout(LayoutKind.Sequential, Size = 1)]
        internal partial struct iterator
        {
        }
    }

    [StructLayout(LayoutKind.Sequential, Size = 1)]
    internal partial struct UintLongPair
    {
    }

    [StructLayout(LayoutKind.Sequential, Size = 1)]
    internal partial struct UintTreeAux
    {
    }

    [StructLayout(LayoutKind.Sequential, Size = 1)]
    internal partial struct UintTreeHead
    {
    }

    [StructLayout(LayoutKind.Sequential, Size = 1)]
    internal partial struct UintTreeNodes
    {

        [StructLayout(LayoutKind.Sequential, Size = 1)]
        internal partial struct _Node
        {
        }
    }

    [StructLayout(LayoutKind.Sequential, Size = 1)]
    internal partial struct UintTreeStorage
    {
    }
}
