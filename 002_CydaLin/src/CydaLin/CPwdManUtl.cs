/*
 * Maps password access levels to line-type codes, probes a project's levels in a fixed order, and
 * tests for a password file through native access calls.
 */
using Syritia.SecurityManager;
using ATL;
using System.Runtime.InteropServices;

namespace CydaLin
{
    public partial class CPwdManUtl
    {
        /// <summary>
        /// Global gives 3, SubSystem 2, System 1; any other level returns false and leaves
        /// *eLineType unwritten, so callers must check the result before reading it.
        /// </summary>
        [return: MarshalAs(UnmanagedType.U1)]
        public static unsafe bool convertLoginLevelToLineTypeInternal(AccessLevel ePwdLevel, enLineType* eLineType)
        {
            bool result = true;
            switch (ePwdLevel)
            {
                case AccessLevel.Global:
                    *(int*)eLineType = 3;
                    break;
                case AccessLevel.SubSystem:
                    *(int*)eLineType = 2;
                    break;
                case AccessLevel.System:
                    *(int*)eLineType = 1;
                    break;
                default:
                    result = false;
                    break;
            }
            return result;
        }

        /// <summary>
        /// Calls the three-argument overload with 0 as its last argument.
        /// </summary>
        public static unsafe int GetPassword(AccessLevel ePwdLevel, PasswordString* csPwd)
        {
            return GetPassword(ePwdLevel, csPwd, 0);
        }

        /// <summary>
        /// Probes System, then SubSystem, then Global, stopping at the first result other than 1; a
        /// System result of 0 is returned at once, so 1 means all three returned 1.
        /// </summary>
        private static unsafe int ProjectHasPassword(sbyte* psPrjPath)
        {
            int num = LevelHasPassword(AccessLevel.System, psPrjPath);
            if (1 == num)
            {
                num = LevelHasPassword(AccessLevel.SubSystem, psPrjPath);
                if (1 == num)
                {
                    num = LevelHasPassword(AccessLevel.Global, psPrjPath);
                }
            }
            return num;
        }

        [return: MarshalAs(UnmanagedType.U1)]
        private static unsafe bool storePwdCrcInternal(sbyte* psPrjPwdFile)
        {
            return storePwdCrcInternal(psPrjPwdFile, false);
        }

        /// <summary>
        /// The file is tested only if the path test passes; both hdwAccess calls with mode 0 must
        /// return 0 for true.
        /// </summary>
        [return: MarshalAs(UnmanagedType.U1)]
        private static unsafe bool hdwFileExistsInternal(sbyte* psPrjPwdPath, sbyte* psPrjPwdPathAndName)
        {
            bool result = false;
            if (0 == Module1.hdwAccess(psPrjPwdPath, 0))
            {
                result = 0 == Module1.hdwAccess(psPrjPwdPathAndName, 0);
            }
            return result;
        }
    }
}
