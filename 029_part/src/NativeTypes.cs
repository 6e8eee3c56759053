// Native types of this C++/CLI part that no file declares: the plainest declarations
// (their layout lives in the native half, which runs only inside the Windows host).
using System.Runtime.InteropServices;

namespace stingray.foundation
{
}

[StructLayout(LayoutKind.Sequential, Size = 1)]
internal partial struct __POSITION
{
}

[StructLayout(LayoutKind.Sequential, Size = 1)]
internal partial struct _Aux_cont
{
}

[StructLayout(LayoutKind.Sequential, Size = 1)]
internal partial struct _bstr_t
{
}

[StructLayout(LayoutKind.Sequential, Size = 1)]
internal partial struct _com_error
{
}

[StructLayout(LayoutKind.Sequential, Size = 1)]
internal partial struct _Container_base_aux
{
}

[StructLayout(LayoutKind.Sequential, Size = 1)]
internal partial struct _GUID
{
}

[StructLayout(LayoutKind.Sequential, Size = 1)]
internal partial struct _Iterator_base_aux
{
}

[StructLayout(LayoutKind.Sequential, Size = 1)]
internal partial struct _RTL_CRITICAL_SECTION
{
}

[StructLayout(LayoutKind.Sequential, Size = 1)]
internal partial struct _variant_t
{
}

[StructLayout(LayoutKind.Sequential, Size = 1)]
internal partial struct AFX_EXCEPTION_LINK
{
}

[StructLayout(LayoutKind.Sequential, Size = 1)]
internal partial struct ba
{
}

[StructLayout(LayoutKind.Sequential, Size = 1)]
internal partial struct CArchive
{
}

[StructLayout(LayoutKind.Sequential, Size = 1)]
internal partial struct CAtlReleaseManagedClassFactories
{
}

[StructLayout(LayoutKind.Sequential, Size = 1)]
internal partial struct CCloseProjectCommand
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
internal partial struct CComObjectRootBase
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
internal partial struct CDumpContext
{
}

[StructLayout(LayoutKind.Sequential, Size = 1)]
internal partial struct CFileTimeSpan
{
}

[StructLayout(LayoutKind.Sequential, Size = 1)]
internal partial struct CGraphicsContext
{
}

[StructLayout(LayoutKind.Sequential, Size = 1)]
internal partial struct CHandle
{
}

[StructLayout(LayoutKind.Sequential, Size = 1)]
internal partial struct CObject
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
internal partial struct CPrmEditorManager
{
}

[StructLayout(LayoutKind.Sequential, Size = 1)]
internal partial struct CPrmError
{
}

[StructLayout(LayoutKind.Sequential, Size = 1)]
internal partial struct CPrmFindReplaceDlg
{
}

[StructLayout(LayoutKind.Sequential, Size = 1)]
internal partial struct CPrmGlobalFind
{
}

[StructLayout(LayoutKind.Sequential, Size = 1)]
internal partial struct CPrmLocalFind
{
}

[StructLayout(LayoutKind.Sequential, Size = 1)]
internal partial struct CPrmNode
{
}

[StructLayout(LayoutKind.Sequential, Size = 1)]
internal partial struct CPrmNotifyManager
{
}

[StructLayout(LayoutKind.Sequential, Size = 1)]
internal partial struct CPrmTree
{
}

[StructLayout(LayoutKind.Sequential, Size = 1)]
internal partial struct CPrmTreeBase
{
}

[StructLayout(LayoutKind.Sequential, Size = 1)]
internal partial struct CRegKey
{
}

[StructLayout(LayoutKind.Sequential, Size = 1)]
internal partial struct cs
{
}

[StructLayout(LayoutKind.Sequential, Size = 1)]
internal partial struct CStringArray
{
}

[StructLayout(LayoutKind.Sequential, Size = 1)]
internal partial struct CTemplates
{
}

[StructLayout(LayoutKind.Sequential, Size = 1)]
internal partial struct CTemplatesDlg
{
}

[StructLayout(LayoutKind.Sequential, Size = 1)]
internal partial struct CTemplatesFolder
{
}

[StructLayout(LayoutKind.Sequential, Size = 1)]
internal partial struct cv
{
}

[StructLayout(LayoutKind.Sequential, Size = 1)]
internal partial struct CWaitCursor
{
}

[StructLayout(LayoutKind.Sequential, Size = 1)]
internal partial struct CWinApp
{
}

[StructLayout(LayoutKind.Sequential, Size = 1)]
internal partial struct da
{
}

[StructLayout(LayoutKind.Sequential, Size = 1)]
internal partial struct DebugServerOnlineData
{
}

[StructLayout(LayoutKind.Sequential, Size = 1)]
internal partial struct ej
{
}

[StructLayout(LayoutKind.Sequential, Size = 1)]
internal partial struct en
{
}

[StructLayout(LayoutKind.Sequential, Size = 1)]
internal partial struct eo
{
}

[StructLayout(LayoutKind.Sequential, Size = 1)]
internal partial struct ga
{
}

[StructLayout(LayoutKind.Sequential, Size = 1)]
internal partial struct gb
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
internal partial struct HdFileCopy
{
}

[StructLayout(LayoutKind.Sequential, Size = 1)]
internal partial struct HdFileIO
{
}

[StructLayout(LayoutKind.Sequential, Size = 1)]
internal partial struct HdWriteAsc
{
}

[StructLayout(LayoutKind.Sequential, Size = 1)]
internal partial struct HKEY__
{
}

[StructLayout(LayoutKind.Sequential, Size = 1)]
internal partial struct hq
{
}

[StructLayout(LayoutKind.Sequential, Size = 1)]
internal partial struct hu
{
}

[StructLayout(LayoutKind.Sequential, Size = 1)]
internal partial struct HWND__
{
}

[StructLayout(LayoutKind.Sequential, Size = 1)]
internal partial struct IAxCEditor
{
}

[StructLayout(LayoutKind.Sequential, Size = 1)]
internal partial struct ILocalFind
{
}

[StructLayout(LayoutKind.Sequential, Size = 1)]
internal partial struct IMwtProperties
{
}

[StructLayout(LayoutKind.Sequential, Size = 1)]
internal partial struct IMwtUnknown
{
}

[StructLayout(LayoutKind.Sequential, Size = 1)]
internal partial struct IPrmCommand
{
}

[StructLayout(LayoutKind.Sequential, Size = 1)]
internal partial struct IPrmGlobalReplaceTest
{
}

[StructLayout(LayoutKind.Sequential, Size = 1)]
internal partial struct IPrmNode
{
}

[StructLayout(LayoutKind.Sequential, Size = 1)]
internal partial struct IPrmNotify
{
}

[StructLayout(LayoutKind.Sequential, Size = 1)]
internal partial struct IPrmTree
{
}

[StructLayout(LayoutKind.Sequential, Size = 1)]
internal partial struct ISDIOData
{
}

[StructLayout(LayoutKind.Sequential, Size = 1)]
internal partial struct ISecurityManager
{
}

[StructLayout(LayoutKind.Sequential, Size = 1)]
internal partial struct ISupportErrorInfo
{
}

[StructLayout(LayoutKind.Sequential, Size = 1)]
internal partial struct ITypeLib
{
}

[StructLayout(LayoutKind.Sequential, Size = 1)]
internal partial struct IUnknown
{
}

[StructLayout(LayoutKind.Sequential, Size = 1)]
internal partial struct kg
{
}

[StructLayout(LayoutKind.Sequential, Size = 1)]
internal partial struct LibTypeList
{
}

[StructLayout(LayoutKind.Sequential, Size = 1)]
internal partial struct LineType
{
}

[StructLayout(LayoutKind.Sequential, Size = 1)]
internal partial struct logic_error
{
}

[StructLayout(LayoutKind.Sequential, Size = 1)]
internal partial struct runtime_error
{
}

[StructLayout(LayoutKind.Sequential, Size = 1)]
internal partial struct tagVARIANT
{
}

[StructLayout(LayoutKind.Sequential, Size = 1)]
internal partial struct TrManage
{
}

[StructLayout(LayoutKind.Sequential, Size = 1)]
internal partial struct TrNode
{
}

namespace ATL
{

    [StructLayout(LayoutKind.Sequential, Size = 1)]
    internal partial struct _ATL_SAFE_ALLOCA_IMPL
    {
    }

    [StructLayout(LayoutKind.Sequential, Size = 1)]
    internal partial struct ba
    {
    }

    [StructLayout(LayoutKind.Sequential, Size = 1)]
    internal partial struct CComAutoDeleteCriticalSection
    {
    }

    [StructLayout(LayoutKind.Sequential, Size = 1)]
    internal partial struct ed
    {
    }

    [StructLayout(LayoutKind.Sequential, Size = 1)]
    internal partial struct er
    {
    }

    [StructLayout(LayoutKind.Sequential, Size = 1)]
    internal partial struct xd
    {
    }

    [StructLayout(LayoutKind.Sequential, Size = 1)]
    internal partial struct xe
    {
    }

    [StructLayout(LayoutKind.Sequential, Size = 1)]
    internal partial struct xf
    {
    }

    [StructLayout(LayoutKind.Sequential, Size = 1)]
    internal partial struct xg
    {
    }

    [StructLayout(LayoutKind.Sequential, Size = 1)]
    internal partial struct xh
    {
    }

    [StructLayout(LayoutKind.Sequential, Size = 1)]
    internal partial struct xi
    {
    }

    [StructLayout(LayoutKind.Sequential, Size = 1)]
    internal partial struct xo
    {
    }

    [StructLayout(LayoutKind.Sequential, Size = 1)]
    internal partial struct xp
    {
    }

    [StructLayout(LayoutKind.Sequential, Size = 1)]
    internal partial struct xq
    {
    }

    [StructLayout(LayoutKind.Sequential, Size = 1)]
    internal partial struct xr
    {
    }

    [StructLayout(LayoutKind.Sequential, Size = 1)]
    internal partial struct xs
    {
    }

    [StructLayout(LayoutKind.Sequential, Size = 1)]
    internal partial struct xt
    {
    }

    [StructLayout(LayoutKind.Sequential, Size = 1)]
    internal partial struct xu
    {
    }

    [StructLayout(LayoutKind.Sequential, Size = 1)]
    internal partial struct xv
    {
    }

    [StructLayout(LayoutKind.Sequential, Size = 1)]
    internal partial struct xx
    {
    }

    [StructLayout(LayoutKind.Sequential, Size = 1)]
    internal partial struct xy
    {
    }

    [StructLayout(LayoutKind.Sequential, Size = 1)]
    internal partial struct xz
    {
    }

    [StructLayout(LayoutKind.Sequential, Size = 1)]
    internal partial struct ya
    {
    }
}

namespace CComTypeInfoHolder
{

    [StructLayout(LayoutKind.Sequential, Size = 1)]
    internal partial struct stringdispid
    {
    }
}

namespace MULTIPROG
{

    [StructLayout(LayoutKind.Sequential, Size = 1)]
    internal partial struct IComponentManagement
    {
    }
}

namespace SECCurrencyEdit
{

    [StructLayout(LayoutKind.Sequential, Size = 1)]
    internal partial struct tagSelData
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
    internal partial struct jf
    {
    }

    [StructLayout(LayoutKind.Sequential, Size = 1)]
    internal partial struct wd
    {
    }

    [StructLayout(LayoutKind.Sequential, Size = 1)]
    internal partial struct xk
    {
    }

    [StructLayout(LayoutKind.Sequential, Size = 1)]
    internal partial struct xl
    {
    }

    [StructLayout(LayoutKind.Sequential, Size = 1)]
    internal partial struct xm
    {
    }

    [StructLayout(LayoutKind.Sequential, Size = 1)]
    internal partial struct yb
    {
    }

    [StructLayout(LayoutKind.Sequential, Size = 1)]
    internal partial struct yh
    {
    }

    [StructLayout(LayoutKind.Sequential, Size = 1)]
    internal partial struct yl
    {
    }

    [StructLayout(LayoutKind.Sequential, Size = 1)]
    internal partial struct yp
    {
    }

    [StructLayout(LayoutKind.Sequential, Size = 1)]
    internal partial struct yq
    {
    }

    [StructLayout(LayoutKind.Sequential, Size = 1)]
    internal partial struct yu
    {
    }

    [StructLayout(LayoutKind.Sequential, Size = 1)]
    internal partial struct yz
    {
    }

    [StructLayout(LayoutKind.Sequential, Size = 1)]
    internal partial struct zb
    {
    }

    [StructLayout(LayoutKind.Sequential, Size = 1)]
    internal partial struct zd
    {
    }

    [StructLayout(LayoutKind.Sequential, Size = 1)]
    internal partial struct zh
    {
    }

    [StructLayout(LayoutKind.Sequential, Size = 1)]
    internal partial struct zk
    {
    }

    [StructLayout(LayoutKind.Sequential, Size = 1)]
    internal partial struct zn
    {
    }

    [StructLayout(LayoutKind.Sequential, Size = 1)]
    internal partial struct zq
    {
    }

    [StructLayout(LayoutKind.Sequential, Size = 1)]
    internal partial struct zr
    {
    }
}

partial struct _bstr_t
{

    [StructLayout(LayoutKind.Sequential, Size = 1)]
    internal partial struct Data_t
    {
    }
}

partial struct CTemplatesDlg
{

    [StructLayout(LayoutKind.Sequential, Size = 1)]
    internal partial struct CItem
    {
    }
}

partial struct kg
{

    [StructLayout(LayoutKind.Sequential, Size = 1)]
    internal partial struct CNode
    {
    }
}

namespace ATL
{

    partial struct _ATL_SAFE_ALLOCA_IMPL
    {

        [StructLayout(LayoutKind.Sequential, Size = 1)]
        internal partial struct dt
        {
        }
    }
}

namespace std
{

    partial struct wd
    {

        [StructLayout(LayoutKind.Sequential, Size = 1)]
        internal partial struct we
        {
        }

        [StructLayout(LayoutKind.Sequential, Size = 1)]
        internal partial struct wf
        {
        }
    }
}

namespace std
{

    partial struct zd
    {

        [StructLayout(LayoutKind.Sequential, Size = 1)]
        internal partial struct _Node
        {
        }
    }
}
