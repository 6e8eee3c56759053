// Native functions of this C++/CLI part that no file declares; they run only inside the Windows host.
using System.Runtime.InteropServices;

internal unsafe partial class Module1
{
    /// <summary>
    /// Process-wide raw pointer to the native CGeWrapper. It stays null until assigned, and because
    /// the garbage collector does not track raw pointers, nothing on the managed side keeps that
    /// object alive or frees it.
    /// </summary>
    internal static global::CGeWrapper* g_pGeWrapper;

    /// <summary>
    /// Every import here uses DllImport defaults: the runtime looks up the export by the method's
    /// own name in 012_part.dll, and pointer arguments pass as plain addresses without marshaling.
    /// This one takes a function pointer to a method with a void* parameter and no result, plus a
    /// separate void* argument.
    /// </summary>
    [DllImport("012_part.dll")]
    internal static extern void ___CxxCallUnwindDelDtor(delegate*<void*, void> a0, void* a1);

    [DllImport("012_part.dll")]
    internal static extern void _invalid_parameter_noinfo();

    /// <summary>
    /// ActivateGeWindow, HideGeWindow, ShowGeWindow, QueryGeWindowState and cqh all take a GeWindow
    /// pointer, and cpy and GetDocumentWindow return that type, so a window from either can be
    /// passed straight to them.
    /// </summary>
    [DllImport("012_part.dll")]
    internal static extern void ActivateGeWindow(global::GE_WRAPPER.GeWindow* a0);

    /// <summary>
    /// The module state comes back as a byte pointer, not a typed structure, so managed code can
    /// only read it by offset or hand it back to native calls.
    /// </summary>
    [DllImport("012_part.dll")]
    internal static extern byte* AfxGetModuleState();

    [DllImport("012_part.dll")]
    internal static extern ATL.IAtlStringMgr* AfxGetStringManager();

    [DllImport("012_part.dll")]
    internal static extern void AfxThrowArchiveException(int a0, int a1);

    [DllImport("012_part.dll")]
    internal static extern void AfxThrowInvalidArgException();

    [DllImport("012_part.dll")]
    internal static extern void AfxThrowMemoryException();

    /// <summary>
    /// cfp, cfq, cfr and cge take their iterator by address, so any change the native side makes to
    /// it is seen by the caller afterwards.
    /// </summary>
    [DllImport("012_part.dll")]
    internal static extern void cfp(global::std.gn.const_iterator* a0);

    [DllImport("012_part.dll")]
    internal static extern void cfq(global::std.go.const_iterator* a0);

    [DllImport("012_part.dll")]
    internal static extern void cfr(global::std.go.const_iterator* a0);

    [DllImport("012_part.dll")]
    internal static extern void cge(global::std.gn.const_iterator* a0);

    [DllImport("012_part.dll")]
    internal static extern global::IPld* cmk(int a0);

    [DllImport("012_part.dll")]
    internal static extern void cmy(global::RectangleArray* a0, int a1, int a2);

    [DllImport("012_part.dll")]
    internal static extern global::GE_WRAPPER.GeSplitter* cnz(global::GE_WRAPPER.GeSplitter* a0);

    [DllImport("012_part.dll")]
    internal static extern AFX_MSGMAP* cod();

    /// <summary>
    /// The argument and the result share the type GeDocument*, the same shape that cnz has for
    /// GeSplitter* and that the map constructors below have.
    /// </summary>
    [DllImport("012_part.dll")]
    internal static extern global::GE_WRAPPER.GeDocument* ConstructDocument(global::GE_WRAPPER.GeDocument* a0);

    /// <summary>
    /// ConstructLongIndexMap, DestroyLongIndexMap and DeleteLongIndexMap act on the same
    /// LongIndexMap* type, with DeleteLongIndexMap taking an extra uint; the Uint functions repeat
    /// this set for UintIndexMap*.
    /// </summary>
    [DllImport("012_part.dll")]
    internal static extern global::std.LongIndexMap* ConstructLongIndexMap(global::std.LongIndexMap* a0);

    [DllImport("012_part.dll")]
    internal static extern global::std.UintIndexMap* ConstructUintIndexMap(global::std.UintIndexMap* a0);

    /// <summary>
    /// Both rectangles go as raw addresses, so each must sit on the stack, in native memory or in
    /// fixed managed memory for the whole call.
    /// </summary>
    [DllImport("012_part.dll")]
    internal static extern void CopyRect(global::tagRECT* a0, global::tagRECT* a1);

    [DllImport("012_part.dll")]
    internal static extern AFX_MSGMAP* cpx();

    [DllImport("012_part.dll")]
    internal static extern global::GE_WRAPPER.GeWindow* cpy(global::GE_WRAPPER.GeWindow* a0);

    [DllImport("012_part.dll")]
    internal static extern void cqh(global::GE_WRAPPER.GeWindow* a0);

    [DllImport("012_part.dll")]
    internal static extern void* CreateRectRgn(int a0, int a1, int a2, int a3);

    [DllImport("012_part.dll")]
    internal static extern void cwd(global::LineCoorArray* a0, int a1, int a2);

    [DllImport("012_part.dll")]
    internal static extern void cwf(global::LineCoorArray* a0, int a1, global::e.__l5.LineCoor* a2);

    [DllImport("012_part.dll")]
    internal static extern void cwh(global::LongArray* a0, int a1, int a2);

    [DllImport("012_part.dll")]
    internal static extern void cwj(global::LongArray* a0, int a1, long a2);

    [DllImport("012_part.dll")]
    internal static extern void cwl(global::MessageArray* a0, int a1, int a2);

    [DllImport("012_part.dll")]
    internal static extern int cya(global::CDialog* a0, ushort a1, global::Window* a2);

    [DllImport("012_part.dll")]
    internal static extern void delete(void* a0);

    [DllImport("012_part.dll")]
    internal static extern void DeleteCriticalSection(global::_RTL_CRITICAL_SECTION* a0);

    [DllImport("012_part.dll")]
    internal static extern void DeleteLongIndexMap(global::std.LongIndexMap* a0, uint a1);

    [DllImport("012_part.dll")]
    internal static extern void DeleteUintIndexMap(global::std.UintIndexMap* a0, uint a1);

    [DllImport("012_part.dll")]
    internal static extern void DestroyLongIndexMap(global::std.LongIndexMap* a0);

    [DllImport("012_part.dll")]
    internal static extern void DestroyUintIndexMap(global::std.UintIndexMap* a0);

    [DllImport("012_part.dll")]
    internal static extern int dig(global::AtlFileHandle* a0);

    [DllImport("012_part.dll")]
    internal static extern void dih(global::Handle* a0, global::Handle* a1);

    [DllImport("012_part.dll")]
    internal static extern void diq(global::Handle* a0);

    [DllImport("012_part.dll")]
    internal static extern sbyte* djf(global::StdStreamBuffer* a0);

    [DllImport("012_part.dll")]
    internal static extern int djv(global::Window* a0);

    [DllImport("012_part.dll")]
    internal static extern int* djy(global::UiPoint* a0);

    [DllImport("012_part.dll")]
    internal static extern int* dka(global::UiPoint* a0);

    [DllImport("012_part.dll")]
    internal static extern void dkd(global::GdBlock* a0);

    [DllImport("012_part.dll")]
    internal static extern void dko(global::CView* a0, global::DeviceContext* a1, global::CPrintInfo* a2);

    [DllImport("012_part.dll")]
    internal static extern void dkp(global::CView* a0);

    [DllImport("012_part.dll")]
    internal static extern int dkr(global::CGdiObject* a0, void* a1);

    [DllImport("012_part.dll")]
    internal static extern global::CMenu* dku(int a0);

    [DllImport("012_part.dll")]
    internal static extern int dkv(global::Window* a0, sbyte* a1, sbyte* a2, uint a3);

    [DllImport("012_part.dll")]
    internal static extern int dkx();

    [DllImport("012_part.dll")]
    internal static extern CRuntimeClass* dlc();

    /// <summary>
    /// dlk and dll take the same arguments: an archive, an untyped buffer address and a uint. Only
    /// dlk returns a uint.
    /// </summary>
    [DllImport("012_part.dll")]
    internal static extern uint dlk(global::CArchive* a0, void* a1, uint a2);

    [DllImport("012_part.dll")]
    internal static extern void dll(global::CArchive* a0, void* a1, uint a2);

    [DllImport("012_part.dll")]
    internal static extern uint dlm(global::CArchive* a0);

    [DllImport("012_part.dll")]
    internal static extern void dln(global::CArchive* a0, uint a1);

    [DllImport("012_part.dll")]
    internal static extern void dlo(global::CUIntArray* a0, int a1, uint a2);

    [DllImport("012_part.dll")]
    internal static extern void dly(global::CStringArray* a0, int a1, global::Handle* a2);

    /// <summary>
    /// dmo is declared twice, and both overloads bind to the one export named dmo; the C# argument
    /// type, int or sbyte*, only decides how the second value is passed.
    /// </summary>
    [DllImport("012_part.dll")]
    internal static extern int dmo(global::Handle* a0, int a1);

    [DllImport("012_part.dll")]
    internal static extern int dmo(global::Handle* a0, sbyte* a1);

    [DllImport("012_part.dll")]
    internal static extern void dmt(global::CView* a0);

    [DllImport("012_part.dll")]
    internal static extern CRuntimeClass* dnh();

    [DllImport("012_part.dll")]
    internal static extern int dnj(global::Window* a0, uint a1, uint a2, int a3);

    [DllImport("012_part.dll")]
    internal static extern uint EnableMenuItem(int a0, uint a1, uint a2);

    [DllImport("012_part.dll")]
    internal static extern void EnableWindow(int a0, int a1);

    /// <summary>
    /// The key is passed by address rather than by value, and the result is a raw _Node pointer;
    /// FindUintLowerBound repeats the shape for uint keys and UintIndexTree.
    /// </summary>
    [DllImport("012_part.dll")]
    internal static extern global::std.LongTreeNodes._Node* FindLowerBound(global::std.LongIndexTree* a0, long* a1);

    [DllImport("012_part.dll")]
    internal static extern global::std.UintTreeNodes._Node* FindUintLowerBound(global::std.UintIndexTree* a0, uint* a1);

    [DllImport("012_part.dll")]
    internal static extern void free(void* a0);

    [DllImport("012_part.dll")]
    internal static extern int GetDeviceCaps(int a0, int a1);

    /// <summary>
    /// Takes no arguments and returns CRuntimeClass*, like dlc and dnh; GetDocumentThisMessageMap,
    /// cod and cpx return AFX_MSGMAP* in the same way.
    /// </summary>
    [DllImport("012_part.dll")]
    internal static extern CRuntimeClass* GetDocumentThisClass();

    [DllImport("012_part.dll")]
    internal static extern AFX_MSGMAP* GetDocumentThisMessageMap();

    [DllImport("012_part.dll")]
    internal static extern global::GE_WRAPPER.GeWindow* GetDocumentWindow(global::GE_WRAPPER.GeDocument* a0);

    [DllImport("012_part.dll")]
    internal static extern void GetKeyState(int a0);

    [DllImport("012_part.dll")]
    internal static extern int GetSystemMenu(int a0, int a1);

    [DllImport("012_part.dll")]
    internal static extern global::GdObject* GetTabObject(global::GdGesObjectTab* a0, uint a1);

    [DllImport("012_part.dll")]
    internal static extern void HideGeWindow(global::GE_WRAPPER.GeWindow* a0);

    [DllImport("012_part.dll")]
    internal static extern int memcpy_s(void* a0, uint a1, void* a2, uint a3);

    /// <summary>
    /// MessageBoxA and SendMessageA take a WindowNative* instead of an IntPtr handle. The A suffix
    /// is the Win32 name for an ANSI variant, and MessageBoxA's two texts go as sbyte* byte strings
    /// that must stay in place for the call.
    /// </summary>
    [DllImport("012_part.dll")]
    internal static extern int MessageBoxA(global::WindowNative* a0, sbyte* a1, sbyte* a2, uint a3);

    /// <summary>
    /// The @ lets the keyword new serve as a method name without becoming part of it, so the
    /// runtime looks up the export new; its GeSplitter* result has the type that cnz takes.
    /// </summary>
    [DllImport("012_part.dll")]
    internal static extern global::GE_WRAPPER.GeSplitter* @new(uint a0);

    [DllImport("012_part.dll")]
    internal static extern void NotifyAllViews(global::CDocument* a0, void* a1, int a2, void* a3);

    /// <summary>
    /// NotifyAllViews and QueryDocumentFlags take CDocument*, not GeDocument*, so a pointer from
    /// ConstructDocument needs an explicit pointer cast before it can be passed.
    /// </summary>
    [DllImport("012_part.dll")]
    internal static extern int QueryDocumentFlags(global::CDocument* a0);

    [DllImport("012_part.dll")]
    internal static extern int QueryGeWindowState(global::GE_WRAPPER.GeWindow* a0, int a1, uint a2);

    [DllImport("012_part.dll")]
    internal static extern void RefreshDocument(global::GE_WRAPPER.GeDocument* a0);

    [DllImport("012_part.dll")]
    internal static extern int SendMessageA(global::WindowNative* a0, uint a1, uint a2, int a3);

    [DllImport("012_part.dll")]
    internal static extern void ShowGeWindow(global::GE_WRAPPER.GeWindow* a0);

    [DllImport("012_part.dll")]
    internal static extern void strncpy(sbyte* a0, sbyte* a1, int a2);

    /// <summary>
    /// The char* result points at 16-bit C# char values, and the int argument is passed by value.
    /// </summary>
    [DllImport("012_part.dll")]
    internal static extern char* SysAllocString(int a0);

    [DllImport("012_part.dll")]
    internal static extern int T2BSTR(int a0);

    [DllImport("012_part.dll")]
    internal static extern void UnadviseEventReceiver(global::CGeEventReceiver* a0);

    [DllImport("012_part.dll")]
    internal static extern void UtlHelpRequest(int a0, uint a1);
}
