/*
 * Exercises the graphic safety editor as the host uses it: an EditorHost creates the editor, which
 * sits in a shown form and is driven by the same events a user would cause. Drop and Drag raise
 * the protected drag and mouse methods of Control by reflection. OnModal, Answering and inline
 * timers deal with modal forms opened during a blocking call. MainWindow and Job call private
 * MainForm methods the way its menu entries do. Most tests end by checking that host.ExitMessage
 * stayed null.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using Host;
using Syritia.GraphicData;
using Syritia.GraphicData.Internal;
using Syritia.EasyClip;
using Syritia.ST.AFIntegration;
using Syritia.ST.Graphic;
using Syritia.ST.Graphic.GraphicSafeEditor;
using ToolBox;
using Xunit;

namespace Security.Tests
{
    public class EditorJobsTests
    {
        // A worksheet window as the host opens it: the ToolBox docked, the editor from EditorHost in a window.
        static GraphicEditorControl Open(EditorHost host, string file = null)
        {
            Prepare();
            // The editor is shown in a 900×700 form, so it has a handle and a screen position for
            // the PointToScreen call in Drop.
            GraphicEditorControl editor = host.CreateEditor(file);
            var form = new Form { Size = new Size(900, 700) };
            form.Controls.Add(editor);
            editor.Dock = DockStyle.Fill;
            form.Show();
            return editor;
        }

        // The ToolBox docked and IECResources.dll in plc/, as at the host's start.
        static void Prepare()
        {
            string plc = Path.Combine(Application.StartupPath, "plc");
            Directory.CreateDirectory(plc);
            if (!File.Exists(Path.Combine(plc, "IECResources.dll")))
                File.Copy(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "IECResources.dll"), Path.Combine(plc, "IECResources.dll"));
            // A ToolBox is made only while ToolBoxControl.Instance is null, so later calls reuse
            // the first one. Its user data goes to the temp directory.
            if (ToolBoxControl.Instance == null)
            {
                var box = new ToolBoxControl();
                box.SetUserAppDataPath(Path.GetTempPath());
                box.Initialize();
            }
        }

        /// <summary>
        /// Invokes a non-public instance method of Control by name with one argument, e.g.
        /// OnDragDrop. A wrong name makes GetMethod return null and the call fail.
        /// </summary>
        static void Raise(Control c, string name, object e) =>
            typeof(Control).GetMethod(name, BindingFlags.Instance | BindingFlags.NonPublic).Invoke(c, new[] { e });

        // Drags ToolBox data onto the editor at a view point, as the ToolBox's DoDragDrop does.
        static void Drop(GraphicEditorControl editor, string data, int x, int y)
        {
            Point p = editor.PointToScreen(new Point(x, y));
            // The drag data is a string: the current process id, a newline, then the ToolBox
            // entry. Key state 1 is the left button; all effects are allowed and Copy is the
            // current one.
            var e = new DragEventArgs(new DataObject(Process.GetCurrentProcess().Id + "\n" + data), 1, p.X, p.Y, DragDropEffects.All, DragDropEffects.Copy);
            // Enter, Over and Drop are raised in the order a real drag produces them.
            Raise(editor, "OnDragEnter", e);
            Raise(editor, "OnDragOver", e);
            Raise(editor, "OnDragDrop", e);
        }

        // Presses the left button at one view point, moves and releases at another.
        static void Drag(GraphicEditorControl editor, int x1, int y1, int x2, int y2)
        {
            Raise(editor, "OnMouseDown", new MouseEventArgs(MouseButtons.Left, 1, x1, y1, 0));
            // One move to the integer midpoint, then one to the target: 345,162 to 404,162 passes
            // through 374,162.
            Raise(editor, "OnMouseMove", new MouseEventArgs(MouseButtons.Left, 0, (x1 + x2) / 2, (y1 + y2) / 2, 0));
            Raise(editor, "OnMouseMove", new MouseEventArgs(MouseButtons.Left, 0, x2, y2, 0));
            Raise(editor, "OnMouseUp", new MouseEventArgs(MouseButtons.Left, 1, x2, y2, 0));
        }

        /// <summary>
        /// Counts every object of type T, including those marked Deleted.
        /// </summary>
        static int Count<T>(GraphicEditorControl editor) => editor.Data.ObjectsHashTable.Values.OfType<T>().Count();

        // Two blocks and an input signal from the ToolBox, pins connected with the mouse.
        static GraphicEditorControl Filled(EditorHost host)
        {
            GraphicEditorControl editor = Open(host);
            Drop(editor, "TON_S", 200, 150);
            Drop(editor, "AND_S", 400, 150);
            // The signal entry is a newline-separated list that starts with its address, %IX0.0.
            Drop(editor, "%IX0.0\n-\n%IX0.0\nSAFEBOOL\nSAFE\nINPUT", 100, 157);
            // Each drag runs from a pin at x 345 or 145 to one at 404 or 204, so Filled ends with
            // two connections.
            Drag(editor, 345, 162, 404, 162);
            Drag(editor, 145, 162, 204, 162);
            return editor;
        }

        /// <summary>
        /// Only blocks not marked Deleted are counted, because delete and cut leave the objects in
        /// the table.
        /// </summary>
        static int Blocks(GraphicEditorControl editor) => editor.Data.ObjectsHashTable.Values.OfType<IGraphicSafeFunctionBlock>().Count(b => !b.Deleted);

        // Runs the job, handing each modal form it opens to the step (forms open before are left alone).
        static void OnModal(Action job, Action<Form> step)
        {
            // Forms already open are put in seen first. HashSet.Add returns false for any form
            // handled in an earlier tick, so step runs once per new modal form.
            var seen = new HashSet<Form>(Application.OpenForms.Cast<Form>());
            using (var timer = new Timer { Interval = 50 })
            {
                timer.Tick += (s, e) =>
                {
                    foreach (Form f in Application.OpenForms.Cast<Form>().Where(f => f.Modal && f.Visible && seen.Add(f)).ToList())
                        step(f);
                };
                timer.Start();
                // job runs inside the using block, so the timer fires during job's modal loops and
                // is disposed when job returns.
                job();
            }
        }

        // The host's job: a new worksheet filled, stored, closed and loaded back equal.
        [Fact]
        public void WorksheetWithBlocksAndSignalsIsStoredAndLoadedBackEqual()
        {
            var host = new EditorHost(new[] { "ValveMonitoring" });
            GraphicEditorControl editor = Filled(host);
            // Filled yields TON_S and AND_S, one signal named EStop_1 and two connections.
            Assert.Equal(new[] { "AND_S", "TON_S" }, editor.Data.ObjectsHashTable.Values.OfType<IGraphicSafeFunctionBlock>().Select(b => b.FBName).OrderBy(n => n));
            Assert.Equal("EStop_1", editor.Data.ObjectsHashTable.Values.OfType<IGraphicSignal>().Single().SignalName);
            Assert.Equal(2, editor.Data.ConnectionList.Count);

            // GetTempFileName creates both files empty; the second stores the reopened worksheet
            // and must equal the first, except that each <HWState>NoHW becomes <HWState>Equal.
            string file = Path.GetTempFileName(), again = Path.GetTempFileName();
            editor.StoreData(file);
            // BeforeCloseEditor runs before the form is closed, as when the host closes a
            // worksheet.
            editor.BeforeCloseEditor();
            editor.FindForm().Close();
            Open(host, file).StoreData(again);
            // ExitMessage stays null here; the refused store in the next test is where it is set.
            Assert.Null(host.ExitMessage);
            // Loading has the host check the signals: EStop_1 is the project's signal at that address.
            Assert.Equal(File.ReadAllText(file).Replace("<HWState>NoHW", "<HWState>Equal"), File.ReadAllText(again));
        }

        [Fact]
        public void StoreIsRefusedWhenTheDataNoLongerMatchesItsCrc()
        {
            var host = new EditorHost(new[] { "ValveMonitoring" });
            GraphicEditorControl editor = Filled(host);
            // Renaming the signal directly in the data leaves its CRC unchanged, so StoreData must
            // write nothing and set ExitMessage.
            editor.Data.ObjectsHashTable.Values.OfType<IGraphicSignal>().Single().SignalName = "EStop_2";
            // A Guid name that does not exist yet, unlike GetTempFileName, which creates the file,
            // so File.Exists shows whether anything was written.
            string file = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".gxf");
            editor.StoreData(file);
            Assert.False(File.Exists(file));
            Assert.NotNull(host.ExitMessage);
        }

        [Fact]
        public void DeleteUndoAndRedoChangeTheWorksheet()
        {
            var host = new EditorHost(new[] { "ValveMonitoring" });
            GraphicEditorControl editor = Filled(host);
            // The drag from 90,140 to 470,215 covers both blocks and the signal, so the following
            // delete, copy or cut acts on them.
            Drag(editor, 90, 140, 470, 215);
            editor.EditDelete();
            Assert.Equal(0, Blocks(editor));
            editor.Undo();
            Assert.Equal(2, Blocks(editor));
            editor.Redo();
            Assert.Equal(0, Blocks(editor));
            Assert.Null(host.ExitMessage);
        }

        // A block moved with the mouse is put back by undo, with its pins' data, so the checksum agrees and the editor goes on.
        [Fact]
        public void MovedBlockIsPutBackByUndo()
        {
            var host = new EditorHost(new[] { "ValveMonitoring" });
            GraphicEditorControl editor = Open(host);
            Drop(editor, "TON_S", 200, 150);
            IGraphicSafeFunctionBlock block = editor.Data.ObjectsHashTable.Values.OfType<IGraphicSafeFunctionBlock>().Single();
            Drag(editor, 230, 185, 230, 335);
            // Top is in worksheet units, not pixels: the 150-pixel move takes it from 24 to 48,
            // and undo brings back 24.
            Assert.Equal(48, block.Top);
            editor.Undo();
            Assert.Equal(24, block.Top);
            Assert.Null(host.ExitMessage);
        }

        // Copied blocks and connections are pasted as new ones (own numbers and instance names) that undo takes away; cut ones are pasted back.
        [Fact]
        public void CopyPasteAndCutPasteBlocksWithTheirConnections()
        {
            var host = new EditorHost(new[] { "ValveMonitoring" });
            GraphicEditorControl editor = Filled(host);
            Func<int> connections = () => editor.Data.ConnectionList.Cast<IGraphicConnection>().Count(c => !c.Deleted);
            Drag(editor, 90, 140, 470, 215);
            editor.EditCopy();
            editor.EditPaste();
            // Ordering by ObjNumber puts the original first, so the pasted TON_S carries TON_S_2.
            var tons = editor.Data.ObjectsHashTable.Values.OfType<IGraphicSafeFunctionBlock>().Where(b => b.FBName == "TON_S").OrderBy(b => b.ObjNumber).ToList();
            Assert.Equal(new[] { "TON_S_1", "TON_S_2" }, tons.Select(b => b.InstanceName));
            Assert.Equal(4, Blocks(editor));
            // connections counts only those not marked Deleted; the pasted selection brings its
            // own two connections, doubling both counts.
            Assert.Equal(4, connections());
            editor.Undo();
            Assert.Equal(2, Blocks(editor));
            Assert.Equal(2, connections());
            Drag(editor, 90, 140, 470, 215);
            // After the cut no live block is left, and pasting brings back both with their two
            // connections.
            editor.EditCut();
            Assert.Equal(0, Blocks(editor));
            editor.EditPaste();
            Assert.Equal(2, Blocks(editor));
            Assert.Equal(2, connections());
            Assert.Null(host.ExitMessage);
        }

        // A stored worksheet holding TON_S_0 beside TON_S_1: a block dropped into it takes the next free number, 2, not the used 1.
        [Fact]
        public void DroppedBlockGetsAFreeInstanceNameBesideNumberZero()
        {
            var host = new EditorHost(new[] { "ValveMonitoring" });
            GraphicEditorControl editor = Filled(host);
            Drag(editor, 90, 140, 470, 215);
            editor.EditCopy();
            editor.EditPaste();
            string file = Path.GetTempFileName();
            editor.StoreData(file);
            // Rewrite turns the first TON_S_2 in the stored file into TON_S_0 before it is loaded.
            GraphicEditorControl loaded = Open(host, Rewrite(file, "TON_S_2", "TON_S_0"));
            Drop(loaded, "TON_S", 600, 150);
            Assert.Null(host.ExitMessage);
            Assert.Equal(new[] { "TON_S_0", "TON_S_1", "TON_S_2" }, loaded.Data.ObjectsHashTable.Values.OfType<IGraphicSafeFunctionBlock>().Where(b => b.FBName == "TON_S" && !b.Deleted).Select(b => b.InstanceName).OrderBy(n => n));
        }

        [Fact]
        public void ZoomOverviewAndPrintShowTheWorksheet()
        {
            var host = new EditorHost(new[] { "ValveMonitoring" });
            GraphicEditorControl editor = Filled(host);
            editor.ZoomIn();
            // ZoomIn makes DocScale greater than 1, and ZoomNorm sets it back to exactly 1.
            Assert.True(editor.DocScale > 1);
            editor.ZoomNorm();
            Assert.Equal(1f, editor.DocScale);
            editor.ShowOverview();
            Assert.True(editor.OverviewIsVisible());

            // Print returns one bitmap per page. The pixel at 205,130 of the only page must not be
            // white, which shows that the worksheet was drawn.
            var pages = EditorHost.Print(editor);
            Assert.Single(pages);
            Assert.NotEqual(Color.White.ToArgb(), pages[0].GetPixel(205, 130).ToArgb());
            // With ArrangeObjectsForPrint set, the worksheet still fits on one page.
            host.ArrangeObjectsForPrint = true;
            Assert.Single(EditorHost.Print(editor));
            Assert.Null(host.ExitMessage);
        }

        [Fact]
        public void OnlineShowsTheControllersValuesAndForcing()
        {
            // PlcLoggedOn is set on the host, and SwitchOnline must return true.
            var host = new EditorHost(new[] { "ValveMonitoring" }) { PlcLoggedOn = true };
            GraphicEditorControl editor = Filled(host);
            Assert.True(editor.SwitchOnline());
            ProjectSignal.Find("EStop_1").Value = "FALSE";
            // The editor takes values at each refresh: after EStop_1 is set back to TRUE, the node
            // still shows False until the next RefreshOnlineValues.
            host.RefreshOnlineValues(editor);
            ProjectSignal.Find("EStop_1").Value = "TRUE";
            var controller = (SafeEditorController)editor.ActiveController;
            // GetGraphicNode maps a data object's ObjNumber to its node, whose GoText children
            // hold the displayed texts.
            var signal = (Northwoods.Go.GoGroup)controller.GetGraphicNode(editor.Data.ObjectsHashTable.Values.OfType<IGraphicSignal>().Single().ObjNumber);
            Func<bool> shows = () => signal.OfType<Northwoods.Go.GoText>().Any(t => t.Text == "True");
            Assert.True(signal.OfType<Northwoods.Go.GoText>().Any(t => t.Text == "False"));
            // Forcing %IX0.0 to TRUE must be accepted, and the next refresh shows True.
            Assert.True(host.ForceDiagnosticSignalToTrue("%IX0.0"));
            host.RefreshOnlineValues(editor);
            Assert.True(shows());
            editor.SwitchOffline();
        }

        [Fact]
        public void NewVariableIsPushedIntoTheToolBox()
        {
            var host = new EditorHost(new[] { "ValveMonitoring" });
            GraphicEditorControl editor = Filled(host);
            // The entry starts with SafeVariable and the ToolBox's prefix for dynamic entries
            // before the name SafeVar.
            Drop(editor, "SafeVariable\n" + ToolBoxControl.Instance.PrototypePrefixForDynamics + "SafeVar\nSafeVariable\nSAFEBOOL\nSAFE\nINOUT\nTRUE\nVariables", 100, 182);
            // The variable is the signal whose LocalVariableNumber is not 0, which sets it apart
            // from the input signal.
            IGraphicSignal variable = editor.Data.ObjectsHashTable.Values.OfType<IGraphicSignal>().Single(s => s.LocalVariableNumber != 0);
            Assert.True(ToolBoxControl.Instance.EntryExists("Variables", variable.SignalName));
        }

        [Fact]
        public void NetworkLockedFromItsMenuIsStoredAndLoadedLocked()
        {
            var host = new EditorHost(new[] { "ValveMonitoring" });
            GraphicEditorControl editor = Filled(host);
            ((SafeEditorController)editor.ActiveController).ActualSafeNetworkManager.GetNetworkFromNumber(1).Locked_Command(null, EventArgs.Empty);
            editor.CheckConnections();
            string file = Path.GetTempFileName();
            editor.StoreData(file);
            var loaded = (SafeEditorController)Open(host, file).ActiveController;
            // Reopened through the same host, network 1 must still be locked.
            Assert.True(loaded.ActualSafeNetworkManager.GetNetworkFromNumber(1).Locked);
            Assert.Null(host.ExitMessage);
        }

        [Fact]
        public void SignalInfoCommentShowsTheProjectsDescriptionAndAsksTheHostForTheSignalInfo()
        {
            var host = new EditorHost(new[] { "ValveMonitoring" });
            GraphicEditorControl editor = Filled(host);
            var controller = (SafeEditorController)editor.ActiveController;
            var signal = controller.GetGraphicNode(editor.Data.ObjectsHashTable.Values.OfType<IGraphicSignal>().Single().ObjNumber);
            // The menu handler adds a comment flagged IsSignalDescription that holds the project's
            // description of EStop_1.
            signal.menuItemAddSignalInfoComment_Click(null, EventArgs.Empty);
            IGraphicComment comment = editor.Data.ObjectsHashTable.Values.OfType<IGraphicComment>().Single();
            Assert.True(comment.IsSignalDescription);
            Assert.Contains("Emergency stop, channel 1", comment.Text);

            string asked = null;
            // Editing the info comment raises SignalInfoRequested with the signal's name.
            host.SignalInfoRequested += name => asked = name;
            controller.GetGraphicNode(comment.ObjNumber).menuItemEditSignalInfoComment_Click(null, EventArgs.Empty);
            Assert.Equal("EStop_1", asked);
            Assert.Null(host.ExitMessage);
        }

        // Split below the blocks from the worksheet's menu and merged back from the new network's menu (the editor CRC back as before);
        // then network 1 locked and certified, keeping the CRC taken at locking.
        [Fact]
        public void NetworkIsSplitMergedBackAndCertified()
        {
            var host = new EditorHost(new[] { "ValveMonitoring" });
            GraphicEditorControl editor = Filled(host);
            var controller = (SafeEditorController)editor.ActiveController;
            // Counts the live SafeNetworks in the controller's default layer.
            Func<int> networks = () => controller.DefaultLayer.OfType<SafeNetwork>().Count(n => !n.Deleted);
            int count = networks();
            uint crc = controller.ActualCRC;
            // The mouse is placed at 300,300 and the private split handler is invoked as its menu
            // entry would be; the new network is then found at height 300.
            Raise(editor, "OnMouseMove", new MouseEventArgs(MouseButtons.None, 0, 300, 300, 0));
            typeof(SafeEditorController).GetMethod("menuItemSplitSafeNetwork_Click", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(controller, new object[] { null, EventArgs.Empty });
            Assert.Equal(count + 1, networks());
            // The split changes ActualCRC, and merging brings back exactly the earlier value.
            Assert.NotEqual(crc, controller.ActualCRC);
            controller.ActualSafeNetworkManager.GetNetworkFromVertPos(300).MergeSafeNetwork_Command(null, EventArgs.Empty);
            Assert.Equal(count, networks());
            Assert.Equal(crc, controller.ActualCRC);

            SafeNetwork network = controller.ActualSafeNetworkManager.GetNetworkFromNumber(1);
            network.Locked_Command(null, EventArgs.Empty);
            uint locked = network.SafeNetworkData.NetworkCrc;
            network.Certified_Command(null, EventArgs.Empty);
            Assert.True(network.Certified && network.Locked);
            // A nonzero CRC at locking keeps the equality below from comparing two unset values.
            Assert.NotEqual(0u, locked);
            Assert.Equal(locked, network.SafeNetworkData.NetworkCrc);
            Assert.True(controller.ActualSafeNetworkManager.TestNetworksCRC());
            Assert.Null(host.ExitMessage);
        }

        // A signal dropped with its pin on a block's pin is connected to it.
        [Fact]
        public void DroppedSignalIsAutoConnected()
        {
            var host = new EditorHost(new[] { "ValveMonitoring" });
            GraphicEditorControl editor = Open(host);
            Drop(editor, "AND_S", 400, 150);
            // In Filled the signal is dropped at 100,157 and needs a drag; here it is dropped at
            // 355,157, next to AND_S at 400,150.
            Drop(editor, "%IX0.0\n-\n%IX0.0\nSAFEBOOL\nSAFE\nINPUT", 355, 157);
            Assert.Single(editor.Data.ConnectionList);
            Assert.Null(host.ExitMessage);
        }

        // Adds a comment from the worksheet's menu, types the text into it and takes the focus away.
        static SafeEditorController TypeComment(GraphicEditorControl editor, string text)
        {
            var controller = (SafeEditorController)editor.ActiveController;
            // The mouse move sets where the new comment goes, and the private menu handler is
            // invoked by reflection.
            Raise(editor, "OnMouseMove", new MouseEventArgs(MouseButtons.None, 0, 300, 250, 0));
            typeof(SafeEditorController).GetMethod("menuItemComment_Click", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(controller, new object[] { null, EventArgs.Empty });
            // Single throws unless the menu entry opened exactly one TextBox in the view.
            TextBox box = controller.MyView.Controls.OfType<TextBox>().Single();
            box.Text = text;
            // Raising OnLostFocus ends the edit as leaving the box would.
            Raise(box, "OnLostFocus", EventArgs.Empty);
            return controller;
        }

        // A comment added from the worksheet's menu and typed ends its edit when the text box loses the focus and is stored;
        // a signal's info comment is drawn with its text.
        [Fact]
        public void CommentsAreStoredAndDrawnWithTheirText()
        {
            var host = new EditorHost(new[] { "ValveMonitoring" });
            GraphicEditorControl editor = Filled(host);
            SafeEditorController controller = TypeComment(editor, "Door guard check");
            // TransactionLevel 0 shows that the comment edit's undo transaction was closed.
            Assert.Equal(0, controller.MyView.Document.UndoManager.TransactionLevel);
            string file = Path.GetTempFileName();
            editor.StoreData(file);
            Assert.Contains("<Text>Door guard check</Text>", File.ReadAllText(file));

            controller.GetGraphicNode(editor.Data.ObjectsHashTable.Values.OfType<IGraphicSignal>().Single().ObjNumber).menuItemAddSignalInfoComment_Click(null, EventArgs.Empty);
            // Picked by IsSignalDescription, because the typed comment is also in the table.
            IGraphicComment info = editor.Data.ObjectsHashTable.Values.OfType<IGraphicComment>().Single(c => c.IsSignalDescription);
            Assert.Contains(controller.GetGraphicNode(info.ObjNumber).OfType<Northwoods.Go.GoText>(), t => t.Text.Contains("Emergency stop, channel 1"));
            Assert.Null(host.ExitMessage);
        }

        // A comment typed with only spaces ends its edit transaction like any other comment edit.
        [Fact]
        public void CommentOfOnlySpacesEndsItsTransaction()
        {
            var host = new EditorHost(new[] { "ValveMonitoring" });
            GraphicEditorControl editor = Filled(host);
            SafeEditorController controller = TypeComment(editor, "   ");
            Assert.Equal(0, controller.MyView.Document.UndoManager.TransactionLevel);
            Assert.Null(host.ExitMessage);
        }

        // A dual signal moved as the dragging tool moves it keeps channel two four line grid rows below channel one in the data.
        [Fact]
        public void MovedDualSignalKeepsChannelTwoBelowChannelOne()
        {
            var host = new EditorHost(new[] { "ValveMonitoring" });
            GraphicEditorControl editor = Open(host);
            // A dual signal is dropped as two single-signal entries, %IX0.0 and %IX0.1, in one
            // drag.
            Drop(editor, "%IX0.0\n-\n%IX0.0\nSAFEBOOL\nSAFE\nINPUT\n%IX0.1\n-\n%IX0.1\nSAFEBOOL\nSAFE\nINPUT", 100, 200);
            var controller = (SafeEditorController)editor.ActiveController;
            IGraphicDualSignal dual = editor.Data.ObjectsHashTable.Values.OfType<IGraphicDualSignal>().Single();
            var node = controller.GetGraphicNode(dual.ObjNumber);
            // DoMove gets the current and new locations, as the dragging tool passes them.
            node.DoMove(editor, node.Location, new PointF(100, 300));
            // Ordering by Address puts %IX0.0 first, so the expected pair is the dual's Top and
            // Top + 4.
            IGraphicSignal[] channels = editor.Data.ObjectsHashTable.Values.OfType<IGraphicSignal>().OrderBy(c => c.Address).ToArray();
            Assert.Equal(new[] { dual.Top, dual.Top + 4 }, channels.Select(c => c.Top));
            Assert.Null(host.ExitMessage);
        }

        [Fact]
        public void PrintSetupListsTheNetworksByName()
        {
            GraphicEditorControl editor = Filled(new EditorHost(new[] { "ValveMonitoring" }));
            string[] rows = null;
            // ShowPrintInitializeDialog is modal; OnModal reads its network list and then cancels.
            OnModal(editor.ShowPrintInitializeDialog, f =>
            {
                rows = f.Controls.Find("NetworkSelectionList", true).OfType<ListView>().Single().Items.Cast<ListViewItem>().Select(i => i.Text).ToArray();
                f.DialogResult = DialogResult.Cancel;
            });
            // One row for Filled's one network.
            Assert.Equal(new[] { "1 Network Comment" }, rows);
        }

        // A network stored as an EasyClip template and dropped from the ToolBox inserts its blocks and connections.
        [Fact]
        public void NetworkStoredAsTemplateIsInsertedWhenDropped()
        {
            var host = new EditorHost(new[] { "ValveMonitoring" });
            GraphicEditorControl editor = Filled(host);
            var manager = (ITemplateManager)AFHost.GetService(typeof(ITemplateManager));
            // A random six-character suffix makes Single find only this run's template.
            string name = "Net " + Guid.NewGuid().ToString("N").Substring(0, 6);
            Action<Form> confirm = f =>
            {
                // Fills any textBoxName and clicks the first OK or Yes button, so it answers both
                // the export's naming dialog and the removal question.
                foreach (Control c in f.Controls.Find("textBoxName", true)) c.Text = name;
                f.Controls.OfType<Button>().First(b => b.Text.Replace("&", "") == "OK" || b.Text.Replace("&", "") == "Yes").PerformClick();
            };
            OnModal(() => ((SafeEditorController)editor.ActiveController).ActualSafeNetworkManager.GetNetworkFromNumber(1).ExportNetwork_Command(null, EventArgs.Empty), confirm);
            // Dropping "Template: " followed by the template XML inserts its network, taking two
            // blocks to four and two connections to four.
            Drop(editor, "Template: " + manager.Templates.Single(t => t.Name == name).Content.OuterXml, 100, 400);
            // The template is removed again, and confirm answers the question this raises.
            OnModal(() => manager.RemoveTemplate(name), confirm);
            Assert.Null(host.ExitMessage);
            Assert.Equal(4, Blocks(editor));
            Assert.Equal(4, editor.Data.ConnectionList.Cast<IGraphicConnection>().Count(c => !c.Deleted));
        }

        // The host's main window with its Editor menu, and one of its (private) jobs called as its menu entry does.
        static MainForm MainWindow()
        {
            // Prepare runs before MainForm is made.
            Prepare();
            var main = new MainForm();
            main.Show();
            return main;
        }

        /// <summary>
        /// Invokes a private MainForm method by name and returns its result.
        /// </summary>
        static object Job(MainForm main, string name, params object[] args) =>
            typeof(MainForm).GetMethod(name, BindingFlags.Instance | BindingFlags.NonPublic).Invoke(main, args);

        // Runs the job, closing each modal box the host shows meanwhile; their captions.
        static List<string> Answering(Action job)
        {
            var captions = new List<string>();
            using (var timer = new Timer { Interval = 50 })
            {
                timer.Tick += (s, e) =>
                {
                    // Every visible modal form is closed on each tick, and its caption is kept in
                    // the order found.
                    foreach (Form f in Application.OpenForms.Cast<Form>().Where(f => f.Modal && f.Visible).ToList())
                    { captions.Add(f.Text); f.Close(); }
                };
                timer.Start();
                job();
            }
            return captions;
        }

        static string Rewrite(string file, string pattern, string replacement)
        {
            // Only the first match is replaced, and the file is written back as UTF-16
            // (Encoding.Unicode).
            File.WriteAllText(file, new Regex(pattern).Replace(File.ReadAllText(file), replacement, 1), Encoding.Unicode);
            return file;
        }

        // A worksheet whose loading ends in an emergency exit (a connection naming an object that isn't there) is reported
        // and closed; after a refused store, the next store is judged by its own outcome.
        [Fact]
        public void BrokenWorksheetIsReportedAndClosedAndEachStoreIsJudgedByItself()
        {
            string file = Path.GetTempFileName();
            Filled(new EditorHost(new[] { "ValveMonitoring" })).StoreData(file);
            // The first InObjects entry becomes 999.
            Rewrite(file, "<InObjects><long>\\d+", "<InObjects><long>999");
            MainForm main = MainWindow();
            // OpenWorksheet returns null and shows one box captioned with the product name, and no
            // MDI child stays open.
            Assert.Equal(new[] { Application.ProductName }, Answering(() => Assert.Null(Job(main, "OpenWorksheet", file))));
            Assert.Empty(main.MdiChildren);

            // Casting null to string makes args an array holding one null, not a null array.
            var editor = (GraphicEditorControl)Job(main, "OpenWorksheet", (string)null);
            Drop(editor, "%IX0.0\n-\n%IX0.0\nSAFEBOOL\nSAFE\nINPUT", 100, 157);
            IGraphicSignal signal = editor.Data.ObjectsHashTable.Values.OfType<IGraphicSignal>().Single();
            string stored = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".gxf");
            // StoreWorksheet stores to the path in the form's AccessibleDescription, which is a
            // new Guid name here.
            editor.FindForm().AccessibleDescription = stored;
            signal.SignalName = "EStop_2";
            // A renamed signal makes the store show one box and write nothing.
            Assert.Single(Answering(() => Job(main, "StoreWorksheet", false)));
            Assert.False(File.Exists(stored));
            signal.SignalName = "EStop_1";
            // With the name back, the next store shows no box, writes the file and sets StatusText
            // to "Stored" plus the path.
            Assert.Empty(Answering(() => Job(main, "StoreWorksheet", false)));
            Assert.True(File.Exists(stored));
            Assert.Equal("Stored " + stored, main.StatusText);
            main.Close();
        }

        // A stored worksheet whose comment lies outside every network opens with the repair dialog; confirmed, the comment is gone.
        [Fact]
        public void StoredWorksheetWithAStrayCommentOpensWithTheRepairDialog()
        {
            var host = new EditorHost(new[] { "ValveMonitoring" });
            GraphicEditorControl editor = Filled(host);
            var controller = (SafeEditorController)editor.ActiveController;
            controller.GetGraphicNode(editor.Data.ObjectsHashTable.Values.OfType<IGraphicSignal>().Single().ObjNumber).menuItemAddSignalInfoComment_Click(null, EventArgs.Empty);
            string file = Path.GetTempFileName();
            editor.StoreData(file);
            // Moves the first GraphicComment's Top to 500. The lazy .*? stops at the first <Top>
            // after the type, and ${1} keeps the matched prefix.
            Rewrite(file, "(GraphicComment\">.*?<Top>)\\d+", "${1}500");
            bool shown = false;
            using (var timer = new Timer { Interval = 50 })
            {
                timer.Tick += (s, e) =>
                {
                    // Every CommentRepairDialog opened while loading is answered OK, and shown
                    // records that one appeared.
                    foreach (Form f in Application.OpenForms.OfType<GraphicResources.Dialogs.CommentRepairDialog>().ToList())
                    { shown = true; f.DialogResult = DialogResult.OK; }
                };
                timer.Start();
                editor = Open(host, file);
            }
            Assert.True(shown);
            // The repaired comment is still in the table but marked Deleted.
            Assert.True(editor.Data.ObjectsHashTable.Values.OfType<IGraphicComment>().Single().Deleted);
            Assert.Null(host.ExitMessage);
        }

        // Log off while offline changes nothing: after Log on, Log off, Log off the worksheet is still edited.
        [Fact]
        public void LogOffTwiceLeavesEditingWorking()
        {
            MainForm main = MainWindow();
            var editor = (GraphicEditorControl)Job(main, "OpenWorksheet", (string)null);
            // Online, then offline twice; the second false is the log-off while already offline.
            Job(main, "SetOnline", editor, true);
            Job(main, "SetOnline", editor, false);
            Job(main, "SetOnline", editor, false);
            Drop(editor, "AND_S", 400, 150);
            // Dropping AND_S afterwards must still add a block.
            Assert.Equal(1, Blocks(editor));
            main.Close();
        }

        // (A name of its own: another open worksheet pushes its variables again when it is activated.)
        [Fact]
        public void ClosingTheWorksheetRemovesItsVariablesFromTheToolBox()
        {
            MainForm main = MainWindow();
            var editor = (GraphicEditorControl)Job(main, "OpenWorksheet", (string)null);
            Drop(editor, "SafeVariable\n" + ToolBoxControl.Instance.PrototypePrefixForDynamics + "ClosedVar\nSafeVariable\nSAFEBOOL\nSAFE\nINOUT\nTRUE\nVariables", 100, 182);
            // The name is read back from the data, not taken from the entry.
            string name = editor.Data.ObjectsHashTable.Values.OfType<IGraphicSignal>().Single().SignalName;
            Assert.True(ToolBoxControl.Instance.EntryExists("Variables", name));
            // Closing the worksheet's form removes that variable from Variables.
            editor.FindForm().Close();
            Assert.False(ToolBoxControl.Instance.EntryExists("Variables", name));
            main.Close();
        }

        // Online, the signal's debug dialog shows the host's value of the signal; the value set there is the one the editor shows.
        [Fact]
        public void DebugDialogShowsTheOnlineValueAndSetsTheOneTheEditorShows()
        {
            var host = new EditorHost(new[] { "ValveMonitoring" }) { PlcLoggedOn = true };
            GraphicEditorControl editor = Filled(host);
            editor.SwitchOnline();
            // A refresh first, so the node shows the online value before the dialog opens.
            host.RefreshOnlineValues(editor);
            var controller = (SafeEditorController)editor.ActiveController;
            var node = controller.GetGraphicNode(editor.Data.ObjectsHashTable.Values.OfType<IGraphicSignal>().Single().ObjNumber);
            ProjectSignal signal = ProjectSignal.Find("EStop_1");
            string shown = null;
            using (var timer = new Timer { Interval = 50 })
            {
                timer.Tick += (s, e) =>
                {
                    // The dialog is found by its caption. Its one label holds the online value
                    // text, and its one text box takes the new value.
                    foreach (Form f in Application.OpenForms.Cast<Form>().Where(f => f.Visible && f.Text == "Debug EStop_1").ToList())
                    {
                        shown = f.Controls.OfType<Label>().Single().Text;
                        f.Controls.OfType<TextBox>().Single().Text = "FALSE";
                        f.DialogResult = DialogResult.OK;
                    }
                };
                timer.Start();
                node.DebugDialog_Command(null, EventArgs.Empty);
                // Pumps messages for up to 500 rounds of 10 ms, about 5 s, until the value reaches
                // FALSE.
                for (int i = 0; i < 500 && signal.Value != "FALSE"; i++)
                {
                    Application.DoEvents();
                    System.Threading.Thread.Sleep(10);
                }
            }
            Assert.Contains("Online value: TRUE", shown);
            Assert.True(node.OfType<Northwoods.Go.GoText>().Any(t => t.Text == "False"));
            // EStop_1 is put back to TRUE, the value the other tests start from.
            signal.Value = "TRUE";
            editor.SwitchOffline();
        }

        // Library > Update libraries to 1.1 changes the host's one list of the project's libraries in place (LibraryJobs.cs): the
        // open worksheet's host then finds the blocks in 1.1, and 1.1's new block is placed with its pins.
        [Fact]
        public void AfterALibraryUpdateTheOpenWorksheetPlacesTheNewVersionsBlockWithItsPins()
        {
            MainForm main = MainWindow();
            var editor = (GraphicEditorControl)Job(main, "OpenWorksheet", (string)null);
            var libraries = (List<string>)typeof(MainForm).GetField("projectLibraries", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(main);
            libraries[libraries.IndexOf("ValveMonitoring")] = "ValveMonitoring_V1_1";
            // The library path must now end in the V1_1 directory followed by a separator.
            Assert.EndsWith("ValveMonitoring_V1_1" + Path.DirectorySeparatorChar, ((EditorHost)editor.FindForm().Tag).GetAbsolutLibraryPath("SF_ValveGroupControl_V1_00"));
            Drop(editor, "SF_ValveGroupControl_V1_00", 300, 150);
            IGraphicSafeFunctionBlock block = editor.Data.ObjectsHashTable.Values.OfType<IGraphicSafeFunctionBlock>().Single();
            // ChildList holds the pins' object numbers; each is resolved to its parameter name,
            // giving eleven names in pin order.
            Assert.Equal("VS_1 VS_2 VS_3 VS_4 USED OUT_1 OUT_2 OUT_3 OUT_4 V_OK ADIAG", string.Join(" ", block.ChildList.Select(n => ((IGraphicParameter)editor.Data.GetInterfaceFromObjNumber(n)).ParameterName)));
            main.Close();
        }

        // With Editor > Wiring control checked, the signal under the mouse in the online editor is forced TRUE until the mouse leaves it.
        [Fact]
        public void WiringControlFromTheEditorMenuForcesTheSignalUnderTheMouse()
        {
            MainForm main = MainWindow();
            var editor = (GraphicEditorControl)Job(main, "OpenWorksheet", (string)null);
            Drop(editor, "%IX0.2\n-\n%IX0.2\nSAFEBOOL\nSAFE\nINPUT", 100, 157);
            var host = (EditorHost)editor.FindForm().Tag;
            var node = (Northwoods.Go.GoGroup)((SafeEditorController)editor.ActiveController).GetGraphicNode(editor.Data.ObjectsHashTable.Values.OfType<IGraphicSignal>().Single().ObjNumber);
            Func<string, bool> shows = text => node.OfType<Northwoods.Go.GoText>().Any(t => t.Text == text);
            // The Wiring control entry toggles Checked and the static
            // EditorHost.WiringControlEnabled.
            ToolStripMenuItem wiring = main.Menu("Editor").DropDownItems.OfType<ToolStripMenuItem>().Single(i => i.Text == "Wiring control");
            wiring.PerformClick();
            Assert.True(wiring.Checked);
            Job(main, "SetOnline", editor, true);
            // 120,162 lies over the signal dropped at 100,157, so it is forced and shows True. At
            // 600,400 the mouse has left it, and it shows False.
            Raise(editor, "OnMouseMove", new MouseEventArgs(MouseButtons.None, 0, 120, 162, 0));
            host.RefreshOnlineValues(editor);
            Assert.True(shows("True"));
            Raise(editor, "OnMouseMove", new MouseEventArgs(MouseButtons.None, 0, 600, 400, 0));
            host.RefreshOnlineValues(editor);
            Assert.True(shows("False"));
            // The second click clears the static flag again.
            wiring.PerformClick();
            Assert.False(EditorHost.WiringControlEnabled);
            main.Close();
        }
    }
}
