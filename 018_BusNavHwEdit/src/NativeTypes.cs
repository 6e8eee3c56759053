// Native types of this C++/CLI part that no file declares: the plainest declarations
// (their layout lives in the native half, which runs only inside the Windows host).
using System.Runtime.InteropServices;

/// <summary>
/// The only member is __uninitialized, value 0, so default or zero-filled storage of this enum
/// already equals it; any other state has to be added here before code can name it.
/// </summary>
internal enum __enative_startup_state
{
    /// <summary>
    /// Takes 0 as the first member without an initializer; a member inserted above it would shift
    /// it to 1, since C# numbers unassigned members upward from the previous one.
    /// </summary>
    __uninitialized,
}

[StructLayout(LayoutKind.Sequential, Size = 1)]
internal partial struct __POSITION
{
}

[StructLayout(LayoutKind.Sequential, Size = 1)]
internal partial struct _GUID
{
}

[StructLayout(LayoutKind.Sequential, Size = 1)]
internal partial struct _POINTL
{
}

[StructLayout(LayoutKind.Sequential, Size = 1)]
internal partial struct _RECTL
{
}

[StructLayout(LayoutKind.Sequential, Size = 1)]
internal partial struct _RTL_CRITICAL_SECTION
{
}

[StructLayout(LayoutKind.Sequential, Size = 1)]
internal partial struct _Vector_val
{
}

[StructLayout(LayoutKind.Sequential, Size = 1)]
internal partial struct AdditionalItemArray
{
}

[StructLayout(LayoutKind.Sequential, Size = 1)]
internal partial struct AFX_MSGMAP
{
}

[StructLayout(LayoutKind.Sequential, Size = 1)]
internal partial struct CArchive
{
    /// <summary>
    /// m_nMode is the only field CArchive declares. StructLayout Size = 1 only sets a minimum size,
    /// so the struct still grows to hold this int; for the empty structs around it, 1 is the size
    /// they would get anyway.
    /// </summary>
    internal int m_nMode;
}

[StructLayout(LayoutKind.Sequential, Size = 1)]
internal partial struct CBitmap
{
}

[StructLayout(LayoutKind.Sequential, Size = 1)]
internal partial struct CBnProject
{
}

[StructLayout(LayoutKind.Sequential, Size = 1)]
internal partial struct CBrush
{
}

[StructLayout(LayoutKind.Sequential, Size = 1)]
internal partial struct CBusNavHwEditApp
{
}

[StructLayout(LayoutKind.Sequential, Size = 1)]
internal partial struct CBusNavHwEditCtrl
{
}

[StructLayout(LayoutKind.Sequential, Size = 1)]
internal partial struct CDataExchange
{
}

[StructLayout(LayoutKind.Sequential, Size = 1)]
internal partial struct CDC
{
}

[StructLayout(LayoutKind.Sequential, Size = 1)]
internal partial struct CDeviceErrorHandler
{
}

[StructLayout(LayoutKind.Sequential, Size = 1)]
internal partial struct CDeviceGraphic
{
}

[StructLayout(LayoutKind.Sequential, Size = 1)]
internal partial struct CDialog
{
}

[StructLayout(LayoutKind.Sequential, Size = 1)]
internal partial struct CGdiObject
{
}

[StructLayout(LayoutKind.Sequential, Size = 1)]
internal partial struct ChannelSignalArray
{
}

[StructLayout(LayoutKind.Sequential, Size = 1)]
internal partial struct CHwEditWizCtrl
{
}

[StructLayout(LayoutKind.Sequential, Size = 1)]
internal partial struct ComBase
{
}

[StructLayout(LayoutKind.Sequential, Size = 1)]
internal partial struct ComBaseImpl
{
}

[StructLayout(LayoutKind.Sequential, Size = 1)]
internal partial struct COnlineSignal
{
}

[StructLayout(LayoutKind.Sequential, Size = 1)]
internal partial struct ConnectorArray
{
}

[StructLayout(LayoutKind.Sequential, Size = 1)]
internal partial struct CP210xHelper
{
}

[StructLayout(LayoutKind.Sequential, Size = 1)]
internal partial struct CProperty
{
}

[StructLayout(LayoutKind.Sequential, Size = 1)]
internal partial struct CPropertyHandler
{
}

[StructLayout(LayoutKind.Sequential, Size = 1)]
internal partial struct CPtrArray
{
}

[StructLayout(LayoutKind.Sequential, Size = 1)]
internal partial struct CrcAccumulator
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
internal partial struct CSafeGridDlg
{
}

[StructLayout(LayoutKind.Sequential, Size = 1)]
internal partial struct CWinApp
{
}

[StructLayout(LayoutKind.Sequential, Size = 1)]
internal partial struct CWnd
{
}

[StructLayout(LayoutKind.Sequential, Size = 1)]
internal partial struct D_SDIODEVICE_GROUP
{
}

[StructLayout(LayoutKind.Sequential, Size = 1)]
internal partial struct DequeBase
{
}

[StructLayout(LayoutKind.Sequential, Size = 1)]
internal partial struct DescPictureArray
{
}

[StructLayout(LayoutKind.Sequential, Size = 1)]
internal partial struct DeviceGroupList
{
}

[StructLayout(LayoutKind.Sequential, Size = 1)]
internal partial struct DeviceMetaBitstreamList
{
}

[StructLayout(LayoutKind.Sequential, Size = 1)]
internal partial struct DeviceMetaCrcList
{
}

[StructLayout(LayoutKind.Sequential, Size = 1)]
internal partial struct DeviceParamEnumList
{
}

[StructLayout(LayoutKind.Sequential, Size = 1)]
internal partial struct DeviceParamList
{
}

[StructLayout(LayoutKind.Sequential, Size = 1)]
internal partial struct DLGITEMTEMPLATE
{
}

[StructLayout(LayoutKind.Sequential, Size = 1)]
internal partial struct DLGTEMPLATE
{
}

[StructLayout(LayoutKind.Sequential, Size = 1)]
internal partial struct ElementArray
{
}

[StructLayout(LayoutKind.Sequential, Size = 1)]
internal partial struct ElementPtrArray
{
}

[StructLayout(LayoutKind.Sequential, Size = 1)]
internal partial struct GpGraphics
{
}

[StructLayout(LayoutKind.Sequential, Size = 1)]
internal partial struct GpImage
{
}

[StructLayout(LayoutKind.Sequential, Size = 1)]
internal partial struct HashTable2
{
}

[StructLayout(LayoutKind.Sequential, Size = 1)]
internal partial struct HBITMAP__
{
}

[StructLayout(LayoutKind.Sequential, Size = 1)]
internal partial struct HBRUSH__
{
}

[StructLayout(LayoutKind.Sequential, Size = 1)]
internal partial struct HDC__
{
}

[StructLayout(LayoutKind.Sequential, Size = 1)]
internal partial struct HINSTANCE__
{
}

[StructLayout(LayoutKind.Sequential, Size = 1)]
internal partial struct HMENU__
{
}

[StructLayout(LayoutKind.Sequential, Size = 1)]
internal partial struct HotspotArray
{
}

[StructLayout(LayoutKind.Sequential, Size = 1)]
internal partial struct HRGN__
{
}

[StructLayout(LayoutKind.Sequential, Size = 1)]
internal partial struct HWND__
{
}

[StructLayout(LayoutKind.Sequential, Size = 1)]
internal partial struct IAdviseSink
{
}

[StructLayout(LayoutKind.Sequential, Size = 1)]
internal partial struct IBindCtx
{
}

[StructLayout(LayoutKind.Sequential, Size = 1)]
internal partial struct IDataObject
{
}

[StructLayout(LayoutKind.Sequential, Size = 1)]
internal partial struct IDispatch
{
}

[StructLayout(LayoutKind.Sequential, Size = 1)]
internal partial struct IDocHostUIHandlerDispatch
{
}

[StructLayout(LayoutKind.Sequential, Size = 1)]
internal partial struct IDropTarget
{
}

[StructLayout(LayoutKind.Sequential, Size = 1)]
internal partial struct IEnumFORMATETC
{
}

[StructLayout(LayoutKind.Sequential, Size = 1)]
internal partial struct IFontDisp
{
}

[StructLayout(LayoutKind.Sequential, Size = 1)]
internal partial struct IMoniker
{
}

[StructLayout(LayoutKind.Sequential, Size = 1)]
internal partial struct IntArray
{
}

[StructLayout(LayoutKind.Sequential, Size = 1)]
internal partial struct IObjectWithSite
{
}

[StructLayout(LayoutKind.Sequential, Size = 1)]
internal partial struct IOleClientSite
{
}

[StructLayout(LayoutKind.Sequential, Size = 1)]
internal partial struct IOleInPlaceActiveObject
{
}

[StructLayout(LayoutKind.Sequential, Size = 1)]
internal partial struct IOleInPlaceUIWindow
{
}

[StructLayout(LayoutKind.Sequential, Size = 1)]
internal partial struct IProvideClassInfo2
{
}

[StructLayout(LayoutKind.Sequential, Size = 1)]
internal partial struct IStorage
{
}

[StructLayout(LayoutKind.Sequential, Size = 1)]
internal partial struct IStream
{
}

[StructLayout(LayoutKind.Sequential, Size = 1)]
internal partial struct IUnknown
{
}

[StructLayout(LayoutKind.Sequential, Size = 1)]
internal partial struct IXMLDOMElement
{
}

[StructLayout(LayoutKind.Sequential, Size = 1)]
internal partial struct IXMLDOMNode
{
}

[StructLayout(LayoutKind.Sequential, Size = 1)]
internal partial struct IXMLDOMNodeList
{
}

[StructLayout(LayoutKind.Sequential, Size = 1)]
internal partial struct LanguageSupport
{
}

[StructLayout(LayoutKind.Sequential, Size = 1)]
internal partial struct ListHeader
{
}

[StructLayout(LayoutKind.Sequential, Size = 1)]
internal partial struct ListIterator
{
}

[StructLayout(LayoutKind.Sequential, Size = 1)]
internal partial struct ListIteratorValue
{
}

[StructLayout(LayoutKind.Sequential, Size = 1)]
internal partial struct ListWrapper
{
}

[StructLayout(LayoutKind.Sequential, Size = 1)]
internal partial struct MapHeader
{
}

[StructLayout(LayoutKind.Sequential, Size = 1)]
internal partial struct MapIterator
{
}

[StructLayout(LayoutKind.Sequential, Size = 1)]
internal partial struct MapIteratorValue
{
}

[StructLayout(LayoutKind.Sequential, Size = 1)]
internal partial struct MapWrapper
{
}

[StructLayout(LayoutKind.Sequential, Size = 1)]
internal partial struct NativeHandle
{
}

[StructLayout(LayoutKind.Sequential, Size = 1)]
internal partial struct NodeListPtr
{
}

[StructLayout(LayoutKind.Sequential, Size = 1)]
internal partial struct NodeMap
{

    [StructLayout(LayoutKind.Sequential, Size = 1)]
    internal partial struct _List_position
    {
    }
}

[StructLayout(LayoutKind.Sequential, Size = 1)]
internal partial struct PointerArray
{
}

[StructLayout(LayoutKind.Sequential, Size = 1)]
internal partial struct PostDllMain
{
}

[StructLayout(LayoutKind.Sequential, Size = 1)]
internal partial struct PostRawDllMain
{
}

[StructLayout(LayoutKind.Sequential, Size = 1)]
internal partial struct ProcessDataArray
{
}

[StructLayout(LayoutKind.Sequential, Size = 1)]
internal partial struct PropertyArray
{
}

[StructLayout(LayoutKind.Sequential, Size = 1)]
internal partial struct QueueBase
{
}

[StructLayout(LayoutKind.Sequential, Size = 1)]
internal partial struct StringBuffer
{
}

[StructLayout(LayoutKind.Sequential, Size = 1)]
internal partial struct T_ADDITIONAL_ITEM
{
}

[StructLayout(LayoutKind.Sequential, Size = 1)]
internal partial struct T_BUSNAV_IOBUFFERS
{
    /// <summary>
    /// These seven fields repeat the names and order of the first seven of T_BUSNAV_CTO in
    /// NativeTypes.Fields.cs. The two are distinct C# types with no conversion, so moving values
    /// between them means assigning each field by name.
    /// </summary>
    internal uint ulInputDQ;
    /// <summary>
    /// Same uint type as the matching field of T_BUSNAV_CTO, so a field-by-field copy needs no
    /// cast.
    /// </summary>
    internal uint ulOutputDQ;
    internal uint ulInputSI;
    internal uint ulOutputSI;
    internal uint ulInputDI;
    internal uint ulOutputDI;
    /// <summary>
    /// The struct ends here; T_BUSNAV_CTO continues past this field with ulAccessPoint through
    /// ulSubSlot, which have no counterpart in this type.
    /// </summary>
    internal uint ulFirstByteQualifier;
}

[StructLayout(LayoutKind.Sequential, Size = 1)]
internal partial struct T_DESC_PICTURE
{
}

[StructLayout(LayoutKind.Sequential, Size = 1)]
internal partial struct T_DEVICE_HOTSPOT
{
}

[StructLayout(LayoutKind.Sequential, Size = 1)]
internal partial struct T_DEVICE_TERMINAL
{
}

[StructLayout(LayoutKind.Sequential, Size = 1)]
internal partial struct T_ELEMENT_REFERENCE
{
}

[StructLayout(LayoutKind.Sequential, Size = 1)]
internal partial struct T_PROCESS_DATA_ITEM
{
}

[StructLayout(LayoutKind.Sequential, Size = 1)]
internal partial struct T_PROJECT_FILE_DEVICE
{
}

[StructLayout(LayoutKind.Sequential, Size = 1)]
internal partial struct T_SDIODEVICE_BITSTREAM
{
}

[StructLayout(LayoutKind.Sequential, Size = 1)]
internal partial struct T_SDIODEVICE_METABITSTREAM
{
}

[StructLayout(LayoutKind.Sequential, Size = 1)]
internal partial struct T_SDIODEVICE_METABITSTREAM_CUSTOM_CRC
{
}

[StructLayout(LayoutKind.Sequential, Size = 1)]
internal partial struct T_SDIODEVICE_PARAM_ENUM
{
}

[StructLayout(LayoutKind.Sequential, Size = 1)]
internal partial struct T_SPECIFIC_PROPERTY
{
}

[StructLayout(LayoutKind.Sequential, Size = 1)]
internal partial struct T_TWIN_SIGNAL
{
}

[StructLayout(LayoutKind.Sequential, Size = 1)]
internal partial struct T_TWO_CHANNEL_SIGNAL
{
}

[StructLayout(LayoutKind.Sequential, Size = 1)]
internal partial struct tagCONTROLINFO
{
}

[StructLayout(LayoutKind.Sequential, Size = 1)]
internal partial struct tagDVTARGETDEVICE
{
}

[StructLayout(LayoutKind.Sequential, Size = 1)]
internal partial struct tagFORMATETC
{
}

/// <summary>
/// OUTSIDE is 0 and HIT is 1, so a default or zero-filled tagHITRESULT reads as OUTSIDE. A test
/// written as "!= HITRESULT_OUTSIDE" and one written as "== HITRESULT_HIT" agree only while these
/// two are the values in play; an int cast into the enum can carry other numbers, and then the two
/// tests disagree.
/// </summary>
internal enum tagHITRESULT
{
    /// <summary>
    /// Value 0, so it is also default(tagHITRESULT).
    /// </summary>
    HITRESULT_OUTSIDE,
    /// <summary>
    /// Value 1, taken implicitly from OUTSIDE plus one.
    /// </summary>
    HITRESULT_HIT,
}

[StructLayout(LayoutKind.Sequential, Size = 1)]
internal partial struct tagLOGPALETTE
{
}

[StructLayout(LayoutKind.Sequential, Size = 1)]
internal partial struct tagMINMAXINFO
{
}

[StructLayout(LayoutKind.Sequential, Size = 1)]
internal partial struct tagMSG
{
}

[StructLayout(LayoutKind.Sequential, Size = 1)]
internal partial struct tagOleMenuGroupWidths
{
}

[StructLayout(LayoutKind.Sequential, Size = 1)]
internal partial struct tagPOINT
{
}

[StructLayout(LayoutKind.Sequential, Size = 1)]
internal partial struct tagPOINTF
{
}

[StructLayout(LayoutKind.Sequential, Size = 1)]
internal partial struct tagQACONTAINER
{
}

[StructLayout(LayoutKind.Sequential, Size = 1)]
internal partial struct tagQACONTROL
{
}

[StructLayout(LayoutKind.Sequential, Size = 1)]
internal partial struct tagRECT
{
    /// <summary>
    /// tagRECT is the only rectangle type here with named coordinate fields, each an int; CRect,
    /// _RECTL and Gdiplus.Rect are all declared empty.
    /// </summary>
    internal int top;
    internal int left;
    internal int bottom;
    internal int right;
}

[StructLayout(LayoutKind.Sequential, Size = 1)]
internal partial struct tagRGBQUAD
{
}

[StructLayout(LayoutKind.Sequential, Size = 1)]
internal partial struct tagSIZE
{
}

[StructLayout(LayoutKind.Sequential, Size = 1)]
internal partial struct tagSTGMEDIUM
{
}

[StructLayout(LayoutKind.Sequential, Size = 1)]
internal partial struct tagTEXTMETRICA
{
}

[StructLayout(LayoutKind.Sequential, Size = 1)]
internal partial struct tagVARIANT
{
}

[StructLayout(LayoutKind.Sequential, Size = 1)]
internal partial struct ThisModule
{
}

[StructLayout(LayoutKind.Sequential, Size = 1)]
internal partial struct TwinSignalArray
{
}

[StructLayout(LayoutKind.Sequential, Size = 1)]
internal partial struct TwinSignalArray2
{
}

[StructLayout(LayoutKind.Sequential, Size = 1)]
internal partial struct VectorBase
{
}

[StructLayout(LayoutKind.Sequential, Size = 1)]
internal partial struct VectorIterator
{
}

namespace ATL
{

    [StructLayout(LayoutKind.Sequential, Size = 1)]
    internal partial struct _ATL_MSG
    {
    }

    [StructLayout(LayoutKind.Sequential, Size = 1)]
    internal partial struct _ATL_SAFE_ALLOCA_IMPL
    {

        [StructLayout(LayoutKind.Sequential, Size = 1)]
        internal partial struct SafeAllocaBuffer
        {

            [StructLayout(LayoutKind.Sequential, Size = 1)]
            internal partial struct CAtlSafeAllocBufferNode
            {
            }
        }
    }

    [StructLayout(LayoutKind.Sequential, Size = 1)]
    internal partial struct _IDispEvent
    {
    }

    [StructLayout(LayoutKind.Sequential, Size = 1)]
    internal partial struct ActiveObjectPtr
    {
    }

    [StructLayout(LayoutKind.Sequential, Size = 1)]
    internal partial struct AdviseHolder
    {
    }

    [StructLayout(LayoutKind.Sequential, Size = 1)]
    internal partial struct AmbientHost
    {
    }

    [StructLayout(LayoutKind.Sequential, Size = 1)]
    internal partial struct AnsiStringBuffer
    {
    }

    [StructLayout(LayoutKind.Sequential, Size = 1)]
    internal partial struct ATL_PROPMAP_ENTRY
    {
    }

    [StructLayout(LayoutKind.Sequential, Size = 1)]
    internal partial struct AuxiliaryPtr
    {
    }

    [StructLayout(LayoutKind.Sequential, Size = 1)]
    internal partial struct AuxiliaryPtrBase
    {
    }

    [StructLayout(LayoutKind.Sequential, Size = 1)]
    internal partial struct BinaryWrapper
    {
    }

    [StructLayout(LayoutKind.Sequential, Size = 1)]
    internal partial struct BstrHolder
    {
    }

    [StructLayout(LayoutKind.Sequential, Size = 1)]
    internal partial struct CAxFrameWindow
    {
    }

    [StructLayout(LayoutKind.Sequential, Size = 1)]
    internal partial struct CAxHostWindow
    {
    }

    [StructLayout(LayoutKind.Sequential, Size = 1)]
    internal partial struct CAxUIWindow
    {
    }

    [StructLayout(LayoutKind.Sequential, Size = 1)]
    internal partial struct CComAutoDeleteCriticalSection
    {
    }

    [StructLayout(LayoutKind.Sequential, Size = 1)]
    internal partial struct CComControlBase
    {
    }

    [StructLayout(LayoutKind.Sequential, Size = 1)]
    internal partial struct CComCriticalSection
    {
    }

    [StructLayout(LayoutKind.Sequential, Size = 1)]
    internal partial struct CComSafeDeleteCriticalSection
    {
    }

    [StructLayout(LayoutKind.Sequential, Size = 1)]
    internal partial struct CComTypeInfoHolder
    {
    }

    [StructLayout(LayoutKind.Sequential, Size = 1)]
    internal partial struct CComVariant
    {
    }

    [StructLayout(LayoutKind.Sequential, Size = 1)]
    internal partial struct ConnectionHolder
    {
    }

    [StructLayout(LayoutKind.Sequential, Size = 1)]
    internal partial struct ConnectionHost
    {
    }

    [StructLayout(LayoutKind.Sequential, Size = 1)]
    internal partial struct ConnectionPointHost
    {
    }

    [StructLayout(LayoutKind.Sequential, Size = 1)]
    internal partial struct ControlContainer
    {
    }

    [StructLayout(LayoutKind.Sequential, Size = 1)]
    internal partial struct ControlHandle
    {
    }

    [StructLayout(LayoutKind.Sequential, Size = 1)]
    internal partial struct ControlLink
    {
    }

    [StructLayout(LayoutKind.Sequential, Size = 1)]
    internal partial struct ControlPointer
    {
    }

    [StructLayout(LayoutKind.Sequential, Size = 1)]
    internal partial struct ControlRef
    {
    }

    [StructLayout(LayoutKind.Sequential, Size = 1)]
    internal partial struct ControlReleaser
    {
    }

    [StructLayout(LayoutKind.Sequential, Size = 1)]
    internal partial struct ControlSite
    {
    }

    [StructLayout(LayoutKind.Sequential, Size = 1)]
    internal partial struct ControlWindow
    {
    }

    [StructLayout(LayoutKind.Sequential, Size = 1)]
    internal partial struct ControlWrapper
    {
    }

    [StructLayout(LayoutKind.Sequential, Size = 1)]
    internal partial struct CWindow
    {
    }

    [StructLayout(LayoutKind.Sequential, Size = 1)]
    internal partial struct DataObjectHolder
    {
    }

    [StructLayout(LayoutKind.Sequential, Size = 1)]
    internal partial struct DataObjectHost
    {
    }

    [StructLayout(LayoutKind.Sequential, Size = 1)]
    internal partial struct DispatchPtr
    {
    }

    [StructLayout(LayoutKind.Sequential, Size = 1)]
    internal partial struct DocHostHandler
    {
    }

    [StructLayout(LayoutKind.Sequential, Size = 1)]
    internal partial struct EventHolder
    {
    }

    [StructLayout(LayoutKind.Sequential, Size = 1)]
    internal partial struct EventObject
    {
    }

    [StructLayout(LayoutKind.Sequential, Size = 1)]
    internal partial struct ExtentHolder
    {
    }

    [StructLayout(LayoutKind.Sequential, Size = 1)]
    internal partial struct ExtentObject
    {
    }

    [StructLayout(LayoutKind.Sequential, Size = 1)]
    internal partial struct FontPtr
    {
    }

    [StructLayout(LayoutKind.Sequential, Size = 1)]
    internal partial struct FontPtrBase
    {
    }

    [StructLayout(LayoutKind.Sequential, Size = 1)]
    internal partial struct FrameObject
    {
    }

    [StructLayout(LayoutKind.Sequential, Size = 1)]
    internal partial struct FrameWrapper
    {
    }

    [StructLayout(LayoutKind.Sequential, Size = 1)]
    internal partial struct HostBase
    {
    }

    [StructLayout(LayoutKind.Sequential, Size = 1)]
    internal partial struct HostedControl
    {
    }

    [StructLayout(LayoutKind.Sequential, Size = 1)]
    internal partial struct HostFrame
    {
    }

    [StructLayout(LayoutKind.Sequential, Size = 1)]
    internal partial struct HostFrameBase
    {
    }

    [StructLayout(LayoutKind.Sequential, Size = 1)]
    internal partial struct HostInner
    {
    }

    [StructLayout(LayoutKind.Sequential, Size = 1)]
    internal partial struct HostLink
    {
    }

    [StructLayout(LayoutKind.Sequential, Size = 1)]
    internal partial struct HostPointer
    {
    }

    [StructLayout(LayoutKind.Sequential, Size = 1)]
    internal partial struct InPlaceObject
    {
    }

    [StructLayout(LayoutKind.Sequential, Size = 1)]
    internal partial struct InPlaceObjectEx
    {
    }

    [StructLayout(LayoutKind.Sequential, Size = 1)]
    internal partial struct InPlaceObjectHost
    {
    }

    [StructLayout(LayoutKind.Sequential, Size = 1)]
    internal partial struct InternalLink
    {
    }

    [StructLayout(LayoutKind.Sequential, Size = 1)]
    internal partial struct LinkedControl
    {
    }

    [StructLayout(LayoutKind.Sequential, Size = 1)]
    internal partial struct ListenerA
    {
    }

    [StructLayout(LayoutKind.Sequential, Size = 1)]
    internal partial struct ListenerB
    {
    }

    [StructLayout(LayoutKind.Sequential, Size = 1)]
    internal partial struct ListenerBase
    {
    }

    [StructLayout(LayoutKind.Sequential, Size = 1)]
    internal partial struct MiscHolder
    {
    }

    [StructLayout(LayoutKind.Sequential, Size = 1)]
    internal partial struct MiscObject
    {
    }

    [StructLayout(LayoutKind.Sequential, Size = 1)]
    internal partial struct OleControlHost
    {
    }

    [StructLayout(LayoutKind.Sequential, Size = 1)]
    internal partial struct PersistRectHost
    {
    }

    [StructLayout(LayoutKind.Sequential, Size = 1)]
    internal partial struct PersistStorageHost
    {
    }

    [StructLayout(LayoutKind.Sequential, Size = 1)]
    internal partial struct PersistStreamHost
    {
    }

    [StructLayout(LayoutKind.Sequential, Size = 1)]
    internal partial struct PropertyBagHost
    {
    }

    [StructLayout(LayoutKind.Sequential, Size = 1)]
    internal partial struct QuickActivateHolder
    {
    }

    [StructLayout(LayoutKind.Sequential, Size = 1)]
    internal partial struct QuickActivateHost
    {
    }

    [StructLayout(LayoutKind.Sequential, Size = 1)]
    internal partial struct RefCountedA
    {
    }

    [StructLayout(LayoutKind.Sequential, Size = 1)]
    internal partial struct RefCountedB
    {
    }

    [StructLayout(LayoutKind.Sequential, Size = 1)]
    internal partial struct RefCountedC
    {
    }

    [StructLayout(LayoutKind.Sequential, Size = 1)]
    internal partial struct RefCountedD
    {
    }

    [StructLayout(LayoutKind.Sequential, Size = 1)]
    internal partial struct RefCountedObject
    {
    }

    [StructLayout(LayoutKind.Sequential, Size = 1)]
    internal partial struct RefObject
    {
    }

    [StructLayout(LayoutKind.Sequential, Size = 1)]
    internal partial struct SafeCritSection
    {
    }

    [StructLayout(LayoutKind.Sequential, Size = 1)]
    internal partial struct SinkHolder
    {
    }

    [StructLayout(LayoutKind.Sequential, Size = 1)]
    internal partial struct SinkObject
    {
    }

    [StructLayout(LayoutKind.Sequential, Size = 1)]
    internal partial struct SiteObject
    {
    }

    [StructLayout(LayoutKind.Sequential, Size = 1)]
    internal partial struct SitePtr
    {
    }

    [StructLayout(LayoutKind.Sequential, Size = 1)]
    internal partial struct SitePtrBase
    {
    }

    [StructLayout(LayoutKind.Sequential, Size = 1)]
    internal partial struct StackBuffer
    {
    }

    [StructLayout(LayoutKind.Sequential, Size = 1)]
    internal partial struct StateHolder
    {
    }

    [StructLayout(LayoutKind.Sequential, Size = 1)]
    internal partial struct StorageHolder
    {
    }

    [StructLayout(LayoutKind.Sequential, Size = 1)]
    internal partial struct SubObjectPtr
    {
    }

    [StructLayout(LayoutKind.Sequential, Size = 1)]
    internal partial struct SubObjectPtrBase
    {
    }

    [StructLayout(LayoutKind.Sequential, Size = 1)]
    internal partial struct SubPicturePtr
    {
    }

    [StructLayout(LayoutKind.Sequential, Size = 1)]
    internal partial struct SubPicturePtrBase
    {
    }

    [StructLayout(LayoutKind.Sequential, Size = 1)]
    internal partial struct SubStreamPtrBase
    {
    }

    [StructLayout(LayoutKind.Sequential, Size = 1)]
    internal partial struct TypeInfoDispatch
    {
    }

    [StructLayout(LayoutKind.Sequential, Size = 1)]
    internal partial struct UIWindowObject
    {
    }

    [StructLayout(LayoutKind.Sequential, Size = 1)]
    internal partial struct UnknownEnumerator
    {
    }

    [StructLayout(LayoutKind.Sequential, Size = 1)]
    internal partial struct UnknownEnumeratorCopy
    {
    }

    [StructLayout(LayoutKind.Sequential, Size = 1)]
    internal partial struct UnknownPtrBase
    {
    }

    [StructLayout(LayoutKind.Sequential, Size = 1)]
    internal partial struct ViewObject
    {
    }

    [StructLayout(LayoutKind.Sequential, Size = 1)]
    internal partial struct ViewObjectHost
    {
    }

    [StructLayout(LayoutKind.Sequential, Size = 1)]
    internal partial struct WindowBlock
    {
    }

    [StructLayout(LayoutKind.Sequential, Size = 1)]
    internal partial struct WindowHost
    {
    }

    [StructLayout(LayoutKind.Sequential, Size = 1)]
    internal partial struct WindowImplBase
    {
    }

    [StructLayout(LayoutKind.Sequential, Size = 1)]
    internal partial struct WindowlessObjectHost
    {
    }

    [StructLayout(LayoutKind.Sequential, Size = 1)]
    internal partial struct WizOleControlHost
    {
    }
}

namespace CDescriptionFileParser
{

    [StructLayout(LayoutKind.Sequential, Size = 1)]
    internal partial struct cmp_str
    {
    }
}

namespace Gdiplus
{

    [StructLayout(LayoutKind.Sequential, Size = 1)]
    internal partial struct Bitmap
    {
    }

    [StructLayout(LayoutKind.Sequential, Size = 1)]
    internal partial struct BitmapData
    {
    }

    [StructLayout(LayoutKind.Sequential, Size = 1)]
    internal partial struct ColorPalette
    {
    }

    [StructLayout(LayoutKind.Sequential, Size = 1)]
    internal partial struct GpBitmap
    {
    }

    [StructLayout(LayoutKind.Sequential, Size = 1)]
    internal partial struct GpImage
    {
    }

    [StructLayout(LayoutKind.Sequential, Size = 1)]
    internal partial struct Rect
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
        /// <summary>
        /// _Container_base_aux holds two uint positions, matching the types of the first two fields
        /// of std.VectorStorage but with no _Myend or _Mypair after them.
        /// </summary>
        internal uint _Myfirst;
        /// <summary>
        /// Like _Myfirst, a uint and not a pointer, so it can't be dereferenced without a cast.
        /// </summary>
        internal uint _Mylast;
    }

    [StructLayout(LayoutKind.Sequential, Size = 1)]
    internal partial struct _Iterator_base_aux
    {
    }

    [StructLayout(LayoutKind.Sequential, Size = 1)]
    internal unsafe partial struct AuxHolderHandle
    {
        /// <summary>
        /// global:: makes lookup start at the root, so this names std._Aux_cont exactly even from
        /// inside std. AuxHolderHandle, AuxHolderList, AuxHolderNode and AuxHolderValue each hold
        /// only this pointer; they share a shape but stay separate types that don't convert.
        /// _Aux_cont is empty, so the pointer can be stored or compared but gives no fields.
        /// </summary>
        internal global::std._Aux_cont* _Myptr;
    }

    [StructLayout(LayoutKind.Sequential, Size = 1)]
    internal unsafe partial struct AuxHolderList
    {
        /// <summary>
        /// The same single global::std._Aux_cont* field as AuxHolderHandle; a value of one holder
        /// type can't be assigned to another.
        /// </summary>
        internal global::std._Aux_cont* _Myptr;
    }

    [StructLayout(LayoutKind.Sequential, Size = 1)]
    internal unsafe partial struct AuxHolderNode
    {
        /// <summary>
        /// Again only the _Aux_cont pointer; a copy between holder types has to move _Myptr by
        /// hand.
        /// </summary>
        internal global::std._Aux_cont* _Myptr;
    }

    [StructLayout(LayoutKind.Sequential, Size = 1)]
    internal unsafe partial struct AuxHolderValue
    {
        /// <summary>
        /// The last of the four holders with the identical _Myptr field.
        /// </summary>
        internal global::std._Aux_cont* _Myptr;
    }

    [StructLayout(LayoutKind.Sequential, Size = 1)]
    internal partial struct DeleterA
    {
    }

    [StructLayout(LayoutKind.Sequential, Size = 1)]
    internal partial struct DeleterB
    {
    }

    [StructLayout(LayoutKind.Sequential, Size = 1)]
    internal partial struct DeleterHandleA
    {
    }

    [StructLayout(LayoutKind.Sequential, Size = 1)]
    internal partial struct DeleterHandleB
    {
    }

    [StructLayout(LayoutKind.Sequential, Size = 1)]
    internal partial struct DeleterOwnerA
    {
    }

    [StructLayout(LayoutKind.Sequential, Size = 1)]
    internal partial struct DeleterOwnerB
    {
    }

    [StructLayout(LayoutKind.Sequential, Size = 1)]
    internal partial struct DequeContainer
    {
    }

    [StructLayout(LayoutKind.Sequential, Size = 1)]
    internal partial struct ElementList
    {

        [StructLayout(LayoutKind.Sequential, Size = 1)]
        internal partial struct const_iterator
        {
        }
    }

    [StructLayout(LayoutKind.Sequential, Size = 1)]
    internal partial struct HandleBuffer
    {
    }

    [StructLayout(LayoutKind.Sequential, Size = 1)]
    internal partial struct HandleBufferOwner
    {
    }

    [StructLayout(LayoutKind.Sequential, Size = 1)]
    internal partial struct HandleOwner
    {
    }

    [StructLayout(LayoutKind.Sequential, Size = 1)]
    internal partial struct HashListNode
    {

        [StructLayout(LayoutKind.Sequential, Size = 1)]
        internal partial struct _Node
        {
        }
    }

    [StructLayout(LayoutKind.Sequential, Size = 1)]
    internal partial struct HashListValue
    {
    }

    [StructLayout(LayoutKind.Sequential, Size = 1)]
    internal partial struct HashNodeAllocator
    {
    }

    [StructLayout(LayoutKind.Sequential, Size = 1)]
    internal partial struct ItemAuxContainer
    {
    }

    [StructLayout(LayoutKind.Sequential, Size = 1)]
    internal partial struct ListAuxContainer
    {
    }

    [StructLayout(LayoutKind.Sequential, Size = 1)]
    internal unsafe partial struct ListBase
    {
        /// <summary>
        /// A void* carries no element type, so any read through _Pdata needs a cast to a concrete
        /// pointer first. The nested ListIterator here is a third type of that name, apart from
        /// std.ListIterator and the global ListIterator.
        /// </summary>
        internal void* _Pdata;

        [StructLayout(LayoutKind.Sequential, Size = 1)]
        internal partial struct ListIterator
        {
        }

        [StructLayout(LayoutKind.Sequential, Size = 1)]
        internal partial struct ListIteratorRef
        {
        }
    }

    [StructLayout(LayoutKind.Sequential, Size = 1)]
    internal partial struct ListBucketIterator
    {
    }

    [StructLayout(LayoutKind.Sequential, Size = 1)]
    internal partial struct ListBucketVector
    {
    }

    [StructLayout(LayoutKind.Sequential, Size = 1)]
    internal partial struct ListEntries
    {

        [StructLayout(LayoutKind.Sequential, Size = 1)]
        internal partial struct ConstIterator
        {
        }
    }

    [StructLayout(LayoutKind.Sequential, Size = 1)]
    internal partial struct ListEntry
    {
    }

    [StructLayout(LayoutKind.Sequential, Size = 1)]
    internal partial struct ListEntryNodes
    {

        [StructLayout(LayoutKind.Sequential, Size = 1)]
        internal partial struct _Node
        {
        }
    }

    [StructLayout(LayoutKind.Sequential, Size = 1)]
    internal partial struct ListHead
    {
    }

    [StructLayout(LayoutKind.Sequential, Size = 1)]
    internal partial struct ListHeadAux
    {
    }

    [StructLayout(LayoutKind.Sequential, Size = 1)]
    internal partial struct ListNodes
    {

        [StructLayout(LayoutKind.Sequential, Size = 1)]
        internal partial struct _Node
        {
        }
    }

    [StructLayout(LayoutKind.Sequential, Size = 1)]
    internal partial struct ListValue
    {
    }

    [StructLayout(LayoutKind.Sequential, Size = 1)]
    internal partial struct MapNodeAllocator
    {
    }

    [StructLayout(LayoutKind.Sequential, Size = 1)]
    internal partial struct MapNodes
    {

        [StructLayout(LayoutKind.Sequential, Size = 1)]
        internal partial struct _Node
        {
        }
    }

    [StructLayout(LayoutKind.Sequential, Size = 1)]
    internal partial struct MapNodeStorage
    {
    }

    [StructLayout(LayoutKind.Sequential, Size = 1)]
    internal partial struct MapVectorStorage
    {
    }

    [StructLayout(LayoutKind.Sequential, Size = 1)]
    internal partial struct MapVectorStorageBase
    {
    }

    [StructLayout(LayoutKind.Sequential, Size = 1)]
    internal partial struct NodeAllocator
    {
    }

    [StructLayout(LayoutKind.Sequential, Size = 1)]
    internal partial struct NodeHeader
    {
    }

    [StructLayout(LayoutKind.Sequential, Size = 1)]
    internal partial struct NodeStorage
    {
    }

    [StructLayout(LayoutKind.Sequential, Size = 1)]
    internal partial struct PairTreeBase
    {

        [StructLayout(LayoutKind.Sequential, Size = 1)]
        internal partial struct _Node
        {
        }
    }

    [StructLayout(LayoutKind.Sequential, Size = 1)]
    internal partial struct PointerPair
    {
        /// <summary>
        /// _Myval is the only field, an int, which is 0 in a default PointerPair.
        /// </summary>
        internal int _Myval;
    }

    [StructLayout(LayoutKind.Sequential, Size = 1)]
    internal partial struct QueueContainer
    {
    }

    [StructLayout(LayoutKind.Sequential, Size = 1)]
    internal partial struct SetAuxContainer
    {
    }

    [StructLayout(LayoutKind.Sequential, Size = 1)]
    internal unsafe partial struct SetBase
    {
        /// <summary>
        /// The same untyped void* shape as ListBase._Pdata, so it also needs a cast before use;
        /// SetIterator and SetIteratorRef nested below are empty.
        /// </summary>
        internal void* _Pdata;

        [StructLayout(LayoutKind.Sequential, Size = 1)]
        internal partial struct SetIterator
        {
        }

        [StructLayout(LayoutKind.Sequential, Size = 1)]
        internal partial struct SetIteratorRef
        {
        }
    }

    [StructLayout(LayoutKind.Sequential, Size = 1)]
    internal partial struct SetListNode
    {

        [StructLayout(LayoutKind.Sequential, Size = 1)]
        internal partial struct _Node
        {
        }
    }

    [StructLayout(LayoutKind.Sequential, Size = 1)]
    internal partial struct SetNodeAllocator
    {
    }

    [StructLayout(LayoutKind.Sequential, Size = 1)]
    internal partial struct TreeContainer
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
    internal partial struct TreeMap
    {
    }

    [StructLayout(LayoutKind.Sequential, Size = 1)]
    internal partial struct TreeNode
    {

        [StructLayout(LayoutKind.Sequential, Size = 1)]
        internal partial struct _Node
        {
        }
    }

    [StructLayout(LayoutKind.Sequential, Size = 1)]
    internal partial struct TreeNodeAllocator
    {
    }

    [StructLayout(LayoutKind.Sequential, Size = 1)]
    internal partial struct TreeNodeBase
    {

        [StructLayout(LayoutKind.Sequential, Size = 1)]
        internal partial struct _Node
        {
        }
    }

    [StructLayout(LayoutKind.Sequential, Size = 1)]
    internal partial struct TreeNodeHolder
    {
    }

    [StructLayout(LayoutKind.Sequential, Size = 1)]
    internal partial struct ValueAuxContainer
    {
    }

    [StructLayout(LayoutKind.Sequential, Size = 1)]
    internal partial struct VectorBucketIterator
    {
    }

    [StructLayout(LayoutKind.Sequential, Size = 1)]
    internal partial struct VectorBucketVector
    {
    }

    [StructLayout(LayoutKind.Sequential, Size = 1)]
    internal partial struct VectorEntries
    {

        [StructLayout(LayoutKind.Sequential, Size = 1)]
        internal partial struct ConstIterator
        {
        }

        [StructLayout(LayoutKind.Sequential, Size = 1)]
        internal partial struct Iterator
        {
        }
    }

    [StructLayout(LayoutKind.Sequential, Size = 1)]
    internal partial struct VectorEntry
    {
    }

    [StructLayout(LayoutKind.Sequential, Size = 1)]
    internal partial struct VectorEntryNodes
    {

        [StructLayout(LayoutKind.Sequential, Size = 1)]
        internal partial struct _Node
        {
        }
    }

    [StructLayout(LayoutKind.Sequential, Size = 1)]
    internal partial struct VectorStorageBase
    {
    }
}

namespace stdext
{

    [StructLayout(LayoutKind.Sequential, Size = 1)]
    internal partial struct DequeLegacy
    {
    }

    [StructLayout(LayoutKind.Sequential, Size = 1)]
    internal partial struct DequeStorage
    {

        [StructLayout(LayoutKind.Sequential, Size = 1)]
        internal partial struct _List_position
        {
        }
    }

    [StructLayout(LayoutKind.Sequential, Size = 1)]
    internal partial struct HashTable
    {

        [StructLayout(LayoutKind.Sequential, Size = 1)]
        internal partial struct _List_position
        {
        }
    }

    [StructLayout(LayoutKind.Sequential, Size = 1)]
    internal partial struct HashTraits
    {
    }

    [StructLayout(LayoutKind.Sequential, Size = 1)]
    internal partial struct KeyHashCompare
    {
    }

    [StructLayout(LayoutKind.Sequential, Size = 1)]
    internal partial struct ListHashTable
    {

        [StructLayout(LayoutKind.Sequential, Size = 1)]
        internal partial struct _List_position
        {
        }
    }

    [StructLayout(LayoutKind.Sequential, Size = 1)]
    internal partial struct ListLegacy
    {
    }

    [StructLayout(LayoutKind.Sequential, Size = 1)]
    internal partial struct VectorHashMap
    {
    }

    [StructLayout(LayoutKind.Sequential, Size = 1)]
    internal partial struct VectorHashTable
    {

        [StructLayout(LayoutKind.Sequential, Size = 1)]
        internal partial struct _List_position
        {
        }
    }
}

namespace ATL
{

    partial struct CImage
    {

        [StructLayout(LayoutKind.Sequential, Size = 1)]
        internal partial struct CDCCache
        {
        }

        [StructLayout(LayoutKind.Sequential, Size = 1)]
        internal partial struct CInitGDIPlus
        {
        }
    }
}

partial struct NodeList
{

    [StructLayout(LayoutKind.Sequential, Size = 1)]
    internal partial struct _List_position
    {
    }
}
