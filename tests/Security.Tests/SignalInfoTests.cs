/*
 * Drives the signal info view under a stub security manager installed as
 * UtlSecurityManager.ServiceProvider; Dispose puts back the provider captured when the test
 * instance was built. CreateView deletes the saved layout file, sets the stub's answer, fills the
 * view with three signals, makes it read-only unless writing is granted, and records each
 * ListChanged as "id=value". Run shows the view and feeds it steps from a WinForms timer, one per
 * tick. After the view closes it rethrows the first failure. The tests cover editing, read-only
 * rights, the discard prompt on Cancel, saved size and groupings, and the host's MainForm path.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using Host;
using SignalInfoView;
using Syncfusion.Windows.Forms.Grid;
using Syncfusion.Windows.Forms.Grid.Grouping;
using Syritia.SecurityManager;
using Syritia.UtlCLibServiceProvider;
using Xunit;

namespace Security.Tests
{
    public class SignalInfoTests : IDisposable
    {
        /// <summary>
        /// xUnit builds a new instance for each test, so each test captures and restores the
        /// provider that was in place before it.
        /// </summary>
        private readonly IServiceProvider previous = UtlSecurityManager.ServiceProvider;

        public void Dispose() => UtlSecurityManager.ServiceProvider = previous;

        /// <summary>The security manager the host would register: it grants or refuses writing signals.</summary>
        private sealed class Rights : IServiceProvider, ISecurityManager
        {
            /// <summary>
            /// Returned only for WriteSignalVariable; every other activity gets Undefined.
            /// </summary>
            public Authorization Answer;
            public object GetService(Type type) => type == typeof(ISecurityManager) ? this : null;
            public void GetAuthorization(RequestedActivity activity, out Authorization authorization) =>
                authorization = activity == RequestedActivity.WriteSignalVariable ? this.Answer : Authorization.Undefined;
            /// <summary>
            /// These members throw, so any call the view makes to them fails the test.
            /// </summary>
            public int VerifyConfiguration() => throw new NotSupportedException();
            public int LogOn(string userName, string password) => throw new NotSupportedException();
            public int LogOff() => throw new NotSupportedException();
            public int GetCurrentUserName(out string userName) => throw new NotSupportedException();
            public int GetCurrentAccessLevel(out AccessLevel accessLevel) => throw new NotSupportedException();
            public int LoadAuthorizationConfiguration(string configurationFileName) => throw new NotSupportedException();
            public int IsProjectPasswordManagerActive(out bool isPrjPwdManActive) => throw new NotSupportedException();
        }

        /// <summary>
        /// One shared stub; each test sets Answer before the view asks for it.
        /// </summary>
        private static readonly Rights rights = new Rights();

        /// <summary>
        /// Every signal starts with the value "FALSE", and its safe or standard name follows the
        /// safe flag.
        /// </summary>
        private static SignalInfo Signal(string id, string name, SignalInfoType type, int device, bool safe) => new SignalInfo
        {
            Id = id, Name = name, Description = name + " signal", Value = "FALSE", SignalType = type, SignalTypeName = type.ToString(),
            DevicePosition = device, DeviceName = "Device " + device, IsSafeSignal = safe, SafeStandardName = safe ? "Safe" : "Standard",
        };

        /// <summary>Creates and fills the view as 017's controller does, with the user's rights.</summary>
        private static ISignalInfoView CreateView(Authorization answer, List<string> changes)
        {
            StringBuilder path = new StringBuilder();
            UtlCLibService.Instance.GetApplicationDataPath(path);
            // Removes the saved size and groupings, so settings written when an earlier view
            // closed do not shape this one.
            File.Delete(Path.Combine(path.ToString(), "SignalInfoView.xml"));
            rights.Answer = answer;
            // The provider is installed before the view is built so that the view can query
            // rights.
            UtlSecurityManager.ServiceProvider = rights;
            ISignalInfoView view = SignalInfoViewFactory.CreateView();
            // Two safe inputs on device 1 and a standard output on device 2. "Test" comes back
            // later as the prompt title, and "A" as the start record.
            view.Initialize(new[] { Signal("1", "A", SignalInfoType.Input, 1, true), Signal("2", "B", SignalInfoType.Input, 1, true), Signal("3", "C", SignalInfoType.Output, 2, false) }, "Test", "A");
            // Any answer other than Granted, including Undefined, locks the view.
            view.IsReadOnly = answer != Authorization.Granted;
            // Hooked up after Initialize, so filling the view records nothing. Each change adds
            // the Id and Value of the changed row, for example "1=TRUE".
            view.ListChanged += (sender, e) => changes.Add(((ISignalInfoView)sender)[e.NewIndex].Id + "=" + ((ISignalInfoView)sender)[e.NewIndex].Value);
            return view;
        }

        /// <summary>Shows the view modally (view.Show) and runs one step per timer tick while it is open.</summary>
        private static DialogResult Run(ISignalInfoView view, params Action<Form>[] steps)
        {
            Form form = (Form)view;
            Exception error = null;
            // Counts timer ticks; each tick's count picks the step it runs.
            int tick = 0;
            bool closed = false;
            // Set as the view closes (under Mono inside the click that closes it, before its modal loop ends),
            // so a step queued after a close that asked nothing does not run.
            form.FormClosed += (s, e) => closed = true;
            using (Timer timer = new Timer { Interval = 50 })
            {
                // Each step runs on its own message (BeginInvoke), so a step that opens a modal prompt
                // leaves the timer free to run the next step inside the prompt's loop.
                timer.Tick += (s, e) =>
                {
                    // The index is taken before the action is queued, so each queued action keeps
                    // its own step.
                    int step = tick++;
                    form.BeginInvoke((Action)(() =>
                    {
                        if (closed)
                            return;
                        try
                        {
                            // Ticks after the last step run nothing until the count passes
                            // steps.Length + 40. With two steps, tick 43 throws, about two seconds
                            // after the steps at the 50 ms interval.
                            if (step >= 0 && step < steps.Length)
                                steps[step](form);
                            else if (step > steps.Length + 40)
                                throw new TimeoutException("the view did not close");
                        }
                        catch (Exception ex)
                        {
                            // Keeps only the first failure.
                            error = error ?? ex;
                            // Pushes the counter far below zero so that later ticks fall outside
                            // the step range while the view closes. Half of MinValue leaves room
                            // to count up without overflow.
                            tick = int.MinValue / 2;
                            // Open prompts are closed first, so the view's own modal loop can end.
                            foreach (Form prompt in Application.OpenForms.Cast<Form>().Where(o => o != form && o.Modal).ToList())
                                prompt.Close();
                            // Setting DialogResult on the modal view closes it.
                            form.DialogResult = DialogResult.OK;
                        }
                    }));
                };
                timer.Start();
                // Blocks while the view is open; the steps run inside this call.
                DialogResult result = view.Show();
                // The form is disposed before any failure is rethrown.
                form.Dispose();
                if (error != null)
                    System.Runtime.ExceptionServices.ExceptionDispatchInfo.Capture(error).Throw();
                return result;
            }
        }

        /// <summary>
        /// Depth-first search: returns the root itself if it has the type, otherwise the first
        /// match among its children in order.
        /// </summary>
        private static T Find<T>(Control root) where T : Control =>
            root as T ?? root.Controls.Cast<Control>().Select(Find<T>).FirstOrDefault(c => c != null);

        /// <summary>
        /// Looks only at direct children, and throws if no button carries that result.
        /// </summary>
        private static Button Button(Control root, DialogResult result) =>
            root.Controls.Cast<Control>().OfType<Button>().First(b => b.DialogResult == result);

        /// <summary>
        /// Goes from the current cell's row, read at column 1, to its record and reads the record's
        /// Name.
        /// </summary>
        private static string CurrentName(GridGroupingControl grid) =>
            ((GridRecordRow)grid.TableModel[grid.TableControl.CurrentCell.RowIndex, 1].TableCellIdentity.DisplayElement).ParentRecord.GetValue("Name").ToString();

        [Fact]
        public void GrantedUserEditsAValueAndLosesTheRightWhenRightsChange()
        {
            var changes = new List<string>();
            ISignalInfoView view = CreateView(Authorization.Granted, changes);
            Run(view,
                f =>
                {
                    f.Refresh();
                    GridGroupingControl grid = Find<GridGroupingControl>(f);
                    Assert.False(view.IsReadOnly);
                    // The view opens grouped by three columns.
                    Assert.Equal(3, grid.TableDescriptor.GroupedColumns.Count);
                    // The current cell starts on the start signal passed to Initialize.
                    Assert.Equal("A", CurrentName(grid));
                    Assert.True(grid.TableControl.CurrentCell.BeginEdit());
                    ((GridTextBoxCellRenderer)grid.TableControl.CurrentCell.Renderer).TextBox.Text = "TRUE";
                    // Moving right from the value wraps to the next record's name and writes the edit.
                    grid.TableControl.MoveCurrentCell(GridDirectionType.Right);
                    Assert.Equal(new[] { "1=TRUE" }, changes);
                    Assert.Equal("B", CurrentName(grid));
                    // The wrap leaves the current cell in the last column.
                    Assert.Equal(grid.TableModel.ColCount - 1, grid.TableControl.CurrentCell.ColIndex);
                },
                f =>
                {
                    // As 017's OnUserRightsChanged: rights withdrawn, view made read-only and reinitialized.
                    rights.Answer = Authorization.Inhibit;
                    view.IsReadOnly = true;
                    view.Reinitialize();
                    f.Refresh();
                    Assert.True(view.IsReadOnly);
                    GridGroupingControl grid = Find<GridGroupingControl>(f);
                    // After Reinitialize, moving on and starting an edit must be refused.
                    grid.TableControl.MoveCurrentCell(GridDirectionType.Right);
                    Assert.False(grid.TableControl.CurrentCell.BeginEdit());
                    Button(f, DialogResult.Cancel).PerformClick();
                },
                f => throw new InvalidOperationException("closing after Reinitialize asked to discard changes"));
            // The edit written before rights were withdrawn is still held by the view.
            Assert.Equal("TRUE", view[0].Value);
        }

        [Fact]
        public void RefusedUserCanNeitherEditNorConfirm()
        {
            var changes = new List<string>();
            ISignalInfoView view = CreateView(Authorization.Inhibit, changes);
            DialogResult result = Run(view, f =>
            {
                f.Refresh();
                Assert.True(view.IsReadOnly);
                // A refused user cannot confirm, because OK is disabled.
                Assert.False(Button(f, DialogResult.OK).Enabled);
                GridGroupingControl grid = Find<GridGroupingControl>(f);
                Assert.False(grid.TableControl.CurrentCell.BeginEdit());
                Button(f, DialogResult.Cancel).PerformClick();
            });
            Assert.Equal(DialogResult.Cancel, result);
            // Nothing was changed, so no ListChanged was recorded.
            Assert.Empty(changes);
        }

        [Fact]
        public void CancellingWithPendingEditsAsksToDiscardThem()
        {
            var changes = new List<string>();
            ISignalInfoView view = CreateView(Authorization.Granted, changes);
            string question = null;
            DialogResult result = Run(view,
                f =>
                {
                    f.Refresh();
                    // Setting the value through the view's indexer raises ListChanged, which
                    // records "3=TRUE" and leaves an edit pending.
                    view[2].Value = "TRUE";
                    // Cancel with a pending edit opens the discard prompt; the next step answers
                    // it from inside the prompt's loop.
                    Button(f, DialogResult.Cancel).PerformClick();
                },
                f =>
                {
                    Form prompt = null;
                    // Polls up to 100 times, 50 ms apart (about five seconds), for a visible modal
                    // form other than the view.
                    for (int wait = 0; wait < 100 && prompt == null; wait++)
                    {
                        Application.DoEvents();
                        prompt = Application.OpenForms.Cast<Form>().FirstOrDefault(o => o != f && o.Modal && o.Visible);
                        if (prompt == null)
                            System.Threading.Thread.Sleep(50);
                    }

                    // Records the prompt's title and the texts of its controls, joined with "|".
                    question = prompt.Text + ": " + string.Join("|", prompt.Controls.Cast<Control>().Select(c => c.Text));
                    // Closing the prompt without pressing either button still ends with the view
                    // returning Cancel.
                    prompt.Close();
                });
            Assert.Equal(DialogResult.Cancel, result);
            Assert.Equal("Test: Yes|No", question);
            Assert.Equal(new[] { "3=TRUE" }, changes);
        }

        [Fact]
        public void SizeAndGroupingsAreSavedOnCloseAndRestored()
        {
            ISignalInfoView view = CreateView(Authorization.Granted, new List<string>());
            Run(view, f =>
            {
                // The last context-menu item is taken as the group-by menu. Unchecking the entry
                // tagged DevicePosition removes that grouping.
                ToolStripMenuItem groupBy = (ToolStripMenuItem)Find<GridGroupingControl>(f).ContextMenuStrip.Items.Cast<ToolStripItem>().Last();
                groupBy.DropDownItems.Cast<ToolStripMenuItem>().First(i => (string)i.Tag == "DevicePosition").Checked = false;
                f.Size = new Size(520, 610);
                // Closing with OK saves the new size and groupings.
                f.DialogResult = DialogResult.OK;
            });

            // Built directly rather than through CreateView, so the settings file written on close
            // is kept and read.
            view = SignalInfoViewFactory.CreateView();
            view.Initialize(new SignalInfo[0], "Test", null);
            Run(view, f =>
            {
                Assert.Equal(new Size(520, 610), f.Size);
                // The remaining groupings, in their saved order.
                Assert.Equal(new[] { "IsSafeSignal", "SignalType" }, Find<GridGroupingControl>(f).TableDescriptor.GroupedColumns.Select(c => c.Name));
                f.DialogResult = DialogResult.Cancel;
            });
        }

        // Ungrouped by device, the view opens again at its start signal (the column it activates then lies beyond the grid).
        [Fact]
        public void ViewOpensAgainAtItsStartSignalAfterAGroupingIsRemoved()
        {
            ISignalInfoView view = CreateView(Authorization.Granted, new List<string>());
            Run(view, f =>
            {
                ToolStripMenuItem groupBy = (ToolStripMenuItem)Find<GridGroupingControl>(f).ContextMenuStrip.Items.Cast<ToolStripItem>().Last();
                groupBy.DropDownItems.Cast<ToolStripMenuItem>().First(i => (string)i.Tag == "DevicePosition").Checked = false;
                f.DialogResult = DialogResult.OK;
            });

            view = SignalInfoViewFactory.CreateView();
            view.Initialize(new[] { Signal("1", "A", SignalInfoType.Input, 1, true) }, "Test", "A");
            // The view must open and close normally at its start signal.
            Assert.Equal(DialogResult.Cancel, Run(view, f => f.DialogResult = DialogResult.Cancel));
        }

        // The host's signal info view (as 017 opens it) shows the host's project signals; a value changed there is written to them.
        [Fact]
        public void HostsSignalInfoViewWritesAChangedValueToItsProjectSignals()
        {
            // Rights are set directly because the host builds the view itself.
            rights.Answer = Authorization.Granted;
            UtlSecurityManager.ServiceProvider = rights;
            // The test expects this signal to be TRUE before the view opens and sets it back to
            // TRUE at the end.
            ProjectSignal signal = ProjectSignal.Find("EStop_2");
            string shown = null;
            using (Timer timer = new Timer { Interval = 50 })
            {
                timer.Tick += (s, e) =>
                {
                    // ToList takes a snapshot, so pressing OK and closing the form does not change
                    // the collection being enumerated.
                    foreach (Form f in Application.OpenForms.Cast<Form>().Where(o => o is ISignalInfoView && o.Visible).ToList())
                    {
                        ISignalInfoView view = (ISignalInfoView)f;
                        // The signal at index 1 is read, and the test expects it to be EStop_2.
                        shown = view[1].Name + "=" + view[1].Value;
                        view[1].Value = "FALSE";
                        Button(f, DialogResult.OK).PerformClick();
                    }
                };
                timer.Start();
                // Calls MainForm's non-public DisplaySignalView through reflection. The assertions
                // below rely on the call returning only after the timer has pressed OK.
                typeof(MainForm).GetMethod("DisplaySignalView", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic).Invoke(new MainForm(), new object[] { "EStop_2" });
            }
            Assert.Equal("EStop_2=TRUE", shown);
            Assert.Equal("FALSE", signal.Value);
            signal.Value = "TRUE";
        }
    }
}
