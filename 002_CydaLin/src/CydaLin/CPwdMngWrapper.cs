/*
 * Wraps a native password manager pointer in a disposable managed class. Every method except the
 * Dispose pair passes mngr as its first argument to a Module1 function and returns that result
 * unchanged, with bool values marshaled as single bytes. Dispose follows the standard pattern: the
 * public overload runs the protected one with true, then suppresses finalization.
 */
using System;
using System.Runtime.InteropServices;

namespace CydaLin
{
    public partial class CPwdMngWrapper : IDisposable
    {
        /// <summary>
        /// Native object passed as the first argument by each forwarding method below.
        /// </summary>
        private unsafe CPwdMng* mngr;

        [return: MarshalAs(UnmanagedType.U1)]
        public unsafe bool IsLoggedOn()
        {
            return Module1.oj(mngr);
        }

        /// <summary>
        /// Both flags cross as one-byte booleans, and the int result is returned as is.
        /// </summary>
        public unsafe int LogOn([MarshalAs(UnmanagedType.U1)] bool bVerifyLogOn, [MarshalAs(UnmanagedType.U1)] bool bAllowOneTimePwd)
        {
            return Module1.ok(mngr, bVerifyLogOn, bAllowOneTimePwd);
        }

        public unsafe int LogOff([MarshalAs(UnmanagedType.U1)] bool bDialog)
        {
            return Module1.pb(mngr, bDialog);
        }

        [return: MarshalAs(UnmanagedType.U1)]
        public unsafe bool ChangePassword()
        {
            return Module1.oz(mngr);
        }

        public unsafe void ResetTimer()
        {
            Module1.pc(mngr);
        }

        [return: MarshalAs(UnmanagedType.U1)]
        public unsafe bool LogOnNewProject()
        {
            return Module1.os(mngr);
        }

        [return: MarshalAs(UnmanagedType.U1)]
        public unsafe bool CurrentLevelRequiresPwd()
        {
            return Module1.pf(mngr);
        }

        [return: MarshalAs(UnmanagedType.U1)]
        public unsafe bool VerifyCurrentLogOn()
        {
            return Module1.pk(mngr);
        }

        [return: MarshalAs(UnmanagedType.U1)]
        public unsafe bool IsProjectOpen()
        {
            return Module1.pp(mngr);
        }

        [return: MarshalAs(UnmanagedType.U1)]
        public unsafe bool IsDevelopmentLevel()
        {
            return Module1.pq(mngr);
        }

        [return: MarshalAs(UnmanagedType.U1)]
        public unsafe bool CurrentProjectIsConsistentWithPwdLevelConfiguration()
        {
            return Module1.pn(mngr);
        }

        [return: MarshalAs(UnmanagedType.U1)]
        public unsafe bool CurrentProjectHasPwdData()
        {
            return Module1.po(mngr);
        }

        [return: MarshalAs(UnmanagedType.U1)]
        public unsafe bool CurrentProjectClearAllPwdData()
        {
            return Module1.ph(mngr);
        }

        [return: MarshalAs(UnmanagedType.U1)]
        public unsafe bool PrepareLevelChangeOkInternal()
        {
            return Module1.pr(mngr);
        }

        /// <summary>
        /// Only the disposing path calls agj; a call with false does nothing in this body.
        /// </summary>
        protected virtual void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
        {
            if (disposing)
            {
                agj();
            }
        }

        /// <summary>
        /// Suppressing finalization after Dispose(true) keeps a finalizer, if one exists, from
        /// running the cleanup a second time.
        /// </summary>
        public void Dispose()
        {
            Dispose(disposing: true);
            GC.SuppressFinalize(this);
        }
    }
}
