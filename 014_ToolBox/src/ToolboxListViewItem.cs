namespace ToolBox
{
    using System.Drawing;
    using System.Windows.Forms;

    /// <summary>
    /// An entry of a toolbox category. Its image list holds each image followed by its grayed
    /// copy, so a disabled entry shows the image after its ImageIndex and gray text.
    /// </summary>
    public class ToolboxListViewItem : ListViewItem
    {
        private int imageIndex = -1;
        private bool enabled = true;
        private bool isSafeItem;

        public ToolboxListViewItem(string name, string text, string categorieSystemName)
            : base(text)
        {
            this.Name = name;
            this.CategorieSystemName = categorieSystemName;
        }

        public ToolboxListViewItem(string name, string text, string categorieSystemName, bool isSafeItem)
            : this(name, text, categorieSystemName)
        {
            this.IsSafeItem = isSafeItem;
        }

        /// <summary>
        /// Gets the system name of the category the entry belongs to.
        /// </summary>
        public string CategorieSystemName { get; private set; }

        /// <summary>
        /// Gets or sets the index of the entry's image in its enabled state.
        /// </summary>
        public new int ImageIndex
        {
            get
            {
                return this.imageIndex;
            }

            set
            {
                this.imageIndex = value;
                this.UpdateLook();
            }
        }

        /// <summary>
        /// Gets or sets the index of the large image shown for the entry in the favorites; -1 if none.
        /// </summary>
        public int LargeImageIndex { get; set; } = -1;

        /// <summary>
        /// Gets or sets whether the entry can be dragged and its menu items used.
        /// </summary>
        public bool Enabled
        {
            get
            {
                return this.enabled;
            }

            set
            {
                this.enabled = value;
                this.UpdateLook();
            }
        }

        /// <summary>
        /// Gets or sets the help id; 0 means no help.
        /// </summary>
        public uint HelpId { get; set; }

        /// <summary>
        /// Gets or sets whether the entry is a prototype of dynamic entries.
        /// </summary>
        public bool IsProtoType { get; set; }

        /// <summary>
        /// Gets or sets whether the entry is a safe one; setting it sets <see cref="IsSafeStateSet"/>.
        /// </summary>
        public bool IsSafeItem
        {
            get
            {
                return this.isSafeItem;
            }

            set
            {
                this.isSafeItem = value;
                this.IsSafeStateSet = true;
            }
        }

        /// <summary>
        /// Gets whether the safe state of the entry was given.
        /// </summary>
        public bool IsSafeStateSet { get; private set; }

        /// <summary>
        /// Gets or sets the preview image shown in the entry's tooltip.
        /// </summary>
        public Image ToolTipPreviewImage { get; set; }

        private void UpdateLook()
        {
            base.ImageIndex = (this.imageIndex >= 0 && !this.enabled) ? this.imageIndex + 1 : this.imageIndex;
            this.ForeColor = this.enabled ? SystemColors.WindowText : SystemColors.GrayText;
        }
    }
}
