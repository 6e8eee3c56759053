// Stand-in for the host's ToolBox window: 026's native half docks the ToolBox (014,
// ToolBoxControl.Instance) at the left of the host's main window and fills it (ToolBoxHost.cs)
// once the frame and its project are there, and the editor (024) adds the worksheet's variables.
namespace Host
{
    using System;
    using System.Reflection;
    using System.Windows.Forms;
    using Syritia.ST.AFIntegration;
    using Syritia.ST.CommonServices.LibraryManager;
    using ToolBox;

    public partial class MainForm
    {
        partial void AddToolBoxJobs()
        {
            ToolBoxControl toolBox = new ToolBoxControl { Dock = DockStyle.Left, Width = 230 };
            this.Controls.Add(new Splitter { Dock = DockStyle.Left });
            this.Controls.Add(toolBox);
            // Menu and status bar take their edges first, the ToolBox the left of what remains.
            this.menu.SendToBack();
            this.statusBar.SendToBack();
            toolBox.SetUserAppDataPath(Application.UserAppDataPath);
            toolBox.Initialize();
            this.Load += (s, e) => ToolBoxHost.Follow(toolBox, (ILibraryManager)AFHost.GetService(typeof(ILibraryManager)));
            Application.AddMessageFilter(new HelpKeyFilter(toolBox));
            this.AddJob("ToolBox", "Enable/disable", () => ToolBoxControl.Instance.IsEnabled = !ToolBoxControl.Instance.IsEnabled);
        }

        /// <summary>
        /// Does Windows' part for F1: Windows sends WM_HELP to the focused window and on up its
        /// parents, where the ToolBox handles it; Mono raises only HelpRequested on the focused
        /// control, so F1 pressed in the ToolBox is handed to it as WM_HELP.
        /// </summary>
        private sealed class HelpKeyFilter : IMessageFilter
        {
            private const int WM_KEYDOWN = 0x0100, WM_HELP = 0x0053;
            private readonly Control target;

            public HelpKeyFilter(Control target)
            {
                this.target = target;
            }

            public bool PreFilterMessage(ref Message m)
            {
                Control control = Control.FromHandle(m.HWnd);
                if (m.Msg != WM_KEYDOWN || (Keys)(int)m.WParam != Keys.F1 || control == null || !this.target.Contains(control))
                {
                    return false;
                }

                object[] help = { Message.Create(this.target.Handle, WM_HELP, IntPtr.Zero, IntPtr.Zero) };
                typeof(Control).GetMethod("WndProc", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(this.target, help);
                return true;
            }
        }
    }
}
