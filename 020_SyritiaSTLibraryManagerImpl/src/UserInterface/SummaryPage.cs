/*
 * Lists one line per update marked as selected, showing the library name with its current and
 * latest version, formatted through the SummaryUpdate resource. The constructor may first recolour
 * the page and the list from an application property, then fills the list through SelectedUpdates.
 * The parameterless constructor passes an empty array, which gives an empty list.
 */
using Syritia.ST.LibraryManagerImpl.Properties;
using Syritia.UtlCLibServiceProvider;
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Drawing;
using System.Globalization;
using System.Text;

namespace Syritia.ST.LibraryManagerImpl.UserInterface
{
    /// <summary>
    /// Wizard page
    /// </summary>
    internal partial class SummaryPage : GenericWizardPage
    {
        /// <summary>
        /// Property number read from the application service; its text is parsed as a colour.
        /// </summary>
        private const uint HmiModePropertyId = 200;

        private IEnumerable<LibraryUpdateData> selectedUpdates;

        public SummaryPage() : this(new LibraryUpdateData[0])
        {
        }

        [SuppressMessage("Microsoft.Design", "CA1031:DoNotCatchGeneralExceptionTypes", Justification = "In case of any error, the default color value is maintained.")]
        public SummaryPage(IEnumerable<LibraryUpdateData> updates)
        {
            if (updates == null)
            {
                throw new ArgumentNullException("updates");
            }

            InitializeComponent();
            StringBuilder hmiMode = new StringBuilder();
            // If the property cannot be read, the designer's background colour stays.
            if (UtlCLibService.Instance.GetApplicationProperty(HmiModePropertyId, hmiMode))
            {
                // In case of any exceptions, maintain the default backcolor value. This is to ensure that the function itself does not fail.
                try
                {
                    ColorConverter converter = new ColorConverter();
                    // ConvertFromInvariantString throws on text that is not a colour, and the
                    // empty catch then leaves both colours as the designer set them.
                    Color convertedHmiMode = (Color)converter.ConvertFromInvariantString(hmiMode.ToString());
                    this.BackColor = convertedHmiMode;
                    this.listBoxSummary.BackColor = convertedHmiMode;                  
                }
                catch
                {
                }
            }
            SelectedUpdates = updates;
        }

        public IEnumerable<LibraryUpdateData> SelectedUpdates
        {
            set
            {
                if (value == null)
                {
                    throw new ArgumentNullException("value");
                }

                // Clearing first makes each assignment replace the list rather than append to it.
                this.listBoxSummary.Items.Clear();

                this.selectedUpdates = value;
                foreach (LibraryUpdateData update in this.selectedUpdates)
                {
                    // Updates that are not selected are skipped, so of three updates with one
                    // selected only one line appears.
                    if (update.IsUpdateSelected)
                    {                        
                        this.listBoxSummary.Items.Add(string.Format(CultureInfo.CurrentUICulture, Resources.SummaryUpdate, update.LibraryName, update.CurrentVersion, update.LatestVersion));
                    }
                }
            }
        }
    }
}
