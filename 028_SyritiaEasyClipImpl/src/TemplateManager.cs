/*
 * Keeps an in-memory list of clip templates in step with the .clps XML files in a Templates folder
 * under the user data path, and drives the dialogs that create, save, remove, import, export and
 * edit them. Initialize finds the folder through the IUtility service and fills the list. Each
 * successful save, removal, import or edit goes through OnTemplatesChanged, which reloads the
 * whole list from disk before notifying subscribers, so the folder, not the list, is the source of
 * truth. Templates are read and written with XmlSerializer for the Template type. SaveTemplate and
 * EditTemplateProperties also give each file they write a Modify grant for the World SID.
 */
namespace Syritia.EasyClipImpl
{
    using System;
    using System.Collections.Generic;
    using System.Globalization;
    using System.IO;
    using System.Security.AccessControl;
    using System.Security.Principal;
    using System.Text.RegularExpressions;
    using System.Windows.Forms;
    using System.Xml;
    using System.Xml.Serialization;
    using Syritia.Components;
    using Syritia.EasyClip;
    using Syritia.Utilities;

    /// <summary>
    /// Basic implementation of the <see cref="ITemplateManager"/> interface.
    /// </summary>
    public class TemplateManager : SyritiaComponent, ITemplateManager
    {
        /// <summary>
        /// The file extension of the template file which is attached to the
        /// <see cref="templatesPath">templates directory</see> path..
        /// </summary>
        private const string TEMPLATE_FILE_EXTENSION = "clps";

        /// <summary>
        /// The directory name of the templates folder which is attached to the
        /// <see cref="DataPath.UserData">user data path</see>.
        /// </summary>
        private const string TEMPLATE_FILE_DIRECTORY = "Templates";

        /// <summary>
        /// Holds the location of the templates folder.
        /// </summary>
        private string templatesPath;

        /// <summary>
        /// Holds the template snippets managed by this component.
        /// </summary>
        private List<ITemplate> templateList = new List<ITemplate>();

        /// <summary>
        /// The access control rule for Easy Clip-Files.
        /// Must ensure, that all Easy Clip users will be allowed to
        /// modify the Easy Clip files.
        /// </summary>
        private readonly FileSystemAccessRule easyClipFileAccessRule = new FileSystemAccessRule(
            new SecurityIdentifier(WellKnownSidType.WorldSid, null),
            FileSystemRights.Modify,
            AccessControlType.Allow);

        /// <summary>
        /// Initializes the component.
        /// </summary>
        public override void Initialize()
        {
            base.Initialize();

            // IUtility is optional here: if the service is missing, templatesPath stays null, the
            // template list stays empty and SaveTemplate returns false.
            IUtility utility = this.GetService(typeof(IUtility)) as IUtility;
            if (utility != null)
            {
                string userDataPath = utility.GetSpecialPath(DataPath.UserData);

                // For a user data path of <data> this gives <data>\Templates, the one folder all
                // template files are read from and written to.
                templatesPath = Path.Combine(userDataPath, TEMPLATE_FILE_DIRECTORY);

                // Creating the folder here lets the first SaveTemplate write into it without
                // checking for it.
                if (!Directory.Exists(templatesPath))
                {
                    Directory.CreateDirectory(templatesPath);
                }
            }

            // Loading runs even when the folder is unknown, so the list still ends up in a defined
            // empty state.
            LoadTemplates();
        }

        /// <summary>
        /// Raises the <see cref="TemplatesChanged"/> event.
        /// </summary>
        /// <param name="e">Event arguments associated with the event.</param>
        protected void OnTemplatesChanged(EventArgs e)
        {
            // Reloading before raising the event means handlers that read Templates already see
            // the folder's current contents.
            LoadTemplates();

            // Copying the delegate to a local keeps the null check and the call on the same
            // invocation list if a handler unsubscribes in between.
            EventHandler<EventArgs> handler = TemplatesChanged;
            if (handler != null)
            {
                handler(this, e);
            }
        }

        /// <summary>
        /// Loads the templates from the <see cref="templatesPath">templates folder</see>.
        /// </summary>
        private void LoadTemplates()
        {
            // The list is rebuilt under a lock on itself, so two reloads cannot interleave their
            // Clear and Add calls.
            lock (templateList)
            {
                templateList.Clear();

                // An unset or deleted folder leaves the list empty rather than throwing.
                if (!string.IsNullOrEmpty(templatesPath) && Directory.Exists(templatesPath))
                {
                    DirectoryInfo directory = new DirectoryInfo(templatesPath);

                    foreach (FileInfo file in directory.GetFiles())
                    {
                        // The comparison is exact and case-sensitive, so Notes.clps is loaded but
                        // Notes.CLPS and Notes.clps.bak are not.
                        if (file.Extension == ("." + TEMPLATE_FILE_EXTENSION))
                        {
                            ITemplate template = LoadTemplate(file.FullName);
                            // A file whose XML the serializer rejects comes back as null and is
                            // skipped, so it does not stop the other files from loading.
                            if (template != null)
                            {
                                templateList.Add(template);
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Loads the template from the specified path.
        /// </summary>
        private static ITemplate LoadTemplate(string path)
        {
            Template template = null;
            // XmlSerializer reports XML and type errors as InvalidOperationException, which is
            // swallowed below so the caller gets null for that file.
            try
            {
                using (XmlReader reader = XmlReader.Create(path))
                {
                    XmlSerializer serializer = new XmlSerializer(typeof(Template));
                    template = serializer.Deserialize(reader) as Template;
                    // FileName records the file's own name, which can differ from the Name stored
                    // inside it. RemoveTemplate uses it to find the file to delete.
                    template.FileName = Path.GetFileName(path);
                }
            }
            catch (InvalidOperationException)
            {
            }

            return template;
        }
        /// <summary>
        /// Creates the file path for the specified template name.
        /// </summary>
        /// <param name="templateName">Name of the template.</param>
        /// <returns>String containing the full path to the file with the specified template name.</returns>
        private string CreateTemplatePath(string templateName)
        {
            // With the folder set, the name Notes gives <folder>\Notes.clps, and My.Notes gives
            // <folder>\My.clps because ChangeExtension replaces everything after the last dot.
            // With no folder the result is null, which SaveTemplate treats as nowhere to write.
            string result = null;

            if (!string.IsNullOrEmpty(templatesPath))
            {
                result = Path.Combine(templatesPath, templateName);
                result = Path.ChangeExtension(result, TEMPLATE_FILE_EXTENSION);
            }

            return result;
        }

        /// <summary>
        /// Ensures that the specified file's security descriptor contains
        /// an AccessControlEntry which allows to modify the contents of
        /// easy clip related files (e.g. *.clps)
        /// </summary>
        /// <param name="filePath">The full path to an existing file.</param>
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1031:DoNotCatchGeneralExceptionTypes", Justification = "All exceptions are shown within an debug assertion.")]
        private void EnsureFileAccessRights(string filePath)
        {
            try
            {
                // Only the file's access rules are read. The World Modify rule is added to them,
                // and the result is written back to the file.
                FileSecurity fds = new FileSecurity(filePath, AccessControlSections.Access);
                fds.AddAccessRule(easyClipFileAccessRule);

                // Ensure that the file is writable.
                File.SetAccessControl(filePath, fds);
            }
            catch (Exception ex)
            {
                // Debug.Fail is compiled only into debug builds, so in a release build a failure
                // here is ignored and the file keeps its existing permissions.
                System.Diagnostics.Debug.Fail(ex.ToString());
            }
        }

        #region ITemplateManager Members

        /// <summary>
        /// Gets the templates currenly handled by this component.
        /// </summary>
        public IEnumerable<ITemplate> Templates
        {
            get
            {
                // A new array is returned, so callers cannot change the internal list, and a later
                // reload does not alter a snapshot they hold.
                return templateList.ToArray();
            }
        }

        /// <summary>
        /// Occurs when the templates collection changes.
        /// </summary>
        public event EventHandler<EventArgs> TemplatesChanged;

        /// <summary>
        /// Creates a new template item.
        /// </summary>
        /// <returns>The new instance that was created.</returns>
        public ITemplate CreateNewTemplate()
        {
            // The dialog only collects a name and a description; nothing is written to disk here.
            CreateTemplateDialog dlg = new CreateTemplateDialog();
            dlg.ShowDialog();

            ITemplate tpl = null;
            // Any result other than OK returns null. The new template is not listed or saved until
            // the caller passes it to SaveTemplate.
            if (dlg.DialogResult == DialogResult.OK)
            {
                tpl = new Template() { Name = dlg.TemplateName, Description = dlg.TemplateDescription, IconResource = "" };
            }

            return tpl;
        }

        /// <summary>
        /// Saves the specified template item.
        /// </summary>
        /// <param name="templateItem">The template the save.</param>
        /// <returns><c>true</c> if template was saved; otherwise <c>false</c>.</returns>
        /// <exception cref="ArgumentNullException">If templateItem is <c>null</c>.</exception>
        /// <exception cref="ArgumentException">If templateItem-Name-Property is <c>null</c> or empty.</exception>
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Globalization", "CA1300:SpecifyMessageBoxOptions", Justification = "Implementation is not meant to support right-to-left languages.")]
        public bool SaveTemplate(ITemplate templateItem)
        {
            if (templateItem == null)
            {
                throw new ArgumentNullException("templateItem");
            }

            if (string.IsNullOrEmpty(templateItem.Name))
            {
                throw new ArgumentException("The Name-Property of the template must not be null or empty.", "templateItem");
            }

            bool result = false;
            // The file name comes from the template's Name, not from any FileName it was loaded
            // with, so a template saved under a new name gets a new file.
            string path = CreateTemplatePath(templateItem.Name);

            // A null path means the folder is unknown. The method then returns false without
            // raising the event.
            if (!string.IsNullOrEmpty(path))
            {
                // While this flag is true, the write below is skipped. It is cleared for a new
                // file or when the user agrees to replace the existing one, and it stays true only
                // when the user answers No.
                bool writeTemplate = true;
                if (File.Exists(path))
                {
                    DialogResult confirmation = MessageBox.Show(
                        string.Format(
                            CultureInfo.CurrentUICulture, Resources.TemplateExists, templateItem.Name),
                        Application.ProductName,
                        MessageBoxButtons.YesNo,
                        MessageBoxIcon.Exclamation);

                    if (confirmation == DialogResult.Yes)
                    {
                        writeTemplate = false;
                    }
                }
                else
                {
                    writeTemplate = false;
                }

                if (!writeTemplate)
                {
                    // Only serializer failures, reported as InvalidOperationException, become a
                    // false result. Errors from creating the file reach the caller.
                    try
                    {
                        using (XmlWriter writer = XmlWriter.Create(path))
                        {
                            XmlSerializer serializer = new XmlSerializer(typeof(Template));
                            serializer.Serialize(writer, templateItem);
                            // A failure inside EnsureFileAccessRights is absorbed there and does
                            // not change the result.
                            EnsureFileAccessRights(path);

                            result = true;
                        }
                    }
                    catch (InvalidOperationException)
                    {
                    }
                }
            }

            // Only a successful write reloads the list and raises TemplatesChanged, so a declined
            // overwrite leaves subscribers untouched.
            if (result)
            {
                OnTemplatesChanged(EventArgs.Empty);
            }

            return result;
        }

        /// <summary>
        /// Removes the template with the specified name.
        /// </summary>
        /// <param name="templateName">The name of the template to remove.</param>
        /// <returns><c>true</c> if template was removed; otherwise <c>false</c>.</returns>
        /// <exception cref="ArgumentNullException">If templateName is <c>null</c>.</exception>
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1031:DoNotCatchGeneralExceptionTypes", Justification = "All exceptions lead to an error message to the user.")]
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Globalization", "CA1300:SpecifyMessageBoxOptions", Justification = "Implementation is not meant to support right-to-left languages.")]
        public bool RemoveTemplate(string templateName)
        {
            if (templateName == null)
            {
                throw new ArgumentNullException("templateName");
            }

            bool result = false;
            // The first template whose Name matches exactly (ordinal, case-sensitive) is taken. A
            // match that is not a Template instance counts as not found, and the method returns
            // false.
            Template template = templateList.Find(delegate(ITemplate t) { return t.Name == templateName; }) as Template;

            if (template != null)
            {
                // The stored FileName is used rather than a path built from the name, because the
                // file a template came from need not be named after it.
                string path = Path.Combine(templatesPath, template.FileName);
                if (!string.IsNullOrEmpty(path) && File.Exists(path))
                {
                    DialogResult confirmation = MessageBox.Show(
                        string.Format(
                            CultureInfo.CurrentUICulture, Resources.TemplateDeleteConfirmation, templateName),
                        Application.ProductName,
                        MessageBoxButtons.YesNo,
                        MessageBoxIcon.Exclamation);

                    // Answering No leaves result false, so neither the file nor the list changes
                    // and no event is raised.
                    if (confirmation == DialogResult.Yes)
                    {
                        try
                        {
                            File.Delete(path);

                            result = true;
                        }
                        catch (Exception)
                        {
                            // A failed delete is reported to the user and leaves result false; the
                            // exception goes no further.
                            string deleteFailed = string.Format(
                                CultureInfo.CurrentUICulture, Resources.TemplateDeleteFailed, templateName);

                            MessageBox.Show(deleteFailed, Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Error);
                        }
                    }
                }
                else
                {
                    // With no file on disk, the template is dropped from the list without asking.
                    // The reload below keeps it out, since it has no file to come back from.
                    templateList.Remove(template);

                    template = null;

                    result = true;
                }
            }

            // The event reloads the list from the folder, and that reload is what removes a
            // deleted file's template from Templates.
            if (result)
            {
                OnTemplatesChanged(EventArgs.Empty);
            }

            return result;
        }

        /// <summary>
        /// Import a template from a template file.
        /// </summary>
        /// <returns>true if template was imported; otherwise false.</returns>
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Globalization", "CA1300:SpecifyMessageBoxOptions", Justification = "Implementation is not meant to support right-to-left languages.")]
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1031:DoNotCatchGeneralExceptionTypes", Justification = "All exceptions lead to an error message to the user.")]
        public bool ImportTemplate()
        {
            bool result = false;

            // Several files can be picked at once. The filter comes from the TemplateFileFilter
            // resource with the clps extension filled in.
            OpenFileDialog dlgOpen = new OpenFileDialog();
            dlgOpen.CheckFileExists = true;
            dlgOpen.Multiselect = true;
            dlgOpen.Filter = string.Format(CultureInfo.CurrentUICulture, Resources.TemplateFileFilter, TEMPLATE_FILE_EXTENSION);

            DialogResult selectFileResult = dlgOpen.ShowDialog();

            if (selectFileResult == DialogResult.OK)
            {
                List<string> filesNotImported = new List<string>();
                foreach(string file in dlgOpen.FileNames)
                {
                    try
                    {
                        // The name stored inside an imported file is discarded; the template is
                        // renamed from its file name below.
                        Template template = LoadTemplate(file) as Template;

                        string nativeName = Path.GetFileNameWithoutExtension(file);
                        // The pattern matches the file name alone or followed by a number in
                        // parentheses, and Regex.Escape keeps characters such as dots or brackets
                        // literal. For the file name Notes it matches Notes, Notes (3) and
                        // Notes(3), but not Notes2.
                        string pattern = string.Format(CultureInfo.InvariantCulture, @"^(?<name>{0})(\s*\((?<index>\d+)\))?$", Regex.Escape(nativeName));

                        // Existing names Notes and Notes (3) give highestIndex 3, so the import
                        // becomes Notes (4). Only Notes gives 1 and Notes (2). No match keeps the
                        // plain name Notes.
                        int highestIndex = 0;
                        // The loop reads the list that the previous file's SaveTemplate just
                        // reloaded, so picking the same file twice in one selection gives Notes
                        // and then Notes (2).
                        foreach (Template snippet in templateList)
                        {
                            Match match = System.Text.RegularExpressions.Regex.Match(snippet.Name, pattern);
                            if (match.Groups["name"].Value == nativeName)
                            {
                                if (!string.IsNullOrEmpty(match.Groups["index"].Value))
                                {
                                    // A suffix too large for int makes int.Parse throw
                                    // OverflowException, which the catch below records as a failed
                                    // import for this file.
                                    highestIndex = Math.Max(highestIndex, int.Parse(match.Groups["index"].Value, CultureInfo.InvariantCulture));
                                }
                                else
                                {
                                    highestIndex = Math.Max(highestIndex, 1);
                                }
                            }
                        }

                        string templateName = "";
                        if (highestIndex == 0)
                        {
                            templateName = nativeName;
                        }
                        else
                        {
                            templateName = string.Format(CultureInfo.InvariantCulture, "{0} ({1})", nativeName, highestIndex + 1);
                        }
                        // If LoadTemplate returned null, this assignment throws and the file ends
                        // up in the failure list.
                        template.Name = templateName;

                        // The return value is not checked, so a file whose save is declined at the
                        // overwrite prompt still counts as imported.
                        SaveTemplate(template);
                    }
                    catch (Exception)
                    {
                        // An exception only records the file's name, and the loop goes on with the
                        // remaining files.
                        filesNotImported.Add(Path.GetFileName(file));
                    }
                }

                // All failed files are named in one message, one name per line.
                if (filesNotImported.Count > 0)
                {
                    string deleteFailed = string.Format(
                        CultureInfo.CurrentUICulture, Resources.TemplateImportFailed, string.Join("\n", filesNotImported.ToArray()));

                    MessageBox.Show(deleteFailed, Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Error);
                }


                // The list is reloaded and true is returned when at least one file finished
                // without an exception. A cancelled dialog, or every file failing, returns false.
                if (filesNotImported.Count < dlgOpen.FileNames.Length)
                {
                    OnTemplatesChanged(new EventArgs());
                    result = true;
                }
            }
            else
            {
                result = false;
            }

            return result;
        }

        /// <summary>
        /// Export a template to a file in the file system.
        /// </summary>
        /// <param name="templateName">The name of the template to export.</param>
        /// <returns>true if template was exported; otherwise false.</returns>
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Globalization", "CA1300:SpecifyMessageBoxOptions", Justification = "Implementation is not meant to support right-to-left languages.")]
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1031:DoNotCatchGeneralExceptionTypes", Justification = "All exceptions lead to an error message to the user.")]
        public bool ExportTemplate(string templateName)
        {
            if (templateName == null)
            {
                throw new ArgumentNullException("templateName");
            }

            bool result = false;

            SaveFileDialog dlgSave = new SaveFileDialog();
            // The suggested file name is the one the template has in the folder, for example
            // Notes.clps for Notes.
            dlgSave.FileName = Path.GetFileName(CreateTemplatePath(templateName));
            dlgSave.Filter = string.Format(CultureInfo.CurrentUICulture, Resources.TemplateFileFilter, TEMPLATE_FILE_EXTENSION);

            DialogResult selectFileResult = dlgSave.ShowDialog();

            if (selectFileResult == DialogResult.OK)
            {
                try
                {
                    string file = dlgSave.FileName;
                    // The source path is rebuilt from the name, not from the template's stored
                    // FileName. If no such file exists, the copy throws and the export-failed
                    // message is shown.
                    string templatePath = CreateTemplatePath(templateName);

                    // The save dialog has already asked before replacing an existing target, so
                    // the copy overwrites it.
                    File.Copy(templatePath, file, true);
                    result = true;

                }
                catch (Exception)
                {
                    // Any failure is reported to the user by template name, and the method returns
                    // false.
                    string deleteFailed = string.Format(
                        CultureInfo.CurrentUICulture, Resources.TemplateExportFailed, templateName);

                    MessageBox.Show(deleteFailed, Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
            }
            else
            {
                result = false;
            }

            return result;
        }

        /// <summary>
        /// Opens the Options dialog for the specified templated name.
        /// </summary>
        /// <param name="templateName">The template name to edit the properties.</param>
        /// <param name="newName">Contains the new name of the template if renamed.</param>
        /// <returns><c>true</c> if the name has been renamed; otherwise <c>false</c>.</returns>
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1031:DoNotCatchGeneralExceptionTypes", Justification = "All exceptions lead to an error message to the user.")]
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Globalization", "CA1300:SpecifyMessageBoxOptions", Justification = "Implementation is not meant to support right-to-left languages.")]
        public bool EditTemplateProperties(string templateName, out string newName)
        {
            if (string.IsNullOrEmpty(templateName))
            {
                throw new ArgumentException("A templateName must be defined.", "templateName");
            }

            bool result = false;
            bool cancel = true;

            // newName starts as the old name, so callers get the unchanged name whenever the
            // method returns false.
            newName = templateName;

            // The lookup is exact and case-sensitive. An unknown name, or a match that is not a
            // Template, returns false without showing a dialog.
            Template template = templateList.Find(delegate(ITemplate t) { return t.Name == templateName; }) as Template;

            if (template != null)
            {
                string name = template.Name;
                string description = template.Description;
                // templatePath is the file the current name maps to. tempPath tracks the file the
                // edited name maps to, and the template is written there.
                string templatePath = CreateTemplatePath(template.Name);
                string tempPath = templatePath;

                bool repeat = false;
                // The loop repeats only when the user declines to replace another template's file.
                // A new dialog then opens on the still unchanged template, so a different name can
                // be chosen.
                do
                {
                    // Open modal properties dialog.
                    TemplatePropertiesDialog propertyDialog = new TemplatePropertiesDialog(template);
                    propertyDialog.ShowDialog();

                    // Name and description are read whatever button was pressed; they are applied
                    // only if cancel ends up false.
                    name = propertyDialog.TemplateName;
                    description = propertyDialog.TemplateDescription;

                    if (propertyDialog.DialogResult == DialogResult.OK)
                    {
                        tempPath = CreateTemplatePath(name);
                        // A clash is checked only when the path changes; keeping the same name
                        // just rewrites the template's own file.
                        if (templatePath != tempPath && File.Exists(tempPath))
                        {
                            DialogResult confirmation = MessageBox.Show(
                                string.Format(
                                    CultureInfo.CurrentUICulture, Resources.TemplateExists, propertyDialog.TemplateName),
                                Application.ProductName,
                                MessageBoxButtons.YesNoCancel,
                                MessageBoxIcon.Exclamation);

                            // Cancel, or any other unexpected result, abandons the edit. No
                            // reopens the dialog, and Yes lets the new file replace the existing
                            // one.
                            switch (confirmation)
                            {
                                case DialogResult.Cancel:
                                    cancel = true;
                                    repeat = false;
                                    break;

                                case DialogResult.No:
                                    cancel = true;
                                    repeat = true;
                                    break;

                                case DialogResult.Yes:
                                    cancel = false;
                                    repeat = false;
                                    break;

                                default:
                                    cancel = true;
                                    repeat = false;
                                    break;
                            }
                        }
                        else
                        {
                            cancel = false;
                            repeat = false;
                        }
                    }
                    else
                    {
                        // Closing without OK leaves cancel true, since cancel is only set false in
                        // the branches that also end the loop, so nothing is saved.
                        repeat = false;
                    }
                } while (repeat);

                if (!cancel)
                {
                    try
                    {
                        // The in-memory template changes before the write. The failure message
                        // below therefore already shows the new name, and the object keeps the new
                        // values even if writing fails.
                        template.Name = name;
                        template.Description = description;

                        using (XmlWriter writer = XmlWriter.Create(tempPath))
                        {
                            XmlSerializer serializer = new XmlSerializer(typeof(Template));
                            serializer.Serialize(writer, template);
                            EnsureFileAccessRights(tempPath);

                            newName = name;

                            result = true;
                        }

                        // On rename the old file is removed so the template is not loaded twice at
                        // the next reload. Where file names ignore case (Windows), a change of case
                        // only names the same file, which is kept.
                        if (!string.Equals(tempPath, templatePath, Path.DirectorySeparatorChar == '\\' ? StringComparison.OrdinalIgnoreCase : StringComparison.Ordinal))
                        {
                            File.Delete(templatePath);
                        }
                    }
                    catch (Exception)
                    {
                        // A failure after the new file was written, such as in the delete, leaves
                        // result true, so the event still fires while the user also sees the
                        // error.
                        string renameFailed = string.Format(
                            CultureInfo.CurrentUICulture, Resources.TemplateRenameFailed, templateName, template.Name);

                        MessageBox.Show(renameFailed, Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Error);
                    }
                }
            }

            // The reload picks up the renamed file and drops the deleted old one, so Templates
            // reflects the edit.
            if (result)
            {
                OnTemplatesChanged(EventArgs.Empty);
            }

            return result;
        }

        #endregion
    }
}
