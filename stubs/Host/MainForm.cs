// Stand-in for the host programming environment's main window (see Program.cs).
namespace Host
{
    using System;
    using System.Collections.Generic;
    using System.Drawing;
    using System.IO;
    using System.Reflection;
    using System.Runtime.InteropServices;
    using System.Windows.Forms;

    /// <summary>
    /// The host's main window: a menu bar with one entry per job, a status bar and an area for
    /// document windows. Each job's entries are added in its own MainForm.*.cs file.
    /// </summary>
    public partial class MainForm : Form
    {
        private readonly MenuStrip menu = new MenuStrip();
        private readonly StatusStrip statusBar = new StatusStrip();
        private readonly ToolStripStatusLabel statusText = new ToolStripStatusLabel();

        /// <summary>
        /// The libraries the project references (unique names), one list: the library jobs change it
        /// in place, each worksheet's editor host reads it.
        /// </summary>
        private readonly List<string> projectLibraries = new List<string> { "ValveMonitoring" };

        public MainForm()
        {
            // Windows finds a program beside the start first (ts-flash.exe); Mono looks in PATH.
            string start = Path.GetDirectoryName(typeof(MainForm).Assembly.Location);
            Environment.SetEnvironmentVariable("PATH", start + Path.PathSeparator + Environment.GetEnvironmentVariable("PATH"));
            this.Text = "Security";
            this.Size = new Size(1024, 768);
            this.IsMdiContainer = true;
            this.statusText.Spring = true;
            this.statusText.TextAlign = ContentAlignment.MiddleLeft;
            this.statusBar.Items.Add(this.statusText);
            this.MainMenuStrip = this.menu;
            this.Controls.Add(this.menu);
            this.Controls.Add(this.statusBar);
            this.Menu("File").DropDownItems.Add("Exit", null, (s, e) => this.Close());
            this.AddSecurityJobs();
            this.AddUtilityJobs();
            this.AddToolBoxJobs();
            this.AddEditorJobs();
            this.AddSignalInfoJobs();
            this.AddSafeOSJobs();
            this.AddLibraryJobs();
            this.AddDeviceJobs();
            this.AddPrintJobs();
            this.StatusText = "Ready";
        }

        partial void AddSecurityJobs();
        partial void AddUtilityJobs();
        partial void AddToolBoxJobs();
        partial void AddEditorJobs();
        partial void AddSignalInfoJobs();
        partial void AddSafeOSJobs();
        partial void AddLibraryJobs();
        partial void AddDeviceJobs();
        partial void AddPrintJobs();

        /// <summary>A job's part when the open project is closed (File > Close project, a new project, exit).</summary>
        partial void OnProjectClosed();

        /// <summary>The text of the host's status bar.</summary>
        public string StatusText
        {
            get { return this.statusText.Text; }
            set { this.statusText.Text = value; }
        }

        /// <summary>The top-level menu of that name, created on first use.</summary>
        public ToolStripMenuItem Menu(string name)
        {
            foreach (ToolStripItem item in this.menu.Items)
            {
                if (item.Text == name)
                {
                    return (ToolStripMenuItem)item;
                }
            }

            ToolStripMenuItem created = new ToolStripMenuItem(name);
            this.menu.Items.Add(created);
            return created;
        }

        /// <summary>Adds an entry to a top-level menu; a failing job shows its error.</summary>
        public ToolStripMenuItem AddJob(string menuName, string text, Action job)
        {
            return (ToolStripMenuItem)this.Menu(menuName).DropDownItems.Add(text, null, (s, e) =>
            {
                try
                {
                    job();
                }
                catch (Exception ex)
                {
                    MessageBox.Show(this, ex.ToString(), text, MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
            });
        }

        /// <summary>Shows a control in a document window inside the main window.</summary>
        public Form ShowDocument(string title, Control content)
        {
            Form document = new Form { Text = title, MdiParent = this, Size = new Size(800, 600) };
            content.Dock = DockStyle.Fill;
            document.Controls.Add(content);
            document.Show();
            return document;
        }

        /// <summary>
        /// Creates a component by its ProgId, as the host does through COM: the class carrying
        /// that ProgId in one of the assemblies beside the start.
        /// </summary>
        public static object CreateByProgId(string progId)
        {
            foreach (string file in Directory.GetFiles(Path.GetDirectoryName(typeof(MainForm).Assembly.Location), "*.dll"))
            {
                Type[] types;
                try
                {
                    types = Assembly.LoadFrom(file).GetTypes();
                }
                catch (Exception)
                {
                    continue;
                }

                foreach (Type type in types)
                {
                    foreach (ProgIdAttribute attribute in type.GetCustomAttributes(typeof(ProgIdAttribute), false))
                    {
                        if (attribute.Value == progId)
                        {
                            return Activator.CreateInstance(type);
                        }
                    }
                }
            }

            throw new COMException("Class not registered: " + progId, unchecked((int)0x80040154));
        }
    }
}
