// Native types of this C++/CLI part that no file declares: the plainest declarations
// (their layout lives in the native half, which runs only inside the Windows host).
using System.Runtime.InteropServices;

/// <summary>
/// Only one member is declared, so a field of this type that is never assigned always reads
/// __uninitialized. Values stored by casting an int still fit the underlying int but have no name
/// here. The structs that follow declare no fields and set Size = 1, so sizeof gives 1 for each and
/// a pointer to one is only an address. That is why CSignalInfoViewController reaches counts and
/// strings by adding byte offsets to such pointers rather than through members.
/// </summary>
internal enum __enative_startup_state
{
    /// <summary>
    /// Implicitly 0 as the first member. Giving it another value would leave a zero-initialized
    /// field, such as Module1.__native_startup_state at start, holding a value with no name.
    /// </summary>
    __uninitialized,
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
internal partial struct _EXCEPTION_POINTERS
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
internal partial struct _s__ThrowInfo
{
}

[StructLayout(LayoutKind.Sequential, Size = 1)]
internal partial struct AFX_EXCEPTION_LINK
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
internal partial struct CategoryArray
{
}

[StructLayout(LayoutKind.Sequential, Size = 1)]
internal partial struct GroupArray
{
}

[StructLayout(LayoutKind.Sequential, Size = 1)]
internal partial struct ParameterArray
{
}

[StructLayout(LayoutKind.Sequential, Size = 1)]
internal partial struct aj
{
}

[StructLayout(LayoutKind.Sequential, Size = 1)]
internal partial struct PrintItemArray
{
}

[StructLayout(LayoutKind.Sequential, Size = 1)]
internal partial struct CArchive
{
}

[StructLayout(LayoutKind.Sequential, Size = 1)]
internal partial struct CDC
{
}

[StructLayout(LayoutKind.Sequential, Size = 1)]
internal partial struct CDumpContext
{
}

[StructLayout(LayoutKind.Sequential, Size = 1)]
internal partial struct CException
{
}

[StructLayout(LayoutKind.Sequential, Size = 1)]
internal partial struct CFile
{
}

[StructLayout(LayoutKind.Sequential, Size = 1)]
internal partial struct CFileException
{
}

[StructLayout(LayoutKind.Sequential, Size = 1)]
internal partial struct CGdiObject
{
}

[StructLayout(LayoutKind.Sequential, Size = 1)]
internal partial struct CMapStringToPtr
{
}

[StructLayout(LayoutKind.Sequential, Size = 1)]
internal partial struct CMfcUtlModule
{
}

[StructLayout(LayoutKind.Sequential, Size = 1)]
internal partial struct CObject
{
}

[StructLayout(LayoutKind.Sequential, Size = 1)]
internal partial struct CPtrArray
{
}

[StructLayout(LayoutKind.Sequential, Size = 1)]
internal partial struct CRect
{
}

[StructLayout(LayoutKind.Sequential, Size = 1)]
internal partial struct CSICategory
{
}

[StructLayout(LayoutKind.Sequential, Size = 1)]
internal partial struct CSIData
{
}

[StructLayout(LayoutKind.Sequential, Size = 1)]
internal partial struct CSignalInfo
{
}

[StructLayout(LayoutKind.Sequential, Size = 1)]
internal partial struct CSignalInfoApp
{
}

[StructLayout(LayoutKind.Sequential, Size = 1)]
internal partial struct CSIGroup
{
}

[StructLayout(LayoutKind.Sequential, Size = 1)]
internal partial struct CSIParameter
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
internal partial struct CUtlModule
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
internal partial struct dq
{
}

[StructLayout(LayoutKind.Sequential, Size = 1)]
internal partial struct ErrorMessageRoot
{
}

[StructLayout(LayoutKind.Sequential, Size = 1)]
internal partial struct HDC__
{
}

[StructLayout(LayoutKind.Sequential, Size = 1)]
internal partial struct HFONT__
{
}

[StructLayout(LayoutKind.Sequential, Size = 1)]
internal partial struct HINSTANCE__
{
}

[StructLayout(LayoutKind.Sequential, Size = 1)]
internal partial struct HWND__
{
}

[StructLayout(LayoutKind.Sequential, Size = 1)]
internal partial struct IComponentManagement
{
}

[StructLayout(LayoutKind.Sequential, Size = 1)]
internal partial struct IMwtProperties
{
}

[StructLayout(LayoutKind.Sequential, Size = 1)]
internal partial struct IRegistrar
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
internal partial struct IVarMan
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
internal partial struct PostDllMain
{
}

[StructLayout(LayoutKind.Sequential, Size = 1)]
internal partial struct PostRawDllMain
{
}

[StructLayout(LayoutKind.Sequential, Size = 1)]
internal partial struct SI_LISTBOX_ENTRY
{
}

[StructLayout(LayoutKind.Sequential, Size = 1)]
internal partial struct SI_PRINT_ITEM
{
}

[StructLayout(LayoutKind.Sequential, Size = 1)]
internal partial struct tagLOGFONTA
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
internal partial struct tagTEXTMETRICA
{
}

[StructLayout(LayoutKind.Sequential, Size = 1)]
internal partial struct tm
{
}

namespace ATL
{

    [StructLayout(LayoutKind.Sequential, Size = 1)]
    internal partial struct _ATL_CATMAP_ENTRY
    {
    }

    [StructLayout(LayoutKind.Sequential, Size = 1)]
    internal partial struct _ATL_COM_MODULE70
    {
    }

    [StructLayout(LayoutKind.Sequential, Size = 1)]
    internal partial struct _ATL_INTMAP_ENTRY
    {
    }

    [StructLayout(LayoutKind.Sequential, Size = 1)]
    internal partial struct _ATL_MODULE70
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
        internal partial struct CAtlSafeAllocBufferManager
        {

            [StructLayout(LayoutKind.Sequential, Size = 1)]
            internal partial struct CAtlSafeAllocBufferNode
            {
            }
        }
    }

    [StructLayout(LayoutKind.Sequential, Size = 1)]
    internal partial struct ab
    {
    }

    [StructLayout(LayoutKind.Sequential, Size = 1)]
    internal partial struct ac
    {
    }

    [StructLayout(LayoutKind.Sequential, Size = 1)]
    internal partial struct CSimpleString
    {
    }

    [StructLayout(LayoutKind.Sequential, Size = 1)]
    internal partial struct al
    {
    }

    [StructLayout(LayoutKind.Sequential, Size = 1)]
    internal partial struct CAtlModule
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
    internal partial struct CComModule
    {
    }

    [StructLayout(LayoutKind.Sequential, Size = 1)]
    internal partial struct CComSafeDeleteCriticalSection
    {
    }

    [StructLayout(LayoutKind.Sequential, Size = 1)]
    internal partial struct cg
    {
    }

    [StructLayout(LayoutKind.Sequential, Size = 1)]
    internal partial struct ch
    {
    }

    [StructLayout(LayoutKind.Sequential, Size = 1)]
    internal partial struct co
    {
    }

    [StructLayout(LayoutKind.Sequential, Size = 1)]
    internal partial struct cp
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
    internal partial struct VarManPtr
    {
    }

    [StructLayout(LayoutKind.Sequential, Size = 1)]
    internal partial struct VarManPtrBase
    {
    }

    [StructLayout(LayoutKind.Sequential, Size = 1)]
    internal partial struct dq
    {
    }

    [StructLayout(LayoutKind.Sequential, Size = 1)]
    internal partial struct AnsiTempBuffer
    {
    }

    [StructLayout(LayoutKind.Sequential, Size = 1)]
    internal partial struct WideTempBuffer
    {
    }

    [StructLayout(LayoutKind.Sequential, Size = 1)]
    internal partial struct dy
    {
    }

    [StructLayout(LayoutKind.Sequential, Size = 1)]
    internal partial struct dz
    {
    }

    [StructLayout(LayoutKind.Sequential, Size = 1)]
    internal partial struct ea
    {
    }

    [StructLayout(LayoutKind.Sequential, Size = 1)]
    internal partial struct eb
    {
    }

    [StructLayout(LayoutKind.Sequential, Size = 1)]
    internal partial struct ec
    {
    }

    [StructLayout(LayoutKind.Sequential, Size = 1)]
    internal partial struct ed
    {
    }

    [StructLayout(LayoutKind.Sequential, Size = 1)]
    internal partial struct eg
    {
    }

    [StructLayout(LayoutKind.Sequential, Size = 1)]
    internal partial struct eh
    {
    }

    [StructLayout(LayoutKind.Sequential, Size = 1)]
    internal partial struct el
    {
    }

    [StructLayout(LayoutKind.Sequential, Size = 1)]
    internal partial struct ep
    {
    }

    [StructLayout(LayoutKind.Sequential, Size = 1)]
    internal partial struct er
    {
    }

    [StructLayout(LayoutKind.Sequential, Size = 1)]
    internal partial struct ff
    {
    }

    [StructLayout(LayoutKind.Sequential, Size = 1)]
    internal partial struct fg
    {
    }

    [StructLayout(LayoutKind.Sequential, Size = 1)]
    internal partial struct fh
    {
    }

    [StructLayout(LayoutKind.Sequential, Size = 1)]
    internal partial struct CComCritSecLock
    {
    }

    [StructLayout(LayoutKind.Sequential, Size = 1)]
    internal partial struct IAtlStringMgr
    {
    }
}

namespace b
{

    [StructLayout(LayoutKind.Sequential, Size = 1)]
    internal partial struct LanguageSupport
    {
    }

    [StructLayout(LayoutKind.Sequential, Size = 1)]
    internal partial struct Progress
    {

        [StructLayout(LayoutKind.Sequential, Size = 1)]
        internal partial struct State
        {
        }
    }

    [StructLayout(LayoutKind.Sequential, Size = 1)]
    internal partial struct ThisModule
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
    internal partial struct _Nonscalar_ptr_iterator_tag
    {
    }

    [StructLayout(LayoutKind.Sequential, Size = 1)]
    internal partial struct _Range_checked_iterator_tag
    {
    }

    [StructLayout(LayoutKind.Sequential, Size = 1)]
    internal partial struct _Scalar_ptr_iterator_tag
    {
    }

    [StructLayout(LayoutKind.Sequential, Size = 1)]
    internal partial struct af
    {
    }

    [StructLayout(LayoutKind.Sequential, Size = 1)]
    internal partial struct StringVector
    {
    }

    [StructLayout(LayoutKind.Sequential, Size = 1)]
    internal partial struct StringVectorIterator
    {
    }

    [StructLayout(LayoutKind.Sequential, Size = 1)]
    internal partial struct ao
    {
    }

    [StructLayout(LayoutKind.Sequential, Size = 1)]
    internal partial struct aq
    {
    }

    [StructLayout(LayoutKind.Sequential, Size = 1)]
    internal partial struct StringTreeNodes
    {

        [StructLayout(LayoutKind.Sequential, Size = 1)]
        internal partial struct _Node
        {
        }
    }

    [StructLayout(LayoutKind.Sequential, Size = 1)]
    internal partial struct av
    {
    }

    [StructLayout(LayoutKind.Sequential, Size = 1)]
    internal partial struct aw
    {
    }

    [StructLayout(LayoutKind.Sequential, Size = 1)]
    internal partial struct StringTreeNodeAllocator
    {
    }

    [StructLayout(LayoutKind.Sequential, Size = 1)]
    internal partial struct StringMapPair
    {
    }

    [StructLayout(LayoutKind.Sequential, Size = 1)]
    internal partial struct ParameterVectorConstIterator
    {
    }

    [StructLayout(LayoutKind.Sequential, Size = 1)]
    internal partial struct cu
    {
    }

    [StructLayout(LayoutKind.Sequential, Size = 1)]
    internal partial struct cy
    {
    }

    [StructLayout(LayoutKind.Sequential, Size = 1)]
    internal partial struct ParameterVectorIterator
    {
    }

    [StructLayout(LayoutKind.Sequential, Size = 1)]
    internal partial struct db
    {
    }

    [StructLayout(LayoutKind.Sequential, Size = 1)]
    internal partial struct exception
    {
    }

    [StructLayout(LayoutKind.Sequential, Size = 1)]
    internal partial struct forward_iterator_tag
    {
    }

    [StructLayout(LayoutKind.Sequential, Size = 1)]
    internal partial struct logic_error
    {
    }

    [StructLayout(LayoutKind.Sequential, Size = 1)]
    internal partial struct StringMap
    {
    }

    [StructLayout(LayoutKind.Sequential, Size = 1)]
    internal partial struct ParameterVector
    {
    }

    [StructLayout(LayoutKind.Sequential, Size = 1)]
    internal partial struct random_access_iterator_tag
    {
    }

    [StructLayout(LayoutKind.Sequential, Size = 1)]
    internal partial struct StringVectorConstIterator
    {
    }

    [StructLayout(LayoutKind.Sequential, Size = 1)]
    internal partial struct StringTree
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
}
