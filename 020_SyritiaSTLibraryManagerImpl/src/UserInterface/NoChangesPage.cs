namespace Syritia.ST.LibraryManagerImpl.UserInterface
{
    /// <summary>
    /// Wizard page that is shown when there are no library updates to apply
    /// </summary>
    internal partial class NoChangesPage : GenericWizardPage
    {
        /// <summary>
        /// Has no logic of its own; the message comes from designer resources.
        /// </summary>
        public NoChangesPage()
        {
            InitializeComponent();
        }
    }
}
