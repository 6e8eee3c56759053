namespace ToolBox
{
    using System.Drawing;

    /// <summary>
    /// Describes an entry to be added to the toolbox with <see cref="IToolBox.AddEntry"/>.
    /// </summary>
    public class ToolBoxEntry
    {
        /// <summary>System name of the category.</summary>
        public string Category { get; set; }

        /// <summary>Display name of the category.</summary>
        public string CategoryDisplayName { get; set; }

        /// <summary>Where the category is placed when it is created.</summary>
        public CategoryOrientation CategoryOrientation { get; set; }

        /// <summary>System name of the entry.</summary>
        public string Name { get; set; }

        /// <summary>Display name of the entry.</summary>
        public string DisplayName { get; set; }

        /// <summary>The data dragged out of the toolbox.</summary>
        public string Data { get; set; }

        /// <summary>The icon file (or the key of a registered image).</summary>
        public string IconFileName { get; set; }

        /// <summary>The tooltip text.</summary>
        public string ToolTipText { get; set; }

        /// <summary>The preview image of the tooltip.</summary>
        public Image ToolTipPreviewImage { get; set; }

        /// <summary>The help id; 0 means no help.</summary>
        public uint HelpId { get; set; }

        /// <summary>Whether the icon is drawn on the background image (coloured by safety).</summary>
        public bool UseItemBackgroundImage { get; set; }

        /// <summary>Whether the icon gets a shadow.</summary>
        public bool ItemIsShadowed { get; set; }

        /// <summary>Whether the entry is enabled; an entry is enabled unless told otherwise.</summary>
        public bool ItemIsEnabled { get; set; } = true;
    }
}
