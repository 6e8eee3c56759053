// Native functions of this C++/CLI part that no file declares; they run only inside the Windows host.
using System.Runtime.InteropServices;

internal unsafe partial class Module1
{
    /// <summary>
    /// Static counter with no initializer, so it reads 0 until some code assigns it. As a uint it
    /// holds no negative value, and unchecked arithmetic wraps past 4294967295 back to 0.
    /// </summary>
    internal static uint __exit_list_size_app_domain;

    /// <summary>
    /// Holds a reason code as a uint and starts at 0. Its type matches the uint reason argument
    /// that InternalDllMain and RawDllMain take, so it can be passed to either with no cast.
    /// </summary>
    internal static uint __native_dllmain_reason;

    /// <summary>
    /// Starts at the default value of its type. Code that compares it with a named startup state
    /// sees that default until something writes the field.
    /// </summary>
    internal static global::__enative_startup_state __native_startup_state;

    /// <summary>
    /// Another uint reason code that starts at 0. It is separate from the dllmain reason above, so
    /// writing one does not change the other.
    /// </summary>
    internal static uint __native_vcclrit_reason;

    /// <summary>
    /// Points at a slot that holds function pointers taking no arguments and returning nothing. It
    /// starts null, so it must be set before anything dereferences it or moves it forward.
    /// </summary>
    internal static delegate*<void>* __onexitbegin_app_domain;

    /// <summary>
    /// Same type as the field above. If both point into one array of slots, then (end - begin) is a
    /// count of slots rather than bytes; for example, 3 slots apart gives 3.
    /// </summary>
    internal static delegate*<void>* __onexitend_app_domain;

    /// <summary>
    /// Static int that starts at 0. As a static field it is shared by all code that uses this
    /// class, and nothing shown orders reads and writes between threads.
    /// </summary>
    internal static int age;

    internal static int cxr;

    /// <summary>
    /// This field and cxz, cye and cyh share the CoreRuntime.Progress.State type. Each of the four
    /// starts at that type's default value and changes only when assigned.
    /// </summary>
    internal static global::CoreRuntime.Progress.State cxu;

    /// <summary>
    /// This bool and cyj, cyl and cyp start false. A check against one of them takes the false
    /// branch until code sets it.
    /// </summary>
    internal static bool cxw;

    internal static global::CoreRuntime.Progress.State cxz;

    internal static int cyb;

    internal static global::CoreRuntime.Progress.State cye;

    internal static global::CoreRuntime.Progress.State cyh;

    internal static bool cyj;

    internal static bool cyl;

    internal static int cym;

    internal static bool cyp;

    /// <summary>
    /// Unsigned counterpart to the int fields nearby. It starts at 0 and cannot go below 0 without
    /// wrapping to 4294967295.
    /// </summary>
    internal static uint cyv;

    /// <summary>
    /// Same type as the two app-domain exit-list fields. It starts null, and, like them, it must be
    /// assigned before it is dereferenced.
    /// </summary>
    internal static delegate*<void>* cyw;

    internal static delegate*<void>* cyx;

    /// <summary>
    /// Untyped pointer that starts null. Any read through it first needs a cast to a concrete
    /// pointer type, because C# does not allow dereferencing a void pointer.
    /// </summary>
    internal static void* cyy;

    internal static int cyz;

    /// <summary>
    /// An int field despite its verb-like name. Reading it runs no code and yields 0 until it is
    /// assigned.
    /// </summary>
    internal static int GetControlMessage;

    /// <summary>
    /// None of the declarations sets EntryPoint, so each one binds by its own method name to an
    /// export of BusNavHwEdit.dll. The library is loaded on the first call to any of them. A
    /// missing library or export shows up only then, as DllNotFoundException or
    /// EntryPointNotFoundException.
    /// </summary>
    [DllImport("BusNavHwEdit.dll")]
    internal static extern void _app_exit_callback();

    /// <summary>
    /// Takes a function pointer of the same delegate*&lt;void&gt; shape as the slots that the
    /// exit-list pointer fields point to, so a method passed here has the signature of a slot
    /// entry.
    /// </summary>
    [DllImport("BusNavHwEdit.dll")]
    internal static extern void _atexit_m(delegate*<void> a0);

    [DllImport("BusNavHwEdit.dll")]
    internal static extern void _cexit();

    /// <summary>
    /// An int status with its top bit set, such as 0x80004005, is negative in C#. Writing it as a
    /// literal argument needs unchecked((int)0x80004005).
    /// </summary>
    [DllImport("BusNavHwEdit.dll")]
    internal static extern void _com_issue_error(int a0);

    /// <summary>
    /// The return type matches the exit-list pointer fields exactly, so the result can be stored in
    /// one of them without a cast.
    /// </summary>
    [DllImport("BusNavHwEdit.dll")]
    internal static extern delegate*<void>* _encode_pointer(void* a0);

    [DllImport("BusNavHwEdit.dll")]
    internal static extern void _exit_callback();

    [DllImport("BusNavHwEdit.dll")]
    internal static extern void _invalid_parameter_noinfo();

    /// <summary>
    /// Here char* means 16-bit UTF-16 units, unlike the 8-bit sbyte* used by the A-suffixed calls.
    /// The returned buffer must therefore be read two bytes per character.
    /// </summary>
    [DllImport("BusNavHwEdit.dll")]
    internal static extern char* _recalloc(char* a0, uint a1, uint a2);

    /// <summary>
    /// Takes 8-bit sbyte* input with an int length and gives back 16-bit char* output, so the width
    /// of the result differs from the width of its source.
    /// </summary>
    [DllImport("BusNavHwEdit.dll")]
    internal static extern char* A2WBSTR(sbyte* a0, int a1);

    /// <summary>
    /// The uint* argument lets the native side write a value back. The caller declares a local such
    /// as uint v and passes &amp;v, then reads v after the call.
    /// </summary>
    [DllImport("BusNavHwEdit.dll")]
    internal static extern int AddAdviseSink(global::ATL.CComControlBase* a0, global::IAdviseSink* a1, uint* a2);

    [DllImport("BusNavHwEdit.dll")]
    internal static extern HINSTANCE__* AfxGetInstanceHandleHelper();

    /// <summary>
    /// Returns int rather than bool, so callers test the result against 0. Any nonzero value counts
    /// as true.
    /// </summary>
    [DllImport("BusNavHwEdit.dll")]
    internal static extern int AfxIsModuleDll();

    [DllImport("BusNavHwEdit.dll")]
    internal static extern void AfxThrowInvalidArgException();

    [DllImport("BusNavHwEdit.dll")]
    internal static extern void AfxThrowMemoryException();

    /// <summary>
    /// The size arguments in these allocation helpers are uint, which caps one request at
    /// 4294967295. That is narrower than the nint used by malloc in a 64-bit process.
    /// </summary>
    [DllImport("BusNavHwEdit.dll")]
    internal static extern int* AllocateArrayMemory(uint a0);

    [DllImport("BusNavHwEdit.dll")]
    internal static extern void* AllocateAuxContainer(uint a0, uint a1);

    [DllImport("BusNavHwEdit.dll")]
    internal static extern uint AllocateDequePositions(uint a0, uint a1);

    /// <summary>
    /// This overload and the next both bind to the single export AllocateListPositions. The
    /// overload chosen only changes how C# passes a1 and reads the result bits.
    /// </summary>
    [DllImport("BusNavHwEdit.dll")]
    internal static extern stdext.ListHashTable._List_position* AllocateListPositions(uint a0, int a1);

    [DllImport("BusNavHwEdit.dll")]
    internal static extern uint AllocateListPositions(uint a0, uint a1);

    [DllImport("BusNavHwEdit.dll")]
    internal static extern uint* AllocateMemory(uint a0);

    [DllImport("BusNavHwEdit.dll")]
    internal static extern global::std._Aux_cont* AllocateObject(uint a0, void* a1);

    [DllImport("BusNavHwEdit.dll")]
    internal static extern global::NodeList._List_position* AllocatePositions(uint a0, void* a1);

    [DllImport("BusNavHwEdit.dll")]
    internal static extern void* AllocateRaw(int a0, int a1);

    [DllImport("BusNavHwEdit.dll")]
    internal static extern stdext.VectorHashTable._List_position* AllocateVectorPositions(uint a0, int a1);

    /// <summary>
    /// ArchiveRead and ArchiveWrite take the same argument shape. For a read, the buffer that a1
    /// points to must already be large enough for whatever the native side writes into it.
    /// </summary>
    [DllImport("BusNavHwEdit.dll")]
    internal static extern void ArchiveRead(global::CArchive* a0, uint* a1, uint a2);

    [DllImport("BusNavHwEdit.dll")]
    internal static extern void ArchiveWrite(global::CArchive* a0, uint* a1, uint a2);

    /// <summary>
    /// The first argument is the address of the IUnknown* slot to update, not the slot's value. The
    /// caller therefore passes &amp;field, and the new pointer goes in a1.
    /// </summary>
    [DllImport("BusNavHwEdit.dll")]
    internal static extern global::IUnknown* AssignInterface(global::IUnknown** a0, global::IUnknown* a1);

    [DllImport("BusNavHwEdit.dll")]
    internal static extern void AssignString(global::ATL.CopyableHandle* a0, global::ATL.CopyableHandle* a1);

    [DllImport("BusNavHwEdit.dll")]
    internal static extern int AttachDC(global::CDC* a0, global::HDC__* a1);

    [DllImport("BusNavHwEdit.dll")]
    internal static extern int AttachGdiObject(global::CGdiObject* a0, void* a1);

    /// <summary>
    /// The parameters follow the Win32 BitBlt order: destination DC, x, y, width, height, source
    /// DC, source x, source y, then a uint raster operation.
    /// </summary>
    [DllImport("BusNavHwEdit.dll")]
    internal static extern int BitBlt(global::HDC__* a0, int a1, int a2, int a3, int a4, global::HDC__* a5, int a6, int a7, uint a8);

    /// <summary>
    /// The data pointer is untyped, so a buffer of any element type can be passed after a cast.
    /// Both size-like arguments are uint.
    /// </summary>
    [DllImport("BusNavHwEdit.dll")]
    internal static extern uint calculateCrc(void* a0, uint a1, uint a2);

    /// <summary>
    /// Returns char*, a pointer to 16-bit units. With a count of 10 and an element size of 2, the
    /// block holds 20 bytes, which is 10 such units.
    /// </summary>
    [DllImport("BusNavHwEdit.dll")]
    internal static extern char* calloc(uint a0, uint a1);

    [DllImport("BusNavHwEdit.dll")]
    internal static extern int CallWindowProcA(int a0, int a1, uint a2, uint a3, int a4);

    /// <summary>
    /// Works on 8-bit sbyte* text and returns a pointer into that same buffer. Stepping through a
    /// string means feeding each result back in until it reaches the terminating 0.
    /// </summary>
    [DllImport("BusNavHwEdit.dll")]
    internal static extern sbyte* CharNextA(sbyte* a0);

    /// <summary>
    /// A bool return uses default marshalling as a 4-byte Win32 BOOL. Any nonzero value from native
    /// code arrives as true.
    /// </summary>
    [DllImport("BusNavHwEdit.dll")]
    internal static extern bool CheckActiveSite(global::ATL.ControlContainer* a0, global::IUnknown* a1);

    [DllImport("BusNavHwEdit.dll")]
    internal static extern void ClearListBase(global::std.ListBase* a0);

    [DllImport("BusNavHwEdit.dll")]
    internal static extern void ClearListEntries(global::ListHeader* a0);

    [DllImport("BusNavHwEdit.dll")]
    internal static extern void ClearListNodes(global::std.VectorEntries* a0);

    [DllImport("BusNavHwEdit.dll")]
    internal static extern void ClearMapEntries(global::MapHeader* a0);

    [DllImport("BusNavHwEdit.dll")]
    internal static extern void ClearSetBase(global::std.SetBase* a0);

    /// <summary>
    /// Declared void, so no success or failure result reaches the caller, and a closed handle
    /// cannot be told apart from a failed close here.
    /// </summary>
    [DllImport("BusNavHwEdit.dll")]
    internal static extern void CloseHandle(void* a0);

    [DllImport("BusNavHwEdit.dll")]
    internal static extern int CloseOleObject(global::ATL.CComControlBase* a0, uint a1);

    [DllImport("BusNavHwEdit.dll")]
    internal static extern int ComputePropertyIndex(global::CPropertyHandler* a0);

    [DllImport("BusNavHwEdit.dll")]
    internal static extern global::stdext.ListHashTable._List_position* CopyListPositions(global::stdext.ListHashTable._List_position* a0, global::stdext.ListHashTable._List_position* a1, global::stdext.ListHashTable._List_position* a2, global::std.StringViewBase* a3);

    [DllImport("BusNavHwEdit.dll")]
    internal static extern void CopyRect(global::tagRECT* a0, global::tagRECT* a1);

    [DllImport("BusNavHwEdit.dll")]
    internal static extern void CopyString(global::ATL.CopyableHandle* a0, global::ATL.CopyableHandle* a1);

    [DllImport("BusNavHwEdit.dll")]
    internal static extern int CopyUnknown(global::IUnknown** a0, int a1);

    [DllImport("BusNavHwEdit.dll")]
    internal static extern global::stdext.VectorHashTable._List_position* CopyVectorPositions(global::stdext.VectorHashTable._List_position* a0, global::stdext.VectorHashTable._List_position* a1, global::stdext.VectorHashTable._List_position* a2, global::std.ValueHolderBase* a3);

    /// <summary>
    /// Memory handed out here is released through CoTaskMemFree, the next declaration. Mixing it
    /// with free or delete from this list pairs allocators that were not designed to match.
    /// </summary>
    [DllImport("BusNavHwEdit.dll")]
    internal static extern char* CoTaskMemAlloc(uint a0);

    [DllImport("BusNavHwEdit.dll")]
    internal static extern void CoTaskMemFree(void* a0);

    [DllImport("BusNavHwEdit.dll")]
    internal static extern void CreateChildWindow(global::ATL.ControlHandle* a0, global::HWND__* a1, int a2);

    [DllImport("BusNavHwEdit.dll")]
    internal static extern void* CreateCompatibleBitmap(global::HDC__* a0, int a1, int a2);

    [DllImport("BusNavHwEdit.dll")]
    internal static extern HDC__* CreateCompatibleDC(void* a0);

    [DllImport("BusNavHwEdit.dll")]
    internal static extern global::HWND__* CreateControlWindow(global::CBusNavHwEditCtrl* a0, global::HWND__* a1, global::tagRECT* a2, int a3);

    /// <summary>
    /// The path is 8-bit sbyte*, so a C# string must first become a 0-terminated byte array pinned
    /// with fixed. The remaining arguments follow the Win32 CreateFileA order: access, share mode,
    /// security attributes, creation disposition, flags, template.
    /// </summary>
    [DllImport("BusNavHwEdit.dll")]
    internal static extern void* CreateFileA(sbyte* a0, uint a1, uint a2, void* a3, uint a4, uint a5, void* a6);

    [DllImport("BusNavHwEdit.dll")]
    internal static extern int CreateImageEx(global::ATL.CImage* a0, int a1, int a2, int a3, uint a4, void* a5, uint a6);

    [DllImport("BusNavHwEdit.dll")]
    internal static extern void* CreateRectRgn(int a0, int a1, int a2, int a3);

    /// <summary>
    /// The uint colour uses the Win32 COLORREF layout 0x00BBGGRR, so red sits in the low byte. For
    /// example, 0x0000FF00 is pure green, and GetPixel returns values in the same layout.
    /// </summary>
    [DllImport("BusNavHwEdit.dll")]
    internal static extern void* CreateSolidBrush(uint a0);

    /// <summary>
    /// Takes two pointers of the same twin-signal type, while dbk below takes one. A caller must
    /// keep both referenced objects alive and in place for the length of the call.
    /// </summary>
    [DllImport("BusNavHwEdit.dll")]
    internal static extern void dbj(global::T_PROJECT_FILE_TWINSIGNAL* a0, global::T_PROJECT_FILE_TWINSIGNAL* a1);

    [DllImport("BusNavHwEdit.dll")]
    internal static extern void dbk(global::T_PROJECT_FILE_TWINSIGNAL* a0);

    [DllImport("BusNavHwEdit.dll")]
    internal static extern void DDX_Control(global::CDataExchange* a0, int a1, global::CWnd* a2);

    [DllImport("BusNavHwEdit.dll")]
    internal static extern int DeactivateInPlace(global::ATL.CComControlBase* a0);

    /// <summary>
    /// The four overloads all bind to the one export named delete. delete is not a C# keyword, so
    /// the name needs no @ prefix.
    /// </summary>
    [DllImport("BusNavHwEdit.dll")]
    internal static extern void delete(global::std._Aux_cont* a0, void* a1);

    [DllImport("BusNavHwEdit.dll")]
    internal static extern void delete(global::std.PointerPair* a0, void* a1);

    [DllImport("BusNavHwEdit.dll")]
    internal static extern void delete(void* a0, void* a1);

    [DllImport("BusNavHwEdit.dll")]
    internal static extern void delete(void* a0);

    [DllImport("BusNavHwEdit.dll")]
    internal static extern void DeleteCriticalSection(global::_RTL_CRITICAL_SECTION* a0);

    [DllImport("BusNavHwEdit.dll")]
    internal static extern void DeleteDC(global::HDC__* a0);

    [DllImport("BusNavHwEdit.dll")]
    internal static extern void DeleteObject(global::HBITMAP__* a0);

    [DllImport("BusNavHwEdit.dll")]
    internal static extern void deo(global::ATL.ControlReleaser* a0);

    [DllImport("BusNavHwEdit.dll")]
    internal static extern void dep(global::ATL.HostBase* a0);

    /// <summary>
    /// Returns a pointer to a pointer, so one dereference gives the element pointer itself. Writing
    /// through the result changes the slot held by the array.
    /// </summary>
    [DllImport("BusNavHwEdit.dll")]
    internal static extern global::T_PROJECT_FILE_TWINSIGNAL** deq(global::CPtrArray* a0, int a1);

    /// <summary>
    /// These fifteen overloads all bind to the single export der, and C# picks one by the static
    /// pointer type of a1. Passing a null literal as a1 makes the call ambiguous, so it will not
    /// compile without a cast.
    /// </summary>
    [DllImport("BusNavHwEdit.dll")]
    internal static extern int der(global::CPtrArray* a0, global::D_SDIODEVICE_GROUP* a1);

    [DllImport("BusNavHwEdit.dll")]
    internal static extern int der(global::CPtrArray* a0, global::D_SDIODEVICE_PARAM* a1);

    [DllImport("BusNavHwEdit.dll")]
    internal static extern int der(global::CPtrArray* a0, global::T_ADDITIONAL_ITEM* a1);

    [DllImport("BusNavHwEdit.dll")]
    internal static extern int der(global::CPtrArray* a0, global::T_DESC_PICTURE* a1);

    [DllImport("BusNavHwEdit.dll")]
    internal static extern int der(global::CPtrArray* a0, global::T_DEVICE_HOTSPOT* a1);

    [DllImport("BusNavHwEdit.dll")]
    internal static extern int der(global::CPtrArray* a0, global::T_DEVICE_TERMINAL* a1);

    [DllImport("BusNavHwEdit.dll")]
    internal static extern int der(global::CPtrArray* a0, global::T_ELEMENT_REFERENCE* a1);

    [DllImport("BusNavHwEdit.dll")]
    internal static extern int der(global::CPtrArray* a0, global::T_PROCESS_DATA_ITEM* a1);

    [DllImport("BusNavHwEdit.dll")]
    internal static extern int der(global::CPtrArray* a0, global::T_PROJECT_FILE_DEVICE* a1);

    [DllImport("BusNavHwEdit.dll")]
    internal static extern int der(global::CPtrArray* a0, global::T_PROJECT_FILE_TWINSIGNAL* a1);

    [DllImport("BusNavHwEdit.dll")]
    internal static extern int der(global::CPtrArray* a0, global::T_SDIODEVICE_BITSTREAM* a1);

    [DllImport("BusNavHwEdit.dll")]
    internal static extern int der(global::CPtrArray* a0, global::T_SDIODEVICE_METABITSTREAM_CUSTOM_CRC* a1);

    [DllImport("BusNavHwEdit.dll")]
    internal static extern int der(global::CPtrArray* a0, global::T_SDIODEVICE_METABITSTREAM* a1);

    [DllImport("BusNavHwEdit.dll")]
    internal static extern int der(global::CPtrArray* a0, global::T_SDIODEVICE_PARAM_ENUM* a1);

    [DllImport("BusNavHwEdit.dll")]
    internal static extern int der(global::CPtrArray* a0, global::T_SPECIFIC_PROPERTY* a1);

    /// <summary>
    /// The Destroy calls in this group return nothing. The structure passed in must not be used
    /// again after the call unless the native side documents otherwise.
    /// </summary>
    [DllImport("BusNavHwEdit.dll")]
    internal static extern void DestroyActiveObjectPointer(global::ATL.EventObject* a0);

    [DllImport("BusNavHwEdit.dll")]
    internal static extern void DestroyAdditionalItem(global::T_ADDITIONAL_ITEM* a0);

    [DllImport("BusNavHwEdit.dll")]
    internal static extern void DestroyControlWindow(global::ATL.ControlWindow* a0);

    [DllImport("BusNavHwEdit.dll")]
    internal static extern void DestroyDequeStorageBase(global::stdext.DequeStorage* a0, uint a1);

    [DllImport("BusNavHwEdit.dll")]
    internal static extern void DestroyDequeStorageCore(global::stdext.DequeStorage* a0);

    [DllImport("BusNavHwEdit.dll")]
    internal static extern void DestroyDescPicture(global::T_DESC_PICTURE* a0);

    [DllImport("BusNavHwEdit.dll")]
    internal static extern void DestroyDeviceTerminal(global::T_DEVICE_TERMINAL* a0);

    [DllImport("BusNavHwEdit.dll")]
    internal static extern void DestroyHashTableBase(global::stdext.HashTable* a0, uint a1);

    [DllImport("BusNavHwEdit.dll")]
    internal static extern void DestroyHashTableCore(global::stdext.HashTable* a0);

    [DllImport("BusNavHwEdit.dll")]
    internal static extern void DestroyNodeList(global::NodeList* a0);

    [DllImport("BusNavHwEdit.dll")]
    internal static extern void DestroyNodeMap(global::NodeMap* a0);

    [DllImport("BusNavHwEdit.dll")]
    internal static extern void DestroyPointerPair(global::std.PointerPair* a0);

    [DllImport("BusNavHwEdit.dll")]
    internal static extern void DestroyProcessDataItem(global::T_PROCESS_DATA_ITEM* a0);

    [DllImport("BusNavHwEdit.dll")]
    internal static extern void DestroyPtrArray(global::CPtrArray* a0);

    [DllImport("BusNavHwEdit.dll")]
    internal static extern void DestroySdioGroup(global::D_SDIODEVICE_GROUP* a0);

    [DllImport("BusNavHwEdit.dll")]
    internal static extern void DestroySpecificProperty(global::T_SPECIFIC_PROPERTY* a0);

    [DllImport("BusNavHwEdit.dll")]
    internal static extern void DestroyString(global::ATL.CopyableHandle* a0);

    [DllImport("BusNavHwEdit.dll")]
    internal static extern void DestroyUnknown(global::IUnknown** a0);

    [DllImport("BusNavHwEdit.dll")]
    internal static extern void DestroyVectorHashTable(global::stdext.VectorHashTable* a0);

    [DllImport("BusNavHwEdit.dll")]
    internal static extern void DestroyWinApp(global::CWinApp* a0);

    [DllImport("BusNavHwEdit.dll")]
    internal static extern void DestroyWindow(global::HWND__* a0);

    /// <summary>
    /// Takes the address of an IUnknown* slot plus a source pointer and returns an IAdviseSink*, so
    /// the result arrives already typed for AddAdviseSink.
    /// </summary>
    [DllImport("BusNavHwEdit.dll")]
    internal static extern global::IAdviseSink* dey(global::IUnknown** a0, global::IUnknown* a1);

    [DllImport("BusNavHwEdit.dll")]
    internal static extern void dgx(global::ATL.ControlReleaser* a0);

    [DllImport("BusNavHwEdit.dll")]
    internal static extern void dhe(global::ATL.ControlContainer* a0);

    [DllImport("BusNavHwEdit.dll")]
    internal static extern void dhg(global::ATL.SinkObject* a0);

    [DllImport("BusNavHwEdit.dll")]
    internal static extern int DoPrimaryVerb(global::ATL.PersistRectHost* a0, global::tagRECT* a1, global::HWND__* a2);

    [DllImport("BusNavHwEdit.dll")]
    internal static extern void* dow(uint a0, int a1);

    [DllImport("BusNavHwEdit.dll")]
    internal static extern int dpb(global::CDC* a0, global::ATL.CopyableHandle* a1, global::tagRECT* a2, uint a3);

    [DllImport("BusNavHwEdit.dll")]
    internal static extern void dqe(global::T_PROJECT_FILE_DEVICE* a0);

    [DllImport("BusNavHwEdit.dll")]
    internal static extern void dqf(global::CBnProject* a0);

    [DllImport("BusNavHwEdit.dll")]
    internal static extern int DrawImage(global::ATL.CImage* a0, global::HDC__* a1, int a2, int a3, int a4, int a5, int a6, int a7, int a8, int a9);

    [DllImport("BusNavHwEdit.dll")]
    internal static extern void drp(global::OwnedIntHandle* a0);

    [DllImport("BusNavHwEdit.dll")]
    internal static extern void drr(global::CountedIntHandle* a0);

    [DllImport("BusNavHwEdit.dll")]
    internal static extern void drs(global::NodeListPtr* a0);

    [DllImport("BusNavHwEdit.dll")]
    internal static extern void drt(global::OwnedIntHandle* a0);

    /// <summary>
    /// Returns nint, which is 32 bits wide in a 32-bit process and 64 bits wide in a 64-bit one.
    /// Storing it in an int would drop the high half on 64-bit.
    /// </summary>
    [DllImport("BusNavHwEdit.dll")]
    internal static extern nint dsc(global::std._Iterator_base_aux* a0);

    [DllImport("BusNavHwEdit.dll")]
    internal static extern void dud(global::DeviceParamEnumList* a0);

    [DllImport("BusNavHwEdit.dll")]
    internal static extern void duv(global::std.TreeContainer* a0);

    [DllImport("BusNavHwEdit.dll")]
    internal static extern void dwa(global::CountedIntHandle* a0);

    /// <summary>
    /// The index is int while the stored value is uint. A value of 0xFFFFFFFF fits here even though
    /// it would be -1 as an int.
    /// </summary>
    [DllImport("BusNavHwEdit.dll")]
    internal static extern void DwordArraySetAtGrow(global::DwordArray* a0, int a1, uint a2);

    [DllImport("BusNavHwEdit.dll")]
    internal static extern global::std.TreeNodeBase._Node* dwz(global::std.TreeContainer* a0, global::ATL.CopyableHandle* a1);

    [DllImport("BusNavHwEdit.dll")]
    internal static extern uint dxm(global::stdext.HashTraits* a0, uint* a1);

    [DllImport("BusNavHwEdit.dll")]
    internal static extern void dyf(global::std.TreeContainer.const_iterator* a0);

    [DllImport("BusNavHwEdit.dll")]
    internal static extern void dyg(global::std.TreeContainer.const_iterator* a0);

    [DllImport("BusNavHwEdit.dll")]
    internal static extern void EmptyString(global::ATL.BinaryWrapper* a0);

    /// <summary>
    /// Each EnterCriticalSection must be matched by LeaveCriticalSection on the same structure, and
    /// DeleteCriticalSection comes only after the last leave. Wrapping the guarded work in
    /// try/finally keeps the pair matched when managed code throws.
    /// </summary>
    [DllImport("BusNavHwEdit.dll")]
    internal static extern void EnterCriticalSection(global::_RTL_CRITICAL_SECTION* a0);

    [DllImport("BusNavHwEdit.dll")]
    internal static extern bool ErrorHandlerIsActive(global::CDeviceErrorHandler* a0);

    [DllImport("BusNavHwEdit.dll")]
    internal static extern void ezk(global::ATL.ControlWindow* a0);

    [DllImport("BusNavHwEdit.dll")]
    internal static extern int far(global::ATL.ControlSite* a0, uint a1, global::tagSIZE* a2);

    [DllImport("BusNavHwEdit.dll")]
    internal static extern bool fdf(global::ATL.ControlContainer* a0, global::IUnknown* a1);

    [DllImport("BusNavHwEdit.dll")]
    internal static extern int fds(global::ATL.ControlWindow* a0);

    [DllImport("BusNavHwEdit.dll")]
    internal static extern int fdy(global::ATL.ControlSite* a0, global::tagRECT* a1, global::HWND__* a2);

    [DllImport("BusNavHwEdit.dll")]
    internal static extern int feb(global::ATL.ControlSite* a0, global::tagRECT* a1, global::HWND__* a2);

    /// <summary>
    /// fek, feq, fer and fez share the shape of a COM QueryInterface: an object pointer, a GUID
    /// pointer and an out slot. A caller passes &amp;guid and the address of a void* local, then
    /// reads that local afterwards.
    /// </summary>
    [DllImport("BusNavHwEdit.dll")]
    internal static extern int fek(void* a0, global::_GUID* a1, void** a2);

    [DllImport("BusNavHwEdit.dll")]
    internal static extern int feq(void* a0, global::_GUID* a1, void** a2);

    [DllImport("BusNavHwEdit.dll")]
    internal static extern int fer(void* a0, global::_GUID* a1, void** a2);

    [DllImport("BusNavHwEdit.dll")]
    internal static extern int fez(void* a0, global::_GUID* a1, void** a2);

    [DllImport("BusNavHwEdit.dll")]
    internal static extern void ffq(global::ATL.ControlWrapper* a0);

    /// <summary>
    /// Has the same CHwEditWizCtrl* and bool signature as OnControlCreated. The bool crosses the
    /// boundary as a 4-byte BOOL, where true is sent as 1.
    /// </summary>
    [DllImport("BusNavHwEdit.dll")]
    internal static extern void fhm(global::CHwEditWizCtrl* a0, bool a1);

    [DllImport("BusNavHwEdit.dll")]
    internal static extern void FillListPositions(global::stdext.ListHashTable._List_position* a0, uint a1, global::stdext.ListHashTable._List_position* a2, global::std.StringViewBase* a3);

    [DllImport("BusNavHwEdit.dll")]
    internal static extern void FillPositions(global::NodeList._List_position* a0, uint a1, global::NodeList._List_position* a2, global::QueueBase* a3);

    [DllImport("BusNavHwEdit.dll")]
    internal static extern void FillVectorPositions(global::stdext.VectorHashTable._List_position* a0, uint a1, global::stdext.VectorHashTable._List_position* a2, global::std.ValueHolderBase* a3);

    [DllImport("BusNavHwEdit.dll")]
    internal static extern void FireAmbientPropertyChange(global::ATL.CAxHostWindow* a0, int a1);

    [DllImport("BusNavHwEdit.dll")]
    internal static extern void FireViewChange(global::ATL.CComControlBase* a0);

    [DllImport("BusNavHwEdit.dll")]
    internal static extern void FrameRect(global::HDC__* a0, global::tagRECT* a1, global::HBRUSH__* a2);

    [DllImport("BusNavHwEdit.dll")]
    internal static extern int FrameRgn(global::HDC__* a0, global::HRGN__* a1, global::HBRUSH__* a2, int a3, int a4);

    /// <summary>
    /// Both free overloads bind to the export free. A char* from calloc or _recalloc fits the
    /// first, and other blocks go through the void* form.
    /// </summary>
    [DllImport("BusNavHwEdit.dll")]
    internal static extern void free(char* a0);

    [DllImport("BusNavHwEdit.dll")]
    internal static extern void free(void* a0);

    [DllImport("BusNavHwEdit.dll")]
    internal static extern void FreeArrayMemory(int* a0);

    [DllImport("BusNavHwEdit.dll")]
    internal static extern void FreeDataChain(void* a0);

    [DllImport("BusNavHwEdit.dll")]
    internal static extern void FreeMemory(uint* a0);

    [DllImport("BusNavHwEdit.dll")]
    internal static extern void fvm(global::ATL.FrameObject* a0);

    [DllImport("BusNavHwEdit.dll")]
    internal static extern int fwx(global::ATL.HostBase* a0, global::HWND__* a1);

    [DllImport("BusNavHwEdit.dll")]
    internal static extern void fxa(global::ATL.InternalLink* a0);

    [DllImport("BusNavHwEdit.dll")]
    internal static extern int fxl(global::ATL.CAxHostWindow* a0, global::IUnknown* a1, bool a2, int a3);

    [DllImport("BusNavHwEdit.dll")]
    internal static extern int fxm(global::IUnknown* a0, global::IUnknown* a1, global::_GUID* a2, uint* a3);

    [DllImport("BusNavHwEdit.dll")]
    internal static extern void fxn(global::ATL.MiscObject* a0);

    [DllImport("BusNavHwEdit.dll")]
    internal static extern void* fxq(global::ATL.HostBase* a0, int a1);

    /// <summary>
    /// Each successful GdipBitmapLockBits must be followed by GdipBitmapUnlockBits with the same
    /// BitmapData before the bitmap is drawn again. In GDI+, a Status of 0 (Ok) means success.
    /// </summary>
    [DllImport("BusNavHwEdit.dll")]
    internal static extern global::Gdiplus.Status GdipBitmapLockBits(global::Gdiplus.GpBitmap* a0, global::Gdiplus.Rect* a1, uint a2, int a3, global::Gdiplus.BitmapData* a4);

    [DllImport("BusNavHwEdit.dll")]
    internal static extern global::Gdiplus.Status GdipBitmapUnlockBits(global::Gdiplus.GpBitmap* a0, global::Gdiplus.BitmapData* a1);

    [DllImport("BusNavHwEdit.dll")]
    internal static extern void GdipDeleteGraphics(global::GpGraphics* a0);

    [DllImport("BusNavHwEdit.dll")]
    internal static extern global::Gdiplus.Status GdipDrawImageI(global::GpGraphics* a0, global::Gdiplus.GpImage* a1, int a2, int a3);

    [DllImport("BusNavHwEdit.dll")]
    internal static extern void GdipFree(void* a0);

    /// <summary>
    /// The int argument gives the byte size of the palette buffer. It has to cover the ColorPalette
    /// header plus every entry the image holds.
    /// </summary>
    [DllImport("BusNavHwEdit.dll")]
    internal static extern global::Gdiplus.Status GdipGetImagePalette(global::Gdiplus.GpImage* a0, global::Gdiplus.ColorPalette* a1, int a2);

    [DllImport("BusNavHwEdit.dll")]
    internal static extern void GdiplusShutdown(uint a0);

    /// <summary>
    /// The returned item pointer has exactly the type that GetSignalDescription takes as a1, so the
    /// two calls chain without a cast.
    /// </summary>
    [DllImport("BusNavHwEdit.dll")]
    internal static extern T_ADDITIONAL_ITEM* GetAdditionalItem(global::CDeviceDescription* a0, uint a1);

    [DllImport("BusNavHwEdit.dll")]
    internal static extern byte* GetContainer(global::std._Iterator_base_aux* a0);

    [DllImport("BusNavHwEdit.dll")]
    internal static extern int GetControlData(global::ATL.CComControlBase* a0, global::tagFORMATETC* a1, global::tagSTGMEDIUM* a2);

    /// <summary>
    /// The VARIANT that a2 points to should be set up with VariantInit before the call and released
    /// with VariantClear after use. Skipping the clear leaves any string or interface it holds
    /// unreleased.
    /// </summary>
    [DllImport("BusNavHwEdit.dll")]
    internal static extern int GetDispatchProperty(global::IDispatch* a0, int a1, global::tagVARIANT* a2);

    [DllImport("BusNavHwEdit.dll")]
    internal static extern global::HWND__* GetDlgItem(global::HWND__* a0, int a1);

    [DllImport("BusNavHwEdit.dll")]
    internal static extern void GetImageDC(global::ATL.CImage* a0);

    [DllImport("BusNavHwEdit.dll")]
    internal static extern byte* GetIteratorContainer(global::std._Iterator_base_aux* a0);

    [DllImport("BusNavHwEdit.dll")]
    internal static extern int GetKeyState(int a0);

    [DllImport("BusNavHwEdit.dll")]
    internal static extern uint GetLastError();

    [DllImport("BusNavHwEdit.dll")]
    internal static extern int GetNextDlgTabItem(global::HWND__* a0, global::HWND__* a1, int a2);

    [DllImport("BusNavHwEdit.dll")]
    internal static extern int GetOleClientSite(global::ATL.CComControlBase* a0, global::IOleClientSite** a1);

    [DllImport("BusNavHwEdit.dll")]
    internal static extern uint GetPixel(global::HDC__* a0, int a1, int a2);

    [DllImport("BusNavHwEdit.dll")]
    internal static extern global::HBRUSH__* GetSafeHandle(global::CGdiObject* a0);

    [DllImport("BusNavHwEdit.dll")]
    internal static extern void* GetSignalDescription(global::CDeviceDescription* a0, global::T_ADDITIONAL_ITEM* a1);

    /// <summary>
    /// Takes an int where the other drawing calls take HDC__*. Callers must supply whatever the
    /// native side expects in that int.
    /// </summary>
    [DllImport("BusNavHwEdit.dll")]
    internal static extern int GetTextMetricsA(int a0, global::tagTEXTMETRICA* a1);

    /// <summary>
    /// Both this call and gst take no arguments and return an AFX_MSGMAP*, so their results can be
    /// compared directly.
    /// </summary>
    [DllImport("BusNavHwEdit.dll")]
    internal static extern AFX_MSGMAP* GetThisMessageMap();

    [DllImport("BusNavHwEdit.dll")]
    internal static extern uint GetTransparentColor(global::ATL.CImage* a0);

    [DllImport("BusNavHwEdit.dll")]
    internal static extern global::HWND__* GetWindow(global::HWND__* a0, uint a1);

    [DllImport("BusNavHwEdit.dll")]
    internal static extern int ggq(global::IUnknown* a0, global::_GUID* a1, uint a2);

    [DllImport("BusNavHwEdit.dll")]
    internal static extern void ghe(global::ATL.CAxHostWindow* a0);

    [DllImport("BusNavHwEdit.dll")]
    internal static extern void ghw(global::ATL.EventObject* a0);

    [DllImport("BusNavHwEdit.dll")]
    internal static extern int gid(global::ATL.CComControlBase* a0, int a1, global::tagRECT* a2);

    [DllImport("BusNavHwEdit.dll")]
    internal static extern int gig(global::IStream* a0, int a1, global::ATL.ATL_PROPMAP_ENTRY* a2, void* a3, global::IUnknown* a4);

    [DllImport("BusNavHwEdit.dll")]
    internal static extern int gin(global::IStream* a0, global::ATL.ATL_PROPMAP_ENTRY* a1, void* a2, global::IUnknown* a3);

    [DllImport("BusNavHwEdit.dll")]
    internal static extern ushort* giv(global::DLGTEMPLATE* a0);

    [DllImport("BusNavHwEdit.dll")]
    internal static extern int gjs(global::ATL.CComControlBase* a0, global::tagFORMATETC* a1, global::tagSTGMEDIUM* a2);

    [DllImport("BusNavHwEdit.dll")]
    internal static extern int gkg(global::ATL.CComControlBase* a0, global::tagQACONTAINER* a1, global::tagQACONTROL* a2);

    [DllImport("BusNavHwEdit.dll")]
    internal static extern void gkl(global::ATL.ConnectionHolder* a0);

    [DllImport("BusNavHwEdit.dll")]
    internal static extern int gkn(global::ATL.CComControlBase* a0, global::tagRECT* a1, global::tagRECT* a2);

    [DllImport("BusNavHwEdit.dll")]
    internal static extern int gko(global::ATL.CComControlBase* a0);

    [DllImport("BusNavHwEdit.dll")]
    internal static extern int gle(global::ATL.CComControlBase* a0, global::IAdviseSink* a1, uint* a2);

    [DllImport("BusNavHwEdit.dll")]
    internal static extern int gli(global::ATL.CComControlBase* a0, uint a1, global::tagSIZE* a2);

    /// <summary>
    /// Returns byte*, so the block is addressed byte by byte. The two uint arguments bound both the
    /// flags and the requested size.
    /// </summary>
    [DllImport("BusNavHwEdit.dll")]
    internal static extern byte* GlobalAlloc(uint a0, uint a1);

    [DllImport("BusNavHwEdit.dll")]
    internal static extern int glt(global::ATL.CComControlBase* a0, global::tagRECT* a1, global::HWND__* a2);

    [DllImport("BusNavHwEdit.dll")]
    internal static extern int gma(global::ATL.CComControlBase* a0, uint a1);

    [DllImport("BusNavHwEdit.dll")]
    internal static extern int gmb(global::ATL.CComControlBase* a0, global::IOleClientSite** a1);

    [DllImport("BusNavHwEdit.dll")]
    internal static extern void gmf(global::ATL.ExtentObject* a0);

    [DllImport("BusNavHwEdit.dll")]
    internal static extern void gmy(global::ATL.CComControlBase* a0, uint a1, uint a2, int a3, int* a4);

    [DllImport("BusNavHwEdit.dll")]
    internal static extern void gox(global::ATL.CComControlBase* a0);

    [DllImport("BusNavHwEdit.dll")]
    internal static extern void gsc(sbyte** a0, int a1, sbyte* a2, int a3);

    [DllImport("BusNavHwEdit.dll")]
    internal static extern AFX_MSGMAP* gst();

    [DllImport("BusNavHwEdit.dll")]
    internal static extern void gtc(global::ComBaseImpl* a0);

    [DllImport("BusNavHwEdit.dll")]
    internal static extern int gte(global::CDialog* a0, ushort a1, global::CWnd* a2);

    [DllImport("BusNavHwEdit.dll")]
    internal static extern void gtf(global::CWnd* a0, int a1, int a2, int a3, int a4, int a5);

    /// <summary>
    /// gtr and gts take no arguments and return a 4-byte BOOL that arrives as bool, where any
    /// nonzero value reads as true.
    /// </summary>
    [DllImport("BusNavHwEdit.dll")]
    internal static extern bool gtr();

    [DllImport("BusNavHwEdit.dll")]
    internal static extern bool gts();

    [DllImport("BusNavHwEdit.dll")]
    internal static extern void gtu();

    [DllImport("BusNavHwEdit.dll")]
    internal static extern void gui(global::LanguageSupport* a0);

    [DllImport("BusNavHwEdit.dll")]
    internal static extern void gul();

    [DllImport("BusNavHwEdit.dll")]
    internal static extern void gux(object a0);

    [DllImport("BusNavHwEdit.dll")]
    internal static extern object guy();

    [DllImport("BusNavHwEdit.dll")]
    internal static extern void guz();

    [DllImport("BusNavHwEdit.dll")]
    internal static extern void gvu(global::ATL.CopyableHandle* a0, global::ATL.CopyableHandle* a1);

    [DllImport("BusNavHwEdit.dll")]
    internal static extern void gvu(global::ATL.CopyableHandle* a0);

    [DllImport("BusNavHwEdit.dll")]
    internal static extern int gvw(global::ATL.CopyableHandle* a0, sbyte* a1);

    [DllImport("BusNavHwEdit.dll")]
    internal static extern void gxq(global::CPtrArray* a0);

    [DllImport("BusNavHwEdit.dll")]
    internal static extern sbyte* gxu(global::ATL.BinaryWrapper* a0);

    [DllImport("BusNavHwEdit.dll")]
    internal static extern void gyd(global::ATL.CopyableHandle* a0);

    [DllImport("BusNavHwEdit.dll")]
    internal static extern void gzn(global::CDialog* a0);

    [DllImport("BusNavHwEdit.dll")]
    internal static extern CRuntimeClass* gzw();

    /// <summary>
    /// A string argument defaults to ANSI marshalling, since no CharSet is set. Characters outside
    /// the system code page may arrive as '?'.
    /// </summary>
    [DllImport("BusNavHwEdit.dll")]
    internal static extern void gzx(string a0, global::System.Exception a1);

    [DllImport("BusNavHwEdit.dll")]
    internal static extern void gzz(global::System.Exception a0, global::System.Exception a1);

    /// <summary>
    /// The EventHandler is marshalled as a native function pointer. The delegate must stay
    /// reachable, for example held in a static field, for as long as native code may call it, or
    /// the garbage collector can reclaim it.
    /// </summary>
    [DllImport("BusNavHwEdit.dll")]
    internal static extern void haa(global::System.EventHandler a0);

    /// <summary>
    /// The int* a5 is an out value written by the native side. The caller passes &amp;local and
    /// reads the local afterwards, while the int return is separate from it.
    /// </summary>
    [DllImport("BusNavHwEdit.dll")]
    internal static extern int HandleControlMessage(global::ATL.ControlWindow* a0, global::HWND__* a1, uint a2, uint a3, int a4, int* a5, int a6);

    /// <summary>
    /// Both HashKey overloads bind to one export. Only the static type of a0 selects between them,
    /// and both read the key through a uint*.
    /// </summary>
    [DllImport("BusNavHwEdit.dll")]
    internal static extern uint HashKey(global::HashTable2* a0, uint* a1);

    [DllImport("BusNavHwEdit.dll")]
    internal static extern uint HashKey(global::stdext.KeyHashCompare* a0, uint* a1);

    [DllImport("BusNavHwEdit.dll")]
    internal static extern int HideControlWindow(global::ATL.PersistRectHost* a0, global::tagRECT* a1, global::HWND__* a2);

    /// <summary>
    /// The uint bucket count cannot be negative. A value of 0 asks for an empty table, and the
    /// native side decides how to treat that.
    /// </summary>
    [DllImport("BusNavHwEdit.dll")]
    internal static extern void InitBuckets(global::NodeList* a0, uint a1);

    [DllImport("BusNavHwEdit.dll")]
    internal static extern int InitCriticalSectionCore(global::ATL.CComCriticalSection* a0);

    [DllImport("BusNavHwEdit.dll")]
    internal static extern void InitHostBase(global::ATL.HostBase* a0);

    [DllImport("BusNavHwEdit.dll")]
    internal static extern void InitMapBuckets(global::NodeMap* a0, uint a1);

    [DllImport("BusNavHwEdit.dll")]
    internal static extern int InPlaceActivate(global::ATL.CComControlBase* a0, int a1, global::tagRECT* a2);

    [DllImport("BusNavHwEdit.dll")]
    internal static extern HDC__* InterlockedExchange(int* a0, int a1);

    /// <summary>
    /// The uint reason argument here and in RawDllMain has the same type as the
    /// __native_dllmain_reason field, so that field can be passed straight in.
    /// </summary>
    [DllImport("BusNavHwEdit.dll")]
    internal static extern void InternalDllMain(global::HINSTANCE__* a0, uint a1, void* a2);

    [DllImport("BusNavHwEdit.dll")]
    internal static extern void InvalidateRect(global::HWND__* a0, global::tagRECT* a1, int a2);

    [DllImport("BusNavHwEdit.dll")]
    internal static extern void InvalidateRgn(global::HWND__* a0, global::HRGN__* a1, int a2);

    [DllImport("BusNavHwEdit.dll")]
    internal static extern int IsChild(global::HWND__* a0, global::HWND__* a1);

    [DllImport("BusNavHwEdit.dll")]
    internal static extern int IsWindow(global::HWND__* a0);

    /// <summary>
    /// Compares two iterators of the same list type and returns a 4-byte BOOL marshalled as bool.
    /// </summary>
    [DllImport("BusNavHwEdit.dll")]
    internal static extern bool IterEquals(global::std.ElementList.const_iterator* a0, global::std.ElementList.const_iterator* a1);

    [DllImport("BusNavHwEdit.dll")]
    internal static extern void LeaveCriticalSection(global::_RTL_CRITICAL_SECTION* a0);

    [DllImport("BusNavHwEdit.dll")]
    internal static extern void* LoadImageA(global::HINSTANCE__* a0, sbyte* a1, uint a2, int a3, int a4, uint a5);

    [DllImport("BusNavHwEdit.dll")]
    internal static extern int LoadTypeInfo(global::ATL.CComTypeInfoHolder* a0, uint a1);

    /// <summary>
    /// Counts 8-bit units before the terminating 0 of an sbyte* string, so "abc" gives 3.
    /// Multi-byte characters count as more than one unit.
    /// </summary>
    [DllImport("BusNavHwEdit.dll")]
    internal static extern int lstrlenA(sbyte* a0);

    /// <summary>
    /// The size is nint, so it scales with process bitness, unlike the uint element counts of
    /// calloc.
    /// </summary>
    [DllImport("BusNavHwEdit.dll")]
    internal static extern global::ATL._ATL_SAFE_ALLOCA_IMPL.SafeAllocaBuffer.CAtlSafeAllocBufferNode* malloc(nint a0);

    /// <summary>
    /// Follows the C memcpy_s order: destination, destination size, source, count. A count larger
    /// than the destination size is rejected, and a return of 0 means the copy happened.
    /// </summary>
    [DllImport("BusNavHwEdit.dll")]
    internal static extern int memcpy_s(void* a0, uint a1, void* a2, uint a3);

    /// <summary>
    /// Only the low byte of the int value is written. Passing 0x1FF fills the block with 0xFF.
    /// </summary>
    [DllImport("BusNavHwEdit.dll")]
    internal static extern void memset(void* a0, int a1, uint a2);

    [DllImport("BusNavHwEdit.dll")]
    internal static extern global::stdext.DequeStorage._List_position* MoveDequeRange(global::stdext.DequeStorage._List_position* a0, global::stdext.DequeStorage._List_position* a1, global::stdext.DequeStorage._List_position* a2, global::_Vector_val* a3);

    [DllImport("BusNavHwEdit.dll")]
    internal static extern global::stdext.HashTable._List_position* MoveListRange(global::stdext.HashTable._List_position* a0, global::stdext.HashTable._List_position* a1, global::stdext.HashTable._List_position* a2, global::_Vector_val* a3);

    [DllImport("BusNavHwEdit.dll")]
    internal static extern global::NodeList._List_position* MovePositions(global::NodeList._List_position* a0, global::NodeList._List_position* a1, global::NodeList._List_position* a2, global::QueueBase* a3);

    /// <summary>
    /// The arguments follow the Win32 order: code page, flags, 8-bit source, source length, 16-bit
    /// destination, destination length in chars. A source length of -1 means the source is
    /// 0-terminated, and a destination length of 0 returns the size needed.
    /// </summary>
    [DllImport("BusNavHwEdit.dll")]
    internal static extern int MultiByteToWideChar(uint a0, uint a1, sbyte* a2, int a3, char* a4, int a5);

    [DllImport("BusNavHwEdit.dll")]
    internal static extern void OnControlCreated(global::CHwEditWizCtrl* a0, bool a1);

    [DllImport("BusNavHwEdit.dll")]
    internal static extern float pow(float a0, float a1);

    /// <summary>
    /// tagPOINT is passed by value, not by pointer like the rectangle. The caller hands over a
    /// copy, so the native side cannot change the caller's point.
    /// </summary>
    [DllImport("BusNavHwEdit.dll")]
    internal static extern int PtInRect(global::tagRECT* a0, global::tagPOINT a1);

    /// <summary>
    /// Takes void*, and C# converts any typed pointer to void* implicitly. A T_ADDITIONAL_ITEM* or
    /// any other element type therefore passes without a cast.
    /// </summary>
    [DllImport("BusNavHwEdit.dll")]
    internal static extern int PtrArrayAdd(global::CPtrArray* a0, void* a1);

    /// <summary>
    /// The int index selects a slot, and the result points at the slot itself. Assigning through
    /// *result replaces the stored element pointer.
    /// </summary>
    [DllImport("BusNavHwEdit.dll")]
    internal static extern global::T_ELEMENT_REFERENCE** PtrArrayElementAt(global::CPtrArray* a0, int a1);

    [DllImport("BusNavHwEdit.dll")]
    internal static extern int QueryInPlaceBackground(global::ATL.CComControlBase* a0);

    [DllImport("BusNavHwEdit.dll")]
    internal static extern int QuickActivateControl(global::ATL.CComControlBase* a0, global::tagQACONTAINER* a1, global::tagQACONTROL* a2);

    [DllImport("BusNavHwEdit.dll")]
    internal static extern void RawDllMain(void* a0, uint a1, void* a2);

    /// <summary>
    /// ReadBytes mirrors WriteBytes in shape. A reader must consume counts and bytes in exactly the
    /// order a writer produced them, or every later value is misaligned.
    /// </summary>
    [DllImport("BusNavHwEdit.dll")]
    internal static extern void ReadBytes(global::CArchive* a0, int* a1, uint a2);

    [DllImport("BusNavHwEdit.dll")]
    internal static extern uint ReadCount(global::CArchive* a0);

    [DllImport("BusNavHwEdit.dll")]
    internal static extern int Rectangle(int a0, int a1, int a2, int a3, int a4);

    /// <summary>
    /// The two untyped pointers let a caller pass null for the rectangle or the region, leaving the
    /// uint flags to decide what is redrawn.
    /// </summary>
    [DllImport("BusNavHwEdit.dll")]
    internal static extern int RedrawWindow(global::HWND__* a0, void* a1, void* a2, uint a3);

    [DllImport("BusNavHwEdit.dll")]
    internal static extern void RefreshControlAppearance(global::ATL.ControlWindow* a0);

    [DllImport("BusNavHwEdit.dll")]
    internal static extern void ReleaseActiveObjectRef(global::ATL.EventObject* a0);

    [DllImport("BusNavHwEdit.dll")]
    internal static extern void ReleaseAuxiliaryBase(global::ATL.AuxiliaryPtrBase* a0);

    /// <summary>
    /// ReleaseCapture has no window argument, so it pairs with whichever SetCapture call is active
    /// rather than with a particular window.
    /// </summary>
    [DllImport("BusNavHwEdit.dll")]
    internal static extern void ReleaseCapture();

    [DllImport("BusNavHwEdit.dll")]
    internal static extern void ReleaseControl(global::ATL.ControlReleaser* a0);

    [DllImport("BusNavHwEdit.dll")]
    internal static extern void ReleaseEnumerator(global::ATL.UnknownEnumerator* a0);

    [DllImport("BusNavHwEdit.dll")]
    internal static extern void ReleaseFontBase(global::ATL.FontPtrBase* a0);

    [DllImport("BusNavHwEdit.dll")]
    internal static extern void ReleaseImageDC(global::ATL.CImage* a0);

    [DllImport("BusNavHwEdit.dll")]
    internal static extern void ReleaseListener(global::ATL.ListenerBase* a0);

    [DllImport("BusNavHwEdit.dll")]
    internal static extern void ReleaseSiteBase(global::ATL.SitePtrBase* a0);

    [DllImport("BusNavHwEdit.dll")]
    internal static extern void ReleaseSubObjectBase(global::ATL.SubObjectPtrBase* a0);

    [DllImport("BusNavHwEdit.dll")]
    internal static extern void ReleaseSubPictureBase(global::ATL.SubPicturePtrBase* a0);

    [DllImport("BusNavHwEdit.dll")]
    internal static extern void ReleaseSubStreamBase(global::ATL.SubStreamPtrBase* a0);

    [DllImport("BusNavHwEdit.dll")]
    internal static extern void ReleaseUnknownBase(global::ATL.UnknownPtrBase* a0);

    [DllImport("BusNavHwEdit.dll")]
    internal static extern void RemoveAllPointers(global::CPtrArray* a0);

    [DllImport("BusNavHwEdit.dll")]
    internal static extern global::CBitmap* SelectGdiObject(global::HDC__* a0, global::HBRUSH__* a1);

    [DllImport("BusNavHwEdit.dll")]
    internal static extern int SendMessageA(global::HWND__* a0, int a1, uint a2, int a3);

    /// <summary>
    /// Takes an int index and an int value. Growing means an index past the current size is
    /// accepted rather than rejected.
    /// </summary>
    [DllImport("BusNavHwEdit.dll")]
    internal static extern void SetAtGrow(global::IntArray* a0, int a1, int a2);

    [DllImport("BusNavHwEdit.dll")]
    internal static extern void SetCapture(global::HWND__* a0);

    [DllImport("BusNavHwEdit.dll")]
    internal static extern int SetControlObjectRects(global::ATL.CComControlBase* a0, global::tagRECT* a1, global::tagRECT* a2);

    [DllImport("BusNavHwEdit.dll")]
    internal static extern void SetDIBColorTable(global::HDC__* a0, uint a1, uint a2, global::tagRGBQUAD* a3);

    [DllImport("BusNavHwEdit.dll")]
    internal static extern int SetExtent(global::ATL.PersistRectHost* a0, int a1, global::tagSIZE* a2);

    [DllImport("BusNavHwEdit.dll")]
    internal static extern void SetFocus(global::HWND__* a0);

    /// <summary>
    /// The bool travels as a 4-byte BOOL, and the two ints follow it as separate values.
    /// </summary>
    [DllImport("BusNavHwEdit.dll")]
    internal static extern void SetGraphicAddressSwitch(global::CDeviceGraphic* a0, bool a1, int a2, int a3);

    [DllImport("BusNavHwEdit.dll")]
    internal static extern int SetOleClientSite(global::ATL.CComControlBase* a0, global::IOleClientSite* a1);

    [DllImport("BusNavHwEdit.dll")]
    internal static extern int ShowPropertyPages(global::ATL.CComControlBase* a0, global::tagRECT* a1, global::HWND__* a2);

    [DllImport("BusNavHwEdit.dll")]
    internal static extern void ShowWindow(uint a0, int a1);

    /// <summary>
    /// A BSTR from SysAllocString or SysAllocStringLen is released with SysFreeString. The uint in
    /// SysAllocStringLen is a length in 16-bit units, so 5 reserves room for five characters.
    /// </summary>
    [DllImport("BusNavHwEdit.dll")]
    internal static extern char* SysAllocString(char* a0);

    [DllImport("BusNavHwEdit.dll")]
    internal static extern char* SysAllocStringLen(void* a0, uint a1);

    [DllImport("BusNavHwEdit.dll")]
    internal static extern void SysFreeString(char* a0);

    /// <summary>
    /// The Throw calls take no arguments and return nothing. Code after a call to one of them
    /// should not count on running once the native side raises its error.
    /// </summary>
    [DllImport("BusNavHwEdit.dll")]
    internal static extern void ThrowDequeLengthError();

    [DllImport("BusNavHwEdit.dll")]
    internal static extern void ThrowIfFailed(int a0);

    [DllImport("BusNavHwEdit.dll")]
    internal static extern void ThrowLengthError();

    [DllImport("BusNavHwEdit.dll")]
    internal static extern void ThrowListLengthError();

    [DllImport("BusNavHwEdit.dll")]
    internal static extern void ThrowVectorLengthError();

    /// <summary>
    /// Follows the Win32 TransparentBlt order: destination DC and rectangle, source DC and
    /// rectangle, then a uint colour in 0x00BBGGRR layout that is treated as transparent.
    /// </summary>
    [DllImport("BusNavHwEdit.dll")]
    internal static extern int TransparentBlt(global::HDC__* a0, int a1, int a2, int a3, int a4, global::HDC__* a5, int a6, int a7, int a8, int a9, uint a10);

    [DllImport("BusNavHwEdit.dll")]
    internal static extern void UninitializedFillDeque(global::stdext.DequeStorage._List_position* a0, uint a1, global::stdext.DequeStorage._List_position* a2, global::_Vector_val* a3);

    [DllImport("BusNavHwEdit.dll")]
    internal static extern void UninitializedFillList(global::stdext.HashTable._List_position* a0, uint a1, global::stdext.HashTable._List_position* a2, global::_Vector_val* a3);

    [DllImport("BusNavHwEdit.dll")]
    internal static extern void UpdateBitmapInfo(global::ATL.CImage* a0, global::ATL.CImage.DIBOrientation a1);

    /// <summary>
    /// Arguments are destination VARIANT, source VARIANT, int flags and a ushort target type.
    /// Destination and source may be the same VARIANT for an in-place change.
    /// </summary>
    [DllImport("BusNavHwEdit.dll")]
    internal static extern int VariantChangeType(global::tagVARIANT* a0, global::tagVARIANT* a1, int a2, ushort a3);

    [DllImport("BusNavHwEdit.dll")]
    internal static extern void VariantClear(global::tagVARIANT* a0);

    /// <summary>
    /// A VARIANT must pass through VariantInit before its first use as an output, and later through
    /// VariantClear so that any string or interface it holds is released.
    /// </summary>
    [DllImport("BusNavHwEdit.dll")]
    internal static extern void VariantInit(global::tagVARIANT* a0);

    [DllImport("BusNavHwEdit.dll")]
    internal static extern void wcscpy(char* a0, char* a1);

    /// <summary>
    /// Counts 16-bit units before the terminating 0, so "abc" gives 3. A surrogate pair counts as
    /// 2.
    /// </summary>
    [DllImport("BusNavHwEdit.dll")]
    internal static extern uint wcslen(char* a0);

    [DllImport("BusNavHwEdit.dll")]
    internal static extern void WriteBytes(global::CArchive* a0, int* a1, uint a2);

    /// <summary>
    /// WriteCount and ReadCount carry a uint count through the archive, which lets a reader learn
    /// how many bytes or items follow before reading them.
    /// </summary>
    [DllImport("BusNavHwEdit.dll")]
    internal static extern void WriteCount(global::CArchive* a0, uint a1);
}
