using Syritia.SecurityManager;
using ATL;
using System.Runtime.InteropServices;

namespace CydaLin
{
    // The other half of CPwdManUtl: native functions of the password manager, which run only
    // inside the Windows host.
    public partial class CPwdManUtl
    {
        [DllImport("CydaLin.dll")]
        public static extern unsafe int GetPassword(AccessLevel ePwdLevel, PasswordString* csPwd, int flags);

        [DllImport("CydaLin.dll")]
        private static extern unsafe int LevelHasPassword(AccessLevel ePwdLevel, sbyte* psPrjPath);

        [DllImport("CydaLin.dll")]
        [return: MarshalAs(UnmanagedType.U1)]
        private static extern unsafe bool storePwdCrcInternal(sbyte* psPrjPwdFile, [MarshalAs(UnmanagedType.U1)] bool flag);
    }
}
