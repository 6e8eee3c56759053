/*
 * Gives managed code direct access to a native dialog-based user database module. It declares
 * native entry points and wraps window messages for list, combo, edit, button and header controls.
 * The user dialogs reach managed UserData and User objects through GCHandle roots stored inside
 * native structures. The rest covers ATL module, registry-key and buffer helpers, plus startup and
 * shutdown bookkeeping for the mixed native/managed image. All native objects are reached through
 * raw byte offsets from the pointer h, with pointers and handles stored as 32-bit ints. The window
 * wrappers read the window handle at +32, and the GDI wrappers read their handle at +4.
 */
using System;
using System.Diagnostics;
using System.Runtime.CompilerServices;
using System.Runtime.ConstrainedExecution;
using System.Runtime.InteropServices;
using System.Security;
using System.Threading;

internal unsafe partial class Module1
{
    /// <summary>
    /// FixedAddressValueType keeps each of these static fields at one address for the life of the
    /// domain, so native code can hold pointers to them. ro is the one-shot guard in agv.
    /// Interlocked.Exchange moves it from 0 to 1 so the exit work runs once; agf sets it back to 0.
    /// </summary>
    [FixedAddressValueType]
    internal static int ro;
    /// <summary>
    /// Set back to State 0 by agk; no other code here reads it.
    /// </summary>
    [FixedAddressValueType]
    internal static State rr;
    /// <summary>
    /// Cleared to false by agg.
    /// </summary>
    [FixedAddressValueType]
    internal static bool rt;
    /// <summary>
    /// Set back to State 0 by agi.
    /// </summary>
    [FixedAddressValueType]
    internal static State rw;
    /// <summary>
    /// agv does its exit work only while this is nonzero; age clears it to 0.
    /// </summary>
    [FixedAddressValueType]
    internal static int ry;
    /// <summary>
    /// Set back to State 0 by agh.
    /// </summary>
    [FixedAddressValueType]
    internal static State sb;
    /// <summary>
    /// Set back to State 0 by agj.
    /// </summary>
    [FixedAddressValueType]
    internal static State se;
    /// <summary>
    /// Capacity of the app-domain exit list, counted in entries. _initatexit_app_domain sets it to
    /// 32, to match the 128-byte block it allocates for 4-byte entries.
    /// </summary>
    [FixedAddressValueType]
    internal static uint __exit_list_size_app_domain;
    /// <summary>
    /// Encoded start of the app-domain exit list, holding the value _encode_pointer returned for
    /// the allocated block.
    /// </summary>
    [FixedAddressValueType]
    internal static delegate*<void>* __onexitbegin_app_domain;
    /// <summary>
    /// Encoded end of the app-domain exit list. It starts equal to the begin pointer, which marks
    /// the list as empty.
    /// </summary>
    [FixedAddressValueType]
    internal static delegate*<void>* __onexitend_app_domain;
    /// <summary>
    /// Raw GCHandle value. ahf turns it back into a GCHandle when it is non-null, and ahk clears it
    /// before calling ahg.
    /// </summary>
    [FixedAddressValueType]
    internal static void* sv;
    /// <summary>
    /// Use count kept by ahk and aho. ahk resets it to 0 before the first increment when ahj
    /// reports nothing, and aho calls ahi when a decrement brings it back to 0.
    /// </summary>
    [FixedAddressValueType]
    internal static int sw;

    /// <summary>
    /// ThisCall imports receive the native object as the hidden first argument, so p0 is always the
    /// instance pointer of the class named in its type. The U1 return marshals a one-byte native
    /// bool.
    /// </summary>
    [DllImport("025_part.dll", CallingConvention = CallingConvention.ThisCall, ExactSpelling = false, SetLastError = true)]
    [return: MarshalAs(UnmanagedType.U1)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    public static extern bool ahr(ATL.w* p0);
    [DllImport("025_part.dll", CallingConvention = CallingConvention.ThisCall, ExactSpelling = false, SetLastError = true)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    public static extern ATL.v* ahs(ATL.v* p0, ATL.w* p1);
    [DllImport("025_part.dll", CallingConvention = CallingConvention.ThisCall, ExactSpelling = false, SetLastError = true)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    public static extern int aht(ATL.v* p0, sbyte p1);
    [DllImport("025_part.dll", CallingConvention = CallingConvention.ThisCall, ExactSpelling = false, SetLastError = true)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    public static extern ATL.v* ahu(ATL.v* p0, ATL.v* p1, int p2);
    /// <summary>
    /// Cdecl import: the caller pops the arguments, as free C-style functions do. The five
    /// parameters are two buffer/length pairs after the object pointer.
    /// </summary>
    [DllImport("025_part.dll", CallingConvention = CallingConvention.Cdecl, ExactSpelling = false, SetLastError = true)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    public static extern void ahv(ATL.w* p0, sbyte* p1, int p2, sbyte* p3, int p4);
    /// <summary>
    /// One of three ahw overloads; they take a string manager, an sbyte* or nothing, and C# picks
    /// between them by the type of the second argument.
    /// </summary>
    [DllImport("025_part.dll", CallingConvention = CallingConvention.ThisCall, ExactSpelling = false, SetLastError = true)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    public static extern ATL.v* ahw(ATL.v* p0, ATL.IAtlStringMgr* p1);
    [DllImport("025_part.dll", CallingConvention = CallingConvention.ThisCall, ExactSpelling = false, SetLastError = true)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    public static extern ATL.IAtlStringMgr* ahx(ATL.v* p0);
    [DllImport("025_part.dll", CallingConvention = CallingConvention.ThisCall, ExactSpelling = false, SetLastError = true)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    public static extern int tn(CDialog* p0, sbyte* p1, CWnd* p2);
    [DllImport("025_part.dll", CallingConvention = CallingConvention.ThisCall, ExactSpelling = false, SetLastError = true)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    public static extern int ahy(CWnd* p0, tagHELPINFO* p1);
    [DllImport("025_part.dll", CallingConvention = CallingConvention.Cdecl, ExactSpelling = false, SetLastError = true)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    public static extern void UtlHelpRequest(HWND__* p0, uint p1);
    [DllImport("025_part.dll", CallingConvention = CallingConvention.ThisCall, ExactSpelling = false, SetLastError = true)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    public static extern void ahz(CDialog* p0);
    /// <summary>
    /// StdCall import for a plain API function with no instance pointer.
    /// </summary>
    [DllImport("025_part.dll", CallingConvention = CallingConvention.StdCall, ExactSpelling = false, SetLastError = true)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    public static extern CWinThread* AfxGetThread();
    [DllImport("025_part.dll", CallingConvention = CallingConvention.ThisCall, ExactSpelling = false, SetLastError = true)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    public static extern int aia(CWnd* p0, sbyte* p1, sbyte* p2, uint p3);
    [DllImport("025_part.dll", CallingConvention = CallingConvention.Cdecl, ExactSpelling = false, SetLastError = true)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    public static extern int _access(sbyte* p0, int p1);
    /// <summary>
    /// The buffer-size arguments follow each output buffer. Every size is a character count that
    /// matches the buffer passed just before it.
    /// </summary>
    [DllImport("025_part.dll", CallingConvention = CallingConvention.Cdecl, ExactSpelling = false, SetLastError = true)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    public static extern int _splitpath_s(sbyte* p0, sbyte* p1, uint p2, sbyte* p3, uint p4, sbyte* p5, uint p6, sbyte* p7, uint p8);
    [DllImport("025_part.dll", CallingConvention = CallingConvention.ThisCall, ExactSpelling = false, SetLastError = true)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    public static extern void aic(CWnd* p0, ATL.v* p1);
    [DllImport("025_part.dll", CallingConvention = CallingConvention.ThisCall, ExactSpelling = false, SetLastError = true)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    public static extern void aid(CWnd* p0, sbyte* p1);
    [DllImport("025_part.dll", CallingConvention = CallingConvention.ThisCall, ExactSpelling = false, SetLastError = true)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    public static extern ATL.v* aie(CFileDialog* p0, ATL.v* p1);
    [DllImport("025_part.dll", CallingConvention = CallingConvention.ThisCall, ExactSpelling = false, SetLastError = true)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    public static extern int aif(CFileDialog* p0);
    [DllImport("025_part.dll", CallingConvention = CallingConvention.ThisCall, ExactSpelling = false, SetLastError = true)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    public static extern sbyte* aig(ATL.w* p0);
    [DllImport("025_part.dll", CallingConvention = CallingConvention.ThisCall, ExactSpelling = false, SetLastError = true)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    public static extern tagOFNA* aih(CFileDialog* p0);
    /// <summary>
    /// One of three aii overloads, taking another ATL.v*, an sbyte* or a char*. The compile-time
    /// type of p1 decides which native entry is bound.
    /// </summary>
    [DllImport("025_part.dll", CallingConvention = CallingConvention.ThisCall, ExactSpelling = false, SetLastError = true)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    public static extern ATL.v* aii(ATL.v* p0, ATL.v* p1);
    [DllImport("025_part.dll", CallingConvention = CallingConvention.ThisCall, ExactSpelling = false, SetLastError = true)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    public static extern int aij(ATL.v* p0, uint p1);
    [DllImport("025_part.dll", CallingConvention = CallingConvention.ThisCall, ExactSpelling = false, SetLastError = true)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    public static extern ATL.v* ahw(ATL.v* p0, sbyte* p1);
    [DllImport("025_part.dll", CallingConvention = CallingConvention.ThisCall, ExactSpelling = false, SetLastError = true)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    public static extern void aik(CFileDialog* p0);
    /// <summary>
    /// ail returns the same CFileDialog* it is given, after running the native routine with the
    /// nine listed arguments.
    /// </summary>
    [DllImport("025_part.dll", CallingConvention = CallingConvention.ThisCall, ExactSpelling = false, SetLastError = true)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    public static extern CFileDialog* ail(CFileDialog* p0, int p1, sbyte* p2, sbyte* p3, uint p4, sbyte* p5, CWnd* p6, uint p7, int p8);
    [DllImport("025_part.dll", CallingConvention = CallingConvention.ThisCall, ExactSpelling = false, SetLastError = true)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    public static extern int aim(CWnd* p0, int p1);
    [DllImport("025_part.dll", CallingConvention = CallingConvention.ThisCall, ExactSpelling = false, SetLastError = true)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    public static extern int ain(CWnd* p0, int p1);
    [DllImport("025_part.dll", CallingConvention = CallingConvention.ThisCall, ExactSpelling = false, SetLastError = true)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    public static extern CWnd* aio(CWnd* p0, int p1);
    /// <summary>
    /// Every window-message wrapper below goes through this import. lParam is an int, so pointers
    /// are passed as 32-bit values.
    /// </summary>
    [DllImport("025_part.dll", CallingConvention = CallingConvention.StdCall, ExactSpelling = false, SetLastError = true)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    public static extern int SendMessageA(HWND__* p0, uint p1, uint p2, int p3);
    [DllImport("025_part.dll", CallingConvention = CallingConvention.ThisCall, ExactSpelling = false, SetLastError = true)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    public static extern int aip(CDialog* p0);
    [DllImport("025_part.dll", CallingConvention = CallingConvention.StdCall, ExactSpelling = false, SetLastError = true)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    public static extern void DDX_Text(CDataExchange* p0, int p1, ATL.v* p2);
    [DllImport("025_part.dll", CallingConvention = CallingConvention.StdCall, ExactSpelling = false, SetLastError = true)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    public static extern void DDX_Control(CDataExchange* p0, int p1, CWnd* p2);
    [DllImport("025_part.dll", CallingConvention = CallingConvention.ThisCall, ExactSpelling = false, SetLastError = true)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    public static extern int aiq(ATL.w* p0);
    [DllImport("025_part.dll", CallingConvention = CallingConvention.Cdecl, ExactSpelling = false, SetLastError = true)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    public static extern int air(sbyte* p0);
    [DllImport("025_part.dll", CallingConvention = CallingConvention.ThisCall, ExactSpelling = false, SetLastError = true)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    public static extern ATL.v* aii(ATL.v* p0, sbyte* p1);
    [DllImport("025_part.dll", CallingConvention = CallingConvention.ThisCall, ExactSpelling = false, SetLastError = true)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    public static extern void ais(ATL.v* p0);
    [DllImport("025_part.dll", CallingConvention = CallingConvention.ThisCall, ExactSpelling = false, SetLastError = true)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    public static extern ATL.v* ahw(ATL.v* p0);
    [DllImport("025_part.dll", CallingConvention = CallingConvention.ThisCall, ExactSpelling = false, SetLastError = true)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    public static extern void ait(CStatic* p0);
    [DllImport("025_part.dll", CallingConvention = CallingConvention.ThisCall, ExactSpelling = false, SetLastError = true)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    public static extern void aiu(CEdit* p0);
    [DllImport("025_part.dll", CallingConvention = CallingConvention.ThisCall, ExactSpelling = false, SetLastError = true)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    public static extern CWnd* aiv(CWnd* p0);
    [DllImport("025_part.dll", CallingConvention = CallingConvention.ThisCall, ExactSpelling = false, SetLastError = true)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    public static extern void aiw(CWnd* p0);
    [DllImport("025_part.dll", CallingConvention = CallingConvention.Cdecl, ExactSpelling = false, SetLastError = true)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    public static extern void aix(void* p0);
    [DllImport("025_part.dll", CallingConvention = CallingConvention.ThisCall, ExactSpelling = false, SetLastError = true)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    public static extern void aiy(CButton* p0);
    /// <summary>
    /// Native delete. xt calls it to release memory through the native runtime rather than the
    /// managed heap.
    /// </summary>
    [DllImport("025_part.dll", CallingConvention = CallingConvention.Cdecl, ExactSpelling = false, SetLastError = true)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    public static extern void delete(void* p0);
    [DllImport("025_part.dll", CallingConvention = CallingConvention.StdCall, ExactSpelling = false, SetLastError = true)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    public static extern int EnableWindow(HWND__* p0, int p1);
    [DllImport("025_part.dll", CallingConvention = CallingConvention.ThisCall, ExactSpelling = false, SetLastError = true)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    public static extern void aiz(CDialog* p0);
    [DllImport("025_part.dll", CallingConvention = CallingConvention.ThisCall, ExactSpelling = false, SetLastError = true)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    public static extern CDialog* aja(CDialog* p0, uint p1, CWnd* p2);
    [DllImport("025_part.dll", CallingConvention = CallingConvention.ThisCall, ExactSpelling = false, SetLastError = true)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    public static extern HDC__* ajb(CDC* p0);
    [DllImport("025_part.dll", CallingConvention = CallingConvention.ThisCall, ExactSpelling = false, SetLastError = true)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    public static extern int ajc(CDC* p0, int p1);
    [DllImport("025_part.dll", CallingConvention = CallingConvention.ThisCall, ExactSpelling = false, SetLastError = true)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    public static extern int ajd(CDC* p0, int p1, int p2);
    [DllImport("025_part.dll", CallingConvention = CallingConvention.ThisCall, ExactSpelling = false, SetLastError = true)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    public static extern CPoint* aje(CDC* p0, CPoint* p1, int p2, int p3);
    /// <summary>
    /// ajf has two overloads; this one takes a CPen*, and the other takes a CRgn* and returns int.
    /// </summary>
    [DllImport("025_part.dll", CallingConvention = CallingConvention.ThisCall, ExactSpelling = false, SetLastError = true)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    public static extern CPen* ajf(CDC* p0, CPen* p1);
    [DllImport("025_part.dll", CallingConvention = CallingConvention.ThisCall, ExactSpelling = false, SetLastError = true)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    public static extern CPen* ajg(CPen* p0, int p1, int p2, uint p3);
    [DllImport("025_part.dll", CallingConvention = CallingConvention.StdCall, ExactSpelling = false, SetLastError = true)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    public static extern int GetTextExtentPoint32A(HDC__* p0, sbyte* p1, int p2, tagSIZE* p3);
    [DllImport("025_part.dll", CallingConvention = CallingConvention.StdCall, ExactSpelling = false, SetLastError = true)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    public static extern int FillRect(HDC__* p0, tagRECT* p1, HBRUSH__* p2);
    [DllImport("025_part.dll", CallingConvention = CallingConvention.StdCall, ExactSpelling = false, SetLastError = true)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    public static extern uint GetSysColor(int p0);
    [DllImport("025_part.dll", CallingConvention = CallingConvention.ThisCall, ExactSpelling = false, SetLastError = true)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    public static extern CBrush* ajh(CBrush* p0, uint p1);
    [DllImport("025_part.dll", CallingConvention = CallingConvention.ThisCall, ExactSpelling = false, SetLastError = true)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    public static extern int ajf(CDC* p0, CRgn* p1);
    [DllImport("025_part.dll", CallingConvention = CallingConvention.ThisCall, ExactSpelling = false, SetLastError = true)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    public static extern int aji(CGdiObject* p0, void* p1);
    [DllImport("025_part.dll", CallingConvention = CallingConvention.StdCall, ExactSpelling = false, SetLastError = true)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    public static extern HRGN__* CreateRectRgnIndirect(tagRECT* p0);
    [DllImport("025_part.dll", CallingConvention = CallingConvention.ThisCall, ExactSpelling = false, SetLastError = true)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    public static extern int ajj(CGdiObject* p0);
    [DllImport("025_part.dll", CallingConvention = CallingConvention.Cdecl, ExactSpelling = false, SetLastError = true)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    public static extern void __CxxUnregisterExceptionObject(void* p0, int p1);
    [DllImport("025_part.dll", CallingConvention = CallingConvention.Cdecl, ExactSpelling = false, SetLastError = true)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    public static extern int __CxxQueryExceptionSize();
    [DllImport("025_part.dll", CallingConvention = CallingConvention.Cdecl, ExactSpelling = false, SetLastError = true)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    public static extern int __CxxDetectRethrow(void* p0);
    [DllImport("025_part.dll", CallingConvention = CallingConvention.Cdecl, ExactSpelling = false, SetLastError = true)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    public static extern int __CxxRegisterExceptionObject(void* p0, void* p1);
    [DllImport("025_part.dll", CallingConvention = CallingConvention.Cdecl, ExactSpelling = false, SetLastError = true)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    public static extern int __CxxExceptionFilter(void* p0, void* p1, int p2, void* p3);
    [DllImport("025_part.dll", CallingConvention = CallingConvention.StdCall, ExactSpelling = false, SetLastError = true)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    public static extern int AfxMessageBox(sbyte* p0, uint p1, uint p2);
    [DllImport("025_part.dll", CallingConvention = CallingConvention.ThisCall, ExactSpelling = false, SetLastError = true)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    public static extern int ajk(CDC* p0);
    [DllImport("025_part.dll", CallingConvention = CallingConvention.StdCall, ExactSpelling = false, SetLastError = true)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    public static extern int CopyRect(tagRECT* p0, tagRECT* p1);
    [DllImport("025_part.dll", CallingConvention = CallingConvention.ThisCall, ExactSpelling = false, SetLastError = true)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    public static extern int ajl(CDC* p0, HDC__* p1);
    [DllImport("025_part.dll", CallingConvention = CallingConvention.ThisCall, ExactSpelling = false, SetLastError = true)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    public static extern void ajm(CDC* p0);
    [DllImport("025_part.dll", CallingConvention = CallingConvention.ThisCall, ExactSpelling = false, SetLastError = true)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    public static extern CDC* ajn(CDC* p0);
    [DllImport("025_part.dll", CallingConvention = CallingConvention.StdCall, ExactSpelling = false, SetLastError = true)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    public static extern int InvalidateRect(HWND__* p0, tagRECT* p1, int p2);
    [DllImport("025_part.dll", CallingConvention = CallingConvention.ThisCall, ExactSpelling = false, SetLastError = true)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    public static extern void ajo(CHeaderCtrl* p0);
    [DllImport("025_part.dll", CallingConvention = CallingConvention.ThisCall, ExactSpelling = false, SetLastError = true)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    public static extern sbyte* ajp(ATL.w* p0);
    [DllImport("025_part.dll", CallingConvention = CallingConvention.ThisCall, ExactSpelling = false, SetLastError = true)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    public static extern int ajq(ATL.v* p0, sbyte* p1);
    [DllImport("025_part.dll", CallingConvention = CallingConvention.ThisCall, ExactSpelling = false, SetLastError = true)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    public static extern uint ajr(CArchive* p0, void* p1, uint p2);
    [DllImport("025_part.dll", CallingConvention = CallingConvention.StdCall, ExactSpelling = false, SetLastError = true)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    public static extern void AfxThrowArchiveException(int p0, sbyte* p1);
    [DllImport("025_part.dll", CallingConvention = CallingConvention.ThisCall, ExactSpelling = false, SetLastError = true)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    public static extern void ajs(CArchive* p0, void* p1, uint p2);
    [DllImport("025_part.dll", CallingConvention = CallingConvention.StdCall, ExactSpelling = false, SetLastError = true)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    public static extern void AfxThrowInvalidArgException();
    /// <summary>
    /// StdCall import with no instance pointer, even though its first argument is a CPlex**.
    /// </summary>
    [DllImport("025_part.dll", CallingConvention = CallingConvention.StdCall, ExactSpelling = false, SetLastError = true)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    public static extern CPlex* ajt(CPlex** p0, uint p1, uint p2);
    [DllImport("025_part.dll", CallingConvention = CallingConvention.ThisCall, ExactSpelling = false, SetLastError = true)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    public static extern uint aju(CArchive* p0);
    [DllImport("025_part.dll", CallingConvention = CallingConvention.ThisCall, ExactSpelling = false, SetLastError = true)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    public static extern void ajv(CArchive* p0, uint p1);
    [DllImport("025_part.dll", CallingConvention = CallingConvention.ThisCall, ExactSpelling = false, SetLastError = true)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    public static extern void ajw(CPlex* p0);
    [DllImport("025_part.dll", CallingConvention = CallingConvention.ThisCall, ExactSpelling = false, SetLastError = true)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    public static extern uint ajx(CListCtrl* p0, int p1);
    [DllImport("025_part.dll", CallingConvention = CallingConvention.ThisCall, ExactSpelling = false, SetLastError = true)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    public static extern void ajy(ATL.w* p0, int p1);
    [DllImport("025_part.dll", CallingConvention = CallingConvention.ThisCall, ExactSpelling = false, SetLastError = true)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    public static extern AFX_MAINTAIN_STATE2* ajz(AFX_MAINTAIN_STATE2* p0, AFX_MODULE_STATE* p1);
    /// <summary>
    /// No DllImport attribute: the Unmanaged and PreserveSig flags alone mark it as native code
    /// with its signature kept as written.
    /// </summary>
    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    public static extern AFX_MODULE_STATE* AfxGetStaticModuleState();
    [DllImport("025_part.dll", CallingConvention = CallingConvention.StdCall, ExactSpelling = false, SetLastError = true)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    public static extern int AfxDeactivateActCtx(uint p0, uint p1);
    [DllImport("025_part.dll", CallingConvention = CallingConvention.ThisCall, ExactSpelling = false, SetLastError = true)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    public static extern int aka(ATL.v* p0, sbyte* p1);
    [DllImport("025_part.dll", CallingConvention = CallingConvention.Cdecl, ExactSpelling = false, SetLastError = true)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    public static extern void* memset(void* p0, int p1, uint p2);
    [DllImport("025_part.dll", CallingConvention = CallingConvention.ThisCall, ExactSpelling = false, SetLastError = true)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    public static extern ATL.v* aii(ATL.v* p0, char* p1);
    [DllImport("025_part.dll", CallingConvention = CallingConvention.ThisCall, ExactSpelling = false, SetLastError = true)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    public static extern void akb(CCmdTarget* p0);
    [DllImport("025_part.dll", CallingConvention = CallingConvention.ThisCall, ExactSpelling = false, SetLastError = true)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    public static extern void akc(CCmdTarget* p0);
    [DllImport("025_part.dll", CallingConvention = CallingConvention.StdCall, ExactSpelling = false, SetLastError = true)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    public static extern AFX_MODULE_STATE* AfxGetModuleState();
    [DllImport("025_part.dll", CallingConvention = CallingConvention.ThisCall, ExactSpelling = false, SetLastError = true)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    public static extern int akd(CWnd* p0, HWND__* p1);
    [DllImport("025_part.dll", CallingConvention = CallingConvention.StdCall, ExactSpelling = false, SetLastError = true)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    public static extern HWND__* GetDlgItem(HWND__* p0, int p1);
    [DllImport("025_part.dll", CallingConvention = CallingConvention.ThisCall, ExactSpelling = false, SetLastError = true)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    public static extern ATL.w* ake(ATL.w* p0, ATL.IAtlStringMgr* p1);
    [DllImport("025_part.dll", CallingConvention = CallingConvention.StdCall, ExactSpelling = false, SetLastError = true)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    public static extern ATL.IAtlStringMgr* AfxGetStringManager();
    [DllImport("025_part.dll", CallingConvention = CallingConvention.ThisCall, ExactSpelling = false, SetLastError = true)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    public static extern void akf(ATL.w* p0);
    [DllImport("025_part.dll", CallingConvention = CallingConvention.ThisCall, ExactSpelling = false, SetLastError = true)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    public static extern void akg(CListCtrl* p0);
    [DllImport("025_part.dll", CallingConvention = CallingConvention.ThisCall, ExactSpelling = false, SetLastError = true)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    public static extern int akh(ATL.v* p0, sbyte* p1);
    [DllImport("025_part.dll", CallingConvention = CallingConvention.ThisCall, ExactSpelling = false, SetLastError = true)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    public static extern void aki(CDialog* p0, int p1);
    [DllImport("025_part.dll", CallingConvention = CallingConvention.ThisCall, ExactSpelling = false, SetLastError = true)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    public static extern int akj(CAuthenticator* p0, sbyte* p1, int* p2);
    [DllImport("025_part.dll", CallingConvention = CallingConvention.ThisCall, ExactSpelling = false, SetLastError = true)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    public static extern int akk(CAuthenticator* p0, sbyte* p1, uint p2);
    [DllImport("025_part.dll", CallingConvention = CallingConvention.ThisCall, ExactSpelling = false, SetLastError = true)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    public static extern CAuthenticator* akl(CAuthenticator* p0);
    [DllImport("025_part.dll", CallingConvention = CallingConvention.ThisCall, ExactSpelling = false, SetLastError = true)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    public static extern int akm(CWnd* p0);
    [DllImport("025_part.dll", CallingConvention = CallingConvention.StdCall, ExactSpelling = false, SetLastError = true)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    public static extern int KillTimer(HWND__* p0, uint p1);
    [DllImport("025_part.dll", CallingConvention = CallingConvention.ThisCall, ExactSpelling = false, SetLastError = true)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    public static extern CWnd* akn(CWnd* p0);
    [DllImport("025_part.dll", CallingConvention = CallingConvention.StdCall, ExactSpelling = false, SetLastError = true)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    public static extern sbyte* prdGetProductName();
    [DllImport("025_part.dll", CallingConvention = CallingConvention.StdCall, ExactSpelling = false, SetLastError = true)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    public static extern HICON__* LoadIconA(HINSTANCE__* p0, sbyte* p1);
    [DllImport("025_part.dll", CallingConvention = CallingConvention.StdCall, ExactSpelling = false, SetLastError = true)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    public static extern HINSTANCE__* AfxFindResourceHandle(sbyte* p0, sbyte* p1);
    [DllImport("025_part.dll", CallingConvention = CallingConvention.ThisCall, ExactSpelling = false, SetLastError = true)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    public static extern void ako(CDialog* p0);
    [DllImport("025_part.dll", CallingConvention = CallingConvention.Cdecl, ExactSpelling = false, SetLastError = true)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    public static extern int GetApplicationProperties(IMwtProperties** p0, [MarshalAs(UnmanagedType.U1)] bool p1);
    [DllImport("025_part.dll", CallingConvention = CallingConvention.StdCall, ExactSpelling = false, SetLastError = true)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    public static extern short GetKeyState(int p0);
    [DllImport("025_part.dll", CallingConvention = CallingConvention.ThisCall, ExactSpelling = false, SetLastError = true)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    public static extern int akp(CWnd* p0, int p1);
    [DllImport("025_part.dll", CallingConvention = CallingConvention.StdCall, ExactSpelling = false, SetLastError = true)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    public static extern void DDV_MaxChars(CDataExchange* p0, ATL.v* p1, int p2);
    [DllImport("025_part.dll", CallingConvention = CallingConvention.Cdecl, ExactSpelling = false, SetLastError = true)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    public static extern uint akq(sbyte* p0, uint p1);
    [DllImport("025_part.dll", CallingConvention = CallingConvention.Cdecl, ExactSpelling = false, SetLastError = true)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    public static extern int GetSinglePropertyLptStr(uint p0, sbyte* p1, int p2);
    [DllImport("025_part.dll", CallingConvention = CallingConvention.ThisCall, ExactSpelling = false, SetLastError = true)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    public static extern void akr(ATL.w* p0);
    [DllImport("025_part.dll", CallingConvention = CallingConvention.ThisCall, ExactSpelling = false, SetLastError = true)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    public static extern sbyte* aks(ATL.w* p0, int p1);
    [DllImport("025_part.dll", CallingConvention = CallingConvention.ThisCall, ExactSpelling = false, SetLastError = true)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    public static extern int akt(CDialog* p0);
    [DllImport("025_part.dll", CallingConvention = CallingConvention.StdCall, ExactSpelling = false, SetLastError = true)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    public static extern int GetObjectA(void* p0, int p1, void* p2);
    [DllImport("025_part.dll", CallingConvention = CallingConvention.Cdecl, ExactSpelling = false, SetLastError = true)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    public static extern int strcmp(sbyte* p0, sbyte* p1);
    [DllImport("025_part.dll", CallingConvention = CallingConvention.StdCall, ExactSpelling = false, SetLastError = true)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    public static extern int GetClassNameA(HWND__* p0, sbyte* p1, int p2);
    [DllImport("025_part.dll", CallingConvention = CallingConvention.ThisCall, ExactSpelling = false, SetLastError = true)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    public static extern HBRUSH__* aku(CWnd* p0, CDC* p1, CWnd* p2, uint p3);
    [DllImport("025_part.dll", CallingConvention = CallingConvention.StdCall, ExactSpelling = false, SetLastError = true)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    public static extern HBRUSH__* CreateSolidBrush(uint p0);
    [DllImport("025_part.dll", CallingConvention = CallingConvention.Cdecl, ExactSpelling = false, SetLastError = true)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    public static extern void* @new(uint p0);
    [DllImport("025_part.dll", CallingConvention = CallingConvention.ThisCall, ExactSpelling = false, SetLastError = true)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    public static extern int akv(ATL.v* p0, sbyte* p1);
    [DllImport("025_part.dll", CallingConvention = CallingConvention.ThisCall, ExactSpelling = false, SetLastError = true)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    public static extern int akw(CListCtrl* p0, int p1, sbyte* p2, int p3, int p4, int p5);
    [DllImport("025_part.dll", CallingConvention = CallingConvention.StdCall, ExactSpelling = false, SetLastError = true)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    public static extern int GetClientRect(HWND__* p0, tagRECT* p1);
    [DllImport("025_part.dll", CallingConvention = CallingConvention.ThisCall, ExactSpelling = false, SetLastError = true)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    public static extern int akx(CListCtrl* p0, int p1, uint p2, uint p3);
    [DllImport("025_part.dll", CallingConvention = CallingConvention.StdCall, ExactSpelling = false, SetLastError = true)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    public static extern int SetWindowTextA(HWND__* p0, sbyte* p1);
    [DllImport("025_part.dll", CallingConvention = CallingConvention.ThisCall, ExactSpelling = false, SetLastError = true)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    public static extern void zl(CWnd* p0, int p1, int p2, int p3, int p4, int p5);
    [DllImport("025_part.dll", CallingConvention = CallingConvention.StdCall, ExactSpelling = false, SetLastError = true)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    public static extern int GetWindowRect(HWND__* p0, tagRECT* p1);
    [DllImport("025_part.dll", CallingConvention = CallingConvention.ThisCall, ExactSpelling = false, SetLastError = true)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    public static extern int aky(CWnd* p0, tagWINDOWPLACEMENT* p1);
    [DllImport("025_part.dll", CallingConvention = CallingConvention.Cdecl, ExactSpelling = false, SetLastError = true)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    public static extern int akz(int p0, void** p1);
    [DllImport("025_part.dll", CallingConvention = CallingConvention.StdCall, ExactSpelling = false, SetLastError = true)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    public static extern void DDX_CBString(CDataExchange* p0, int p1, ATL.v* p2);
    [DllImport("025_part.dll", CallingConvention = CallingConvention.Cdecl, ExactSpelling = false, SetLastError = true)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    public static extern int _mbsicmp(byte* p0, byte* p1);
    [DllImport("025_part.dll", CallingConvention = CallingConvention.StdCall, ExactSpelling = false, SetLastError = true)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    public static extern void DeleteCriticalSection(_RTL_CRITICAL_SECTION* p0);
    [DllImport("025_part.dll", CallingConvention = CallingConvention.StdCall, ExactSpelling = false, SetLastError = true)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    public static extern void SysFreeString(char* p0);
    [DllImport("025_part.dll", CallingConvention = CallingConvention.StdCall, ExactSpelling = false, SetLastError = true)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    public static extern void AfxThrowOleException(int p0);
    [DllImport("025_part.dll", CallingConvention = CallingConvention.StdCall, ExactSpelling = false, SetLastError = true)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    public static extern void AfxThrowMemoryException();
    [DllImport("025_part.dll", CallingConvention = CallingConvention.Cdecl, ExactSpelling = false, SetLastError = true)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    public static extern int memcmp(void* p0, void* p1, uint p2);
    [DllImport("025_part.dll", CallingConvention = CallingConvention.StdCall, ExactSpelling = false, SetLastError = true)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    public static extern int StringFromGUID2(_GUID* p0, char* p1, int p2);
    [DllImport("025_part.dll", CallingConvention = CallingConvention.Cdecl, ExactSpelling = false, SetLastError = true)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    public static extern int strcat_s(sbyte* p0, uint p1, sbyte* p2);
    [DllImport("025_part.dll", CallingConvention = CallingConvention.Cdecl, ExactSpelling = false, SetLastError = true)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    public static extern int strcpy_s(sbyte* p0, uint p1, sbyte* p2);
    [DllImport("025_part.dll", CallingConvention = CallingConvention.StdCall, ExactSpelling = false, SetLastError = true)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    public static extern int LoadTypeLib(char* p0, ITypeLib** p1);
    [DllImport("025_part.dll", CallingConvention = CallingConvention.StdCall, ExactSpelling = false, SetLastError = true)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    public static extern char* SysAllocString(char* p0);
    [DllImport("025_part.dll", CallingConvention = CallingConvention.Cdecl, ExactSpelling = false, SetLastError = true)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    public static extern int wcsncpy_s(char* p0, uint p1, char* p2, uint p3);
    [DllImport("025_part.dll", CallingConvention = CallingConvention.StdCall, ExactSpelling = false, SetLastError = true)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    public static extern uint SysStringLen(char* p0);
    [DllImport("025_part.dll", CallingConvention = CallingConvention.StdCall, ExactSpelling = false, SetLastError = true)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    public static extern char* CharNextW(char* p0);
    [DllImport("025_part.dll", CallingConvention = CallingConvention.StdCall, ExactSpelling = false, SetLastError = true)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    public static extern HINSTANCE__* GetModuleHandleW(char* p0);
    [DllImport("025_part.dll", CallingConvention = CallingConvention.StdCall, ExactSpelling = false, SetLastError = true)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    public static extern void LeaveCriticalSection(_RTL_CRITICAL_SECTION* p0);
    [DllImport("025_part.dll", CallingConvention = CallingConvention.StdCall, ExactSpelling = false, SetLastError = true)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    public static extern void EnterCriticalSection(_RTL_CRITICAL_SECTION* p0);
    [DllImport("025_part.dll", CallingConvention = CallingConvention.StdCall, ExactSpelling = false, SetLastError = true)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    public static extern int AfxDllCanUnloadNow();
    [DllImport("025_part.dll", CallingConvention = CallingConvention.ThisCall, ExactSpelling = false, SetLastError = true)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    public static extern int ala(CWinApp* p0);
    [DllImport("025_part.dll", CallingConvention = CallingConvention.ThisCall, ExactSpelling = false, SetLastError = true)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    public static extern int alb(CWinApp* p0);
    [DllImport("025_part.dll", CallingConvention = CallingConvention.StdCall, ExactSpelling = false, SetLastError = true)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    public static extern HINSTANCE__* LoadLibraryA(sbyte* p0);
    [DllImport("025_part.dll", CallingConvention = CallingConvention.StdCall, ExactSpelling = false, SetLastError = true)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    public static extern void OutputDebugStringA(sbyte* p0);
    [DllImport("025_part.dll", CallingConvention = CallingConvention.Cdecl, ExactSpelling = false, SetLastError = true)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    public static extern void _makepath(sbyte* p0, sbyte* p1, sbyte* p2, sbyte* p3, sbyte* p4);
    [DllImport("025_part.dll", CallingConvention = CallingConvention.ThisCall, ExactSpelling = false, SetLastError = true)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    public static extern sbyte* alc(CUtlModule* p0);
    [DllImport("025_part.dll", CallingConvention = CallingConvention.ThisCall, ExactSpelling = false, SetLastError = true)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    public static extern void ald(CUtlModule* p0);
    [DllImport("025_part.dll", CallingConvention = CallingConvention.ThisCall, ExactSpelling = false, SetLastError = true)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    public static extern CUtlModule* ale(CUtlModule* p0);
    [DllImport("025_part.dll", CallingConvention = CallingConvention.Cdecl, ExactSpelling = false, SetLastError = true)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    public static extern void _splitpath(sbyte* p0, sbyte* p1, sbyte* p2, sbyte* p3, sbyte* p4);
    [DllImport("025_part.dll", CallingConvention = CallingConvention.ThisCall, ExactSpelling = false, SetLastError = true)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    public static extern void alf(CWinApp* p0);
    [DllImport("025_part.dll", CallingConvention = CallingConvention.ThisCall, ExactSpelling = false, SetLastError = true)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    public static extern CWinApp* alg(CWinApp* p0, sbyte* p1);
    [DllImport("025_part.dll", CallingConvention = CallingConvention.StdCall, ExactSpelling = false, SetLastError = true)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    public static extern void InitializeCriticalSection(_RTL_CRITICAL_SECTION* p0);
    [DllImport("025_part.dll", CallingConvention = CallingConvention.StdCall, ExactSpelling = false, SetLastError = true)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    public static extern int InterlockedIncrement(int* p0);
    [DllImport("025_part.dll", CallingConvention = CallingConvention.StdCall, ExactSpelling = false, SetLastError = true)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    public static extern int InterlockedDecrement(int* p0);
    [DllImport("025_part.dll", CallingConvention = CallingConvention.StdCall, ExactSpelling = false, SetLastError = true)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    public static extern int CoCreateInstance(_GUID* p0, IUnknown* p1, uint p2, _GUID* p3, void** p4);
    [DllImport("025_part.dll", CallingConvention = CallingConvention.StdCall, ExactSpelling = false, SetLastError = true)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    public static extern uint GetModuleFileNameA(HINSTANCE__* p0, sbyte* p1, uint p2);
    [DllImport("025_part.dll", CallingConvention = CallingConvention.Cdecl, ExactSpelling = false, SetLastError = true)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    public static extern void* alh(uint p0);
    [DllImport("025_part.dll", CallingConvention = CallingConvention.Cdecl, ExactSpelling = false, SetLastError = true)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    public static extern void* _recalloc(void* p0, uint p1, uint p2);
    [DllImport("025_part.dll", CallingConvention = CallingConvention.StdCall, ExactSpelling = false, SetLastError = true)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    public static extern HINSTANCE__* LoadLibraryExA(sbyte* p0, void* p1, uint p2);
    [DllImport("025_part.dll", CallingConvention = CallingConvention.StdCall, ExactSpelling = false, SetLastError = true)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    public static extern HRSRC__* FindResourceA(HINSTANCE__* p0, sbyte* p1, sbyte* p2);
    [DllImport("025_part.dll", CallingConvention = CallingConvention.StdCall, ExactSpelling = false, SetLastError = true)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    public static extern void* LoadResource(HINSTANCE__* p0, HRSRC__* p1);
    [DllImport("025_part.dll", CallingConvention = CallingConvention.StdCall, ExactSpelling = false, SetLastError = true)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    public static extern uint GetLastError();
    [DllImport("025_part.dll", CallingConvention = CallingConvention.StdCall, ExactSpelling = false, SetLastError = true)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    public static extern uint SizeofResource(HINSTANCE__* p0, HRSRC__* p1);
    [DllImport("025_part.dll", CallingConvention = CallingConvention.StdCall, ExactSpelling = false, SetLastError = true)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    public static extern void* CoTaskMemAlloc(uint p0);
    [DllImport("025_part.dll", CallingConvention = CallingConvention.Cdecl, ExactSpelling = false, SetLastError = true)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    public static extern byte* _mbsstr(byte* p0, byte* p1);
    [DllImport("025_part.dll", CallingConvention = CallingConvention.StdCall, ExactSpelling = false, SetLastError = true)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    public static extern int lstrlenW(char* p0);
    [DllImport("025_part.dll", CallingConvention = CallingConvention.StdCall, ExactSpelling = false, SetLastError = true)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    public static extern int WideCharToMultiByte(uint p0, uint p1, char* p2, int p3, sbyte* p4, int p5, sbyte* p6, int* p7);
    [DllImport("025_part.dll", CallingConvention = CallingConvention.StdCall, ExactSpelling = false, SetLastError = true)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    public static extern void* CoTaskMemRealloc(void* p0, uint p1);
    [DllImport("025_part.dll", CallingConvention = CallingConvention.StdCall, ExactSpelling = false, SetLastError = true)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    public static extern int RegDeleteValueA(HKEY__* p0, sbyte* p1);
    [DllImport("025_part.dll", CallingConvention = CallingConvention.StdCall, ExactSpelling = false, SetLastError = true)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    public static extern int RegCreateKeyExA(HKEY__* p0, sbyte* p1, uint p2, sbyte* p3, uint p4, uint p5, _SECURITY_ATTRIBUTES* p6, HKEY__** p7, uint* p8);
    [DllImport("025_part.dll", CallingConvention = CallingConvention.StdCall, ExactSpelling = false, SetLastError = true)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    public static extern int IsDBCSLeadByte(byte p0);
    [DllImport("025_part.dll", CallingConvention = CallingConvention.StdCall, ExactSpelling = false, SetLastError = true)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    public static extern int MultiByteToWideChar(uint p0, uint p1, sbyte* p2, int p3, char* p4, int p5);
    [DllImport("025_part.dll", CallingConvention = CallingConvention.Cdecl, ExactSpelling = false, SetLastError = true)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    public static extern int _resetstkoflw();
    [DllImport("025_part.dll", CallingConvention = CallingConvention.StdCall, ExactSpelling = false, SetLastError = true)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    public static extern int VarUI4FromStr(char* p0, uint p1, uint p2, uint* p3);
    [DllImport("025_part.dll", CallingConvention = CallingConvention.Cdecl, ExactSpelling = false, SetLastError = true)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    public static extern void free(void* p0);
    [DllImport("025_part.dll", CallingConvention = CallingConvention.Cdecl, ExactSpelling = false, SetLastError = true)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    public static extern void* malloc(uint p0);
    [DllImport("025_part.dll", CallingConvention = CallingConvention.ThisCall, ExactSpelling = false, SetLastError = true)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    public static extern void ali(CException* p0);
    [DllImport("025_part.dll", CallingConvention = CallingConvention.StdCall, ExactSpelling = false, SetLastError = true)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    public static extern int RegSetValueExA(HKEY__* p0, sbyte* p1, uint p2, uint p3, byte* p4, uint p5);
    [DllImport("025_part.dll", CallingConvention = CallingConvention.Cdecl, ExactSpelling = false, SetLastError = true)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    public static extern int _mbsnbcpy_s(byte* p0, uint p1, byte* p2, uint p3);
    [DllImport("025_part.dll", CallingConvention = CallingConvention.StdCall, ExactSpelling = false, SetLastError = true)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    public static extern int lstrcmpiA(sbyte* p0, sbyte* p1);
    [DllImport("025_part.dll", CallingConvention = CallingConvention.StdCall, ExactSpelling = false, SetLastError = true)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    public static extern int RegOpenKeyExA(HKEY__* p0, sbyte* p1, uint p2, uint p3, HKEY__** p4);
    [DllImport("025_part.dll", CallingConvention = CallingConvention.StdCall, ExactSpelling = false, SetLastError = true)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    public static extern int RegEnumKeyExA(HKEY__* p0, uint p1, sbyte* p2, uint* p3, uint* p4, sbyte* p5, uint* p6, _FILETIME* p7);
    [DllImport("025_part.dll", CallingConvention = CallingConvention.StdCall, ExactSpelling = false, SetLastError = true)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    public static extern int RegQueryInfoKeyA(HKEY__* p0, sbyte* p1, uint* p2, uint* p3, uint* p4, uint* p5, uint* p6, uint* p7, uint* p8, uint* p9, uint* p10, _FILETIME* p11);
    [DllImport("025_part.dll", CallingConvention = CallingConvention.StdCall, ExactSpelling = false, SetLastError = true)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    public static extern int RegCloseKey(HKEY__* p0);
    [DllImport("025_part.dll", CallingConvention = CallingConvention.StdCall, ExactSpelling = false, SetLastError = true)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    public static extern HINSTANCE__* GetModuleHandleA(sbyte* p0);
    [DllImport("025_part.dll", CallingConvention = CallingConvention.StdCall, ExactSpelling = false, SetLastError = true)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    public static extern int RegDeleteKeyA(HKEY__* p0, sbyte* p1);
    [DllImport("025_part.dll", CallingConvention = CallingConvention.StdCall, ExactSpelling = false, SetLastError = true)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    public static extern int lstrlenA(sbyte* p0);
    [DllImport("025_part.dll", CallingConvention = CallingConvention.StdCall, ExactSpelling = false, SetLastError = true)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    public static extern sbyte* CharNextA(sbyte* p0);
    [DllImport("025_part.dll", CallingConvention = CallingConvention.StdCall, ExactSpelling = false, SetLastError = true)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    public static extern void CoTaskMemFree(void* p0);
    [DllImport("025_part.dll", CallingConvention = CallingConvention.StdCall, ExactSpelling = false, SetLastError = true)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    public static extern int FreeLibrary(HINSTANCE__* p0);
    [DllImport("025_part.dll", CallingConvention = CallingConvention.StdCall, ExactSpelling = false, SetLastError = true)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    public static extern void RaiseException(uint p0, uint p1, uint p2, uint* p3);
    [DllImport("025_part.dll", CallingConvention = CallingConvention.Cdecl, ExactSpelling = false, SetLastError = true)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    public static extern int memcpy_s(void* p0, uint p1, void* p2, uint p3);
    /// <summary>
    /// Native entry used by afr and afs, with reason 1 on attach and 0 on detach.
    /// </summary>
    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    public static extern int InternalDllMain(HINSTANCE__* p0, uint p1, void* p2);
    [DllImport("025_part.dll", CallingConvention = CallingConvention.StdCall, ExactSpelling = false, SetLastError = true)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    public static extern int AfxIsModuleDll();
    [DllImport("025_part.dll", CallingConvention = CallingConvention.StdCall, ExactSpelling = false, SetLastError = true)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    public static extern HINSTANCE__* AfxGetInstanceHandleHelper();
    /// <summary>
    /// Native entry called by afv, afw and afx with a null instance, reason 1 at start and 0 at
    /// exit.
    /// </summary>
    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    public static extern int RawDllMain(HINSTANCE__* p0, uint p1, void* p2);
    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    public static extern void* _getFiberPtrId();
    [DllImport("025_part.dll", CallingConvention = CallingConvention.Cdecl, ExactSpelling = false, SetLastError = true)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    public static extern void _amsg_exit(int p0);
    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    public static extern void __security_init_cookie();
    [DllImport("025_part.dll", CallingConvention = CallingConvention.StdCall, ExactSpelling = false, SetLastError = true)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    public static extern void Sleep(uint p0);
    /// <summary>
    /// Two alj overloads report a failure message, with or without the exception; agx calls the
    /// first one from its catch blocks.
    /// </summary>
    [DllImport("025_part.dll", CallingConvention = CallingConvention.Cdecl, ExactSpelling = false, SetLastError = true)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    public static extern void alj(string p0, Exception p1);
    [DllImport("025_part.dll", CallingConvention = CallingConvention.Cdecl, ExactSpelling = false, SetLastError = true)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    public static extern void alj(string p0);
    [DllImport("025_part.dll", CallingConvention = CallingConvention.Cdecl, ExactSpelling = false, SetLastError = true)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    public static extern void alk();
    [DllImport("025_part.dll", CallingConvention = CallingConvention.Cdecl, ExactSpelling = false, SetLastError = true)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    public static extern void all(Exception p0, Exception p1);
    /// <summary>
    /// agq uses this to register agv as an event handler.
    /// </summary>
    [DllImport("025_part.dll", CallingConvention = CallingConvention.Cdecl, ExactSpelling = false, SetLastError = true)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    public static extern void alm(EventHandler p0);
    [DllImport("025_part.dll", CallingConvention = CallingConvention.Cdecl, ExactSpelling = false, SetLastError = true)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    public static extern void _cexit();
    [DllImport("025_part.dll", CallingConvention = CallingConvention.Cdecl, ExactSpelling = false, SetLastError = true)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    public static extern int __FrameUnwindFilter(_EXCEPTION_POINTERS* p0);
    [DllImport("025_part.dll", CallingConvention = CallingConvention.Cdecl, ExactSpelling = false, SetLastError = true)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    public static extern void terminate();
    /// <summary>
    /// _encode_pointer and _decode_pointer transform pointer values. The exit-list pointers in this
    /// module are stored in encoded form.
    /// </summary>
    [DllImport("025_part.dll", CallingConvention = CallingConvention.Cdecl, ExactSpelling = false, SetLastError = true)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    public static extern void* _encode_pointer(void* p0);
    [DllImport("025_part.dll", CallingConvention = CallingConvention.Cdecl, ExactSpelling = false, SetLastError = true)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    public static extern void* _decode_pointer(void* p0);
    [DllImport("025_part.dll", CallingConvention = CallingConvention.Cdecl, ExactSpelling = false, SetLastError = true)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    public static extern void* _encoded_null();

    /// <summary>
    /// Binds the four embedded controls at +120, +204, +288 and +372 (84 bytes apart) to IDs 257,
    /// 243, 244 and 245. It then exchanges the member at +456 as the text of control 243, so that
    /// control is both a bound window and a text field.
    /// </summary>
    internal static void DoDataExchange(CUserDataBaseDlg* h, CDataExchange* pDX)
    {
        DDX_Control(pDX, 257, (CWnd*)((nint)h + 120));
        DDX_Control(pDX, 243, (CWnd*)((nint)h + 204));
        DDX_Control(pDX, 244, (CWnd*)((nint)h + 288));
        DDX_Control(pDX, 245, (CWnd*)((nint)h + 372));
        DDX_Text(pDX, 243, (ATL.v*)((nint)h + 456));
    }

    /// <summary>
    /// Returns the table built by tf; the message routing comes from that table.
    /// </summary>
    internal static AFX_MSGMAP* GetMessageMap(CUserDataBaseDlg* h)
    {
        return tf();
    }

    /// <summary>
    /// Puts a pair of check controls into a consistent state and sets which of two controls is
    /// shown before the dialog appears. It always returns 1.
    /// </summary>
    internal static int OnInitDialog(CUserDataBaseDlg* h)
    {
        // aip runs on the dialog before any child is looked up. The aio lookups and the handle
        // reads at +32 below rely on the child windows it prepares.
        aip((CDialog*)h);
        // The test uses the member at +456, the same one DoDataExchange binds to control 243. When
        // ahr reports true, control 240 gets 0 and control 242 gets 1.
        if (ahr((ATL.w*)((nint)h + 456)))
        {
            // Message 241 is the one SetCheck sends. Passing 0 to control 240 and 1 to control 242
            // leaves exactly one of the pair set.
            _ = SendMessageA((HWND__*)*(int*)((nint)aio((CWnd*)h, 240) + 32), 241u, 0u, 0);
            _ = SendMessageA((HWND__*)*(int*)((nint)aio((CWnd*)h, 242) + 32), 241u, 1u, 0);
            // Same calls as th: ain with 0 on the two controls at +204 and +120, so the true
            // branch starts in the state th produces.
            _ = ain((CWnd*)((nint)h + 204), 0);
            _ = ain((CWnd*)((nint)h + 120), 0);
        }
        else
        {
            // The opposite branch: control 240 gets 1 and control 242 gets 0, and ain is left
            // alone.
            _ = SendMessageA((HWND__*)*(int*)((nint)aio((CWnd*)h, 240) + 32), 241u, 1u, 0);
            _ = SendMessageA((HWND__*)*(int*)((nint)aio((CWnd*)h, 242) + 32), 241u, 0u, 0);
        }
        // The flag byte at +116 picks which of the controls at +288 and +372 gets argument 5 and
        // which gets 0. The two always receive opposite values.
        if (*(byte*)((nint)h + 116) != 0)
        {
            _ = aim((CWnd*)((nint)h + 288), 5);
            _ = aim((CWnd*)((nint)h + 372), 0);
        }
        else
        {
            _ = aim((CWnd*)((nint)h + 288), 0);
            _ = aim((CWnd*)((nint)h + 372), 5);
        }
        return 1;
    }

    /// <summary>
    /// Calls ain with 0 on the controls at +204 and +120. ti makes the same two calls with 1, so
    /// the pair moves between two states together.
    /// </summary>
    internal static void th(CUserDataBaseDlg* h)
    {
        _ = ain((CWnd*)((nint)h + 204), 0);
        _ = ain((CWnd*)((nint)h + 120), 0);
    }

    /// <summary>
    /// Reverses th by passing 1 to ain on the same two controls in the same order.
    /// </summary>
    internal static void ti(CUserDataBaseDlg* h)
    {
        _ = ain((CWnd*)((nint)h + 204), 1);
        _ = ain((CWnd*)((nint)h + 120), 1);
    }

    /// <summary>
    /// Sends help ID 12001 with the main window's handle (+32), then forwards pHelpInfo to the base
    /// handler ahy and returns its result.
    /// </summary>
    internal static int OnHelpInfo(CUserDataBaseDlg* h, tagHELPINFO* pHelpInfo)
    {
        UtlHelpRequest((HWND__*)*(int*)((nint)AfxGetMainWnd() + 32), 12001u);
        return ahy((CWnd*)h, pHelpInfo);
    }

    /// <summary>
    /// Keeps only the low 16 bits of the template ID before calling tn; for example, 65,637 becomes
    /// 101.
    /// </summary>
    internal static int tn(CDialog* h, uint nIDTemplate, CWnd* pParentWnd)
    {
        return tn(h, unchecked((ushort)nIDTemplate), pParentWnd);
    }

    /// <summary>
    /// Sends message 240 with both parameters 0 and returns the control's reply unchanged.
    /// </summary>
    internal static int GetCheck(CButton* h)
    {
        return SendMessageA((HWND__*)*(int*)((nint)h + 32), 240u, 0u, 0);
    }

    /// <summary>
    /// Sends the same message 241 that OnInitDialog uses. nCheck is reinterpreted as unsigned, so
    /// -1 arrives as 0xFFFFFFFF.
    /// </summary>
    internal static void SetCheck(CButton* h, int nCheck)
    {
        _ = SendMessageA((HWND__*)*(int*)((nint)h + 32), 241u, unchecked((uint)nCheck), 0);
    }

    /// <summary>
    /// No-op: the archive is neither read nor written.
    /// </summary>
    internal static void tv(CObject* h, CArchive* ar)
    {
    }

    /// <summary>
    /// No-op check hook with no assertions.
    /// </summary>
    internal static void tw(CObject* h)
    {
    }

    /// <summary>
    /// No-op: nothing is written to the dump context.
    /// </summary>
    internal static void tx(CObject* h, CDumpContext* dc)
    {
    }

    /// <summary>
    /// Empty exchange for the plain window type, so a window with no controls binds nothing.
    /// </summary>
    internal static void DoDataExchange(CWnd* h, CDataExchange* pDX)
    {
    }

    /// <summary>
    /// Disables the window whose handle is at +32. EndModalState enables it again, so each call
    /// here needs a matching end call.
    /// </summary>
    internal static void BeginModalState(CWnd* h)
    {
        _ = EnableWindow((HWND__*)*(int*)((nint)h + 32), 0);
    }

    /// <summary>
    /// Enables the window again with the same handle read that BeginModalState uses.
    /// </summary>
    internal static void EndModalState(CWnd* h)
    {
        _ = EnableWindow((HWND__*)*(int*)((nint)h + 32), 1);
    }

    /// <summary>
    /// Returns the table built by ug for the header control type.
    /// </summary>
    internal static AFX_MSGMAP* GetMessageMap(CUserHeaderCtrl* h)
    {
        return ug();
    }

    /// <summary>
    /// Null-tolerant: a null object gives a null handle. Otherwise it reads the handle at +4, which
    /// is where the GDI wrappers here keep it, unlike the windows at +32.
    /// </summary>
    internal static void* GetSafeHandle(CGdiObject* h)
    {
        if (h == null)
        {
            return (void*)0;
        }
        return (void*)(*(int*)((nint)h + 4));
    }

    /// <summary>
    /// Fills lpRect on the DC handle at +4 with pBrush's handle. A null pBrush passes a null brush
    /// handle through GetSafeHandle.
    /// </summary>
    internal static void uo(CDC* h, tagRECT* lpRect, CBrush* pBrush)
    {
        _ = FillRect((HDC__*)*(int*)((nint)h + 4), lpRect, (HBRUSH__*)GetSafeHandle((CGdiObject*)pBrush));
    }

    /// <summary>
    /// Sends header message 4612 with the item index and the item struct pointer cast to a 32-bit
    /// int. ux is the same call with message 4611.
    /// </summary>
    internal static int uw(CHeaderCtrl* h, int nPos, _HD_ITEMA* pHeaderItem)
    {
        return SendMessageA((HWND__*)*(int*)((nint)h + 32), 4612u, unchecked((uint)nPos), (int)pHeaderItem);
    }

    /// <summary>
    /// Same layout as uw with message 4611; the struct at pHeaderItem is passed through by address.
    /// </summary>
    internal static int ux(CHeaderCtrl* h, int nPos, _HD_ITEMA* pHeaderItem)
    {
        return SendMessageA((HWND__*)*(int*)((nint)h + 32), 4611u, unchecked((uint)nPos), (int)pHeaderItem);
    }

    /// <summary>
    /// Returns the table built by vb for the list control type.
    /// </summary>
    internal static AFX_MSGMAP* GetMessageMap(CUserListCtrl* h)
    {
        return vb();
    }

    /// <summary>
    /// Looks up the child with ID 0 of the list window. When one exists, akd attaches its handle to
    /// the embedded object at +84; when none exists, nothing changes.
    /// </summary>
    internal static void SubclassHeaderCtrl(CUserListCtrl* h)
    {
        HWND__* hWnd = GetDlgItem((HWND__*)*(int*)((nint)h + 32), 0);
        if (hWnd != null)
        {
            akd((CWnd*)((nint)h + 84), hWnd);
        }
    }

    /// <summary>
    /// Rebuilds the index list at +180 from scratch. It holds one entry per user, added in order
    /// 0..N-1.
    /// </summary>
    internal static int FillUserIndexList(CUserListCtrl* h)
    {
        int NumberOfUsers;
        int index;
        Syritia.SecurityManager.UserData pData;
        CUserListCtrl* pList = (CUserListCtrl*)((nint)h + 180);
        // The list is cleared first, so if the UserData root at +176 holds null the method returns
        // with an empty list.
        RemoveAll((bw*)pList);
        pData = ToUserData((UserDataRoot*)((nint)h + 176));
        if ((object)pData != null)
        {
            NumberOfUsers = pData.GetCountOfUser();
            index = 0;
            if (0 < NumberOfUsers)
            {
                do
                {
                    // vz appends the index, not the user. Later lookups, as in GetSelectedUser,
                    // resolve an entry back to the user through GetUserAt.
                    vz((bw*)pList, index);
                    index++;
                }
                while (index < NumberOfUsers);
            }
        }
        // +192 is +180 plus 12, the count field that RemoveAll zeroes and FreeNode decrements.
        // With 3 users and vz appending each index, it returns 3.
        return *(int*)((nint)h + 192);
    }

    /// <summary>
    /// Gives the struct a fresh GCHandle root with no target at +4. FreeSortStruct must be called
    /// once later to release that handle.
    /// </summary>
    internal static T_SORTSTRUCT* InitSortStruct(T_SORTSTRUCT* h)
    {
        InitUserDataRoot((UserDataRoot*)((nint)h + 4));
        return h;
    }

    /// <summary>
    /// Frees the GCHandle made by InitSortStruct and zeroes the slot.
    /// </summary>
    internal static void FreeSortStruct(T_SORTSTRUCT* h)
    {
        FreeUserDataRoot((UserDataRoot*)((nint)h + 4));
    }

    /// <summary>
    /// Runs only when the int at +16 in the notification is 0. The column at +12 is then compared
    /// with the last one stored at +212.
    /// </summary>
    internal static void OnHeaderItemClick(CUserListCtrl* h, tagNMHDR* pNMHDR, int* pResult)
    {
        if (*(int*)((nint)pNMHDR + 16) == 0)
        {
            // Clicking the same column again flips the byte at +208 between 0 and 1. A different
            // column resets it to 0. For example, clicking column 2 twice leaves +212 = 2 and +208
            // = 1.
            if (*(int*)((nint)pNMHDR + 12) == *(int*)((nint)h + 212))
            {
                sbyte b = *(byte*)((nint)h + 208) == 0 ? (sbyte)1 : (sbyte)0;
                *(sbyte*)((nint)h + 208) = b;
            }
            else
            {
                *(sbyte*)((nint)h + 208) = 0;
            }
            *(int*)((nint)h + 212) = *(int*)((nint)pNMHDR + 12);
        }
        // vh runs after every notification, including those skipped by the +16 test. pResult is
        // never written.
        vh(h);
    }

    /// <summary>
    /// Linear, case-insensitive search of the users by name. It returns the first matching index,
    /// or -1 when there are no users or no match.
    /// </summary>
    internal static int FindUser(CUserListCtrl* h, sbyte* szUserName)
    {
        int num;
        CUserListCtrl* pList;
        int i;
        int num2 = -1;
        // new string(sbyte*) decodes the native bytes with the system's default ANSI code page,
        // stopping at the first zero byte.
        string strUserName = new string(szUserName);
        pList = (CUserListCtrl*)((nint)h + 176);
        num = GetUserData((UserDataRoot*)pList).GetCountOfUser();
        i = 0;
        if (0 < num)
        {
            // GetUserData is resolved again on every loop step, so the search reads the current
            // UserData target each time.
            while (string.Compare(GetUserData((UserDataRoot*)pList).GetUserAt(i).name, strUserName, ignoreCase: true) != 0)
            {
                i++;
                if (i >= num)
                {
                    return num2;
                }
            }
            num2 = i;
        }
        return num2;
    }

    /// <summary>
    /// A null user is ignored. Otherwise the user is added to the UserData at +176, and its index
    /// (count minus 1) goes into the list at +180. With 3 users, the new user gets index 3.
    /// </summary>
    internal static void AddUser(CUserListCtrl* h, Syritia.SecurityManager.User pUser)
    {
        if (pUser != (Syritia.SecurityManager.User)null)
        {
            CUserListCtrl* pList = (CUserListCtrl*)((nint)h + 176);
            GetUserData((UserDataRoot*)pList).AddUser(pUser);
            int nIndex = GetUserData((UserDataRoot*)pList).GetCountOfUser() - 1;
            vz((bw*)((nint)h + 180), nIndex);
        }
    }

    /// <summary>
    /// Finds the first item that matches flag 2, starting the search from -1. It returns null when
    /// GetNextItem gives -1 or when ajx gives no node.
    /// </summary>
    internal static Syritia.SecurityManager.User GetSelectedUser(CUserListCtrl* h)
    {
        __POSITION* ListPos;
        int iItem;
        Syritia.SecurityManager.User result = null;
        iItem = GetNextItem((CListCtrl*)h, -1, 2);
        if (iItem != -1)
        {
            ListPos = (__POSITION*)ajx((CListCtrl*)h, iItem);
            if (ListPos != null)
            {
                // The int at +8 of the node returned by ajx is the user index that vz stored. That
                // index is resolved through the UserData at +176.
                int iUserIndex = *(int*)((nint)ListPos + 8);
                result = GetUserData((UserDataRoot*)((nint)h + 176)).GetUserAt(iUserIndex);
            }
        }
        return result;
    }

    /// <summary>
    /// Removes the first item matching flag 2: the user at the node's stored index leaves UserData,
    /// and wb takes the node out of the list at +180. With no such item, nothing changes.
    /// </summary>
    internal static void RemoveSelectedUser(CUserListCtrl* h)
    {
        __POSITION* ListPos;
        int iItem;
        iItem = GetNextItem((CListCtrl*)h, -1, 2);
        if (iItem != -1)
        {
            ListPos = (__POSITION*)ajx((CListCtrl*)h, iItem);
            if (ListPos != null)
            {
                int iUserIndex = *(int*)((nint)ListPos + 8);
                GetUserData((UserDataRoot*)((nint)h + 176)).RemoveUserAt(iUserIndex);
                wb((bw*)((nint)h + 180), ListPos);
            }
        }
    }

    /// <summary>
    /// Allocates a GCHandle with no target and stores its value as a 32-bit int at h.
    /// AssignUserDataRoot can set the target later, and FreeUserDataRoot releases it.
    /// </summary>
    [DebuggerStepThrough]
    internal static UserDataRoot* InitUserDataRoot(UserDataRoot* h)
    {
        IntPtr value = (nint)GCHandle.Alloc(null);
        *(int*)h = (int)value.ToPointer();
        return h;
    }

    /// <summary>
    /// Same as the parameterless overload, but the handle targets t from the start, so t stays
    /// reachable while the root exists.
    /// </summary>
    internal static UserDataRoot* InitUserDataRoot(UserDataRoot* h, Syritia.SecurityManager.UserData t)
    {
        IntPtr value = (nint)GCHandle.Alloc(t);
        *(int*)h = (int)value.ToPointer();
        return h;
    }

    /// <summary>
    /// Frees the handle and zeroes the slot. Every other accessor here rebuilds the GCHandle from
    /// that slot, so none may be called afterwards.
    /// </summary>
    [DebuggerStepThrough]
    internal static void FreeUserDataRoot(UserDataRoot* h)
    {
        nint value = new IntPtr(*(int*)h);
        GCHandle gCHandle = (GCHandle)value;
        gCHandle.Free();
        *(int*)h = 0;
    }

    /// <summary>
    /// Points h's existing handle at r's target; no new handle is allocated. Both roots then reach
    /// the same UserData object, but each keeps and frees its own handle.
    /// </summary>
    internal static UserDataRoot* AssignUserDataRoot(UserDataRoot* h, UserDataRoot* r)
    {
        nint value;
        Syritia.SecurityManager.UserData userData = ToUserData(r);
        value = new IntPtr(*(int*)h);
        GCHandle gCHandle = (GCHandle)value;
        gCHandle.Target = userData;
        return h;
    }

    /// <summary>
    /// Rebuilds the GCHandle from the stored int and casts its target. A root made by the
    /// parameterless Init returns null here until a target is assigned.
    /// </summary>
    internal static Syritia.SecurityManager.UserData ToUserData(UserDataRoot* h)
    {
        nint value = new IntPtr(*(int*)h);
        GCHandle gCHandle = (GCHandle)value;
        return (Syritia.SecurityManager.UserData)gCHandle.Target;
    }

    /// <summary>
    /// Identical to ToUserData. The list-control methods use this name.
    /// </summary>
    internal static Syritia.SecurityManager.UserData GetUserData(UserDataRoot* h)
    {
        nint value = new IntPtr(*(int*)h);
        GCHandle gCHandle = (GCHandle)value;
        return (Syritia.SecurityManager.UserData)gCHandle.Target;
    }

    /// <summary>
    /// Resets the list structure at h: head +4, tail +8, count +12, free list +16, block chain +20.
    /// </summary>
    internal static void RemoveAll(bw* h)
    {
        bw.CNode* _this;
        _this = (bw.CNode*)(*(int*)((nint)h + 4));
        if (_this != null)
        {
            // Follows each node's first field to the next node without changing any node. The
            // nodes' memory is handled through the block pointer at +20 below.
            do
            {
                _this = (bw.CNode*)(*(int*)_this);
            }
            while (_this != null);
        }
        *(int*)((nint)h + 12) = 0;
        *(int*)((nint)h + 16) = 0;
        *(int*)((nint)h + 8) = 0;
        *(int*)((nint)h + 4) = 0;
        // The block chain at +20 goes to ajw and is then cleared, so a later add starts from an
        // empty block chain.
        ajw((CPlex*)*(int*)((nint)h + 20));
        *(int*)((nint)h + 20) = 0;
    }

    /// <summary>
    /// Pushes node p onto the free list at +16, with p's first field linking to the old free head,
    /// and then decrements the count at +12.
    /// </summary>
    internal static void FreeNode(bw* h, bw.CNode* p)
    {
        *(int*)p = *(int*)((nint)h + 16);
        *(int*)((nint)h + 16) = (int)p;
        *(int*)((nint)h + 12) = *(int*)((nint)h + 12) + -1;
        // When the last node is freed (count 1 goes to 0), the whole structure is reset through
        // RemoveAll.
        if (*(int*)((nint)h + 12) == 0)
        {
            RemoveAll(h);
        }
    }

    /// <summary>
    /// Copies nCount ints to or from the archive in chunks of at most 536,870,911 elements. Each
    /// chunk's byte count (at most 2,147,483,644) then fits in the uint length argument.
    /// </summary>
    internal static void SerializeElements(CArchive* ar, int* pElements, int nCount)
    {
        // A null buffer is allowed only with nCount 0; any other count with a null buffer throws
        // before any I/O.
        if (nCount != 0 && pElements == null)
        {
            AfxThrowInvalidArgException();
        }

        // Bit 0 of the flags at ar+24 picks the direction: clear writes through ajs, set reads
        // through EnsureRead.
        if ((*(int*)((nint)ar + 24) & 1) == 0)
        {
            // nCount is reinterpreted as unsigned. For example, 600,000,000 elements go as
            // 536,870,911 and then 63,129,089.
            uint i = unchecked((uint)nCount);
            int* p = pElements;
            if ((uint)nCount > 0u)
            {
                do
                {
                    uint new_uint;
                    if (i < 536870911u)
                    {
                        new_uint = i;
                    }
                    else
                    {
                        new_uint = 536870911;
                    }
                    ajs(ar, (void*)p, new_uint * 4u);
                    i -= new_uint;
                    // The pointer moves forward by the bytes just transferred, so the next chunk
                    // continues where this one ended.
                    p = (int*)((nint)p + (nint)(new_uint * 4u));
                }
                while (i > 0u);
            }
        }
        else
        {
            uint i = unchecked((uint)nCount);
            int* p = pElements;
            if ((uint)nCount > 0u)
            {
                do
                {
                    uint new_uint;
                    if (i < 536870911u)
                    {
                        new_uint = i;
                    }
                    else
                    {
                        new_uint = 536870911;
                    }
                    uint nCount_ = new_uint * 4u;
                    // Reads go through EnsureRead, so a short read throws instead of leaving part
                    // of the buffer unfilled.
                    EnsureRead(ar, (void*)p, nCount_);
                    i -= new_uint;
                    p = (int*)((nint)p + (nint)nCount_);
                }
                while (i > 0u);
            }
        }
    }

    /// <summary>
    /// Throws archive exception 3 when ajr returns fewer bytes than requested. A full read returns
    /// normally.
    /// </summary>
    internal static void EnsureRead(CArchive* h, void* lpBuf, uint nCount)
    {
        if (ajr(h, lpBuf, nCount) != nCount)
        {
            AfxThrowArchiveException(3, null);
        }
    }

    /// <summary>
    /// Sends message 4108 with the start index as wParam and the flags cut to 16 bits. Callers pass
    /// -1 to search from the start and treat a -1 reply as no item.
    /// </summary>
    internal static int GetNextItem(CListCtrl* h, int nItem, int nFlags)
    {
        return SendMessageA((HWND__*)*(int*)((nint)h + 32), 4108u, unchecked((uint)nItem), unchecked((ushort)nFlags));
    }

    /// <summary>
    /// Always returns 0.
    /// </summary>
    internal static int _AfxInitManaged()
    {
        return 0;
    }

    /// <summary>
    /// Sends message 4103 with the item struct pointer as a 32-bit lParam and returns the reply.
    /// </summary>
    internal static int InsertItem(CListCtrl* h, tagLVITEMA* pItem)
    {
        return SendMessageA((HWND__*)*(int*)((nint)h + 32), 4103u, 0u, (int)pItem);
    }

    /// <summary>
    /// Sends message 4143 with the item count as wParam; the reply is discarded.
    /// </summary>
    internal static void SetItemCount(CListCtrl* h, int nItems)
    {
        _ = SendMessageA((HWND__*)*(int*)((nint)h + 32), 4143u, unchecked((uint)nItems), 0);
    }

    /// <summary>
    /// Sends message 4105 and returns the reply.
    /// </summary>
    internal static int DeleteAllItems(CListCtrl* h)
    {
        return SendMessageA((HWND__*)*(int*)((nint)h + 32), 4105u, 0u, 0);
    }

    /// <summary>
    /// Reads the application object pointer stored at +4 of the current module state.
    /// </summary>
    internal static CWinApp* AfxGetApp()
    {
        return (CWinApp*)(*(int*)((nint)AfxGetModuleState() + 4));
    }

    /// <summary>
    /// Calls akc on the application object found the same way as in AfxGetApp. The CWaitCursor at h
    /// is not modified and is returned as is.
    /// </summary>
    internal static CWaitCursor* wr(CWaitCursor* h)
    {
        akc((CCmdTarget*)*(int*)((nint)AfxGetModuleState() + 4));
        return h;
    }

    /// <summary>
    /// Exchanges the strings at +140 and +144 with controls 227 and 226. Each DDV_MaxChars runs
    /// after its DDX_Text, so the 25-character limit checks the value just exchanged.
    /// </summary>
    internal static void wz(CUserLogonDlg* h, CDataExchange* pDX)
    {
        CUserLogonDlg* pPassword;
        CUserLogonDlg* pUserName = (CUserLogonDlg*)((nint)h + 140);
        DDX_Text(pDX, 227, (ATL.v*)pUserName);
        DDV_MaxChars(pDX, (ATL.v*)pUserName, 25);
        pPassword = (CUserLogonDlg*)((nint)h + 144);
        DDX_Text(pDX, 226, (ATL.v*)pPassword);
        DDV_MaxChars(pDX, (ATL.v*)pPassword, 25);
    }

    /// <summary>
    /// Returns the table built by xb for the logon dialog.
    /// </summary>
    internal static AFX_MSGMAP* xa(CUserLogonDlg* h)
    {
        return xb();
    }

    /// <summary>
    /// Binds the controls at +124 and +208 (84 bytes apart) to IDs 222 and 223.
    /// </summary>
    internal static void xi(CSmForgotDialog* h, CDataExchange* pDX)
    {
        DDX_Control(pDX, 222, (CWnd*)((nint)h + 124));
        DDX_Control(pDX, 223, (CWnd*)((nint)h + 208));
    }

    /// <summary>
    /// Returns the table built by xk.
    /// </summary>
    internal static AFX_MSGMAP* xj(CSmForgotDialog* h)
    {
        return xk();
    }

    /// <summary>
    /// Same pattern as the other help handlers, with fixed help ID 12002.
    /// </summary>
    internal static int xn(CUserLogonDlg* h, tagHELPINFO* pHelpInfo)
    {
        UtlHelpRequest((HWND__*)*(int*)((nint)AfxGetMainWnd() + 32), 12002u);
        return ahy((CWnd*)h, pHelpInfo);
    }

    /// <summary>
    /// True when akh returns 0 for str1 compared with str2's buffer, which aig reads from str2.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    internal static bool xo(ATL.v* str1, ATL.v* str2)
    {
        return 0 == akh(str1, aig((ATL.w*)str2));
    }

    /// <summary>
    /// Stores nMaxLength in the first two bytes of the buffer before sending message 196. The
    /// buffer needs at least 2 bytes, and a capacity of 80 is written as bytes 0x50, 0x00.
    /// </summary>
    internal static int xp(CEdit* h, int nIndex, sbyte* lpszBuffer, int nMaxLength)
    {
        *(short*)lpszBuffer = unchecked((short)nMaxLength);
        return SendMessageA((HWND__*)*(int*)((nint)h + 32), 196u, unchecked((uint)nIndex), (int)lpszBuffer);
    }

    /// <summary>
    /// Sends message 128 with bBigIcon as wParam and the icon as lParam, and returns the reply as
    /// an icon handle.
    /// </summary>
    internal static HICON__* xq(CWnd* h, HICON__* hIcon, int bBigIcon)
    {
        return (HICON__*)SendMessageA((HWND__*)*(int*)((nint)h + 32), 128u, unchecked((uint)bBigIcon), (int)hIcon);
    }

    /// <summary>
    /// The ID is cut to 16 bits and passed as a pointer value, the integer-resource form these APIs
    /// accept. The resource type 14 is passed the same way.
    /// </summary>
    internal static HICON__* xr(CWinApp* h, uint nIDResource)
    {
        ushort gap = unchecked((ushort)nIDResource);
        // Finds the module that holds the resource first, so LoadIconA searches that module and
        // not a fixed one.
        HINSTANCE__* hInst = AfxFindResourceHandle((sbyte*)gap, (sbyte*)14);
        return LoadIconA(hInst, (sbyte*)gap);
    }

    /// <summary>
    /// Sends message 40 to the dialog with the control's window handle as wParam and 1 as lParam.
    /// </summary>
    internal static void xs(CDialog* h, CWnd* pWndCtrl)
    {
        _ = SendMessageA((HWND__*)*(int*)((nint)h + 32), 40u, unchecked((uint)(*(int*)((nint)pWndCtrl + 32))), 1);
    }

    /// <summary>
    /// Releases p through the native delete import.
    /// </summary>
    internal static void xt(void* p)
    {
        delete(p);
    }

    /// <summary>
    /// Same logic as GetSafeHandle: a null brush gives null, otherwise the handle at +4.
    /// </summary>
    internal static HBRUSH__* xu(CBrush* h)
    {
        void* p;
        if (h == null)
        {
            p = (void*)0;
        }
        else
        {
            p = (void*)(*(int*)((nint)h + 4));
        }
        return (HBRUSH__*)p;
    }

    /// <summary>
    /// Asks GetObjectA for 12 bytes, the size of three 4-byte fields, into pLogBrush. The caller's
    /// struct must be at least that large.
    /// </summary>
    internal static int xv(CBrush* h, tagLOGBRUSH* pLogBrush)
    {
        return GetObjectA((void*)*(int*)((nint)h + 4), 12, pLogBrush);
    }

    /// <summary>
    /// Binds the list at +128 to control 229.
    /// </summary>
    internal static void DoDataExchange(CUserManagerDlg* h, CDataExchange* pDX)
    {
        DDX_Control(pDX, 229, (CWnd*)((nint)h + 128));
    }

    /// <summary>
    /// Returns the table built by yb.
    /// </summary>
    internal static AFX_MSGMAP* GetMessageMap(CUserManagerDlg* h)
    {
        return yb();
    }

    /// <summary>
    /// Calls yg only when some item is selected. GetFirstSelectedItemPosition returns null for no
    /// selection. pResult is always set to 0.
    /// </summary>
    internal static void yi(CUserManagerDlg* h, tagNMHDR* pNMHDR, int* pResult)
    {
        if (GetFirstSelectedItemPosition((CListCtrl*)((nint)h + 128)) != null)
        {
            yg(h);
        }
        *pResult = 0;
    }

    /// <summary>
    /// Calls yg unconditionally and reports 0.
    /// </summary>
    internal static void yj(CUserManagerDlg* h, tagNMHDR* pNMHDR, int* pResult)
    {
        yg(h);
        *pResult = 0;
    }

    /// <summary>
    /// Calls yc unconditionally and reports 0.
    /// </summary>
    internal static void yk(CUserManagerDlg* h, tagNMHDR* pNMHDR, int* pResult)
    {
        yc(h);
        *pResult = 0;
    }

    /// <summary>
    /// Same help pattern with fixed help ID 12000.
    /// </summary>
    internal static int OnHelpInfo(CUserManagerDlg* h, tagHELPINFO* pHelpInfo)
    {
        UtlHelpRequest((HWND__*)*(int*)((nint)AfxGetMainWnd() + 32), 12000u);
        return ahy((CWnd*)h, pHelpInfo);
    }

    /// <summary>
    /// Roots the managed User t in a new GCHandle stored as a 32-bit int at h. FreeUserRoot
    /// releases it.
    /// </summary>
    internal static UserRoot* InitUserRoot(UserRoot* h, Syritia.SecurityManager.User t)
    {
        IntPtr value = (nint)GCHandle.Alloc(t);
        *(int*)h = (int)value.ToPointer();
        return h;
    }

    /// <summary>
    /// Frees the handle and zeroes the slot. ToUser and GetUser must not be used on it afterwards.
    /// </summary>
    [DebuggerStepThrough]
    internal static void FreeUserRoot(UserRoot* h)
    {
        nint value = new IntPtr(*(int*)h);
        GCHandle gCHandle = (GCHandle)value;
        gCHandle.Free();
        *(int*)h = 0;
    }

    /// <summary>
    /// Rebuilds the handle from the slot and casts the target to User. A root made without a target
    /// returns null.
    /// </summary>
    internal static Syritia.SecurityManager.User ToUser(UserRoot* h)
    {
        nint value = new IntPtr(*(int*)h);
        GCHandle gCHandle = (GCHandle)value;
        return (Syritia.SecurityManager.User)gCHandle.Target;
    }

    /// <summary>
    /// Same as ToUser under another name.
    /// </summary>
    internal static Syritia.SecurityManager.User GetUser(UserRoot* h)
    {
        nint value = new IntPtr(*(int*)h);
        GCHandle gCHandle = (GCHandle)value;
        return (Syritia.SecurityManager.User)gCHandle.Target;
    }

    /// <summary>
    /// Returns the selected index plus 1 as a pointer, so "no selection" (-1) becomes null and
    /// index 0 becomes 1. Callers that need the index subtract 1.
    /// </summary>
    internal static __POSITION* GetFirstSelectedItemPosition(CListCtrl* h)
    {
        return (__POSITION*)(GetNextItem(h, -1, 2) + 1);
    }

    /// <summary>
    /// Sends message 4150 with the style in lParam and 0 in wParam; the reply is returned as
    /// unsigned.
    /// </summary>
    internal static uint SetExtendedStyle(CListCtrl* h, uint dwNewStyle)
    {
        return unchecked((uint)SendMessageA((HWND__*)*(int*)((nint)h + 32), 4150u, 0u, unchecked((int)dwNewStyle)));
    }

    /// <summary>
    /// Sends message 4151 and returns the reply as unsigned.
    /// </summary>
    internal static uint GetExtendedStyle(CListCtrl* h)
    {
        return unchecked((uint)SendMessageA((HWND__*)*(int*)((nint)h + 32), 4151u, 0u, 0));
    }

    /// <summary>
    /// The width is cut to 16 bits, so -1 arrives as 65,535 and 300 stays 300.
    /// </summary>
    internal static int SetColumnWidth(CListCtrl* h, int nCol, int cx)
    {
        return SendMessageA((HWND__*)*(int*)((nint)h + 32), 4126u, unchecked((uint)nCol), unchecked((ushort)cx));
    }

    /// <summary>
    /// Sends message 4100 and returns the reply.
    /// </summary>
    internal static int GetItemCount(CListCtrl* h)
    {
        return SendMessageA((HWND__*)*(int*)((nint)h + 32), 4100u, 0u, 0);
    }

    /// <summary>
    /// Exchanges five strings at +136, +140, +144, +148 and +152 with controls 237, 235, 234, 236
    /// and 233. Their limits are 25, 255, 60, 25 and 25 characters. The string at +132 is exchanged
    /// with combo 238.
    /// </summary>
    internal static void DoDataExchange(CUserPropertiesDlg* h, CDataExchange* pDX)
    {
        CUserPropertiesDlg* pfUserActive;
        CUserPropertiesDlg* pConfirmPass;
        CUserPropertiesDlg* pPassword;
        CUserPropertiesDlg* pcsEmail;
        CUserPropertiesDlg* pUserName = (CUserPropertiesDlg*)((nint)h + 136);
        DDX_Text(pDX, 237, (ATL.v*)pUserName);
        DDV_MaxChars(pDX, (ATL.v*)pUserName, 25);
        pfUserActive = (CUserPropertiesDlg*)((nint)h + 140);
        DDX_Text(pDX, 235, (ATL.v*)pfUserActive);
        DDV_MaxChars(pDX, (ATL.v*)pfUserActive, 255);
        pConfirmPass = (CUserPropertiesDlg*)((nint)h + 144);
        DDX_Text(pDX, 234, (ATL.v*)pConfirmPass);
        DDV_MaxChars(pDX, (ATL.v*)pConfirmPass, 60);
        pPassword = (CUserPropertiesDlg*)((nint)h + 148);
        DDX_Text(pDX, 236, (ATL.v*)pPassword);
        DDV_MaxChars(pDX, (ATL.v*)pPassword, 25);
        pcsEmail = (CUserPropertiesDlg*)((nint)h + 152);
        DDX_Text(pDX, 233, (ATL.v*)pcsEmail);
        DDV_MaxChars(pDX, (ATL.v*)pcsEmail, 25);
        DDX_CBString(pDX, 238, (ATL.v*)((nint)h + 132));
    }

    /// <summary>
    /// Returns the table built by za.
    /// </summary>
    internal static AFX_MSGMAP* GetMessageMap(CUserPropertiesDlg* h)
    {
        return za();
    }

    /// <summary>
    /// Selects in combo 238 the entry that exactly matches the string at +132. When no entry
    /// matches, it falls back to index 0, so the combo always gets a selection request.
    /// </summary>
    internal static void zc(CUserPropertiesDlg* h)
    {
        int nIndex;
        CComboBox* pcbIDApp = (CComboBox*)aio((CWnd*)h, 238);
        nIndex = FindStringExact(pcbIDApp, -1, aig((ATL.w*)((nint)h + 132)));
        if (nIndex == -1)
        {
            nIndex = 0;
        }
        _ = SetCurSel(pcbIDApp, nIndex);
    }

    /// <summary>
    /// Calls akm on the dialog and ignores the result.
    /// </summary>
    internal static void ze(CUserPropertiesDlg* h)
    {
        akm((CWnd*)h);
    }

    /// <summary>
    /// Case-insensitive check for the name among the users reachable from +120. It returns true at
    /// the first match and false for an empty collection or no match.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    internal static bool UserNameExists(CUserPropertiesDlg* h, sbyte* szUserName)
    {
        System.Collections.IEnumerator pPos;
        bool result = false;
        string strToCheck = new string(szUserName);
        pPos = GetUserData((UserDataRoot*)((nint)h + 120)).GetEnumerator();
        if (pPos.MoveNext())
        {
            // The enumerator's Current is cast to User on each step, so the collection is expected
            // to hold only User objects.
            while (string.Compare(((Syritia.SecurityManager.User)pPos.Current).name, strToCheck, ignoreCase: true) != 0)
            {
                if (pPos.MoveNext())
                {
                    continue;
                }
                return result;
            }
            result = true;
        }
        return result;
    }

    /// <summary>
    /// The flag byte at +116 picks help ID 12004 when set and 12003 when clear. The request then
    /// goes to ahy as in the other dialogs.
    /// </summary>
    internal static int OnHelpInfo(CUserPropertiesDlg* h, tagHELPINFO* pHelpInfo)
    {
        if (*(byte*)((nint)h + 116) != 0)
        {
            UtlHelpRequest((HWND__*)*(int*)((nint)AfxGetMainWnd() + 32), 12004u);
        }
        else
        {
            UtlHelpRequest((HWND__*)*(int*)((nint)AfxGetMainWnd() + 32), 12003u);
        }
        return ahy((CWnd*)h, pHelpInfo);
    }

    /// <summary>
    /// Allocates a GCHandle with no target for a User root. AssignUserRoot can fill it later.
    /// </summary>
    [DebuggerStepThrough]
    internal static UserRoot* InitUserRoot(UserRoot* h)
    {
        IntPtr value = (nint)GCHandle.Alloc(null);
        *(int*)h = (int)value.ToPointer();
        return h;
    }

    /// <summary>
    /// Changes the target of the existing handle; no handle is allocated or freed.
    /// </summary>
    [DebuggerStepThrough]
    internal static UserRoot* AssignUserRoot(UserRoot* h, Syritia.SecurityManager.User t)
    {
        nint value = new IntPtr(*(int*)h);
        GCHandle gCHandle = (GCHandle)value;
        gCHandle.Target = t;
        return h;
    }

    /// <summary>
    /// Turns a rect (left +0, top +4, right +8, bottom +12) into x, y, width, height. For example,
    /// {10,20,110,70} becomes 10, 20, 100, 50.
    /// </summary>
    internal static void zl(CWnd* h, tagRECT* lpRect, int bRepaint)
    {
        int left;
        int top;
        top = *(int*)((nint)lpRect + 4);
        left = *(int*)lpRect;
        zl(h, left, top, *(int*)((nint)lpRect + 8) - left, *(int*)((nint)lpRect + 12) - top, bRepaint);
    }

    /// <summary>
    /// Sends message 207 with bReadOnly as wParam.
    /// </summary>
    internal static int SetReadOnly(CEdit* h, int bReadOnly)
    {
        return SendMessageA((HWND__*)*(int*)((nint)h + 32), 207u, unchecked((uint)bReadOnly), 0);
    }

    /// <summary>
    /// Sends message 334 with the index as wParam. zc passes 0 when no match is found.
    /// </summary>
    internal static int SetCurSel(CComboBox* h, int nSelect)
    {
        return SendMessageA((HWND__*)*(int*)((nint)h + 32), 334u, unchecked((uint)nSelect), 0);
    }

    /// <summary>
    /// Sends message 344 with the start index and the text pointer as a 32-bit lParam. zc passes -1
    /// as the start and treats -1 as not found.
    /// </summary>
    internal static int FindStringExact(CComboBox* h, int nIndexStart, sbyte* lpszFind)
    {
        return SendMessageA((HWND__*)*(int*)((nint)h + 32), 344u, unchecked((uint)nIndexStart), (int)lpszFind);
    }

    /// <summary>
    /// Sends message 323 with the text pointer as lParam and returns the reply.
    /// </summary>
    internal static int AddString(CComboBox* h, sbyte* lpszString)
    {
        return SendMessageA((HWND__*)*(int*)((nint)h + 32), 323u, 0u, (int)lpszString);
    }

    /// <summary>
    /// Maps one code, -2147024882, to a memory exception. Every other code becomes an OLE exception
    /// that carries hr. Other helpers pass -2147024882 when malloc fails.
    /// </summary>
    internal static void AtlThrow(int hr)
    {
        if (hr == -2147024882)
        {
            AfxThrowMemoryException();
        }
        AfxThrowOleException(hr);
    }

    /// <summary>
    /// Passes the stored string pointer to SysFreeString. The slot is not cleared.
    /// </summary>
    internal static void zr(ATL.CComBSTR* h)
    {
        SysFreeString((char*)*(int*)h);
    }

    /// <summary>
    /// Registers zu through _atexit_m, so it runs when the managed exit list is processed.
    /// </summary>
    internal static void zt()
    {
        _atexit_m(&zu);
    }

    /// <summary>
    /// Detaches the key: it returns the handle at +0 and zeroes both fields without closing
    /// anything. The caller then owns the handle, unlike aez, which closes it.
    /// </summary>
    internal static HKEY__* zv(ATL.CRegKey* h)
    {
        int result = *(int*)h;
        *(int*)h = 0;
        *(int*)((nint)h + 4) = 0;
        return (HKEY__*)result;
    }

    /// <summary>
    /// Returns the table built by aaf.
    /// </summary>
    internal static AFX_MSGMAP* GetMessageMap(CUserManApp* h)
    {
        return aaf();
    }

    /// <summary>
    /// Calls alf on the application object.
    /// </summary>
    internal static void aaj(CUserManApp* h)
    {
        alf((CWinApp*)h);
    }

    /// <summary>
    /// Compares all 16 bytes of the two GUIDs and returns 1 when they are equal, 0 otherwise.
    /// </summary>
    internal static int IsEqualGUID(_GUID* rguid1, _GUID* rguid2)
    {
        return 0 == memcmp(rguid1, rguid2, 16u) ? 1 : 0;
    }

    /// <summary>
    /// Forwards to aar, treating the object as ATL.cz.
    /// </summary>
    internal static void aas(ATL.cn* h)
    {
        aar((ATL.cz*)h);
    }

    /// <summary>
    /// Forwards to aau, treating the object as ATL.da.
    /// </summary>
    internal static void aav(ATL.co* h)
    {
        aau((ATL.da*)h);
    }

    /// <summary>
    /// Returns a pointer to the extension's dot, or to the terminating zero when the name has no
    /// extension. A backslash (92) clears any earlier dot (46). For example, C:\a.b\file gives the
    /// end of the string, and C:\a.b\file.txt gives ".txt".
    /// </summary>
    internal static sbyte* aaw(sbyte* psz)
    {
        if (psz == null)
        {
            return null;
        }
        sbyte* extension = null;
        sbyte ch = *psz;
        while (ch != 0)
        {
            int num = ch;
            if (num != 46)
            {
                if (num == 92)
                {
                    extension = null;
                }
            }
            else
            {
                extension = psz;
            }
            // CharNextA steps over a whole double-byte character, so a trail byte equal to '.' or
            // '\' is never tested on its own.
            psz = CharNextA(psz);
            ch = *psz;
        }
        if (extension != null)
        {
            return extension;
        }
        return psz;
    }

    /// <summary>
    /// strcpy_s followed by AfxCrtErrorCheck, which turns failure codes into exceptions.
    /// </summary>
    internal static void aax(sbyte* _S1, uint _S1max, sbyte* _S2)
    {
        _ = AfxCrtErrorCheck(strcpy_s(_S1, _S1max, _S2));
    }

    /// <summary>
    /// Returns the character offset where the file name starts: just after the last '\', '/' or
    /// ':'. L"C:\dir\x.txt" gives 7. A null or separator-free path gives 0.
    /// </summary>
    internal static uint aaz(char* lpszPathName)
    {
        if (lpszPathName == null)
        {
            return 0u;
        }
        char* lpsz;
        char* lpszSep = lpszPathName;
        char* lpsz2 = lpszPathName;
        while (*(ushort*)lpsz2 != 0)
        {
            lpsz = CharNextW(lpsz2);
            ushort num = *(ushort*)lpsz2;
            if (num == 92 || num == 47 || num == 58)
            {
                lpszSep = lpsz;
            }
            lpsz2 = lpsz;
        }
        // The pointer difference is in bytes, so it is shifted right by one to count 2-byte
        // characters.
        return unchecked((uint)((int)((nint)lpszSep - (nint)lpszPathName) >> 1));
    }

    /// <summary>
    /// Compares the GUIDs as four 32-bit words instead of calling memcmp. Equal values give 1, and
    /// any differing word gives 0.
    /// </summary>
    internal static int InlineIsEqualGUID(_GUID* rguid1, _GUID* rguid2)
    {
        int result;
        if (*(int*)rguid1 == *(int*)rguid2 && *(int*)((nint)rguid1 + 4) == *(int*)((nint)rguid2 + 4) && *(int*)((nint)rguid1 + 8) == *(int*)((nint)rguid2 + 8) && *(int*)((nint)rguid1 + 12) == *(int*)((nint)rguid2 + 12))
        {
            result = 1;
        }
        else
        {
            result = 0;
        }
        return result;
    }

    /// <summary>
    /// Leaves the critical section only while the flag at +4 shows it is held, then clears the
    /// flag. A second call does nothing.
    /// </summary>
    internal static void abe(ATL.db* h)
    {
        if (*(byte*)((nint)h + 4) != 0)
        {
            LeaveCriticalSection((_RTL_CRITICAL_SECTION*)*(int*)h);
            *(sbyte*)((nint)h + 4) = 0;
        }
    }

    /// <summary>
    /// Enters the critical section whose pointer is at +0 and sets the flag that abe checks. It
    /// always returns 0.
    /// </summary>
    internal static int abf(ATL.db* h)
    {
        EnterCriticalSection((_RTL_CRITICAL_SECTION*)*(int*)h);
        *(sbyte*)((nint)h + 4) = 1;
        return 0;
    }

    /// <summary>
    /// Zeroes the 24 bytes from +12 to +35 of the module struct.
    /// </summary>
    internal static ATL._ATL_MODULE70* abi(ATL._ATL_MODULE70* h)
    {
        memset((void*)((nint)h + 12), 0, 24u);
        return h;
    }

    /// <summary>
    /// Returns 0 on success. If the exception filter matches the one code -1073741801, it returns
    /// the same code AtlThrow treats as out of memory. Any other exception propagates, and
    /// -2147467259 is only the starting value.
    /// </summary>
    internal static int abj(ATL.CComCriticalSection* h)
    {
        int result = -2147467259;
        try
        {
            InitializeCriticalSection((_RTL_CRITICAL_SECTION*)h);
            result = 0;
        }
        catch when (-1073741801 == Marshal.GetExceptionCode())
        {
            result = -2147024882;
        }
        return result;
    }

    /// <summary>
    /// Sets up the module header at h+4. abi zeroes h+16..h+39, the count at h+12 and the lock
    /// counter at h+8 are cleared, and nb is set to h before the critical section at h+16 is
    /// started.
    /// </summary>
    internal static ATL.CAtlModule* abk(ATL.CAtlModule* h)
    {
        ATL.CAtlModule* _this = (ATL.CAtlModule*)((nint)h + 4);
        _ = abi((ATL._ATL_MODULE70*)_this);
        *(int*)_this = 0;
        *(int*)((nint)h + 12) = 0;
        *(int*)((nint)h + 8) = 0;
        nb = h;
        *(int*)((nint)h + 40) = 0;
        // If the critical section cannot be started, my is set and h+4 stays 0. afp later checks
        // my and refuses to attach.
        if (abj((ATL.CComCriticalSection*)((nint)h + 16)) < 0)
        {
            my = true;
            return h;
        }
        *(int*)_this = 36;
        return h;
    }

    /// <summary>
    /// Runs abk on the same object and returns h.
    /// </summary>
    internal static ATL.cm* abl(ATL.cm* h)
    {
        _ = abk((ATL.CAtlModule*)h);
        return h;
    }

    /// <summary>
    /// Calls afn for cleanup of the object that abk set up.
    /// </summary>
    internal static void abm(ATL.cm* h)
    {
        afn((ATL.CAtlModule*)h);
    }

    /// <summary>
    /// Increments the lock count at +8 atomically and returns the new value. abq decrements it and
    /// abr reads it without locking.
    /// </summary>
    internal static int abp(ATL.CAtlModule* h)
    {
        return InterlockedIncrement((int*)((nint)h + 8));
    }

    /// <summary>
    /// Decrements the counter at +8 atomically and returns the new value.
    /// </summary>
    internal static int abq(ATL.CAtlModule* h)
    {
        return InterlockedDecrement((int*)((nint)h + 8));
    }

    /// <summary>
    /// Plain read of the counter at +8; it can change right after the read.
    /// </summary>
    internal static int abr(ATL.CAtlModule* h)
    {
        return *(int*)((nint)h + 8);
    }

    /// <summary>
    /// Both abu overloads ignore their arguments and return the fixed failure code -2147467259.
    /// </summary>
    internal static int abu(ATL.CComModule* h, uint nResID, int bRegister, ATL._ATL_REGMAP_ENTRY* pMapEntries)
    {
        return -2147467259;
    }

    internal static int abu(ATL.CComModule* h, sbyte* lpszRes, int bRegister, ATL._ATL_REGMAP_ENTRY* pMapEntries)
    {
        return -2147467259;
    }

    /// <summary>
    /// Forwards resource-ID registration to abx, treating the object as CAtlModule.
    /// </summary>
    internal static int aby(ATL.CComModule* h, uint nResID, int bRegister, ATL._ATL_REGMAP_ENTRY* pMapEntries)
    {
        return abx((ATL.CAtlModule*)h, nResID, bRegister, pMapEntries);
    }

    /// <summary>
    /// Zeroes the key array (+0), value array (+4) and count (+8), giving the empty state that act
    /// grows from.
    /// </summary>
    internal static ATL.CExpansionVector* abz(ATL.CExpansionVector* h)
    {
        *(int*)h = 0;
        *(int*)((nint)h + 4) = 0;
        *(int*)((nint)h + 8) = 0;
        return h;
    }

    /// <summary>
    /// Returns the fixed code -2147467263 and leaves r unset.
    /// </summary>
    internal static int acb(ATL.CRegObject* h, _GUID* p, void** r)
    {
        return -2147467263;
    }

    /// <summary>
    /// acc always returns 1 and acd always returns 0; neither changes any count.
    /// </summary>
    internal static uint acc(ATL.CRegObject* h)
    {
        return 1u;
    }

    internal static uint acd(ATL.CRegObject* h)
    {
        return 0u;
    }

    internal static void acf(ATL.cq* h)
    {
        aci(h);
    }

    /// <summary>
    /// Bounds-checked slot address in the key array at +0. An index below 0 or at or above the
    /// count at +8 raises a structured exception with a fixed code, so 0 is returned only if that
    /// call returns.
    /// </summary>
    internal static sbyte** ach(ATL.cq* h, int nIndex)
    {
        if (nIndex >= 0 && nIndex < *(int*)((nint)h + 8))
        {
            return (sbyte**)(nIndex * 4 + *(int*)h);
        }
        RaiseException(3221225612u, 1u, 0u, null);
        return (sbyte**)0;
    }

    /// <summary>
    /// Frees the key and value arrays when they are non-null, zeroes both pointers, and sets the
    /// count to 0. It can be called again on an empty vector.
    /// </summary>
    internal static void aci(ATL.cq* h)
    {
        uint num = unchecked((uint)(*(int*)h));
        if (num != 0)
        {
            free((void*)num);
            *(int*)h = 0;
        }
        uint num2 = unchecked((uint)(*(int*)((nint)h + 4)));
        if (num2 != 0)
        {
            free((void*)num2);
            *(int*)((nint)h + 4) = 0;
        }
        *(int*)((nint)h + 8) = 0;
    }

    /// <summary>
    /// Hands each stored key and value to aix, then empties the arrays with aci. With a count of 0
    /// only aci runs.
    /// </summary>
    internal static int acj(ATL.CExpansionVector* h)
    {
        int num = 0;
        if (0 < *(int*)((nint)h + 8))
        {
            do
            {
                aix((void*)*(int*)ach((ATL.cq*)h, num));
                aix((void*)*(int*)adi((ATL.cq*)h, num));
                num++;
            }
            while (num < *(int*)((nint)h + 8));
        }
        aci((ATL.cq*)h);
        return 0;
    }

    /// <summary>
    /// Clears the expansion vector that sits at +4 of the registry object.
    /// </summary>
    internal static int ack(ATL.CRegObject* h)
    {
        return acj((ATL.CExpansionVector*)((nint)h + 4));
    }

    /// <summary>
    /// Copies a wide string and doubles each apostrophe (39), always ending with a zero when
    /// destSizeInChars is above 0. For example, "it's" with room for 10 becomes "it''s".
    /// </summary>
    internal static void acm(char* lpDest, uint destSizeInChars, char* lp)
    {
        if (destSizeInChars != 0)
        {
            uint num = 0u;
            // num counts characters written, including the extra apostrophes. The copy stops one
            // short of destSizeInChars, leaving room for the terminator.
            if (0u < unchecked(destSizeInChars - 1u))
            {
                do
                {
                    ushort num2 = *(ushort*)lp;
                    if (num2 == 0)
                    {
                        break;
                    }
                    *(ushort*)lpDest = num2;
                    lpDest = unchecked((char*)((nint)lpDest + 2));
                    if (*(ushort*)lp == 39)
                    {
                        num++;
                        // The second apostrophe is written only when it still fits, so a copy that
                        // runs out of room can end with a single one.
                        if (num < unchecked((uint)(destSizeInChars - 1)))
                        {
                            *(short*)lpDest = 39;
                            lpDest = unchecked((char*)((nint)lpDest + 2));
                        }
                    }
                    lp = unchecked((char*)((nint)lp + 2));
                    num++;
                }
                while (num < unchecked(destSizeInChars - 1u));
            }
            *(ushort*)lpDest = 0;
        }
    }

    /// <summary>
    /// Copies length+1 characters, including the terminator. maxSize counts characters, so both
    /// sizes are turned into bytes; 5 characters of room becomes 10 bytes. It returns true only
    /// when memcpy_s reports 0.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    internal static bool ocscpy_s(char* dest, uint maxSize, char* src)
    {
        int length = lstrlenW(src);
        return 0 == memcpy_s(dest, maxSize << 1, src, unchecked(unchecked((uint)length) * 2u + 2u));
    }

    /// <summary>
    /// Releases the pointer at +0 through aix and clears the slot, so a second call passes null.
    /// </summary>
    internal static void acn(ATL.ct* h)
    {
        aix((void*)*(int*)h);
        *(int*)h = 0;
    }

    /// <summary>
    /// Length in wide characters, without the terminator.
    /// </summary>
    internal static int ocslen(char* x)
    {
        return lstrlenW(x);
    }

    /// <summary>
    /// Same release-and-clear pattern as acn.
    /// </summary>
    internal static void aco(ATL.cu* h)
    {
        aix((void*)*(int*)h);
        *(int*)h = 0;
    }

    /// <summary>
    /// Empty cleanup hooks. They run only if storing into a slot in acs throws before its flag is
    /// set.
    /// </summary>
    internal static void acq(void* h, sbyte** p)
    {
    }

    internal static void acr(void* h, char** p)
    {
    }

    /// <summary>
    /// Writes key and val into slot nIndex of both arrays without a bounds check. act grows the
    /// arrays first, so the slot exists.
    /// </summary>
    internal static void acs(ATL.cq* h, int nIndex, sbyte** key, char** val)
    {
        sbyte** ppszKey = (sbyte**)(nIndex * 4 + *(int*)h);
        bool inited = false;
        try
        {
            if (ppszKey == null)
            {
                inited = true;
            }
            else
            {
                *(int*)ppszKey = *(int*)key;
                inited = true;
            }
        }
        finally
        {
            if (!inited)
            {
                acq((void*)ppszKey, (sbyte**)(nIndex * 4 + *(int*)h));
            }
        }
        // The value array sits at +4, next to the key array at +0. Both use the same index, so a
        // key and its value share a position.
        ATL.cq.cs* ppszVal = (ATL.cq.cs*)(*(int*)((nint)h + 4) + nIndex * 4);
        bool inited_ = false;
        try
        {
            if (ppszVal == null)
            {
                inited_ = true;
            }
            else
            {
                *(int*)ppszVal = *(int*)val;
                inited_ = true;
            }
        }
        finally
        {
            if (!inited_)
            {
                acr((void*)ppszVal, (char**)(nIndex * 4 + *(int*)((nint)h + 4)));
            }
        }
    }

    /// <summary>
    /// Grows the key and value arrays by one slot each, fills the new slot and raises the count.
    /// For example, count 2 becomes 3 with the pair in slot 2. A failed reallocation returns 0 and
    /// leaves the count unchanged.
    /// </summary>
    internal static int act(ATL.cq* h, sbyte** key, char** val)
    {
        sbyte** ppszKey = (sbyte**)_recalloc((void*)*(int*)h, unchecked((uint)(*(int*)((nint)h + 8) + 1)), 4u);
        if (ppszKey == null)
        {
            return 0;
        }
        *(int*)h = (int)ppszKey;
        char** ppszVal = (char**)_recalloc((void*)*(int*)((nint)h + 4), unchecked((uint)(*(int*)((nint)h + 8) + 1)), 4u);
        if (ppszVal == null)
        {
            return 0;
        }
        *(int*)((nint)h + 4) = (int)ppszVal;
        acs(h, *(int*)((nint)h + 8), key, val);
        *(int*)((nint)h + 8) = *(int*)((nint)h + 8) + 1;
        return 1;
    }

    /// <summary>
    /// Frees the pointer held at +0.
    /// </summary>
    internal static void acx(ATL.cv* h)
    {
        free((void*)*(int*)h);
    }

    /// <summary>
    /// Frees only heap memory. When the pointer still refers to the storage at h+4 that adb used
    /// for small sizes, nothing is freed.
    /// </summary>
    internal static void acy(ATL.cv* h)
    {
        if (!(*(int*)h == (nint)h + 4))
        {
            acx(h);
        }
    }

    /// <summary>
    /// Turns GetLastError into an HRESULT-style value: a positive error keeps its low 16 bits with
    /// 0x80070000 added, so 5 gives 0x80070005. Zero, or a value already negative as an int, is
    /// returned unchanged.
    /// </summary>
    internal static int acz()
    {
        uint number = GetLastError();
        uint value;
        if ((int)number > 0)
        {
            value = number & 0xFFFFu | 0x80070000u;
        }
        else
        {
            value = number;
        }
        return unchecked((int)value);
    }

    /// <summary>
    /// Allocates nBytes on the heap or throws the out-of-memory code through AtlThrow, then stores
    /// the pointer at +0.
    /// </summary>
    internal static void ada(ATL.cv* h, uint nBytes)
    {
        sbyte* result = (sbyte*)malloc(nBytes);
        if (result == null)
        {
            AtlThrow(-2147024882);
        }
        *(int*)h = (int)result;
    }

    /// <summary>
    /// Requests up to 1,024 bytes use the storage starting at h+4, and larger ones go to malloc.
    /// acy uses that address to tell the two cases apart.
    /// </summary>
    internal static sbyte* adb(ATL.cv* h, uint nBytes)
    {
        if (nBytes > 1024u)
        {
            ada(h, nBytes);
        }
        else
        {
            *(int*)h = (int)((nint)h + 4);
        }
        return (sbyte*)(*(int*)h);
    }

    /// <summary>
    /// Converts the element count to bytes through aep, with element size 1, before choosing the
    /// buffer.
    /// </summary>
    internal static sbyte* adc(ATL.cv* h, uint nElements)
    {
        return adb(h, aep(nElements, 1u));
    }

    /// <summary>
    /// Starts a parse buffer with position 0 at +0, capacity at +4 and data at +8. A requested size
    /// below 100 is raised to 1000, so 50 becomes 1000 while 150 stays 150.
    /// </summary>
    internal static ATL.CRegParser.CParseBuffer* adf(ATL.CRegParser.CParseBuffer* h, int nInitial)
    {
        if (nInitial < 100)
        {
            nInitial = 1000;
        }
        *(int*)h = 0;
        *(int*)((nint)h + 4) = nInitial;
        sbyte* pBuf = (sbyte*)syritia(unchecked((uint)nInitial), 1u);
        *(int*)((nint)h + 8) = (int)pBuf;
        // A failed allocation leaves +8 null. Otherwise the buffer starts as an empty string.
        if (pBuf != null)
        {
            *pBuf = 0;
        }
        return h;
    }

    /// <summary>
    /// Releases the data at +8 with CoTaskMemFree, so the allocation used in adf must be compatible
    /// with that allocator.
    /// </summary>
    internal static void adg(ATL.CRegParser.CParseBuffer* h)
    {
        CoTaskMemFree((void*)*(int*)((nint)h + 8));
    }

    /// <summary>
    /// Multibyte-aware substring search through _mbsstr; the pointer types are only reinterpreted.
    /// </summary>
    internal static sbyte* _tcsstr(sbyte* _S, sbyte* _P)
    {
        return (sbyte*)_mbsstr((byte*)_S, (byte*)_P);
    }

    /// <summary>
    /// Same bounds check as ach, but for the value array at +4.
    /// </summary>
    internal static char** adi(ATL.cq* h, int nIndex)
    {
        if (nIndex >= 0 && nIndex < *(int*)((nint)h + 8))
        {
            return (char**)(nIndex * 4 + *(int*)((nint)h + 4));
        }
        RaiseException(3221225612u, 1u, 0u, null);
        return (char**)0;
    }

    /// <summary>
    /// Finds key with adh and returns the matching value, or null when adh reports -1.
    /// </summary>
    internal static char* adj(ATL.cq* h, sbyte** key)
    {
        int num = adh(h, key);
        if (num == -1)
        {
            return null;
        }
        return (char*)(*(int*)adi(h, num));
    }

    /// <summary>
    /// Multiplies in 64 bits and rejects products above 4,294,967,295. For example, 65,536 × 65,536
    /// returns the error code and leaves piResult untouched.
    /// </summary>
    internal static int adm(uint* piResult, uint iLeft, uint iRight)
    {
        ulong num = unchecked((ulong)iLeft) * unchecked((ulong)iRight);
        if (num > 4294967295u)
        {
            return unchecked((int)2147942487);
        }
        *(int*)piResult = (int)num;
        return 0;
    }

    /// <summary>
    /// memcpy_s followed by AfxCrtErrorCheck, so a copy that would not fit throws.
    /// </summary>
    internal static void ado(void* _S1, uint _S1max, void* _S2, uint _N)
    {
        _ = AfxCrtErrorCheck(memcpy_s(_S1, _S1max, _S2, _N));
    }

    /// <summary>
    /// Measures the current character with CharNextA (1 byte, or 2 for a double-byte character) and
    /// appends exactly those bytes through adp.
    /// </summary>
    internal static int adq(ATL.CRegParser.CParseBuffer* h, sbyte* pch)
    {
        int nChars = (int)unchecked((nint)CharNextA(pch) - (nint)pch);
        return adp(h, pch, nChars);
    }

    /// <summary>
    /// Multibyte-aware search for the first ch. It returns null for null input or when ch does not
    /// occur, never a pointer to the terminator.
    /// </summary>
    internal static sbyte* adt(sbyte* lpsz, sbyte ch)
    {
        if (lpsz == null)
        {
            return null;
        }
        sbyte* result = null;
        sbyte r = *lpsz;
        if (unchecked((uint)r) != 0u)
        {
            do
            {
                if (r == ch)
                {
                    result = lpsz;
                    break;
                }
                lpsz = CharNextA(lpsz);
                r = *lpsz;
            }
            while (unchecked((uint)r) != 0u);
        }
        return result;
    }

    /// <summary>
    /// A null string returns 13 with no registry call. Otherwise the size passed is lstrlenA+1, so
    /// the terminating zero is stored too; "abc" is written as 4 bytes.
    /// </summary>
    internal static int adw(ATL.CRegKey* h, sbyte* pszValueName, sbyte* pszValue, uint dwType)
    {
        if (pszValue == null)
        {
            return 13;
        }
        return RegSetValueExA((HKEY__*)*(int*)h, pszValueName, 0u, dwType, (byte*)pszValue, unchecked((uint)(lstrlenA(pszValue) + 1)));
    }

    /// <summary>
    /// Frees the pointer held at +0.
    /// </summary>
    internal static void adx(ATL.cw* h)
    {
        free((void*)*(int*)h);
    }

    /// <summary>
    /// Frees only when the pointer is not the inline storage at h+4 that aea uses.
    /// </summary>
    internal static void ady(ATL.cw* h)
    {
        if (!(*(int*)h == (nint)h + 4))
        {
            adx(h);
        }
    }

    /// <summary>
    /// Heap allocation with an out-of-memory throw, as in ada.
    /// </summary>
    internal static void adz(ATL.cw* h, uint nBytes)
    {
        sbyte* result = (sbyte*)malloc(nBytes);
        if (result == null)
        {
            AtlThrow(-2147024882);
        }
        *(int*)h = (int)result;
    }

    /// <summary>
    /// Same as adb, but with a threshold of 256 bytes for the storage at h+4.
    /// </summary>
    internal static sbyte* aea(ATL.cw* h, uint nBytes)
    {
        if (nBytes > 256u)
        {
            adz(h, nBytes);
        }
        else
        {
            *(int*)h = (int)((nint)h + 4);
        }
        return (sbyte*)(*(int*)h);
    }

    /// <summary>
    /// Byte count through aep, then aea.
    /// </summary>
    internal static sbyte* aeb(ATL.cw* h, uint nElements)
    {
        return aea(h, aep(nElements, 1u));
    }

    /// <summary>
    /// Stores a list of zero-terminated strings that ends with an empty string, with the size
    /// covering every terminator. For "a\0bc\0\0" the lengths 2, 3 and 1 give 6 bytes.
    /// </summary>
    internal static int aec(ATL.CRegKey* h, sbyte* pszValueName, sbyte* pszValue)
    {
        if (pszValue == null)
        {
            return 13;
        }
        uint num;
        uint num2 = 0u;
        sbyte* num3 = pszValue;
        // The loop stops when it meets a string whose length plus terminator is 1, meaning the
        // empty string that ends the list.
        do
        {
            num = unchecked((uint)(lstrlenA(num3) + 1));
            num3 = unchecked((sbyte*)((int)num + (nint)num3));
            num2 = unchecked(num + num2);
        }
        while (num != 1u);
        return RegSetValueExA((HKEY__*)*(int*)h, pszValueName, 0u, 7u, (byte*)pszValue, num2);
    }

    /// <summary>
    /// Signed multiply check: the 64-bit product is shifted by 2^31 and accepted only when it then
    /// lies within 0..2^32-1. For example, 46,341 × 46,341 = 2,147,488,281 is rejected.
    /// </summary>
    internal static int aee(int* piResult, int iLeft, int iRight)
    {
        long num = unchecked((long)iLeft) * unchecked((long)iRight);
        if (unchecked((ulong)(num + 2147483648L)) <= 4294967295L)
        {
            *(int*)piResult = unchecked((int)num);
            return 0;
        }
        return unchecked((int)2147942487);
    }

    /// <summary>
    /// Unsigned add check done without overflowing. For example, 4,294,967,290 + 10 fails because
    /// only 5 remains below the maximum.
    /// </summary>
    internal static int aeg(uint* ptResult, uint tLeft, uint tRight)
    {
        if (4294967295u - tLeft < tRight)
        {
            return unchecked((int)2147942487);
        }
        *(int*)ptResult = unchecked((int)(tLeft + unchecked(tRight)));
        return 0;
    }

    /// <summary>
    /// Same check as aeg, but overflow throws through AtlThrow with a code that is not the memory
    /// code, so it ends up as an OLE exception.
    /// </summary>
    internal static uint aeh(uint tLeft, uint tRight)
    {
        uint result = 0u;
        if (4294967295u - tLeft >= tRight)
        {
            result = unchecked(tLeft + unchecked(tRight));
        }
        else
        {
            AtlThrow(-2147024809);
        }
        return result;
    }

    /// <summary>
    /// Allocates the request plus an 8-byte header, with overflow throwing through aeh. The new
    /// node goes at the head of the list at h, and the returned pointer skips the header. A request
    /// of 100 bytes allocates 108.
    /// </summary>
    internal static void* aei(ATL._ATL_SAFE_ALLOCA_IMPL.cp* h, uint nRequestedSize)
    {
        uint nTotalSize = aeh(nRequestedSize, 8u);
        ATL._ATL_SAFE_ALLOCA_IMPL.cp.CAtlSafeAllocBufferNode* pNode = (ATL._ATL_SAFE_ALLOCA_IMPL.cp.CAtlSafeAllocBufferNode*)malloc(nTotalSize);
        if (pNode == null)
        {
            // A null from malloc returns null without changing the list.
            return null;
        }
        *(int*)pNode = *(int*)h;
        *(int*)h = (int)pNode;
        return (void*)((nint)pNode + 8);
    }

    /// <summary>
    /// Frees the pointer held at +0.
    /// </summary>
    internal static void aek(ATL.cy* h)
    {
        free((void*)*(int*)h);
    }

    /// <summary>
    /// Frees only when the pointer is not the inline storage at h+4.
    /// </summary>
    internal static void ael(ATL.cy* h)
    {
        if (!(*(int*)h == (nint)h + 4))
        {
            aek(h);
        }
    }

    /// <summary>
    /// Heap allocation with an out-of-memory throw, storing the result at +0.
    /// </summary>
    internal static void aem(ATL.cy* h, uint nBytes)
    {
        byte* result = (byte*)malloc(nBytes);
        if (result == null)
        {
            AtlThrow(-2147024882);
        }
        *(int*)h = (int)result;
    }

    /// <summary>
    /// Byte buffer with a 256-byte threshold for the storage at h+4, matching aea.
    /// </summary>
    internal static byte* aen(ATL.cy* h, uint nBytes)
    {
        if (nBytes > 256u)
        {
            aem(h, nBytes);
        }
        else
        {
            *(int*)h = (int)((nint)h + 4);
        }
        return (byte*)(*(int*)h);
    }

    /// <summary>
    /// Same 64-bit overflow check as adm.
    /// </summary>
    internal static int aeo(uint* piResult, uint iLeft, uint iRight)
    {
        ulong num = unchecked((ulong)iLeft) * unchecked((ulong)iRight);
        if (num > 4294967295u)
        {
            return unchecked((int)2147942487);
        }
        *(int*)piResult = (int)num;
        return 0;
    }

    internal static byte* aeq(ATL.cy* h, uint nElements)
    {
        return aen(h, aep(nElements, 1u));
    }

    /// <summary>
    /// Converts a hex digit to its value: '0'..'9' give 0..9, and 'A'..'F' or 'a'..'f' give 10..15.
    /// Any other character gives 0, so 'C' (67) gives 12.
    /// </summary>
    internal static byte aer(sbyte ch)
    {
        if (ch >= 48 && ch <= 57)
        {
            return unchecked((byte)(ch - 48));
        }
        if (ch > 64 && ch <= 70)
        {
            return unchecked((byte)(ch - 55));
        }
        if (ch > 96 && ch <= 102)
        {
            return unchecked((byte)(ch - 87));
        }
        return 0;
    }

    /// <summary>
    /// 0 and 80 return the code unchanged. 12 throws a memory exception. 22 and 34, and every other
    /// value, throw an invalid-argument exception first.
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
                AfxThrowInvalidArgException();
                AfxThrowMemoryException();
                return error;
            default:
                AfxThrowInvalidArgException();
                AfxThrowInvalidArgException();
                AfxThrowMemoryException();
                return error;
        }
    }

    /// <summary>
    /// _mbsnbcpy_s followed by AfxCrtErrorCheck.
    /// </summary>
    internal static int aet(sbyte* _Dest, uint _SizeInChars, sbyte* _Source, uint _Count)
    {
        return AfxCrtErrorCheck(_mbsnbcpy_s((byte*)_Dest, _SizeInChars, (byte*)_Source, _Count));
    }

    /// <summary>
    /// Closes the key at +0 if one is open and zeroes that slot. It always clears +4, and returns
    /// RegCloseKey's result or 0 when no key was open.
    /// </summary>
    internal static int aez(ATL.CRegKey* h)
    {
        int result = 0;
        uint hKey = unchecked((uint)(*(int*)h));
        if (hKey != 0)
        {
            result = RegCloseKey((HKEY__*)hKey);
            *(int*)h = 0;
        }
        *(int*)((nint)h + 4) = 0;
        return result;
    }

    /// <summary>
    /// Closes through aez and ignores the result.
    /// </summary>
    internal static void afa(ATL.CRegKey* h)
    {
        _ = aez(h);
    }

    /// <summary>
    /// Same mapping as acz, applied to a given code instead of GetLastError.
    /// </summary>
    internal static int afc(uint nError)
    {
        uint value;
        if ((int)nError <= 0)
        {
            value = nError;
        }
        else
        {
            value = nError & 0xFFFFu | 0x80070000u;
        }
        return unchecked((int)value);
    }

    /// <summary>
    /// Returns 1 for tab (9), line feed (10), carriage return (13) and space (32). The range check
    /// excludes 11 and 12.
    /// </summary>
    internal static int afg(ATL.CRegParser* h, sbyte ch)
    {
        int num = ch;
        if (num >= 9)
        {
            if (num <= 10 || num == 13 || num == 32)
            {
                return 1;
            }
        }
        return 0;
    }

    /// <summary>
    /// Forwards resource-name registration to abx.
    /// </summary>
    internal static int aby(ATL.CComModule* h, sbyte* lpszRes, int bRegister, ATL._ATL_REGMAP_ENTRY* pMapEntries)
    {
        return abx((ATL.CAtlModule*)h, lpszRes, bRegister, pMapEntries);
    }

    /// <summary>
    /// For reason 1, it refuses with 0 when my was set by a failed abk, and runs afo and returns 0
    /// when afl fails. Otherwise it returns 1. Reason 0 runs afo, and any other reason just returns
    /// 1.
    /// </summary>
    internal static int afp(ATL.CComModule* h, HINSTANCE__* hInstance, uint dwReason, void* __unnamed002, ATL._ATL_OBJMAP_ENTRY30* pObjMap, _GUID* pLibID)
    {
        if (dwReason == 1)
        {
            if (my)
            {
                return 0;
            }
            if (afl(h, pObjMap, hInstance, pLibID) < 0)
            {
                afo(h);
                return 0;
            }
            return 1;
        }
        if (dwReason == 0)
        {
            afo(h);
        }
        return 1;
    }

    /// <summary>
    /// Stores whether this module is a DLL at +0 and the instance handle at +4. Only for a DLL is
    /// InternalDllMain called with reason 1; afs later sends reason 0 with the stored handle.
    /// </summary>
    internal static PostDllMain* afr(PostDllMain* h)
    {
        *(int*)h = 0;
        *(int*)h = AfxIsModuleDll();
        HINSTANCE__* h2 = AfxGetInstanceHandleHelper();
        *(int*)((nint)h + 4) = (int)h2;
        if (*(int*)h != 0)
        {
            _ = InternalDllMain(h2, 1u, null);
        }
        return h;
    }

    /// <summary>
    /// Sends the detach reason only when afr recorded a DLL, using the handle afr saved.
    /// </summary>
    internal static void afs(PostDllMain* h)
    {
        if (*(int*)h != 0)
        {
            _ = InternalDllMain((HINSTANCE__*)*(int*)((nint)h + 4), 0u, null);
        }
    }

    /// <summary>
    /// Calls RawDllMain with a null instance and reason 1, then returns h unchanged.
    /// </summary>
    internal static PostRawDllMain* afv(PostRawDllMain* h)
    {
        _ = RawDllMain(null, 1u, null);
        return h;
    }

    /// <summary>
    /// Sends reason 1 now and registers afx, so the matching reason 0 is sent when the exit list
    /// runs.
    /// </summary>
    internal static void afw()
    {
        _ = RawDllMain(null, 1u, null);
        _atexit_m(&afx);
    }

    internal static void afx()
    {
        _ = RawDllMain(null, 0u, null);
    }

    /// <summary>
    /// Returns false only when __native_vcclrit_reason is still uint.MaxValue and
    /// __native_dllmain_reason is exactly 0 or 1. A dllmain reason of uint.MaxValue, or any other
    /// combination, returns true.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    internal static bool afy()
    {
        if (__native_dllmain_reason == uint.MaxValue)
        {
            return true;
        }
        if (__native_vcclrit_reason != uint.MaxValue)
        {
            return true;
        }
        return __native_dllmain_reason != 1u && __native_dllmain_reason != 0u;
    }

    /// <summary>
    /// Ignores cookie and returns 0. GC.KeepAlive here only receives a boxed constant.
    /// </summary>
    internal static int afz(void* cookie)
    {
        GC.KeepAlive(2147483647);
        return 0;
    }

    /// <summary>
    /// True when aga holds and sg is clear, or when agb holds, si is clear and the native startup
    /// state is 0.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    internal static bool agc()
    {
        if (aga() && !sg || agb() && !si && (int)__native_startup_state == 0)
        {
            return true;
        }
        return false;
    }

    /// <summary>
    /// age through agk each reset one fixed-address static to zero.
    /// </summary>
    internal static void age()
    {
        ry = 0;
    }

    internal static void agf()
    {
        ro = 0;
    }

    internal static void agg()
    {
        rt = false;
    }

    internal static void agh()
    {
        sb = (State)0;
    }

    internal static void agi()
    {
        rw = (State)0;
    }

    internal static void agj()
    {
        se = (State)0;
    }

    internal static void agk()
    {
        rr = (State)0;
    }

    /// <summary>
    /// Stores the failure message first, so any error raised during agd is reported with the text
    /// for this step.
    /// </summary>
    internal static void agm(LanguageSupport* h)
    {
        _ = ahc((dy*)h, "The C++ module failed to load while attempting to initialize the default appdomain.\n");
        agd();
    }

    /// <summary>
    /// The message is set before alm registers agv, so a failure in registration reports that step.
    /// </summary>
    [DebuggerStepThrough]
    internal static void agq(LanguageSupport* h)
    {
        _ = ahc((dy*)h, "The C++ module failed to load during registration for the unload events.\n");
        alm(agv);
    }

    /// <summary>
    /// Runs the app-domain exit callback.
    /// </summary>
    internal static void ags()
    {
        _app_exit_callback();
    }

    /// <summary>
    /// Runs the exit callback and clears sg. Only when sm is set does it call _cexit, reset the
    /// native startup state to 0 and clear sm. It then clears si and returns 0.
    /// </summary>
    internal static int agt(void* cookie)
    {
        _exit_callback();
        sg = false;
        if (sm)
        {
            _cexit();
            __native_startup_state = (__enative_startup_state)0;
            sm = false;
        }
        si = false;
        return 0;
    }

    /// <summary>
    /// Exit-event handler that does its work at most once. It needs ry nonzero and must be first to
    /// swap ro from 0 to 1. The caller that brings sj to 0 also runs agu, after the app exit
    /// callback.
    /// </summary>
    [ReliabilityContract(Consistency.WillNotCorruptState, Cer.Success)]
    [PrePrepareMethod]
    internal static void agv(object source, EventArgs arguments)
    {
        if (ry != 0 && Interlocked.Exchange(ref ro, 1) == 0)
        {
            bool flag = Interlocked.Decrement(ref sj) == 0;
            _app_exit_callback();
            if (flag)
            {
                agu();
            }
        }
    }

    /// <summary>
    /// Undoes the count that agx added after a failure. If this cleanup throws, all receives the
    /// original exception with the new one, or null for a non-CLR exception.
    /// </summary>
    [DebuggerStepThrough]
    [ReliabilityContract(Consistency.WillNotCorruptState, Cer.Success)]
    internal static void agw(LanguageSupport* h, Exception innerException)
    {
        try
        {
            bool flag = Interlocked.Decrement(ref sj) == 0;
            ags();
            if (flag)
            {
                agu();
            }
        }
        catch (Exception ex)
        {
            all(innerException, ex);
        }
        catch
        {
            all(innerException, null);
        }
    }

    /// <summary>
    /// Sets each step's message before the step runs, so the catch blocks below report the failing
    /// step through ahd.
    /// </summary>
    [ReliabilityContract(Consistency.WillNotCorruptState, Cer.Success)]
    [DebuggerStepThrough]
    internal static void agx(LanguageSupport* h)
    {
        bool inited = false;
        RuntimeHelpers.PrepareConstrainedRegions();
        try
        {
            _ = ahc((dy*)h, "The C++ module failed to load.\n");
            // The increment sits in a finally block inside a constrained region. A thread abort
            // cannot separate it from setting inited, so the catch blocks know whether to undo it.
            RuntimeHelpers.PrepareConstrainedRegions();
            try
            {
            }
            finally
            {
                _ = Interlocked.Increment(ref sj);
                inited = true;
            }
            // agr runs only after sj is counted.
            agr(h);
        }
        catch (Exception ex)
        {
            // agw runs only when sj was incremented; then alj reports the latest message with the
            // exception.
            if (inited)
            {
                agw(h, ex);
            }
            alj(ahd((dy*)h), ex);
        }
        catch
        {
            if (inited)
            {
                agw(h, null);
            }
            alj(ahd((dy*)h), null);
        }
    }

    /// <summary>
    /// Allocates the message handle that ahc and ahd use later.
    /// </summary>
    internal static LanguageSupport* agy(LanguageSupport* h)
    {
        _ = aha((dy*)h);
        return h;
    }

    /// <summary>
    /// Frees the message handle.
    /// </summary>
    internal static void agz(LanguageSupport* h)
    {
        ahb((dy*)h);
    }

    /// <summary>
    /// Stores a new GCHandle with no target as a 32-bit int at h.
    /// </summary>
    [DebuggerStepThrough]
    internal static dy* aha(dy* h)
    {
        IntPtr value = (nint)GCHandle.Alloc(null);
        *(int*)h = (int)value.ToPointer();
        return h;
    }

    /// <summary>
    /// Frees the handle at h and zeroes the slot.
    /// </summary>
    [DebuggerStepThrough]
    internal static void ahb(dy* h)
    {
        nint value = new IntPtr(*(int*)h);
        GCHandle gCHandle = (GCHandle)value;
        gCHandle.Free();
        *(int*)h = 0;
    }

    /// <summary>
    /// Replaces the handle's target with t and keeps the same handle. Each call overwrites the
    /// previous message.
    /// </summary>
    [DebuggerStepThrough]
    internal static dy* ahc(dy* h, string t)
    {
        nint value = new IntPtr(*(int*)h);
        GCHandle gCHandle = (GCHandle)value;
        gCHandle.Target = t;
        return h;
    }

    /// <summary>
    /// Returns the current message; it is null if ahc was never called.
    /// </summary>
    internal static string ahd(dy* h)
    {
        nint value = new IntPtr(*(int*)h);
        GCHandle gCHandle = (GCHandle)value;
        return (string)gCHandle.Target;
    }

    /// <summary>
    /// When sv holds a value, it rebuilds a GCHandle from it and returns the GCHandle boxed as a
    /// ValueType. Otherwise it returns null.
    /// </summary>
    [DebuggerStepThrough]
    internal static ValueType ahf()
    {
        if (sv != null)
        {
            nint value = new IntPtr(sv);
            return (ValueType)GCHandle.FromIntPtr(value);
        }
        return null;
    }

    /// <summary>
    /// True exactly when ahh returns a non-null object.
    /// </summary>
    [DebuggerStepThrough]
    [return: MarshalAs(UnmanagedType.U1)]
    internal static bool ahj()
    {
        return 0 != (ahh() != null ? 1 : 0);
    }

    /// <summary>
    /// Creates and registers a new object through ahg only when ahj reports none, restarting the
    /// count at 0. Every call then adds one use, and aho removes one.
    /// </summary>
    [DebuggerStepThrough]
    internal static void ahk()
    {
        if (!ahj())
        {
            object value = new object();
            sv = null;
            ahg(value);
            sw = 0;
        }
        sw = unchecked(sw + 1);
    }

    /// <summary>
    /// Locks the object from ahh only when it exists and returns whether it did, so callers call
    /// ahm only after a true result.
    /// </summary>
    [DebuggerStepThrough]
    [return: MarshalAs(UnmanagedType.U1)]
    internal static bool ahl()
    {
        bool result = false;
        if (ahj())
        {
            Monitor.Enter(ahh());
            result = true;
        }
        return result;
    }

    /// <summary>
    /// Releases the same object's monitor and reports whether it did. It must match a successful
    /// ahl on the same thread.
    /// </summary>
    [DebuggerStepThrough]
    [return: MarshalAs(UnmanagedType.U1)]
    internal static bool ahm()
    {
        bool result = false;
        if (ahj())
        {
            Monitor.Exit(ahh());
            result = true;
        }
        return result;
    }

    /// <summary>
    /// Adds a use through ahk, then reports whether the object now exists.
    /// </summary>
    [DebuggerStepThrough]
    [return: MarshalAs(UnmanagedType.U1)]
    internal static bool ahn()
    {
        ahk();
        return ahj();
    }

    /// <summary>
    /// Removes one use; the call that reaches 0 runs ahi. Extra calls push sw below 0 and never
    /// reach ahi again.
    /// </summary>
    [DebuggerStepThrough]
    internal static void aho()
    {
        sw = unchecked(sw - 1);
        if (sw == 0)
        {
            ahi();
        }
    }

    /// <summary>
    /// Allocates 128 bytes, 32 slots of 4-byte function pointers, and stores the encoded start in
    /// both st and su, so begin equals end and the list is empty. ss records the capacity of 32. It
    /// returns 1 only when ahn succeeds.
    /// </summary>
    [DebuggerStepThrough]
    internal static int _initatexit_m()
    {
        bool flag = true;
        int result = 0;
        if (ahn() == flag)
        {
            IntPtr intPtr = global::System.Runtime.InteropServices.Marshal.AllocHGlobal(128);
            st = (delegate*<void>*)_encode_pointer(intPtr.ToPointer());
            su = st;
            ss = 32u;
            result = 1;
        }
        return result;
    }

    /// <summary>
    /// Same setup for the app-domain list fields declared at the top. It returns 1 even when ahn
    /// fails and nothing is allocated.
    /// </summary>
    [DebuggerStepThrough]
    internal static int _initatexit_app_domain()
    {
        bool flag = true;
        if (ahn() == flag)
        {
            IntPtr intPtr = global::System.Runtime.InteropServices.Marshal.AllocHGlobal(128);
            __onexitbegin_app_domain = (delegate*<void>*)_encode_pointer(intPtr.ToPointer());
            __onexitend_app_domain = __onexitbegin_app_domain;
            __exit_list_size_app_domain = 32u;
        }
        return 1;
    }

    /// <summary>
    /// Module handle of ThisModule, used to resolve method tokens in ahq.
    /// </summary>
    [DebuggerStepThrough]
    internal static ModuleHandle ahp()
    {
        return typeof(ThisModule).Module.ModuleHandle;
    }

    /// <summary>
    /// Treats the given value as a 32-bit metadata token, resolves it to a method in this module
    /// and returns that method's native entry point.
    /// </summary>
    [DebuggerStepThrough]
    internal static delegate*<void*> ahq(delegate*<void*> methodToken)
    {
        IntPtr functionPointer = ahp().ResolveMethodHandle((int)methodToken).GetFunctionPointer();
        return (delegate*<void*>)functionPointer.ToPointer();
    }
}
