using System;
using System.Drawing;
using System.IO;
using System.Text;
using System.Windows.Forms;
using System.Xml.Serialization;
using Syritia.UtlCLibServiceProvider;

namespace SignalInfoView
{
    /// <summary>
    /// The view's size, location and groupings, kept in a file in the application data folder.
    /// </summary>
    public class ViewSettings
    {
        private const string FileName = "SignalInfoView.xml";

        /// <summary>
        /// What Load gives when nothing is stored.
        /// </summary>
        public static readonly ViewSettings Empty = new ViewSettings();

        public Size Size { get; set; }

        public Point Location { get; set; }

        public string[] Groups { get; set; }

        private static string FilePath
        {
            get
            {
                StringBuilder path = new StringBuilder();
                UtlCLibService.Instance.GetApplicationDataPath(path);
                return Path.Combine(path.ToString(), FileName);
            }
        }

        public static ViewSettings Load()
        {
            if (!File.Exists(FilePath))
                return Empty;

            try
            {
                using (FileStream stream = File.OpenRead(FilePath))
                {
                    return (ViewSettings)new XmlSerializer(typeof(ViewSettings)).Deserialize(stream);
                }
            }
            catch (InvalidOperationException)
            {
                return Empty;
            }
        }

        public void Save()
        {
            using (FileStream stream = File.Create(FilePath))
            {
                new XmlSerializer(typeof(ViewSettings)).Serialize(stream, this);
            }
        }

        /// <summary>
        /// Shrinks the size to the working area of the screen the view was on and moves the
        /// location so the whole view is on that screen.
        /// </summary>
        public void FitToScreen()
        {
            Rectangle area = Screen.GetWorkingArea(new Rectangle(Location, Size));
            Size = new Size(Math.Min(Size.Width, area.Width), Math.Min(Size.Height, area.Height));
            Location = new Point(Math.Max(area.Left, Math.Min(Location.X, area.Right - Size.Width)), Math.Max(area.Top, Math.Min(Location.Y, area.Bottom - Size.Height)));
        }
    }
}
