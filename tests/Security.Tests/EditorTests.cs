/*
 * Drives the graphic safe editor through its host interfaces and its data model. Host answers
 * every editor query with fixed values and keeps the message of any emergency exit. Editor
 * installs one host in all three purchaser slots of the active controller once initialization has
 * ended. LoadSmallWorksheet first stores an empty sheet from one editor, then adds two signals and
 * a connection through a GraphicManager and loads the result into a second editor. Find locates
 * signals in that loaded data by name. The tests cover grid routing, visual validation, connector
 * orientation, settings written on close and the CRC of a locked network.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Syritia.GraphicData;
using Syritia.ST.Graphic;
using Syritia.ST.Graphic.GraphicEditorBase;
using Syritia.ST.Graphic.GraphicSafeEditor;
using Xunit;

namespace Security.Tests
{
    public class EditorTests
    {
        // The host's side of the editor: answers what the editor asks and records an emergency exit.
        class Host : IGeInfo, IPouInfo, IVarDataInfo
        {
            /// <summary>
            /// Stays null unless the editor calls EmergencyExit, so a null check after an operation
            /// shows that the editor took no emergency path.
            /// </summary>
            public string Exit;
            public bool ArrangeObjectsForPrint { get; set; }
            public bool MoveNetwoksOnTopForPrint { get; set; }
            public bool IsWiringControlEnabled => false;
            public int AutoNetworkGrowingGridCount => 4;
            public int MaxForcedSignalsCount => 64;
            public int VariableStatusResultListCount => 100;
            public string ProductName => "Test";
            public InstanceNameVisibility InstanceNameVisibility { get; set; } = InstanceNameVisibility.VisibleOn;
            public void CallMPDebugDialog(long n) { }
            public void CanvasHasChanged() { }
            public bool CheckPlcLogOn() => false;
            /// <summary>
            /// The project counts as logged on while the controller does not, so the editor works
            /// offline with an open project.
            /// </summary>
            public bool CheckProjectLogOn() => true;
            public void EmergencyExit(string message) => Exit = message;
            public void ForceDiagnosticSignalReset(string a) { }
            public bool ForceDiagnosticSignalToTrue(string a) => false;
            public string GetTooltipForSignal(string s) => s;
            public void HelpRequest(long id) { }
            public void OpenSignalInfo(string s) { }
            public void SetHelpId(long id) { }
            public void SetHelpString(string s) { }
            public void SetMousePos(string p) { }
            public void SetPagePos(string p) { }
            public void SetNetworkStateChanged() { }
            public void SetWorksheetChanged(bool set) { }
            public void ValidateSignalSettings(ArrayList list) { }
            public StringCollection GetFBData(string fb) => new StringCollection();
            public string GetAbsolutLibraryPath(string fb) => "";
            public string GetAbsolutLibraryName(string fb) => "";
            public Hashtable GetAllLibraries() => new Hashtable();
            public string GetSignalInfo(string s) => "";
            public StringCollection GetVariableData(string r) => new StringCollection();
        }

        // Creates the editor as the host does. The editor loads plc/IECResources.dll beside the start
        // (under the test runner the SDK's test host folder), so the built one is placed there.
        static GraphicEditorControl Editor(Host host)
        {
            // File.Copy throws when the target already exists, so the copy is made only on first
            // use. Later editors in the same run find the file and skip the copy.
            string plc = Path.Combine(Application.StartupPath, "plc");
            Directory.CreateDirectory(plc);
            if (!File.Exists(Path.Combine(plc, "IECResources.dll")))
                File.Copy(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "IECResources.dll"), Path.Combine(plc, "IECResources.dll"));
            var editor = new GraphicEditorControl();
            // Dispose later writes the settings under this folder, as the settings test shows, so
            // the temporary folder keeps them out of the runner's folder.
            editor.SetAppDataPath(Path.GetTempPath());
            // The purchasers are assigned only after this init pair has completed.
            editor.BeginInit();
            editor.EndInit();
            ((IGeInfoClient)editor.ActiveController).GeInfoPurchaser = host;
            ((IPouInfoClient)editor.ActiveController).PouInfoPurchaser = host;
            ((IVarDataInfoClient)editor.ActiveController).VarDataInfoPurchaser = host;
            return editor;
        }

        static IGraphicSignal Signal(GraphicManager gm, string name, SignalType type, float left)
        {
            // Creating the signal through the manager gives it an ObjNumber, which the connection
            // and the successor and predecessor lists refer to.
            var s = (IGraphicSignal)gm.CreateGraphicObject(typeof(IGraphicSignal));
            // Top 1 and NetworkNumber 1 place both signals in the first network. The address
            // repeats the name.
            s.SignalName = name; s.Address = name; s.SignalType = type; s.Left = left; s.Top = 1; s.NetworkNumber = 1; s.DataType = "SAFEBOOL";
            return s;
        }

        // A new worksheet from the editor, with an input signal wired to an output signal in its
        // first network added through the data model, loaded back into a fresh editor.
        static GraphicEditorControl LoadSmallWorksheet(Host host, bool connectorsOnly = false)
        {
            // GetTempFileName creates an empty file, which StoreData then overwrites with a
            // complete empty sheet.
            string file = Path.GetTempFileName();
            GraphicEditorControl first = Editor(host);
            first.CreateNewWorkSheet();
            first.StoreData(file);
            var gm = new GraphicManager();
            gm.Read(file);
            // The input signal sits at left 0 and the output signal at left 32, the same x as the
            // end of the line drawn below.
            var a = Signal(gm, "S_IN", SignalType.Input, 0);
            var b = Signal(gm, "S_OUT", SignalType.Output, 32);
            IGraphicConnection c = gm.CreateConnections(true);
            // Each end list is paired by index with a direction list: the connection leaves S_IN
            // to the right and enters S_OUT from the left.
            c.OutObjects.Add(a.ObjNumber); c.OutObjectsDir.Add(LinkDirection.right);
            c.InObjects.Add(b.ObjNumber); c.InObjectsDir.Add(LinkDirection.left);
            // In connector mode no line points are added. Otherwise a straight line runs from
            // (8,2) to (32,2).
            if (connectorsOnly) c.WithConnectors = true;
            else { c.Lines.Add(new Point(8, 2)); c.Lines.Add(new Point(32, 2)); }
            // These links are kept in step with the connection's ends so that the model loads as
            // one wired pair.
            a.SuccessorList.Add(b.ObjNumber); b.PredecessorList.Add(a.ObjNumber);
            gm.Write(file);
            GraphicEditorControl editor = Editor(host);
            editor.LoadData(file);
            File.Delete(file);
            // Each test that builds on this sheet depends on exactly four objects being loaded.
            Assert.Equal(4, editor.Data.ObjectsHashTable.Count);
            return editor;
        }

        static IGraphicSignal Find(GraphicEditorControl editor, string name)
        {
            // The as-cast turns every non-signal into null, and ?. makes that a null name, so only
            // signals can match. The first match is returned, or null when nothing matches.
            foreach (object o in editor.Data.ObjectsHashTable.Values)
                if ((o as IGraphicSignal)?.SignalName == name) return (IGraphicSignal)o;
            return null;
        }

        [Fact]
        public void RouteGoesAroundABlockOnTheGrid()
        {
            // Each GridMarkObject call takes two corners. The block at (8,8)-(12,12) lies on row
            // 10, between the start at (3,10) and the end at (20,5).
            var tool = new RoutingTool { RightWSBorder = 30, BottomWSBorder = 20 };
            tool.GridMarkObject(1, 9, 3, 11);
            tool.GridMarkObject(8, 8, 12, 12);
            tool.GridMarkObject(20, 2, 24, 12);
            tool.AddStartPoint(new Point(3, 10), LinkDirection.right);
            tool.AddEndPoint(new Point(20, 5), LinkDirection.left);
            var lines = new List<Lines>();
            var junctions = new List<Point>();
            tool.FindRoute(lines, junctions);
            // The route steps one cell right to x 4, climbs to row 5 above the middle block, then
            // runs straight to the end point at x 20.
            Assert.Equal(new[] { "3,10-4,10", "4,10-4,5", "4,5-20,5" },
                lines.ConvertAll(l => $"{l.StartPoint.X},{l.StartPoint.Y}-{l.EndPoint.X},{l.EndPoint.Y}").ToArray());
            Assert.Empty(junctions);

            // A point inside a block cannot be reached.
            tool.ClearPointLists();
            // ClearPointLists drops only the start and end points, so the three marked blocks
            // remain and (10,10) is still covered.
            tool.AddStartPoint(new Point(3, 10), LinkDirection.right);
            tool.AddEndPoint(new Point(10, 10), LinkDirection.left);
            Assert.Throws<RouteNotFoundException>(() => tool.FindRoute(lines, junctions));

            // One output wired down a column to three inputs below each other marks that column
            // three times from the same row: it stays blocked from 5 to 16 and a route passes below.
            tool = new RoutingTool { RightWSBorder = 30, BottomWSBorder = 20 };
            // The three marks share the top point (10,6) and end at rows 9, 12 and 15.
            tool.GridMarkLine(10, 6, 10, 9);
            tool.GridMarkLine(10, 6, 10, 12);
            tool.GridMarkLine(10, 6, 10, 15);
            var column = (SortedList)tool.VerticalList[10];
            // The entries are read in key order as key:value pairs. Only two entries remain, so
            // the three overlapping marks did not leave separate entries.
            Assert.Equal(new[] { "1:5", "16:0" }, column.Keys.Cast<int>().Select(k => $"{k}:{column[k]}").ToArray());
            // Both new blocks span rows 17 to 19, below the blocked span of column 10.
            tool.GridMarkObject(1, 17, 3, 19);
            tool.GridMarkObject(20, 17, 24, 19);
            tool.AddStartPoint(new Point(3, 18), LinkDirection.right);
            tool.AddEndPoint(new Point(20, 18), LinkDirection.left);
            lines.Clear();
            tool.FindRoute(lines, junctions);
            // Row 18 lies below the blocked span, so the route crosses column 10 in one straight
            // segment.
            Assert.Equal(new[] { "3,18-20,18" },
                lines.ConvertAll(l => $"{l.StartPoint.X},{l.StartPoint.Y}-{l.EndPoint.X},{l.EndPoint.Y}").ToArray());
        }

        [Fact]
        public void LoadedWorksheetValidatesAgainstItsDataUntilTheDataChanges()
        {
            var host = new Host();
            GraphicEditorControl editor = LoadSmallWorksheet(host);
            var controller = (SafeEditorController)editor.ActiveController;
            Assert.Null(host.Exit);
            // On a freshly loaded sheet, validation agrees with the data, and no emergency exit
            // has been recorded.
            Assert.True(controller.ValidateVisualData(true));

            // The rename is made on the data object after loading, so validation now reports a
            // difference.
            Find(editor, "S_OUT").SignalName = "OTHER";
            Assert.False(controller.ValidateVisualData(false));

            // A signal without a name is a difference too, not an end of the validation run.
            Find(editor, "OTHER").SignalName = null;
            Assert.False(controller.ValidateVisualData(false));
        }

        // A connection of connectors only is loaded with the connector at the output opening to its right and the one at the input to its left, as it is drawn when made.
        [Fact]
        public void ConnectorOnlyConnectionIsLoadedWithItsConnectorsFacingItsPins()
        {
            GraphicEditorControl editor = LoadSmallWorksheet(new Host(), true);
            // Ordered by anchor x, the first connector is the one beside S_IN at left 0 and the
            // second the one beside S_OUT at left 32.
            var connectors = ((SafeEditorController)editor.ActiveController).DefaultLayer.OfType<MultiStroke>().SelectMany(m => m.OfType<AutoConnector>()).OrderBy(a => a.AnchorPoint.X);
            Assert.Equal(new[] { false, true }, connectors.Select(a => a.RightConnected));
        }

        // The editor's settings are written when it closes, also where no settings file is there yet.
        [Fact]
        public void ClosedEditorWritesItsSettingsWhereNoneWereYet()
        {
            GraphicEditorControl editor = Editor(new Host());
            // A new folder named by a fresh Guid guarantees that no settings file exists there
            // yet.
            string folder = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(folder);
            editor.SetAppDataPath(folder);
            // Disposing the editor is the close that writes GraphicProperties.xml.
            editor.Dispose();
            Assert.True(File.Exists(Path.Combine(folder, "GraphicProperties.xml")));
            Directory.Delete(folder, true);
        }

        [Fact]
        public void LockedNetworkKeepsItsCrcUntilItsDataChanges()
        {
            var host = new Host();
            GraphicEditorControl editor = LoadSmallWorksheet(host);
            var controller = (SafeEditorController)editor.ActiveController;
            // Network 1 holds both signals, because Signal set their NetworkNumber to 1.
            SafeNetwork network = controller.ActualSafeNetworkManager.GetNetworkFromNumber(1);
            network.SetSafeNetworkState(SafeNetworkState.Locked, false);
            Assert.True(network.Locked);
            // Locking stores a non-zero CRC on the network data, and the check passes while the
            // data is unchanged.
            Assert.NotEqual(0u, network.SafeNetworkData.NetworkCrc);
            Assert.True(controller.ActualSafeNetworkManager.TestNetworksCRC());

            // Renaming the input signal changes the locked network's data, so the stored CRC no
            // longer matches.
            Find(editor, "S_IN").SignalName = "OTHER";
            Assert.False(controller.ActualSafeNetworkManager.TestNetworksCRC());
            // The mismatch is reported only through the return value, not through an emergency
            // exit.
            Assert.Null(host.Exit);
        }
    }
}
