// Native functions of this C++/CLI part that no file declares; they run only inside the Windows host.
using System.Runtime.InteropServices;

internal unsafe partial class Module1
{
    internal static int bia;

    internal static int bpb;

    internal static int g_pNotifyManager;

    /// <summary>
    /// No import below names an EntryPoint, so each binds to the export spelled like its method;
    /// overloads such as cpn, cpo and delete all reach one export.
    /// </summary>
    [DllImport("029_part.dll")]
    internal static extern void _atexit_m(int a0);

    [DllImport("029_part.dll")]
    internal static extern void _com_issue_error(int a0);

    [DllImport("029_part.dll")]
    internal static extern void _invalid_parameter_noinfo();

    /// <summary>
    /// Case-insensitive multibyte comparison: negative, zero or positive, as with strcmp.
    /// </summary>
    [DllImport("029_part.dll")]
    internal static extern int _mbsicmp(byte* a0, byte* a1);

    /// <summary>
    /// Copies at most a2 bytes and appends no terminator when the source is that long or longer, so
    /// the caller must end the buffer.
    /// </summary>
    [DllImport("029_part.dll")]
    internal static extern sbyte* _mbsnbcpy(byte* a0, byte* a1, uint a2);

    [DllImport("029_part.dll")]
    internal static extern sbyte* _mbstok(byte* a0, byte* a1);

    [DllImport("029_part.dll")]
    internal static extern char* A2WBSTR(sbyte* a0, int a1);

    [DllImport("029_part.dll")]
    internal static extern global::System.IntPtr AfxGetModuleState();

    /// <summary>
    /// The AfxThrow functions raise an MFC exception and never return normally.
    /// </summary>
    [DllImport("029_part.dll")]
    internal static extern void AfxThrowArchiveException(int a0, void* a1);

    [DllImport("029_part.dll")]
    internal static extern void AfxThrowInvalidArgException();

    [DllImport("029_part.dll")]
    internal static extern void AfxThrowMemoryException();

    [DllImport("029_part.dll")]
    internal static extern void AfxThrowOleException(int a0);

    [DllImport("029_part.dll")]
    internal static extern void AfxTryCleanup();

    /// <summary>
    /// A bool parameter or return without MarshalAs crosses as a 4-byte Win32 BOOL: 0 is false, any
    /// nonzero value reads as true.
    /// </summary>
    [DllImport("029_part.dll")]
    internal static extern void bkt(CPrmTree* a0, int a1, bool a2);

    [DllImport("029_part.dll")]
    internal static extern int bkz(CPrmTree* a0, bool a1);

    [DllImport("029_part.dll")]
    internal static extern sbyte* cgf(ATL.ed* a0);

    [DllImport("029_part.dll")]
    internal static extern void cgl(ba* a0);

    [DllImport("029_part.dll")]
    internal static extern void cgm(ba* a0);

    [DllImport("029_part.dll")]
    internal static extern void cgn(ATL.ba* a0, ATL.ba* a1);

    [DllImport("029_part.dll")]
    internal static extern sbyte* cgu(da* a0);

    [DllImport("029_part.dll")]
    internal static extern char* CharNextW(char* a0);

    [DllImport("029_part.dll")]
    internal static extern void cin(int a0);

    [DllImport("029_part.dll")]
    internal static extern void cit(IPrmCommand* a0);

    [DllImport("029_part.dll")]
    internal static extern CPrmNode* cjf(CPrmTreeBase* a0, CPrmNode* a1);

    [DllImport("029_part.dll")]
    internal static extern CPrmNode* cjg(CPrmTreeBase* a0, CPrmNode* a1);

    [DllImport("029_part.dll")]
    internal static extern int cjy(ATL.ba* a0, sbyte* a1);

    [DllImport("029_part.dll")]
    internal static extern uint ckj(CArchive* a0, void* a1, uint a2);

    [DllImport("029_part.dll")]
    internal static extern int cku(CPrmTree* a0, uint a1, ATL.ba* a2, ATL.ba* a3);

    [DllImport("029_part.dll")]
    internal static extern int ckv(CPrmTree* a0, uint a1, uint a2);

    [DllImport("029_part.dll")]
    internal static extern void ckw(CPrmTree* a0);

    [DllImport("029_part.dll")]
    internal static extern bool cle(CPrmTree* a0, CPrmNode* a1, ATL.ba* a2);

    [DllImport("029_part.dll")]
    internal static extern void clj(CPrmTree* a0);

    [DllImport("029_part.dll")]
    internal static extern void cls(CPrmTree* a0);

    [DllImport("029_part.dll")]
    internal static extern void clx(CPrmTree* a0);

    [DllImport("029_part.dll")]
    internal static extern bool clz(CPrmTree* a0);

    [DllImport("029_part.dll")]
    internal static extern void cma(CPrmTree* a0);

    [DllImport("029_part.dll")]
    internal static extern void cmd(CPrmTree* a0, bool a1, sbyte* a2, int a3);

    [DllImport("029_part.dll")]
    internal static extern void cme(CPrmTree* a0, uint a1);

    [DllImport("029_part.dll")]
    internal static extern void cmf(CPrmTree* a0);

    [DllImport("029_part.dll")]
    internal static extern void cmg(CPrmTree* a0, int a1);

    [DllImport("029_part.dll")]
    internal static extern void cmj(CPrmTree* a0);

    [DllImport("029_part.dll")]
    internal static extern void cmk(CPrmTree* a0);

    [DllImport("029_part.dll")]
    internal static extern bool cmp(CPrmTree* a0, int a1, ushort a2);

    [DllImport("029_part.dll")]
    internal static extern CPrmTreeBase* cmr(CPrmTree* a0, int a1);

    [DllImport("029_part.dll")]
    internal static extern bool cor(CPrmNode* a0);

    [DllImport("029_part.dll")]
    internal static extern void cow(CPrmNode* a0);

    [DllImport("029_part.dll")]
    internal static extern void cox(CPrmNode* a0);

    [DllImport("029_part.dll")]
    internal static extern void coy(CPrmNode* a0, int a1);

    [DllImport("029_part.dll")]
    internal static extern void cpg(CStringArray* a0, int a1, int a2);

    [DllImport("029_part.dll")]
    internal static extern void cph(CStringArray* a0, int a1, ba* a2);

    [DllImport("029_part.dll")]
    internal static extern CPrmNode* cpn(int a0, IMwtUnknown* a1);

    [DllImport("029_part.dll")]
    internal static extern global::CPrmNode* cpn(uint a0, global::IMwtUnknown* a1);

    [DllImport("029_part.dll")]
    internal static extern uint cpo(int a0, IMwtUnknown* a1);

    [DllImport("029_part.dll")]
    internal static extern uint cpo(uint a0, global::IMwtUnknown* a1);

    [DllImport("029_part.dll")]
    internal static extern bool cpp(int a0, ushort a1);

    [DllImport("029_part.dll")]
    internal static extern bool cpq(int a0);

    /// <summary>
    /// bool* passes the address of a 1-byte managed bool unmarshalled, so the native side may write
    /// only one byte there.
    /// </summary>
    [DllImport("029_part.dll")]
    internal static extern ILocalFind* cpw(int a0, IMwtUnknown* a1, bool* a2);

    [DllImport("029_part.dll")]
    internal static extern ILocalFind* cpy(int a0, IMwtUnknown* a1, bool* a2);

    [DllImport("029_part.dll")]
    internal static extern bool cpz(uint a0);

    [DllImport("029_part.dll")]
    internal static extern void cqb(uint a0);

    [DllImport("029_part.dll")]
    internal static extern void cro(int a0);

    [DllImport("029_part.dll")]
    internal static extern CPrmNode* crw(CPrmTreeBase* a0, CPrmNode* a1);

    [DllImport("029_part.dll")]
    internal static extern CPrmNode* csr(CPrmTreeBase* a0, sbyte* a1);

    [DllImport("029_part.dll")]
    internal static extern void ctk(CWinApp* a0);

    [DllImport("029_part.dll")]
    internal static extern int cto(int a0, IMwtUnknown* a1);

    [DllImport("029_part.dll")]
    internal static extern CPrmNode* ctp(int a0, IMwtUnknown* a1);

    [DllImport("029_part.dll")]
    internal static extern void cts(CTemplatesFolder* a0);

    [DllImport("029_part.dll")]
    internal static extern void ctv(int a0, ILocalFind* a1, bool a2);

    [DllImport("029_part.dll")]
    internal static extern ILocalFind* ctw(int a0);

    [DllImport("029_part.dll")]
    internal static extern void ctx(int a0, CPrmFindReplaceDlg* a1);

    [DllImport("029_part.dll")]
    internal static extern void cty(int a0);

    [DllImport("029_part.dll")]
    internal static extern void delete(int a0);

    [DllImport("029_part.dll")]
    internal static extern void delete(uint a0);

    [DllImport("029_part.dll")]
    internal static extern void delete(void* a0);

    [DllImport("029_part.dll")]
    internal static extern void DeleteCriticalSection(_RTL_CRITICAL_SECTION* a0);

    [DllImport("029_part.dll")]
    internal static extern int DeleteObject(void* a0);

    [DllImport("029_part.dll")]
    internal static extern void free(void* a0);

    [DllImport("029_part.dll")]
    internal static extern int GetProjectProperties(IMwtProperties** a0, int a1);

    /// <summary>
    /// _RTL_CRITICAL_SECTION is declared in this part with size 1, so its memory must come sized
    /// from the native side; initialize it once before use and delete it once, when no thread holds
    /// it.
    /// </summary>
    [DllImport("029_part.dll")]
    internal static extern void InitializeCriticalSection(_RTL_CRITICAL_SECTION* a0);

    /// <summary>
    /// The counter must keep one address during the call: pass a field only inside fixed, or use
    /// memory outside the managed heap.
    /// </summary>
    [DllImport("029_part.dll")]
    internal static extern uint InterlockedIncrement(int* a0);

    [DllImport("029_part.dll")]
    internal static extern int MessageBoxA(HWND__* a0, sbyte* a1, sbyte* a2, uint a3);

    [DllImport("029_part.dll")]
    internal static extern void* @new(uint a0);

    [DllImport("029_part.dll")]
    internal static extern sbyte* prjLibName(uint a0);

    [DllImport("029_part.dll")]
    internal static extern void RaiseException(uint a0, uint a1, int a2, int a3);

    /// <summary>
    /// The length counts bytes, not characters: 5 bytes give SysStringByteLen 5 but SysStringLen 2.
    /// Free each string once with SysFreeString.
    /// </summary>
    [DllImport("029_part.dll")]
    internal static extern char* SysAllocStringByteLen(sbyte* a0, int a1);

    [DllImport("029_part.dll")]
    internal static extern void SysFreeString(char* a0);

    [DllImport("029_part.dll")]
    internal static extern int SysStringByteLen(char* a0);

    /// <summary>
    /// A null BSTR gives 0 rather than failing.
    /// </summary>
    [DllImport("029_part.dll")]
    internal static extern uint SysStringLen(char* a0);

    /// <summary>
    /// VariantCopy clears its destination first, so the destination must already be set up by
    /// VariantInit; it returns an HRESULT, 0 on success.
    /// </summary>
    [DllImport("029_part.dll")]
    internal static extern int VariantCopy(tagVARIANT* a0, tagVARIANT* a1);

    [DllImport("029_part.dll")]
    internal static extern void VariantInit(tagVARIANT* a0);

    /// <summary>
    /// Both sizes count 16-bit characters, not bytes, and the destination size must leave room for
    /// the terminator.
    /// </summary>
    [DllImport("029_part.dll")]
    internal static extern int wcsncpy_s(char* a0, uint a1, char* a2, uint a3);
}
