// Native functions of this C++/CLI part that no file declares; they run only inside the Windows host.
using System.Runtime.InteropServices;

internal unsafe partial class Module1
{
    /// <summary>
    /// A static uint, so it reads 0 until something assigns it.
    /// </summary>
    internal static uint __native_dllmain_reason;

    /// <summary>
    /// Starts at __uninitialized, the only member of its enum, since that member is 0 and static
    /// fields start zeroed.
    /// </summary>
    internal static global::__enative_startup_state __native_startup_state;

    internal static uint __native_vcclrit_reason;

    internal static global::ATL.CAtlModule* tl;

    internal static bool tn;

    internal static bool vv;

    internal static bool vx;

    internal static int vy;

    internal static bool wb;

    internal static uint wf;

    internal static delegate*<void>* wg;

    internal static delegate*<void>* wh;

    /// <summary>
    /// Each import below uses its method name as the export name in SignalInfo.dll, with the
    /// default Winapi calling convention and Ansi char set. The library is loaded at the first
    /// call, not when the type loads. So a missing library or export only shows up then, as
    /// DllNotFoundException or EntryPointNotFoundException.
    /// </summary>
    [DllImport("SignalInfo.dll")]
    internal static extern void _app_exit_callback();

    /// <summary>
    /// The parameter is an unmanaged-safe function pointer (delegate*&lt;void&gt;), so only a raw
    /// address crosses the call, with no delegate marshaling and nothing that keeps a target alive.
    /// </summary>
    [DllImport("SignalInfo.dll")]
    internal static extern void _atexit_m(delegate*<void> a0);

    [DllImport("SignalInfo.dll")]
    internal static extern void _exit_callback();

    [DllImport("SignalInfo.dll")]
    internal static extern void aaa();

    /// <summary>
    /// The native types in these signatures are empty structs of size 1, so these parameters carry
    /// only addresses; managed code has no fields to read or fill through them.
    /// </summary>
    [DllImport("SignalInfo.dll")]
    internal static extern void aay(global::std.StringTree.const_iterator* a0);

    [DllImport("SignalInfo.dll")]
    internal static extern void abf(global::ATL.NativeHandle* a0, uint a1, global::ATL.NativeHandle* a2, global::std.NativeCopyHelperA* a3);

    [DllImport("SignalInfo.dll")]
    internal static extern global::ATL.NativeHandle* abg(uint a0, uint a1);

    [DllImport("SignalInfo.dll")]
    internal static extern void* abk(uint a0, uint a1);

    [DllImport("SignalInfo.dll")]
    internal static extern void abr(global::PrintItemArray* a0, int a1, global::SI_PRINT_ITEM a2);

    [DllImport("SignalInfo.dll")]
    internal static extern global::ATL.NativeHandle* aby(global::ATL.NativeHandle* a0, global::ATL.NativeHandle* a1, global::ATL.NativeHandle* a2, global::std.NativeCopyHelperA* a3);

    [DllImport("SignalInfo.dll")]
    internal static extern nint acq(global::std._Iterator_base_aux* a0);

    [DllImport("SignalInfo.dll")]
    internal static extern int adb(global::CDC* a0, global::ATL.NativeHandle* a1, global::tagRECT* a2, uint a3);

    [DllImport("SignalInfo.dll")]
    internal static extern void adx(global::ATL.cw* a0);

    [DllImport("SignalInfo.dll")]
    internal static extern global::std.StringTreeNodes._Node* aes(global::std.StringTree* a0, global::ATL.NativeHandle* a1);

    [DllImport("SignalInfo.dll")]
    internal static extern void aex();

    [DllImport("SignalInfo.dll")]
    internal static extern void afe(global::std.StringTree.const_iterator* a0);

    [DllImport("SignalInfo.dll")]
    internal static extern CSIParameter** afn(uint a0, uint a1);

    [DllImport("SignalInfo.dll")]
    internal static extern global::CSIParameter** afs(global::CSIParameter** a0, global::CSIParameter** a1, global::CSIParameter** a2, global::std.NativeCopyHelperB* a3);

    [DllImport("SignalInfo.dll")]
    internal static extern void agu(global::ATL.VarManPtrBase* a0);

    [DllImport("SignalInfo.dll")]
    internal static extern void agw(global::ATL.NativeSlot* a0, global::ATL.NativeSlot* a1);

    [DllImport("SignalInfo.dll")]
    internal static extern void agx(global::ATL.dq* a0);

    [DllImport("SignalInfo.dll")]
    internal static extern void agy(global::ATL.dq* a0, int a1);

    [DllImport("SignalInfo.dll")]
    internal static extern uint ahh(uint a0, uint a1);

    [DllImport("SignalInfo.dll")]
    internal static extern global::CSIData* ahs(global::CSIData* a0);

    [DllImport("SignalInfo.dll")]
    internal static extern int ahy(global::CSIData* a0);

    [DllImport("SignalInfo.dll")]
    internal static extern int aic(global::CSIData* a0);

    /// <summary>
    /// char** points to 16-bit UTF-16 characters, unlike the 8-bit sbyte* parameter. Both are
    /// pointer types and are passed through unmarshaled, so the caller keeps ownership of the
    /// memory behind them, as updateChanges does when it frees its Marshal.StringToHGlobalAnsi
    /// buffers after the call.
    /// </summary>
    [DllImport("SignalInfo.dll")]
    internal static extern int aih(global::CSIData* a0, sbyte* a1, char** a2);

    [DllImport("SignalInfo.dll")]
    internal static extern global::CSIParameter* aik(global::CSIData* a0, sbyte* a1);

    [DllImport("SignalInfo.dll")]
    internal static extern void aio(global::ATL.eb* a0);

    [DllImport("SignalInfo.dll")]
    internal static extern void aip(global::ATL.ec* a0);

    [DllImport("SignalInfo.dll")]
    internal static extern void aiq(global::ATL.ed* a0);

    /// <summary>
    /// A bool return is marshaled by default as a 4-byte Win32 BOOL, so any nonzero value from the
    /// native side reads as true; the same holds for the parameterless bool imports below.
    /// </summary>
    [DllImport("SignalInfo.dll")]
    internal static extern bool aka(global::CSIParameter* a0, sbyte* a1);

    [DllImport("SignalInfo.dll")]
    internal static extern void akc(global::ATL.eh* a0);

    [DllImport("SignalInfo.dll")]
    internal static extern AFX_MSGMAP* akl();

    [DllImport("SignalInfo.dll")]
    internal static extern int ale(void* a0, global::_GUID* a1, void** a2);

    [DllImport("SignalInfo.dll")]
    internal static extern int alm(void* a0, global::_GUID* a1, void** a2);

    [DllImport("SignalInfo.dll")]
    internal static extern void anw(global::ATL.fg* a0);

    [DllImport("SignalInfo.dll")]
    internal static extern void aol(global::ATL.CAtlModule* a0);

    [DllImport("SignalInfo.dll")]
    internal static extern int apa(global::ATL.CAtlModule* a0, sbyte* a1, int a2, global::ATL._ATL_REGMAP_ENTRY* a3);

    [DllImport("SignalInfo.dll")]
    internal static extern void ape(global::ATL.co* a0);

    [DllImport("SignalInfo.dll")]
    internal static extern int apg(global::ATL.CAtlModule* a0, ushort a1, int a2, global::ATL._ATL_REGMAP_ENTRY* a3);

    [DllImport("SignalInfo.dll")]
    internal static extern bool apw();

    [DllImport("SignalInfo.dll")]
    internal static extern bool apx();

    [DllImport("SignalInfo.dll")]
    internal static extern void apz();

    [DllImport("SignalInfo.dll")]
    internal static extern void aqn(global::b.LanguageSupport* a0);

    [DllImport("SignalInfo.dll")]
    internal static extern void aqq();

    /// <summary>
    /// An object parameter is marshaled by default as a COM VARIANT, so the managed value is
    /// converted on each call instead of being passed as a managed reference.
    /// </summary>
    [DllImport("SignalInfo.dll")]
    internal static extern void arc(object a0);

    [DllImport("SignalInfo.dll")]
    internal static extern int ard();

    [DllImport("SignalInfo.dll")]
    internal static extern void are();

    [DllImport("SignalInfo.dll")]
    internal static extern void asd(global::ATL.NativeHandle* a0, global::ATL.NativeHandle* a1);

    [DllImport("SignalInfo.dll")]
    internal static extern void ata(global::ATL.NativeHandle* a0);

    [DllImport("SignalInfo.dll")]
    internal static extern void syritia(global::ATL.ch* a0);

    [DllImport("SignalInfo.dll")]
    internal static extern void xc();

    [DllImport("SignalInfo.dll")]
    internal static extern void yu(global::std.StringTree* a0);

    [DllImport("SignalInfo.dll")]
    internal static extern void yw(global::ATL.al* a0);
}
