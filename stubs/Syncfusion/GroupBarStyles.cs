// Stand-in for the third-party control library's look settings used with its group bar by the
// ToolBox (014): the visual styles, the shared Office 2007 colour table and a client border's colours.
namespace Syncfusion.Windows.Forms
{
    using System.Drawing;

    /// <summary>The looks a group bar can be drawn in.</summary>
    public enum VisualStyle
    {
        Default,
        OfficeXP,
        Office2003,
        Office2007
    }

    /// <summary>The colours controls in the Office 2007 style are drawn with; Default is shared by all of them.</summary>
    public class Office2007Colors
    {
        private static readonly Office2007Colors defaultColors = new Office2007Colors();

        public static Office2007Colors Default
        {
            get { return defaultColors; }
        }

        public Color GroupBarItemColorDark { get; set; } = Color.FromArgb(196, 218, 250);

        public Color GroupBarItemColorLight { get; set; } = Color.FromArgb(227, 239, 255);

        public Color GroupBarItemTextColor { get; set; } = Color.FromArgb(21, 66, 139);

        public Color GroupBarHeaderColorDark { get; set; } = Color.FromArgb(196, 218, 250);

        public Color GroupBarHeaderColorLight { get; set; } = Color.FromArgb(227, 239, 255);

        public Color GroupBarHighlightColorDark { get; set; } = Color.FromArgb(255, 214, 112);

        public Color GroupBarHighlightColorLight { get; set; } = Color.FromArgb(255, 244, 204);

        public Color GroupBarSelectedTopColorDark { get; set; } = Color.FromArgb(255, 190, 80);

        public Color GroupBarSelectedTopColorLight { get; set; } = Color.FromArgb(255, 217, 170);

        public Color GroupBarSelectedColorDark { get; set; } = Color.FromArgb(254, 145, 78);

        public Color GroupBarSelectedColorLight { get; set; } = Color.FromArgb(255, 211, 142);

        public Color GroupBarSelectedHighlightColorDark { get; set; } = Color.FromArgb(252, 151, 61);

        public Color GroupBarSelectedHighlightColorLight { get; set; } = Color.FromArgb(255, 189, 105);

        public Color GroupBarBorderColor { get; set; } = Color.FromArgb(101, 147, 207);
    }

    /// <summary>The colours of the four sides of a border.</summary>
    public class BorderColors
    {
        public BorderColors(Color left, Color top, Color right, Color bottom)
        {
            this.Left = left;
            this.Top = top;
            this.Right = right;
            this.Bottom = bottom;
        }

        public Color Left { get; private set; }

        public Color Top { get; private set; }

        public Color Right { get; private set; }

        public Color Bottom { get; private set; }
    }
}
