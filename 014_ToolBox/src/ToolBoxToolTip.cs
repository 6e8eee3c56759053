namespace ToolBox
{
    using System.Drawing;
    using System.Windows.Forms;

    /// <summary>
    /// Tooltip of the toolbox entries: the entry's text with its preview image below it.
    /// </summary>
    public class ToolBoxToolTip : ToolTip
    {
        private const int Margin = 4;

        public ToolBoxToolTip()
        {
            this.OwnerDraw = true;
            this.Popup += this.OnPopup;
            this.Draw += this.OnDraw;
        }

        /// <summary>
        /// Gets or sets the preview image shown below the text; null shows the text only.
        /// </summary>
        public Image ToolTipImage { get; set; }

        /// <summary>
        /// Gets or sets the text shown.
        /// </summary>
        public string ToolTipText { get; set; }

        private void OnPopup(object sender, PopupEventArgs e)
        {
            Size text = TextRenderer.MeasureText(this.ToolTipText ?? string.Empty, SystemFonts.StatusFont);
            int width = text.Width, height = text.Height;
            if (this.ToolTipImage != null)
            {
                width = System.Math.Max(width, this.ToolTipImage.Width);
                height += Margin + this.ToolTipImage.Height;
            }

            e.ToolTipSize = new Size(width + (2 * Margin), height + (3 * Margin));
        }

        private void OnDraw(object sender, DrawToolTipEventArgs e)
        {
            e.DrawBackground();
            e.DrawBorder();
            Rectangle bounds = Rectangle.Inflate(e.Bounds, -Margin, -Margin);
            Size text = TextRenderer.MeasureText(this.ToolTipText ?? string.Empty, SystemFonts.StatusFont);
            TextRenderer.DrawText(e.Graphics, this.ToolTipText, SystemFonts.StatusFont, bounds.Location, SystemColors.InfoText);
            if (this.ToolTipImage != null)
            {
                e.Graphics.DrawImage(this.ToolTipImage, bounds.X, bounds.Y + text.Height + Margin, this.ToolTipImage.Width, this.ToolTipImage.Height);
            }
        }
    }
}
