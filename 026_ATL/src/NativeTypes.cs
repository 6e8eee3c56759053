// Native types of this C++/CLI part that no file declares: the plainest declarations
// (their layout lives in the native half, which runs only inside the Windows host).
using System.Runtime.InteropServices;

[StructLayout(LayoutKind.Sequential, Size = 1)]
internal partial struct _Application
{
}

[StructLayout(LayoutKind.Sequential, Size = 1)]
internal partial struct _bstr_t
{

    [StructLayout(LayoutKind.Sequential, Size = 1)]
    internal partial struct Data_t
    {
    }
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
internal partial struct _U_MENUorID
{
}

[StructLayout(LayoutKind.Sequential, Size = 1)]
internal partial struct _U_RECT
{
}

[StructLayout(LayoutKind.Sequential, Size = 1)]
internal partial struct _variant_t
{
}

[StructLayout(LayoutKind.Sequential, Size = 1)]
internal partial struct AccelTable
{
}

[StructLayout(LayoutKind.Sequential, Size = 1)]
internal partial struct akn
{
}

[StructLayout(LayoutKind.Sequential, Size = 1)]
internal partial struct ane
{
}

[StructLayout(LayoutKind.Sequential, Size = 1)]
internal partial struct anf
{
}

[StructLayout(LayoutKind.Sequential, Size = 1)]
internal partial struct anq
{
}

[StructLayout(LayoutKind.Sequential, Size = 1)]
internal partial struct aoh
{
}

[StructLayout(LayoutKind.Sequential, Size = 1)]
internal partial struct AssignBufferOperand
{
}

[StructLayout(LayoutKind.Sequential, Size = 1)]
internal partial struct AssignOperand
{
}

[StructLayout(LayoutKind.Sequential, Size = 1)]
internal partial struct AssignRangeOperand
{
}

[StructLayout(LayoutKind.Sequential, Size = 1)]
internal partial struct AssignStreamOperand
{
}

[StructLayout(LayoutKind.Sequential, Size = 1)]
internal partial struct AssignStringOperand
{
}

[StructLayout(LayoutKind.Sequential, Size = 1)]
internal partial struct AssignWideStringOperand
{
}

[StructLayout(LayoutKind.Sequential, Size = 1)]
internal partial struct ate
{
}

[StructLayout(LayoutKind.Sequential, Size = 1)]
internal partial struct atm
{
}

[StructLayout(LayoutKind.Sequential, Size = 1)]
internal partial struct atn
{
}

[StructLayout(LayoutKind.Sequential, Size = 1)]
internal partial struct ato
{
}

[StructLayout(LayoutKind.Sequential, Size = 1)]
internal partial struct atp
{
}

[StructLayout(LayoutKind.Sequential, Size = 1)]
internal partial struct atq
{
}

[StructLayout(LayoutKind.Sequential, Size = 1)]
internal partial struct atr
{
}

[StructLayout(LayoutKind.Sequential, Size = 1)]
internal partial struct ats
{
}

[StructLayout(LayoutKind.Sequential, Size = 1)]
internal partial struct att
{
}

[StructLayout(LayoutKind.Sequential, Size = 1)]
internal partial struct atu
{
}

[StructLayout(LayoutKind.Sequential, Size = 1)]
internal partial struct atv
{
}

[StructLayout(LayoutKind.Sequential, Size = 1)]
internal partial struct atw
{
}

[StructLayout(LayoutKind.Sequential, Size = 1)]
internal partial struct atx
{
}

[StructLayout(LayoutKind.Sequential, Size = 1)]
internal partial struct aty
{
}

[StructLayout(LayoutKind.Sequential, Size = 1)]
internal partial struct atz
{
}

[StructLayout(LayoutKind.Sequential, Size = 1)]
internal partial struct aua
{
}

[StructLayout(LayoutKind.Sequential, Size = 1)]
internal partial struct aub
{

    [StructLayout(LayoutKind.Sequential, Size = 1)]
    internal partial struct CNode
    {
    }
}

[StructLayout(LayoutKind.Sequential, Size = 1)]
internal partial struct auc
{

    [StructLayout(LayoutKind.Sequential, Size = 1)]
    internal partial struct CAssoc
    {
    }

    [StructLayout(LayoutKind.Sequential, Size = 1)]
    internal partial struct CPair
    {
    }
}

[StructLayout(LayoutKind.Sequential, Size = 1)]
internal partial struct AxHostControl
{
}

[StructLayout(LayoutKind.Sequential, Size = 1)]
internal partial struct BstrHolder
{
}

[StructLayout(LayoutKind.Sequential, Size = 1)]
internal partial struct BufferHolder
{
}

[StructLayout(LayoutKind.Sequential, Size = 1)]
internal partial struct BusNavPropInitializer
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
internal partial struct BusNavPtr
{
}

[StructLayout(LayoutKind.Sequential, Size = 1)]
internal partial struct BusNavPtrInitializer
{
}

[StructLayout(LayoutKind.Sequential, Size = 1)]
internal partial struct BusNavRef
{
}

[StructLayout(LayoutKind.Sequential, Size = 1)]
internal partial struct CApplication
{
}

[StructLayout(LayoutKind.Sequential, Size = 1)]
internal partial struct CArchive
{
}

[StructLayout(LayoutKind.Sequential, Size = 1)]
internal partial struct CAxCbWindow
{
}

[StructLayout(LayoutKind.Sequential, Size = 1)]
internal partial struct CAxCMenuExt
{
}

[StructLayout(LayoutKind.Sequential, Size = 1)]
internal partial struct CAxHostWindow
{
}

[StructLayout(LayoutKind.Sequential, Size = 1)]
internal partial struct CBackupPage
{
}

[StructLayout(LayoutKind.Sequential, Size = 1)]
internal partial struct CBuildPage
{
}

[StructLayout(LayoutKind.Sequential, Size = 1)]
internal partial struct CButton
{
}

[StructLayout(LayoutKind.Sequential, Size = 1)]
internal partial struct CCmdLine
{
}

[StructLayout(LayoutKind.Sequential, Size = 1)]
internal partial struct CCmdUI
{
}

[StructLayout(LayoutKind.Sequential, Size = 1)]
internal partial struct CComboBox
{
}

[StructLayout(LayoutKind.Sequential, Size = 1)]
internal partial struct CContainerFrame
{
}

[StructLayout(LayoutKind.Sequential, Size = 1)]
internal partial struct CControlBar
{
}

[StructLayout(LayoutKind.Sequential, Size = 1)]
internal partial struct CCrossReferencesPage
{
}

[StructLayout(LayoutKind.Sequential, Size = 1)]
internal partial struct CCustomize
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
internal partial struct CDebugPropertyPage
{
}

[StructLayout(LayoutKind.Sequential, Size = 1)]
internal partial struct CDefPgLayoutPage
{
}

[StructLayout(LayoutKind.Sequential, Size = 1)]
internal partial struct CDialog
{
}

[StructLayout(LayoutKind.Sequential, Size = 1)]
internal partial struct CDirectoriesPage
{
}

[StructLayout(LayoutKind.Sequential, Size = 1)]
internal partial struct CDocTemplate
{
}

[StructLayout(LayoutKind.Sequential, Size = 1)]
internal partial struct CDocument
{
}

[StructLayout(LayoutKind.Sequential, Size = 1)]
internal partial struct CDynamicStdCallThunk
{
}

[StructLayout(LayoutKind.Sequential, Size = 1)]
internal partial struct CElvazoApp
{
}

[StructLayout(LayoutKind.Sequential, Size = 1)]
internal partial struct CEdit
{
}

[StructLayout(LayoutKind.Sequential, Size = 1)]
internal partial struct CELearningDialog
{
}

[StructLayout(LayoutKind.Sequential, Size = 1)]
internal partial struct CElvazoMessageFilter
{
}

[StructLayout(LayoutKind.Sequential, Size = 1)]
internal partial struct CElvazoMultiDocTemplate
{
}

[StructLayout(LayoutKind.Sequential, Size = 1)]
internal partial struct CElvazoPlcPwdMan
{
}

[StructLayout(LayoutKind.Sequential, Size = 1)]
internal partial struct CExeModule
{
}

[StructLayout(LayoutKind.Sequential, Size = 1)]
internal partial struct CExtendContextMenu
{
}

[StructLayout(LayoutKind.Sequential, Size = 1)]
internal partial struct CFileDialog
{
}

[StructLayout(LayoutKind.Sequential, Size = 1)]
internal partial struct CFont
{
}

[StructLayout(LayoutKind.Sequential, Size = 1)]
internal partial struct CFramework
{
}

[StructLayout(LayoutKind.Sequential, Size = 1)]
internal partial struct CGdiObject
{
}

[StructLayout(LayoutKind.Sequential, Size = 1)]
internal partial struct CGeneralPage
{
}

[StructLayout(LayoutKind.Sequential, Size = 1)]
internal partial struct CListBox
{
}

[StructLayout(LayoutKind.Sequential, Size = 1)]
internal partial struct CMenu
{
}

[StructLayout(LayoutKind.Sequential, Size = 1)]
internal partial struct CMwtApp
{
}

[StructLayout(LayoutKind.Sequential, Size = 1)]
internal partial struct CMwtControlBar
{
}

[StructLayout(LayoutKind.Sequential, Size = 1)]
internal partial struct CMwtDeletePrjDlg
{
}

[StructLayout(LayoutKind.Sequential, Size = 1)]
internal partial struct CMwtOpenPrjDlg
{
}

[StructLayout(LayoutKind.Sequential, Size = 1)]
internal partial struct CMwtPrjBaseDialog
{
}

[StructLayout(LayoutKind.Sequential, Size = 1)]
internal partial struct CMwtRegister
{
}

[StructLayout(LayoutKind.Sequential, Size = 1)]
internal partial struct CMwtSavePrjDlg
{
}

[StructLayout(LayoutKind.Sequential, Size = 1)]
internal partial struct CMwtShutDownDlg
{
}

[StructLayout(LayoutKind.Sequential, Size = 1)]
internal partial struct CObject
{
}

[StructLayout(LayoutKind.Sequential, Size = 1)]
internal partial struct COleMessageFilter
{
}

[StructLayout(LayoutKind.Sequential, Size = 1)]
internal partial struct CollectionItem
{
}

[StructLayout(LayoutKind.Sequential, Size = 1)]
internal partial struct ComHandleCollection
{
}

[StructLayout(LayoutKind.Sequential, Size = 1)]
internal partial struct ComponentInfo
{
}

[StructLayout(LayoutKind.Sequential, Size = 1)]
internal partial struct ComponentManagementInitializer
{
}

[StructLayout(LayoutKind.Sequential, Size = 1)]
internal partial struct ComponentManagementPtr
{
}

[StructLayout(LayoutKind.Sequential, Size = 1)]
internal partial struct ComponentManagementRef
{
}

[StructLayout(LayoutKind.Sequential, Size = 1)]
internal partial struct COnlParameters
{
}

[StructLayout(LayoutKind.Sequential, Size = 1)]
internal partial struct ControlHolder2
{
}

[StructLayout(LayoutKind.Sequential, Size = 1)]
internal partial struct CPlcPwdDlg
{
}

[StructLayout(LayoutKind.Sequential, Size = 1)]
internal partial struct CPlex
{
}

[StructLayout(LayoutKind.Sequential, Size = 1)]
internal partial struct CPoint
{
}

[StructLayout(LayoutKind.Sequential, Size = 1)]
internal partial struct CPropertyPage
{
}

[StructLayout(LayoutKind.Sequential, Size = 1)]
internal partial struct CPropertySheet
{
}

[StructLayout(LayoutKind.Sequential, Size = 1)]
internal partial struct CPtrArray
{
}

[StructLayout(LayoutKind.Sequential, Size = 1)]
internal partial struct CPtrList
{

    [StructLayout(LayoutKind.Sequential, Size = 1)]
    internal partial struct CNode
    {
    }
}

[StructLayout(LayoutKind.Sequential, Size = 1)]
internal partial struct CRect
{
}

[StructLayout(LayoutKind.Sequential, Size = 1)]
internal partial struct CRestrictedWarning
{
}

[StructLayout(LayoutKind.Sequential, Size = 1)]
internal partial struct CriticalSectionOwner
{
}

[StructLayout(LayoutKind.Sequential, Size = 1)]
internal partial struct CStatic
{
}

[StructLayout(LayoutKind.Sequential, Size = 1)]
internal partial struct CStringArray
{
}

[StructLayout(LayoutKind.Sequential, Size = 1)]
internal partial struct CToolTipCtrl
{
}

[StructLayout(LayoutKind.Sequential, Size = 1)]
internal partial struct CUtlFactory
{
}

[StructLayout(LayoutKind.Sequential, Size = 1)]
internal partial struct CWinApp
{
}

[StructLayout(LayoutKind.Sequential, Size = 1)]
internal partial struct CWindow
{
}

[StructLayout(LayoutKind.Sequential, Size = 1)]
internal partial struct CWnd
{
}

[StructLayout(LayoutKind.Sequential, Size = 1)]
internal partial struct CWndProcThunk
{
}

[StructLayout(LayoutKind.Sequential, Size = 1)]
internal partial struct CWRAgentSvc
{
}

[StructLayout(LayoutKind.Sequential, Size = 1)]
internal partial struct CWRCustomToolBar
{
}

[StructLayout(LayoutKind.Sequential, Size = 1)]
internal partial struct CZipInit
{
}

[StructLayout(LayoutKind.Sequential, Size = 1)]
internal partial struct DeviceTypeList2Initializer
{
}

[StructLayout(LayoutKind.Sequential, Size = 1)]
internal partial struct DeviceTypeList2Ptr
{
}

[StructLayout(LayoutKind.Sequential, Size = 1)]
internal partial struct DeviceTypeList2Ref
{
}

[StructLayout(LayoutKind.Sequential, Size = 1)]
internal partial struct DeviceTypeListInitializer
{
}

[StructLayout(LayoutKind.Sequential, Size = 1)]
internal partial struct DeviceTypeListPtr
{
}

[StructLayout(LayoutKind.Sequential, Size = 1)]
internal partial struct DeviceTypeListRef
{
}

[StructLayout(LayoutKind.Sequential, Size = 1)]
internal partial struct DioDevicesHolder
{
}

[StructLayout(LayoutKind.Sequential, Size = 1)]
internal partial struct DispatchSlot
{
}

[StructLayout(LayoutKind.Sequential, Size = 1)]
internal partial struct eLearning
{
}

[StructLayout(LayoutKind.Sequential, Size = 1)]
internal partial struct ElementArray
{
}

[StructLayout(LayoutKind.Sequential, Size = 1)]
internal partial struct ErrorStateHandle
{
}

[StructLayout(LayoutKind.Sequential, Size = 1)]
internal partial struct FlaggedHandle
{
}

[StructLayout(LayoutKind.Sequential, Size = 1)]
internal partial struct FmInit
{
}

[StructLayout(LayoutKind.Sequential, Size = 1)]
internal partial struct GdiObjectHandle
{
}

[StructLayout(LayoutKind.Sequential, Size = 1)]
internal partial struct HBITMAP__
{
}

[StructLayout(LayoutKind.Sequential, Size = 1)]
internal partial struct HDC__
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
internal partial struct HFONT__
{
}

[StructLayout(LayoutKind.Sequential, Size = 1)]
internal partial struct HICON__
{
}

[StructLayout(LayoutKind.Sequential, Size = 1)]
internal partial struct HMENU__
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
internal partial struct IApplication
{
}

[StructLayout(LayoutKind.Sequential, Size = 1)]
internal partial struct IAxWinAmbientDispatch
{
}

[StructLayout(LayoutKind.Sequential, Size = 1)]
internal partial struct IAxWinAmbientDispatchEx
{
}

[StructLayout(LayoutKind.Sequential, Size = 1)]
internal partial struct IAxWinHostWindow
{
}

[StructLayout(LayoutKind.Sequential, Size = 1)]
internal partial struct IAxWinHostWindowLic
{
}

[StructLayout(LayoutKind.Sequential, Size = 1)]
internal partial struct IBindCtx
{
}

[StructLayout(LayoutKind.Sequential, Size = 1)]
internal partial struct IBusNav
{
}

[StructLayout(LayoutKind.Sequential, Size = 1)]
internal partial struct IBusNavCompileNotify
{
}

[StructLayout(LayoutKind.Sequential, Size = 1)]
internal partial struct IBusNavDeviceTypeList
{
}

[StructLayout(LayoutKind.Sequential, Size = 1)]
internal partial struct IBusNavDeviceTypeList2
{
}

[StructLayout(LayoutKind.Sequential, Size = 1)]
internal partial struct IBusNavOnline
{
}

[StructLayout(LayoutKind.Sequential, Size = 1)]
internal partial struct IBusNavOnlineEvent
{
}

[StructLayout(LayoutKind.Sequential, Size = 1)]
internal partial struct IBusNavProject2
{
}

[StructLayout(LayoutKind.Sequential, Size = 1)]
internal partial struct IBusNavProp
{
}

[StructLayout(LayoutKind.Sequential, Size = 1)]
internal partial struct IBusNavProp3
{
}

[StructLayout(LayoutKind.Sequential, Size = 1)]
internal partial struct IBusNavSignalData
{
}

[StructLayout(LayoutKind.Sequential, Size = 1)]
internal partial struct ICfConfig
{
}

[StructLayout(LayoutKind.Sequential, Size = 1)]
internal partial struct ICfControlContainer
{
}

[StructLayout(LayoutKind.Sequential, Size = 1)]
internal partial struct IClassFactory
{
}

[StructLayout(LayoutKind.Sequential, Size = 1)]
internal partial struct IComponentManagement
{
}

[StructLayout(LayoutKind.Sequential, Size = 1)]
internal partial struct IConnectionPoint
{
}

[StructLayout(LayoutKind.Sequential, Size = 1)]
internal partial struct IConnectionPointContainer
{
}

[StructLayout(LayoutKind.Sequential, Size = 1)]
internal partial struct IContextMenuExtension
{
}

[StructLayout(LayoutKind.Sequential, Size = 1)]
internal partial struct IDispatch
{
}

[StructLayout(LayoutKind.Sequential, Size = 1)]
internal partial struct IDocHostUIHandler
{
}

[StructLayout(LayoutKind.Sequential, Size = 1)]
internal partial struct IDocHostUIHandlerDispatch
{
}

[StructLayout(LayoutKind.Sequential, Size = 1)]
internal partial struct IElvazoAxc
{
}

[StructLayout(LayoutKind.Sequential, Size = 1)]
internal partial struct IEnumConnectionPoints
{
}

[StructLayout(LayoutKind.Sequential, Size = 1)]
internal partial struct IEnumUnknown
{
}

[StructLayout(LayoutKind.Sequential, Size = 1)]
internal partial struct IExtendContextMenu
{
}

[StructLayout(LayoutKind.Sequential, Size = 1)]
internal partial struct IMoniker
{
}

[StructLayout(LayoutKind.Sequential, Size = 1)]
internal partial struct IMwtAddIn
{
}

[StructLayout(LayoutKind.Sequential, Size = 1)]
internal partial struct IMwtFramework
{
}

[StructLayout(LayoutKind.Sequential, Size = 1)]
internal partial struct IMwtUnknown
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
internal partial struct IOleCommandTarget
{
}

[StructLayout(LayoutKind.Sequential, Size = 1)]
internal partial struct IOleContainer
{
}

[StructLayout(LayoutKind.Sequential, Size = 1)]
internal partial struct IOleControlSite
{
}

[StructLayout(LayoutKind.Sequential, Size = 1)]
internal partial struct IOleInPlaceActiveObject
{
}

[StructLayout(LayoutKind.Sequential, Size = 1)]
internal partial struct IOleInPlaceFrame
{
}

[StructLayout(LayoutKind.Sequential, Size = 1)]
internal partial struct IOleInPlaceSite
{
}

[StructLayout(LayoutKind.Sequential, Size = 1)]
internal partial struct IOleInPlaceSiteEx
{
}

[StructLayout(LayoutKind.Sequential, Size = 1)]
internal partial struct IOleInPlaceSiteWindowless
{
}

[StructLayout(LayoutKind.Sequential, Size = 1)]
internal partial struct IOleInPlaceUIWindow
{
}

[StructLayout(LayoutKind.Sequential, Size = 1)]
internal partial struct IOleObject
{
}

[StructLayout(LayoutKind.Sequential, Size = 1)]
internal partial struct IOleWindow
{
}

[StructLayout(LayoutKind.Sequential, Size = 1)]
internal partial struct IParseDisplayName
{
}

[StructLayout(LayoutKind.Sequential, Size = 1)]
internal partial struct IPersist
{
}

[StructLayout(LayoutKind.Sequential, Size = 1)]
internal partial struct IPersistPropertyBag
{
}

[StructLayout(LayoutKind.Sequential, Size = 1)]
internal partial struct IPersistStream
{
}

[StructLayout(LayoutKind.Sequential, Size = 1)]
internal partial struct IPersistStreamInit
{
}

[StructLayout(LayoutKind.Sequential, Size = 1)]
internal partial struct IPreTranslateMessage
{
}

[StructLayout(LayoutKind.Sequential, Size = 1)]
internal partial struct IProjectInfo
{
}

[StructLayout(LayoutKind.Sequential, Size = 1)]
internal partial struct ISDIOData
{
}

[StructLayout(LayoutKind.Sequential, Size = 1)]
internal partial struct ISDIOManager
{
}

[StructLayout(LayoutKind.Sequential, Size = 1)]
internal partial struct ISecurityManager
{
}

[StructLayout(LayoutKind.Sequential, Size = 1)]
internal partial struct ISEMInterlinkVariables
{
}

[StructLayout(LayoutKind.Sequential, Size = 1)]
internal partial struct ISignalInfo
{
}

[StructLayout(LayoutKind.Sequential, Size = 1)]
internal partial struct ISimpleFrameSite
{
}

[StructLayout(LayoutKind.Sequential, Size = 1)]
internal partial struct IStream
{
}

[StructLayout(LayoutKind.Sequential, Size = 1)]
internal partial struct IUiAdaptation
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
internal partial struct IVarMan
{
}

[StructLayout(LayoutKind.Sequential, Size = 1)]
internal partial struct IViewObjectEx
{
}

[StructLayout(LayoutKind.Sequential, Size = 1)]
internal partial struct IXMLDOMDocument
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
internal partial struct ju
{
}

[StructLayout(LayoutKind.Sequential, Size = 1)]
internal partial struct jv
{
}

[StructLayout(LayoutKind.Sequential, Size = 1)]
internal partial struct kh
{
}

[StructLayout(LayoutKind.Sequential, Size = 1)]
internal partial struct kx
{
}

[StructLayout(LayoutKind.Sequential, Size = 1)]
internal partial struct ListBase
{
}

[StructLayout(LayoutKind.Sequential, Size = 1)]
internal partial struct ListStorage
{
}

[StructLayout(LayoutKind.Sequential, Size = 1)]
internal partial struct lj
{
}

[StructLayout(LayoutKind.Sequential, Size = 1)]
internal partial struct MessageFilterHolder
{
}

[StructLayout(LayoutKind.Sequential, Size = 1)]
internal partial struct ml
{
}

[StructLayout(LayoutKind.Sequential, Size = 1)]
internal partial struct MwtShortcutDlg
{
}

[StructLayout(LayoutKind.Sequential, Size = 1)]
internal partial struct my
{

    [StructLayout(LayoutKind.Sequential, Size = 1)]
    internal partial struct Wrapper
    {
    }
}

[StructLayout(LayoutKind.Sequential, Size = 1)]
internal partial struct NativeBlock
{
}

[StructLayout(LayoutKind.Sequential, Size = 1)]
internal partial struct NetControlBar
{
}

[StructLayout(LayoutKind.Sequential, Size = 1)]
internal partial struct nm
{
}

[StructLayout(LayoutKind.Sequential, Size = 1)]
internal partial struct nn
{
}

[StructLayout(LayoutKind.Sequential, Size = 1)]
internal partial struct no
{
}

[StructLayout(LayoutKind.Sequential, Size = 1)]
internal partial struct np
{
}

[StructLayout(LayoutKind.Sequential, Size = 1)]
internal partial struct ObjectArray
{
}

[StructLayout(LayoutKind.Sequential, Size = 1)]
internal partial struct oc
{
}

[StructLayout(LayoutKind.Sequential, Size = 1)]
internal partial struct oe
{
}

[StructLayout(LayoutKind.Sequential, Size = 1)]
internal partial struct ol
{
}

[StructLayout(LayoutKind.Sequential, Size = 1)]
internal partial struct OleObjectSlot
{
}

[StructLayout(LayoutKind.Sequential, Size = 1)]
internal partial struct OnlineEventInitializer
{
}

[StructLayout(LayoutKind.Sequential, Size = 1)]
internal partial struct OnlineEventPtr
{
}

[StructLayout(LayoutKind.Sequential, Size = 1)]
internal partial struct OnlineEventRef
{
}

[StructLayout(LayoutKind.Sequential, Size = 1)]
internal partial struct ot
{
}

[StructLayout(LayoutKind.Sequential, Size = 1)]
internal partial struct pb
{
}

[StructLayout(LayoutKind.Sequential, Size = 1)]
internal partial struct pc
{
}

[StructLayout(LayoutKind.Sequential, Size = 1)]
internal partial struct PointerArrayBase
{
}

[StructLayout(LayoutKind.Sequential, Size = 1)]
internal partial struct PouInit
{
}

[StructLayout(LayoutKind.Sequential, Size = 1)]
internal partial struct PreTranslateHolder
{
}

[StructLayout(LayoutKind.Sequential, Size = 1)]
internal partial struct PrjInit
{
}

[StructLayout(LayoutKind.Sequential, Size = 1)]
internal partial struct ProjectInfoInitializer
{
}

[StructLayout(LayoutKind.Sequential, Size = 1)]
internal partial struct ProjectInfoPtr
{
}

[StructLayout(LayoutKind.Sequential, Size = 1)]
internal partial struct ProjectInfoRef
{
}

[StructLayout(LayoutKind.Sequential, Size = 1)]
internal partial struct PropertyPageArray
{
}

[StructLayout(LayoutKind.Sequential, Size = 1)]
internal partial struct px
{
}

[StructLayout(LayoutKind.Sequential, Size = 1)]
internal partial struct py
{
}

[StructLayout(LayoutKind.Sequential, Size = 1)]
internal partial struct SdioDataInitializer
{
}

[StructLayout(LayoutKind.Sequential, Size = 1)]
internal partial struct SdioDataPtr
{
}

[StructLayout(LayoutKind.Sequential, Size = 1)]
internal partial struct SdioDataRef
{
}

[StructLayout(LayoutKind.Sequential, Size = 1)]
internal partial struct SdioDevicesInitializer
{
}

[StructLayout(LayoutKind.Sequential, Size = 1)]
internal partial struct SdioDevicesRef
{
}

[StructLayout(LayoutKind.Sequential, Size = 1)]
internal partial struct SdioManagerInitializer
{
}

[StructLayout(LayoutKind.Sequential, Size = 1)]
internal partial struct SdioManagerPtr
{
}

[StructLayout(LayoutKind.Sequential, Size = 1)]
internal partial struct SdioManagerRef
{
}

[StructLayout(LayoutKind.Sequential, Size = 1)]
internal partial struct SECAssignKeyDlg
{
}

[StructLayout(LayoutKind.Sequential, Size = 1)]
internal partial struct SECCommand
{
}

[StructLayout(LayoutKind.Sequential, Size = 1)]
internal partial struct SECCommandList
{
}

[StructLayout(LayoutKind.Sequential, Size = 1)]
internal partial struct SECControlBar
{
}

[StructLayout(LayoutKind.Sequential, Size = 1)]
internal partial struct SECCustomStatusBar
{
}

[StructLayout(LayoutKind.Sequential, Size = 1)]
internal partial struct SECCustomToolBar
{

    [StructLayout(LayoutKind.Sequential, Size = 1)]
    internal partial struct SECBtnArray
    {
    }
}

[StructLayout(LayoutKind.Sequential, Size = 1)]
internal partial struct SECDirSelectDlg
{
}

[StructLayout(LayoutKind.Sequential, Size = 1)]
internal partial struct SECMDIFrameWnd
{
}

[StructLayout(LayoutKind.Sequential, Size = 1)]
internal partial struct SECStdBtn
{
}

[StructLayout(LayoutKind.Sequential, Size = 1)]
internal partial struct SECToolBarManager
{
}

[StructLayout(LayoutKind.Sequential, Size = 1)]
internal partial struct SECToolBarSheet
{
}

[StructLayout(LayoutKind.Sequential, Size = 1)]
internal partial struct SecurityManagerInitializer
{
}

[StructLayout(LayoutKind.Sequential, Size = 1)]
internal partial struct SecurityManagerPtr
{
}

[StructLayout(LayoutKind.Sequential, Size = 1)]
internal partial struct SecurityManagerRef
{
}

[StructLayout(LayoutKind.Sequential, Size = 1)]
internal partial struct SignalInfoInitializer
{
}

[StructLayout(LayoutKind.Sequential, Size = 1)]
internal partial struct SignalInfoPtr
{
}

[StructLayout(LayoutKind.Sequential, Size = 1)]
internal partial struct SignalInfoRef
{
}

[StructLayout(LayoutKind.Sequential, Size = 1)]
internal partial struct StorageSlot
{
}

[StructLayout(LayoutKind.Sequential, Size = 1)]
internal partial struct StreamPtr
{
}

[StructLayout(LayoutKind.Sequential, Size = 1)]
internal partial struct StringToULongHashFun
{
}

[StructLayout(LayoutKind.Sequential, Size = 1)]
internal partial struct tagACCEL
{
}

[StructLayout(LayoutKind.Sequential, Size = 1)]
internal partial struct tagCREATESTRUCTA
{
}

[StructLayout(LayoutKind.Sequential, Size = 1)]
internal partial struct tagHELPINFO
{
}

[StructLayout(LayoutKind.Sequential, Size = 1)]
internal partial struct tagOleMenuGroupWidths
{
}

[StructLayout(LayoutKind.Sequential, Size = 1)]
internal partial struct tagPaneInfoEx
{
}

[StructLayout(LayoutKind.Sequential, Size = 1)]
internal partial struct tagRECT
{
}

[StructLayout(LayoutKind.Sequential, Size = 1)]
internal partial struct tagVARIANT
{
}

[StructLayout(LayoutKind.Sequential, Size = 1)]
internal partial struct ThrInit
{
}

[StructLayout(LayoutKind.Sequential, Size = 1)]
internal partial struct tx
{
}

[StructLayout(LayoutKind.Sequential, Size = 1)]
internal partial struct UnknownPointer
{
}

[StructLayout(LayoutKind.Sequential, Size = 1)]
internal partial struct WideStringBuffer
{
}

[StructLayout(LayoutKind.Sequential, Size = 1)]
internal partial struct WindowImpl
{
}

[StructLayout(LayoutKind.Sequential, Size = 1)]
internal partial struct WindowSlot
{
}

namespace ATL
{

    [StructLayout(LayoutKind.Sequential, Size = 1)]
    internal partial struct _ATL_MSG
    {
    }

    [StructLayout(LayoutKind.Sequential, Size = 1)]
    internal partial struct _ATL_REGMAP_ENTRY
    {
    }

    [StructLayout(LayoutKind.Sequential, Size = 1)]
    internal partial struct aga
    {
    }

    [StructLayout(LayoutKind.Sequential, Size = 1)]
    internal partial struct ags
    {
    }

    [StructLayout(LayoutKind.Sequential, Size = 1)]
    internal partial struct aic
    {
    }

    [StructLayout(LayoutKind.Sequential, Size = 1)]
    internal partial struct aid
    {
    }

    [StructLayout(LayoutKind.Sequential, Size = 1)]
    internal partial struct ako
    {
    }

    [StructLayout(LayoutKind.Sequential, Size = 1)]
    internal partial struct akp
    {
    }

    [StructLayout(LayoutKind.Sequential, Size = 1)]
    internal partial struct akq
    {
    }

    [StructLayout(LayoutKind.Sequential, Size = 1)]
    internal partial struct akr
    {
    }

    [StructLayout(LayoutKind.Sequential, Size = 1)]
    internal partial struct akz
    {
    }

    [StructLayout(LayoutKind.Sequential, Size = 1)]
    internal partial struct ala
    {
    }

    [StructLayout(LayoutKind.Sequential, Size = 1)]
    internal partial struct alb
    {
    }

    [StructLayout(LayoutKind.Sequential, Size = 1)]
    internal partial struct alc
    {
    }

    [StructLayout(LayoutKind.Sequential, Size = 1)]
    internal partial struct ald
    {
    }

    [StructLayout(LayoutKind.Sequential, Size = 1)]
    internal partial struct ale
    {
    }

    [StructLayout(LayoutKind.Sequential, Size = 1)]
    internal partial struct alf
    {
    }

    [StructLayout(LayoutKind.Sequential, Size = 1)]
    internal partial struct alj
    {
    }

    [StructLayout(LayoutKind.Sequential, Size = 1)]
    internal partial struct aln
    {
    }

    [StructLayout(LayoutKind.Sequential, Size = 1)]
    internal partial struct alo
    {
    }

    [StructLayout(LayoutKind.Sequential, Size = 1)]
    internal partial struct alp
    {
    }

    [StructLayout(LayoutKind.Sequential, Size = 1)]
    internal partial struct alq
    {
    }

    [StructLayout(LayoutKind.Sequential, Size = 1)]
    internal partial struct alr
    {
    }

    [StructLayout(LayoutKind.Sequential, Size = 1)]
    internal partial struct als
    {
    }

    [StructLayout(LayoutKind.Sequential, Size = 1)]
    internal partial struct AnsiString
    {
    }

    [StructLayout(LayoutKind.Sequential, Size = 1)]
    internal partial struct ATL_PROPMAP_ENTRY
    {
    }

    [StructLayout(LayoutKind.Sequential, Size = 1)]
    internal partial struct AutoLockCore
    {
    }

    [StructLayout(LayoutKind.Sequential, Size = 1)]
    internal partial struct AutoLockHost
    {
    }

    [StructLayout(LayoutKind.Sequential, Size = 1)]
    internal partial struct BoolFlag
    {
    }

    [StructLayout(LayoutKind.Sequential, Size = 1)]
    internal partial struct BoundSlot
    {
    }

    [StructLayout(LayoutKind.Sequential, Size = 1)]
    internal partial struct BstrHolder
    {
    }

    [StructLayout(LayoutKind.Sequential, Size = 1)]
    internal partial struct BufferHolder
    {
    }

    [StructLayout(LayoutKind.Sequential, Size = 1)]
    internal partial struct CAtlModule
    {
    }

    [StructLayout(LayoutKind.Sequential, Size = 1)]
    internal partial struct CAxHostWindow
    {
    }

    [StructLayout(LayoutKind.Sequential, Size = 1)]
    internal partial struct CComAutoDeleteCriticalSection
    {
    }

    [StructLayout(LayoutKind.Sequential, Size = 1)]
    internal partial struct CComBSTR
    {
    }

    [StructLayout(LayoutKind.Sequential, Size = 1)]
    internal partial struct CComCriticalSection
    {
    }

    [StructLayout(LayoutKind.Sequential, Size = 1)]
    internal partial struct CComFakeCriticalSection
    {
    }

    [StructLayout(LayoutKind.Sequential, Size = 1)]
    internal partial struct CComSafeDeleteCriticalSection
    {
    }

    [StructLayout(LayoutKind.Sequential, Size = 1)]
    internal partial struct CComVariant
    {
    }

    [StructLayout(LayoutKind.Sequential, Size = 1)]
    internal partial struct CImage
    {

        [StructLayout(LayoutKind.Sequential, Size = 1)]
        internal partial struct CDCCache
        {
        }

        [StructLayout(LayoutKind.Sequential, Size = 1)]
        internal partial struct CInitGDIPlus
        {
        }

        [StructLayout(LayoutKind.Sequential, Size = 1)]
        internal partial struct DIBOrientation
        {
        }
    }

    [StructLayout(LayoutKind.Sequential, Size = 1)]
    internal partial struct ClientSiteSlot
    {
    }

    [StructLayout(LayoutKind.Sequential, Size = 1)]
    internal partial struct CollectionItem
    {
    }

    [StructLayout(LayoutKind.Sequential, Size = 1)]
    internal partial struct ComHandle
    {
    }

    [StructLayout(LayoutKind.Sequential, Size = 1)]
    internal partial struct CompileNotifyHolder
    {
    }

    [StructLayout(LayoutKind.Sequential, Size = 1)]
    internal partial struct CompileNotifyNoAddRef
    {
    }

    [StructLayout(LayoutKind.Sequential, Size = 1)]
    internal partial struct ContainerSlot
    {
    }

    [StructLayout(LayoutKind.Sequential, Size = 1)]
    internal partial struct ContextMenuHolder
    {
    }

    [StructLayout(LayoutKind.Sequential, Size = 1)]
    internal partial struct ContextMenuNoAddRef
    {
    }

    [StructLayout(LayoutKind.Sequential, Size = 1)]
    internal partial struct ControlHandle
    {
    }

    [StructLayout(LayoutKind.Sequential, Size = 1)]
    internal partial struct ControlHolder2
    {
    }

    [StructLayout(LayoutKind.Sequential, Size = 1)]
    internal partial struct ControlSite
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
    internal partial struct DispatchHolder
    {
    }

    [StructLayout(LayoutKind.Sequential, Size = 1)]
    internal partial struct DispatchSlot
    {
    }

    [StructLayout(LayoutKind.Sequential, Size = 1)]
    internal partial struct HandleSlot
    {
    }

    [StructLayout(LayoutKind.Sequential, Size = 1)]
    internal partial struct HandleValue
    {
    }

    [StructLayout(LayoutKind.Sequential, Size = 1)]
    internal partial struct IAtlStringMgr
    {
    }

    [StructLayout(LayoutKind.Sequential, Size = 1)]
    internal partial struct InnerSlot
    {
    }

    [StructLayout(LayoutKind.Sequential, Size = 1)]
    internal partial struct InterfacePtrSlot
    {
    }

    [StructLayout(LayoutKind.Sequential, Size = 1)]
    internal partial struct MessageFilterHolder
    {
    }

    [StructLayout(LayoutKind.Sequential, Size = 1)]
    internal partial struct MonikerSlot
    {
    }

    [StructLayout(LayoutKind.Sequential, Size = 1)]
    internal partial struct NestedSlot
    {
    }

    [StructLayout(LayoutKind.Sequential, Size = 1)]
    internal partial struct NullPtrHolder
    {
    }

    [StructLayout(LayoutKind.Sequential, Size = 1)]
    internal partial struct ObjectSlot
    {
    }

    [StructLayout(LayoutKind.Sequential, Size = 1)]
    internal partial struct OleObjectSlot
    {
    }

    [StructLayout(LayoutKind.Sequential, Size = 1)]
    internal partial struct OnlineHolder
    {
    }

    [StructLayout(LayoutKind.Sequential, Size = 1)]
    internal partial struct OnlineNoAddRef
    {
    }

    [StructLayout(LayoutKind.Sequential, Size = 1)]
    internal partial struct OwnerHolder
    {
    }

    [StructLayout(LayoutKind.Sequential, Size = 1)]
    internal partial struct PointSlot
    {
    }

    [StructLayout(LayoutKind.Sequential, Size = 1)]
    internal partial struct PreTranslateHolder
    {
    }

    [StructLayout(LayoutKind.Sequential, Size = 1)]
    internal partial struct Prop3NoAddRef
    {
    }

    [StructLayout(LayoutKind.Sequential, Size = 1)]
    internal partial struct PropertySlot
    {
    }

    [StructLayout(LayoutKind.Sequential, Size = 1)]
    internal partial struct QuerySlot
    {
    }

    [StructLayout(LayoutKind.Sequential, Size = 1)]
    internal partial struct RefCounter
    {
    }

    [StructLayout(LayoutKind.Sequential, Size = 1)]
    internal partial struct RegisterSlot
    {
    }

    [StructLayout(LayoutKind.Sequential, Size = 1)]
    internal partial struct SafeLock
    {
    }

    [StructLayout(LayoutKind.Sequential, Size = 1)]
    internal partial struct ServiceSlot
    {
    }

    [StructLayout(LayoutKind.Sequential, Size = 1)]
    internal partial struct SlotHolder
    {
    }

    [StructLayout(LayoutKind.Sequential, Size = 1)]
    internal partial struct StorageSlot
    {
    }

    [StructLayout(LayoutKind.Sequential, Size = 1)]
    internal partial struct StoredPointer
    {
    }

    [StructLayout(LayoutKind.Sequential, Size = 1)]
    internal partial struct StreamHolder
    {
    }

    [StructLayout(LayoutKind.Sequential, Size = 1)]
    internal partial struct UiHandlerHolder
    {
    }

    [StructLayout(LayoutKind.Sequential, Size = 1)]
    internal partial struct UiHandlerSlot
    {
    }

    [StructLayout(LayoutKind.Sequential, Size = 1)]
    internal partial struct UnknownHolder
    {
    }

    [StructLayout(LayoutKind.Sequential, Size = 1)]
    internal partial struct UnknownPointer
    {
    }

    [StructLayout(LayoutKind.Sequential, Size = 1)]
    internal partial struct UnknownSlot
    {
    }

    [StructLayout(LayoutKind.Sequential, Size = 1)]
    internal partial struct ViewHolder
    {
    }

    [StructLayout(LayoutKind.Sequential, Size = 1)]
    internal partial struct ViewSlot
    {
    }

    [StructLayout(LayoutKind.Sequential, Size = 1)]
    internal partial struct WindowHandleHolder
    {
    }

    [StructLayout(LayoutKind.Sequential, Size = 1)]
    internal partial struct WindowImpl
    {
    }

    [StructLayout(LayoutKind.Sequential, Size = 1)]
    internal partial struct WindowSlot
    {
    }
}

namespace CAppInstMng
{

    [StructLayout(LayoutKind.Sequential, Size = 1)]
    internal partial struct CLiveScope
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
    internal partial struct GpGraphics
    {
    }

    [StructLayout(LayoutKind.Sequential, Size = 1)]
    internal partial struct GpImage
    {
    }

    [StructLayout(LayoutKind.Sequential, Size = 1)]
    internal partial struct GpPath
    {
    }

    [StructLayout(LayoutKind.Sequential, Size = 1)]
    internal partial struct GpStringFormat
    {
    }

    [StructLayout(LayoutKind.Sequential, Size = 1)]
    internal partial struct Graphics
    {
    }

    [StructLayout(LayoutKind.Sequential, Size = 1)]
    internal partial struct GraphicsPath
    {
    }

    [StructLayout(LayoutKind.Sequential, Size = 1)]
    internal partial struct Image
    {
    }

    [StructLayout(LayoutKind.Sequential, Size = 1)]
    internal partial struct Point
    {
    }

    [StructLayout(LayoutKind.Sequential, Size = 1)]
    internal partial struct PointF
    {
    }

    [StructLayout(LayoutKind.Sequential, Size = 1)]
    internal partial struct Rect
    {
    }

    [StructLayout(LayoutKind.Sequential, Size = 1)]
    internal partial struct StringFormat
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
    internal partial struct aft
    {
    }

    [StructLayout(LayoutKind.Sequential, Size = 1)]
    internal partial struct agm
    {
    }

    [StructLayout(LayoutKind.Sequential, Size = 1)]
    internal partial struct agp
    {
    }

    [StructLayout(LayoutKind.Sequential, Size = 1)]
    internal partial struct ahh
    {
    }

    [StructLayout(LayoutKind.Sequential, Size = 1)]
    internal partial struct ahn
    {
    }

    [StructLayout(LayoutKind.Sequential, Size = 1)]
    internal partial struct aht
    {
    }

    [StructLayout(LayoutKind.Sequential, Size = 1)]
    internal partial struct ahu
    {
    }

    [StructLayout(LayoutKind.Sequential, Size = 1)]
    internal partial struct ahv
    {
    }

    [StructLayout(LayoutKind.Sequential, Size = 1)]
    internal partial struct ahw
    {

        [StructLayout(LayoutKind.Sequential, Size = 1)]
        internal partial struct _Node
        {
        }
    }

    [StructLayout(LayoutKind.Sequential, Size = 1)]
    internal partial struct ahx
    {

        [StructLayout(LayoutKind.Sequential, Size = 1)]
        internal partial struct _Node
        {
        }
    }

    [StructLayout(LayoutKind.Sequential, Size = 1)]
    internal partial struct ahy
    {
    }

    [StructLayout(LayoutKind.Sequential, Size = 1)]
    internal partial struct ahz
    {
    }

    [StructLayout(LayoutKind.Sequential, Size = 1)]
    internal partial struct aia
    {
    }

    [StructLayout(LayoutKind.Sequential, Size = 1)]
    internal partial struct aib
    {
    }

    [StructLayout(LayoutKind.Sequential, Size = 1)]
    internal partial struct aih
    {
    }

    [StructLayout(LayoutKind.Sequential, Size = 1)]
    internal partial struct ain
    {
    }

    [StructLayout(LayoutKind.Sequential, Size = 1)]
    internal partial struct aip
    {
    }

    [StructLayout(LayoutKind.Sequential, Size = 1)]
    internal partial struct aiq
    {

        [StructLayout(LayoutKind.Sequential, Size = 1)]
        internal partial struct _Node
        {
        }
    }

    [StructLayout(LayoutKind.Sequential, Size = 1)]
    internal partial struct air
    {
    }

    [StructLayout(LayoutKind.Sequential, Size = 1)]
    internal partial struct ais
    {
    }

    [StructLayout(LayoutKind.Sequential, Size = 1)]
    internal partial struct ait
    {
    }

    [StructLayout(LayoutKind.Sequential, Size = 1)]
    internal partial struct aiu
    {
    }

    [StructLayout(LayoutKind.Sequential, Size = 1)]
    internal partial struct aiv
    {
    }

    [StructLayout(LayoutKind.Sequential, Size = 1)]
    internal partial struct aiw
    {
    }

    [StructLayout(LayoutKind.Sequential, Size = 1)]
    internal partial struct aix
    {
    }

    [StructLayout(LayoutKind.Sequential, Size = 1)]
    internal partial struct aiy
    {
    }

    [StructLayout(LayoutKind.Sequential, Size = 1)]
    internal partial struct AssignBufferOperand
    {
    }

    [StructLayout(LayoutKind.Sequential, Size = 1)]
    internal partial struct AssignStreamOperand
    {
    }

    [StructLayout(LayoutKind.Sequential, Size = 1)]
    internal partial struct AssignStringOperand
    {
    }

    [StructLayout(LayoutKind.Sequential, Size = 1)]
    internal partial struct AssignWideStringOperand
    {
    }

    [StructLayout(LayoutKind.Sequential, Size = 1)]
    internal partial struct ComHandleCollection
    {
    }

    [StructLayout(LayoutKind.Sequential, Size = 1)]
    internal partial struct ComponentSpan
    {
    }

    [StructLayout(LayoutKind.Sequential, Size = 1)]
    internal partial struct fr
    {
    }

    [StructLayout(LayoutKind.Sequential, Size = 1)]
    internal partial struct ListBase
    {
    }

    [StructLayout(LayoutKind.Sequential, Size = 1)]
    internal partial struct ListStorage
    {
    }
}

namespace stingray
{

    [StructLayout(LayoutKind.Sequential, Size = 1)]
    internal partial struct foundation
    {

        [StructLayout(LayoutKind.Sequential, Size = 1)]
        internal partial struct CGraphicsContext
        {
        }
    }
}
