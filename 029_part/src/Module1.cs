/*
 * Static helpers that act on native objects through raw pointers, reading and writing fields at
 * fixed byte offsets rather than through declared members. They cover placement construction and
 * copying, move-style detach and attach of handles, BSTR and VARIANT copies, the mapping of CRT
 * and COM result codes onto thrown exceptions, critical-section setup and teardown, and indexed or
 * linked traversal of string collections. No state is kept between calls. Each method works only
 * on the memory it is handed, so every offset here must match the layout of the type the caller
 * passes. Several readers return the first nonzero state byte from a chain of offsets.
 */
using System;
using System.Runtime.InteropServices;
using System.Runtime.CompilerServices;
using ATL;
using std;
using stingray.foundation;

internal partial class Module1
{
    /// <summary>
    /// Placement form: the size argument is ignored and the caller's storage address comes back
    /// unchanged, so nothing is allocated here.
    /// </summary>
    internal unsafe static void* @new(uint __unnamed000, void* _Where)
    {
        return _Where;
    }

    /// <summary>
    /// Compares the two 16-byte values byte by byte. It returns 0 at the first differing byte and 1
    /// only after all 16 match.
    /// </summary>
    internal unsafe static int IsEqualGUID(_GUID* rguid1, _GUID* rguid2)
    {
        byte* left = (byte*)rguid1;
        byte* right = (byte*)rguid2;
        for (int index = 0; index < 16; index++)
        {
            if (left[index] != right[index])
            {
                return 0;
            }
        }

        return 1;
    }

    internal unsafe static int MessageBox(HWND__* hWnd, sbyte* lpText, sbyte* lpCaption, uint uType)
    {
        return MessageBoxA(hWnd, lpText, lpCaption, uType);
    }

    /// <summary>
    /// Works on bytes, so _Count is a byte count passed to _mbsnbcpy rather than a character count.
    /// </summary>
    internal unsafe static sbyte* _tcsncpy(sbyte* _Dst, sbyte* _Source, uint _Count)
    {
        return (sbyte*)_mbsnbcpy((byte*)_Dst, (byte*)_Source, _Count);
    }

    internal unsafe static int _tcsicmp(sbyte* _String1, sbyte* _String2)
    {
        return _mbsicmp((byte*)_String1, (byte*)_String2);
    }

    /// <summary>
    /// Returns 0 and 80 unchanged. 12 goes to the memory exception, 22 and 34 to the
    /// invalid-argument exception, and every other value also to the invalid-argument exception.
    /// The default branch returns 0 rather than the input.
    /// </summary>
    internal static int AfxCrtErrorCheck(int error)
    {
        switch (error)
        {
            case 0:
            case 80:
                return error;
            case 12:
                // The invalid-argument call after this is only reached if the memory exception
                // call returns.
                AfxThrowMemoryException();
                AfxThrowInvalidArgException();
                return error;
            case 22:
            case 34:
                AfxThrowInvalidArgException();
                return error;
            default:
                AfxThrowInvalidArgException();
                return 0;
        }
    }

    internal unsafe static void AtlRaiseException(uint dwExceptionCode, uint dwExceptionFlags)
    {
        RaiseException(dwExceptionCode, dwExceptionFlags, 0, 0);
    }

    /// <summary>
    /// The one listed code is routed to the memory exception first; every other code, and this one
    /// if that call returns, goes to the OLE exception carrying hr.
    /// </summary>
    internal static void AtlThrow(int hr)
    {
        if (hr == -2147024882)
        {
            AfxThrowMemoryException();
        }

        AfxThrowOleException(hr);
    }

    internal unsafe static int CheckedWcsncpy(char* _Dest, uint _SizeInChars, char* _Source, uint _Count)
    {
        // Applies the same result-code mapping as AfxCrtErrorCheck to the outcome of the bounded
        // copy.
        int result = wcsncpy_s(_Dest, _SizeInChars, _Source, _Count);
        switch (result)
        {
            case 0:
            case 80:
                return result;
            case 12:
                AfxThrowMemoryException();
                AfxThrowInvalidArgException();
                return result;
            case 22:
            case 34:
                AfxThrowInvalidArgException();
                return result;
            default:
                AfxThrowInvalidArgException();
                return 0;
        }
    }

    /// <summary>
    /// Always reports 0, whatever DeleteCriticalSection does.
    /// </summary>
    internal unsafe static int CriticalSectionTerm(CComCriticalSection* h)
    {
        DeleteCriticalSection((_RTL_CRITICAL_SECTION*)h);
        return 0;
    }

    /// <summary>
    /// Zeroing the pointer-sized slot gives an empty string handle, which the null checks below
    /// then report as null.
    /// </summary>
    internal unsafe static CComBSTR* ConstructBstr(CComBSTR* h)
    {
        *(int*)h = 0;
        return h;
    }

    [SpecialName]
    internal unsafe static CComBSTR* ConstructBstr(CComBSTR* h, CComBSTR* src)
    {
        char* source = *(char**)src;
        char* copy;
        if (source == null)
        {
            copy = null;
        }
        else
        {
            // Copies by byte length rather than character count, so the result keeps the same byte
            // size as the source, including any odd trailing byte.
            copy = SysAllocStringByteLen((sbyte*)source, SysStringByteLen(source));
        }

        *(char**)h = copy;
        // Throws only when there was something to copy and the allocation returned null; a null
        // source gives a null copy without error.
        if (*(char**)src != null && copy == null)
        {
            AtlThrow(-2147024882);
        }

        return h;
    }

    internal unsafe static uint BstrLength(CComBSTR* h)
    {
        return SysStringLen(*(char**)h);
    }

    internal unsafe static char* BstrValue(CComBSTR* h)
    {
        return *(char**)h;
    }

    internal unsafe static char** BstrAddress(CComBSTR* h)
    {
        return (char**)h;
    }

    /// <summary>
    /// Returns a fresh allocation that the caller must free, or null for an empty handle.
    /// </summary>
    internal unsafe static char* BstrCopy(CComBSTR* h)
    {
        char* source = *(char**)h;
        if (source == null)
        {
            return null;
        }

        return SysAllocStringByteLen((sbyte*)source, SysStringByteLen(source));
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal unsafe static bool BstrIsNull(CComBSTR* h)
    {
        return *(int*)h == 0;
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal unsafe static bool BstrNotEqualsNull(CComBSTR* h, int nNull)
    {
        return *(int*)h != 0;
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal unsafe static bool BstrEqualsNull(CComBSTR* h, int nNull)
    {
        return *(int*)h == 0;
    }

    internal unsafe static void BstrDestroy(CComBSTR* h)
    {
        SysFreeString(*(char**)h);
    }

    [SpecialName]
    internal unsafe static CComVariant* ConstructVariantCopy(CComVariant* h, CComVariant* varSrc)
    {
        *(short*)h = 0;
        int result = VariantCopy((tagVARIANT*)h, (tagVARIANT*)varSrc);
        // On failure the destination's type tag is set to 10 and the failing code is written into
        // the value slot at offset 8, then the code is thrown.
        if (result < 0)
        {
            *(short*)h = 10;
            *(int*)((IntPtr)h + 8) = result;
            AtlThrow(result);
        }

        return h;
    }

    /// <summary>
    /// Unlike VariantInternalCopy, failure is only returned to the caller, not thrown.
    /// </summary>
    internal unsafe static int VariantCopyFrom(CComVariant* h, tagVARIANT* pSrc)
    {
        return VariantCopy((tagVARIANT*)h, pSrc);
    }

    internal unsafe static void VariantInternalCopy(CComVariant* h, tagVARIANT* pSrc)
    {
        int result = VariantCopy((tagVARIANT*)h, pSrc);
        if (result < 0)
        {
            *(short*)h = 10;
            *(int*)((IntPtr)h + 8) = result;
            AtlThrow(result);
        }
    }

    [SpecialName]
    internal unsafe static CFileTimeSpan* CopyFileTimeSpan(CFileTimeSpan* h, CFileTimeSpan* span)
    {
        *(long*)h = *(long*)span;
        return h;
    }

    internal unsafe static CPoint* ConstructPoint(CPoint* h)
    {
        return h;
    }

    internal static int _AfxInitManaged()
    {
        return 0;
    }

    internal unsafe static CObject* ConstructObject(CObject* h)
    {
        return h;
    }

    internal unsafe static void ObjectDestroy(CObject* h)
    {
    }

    internal unsafe static void ObjectAssertValid(CObject* h)
    {
    }

    internal unsafe static void ObjectDump(CObject* h, CDumpContext* dc)
    {
    }

    [SpecialName]
    internal unsafe static CArchive* CopyArchive(CArchive* h, CArchive* arSrc)
    {
        cgl((ba*)((IntPtr)h + 20));
        return h;
    }

    [SpecialName]
    internal unsafe static CDumpContext* CopyDumpContext(CDumpContext* h, CDumpContext* dcSrc)
    {
        return h;
    }

    internal unsafe static void* PlexData(CPlex* h)
    {
        // The payload starts right after a 4-byte header.
        return (void*)((IntPtr)h + 4);
    }

    [SpecialName]
    internal unsafe static CHandle* ConstructHandleCopy(CHandle* p, CHandle* h)
    {
        void* handle = *(void**)h;
        *(void**)h = null;
        *(void**)p = handle;
        return p;
    }

    internal unsafe static void HandleAttach(CHandle* p, void* h)
    {
        *(void**)p = h;
    }

    /// <summary>
    /// Clears the stored handle and returns it, so the object no longer refers to it and the caller
    /// takes it over.
    /// </summary>
    internal unsafe static void* HandleDetach(CHandle* h)
    {
        void* handle = *(void**)h;
        *(void**)h = null;
        return handle;
    }

    internal unsafe static CAtlReleaseManagedClassFactories* ConstructReleaseManagedClassFactories(CAtlReleaseManagedClassFactories* h)
    {
        return h;
    }

    internal unsafe static void RegisterReleaseManagedClassFactories()
    {
        _atexit_m(bia);
    }

    [SpecialName]
    internal unsafe static CRegKey* ConstructRegKeyCopy(CRegKey* h, CRegKey* key)
    {
        HKEY__* keyHandle = *(HKEY__**)key;
        *(HKEY__**)key = null;
        *(int*)((IntPtr)key + 4) = 0;
        *(HKEY__**)h = keyHandle;
        *(int*)((IntPtr)h + 4) = 0;
        return h;
    }

    internal unsafe static HKEY__* RegKeyDetach(CRegKey* h)
    {
        HKEY__* keyHandle = *(HKEY__**)h;
        *(HKEY__**)h = null;
        *(int*)((IntPtr)h + 4) = 0;
        return keyHandle;
    }

    /// <summary>
    /// Overwrites any handle already held without closing it, and zeroes the field at offset 4.
    /// </summary>
    internal unsafe static void RegKeyAttach(CRegKey* h, HKEY__* hKey)
    {
        *(HKEY__**)h = hKey;
        *(int*)((IntPtr)h + 4) = 0;
    }

    /// <summary>
    /// Returns the char offset where the file name starts. It walks with CharNextW and moves the
    /// candidate start to just past each of the three listed code units. For a 10-unit path whose
    /// last matching unit is at index 3, it returns 4; with no match it returns 0.
    /// </summary>
    internal unsafe static uint GetFileNameOffset(char* lpszPathName)
    {
        if (lpszPathName == null)
        {
            return 0;
        }

        char* fileName = lpszPathName;
        char* current = lpszPathName;
        while (*(ushort*)current != 0)
        {
            char* next = CharNextW(current);
            ushort character = *(ushort*)current;
            if (character == 92 || character == 47 || character == 58)
            {
                fileName = next;
            }

            current = next;
        }

        // Pointer difference of char pointers, so the result counts chars, not bytes.
        return (uint)(fileName - lpszPathName);
    }

    internal unsafe static void StringDispIdDestroy(CComTypeInfoHolder.stringdispid* h)
    {
        SysFreeString(*(char**)h);
    }

    [SpecialName]
    internal unsafe static _Container_base_aux* ConstructContainerBaseAux(_Container_base_aux* h, _Container_base_aux* p)
    {
        return h;
    }

    internal unsafe static sbyte* LogicErrorWhat(logic_error* h)
    {
        return cgu((da*)((IntPtr)h + 12));
    }

    internal unsafe static sbyte* RuntimeErrorWhat(runtime_error* h)
    {
        return cgu((da*)((IntPtr)h + 12));
    }

    [SpecialName]
    internal unsafe static SECCurrencyEdit.tagSelData* CopySelData(SECCurrencyEdit.tagSelData* h, SECCurrencyEdit.tagSelData* s)
    {
        *(int*)h = *(int*)s;
        *(int*)((IntPtr)h + 4) = *(int*)((IntPtr)s + 4);
        return h;
    }

    /// <summary>
    /// Reads the device context at offset 12, then zeroes it and the field at offset 16, so the
    /// object no longer references the context.
    /// </summary>
    internal unsafe static HDC__* GraphicsContextDetach(CGraphicsContext* h)
    {
        HDC__* deviceContext = *(HDC__**)((IntPtr)h + 12);
        *(int*)((IntPtr)h + 16) = 0;
        *(int*)((IntPtr)h + 12) = 0;
        return deviceContext;
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal unsafe static bool GraphicsContextIsValid(CGraphicsContext* h)
    {
        // Returns true whatever the object contains.
        return true;
    }

    internal static void CheckComError(int hr)
    {
        if (hr < 0)
        {
            _com_issue_error(hr);
        }
    }

    /// <summary>
    /// The copy shares the source's data block instead of duplicating it, so the reference count at
    /// offset 8 of that block is raised atomically. A null block is shared as null without
    /// counting.
    /// </summary>
    [SpecialName]
    internal unsafe static _bstr_t* ConstructBstrTCopy(_bstr_t* h, _bstr_t* s)
    {
        byte* data = *(byte**)s;
        *(byte**)h = data;
        if (data != null)
        {
            InterlockedIncrement((int*)(data + 8));
        }

        return h;
    }

    internal unsafe static void BstrTAddRef(_bstr_t* h)
    {
        byte* data = *(byte**)h;
        if (data != null)
        {
            InterlockedIncrement((int*)(data + 8));
        }
    }

    /// <summary>
    /// The increment is atomic, but the count is read back in a separate step, so the returned
    /// value may already include other threads' changes.
    /// </summary>
    internal unsafe static uint BstrTDataAddRef(_bstr_t.Data_t* h)
    {
        int* referenceCount = (int*)((IntPtr)h + 8);
        InterlockedIncrement(referenceCount);
        return (uint)*referenceCount;
    }

    [SpecialName]
    internal unsafe static _variant_t* ConstructVariantTCopy(_variant_t* h, _variant_t* varSrc)
    {
        // Initialising first gives VariantCopy a valid empty destination. Unlike the CComVariant
        // copy, failure leaves no code in the variant and is reported through _com_issue_error.
        VariantInit((tagVARIANT*)h);
        int result = VariantCopy((tagVARIANT*)h, (tagVARIANT*)varSrc);
        if (result < 0)
        {
            _com_issue_error(result);
        }

        return h;
    }

    internal unsafe static byte HdFileState(HdFile* h)
    {
        return *(byte*)((IntPtr)h + 4);
    }

    /// <summary>
    /// Returns the byte at offset 276 if it is nonzero, otherwise the base state byte at offset 4.
    /// </summary>
    internal unsafe static byte HdFileIOState(HdFileIO* h)
    {
        byte state = *(byte*)((IntPtr)h + 276);
        if (state == 0)
        {
            state = *(byte*)((IntPtr)h + 4);
        }

        return state;
    }

    /// <summary>
    /// Fallback chain: the offset 280 byte, then 276, then 4; the first nonzero one wins, or 0 when
    /// all three are zero.
    /// </summary>
    internal unsafe static byte HdWriteAscState(HdWriteAsc* h)
    {
        byte state = *(byte*)((IntPtr)h + 280);
        if (state == 0)
        {
            state = *(byte*)((IntPtr)h + 276);
            if (state == 0)
            {
                state = *(byte*)((IntPtr)h + 4);
            }
        }

        return state;
    }

    internal unsafe static ba* PrmNodeString1(CPrmNode* h)
    {
        return (ba*)((IntPtr)h + 40);
    }

    internal unsafe static ba* PrmNodeString2(CPrmNode* h)
    {
        return (ba*)((IntPtr)h + 44);
    }

    internal unsafe static ba* PrmNodeString3(CPrmNode* h)
    {
        return (ba*)((IntPtr)h + 48);
    }

    internal unsafe static ba* PrmNodeString4(CPrmNode* h)
    {
        return (ba*)((IntPtr)h + 52);
    }

    internal unsafe static CPrmNode* PrmTreeNode1(CPrmTreeBase* h)
    {
        return *(CPrmNode**)((IntPtr)h + 388);
    }

    internal unsafe static CPrmNode* PrmTreeNode2(CPrmTreeBase* h)
    {
        return *(CPrmNode**)((IntPtr)h + 376);
    }

    /// <summary>
    /// Returns the position just past the first byte equal to 32, or the terminator if there is
    /// none. If the first such byte is at index 2, the result is name+3.
    /// </summary>
    internal unsafe static sbyte* cutName(sbyte* name)
    {
        while (*name != 0 && *name != 32)
        {
            name = (sbyte*)((IntPtr)name + 1);
        }

        if (*name == 32)
        {
            name = (sbyte*)((IntPtr)name + 1);
        }

        return name;
    }

    /// <summary>
    /// Entries are fixed 260-byte records, each compared case-insensitively from its first byte. A
    /// length of 0 or less gives 0 without reading the list.
    /// </summary>
    internal unsafe static int isInLibList(sbyte* libPath, int libTypeListLen, LibTypeList* pLibTypeList)
    {
        for (int index = 0; index < libTypeListLen; index++)
        {
            if (_mbsicmp((byte*)libPath, (byte*)pLibTypeList) == 0)
            {
                return 1;
            }

            pLibTypeList = (LibTypeList*)((IntPtr)pLibTypeList + 260);
        }

        return 0;
    }

    /// <summary>
    /// Same search as isInLibList, but with a 300-byte stride between records.
    /// </summary>
    internal unsafe static int isInList(sbyte* entry, int listLen, LineType* pLineList)
    {
        for (int index = 0; index < listLen; index++)
        {
            if (_mbsicmp((byte*)entry, (byte*)pLineList) == 0)
            {
                return 1;
            }

            pLineList = (LineType*)((IntPtr)pLineList + 300);
        }

        return 0;
    }

    internal unsafe static void PrmErrorDestroy(CPrmError* h)
    {
        cgm((ba*)((IntPtr)h + 8));
    }

    internal unsafe static int SimpleArrayGetSize(ej* h)
    {
        return *(int*)((IntPtr)h + 4);
    }

    /// <summary>
    /// Frees the buffer once and nulls its pointer, then zeroes the count at offset 4 and the field
    /// at offset 8, so a second call finds nothing to free.
    /// </summary>
    internal unsafe static void SimpleArrayRemoveAll(ej* h)
    {
        void* data = *(void**)h;
        if (data != null)
        {
            free(data);
            *(void**)h = null;
        }

        *(int*)((IntPtr)h + 4) = 0;
        *(int*)((IntPtr)h + 8) = 0;
    }

    /// <summary>
    /// The count at offset 4 bounds the index, and elements are 2 bytes wide, so index 3 addresses
    /// the base plus 6 bytes. An index out of range raises a structured exception instead.
    /// </summary>
    internal unsafe static ushort* SimpleArrayElementAt(ej* h, int nIndex)
    {
        if (nIndex >= 0 && nIndex < *(int*)((IntPtr)h + 4))
        {
            return *(ushort**)h + nIndex;
        }

        RaiseException(3221225612, 1, 0, 0);
        return null;
    }

    internal unsafe static cs* ConstructPointerHolder(cs* h)
    {
        *(int*)h = 0;
        return h;
    }

    internal unsafe static ITypeLib* TypeLibPtrValue(en* h)
    {
        return *(ITypeLib**)h;
    }

    internal unsafe static ITypeLib** TypeLibPtrAddress(en* h)
    {
        return (ITypeLib**)h;
    }

    internal unsafe static eo* TypeLibPtrMember(en* h)
    {
        return *(eo**)h;
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal unsafe static bool GdiObjectDelete(ga* h)
    {
        // True when DeleteObject reports success for the handle stored at offset 4.
        return DeleteObject(*(void**)((IntPtr)h + 4)) != 0;
    }

    /// <summary>
    /// Clears both the handle at offset 4 and the flag at offset 8, so the holder no longer counts
    /// the handle as its own.
    /// </summary>
    internal unsafe static void* GdiHolderDetach(gb* h)
    {
        void* handle = *(void**)((IntPtr)h + 4);
        *(void**)((IntPtr)h + 4) = null;
        *(sbyte*)((IntPtr)h + 8) = 0;
        return handle;
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal unsafe static bool GdiHolderIsValid(gb* h)
    {
        // Returns false whatever the holder contains.
        return false;
    }

    /// <summary>
    /// A null stored interface pointer is reported through _com_issue_error instead of being
    /// returned.
    /// </summary>
    internal unsafe static MULTIPROG.IComponentManagement* ComponentManagementPointer(hq* h)
    {
        MULTIPROG.IComponentManagement* component = *(MULTIPROG.IComponentManagement**)h;
        if (component == null)
        {
            _com_issue_error(-2147467261);
        }

        return component;
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal unsafe static bool ComponentManagementIsSet(hq* h)
    {
        return *(int*)h != 0;
    }

    internal unsafe static en* ConstructTypeLibPtr(en* h)
    {
        *(int*)h = 0;
        return h;
    }

    [SpecialName]
    internal unsafe static hu* CopyIteratorHolder(hu* h, hu* p)
    {
        return h;
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal unsafe static bool GdiHolderOwnsHandle(gb* h)
    {
        return *(byte*)((IntPtr)h + 8) != 0;
    }

    internal unsafe static void GdiHolderReleaseOwnership(gb* h)
    {
        *(sbyte*)((IntPtr)h + 8) = 0;
    }

    internal unsafe static __POSITION* StringListGetHeadPosition(kg* h)
    {
        return *(__POSITION**)((IntPtr)h + 4);
    }

    /// <summary>
    /// The position is a node pointer. It advances to the next node, read from the node's first
    /// field, and returns the string stored at node offset 8. Calling it with a null position
    /// dereferences null.
    /// </summary>
    internal unsafe static ba* StringListGetNext(kg* h, __POSITION** rPosition)
    {
        kg.CNode* node = (kg.CNode*)*rPosition;
        *rPosition = *(__POSITION**)node;
        return (ba*)((IntPtr)node + 8);
    }

    /// <summary>
    /// Destroys each node's string while following the next links, then zeroes the count, head and
    /// tail fields. The value at offset 20 is passed to cin before being cleared.
    /// </summary>
    internal unsafe static void StringListRemoveAll(kg* h)
    {
        kg.CNode* node = *(kg.CNode**)((IntPtr)h + 4);
        while (node != null)
        {
            cgm((ba*)((IntPtr)node + 8));
            node = *(kg.CNode**)node;
        }

        *(int*)((IntPtr)h + 12) = 0;
        *(int*)((IntPtr)h + 16) = 0;
        *(int*)((IntPtr)h + 8) = 0;
        *(int*)((IntPtr)h + 4) = 0;
        cin(*(int*)((IntPtr)h + 20));
        *(int*)((IntPtr)h + 20) = 0;
    }

    /// <summary>
    /// Bit 0 of p decides whether the storage itself is freed after the contents are destroyed.
    /// With p = 1 both happen, with p = 0 only the contents; h is returned either way.
    /// </summary>
    internal unsafe static void* StringDeletingDestroy(ba* h, uint p)
    {
        cgm(h);
        if ((p & 1) != 0)
        {
            delete((void*)h);
        }

        return (void*)h;
    }

    internal unsafe static void delete(void* h, void* p)
    {
    }

    internal unsafe static sbyte* _tcstok(sbyte* _String, sbyte* _Delimiters)
    {
        return (sbyte*)_mbstok((byte*)_String, (byte*)_Delimiters);
    }

    internal unsafe static void FreeMemory(void* p)
    {
        free(p);
    }

    internal static uint GetConstantThree()
    {
        return 3;
    }

    internal unsafe static void ConstructCriticalSection(CComCriticalSection* h)
    {
    }

    /// <summary>
    /// Starts from a failure code and switches to 0 only if initialisation returns. An exception
    /// with the one matched code yields the code that AtlThrow maps to the memory exception. Any
    /// other exception propagates.
    /// </summary>
    internal unsafe static int CriticalSectionInit(CComCriticalSection* h)
    {
        int result = -2147467259;
        try
        {
            InitializeCriticalSection((_RTL_CRITICAL_SECTION*)h);
            result = 0;
        }
        catch when (-1073741801 == System.Runtime.InteropServices.Marshal.GetExceptionCode())
        {
            result = -2147024882;
        }

        return result;
    }

    /// <summary>
    /// The flag at offset 24 is cleared before deletion, so a second call, or a call after a failed
    /// init, does nothing.
    /// </summary>
    internal unsafe static void SafeCriticalSectionTerm(CComSafeDeleteCriticalSection* h)
    {
        if (*(byte*)((IntPtr)h + 24) != 0)
        {
            *(sbyte*)((IntPtr)h + 24) = 0;
            DeleteCriticalSection((_RTL_CRITICAL_SECTION*)h);
        }
    }

    internal unsafe static int SafeCriticalSectionInit(CComSafeDeleteCriticalSection* h)
    {
        // The flag is set only on success, which is what later lets SafeCriticalSectionTerm delete
        // exactly once.
        int result = CriticalSectionInit((CComCriticalSection*)h);
        if (result >= 0)
        {
            *(sbyte*)((IntPtr)h + 24) = 1;
        }

        return result;
    }

    internal unsafe static CComBSTR* ConstructBstr(CComBSTR* h, sbyte* pSrc)
    {
        if (pSrc != null)
        {
            // A length of -1 converts the whole null-terminated string.
            char* converted = A2WBSTR(pSrc, -1);
            *(char**)h = converted;
            if (converted != null)
            {
                return h;
            }

            AtlThrow(-2147024882);
        }

        *(int*)h = 0;
        return h;
    }

    internal unsafe static void ExceptionLinkDestroy(AFX_EXCEPTION_LINK* h)
    {
        AfxTryCleanup();
    }

    internal unsafe static int StringArrayGetSize(CStringArray* h)
    {
        // Size and count read the same field at offset 8.
        return *(int*)((IntPtr)h + 8);
    }

    internal unsafe static int StringArrayGetCount(CStringArray* h)
    {
        return *(int*)((IntPtr)h + 8);
    }

    internal unsafe static void StringArrayRemoveAll(CStringArray* h)
    {
        cpg(h, 0, -1);
    }

    /// <summary>
    /// Elements are 4-byte slots in the buffer at offset 4, so index 2 gives the buffer address
    /// plus 8. An out-of-range index throws the invalid-argument exception.
    /// </summary>
    internal unsafe static ba* StringArrayGetAt(CStringArray* h, int nIndex)
    {
        if (nIndex >= 0 && nIndex < *(int*)((IntPtr)h + 8))
        {
            return (ba*)(*(byte**)((IntPtr)h + 4) + nIndex * 4);
        }

        AfxThrowInvalidArgException();
        return null;
    }

    /// <summary>
    /// Inserts at index equal to the current count, which appends, and returns that index.
    /// </summary>
    internal unsafe static int StringArrayAdd(CStringArray* h, ba* newElement)
    {
        int index = *(int*)((IntPtr)h + 8);
        cph(h, index, newElement);
        return index;
    }

    internal unsafe static ba* StringArrayElementAt(CStringArray* h, int nIndex)
    {
        if (nIndex >= 0 && nIndex < *(int*)((IntPtr)h + 8))
        {
            return (ba*)(*(byte**)((IntPtr)h + 4) + nIndex * 4);
        }

        AfxThrowInvalidArgException();
        return null;
    }

    internal unsafe static void DeleteMemory(void* p)
    {
        delete(p);
    }

    internal unsafe static void* AllocateMemory(uint nSize)
    {
        return @new(nSize);
    }

    internal unsafe static int ArchiveIsStoring(CArchive* h)
    {
        // Returns 1 when bit 0 of the flags at offset 24 is clear: flags 2 give 1, flags 1 give 0.
        return ~*(int*)((IntPtr)h + 24) & 1;
    }

    internal unsafe static void ArchiveEnsureRead(CArchive* h, void* lpBuf, uint nCount)
    {
        // A short read, where fewer than nCount bytes come back, becomes an archive exception with
        // code 3.
        if (ckj(h, lpBuf, nCount) != nCount)
        {
            AfxThrowArchiveException(3, null);
        }
    }

    internal unsafe static CWinApp* AfxGetApp()
    {
        // The application object is the pointer stored at offset 4 of the module state.
        return *(CWinApp**)((IntPtr)AfxGetModuleState() + 4);
    }

    internal unsafe static CWaitCursor* ConstructWaitCursor(CWaitCursor* h)
    {
        ctk(*(CWinApp**)((IntPtr)AfxGetModuleState() + 4));
        return h;
    }

    /// <summary>
    /// Not atomic. Returns the new value reinterpreted as unsigned, so decrementing from 0 yields
    /// 4294967295.
    /// </summary>
    internal unsafe static uint Increment(int* p)
    {
        *p = *p + 1;
        return (uint)*p;
    }

    internal unsafe static uint Decrement(int* p)
    {
        *p = *p + -1;
        return (uint)*p;
    }

    internal unsafe static void RegisterExitHandler()
    {
        _atexit_m(bpb);
    }

    /// <summary>
    /// Same walk as GetFileNameOffset, returning the char offset of the file name, or 0 for a null
    /// path.
    /// </summary>
    internal unsafe static uint GetFileNameOffsetWide(char* lpszPathName)
    {
        if (lpszPathName == null)
        {
            return 0;
        }

        char* fileName = lpszPathName;
        char* current = lpszPathName;
        while (*(ushort*)current != 0)
        {
            char* next = CharNextW(current);
            ushort character = *(ushort*)current;
            if (character == 92 || character == 47 || character == 58)
            {
                fileName = next;
            }

            current = next;
        }

        return (uint)(fileName - lpszPathName);
    }

    internal unsafe static CComObjectRootBase* ConstructObjectRoot(CComObjectRootBase* h)
    {
        *(int*)h = 0;
        return h;
    }

    internal unsafe static void ObjectRootFinalRelease(CComObjectRootBase* h)
    {
    }

    internal unsafe static int ObjectRootFinalConstruct(CComObjectRootBase* h)
    {
        return 0;
    }

    internal unsafe static int ObjectRootAtlFinalConstruct(CComObjectRootBase* h)
    {
        return 0;
    }

    internal unsafe static void ObjectRootInternalFinalConstructAddRef(CComObjectRootBase* h)
    {
    }

    internal unsafe static void ObjectRootSetVoid(CComObjectRootBase* h, void* p)
    {
    }

    internal unsafe static void ObjectRootLock(CComObjectRootBase* h)
    {
    }

    internal unsafe static void ObjectRootUnlock(CComObjectRootBase* h)
    {
    }

    /// <summary>
    /// Plain, non-atomic count change, so concurrent callers need outside locking.
    /// </summary>
    internal unsafe static uint RefCountIncrement(cv* h)
    {
        *(int*)h = *(int*)h + 1;
        return (uint)*(int*)h;
    }

    internal unsafe static uint RefCountDecrement(cv* h)
    {
        *(int*)h = *(int*)h + -1;
        return (uint)*(int*)h;
    }

    internal unsafe static int RefCountFinalConstruct(cv* h)
    {
        return 0;
    }

    internal unsafe static _Aux_cont* ConstructAuxCont(_Aux_cont* h, _Container_base_aux* _Pcont)
    {
        *(_Container_base_aux**)h = _Pcont;
        return h;
    }

    internal unsafe static _Container_base_aux* ConstructContainerBaseAux(_Container_base_aux* h)
    {
        return h;
    }

    internal unsafe static void ContainerBaseAuxDestroy(_Container_base_aux* h)
    {
    }

    internal unsafe static _Iterator_base_aux* ConstructIteratorBaseAux(_Iterator_base_aux* h)
    {
        *(int*)h = 0;
        return h;
    }

    /// <summary>
    /// Copies only the container's first 32-bit field into the iterator.
    /// </summary>
    internal unsafe static void IteratorBaseAuxSetContainer(_Iterator_base_aux* h, _Container_base_aux* _Pcont)
    {
        *(int*)h = *(int*)_Pcont;
    }

    internal unsafe static int ComErrorCode(_com_error* h)
    {
        return *(int*)((IntPtr)h + 4);
    }

    internal unsafe static byte HdFileCopyState(HdFileCopy* h)
    {
        return *(byte*)h;
    }

    internal unsafe static byte TrNodeState(TrNode* h)
    {
        return *(byte*)((IntPtr)h + 5);
    }

    internal unsafe static byte TrManageState(TrManage* h)
    {
        return *(byte*)((IntPtr)h + 4);
    }

    internal unsafe static CPrmTreeBase* PrmNodeTree(CPrmNode* h)
    {
        return *(CPrmTreeBase**)((IntPtr)h + 116);
    }

    /// <summary>
    /// Returns 1 only when both the offset 360 byte and the base byte at offset 4 are zero; a
    /// nonzero 360 byte wins without checking 4.
    /// </summary>
    internal unsafe static int PrmTreeIsOk(CPrmTreeBase* h)
    {
        byte state = *(byte*)((IntPtr)h + 360);
        if (state == 0)
        {
            state = *(byte*)((IntPtr)h + 4);
        }

        return state == 0 ? 1 : 0;
    }

    internal unsafe static CPrmNode* PrmTreeNode3(CPrmTreeBase* h)
    {
        return *(CPrmNode**)((IntPtr)h + 380);
    }
}
