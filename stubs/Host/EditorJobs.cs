// Stand-in for the host's graphic editor windows (the native editor window of 012, which can't run
// here): a worksheet window holding the graphic editor (024) joined to the host (EditorHost), and
// the host's menu entries that call the editor's interfaces as the host's frame does. The editor's
// own jobs (placing, connecting, safe networks, comments...) run from its mouse tools and menus.
namespace Host
{
    using System;
    using System.Collections.Generic;
    using System.Drawing;
    using System.Reflection;
    using System.Windows.Forms;
    using Syritia.ST.Graphic;
    using Syritia.ST.Graphic.GraphicSafeEditor;
    using ToolBox;

    public partial class MainForm
    {
        private static bool signalsInToolBox;

        partial void AddEditorJobs()
        {
            this.AddJob("Editor", "New worksheet", () => this.OpenWorksheet(null));
            this.AddJob("Editor", "Open worksheet...", () =>
            {
                using (OpenFileDialog dialog = new OpenFileDialog { Filter = "Worksheets (*.gxf)|*.gxf|All files|*.*" })
                {
                    if (dialog.ShowDialog(this) == DialogResult.OK)
                    {
                        this.OpenWorksheet(dialog.FileName);
                    }
                }
            });
            this.AddJob("Editor", "Store worksheet", () => this.StoreWorksheet(false));
            this.AddJob("Editor", "Store worksheet as...", () => this.StoreWorksheet(true));
            this.AddJob("Editor", "Close worksheet", () => this.ActiveMdiChild?.Close());
            this.AddEditorJob("Undo", e => e.Undo());
            this.AddEditorJob("Redo", e => e.Redo());
            this.AddEditorJob("Cut", e => e.EditCut());
            this.AddEditorJob("Copy", e => e.EditCopy());
            this.AddEditorJob("Paste", e => e.EditPaste());
            this.AddEditorJob("Delete", e => e.EditDelete());
            this.AddEditorJob("Select all", e => e.SelectAll());
            this.AddEditorJob("Zoom in", e => e.ZoomIn());
            this.AddEditorJob("Zoom out", e => e.ZoomOut());
            this.AddEditorJob("Zoom 100%", e => e.ZoomNorm());
            this.AddEditorJob("Overview", e => e.ShowOverview());
            this.AddEditorJob("Check connections", e => e.CheckConnections());
            this.AddEditorJob("Compiler CRC", e => this.StatusText = "Compiler CRC " + e.GetCompilerCrc().ToString("X8"));
            this.AddEditorJob("Print setup...", e => e.ShowPrintInitializeDialog());
            this.AddEditorJob("Print preview", e => this.ShowDocument("Print preview - " + this.ActiveMdiChild.Text, PrintPreview(e)));
            this.AddEditorJob("Print to file...", e =>
            {
                using (SaveFileDialog dialog = new SaveFileDialog { Filter = "PNG pages (*.png)|*.png" })
                {
                    if (dialog.ShowDialog(this) == DialogResult.OK)
                    {
                        List<Bitmap> pages = EditorHost.Print(e);
                        for (int i = 0; i < pages.Count; i++)
                        {
                            pages[i].Save(dialog.FileName.Substring(0, dialog.FileName.Length - 4) + "_" + (i + 1) + ".png");
                        }

                        this.StatusText = pages.Count + " page(s) printed";
                    }
                }
            });
            this.AddEditorJob("Log on (online)", e => this.SetOnline(e, true));
            this.AddEditorJob("Log off", e => this.SetOnline(e, false));
            if (ToolBoxControl.Instance != null)
            {
                // A refill of the ToolBox (on a library change) clears the Signals group: back while a worksheet is open.
                ToolBoxControl.Instance.ToolBoxFilled += (s, e) =>
                {
                    signalsInToolBox = false;
                    if (Array.Exists(this.MdiChildren, window => window.Tag is EditorHost))
                    {
                        AddSignalsToToolBox();
                    }
                };
            }

            ToolStripMenuItem wiring = null;
            wiring = this.AddJob("Editor", "Wiring control", () => EditorHost.WiringControlEnabled = wiring.Checked = !wiring.Checked);
        }

        private void AddEditorJob(string text, Action<GraphicEditorControl> job)
        {
            this.AddJob("Editor", text, () =>
            {
                GraphicEditorControl editor = this.ActiveMdiChild?.Controls.Count == 1 ? this.ActiveMdiChild.Controls[0] as GraphicEditorControl : null;
                if (editor != null)
                {
                    job(editor);
                }
            });
        }

        /// <summary>
        /// Opens a worksheet window: a new worksheet, or the one stored in the file. The editor's
        /// emergency exits are shown; a worksheet whose loading ended in one is closed again (null).
        /// </summary>
        private GraphicEditorControl OpenWorksheet(string file)
        {
            EditorHost host = new EditorHost(this.projectLibraries);
            host.Exited += message => MessageBox.Show(this, message, Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Error);
            GraphicEditorControl editor = host.CreateEditor(file);
            AddSignalsToToolBox();
            Form window = this.ShowDocument(file == null ? "Worksheet" : System.IO.Path.GetFileName(file), editor);
            window.Tag = host;
            window.WindowState = FormWindowState.Maximized;
            host.Status += s => this.StatusText = s;
            // The signal info view of SignalInfoJobs.cs (looked up: a build of the Editor area alone lacks it).
            host.SignalInfoRequested += name =>
            {
                MethodInfo view = typeof(MainForm).GetMethod("DisplaySignalView", BindingFlags.Instance | BindingFlags.NonPublic);
                view?.Invoke(this, new object[] { name });
            };
            window.AccessibleDescription = file; // the worksheet's file
            window.FormClosing += (s, e) =>
            {
                editor.BeforeCloseEditor();
                ((IGeInfoClient)editor.ActiveController).ClearDynamicToolBoxEntries();
            };
            if (host.ExitMessage != null)
            {
                window.Close();
                return null;
            }

            return editor;
        }

        /// <summary>Stores the active worksheet; the editor refuses (an emergency exit) when its CRCs or validation fail.</summary>
        private void StoreWorksheet(bool askFile)
        {
            Form window = this.ActiveMdiChild;
            EditorHost host = window?.Tag as EditorHost;
            if (host == null)
            {
                return;
            }

            string file = window.AccessibleDescription;
            if (askFile || string.IsNullOrEmpty(file))
            {
                using (SaveFileDialog dialog = new SaveFileDialog { Filter = "Worksheets (*.gxf)|*.gxf", DefaultExt = "gxf" })
                {
                    if (dialog.ShowDialog(this) != DialogResult.OK)
                    {
                        return;
                    }

                    file = dialog.FileName;
                }
            }

            host.ExitMessage = null;
            ((GraphicEditorControl)window.Controls[0]).StoreData(file);
            if (host.ExitMessage != null)
            {
                return;
            }

            window.AccessibleDescription = file;
            window.Text = System.IO.Path.GetFileName(file);
            this.StatusText = "Stored " + file;
        }

        /// <summary>
        /// As the host on controller log on/off: the editor goes online and the host refreshes the
        /// shown values each second (the project's signals' values), or goes offline from online.
        /// </summary>
        private void SetOnline(GraphicEditorControl editor, bool on)
        {
            EditorHost host = (EditorHost)this.ActiveMdiChild.Tag;
            if (host.PlcLoggedOn == on)
            {
                return;
            }

            host.PlcLoggedOn = on;
            if (on)
            {
                editor.SwitchOnline();
                Timer timer = new Timer { Interval = 1000 };
                timer.Tick += (s, e) =>
                {
                    if (!host.PlcLoggedOn || editor.IsDisposed)
                    {
                        timer.Dispose();
                        return;
                    }

                    host.RefreshOnlineValues(editor);
                };
                timer.Start();
                host.RefreshOnlineValues(editor);
            }
            else
            {
                editor.SwitchOffline();
            }
        }

        /// <summary>The project's signals in the ToolBox, as the host's ToolBox join adds them.</summary>
        private static void AddSignalsToToolBox()
        {
            IToolBox box = ToolBoxControl.Instance;
            if (box == null || signalsInToolBox)
            {
                return;
            }

            signalsInToolBox = true;

            box.BeginChangeEntries();
            foreach (ProjectSignal signal in ProjectSignal.Table)
            {
                bool input = signal.Address.StartsWith("%I", StringComparison.Ordinal);
                string drag = signal.Address + "\n-\n" + signal.Address + "\n" + signal.DataType + (signal.Safe ? "\nSAFE\n" : "\nNONSAFE\n") + (input ? "INPUT" : "OUTPUT");
                box.AddDynamicEntry("Signals", "Signals", signal.Name, signal.Name, string.Empty, signal.Description, signal.Safe, false, false, input ? InOutDirection.Input : InOutDirection.Output, true, 0, false, drag);
            }

            box.EndChangeEntries();
        }

        private static Control PrintPreview(GraphicEditorControl editor)
        {
            FlowLayoutPanel preview = new FlowLayoutPanel { AutoScroll = true, FlowDirection = FlowDirection.TopDown, WrapContents = false, BackColor = Color.DimGray };
            foreach (Bitmap page in EditorHost.Print(editor))
            {
                preview.Controls.Add(new PictureBox { Image = page, SizeMode = PictureBoxSizeMode.AutoSize, Margin = new Padding(10) });
            }

            return preview;
        }
    }
}
