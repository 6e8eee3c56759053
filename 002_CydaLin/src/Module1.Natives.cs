// Native functions of this C++/CLI part that no file declares; they run only inside the Windows host.
using System.Runtime.InteropServices;

internal unsafe partial class Module1
{
    /// <summary>
    /// With no EntryPoint given, each declaration binds by its own name, so CydaLin.dll must export
    /// exactly that name; renaming a method breaks the lookup when it is first called, not when the
    /// assembly loads.
    /// </summary>
    [DllImport("CydaLin.dll")]
    internal static extern void aau(global::ATL.PasswordString* a0, global::ATL.PasswordString* a1);

    [DllImport("CydaLin.dll")]
    internal static extern void abt(global::ATL.PasswordString* a0);

    /// <summary>
    /// CPwdMngWrapper's destructor half calls this with its mngr pointer.
    /// </summary>
    [DllImport("CydaLin.dll")]
    internal static extern void agj(CPwdMng* a0);

    /// <summary>
    /// The sbyte pointer is passed through unchanged as single-byte characters, so the caller must
    /// keep the buffer alive and pinned for the whole call.
    /// </summary>
    [DllImport("CydaLin.dll")]
    internal static extern int hdwAccess(sbyte* a0, int a1);

    /// <summary>
    /// Without a MarshalAs attribute, bool results and arguments in these declarations cross as
    /// four-byte Win32 BOOL values.
    /// </summary>
    [DllImport("CydaLin.dll")]
    internal static extern bool oj(CPwdMng* a0);

    [DllImport("CydaLin.dll")]
    internal static extern int ok(CPwdMng* a0, bool a1, bool a2);

    [DllImport("CydaLin.dll")]
    internal static extern bool os(CPwdMng* a0);

    [DllImport("CydaLin.dll")]
    internal static extern bool oz(CPwdMng* a0);

    [DllImport("CydaLin.dll")]
    internal static extern int pb(CPwdMng* a0, bool a1);

    [DllImport("CydaLin.dll")]
    internal static extern void pc(CPwdMng* a0);

    [DllImport("CydaLin.dll")]
    internal static extern bool pf(CPwdMng* a0);

    [DllImport("CydaLin.dll")]
    internal static extern bool ph(CPwdMng* a0);

    [DllImport("CydaLin.dll")]
    internal static extern bool pk(CPwdMng* a0);

    [DllImport("CydaLin.dll")]
    internal static extern bool pn(CPwdMng* a0);

    [DllImport("CydaLin.dll")]
    internal static extern bool po(CPwdMng* a0);

    [DllImport("CydaLin.dll")]
    internal static extern bool pp(CPwdMng* a0);

    [DllImport("CydaLin.dll")]
    internal static extern bool pq(CPwdMng* a0);

    [DllImport("CydaLin.dll")]
    internal static extern bool pr(CPwdMng* a0);
}
