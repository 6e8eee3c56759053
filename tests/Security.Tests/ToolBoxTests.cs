/*
 * Drives the toolbox control and the template manager got from AFHost. Each toolbox gets its own
 * temporary directory as its user data path. OnDialogs runs a job while an Application.Idle
 * handler picks up each new visible modal form and applies the next step, so that name, file and
 * confirmation dialogs can be answered. Afterwards it rethrows a step's failure and checks that
 * every step ran. The tests cover the template lifecycle, template icons, saved favorites,
 * category locking and enabling entries.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using System.Xml;
using Syritia.EasyClip;
using Syritia.ST.AFIntegration;
using ToolBox;
using Xunit;

namespace Security.Tests
{
    public class ToolBoxTests
    {
        private static string TempDir()
        {
            // A new uniquely named folder on each call.
            string dir = Path.Combine(Path.GetTempPath(), "tb-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(dir);
            return dir;
        }

        // Runs one step on each modal dialog the job opens, in turn.
        private static void OnDialogs(Action job, params Action<Form>[] steps)
        {
            // Each handled dialog goes into seen, so it is not handled again on later idle events
            // while it stays open.
            var seen = new HashSet<Form>();
            int next = 0;
            Exception failure = null;
            EventHandler idle = (s, e) =>
            {
                // Takes the last open form that is modal, visible and not yet handled.
                Form form = Application.OpenForms.Cast<Form>().LastOrDefault(f => f.Modal && f.Visible && !seen.Contains(f));
                // Dialogs that appear after all steps have been used are left alone.
                if (form == null || next == steps.Length) return;
                seen.Add(form);
                // next is increased before the step runs, so a failing step still counts as used.
                try { steps[next++](form); }
                catch (Exception ex) { failure = ex; form.DialogResult = DialogResult.Abort; }
            };
            Application.Idle += idle;
            try { job(); }
            finally { Application.Idle -= idle; }
            if (failure != null) throw new Exception("On the dialog", failure);
            // Fewer dialogs than steps fails the test.
            Assert.Equal(steps.Length, next);
        }

        /// <summary>
        /// Ignores the '&amp;' mnemonic marker, so a caption "&amp;OK" matches "OK".
        /// </summary>
        private static Action<Form> Click(string text) =>
            f => f.Controls.OfType<Button>().First(b => b.Text.Replace("&", "") == text).PerformClick();

        /// <summary>
        /// Searches the dialog's controls recursively for textBoxName and takes the first match.
        /// </summary>
        private static Action<Form> Names(string name) =>
            f => { f.Controls.Find("textBoxName", true)[0].Text = name; Click("OK")(f); };

        // The file dialog: the file name typed, then Open or Save.
        private static Action<Form> Choose(string path) => f =>
        {
            // The exact type check skips ComboBox subclasses; the plain editable one is taken as
            // the file name field.
            f.Controls.OfType<ComboBox>().First(c => c.GetType() == typeof(ComboBox) && c.DropDownStyle == ComboBoxStyle.DropDown).Text = path;
            f.Controls.OfType<Button>().First(b => b.Text == "Open" || b.Text == "Save").PerformClick();
        };

        /// <summary>
        /// The data path is set before Initialize so that favorites are read from that directory.
        /// </summary>
        private static ToolBoxControl NewToolBox(string dir)
        {
            var box = new ToolBoxControl();
            box.SetUserAppDataPath(dir);
            box.Initialize();
            return box;
        }

        /// <summary>
        /// Looks among the ListViews of the first child control for the one whose Tag is the
        /// category; returns null when none has it.
        /// </summary>
        private static ListView Category(Control box, string category) =>
            box.Controls[0].Controls.OfType<ListView>().FirstOrDefault(v => (string)v.Tag == category);

        [Fact]
        public void TemplateIsCreatedSavedExportedImportedRenamedAndRemoved()
        {
            // The manager is a shared service, so template names get a random suffix and each
            // template is removed again at the end.
            var manager = (ITemplateManager)AFHost.GetService(typeof(ITemplateManager));
            var box = NewToolBox(TempDir());
            string name = "Clip " + Guid.NewGuid().ToString("N").Substring(0, 6), copy = name + " (2)";
            string exported = Path.Combine(TempDir(), name + ".clps");

            ITemplate template = null;
            // Creating a template opens the name dialog, which this step fills in.
            OnDialogs(() => template = manager.CreateNewTemplate(), Names(name));
            var doc = new XmlDocument();
            doc.LoadXml("<Network id=\"1\" />");
            template.Content = doc.DocumentElement;
            Assert.True(manager.SaveTemplate(template));
            // The toolbox lists the saved template under its name, with "Template: " plus the
            // content XML as its Tag.
            ListViewItem entry = Category(box, "Templates").Items[name];
            Assert.Equal("Template: <Network id=\"1\" />", entry.Tag);

            OnDialogs(() => Assert.True(manager.ExportTemplate(name)), Choose(exported));
            // The exported file is XML whose Template/Name holds the name.
            Assert.Equal(name, new XmlDocument { InnerXml = File.ReadAllText(exported) }.SelectSingleNode("/Template/Name").InnerText);

            // The imported file clashes with the original, so it is numbered.
            OnDialogs(() => Assert.True(manager.ImportTemplate()), Choose(exported));
            // The number is appended as " (2)", and the imported copy keeps the original's
            // content.
            Assert.Equal(doc.OuterXml, manager.Templates.Single(t => t.Name == copy).Content.OuterXml);

            // Renaming onto an existing template asks; Cancel changes nothing.
            string newName;
            // The first dialog gets the clashing name; the second, the clash prompt, is cancelled,
            // so the call returns false.
            OnDialogs(() => Assert.False(manager.EditTemplateProperties(copy, out newName)), Names(name), Click("Cancel"));
            // A name not already taken goes through without a prompt.
            OnDialogs(() => Assert.True(manager.EditTemplateProperties(copy, out newName)), Names(name + " b"));
            Assert.Equal(new[] { name, name + " b" }, manager.Templates.Select(t => t.Name).Where(n => n.StartsWith(name)).OrderBy(n => n));

            // Each removal asks for confirmation, which is answered Yes.
            OnDialogs(() => Assert.True(manager.RemoveTemplate(name)), Click("Yes"));
            OnDialogs(() => Assert.True(manager.RemoveTemplate(name + " b")), Click("Yes"));
            Assert.DoesNotContain(manager.Templates, t => t.Name.StartsWith(name));
            // The toolbox list drops the entry once the manager removes the template.
            Assert.Null(Category(box, "Templates").Items[name]);
        }

        // At start the ToolBox registers the template images of the common resource service (021) first.
        [Fact]
        public void TemplateShowsTheCommonResourceImageItNames()
        {
            var manager = (ITemplateManager)AFHost.GetService(typeof(ITemplateManager));
            var box = NewToolBox(TempDir());
            string name = "Locked " + Guid.NewGuid().ToString("N").Substring(0, 6);
            ITemplate template = null;
            OnDialogs(() => template = manager.CreateNewTemplate(), Names(name));
            // The icon is named by a resource key from the common resource service.
            template.IconResource = "EasyClipTemplateNetworkLocked";
            template.Content = new XmlDocument { InnerXml = "<Network id=\"1\" />" }.DocumentElement;
            Assert.True(manager.SaveTemplate(template));
            // The image index depends on the order in which images were registered at start, with
            // the common ones first.
            Assert.Equal(2, Category(box, "Templates").Items[name].ImageIndex);
            OnDialogs(() => Assert.True(manager.RemoveTemplate(name)), Click("Yes"));
        }

        [Fact]
        public void FavoritesAreWrittenAndReadBackWithTheirEntries()
        {
            string dir = TempDir();
            var box = NewToolBox(dir);
            // Only this call passes true as the last argument, and only TRUE comes back as a
            // favorite.
            box.AddDynamicEntry("Constants", "Constants", "TRUE", "TRUE", "", "TRUE", true, true, false, InOutDirection.None, true, 0, true);
            box.AddDynamicEntry("Constants", "Constants", "FALSE", "FALSE", "", "FALSE", true, true, false, InOutDirection.None, true, 0, false);
            Assert.Contains("<ItemSystemName>TRUE</ItemSystemName>", File.ReadAllText(Path.Combine(dir, "ToolboxFavorites.xml")));

            // Read back: disabled until its entry is added again, then it takes the entry's data.
            var again = NewToolBox(dir);
            var favorite = Category(again, "Favorites").Items.Cast<ToolboxListViewItem>().Single();
            // Read back from the file, the favorite keeps its name, category and safe flag but
            // starts disabled.
            Assert.Equal(new object[] { "TRUE", "Constants", true, false }, new object[] { favorite.Name, favorite.CategorieSystemName, favorite.IsSafeItem, favorite.Enabled });
            // Adding the entry again with the seventh argument false leaves the favorite disabled;
            // with true, the next call enables it.
            again.AddDynamicEntry("Constants", "Constants", "TRUE", "TRUE", "", "TRUE", false, true, false, InOutDirection.None, true, 0, false);
            Assert.False(favorite.Enabled);
            again.AddDynamicEntry("Constants", "Constants", "TRUE", "TRUE", "", "TRUE", true, true, false, InOutDirection.None, true, 0, false);
            Assert.True(favorite.Enabled);
            Assert.Equal("TRUE\nSAFE", favorite.Tag);

            // A favourites file that is not XML is taken as absent.
            File.WriteAllText(Path.Combine(dir, "ToolboxFavorites.xml"), "no xml");
            Assert.Empty(Category(NewToolBox(dir), "Favorites").Items);
        }

        [Fact]
        public void LockedCategoriesStayAndEmptyOnesGoWhenAFillEnds()
        {
            var box = NewToolBox(TempDir());
            box.AddEntry(new ToolBoxEntry { Category = "A", CategoryDisplayName = "A", Name = "SF_X", DisplayName = "SF_X", Data = "SF_X" });
            box.AddEntry(new ToolBoxEntry { Category = "B", CategoryDisplayName = "B", Name = "Y", DisplayName = "Y", Data = "Y" });
            // Favorites cannot be locked, and neither can a category that does not exist.
            Assert.False(box.LockCategory("Favorites"));
            Assert.False(box.LockCategory("C"));
            Assert.True(box.LockCategory("A"));
            // A locked category cannot be cleared.
            Assert.False(box.ClearCategory("A"));

            box.ClearAll();
            // Ending a fill after ClearAll keeps the locked category A and Favorites and drops the
            // emptied B.
            box.FillToolBoxFinished();
            // The lowercase "sf_x" still finds SF_X.
            Assert.True(box.EntryExists("A", "sf_x"));
            Assert.Null(Category(box, "B"));
            Assert.NotNull(Category(box, "Favorites"));

            // Only prototypes follow EnableDynamicPrototypeEntry; EnableEntry finds by name.
            box.AddDynamicEntry("V", "V", "Var", "Var", box.PrototypePrefixForDynamics + "Var", "", true, false, true, InOutDirection.InOut, true, 0, false);
            box.AddDynamicEntry("V", "V", "Motor", "Motor", "1", "", true, false, true, InOutDirection.InOut, true, 0, false);
            box.EnableDynamicPrototypeEntry("V", false);
            box.EnableEntry("A", "SF_X", false);
            Assert.Equal(new[] { false, true, false }, new[] { box.EntryEnabled("V", "Var"), box.EntryEnabled("V", "Motor"), box.EntryEnabled("A", "SF_X") });
        }
    }
}
