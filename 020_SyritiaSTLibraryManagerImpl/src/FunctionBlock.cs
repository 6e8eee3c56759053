/*
 * Describes one function block of a library and the data a list shows for it. It is built from a
 * block name and its owning Library. The display name and instance name prefix come from that
 * library's resource strings, with fallbacks. An optional XML file next to the library may name a
 * standard type that the block replaces. An icon is drawn once at construction, from an optional
 * PNG or as a plain square. The version always comes from the owning library.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.IO;
using System.Xml.Linq;
using Syritia.ST.CommonServices.LibraryManager;

namespace Syritia.ST.LibraryManagerImpl
{
    internal class FunctionBlock : IFunctionBlockData
    {
        /// <summary>
        /// Owning library. It supplies the version, the folder path and the resource lookups, so
        /// the constructor assigns it before it reads any of them.
        /// </summary>
        private Library library;

        public string Title { get; private set; }

        public Version VersionNumber
        {
            get
            {
                return this.library.VersionNumber;
            }
        }

        /// <summary>
        /// True only when the XML file gave a non-empty replaceType value. An empty attribute, a
        /// missing file or a failed load all count as no replacement.
        /// </summary>
        public bool ReplacesStandardType
        {
            get
            {
                return !String.IsNullOrEmpty(this.ReplacedTypeName);
            }
        }

        public string ReplacedTypeName { get; private set; }

        public string InstanceNamePrefix { get; private set; }

        [SuppressMessage("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode", Justification = "Property is used by automated data binding.")]
        public Image Icon { get; private set; }

        public string DisplayName { get; private set; }

        /// <summary>
        /// Chooses the icon background. Titles ending in "_S", starting with "SF_", or exactly
        /// "EN_OUT" get yellow. The checks are ordinal and case-sensitive, so "MC_Move_S" matches
        /// and "mc_move_s" does not.
        /// </summary>
        private bool IsSafeFunctionBlock
        {
            get
            {
                return this.Title.EndsWith("_S", StringComparison.Ordinal)
                    || this.Title.StartsWith("SF_", StringComparison.Ordinal)
                    || this.Title.Equals("EN_OUT", StringComparison.Ordinal);
            }
        }

        [SuppressMessage("Microsoft.Design", "CA1031:DoNotCatchGeneralExceptionTypes", Justification="Exceptions lead to using fallback values.")]
        public FunctionBlock(string name, Library library)
        {
            if (String.IsNullOrEmpty(name))
            {
                throw new ArgumentException("Function block name must not be null or empty.", "name");
            }

            if (library == null)
            {
                throw new ArgumentNullException("library");
            }

            this.Title = name;
            this.library = library;

            // The resource keys are built from the block name, for example "TON" looks up
            // "TON_DISPLAYNAME" and "TON_IDENTIFICATION". A missing key falls back to the raw name
            // and to an empty prefix respectively.
            this.DisplayName = library.GetStringFromLibraryResources(name + "_DISPLAYNAME", name);
            this.InstanceNamePrefix = library.GetStringFromLibraryResources(name + "_IDENTIFICATION", String.Empty);

            // For library folder ...\MyLib and title TON this is ...\MyLib\TON.xml. Without that
            // file ReplacedTypeName keeps its default null.
            string blockDeclTexname = this.library.AbsoluteLibraryPath + "\\" + this.Title + ".xml";
            if (File.Exists(blockDeclTexname))
            {
                // Any load or parse failure leaves ReplacedTypeName null instead of failing
                // construction.
                try
                {
                    XDocument declDoc = XDocument.Load(blockDeclTexname);
                    XAttribute replaceTypeAttribute = declDoc.Root.Attribute("replaceType");
                    if (replaceTypeAttribute != null)
                    {
                        this.ReplacedTypeName = replaceTypeAttribute.Value;
                    }
                    else
                    {
                        this.ReplacedTypeName = null;
                    }
                }
                catch
                {
                    this.ReplacedTypeName = null;
                }
            }

            // Runs last because the icon depends on Title and on the library path set above.
            this.Icon = CreateFunctionBlockIcon();
        }

        private Image CreateFunctionBlockIcon()
        {
            Image fbIcon;

            Brush backgroundBrush;

            if (this.IsSafeFunctionBlock)
            {
                backgroundBrush = Brushes.Yellow;
            }
            else
            {
                backgroundBrush = Brushes.LightGray;
            }

            var iconFile = Path.Combine(this.library.AbsoluteLibraryPath, this.Title + ".png");
            if (File.Exists(iconFile))
            {
                var iconImage = Image.FromFile(iconFile);
                // The icon keeps the PNG's size. For a 32x32 PNG the border covers 0..30 and the
                // image is scaled into a 24x24 area at offset 4, so the background shows as a
                // frame.
                fbIcon = new Bitmap(iconImage.Width, iconImage.Height);
                using (var g = Graphics.FromImage(fbIcon))
                {
                    g.SmoothingMode = SmoothingMode.HighQuality;
                    g.FillRectangle(backgroundBrush, 0, 0, fbIcon.Width, fbIcon.Height);
                    g.DrawRectangle(Pens.DarkGray, 0, 0, fbIcon.Width - 2, fbIcon.Height - 2);
                    g.DrawImage(iconImage, new Rectangle(4, 4, fbIcon.Width - 8, fbIcon.Height - 8));
                }
                // Image.FromFile keeps the source file locked until the image is disposed, so it
                // is released once it has been copied into fbIcon.
                iconImage.Dispose();
            }
            else
            {
                // fallback icon
                fbIcon = new Bitmap(16, 16);
                using (var g = Graphics.FromImage(fbIcon))
                {
                    g.SmoothingMode = SmoothingMode.HighQuality;
                    g.FillRectangle(backgroundBrush, 0, 0, fbIcon.Width, fbIcon.Height);
                    g.DrawRectangle(Pens.DarkGray, 0, 0, fbIcon.Width - 2, fbIcon.Height - 2);
                }
            }

            return fbIcon;
        }

        /// <summary>
        /// Lists and combo boxes that call ToString show the localized display name, not the title.
        /// </summary>
        public override string ToString()
        {
            return this.DisplayName;
        }
    }
}
