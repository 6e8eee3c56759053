// Stand-in for the host's ToolBox window: 026's native half docks the ToolBox (014,
// ToolBoxControl.Instance) at the left of the host's main window and fills it with the function
// blocks of the project's libraries, and the editor (024) adds the worksheet's variables. Here the
// same managed calls, with a few entries of the library 020 ships.
namespace Host
{
    using System;
    using System.Collections.Generic;
    using System.Reflection;
    using System.Windows.Forms;
    using ToolBox;

    public partial class MainForm
    {
        /// <summary>Function blocks: category, category display name, name, help id.</summary>
        private static readonly string[][] ToolBoxFunctionBlocks =
        {
            new[] { "ValveMonitoring", "Valve Monitoring", "SF_DoubleValveMonitoring_V1_00", "19500" },
            new[] { "ValveMonitoring", "Valve Monitoring", "SF_SingleValveMonitoring_V1_00", "19501" },
        };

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
            FillToolBox();
            Application.AddMessageFilter(new HelpKeyFilter(toolBox));
            this.AddJob("ToolBox", "Fill again", () =>
            {
                // As 026's ClearToolBoxCategories on a project change: unlock all, clear, fill.
                IToolBox box = ToolBoxControl.Instance;
                foreach (string category in new List<string>(box.LockedCategories))
                {
                    box.UnlockCategory(category);
                }

                box.ClearAll();
                FillToolBox();
            });
            this.AddJob("ToolBox", "Enable/disable", () => ToolBoxControl.Instance.IsEnabled = !ToolBoxControl.Instance.IsEnabled);
        }

        /// <summary>Fills the ToolBox: library function blocks, constants and variable prototypes.</summary>
        private static void FillToolBox()
        {
            IToolBox box = ToolBoxControl.Instance;
            box.BeginChangeEntries();
            foreach (string[] fb in ToolBoxFunctionBlocks)
            {
                box.AddEntry(new ToolBoxEntry
                {
                    Category = fb[0], CategoryDisplayName = fb[1], Name = fb[2], DisplayName = fb[2], Data = fb[2],
                    ToolTipText = fb[2], IconFileName = fb[2] + ".bmp", UseItemBackgroundImage = true, ItemIsShadowed = true,
                    HelpId = uint.Parse(fb[3]),
                });
            }

            // Constants drag as "TRUE\nSAFE"; variable prototypes as the editor's variable form.
            foreach (string constant in new[] { "TRUE", "FALSE" })
            {
                box.AddDynamicEntry("Constants", "Constants", constant, constant, string.Empty, constant, true, true, false, InOutDirection.None, true, 0, false);
                box.AddDynamicEntry("Constants", "Constants", constant, constant, string.Empty, constant, false, true, false, InOutDirection.None, true, 0, false);
            }

            box.AddDynamicEntry("Variables", "Variables", "SafeVariable", "Safe variable", box.PrototypePrefixForDynamics + "SafeVar", "New safe variable", true, false, true, InOutDirection.InOut, true, 0, false);
            box.AddDynamicEntry("Variables", "Variables", "Variable", "Variable", box.PrototypePrefixForDynamics + "Var", "New variable", false, false, true, InOutDirection.InOut, true, 0, false);
            box.EndChangeEntries();
            box.FillToolBoxFinished();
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
