// Native functions of this C++/CLI part that no file declares; they run only inside the Windows host.
using System.Runtime.InteropServices;

internal unsafe partial class Module1
{
    /// <summary>
    /// These statics start at zero or null, are shared by all threads, and have no lock around them
    /// here.
    /// </summary>
    internal static int ble;

    internal static void* djv;

    internal static global::CWRAgentSvc* emp;

    /// <summary>
    /// CApplication is written without a namespace and resolves in the global namespace, where
    /// Module1 itself is declared; the pointer stays null until it is assigned.
    /// </summary>
    internal static CApplication* theApplication;

    /// <summary>
    /// Every import in this file names the same library and no EntryPoint, so the method name
    /// itself is the export looked up. The calling convention is the Winapi default, which is
    /// stdcall in a 32-bit process. The library loads on the first call to any of these imports,
    /// and a missing export fails only when its method is first called.
    /// </summary>
    [DllImport("026_ATL.dll")]
    internal static extern void ___CxxCallUnwindDelDtor(delegate*<void*, void> a0, void* a1);


    /// <summary>
    /// No attribute here sets SetLastError, so the runtime does not save a native last-error value
    /// after any of these calls.
    /// </summary>
    [DllImport("026_ATL.dll")]
    internal static extern void _com_issue_error(int a0);

    [DllImport("026_ATL.dll")]
    internal static extern void _invalid_parameter_noinfo();

    /// <summary>
    /// Pointers cross as raw addresses with no string marshalling. A caller passing managed buffers
    /// must pin them with fixed for the length of the call, and the runtime neither converts nor
    /// frees the returned pointer.
    /// </summary>
    [DllImport("026_ATL.dll")]
    internal static extern sbyte* _mbschr(byte* a0, uint a1);

    [DllImport("026_ATL.dll")]
    internal static extern sbyte* _mbsnbcpy(byte* a0, byte* a1, uint a2);

    [DllImport("026_ATL.dll")]
    internal static extern int _mbsnbicmp(byte* a0, byte* a1, uint a2);

    /// <summary>
    /// Both _recalloc overloads bind to the same export. The compiler chooses by the first
    /// argument's type, and in a 64-bit process the uint form passes four bytes where the void*
    /// form passes eight.
    /// </summary>
    [DllImport("026_ATL.dll")]
    internal static extern ushort* _recalloc(uint a0, uint a1, uint a2);

    [DllImport("026_ATL.dll")]
    internal static extern sbyte* _recalloc(void* a0, uint a1, uint a2);

    /// <summary>
    /// The input is narrow 8-bit characters; the result is a char*, which in C# points to 16-bit
    /// UTF-16 units.
    /// </summary>
    [DllImport("026_ATL.dll")]
    internal static extern char* A2WBSTR(sbyte* a0, int a1);

    [DllImport("026_ATL.dll")]
    internal static extern int AfxFindResourceHandle(ushort a0, int a1);

    /// <summary>
    /// This declaration returns a typed CWnd*, where the same-named import in the other Module1
    /// file returns an nint.
    /// </summary>
    [DllImport("026_ATL.dll")]
    internal static extern CWnd* AfxGetMainWnd();

    [DllImport("026_ATL.dll")]
    internal static extern byte* AfxGetModuleState();

    [DllImport("026_ATL.dll")]
    internal static extern global::ATL.IAtlStringMgr* AfxGetStringManager();

    [DllImport("026_ATL.dll")]
    internal static extern void AfxMessageBox(int a0, int a1, uint a2);

    [DllImport("026_ATL.dll")]
    internal static extern void AfxThrowArchiveException(int a0, int a1);

    [DllImport("026_ATL.dll")]
    internal static extern void AfxThrowInvalidArgException();

    [DllImport("026_ATL.dll")]
    internal static extern void AfxThrowMemoryException();

    /// <summary>
    /// ATL.CollectionItem and the global CollectionItem used by other imports are distinct C#
    /// types, so a pointer of one type needs an explicit cast to pass where the other is expected.
    /// </summary>
    [DllImport("026_ATL.dll")]
    internal static extern global::ATL.CollectionItem* AllocateMemory(uint a0);

    /// <summary>
    /// ArchiveReadCount and ArchiveWriteCount have the same CArchive* and uint shape as ReadCount
    /// and WriteCount further down.
    /// </summary>
    [DllImport("026_ATL.dll")]
    internal static extern uint ArchiveReadCount(global::CArchive* a0);

    [DllImport("026_ATL.dll")]
    internal static extern void ArchiveWriteCount(global::CArchive* a0, uint a1);

    [DllImport("026_ATL.dll")]
    internal static extern void AssignElement(global::ATL.CollectionItem* a0, global::ATL.CollectionItem* a1);

    [DllImport("026_ATL.dll")]
    internal static extern void AtlAxWinInit();

    [DllImport("026_ATL.dll")]
    internal static extern void AtlThrow(int a0);

    [DllImport("026_ATL.dll")]
    internal static extern int AttachGdiObject(global::CGdiObject* a0, void* a1);

    [DllImport("026_ATL.dll")]
    internal static extern global::AFX_MSGMAP* BackupPageMessageMap();

    [DllImport("026_ATL.dll")]
    internal static extern void BrowseDirectory(global::CDirectoriesPage* a0, global::ATL.CollectionItem* a1);

    [DllImport("026_ATL.dll")]
    internal static extern global::AFX_MSGMAP* BuildPageMessageMap();

    [DllImport("026_ATL.dll")]
    internal static extern int calloc(uint a0, uint a1);

    [DllImport("026_ATL.dll")]
    internal static extern int CallWindowProcA(int a0, int a1, uint a2, uint a3, int a4);

    /// <summary>
    /// The names here that end in A are found exactly as spelled. For others, such as GetParent,
    /// the default Ansi charset with ExactSpelling off lets the runtime also try the name with an A
    /// suffix if the plain name is not exported.
    /// </summary>
    [DllImport("026_ATL.dll")]
    internal static extern sbyte* CharNextA(sbyte* a0);

    [DllImport("026_ATL.dll")]
    internal static extern int CheckDirectory(global::CDirectoriesPage* a0, int a1, int a2);

    [DllImport("026_ATL.dll")]
    internal static extern void ClearListStorage(global::ListStorage* a0);

    /// <summary>
    /// The two CompareStrings overloads share one export; an int second argument picks the first,
    /// and an sbyte* picks the second.
    /// </summary>
    [DllImport("026_ATL.dll")]
    internal static extern int CompareStrings(global::CollectionItem* a0, int a1);

    [DllImport("026_ATL.dll")]
    internal static extern int CompareStrings(global::CollectionItem* a0, sbyte* a1);

    /// <summary>
    /// Each of the seven Construct…Page imports takes a pointer to one page type and returns a
    /// pointer of that same type.
    /// </summary>
    [DllImport("026_ATL.dll")]
    internal static extern global::CBackupPage* ConstructBackupPage(global::CBackupPage* a0);

    [DllImport("026_ATL.dll")]
    internal static extern global::CBuildPage* ConstructBuildPage(global::CBuildPage* a0);

    [DllImport("026_ATL.dll")]
    internal static extern global::CCrossReferencesPage* ConstructCrossReferencesPage(global::CCrossReferencesPage* a0);

    [DllImport("026_ATL.dll")]
    internal static extern global::CDebugPropertyPage* ConstructDebugPropertyPage(global::CDebugPropertyPage* a0);

    [DllImport("026_ATL.dll")]
    internal static extern global::CDefPgLayoutPage* ConstructDefPgLayoutPage(global::CDefPgLayoutPage* a0);

    [DllImport("026_ATL.dll")]
    internal static extern global::CDirectoriesPage* ConstructDirectoriesPage(global::CDirectoriesPage* a0);

    [DllImport("026_ATL.dll")]
    internal static extern global::CGeneralPage* ConstructGeneralPage(global::CGeneralPage* a0);

    [DllImport("026_ATL.dll")]
    internal static extern int CopyFileA(sbyte* a0, sbyte* a1, int a2);

    [DllImport("026_ATL.dll")]
    internal static extern int CoSuspendClassObjects();

    [DllImport("026_ATL.dll")]
    internal static extern HDC__* CreateCompatibleDC(void* a0);

    /// <summary>
    /// All fourteen arguments are passed by value in declared order, and the last one, sbyte* a13,
    /// is the only pointer among them.
    /// </summary>
    [DllImport("026_ATL.dll")]
    internal static extern void* CreateFontA(int a0, int a1, int a2, int a3, int a4, byte a5, byte a6, byte a7, byte a8, byte a9, byte a10, byte a11, byte a12, sbyte* a13);

    [DllImport("026_ATL.dll")]
    internal static extern int CreateImageBufferEx(global::ATL.CImage* a0, int a1, int a2, int a3, int a4, void* a5, uint a6);

    [DllImport("026_ATL.dll")]
    internal static extern global::AFX_MSGMAP* CrossReferencesMessageMap();

    [DllImport("026_ATL.dll")]
    internal static extern global::AFX_MSGMAP* CustomizeMessageMap();

    [DllImport("026_ATL.dll")]
    internal static extern int CWndOnHelpInfo(global::CWnd* a0, global::tagHELPINFO* a1);

    [DllImport("026_ATL.dll")]
    internal static extern global::CDC* DCFromHandle(int a0);

    /// <summary>
    /// The two DDV_MaxChars overloads differ only in which CollectionItem type they take, the
    /// ATL-qualified one or the global one.
    /// </summary>
    [DllImport("026_ATL.dll")]
    internal static extern void DDV_MaxChars(global::CDataExchange* a0, global::ATL.CollectionItem* a1, int a2);

    [DllImport("026_ATL.dll")]
    internal static extern void DDV_MaxChars(global::CDataExchange* a0, global::CollectionItem* a1, int a2);

    [DllImport("026_ATL.dll")]
    internal static extern void DDV_MinMaxUInt(global::CDataExchange* a0, uint a1, uint a2, uint a3);

    [DllImport("026_ATL.dll")]
    internal static extern void DDX_Check(global::CDataExchange* a0, int a1, int* a2);

    [DllImport("026_ATL.dll")]
    internal static extern void DDX_Control(global::CDataExchange* a0, int a1, global::CWnd* a2);

    [DllImport("026_ATL.dll")]
    internal static extern void DDX_Radio(global::CDataExchange* a0, int a1, int* a2);

    /// <summary>
    /// DDX_Text has three overloads: two take the two CollectionItem pointer types and one takes
    /// uint*. The compiler picks the overload by the pointer type of the third argument.
    /// </summary>
    [DllImport("026_ATL.dll")]
    internal static extern void DDX_Text(global::CDataExchange* a0, int a1, global::ATL.CollectionItem* a2);

    [DllImport("026_ATL.dll")]
    internal static extern void DDX_Text(global::CDataExchange* a0, int a1, global::CollectionItem* a2);

    [DllImport("026_ATL.dll")]
    internal static extern void DDX_Text(global::CDataExchange* a0, int a1, uint* a2);

    [DllImport("026_ATL.dll")]
    internal static extern global::AFX_MSGMAP* DebugPageMessageMap();

    [DllImport("026_ATL.dll")]
    internal static extern global::AFX_MSGMAP* DefPgLayoutMessageMap();

    [DllImport("026_ATL.dll")]
    internal static extern void delete(global::std._Aux_cont* a0, void* a1);

    [DllImport("026_ATL.dll")]
    internal static extern void delete(void* a0);

    [DllImport("026_ATL.dll")]
    internal static extern void DeleteCriticalSection(global::_RTL_CRITICAL_SECTION* a0);

    [DllImport("026_ATL.dll")]
    internal static extern void DeleteDC(global::HDC__* a0);

    [DllImport("026_ATL.dll")]
    internal static extern int DeleteFileA(sbyte* a0);

    /// <summary>
    /// Overload choice for DeleteObject: DeleteObject(5) matches the int form exactly and returns
    /// an int, while a uint variable picks the void form.
    /// </summary>
    [DllImport("026_ATL.dll")]
    internal static extern int DeleteObject(int a0);

    [DllImport("026_ATL.dll")]
    internal static extern void DeleteObject(uint a0);

    [DllImport("026_ATL.dll")]
    internal static extern void DeleteObjectStorage(void* a0);

    [DllImport("026_ATL.dll")]
    internal static extern global::AFX_MSGMAP* DeletePrjDlgMessageMap();

    [DllImport("026_ATL.dll")]
    internal static extern void DestroyWindow(int a0);

    [DllImport("026_ATL.dll")]
    internal static extern void DestructElement(global::ATL.CollectionItem* a0);

    [DllImport("026_ATL.dll")]
    internal static extern void DialogOnCancel(global::CDialog* a0);

    [DllImport("026_ATL.dll")]
    internal static extern void DialogOnInitDialog(global::CDialog* a0);

    [DllImport("026_ATL.dll")]
    internal static extern global::AFX_MSGMAP* DirectoriesMessageMap();

    [DllImport("026_ATL.dll")]
    internal static extern int DispatchMessageA(global::tagMSG* a0);

    [DllImport("026_ATL.dll")]
    internal static extern global::AFX_MSGMAP* ELearningDialogMessageMap();

    [DllImport("026_ATL.dll")]
    internal static extern void EnableDialogWindow(global::ATL.CWindow* a0, int a1);

    [DllImport("026_ATL.dll")]
    internal static extern void EnableDialogWindow(int a0, int a1);

    [DllImport("026_ATL.dll")]
    internal static extern void EnableWindow(global::CWnd* a0, int a1);

    /// <summary>
    /// EnterCriticalSection and LeaveCriticalSection, further down, take the same
    /// _RTL_CRITICAL_SECTION* type as DeleteCriticalSection above.
    /// </summary>
    [DllImport("026_ATL.dll")]
    internal static extern void EnterCriticalSection(global::_RTL_CRITICAL_SECTION* a0);

    [DllImport("026_ATL.dll")]
    internal static extern void evf(void* a0);

    [DllImport("026_ATL.dll")]
    internal static extern void fge(int a0);

    [DllImport("026_ATL.dll")]
    internal static extern void FillItemControls(global::CELearningDialog* a0);

    [DllImport("026_ATL.dll")]
    internal static extern sbyte* FindSubstring(sbyte* a0, sbyte* a1);

    [DllImport("026_ATL.dll")]
    internal static extern int FindWindowA(sbyte* a0, sbyte* a1);

    [DllImport("026_ATL.dll")]
    internal static extern void free(void* a0);

    [DllImport("026_ATL.dll")]
    internal static extern void FreeMemory(void* a0);

    [DllImport("026_ATL.dll")]
    internal static extern void fsk(int a0);

    [DllImport("026_ATL.dll")]
    internal static extern void fur(global::CApplication* a0);

    [DllImport("026_ATL.dll")]
    internal static extern void fvl(global::CFramework* a0);

    [DllImport("026_ATL.dll")]
    internal static extern global::AFX_MSGMAP* fwl();

    [DllImport("026_ATL.dll")]
    internal static extern void fyj(global::CElvazoApp* a0, uint a1);



    [DllImport("026_ATL.dll")]
    internal static extern CFont* GdiObjectFromHandle(void* a0);

    /// <summary>
    /// The Gdiplus.Status return is an enum, returned as its underlying integer and cast to the
    /// enum type.
    /// </summary>
    [DllImport("026_ATL.dll")]
    internal static extern global::Gdiplus.Status GdipBitmapLockBits(int a0, global::Gdiplus.Rect* a1, uint a2, int a3, global::Gdiplus.BitmapData* a4);

    [DllImport("026_ATL.dll")]
    internal static extern global::Gdiplus.Status GdipBitmapUnlockBits(int a0, global::Gdiplus.BitmapData* a1);

    /// <summary>
    /// GpStringFormat** is the address of a GpStringFormat* variable in the caller, so the caller
    /// passes &amp;variable and the native side can write a pointer into it.
    /// </summary>
    [DllImport("026_ATL.dll")]
    internal static extern int GdipCloneStringFormat(int a0, global::Gdiplus.GpStringFormat** a1);

    [DllImport("026_ATL.dll")]
    internal static extern void GdipDeleteGraphics(int a0);

    [DllImport("026_ATL.dll")]
    internal static extern global::Gdiplus.Status GdipDrawImageI(int a0, global::Gdiplus.GpImage* a1, int a2, int a3);

    [DllImport("026_ATL.dll")]
    internal static extern global::Gdiplus.Status GdipGetImagePalette(int a0, global::Gdiplus.ColorPalette* a1, int a2);

    [DllImport("026_ATL.dll")]
    internal static extern void GdiplusShutdown(uint a0);

    /// <summary>
    /// gdu, gdv, geb and gec share one shape: a void*, a _GUID* and a void**, with an int result.
    /// </summary>
    [DllImport("026_ATL.dll")]
    internal static extern int gdu(void* a0, global::_GUID* a1, void** a2);

    [DllImport("026_ATL.dll")]
    internal static extern int gdv(void* a0, global::_GUID* a1, void** a2);

    [DllImport("026_ATL.dll")]
    internal static extern int geb(void* a0, global::_GUID* a1, void** a2);

    [DllImport("026_ATL.dll")]
    internal static extern int gec(void* a0, global::_GUID* a1, void** a2);

    [DllImport("026_ATL.dll")]
    internal static extern global::AFX_MSGMAP* GeneralPageMessageMap();

    [DllImport("026_ATL.dll")]
    internal static extern void ger();

    /// <summary>
    /// GetBNSinglePropertyString takes uint values around an sbyte* buffer; WriteSinglePropertyInt
    /// at the end of the file takes a uint and an int.
    /// </summary>
    [DllImport("026_ATL.dll")]
    internal static extern int GetBNSinglePropertyString(uint a0, sbyte* a1, uint a2);

    [DllImport("026_ATL.dll")]
    internal static extern int GetClassNameA(global::HWND__* a0, sbyte* a1, int a2);

    [DllImport("026_ATL.dll")]
    internal static extern void GetClientRect(int a0, global::tagRECT* a1);

    [DllImport("026_ATL.dll")]
    internal static extern int GetDC(int a0);

    [DllImport("026_ATL.dll")]
    internal static extern int GetDialogItem(global::CWnd* a0, int a1);

    [DllImport("026_ATL.dll")]
    internal static extern global::CRuntimeClass* GetDialogRuntimeClass();

    [DllImport("026_ATL.dll")]
    internal static extern int GetDlgItem(global::CWnd* a0, int a1);

    [DllImport("026_ATL.dll")]
    internal static extern int GetDlgItem(int a0, int a1);

    [DllImport("026_ATL.dll")]
    internal static extern HWND__* GetFocus();

    [DllImport("026_ATL.dll")]
    internal static extern int GetHandleString(global::ATL.ControlHandle* a0);

    [DllImport("026_ATL.dll")]
    internal static extern int GetKeyState(int a0);

    [DllImport("026_ATL.dll")]
    internal static extern uint GetLastError();

    [DllImport("026_ATL.dll")]
    internal static extern int GetLength(global::ControlHandle* a0);

    [DllImport("026_ATL.dll")]
    internal static extern uint GetMenuItemCount(int a0);

    [DllImport("026_ATL.dll")]
    internal static extern uint GetMenuItemID(int a0, int a1);

    /// <summary>
    /// The two GetParent overloads differ in both argument and result: an HWND__* gives back an
    /// HWND__*, and an int gives back an int.
    /// </summary>
    [DllImport("026_ATL.dll")]
    internal static extern global::HWND__* GetParent(global::HWND__* a0);

    [DllImport("026_ATL.dll")]
    internal static extern int GetParent(int a0);

    [DllImport("026_ATL.dll")]
    internal static extern global::CRuntimeClass* GetPropertyPageClass();

    [DllImport("026_ATL.dll")]
    internal static extern int GetStringData(global::ControlHandle* a0);

    [DllImport("026_ATL.dll")]
    internal static extern int GetWindow(global::HWND__* a0, uint a1);

    [DllImport("026_ATL.dll")]
    internal static extern int GetWindowLongA(global::HWND__* a0, int a1);

    [DllImport("026_ATL.dll")]
    internal static extern void GetWindowRect(int a0, global::tagRECT* a1);

    [DllImport("026_ATL.dll")]
    internal static extern global::ComponentInfo** gev(global::std.AssignStringOperand* a0, uint a1);

    [DllImport("026_ATL.dll")]
    internal static extern void gey(global::std.agm* a0);

    [DllImport("026_ATL.dll")]
    internal static extern void ghu(global::std.aft* a0);

    [DllImport("026_ATL.dll")]
    internal static extern void gig();

    [DllImport("026_ATL.dll")]
    internal static extern global::std.aft** gih(global::std.AssignStreamOperand* a0, uint a1);

    [DllImport("026_ATL.dll")]
    internal static extern int grd(global::ATL.CAtlModule* a0, uint a1, int a2, global::ATL._ATL_REGMAP_ENTRY* a3);

    [DllImport("026_ATL.dll")]
    internal static extern int gsu(global::ATL.CComCriticalSection* a0);

    [DllImport("026_ATL.dll")]
    internal static extern void gus(void* a0, uint a1, void* a2, uint a3);

    [DllImport("026_ATL.dll")]
    internal static extern global::AFX_MSGMAP* gyd();

    [DllImport("026_ATL.dll")]
    internal static extern void gyl(global::CMainFrame* a0, uint a1);

    /// <summary>
    /// hai returns bool, marshalled by default as a four-byte BOOL, so any nonzero result reads as
    /// true; HasErrorState below is marshalled the same way.
    /// </summary>
    [DllImport("026_ATL.dll")]
    internal static extern bool hai(global::CMainFrame* a0);

    [DllImport("026_ATL.dll")]
    internal static extern bool HasErrorState(global::CMwtApp* a0);

    [DllImport("026_ATL.dll")]
    internal static extern void hcx(global::CMainFrame* a0, global::SECToolBarManager* a1, bool a2);

    [DllImport("026_ATL.dll")]
    internal static extern void hda(global::CMainFrame* a0);

    [DllImport("026_ATL.dll")]
    internal static extern void hdh(global::CMainFrame* a0, global::System.Collections.Generic.List<string> a1);

    [DllImport("026_ATL.dll")]
    internal static extern void hgg(global::BarCollection* a0, int a1, int a2);

    [DllImport("026_ATL.dll")]
    internal static extern void hgi(global::BarCollection* a0, int a1, global::CAxcControlBar* a2);

    [DllImport("026_ATL.dll")]
    internal static extern int hri(global::CApplication* a0);

    [DllImport("026_ATL.dll")]
    internal static extern void hrj(global::CApplication* a0);

    [DllImport("026_ATL.dll")]
    internal static extern void ijv(global::CommandCollection* a0, int a1, int a2);

    [DllImport("026_ATL.dll")]
    internal static extern global::AFX_MSGMAP* ikg();

    [DllImport("026_ATL.dll")]
    internal static extern void ikm(global::CPlcPwdDlg* a0);

    [DllImport("026_ATL.dll")]
    internal static extern void ikr(global::CPlcPwdDlg* a0);

    [DllImport("026_ATL.dll")]
    internal static extern void imi(global::AxHostControl* a0);

    [DllImport("026_ATL.dll")]
    internal static extern int imt(global::oe* a0, global::_GUID* a1, void** a2);

    [DllImport("026_ATL.dll")]
    internal static extern void InitComHandleCollection(global::ComHandleCollection* a0);

    [DllImport("026_ATL.dll")]
    internal static extern void InitFileDialog(global::CFileDialog* a0);

    [DllImport("026_ATL.dll")]
    internal static extern void InitializeWindow(global::CWnd* a0);

    [DllImport("026_ATL.dll")]
    internal static extern void InitPropertySheet(global::CPropertySheet* a0);

    /// <summary>
    /// InterlockedDecrement takes int*, the address of a location the native side can change; the
    /// caller must keep that location pinned for the call.
    /// </summary>
    [DllImport("026_ATL.dll")]
    internal static extern int InterlockedDecrement(int* a0);

    /// <summary>
    /// The two InterlockedExchange overloads both take an int*. An int second argument returns an
    /// HDC__*, and a void* second argument returns a void*.
    /// </summary>
    [DllImport("026_ATL.dll")]
    internal static extern HDC__* InterlockedExchange(int* a0, int a1);

    [DllImport("026_ATL.dll")]
    internal static extern void* InterlockedExchange(int* a0, void* a1);

    /// <summary>
    /// InterlockedIncrement has three overloads. The int and uint forms take the value itself, so
    /// nothing in the caller can change through them, and an int argument picks the first. Only the
    /// int* form, which returns uint, passes an address.
    /// </summary>
    [DllImport("026_ATL.dll")]
    internal static extern void InterlockedIncrement(int a0);

    [DllImport("026_ATL.dll")]
    internal static extern uint InterlockedIncrement(int* a0);

    [DllImport("026_ATL.dll")]
    internal static extern void InterlockedIncrement(uint a0);

    [DllImport("026_ATL.dll")]
    internal static extern int ipr(global::IStream* a0, int a1, global::ATL.ATL_PROPMAP_ENTRY* a2, void* a3, global::IUnknown* a4);

    [DllImport("026_ATL.dll")]
    internal static extern int ipy(global::IStream* a0, global::ATL.ATL_PROPMAP_ENTRY* a1, void* a2, global::IUnknown* a3);

    [DllImport("026_ATL.dll")]
    internal static extern int iqc(global::IDispatch* a0, int a1, global::tagVARIANT* a2);

    /// <summary>
    /// The two IsChild overloads differ only in the first argument: an HWND__* or an int.
    /// </summary>
    [DllImport("026_ATL.dll")]
    internal static extern int IsChild(global::HWND__* a0, global::HWND__* a1);

    [DllImport("026_ATL.dll")]
    internal static extern int IsChild(int a0, global::HWND__* a1);

    /// <summary>
    /// IsHandleReady returns bool, marshalled by default as a four-byte BOOL.
    /// </summary>
    [DllImport("026_ATL.dll")]
    internal static extern bool IsHandleReady(int a0);

    [DllImport("026_ATL.dll")]
    internal static extern int IsIconic(int a0);

    [DllImport("026_ATL.dll")]
    internal static extern int IsWindow(global::HWND__* a0);

    [DllImport("026_ATL.dll")]
    internal static extern int IsWindowVisible(global::CWnd* a0);

    [DllImport("026_ATL.dll")]
    internal static extern int IsWindowVisible(int a0);

    [DllImport("026_ATL.dll")]
    internal static extern int IsZoomed(global::HWND__* a0);

    [DllImport("026_ATL.dll")]
    internal static extern void itn(global::ATL.UiHandlerSlot* a0, global::IDocHostUIHandlerDispatch* a1);

    [DllImport("026_ATL.dll")]
    internal static extern int itq(global::ATL.WindowImpl* a0, global::HWND__* a1);

    [DllImport("026_ATL.dll")]
    internal static extern int ivj(global::ATL.CAxHostWindow* a0, global::IUnknown* a1, bool a2, int a3);

    [DllImport("026_ATL.dll")]
    internal static extern void* ivv(global::ATL.WindowImpl* a0, int a1);

    [DllImport("026_ATL.dll")]
    internal static extern void ivw(global::ATL.CAxHostWindow* a0);

    [DllImport("026_ATL.dll")]
    internal static extern void ixx(global::ATL.WindowImpl* a0);

    /// <summary>
    /// The two jgb overloads, like the two jis overloads below, differ only in whether the pointer
    /// type is the ATL-qualified one or the global one.
    /// </summary>
    [DllImport("026_ATL.dll")]
    internal static extern void jgb(global::ATL.DispatchSlot* a0, global::IDispatch* a1);

    [DllImport("026_ATL.dll")]
    internal static extern void jgb(global::DispatchSlot* a0, global::IDispatch* a1);

    [DllImport("026_ATL.dll")]
    internal static extern void jhk(global::CAxHostWindow* a0);

    [DllImport("026_ATL.dll")]
    internal static extern void jis(global::ATL.CAxHostWindow* a0);

    [DllImport("026_ATL.dll")]
    internal static extern void jis(global::CAxHostWindow* a0);

    [DllImport("026_ATL.dll")]
    internal static extern void jjp(global::kh* a0, global::IOleInPlaceActiveObject* a1);

    [DllImport("026_ATL.dll")]
    internal static extern int jka(void* a0, global::_GUID* a1, void** a2, uint a3);

    [DllImport("026_ATL.dll")]
    internal static extern global::AFX_MSGMAP* jlr();

    [DllImport("026_ATL.dll")]
    internal static extern void jlx(global::CContainerFrame* a0);

    [DllImport("026_ATL.dll")]
    internal static extern global::CWRAgentSvc* jok(global::CWRAgentSvc* a0);

    /// <summary>
    /// The two jom overloads share one export; a CWRAgentSvc* argument picks the first and an int
    /// picks the second.
    /// </summary>
    [DllImport("026_ATL.dll")]
    internal static extern void jom(global::CWRAgentSvc* a0);

    [DllImport("026_ATL.dll")]
    internal static extern void jom(int a0);

    [DllImport("026_ATL.dll")]
    internal static extern global::AFX_MSGMAP* jop();

    [DllImport("026_ATL.dll")]
    internal static extern int joq(global::CWRAgentSvc* a0, uint a1, global::SECCustomToolBar* a2);

    [DllImport("026_ATL.dll")]
    internal static extern global::CWRCustomToolBar* jpa(global::CWRCustomToolBar* a0);

    [DllImport("026_ATL.dll")]
    internal static extern global::AFX_MSGMAP* jpe();

    [DllImport("026_ATL.dll")]
    internal static extern uint* jrp(global::auc* a0, uint a1);

    [DllImport("026_ATL.dll")]
    internal static extern global::AFX_MSGMAP* jsh();

    [DllImport("026_ATL.dll")]
    internal static extern void jtv(global::CElvazoPlcPwdMan* a0);

    [DllImport("026_ATL.dll")]
    internal static extern void jxm(global::CDialog* a0);

    [DllImport("026_ATL.dll")]
    internal static extern void jzb(global::CWnd* a0);

    [DllImport("026_ATL.dll")]
    internal static extern void jzq(global::std.ListStorage* a0);

    [DllImport("026_ATL.dll")]
    internal static extern void jzt(global::CPtrArray* a0, int a1, void* a2);

    [DllImport("026_ATL.dll")]
    internal static extern void jzx(global::CWnd* a0, int a1);

    [DllImport("026_ATL.dll")]
    internal static extern void jzz(global::CWnd* a0, int a1);

    [DllImport("026_ATL.dll")]
    internal static extern int kad(global::CObject* a0, global::CRuntimeClass* a1);

    [DllImport("026_ATL.dll")]
    internal static extern int kbo(global::CDialog* a0);

    [DllImport("026_ATL.dll")]
    internal static extern void kbp(global::CUtlFactory* a0);

    [DllImport("026_ATL.dll")]
    internal static extern void kbq(global::PrjInit* a0);

    [DllImport("026_ATL.dll")]
    internal static extern void kbr(global::FmInit* a0);

    [DllImport("026_ATL.dll")]
    internal static extern void kbs(global::ThrInit* a0);

    [DllImport("026_ATL.dll")]
    internal static extern void kbt(global::PouInit* a0);

    [DllImport("026_ATL.dll")]
    internal static extern void kbu(global::CZipInit* a0);

    [DllImport("026_ATL.dll")]
    internal static extern void kdh(global::CPtrArray* a0);

    [DllImport("026_ATL.dll")]
    internal static extern void kdj(global::COleMessageFilter* a0);

    [DllImport("026_ATL.dll")]
    internal static extern global::CRuntimeClass* kdp();

    [DllImport("026_ATL.dll")]
    internal static extern void kdx(global::SECCustomToolBar* a0, int a1, int a2);

    [DllImport("026_ATL.dll")]
    internal static extern uint kdy(global::SECCustomToolBar* a0, uint a1);

    [DllImport("026_ATL.dll")]
    internal static extern global::CRuntimeClass* kdz();

    [DllImport("026_ATL.dll")]
    internal static extern void kea(global::CExtendContextMenu* a0, int a1, uint a2, uint a3);

    [DllImport("026_ATL.dll")]
    internal static extern void keg(global::SECCommandList* a0);

    [DllImport("026_ATL.dll")]
    internal static extern void kei(global::SECCustomStatusBar* a0, int a1);

    [DllImport("026_ATL.dll")]
    internal static extern int kej(global::SECMDIFrameWnd* a0, global::tagMSG* a1);

    [DllImport("026_ATL.dll")]
    internal static extern int kek(global::SECMDIFrameWnd* a0, uint a1, int a2);

    [DllImport("026_ATL.dll")]
    internal static extern global::CRuntimeClass* keo();

    [DllImport("026_ATL.dll")]
    internal static extern uint ket(global::CArchive* a0, void* a1, uint a2);

    [DllImport("026_ATL.dll")]
    internal static extern void keu(global::CArchive* a0, void* a1, uint a2);

    [DllImport("026_ATL.dll")]
    internal static extern uint kev(global::CArchive* a0);

    [DllImport("026_ATL.dll")]
    internal static extern void kew(global::CArchive* a0, uint a1);

    [DllImport("026_ATL.dll")]
    internal static extern int KillTimer(int a0, uint a1);

    /// <summary>
    /// The two kkl overloads share one export; a uint argument picks the first, and any pointer,
    /// which converts implicitly to void*, picks the second.
    /// </summary>
    [DllImport("026_ATL.dll")]
    internal static extern void kkl(uint a0);

    [DllImport("026_ATL.dll")]
    internal static extern void kkl(void* a0);

    [DllImport("026_ATL.dll")]
    internal static extern void kkm(global::CMwtControlBar* a0, global::CWnd* a1, global::CPoint a2);

    [DllImport("026_ATL.dll")]
    internal static extern int kkn(global::CControlBar* a0, global::tagMSG* a1);

    [DllImport("026_ATL.dll")]
    internal static extern int kko(global::CWnd* a0, global::tagMSG* a1);

    [DllImport("026_ATL.dll")]
    internal static extern void kkq(global::SECControlBar* a0);

    [DllImport("026_ATL.dll")]
    internal static extern int kkr(global::CControlBar* a0, global::tagCREATESTRUCTA* a1);

    [DllImport("026_ATL.dll")]
    internal static extern void kku(global::CMwtControlBar* a0, int a1);

    [DllImport("026_ATL.dll")]
    internal static extern global::CRuntimeClass* kkv();

    [DllImport("026_ATL.dll")]
    internal static extern byte* kkx(global::SECCustomToolBar* a0, int a1);

    [DllImport("026_ATL.dll")]
    internal static extern int kla(int a0);

    [DllImport("026_ATL.dll")]
    internal static extern int klb(int a0);

    [DllImport("026_ATL.dll")]
    internal static extern void klf(int a0);

    [DllImport("026_ATL.dll")]
    internal static extern void LeaveCriticalSection(global::_RTL_CRITICAL_SECTION* a0);

    [DllImport("026_ATL.dll")]
    internal static extern global::HICON__* LoadIconA(int a0, ushort a1);

    /// <summary>
    /// lstrlenA takes 8-bit sbyte* while lstrlenW takes 16-bit char*; a C# string pinned with fixed
    /// (char* p = s) gives the char* form.
    /// </summary>
    [DllImport("026_ATL.dll")]
    internal static extern int lstrlenA(sbyte* a0);

    [DllImport("026_ATL.dll")]
    internal static extern int lstrlenW(char* a0);

    /// <summary>
    /// memcpy_s and memmove_s take their sizes as uint, so no size above 4294967295 can be
    /// expressed through these declarations.
    /// </summary>
    [DllImport("026_ATL.dll")]
    internal static extern int memcpy_s(void* a0, uint a1, void* a2, uint a3);

    [DllImport("026_ATL.dll")]
    internal static extern int memmove_s(void* a0, uint a1, void* a2, uint a3);

    [DllImport("026_ATL.dll")]
    internal static extern int MessageBoxA(global::HWND__* a0, sbyte* a1, sbyte* a2, uint a3);

    [DllImport("026_ATL.dll")]
    internal static extern void MoveWindow(global::CWnd* a0, int a1, int a2, int a3, int a4, int a5);

    [DllImport("026_ATL.dll")]
    internal static extern int MoveWindow(global::HWND__* a0, int a1, int a2, int a3, int a4, int a5);

    [DllImport("026_ATL.dll")]
    internal static extern int MultiByteToWideChar(uint a0, int a1, sbyte* a2, int a3, int a4, int a5);

    /// <summary>
    /// The @ prefix lets the C# keyword new serve as the method name; the export looked up is new,
    /// and its result type CWRAgentSvc* resolves in the global namespace.
    /// </summary>
    [DllImport("026_ATL.dll")]
    internal static extern CWRAgentSvc* @new(uint a0);

    [DllImport("026_ATL.dll")]
    internal static extern void NotifyFailure(int a0);

    [DllImport("026_ATL.dll")]
    internal static extern void NotifySuccess(int a0);

    [DllImport("026_ATL.dll")]
    internal static extern void OnEasySimStopped(global::CElvazoApp* a0, object a1, global::System.EventArgs a2);

    [DllImport("026_ATL.dll")]
    internal static extern global::AFX_MSGMAP* OpenPrjDlgMessageMap();

    [DllImport("026_ATL.dll")]
    internal static extern int OpenProject(global::CMainFrame* a0, int a1, sbyte* a2);

    [DllImport("026_ATL.dll")]
    internal static extern int PostMessageA(int a0, uint a1, uint a2, int a3);

    [DllImport("026_ATL.dll")]
    internal static extern void PostThreadMessageA(uint a0, uint a1, uint a2, int a3);

    [DllImport("026_ATL.dll")]
    internal static extern global::AFX_MSGMAP* PrjBaseDialogMessageMap();

    [DllImport("026_ATL.dll")]
    internal static extern int PropertyPageApply(global::CPropertyPage* a0);

    [DllImport("026_ATL.dll")]
    internal static extern int PropertyPageOnKillActive(global::CPropertyPage* a0);

    [DllImport("026_ATL.dll")]
    internal static extern int PropertyPagePreTranslate(global::CPropertyPage* a0, global::tagMSG* a1);

    /// <summary>
    /// A byte* argument matches the first ReadArchive overload exactly. Any other pointer converts
    /// implicitly to void* and picks the second, so an int* argument, for example, goes through the
    /// void* form.
    /// </summary>
    [DllImport("026_ATL.dll")]
    internal static extern uint ReadArchive(global::CArchive* a0, byte* a1, uint a2);

    [DllImport("026_ATL.dll")]
    internal static extern uint ReadArchive(global::CArchive* a0, void* a1, uint a2);

    /// <summary>
    /// The two ReadBytes overloads, like WriteBytes further down, take either an eLearning** or an
    /// int*, together with a uint.
    /// </summary>
    [DllImport("026_ATL.dll")]
    internal static extern uint ReadBytes(global::CArchive* a0, global::eLearning** a1, uint a2);

    [DllImport("026_ATL.dll")]
    internal static extern uint ReadBytes(global::CArchive* a0, int* a1, uint a2);

    [DllImport("026_ATL.dll")]
    internal static extern uint ReadCount(global::CArchive* a0);

    [DllImport("026_ATL.dll")]
    internal static extern void RedrawWindow(uint a0, void* a1, void* a2, uint a3);

    [DllImport("026_ATL.dll")]
    internal static extern void RefreshShortcutList(global::MwtShortcutDlg* a0);

    [DllImport("026_ATL.dll")]
    internal static extern global::AFX_MSGMAP* RegisterMessageMap();

    [DllImport("026_ATL.dll")]
    internal static extern void ReleaseCollectionItem(global::CollectionItem* a0);

    [DllImport("026_ATL.dll")]
    internal static extern int ReleaseDC(int a0, int a1);

    [DllImport("026_ATL.dll")]
    internal static extern void ReleaseHandle(uint a0);

    [DllImport("026_ATL.dll")]
    internal static extern void ReloadItems(global::CELearningDialog* a0);

    [DllImport("026_ATL.dll")]
    internal static extern void RemoveAllPointers(global::CPtrArray* a0);

    [DllImport("026_ATL.dll")]
    internal static extern void ResetAppFlagCore(global::CMwtApp* a0);

    [DllImport("026_ATL.dll")]
    internal static extern bool RunHandle(int a0);

    [DllImport("026_ATL.dll")]
    internal static extern global::AFX_MSGMAP* SavePrjDlgMessageMap();

    /// <summary>
    /// SendMessageA has five overloads, all bound to one export. With an HWND__* first argument, a
    /// literal 5 as the second argument picks the int form here over the uint form below, while a
    /// uint variable picks the uint form; an int first argument selects among the last three.
    /// </summary>
    [DllImport("026_ATL.dll")]
    internal static extern int SendMessageA(global::HWND__* a0, int a1, uint a2, int a3);

    [DllImport("026_ATL.dll")]
    internal static extern int SendMessageA(global::HWND__* a0, uint a1, uint a2, int a3);

    [DllImport("026_ATL.dll")]
    internal static extern global::HBITMAP__* SendMessageA(int a0, int a1, int a2, global::HBITMAP__* a3);

    [DllImport("026_ATL.dll")]
    internal static extern int SendMessageA(int a0, int a1, uint a2, sbyte* a3);

    [DllImport("026_ATL.dll")]
    internal static extern int SendMessageA(int a0, uint a1, uint a2, int a3);

    [DllImport("026_ATL.dll")]
    internal static extern void SerializeElementData(global::CArchive* a0, global::ATL.CollectionItem* a1, int a2);

    [DllImport("026_ATL.dll")]
    internal static extern void SetAppFlag(global::CMwtApp* a0, bool a1);

    /// <summary>
    /// The four SetAtGrow overloads are chosen by the container pointer type in the first argument:
    /// CPtrArray, CStringArray, IntArray or ObjectArray.
    /// </summary>
    [DllImport("026_ATL.dll")]
    internal static extern void SetAtGrow(global::CPtrArray* a0, int a1, void* a2);

    [DllImport("026_ATL.dll")]
    internal static extern void SetAtGrow(global::CStringArray* a0, int a1, global::CollectionItem* a2);

    [DllImport("026_ATL.dll")]
    internal static extern void SetAtGrow(global::IntArray* a0, int a1, int a2);

    [DllImport("026_ATL.dll")]
    internal static extern void SetAtGrow(global::ObjectArray* a0, int a1, global::eLearning* a2);

    [DllImport("026_ATL.dll")]
    internal static extern void SetElementCount(global::ElementArray* a0, int a1, int a2);

    /// <summary>
    /// One SetFocus overload takes and returns HWND__*; the other takes an int and returns nothing.
    /// </summary>
    [DllImport("026_ATL.dll")]
    internal static extern global::HWND__* SetFocus(global::HWND__* a0);

    [DllImport("026_ATL.dll")]
    internal static extern void SetFocus(int a0);

    [DllImport("026_ATL.dll")]
    internal static extern int SetForegroundWindow(int a0);

    [DllImport("026_ATL.dll")]
    internal static extern void SetPageModified(global::CPropertyPage* a0, int a1);

    [DllImport("026_ATL.dll")]
    internal static extern void SetPointerAtGrow(global::CPtrArray* a0, int a1, void* a2);

    /// <summary>
    /// The two SetSize overloads take an IntArray* or an ObjectArray* with the same two int
    /// arguments.
    /// </summary>
    [DllImport("026_ATL.dll")]
    internal static extern void SetSize(global::IntArray* a0, int a1, int a2);

    [DllImport("026_ATL.dll")]
    internal static extern void SetSize(global::ObjectArray* a0, int a1, int a2);

    [DllImport("026_ATL.dll")]
    internal static extern int SetWindowLongA(global::HWND__* a0, int a1, int a2);

    [DllImport("026_ATL.dll")]
    internal static extern global::AFX_MSGMAP* ShortcutDlgMessageMap();

    [DllImport("026_ATL.dll")]
    internal static extern void ShowSelectedItem(global::CELearningDialog* a0);

    [DllImport("026_ATL.dll")]
    internal static extern int ShowWindowMessageBox(global::CWnd* a0, sbyte* a1, sbyte* a2, uint a3);

    [DllImport("026_ATL.dll")]
    internal static extern global::AFX_MSGMAP* ShutDownDlgMessageMap();

    [DllImport("026_ATL.dll")]
    internal static extern void StopHandle(int a0);

    [DllImport("026_ATL.dll")]
    internal static extern void ResetHandle(int a0);

    /// <summary>
    /// SysAllocString and SysAllocStringLen return char*, pointers to 16-bit units that the runtime
    /// leaves as raw addresses.
    /// </summary>
    [DllImport("026_ATL.dll")]
    internal static extern char* SysAllocString(char* a0);

    [DllImport("026_ATL.dll")]
    internal static extern char* SysAllocStringLen(void* a0, uint a1);

    [DllImport("026_ATL.dll")]
    internal static extern void SysFreeString(int a0);

    [DllImport("026_ATL.dll")]
    internal static extern int SysStringByteLen(char* a0);

    /// <summary>
    /// The two SysStringLen overloads swap types: an int argument returns uint, and a uint argument
    /// returns int.
    /// </summary>
    [DllImport("026_ATL.dll")]
    internal static extern uint SysStringLen(int a0);

    [DllImport("026_ATL.dll")]
    internal static extern int SysStringLen(uint a0);

    [DllImport("026_ATL.dll")]
    internal static extern void ThrowComError(int a0);

    [DllImport("026_ATL.dll")]
    internal static extern void ToggleAppFlag(global::CElvazoApp* a0, bool a1);

    [DllImport("026_ATL.dll")]
    internal static extern int ToolBarSheetCommand(global::SECToolBarSheet* a0, uint a1, int a2);

    [DllImport("026_ATL.dll")]
    internal static extern void ToolBarSheetOnActivate(global::SECToolBarSheet* a0, uint a1, global::CWnd* a2, int a3);

    [DllImport("026_ATL.dll")]
    internal static extern void UpdateBitmapInfo(global::ATL.CImage* a0, global::ATL.CImage.DIBOrientation a1);

    [DllImport("026_ATL.dll")]
    internal static extern void UpdateControlBarAutoHide(global::SECControlBar* a0);

    [DllImport("026_ATL.dll")]
    internal static extern void UpdateData(global::CWnd* a0, int a1);

    [DllImport("026_ATL.dll")]
    internal static extern void UpdateWindowData(global::CWnd* a0, int a1);

    [DllImport("026_ATL.dll")]
    internal static extern void UtlHelpRequest(int a0, int a1);

    /// <summary>
    /// The Variant imports all pass tagVARIANT* addresses; VariantChangeType and VariantCopy take
    /// two of them.
    /// </summary>
    [DllImport("026_ATL.dll")]
    internal static extern int VariantChangeType(global::tagVARIANT* a0, global::tagVARIANT* a1, int a2, ushort a3);

    [DllImport("026_ATL.dll")]
    internal static extern int VariantClear(global::tagVARIANT* a0);

    [DllImport("026_ATL.dll")]
    internal static extern int VariantCopy(global::tagVARIANT* a0, global::tagVARIANT* a1);

    [DllImport("026_ATL.dll")]
    internal static extern void VariantInit(global::tagVARIANT* a0);

    /// <summary>
    /// The handles are passed as void**, the address of an array of pointers, and the void return
    /// leaves no result for the caller to read.
    /// </summary>
    [DllImport("026_ATL.dll")]
    internal static extern void WaitForMultipleObjects(uint a0, void** a1, int a2, uint a3);

    [DllImport("026_ATL.dll")]
    internal static extern int WideCharToMultiByte(uint a0, uint a1, char* a2, int a3, int a4, int a5, int a6, int a7);

    /// <summary>
    /// The two WindowFromHandle overloads both return CWnd*, taking either an HWND__* or an int.
    /// </summary>
    [DllImport("026_ATL.dll")]
    internal static extern global::CWnd* WindowFromHandle(global::HWND__* a0);

    [DllImport("026_ATL.dll")]
    internal static extern global::CWnd* WindowFromHandle(int a0);

    [DllImport("026_ATL.dll")]
    internal static extern void WriteArchive(global::CArchive* a0, byte* a1, uint a2);

    [DllImport("026_ATL.dll")]
    internal static extern void WriteBytes(global::CArchive* a0, global::eLearning** a1, uint a2);

    [DllImport("026_ATL.dll")]
    internal static extern void WriteBytes(global::CArchive* a0, int* a1, uint a2);

    [DllImport("026_ATL.dll")]
    internal static extern void WriteCount(global::CArchive* a0, uint a1);

    /// <summary>
    /// The final import, like the rest, resolves its export by its own name when it is first
    /// called.
    /// </summary>
    [DllImport("026_ATL.dll")]
    internal static extern void WriteSinglePropertyInt(uint a0, int a1);

}
