// Native functions of this C++/CLI part that no file declares; they run only inside the Windows host.
using System.Runtime.InteropServices;

internal unsafe partial class Module1
{
    /// <summary>
    /// Static fields start at zero, false or null and are shared by all threads; nothing in this
    /// class locks them.
    /// </summary>
    internal static uint __native_dllmain_reason;

    /// <summary>
    /// Its enum type declares no members, so this field starts at 0, and any other value can only
    /// be stored through an explicit cast.
    /// </summary>
    internal static global::__enative_startup_state __native_startup_state;

    internal static uint __native_vcclrit_reason;

    internal static bool my;

    internal static ATL.CAtlModule* nb;

    internal static bool sg;

    internal static bool si;

    internal static int sj;

    internal static bool sm;

    internal static uint ss;

    internal static delegate*<void>* st;

    internal static delegate*<void>* su;

    /// <summary>
    /// No EntryPoint is given, so the runtime looks up each method's own name as the export. The
    /// library is loaded on the first call to any of these imports, and a missing export raises
    /// EntryPointNotFoundException only when that method is first called.
    /// </summary>
    [DllImport("025_part.dll")]
    internal static extern void _app_exit_callback();

    /// <summary>
    /// The parameter is a managed function pointer type, delegate*&lt;void&gt;, since no unmanaged
    /// calling convention is written.
    /// </summary>
    [DllImport("025_part.dll")]
    internal static extern void _atexit_m(delegate*<void> a0);

    [DllImport("025_part.dll")]
    internal static extern void _exit_callback();

    [DllImport("025_part.dll")]
    internal static extern AFX_MSGMAP* aaf();

    [DllImport("025_part.dll")]
    internal static extern void aar(global::ATL.cz* a0);

    [DllImport("025_part.dll")]
    internal static extern void aau(global::ATL.da* a0);

    /// <summary>
    /// abx has two overloads that both bind to the same export and differ only in the second
    /// parameter. A null argument there can only convert to sbyte*, so it selects this overload; a
    /// uint value selects the next one.
    /// </summary>
    [DllImport("025_part.dll")]
    internal static extern int abx(global::ATL.CAtlModule* a0, sbyte* a1, int a2, global::ATL._ATL_REGMAP_ENTRY* a3);

    [DllImport("025_part.dll")]
    internal static extern int abx(global::ATL.CAtlModule* a0, uint a1, int a2, global::ATL._ATL_REGMAP_ENTRY* a3);

    [DllImport("025_part.dll")]
    internal static extern int adh(global::ATL.cq* a0, sbyte** a1);

    [DllImport("025_part.dll")]
    internal static extern int adp(global::ATL.CRegParser.CParseBuffer* a0, sbyte* a1, int a2);

    [DllImport("025_part.dll")]
    internal static extern uint aep(uint a0, uint a1);

    [DllImport("025_part.dll")]
    internal static extern int afl(global::ATL.CComModule* a0, global::ATL._ATL_OBJMAP_ENTRY30* a1, global::HINSTANCE__* a2, global::_GUID* a3);

    [DllImport("025_part.dll")]
    internal static extern void afn(global::ATL.CAtlModule* a0);

    [DllImport("025_part.dll")]
    internal static extern void afo(global::ATL.CComModule* a0);

    /// <summary>
    /// The nint result is pointer-sized: four bytes in a 32-bit process and eight in a 64-bit one.
    /// </summary>
    [DllImport("025_part.dll")]
    internal static extern nint AfxGetMainWnd();

    /// <summary>
    /// A bool result is marshalled by default as a four-byte Win32 BOOL, so any nonzero value reads
    /// as true.
    /// </summary>
    [DllImport("025_part.dll")]
    internal static extern bool aga();

    [DllImport("025_part.dll")]
    internal static extern bool agb();

    [DllImport("025_part.dll")]
    internal static extern void agd();

    [DllImport("025_part.dll")]
    internal static extern void agr(global::LanguageSupport* a0);

    [DllImport("025_part.dll")]
    internal static extern void agu();

    [DllImport("025_part.dll")]
    internal static extern void ahg(object a0);

    [DllImport("025_part.dll")]
    internal static extern int ahh();

    [DllImport("025_part.dll")]
    internal static extern void ahi();

    /// <summary>
    /// The sbyte* result is handed back as a raw address; the runtime neither converts it to a
    /// string nor frees it.
    /// </summary>
    [DllImport("025_part.dll")]
    internal static extern sbyte* syritia(uint a0, uint a1);

    [DllImport("025_part.dll")]
    internal static extern AFX_MSGMAP* tf();

    [DllImport("025_part.dll")]
    internal static extern AFX_MSGMAP* ug();

    [DllImport("025_part.dll")]
    internal static extern AFX_MSGMAP* vb();

    [DllImport("025_part.dll")]
    internal static extern void vh(global::CUserListCtrl* a0);

    [DllImport("025_part.dll")]
    internal static extern void vz(global::bw* a0, int a1);

    [DllImport("025_part.dll")]
    internal static extern void wb(global::bw* a0, global::__POSITION* a1);

    [DllImport("025_part.dll")]
    internal static extern AFX_MSGMAP* xb();

    [DllImport("025_part.dll")]
    internal static extern AFX_MSGMAP* xk();

    [DllImport("025_part.dll")]
    internal static extern AFX_MSGMAP* yb();

    [DllImport("025_part.dll")]
    internal static extern void yc(global::CUserManagerDlg* a0);

    [DllImport("025_part.dll")]
    internal static extern void yg(global::CUserManagerDlg* a0);

    [DllImport("025_part.dll")]
    internal static extern AFX_MSGMAP* za();

    [DllImport("025_part.dll")]
    internal static extern void zu();
}
