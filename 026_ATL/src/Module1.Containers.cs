/*
 * Gives native structures laid out as 32-bit words a set of small managed accessors: identity
 * casts and stubs, cleanup wrappers that free memory when bit 0 of a flag is set, bounds-checked
 * MFC pointer-array access, a COM module lock release, and vector storage for 4-byte pointers
 * whose first, last and end pointers sit at int indices 3 to 5. List helpers install an aux object
 * holding a back-pointer to its container, enumerator helpers move a position between begin and
 * end pointers, and several counters are bumped in place. Three holder types keep a GCHandle value
 * in their first word so native memory can reach a managed object. State lives only in the structs
 * passed in. Reserve a vector before filling it and clear it afterwards; allocate a handle before
 * setting or reading its target, and free it last.
 */
using System;
using System.Diagnostics;
using System.Runtime.InteropServices;
using Syritia.ST.CommonServices.PsrTrisafe;

internal unsafe partial class Module1
{
    /// <summary>
    /// Identity helpers like this one, AsElvazoAxc, AsLiveScope and AsClassFactory return their
    /// argument unchanged, handing callers the pointer typed as the named interface with no
    /// conversion and no reference counting.
    /// </summary>
    internal static unsafe IOleCommandTarget* AsOleCommandTarget(IOleCommandTarget* b)
    {
        return b;
    }

    internal static unsafe IElvazoAxc* AsElvazoAxc(IElvazoAxc* b)
    {
        return b;
    }

    internal static unsafe CAppInstMng.CLiveScope* AsLiveScope(CAppInstMng.CLiveScope* b)
    {
        return b;
    }

    /// <summary>
    /// Has an empty body, so the live scope is left exactly as it was.
    /// </summary>
    internal static unsafe void ResetLiveScope(CAppInstMng.CLiveScope* b)
    {
    }

    /// <summary>
    /// Returns 0 for every message; neither the filter nor the message is read.
    /// </summary>
    internal static unsafe int FilterMessage(CElvazoMessageFilter* b, tagMSG* c)
    {
        return 0;
    }

    /// <summary>
    /// Returns 0 for any command id and code without reading them.
    /// </summary>
    internal static unsafe int HandleAppCommand(CElvazoApp* b, int c, ushort e)
    {
        return 0;
    }

    /// <summary>
    /// Reports ready unconditionally; the U1 marshalling hands native callers a one-byte bool.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool IsAppReady(CElvazoApp* b)
    {
        return true;
    }

    /// <summary>
    /// Forwards to kdp with no arguments, so the result does not depend on any instance.
    /// </summary>
    internal static unsafe CRuntimeClass* GetRuntimeClass()
    {
        return kdp();
    }

    /// <summary>
    /// The app pointer b is ignored; the map comes from fwl alone.
    /// </summary>
    internal static unsafe AFX_MSGMAP* GetMessageMap(CElvazoApp* b)
    {
        return fwl();
    }

    /// <summary>
    /// Reinterprets the filter as its COleMessageFilter base and passes it to kdj; the two Clear
    /// helpers below do the same with a CPtrArray view through kdh.
    /// </summary>
    internal static unsafe void ReleaseMessageFilter(CElvazoMessageFilter* b)
    {
        kdj((COleMessageFilter*)b);
    }

    internal static unsafe void ClearPointerArray(PointerArrayBase* b)
    {
        kdh((CPtrArray*)b);
    }

    internal static unsafe void ClearTemplateArray(akn* b)
    {
        kdh((CPtrArray*)b);
    }

    /// <summary>
    /// Drops the lock count stored in the int at byte offset 8 with an interlocked decrement, so
    /// concurrent releases each see a distinct result. Only the call that takes the count to 0
    /// suspends class objects, and only if CoSuspendClassObjects returns 0 does it post message 18
    /// to the thread whose id is stored at int index 12 (byte 48). The new count is returned: from
    /// 3, it returns 2 and does nothing else.
    /// </summary>
    internal static unsafe int ReleaseModuleLock(CExeModule* b)
    {
        int num = InterlockedDecrement((int*)b + 2);
        if (num == 0)
        {
            int num2 = CoSuspendClassObjects();
            if (num2 == 0)
            {
                PostThreadMessageA((uint)(*((int*)b + 12)), 18u, 0u, 0);
            }
        }

        return num;
    }

    /// <summary>
    /// Scans the zero-terminated string p1 for the first character that also occurs in the
    /// zero-terminated set p2 and returns a pointer one past that character. For p1 "ab-c" and p2
    /// "-/", the '-' at index 2 matches and the result points at "c". Null comes back when p1 is
    /// empty, p2 is empty or nothing matches. The terminator of p2 is never compared, so it cannot
    /// match.
    /// </summary>
    internal static unsafe sbyte* FindOneOf(sbyte* p1, sbyte* p2)
    {
        sbyte b = *p1;
        while (b != 0)
        {
            // An empty set skips the inner loop, so no character can match and the scan runs to
            // the end of p1.
            if (*p2 != 0)
            {
                sbyte* ptr = p2;
                // The do-while reads p2's first character before any test because the guard above
                // has already shown it is non-zero.
                do
                {
                    sbyte b2 = *ptr;
                    ptr++;
                    if (b == b2)
                    {
                        return p1 + 1;
                    }
                }
                while (*ptr != 0);
            }

            p1++;
            b = *p1;
        }

        return (sbyte*)0;
    }

    /// <summary>
    /// HasFlagA, HasFlagC and HasFlagD each read one byte of CCmdLine, at offsets 0, 2 and 3; any
    /// non-zero byte counts as set.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool HasFlagA(CCmdLine* b)
    {
        return *((byte*)b) != 0;
    }

    /// <summary>
    /// True when byte 1 or byte 3 is non-zero. It overlaps HasFlagD: a set byte 3 makes both return
    /// true.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool HasAnyFlagBC(CCmdLine* b)
    {
        int num;
        if (*((byte*)b + 1) == 0 && *((byte*)b + 3) == 0)
        {
            num = 0;
        }
        else
        {
            num = 1;
        }

        return (byte)num != 0;
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool HasFlagC(CCmdLine* b)
    {
        return *((byte*)b + 2) != 0;
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool HasFlagD(CCmdLine* b)
    {
        return *((byte*)b + 3) != 0;
    }

    /// <summary>
    /// This and the six Destroy helpers below share one pattern: run the type's cleanup routine,
    /// then free the memory only when bit 0 of c is set. With c = 1 the object is cleaned up and
    /// freed. With c = 0 it is only cleaned up and the storage stays with its owner. b is returned
    /// in both cases.
    /// </summary>
    internal static unsafe void* DestroyZipInit(CZipInit* b, uint c)
    {
        kbu(b);
        if ((c & 1u) != 0u)
        {
            delete(b);
        }

        return b;
    }

    /// <summary>
    /// Only bit 0 of c is tested, so c = 2 behaves like c = 0 and frees nothing after kbt runs.
    /// </summary>
    internal static unsafe void* DestroyPouInit(PouInit* b, uint c)
    {
        kbt(b);
        if ((c & 1u) != 0u)
        {
            delete(b);
        }

        return b;
    }

    /// <summary>
    /// c = 3 has bit 0 set, so b is freed after kbs.
    /// </summary>
    internal static unsafe void* DestroyThrInit(ThrInit* b, uint c)
    {
        kbs(b);
        if ((c & 1u) != 0u)
        {
            delete(b);
        }

        return b;
    }

    internal static unsafe void* DestroyFmInit(FmInit* b, uint c)
    {
        kbr(b);
        if ((c & 1u) != 0u)
        {
            delete(b);
        }

        return b;
    }

    internal static unsafe void* DestroyPrjInit(PrjInit* b, uint c)
    {
        kbq(b);
        if ((c & 1u) != 0u)
        {
            delete(b);
        }

        return b;
    }

    /// <summary>
    /// The returned pointer equals the argument even after delete, so callers must not dereference
    /// it when bit 0 of c was set.
    /// </summary>
    internal static unsafe void* DestroyPasswordManager(CElvazoPlcPwdMan* b, uint c)
    {
        jtv(b);
        if ((c & 1u) != 0u)
        {
            delete(b);
        }

        return b;
    }

    internal static unsafe void* DestroyUtlFactory(CUtlFactory* b, uint c)
    {
        kbp(b);
        if ((c & 1u) != 0u)
        {
            delete(b);
        }

        return b;
    }

    /// <summary>
    /// Returns 1 after fyj whatever fyj did with nID.
    /// </summary>
    internal static unsafe int ExecuteCommand(CElvazoApp* b, uint nID)
    {
        fyj(b, nID);
        return 1;
    }

    /// <summary>
    /// Acts only when the int at index 69 (byte offset 276) equals 1, and clears it to 0 before any
    /// wait. A second call, or one made with bWaitForTermination false, therefore leaves the flag
    /// at 0, and later calls do nothing. When asked to wait, it blocks without timeout
    /// (uint.MaxValue is INFINITE) on the single handle stored at int index 67.
    /// </summary>
    internal static unsafe void WaitForTermination(CElvazoApp* b, [MarshalAs(UnmanagedType.U1)] bool bWaitForTermination)
    {
        bool num = true;
        if (*((int*)b + 69) == 1)
        {
            *((int*)b + 69) = 0;
            if (bWaitForTermination == num)
            {
                // A count of 1 with waitAll set means the call returns only once that one handle
                // is signalled; the handle array is read in place from the object.
                WaitForMultipleObjects(1u, (void**)((int*)b + 67), 1, uint.MaxValue);
            }
        }
    }

    /// <summary>
    /// Returns null rather than a pointer to an empty string, so callers must handle null;
    /// GetEmptyName behaves the same.
    /// </summary>
    internal static unsafe sbyte* GetEmptyBuffer()
    {
        return (sbyte*)0;
    }

    /// <summary>
    /// Reports that no connection point exists for any riid. A null out pointer gets one failure
    /// HRESULT. Otherwise *ppCP is set to null first, so the caller never sees a stale pointer, and
    /// a different failure code is returned. b and riid are not read.
    /// </summary>
    internal static unsafe int FindConnectionPoint(ATL.PreTranslateHolder* b, _GUID* riid, IConnectionPoint** ppCP)
    {
        if (ppCP == null)
        {
            return -2147467261;
        }

        *((int*)ppCP) = 0;
        return -2147220992;
    }

    /// <summary>
    /// Always reports one type info; a null pctinfo gets the failure code and nothing is written.
    /// </summary>
    internal static unsafe int GetTypeInfoCount(ATL.MessageFilterHolder* b, uint* pctinfo)
    {
        if (pctinfo == null)
        {
            return -2147467261;
        }

        *((int*)pctinfo) = 1;
        return 0;
    }

    /// <summary>
    /// Valid indices run from 0 to count-1, with the count at int index 2 and the data pointer at
    /// int index 1. For count 3, index 2 returns data+2 (8 bytes past the data start), and index 3
    /// goes to AfxThrowInvalidArgException.
    /// </summary>
    internal static unsafe CUtlFactory** GetPointerArrayElement(PointerArrayBase* b, int nIndex)
    {
        if (nIndex >= 0 && nIndex < *((int*)b + 2))
        {
            return (CUtlFactory**)(*((int*)b + 1)) + nIndex;
        }

        AfxThrowInvalidArgException();
        // AfxThrowInvalidArgException does not return; this null only satisfies the signature.
        return (CUtlFactory**)0;
    }

    internal static unsafe sbyte* GetEmptyName()
    {
        return (sbyte*)0;
    }

    /// <summary>
    /// True exactly when the int at index 6 (byte offset 24) is zero.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool IsZeroCount(std.agp* b)
    {
        byte num;
        if (*((int*)b + 6) != 0)
        {
            num = 0;
        }
        else
        {
            num = 1;
        }

        return (byte)num != 0;
    }

    /// <summary>
    /// ResetAga and the other Reset helpers zero only the first 4-byte field and return b, so calls
    /// can be chained; the nNull argument of ResetAkr and ResetAld is ignored.
    /// </summary>
    internal static unsafe ATL.aga* ResetAga(ATL.aga* b)
    {
        *((int*)b) = 0;
        return b;
    }

    /// <summary>
    /// Allocates a normal GCHandle with no target and stores its value as a 32-bit int in the
    /// holder's first field; SetGCHandleTarget later points it at an object. The int cast matches
    /// the 32-bit pointer layout used by these helpers.
    /// </summary>
    [DebuggerStepThrough]
    internal static unsafe ErrorStateHandle* AllocGCHandle(ErrorStateHandle* b)
    {
        IntPtr intPtr = (IntPtr)GCHandle.Alloc(null);
        *((int*)b) = (int)intPtr;
        return b;
    }

    /// <summary>
    /// Frees the handle and zeroes the slot so the holder reads as empty. The handle must come from
    /// AllocGCHandle, and converting a zero value back to a GCHandle throws
    /// InvalidOperationException.
    /// </summary>
    [DebuggerStepThrough]
    internal static unsafe void FreeGCHandle(ErrorStateHandle* b)
    {
        IntPtr intPtr = new IntPtr(*((int*)b));
        GCHandle gCHandle = (GCHandle)intPtr;
        gCHandle.Free();
        *((int*)b) = 0;
    }

    /// <summary>
    /// Retargets the existing handle in place instead of allocating a new one, so the stored value
    /// stays the same and only the referenced IPsrErrorState changes; a null t clears the target
    /// but keeps the handle allocated.
    /// </summary>
    [DebuggerStepThrough]
    internal static unsafe ErrorStateHandle* SetGCHandleTarget(ErrorStateHandle* b, IPsrErrorState t)
    {
        IntPtr intPtr = new IntPtr(*((int*)b));
        GCHandle gCHandle = (GCHandle)intPtr;
        gCHandle.Target = t;
        return b;
    }

    /// <summary>
    /// Same allocation as AllocGCHandle for SimHandleHolder; pair it with FreeGCHandleB.
    /// </summary>
    [DebuggerStepThrough]
    internal static unsafe SimHandleHolder* AllocGCHandleB(SimHandleHolder* b)
    {
        IntPtr intPtr = (IntPtr)GCHandle.Alloc(null);
        *((int*)b) = (int)intPtr;
        return b;
    }

    [DebuggerStepThrough]
    internal static unsafe void FreeGCHandleB(SimHandleHolder* b)
    {
        IntPtr intPtr = new IntPtr(*((int*)b));
        GCHandle gCHandle = (GCHandle)intPtr;
        gCHandle.Free();
        *((int*)b) = 0;
    }

    /// <summary>
    /// Reads the current count from int index 2, passes it as the index to jzt along with the new
    /// element, and returns that index. For an array holding 4 templates, index 4 is passed and 4
    /// is returned.
    /// </summary>
    internal static unsafe int AppendTemplate(akn* b, CElvazoMultiDocTemplate* newElement)
    {
        int num = *((int*)b + 2);
        jzt((CPtrArray*)b, num, newElement);
        return num;
    }

    /// <summary>
    /// Same bounds rule as GetPointerArrayElement, typed for templates.
    /// </summary>
    internal static unsafe CElvazoMultiDocTemplate** GetTemplateElement(akn* b, int nIndex)
    {
        if (nIndex >= 0 && nIndex < *((int*)b + 2))
        {
            return (CElvazoMultiDocTemplate**)(*((int*)b + 1)) + nIndex;
        }

        AfxThrowInvalidArgException();
        return (CElvazoMultiDocTemplate**)0;
    }

    /// <summary>
    /// A null pv goes to gdu with an explicit null, and any other pv goes to gdv; the result code
    /// is returned unchanged. QueryInterfaceDispatchB does the same with geb and gec.
    /// </summary>
    internal static unsafe int QueryInterfaceDispatch(void* pv, _GUID* riid, void** ppv)
    {
        int num;
        if (pv == null)
        {
            num = gdu(null, riid, ppv);
        }
        else
        {
            num = gdv(pv, riid, ppv);
        }

        return num;
    }

    internal static unsafe int QueryInterfaceDispatchB(void* pv, _GUID* riid, void** ppv)
    {
        int num;
        if (pv == null)
        {
            num = geb(null, riid, ppv);
        }
        else
        {
            num = gec(pv, riid, ppv);
        }

        return num;
    }

    internal static unsafe ATL.ako* ResetAko(ATL.ako* b)
    {
        *((int*)b) = 0;
        return b;
    }

    internal static unsafe ATL.akp* ResetAkp(ATL.akp* b)
    {
        *((int*)b) = 0;
        return b;
    }

    internal static unsafe ATL.akq* ResetAkq(ATL.akq* b)
    {
        *((int*)b) = 0;
        return b;
    }

    /// <summary>
    /// Reads the pointer stored in the wrapper's first field. GetAdaptationSlot instead returns
    /// that field's address so a caller can write a new pointer into it, and GetAlcPointer reads
    /// the same field typed as ATL.alc.
    /// </summary>
    internal static unsafe IUiAdaptation* GetAdaptationPointer(ATL.alb* b)
    {
        return *(IUiAdaptation**)b;
    }

    internal static unsafe IUiAdaptation** GetAdaptationSlot(ATL.alb* b)
    {
        return (IUiAdaptation**)b;
    }

    internal static unsafe ATL.alc* GetAlcPointer(ATL.alb* b)
    {
        return *(ATL.alc**)b;
    }

    internal static unsafe ATL.akr* ResetAkr(ATL.akr* b, int nNull)
    {
        *((int*)b) = 0;
        return b;
    }

    internal static unsafe IBusNavProject2** GetNavProjectSlot(ATL.ald* b)
    {
        return (IBusNavProject2**)b;
    }

    internal static unsafe ATL.ale* GetAlePointer(ATL.ald* b)
    {
        return *(ATL.ale**)b;
    }

    /// <summary>
    /// Compares the stored pointer word with pT as 32-bit ints; IsSameProject is its exact
    /// negation.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool IsNotSameProject(ATL.ald* b, IBusNavProject2* pT)
    {
        return *((int*)b) != (int)pT;
    }

    /// <summary>
    /// These overloads delete the aux object whose pointer ConstructContainerBaseAux placed in b's
    /// first field. The field is not cleared afterwards, so each must run at most once per
    /// construction.
    /// </summary>
    internal static unsafe void DestroyContainerBaseAux(std.ahh* b)
    {
        delete((void*)*((int*)b));
    }

    internal static unsafe void DestroyContainerBaseAux(std.ahn* b)
    {
        delete((void*)*((int*)b));
    }

    internal static unsafe void DestroyContainerBaseAux(std.aht* b)
    {
        delete((void*)*((int*)b));
    }

    internal static unsafe void DestroyContainerBaseAux(std.ahu* b)
    {
        delete((void*)*((int*)b));
    }

    internal static unsafe void DestroyContainerBaseAux(std.ahv* b)
    {
        delete((void*)*((int*)b));
    }

    internal static unsafe void DestroyContainerBaseAux(std.ahw* b)
    {
        delete((void*)*((int*)b));
    }

    internal static unsafe void DestroyContainerBaseAux(std.ahx* b)
    {
        delete((void*)*((int*)b));
    }

    /// <summary>
    /// Sets up empty storage for a vector of 4-byte ComponentInfo pointers with first, last and end
    /// at int indices 3, 4 and 5 and the allocator at byte offset 8. The three pointers are zeroed
    /// first, so a zero capacity returns false and leaves a valid empty vector. 1073741823 is 2^30
    /// - 1, the largest count whose byte size, count times 4, fits in 32 bits; ger is called above
    /// it. For capacity 10 and storage at 4096, last is 4096 and end is 4136.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool ReserveComponents(std.ComHandleCollection* b, uint _Capacity)
    {
        *((int*)b + 3) = 0;
        *((int*)b + 4) = 0;
        *((int*)b + 5) = 0;
        if (_Capacity == 0u)
        {
            return false;
        }

        if (1073741823u < _Capacity)
        {
            ger();
        }

        ComponentInfo** ptr = gev((std.AssignStringOperand*)((byte*)b + 8), _Capacity);
        *((int*)b + 3) = (int)ptr;
        *((int*)b + 4) = (int)ptr;
        *((int*)b + 5) = (int)(_Capacity * 4u + (uint)ptr);
        return true;
    }

    /// <summary>
    /// Frees the element block if there is one and zeroes first, last and end. On an empty vector
    /// first is 0, so nothing is deleted and the call can be repeated. DestroyComponentRange is
    /// empty, so elements get no cleanup of their own.
    /// </summary>
    internal static unsafe void ClearComponents(std.ComHandleCollection* b)
    {
        uint num = (uint)(*((int*)b + 3));
        if (num != 0)
        {
            delete((void*)num);
        }

        *((int*)b + 3) = 0;
        *((int*)b + 4) = 0;
        *((int*)b + 5) = 0;
    }

    internal static unsafe std.ahh* ConstructContainerBaseAux(std.ahh* b, std.AssignStringOperand* _Al)
    {
        void* ptr = @new(4u);
        std._Aux_cont* ptr2;
        std._Aux_cont* result = (std._Aux_cont*)ptr;
        bool flag = false;
        try
        {
            if (ptr != null)
            {
                *((int*)ptr) = (int)b;
                ptr2 = (std._Aux_cont*)ptr;
                flag = true;
            }
            else
            {
                ptr2 = (std._Aux_cont*)0;
                flag = true;
            }
        }
        finally
        {
            if (!flag)
            {
                delete(result, ptr);
            }
        }

        *((int*)b) = (int)ptr2;
        return b;
    }

    internal static unsafe void DestroyContainerBaseAux(std.ahy* b)
    {
        delete((void*)*((int*)b));
    }

    internal static unsafe std.AssignStringOperand* AsAhe(std.AssignStringOperand* b)
    {
        return b;
    }

    /// <summary>
    /// Runs gey on b, then deletes the block whose pointer is at int index 5 and zeroes that field
    /// so it no longer refers to freed memory.
    /// </summary>
    internal static unsafe void ClearAgm(std.agm* b)
    {
        gey(b);
        delete((void*)*((int*)b + 5));
        *((int*)b + 5) = 0;
    }

    /// <summary>
    /// Same construction sequence for std.ahn; the wide-string allocator argument is also left
    /// unread.
    /// </summary>
    internal static unsafe std.ahn* ConstructContainerBaseAux(std.ahn* b, std.AssignWideStringOperand* _Al)
    {
        void* ptr = @new(4u);
        std._Aux_cont* ptr2;
        std._Aux_cont* result = (std._Aux_cont*)ptr;
        bool flag = false;
        try
        {
            if (ptr != null)
            {
                *((int*)ptr) = (int)b;
                ptr2 = (std._Aux_cont*)ptr;
                flag = true;
            }
            else
            {
                ptr2 = (std._Aux_cont*)0;
                flag = true;
            }
        }
        finally
        {
            if (!flag)
            {
                delete(result, ptr);
            }
        }

        *((int*)b) = (int)ptr2;
        return b;
    }

    internal static unsafe void DestroyContainerBaseAux(std.ahz* b)
    {
        delete((void*)*((int*)b));
    }

    internal static unsafe std.AssignWideStringOperand* AsAhi(std.AssignWideStringOperand* b)
    {
        return b;
    }

    /// <summary>
    /// The size is (last - first) / 4, from int indices 4 and 3; with first 100 and last 112 the
    /// vector holds 3 pointers.
    /// </summary>
    internal static unsafe uint GetAiaSize(std.aia* b)
    {
        return (uint)(*((int*)b + 4) - *((int*)b + 3) >> 2);
    }

    /// <summary>
    /// A position at or beyond the size goes to the CRT invalid-parameter handler; a position in
    /// range gives the address first plus _Pos elements.
    /// </summary>
    internal static unsafe std.aft** GetAiaElement(std.aia* b, uint _Pos)
    {
        if (_Pos >= (uint)(*((int*)b + 4) - *((int*)b + 3) >> 2))
        {
            _invalid_parameter_noinfo();
        }

        return (std.aft**)(*((int*)b + 3)) + _Pos;
    }

    /// <summary>
    /// Identical steps for std.aht; the buffer allocator is unused.
    /// </summary>
    internal static unsafe std.aht* ConstructContainerBaseAux(std.aht* b, std.AssignBufferOperand* _Al)
    {
        void* ptr = @new(4u);
        std._Aux_cont* ptr2;
        std._Aux_cont* result = (std._Aux_cont*)ptr;
        bool flag = false;
        try
        {
            if (ptr != null)
            {
                *((int*)ptr) = (int)b;
                ptr2 = (std._Aux_cont*)ptr;
                flag = true;
            }
            else
            {
                ptr2 = (std._Aux_cont*)0;
                flag = true;
            }
        }
        finally
        {
            if (!flag)
            {
                delete(result, ptr);
            }
        }

        *((int*)b) = (int)ptr2;
        return b;
    }

    internal static unsafe void DestroyContainerBaseAux(std.aib* b)
    {
        delete((void*)*((int*)b));
    }

    internal static unsafe std.AssignBufferOperand* AsAho(std.AssignBufferOperand* b)
    {
        return b;
    }

    internal static unsafe ATL.ags* ResetAgs(ATL.ags* b)
    {
        *((int*)b) = 0;
        return b;
    }

    /// <summary>
    /// Third GCHandle holder pair, for ProxyHandleHolder; GetDelegateProxy and GetDelegateProxyB
    /// read its target.
    /// </summary>
    [DebuggerStepThrough]
    internal static unsafe ProxyHandleHolder* AllocGCHandleC(ProxyHandleHolder* b)
    {
        IntPtr intPtr = (IntPtr)GCHandle.Alloc(null);
        *((int*)b) = (int)intPtr;
        return b;
    }

    [DebuggerStepThrough]
    internal static unsafe void FreeGCHandleC(ProxyHandleHolder* b)
    {
        IntPtr intPtr = new IntPtr(*((int*)b));
        GCHandle gCHandle = (GCHandle)intPtr;
        gCHandle.Free();
        *((int*)b) = 0;
    }

    /// <summary>
    /// Casts the handle target to the delegate proxy type. A null target gives null, and a target
    /// of another type throws InvalidCastException. The B variant is identical.
    /// </summary>
    internal static unsafe CElvazoApp.delegate_proxy_type GetDelegateProxy(ProxyHandleHolder* b)
    {
        IntPtr intPtr = new IntPtr(*((int*)b));
        GCHandle gCHandle = (GCHandle)intPtr;
        return (CElvazoApp.delegate_proxy_type)gCHandle.Target;
    }

    internal static unsafe CElvazoApp.delegate_proxy_type GetDelegateProxyB(ProxyHandleHolder* b)
    {
        IntPtr intPtr = new IntPtr(*((int*)b));
        GCHandle gCHandle = (GCHandle)intPtr;
        return (CElvazoApp.delegate_proxy_type)gCHandle.Target;
    }

    internal static unsafe ATL.akz* ResetAkz(ATL.akz* b)
    {
        *((int*)b) = 0;
        return b;
    }

    internal static unsafe ATL.ala* ResetAla(ATL.ala* b)
    {
        *((int*)b) = 0;
        return b;
    }

    internal static unsafe ATL.alb* ResetAlb(ATL.alb* b)
    {
        *((int*)b) = 0;
        return b;
    }

    internal static unsafe ATL.ald* ResetAld(ATL.ald* b, int nNull)
    {
        *((int*)b) = 0;
        return b;
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool IsSameProject(ATL.ald* b, IBusNavProject2* pT)
    {
        return *((int*)b) == (int)pT;
    }

    /// <summary>
    /// Interlocked increment of the count at int index 6 (byte 24), returning the new value;
    /// IncrementAlfRef and IncrementAljRef do the same at index 1.
    /// </summary>
    internal static unsafe uint IncrementAicRef(ATL.aic* b)
    {
        return (uint)InterlockedIncrement((int*)b + 6);
    }

    /// <summary>
    /// Rewinds by copying the begin pointer at int index 2 into the position at index 4, which
    /// SkipEnumElements later measures against the end at index 3. Returns 0 every time.
    /// </summary>
    internal static unsafe int ResetEnumerator(ATL.aid* b)
    {
        *((int*)b + 4) = *((int*)b + 2);
        return 0;
    }

    internal static unsafe uint IncrementAlfRef(ATL.alf* b)
    {
        return (uint)InterlockedIncrement((int*)b + 1);
    }

    internal static unsafe uint IncrementAljRef(ATL.alj* b)
    {
        return (uint)InterlockedIncrement((int*)b + 1);
    }

    internal static unsafe void DestroyContainerBaseAux(std.aih* b)
    {
        delete((void*)*((int*)b));
    }

    internal static unsafe void DestroyContainerBaseAux(std.ain* b)
    {
        delete((void*)*((int*)b));
    }

    internal static unsafe void DestroyContainerBaseAux(std.aip* b)
    {
        delete((void*)*((int*)b));
    }

    internal static unsafe IClassFactory* AsClassFactory(IClassFactory* b)
    {
        return b;
    }

    internal static unsafe void DestroyContainerBaseAux(std.aiq* b)
    {
        delete((void*)*((int*)b));
    }

    /// <summary>
    /// Fixed cap matching the 2^30 - 1 limit checked in ReserveComponents.
    /// </summary>
    internal static unsafe uint GetComponentMaxSize(std.ComHandleCollection* b)
    {
        return 1073741823u;
    }

    /// <summary>
    /// Elements are plain pointers, so destroying a range does nothing; DestroyAiaRange and the
    /// NoOp range helpers are empty for the same reason.
    /// </summary>
    internal static unsafe void DestroyComponentRange(std.ComHandleCollection* b, ComponentInfo** _First, ComponentInfo** _Last)
    {
    }

    internal static unsafe std.ahy* ConstructContainerBaseAux(std.ahy* b, std.AssignStringOperand* _Al)
    {
        void* ptr = @new(4u);
        std._Aux_cont* ptr2;
        std._Aux_cont* result = (std._Aux_cont*)ptr;
        bool flag = false;
        try
        {
            if (ptr != null)
            {
                *((int*)ptr) = (int)b;
                ptr2 = (std._Aux_cont*)ptr;
                flag = true;
            }
            else
            {
                ptr2 = (std._Aux_cont*)0;
                flag = true;
            }
        }
        finally
        {
            if (!flag)
            {
                delete(result, ptr);
            }
        }

        *((int*)b) = (int)ptr2;
        return b;
    }

    /// <summary>
    /// Frees the block with one delete; _Count only records the allocation size and is not read.
    /// </summary>
    internal static unsafe void DeallocateComponents(std.AssignStringOperand* b, ComponentInfo** _Ptr, uint _Count)
    {
        delete(_Ptr);
    }

    internal static unsafe std.ahw._Node** AsNodeHandle(std.ahw._Node* _Pnode)
    {
        return (std.ahw._Node**)_Pnode;
    }

    /// <summary>
    /// A node keeps one link at offset 0, which AsNodeHandle exposes, and its next link at byte
    /// offset 4; GetAhxNodeNextSlot and GetAiqNodeNextSlot use the same layout.
    /// </summary>
    internal static unsafe std.ahw._Node** GetNodeNextSlot(std.ahw._Node* _Pnode)
    {
        return (std.ahw._Node**)((uint)_Pnode + 4u);
    }

    internal static unsafe std.ahu* ConstructContainerBaseAux(std.ahu* b, std.AssignWideStringOperand* _Al)
    {
        void* ptr = @new(4u);
        std._Aux_cont* ptr2;
        std._Aux_cont* result = (std._Aux_cont*)ptr;
        bool flag = false;
        try
        {
            if (ptr != null)
            {
                *((int*)ptr) = (int)b;
                ptr2 = (std._Aux_cont*)ptr;
                flag = true;
            }
            else
            {
                ptr2 = (std._Aux_cont*)0;
                flag = true;
            }
        }
        finally
        {
            if (!flag)
            {
                delete(result, ptr);
            }
        }

        *((int*)b) = (int)ptr2;
        return b;
    }

    internal static unsafe void DeallocateNode(std.air* b, std.ahw._Node* _Ptr, uint _Count)
    {
        delete(_Ptr);
    }

    /// <summary>
    /// Copies the 4-byte node pointer from _Val into _Ptr only when _Ptr is non-null, so a null
    /// destination is skipped without error. DestroyNodeSlot has nothing to release for a raw
    /// pointer.
    /// </summary>
    internal static unsafe void AssignNodeSlot(std.ais* b, std.ahw._Node** _Ptr, std.ahw._Node** _Val)
    {
        if (_Ptr != (std.ahw._Node**)0)
        {
            *((int*)_Ptr) = *((int*)_Val);
        }
    }

    internal static unsafe void DestroyNodeSlot(std.ais* b, std.ahw._Node** _Ptr)
    {
    }

    /// <summary>
    /// Same release steps as ClearComponents, applied to the std.aft pointer vector.
    /// </summary>
    internal static unsafe void ClearAia(std.aia* b)
    {
        uint num = (uint)(*((int*)b + 3));
        if (num != 0)
        {
            delete((void*)num);
        }

        *((int*)b + 3) = 0;
        *((int*)b + 4) = 0;
        *((int*)b + 5) = 0;
    }

    internal static unsafe std.aih* ConstructContainerBaseAux(std.aih* b, std.AssignStreamOperand* _Al)
    {
        void* ptr = @new(4u);
        std._Aux_cont* ptr2;
        std._Aux_cont* result = (std._Aux_cont*)ptr;
        bool flag = false;
        try
        {
            if (ptr != null)
            {
                *((int*)ptr) = (int)b;
                ptr2 = (std._Aux_cont*)ptr;
                flag = true;
            }
            else
            {
                ptr2 = (std._Aux_cont*)0;
                flag = true;
            }
        }
        finally
        {
            if (!flag)
            {
                delete(result, ptr);
            }
        }

        *((int*)b) = (int)ptr2;
        return b;
    }

    internal static unsafe void DestroyContainerBaseAux(std.ait* b)
    {
        delete((void*)*((int*)b));
    }

    internal static unsafe std.AssignStreamOperand* AsAie(std.AssignStreamOperand* b)
    {
        return b;
    }

    internal static unsafe std.aiq._Node** AsAiqNodeHandle(std.aiq._Node* _Pnode)
    {
        return (std.aiq._Node**)_Pnode;
    }

    /// <summary>
    /// Runs ghu, then deletes the block at int index 5 and zeroes the field, as ClearAgm does.
    /// </summary>
    internal static unsafe void DisposeAft(std.aft* b)
    {
        ghu(b);
        delete((void*)*((int*)b + 5));
        *((int*)b + 5) = 0;
    }

    internal static unsafe void DestroyContainerBaseAux(std.aiu* b)
    {
        delete((void*)*((int*)b));
    }

    internal static unsafe std.ahx._Node** AsAhxNodeHandle(std.ahx._Node* _Pnode)
    {
        return (std.ahx._Node**)_Pnode;
    }

    internal static unsafe std.ahx._Node** GetAhxNodeNextSlot(std.ahx._Node* _Pnode)
    {
        return (std.ahx._Node**)((uint)_Pnode + 4u);
    }

    internal static unsafe std.ahv* ConstructContainerBaseAux(std.ahv* b, std.AssignBufferOperand* _Al)
    {
        void* ptr = @new(4u);
        std._Aux_cont* ptr2;
        std._Aux_cont* result = (std._Aux_cont*)ptr;
        bool flag = false;
        try
        {
            if (ptr != null)
            {
                *((int*)ptr) = (int)b;
                ptr2 = (std._Aux_cont*)ptr;
                flag = true;
            }
            else
            {
                ptr2 = (std._Aux_cont*)0;
                flag = true;
            }
        }
        finally
        {
            if (!flag)
            {
                delete(result, ptr);
            }
        }

        *((int*)b) = (int)ptr2;
        return b;
    }

    /// <summary>
    /// Only this deallocator frees ahx node memory; DestroyAhxNode has an empty body because the
    /// node values need no destruction.
    /// </summary>
    internal static unsafe void DeallocateAhxNode(std.aiv* b, std.ahx._Node* _Ptr, uint _Count)
    {
        delete(_Ptr);
    }

    internal static unsafe void AssignAhxNodeSlot(std.aiw* b, std.ahx._Node** _Ptr, std.ahx._Node** _Val)
    {
        if (_Ptr != (std.ahx._Node**)0)
        {
            *((int*)_Ptr) = *((int*)_Val);
        }
    }

    internal static unsafe void DestroyAhxNodeSlot(std.aiw* b, std.ahx._Node** _Ptr)
    {
    }

    /// <summary>
    /// Plain increment at int index 3, returning the new value. It is not interlocked, so the count
    /// is exact only when calls do not overlap across threads.
    /// </summary>
    internal static unsafe uint IncrementAlnRef(ATL.aln* b)
    {
        *((int*)b + 3) = *((int*)b + 3) + 1;
        return (uint)(*((int*)b + 3));
    }

    internal static unsafe int ReturnZeroA(ATL.alo* b)
    {
        return 0;
    }

    /// <summary>
    /// Passes the CApplication embedded at byte offset 8 of alo to hri and returns its result;
    /// FinalizeApplicationAlo uses the same offset with hrj.
    /// </summary>
    internal static unsafe int GetApplicationHresult(ATL.alo* b)
    {
        return hri((CApplication*)((byte*)b + 8));
    }

    /// <summary>
    /// The alo count sits at int index 1, ahead of the embedded application at byte 8. Like the alq
    /// and alr counters, it is not interlocked.
    /// </summary>
    internal static unsafe uint IncrementAloRef(ATL.alo* b)
    {
        *((int*)b + 1) = *((int*)b + 1) + 1;
        return (uint)(*((int*)b + 1));
    }

    internal static unsafe uint IncrementAlqRef(ATL.alq* b)
    {
        *((int*)b + 1) = *((int*)b + 1) + 1;
        return (uint)(*((int*)b + 1));
    }

    internal static unsafe int ReturnZeroB(ATL.alr* b)
    {
        return 0;
    }

    internal static unsafe int ReturnZeroC(ATL.alr* b)
    {
        return 0;
    }

    internal static unsafe uint IncrementAlrRef(ATL.alr* b)
    {
        *((int*)b + 1) = *((int*)b + 1) + 1;
        return (uint)(*((int*)b + 1));
    }

    internal static unsafe IEnumConnectionPoints* AsEnumConnectionPoints(IEnumConnectionPoints* b)
    {
        return b;
    }

    /// <summary>
    /// Here the ATL.alp pointer itself is treated as the CApplication, with no offset, unlike the
    /// alo helpers.
    /// </summary>
    internal static unsafe void FinalizeApplicationAlp(ATL.alp* b)
    {
        fur((CApplication*)b);
    }

    internal static unsafe void FinalizeFramework(ATL.als* b)
    {
        fvl((CFramework*)b);
    }

    internal static unsafe uint GetAheMaxSize(std.AssignStringOperand* b)
    {
        return 1073741823u;
    }

    internal static unsafe std.ahw* ConstructContainerBaseAux(std.ahw* b, std.AssignWideStringOperand* _Al)
    {
        void* ptr = @new(4u);
        std._Aux_cont* ptr2;
        std._Aux_cont* result = (std._Aux_cont*)ptr;
        bool flag = false;
        try
        {
            if (ptr != null)
            {
                *((int*)ptr) = (int)b;
                ptr2 = (std._Aux_cont*)ptr;
                flag = true;
            }
            else
            {
                ptr2 = (std._Aux_cont*)0;
                flag = true;
            }
        }
        finally
        {
            if (!flag)
            {
                delete(result, ptr);
            }
        }

        *((int*)b) = (int)ptr2;
        return b;
    }

    /// <summary>
    /// Same reservation steps as ReserveComponents, applied to std.aft pointers: gig is called on
    /// an oversized request, and gih allocates through the allocator at byte offset 8. For capacity
    /// 1 the end pointer lands 4 bytes past the block.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool ReserveAia(std.aia* b, uint _Capacity)
    {
        *((int*)b + 3) = 0;
        *((int*)b + 4) = 0;
        *((int*)b + 5) = 0;
        if (_Capacity == 0)
        {
            return false;
        }

        if (1073741823 < _Capacity)
        {
            gig();
        }

        std.aft** ptr = gih((std.AssignStreamOperand*)((byte*)b + 8), _Capacity);
        *((int*)b + 3) = (int)ptr;
        *((int*)b + 4) = (int)ptr;
        *((int*)b + 5) = (int)(_Capacity * 4 + (uint)ptr);
        return true;
    }

    internal static unsafe void DestroyAiaRange(std.aia* b, std.aft** _First, std.aft** _Last)
    {
    }

    /// <summary>
    /// Writes the pointer held in *_Val into _Count consecutive slots starting at _Ptr and returns
    /// the slot just past the last one written. With _Count 3 it fills three slots and returns _Ptr
    /// + 3; with 0 nothing is written and _Ptr comes back.
    /// </summary>
    internal static unsafe std.aft** FillAftRange(std.aia* b, std.aft** _Ptr, uint _Count, std.aft** _Val)
    {
        std.aft** ptr = _Ptr;
        uint num = _Count;
        // The do-while body runs before its test, so this guard is needed: without it a zero count
        // would write one slot and wrap num to 4294967295.
        if (0u < _Count)
        {
            do
            {
                *((int*)ptr) = *((int*)_Val);
                num--;
                ptr++;
            }
            while (num > 0);
        }

        return _Ptr + _Count;
    }

    internal static unsafe std.ait* ConstructContainerBaseAux(std.ait* b, std.AssignStreamOperand* _Al)
    {
        void* ptr = @new(4u);
        std._Aux_cont* ptr2;
        std._Aux_cont* result = (std._Aux_cont*)ptr;
        bool flag = false;
        try
        {
            if (ptr != null)
            {
                *((int*)ptr) = (int)b;
                ptr2 = (std._Aux_cont*)ptr;
                flag = true;
            }
            else
            {
                ptr2 = (std._Aux_cont*)0;
                flag = true;
            }
        }
        finally
        {
            if (!flag)
            {
                delete(result, ptr);
            }
        }

        *((int*)b) = (int)ptr2;
        return b;
    }

    internal static unsafe void DeallocateAft(std.AssignStreamOperand* b, std.aft** _Ptr, uint _Count)
    {
        delete(_Ptr);
    }

    internal static unsafe std.aiq._Node** GetAiqNodeNextSlot(std.aiq._Node* _Pnode)
    {
        return (std.aiq._Node**)((uint)_Pnode + 4u);
    }

    internal static unsafe void DeallocateAiqNode(std.aix* b, std.aiq._Node* _Ptr, uint _Count)
    {
        delete(_Ptr);
    }

    internal static unsafe void DestroyAiqNodeSlot(std.aiy* b, std.aiq._Node** _Ptr)
    {
    }

    internal static unsafe std.ahx* ConstructContainerBaseAux(std.ahx* b, std.AssignBufferOperand* _Al)
    {
        void* ptr = @new(4u);
        std._Aux_cont* ptr2;
        std._Aux_cont* result = (std._Aux_cont*)ptr;
        bool flag = false;
        try
        {
            if (ptr != null)
            {
                *((int*)ptr) = (int)b;
                ptr2 = (std._Aux_cont*)ptr;
                flag = true;
            }
            else
            {
                ptr2 = (std._Aux_cont*)0;
                flag = true;
            }
        }
        finally
        {
            if (!flag)
            {
                delete(result, ptr);
            }
        }

        *((int*)b) = (int)ptr2;
        return b;
    }

    internal static unsafe void DestroyAhxNode(std.aiv* b, std.ahx._Node* _Ptr)
    {
    }

    internal static unsafe void FinalizeApplicationAlo(ATL.alo* b)
    {
        hrj((CApplication*)((byte*)b + 8));
    }

    /// <summary>
    /// Has an empty body; no cleanup runs for alr.
    /// </summary>
    internal static unsafe void FinalizeAlr(ATL.alr* b)
    {
    }

    internal static unsafe std.ahz* ConstructContainerBaseAux(std.ahz* b, std.AssignWideStringOperand* _Al)
    {
        void* ptr = @new(4u);
        std._Aux_cont* ptr2;
        std._Aux_cont* result = (std._Aux_cont*)ptr;
        bool flag = false;
        try
        {
            if (ptr != null)
            {
                *((int*)ptr) = (int)b;
                ptr2 = (std._Aux_cont*)ptr;
                flag = true;
            }
            else
            {
                ptr2 = (std._Aux_cont*)0;
                flag = true;
            }
        }
        finally
        {
            if (!flag)
            {
                delete(result, ptr);
            }
        }

        *((int*)b) = (int)ptr2;
        return b;
    }

    internal static unsafe uint GetAiaMaxSize(std.aia* b)
    {
        return 1073741823u;
    }

    /// <summary>
    /// The node's value starts at byte offset 8, after the fields at offsets 0 and 4, and is handed
    /// to jzq as list storage. The node memory itself is freed separately by DeallocateAiqNode.
    /// </summary>
    internal static unsafe void DestroyAiqNode(std.aix* b, std.aiq._Node* _Ptr)
    {
        std.ListBase* ptr = (std.ListBase*)((uint)_Ptr + 8u);
        jzq((std.ListStorage*)ptr);
    }

    internal static unsafe std.aib* ConstructContainerBaseAux(std.aib* b, std.AssignBufferOperand* _Al)
    {
        void* ptr = @new(4u);
        std._Aux_cont* ptr2;
        std._Aux_cont* result = (std._Aux_cont*)ptr;
        bool flag = false;
        try
        {
            if (ptr != null)
            {
                *((int*)ptr) = (int)b;
                ptr2 = (std._Aux_cont*)ptr;
                flag = true;
            }
            else
            {
                ptr2 = (std._Aux_cont*)0;
                flag = true;
            }
        }
        finally
        {
            if (!flag)
            {
                delete(result, ptr);
            }
        }

        *((int*)b) = (int)ptr2;
        return b;
    }

    internal static unsafe uint GetAieMaxSize(std.AssignStreamOperand* b)
    {
        return 1073741823u;
    }

    /// <summary>
    /// A zero count is rejected with a failure HRESULT before anything changes. Otherwise the
    /// remaining count is (end - position) / 4, from int indices 3 and 4. The position advances by
    /// the smaller of celt and that remainder, so it never passes the end. The result is 0 when all
    /// celt elements were skipped and 1 when fewer were: with 5 left and celt 7, it moves 5 slots
    /// (20 bytes) to the end and returns 1.
    /// </summary>
    internal static unsafe int SkipEnumElements(ATL.aid* b, uint celt)
    {
        if (celt == 0)
        {
            return -2147024809;
        }

        int num = *((int*)b + 4);
        uint num2 = (uint)(*((int*)b + 3) - num >> 2);
        uint num3;
        if (celt > num2)
        {
            num3 = num2;
        }
        else
        {
            num3 = celt;
        }

        *((int*)b + 4) = (int)(num3 * 4 + num);
        int num4;
        if (celt != num3)
        {
            num4 = 1;
        }
        else
        {
            num4 = 0;
        }

        return num4;
    }

    internal static unsafe void NoOpComponentRange(ComponentInfo** _First, ComponentInfo** _Last, std.AssignStringOperand* _Al)
    {
    }

    /// <summary>
    /// AsFr, AsAis, AsAiw and AsAir return b and ignore the allocator argument.
    /// </summary>
    internal static unsafe std.fr* AsFr(std.fr* b, std.AssignStringOperand* c)
    {
        return b;
    }

    internal static unsafe std.ais* AsAis(std.ais* b, std.AssignWideStringOperand* c)
    {
        return b;
    }

    /// <summary>
    /// Free-standing form of AssignNodeSlot with the same null-destination skip.
    /// </summary>
    internal static unsafe void AssignNodeSlotB(std.ahw._Node** _Ptr, std.ahw._Node** _Val)
    {
        if (_Ptr != (std.ahw._Node**)0)
        {
            *((int*)_Ptr) = *((int*)_Val);
        }
    }

    internal static unsafe void DestroyNodeSlotB(std.ahw._Node** _Ptr)
    {
    }

    internal static unsafe std.aiw* AsAiw(std.aiw* b, std.AssignBufferOperand* c)
    {
        return b;
    }

    internal static unsafe void AssignAhxNodeSlotB(std.ahx._Node** _Ptr, std.ahx._Node** _Val)
    {
        if (_Ptr != (std.ahx._Node**)0)
        {
            *((int*)_Ptr) = *((int*)_Val);
        }
    }

    internal static unsafe void DestroyAhxNodeSlotB(std.ahx._Node** _Ptr)
    {
    }

    internal static unsafe std.air* AsAir(std.air* b, std.AssignWideStringOperand* c)
    {
        return b;
    }

    internal static unsafe void NoOpAftRange(std.aft** _First, std.aft** _Last, std.AssignStreamOperand* _Al)
    {
    }

    /// <summary>
    /// Same fill as FillAftRange but with no return value, so a caller that needs the end must
    /// compute _First + _Count itself.
    /// </summary>
    internal static unsafe void FillAftRangeB(std.aft** _First, uint _Count, std.aft** _Val, std.AssignStreamOperand* _Al)
    {
        std.aft** ptr = _First;
        uint num = _Count;
        if (0u < _Count)
        {
            do
            {
                *((int*)ptr) = *((int*)_Val);
                num--;
                ptr++;
            }
            while (num > 0);
        }
    }
}
