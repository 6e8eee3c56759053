/*
 * Declares the native entry points that the helpers call in SignalInfo.dll and implements, over
 * raw pointers and fixed byte offsets, helpers for a native signal data tree in which categories
 * hold groups and groups hold parameters. Entry points that take a CSignalInfo object read data
 * pointers stored in that object, look parameters up by id, and report failure as a negative code
 * and success as 0. Other helpers grow and serialize arrays of 16-byte print items, manage string
 * and parameter vectors, tree nodes, temporary buffers and critical sections, and check sizes for
 * overflow. Array lookups send out-of-range indexes to AfxThrowInvalidArgException, and iterator
 * checks call _invalid_parameter_noinfo. The last part of the class handles module start-up and
 * shutdown: it keeps static flags and counters, holds a load-error message through a GCHandle,
 * builds encoded exit-callback lists, and counts nested module-lock entries so that release
 * happens only when the outermost holder leaves.
 */
using System;
using System.Diagnostics;
using System.Runtime.CompilerServices;
using System.Runtime.ConstrainedExecution;
using System.Runtime.InteropServices;
using System.Security;
using System.Threading;
using Syritia.SecurityManager;
using PrmLib;
using SignalInfoView;

internal partial class Module1
{
	/// <summary>
	/// The first OnAppDomainUnload call that passes the exitHooksRegistered check sets this to 1
	/// through Interlocked.Exchange, so the app-domain exit callbacks run at most once;
	/// ResetAppExitGuard sets it back to 0. FixedAddressValueType keeps this static, and every
	/// other static marked with it, at one address for the life of the app domain, so native
	/// pointers taken to them stay valid.
	/// </summary>
	[FixedAddressValueType]
	internal static int appExitGuard;

	/// <summary>
	/// Cleared to its default value by ResetShutdownState; the load, startup and unload states
	/// below are cleared the same way by their own Reset methods.
	/// </summary>
	[FixedAddressValueType]
	internal static b.Progress.State shutdownState;

	[FixedAddressValueType]
	internal static bool isInitialized;

	[FixedAddressValueType]
	internal static b.Progress.State startupState;

	/// <summary>
	/// OnAppDomainUnload does nothing unless this is nonzero, so ResetExitHooksRegistered turns
	/// later unload events into no-ops.
	/// </summary>
	[FixedAddressValueType]
	internal static int exitHooksRegistered;

	[FixedAddressValueType]
	internal static b.Progress.State loadState;

	[FixedAddressValueType]
	internal static b.Progress.State unloadState;

	/// <summary>
	/// Capacity of the app-domain exit list, counted in entries; _initatexit_app_domain sets it to
	/// 32, which matches its 128-byte block at 4 bytes per entry.
	/// </summary>
	[FixedAddressValueType]
	internal static uint __exit_list_size_app_domain;

	/// <summary>
	/// Both list pointers hold the value returned by _encode_pointer, not a raw address;
	/// _initatexit_app_domain makes begin equal to end, so the list starts empty.
	/// </summary>
	[FixedAddressValueType]
	internal unsafe static delegate*<void>* __onexitbegin_app_domain;

	[FixedAddressValueType]
	internal unsafe static delegate*<void>* __onexitend_app_domain;

	/// <summary>
	/// Raw GCHandle value that GetModuleHandleValue turns back into a GCHandle, with null meaning
	/// no handle; EnterModuleLock sets it to null when it has to create a new lock object.
	/// </summary>
	[FixedAddressValueType]
	internal unsafe static void* moduleHandlePtr;

	/// <summary>
	/// Nesting depth for EnterModuleLock and ExitModuleLock. It restarts at 0 when a new lock
	/// object is created, and ExitModuleLock calls are() when it falls back to 0, so every entry
	/// needs exactly one exit.
	/// </summary>
	[FixedAddressValueType]
	internal static int lockDepth;

	/// <summary>
	/// Declarations with DllImport bind to exports of SignalInfo.dll, except _resetstkoflw, which
	/// comes from msvcrt.dll. SetLastError is on, so Marshal.GetLastWin32Error is meaningful right
	/// after a call. For ThisCall entries the first parameter is passed as the native this pointer
	/// and must point at a live object of that native type. Helpers call the C# name; the
	/// EntryPoint string is the export that is looked up.
	/// </summary>
	[DllImport("SignalInfo.dll", CallingConvention=CallingConvention.ThisCall, EntryPoint="\u007fameSignalInfo@???0ATL@@QAE@ABV01@@Z", SetLastError=true)]
	[SuppressUnmanagedCodeSecurity]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	public unsafe extern static sbyte GetCharAt(ATL.CSimpleString* p0, int p1);

	/// <summary>
	/// IsStringLess, IsStringEqual and IsStringEqualTo use this, and they read only the sign of the
	/// result or whether it is zero.
	/// </summary>
	[DllImport("SignalInfo.dll", CallingConvention=CallingConvention.ThisCall, EntryPoint="? CollateSignalInfoView_C(D3SignalInfoView)@@YAJPB_WPAU _COLLATEINFO@@PB_W@Z", SetLastError=true)]
	[SuppressUnmanagedCodeSecurity]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	public unsafe extern static int StringCompare(ATL.NativeHandle* p0, sbyte* p1);

	[DllImport("SignalInfo.dll", CallingConvention=CallingConvention.ThisCall, EntryPoint="\u007f.Format@ATL@@QAEXPWrr3@ZZ@Z", SetLastError=true)]
	[SuppressUnmanagedCodeSecurity]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	public unsafe extern static int FindString(ATL.NativeHandle* p0, sbyte* p1, int p2);

	[DllImport("SignalInfo.dll", CallingConvention=CallingConvention.ThisCall, EntryPoint="? GetSignalsInfo_C(D3SignalInfoView)@@YAJPBG00ZZPAVCStringArray@@1@Z", SetLastError=true)]
	[SuppressUnmanagedCodeSecurity]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	public unsafe extern static ATL.NativeHandle* MidString(ATL.NativeHandle* p0, ATL.NativeHandle* p1, int p2, int p3);

	[DllImport("SignalInfo.dll", CallingConvention=CallingConvention.ThisCall, EntryPoint="? GetSignalInfo_C(D3SignalInfoView)@@YAPBGPBG0I@Z", SetLastError=true)]
	[SuppressUnmanagedCodeSecurity]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	public unsafe extern static ATL.NativeHandle* LeftString(ATL.NativeHandle* p0, ATL.NativeHandle* p1, int p2);

	[DllImport("SignalInfo.dll", CallingConvention=CallingConvention.ThisCall, EntryPoint="\u007fusInfoView@CSignalInfoView@@QAE@ABV0@@Z", SetLastError=true)]
	[SuppressUnmanagedCodeSecurity]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	public unsafe extern static ATL.NativeHandle* RightString(ATL.NativeHandle* p0, ATL.NativeHandle* p1, int p2);

	[DllImport("SignalInfo.dll", CallingConvention=CallingConvention.ThisCall, EntryPoint="??6WritingStream@@QAEABV0@G@Z", SetLastError=true)]
	[SuppressUnmanagedCodeSecurity]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	public unsafe extern static uint ArchiveRead(CArchive* p0, void* p1, uint p2);

	[DllImport("SignalInfo.dll", CallingConvention=CallingConvention.StdCall, EntryPoint="? signalInfoPrint@@YAHPAX0@Z", SetLastError=true)]
	[SuppressUnmanagedCodeSecurity]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	public unsafe extern static void AfxThrowArchiveException(int p0, sbyte* p1);

	[DllImport("SignalInfo.dll", CallingConvention=CallingConvention.ThisCall, EntryPoint="\u007f?show@CSignalInfoView@@QAE@ABV0@@Z", SetLastError=true)]
	[SuppressUnmanagedCodeSecurity]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	public unsafe extern static void ArchiveWrite(CArchive* p0, void* p1, uint p2);

	[DllImport("SignalInfo.dll", CallingConvention=CallingConvention.Cdecl, SetLastError=true)]
	[SuppressUnmanagedCodeSecurity]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	public unsafe extern static void* AllocArray(uint p0);

	/// <summary>
	/// SerializePrintItems uses this and ArchiveWriteCount below to read or write the element count
	/// that comes before the raw item bytes.
	/// </summary>
	[DllImport("SignalInfo.dll", CallingConvention=CallingConvention.ThisCall, EntryPoint="??6LoadingStream@@QAEIPA_WI@Z", SetLastError=true)]
	[SuppressUnmanagedCodeSecurity]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	public unsafe extern static uint ArchiveReadCount(CArchive* p0);

	[DllImport("SignalInfo.dll", CallingConvention=CallingConvention.ThisCall, EntryPoint="??6WritingStream@@QAEABV0@I@Z", SetLastError=true)]
	[SuppressUnmanagedCodeSecurity]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	public unsafe extern static void ArchiveWriteCount(CArchive* p0, uint p1);

	[DllImport("SignalInfo.dll", CallingConvention=CallingConvention.ThisCall, EntryPoint="\u007f\u00754SignalInfo_C@@QAE@ABV01@@Z", SetLastError=true)]
	[SuppressUnmanagedCodeSecurity]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	public unsafe extern static std.af* ConstructStdString(std.af* p0, sbyte* p1);

	[DllImport("SignalInfo.dll", CallingConvention=CallingConvention.ThisCall, EntryPoint="\u007fg ???0?$basic_exception@D@std@@QAE@PBD@Z", SetLastError=true)]
	[SuppressUnmanagedCodeSecurity]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	public unsafe extern static std.exception* ConstructException(std.exception* p0, sbyte** p1);

	[DllImport("SignalInfo.dll", CallingConvention=CallingConvention.ThisCall, EntryPoint="\u007fg ???0?$basic_exception@D@std@@QAE@ABV?$exception@D@1@@Z", SetLastError=true)]
	[SuppressUnmanagedCodeSecurity]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	public unsafe extern static std.exception* ConstructException(std.exception* p0, std.exception* p1);

	[DllImport("SignalInfo.dll", CallingConvention=CallingConvention.ThisCall, EntryPoint="\u007fg ??4?$basic_exception@D@std@@QAEAAV?$exception@D@1@ABV21@@Z", SetLastError=true)]
	[SuppressUnmanagedCodeSecurity]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	public unsafe extern static std.af* ConstructStdString(std.af* p0, std.af* p1);

	[DllImport("SignalInfo.dll", CallingConvention=CallingConvention.ThisCall, EntryPoint="\u007f4???1?$basic_exception@D@std@@UAE@XZ", SetLastError=true)]
	[SuppressUnmanagedCodeSecurity]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	public unsafe extern static void DestroyStdString(std.af* p0);

	[DllImport("SignalInfo.dll", CallingConvention=CallingConvention.ThisCall, EntryPoint="\u007f?what@?$basic_exception@D@std@@UBEPBDXZ", SetLastError=true)]
	[SuppressUnmanagedCodeSecurity]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	public unsafe extern static sbyte* GetStdStringChars(std.af* p0);

	[DllImport("SignalInfo.dll", CallingConvention=CallingConvention.StdCall, SetLastError=true)]
	[SuppressUnmanagedCodeSecurity]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	public unsafe extern static void _CxxThrowException(void* p0, _s__ThrowInfo* p1);

	/// <summary>
	/// Every vector and tree iterator check below calls this when an iterator has no container tag
	/// or its position falls outside the container's range.
	/// </summary>
	[DllImport("SignalInfo.dll", CallingConvention=CallingConvention.Cdecl, SetLastError=true)]
	[SuppressUnmanagedCodeSecurity]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	public unsafe extern static void _invalid_parameter_noinfo();

	[DllImport("SignalInfo.dll", CallingConvention=CallingConvention.StdCall, SetLastError=true)]
	[SuppressUnmanagedCodeSecurity]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	public unsafe extern static int GetTextExtentPoint32A(HDC__* p0, sbyte* p1, int p2, tagSIZE* p3);

	[DllImport("SignalInfo.dll", CallingConvention=CallingConvention.ThisCall, EntryPoint="\u007f", SetLastError=true)]
	[SuppressUnmanagedCodeSecurity]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	public unsafe extern static void SetStringAtGrow(CStringArray* p0, int p1, ATL.NativeHandle* p2);

	[DllImport("SignalInfo.dll", CallingConvention=CallingConvention.StdCall, SetLastError=true)]
	[SuppressUnmanagedCodeSecurity]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	public unsafe extern static int GetTextExtentExPointA(HDC__* p0, sbyte* p1, int p2, int p3, int* p4, int* p5, tagSIZE* p6);

	[DllImport("SignalInfo.dll", CallingConvention=CallingConvention.ThisCall, EntryPoint="\u007fXStringManager@ATL@@UAEPAXI@Z", SetLastError=true)]
	[SuppressUnmanagedCodeSecurity]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	public unsafe extern static ATL.NativeHandle* ConstructString(ATL.NativeHandle* p0, ATL.NativeHandle* p1);

	[DllImport("SignalInfo.dll", CallingConvention=CallingConvention.ThisCall, EntryPoint="\u007fAdd@CStringArray@@QAEXHPBD@Z", SetLastError=true)]
	[SuppressUnmanagedCodeSecurity]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	public unsafe extern static void SetStringAtGrow(CStringArray* p0, int p1, sbyte* p2);

	/// <summary>
	/// Raised by the index checks in GetPointerArrayElement, GetStringElement and
	/// GetPrintItemChecked, by SetPrintItemCount for a negative size or a wrapped capacity, and by
	/// WritePrintItems when the buffer is null but the count is not.
	/// </summary>
	[DllImport("SignalInfo.dll", CallingConvention=CallingConvention.StdCall, SetLastError=true)]
	[SuppressUnmanagedCodeSecurity]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	public unsafe extern static void AfxThrowInvalidArgException();

	[DllImport("SignalInfo.dll", CallingConvention=CallingConvention.ThisCall, EntryPoint="\u007fXStringManager@ATL@@UAEPAXIHH@Z", SetLastError=true)]
	[SuppressUnmanagedCodeSecurity]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	public unsafe extern static ATL.NativeHandle* AssignString(ATL.NativeHandle* p0, ATL.NativeHandle* p1);

	[DllImport("SignalInfo.dll", CallingConvention=CallingConvention.ThisCall, EntryPoint="\u007f\t", SetLastError=true)]
	[SuppressUnmanagedCodeSecurity]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	public unsafe extern static void DestroyStringArray(CStringArray* p0);

	[DllImport("SignalInfo.dll", CallingConvention=CallingConvention.ThisCall, EntryPoint="? Copy_SignalPrintArray@@YAXPAVCStringArray@@0@Z", SetLastError=true)]
	[SuppressUnmanagedCodeSecurity]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	public unsafe extern static CStringArray* ConstructStringArray(CStringArray* p0);

	[DllImport("SignalInfo.dll", CallingConvention=CallingConvention.ThisCall, EntryPoint="\u007f\n", SetLastError=true)]
	[SuppressUnmanagedCodeSecurity]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	public unsafe extern static int SetDcMode(CDC* p0, int p1);

	[DllImport("SignalInfo.dll", CallingConvention=CallingConvention.ThisCall, EntryPoint="\u007fsToCreate@Controller@CSignalInfoModule@@AAE_NXZ", SetLastError=true)]
	[SuppressUnmanagedCodeSecurity]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	public unsafe extern static void DrawDcEdge(CDC* p0, tagRECT* p1, uint p2);

	[DllImport("SignalInfo.dll", CallingConvention=CallingConvention.StdCall, SetLastError=true)]
	[SuppressUnmanagedCodeSecurity]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	public unsafe extern static int InflateRect(tagRECT* p0, int p1, int p2);

	[DllImport("SignalInfo.dll", CallingConvention=CallingConvention.StdCall, SetLastError=true)]
	[SuppressUnmanagedCodeSecurity]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	public unsafe extern static int Rectangle(HDC__* p0, int p1, int p2, int p3, int p4);

	[DllImport("SignalInfo.dll", CallingConvention=CallingConvention.StdCall, SetLastError=true)]
	[SuppressUnmanagedCodeSecurity]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	public unsafe extern static int GetTextMetricsA(HDC__* p0, tagTEXTMETRICA* p1);

	[DllImport("SignalInfo.dll", CallingConvention=CallingConvention.StdCall, SetLastError=true)]
	[SuppressUnmanagedCodeSecurity]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	public unsafe extern static CWinThread* AfxGetThread();

	[DllImport("SignalInfo.dll", CallingConvention=CallingConvention.StdCall, SetLastError=true)]
	[SuppressUnmanagedCodeSecurity]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	public unsafe extern static sbyte* prdGetProductName();

	[DllImport("SignalInfo.dll", CallingConvention=CallingConvention.StdCall, SetLastError=true)]
	[SuppressUnmanagedCodeSecurity]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	public unsafe extern static int MessageBoxA(HWND__* p0, sbyte* p1, sbyte* p2, uint p3);

	[DllImport("SignalInfo.dll", CallingConvention=CallingConvention.StdCall, SetLastError=true)]
	[SuppressUnmanagedCodeSecurity]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	public unsafe extern static int CopyRect(tagRECT* p0, tagRECT* p1);

	[DllImport("SignalInfo.dll", CallingConvention=CallingConvention.ThisCall, EntryPoint="\u0085ManagerImpl::GetProgressBar@Progress@b@@QAEPAV12@XZ", SetLastError=true)]
	[SuppressUnmanagedCodeSecurity]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	public unsafe extern static HDC__* GetSafeHdc(CDC* p0);

	[DllImport("SignalInfo.dll", CallingConvention=CallingConvention.ThisCall, EntryPoint="\u007ftCreate@ControllerBase@D3SignalInfoView@@IAE_NXZ", SetLastError=true)]
	[SuppressUnmanagedCodeSecurity]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	public unsafe extern static int AttachGdiObject(CGdiObject* p0, void* p1);

	[DllImport("SignalInfo.dll", CallingConvention=CallingConvention.StdCall, SetLastError=true)]
	[SuppressUnmanagedCodeSecurity]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	public unsafe extern static HFONT__* CreateFontIndirectA(tagLOGFONTA* p0);

	[DllImport("SignalInfo.dll", CallingConvention=CallingConvention.StdCall, SetLastError=true)]
	[SuppressUnmanagedCodeSecurity]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	public unsafe extern static int GetDeviceCaps(HDC__* p0, int p1);

	[DllImport("SignalInfo.dll", CallingConvention=CallingConvention.StdCall, SetLastError=true)]
	[SuppressUnmanagedCodeSecurity]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	public static extern int MulDiv(int p0, int p1, int p2);

	[DllImport("SignalInfo.dll", CallingConvention=CallingConvention.StdCall, SetLastError=true)]
	[SuppressUnmanagedCodeSecurity]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	public unsafe extern static sbyte* lstrcpyA(sbyte* p0, sbyte* p1);

	[DllImport("SignalInfo.dll", CallingConvention=CallingConvention.Cdecl, SetLastError=true)]
	[SuppressUnmanagedCodeSecurity]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	public unsafe extern static void* memset(void* p0, int p1, uint p2);

	[DllImport("SignalInfo.dll", CallingConvention=CallingConvention.ThisCall, EntryPoint="\u007fget_Name@SignalInfoPrintTemplate@@IAEPBDXZ", SetLastError=true)]
	[SuppressUnmanagedCodeSecurity]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	public unsafe extern static void TruncateString(ATL.CSimpleString* p0, int p1);

	[DllImport("SignalInfo.dll", CallingConvention=CallingConvention.Cdecl, SetLastError=true)]
	[SuppressUnmanagedCodeSecurity]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	public unsafe extern static int GetSinglePropertyLptStr(uint p0, sbyte* p1, int p2);

	[DllImport("SignalInfo.dll", CallingConvention=CallingConvention.Cdecl, SetLastError=true)]
	[SuppressUnmanagedCodeSecurity]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	public unsafe extern static int QueryNativeState();

	[DllImport("SignalInfo.dll", CallingConvention=CallingConvention.ThisCall, EntryPoint="\u007f\u007eXString@ATL@@UAEPAXIPBDH@Z", SetLastError=true)]
	[SuppressUnmanagedCodeSecurity]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	public unsafe extern static ATL.NativeHandle* ConstructString(ATL.NativeHandle* p0, sbyte* p1);

	[DllImport("SignalInfo.dll", CallingConvention=CallingConvention.ThisCall, EntryPoint="\u007f", SetLastError=true)]
	[SuppressUnmanagedCodeSecurity]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	public unsafe extern static int AttachDc(CDC* p0, HDC__* p1);

	[DllImport("SignalInfo.dll", CallingConvention=CallingConvention.ThisCall, EntryPoint="? GetSignalSpecifInfo@@YAPAVCSignalSpecifInfo@@XZ", SetLastError=true)]
	[SuppressUnmanagedCodeSecurity]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	public unsafe extern static void DestroyDc(CDC* p0);

	[DllImport("SignalInfo.dll", CallingConvention=CallingConvention.ThisCall, EntryPoint="\u007fuGDI@CDC@@QAEXGW4ArcDirection@@H@Z", SetLastError=true)]
	[SuppressUnmanagedCodeSecurity]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	public unsafe extern static CDC* ConstructDc(CDC* p0);

	/// <summary>
	/// Raw native allocation; InitSignalGroup uses it for the 68-byte data block and frees that
	/// block with the single-argument delete if construction throws.
	/// </summary>
	[DllImport("SignalInfo.dll", CallingConvention=CallingConvention.Cdecl, SetLastError=true)]
	[SuppressUnmanagedCodeSecurity]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	public unsafe extern static void* @new(uint p0);

	[DllImport("SignalInfo.dll", CallingConvention=CallingConvention.ThisCall, EntryPoint="\u007f\b", SetLastError=true)]
	[SuppressUnmanagedCodeSecurity]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	public unsafe extern static int LoadStringResource(ATL.NativeHandle* p0, uint p1);

	[DllImport("SignalInfo.dll", CallingConvention=CallingConvention.StdCall, SetLastError=true)]
	[SuppressUnmanagedCodeSecurity]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	public unsafe extern static char* SysAllocString(char* p0);

	[DllImport("SignalInfo.dll", CallingConvention=CallingConvention.Cdecl, SetLastError=true)]
	[SuppressUnmanagedCodeSecurity]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	public unsafe extern static int GetNativeInterface(int p0, void** p1);

	[DllImport("SignalInfo.dll", CallingConvention=CallingConvention.StdCall, SetLastError=true)]
	[SuppressUnmanagedCodeSecurity]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	public unsafe extern static int AfxDeactivateActCtx(uint p0, uint p1);

	[SuppressUnmanagedCodeSecurity]
	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
	public unsafe extern static AFX_MODULE_STATE* AfxGetStaticModuleState();

	[DllImport("SignalInfo.dll", CallingConvention=CallingConvention.ThisCall, EntryPoint="\u007fXStringManager@ATL@@UAEPAPAXIABV12@@Z", SetLastError=true)]
	[SuppressUnmanagedCodeSecurity]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	public unsafe extern static AFX_MAINTAIN_STATE2* ConstructMaintainState(AFX_MAINTAIN_STATE2* p0, AFX_MODULE_STATE* p1);

	[DllImport("SignalInfo.dll", CallingConvention=CallingConvention.ThisCall, EntryPoint="\u007fHandle@CGdiObject@@QAEIXZ", SetLastError=true)]
	[SuppressUnmanagedCodeSecurity]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	public unsafe extern static int DeleteGdiObject(CGdiObject* p0);

	[DllImport("SignalInfo.dll", CallingConvention=CallingConvention.Cdecl, SetLastError=true)]
	[SuppressUnmanagedCodeSecurity]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	public unsafe extern static void __CxxUnregisterExceptionObject(void* p0, int p1);

	[DllImport("SignalInfo.dll", CallingConvention=CallingConvention.Cdecl, SetLastError=true)]
	[SuppressUnmanagedCodeSecurity]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	public unsafe extern static int __CxxQueryExceptionSize();

	[DllImport("SignalInfo.dll", CallingConvention=CallingConvention.Cdecl, SetLastError=true)]
	[SuppressUnmanagedCodeSecurity]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	public unsafe extern static int __CxxDetectRethrow(void* p0);

	[DllImport("SignalInfo.dll", CallingConvention=CallingConvention.Cdecl, SetLastError=true)]
	[SuppressUnmanagedCodeSecurity]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	public unsafe extern static int __CxxRegisterExceptionObject(void* p0, void* p1);

	[DllImport("SignalInfo.dll", CallingConvention=CallingConvention.Cdecl, SetLastError=true)]
	[SuppressUnmanagedCodeSecurity]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	public unsafe extern static int __CxxExceptionFilter(void* p0, void* p1, int p2, void* p3);

	[DllImport("SignalInfo.dll", CallingConvention=CallingConvention.StdCall, SetLastError=true)]
	[SuppressUnmanagedCodeSecurity]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	public unsafe extern static int AfxMessageBox(sbyte* p0, uint p1, uint p2);

	[DllImport("SignalInfo.dll", CallingConvention=CallingConvention.Cdecl, SetLastError=true)]
	[SuppressUnmanagedCodeSecurity]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	public unsafe extern static void FreeArray(void* p0);

	/// <summary>
	/// The single-argument delete frees native blocks. The two-argument delete further down is a
	/// separate managed overload whose body is empty.
	/// </summary>
	[DllImport("SignalInfo.dll", CallingConvention=CallingConvention.Cdecl, SetLastError=true)]
	[SuppressUnmanagedCodeSecurity]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	public unsafe extern static void delete(void* p0);

	[DllImport("SignalInfo.dll", CallingConvention=CallingConvention.ThisCall, EntryPoint="\u007f4?$basic_exception@D@std@@UAE@XZ", SetLastError=true)]
	[SuppressUnmanagedCodeSecurity]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	public unsafe extern static void DestroyException(std.exception* p0);

	[DllImport("SignalInfo.dll", CallingConvention=CallingConvention.ThisCall, EntryPoint="\u007f0???0?$basic_exception@D@std@@QAE@ABV?$basic_exception@D@1@HH@Z", SetLastError=true)]
	[SuppressUnmanagedCodeSecurity]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	public unsafe extern static std.exception* ConstructException(std.exception* p0);

	[DllImport("SignalInfo.dll", CallingConvention=CallingConvention.ThisCall, EntryPoint="? Length@AddedParameterInfo@SignalInfoView@@QBEHXZ", SetLastError=true)]
	[SuppressUnmanagedCodeSecurity]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	public unsafe extern static int GetStringLength(ATL.CSimpleString* p0);

	[DllImport("SignalInfo.dll", CallingConvention=CallingConvention.ThisCall, EntryPoint="? left@AddedParameterInfo@SignalInfoView@@QBEPBDH@Z", SetLastError=true)]
	[SuppressUnmanagedCodeSecurity]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	public unsafe extern static sbyte* GetStringBuffer(ATL.CSimpleString* p0, int p1);

	[DllImport("SignalInfo.dll", CallingConvention=CallingConvention.Cdecl, SetLastError=true)]
	[SuppressUnmanagedCodeSecurity]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	public unsafe extern static int memcpy_s(void* p0, uint p1, void* p2, uint p3);

	[DllImport("SignalInfo.dll", CallingConvention=CallingConvention.ThisCall, EntryPoint="\u007fXStringManager@ATL@@UAEPAXIPBD@Z", SetLastError=true)]
	[SuppressUnmanagedCodeSecurity]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	public unsafe extern static ATL.NativeHandle* AssignString(ATL.NativeHandle* p0, sbyte* p1);

	[DllImport("SignalInfo.dll", CallingConvention=CallingConvention.ThisCall, EntryPoint="? Left@AddedParameterInfo@SignalInfoView@@QBEPBDXZ", SetLastError=true)]
	[SuppressUnmanagedCodeSecurity]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	public unsafe extern static sbyte* GetStringChars(ATL.CSimpleString* p0);

	[DllImport("SignalInfo.dll", CallingConvention=CallingConvention.ThisCall, EntryPoint="\u007fSet@CStringArray@@UAEXABV0@@Z", SetLastError=true)]
	[SuppressUnmanagedCodeSecurity]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	public unsafe extern static void DestroyString(ATL.NativeHandle* p0);

	/// <summary>
	/// Reached from ThrowHResult and AfxCrtErrorCheck, so every allocation helper here that reports
	/// an out-of-memory result ends up here.
	/// </summary>
	[DllImport("SignalInfo.dll", CallingConvention=CallingConvention.StdCall, SetLastError=true)]
	[SuppressUnmanagedCodeSecurity]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	public unsafe extern static void AfxThrowMemoryException();

	[DllImport("SignalInfo.dll", CallingConvention=CallingConvention.ThisCall, EntryPoint="\u007fXStringManager@ATL@@UAEPAXI@Z", SetLastError=true)]
	[SuppressUnmanagedCodeSecurity]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	public unsafe extern static ATL.NativeHandle* ConstructString(ATL.NativeHandle* p0);

	[DllImport("SignalInfo.dll", CallingConvention=CallingConvention.StdCall, SetLastError=true)]
	[SuppressUnmanagedCodeSecurity]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	public unsafe extern static void CoTaskMemFree(void* p0);

	[DllImport("SignalInfo.dll", CallingConvention=CallingConvention.ThisCall, EntryPoint="\u007fXStringManager@ATL@@UAEPAXIPB_W@Z", SetLastError=true)]
	[SuppressUnmanagedCodeSecurity]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	public unsafe extern static ATL.NativeHandle* AssignString(ATL.NativeHandle* p0, char* p1);

	[DllImport("SignalInfo.dll", CallingConvention=CallingConvention.ThisCall, EntryPoint="\u007fXStringManager@ATL@@UAEPAXIPAX@Z", SetLastError=true)]
	[SuppressUnmanagedCodeSecurity]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	public unsafe extern static ATL.NativeHandle* ConstructString(ATL.NativeHandle* p0, char* p1);

	[DllImport("SignalInfo.dll", CallingConvention=CallingConvention.Cdecl, SetLastError=true)]
	[SuppressUnmanagedCodeSecurity]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	public unsafe extern static int GetBusNavInterface(_GUID* p0, void** p1);

	[DllImport("SignalInfo.dll", CallingConvention=CallingConvention.ThisCall, EntryPoint="? SetAtGrow@CStringArray@@QAEXHPB_W@Z", SetLastError=true)]
	[SuppressUnmanagedCodeSecurity]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	public unsafe extern static void RemoveStringsAt(CStringArray* p0, int p1, int p2);

	[DllImport("SignalInfo.dll", CallingConvention=CallingConvention.Cdecl, SetLastError=true)]
	[SuppressUnmanagedCodeSecurity]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	public unsafe extern static int GetSecurityManagerInterface(ISecurityManager** p0);

	[DllImport("SignalInfo.dll", CallingConvention=CallingConvention.Cdecl, SetLastError=true)]
	[SuppressUnmanagedCodeSecurity]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	public unsafe extern static std.af* ConcatStdString(std.af* p0, std.af* p1, std.af* p2);

	[DllImport("SignalInfo.dll", CallingConvention=CallingConvention.Cdecl, SetLastError=true)]
	[SuppressUnmanagedCodeSecurity]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	public unsafe extern static std.af* ConcatStdString(std.af* p0, std.af* p1, sbyte* p2);

	[DllImport("SignalInfo.dll", CallingConvention=CallingConvention.ThisCall, EntryPoint="\u007fAttachStringManager@CComBSTR@@QAEPAV2@PAVIAtlStringMgr@ATL@@@Z", SetLastError=true)]
	[SuppressUnmanagedCodeSecurity]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	public unsafe extern static ATL.CSimpleString* ConstructSimpleString(ATL.CSimpleString* p0, ATL.IAtlStringMgr* p1);

	[DllImport("SignalInfo.dll", CallingConvention=CallingConvention.StdCall, SetLastError=true)]
	[SuppressUnmanagedCodeSecurity]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	public unsafe extern static ATL.IAtlStringMgr* AfxGetStringManager();

	[DllImport("SignalInfo.dll", CallingConvention=CallingConvention.ThisCall, EntryPoint="? Reverse@CStringArray@@QAEXXZ", SetLastError=true)]
	[SuppressUnmanagedCodeSecurity]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	public unsafe extern static void DestroySimpleString(ATL.CSimpleString* p0);

	[DllImport("SignalInfo.dll", CallingConvention=CallingConvention.Cdecl, SetLastError=true)]
	[SuppressUnmanagedCodeSecurity]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	public unsafe extern static int memmove_s(void* p0, uint p1, void* p2, uint p3);

	[DllImport("SignalInfo.dll", CallingConvention=CallingConvention.ThisCall, EntryPoint="? Compare@ATL@@QBEHPBD@Z", SetLastError=true)]
	[SuppressUnmanagedCodeSecurity]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	public unsafe extern static int StringCompareNoCase(ATL.NativeHandle* p0, sbyte* p1);

	[DllImport("SignalInfo.dll", CallingConvention=CallingConvention.ThisCall, EntryPoint="? Tokenize@ATL@@QBE?AV?$CSimpleStringT@D$0A@@ATL@@PBDHABV?$StringSpanIncluding@$0A@@Strings@4@AAH@Z", SetLastError=true)]
	[SuppressUnmanagedCodeSecurity]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	public unsafe extern static ATL.NativeHandle* TokenizeString(ATL.NativeHandle* p0, ATL.NativeHandle* p1, sbyte* p2, int* p3);

	[DllImport("SignalInfo.dll", CallingConvention=CallingConvention.Cdecl, SetLastError=true)]
	[SuppressUnmanagedCodeSecurity]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	public unsafe extern static void ConcatenateStrings(ATL.CSimpleString* p0, sbyte* p1, int p2, sbyte* p3, int p4);

	[DllImport("SignalInfo.dll", CallingConvention=CallingConvention.ThisCall, EntryPoint="\u007f", SetLastError=true)]
	[SuppressUnmanagedCodeSecurity]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	public unsafe extern static ATL.NativeHandle* ConstructString(ATL.NativeHandle* p0, ATL.IAtlStringMgr* p1);

	[DllImport("SignalInfo.dll", CallingConvention=CallingConvention.ThisCall, EntryPoint="\u007f", SetLastError=true)]
	[SuppressUnmanagedCodeSecurity]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	public unsafe extern static ATL.IAtlStringMgr* GetStringManager(ATL.NativeHandle* p0);

	[DllImport("SignalInfo.dll", CallingConvention=CallingConvention.ThisCall, EntryPoint="\u007fXStringManager@ATL@@UAEPAXIPBD0@Z", SetLastError=true)]
	[SuppressUnmanagedCodeSecurity]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	public unsafe extern static ATL.NativeHandle* ConstructString(ATL.NativeHandle* p0, sbyte* p1, int p2);

	[DllImport("SignalInfo.dll", CallingConvention=CallingConvention.ThisCall, EntryPoint="\u007fXStringManager@ATL@@UAEPAXIPBG0@Z", SetLastError=true)]
	[SuppressUnmanagedCodeSecurity]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	public unsafe extern static ATL.NativeHandle* ConstructString(ATL.NativeHandle* p0, char* p1, int p2);

	[DllImport("SignalInfo.dll", CallingConvention=CallingConvention.Cdecl, SetLastError=true)]
	[SuppressUnmanagedCodeSecurity]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	public unsafe extern static void* malloc(uint p0);

	[DllImport("SignalInfo.dll", CallingConvention=CallingConvention.Cdecl, SetLastError=true)]
	[SuppressUnmanagedCodeSecurity]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	public unsafe extern static void free(void* p0);

	[DllImport("SignalInfo.dll", CallingConvention=CallingConvention.StdCall, SetLastError=true)]
	[SuppressUnmanagedCodeSecurity]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	public unsafe extern static uint AfxReadStringLength(CArchive* p0, int* p1);

	[DllImport("SignalInfo.dll", CallingConvention=CallingConvention.StdCall, SetLastError=true)]
	[SuppressUnmanagedCodeSecurity]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	public unsafe extern static void AfxWriteStringLength(CArchive* p0, uint p1, int p2);

	[DllImport("SignalInfo.dll", CallingConvention=CallingConvention.ThisCall, EntryPoint="? InsertAt@CPtrArray@@QAEXHPAX@Z", SetLastError=true)]
	[SuppressUnmanagedCodeSecurity]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	public unsafe extern static void SetPointerAtGrow(CPtrArray* p0, int p1, void* p2);

	[DllImport("SignalInfo.dll", CallingConvention=CallingConvention.ThisCall, EntryPoint="\u007fWritingStream@@QAEXX", SetLastError=true)]
	[SuppressUnmanagedCodeSecurity]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	public unsafe extern static void ArchiveWriteValue(CArchive* p0, uint p1);

	[DllImport("SignalInfo.dll", CallingConvention=CallingConvention.ThisCall, EntryPoint="\u007f? _Grow@?$list@HV?$allocator@H@std@@@std@@AAEXXZ", SetLastError=true)]
	[SuppressUnmanagedCodeSecurity]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	public unsafe extern static void AbortArchive(CArchive* p0);

	[DllImport("SignalInfo.dll", CallingConvention=CallingConvention.ThisCall, EntryPoint="\u007f? SetAtGrow@CPtrArray@@QAEXHPAX@Z", SetLastError=true)]
	[SuppressUnmanagedCodeSecurity]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	public unsafe extern static void RemovePointersAt(CPtrArray* p0, int p1, int p2);

	[DllImport("SignalInfo.dll", CallingConvention=CallingConvention.StdCall, SetLastError=true)]
	[SuppressUnmanagedCodeSecurity]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	public unsafe extern static int WideCharToMultiByte(uint p0, uint p1, char* p2, int p3, sbyte* p4, int p5, sbyte* p6, int* p7);

	[DllImport("SignalInfo.dll", CallingConvention=CallingConvention.StdCall, SetLastError=true)]
	[SuppressUnmanagedCodeSecurity]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	public unsafe extern static int lstrlenW(char* p0);

	[DllImport("SignalInfo.dll", CallingConvention=CallingConvention.Cdecl, SetLastError=true)]
	[SuppressUnmanagedCodeSecurity]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	public unsafe extern static int GetNodeAttribute(IXMLDOMNode* p0, char* p1, ATL.NativeHandle* p2);

	[DllImport("SignalInfo.dll", CallingConvention=CallingConvention.Cdecl, SetLastError=true)]
	[SuppressUnmanagedCodeSecurity]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	public unsafe extern static int GetNodeText(IXMLDOMNode* p0, char* p1, ATL.NativeHandle* p2);

	[DllImport("SignalInfo.dll", CallingConvention=CallingConvention.Cdecl, SetLastError=true)]
	[SuppressUnmanagedCodeSecurity]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	public unsafe extern static uint strtoul(sbyte* p0, sbyte** p1, int p2);

	[DllImport("SignalInfo.dll", CallingConvention=CallingConvention.Cdecl, SetLastError=true)]
	[SuppressUnmanagedCodeSecurity]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	public unsafe extern static int isdigit(int p0);

	[DllImport("SignalInfo.dll", CallingConvention=CallingConvention.ThisCall, EntryPoint="? RemoveAll@CPtrArray@@QAEXXZ", SetLastError=true)]
	[SuppressUnmanagedCodeSecurity]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	public unsafe extern static void DestroyPointerArray(CPtrArray* p0);

	[DllImport("SignalInfo.dll", CallingConvention=CallingConvention.ThisCall, EntryPoint="? Copy@CPtrArray@@QAEAAV1@ABV1@@Z", SetLastError=true)]
	[SuppressUnmanagedCodeSecurity]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	public unsafe extern static CPtrArray* ConstructPointerArray(CPtrArray* p0);

	[DllImport("SignalInfo.dll", CallingConvention=CallingConvention.StdCall, SetLastError=true)]
	[SuppressUnmanagedCodeSecurity]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	public unsafe extern static void AfxThrowOleException(int p0);

	[DllImport("SignalInfo.dll", CallingConvention=CallingConvention.Cdecl, SetLastError=true)]
	[SuppressUnmanagedCodeSecurity]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	public unsafe extern static int ParseInt(sbyte* p0);

	[DllImport("SignalInfo.dll", CallingConvention=CallingConvention.ThisCall, EntryPoint="? IsUTF8@CStringT@ATL@@QBE_NXZ", SetLastError=true)]
	[SuppressUnmanagedCodeSecurity]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[return: MarshalAs(UnmanagedType.U1)]
	public unsafe extern static bool IsStringEmpty(ATL.CSimpleString* p0);

	[DllImport("SignalInfo.dll", CallingConvention=CallingConvention.ThisCall, EntryPoint="\u007fABSTRACTMETHODS_DEFINED@@CAXPBDK@Z", SetLastError=true)]
	[SuppressUnmanagedCodeSecurity]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	public unsafe extern static ATL.NativeHandle* AppendString(ATL.NativeHandle* p0, ATL.CSimpleString* p1);

	[DllImport("SignalInfo.dll", CallingConvention=CallingConvention.ThisCall, EntryPoint="? Lookup@CMapStringToPtr@@QBEHPBDAAPAX@Z", SetLastError=true)]
	[SuppressUnmanagedCodeSecurity]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	public unsafe extern static int LookupMapValue(CMapStringToPtr* p0, sbyte* p1, void** p2);

	[DllImport("SignalInfo.dll", CallingConvention=CallingConvention.Cdecl, SetLastError=true)]
	[SuppressUnmanagedCodeSecurity]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[return: MarshalAs(UnmanagedType.U1)]
	public extern static bool IsAuthorizationGranted(RequestedActivity p0);

	[DllImport("SignalInfo.dll", CallingConvention=CallingConvention.ThisCall, EntryPoint="\u007f? operator[]@CMapStringToPtr@@QAEAAPAXPBD@Z", SetLastError=true)]
	[SuppressUnmanagedCodeSecurity]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	public unsafe extern static void** GetMapSlot(CMapStringToPtr* p0, sbyte* p1);

	[DllImport("SignalInfo.dll", CallingConvention=CallingConvention.ThisCall, EntryPoint="\u007fCFile@@UAE@XZ", SetLastError=true)]
	[SuppressUnmanagedCodeSecurity]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	public unsafe extern static void DestroyFile(CFile* p0);

	[DllImport("SignalInfo.dll", CallingConvention=CallingConvention.ThisCall, EntryPoint="\u007f? Read@CArchive@@QAEIPAXI@Z", SetLastError=true)]
	[SuppressUnmanagedCodeSecurity]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	public unsafe extern static void DestroyArchive(CArchive* p0);

	[DllImport("SignalInfo.dll", CallingConvention=CallingConvention.ThisCall, EntryPoint="\u007fArchive@@QAEXXZ", SetLastError=true)]
	[SuppressUnmanagedCodeSecurity]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	public unsafe extern static void CloseArchive(CArchive* p0);

	[DllImport("SignalInfo.dll", CallingConvention=CallingConvention.ThisCall, EntryPoint="\u007fFile@@QAEXXZ", SetLastError=true)]
	[SuppressUnmanagedCodeSecurity]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	public unsafe extern static CArchive* ConstructArchive(CArchive* p0, CFile* p1, uint p2, int p3, void* p4);

	[DllImport("SignalInfo.dll", CallingConvention=CallingConvention.ThisCall, EntryPoint="\u007f? Open@CFile@@QAEHPBDIPAVCFileException@@@Z", SetLastError=true)]
	[SuppressUnmanagedCodeSecurity]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	public unsafe extern static int OpenFileChecked(CFile* p0, sbyte* p1, uint p2, CFileException* p3);

	[DllImport("SignalInfo.dll", CallingConvention=CallingConvention.ThisCall, EntryPoint="\u007fCFile@@QAEXXZ", SetLastError=true)]
	[SuppressUnmanagedCodeSecurity]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	public unsafe extern static void CloseFile(CFile* p0);

	[DllImport("SignalInfo.dll", CallingConvention=CallingConvention.ThisCall, EntryPoint="\u007f? operator=@CFile@@QAEAAV1@ABV1@@Z", SetLastError=true)]
	[SuppressUnmanagedCodeSecurity]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	public unsafe extern static CFile* ConstructFile(CFile* p0);

	[DllImport("SignalInfo.dll", CallingConvention=CallingConvention.Cdecl, SetLastError=true)]
	[SuppressUnmanagedCodeSecurity]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	public unsafe extern static int _access(sbyte* p0, int p1);

	[DllImport("SignalInfo.dll", CallingConvention=CallingConvention.StdCall, SetLastError=true)]
	[SuppressUnmanagedCodeSecurity]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	public unsafe extern static void AfxTryCleanup();

	[DllImport("SignalInfo.dll", CallingConvention=CallingConvention.ThisCall, EntryPoint="\u007fH@AFX_EXCEPTION_LINK@@QAE@XZ", SetLastError=true)]
	[SuppressUnmanagedCodeSecurity]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	public unsafe extern static AFX_EXCEPTION_LINK* GetExceptionLink(AFX_EXCEPTION_LINK* p0);

	[DllImport("SignalInfo.dll", CallingConvention=CallingConvention.ThisCall, EntryPoint="? RemoveAll@CMapStringToPtr@@QAEXXZ", SetLastError=true)]
	[SuppressUnmanagedCodeSecurity]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	public unsafe extern static void ClearMapEntries(CMapStringToPtr* p0);

	[DllImport("SignalInfo.dll", CallingConvention=CallingConvention.StdCall, SetLastError=true)]
	[SuppressUnmanagedCodeSecurity]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	public unsafe extern static void SysFreeString(char* p0);

	[DllImport("SignalInfo.dll", CallingConvention=CallingConvention.Cdecl, SetLastError=true)]
	[SuppressUnmanagedCodeSecurity]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	public unsafe extern static int SelectChildElement(IXMLDOMNode* p0, char* p1, IXMLDOMElement** p2);

	[DllImport("SignalInfo.dll", CallingConvention=CallingConvention.Cdecl, SetLastError=true)]
	[SuppressUnmanagedCodeSecurity]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	public unsafe extern static int GetComponentElement(IComponentManagement* p0, char* p1, IXMLDOMElement** p2);

	[DllImport("SignalInfo.dll", CallingConvention=CallingConvention.ThisCall, EntryPoint="?\u007f? SetAtGrow@CPtrArray@@QAEXHPAX@Z", SetLastError=true)]
	[SuppressUnmanagedCodeSecurity]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	public unsafe extern static void SetPointerArraySize(CPtrArray* p0, int p1, int p2);

	[DllImport("SignalInfo.dll", CallingConvention=CallingConvention.ThisCall, EntryPoint="? RemoveAll_@CMapStringToPtr@@IAEXXZ", SetLastError=true)]
	[SuppressUnmanagedCodeSecurity]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	public unsafe extern static void DestroyMap(CMapStringToPtr* p0);

	[DllImport("SignalInfo.dll", CallingConvention=CallingConvention.ThisCall, EntryPoint="? GetProjectProperties@@YAHPAPAUIMwtProperties@@PBD@Z", SetLastError=true)]
	[SuppressUnmanagedCodeSecurity]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	public unsafe extern static CMapStringToPtr* ConstructMap(CMapStringToPtr* p0, int p1);

	[DllImport("SignalInfo.dll", CallingConvention=CallingConvention.ThisCall, EntryPoint="? InsertAt@CPtrArray@@QAEXHPAX@Z", SetLastError=true)]
	[SuppressUnmanagedCodeSecurity]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	public unsafe extern static ATL.NativeHandle* TrimString(ATL.NativeHandle* p0);

	[DllImport("SignalInfo.dll", CallingConvention=CallingConvention.ThisCall, EntryPoint="\u007f? TrimLeft@CStringT@ATL@@IAEXPBD@Z", SetLastError=true)]
	[SuppressUnmanagedCodeSecurity]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	public unsafe extern static ATL.NativeHandle* AppendString(ATL.NativeHandle* p0, sbyte* p1);

	[DllImport("SignalInfo.dll", CallingConvention=CallingConvention.ThisCall, EntryPoint="\u007fHCT@CStringT@ATL@@QAEHD@Z", SetLastError=true)]
	[SuppressUnmanagedCodeSecurity]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	public unsafe extern static int FindChar(ATL.NativeHandle* p0, sbyte p1);

	[DllImport("SignalInfo.dll", CallingConvention=CallingConvention.Cdecl, SetLastError=true)]
	[SuppressUnmanagedCodeSecurity]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	public unsafe extern static uint strftime(sbyte* p0, uint p1, sbyte* p2, tm* p3);

	[DllImport("SignalInfo.dll", CallingConvention=CallingConvention.Cdecl, SetLastError=true)]
	[SuppressUnmanagedCodeSecurity]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	public unsafe extern static void createTimeFormat(ATL.NativeHandle* p0);

	[DllImport("SignalInfo.dll", CallingConvention=CallingConvention.Cdecl, SetLastError=true)]
	[SuppressUnmanagedCodeSecurity]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	public unsafe extern static void createDateFormat(ATL.NativeHandle* p0);

	[DllImport("SignalInfo.dll", CallingConvention=CallingConvention.Cdecl, SetLastError=true)]
	[SuppressUnmanagedCodeSecurity]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	public unsafe extern static tm* _localtime64(long* p0);

	[DllImport("SignalInfo.dll", CallingConvention=CallingConvention.Cdecl, SetLastError=true)]
	[SuppressUnmanagedCodeSecurity]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	public unsafe extern static int GetProjectProperties(IMwtProperties** p0, sbyte* p1);

	[DllImport("SignalInfo.dll", CallingConvention=CallingConvention.StdCall, SetLastError=true)]
	[SuppressUnmanagedCodeSecurity]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	public static extern uint GetSysColor(int p0);

	[DllImport("SignalInfo.dll", CallingConvention=CallingConvention.ThisCall, EntryPoint="\u007fUseHtml______@CStringArray@@ICEXXZ", SetLastError=true)]
	[SuppressUnmanagedCodeSecurity]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	public unsafe extern static void ReleaseStringBuffer(ATL.CSimpleString* p0);

	[DllImport("SignalInfo.dll", CallingConvention=CallingConvention.ThisCall, EntryPoint="\u007fCException@@UAE@XZ", SetLastError=true)]
	[SuppressUnmanagedCodeSecurity]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	public unsafe extern static void DeleteException(CException* p0);

	[DllImport("SignalInfo.dll", CallingConvention=CallingConvention.Cdecl, SetLastError=true)]
	[SuppressUnmanagedCodeSecurity]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	public unsafe extern static int memcmp(void* p0, void* p1, uint p2);

	[DllImport("SignalInfo.dll", CallingConvention=CallingConvention.StdCall, SetLastError=true)]
	[SuppressUnmanagedCodeSecurity]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	public unsafe extern static int AtlRegisterClassCategoriesHelper(_GUID* p0, ATL._ATL_CATMAP_ENTRY* p1, int p2);

	[DllImport("SignalInfo.dll", CallingConvention=CallingConvention.StdCall, SetLastError=true)]
	[SuppressUnmanagedCodeSecurity]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	public unsafe extern static int AtlLoadTypeLib(HINSTANCE__* p0, char* p1, char** p2, ITypeLib** p3);

	[DllImport("SignalInfo.dll", CallingConvention=CallingConvention.Cdecl, SetLastError=true)]
	[SuppressUnmanagedCodeSecurity]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	public unsafe extern static int wcsncpy_s(char* p0, uint p1, char* p2, uint p3);

	[DllImport("SignalInfo.dll", CallingConvention=CallingConvention.StdCall, SetLastError=true)]
	[SuppressUnmanagedCodeSecurity]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	public unsafe extern static uint SysStringLen(char* p0);

	[DllImport("SignalInfo.dll", CallingConvention=CallingConvention.StdCall, SetLastError=true)]
	[SuppressUnmanagedCodeSecurity]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	public unsafe extern static char* CharNextW(char* p0);

	[DllImport("SignalInfo.dll", CallingConvention=CallingConvention.StdCall, SetLastError=true)]
	[SuppressUnmanagedCodeSecurity]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	public unsafe extern static int AtlGetPerUserRegistration(bool* p0);

	[DllImport("SignalInfo.dll", CallingConvention=CallingConvention.StdCall, SetLastError=true)]
	[SuppressUnmanagedCodeSecurity]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	public unsafe extern static HINSTANCE__* GetModuleHandleW(char* p0);

	[DllImport("SignalInfo.dll", CallingConvention=CallingConvention.StdCall, SetLastError=true)]
	[SuppressUnmanagedCodeSecurity]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	public unsafe extern static void LeaveCriticalSection(_RTL_CRITICAL_SECTION* p0);

	[DllImport("SignalInfo.dll", CallingConvention=CallingConvention.StdCall, SetLastError=true)]
	[SuppressUnmanagedCodeSecurity]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	public unsafe extern static void EnterCriticalSection(_RTL_CRITICAL_SECTION* p0);

	[DllImport("SignalInfo.dll", CallingConvention=CallingConvention.StdCall, SetLastError=true)]
	[SuppressUnmanagedCodeSecurity]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	public unsafe extern static int AtlComModuleGetClassObject(ATL._ATL_COM_MODULE70* p0, _GUID* p1, _GUID* p2, void** p3);

	[DllImport("SignalInfo.dll", CallingConvention=CallingConvention.StdCall, SetLastError=true)]
	[SuppressUnmanagedCodeSecurity]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	public extern static int AfxDllCanUnloadNow();

	[DllImport("SignalInfo.dll", CallingConvention=CallingConvention.ThisCall, EntryPoint="\u007f? InitApplication@CWinApp@@UAEHXZ", SetLastError=true)]
	[SuppressUnmanagedCodeSecurity]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	public unsafe extern static int GetWinAppStatus(CWinApp* p0);

	[DllImport("SignalInfo.dll", CallingConvention=CallingConvention.ThisCall, EntryPoint="? ProcessMessageFilter@CWinThread@@UAEHHPAUtagMSG@@@Z", SetLastError=true)]
	[SuppressUnmanagedCodeSecurity]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	public unsafe extern static int GetWinAppFlag(CWinApp* p0);

	[DllImport("SignalInfo.dll", CallingConvention=CallingConvention.StdCall, SetLastError=true)]
	[SuppressUnmanagedCodeSecurity]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	public unsafe extern static int InterlockedExchange(int* p0, int p1);

	[DllImport("SignalInfo.dll", CallingConvention=CallingConvention.ThisCall, EntryPoint="\u007f? GetResourceInst@CUtlModule@@IAEPAUHINSTANCE__@@I@Z", SetLastError=true)]
	[SuppressUnmanagedCodeSecurity]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	public unsafe extern static HINSTANCE__* GetResourceInstance(CUtlModule* p0);

	[DllImport("SignalInfo.dll", CallingConvention=CallingConvention.StdCall, SetLastError=true)]
	[SuppressUnmanagedCodeSecurity]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	public unsafe extern static AFX_MODULE_STATE* AfxGetModuleState();

	[DllImport("SignalInfo.dll", CallingConvention=CallingConvention.ThisCall, EntryPoint="? ExitInstance@CWinApp@@UAEHXZ", SetLastError=true)]
	[SuppressUnmanagedCodeSecurity]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	public unsafe extern static void ResetWinApp(CWinApp* p0);

	[DllImport("SignalInfo.dll", CallingConvention=CallingConvention.ThisCall, EntryPoint="\u007f? InitInstance@CWinApp@@UAEHXZ", SetLastError=true)]
	[SuppressUnmanagedCodeSecurity]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	public unsafe extern static CWinApp* SetWinAppName(CWinApp* p0, sbyte* p1);

	[SuppressUnmanagedCodeSecurity]
	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
	public extern static void SetFlagValue([MarshalAs(UnmanagedType.U1)] bool p0);

	[DllImport("SignalInfo.dll", CallingConvention=CallingConvention.StdCall, SetLastError=true)]
	[SuppressUnmanagedCodeSecurity]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	public unsafe extern static void InitializeCriticalSection(_RTL_CRITICAL_SECTION* p0);

	[DllImport("SignalInfo.dll", CallingConvention=CallingConvention.StdCall, SetLastError=true)]
	[SuppressUnmanagedCodeSecurity]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	public unsafe extern static void AtlCallTermFunc(ATL._ATL_MODULE70* p0);

	[DllImport("SignalInfo.dll", CallingConvention=CallingConvention.StdCall, SetLastError=true)]
	[SuppressUnmanagedCodeSecurity]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	public unsafe extern static void DeleteCriticalSection(_RTL_CRITICAL_SECTION* p0);

	/// <summary>
	/// IncrementModuleLocks and DecrementModuleLocks use this pair on the lock count at offset 8 of
	/// a CAtlModule.
	/// </summary>
	[DllImport("SignalInfo.dll", CallingConvention=CallingConvention.StdCall, SetLastError=true)]
	[SuppressUnmanagedCodeSecurity]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	public unsafe extern static int InterlockedIncrement(int* p0);

	[DllImport("SignalInfo.dll", CallingConvention=CallingConvention.StdCall, SetLastError=true)]
	[SuppressUnmanagedCodeSecurity]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	public unsafe extern static int InterlockedDecrement(int* p0);

	[DllImport("SignalInfo.dll", CallingConvention=CallingConvention.StdCall, SetLastError=true)]
	[SuppressUnmanagedCodeSecurity]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	public unsafe extern static int CoCreateInstance(_GUID* p0, IUnknown* p1, uint p2, _GUID* p3, void** p4);

	[DllImport("SignalInfo.dll", CallingConvention=CallingConvention.StdCall, SetLastError=true)]
	[SuppressUnmanagedCodeSecurity]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	public unsafe extern static int lstrlenA(sbyte* p0);

	[DllImport("SignalInfo.dll", CallingConvention=CallingConvention.StdCall, SetLastError=true)]
	[SuppressUnmanagedCodeSecurity]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	public unsafe extern static int MultiByteToWideChar(uint p0, uint p1, sbyte* p2, int p3, char* p4, int p5);

	[DllImport("msvcrt.dll", CallingConvention=CallingConvention.Cdecl, EntryPoint="_resetstkoflw", SetLastError=true)]
	[SuppressUnmanagedCodeSecurity]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	public extern static int _resetstkoflw();

	[DllImport("SignalInfo.dll", CallingConvention=CallingConvention.ThisCall, EntryPoint="\u007f? ~CMfcUtlModule@@UAE@XZ", SetLastError=true)]
	[SuppressUnmanagedCodeSecurity]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	public unsafe extern static void CleanupMfcModule(CMfcUtlModule* p0);

	[DllImport("SignalInfo.dll", CallingConvention=CallingConvention.ThisCall, EntryPoint="\u007ft CMfcUtlModule@@QAE@PB_W@Z", SetLastError=true)]
	[SuppressUnmanagedCodeSecurity]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	public unsafe extern static CMfcUtlModule* ConstructMfcModule(CMfcUtlModule* p0, sbyte* p1);

	[DllImport("SignalInfo.dll", CallingConvention=CallingConvention.StdCall, SetLastError=true)]
	[SuppressUnmanagedCodeSecurity]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	public unsafe extern static int AtlInternalQueryInterface(void* p0, ATL._ATL_INTMAP_ENTRY* p1, _GUID* p2, void** p3);

	[DllImport("SignalInfo.dll", CallingConvention=CallingConvention.StdCall, SetLastError=true)]
	[SuppressUnmanagedCodeSecurity]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	public unsafe extern static int AtlCreateRegistrar(IRegistrar** p0);

	[DllImport("SignalInfo.dll", CallingConvention=CallingConvention.StdCall, EntryPoint="? AtlUpdateRegistryFromResourceD@@YGJPAUHINSTANCE__@@PB_WHPAU_ATL_REGMAP_ENTRY@@PAUIRegistrar@ATL@@@Z", SetLastError=true)]
	[SuppressUnmanagedCodeSecurity]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	public unsafe extern static int AtlUpdateRegistryFromResourceD(HINSTANCE__* p0, char* p1, int p2, ATL._ATL_REGMAP_ENTRY* p3, IRegistrar* p4);

	[DllImport("SignalInfo.dll", CallingConvention=CallingConvention.Cdecl, SetLastError=true)]
	[SuppressUnmanagedCodeSecurity]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	public unsafe extern static char* wcscpy(char* p0, char* p1);

	[DllImport("SignalInfo.dll", CallingConvention=CallingConvention.StdCall, SetLastError=true)]
	[SuppressUnmanagedCodeSecurity]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	public unsafe extern static void* CoTaskMemAlloc(uint p0);

	[DllImport("SignalInfo.dll", CallingConvention=CallingConvention.Cdecl, SetLastError=true)]
	[SuppressUnmanagedCodeSecurity]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	public unsafe extern static uint strlen(sbyte* p0);

	[SuppressUnmanagedCodeSecurity]
	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
	public unsafe extern static int InternalDllMain(HINSTANCE__* p0, uint p1, void* p2);

	[DllImport("SignalInfo.dll", CallingConvention=CallingConvention.StdCall, SetLastError=true)]
	[SuppressUnmanagedCodeSecurity]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	public extern static int AfxIsModuleDll();

	[DllImport("SignalInfo.dll", CallingConvention=CallingConvention.StdCall, SetLastError=true)]
	[SuppressUnmanagedCodeSecurity]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	public unsafe extern static HINSTANCE__* AfxGetInstanceHandleHelper();

	[SuppressUnmanagedCodeSecurity]
	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
	public unsafe extern static int RawDllMain(HINSTANCE__* p0, uint p1, void* p2);

	[SuppressUnmanagedCodeSecurity]
	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
	public unsafe extern static void* _getFiberPtrId();

	[DllImport("SignalInfo.dll", CallingConvention=CallingConvention.Cdecl, SetLastError=true)]
	[SuppressUnmanagedCodeSecurity]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	public extern static void _amsg_exit(int p0);

	[SuppressUnmanagedCodeSecurity]
	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
	public extern static void __security_init_cookie();

	[DllImport("SignalInfo.dll", CallingConvention=CallingConvention.StdCall, SetLastError=true)]
	[SuppressUnmanagedCodeSecurity]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	public extern static void Sleep(uint p0);

	[DllImport("SignalInfo.dll", CallingConvention=CallingConvention.Cdecl, EntryPoint="\u007fast@@3V?$_Locimp@V?$ctype@D@std@@@std@@A", SetLastError=true)]
	[SuppressUnmanagedCodeSecurity]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	public extern static void ThrowModuleLoadException(string p0, System.Exception p1);

	[DllImport("SignalInfo.dll", CallingConvention=CallingConvention.Cdecl, EntryPoint="\u007fast@@3V?$_Locimp@V?$ctype@D@std@@@std@@A", SetLastError=true)]
	[SuppressUnmanagedCodeSecurity]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	public extern static void ThrowModuleLoadException(string p0);

	[DllImport("SignalInfo.dll", CallingConvention=CallingConvention.Cdecl, EntryPoint="\u007fast@@3V?$_Locimp@V?$ctype@D@std@@@std@@A", SetLastError=true)]
	[SuppressUnmanagedCodeSecurity]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	public extern static void ResetExceptionState();

	[DllImport("SignalInfo.dll", CallingConvention=CallingConvention.Cdecl, EntryPoint="\u007fast@@3V_5@A", SetLastError=true)]
	[SuppressUnmanagedCodeSecurity]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	public extern static void ThrowNestedModuleLoadException(System.Exception p0, System.Exception p1);

	[DllImport("SignalInfo.dll", CallingConvention=CallingConvention.Cdecl, EntryPoint="\u007fast@@3V_6@A", SetLastError=true)]
	[SuppressUnmanagedCodeSecurity]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	public extern static void RegisterModuleUninitializer(EventHandler p0);

	[DllImport("SignalInfo.dll", CallingConvention=CallingConvention.Cdecl, EntryPoint="? _cexit@@YAXXZ", SetLastError=true)]
	[SuppressUnmanagedCodeSecurity]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	public extern static void _cexit();

	[DllImport("SignalInfo.dll", CallingConvention=CallingConvention.Cdecl, SetLastError=true)]
	[SuppressUnmanagedCodeSecurity]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	public unsafe extern static int __FrameUnwindFilter(_EXCEPTION_POINTERS* p0);

	[DllImport("SignalInfo.dll", CallingConvention=CallingConvention.Cdecl, SetLastError=true)]
	[SuppressUnmanagedCodeSecurity]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	public extern static void terminate();

	/// <summary>
	/// _initatexit_m and _initatexit_app_domain store their exit-list pointers only in the encoded
	/// form this returns, so those pointers must be decoded before anyone dereferences them.
	/// </summary>
	[DllImport("SignalInfo.dll", CallingConvention=CallingConvention.Cdecl, SetLastError=true)]
	[SuppressUnmanagedCodeSecurity]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	public unsafe extern static void* _encode_pointer(void* p0);

	[DllImport("SignalInfo.dll", CallingConvention=CallingConvention.Cdecl, SetLastError=true)]
	[SuppressUnmanagedCodeSecurity]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	public unsafe extern static void* _decode_pointer(void* p0);

	[DllImport("SignalInfo.dll", CallingConvention=CallingConvention.Cdecl, SetLastError=true)]
	[SuppressUnmanagedCodeSecurity]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	public unsafe extern static void* _encoded_null();

	/// <summary>
	/// The accessors from here down read fields at fixed byte offsets inside native objects. The
	/// offsets must match the native layout exactly, because a wrong one reads another field
	/// without any error. Category, group and parameter lookups all go through
	/// GetPointerArrayElement, so an index outside the array throws an invalid-argument exception
	/// instead of returning a stray pointer. The arrays hold 32-bit pointers (GetPointerArrayElement
	/// steps by 4), so an element is read as 32 bits.
	/// </summary>
	internal unsafe static CSICategory* GetCategoryAt([In] CSIData* e, uint ulIndex)
	{
		// Categories sit in the pointer array at offset 4, and that array keeps its count 8 bytes
		// further in, at offset 12, which FindCategoryById and RegisterAllParameters read
		// directly.
		return (CSICategory*)(*(int*)GetPointerArrayElement((CPtrArray*)((nint)e + 4), (int)ulIndex));
	}

	internal unsafe static sbyte* GetCategoryName([In][Out] CSICategory* e)
	{
		// The category name is at offset 4. GetCategoryId reads the id at offset 12, the same
		// field that SetCategoryId writes and that IsCategoryIncluded and FindCategoryById compare
		// against.
		return GetStringChars((ATL.CSimpleString*)((nint)e + 4));
	}

	internal unsafe static sbyte* GetCategoryId([In][Out] CSICategory* e)
	{
		return GetStringChars((ATL.CSimpleString*)((nint)e + 12));
	}

	internal unsafe static CSIGroup* GetGroupAt([In] CSICategory* e, uint ulIndex)
	{
		// Groups sit in the pointer array at offset 24, so their count is at 24 + 8 = 32, the word
		// read by RemoveGroupById, FindGroupById and RegisterAllParameters.
		return (CSIGroup*)(*(int*)GetPointerArrayElement((CPtrArray*)((nint)e + 24), (int)ulIndex));
	}

	internal unsafe static sbyte* GetGroupName([In][Out] CSIGroup* e)
	{
		// The group name is at offset 28, the same field SetGroupName writes.
		return GetStringChars((ATL.CSimpleString*)((nint)e + 28));
	}

	internal unsafe static sbyte* GetGroupId([In][Out] CSIGroup* e)
	{
		// The group id is at offset 36; SetGroupId writes it, and FindGroupById and
		// RemoveGroupById match against it.
		return GetStringChars((ATL.CSimpleString*)((nint)e + 36));
	}

	internal unsafe static uint GetGroupParameterCount([In] CSIGroup* e)
	{
		// Reads the count word of the parameter array at offset 8 (8 + 8 = 16), which is the same
		// bound that GetParameterAt enforces through GetPointerArrayElement.
		return (uint)(*(int*)((nint)e + 16));
	}

	internal unsafe static CSIParameter* GetParameterAt([In] CSIGroup* e, uint ulIndex)
	{
		return (CSIParameter*)(*(int*)GetPointerArrayElement((CPtrArray*)((nint)e + 8), (int)ulIndex));
	}

	internal unsafe static sbyte* GetParameterName([In][Out] CSIParameter* e)
	{
		// The parameter name is at offset 8, and GetParameterId reads the id at offset 20. That id
		// is the key under which RegisterAllParameters stores the parameter in the lookup map.
		return GetStringChars((ATL.CSimpleString*)((nint)e + 8));
	}

	internal unsafe static sbyte* GetParameterId([In][Out] CSIParameter* e)
	{
		return GetStringChars((ATL.CSimpleString*)((nint)e + 20));
	}

	/// <summary>
	/// Zeroes the four 32-bit words of a 16-byte print item. SetPrintItemCount calls it on each
	/// newly exposed slot after those slots have already been cleared by memset.
	/// </summary>
	internal unsafe static SI_PRINT_ITEM* InitPrintItem([Out] SI_PRINT_ITEM* e)
	{
		*(int*)e = 0;
		*(int*)((nint)e + 4) = 0;
		*(int*)((nint)e + 8) = 0;
		*(int*)((nint)e + 12) = 0;
		return e;
	}

	/// <summary>
	/// Runs the destructor through yu and frees the storage only when bit 0 of h is set, so h = 0
	/// destroys in place and h = 1 destroys and deletes; e is returned in both cases.
	/// </summary>
	internal unsafe static void* DeleteWithFlag([In][Out] std.StringMap* e, uint h)
	{
		yu((std.StringTree*)e);
		if ((h & 1u) != 0)
		{
			delete(e);
		}
		return e;
	}

	internal unsafe static void RegisterExitCallback()
	{
		_atexit_m(&xc);
	}

	internal unsafe static void DeleteDestructorAux([In][Out] ATL.ab* e)
	{
		yw((ATL.al*)e);
	}

	internal unsafe static void DeleteDestructorAuxAlt([In][Out] ATL.ac* e)
	{
		yw((ATL.al*)e);
	}

	internal unsafe static int GetSignalStatus(CSignalInfo* e)
	{
		// Does not read the object and always returns 0.
		return 0;
	}

	/// <summary>
	/// Writes 1 into the first 32-bit word of the output and returns 0; GetSignalValueFalse below
	/// does the same with 0.
	/// </summary>
	internal unsafe static int GetSignalValueTrue([In][Out] CSignalInfo* e, [Out] __MIDL___MIDL_itf_IMwtAddIn_0000_0000_0003* pVal)
	{
		*(int*)pVal = 1;
		return 0;
	}

	internal unsafe static int GetSignalValueFalse([In][Out] CSignalInfo* e, [Out] __MIDL___MIDL_itf_IMwtAddIn_0000_0000_0004* pVal)
	{
		*(int*)pVal = 0;
		return 0;
	}

	/// <summary>
	/// Passes the data pointer stored at offset 44 of the CSignalInfo object, together with the
	/// index, to CSignalInfoViewController.DisplayView. pObject and ulScope are not read, and the
	/// method returns 0 whatever DisplayView does.
	/// </summary>
	internal unsafe static int DisplaySignalView([In][Out] CSignalInfo* e, IUnknown* pObject, uint ulScope, uint ulIndex)
	{
		CSignalInfoViewController.DisplayView((CSIData*)*(int*)((nint)e + 44), (int)ulIndex);
		return 0;
	}

	/// <summary>
	/// Creates the object's data block at most once. A missing or empty project name returns
	/// -2147024809 with no side effects. If offset 48 already holds a pointer, the method returns
	/// -2147467259 and leaves that pointer alone. Otherwise it allocates 68 bytes, constructs them
	/// with ahs, stores the result at offset 48, runs ahy and, only if ahy returns a non-negative
	/// value, runs aic; the last status is returned.
	/// </summary>
	internal unsafe static int InitSignalGroup([In][Out] CSignalInfo* e, __MIDL___MIDL_itf_IMwtNotifications_0000_0000_0002 cond, char* pszProjName)
	{
		int result = -2147467259;
		// Checks the first UTF-16 unit, so an empty name is rejected exactly like a null one.
		if (pszProjName != null && *(ushort*)pszProjName != 0)
		{
			if (*(int*)((nint)e + 48) == 0)
			{
				CSIData* ptr = null;
				CSIData* ptr2 = (CSIData*)@new(68u);
				// If construction throws, the raw 68-byte block is freed and the exception is
				// rethrown, so no half-built object is ever stored at offset 48.
				try
				{
					if (ptr2 != null)
					{
						ptr = ahs(ptr2);
					}
				}
				catch
				{
					delete(ptr2);
					throw;
				}
				*(CSIData**)((nint)e + 48) = ptr;
				// The pointer is stored before ahy runs, so it stays in place even when
				// initialisation fails, and once it is non-null every later call takes the
				// already-created branch.
				result = ahy(ptr);
				if (result >= 0)
				{
					result = aic(*(CSIData**)((nint)e + 48));
				}
			}
			return result;
		}
		return -2147024809;
	}

	/// <summary>
	/// A category counts as included unless IsParameterPresent finds its id (offset 12) in the data
	/// referenced at offset 24 of the object. That data therefore acts as a set of excluded ids,
	/// and IsParameterIncluded below applies the same test to a parameter id at offset 20.
	/// </summary>
	[return: MarshalAs(UnmanagedType.U1)]
	internal unsafe static bool IsCategoryIncluded([In][Out] CSignalInfo* e, CSICategory* pSICategory)
	{
		bool result = true;
		if (IsParameterPresent(*(CSIData**)((nint)e + 24), GetStringChars((ATL.CSimpleString*)((nint)pSICategory + 12))))
		{
			result = false;
		}
		return result;
	}

	[return: MarshalAs(UnmanagedType.U1)]
	internal unsafe static bool IsParameterIncluded([In][Out] CSignalInfo* e, CSIParameter* pSIParameter)
	{
		bool result = true;
		if (IsParameterPresent(*(CSIData**)((nint)e + 24), GetStringChars((ATL.CSimpleString*)((nint)pSIParameter + 20))))
		{
			result = false;
		}
		return result;
	}

	/// <summary>
	/// A null name or null output returns -2147467261, and a null data pointer at offset 36 returns
	/// -2147467259. Otherwise the call returns whatever aih returns; aih receives the output
	/// pointer.
	/// </summary>
	internal unsafe static int GetSignalInfoWide([In][Out] CSignalInfo* e, sbyte* pszSignalName, [Out] char** pszSignalInfo)
	{
		int result2;
		if (pszSignalName != null && pszSignalInfo != null)
		{
			int result = -2147467259;
			uint num = (uint)(*(int*)((nint)e + 36));
			if (num != 0)
			{
				result = aih((CSIData*)num, pszSignalName, pszSignalInfo);
			}
			return result;
		}
		result2 = -2147467261;
		return result2;
	}

	/// <summary>
	/// Uses the same null checks and failure codes as GetSignalInfoWide, but passes pszSignalInfo
	/// to SetSignalInfo as the new value for the parameter whose id is pszSignalName.
	/// </summary>
	internal unsafe static int GetSignalInfoNarrow([In][Out] CSignalInfo* e, sbyte* pszSignalName, sbyte* pszSignalInfo)
	{
		int result2;
		if (pszSignalName != null && pszSignalInfo != null)
		{
			int result = -2147467259;
			uint num = (uint)(*(int*)((nint)e + 36));
			if (num != 0)
			{
				result = SetSignalInfo((CSIData*)num, pszSignalName, pszSignalInfo);
			}
			return result;
		}
		result2 = -2147467261;
		return result2;
	}

	internal unsafe static int NotifyUserRightsChanged([In][Out] CSignalInfo* e)
	{
		CSignalInfoViewController.OnUserRightsChanged();
		return 0;
	}

	/// <summary>
	/// These three typed wrappers share one checked lookup. They return the slot address rather
	/// than the element, so a caller can overwrite the pointer stored in the array.
	/// </summary>
	internal unsafe static CSICategory** GetCategoryPointerAt([In][Out] CategoryArray* e, int nIndex)
	{
		return (CSICategory**)GetPointerArrayElement((CPtrArray*)e, nIndex);
	}

	internal unsafe static CSIGroup** GetGroupPointerAt([In][Out] GroupArray* e, int nIndex)
	{
		return (CSIGroup**)GetPointerArrayElement((CPtrArray*)e, nIndex);
	}

	internal unsafe static CSIParameter** GetParameterPointerAt([In][Out] ParameterArray* e, int nIndex)
	{
		return (CSIParameter**)GetPointerArrayElement((CPtrArray*)e, nIndex);
	}

	/// <summary>
	/// A string vector keeps its first, last and end-of-storage pointers at offsets 12, 16 and 20,
	/// an allocator helper at 8, and its iterator container tag in the first word. Begin wraps the
	/// pointer at 12; GetVectorEnd wraps the one at 16.
	/// </summary>
	internal unsafe static std.StringVectorIterator* GetVectorBegin([In][Out] std.StringVector* e, [Out] std.StringVectorIterator* h)
	{
		InitVectorIterator((std.StringVectorConstIterator*)h, *(ATL.NativeHandle**)((nint)e + 12), (std._Container_base_aux*)e);
		return h;
	}

	internal unsafe static std.StringVectorIterator* GetVectorEnd([In][Out] std.StringVector* e, [Out] std.StringVectorIterator* h)
	{
		InitVectorIterator((std.StringVectorConstIterator*)h, *(ATL.NativeHandle**)((nint)e + 16), (std._Container_base_aux*)e);
		return h;
	}

	internal unsafe static ATL.NativeHandle* DereferenceVectorIterator([In] std.StringVectorIterator* e)
	{
		return GetIteratorValue((std.StringVectorConstIterator*)e);
	}

	[return: MarshalAs(UnmanagedType.U1)]
	internal unsafe static bool IsNotEqualIterator([In] std.StringVectorConstIterator* e, std.StringVectorConstIterator* _Right)
	{
		return IsIteratorEqual(e, _Right) ? false : true;
	}

	internal unsafe static void DestroyVectorAux([In][Out] std.ao* e)
	{
		DestroyTreeAux((std.StringTreeNodes*)e);
	}

	internal unsafe static void DestroyAuxContainer([In][Out] std.aq* e)
	{
		delete(*(void**)e);
	}

	internal unsafe static void DestroyTreeAux([In][Out] std.StringTreeNodes* e)
	{
		delete(*(void**)e);
	}

	/// <summary>
	/// Counts 4-byte slots from first (offset 12) to end of storage (offset 20), so the result is
	/// the allocated capacity, not the number of constructed elements that ends at offset 16. An
	/// unallocated vector gives 0. Example: first 0x1000 and end 0x1028 give 0x28 &gt;&gt; 2 = 10.
	/// </summary>
	internal unsafe static uint GetVectorSize([In][Out] std.StringVector* e)
	{
		uint num = (uint)(*(int*)((nint)e + 12));
		int num2;
		if (num == 0)
		{
			num2 = 0;
		}
		else
		{
			num2 = *(int*)((nint)e + 20) - (int)num >> 2;
		}
		return (uint)num2;
	}

	/// <summary>
	/// Resets the three pointers, then returns false for capacity 0 without allocating. Above
	/// 1073741823 it calls aaa first, because that is the largest count whose byte size still fits
	/// in 32 bits (1073741823 × 4 = 4294967292). On success first and last both point at the new
	/// block, which means empty, and end is set to first + capacity × 4; capacity 10 puts end 40
	/// bytes past first.
	/// </summary>
	[return: MarshalAs(UnmanagedType.U1)]
	internal unsafe static bool AllocVectorStorage([In][Out] std.StringVector* e, uint _Capacity)
	{
		*(int*)((nint)e + 12) = 0;
		*(int*)((nint)e + 16) = 0;
		*(int*)((nint)e + 20) = 0;
		if (_Capacity == 0)
		{
			return false;
		}
		if (1073741823u < _Capacity)
		{
			aaa();
		}
		ATL.NativeHandle* ptr = abg(_Capacity, 0u);
		*(ATL.NativeHandle**)((nint)e + 12) = ptr;
		*(ATL.NativeHandle**)((nint)e + 16) = ptr;
		*(int*)((nint)e + 20) = (int)((int)_Capacity * 4 + (nint)ptr);
		return true;
	}

	/// <summary>
	/// Destroys only the constructed strings in [first, last), frees the block, then zeroes all
	/// three pointers so the vector reads as unallocated; a second call only zeroes them again.
	/// </summary>
	internal unsafe static void FreeVectorStorage([In][Out] std.StringVector* e)
	{
		uint num = (uint)(*(int*)((nint)e + 12));
		if (num != 0)
		{
			DestroyElements((ATL.NativeHandle*)num, *(ATL.NativeHandle**)((nint)e + 16), (std.NativeCopyHelperA*)((nint)e + 8));
			delete(*(void**)((nint)e + 12));
		}
		*(int*)((nint)e + 12) = 0;
		*(int*)((nint)e + 16) = 0;
		*(int*)((nint)e + 20) = 0;
	}

	/// <summary>
	/// Returns the slot just past the filled range; for count 3 that is _Ptr plus 12 bytes.
	/// </summary>
	internal unsafe static ATL.NativeHandle* UninitCopyRange([In][Out] std.StringVector* e, [Out] ATL.NativeHandle* _Ptr, uint _Count, ATL.NativeHandle* _Val)
	{
		abf(_Ptr, _Count, _Val, (std.NativeCopyHelperA*)((nint)e + 8));
		return (ATL.NativeHandle*)((int)(_Count * 4) + (nint)_Ptr);
	}

	/// <summary>
	/// Requires a nonzero container tag and a position below the container's last pointer, which is
	/// offset 16 of the object acq returns. An end iterator therefore fails the check instead of
	/// handing back the slot past the last element.
	/// </summary>
	internal unsafe static ATL.NativeHandle* GetIteratorValue([In] std.StringVectorConstIterator* e)
	{
		int num;
		if (*(int*)e == 0)
		{
			num = 0;
		}
		else
		{
			num = 1;
		}
		if ((byte)num == 0)
		{
			_invalid_parameter_noinfo();
		}
		if ((uint)(*(int*)((nint)e + 4)) >= (uint)(*(int*)((nint)acq((std._Iterator_base_aux*)e) + 16)))
		{
			_invalid_parameter_noinfo();
		}
		return *(ATL.NativeHandle**)((nint)e + 4);
	}

	/// <summary>
	/// The left iterator must carry a nonzero tag, and both iterators must carry the same tag,
	/// before their positions in the second word are compared; any mismatch goes to
	/// _invalid_parameter_noinfo.
	/// </summary>
	[return: MarshalAs(UnmanagedType.U1)]
	internal unsafe static bool IsIteratorEqual([In] std.StringVectorConstIterator* e, [In] std.StringVectorConstIterator* _Right)
	{
		uint num = (uint)(*(int*)e);
		int num2;
		if (num == 0)
		{
			num2 = 0;
		}
		else
		{
			num2 = 1;
		}
		if ((byte)num2 == 0 || (byte)((*(int*)e == *(int*)_Right) ? 1u : 0u) == 0)
		{
			_invalid_parameter_noinfo();
		}
		return *(int*)((nint)e + 4) == *(int*)((nint)_Right + 4);
	}

	/// <summary>
	/// Tree nodes hold their left, parent and right links at offsets 0, 4 and 8, the stored string
	/// at 12, a colour byte at 20 and an is-nil byte at 21.
	/// </summary>
	internal unsafe static std.StringTreeNodes._Node** GetLeftNode([In] std.StringTreeNodes._Node* _Pnode)
	{
		return (std.StringTreeNodes._Node**)_Pnode;
	}

	internal unsafe static std.StringTreeNodes._Node** GetParentNode([In] std.StringTreeNodes._Node* _Pnode)
	{
		return (std.StringTreeNodes._Node**)((nint)_Pnode + 4);
	}

	internal unsafe static std.StringTreeNodes._Node** GetRightNode([In] std.StringTreeNodes._Node* _Pnode)
	{
		return (std.StringTreeNodes._Node**)((nint)_Pnode + 8);
	}

	/// <summary>
	/// The tree keeps its head node pointer at offset 24, and the begin iterator is built from the
	/// head node's left link.
	/// </summary>
	internal unsafe static std.StringTree.iterator* GetBeginIterator([In][Out] std.StringTree* e, [Out] std.StringTree.iterator* h)
	{
		InitConstIterator((std.StringTree.const_iterator*)h, *GetLeftNode(*(std.StringTreeNodes._Node**)((nint)e + 24)), e);
		return h;
	}

	internal unsafe static void DeallocateNode([In][Out] std.StringTreeNodeAllocator* e, [In][Out] std.StringTreeNodes._Node* _Ptr, uint __unnamed001)
	{
		delete(_Ptr);
	}

	internal unsafe static void DeallocateString([In][Out] std.NativeCopyHelperA* e, [In][Out] ATL.NativeHandle* _Ptr, uint __unnamed001)
	{
		delete(_Ptr);
	}

	internal unsafe static void DestroyRange([In][Out] std.StringVector* e, [In][Out] ATL.NativeHandle* _First, [In][Out] ATL.NativeHandle* _Last)
	{
		DestroyElements(_First, _Last, (std.NativeCopyHelperA*)((nint)e + 8));
	}

	/// <summary>
	/// Allocates a one-slot tag block through abk, writes the owner address e into it, and stores
	/// the tag address in e's first word, the word that iterators copy as their container tag. If
	/// abk yields null, that word becomes 0, which every iterator check treats as having no
	/// container.
	/// </summary>
	internal unsafe static std.aw* InitVectorAux([Out] std.aw* e, std.NativeCopyHelperA* _Al)
	{
		void* ptr = (void*)abk(1u, 0u);
		std._Aux_cont* result;
		try
		{
			if (ptr != null)
			{
				*(int*)ptr = (int)e;
				result = (std._Aux_cont*)ptr;
			}
			else
			{
				result = null;
			}
		}
		catch
		{
			// The two-argument delete has an empty body, so this handler only rethrows.
			delete(ptr, ptr);
			throw;
		}
		*(int*)e = (int)result;
		return e;
	}

	/// <summary>
	/// Rejects a null container and any pointer outside [first, last], read from offsets 12 and 16.
	/// The end position itself is accepted.
	/// </summary>
	internal unsafe static std.StringVectorConstIterator* InitVectorIterator([Out] std.StringVectorConstIterator* e, ATL.NativeHandle* _Ptr, std._Container_base_aux* _Pvector)
	{
		*(int*)e = 0;
		if (_Pvector == null || (uint)(*(int*)((nint)_Pvector + 12)) > (nuint)(nint)_Ptr || !((nuint)(nint)_Ptr <= (uint)(*(int*)((nint)_Pvector + 16))))
		{
			_invalid_parameter_noinfo();
		}
		*(int*)e = *(int*)_Pvector;
		*(int*)((nint)e + 4) = (int)_Ptr;
		return e;
	}

	/// <summary>
	/// Refuses to step from last or beyond, then moves the position forward one 4-byte slot.
	/// </summary>
	internal unsafe static std.StringVectorConstIterator* IncrementVectorIterator([In][Out] std.StringVectorConstIterator* e)
	{
		int num;
		if (*(int*)e == 0)
		{
			num = 0;
		}
		else
		{
			num = 1;
		}
		if ((byte)num == 0)
		{
			_invalid_parameter_noinfo();
		}
		if ((uint)(*(int*)((nint)e + 4)) >= (uint)(*(int*)((nint)acq((std._Iterator_base_aux*)e) + 16)))
		{
			_invalid_parameter_noinfo();
		}
		*(int*)((nint)e + 4) = *(int*)((nint)e + 4) + 4;
		return e;
	}

	/// <summary>
	/// Takes the byte difference of the positions and shifts it right by 2, so the result is
	/// negative when _Right is ahead. Example: positions 0x1010 and 0x1004 give 12 &gt;&gt; 2 = 3.
	/// </summary>
	internal unsafe static int GetIteratorDistance([In][Out] std.StringVectorConstIterator* e, [In] std.StringVectorConstIterator* _Right)
	{
		uint num = (uint)(*(int*)e);
		int num2;
		if (num == 0)
		{
			num2 = 0;
		}
		else
		{
			num2 = 1;
		}
		if ((byte)num2 == 0 || (byte)((*(int*)e == *(int*)_Right) ? 1u : 0u) == 0)
		{
			_invalid_parameter_noinfo();
		}
		return *(int*)((nint)e + 4) - *(int*)((nint)_Right + 4) >> 2;
	}

	internal unsafe static std.StringTree.iterator* InitTreeIterator([Out] std.StringTree.iterator* e, [In] std.StringTreeNodes._Node* _Pnode, std.StringTree* _Plist)
	{
		InitConstIterator((std.StringTree.const_iterator*)e, _Pnode, _Plist);
		return e;
	}

	/// <summary>
	/// Tree iterators follow the same tag rule as vector iterators: a nonzero tag on the left and
	/// the same tag on both sides, then a comparison of node pointers.
	/// </summary>
	[return: MarshalAs(UnmanagedType.U1)]
	internal unsafe static bool IsConstIteratorEqual([In] std.StringTree.const_iterator* e, [In] std.StringTree.const_iterator* _Right)
	{
		uint num = (uint)(*(int*)e);
		int num2;
		if (num == 0)
		{
			num2 = 0;
		}
		else
		{
			num2 = 1;
		}
		if ((byte)num2 == 0 || (byte)((*(int*)e == *(int*)_Right) ? 1u : 0u) == 0)
		{
			_invalid_parameter_noinfo();
		}
		return *(int*)((nint)e + 4) == *(int*)((nint)_Right + 4);
	}

	[return: MarshalAs(UnmanagedType.U1)]
	internal unsafe static bool IsConstIteratorNotEqual([In] std.StringTree.const_iterator* e, [In] std.StringTree.const_iterator* _Right)
	{
		return IsConstIteratorEqual(e, _Right) ? false : true;
	}

	internal unsafe static sbyte* GetNodeColor([In] std.StringTreeNodes._Node* _Pnode)
	{
		return (sbyte*)((nint)_Pnode + 20);
	}

	internal unsafe static sbyte* GetNodeIsNil([In] std.StringTreeNodes._Node* _Pnode)
	{
		return (sbyte*)((nint)_Pnode + 21);
	}

	/// <summary>
	/// Frees a subtree. Each pass recursively frees the right subtree, saves the left link,
	/// destroys the string at offset 12 and deletes the node, then moves to the saved left child
	/// until it reaches a node whose is-nil byte at offset 21 is set. Recursion depth therefore
	/// grows only with right steps. Passing a nil node does nothing.
	/// </summary>
	internal unsafe static void DestroyTreeNodes([In][Out] std.StringTree* e, [In][Out] std.StringTreeNodes._Node* _Rootnode)
	{
		std.StringTreeNodes._Node* ptr = _Rootnode;
		if (*(sbyte*)((nint)_Rootnode + 21) == 0)
		{
			do
			{
				DestroyTreeNodes(e, *(std.StringTreeNodes._Node**)((nint)ptr + 8));
				ptr = *(std.StringTreeNodes._Node**)ptr;
				DestroyNodeString(_Rootnode);
				delete(_Rootnode);
				_Rootnode = ptr;
			}
			while (*(sbyte*)((nint)ptr + 21) == 0);
		}
	}

	/// <summary>
	/// Returns the address of the head node's parent link (head + 4), the word where the root
	/// pointer is kept.
	/// </summary>
	internal unsafe static std.StringTreeNodes._Node** GetRootNode([In] std.StringTree* e)
	{
		return (std.StringTreeNodes._Node**)(*(int*)((nint)e + 24) + 4);
	}

	internal unsafe static void DestroyNodeValue([In][Out] std.StringTreeNodeAllocator* e, [In][Out] std.StringTreeNodes._Node* _Ptr)
	{
		DestroyNodeString(_Ptr);
	}

	/// <summary>
	/// Computes the new position as position + offset × 4 in 32-bit unsigned arithmetic and
	/// requires it to stay within [first, last]. A negative offset wraps and still adds correctly
	/// modulo 2^32: an offset of -2 from 0x1010 gives 0x1008.
	/// </summary>
	internal unsafe static std.StringVectorConstIterator* AdvanceIterator([In][Out] std.StringVectorConstIterator* e, int _Off)
	{
		int num;
		if (*(int*)e == 0)
		{
			num = 0;
		}
		else
		{
			num = 1;
		}
		if ((byte)num == 0)
		{
			_invalid_parameter_noinfo();
		}
		uint num2 = (uint)(_Off * 4);
		uint num3 = num2 + (uint)(*(int*)((nint)e + 4));
		if (num3 > (uint)(*(int*)((nint)acq((std._Iterator_base_aux*)e) + 16)) || num3 < (uint)(*(int*)((nint)acq((std._Iterator_base_aux*)e) + 12)))
		{
			_invalid_parameter_noinfo();
		}
		*(int*)((nint)e + 4) = *(int*)((nint)e + 4) + (int)num2;
		return e;
	}

	/// <summary>
	/// Stores the node before checking the tree; a null tree goes to _invalid_parameter_noinfo, and
	/// otherwise the tree's first word becomes the iterator's container tag.
	/// </summary>
	internal unsafe static std.StringTree.const_iterator* InitConstIterator([Out] std.StringTree.const_iterator* e, [In] std.StringTreeNodes._Node* _Pnode, [In] std.StringTree* _Plist)
	{
		*(int*)e = 0;
		*(int*)((nint)e + 4) = (int)_Pnode;
		if (_Plist == null)
		{
			_invalid_parameter_noinfo();
		}
		*(int*)e = *(int*)_Plist;
		return e;
	}

	internal unsafe static std.StringTree.const_iterator* IncrementConstIterator([In][Out] std.StringTree.const_iterator* e)
	{
		aay(e);
		return e;
	}

	internal unsafe static std.StringTreeNodes._Node* GetIteratorNode([In] std.StringTree.const_iterator* e)
	{
		return *(std.StringTreeNodes._Node**)((nint)e + 4);
	}

	/// <summary>
	/// Appends at the current size (offset 8) through abr and returns that index, so the first item
	/// added to an empty array gets 0.
	/// </summary>
	internal unsafe static int AddPrintItem([In][Out] PrintItemArray* e, SI_PRINT_ITEM newElement)
	{
		int num = *(int*)((nint)e + 8);
		abr(e, num, newElement);
		return num;
	}

	internal unsafe static SI_PRINT_ITEM* GetPrintItemAt([In][Out] PrintItemArray* e, int nIndex)
	{
		return GetPrintItemChecked(e, nIndex);
	}

	/// <summary>
	/// Bit 0 of the archive word at offset 24 selects the direction: clear means the count is
	/// written, set means the count is read and the array resized with grow-by -1, which keeps the
	/// stored growth step. WritePrintItems then moves the raw 16-byte items in the direction given
	/// by the same bit.
	/// </summary>
	internal unsafe static void SerializePrintItems([In][Out] PrintItemArray* e, CArchive* h)
	{
		if ((*(int*)((nint)h + 24) & 1) == 0)
		{
			ArchiveWriteCount(h, (uint)(*(int*)((nint)e + 8)));
		}
		else
		{
			uint nIndex = ArchiveReadCount(h);
			SetPrintItemCount(e, (int)nIndex, -1);
		}
		WritePrintItems(h, *(SI_PRINT_ITEM**)((nint)e + 4), *(int*)((nint)e + 8));
	}

	internal unsafe static void DestroyElements([In][Out] ATL.NativeHandle* _First, [In][Out] ATL.NativeHandle* _Last, std.NativeCopyHelperA* _Al)
	{
		ATL.NativeHandle* ptr = _First;
		if ((nint)_First != (nint)_Last)
		{
			do
			{
				DestroyString(ptr);
				ptr = (ATL.NativeHandle*)((nint)ptr + 4);
			}
			while ((nint)ptr != (nint)_Last);
		}
	}

	internal unsafe static ATL.NativeHandle* UninitCopyStrings([In][Out] std.StringVector* e, ATL.NativeHandle* _First, [In][Out] ATL.NativeHandle* _Last, ATL.NativeHandle* _Ptr)
	{
		return aby(_First, _Last, _Ptr, (std.NativeCopyHelperA*)((nint)e + 8));
	}

	internal unsafe static void SwapChars([In][Out] sbyte* _Left, [In][Out] sbyte* _Right)
	{
		if ((nint)_Left != (nint)_Right)
		{
			sbyte b = *_Left;
			*_Left = *_Right;
			*_Right = b;
		}
	}

	/// <summary>
	/// The string held by a tree node starts at offset 12 of the node.
	/// </summary>
	internal unsafe static void DestroyNodeString([In] std.StringTreeNodes._Node* e)
	{
		std.StringMapPair* ptr = (std.StringMapPair*)((nint)e + 12);
		DestroyString((ATL.NativeHandle*)ptr);
	}

	internal unsafe static void DestroyPairString([In] std.StringMapPair* e)
	{
		DestroyString((ATL.NativeHandle*)e);
	}

	/// <summary>
	/// Resizes an array of 16-byte print items, laid out as data pointer at offset 4, size at 8,
	/// capacity at 12 and grow-by at 16. A negative size throws, and a non-negative nGrowBy
	/// replaces the stored step. Size 0 frees everything. With no buffer yet, it allocates
	/// max(size, grow-by) items. Within capacity it only clears and initialises the new tail.
	/// Beyond capacity it reallocates, copies the old items and frees the old block.
	/// </summary>
	internal unsafe static void SetPrintItemCount([In][Out] PrintItemArray* e, int nNewSize, int nGrowBy)
	{
		if (nNewSize < 0)
		{
			AfxThrowInvalidArgException();
		}
		if (nGrowBy >= 0)
		{
			*(int*)((nint)e + 16) = nGrowBy;
		}
		if (nNewSize == 0)
		{
			PrintItemArray* ptr = (PrintItemArray*)((nint)e + 4);
			uint num = (uint)(*(int*)ptr);
			if (num != 0)
			{
				FreeArray((void*)num);
				*(int*)ptr = 0;
			}
			*(int*)((nint)e + 12) = 0;
			*(int*)((nint)e + 8) = 0;
		}
		else
		{
			PrintItemArray* ptr2 = (PrintItemArray*)((nint)e + 4);
			uint num2 = (uint)(*(int*)ptr2);
			if (num2 == 0)
			{
				// First allocation: with grow-by 8 and nNewSize 3 this allocates 8 × 16 = 128
				// bytes, then sets size 3 and capacity 8.
				int val = *(int*)((nint)e + 16);
				int val2 = ((nNewSize <= val) ? val : nNewSize);
				uint num3 = (uint)(val2 * 16);
				byte* ptr3 = (byte*)AllocArray(num3);
				*(int*)ptr2 = (int)ptr3;
				// The whole block is zeroed, including spare capacity beyond nNewSize.
				memset(ptr3, 0, num3);
				int i = 0;
				if (0 < nNewSize)
				{
					do
					{
						SI_PRINT_ITEM* ptr4 = (SI_PRINT_ITEM*)(i * 16 + *(int*)ptr2);
						try
						{
							if (ptr4 != null)
							{
								InitPrintItem(ptr4);
							}
						}
						catch
						{
							delete(ptr4, (void*)(*(int*)((nint)e + 4) + i * 16));
							throw;
						}
						i++;
					}
					while (i < nNewSize);
				}
				*(int*)((nint)e + 8) = nNewSize;
				*(int*)((nint)e + 12) = val2;
			}
			else
			{
				PrintItemArray* ptr5 = (PrintItemArray*)((nint)e + 12);
				int num4 = *(int*)ptr5;
				if (nNewSize <= num4)
				{
					PrintItemArray* ptr6 = (PrintItemArray*)((nint)e + 8);
					int num5 = *(int*)ptr6;
					// When nNewSize is not above the current size, only the size word changes;
					// items past the new size are neither cleared nor freed.
					if (nNewSize > num5)
					{
						memset((void*)(num5 * 16 + (int)num2), 0, (uint)((nNewSize - num5) * 16));
						int j = 0;
						if (0 < nNewSize - *(int*)ptr6)
						{
							do
							{
								SI_PRINT_ITEM* ptr7 = (SI_PRINT_ITEM*)((*(int*)ptr6 + j) * 16 + *(int*)ptr2);
								try
								{
									if (ptr7 != null)
									{
										InitPrintItem(ptr7);
									}
								}
								catch
								{
									delete(ptr7, (void*)(*(int*)((nint)e + 4) + *(int*)((nint)e + 8) * 16 + j * 16));
									throw;
								}
								j++;
							}
							while (j < nNewSize - *(int*)ptr6);
						}
					}
					*(int*)ptr6 = nNewSize;
				}
				else
				{
					// A stored step of 0 means automatic: size / 8, clamped to 4..1024. Size 40
					// gives 5, size 10 gives 1 and is raised to 4, and size 16000 gives 2000 and
					// is cut to 1024.
					nGrowBy = *(int*)((nint)e + 16);
					if (nGrowBy == 0)
					{
						int num6 = *(int*)((nint)e + 8) / 8;
						int val3;
						if (num6 >= 4)
						{
							int val4;
							if (num6 <= 1024)
							{
								val4 = num6;
							}
							else
							{
								val4 = 1024;
							}
							val3 = val4;
						}
						else
						{
							val3 = 4;
						}
						nGrowBy = val3;
					}
					// The new capacity is the larger of nNewSize and old capacity + step; capacity
					// 8, step 5 and nNewSize 9 give 13.
					int num7 = nGrowBy + num4;
					int num8;
					if (nNewSize >= num7)
					{
						num8 = nNewSize;
					}
					else
					{
						num8 = num7;
					}
					// Catches a sum that wrapped below the old capacity, which would otherwise
					// allocate a buffer smaller than the items being copied.
					if (num8 < num4)
					{
						AfxThrowInvalidArgException();
					}
					uint num9 = (uint)(num8 * 16);
					SI_PRINT_ITEM* ptr8 = (SI_PRINT_ITEM*)AllocArray(num9);
					PrintItemArray* ptr9 = (PrintItemArray*)((nint)e + 8);
					// Old items are copied as raw bytes (size × 16) through CopyMemorySafe, which
					// turns a failed copy into an MFC exception before the old block is released.
					CopyMemorySafe(ptr8, num9, (void*)(*(int*)ptr2), (uint)(*(int*)ptr9 * 16));
					int num10 = *(int*)ptr9;
					memset((void*)(num10 * 16 + (nint)ptr8), 0, (uint)((nNewSize - num10) * 16));
					int k = 0;
					if (0 < nNewSize - *(int*)ptr9)
					{
						do
						{
							SI_PRINT_ITEM* ptr10 = (SI_PRINT_ITEM*)((*(int*)ptr9 + k) * 16 + (nint)ptr8);
							try
							{
								if (ptr10 != null)
								{
									InitPrintItem(ptr10);
								}
							}
							catch
							{
								delete(ptr10, (void*)((nint)ptr8 + *(int*)((nint)e + 8) * 16 + k * 16));
								throw;
							}
							k++;
						}
						while (k < nNewSize - *(int*)ptr9);
					}
					// The old buffer is freed only after the copy and initialisation, so an
					// exception above leaves the array still pointing at its old, intact block.
					FreeArray((void*)(*(int*)ptr2));
					*(SI_PRINT_ITEM**)ptr2 = ptr8;
					*(int*)ptr9 = nNewSize;
					*(int*)ptr5 = num8;
				}
			}
		}
	}

	/// <summary>
	/// Valid indexes run from 0 to size - 1, and any other index goes to
	/// AfxThrowInvalidArgException. An item's address is data + index × 16, so index 2 is 32 bytes
	/// in.
	/// </summary>
	internal unsafe static SI_PRINT_ITEM* GetPrintItemChecked([In][Out] PrintItemArray* e, int nIndex)
	{
		if (nIndex >= 0)
		{
			if (nIndex < *(int*)((nint)e + 8))
			{
				return (SI_PRINT_ITEM*)(nIndex * 16 + *(int*)((nint)e + 4));
			}
		}
		AfxThrowInvalidArgException();
		return null;
	}

	/// <summary>
	/// A nonzero count with a null buffer throws. Items move in chunks of at most 134217727, the
	/// largest count whose byte size fits a 32-bit length (134217727 × 16 = 2147483632); 5 items go
	/// in a single 80-byte call. Loading uses ReadArchiveExact, so a short read throws.
	/// </summary>
	internal unsafe static void WritePrintItems([In] CArchive* ar, [In] SI_PRINT_ITEM* pElements, int nCount)
	{
		if (nCount != 0 && pElements == null)
		{
			AfxThrowInvalidArgException();
		}
		if ((*(int*)((nint)ar + 24) & 1) == 0)
		{
			uint num3 = (uint)nCount;
			SI_PRINT_ITEM* ptr = pElements;
			if ((uint)nCount > 0)
			{
				do
				{
					uint num4;
					if (num3 < 134217727u)
					{
						num4 = num3;
					}
					else
					{
						num4 = 134217727u;
					}
					uint num5 = num4 * 16;
					ArchiveWrite(ar, ptr, num5);
					num3 -= num4;
					ptr = (SI_PRINT_ITEM*)((int)num5 + (nint)ptr);
				}
				while (num3 > 0);
			}
			return;
		}
		uint num = (uint)nCount;
		SI_PRINT_ITEM* ptr2 = pElements;
		if ((uint)nCount > 0)
		{
			do
			{
				uint num2;
				if (num < 134217727u)
				{
					num2 = num;
				}
				else
				{
					num2 = 134217727u;
				}
				uint num6 = num2 * 16;
				ReadArchiveExact(ar, ptr2, num6);
				num -= num2;
				ptr2 = (SI_PRINT_ITEM*)((int)num6 + (nint)ptr2);
			}
			while (num > 0);
		}
	}

	/// <summary>
	/// Assigns a copy of _Val to each already-constructed string in [_First, _Last); an empty range
	/// does nothing.
	/// </summary>
	internal unsafe static void FillRange([In][Out] ATL.NativeHandle* _First, [In][Out] ATL.NativeHandle* _Last, ATL.NativeHandle* _Val)
	{
		if ((nint)_First != (nint)_Last)
		{
			do
			{
				AssignString(_First, _Val);
				_First = (ATL.NativeHandle*)((nint)_First + 4);
			}
			while ((nint)_First != (nint)_Last);
		}
	}

	/// <summary>
	/// Copy-constructs a string into raw storage and skips a null slot. The catch only rethrows,
	/// because the two-argument delete has an empty body.
	/// </summary>
	internal unsafe static void ConstructStringAt([In][Out] ATL.NativeHandle* _Ptr, ATL.NativeHandle* _Val)
	{
		ATL.NativeHandle* ptr = _Ptr;
		void* ptr2 = (void*)_Ptr;
		try
		{
			if (_Ptr != null)
			{
				ConstructString(ptr, _Val);
			}
		}
		catch
		{
			delete(ptr, ptr2);
			throw;
		}
	}

	/// <summary>
	/// Walks both ranges from the end and assigns one string at a time, so it still works when the
	/// destination overlaps the source on its right. It returns the start of the written range:
	/// copying 2 strings into a range ending at D writes D - 4, then D - 8, and returns D - 8.
	/// </summary>
	internal unsafe static ATL.NativeHandle* CopyBackward([In][Out] ATL.NativeHandle* _First, [In][Out] ATL.NativeHandle* _Last, [In][Out] ATL.NativeHandle* _Dest, [In][Out] std.forward_iterator_tag __unnamed003, [In][Out] std._Nonscalar_ptr_iterator_tag __unnamed004, [In][Out] std._Range_checked_iterator_tag __unnamed005)
	{
		if ((nint)_First != (nint)_Last)
		{
			do
			{
				_Last = (ATL.NativeHandle*)((nint)_Last - 4);
				_Dest = (ATL.NativeHandle*)((nint)_Dest - 4);
				AssignString(_Dest, _Last);
			}
			while ((nint)_Last != (nint)_First);
		}
		return _Dest;
	}

	/// <summary>
	/// Any byte count other than the one requested raises an archive exception with code 3 and no
	/// file name.
	/// </summary>
	internal unsafe static void ReadArchiveExact(CArchive* e, void* lpBuf, uint nCount)
	{
		if (ArchiveRead(e, lpBuf, nCount) != nCount)
		{
			AfxThrowArchiveException(3, null);
		}
	}

	/// <summary>
	/// Maps a CRT error number to MFC exceptions. 0 and 80 come back unchanged, 12 raises the
	/// memory exception, and 22, 34 and every other value go to AfxThrowInvalidArgException.
	/// </summary>
	internal static int AfxCrtErrorCheck(int error)
	{
		switch (error)
		{
			case 0:
			case 80:
				return error;
			case 12:
				AfxThrowMemoryException();
				return error;
			case 22:
			case 34:
				break;
			default:
				AfxThrowInvalidArgException();
				break;
		}
		AfxThrowInvalidArgException();
		AfxThrowMemoryException();
		return error;
	}

	/// <summary>
	/// memcpy_s receives the destination size, and its result goes through AfxCrtErrorCheck, so any
	/// nonzero result other than 80 ends in an MFC exception.
	/// </summary>
	internal unsafe static void CopyMemorySafe(void* _S1, uint _S1max, [In][Out] void* _S2, uint _N)
	{
		AfxCrtErrorCheck(memcpy_s(_S1, _S1max, _S2, _N));
	}

	/// <summary>
	/// Empty two-argument overload. The catch handlers in this class call it with the slot being
	/// built, and it frees nothing.
	/// </summary>
	internal unsafe static void delete(void* e, void* h)
	{
	}

	/// <summary>
	/// Returns the text of the string at offset 12 of the exception object.
	/// </summary>
	internal unsafe static sbyte* GetLogicErrorMessage([In][Out] std.logic_error* e)
	{
		return GetStdStringChars((std.af*)((nint)e + 12));
	}

	/// <summary>
	/// Bounds check shared by every pointer-array lookup: the index must be in [0, count), with
	/// count at offset 8 and data at offset 4. The result is the slot address data + index × 4, so
	/// index 3 is 12 bytes in.
	/// </summary>
	internal unsafe static void** GetPointerArrayElement([In][Out] CPtrArray* e, int nIndex)
	{
		if (nIndex >= 0)
		{
			if (nIndex < *(int*)((nint)e + 8))
			{
				return (void**)(nIndex * 4 + *(int*)((nint)e + 4));
			}
		}
		AfxThrowInvalidArgException();
		return null;
	}

	internal unsafe static CSize* CloneSize([In][Out] CSize* e)
	{
		return e;
	}

	/// <summary>
	/// Appends at the current count (offset 8) by growing through SetStringAtGrow, and returns the
	/// new element's index.
	/// </summary>
	internal unsafe static int AddString([In][Out] CStringArray* e, ATL.NativeHandle* newElement)
	{
		int num = *(int*)((nint)e + 8);
		SetStringAtGrow(e, num, newElement);
		return num;
	}

	internal unsafe static int AddString([In][Out] CStringArray* e, sbyte* newElement)
	{
		int num = *(int*)((nint)e + 8);
		SetStringAtGrow(e, num, newElement);
		return num;
	}

	/// <summary>
	/// Same [0, count) check as GetPointerArrayElement; each string slot is 4 bytes wide.
	/// </summary>
	internal unsafe static ATL.NativeHandle* GetStringElement([In][Out] CStringArray* e, int nIndex)
	{
		if (nIndex >= 0)
		{
			if (nIndex < *(int*)((nint)e + 8))
			{
				return (ATL.NativeHandle*)(nIndex * 4 + *(int*)((nint)e + 4));
			}
		}
		AfxThrowInvalidArgException();
		return null;
	}

	internal unsafe static ATL.NativeHandle* GetStringAt([In][Out] CStringArray* e, int nIndex)
	{
		return GetStringElement(e, nIndex);
	}

	/// <summary>
	/// Passes -x and -y, so positive arguments shrink the rectangle on every side; x = 2 on a
	/// 100-wide rectangle leaves 96.
	/// </summary>
	internal unsafe static void InflateRectOffset([In][Out] CRect* e, int x, int y)
	{
		InflateRect((tagRECT*)e, -x, -y);
	}

	/// <summary>
	/// Draws through the device-context handle at offset 4 of the CDC, passing the rectangle's
	/// left, top, right and bottom words in that order.
	/// </summary>
	internal unsafe static int DrawRectangle([In][Out] CDC* e, [In] tagRECT* lpRect)
	{
		return Rectangle(*(HDC__**)((nint)e + 4), *(int*)lpRect, *(int*)((nint)lpRect + 4), *(int*)((nint)lpRect + 8), *(int*)((nint)lpRect + 12));
	}

	/// <summary>
	/// Reads metrics through the handle at offset 8 of the CDC, which is a different field from the
	/// one DrawRectangle draws through.
	/// </summary>
	internal unsafe static int GetTextMetricsCopy([In][Out] CDC* e, [Out] tagTEXTMETRICA* lpMetrics)
	{
		return GetTextMetricsA(*(HDC__**)((nint)e + 8), lpMetrics);
	}

	internal unsafe static int DrawTextRect([In][Out] CDC* e, [In] ATL.NativeHandle* str, [In] tagRECT* lpRect, uint nFormat)
	{
		return adb(e, str, lpRect, nFormat);
	}

	internal unsafe static void DestroyStringHolder([In][Out] ATL.cg* e)
	{
		syritia((ATL.ch*)e);
	}

	internal static int _AfxInitManaged()
	{
		return 0;
	}

	internal unsafe static void SerializeObject(CObject* e, CArchive* ar)
	{
	}

	internal unsafe static void AssertObjectValid(CObject* e)
	{
	}

	internal unsafe static void DumpObject(CObject* e, CDumpContext* dc)
	{
	}

	internal unsafe static void SetGroupName([In][Out] CSIGroup* e, [In] sbyte* szName)
	{
		AssignString((ATL.NativeHandle*)((nint)e + 28), szName);
	}

	internal unsafe static void DestroyComPtr([In][Out] ATL.cv* e)
	{
		adx((ATL.cw*)e);
	}

	/// <summary>
	/// Parameter-vector iterators obey the same rules as string-vector iterators: a nonzero
	/// container tag and a position below last.
	/// </summary>
	internal unsafe static CSIParameter** GetParameterIteratorValue([In][Out] std.ParameterVectorConstIterator* e)
	{
		int num;
		if (*(int*)e == 0)
		{
			num = 0;
		}
		else
		{
			num = 1;
		}
		if ((byte)num == 0)
		{
			_invalid_parameter_noinfo();
		}
		if ((uint)(*(int*)((nint)e + 4)) >= (uint)(*(int*)((nint)acq((std._Iterator_base_aux*)e) + 16)))
		{
			_invalid_parameter_noinfo();
		}
		return *(CSIParameter***)((nint)e + 4);
	}

	[return: MarshalAs(UnmanagedType.U1)]
	internal unsafe static bool IsParameterIteratorNotEqual([In] std.ParameterVectorConstIterator* e, [In] std.ParameterVectorConstIterator* _Right)
	{
		return IsParameterIteratorEqual(e, _Right) ? false : true;
	}

	internal unsafe static void DestroyParameterAux([In][Out] std.cy* e)
	{
		delete(*(void**)e);
	}

	internal unsafe static ATL.NativeHandle* GetNodeKey([In] std.StringTreeNodes._Node* _Pnode)
	{
		return (ATL.NativeHandle*)((nint)_Pnode + 12);
	}

	/// <summary>
	/// Wraps the node returned by aes in an iterator bound to this tree.
	/// </summary>
	internal unsafe static std.StringTree.iterator* FindTreeNode([In][Out] std.StringTree* e, [Out] std.StringTree.iterator* h, [In] ATL.NativeHandle* _Keyval)
	{
		std.StringTreeNodes._Node* ptr = aes(e, _Keyval);
		InitConstIterator((std.StringTree.const_iterator*)h, ptr, e);
		return h;
	}

	[return: MarshalAs(UnmanagedType.U1)]
	internal unsafe static bool CompareKeys([In][Out] std.cu* e, [In] ATL.NativeHandle* _Left, [In] ATL.NativeHandle* _Right)
	{
		return IsStringLess(_Left, _Right);
	}

	/// <summary>
	/// Capacity in 4-byte slots from first (offset 12) to end of storage (offset 20); an
	/// unallocated vector gives 0.
	/// </summary>
	internal unsafe static uint GetParameterVectorCapacity([In][Out] std.ParameterVector* e)
	{
		uint num = (uint)(*(int*)((nint)e + 12));
		int num2;
		if (num == 0)
		{
			num2 = 0;
		}
		else
		{
			num2 = *(int*)((nint)e + 20) - (int)num >> 2;
		}
		return (uint)num2;
	}

	/// <summary>
	/// Follows the same scheme as AllocVectorStorage, except that aex is called above 1073741823
	/// and the block comes from afn.
	/// </summary>
	[return: MarshalAs(UnmanagedType.U1)]
	internal unsafe static bool AllocParameterStorage([In][Out] std.ParameterVector* e, uint _Capacity)
	{
		*(int*)((nint)e + 12) = 0;
		*(int*)((nint)e + 16) = 0;
		*(int*)((nint)e + 20) = 0;
		if (_Capacity == 0)
		{
			return false;
		}
		if (1073741823u < _Capacity)
		{
			aex();
		}
		CSIParameter** ptr = afn(_Capacity, 0u);
		*(CSIParameter***)((nint)e + 12) = ptr;
		*(CSIParameter***)((nint)e + 16) = ptr;
		*(int*)((nint)e + 20) = (int)((int)_Capacity * 4 + (nint)ptr);
		return true;
	}

	/// <summary>
	/// Frees only the pointer block, not the parameters it points to, then zeroes all three
	/// pointers.
	/// </summary>
	internal unsafe static void FreeParameterStorage([In][Out] std.ParameterVector* e)
	{
		uint num = (uint)(*(int*)((nint)e + 12));
		if (num != 0)
		{
			delete((void*)num);
		}
		*(int*)((nint)e + 12) = 0;
		*(int*)((nint)e + 16) = 0;
		*(int*)((nint)e + 20) = 0;
	}

	internal unsafe static CSIParameter** FillParameterRange([In][Out] std.ParameterVector* e, [Out] CSIParameter** _Ptr, uint _Count, CSIParameter** _Val)
	{
		FillParameterPointersN(_Ptr, _Count, _Val);
		return (CSIParameter**)((int)(_Count * 4) + (nint)_Ptr);
	}

	internal unsafe static std.ParameterVectorConstIterator* InitParameterIterator([Out] std.ParameterVectorConstIterator* e, [In] CSIParameter** _Ptr, [In] std._Container_base_aux* _Pvector)
	{
		*(int*)e = 0;
		if (_Pvector == null || (uint)(*(int*)((nint)_Pvector + 12)) > (nuint)(nint)_Ptr || !((nuint)(nint)_Ptr <= (uint)(*(int*)((nint)_Pvector + 16))))
		{
			_invalid_parameter_noinfo();
		}
		*(int*)e = *(int*)_Pvector;
		*(int*)((nint)e + 4) = (int)_Ptr;
		return e;
	}

	internal unsafe static std.ParameterVectorConstIterator* IncrementParameterIterator([In][Out] std.ParameterVectorConstIterator* e)
	{
		int num;
		if (*(int*)e == 0)
		{
			num = 0;
		}
		else
		{
			num = 1;
		}
		if ((byte)num == 0)
		{
			_invalid_parameter_noinfo();
		}
		if ((uint)(*(int*)((nint)e + 4)) >= (uint)(*(int*)((nint)acq((std._Iterator_base_aux*)e) + 16)))
		{
			_invalid_parameter_noinfo();
		}
		*(int*)((nint)e + 4) = *(int*)((nint)e + 4) + 4;
		return e;
	}

	[return: MarshalAs(UnmanagedType.U1)]
	internal unsafe static bool IsParameterIteratorEqual([In] std.ParameterVectorConstIterator* e, [In] std.ParameterVectorConstIterator* _Right)
	{
		uint num = (uint)(*(int*)e);
		int num2;
		if (num == 0)
		{
			num2 = 0;
		}
		else
		{
			num2 = 1;
		}
		if ((byte)num2 == 0 || (byte)((*(int*)e == *(int*)_Right) ? 1u : 0u) == 0)
		{
			_invalid_parameter_noinfo();
		}
		return *(int*)((nint)e + 4) == *(int*)((nint)_Right + 4);
	}

	/// <summary>
	/// Dereferencing fails when the iterator sits on the tree's head node (offset 24), which is the
	/// end position. Otherwise it returns the pair that starts at node + 12.
	/// </summary>
	internal unsafe static std.StringMapPair* GetConstIteratorValue([In] std.StringTree.const_iterator* e)
	{
		int num;
		if (*(int*)e == 0)
		{
			num = 0;
		}
		else
		{
			num = 1;
		}
		if ((byte)num == 0)
		{
			_invalid_parameter_noinfo();
		}
		if (*(int*)((nint)e + 4) == *(int*)((nint)acq((std._Iterator_base_aux*)e) + 24))
		{
			_invalid_parameter_noinfo();
		}
		return (std.StringMapPair*)(*(int*)((nint)e + 4) + 12);
	}

	/// <summary>
	/// Strict ordering on the sign of StringCompare. CompareKeys relies on it, so two keys that
	/// compare equal are not less than each other in either order.
	/// </summary>
	[return: MarshalAs(UnmanagedType.U1)]
	internal unsafe static bool IsStringLess([In] ATL.NativeHandle* str1, [In] ATL.NativeHandle* str2)
	{
		return (StringCompare(str1, GetStringChars((ATL.CSimpleString*)str2)) < 0) ? true : false;
	}

	internal unsafe static ATL.NativeHandle* GetPairKey([In][Out] std.StringMapPair* _Val)
	{
		return (ATL.NativeHandle*)_Val;
	}

	internal unsafe static std.ParameterVectorIterator* GetParameterBegin([In] std.ParameterVector* e, [Out] std.ParameterVectorIterator* h)
	{
		InitParameterIterator((std.ParameterVectorConstIterator*)h, *(CSIParameter***)((nint)e + 12), (std._Container_base_aux*)e);
		return h;
	}

	internal unsafe static std.db* InitParameterVectorAux([Out] std.db* e, std.NativeCopyHelperB* _Al)
	{
		void* ptr = (void*)abk(1u, 0u);
		std._Aux_cont* result;
		try
		{
			if (ptr != null)
			{
				*(int*)ptr = (int)e;
				result = (std._Aux_cont*)ptr;
			}
			else
			{
				result = null;
			}
		}
		catch
		{
			delete(ptr, ptr);
			throw;
		}
		*(int*)e = (int)result;
		return e;
	}

	internal unsafe static void DeallocateParameters([In][Out] std.NativeCopyHelperB* e, [In][Out] CSIParameter** _Ptr, uint __unnamed001)
	{
		delete(_Ptr);
	}

	internal unsafe static int GetParameterIteratorDistance([In] std.ParameterVectorConstIterator* e, [In] std.ParameterVectorConstIterator* _Right)
	{
		uint num = (uint)(*(int*)e);
		int num2;
		if (num == 0)
		{
			num2 = 0;
		}
		else
		{
			num2 = 1;
		}
		if ((byte)num2 == 0 || (byte)((*(int*)e == *(int*)_Right) ? 1u : 0u) == 0)
		{
			_invalid_parameter_noinfo();
		}
		return *(int*)((nint)e + 4) - *(int*)((nint)_Right + 4) >> 2;
	}

	internal unsafe static std.StringTree.const_iterator* DecrementConstIterator([In][Out] std.StringTree.const_iterator* e)
	{
		afe(e);
		return e;
	}

	/// <summary>
	/// Same unsigned bounds arithmetic as AdvanceIterator, applied to a parameter vector.
	/// </summary>
	internal unsafe static std.ParameterVectorConstIterator* AdvanceParameterIterator([In][Out] std.ParameterVectorConstIterator* e, int _Off)
	{
		int num;
		if (*(int*)e == 0)
		{
			num = 0;
		}
		else
		{
			num = 1;
		}
		if ((byte)num == 0)
		{
			_invalid_parameter_noinfo();
		}
		uint num2 = (uint)(_Off * 4);
		uint num3 = num2 + (uint)(*(int*)((nint)e + 4));
		if (num3 > (uint)(*(int*)((nint)acq((std._Iterator_base_aux*)e) + 16)) || num3 < (uint)(*(int*)((nint)acq((std._Iterator_base_aux*)e) + 12)))
		{
			_invalid_parameter_noinfo();
		}
		*(int*)((nint)e + 4) = *(int*)((nint)e + 4) + (int)num2;
		return e;
	}

	internal unsafe static std.av* InitTreeAux([Out] std.av* e, std.NativeCopyHelperC* _Al)
	{
		void* ptr = (void*)abk(1u, 0u);
		std._Aux_cont* result;
		try
		{
			if (ptr != null)
			{
				*(int*)ptr = (int)e;
				result = (std._Aux_cont*)ptr;
			}
			else
			{
				result = null;
			}
		}
		catch
		{
			delete(ptr, ptr);
			throw;
		}
		*(int*)e = (int)result;
		return e;
	}

	internal unsafe static CSIParameter** CopyParameterRange([In][Out] std.ParameterVector* e, [In][Out] CSIParameter** _First, [In][Out] CSIParameter** _Last, CSIParameter** _Ptr)
	{
		return afs(_First, _Last, _Ptr, (std.NativeCopyHelperB*)((nint)e + 8));
	}

	internal unsafe static void FillParameterPointers([In][Out] CSIParameter** _First, [In][Out] CSIParameter** _Last, [In] CSIParameter** _Val)
	{
		CSIParameter** ptr = _First;
		if ((nint)_First != (nint)_Last)
		{
			do
			{
				*(int*)ptr = *(int*)_Val;
				ptr = (CSIParameter**)((nint)ptr + 4);
			}
			while ((nint)ptr != (nint)_Last);
		}
	}

	internal unsafe static void FillParameterPointersN([In][Out] CSIParameter** _First, uint _Count, CSIParameter** _Val)
	{
		uint num = _Count;
		CSIParameter** ptr = _First;
		if (0u < _Count)
		{
			do
			{
				*(int*)ptr = *(int*)_Val;
				num--;
				ptr = (CSIParameter**)((nint)ptr + 4);
			}
			while (num > 0);
		}
	}

	/// <summary>
	/// Moves raw pointers with memmove_s, which allows overlapping ranges, and returns _Dest minus
	/// the byte span; three pointers ending at D land in D - 12 .. D, and D - 12 is returned.
	/// </summary>
	internal unsafe static CSIParameter** CopyParametersBackward([In][Out] CSIParameter** _First, [In][Out] CSIParameter** _Last, [In][Out] CSIParameter** _Dest, [In][Out] std.random_access_iterator_tag __unnamed003, [In][Out] std._Scalar_ptr_iterator_tag __unnamed004, [In][Out] std._Range_checked_iterator_tag __unnamed005)
	{
		int num = (int)((nint)_Last - (nint)_First >> 2);
		int num2 = num * 4;
		CSIParameter** ptr = (CSIParameter**)((nint)_Dest - num2);
		if (num > 0)
		{
			memmove_s(ptr, (uint)num2, _First, (uint)num2);
		}
		return ptr;
	}

	/// <summary>
	/// Same as the backward copy but writes upward from _Dest and returns the end; for 3 pointers
	/// that is _Dest + 12.
	/// </summary>
	internal unsafe static CSIParameter** CopyParametersForward([In][Out] CSIParameter** _First, [In][Out] CSIParameter** _Last, [In][Out] CSIParameter** _Dest, [In][Out] std.NativeCopyHelperB* __unnamed003, [In][Out] std._Scalar_ptr_iterator_tag __unnamed004, [In][Out] std._Range_checked_iterator_tag __unnamed005)
	{
		uint num = (uint)(int)((nint)_Last - (nint)_First >> 2);
		int num2 = (int)num * 4;
		nint num3 = num2 + (nint)_Dest;
		if (num > 0)
		{
			memmove_s(_Dest, (uint)num2, _First, (uint)num2);
		}
		return (CSIParameter**)num3;
	}

	internal unsafe static void SetGroupId([In][Out] CSIGroup* e, sbyte* szID)
	{
		AssignString((ATL.NativeHandle*)((nint)e + 36), szID);
	}

	internal unsafe static void SetParameterId([In][Out] CSIParameter* e, sbyte* szID)
	{
		AssignString((ATL.NativeHandle*)((nint)e + 20), szID);
	}

	internal unsafe static void DestroyGroupArray([In][Out] GroupArray* e)
	{
		DestroyPointerArray((CPtrArray*)e);
	}

	internal unsafe static void DestroyVarManPtr([In][Out] ATL.VarManPtr* e)
	{
		agu((ATL.VarManPtrBase*)e);
	}

	internal unsafe static void DestroyNativeSlot([In][Out] ATL.NativeSlot* e)
	{
		agx((ATL.dq*)e);
	}

	/// <summary>
	/// Removes only the first group whose id matches strId under StringCompareNoCase and skips null
	/// slots. Only the pointer leaves the array at offset 24; the group object itself is not
	/// deleted here. With no groups or no match, nothing changes.
	/// </summary>
	internal unsafe static void RemoveGroupById([In][Out] CSICategory* e, [In] ATL.NativeHandle* strId)
	{
		uint num = 0u;
		if (0u < (uint)(*(int*)((nint)e + 32)))
		{
			while (true)
			{
				CSIGroup* ptr = *(CSIGroup**)GetPointerArrayElement((CPtrArray*)((nint)e + 24), (int)num);
				if (ptr != null && StringCompareNoCase(strId, GetStringChars((ATL.CSimpleString*)((nint)ptr + 36))) == 0)
				{
					break;
				}
				if (++num >= (uint)(*(int*)((nint)e + 32)))
				{
					return;
				}
			}
			RemovePointersAt((CPtrArray*)((nint)e + 24), (int)num, 1);
		}
	}

	/// <summary>
	/// Returns the first group whose id matches under StringCompareNoCase, skipping null slots, or
	/// null when none does.
	/// </summary>
	internal unsafe static CSIGroup* FindGroupById([In] CSICategory* e, [In] ATL.NativeHandle* strId)
	{
		CSIGroup* result = null;
		uint num = 0u;
		if (0u < (uint)(*(int*)((nint)e + 32)))
		{
			CSICategory* ptr = (CSICategory*)((nint)e + 24);
			CSIGroup* ptr2;
			while (true)
			{
				ptr2 = *(CSIGroup**)GetPointerArrayElement((CPtrArray*)ptr, (int)num);
				if (ptr2 != null && StringCompareNoCase(strId, GetGroupId(ptr2)) == 0)
				{
					break;
				}
				if (++num >= (uint)(*(int*)((nint)e + 32)))
				{
					return result;
				}
			}
			result = ptr2;
		}
		return result;
	}

	/// <summary>
	/// Returns true when StringCompare reports that the strings differ (nonzero result) and false
	/// when they match; IsStringEqual further down is the opposite test.
	/// </summary>
	[return: MarshalAs(UnmanagedType.U1)]
	internal unsafe static bool IsStringEqualTo([In] ATL.NativeHandle* str1, sbyte* psz2)
	{
		int num = ((StringCompare(str1, psz2) != 0) ? 1 : 0);
		return (byte)num != 0;
	}

	[return: MarshalAs(UnmanagedType.U1)]
	internal unsafe static bool IsVarManPointerDifferent([In] ATL.VarManPtrBase* e, [In] IVarMan* pT)
	{
		return ((*(int*)e != (nint)pT) ? 1u : 0u) != 0;
	}

	[SpecialName]
	internal unsafe static ATL.NativeSlot* AssignNativeSlot([In][Out] ATL.NativeSlot* e, [In] ATL.NativeSlot* lp)
	{
		agy((ATL.dq*)e, *(int*)lp);
		return e;
	}

	/// <summary>
	/// Writes a length prefix through AfxWriteStringLength with flag 0, then exactly that many
	/// bytes of the string's characters and no terminator.
	/// </summary>
	internal unsafe static CArchive* WriteStringToArchive([In][Out] CArchive* e, [In] ATL.NativeHandle* str)
	{
		AfxWriteStringLength(e, (uint)GetStringLength((ATL.CSimpleString*)str), 0);
		ArchiveWrite(e, GetStringChars((ATL.CSimpleString*)str), (uint)GetStringLength((ATL.CSimpleString*)str));
		return e;
	}

	/// <summary>
	/// Heap buffer for requests above the inline size; a null result from malloc is passed to
	/// ThrowHResult as an out-of-memory code.
	/// </summary>
	internal unsafe static void AllocCharBuffer([In][Out] ATL.WideTempBuffer* e, uint nBytes)
	{
		char* ptr = (char*)malloc(nBytes);
		if (ptr == null)
		{
			ThrowHResult(-2147024882);
		}
		*(int*)e = (int)ptr;
	}

	/// <summary>
	/// Requests of up to 128 bytes use the inline storage that starts 4 bytes into the buffer
	/// object, and larger ones go to malloc. ReleaseCharBuffer tells the two apart by comparing the
	/// stored pointer with e + 4.
	/// </summary>
	internal unsafe static char* AllocCharBufferOrInline([In][Out] ATL.WideTempBuffer* e, uint nBytes)
	{
		if (nBytes > 128)
		{
			AllocCharBuffer(e, nBytes);
		}
		else
		{
			*(int*)e = (int)((nint)e + 4);
		}
		return (char*)(*(int*)e);
	}

	/// <summary>
	/// The byte count for nElements wide characters comes from ahh with an element size of 2,
	/// before the 128-byte test.
	/// </summary>
	internal unsafe static char* AllocWideBuffer([In][Out] ATL.WideTempBuffer* e, uint nElements)
	{
		return AllocCharBufferOrInline(e, ahh(nElements, 2u));
	}

	/// <summary>
	/// ANSI counterparts of the wide buffer helpers above, with the same 128-byte inline limit and
	/// an element size of 1.
	/// </summary>
	internal unsafe static void AllocByteBuffer([In][Out] ATL.AnsiTempBuffer* e, uint nBytes)
	{
		sbyte* ptr = (sbyte*)malloc(nBytes);
		if (ptr == null)
		{
			ThrowHResult(-2147024882);
		}
		*(int*)e = (int)ptr;
	}

	internal unsafe static sbyte* AllocByteBufferOrInline([In][Out] ATL.AnsiTempBuffer* e, uint nBytes)
	{
		if (nBytes > 128)
		{
			AllocByteBuffer(e, nBytes);
		}
		else
		{
			*(int*)e = (int)((nint)e + 4);
		}
		return (sbyte*)(*(int*)e);
	}

	/// <summary>
	/// Multiplies in 64 bits and returns -2147024809, leaving *piResult untouched, when the product
	/// exceeds uint.MaxValue; 65536 × 65536 = 4294967296 fails, while 65535 × 65537 = 4294967295
	/// passes.
	/// </summary>
	internal unsafe static int MultiplyUnsignedChecked(uint* piResult, uint iLeft, uint iRight)
	{
		ulong num = (ulong)iLeft * (ulong)iRight;
		if (num > uint.MaxValue)
		{
			return -2147024809;
		}
		*piResult = (uint)num;
		return 0;
	}

	internal unsafe static sbyte* AllocAnsiBuffer([In][Out] ATL.AnsiTempBuffer* e, uint nElements)
	{
		return AllocByteBufferOrInline(e, ahh(nElements, 1u));
	}

	internal unsafe static void FreeCharBuffer([In] ATL.WideTempBuffer* e)
	{
		free((void*)(*(int*)e));
	}

	/// <summary>
	/// Frees only heap buffers; inline storage, whose pointer equals e + 4, is left alone.
	/// </summary>
	internal unsafe static void ReleaseCharBuffer([In] ATL.WideTempBuffer* e)
	{
		if (*(int*)e != (nint)e + 4)
		{
			FreeCharBuffer(e);
		}
	}

	internal unsafe static void FreeByteBuffer([In] ATL.AnsiTempBuffer* e)
	{
		free((void*)(*(int*)e));
	}

	internal unsafe static void ReleaseByteBuffer([In] ATL.AnsiTempBuffer* e)
	{
		if (*(int*)e != (nint)e + 4)
		{
			FreeByteBuffer(e);
		}
	}

	internal unsafe static int AddPointer([In][Out] CPtrArray* e, void* newElement)
	{
		int num = *(int*)((nint)e + 8);
		SetPointerAtGrow(e, num, newElement);
		return num;
	}

	/// <summary>
	/// -2147024882 goes first to AfxThrowMemoryException; every other code goes straight to
	/// AfxThrowOleException with that code.
	/// </summary>
	internal static void ThrowHResult(int hr)
	{
		if (hr == -2147024882)
		{
			AfxThrowMemoryException();
		}
		AfxThrowOleException(hr);
	}

	internal unsafe static void SetCategoryId([In][Out] CSICategory* e, [In] sbyte* szID)
	{
		AssignString((ATL.NativeHandle*)((nint)e + 12), szID);
	}

	internal unsafe static void DestroyCategoryArray([In][Out] CategoryArray* e)
	{
		DestroyPointerArray((CPtrArray*)e);
	}

	internal unsafe static void DestroyComPtrA([In][Out] ATL.dy* e)
	{
		aio((ATL.eb*)e);
	}

	internal unsafe static void DestroyComPtrB([In][Out] ATL.dz* e)
	{
		aip((ATL.ec*)e);
	}

	internal unsafe static void DestroyComPtrC([In][Out] ATL.ea* e)
	{
		aiq((ATL.ed*)e);
	}

	/// <summary>
	/// Scans up to the count at offset 12 with the checked GetCategoryAt and returns the first
	/// category whose id matches under StringCompareNoCase, or null when none does.
	/// </summary>
	internal unsafe static CSICategory* FindCategoryById([In] CSIData* e, [In] ATL.NativeHandle* strId)
	{
		CSICategory* result = null;
		uint num = (uint)(*(int*)((nint)e + 12));
		uint num2 = 0u;
		if (0u < num)
		{
			CSICategory* ptr;
			while (true)
			{
				ptr = GetCategoryAt(e, num2);
				if (ptr != null && StringCompareNoCase(strId, GetCategoryId(ptr)) == 0)
				{
					break;
				}
				if (++num2 >= num)
				{
					return result;
				}
			}
			result = ptr;
		}
		return result;
	}

	/// <summary>
	/// Rebuilds the id-to-parameter map at offset 24: it clears the map, then walks every category,
	/// group and parameter and maps each GetParameterId to its parameter. A later parameter with
	/// the same id overwrites the earlier entry. A null category, group or parameter sets the
	/// result to -2147467259, but the walk continues, so the rest still get mapped; 0 comes back
	/// only when no null slot was met.
	/// </summary>
	internal unsafe static int RegisterAllParameters([In][Out] CSIData* e)
	{
		int num = 0;
		ClearMapEntries((CMapStringToPtr*)((nint)e + 24));
		uint num2 = (uint)(*(int*)((nint)e + 12));
		uint num3 = 0u;
		if (0u < num2)
		{
			do
			{
				CSICategory* ptr = *(CSICategory**)GetPointerArrayElement((CPtrArray*)((nint)e + 4), (int)num3);
				if (ptr != null)
				{
					uint num4 = (uint)(*(int*)((nint)ptr + 32));
					uint num5 = 0u;
					if (0u < num4)
					{
						do
						{
							CSIGroup* ptr2 = GetGroupAt(ptr, num5);
							if (ptr2 != null)
							{
								uint num6 = GetGroupParameterCount(ptr2);
								uint num7 = 0u;
								if (0u < num6)
								{
									do
									{
										CSIParameter* ptr3 = GetParameterAt(ptr2, num7);
										if (ptr3 != null)
										{
											SetMapValue((CMapStringToPtr*)((nint)e + 24), GetParameterId(ptr3), ptr3);
										}
										else
										{
											num = -2147467259;
										}
									}
									while (++num7 < num6);
								}
							}
							else
							{
								num = -2147467259;
							}
						}
						while (++num5 < num4);
					}
				}
				else
				{
					num = -2147467259;
				}
			}
			while (++num3 < num2);
		}
		return num;
	}

	/// <summary>
	/// Looks the id up through aik and, when a parameter comes back, returns what aka reports for
	/// that parameter and the same id; a failed lookup gives false.
	/// </summary>
	[return: MarshalAs(UnmanagedType.U1)]
	internal unsafe static bool IsParameterPresent([In][Out] CSIData* e, sbyte* szID)
	{
		CSIParameter* ptr = null;
		bool result = false;
		ptr = aik(e, szID);
		if (ptr != null)
		{
			result = aka(ptr, szID);
		}
		return result;
	}

	/// <summary>
	/// Returns 0 when a parameter with that id exists and the value was handed to
	/// SetParameterValue, and -2147467259 otherwise. A parameter of type 6 still reports 0 even
	/// though its value is left unchanged.
	/// </summary>
	internal unsafe static int SetSignalInfo([In][Out] CSIData* e, sbyte* pszSignalName, sbyte* pszSignalInfo)
	{
		CSIParameter* ptr = null;
		int result = -2147467259;
		ptr = aik(e, pszSignalName);
		if (ptr != null)
		{
			SetParameterValue(ptr, pszSignalInfo);
			result = 0;
		}
		return result;
	}

	/// <summary>
	/// Writes through the map slot for key, replacing any value already stored under that key.
	/// </summary>
	internal unsafe static void SetMapValue([In][Out] CMapStringToPtr* e, [In] sbyte* key, void* newValue)
	{
		*GetMapSlot(e, key) = newValue;
	}

	internal unsafe static void CleanupExceptionLink([In][Out] AFX_EXCEPTION_LINK* e)
	{
		AfxTryCleanup();
	}

	internal unsafe static void FreeBstr([In] ATL.CComBSTR* e)
	{
		SysFreeString(*(char**)e);
	}

	/// <summary>
	/// A null source stores a null string. Otherwise the copy from SysAllocString is stored first,
	/// and a failed allocation is then raised through ThrowHResult.
	/// </summary>
	internal unsafe static ATL.CComBSTR* AssignBstr([Out] ATL.CComBSTR* e, [In] char* pSrc)
	{
		if (pSrc == null)
		{
			*(int*)e = 0;
		}
		else
		{
			char* ptr = SysAllocString(pSrc);
			*(char**)e = ptr;
			if ((nint)ptr == 0)
			{
				ThrowHResult(-2147024882);
			}
		}
		return e;
	}

	internal unsafe static void DestroyParameterArray([In][Out] ParameterArray* e)
	{
		DestroyPointerArray((CPtrArray*)e);
	}

	internal unsafe static int AddParameter([In][Out] ParameterArray* e, [In] CSIParameter* newElement)
	{
		return AddPointer((CPtrArray*)e, newElement);
	}

	internal unsafe static void DestroyListEntryArray([In][Out] aj* e)
	{
		DestroyPointerArray((CPtrArray*)e);
	}

	internal unsafe static void DestroyComPtrD([In][Out] ATL.eg* e)
	{
		akc((ATL.eh*)e);
	}

	/// <summary>
	/// Compares the parameter's value string (offset 16) with the second string of every list entry
	/// in the array at offset 84, whose count is at 92. Every match copies the entry's first string
	/// into strLBID and the loop keeps going, so the last match wins. The result is 0 if anything
	/// matched and -2147467259 if nothing matched or there are no entries.
	/// </summary>
	internal unsafe static int FindListEntryById([In][Out] CSIParameter* e, [Out] ATL.NativeHandle* strLBID)
	{
		uint num = 0u;
		int result = -2147467259;
		if (0u < (uint)(*(int*)((nint)e + 92)))
		{
			CSIParameter* ptr = (CSIParameter*)((nint)e + 16);
			CSIParameter* ptr2 = (CSIParameter*)((nint)e + 84);
			do
			{
				SI_LISTBOX_ENTRY* ptr3 = *(SI_LISTBOX_ENTRY**)GetPointerArrayElement((CPtrArray*)ptr2, (int)num);
				if (StringCompareNoCase((ATL.NativeHandle*)ptr, GetStringChars((ATL.CSimpleString*)((nint)ptr3 + 4))) == 0)
				{
					AssignString(strLBID, (ATL.NativeHandle*)ptr3);
					result = 0;
				}
			}
			while (++num < (uint)(*(int*)((nint)e + 92)));
		}
		return result;
	}

	/// <summary>
	/// A parameter whose type word at offset 24 equals 6 keeps its value; any other parameter takes
	/// a copy of szValue into the string at offset 16.
	/// </summary>
	internal unsafe static void SetParameterValue([In][Out] CSIParameter* e, [In] sbyte* szValue)
	{
		if (*(int*)((nint)e + 24) != 6)
		{
			AssignString((ATL.NativeHandle*)((nint)e + 16), szValue);
		}
	}

	/// <summary>
	/// Copies the default value held at offset 40 into the caller's string.
	/// </summary>
	internal unsafe static void SetDefaultValue([In][Out] CSIParameter* e, [Out] ATL.NativeHandle* strDefaultValue)
	{
		AssignString(strDefaultValue, (ATL.NativeHandle*)((nint)e + 40));
	}

	[return: MarshalAs(UnmanagedType.U1)]
	internal unsafe static bool IsStringEqual([In] ATL.NativeHandle* str1, sbyte* psz2)
	{
		return (StringCompare(str1, psz2) == 0) ? true : false;
	}

	internal unsafe static AFX_MSGMAP* GetMessageMap([In][Out] CSignalInfoApp* e)
	{
		return akl();
	}

	internal unsafe static void ShutdownApp([In][Out] CSignalInfoApp* e)
	{
		ResetWinApp((CWinApp*)e);
	}

	internal unsafe static sbyte* GetNullString()
	{
		return null;
	}

	internal unsafe static sbyte* GetNullStringAlt()
	{
		return null;
	}

	/// <summary>
	/// With a null pv the request goes to ale. Otherwise a null ppv returns -2147467261, and a
	/// valid ppv is cleared and answered with -2147221232, so a non-null pv never gets an interface
	/// from here.
	/// </summary>
	internal unsafe static int QueryInterfaceStub(void* pv, [In] _GUID* riid, void** ppv)
	{
		int result;
		if (pv == null)
		{
			result = ale(null, riid, ppv);
		}
		else if (ppv == null)
		{
			result = -2147467261;
		}
		else
		{
			*(int*)ppv = 0;
			result = -2147221232;
		}
		return result;
	}

	internal unsafe static int QueryInterfaceStubAlt(void* pv, [In] _GUID* riid, void** ppv)
	{
		int result;
		if (pv == null)
		{
			result = alm(null, riid, ppv);
		}
		else if (ppv == null)
		{
			result = -2147467261;
		}
		else
		{
			*(int*)ppv = 0;
			result = -2147221232;
		}
		return result;
	}

	/// <summary>
	/// Zeroes the first word and prepares the critical-section member at offset 4 without
	/// initialising the OS object; TermAutoCriticalSection deletes it only if it was initialised
	/// later.
	/// </summary>
	internal unsafe static ATL.el* InitAutoCriticalSection([Out] ATL.el* e)
	{
		*(int*)e = 0;
		InitAutoDeleteCriticalSection((ATL.CComAutoDeleteCriticalSection*)((nint)e + 4));
		return e;
	}

	internal unsafe static ATL.CComAutoDeleteCriticalSection* InitAutoDeleteCriticalSection([Out] ATL.CComAutoDeleteCriticalSection* e)
	{
		InitCriticalSectionData((ATL.CComSafeDeleteCriticalSection*)e);
		return e;
	}

	/// <summary>
	/// Plain, non-interlocked increment of the count at offset 4 that returns the new value, so
	/// concurrent callers must serialise access themselves.
	/// </summary>
	internal unsafe static uint AddRefCounter([In][Out] ATL.ep* e)
	{
		*(int*)((nint)e + 4) = *(int*)((nint)e + 4) + 1;
		return (uint)(*(int*)((nint)e + 4));
	}

	/// <summary>
	/// Same as AddRefCounter for a count at offset 20.
	/// </summary>
	internal unsafe static uint AddRefObject([In][Out] ATL.er* e)
	{
		*(int*)((nint)e + 20) = *(int*)((nint)e + 20) + 1;
		return (uint)(*(int*)((nint)e + 20));
	}

	/// <summary>
	/// Clears the 24-byte critical-section area and the initialised flag at offset 24; only a
	/// successful InitCriticalSectionSafe sets that flag.
	/// </summary>
	internal unsafe static ATL.CComSafeDeleteCriticalSection* InitCriticalSectionData([In][Out] ATL.CComSafeDeleteCriticalSection* e)
	{
		memset(e, 0, 24u);
		*(byte*)((nint)e + 24) = 0;
		return e;
	}

	/// <summary>
	/// Clears the flag before deleting, so a second call does nothing and a section that never
	/// initialised is never passed to DeleteCriticalSection.
	/// </summary>
	internal unsafe static void DeleteCriticalSectionIfInit([In][Out] ATL.CComSafeDeleteCriticalSection* e)
	{
		if ((*(byte*)((nint)e + 24)) != 0)
		{
			*(sbyte*)((nint)e + 24) = 0;
			DeleteCriticalSection((_RTL_CRITICAL_SECTION*)e);
		}
	}

	internal unsafe static void TermAutoCriticalSection([In][Out] ATL.el* e)
	{
		ATL.CComAutoDeleteCriticalSection* e2 = (ATL.CComAutoDeleteCriticalSection*)((nint)e + 4);
		DeleteCriticalSectionIfInit((ATL.CComSafeDeleteCriticalSection*)e2);
	}

	internal unsafe static int InitCriticalSectionSafe([In][Out] ATL.CComSafeDeleteCriticalSection* e)
	{
		int num = InitCriticalSectionChecked((ATL.CComCriticalSection*)e);
		if (num >= 0)
		{
			*(byte*)((nint)e + 24) = 1;
		}
		return num;
	}

	/// <summary>
	/// Byte-wise comparison of all 16 bytes; InlineIsEqualGUID below performs the same test as four
	/// 32-bit word comparisons.
	/// </summary>
	internal unsafe static int IsEqualGUID([In] _GUID* rguid1, [In] _GUID* rguid2)
	{
		return memcmp(rguid1, rguid2, 16u) == 0 ? 1 : 0;
	}

	internal unsafe static void DestroyComModule([In][Out] ATL.fh* e)
	{
		anw((ATL.fg*)e);
	}

	/// <summary>
	/// Returns the character index where the last path component starts: the position after the
	/// final backslash (92), slash (47) or colon (58), found by walking with CharNextW. For
	/// C:\dir\f.x the last backslash is at index 6, so 7 is returned. Null or an empty string gives
	/// 0, and a trailing separator gives the full length.
	/// </summary>
	internal unsafe static uint GetPathStart(char* lpszPathName)
	{
		if (lpszPathName == null)
		{
			return 0u;
		}
		char* start = lpszPathName;
		char* current = lpszPathName;
		if (*(ushort*)lpszPathName != 0)
		{
			do
			{
				char* next = CharNextW(current);
				ushort c = *(ushort*)current;
				if (c == 92 || c == 47 || c == 58)
				{
					start = next;
				}
				current = next;
			}
			while (*(ushort*)current != 0);
		}
		return (uint)(int)((nint)start - (nint)lpszPathName >> 1);
	}

	internal unsafe static int InlineIsEqualGUID([In] _GUID* rguid1, [In] _GUID* rguid2)
	{
		if ((*(int*)rguid1) != (*(int*)rguid2)
			|| *(int*)((nint)rguid1 + 4) != *(int*)((nint)rguid2 + 4)
			|| *(int*)((nint)rguid1 + 8) != *(int*)((nint)rguid2 + 8)
			|| *(int*)((nint)rguid1 + 12) != *(int*)((nint)rguid2 + 12))
		{
			return 0;
		}
		return 1;
	}

	/// <summary>
	/// The lock object holds the section pointer at offset 0 and a held flag at offset 4. Unlocking
	/// leaves the section only when the flag is set and then clears it, so a second unlock does
	/// nothing.
	/// </summary>
	internal unsafe static void UnlockCriticalSection([In][Out] ATL.CComCritSecLock* e)
	{
		if ((*(byte*)((nint)e + 4)) != 0)
		{
			LeaveCriticalSection(*(_RTL_CRITICAL_SECTION**)e);
			*(sbyte*)((nint)e + 4) = 0;
		}
	}

	/// <summary>
	/// Enters the section, waiting if another thread holds it, marks the lock as held, and always
	/// returns 0.
	/// </summary>
	internal unsafe static int LockCriticalSection([In][Out] ATL.CComCritSecLock* e)
	{
		EnterCriticalSection(*(_RTL_CRITICAL_SECTION**)e);
		*(sbyte*)((nint)e + 4) = 1;
		return 0;
	}

	internal unsafe static ATL._ATL_CATMAP_ENTRY* GetCategoryMap()
	{
		return null;
	}

	/// <summary>
	/// Zeroes only the 24 bytes that start at offset 12 and leaves the first 12 bytes for
	/// InitAtlModule to set.
	/// </summary>
	internal unsafe static ATL._ATL_MODULE70* InitModuleData([Out] ATL._ATL_MODULE70* e)
	{
		memset((void*)((nint)e + 12), 0, 24u);
		return e;
	}

	/// <summary>
	/// An exception from InitializeCriticalSection carrying code -1073741801 becomes the return
	/// value -2147024882; other exceptions pass through, and success returns 0.
	/// </summary>
	internal unsafe static int InitCriticalSectionChecked([In][Out] ATL.CComCriticalSection* e)
	{
		int result = -2147467259;
		try
		{
			InitializeCriticalSection((_RTL_CRITICAL_SECTION*)e);
			result = 0;
		}
		catch when (Marshal.GetExceptionCode() == -1073741801)
		{
			result = -2147024882;
		}
		return result;
	}

	/// <summary>
	/// Stores e in tl, zeroes the module fields, and initialises the critical section at offset 16.
	/// If that fails, tn is set to true and the first word of the block at offset 4 stays 0; on
	/// success that word becomes 36.
	/// </summary>
	internal unsafe static ATL.CAtlModule* InitAtlModule([Out] ATL.CAtlModule* e)
	{
		ATL.CAtlModule* ptr = (ATL.CAtlModule*)((nint)e + 4);
		InitModuleData((ATL._ATL_MODULE70*)ptr);
		*(int*)ptr = 0;
		*(int*)((nint)e + 12) = 0;
		*(int*)((nint)e + 8) = 0;
		tl = e;
		*(int*)((nint)e + 40) = 0;
		if (InitCriticalSectionChecked((ATL.CComCriticalSection*)((nint)e + 16)) < 0)
		{
			tn = true;
		}
		else
		{
			*(int*)ptr = 36;
		}
		return e;
	}

	internal unsafe static ATL.ff* InitComModule([Out] ATL.ff* e)
	{
		InitAtlModule((ATL.CAtlModule*)e);
		return e;
	}

	internal unsafe static void TermComModule([In][Out] ATL.ff* e)
	{
		aol((ATL.CAtlModule*)e);
	}

	/// <summary>
	/// Interlocked update of the lock count at offset 8; GetModuleLocks reads the same word without
	/// any interlocked operation.
	/// </summary>
	internal unsafe static int IncrementModuleLocks([In][Out] ATL.CAtlModule* e)
	{
		return InterlockedIncrement((int*)((nint)e + 8));
	}

	internal unsafe static int DecrementModuleLocks([In][Out] ATL.CAtlModule* e)
	{
		return InterlockedDecrement((int*)((nint)e + 8));
	}

	internal unsafe static int GetModuleLocks([In][Out] ATL.CAtlModule* e)
	{
		return *(int*)((nint)e + 8);
	}

	/// <summary>
	/// Adds 2^31 to the 64-bit product so the whole int range maps onto 0..4294967295, which lets
	/// one unsigned compare check both ends: 65536 × 32768 = 2147483648 fails, while -65536 × 32768
	/// = -2147483648 passes.
	/// </summary>
	internal unsafe static int MultiplyIntChecked(int* piResult, int iLeft, int iRight)
	{
		long num = (long)iLeft * (long)iRight;
		if ((ulong)(num + 2147483648L) <= 4294967295uL)
		{
			*piResult = (int)num;
			return 0;
		}
		return -2147024809;
	}

	/// <summary>
	/// Checks headroom before adding: 4294967290 + 5 passes, while 4294967290 + 6 fails with
	/// -2147024809 and leaves *ptResult unchanged.
	/// </summary>
	internal unsafe static int AddUintChecked(uint* ptResult, uint tLeft, uint tRight)
	{
		if (uint.MaxValue - tLeft < tRight)
		{
			return -2147024809;
		}
		*ptResult = tLeft + tRight;
		return 0;
	}

	/// <summary>
	/// Same headroom test, but overflow is raised as -2147024809 through ThrowHResult instead of
	/// being returned.
	/// </summary>
	internal static uint AddUintOrThrow(uint tLeft, uint tRight)
	{
		uint result = default(uint);
		if (uint.MaxValue - tLeft >= tRight)
		{
			result = tLeft + tRight;
		}
		else
		{
			ThrowHResult(-2147024809);
		}
		return result;
	}

	/// <summary>
	/// Each block carries an 8-byte header whose first word links to the block before it, and the
	/// manager's first word points at the newest block, forming a list for later release. A
	/// 100-byte request mallocs 108 bytes and returns header + 8. A size that overflows the
	/// addition throws, and a failed malloc returns null with the list unchanged.
	/// </summary>
	internal unsafe static void* AllocSafeBuffer([In][Out] ATL._ATL_SAFE_ALLOCA_IMPL.CAtlSafeAllocBufferManager* e, uint nRequestedSize)
	{
		ATL._ATL_SAFE_ALLOCA_IMPL.CAtlSafeAllocBufferManager.CAtlSafeAllocBufferNode* ptr = (ATL._ATL_SAFE_ALLOCA_IMPL.CAtlSafeAllocBufferManager.CAtlSafeAllocBufferNode*)malloc(AddUintOrThrow(nRequestedSize, 8u));
		if (ptr == null)
		{
			return null;
		}
		*(int*)ptr = *(int*)e;
		*(int*)e = (int)ptr;
		return (void*)((nint)ptr + 8);
	}

	internal unsafe static int UpdateRegistryFromResource([In][Out] ATL.CComModule* e, sbyte* lpszRes, int bRegister, [In] ATL._ATL_REGMAP_ENTRY* pMapEntries)
	{
		return apa((ATL.CAtlModule*)e, lpszRes, bRegister, pMapEntries);
	}

	/// <summary>
	/// Both static overloads return -2147467259 and do nothing else.
	/// </summary>
	internal unsafe static int UpdateRegistryFromResourceStatic([In][Out] ATL.CComModule* e, uint nResID, int bRegister, [In] ATL._ATL_REGMAP_ENTRY* pMapEntries)
	{
		return -2147467259;
	}

	internal unsafe static int UpdateRegistryFromResourceStatic([In][Out] ATL.CComModule* e, sbyte* lpszRes, int bRegister, [In] ATL._ATL_REGMAP_ENTRY* pMapEntries)
	{
		return -2147467259;
	}

	internal unsafe static void UnregisterModuleCallback([In][Out] ATL.cp* e)
	{
		ape((ATL.co*)e);
	}

	internal unsafe static int UpdateRegistryFromResource([In][Out] ATL.CComModule* e, uint nResID, int bRegister, [In] ATL._ATL_REGMAP_ENTRY* pMapEntries)
	{
		return apg((ATL.CAtlModule*)e, (ushort)nResID, bRegister, pMapEntries);
	}

	/// <summary>
	/// Saves the AfxIsModuleDll result and the instance handle, and calls InternalDllMain with
	/// reason 1 only when that result is nonzero. PostDllMainCleanup later sends reason 0 with the
	/// same saved flag and handle, so the two calls must be paired on one object.
	/// </summary>
	internal unsafe static PostDllMain* PreDllMainState([Out] PostDllMain* e)
	{
		*(int*)e = 0;
		*(int*)e = AfxIsModuleDll();
		HINSTANCE__* ptr = AfxGetInstanceHandleHelper();
		*(HINSTANCE__**)((nint)e + 4) = ptr;
		if ((*(int*)e) != 0)
		{
			InternalDllMain(ptr, 1u, null);
		}
		return e;
	}

	internal unsafe static void PostDllMainCleanup([In][Out] PostDllMain* e)
	{
		if ((*(int*)e) != 0)
		{
			InternalDllMain(*(HINSTANCE__**)((nint)e + 4), 0u, null);
		}
	}

	internal unsafe static PostRawDllMain* InitRawDllMain([Out] PostRawDllMain* e)
	{
		RawDllMain(null, 1u, null);
		return e;
	}

	/// <summary>
	/// Calls RawDllMain with reason 1 now and registers RawDllExitHandler through _atexit_m, so the
	/// reason 0 call is queued for exit.
	/// </summary>
	internal unsafe static void RegisterRawDllExit()
	{
		RawDllMain(null, 1u, null);
		_atexit_m(&RawDllExitHandler);
	}

	internal unsafe static void RawDllExitHandler()
	{
		RawDllMain(null, 0u, null);
	}

	/// <summary>
	/// Returns true when __native_dllmain_reason is still uint.MaxValue or when
	/// __native_vcclrit_reason has been set; otherwise it returns true only for a dllmain reason
	/// other than 0 or 1.
	/// </summary>
	[return: MarshalAs(UnmanagedType.U1)]
	internal static bool IsDllMainPending()
	{
		int num;
		if (__native_dllmain_reason != uint.MaxValue)
		{
			num = 1;
		}
		else
		{
			num = 0;
		}
		if ((byte)num == 0)
		{
			return true;
		}
		int num2;
		if (__native_vcclrit_reason != uint.MaxValue)
		{
			num2 = 1;
		}
		else
		{
			num2 = 0;
		}
		if ((byte)num2 != 0)
		{
			return true;
		}
		return __native_dllmain_reason != 1 && __native_dllmain_reason != 0;
	}

	/// <summary>
	/// Does not read cookie and always returns 0.
	/// </summary>
	internal unsafe static int KeepAliveCookie(void* cookie)
	{
		GC.KeepAlive(int.MaxValue);
		return 0;
	}

	/// <summary>
	/// True when apw holds and vv is clear, or when apx holds, vx is clear and the native startup
	/// state is still uninitialized.
	/// </summary>
	[return: MarshalAs(UnmanagedType.U1)]
	internal static bool IsStartupComplete()
	{
		return (apw() && !vv) || (apx() && !vx && __native_startup_state == __enative_startup_state.__uninitialized);
	}

	/// <summary>
	/// Each Reset method below restores one static to its default value; clearing
	/// exitHooksRegistered in particular makes OnAppDomainUnload skip its work.
	/// </summary>
	internal static void ResetExitHooksRegistered()
	{
		exitHooksRegistered = 0;
	}

	internal static void ResetAppExitGuard()
	{
		appExitGuard = 0;
	}

	internal static void ResetInitialized()
	{
		isInitialized = false;
	}

	internal static void ResetLoadState()
	{
		loadState = default(b.Progress.State);
	}

	internal static void ResetStartupState()
	{
		startupState = default(b.Progress.State);
	}

	internal static void ResetUnloadState()
	{
		unloadState = default(b.Progress.State);
	}

	internal static void ResetShutdownState()
	{
		shutdownState = default(b.Progress.State);
	}

	/// <summary>
	/// Stores the failure text before calling apz, so if apz throws, GetLoadErrorMessage returns
	/// this text.
	/// </summary>
	internal unsafe static void ReportAppDomainInitFailure([In][Out] b.LanguageSupport* e)
	{
		SetLoadErrorMessage((ErrorMessageRoot*)e, "The C++ module failed to load while attempting to initialize the default appdomain.\n");
		apz();
	}

	/// <summary>
	/// Same pattern: store the message first, then register OnAppDomainUnload through
	/// RegisterModuleUninitializer.
	/// </summary>
	[DebuggerStepThrough]
	internal unsafe static void ReportUnloadRegistrationFailure([In][Out] b.LanguageSupport* e)
	{
		SetLoadErrorMessage((ErrorMessageRoot*)e, "The C++ module failed to load during registration for the unload events.\n");
		RegisterModuleUninitializer(OnAppDomainUnload);
	}

	internal static void RunAppExitCallbacks()
	{
		_app_exit_callback();
	}

	/// <summary>
	/// Runs _exit_callback and clears vv and vx. When wb is set it also calls _cexit, sets the
	/// native startup state back to uninitialized and clears wb.
	/// </summary>
	internal unsafe static int OnExitCallback(void* cookie)
	{
		_exit_callback();
		vv = false;
		if (wb)
		{
			_cexit();
			__native_startup_state = __enative_startup_state.__uninitialized;
			wb = false;
		}
		vx = false;
		return 0;
	}

	/// <summary>
	/// Does nothing unless exitHooksRegistered is nonzero, and the Interlocked.Exchange on
	/// appExitGuard lets only the first caller through. That caller decrements vy, runs the
	/// app-domain exit callbacks, and calls aqq only if that decrement reached zero; the comparison
	/// is taken before the callbacks run.
	/// </summary>
	[ReliabilityContract(Consistency.WillNotCorruptState, Cer.Success)]
	[PrePrepareMethod]
	internal static void OnAppDomainUnload([In] object source, [In] EventArgs arguments)
	{
		if (exitHooksRegistered != 0 && Interlocked.Exchange(ref appExitGuard, 1) == 0)
		{
			bool num = Interlocked.Decrement(ref vy) == 0;
			_app_exit_callback();
			if (num ? true : false)
			{
				aqq();
			}
		}
	}

	/// <summary>
	/// Undoes the vy increment made by RegisterUnloadEvents and runs the exit callbacks. An
	/// exception while doing so is raised again, together with the original failure, through
	/// ThrowNestedModuleLoadException.
	/// </summary>
	[DebuggerStepThrough]
	[ReliabilityContract(Consistency.WillNotCorruptState, Cer.Success)]
	internal unsafe static void OnUnloadFailure([In][Out] b.LanguageSupport* e, Exception innerException)
	{
		try
		{
			bool num = Interlocked.Decrement(ref vy) == 0;
			RunAppExitCallbacks();
			if (num ? true : false)
			{
				aqq();
			}
		}
		catch (Exception ex)
		{
			ThrowNestedModuleLoadException(innerException, ex);
		}
		catch
		{
			ThrowNestedModuleLoadException(innerException, null);
		}
	}

	/// <summary>
	/// Stores a generic failure message, increments vy, then runs aqn. If anything throws,
	/// OnUnloadFailure rolls back the increment only when it actually happened, and the stored
	/// message is raised with the exception through ThrowModuleLoadException.
	/// </summary>
	[DebuggerStepThrough]
	[ReliabilityContract(Consistency.WillNotCorruptState, Cer.Success)]
	internal unsafe static void RegisterUnloadEvents([In][Out] b.LanguageSupport* e)
	{
		bool flag = false;
		RuntimeHelpers.PrepareConstrainedRegions();
		try
		{
			SetLoadErrorMessage((ErrorMessageRoot*)e, "The C++ module failed to load.\n");
			// The increment sits in the finally of an empty try inside a constrained region, so an
			// asynchronous exception cannot land between the increment and setting flag; flag then
			// tells the handlers whether there is anything to undo.
			RuntimeHelpers.PrepareConstrainedRegions();
			try
			{
			}
			finally
			{
				Interlocked.Increment(ref vy);
				flag = true;
			}
			aqn(e);
		}
		catch (Exception ex)
		{
			if (flag)
			{
				OnUnloadFailure(e, ex);
			}
			ThrowModuleLoadException(GetLoadErrorMessage((ErrorMessageRoot*)e), ex);
		}
		catch
		{
			if (flag)
			{
				OnUnloadFailure(e, null);
			}
			ThrowModuleLoadException(GetLoadErrorMessage((ErrorMessageRoot*)e), (Exception)null);
		}
	}

	/// <summary>
	/// Allocates the message handle; TermLanguageSupport must be called to free it, or the GCHandle
	/// stays allocated.
	/// </summary>
	internal unsafe static b.LanguageSupport* InitLanguageSupport([Out] b.LanguageSupport* e)
	{
		AllocErrorHandle((ErrorMessageRoot*)e);
		return e;
	}

	internal unsafe static void TermLanguageSupport([In][Out] b.LanguageSupport* e)
	{
		FreeErrorHandle((ErrorMessageRoot*)e);
	}

	/// <summary>
	/// Allocates a normal GCHandle with no target and stores its value, truncated to 32 bits, in
	/// the first word; SetLoadErrorMessage and GetLoadErrorMessage rebuild the handle from that
	/// word.
	/// </summary>
	[DebuggerStepThrough]
	internal unsafe static ErrorMessageRoot* AllocErrorHandle([Out] ErrorMessageRoot* e)
	{
		IntPtr value = (IntPtr)GCHandle.Alloc((object)null);
		*(int*)e = (int)value.ToPointer();
		return e;
	}

	/// <summary>
	/// Frees the handle and zeroes the word so the freed handle value does not remain stored.
	/// </summary>
	[DebuggerStepThrough]
	internal unsafe static void FreeErrorHandle([In][Out] ErrorMessageRoot* e)
	{
		IntPtr value = new IntPtr(*(void**)e);
		GCHandle gCHandle = (GCHandle)value;
		gCHandle.Free();
		*(int*)e = 0;
	}

	[DebuggerStepThrough]
	internal unsafe static ErrorMessageRoot* SetLoadErrorMessage([In][Out] ErrorMessageRoot* e, string t)
	{
		IntPtr value = new IntPtr(*(void**)e);
		GCHandle gCHandle = (GCHandle)value;
		gCHandle.Target = t;
		return e;
	}

	/// <summary>
	/// Returns the string stored last, or null if nothing has been stored.
	/// </summary>
	internal unsafe static string GetLoadErrorMessage([In][Out] ErrorMessageRoot* e)
	{
		IntPtr value = new IntPtr(*(void**)e);
		GCHandle gCHandle = (GCHandle)value;
		return (string)gCHandle.Target;
	}

	/// <summary>
	/// Rebuilds a GCHandle from moduleHandlePtr and returns it boxed, or returns null when that
	/// pointer is null.
	/// </summary>
	[DebuggerStepThrough]
	internal unsafe static ValueType GetModuleHandleValue()
	{
		if (moduleHandlePtr != null)
		{
			IntPtr hGChandle = new IntPtr(moduleHandlePtr);
			return GCHandle.FromIntPtr(hGChandle);
		}
		return null;
	}

	/// <summary>
	/// True when ard() returns an object; TryEnterModuleLock and TryExitModuleLock use that same
	/// object as a Monitor.
	/// </summary>
	[DebuggerStepThrough]
	[return: MarshalAs(UnmanagedType.U1)]
	internal static bool HasModuleHandle()
	{
		int num;
		if (ard() == null)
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
	/// When no lock object exists yet, a new object is handed to arc, moduleHandlePtr is cleared
	/// and the depth restarts at 0. The depth then rises by one per call, and ExitModuleLock must
	/// be called once for each entry.
	/// </summary>
	[DebuggerStepThrough]
	internal unsafe static void EnterModuleLock()
	{
		if (!HasModuleHandle())
		{
			object value = new object();
			moduleHandlePtr = null;
			arc(value);
			lockDepth = 0;
		}
		lockDepth = lockDepth + 1;
	}

	/// <summary>
	/// Enters the monitor only if a lock object exists and reports whether it did, so a true result
	/// must be matched by TryExitModuleLock.
	/// </summary>
	[DebuggerStepThrough]
	[return: MarshalAs(UnmanagedType.U1)]
	internal static bool TryEnterModuleLock()
	{
		bool result = false;
		if (HasModuleHandle())
		{
			Monitor.Enter(ard());
			result = true;
		}
		return result;
	}

	[DebuggerStepThrough]
	[return: MarshalAs(UnmanagedType.U1)]
	internal static bool TryExitModuleLock()
	{
		bool result = false;
		if (HasModuleHandle())
		{
			Monitor.Exit(ard());
			result = true;
		}
		return result;
	}

	/// <summary>
	/// Raises the depth through EnterModuleLock, then reports whether a lock object is now
	/// available.
	/// </summary>
	[DebuggerStepThrough]
	[return: MarshalAs(UnmanagedType.U1)]
	internal static bool EnsureModuleLock()
	{
		EnterModuleLock();
		return HasModuleHandle();
	}

	/// <summary>
	/// Calls are() on the step to zero, which matches the first EnterModuleLock.
	/// </summary>
	[DebuggerStepThrough]
	internal static void ExitModuleLock()
	{
		lockDepth--;
		if (lockDepth == 0)
		{
			are();
		}
	}

	/// <summary>
	/// Allocates 128 bytes of unmanaged memory, room for 32 four-byte entries, stores the encoded
	/// start in both wg and wh so the list starts empty, and records 32 in wf. It returns 1 only
	/// when EnsureModuleLock reports a lock object; otherwise nothing is allocated and 0 is
	/// returned.
	/// </summary>
	[DebuggerStepThrough]
	internal unsafe static int _initatexit_m()
	{
		bool flag = true;
		int result = 0;
		if (EnsureModuleLock() == flag)
		{
			IntPtr ptr = Marshal.AllocHGlobal(128);
			wg = (delegate*<void>*)_encode_pointer(ptr.ToPointer());
			wh = wg;
			wf = 32u;
			result = 1;
		}
		return result;
	}

	/// <summary>
	/// Same setup for the app-domain list fields declared at the top of the class, except that it
	/// returns 1 even when no lock object was found and nothing was allocated.
	/// </summary>
	[DebuggerStepThrough]
	internal unsafe static int _initatexit_app_domain()
	{
		bool flag = true;
		if (EnsureModuleLock() == flag)
		{
			IntPtr ptr = Marshal.AllocHGlobal(128);
			__onexitbegin_app_domain = (delegate*<void>*)_encode_pointer(ptr.ToPointer());
			__onexitend_app_domain = __onexitbegin_app_domain;
			__exit_list_size_app_domain = 32u;
		}
		return 1;
	}

	/// <summary>
	/// Returns the handle of the module that defines b.ThisModule, which is the module
	/// ResolveMethodPointer resolves tokens against.
	/// </summary>
	[DebuggerStepThrough]
	internal static ModuleHandle GetThisModuleHandle()
	{
		return typeof(b.ThisModule).Module.ModuleHandle;
	}

	/// <summary>
	/// Treats the incoming pointer value as a metadata method token of this module, resolves it
	/// with ResolveMethodHandle, and returns the native entry address from GetFunctionPointer; a
	/// value that is not a valid method token in this module makes ResolveMethodHandle throw.
	/// </summary>
	[DebuggerStepThrough]
	internal unsafe static delegate*<void*> ResolveMethodPointer(delegate*<void*> methodToken)
	{
		ModuleHandle moduleHandle = GetThisModuleHandle();
		RuntimeMethodHandle methodHandle = moduleHandle.ResolveMethodHandle((int)(void*)methodToken);
		IntPtr pointer = methodHandle.GetFunctionPointer();
		return (delegate*<void*>)pointer.ToPointer();
	}
}
