// The managed proxies of the msclr delegate maps (BEGIN_DELEGATE_MAP): each holds the native object
// whose member functions the managed events it is subscribed to call.
using System;

unsafe partial struct CElvazoApp
{
    internal sealed class delegate_proxy_type
    {
        private CElvazoApp* m_p_native_target;

        internal delegate_proxy_type(CElvazoApp* pNativeTarget)
        {
            m_p_native_target = pNativeTarget;
        }

        /// <summary>Passes the simulation's UnexpectedStop on to the application.</summary>
        internal void OnEasySimStopped(object sender, EventArgs e)
        {
            Module1.OnEasySimStopped(m_p_native_target, sender, e);
        }
    }
}

unsafe partial struct CMainFrame
{
    internal sealed class delegate_proxy_type
    {
        private CMainFrame* m_p_native_target;

        internal delegate_proxy_type(CMainFrame* pNativeTarget)
        {
            m_p_native_target = pNativeTarget;
        }

        /// <summary>Passes the library manager's ChangesApplied on to the main frame.</summary>
        internal void OnLibrarySelectionChanged(object sender, EventArgs e)
        {
            Module1.OnLibrarySelectionChanged(m_p_native_target, sender, e);
        }
    }
}
