using System.ComponentModel;
using System.Windows.Forms;

namespace Syritia.ST.LibraryManagerImpl.UserInterface
{
    /// <summary>
    /// Generic base class for wizard pages.
    /// </summary>
    internal partial class GenericWizardPage : UserControl
    {
        public GenericWizardPage()
        {
            this.InitializeComponent();
        }

        /// <summary>
        /// Headline displayed on this wizard page
        /// </summary>
        [Localizable(true)]
        [Category("Appearance")]
        public string Headline
        {
            // Headline is stored in the control's Text property, so localized resources that set
            // Text also set the headline.
            get
            {
                return base.Text;
            }

            set
            {
                base.Text = value;
            }
        }
    }
}
