// Native types of this C++/CLI part that no file declares: the plainest declarations
// (their layout lives in the native half, which runs only inside the Windows host).
using System.Runtime.InteropServices;

/// <summary>
/// An enum with no members has int as its underlying type and 0 as its default, which is what the
/// startup state field in Module1 starts with. Any other value can only be stored through an
/// explicit cast, such as (__enative_startup_state)2, which C# permits for any enum. Enum.IsDefined
/// is false for every value, including 0, and ToString prints the plain number.
/// </summary>
internal enum __enative_startup_state
{
}

[StructLayout(LayoutKind.Sequential, Size = 1)]
internal partial struct __POSITION
{
}

[StructLayout(LayoutKind.Sequential, Size = 1)]
internal partial struct _EXCEPTION_POINTERS
{
}

[StructLayout(LayoutKind.Sequential, Size = 1)]
internal partial struct _FILETIME
{
}

[StructLayout(LayoutKind.Sequential, Size = 1)]
internal partial struct _GUID
{
}

[StructLayout(LayoutKind.Sequential, Size = 1)]
internal partial struct _HD_ITEMA
{
}

[StructLayout(LayoutKind.Sequential, Size = 1)]
internal partial struct _RTL_CRITICAL_SECTION
{
}

[StructLayout(LayoutKind.Sequential, Size = 1)]
internal partial struct _SECURITY_ATTRIBUTES
{
}

[StructLayout(LayoutKind.Sequential, Size = 1)]
internal partial struct AFX_MAINTAIN_STATE2
{
}

[StructLayout(LayoutKind.Sequential, Size = 1)]
internal partial struct AFX_MODULE_STATE
{
}

[StructLayout(LayoutKind.Sequential, Size = 1)]
internal partial struct AFX_MSGMAP
{
}

[StructLayout(LayoutKind.Sequential, Size = 1)]
internal partial struct UserDataRoot
{
}

[StructLayout(LayoutKind.Sequential, Size = 1)]
internal partial struct bw
{

    [StructLayout(LayoutKind.Sequential, Size = 1)]
    internal partial struct CNode
    {
    }
}

[StructLayout(LayoutKind.Sequential, Size = 1)]
internal partial struct CArchive
{
}

[StructLayout(LayoutKind.Sequential, Size = 1)]
internal partial struct CAuthenticator
{
}

[StructLayout(LayoutKind.Sequential, Size = 1)]
internal partial struct CBrush
{
}

[StructLayout(LayoutKind.Sequential, Size = 1)]
internal partial struct CButton
{
}

[StructLayout(LayoutKind.Sequential, Size = 1)]
internal partial struct CCmdTarget
{
}

[StructLayout(LayoutKind.Sequential, Size = 1)]
internal partial struct CComboBox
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
internal partial struct CDialog
{
}

[StructLayout(LayoutKind.Sequential, Size = 1)]
internal partial struct CDumpContext
{
}

[StructLayout(LayoutKind.Sequential, Size = 1)]
internal partial struct CEdit
{
}

[StructLayout(LayoutKind.Sequential, Size = 1)]
internal partial struct CException
{
}

[StructLayout(LayoutKind.Sequential, Size = 1)]
internal partial struct CFileDialog
{
}

[StructLayout(LayoutKind.Sequential, Size = 1)]
internal partial struct CGdiObject
{
}

[StructLayout(LayoutKind.Sequential, Size = 1)]
internal partial struct CHeaderCtrl
{
}

[StructLayout(LayoutKind.Sequential, Size = 1)]
internal partial struct UserRoot
{
}

[StructLayout(LayoutKind.Sequential, Size = 1)]
internal partial struct CListCtrl
{
}

[StructLayout(LayoutKind.Sequential, Size = 1)]
internal partial struct CObject
{
}

[StructLayout(LayoutKind.Sequential, Size = 1)]
internal partial struct CPen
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
internal partial struct CRgn
{
}

[StructLayout(LayoutKind.Sequential, Size = 1)]
internal partial struct CSmForgotDialog
{
}

[StructLayout(LayoutKind.Sequential, Size = 1)]
internal partial struct CStatic
{
}

[StructLayout(LayoutKind.Sequential, Size = 1)]
internal partial struct CUserDataBaseDlg
{
}

[StructLayout(LayoutKind.Sequential, Size = 1)]
internal partial struct CUserHeaderCtrl
{
}

[StructLayout(LayoutKind.Sequential, Size = 1)]
internal partial struct CUserListCtrl
{
}

[StructLayout(LayoutKind.Sequential, Size = 1)]
internal partial struct CUserLogonDlg
{
}

[StructLayout(LayoutKind.Sequential, Size = 1)]
internal partial struct CUserManagerDlg
{
}

[StructLayout(LayoutKind.Sequential, Size = 1)]
internal partial struct CUserManApp
{
}

[StructLayout(LayoutKind.Sequential, Size = 1)]
internal partial struct CUserPropertiesDlg
{
}

[StructLayout(LayoutKind.Sequential, Size = 1)]
internal partial struct CUtlModule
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
internal partial struct CWinThread
{
}

[StructLayout(LayoutKind.Sequential, Size = 1)]
internal partial struct CWnd
{
}

[StructLayout(LayoutKind.Sequential, Size = 1)]
internal partial struct dy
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
internal partial struct HICON__
{
}

[StructLayout(LayoutKind.Sequential, Size = 1)]
internal partial struct HINSTANCE__
{
}

[StructLayout(LayoutKind.Sequential, Size = 1)]
internal partial struct HKEY__
{
}

[StructLayout(LayoutKind.Sequential, Size = 1)]
internal partial struct HRGN__
{
}

[StructLayout(LayoutKind.Sequential, Size = 1)]
internal partial struct HRSRC__
{
}

[StructLayout(LayoutKind.Sequential, Size = 1)]
internal partial struct HWND__
{
}

[StructLayout(LayoutKind.Sequential, Size = 1)]
internal partial struct IMwtProperties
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
internal partial struct LanguageSupport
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

/// <summary>
/// Like __enative_startup_state, this is an empty enum with int underneath: default(State) is 0,
/// other values come only through explicit casts, and ToString shows the number because no name
/// exists to print.
/// </summary>
internal enum State
{
}

[StructLayout(LayoutKind.Sequential, Size = 1)]
internal partial struct T_SORTSTRUCT
{
}

[StructLayout(LayoutKind.Sequential, Size = 1)]
internal partial struct tagHELPINFO
{
}

[StructLayout(LayoutKind.Sequential, Size = 1)]
internal partial struct tagLOGBRUSH
{
}

[StructLayout(LayoutKind.Sequential, Size = 1)]
internal partial struct tagLVITEMA
{
}

[StructLayout(LayoutKind.Sequential, Size = 1)]
internal partial struct tagNMHDR
{
}

[StructLayout(LayoutKind.Sequential, Size = 1)]
internal partial struct tagOFNA
{
}

[StructLayout(LayoutKind.Sequential, Size = 1)]
internal partial struct tagRECT
{
}

[StructLayout(LayoutKind.Sequential, Size = 1)]
internal partial struct tagSIZE
{
}

[StructLayout(LayoutKind.Sequential, Size = 1)]
internal partial struct tagWINDOWPLACEMENT
{
}

[StructLayout(LayoutKind.Sequential, Size = 1)]
internal partial struct ThisModule
{
}

namespace ATL
{

    [StructLayout(LayoutKind.Sequential, Size = 1)]
    internal partial struct _ATL_MODULE70
    {
    }

    [StructLayout(LayoutKind.Sequential, Size = 1)]
    internal partial struct _ATL_OBJMAP_ENTRY30
    {
    }

    [StructLayout(LayoutKind.Sequential, Size = 1)]
    internal partial struct _ATL_REGMAP_ENTRY
    {
    }

    [StructLayout(LayoutKind.Sequential, Size = 1)]
    internal partial struct _ATL_SAFE_ALLOCA_IMPL
    {

        [StructLayout(LayoutKind.Sequential, Size = 1)]
        internal partial struct cp
        {

            [StructLayout(LayoutKind.Sequential, Size = 1)]
            internal partial struct CAtlSafeAllocBufferNode
            {
            }
        }
    }

    [StructLayout(LayoutKind.Sequential, Size = 1)]
    internal partial struct CAtlModule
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
    internal partial struct CComModule
    {
    }

    [StructLayout(LayoutKind.Sequential, Size = 1)]
    internal partial struct CExpansionVector
    {
    }

    [StructLayout(LayoutKind.Sequential, Size = 1)]
    internal partial struct cm
    {
    }

    [StructLayout(LayoutKind.Sequential, Size = 1)]
    internal partial struct cn
    {
    }

    [StructLayout(LayoutKind.Sequential, Size = 1)]
    internal partial struct co
    {
    }

    [StructLayout(LayoutKind.Sequential, Size = 1)]
    internal partial struct cq
    {

        [StructLayout(LayoutKind.Sequential, Size = 1)]
        internal partial struct cs
        {
        }
    }

    [StructLayout(LayoutKind.Sequential, Size = 1)]
    internal partial struct CRegKey
    {
    }

    [StructLayout(LayoutKind.Sequential, Size = 1)]
    internal partial struct CRegObject
    {
    }

    [StructLayout(LayoutKind.Sequential, Size = 1)]
    internal partial struct CRegParser
    {

        [StructLayout(LayoutKind.Sequential, Size = 1)]
        internal partial struct CParseBuffer
        {
        }
    }

    [StructLayout(LayoutKind.Sequential, Size = 1)]
    internal partial struct ct
    {
    }

    [StructLayout(LayoutKind.Sequential, Size = 1)]
    internal partial struct cu
    {
    }

    [StructLayout(LayoutKind.Sequential, Size = 1)]
    internal partial struct cv
    {
    }

    [StructLayout(LayoutKind.Sequential, Size = 1)]
    internal partial struct cw
    {
    }

    [StructLayout(LayoutKind.Sequential, Size = 1)]
    internal partial struct cy
    {
    }

    [StructLayout(LayoutKind.Sequential, Size = 1)]
    internal partial struct cz
    {
    }

    [StructLayout(LayoutKind.Sequential, Size = 1)]
    internal partial struct da
    {
    }

    [StructLayout(LayoutKind.Sequential, Size = 1)]
    internal partial struct db
    {
    }

    [StructLayout(LayoutKind.Sequential, Size = 1)]
    internal partial struct IAtlStringMgr
    {
    }

    [StructLayout(LayoutKind.Sequential, Size = 1)]
    internal partial struct v
    {
    }

    [StructLayout(LayoutKind.Sequential, Size = 1)]
    internal partial struct w
    {
    }
}
