// Stand-in for the host's half of the graphic editor (024): the native editor window that creates
// the GraphicEditorControl and 012's GeInfo, GePouInfo, GeVarDataInfo and GeTest (C++/CLI, whose
// native half can't run here). It answers the editor from the shipped library files (a function
// block's description "<library path><name>.txt", its configuration ".xml" and image ".png"; the IEC
// standard blocks in plc/ beside IECResources.dll, the libraries in plc/FW_LIB/<name>/) and from
// the project's signals (ProjectSignals.cs), and shows the editor's texts, requests and debug dialog in
// the host's window.
namespace Host
{
    using System;
    using System.Collections;
    using System.Collections.Generic;
    using System.Collections.Specialized;
    using System.Drawing;
    using System.IO;
    using System.Windows.Forms;
    using Syritia.GraphicData;
    using Syritia.ST.Graphic;
    using Syritia.ST.Graphic.GraphicSafeEditor;

    public class EditorHost : IGeInfo, IPouInfo, IVarDataInfo, INetGETest
    {
        private readonly string plcPath = Path.Combine(Path.GetDirectoryName(typeof(EditorHost).Assembly.Location), "plc") + Path.DirectorySeparatorChar;
        private readonly ICollection<string> projectLibraries;
        private readonly HashSet<string> forced = new HashSet<string>();
        private GraphicEditorControl editor;

        public EditorHost(ICollection<string> projectLibraries)
        {
            this.projectLibraries = projectLibraries;
            this.InstanceNameVisibility = InstanceNameVisibility.VisibleOn;
            this.ProjectLoggedOn = true;
        }

        /// <summary>The editor's texts for the host's status bar (help, mouse and page position).</summary>
        public event Action<string> Status = s => { };

        /// <summary>The editor's request to show a signal's information.</summary>
        public event Action<string> SignalInfoRequested = s => { };

        /// <summary>The editor ended itself (its message to show the user).</summary>
        public event Action<string> Exited = s => { };

        /// <summary>
        /// The editor ended itself (the worksheet must not be used on); the message. The host clears
        /// it before a store, to judge the store by its own outcome.
        /// </summary>
        public string ExitMessage { get; set; }

        /// <summary>The worksheet has changes not yet stored.</summary>
        public bool WorksheetChanged { get; private set; }

        /// <summary>The project is logged on for editing (else the editor only shows).</summary>
        public bool ProjectLoggedOn { get; set; }

        public bool PlcLoggedOn { get; set; }

        public bool ArrangeObjectsForPrint { get; set; }

        public bool MoveNetwoksOnTopForPrint { get; set; }

        /// <summary>The host's wiring-control setting (Editor menu), for every worksheet.</summary>
        public static bool WiringControlEnabled { get; set; }

        public bool IsWiringControlEnabled => WiringControlEnabled;

        public int AutoNetworkGrowingGridCount => 4;

        public int MaxForcedSignalsCount => 64;

        public int VariableStatusResultListCount => 100;

        public string ProductName => Application.ProductName;

        public InstanceNameVisibility InstanceNameVisibility { get; set; }

        /// <summary>
        /// Creates the editor as the host's editor window does, hands it this host, creates a new
        /// worksheet or loads the one stored in the file, then logs the project on (the editor's first
        /// switch to editing repairs the loaded worksheet's comments).
        /// </summary>
        public GraphicEditorControl CreateEditor(string file)
        {
            GraphicEditorControl editor = new GraphicEditorControl();
            editor.SetAppDataPath(Application.UserAppDataPath);
            editor.BeginInit();
            editor.EndInit();
            object controller = editor.ActiveController;
            ((IGeInfoClient)controller).GeInfoPurchaser = this;
            ((IPouInfoClient)controller).PouInfoPurchaser = this;
            ((IVarDataInfoClient)controller).VarDataInfoPurchaser = this;
            ((INetGETestClient)controller).NetGETestPurchaser = this;
            if (file == null)
            {
                editor.CreateNewWorkSheet();
            }
            else
            {
                editor.LoadData(file);
            }

            ((IGeInfoClient)controller).LogOnProject(this.ProjectLoggedOn);
            this.editor = editor;
            return editor;
        }

        /// <summary>
        /// The host's debug dialog for a signal, opened after the editor's call returns (as the editor
        /// window's posted message): the signal's online value, which the user may set.
        /// </summary>
        public void CallMPDebugDialog(long objNumber)
        {
            IGraphicSignal shown = this.editor.Data.GetInterfaceFromObjNumber(objNumber) as IGraphicSignal;
            ProjectSignal signal = shown == null ? null : ProjectSignal.Find(shown.SignalName);
            if (signal != null)
            {
                this.editor.BeginInvoke((Action)(() => this.ShowDebugDialog(signal)));
            }
        }

        public void CanvasHasChanged()
        {
        }

        public bool CheckPlcLogOn() => this.PlcLoggedOn;

        public bool CheckProjectLogOn() => this.ProjectLoggedOn;

        public void EmergencyExit(string message)
        {
            this.ExitMessage = message;
            this.Exited(message);
        }

        public void ForceDiagnosticSignalReset(string signalAddress) => this.forced.Remove(signalAddress);

        /// <summary>Forces a diagnostic signal TRUE on the logged-on controller (until reset).</summary>
        public bool ForceDiagnosticSignalToTrue(string signalAddress)
        {
            if (!this.PlcLoggedOn || ProjectSignal.Find(signalAddress) == null)
            {
                return false;
            }

            this.forced.Add(signalAddress);
            return true;
        }

        public string GetTooltipForSignal(string signalName)
        {
            ProjectSignal signal = ProjectSignal.Find(signalName);
            return signal == null ? signalName : signalName + " (" + signal.Address + "): " + signal.Description;
        }

        public void HelpRequest(long helpId) => this.Status("Help " + helpId);

        public void OpenSignalInfo(string signalName) => this.SignalInfoRequested(signalName);

        public void SetHelpId(long helpId)
        {
        }

        public void SetHelpString(string helpString) => this.Status(helpString);

        public void SetMousePos(string position) => this.Status(position);

        public void SetPagePos(string position)
        {
        }

        public void SetNetworkStateChanged() => this.WorksheetChanged = true;

        public void SetWorksheetChanged(bool set) => this.WorksheetChanged = set;

        /// <summary>Marks each signal against the project: same address, other address, local or unknown.</summary>
        public void ValidateSignalSettings(ArrayList signalDataList)
        {
            foreach (IGraphicSignal signal in signalDataList)
            {
                ProjectSignal known = ProjectSignal.Find(signal.SignalName);
                signal.HWState = signal.LocalVariableNumber != 0 ? SignalHWState.NoHW
                    : known == null ? SignalHWState.HWStateUndefined
                    : known.Address == signal.Address ? SignalHWState.Equal : SignalHWState.HWStateWrongAddress;
            }
        }

        public StringCollection GetFBData(string fbName)
        {
            StringCollection data = new StringCollection();
            string path = this.GetAbsolutLibraryPath(fbName);
            if (path != null)
            {
                data.AddRange(File.ReadAllLines(path + fbName + ".txt"));
            }

            return data;
        }

        /// <summary>The folder of the library holding the block (ending in a separator), else null.</summary>
        public string GetAbsolutLibraryPath(string fbName)
        {
            if (fbName.IndexOfAny(Path.GetInvalidFileNameChars()) >= 0)
            {
                return null;
            }

            foreach (string path in this.LibraryPaths().Values)
            {
                if (File.Exists(path + fbName + ".txt"))
                {
                    return path;
                }
            }

            return null;
        }

        /// <summary>The library's path and name, to which the editor adds "Resources.dll".</summary>
        public string GetAbsolutLibraryName(string fbName)
        {
            string path = this.GetAbsolutLibraryPath(fbName);
            return path == null ? null : path + new DirectoryInfo(path).Name;
        }

        /// <summary>The project's libraries: name and path.</summary>
        public Hashtable GetAllLibraries()
        {
            Hashtable libraries = this.LibraryPaths();
            libraries.Remove("IEC");
            return libraries;
        }

        public string GetSignalInfo(string signalName)
        {
            ProjectSignal signal = ProjectSignal.Find(signalName);
            return signal == null ? string.Empty : signal.Description;
        }

        /// <summary>The variable at that address: its name.</summary>
        public StringCollection GetVariableData(string variableReference)
        {
            StringCollection data = new StringCollection();
            ProjectSignal signal = ProjectSignal.Find(variableReference);
            if (signal != null)
            {
                data.Add(signal.Name);
            }

            return data;
        }

        public void ModifyDataForArrangeOnPages()
        {
        }

        /// <summary>
        /// The worksheet's pages as the host's print loop gets them: a counting pass, then the
        /// printing pass, each from BeginPrinting through PrintPage (which names the next page,
        /// -2 after the overview pages, 0 at the end) to EndPrinting. The pages are A4 bitmaps at
        /// 96 dpi (the printing pass's pages are kept).
        /// </summary>
        public static List<Bitmap> Print(GraphicEditorControl editor)
        {
            List<Bitmap> pages = new List<Bitmap>();
            for (int pass = 0; pass < 2; pass++)
            {
                pages.Clear();
                editor.BeginPrinting(0);
                for (int index = 1; index != 0 && pages.Count < 100;)
                {
                    Bitmap page = new Bitmap(794, 1123);
                    using (Graphics graphics = Graphics.FromImage(page))
                    {
                        graphics.Clear(Color.White);
                        IntPtr hdc = graphics.GetHdc();
                        try
                        {
                            editor.SetPrintingDC(hdc, IntPtr.Zero);
                            int next = editor.PrintPage(index, false);
                            index = next == -2 ? 1 : next;
                        }
                        finally
                        {
                            graphics.ReleaseHdc(hdc);
                        }
                    }

                    pages.Add(page);
                }

                editor.EndPrinting();
            }

            return pages;
        }

        /// <summary>
        /// One cycle of the host's online monitoring: the editor names the objects it shows, the host
        /// answers the values of their signals from the project's signals (BOOL as 1 or 0; a negative
        /// number marks a value forced TRUE).
        /// </summary>
        public void RefreshOnlineValues(GraphicEditorControl editor)
        {
            IGeInfoClient client = (IGeInfoClient)editor.ActiveController;
            List<long> visible = new List<long>();
            client.CollectVisibleOnlineObjects(visible);
            SortedList<long, string> values = new SortedList<long, string>();
            foreach (long number in visible)
            {
                IGraphicSignal shown = editor.Data.GetInterfaceFromObjNumber(number) as IGraphicSignal;
                ProjectSignal signal = shown == null ? null : ProjectSignal.Find(shown.SignalName);
                bool value;
                if (signal != null && this.forced.Contains(signal.Address))
                {
                    values[-number] = "1";
                }
                else if (signal != null)
                {
                    values[number] = bool.TryParse(signal.Value, out value) ? (value ? "1" : "0") : signal.Value;
                }
            }

            client.RefreshChangedOnlineValues(values);
        }

        private void ShowDebugDialog(ProjectSignal signal)
        {
            using (Form dialog = new Form { Text = "Debug " + signal.Name, ClientSize = new Size(320, 96), FormBorderStyle = FormBorderStyle.FixedDialog, MinimizeBox = false, MaximizeBox = false, StartPosition = FormStartPosition.CenterParent })
            {
                TextBox value = new TextBox { Text = signal.Value, Bounds = new Rectangle(170, 12, 138, 20) };
                Button set = new Button { Text = "Set", DialogResult = DialogResult.OK, Bounds = new Rectangle(152, 60, 75, 24) };
                Button cancel = new Button { Text = "Cancel", DialogResult = DialogResult.Cancel, Bounds = new Rectangle(233, 60, 75, 24) };
                dialog.Controls.Add(new Label { Text = signal.Name + " (" + signal.Address + ")\nOnline value: " + signal.Value, Bounds = new Rectangle(12, 12, 150, 40) });
                dialog.Controls.AddRange(new Control[] { value, set, cancel });
                dialog.AcceptButton = set;
                dialog.CancelButton = cancel;
                if (dialog.ShowDialog(this.editor) == DialogResult.OK)
                {
                    signal.Value = value.Text;
                    this.RefreshOnlineValues(this.editor);
                }
            }
        }

        /// <summary>The IEC standard library in plc/ and the project's libraries in plc/FW_LIB.</summary>
        private Hashtable LibraryPaths()
        {
            Hashtable libraries = new Hashtable { { "IEC", this.plcPath } };
            foreach (string library in this.projectLibraries)
            {
                libraries[library] = Path.Combine(this.plcPath, "FW_LIB", library) + Path.DirectorySeparatorChar;
            }

            return libraries;
        }
    }
}
