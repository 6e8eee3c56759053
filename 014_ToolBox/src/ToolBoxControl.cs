namespace ToolBox
{
    using System;
    using System.Runtime.CompilerServices;
    using System.Runtime.InteropServices;
    using System.Collections;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Diagnostics;
    using System.Drawing;
    using System.Drawing.Drawing2D;
    using System.Drawing.Imaging;
    using System.Globalization;
    using System.IO;
    using System.Text;
    using System.Threading;
    using System.Reflection;
    using System.Resources;
    using System.Security;
    using System.Security.Permissions;
    using System.Windows.Forms;
    using System.Xml;
    using System.Xml.Serialization;
    using Syritia.Components;
    using Syritia.EasyClip;
    using Syritia.ST.AFIntegration;
    using Syncfusion.Windows.Forms;
    using Syncfusion.Windows.Forms.Tools;
    using System.Diagnostics.CodeAnalysis;

    /// <summary>
    /// UserControl implementation for the toolbox
    /// </summary>
    public class ToolBoxControl : UserControl, IToolBox
    {
        #region EventHandling ToolBoxFilled

        private EventHandler toolBoxFilled;

        /// <summary>
        /// Occurs when toolbox is filled
        /// </summary>
        public event EventHandler ToolBoxFilled
        {
            // Synchronized locks on the instance for each add and remove.
            [MethodImplAttribute(MethodImplOptions.Synchronized)]
            add
            {
                this.toolBoxFilled = (EventHandler)Delegate.Combine(this.toolBoxFilled, value);
            }
            [MethodImplAttribute(MethodImplOptions.Synchronized)]
            remove
            {
                this.toolBoxFilled = (EventHandler)Delegate.Remove(this.toolBoxFilled, value);
            }
        }
        #endregion

        #region Constants
        #endregion

        #region Member

        private const string helpSeparatorKey = "HelpSeparator";

        private const string helpMenuKey = "Help";

        private Size imageSize = new Size(64, 64);

        /// <summary>
        /// Currently selected list view item.
        /// </summary>
        private ListViewItem selectedItem;

        // hash tables for ListView controls
        private readonly Hashtable htListViews = new Hashtable();

        // hash table for image indices
        private readonly Hashtable htIcons = new Hashtable();

        // captures the node within toolbox where the mouse contact started.
        private ListViewItem nodeUnderMouseToDrag;

        // captures the node within toolbox where the mouse contact started.
        private ListViewItem nodeUnderMouseToDragBackup;

        // use a Rectangle to track when the mouse
        // has been dragged a sufficient distance
        // to start a drag event.
        private Rectangle dragBoxFromMouseDown;
        private Point screenOffset;

        // captures the category where the current drag action starts.
        private string dragStartCategory = string.Empty;

        // captures the category the mouse pointer goes over.
        private string dragCurrentCategory = string.Empty;

        private string favoriteCategoryDisplay;

        // flag to signal that the standard control context menu is allowed to be shown
        private bool showControlContextMenu = true;

        private GroupBar groupBar1;
        private ImageList imageList1;
        private ImageList imageList2;

        /// <summary>
        /// Container for context menu
        /// </summary>
        /// <remarks>
        /// implemented according to interface requirements
        /// even though it is not used yet
        /// </remarks>
        private IContainer components;
        private ContextMenu tbContextMenu;
        private ContextMenu tbFavoritesContextMenu;
        private ContextMenu templatesContextMenu;
        private ContextMenu templatesCategoryContextMenu;

        private const string iconItemNotAvailableName = "\\tbNoIcon.png";
        private readonly string iconItemNotAvailablePath = string.Empty;

        private string menuItemAddToFavoritesText;
        private string menuItemDeleteFromFavoritesText;
        private string menuItemDeleteAllFavoritesText;

        /// <summary>
        /// Item to select when the user invoked a context menu.
        /// </summary>
        /// <remarks>
        /// This is useful for context menusd only at the moment.
        /// Keep in mind that the item must be selected immediately when
        /// the context menu is displayed !!! This is necessary, because
        /// the item is displayed selected with incrementing the context menu.
        /// </remarks>
        private ListViewItem nodeUnderMouseForContextMenu;

        private FavoritesConfiguration favoritesConfig;

        private string configFilePath = string.Empty;
        private const string configFileName = "ToolboxFavorites.xml";

        /// <summary>
        /// Bitmap to be used as background for all new icons.
        /// </summary>
        private Bitmap itemBackgroundImage;

        /// <summary>
        /// gray color used for drawing shadow for each entry
        /// </summary>
        private readonly Color shadowColor = Color.Gray;

        /// <summary>
        /// offset of shadow rectangle to top left corner
        /// </summary>
        private const int shadowOffset = 4;

        /// <summary>
        /// size of item image, without shadow
        /// </summary>
        private const int backgroundimageOffset = 3;

        private const int WM_HELP = 0x0053;
        private const int WM_CONTEXTMENU = 0x007B;

        /// <summary>
        /// Current culture info
        /// </summary>
        private readonly CultureInfo currentCultureInfo;

        /// <summary>
        /// Tooltip for each entry of each category
        /// </summary>
        private readonly ToolBoxToolTip toolTip = new ToolBoxToolTip();

        /// <summary>
        /// The current text of the tooltip
        /// </summary>
        private string currentToolTipText = string.Empty;

        private ListViewItem listViewItemUnderMouseCursor;

        /// <summary>
        /// The list with the restricted categories.
        /// </summary>
        private readonly List<string> lockedCategories = new List<string>();

        #region ColorMemeber

        // constants containing the default colors
        private Color safeColor = Color.Yellow;
        private Color nonSafeColor = Color.LightGray;

        /// <summary>
        /// Backs the <see cref="ControlGradientColor1"/> property.
        /// </summary>
        private Color controlGradientColor1 = Color.Empty;

        /// <summary>
        /// Backs the <see cref="ControlGradientColor2"/> property.
        /// </summary>
        private Color controlGradientColor2 = Color.Empty;

        /// <summary>
        /// Backs the <see cref="ControlHighlightGradientColor1"/> property.
        /// </summary>
        private Color controlHighlightGradientColor1 = Color.Empty;

        /// <summary>
        /// Backs the <see cref="ControlHighlightGradientColor2"/> property.
        /// </summary>
        private Color controlHighlightGradientColor2 = Color.Empty;

        /// <summary>
        /// Backs the <see cref="ControlNormalTextColor"/> property.
        /// </summary>
        private Color controlNormalTextColor = Color.Empty;

        /// <summary>
        /// Backs the <see cref="ControlHighlightTextColor"/> property.
        /// </summary>
        private Color controlHighlightTextColor = Color.Empty;

        #endregion

        private const string favoriteCategory = "Favorites";
        private const string hardwareCategory = "Hardware";
        private const string templatesCategory = "Templates";
        private const string prototypePrefixForDynamics = "&PT_";

        [NonSerialized]
        private ResourceManager resManager;

        /// <summary>
        /// Category display names of categories that have no entries. (to be removed at the end of fillToolbox).
        /// </summary>
        private readonly ArrayList emptyCategories = new ArrayList();

        /// <summary>
        /// Singleton.
        /// </summary>
        private static IToolBox iToolBox = null;

        private ITemplateManager templateManager;
        #endregion
        #region Public Interface to be used by package loader
        /// <summary>
        /// Constructor
        /// </summary>
        public ToolBoxControl()
            : base()
        {
            // determine current culture info
            this.currentCultureInfo = Thread.CurrentThread.CurrentUICulture;

            this.InitializeComponent();
            this.SetControlStyling();

            this.iconItemNotAvailablePath = Application.StartupPath + iconItemNotAvailableName;

            // set image size in order to beget equal images
            this.imageList1.ImageSize = new Size(this.imageSize.Width + shadowOffset + (backgroundimageOffset * 2), this.imageSize.Height + shadowOffset + (backgroundimageOffset * 2));
            // Small dynamic items are drawn as bars of the same 74 width but only 18 pixels high.
            this.imageList2.ImageSize = new Size(this.imageList1.ImageSize.Width, 18);

            // Instance returns the most recently constructed control.
            iToolBox = this;

            this.groupBar1.Visible = false;

            // Without a template manager no template icons are registered and UpdateTemplates does
            // nothing.
            this.templateManager = AFHost.GetService(typeof(ITemplateManager)) as ITemplateManager;
            if (this.templateManager != null)
            {
                this.templateManager.TemplatesChanged += this.OnTemplatesChanged;
                var cr = AFHost.GetService(typeof(ICommonResourceService2)) as ICommonResourceService2;
                if (cr != null)
                {
                    Bitmap templateDefault = cr.GetImage("EasyClipTemplateDefault", CultureInfo.CurrentUICulture) as Bitmap;
                    Bitmap templateNetworkEditable = cr.GetImage("EasyClipTemplateNetworkEditable", CultureInfo.CurrentUICulture) as Bitmap;
                    Bitmap templateNetworkLocked = cr.GetImage("EasyClipTemplateNetworkLocked", CultureInfo.CurrentUICulture) as Bitmap;
                    Bitmap templateNetworkCertified = cr.GetImage("EasyClipTemplateNetworkCertified", CultureInfo.CurrentUICulture) as Bitmap;

                    int templateDefaultImageIndex = (int)this.AddToImageList(templateDefault);
                    int templateNetworkEditableImageIndex = (int)this.AddToImageList(templateNetworkEditable);
                    int templateNetworkLockedImageIndex = (int)this.AddToImageList(templateNetworkLocked);
                    int templateNetworkCertifiedImageIndex = (int)this.AddToImageList(templateNetworkCertified);

                    // The indices are stored under the resource key names, so template entries
                    // whose IconFileName is one of these keys use these images directly.
                    this.htIcons.Add("EasyClipTemplateDefault", templateDefaultImageIndex);
                    this.htIcons.Add("EasyClipTemplateNetworkEditable", templateNetworkEditableImageIndex);
                    this.htIcons.Add("EasyClipTemplateNetworkLocked", templateNetworkLockedImageIndex);
                    this.htIcons.Add("EasyClipTemplateNetworkCertified", templateNetworkCertifiedImageIndex);
                }
            }
        }

        /// <summary>
        /// Singleton.
        /// </summary>
        [CLSCompliant(false)]
        public static IToolBox Instance
        {
            get { return iToolBox; }
        }

        /// <summary>
        /// Gets the selected item.
        /// </summary>
        /// <value>The selected item.</value>
        private ToolboxListViewItem SelectedItem
        {
            get
            {
                return this.selectedItem as ToolboxListViewItem;
            }
        }

        /// <summary>
        /// Gets or sets the safe color.
        /// </summary>
        /// <value>The color of the safe.</value>
        public Color SafeColor
        {
            get { return this.safeColor; }
            set { this.safeColor = value; }
        }

        /// <summary>
        /// Gets or sets the non safe color.
        /// </summary>
        /// <value>The color of the non safe.</value>
        public Color NonSafeColor
        {
            get { return this.nonSafeColor; }
            set { this.nonSafeColor = value; }
        }

        /// <summary>
        /// Gets the prototype prefix for dynamics.
        /// </summary>
        /// <value>The prototype prefix for dynamics.</value>
        public string PrototypePrefixForDynamics
        {
            get { return prototypePrefixForDynamics; }
        }

        /// <summary>
        /// Gets or sets the item background image.
        /// </summary>
        /// <value>The item background image.</value>
        public Bitmap ItemBackgroundImage
        {
            get { return this.itemBackgroundImage; }
            set { this.itemBackgroundImage = value; }
        }

        /// <summary>
        /// Removes all empty categories.
        /// </summary>
        private void RemoveAllEmptyCategories()
        {
            // The loop only removes categories that are still empty now; categories refilled since
            // ClearAll stay.
            foreach (string categoryDisplay in this.emptyCategories)
            {
                ListView listView = (ListView)this.htListViews[categoryDisplay];
                if (categoryDisplay != favoriteCategory && categoryDisplay != templatesCategory)
                {
                    if (listView.Items.Count == 0)
                    {
                        // group box
                        this.groupBar1.Controls.Remove(listView);

                        // group bar item
                        GroupBarItem gbitem = null;
                        for (int gbitIndex = 0; gbitIndex < this.groupBar1.GroupBarItems.Count; gbitIndex++)
                        {
                            string cat = ((OrientedCategory)this.groupBar1.GroupBarItems[gbitIndex].Tag).Category;
                            if (cat == categoryDisplay)
                            {
                                gbitem = this.groupBar1.GroupBarItems[gbitIndex];
                                break;
                            }
                        }
                        if (gbitem != null)
                        {
                            this.groupBar1.GroupBarItems.Remove(gbitem);
                            // The view is removed from htListViews only if its header was found,
                            // so lookup and header stay in step.
                            this.htListViews.Remove(categoryDisplay);
                        }
                    }
                }
            }
            this.emptyCategories.Clear();
        }

        /// <summary>
        /// Gets the help id depending on already slected item or
        /// using align position of context menu, if not selected.
        /// </summary>
        /// <param name="selectedListViewItem"></param>
        /// <returns></returns>
        private uint GetSelectedHelpId(ListViewItem selectedListViewItem)
        {
            // 0 means no help. Favorites copies may lack a help id, so it is taken from the
            // original item in its source category when one exists.
            uint helpId = 0;

            // get the current item
            ToolboxListViewItem toolBoxItem = selectedListViewItem as ToolboxListViewItem;
            if (toolBoxItem != null)
            {
                helpId = toolBoxItem.HelpId;

                // check if it comes from favorite view
                if (toolBoxItem.ListView != null)
                {
                    string tag = toolBoxItem.ListView.Tag as string;
                    // favoriteCategory is the key used as Tag for the favorites view.
                    if (tag == favoriteCategory)
                    {
                        // get the original item
                        ToolboxListViewItem original = this.GetOriginalItem(toolBoxItem.CategorieSystemName, toolBoxItem.Name, null);
                        if (original != null)
                        {
                            helpId = original.HelpId;
                        }
                    }
                }
            }

            return helpId;
        }

        /// <summary>
        /// Removes item(s) from the Favorite list
        /// </summary>
        private void RemoveSelectedFavoriteItems()
        {
            ListView favoriteList = (ListView)this.htListViews[favoriteCategory];
            IEnumerator favoriteItems = favoriteList.Items.GetEnumerator();
            while (favoriteItems.MoveNext())
            {
                ToolboxListViewItem FavoriteTbLVitem = favoriteItems.Current as ToolboxListViewItem;
                if (FavoriteTbLVitem != null && FavoriteTbLVitem.Selected)
                {
                    favoriteList.Items.Remove(FavoriteTbLVitem);
                }
            }
            this.SaveFavoritesConfig();
        }

        #region ControlMemeber

        /// <summary>
        /// Releases all resources used by the <see cref="UserControl"/>.
        /// </summary>
        /// <param name="disposing"><c>true</c> to release both managed and unmanaged resources; <c>false</c> to release only unmanaged resources.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                this.imageList1.Images.Clear();
                this.imageList1.Dispose();
                this.imageList2.Images.Clear();
                this.imageList2.Dispose();
                if (this.components != null)
                {
                    this.components.Dispose();
                }
                this.htIcons.Clear();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Saves the favorites config.
        /// </summary>
        private void SaveFavoritesConfig()
        {
            // The in-memory config is rebuilt from the favorites view before writing.
            // FileMode.Create replaces the whole file.
            this.WriteFavoritesConfig();
            try
            {
                 XmlSerializer serializer = new XmlSerializer(this.favoritesConfig.GetType());
                 using (FileStream fs = new FileStream(this.configFilePath, FileMode.Create))
                  {
                     serializer.Serialize(fs, this.favoritesConfig);
                  }
            }
            catch (SecurityException)
            {
                // ignore exception
            }
            catch (IOException)
            {
                // ignore exception while writing ... just not eleglant
            }
            catch (UnauthorizedAccessException)
            {
                // ignore exception while writing ... just not eleglant
            }
        }

        /// <summary>
        /// Writes the favorites config.
        /// </summary>
        private void WriteFavoritesConfig()
        {
            ListView favoriteList = this.htListViews[favoriteCategory] as ListView;
            if (favoriteList != null)
            {
                int count = favoriteList.Items.Count;

                // Reserve the right amount of space in the items array
                this.favoritesConfig.Items = new FavoritesItemConfiguration[count];

                for (int i = 0; i < count; i++)
                {
                    // Get the data
                    if (favoriteList.Items[i] is ToolboxListViewItem item)
                    {
                        // Store it in config
                        FavoritesItemConfiguration item2 = new FavoritesItemConfiguration();
                        item2.ItemSystemName = item.Name;
                        item2.CategorieSystemName = item.CategorieSystemName;
                        item2.IsSafeItem = item.IsSafeItem;
                        this.favoritesConfig.Items[i] = item2;
                    }
                }
            }
        }

        /// <summary>
        /// Gets the favorites config.
        /// </summary>
        /// <returns></returns>
        private FavoritesConfiguration GetFavoritesConfig()
        {
            FavoritesConfiguration favoritesConfig = null;
            // The reader has no XmlResolver, so the file is read without resolving external
            // resources. Files the serializer cannot read are treated as absent.
            if (File.Exists(this.configFilePath))
            {
                try
                {
                    XmlSerializer serializer = new XmlSerializer(typeof(FavoritesConfiguration));
                    using (var reader = new XmlTextReader(File.OpenRead(this.configFilePath)))
                    {
                        reader.XmlResolver = null;
                        if (serializer.CanDeserialize(reader))
                        {
                            favoritesConfig = serializer.Deserialize(reader) as
                                FavoritesConfiguration;
                        }
                    }
                }
                catch (UnauthorizedAccessException)
                {
                    // ignore exception while deserializing
                }
                catch (XmlException)
                {
                    // ignore exception while deserializing
                }
                catch (InvalidOperationException)
                {
                    // ignore exception while deserializing
                }
                catch (IOException)
                {
                    // ignore exception while deserializing
                }
            }

            if (favoritesConfig == null)
            {
                // Creating a default config here writes the file immediately. Write errors in this
                // branch are not caught, unlike in SaveFavoritesConfig.
                favoritesConfig = new FavoritesConfiguration();
                XmlSerializer serializer = new XmlSerializer(favoritesConfig.GetType());
                using (FileStream fs = new FileStream(this.configFilePath, FileMode.OpenOrCreate))
                {
                    serializer.Serialize(fs, favoritesConfig);
                }
            }
            return favoritesConfig;
        }

        /// <summary>
        /// Provides the content of the listview
        /// </summary>
        /// <param name="m">System.Windows.Forms.Message m</param>
        [SecurityPermission(SecurityAction.LinkDemand, Flags = SecurityPermissionFlag.UnmanagedCode)]
        protected override void WndProc(ref Message m)
        {
            if (m.Msg == WM_HELP)
            {
                // F1 shows help for the last selected item when it has a help id. Otherwise
                // default handling runs.
                uint helpId = this.GetSelectedHelpId(this.SelectedItem);
                if (helpId != 0)
                {
                    NativeMethods.ShowHelp(Process.GetCurrentProcess().MainWindowHandle, helpId);

                    // no more base handling
                    return;
                }
                // else let it pass to base class's handling in case nothing can be found
                base.WndProc(ref m);
                return;
            }
            if (m.Msg == WM_CONTEXTMENU)
            {
                // When a toolbox menu was already shown by listView_MouseUp, the message is
                // dropped so no second menu appears.
                if (this.showControlContextMenu)
                {
                    // base implementation needed to show context menu
                    base.WndProc(ref m);

                    // the control's standard context menu will always be the one that shows
                    return;
                }

                // if we do not want the control's context menu, we do not want to call
                // the base implementation, so we prevent it from being handled

                // do not call base nor show toolbox's context menu, because it does not work that well when locked
                // therefore it is neccessary to manage the context menu by hand
            }
            else
            {
                // pass all messages to base class's handling
                base.WndProc(ref m);
            }
        }

        /// <summary>
        /// Designer support.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new Container();
            this.groupBar1 = new GroupBar();
            this.imageList1 = new ImageList(this.components);
            this.imageList2 = new ImageList(this.components);
            ((System.ComponentModel.ISupportInitialize)(this.groupBar1)).BeginInit();
            this.SuspendLayout();
            // groupBar1
            this.groupBar1.AllowDrop = true;
            this.groupBar1.Dock = DockStyle.Fill;
            this.groupBar1.Location = new Point(0, 0);
            this.groupBar1.Name = "groupBar1";
            this.groupBar1.Size = new Size(150, 150);
            this.groupBar1.TabIndex = 0;
            this.groupBar1.Text = "groupBar1";
            this.groupBar1.MouseClick += new MouseEventHandler(this.groupBar1_MouseClick);

            //
            // imageList1
            //
            this.imageList1.ColorDepth = ColorDepth.Depth8Bit;
            this.imageList1.ImageSize = this.imageSize;
            this.imageList1.TransparentColor = Color.Transparent;

            //
            // imageList2
            //
            this.imageList2.ColorDepth = ColorDepth.Depth8Bit;
            this.imageList2.ImageSize = this.imageSize;
            this.imageList2.TransparentColor = Color.Transparent;
            //
            // ToolBoxControl
            //
            this.Controls.Add(this.groupBar1);
            this.Name = "ToolBoxControl";
            ((System.ComponentModel.ISupportInitialize)(this.groupBar1)).EndInit();
            this.ResumeLayout(false);

            //
            // tool tip
            //
            this.toolTip.Active = true;
            this.toolTip.AutomaticDelay = 0;
            this.toolTip.AutoPopDelay = 32766;
            this.toolTip.InitialDelay = 10;
            this.toolTip.ReshowDelay = 10;
            this.toolTip.ToolTipIcon = ToolTipIcon.None;
            this.toolTip.UseAnimation = false;
            this.toolTip.UseFading = false;
            this.toolTip.IsBalloon = false;
            this.toolTip.ShowAlways = true;

            // ressource manager
            Assembly toolbox = Assembly.Load("ToolBox");
            if (toolbox != null)
            {
                this.resManager = new ResourceManager("ToolBox.Resources.Strings", toolbox);

                this.menuItemAddToFavoritesText = this.resManager.GetString("AddToFavorites", this.currentCultureInfo);
                this.favoriteCategoryDisplay = this.resManager.GetString(favoriteCategory, this.currentCultureInfo);
                this.menuItemDeleteFromFavoritesText = this.resManager.GetString("DeleteFromFavorites", this.currentCultureInfo);
                this.menuItemDeleteAllFavoritesText = this.resManager.GetString("DeleteAllFavorites", this.currentCultureInfo);
            }

            // context menus
            this.FillContextMenus();
        }

        private void groupBar1_MouseClick(object sender, MouseEventArgs e)
        {
            // Gives keyboard focus to the list of the clicked category, so Delete and F1 act on
            // it.
            this.groupBar1.GroupBarItems[this.groupBar1.SelectedItem].Client.Focus();
        }

        /// <summary>
        /// Creates an empty bitmap.
        /// </summary>
        /// <param name="useItemBackgroundImage">If <c>true</c> the background image is considered in calulcating the size.</param>
        /// <param name="itemShadowed">If <c>true</c> the shadow is considered in calulcating the size.</param>
        /// <returns>The empty bitmap.</returns>
        private Bitmap CreateItemBitmap(bool useItemBackgroundImage, bool itemShadowed)
        {
            Bitmap itemBmp = null;
            if (itemShadowed && (useItemBackgroundImage == true))
            {
                // Size with shadow and background: 64 + 4 + 2*3 = 74 per side. This must match
                // imageList1.ImageSize set in the constructor, or the image list rescales the
                // icon.
                itemBmp = new Bitmap(this.imageSize.Width + shadowOffset + (backgroundimageOffset * 2), this.imageSize.Height + shadowOffset + (backgroundimageOffset * 2));
            }
            else if (itemShadowed && (useItemBackgroundImage == false))
            {
                itemBmp = new Bitmap(this.imageSize.Width + shadowOffset, this.imageSize.Height + shadowOffset);
            }
            else if (!itemShadowed && (useItemBackgroundImage == true))
            {
                itemBmp = new Bitmap(this.imageSize.Width + (backgroundimageOffset * 2), this.imageSize.Height + (backgroundimageOffset * 2));
            }
            else
            {
                itemBmp = new Bitmap(this.imageSize.Width, this.imageSize.Height);
            }
            return itemBmp;
        }

        /// <summary>
        /// Copies the data of a source bitmap to an empty bitmap.
        /// </summary>
        /// <param name="fbName">Function block name.</param>
        /// <param name="itemBmp">Target bitmap.</param>
        /// <param name="iconFileName">Icon file name.</param>
        /// <param name="useItemBackgroundImage">Use background image <c>true</c>/<c>false</c>.</param>
        /// <param name="itemShadowed">Draw shadow <c>true</c>/<c>false</c>.</param>
        private void DrawToItemBitmap(string fbName, ref Bitmap itemBmp, string iconFileName, bool useItemBackgroundImage, bool itemShadowed)
        {
            Graphics itemGraphics = Graphics.FromImage(itemBmp);
            itemGraphics.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.None;

            if (itemShadowed && (useItemBackgroundImage == true))
            {
                // no color gradient
                itemGraphics.FillRectangle(new SolidBrush(this.shadowColor), new Rectangle(shadowOffset, shadowOffset, itemBmp.Width - shadowOffset, itemBmp.Height - shadowOffset));

                if (!string.IsNullOrEmpty(fbName))
                {
                    // which color has the functionblock
                    Color colItem;
                    // An item is drawn in SafeColor when its name ends with "_S", starts with
                    // "SF_" or is exactly "EN_OUT". Comparison is ordinal and case-sensitive.
                    if (fbName.EndsWith("_S", StringComparison.Ordinal) || fbName.StartsWith("SF_", StringComparison.Ordinal) || fbName.Equals("EN_OUT", StringComparison.Ordinal))
                    {
                        colItem = this.SafeColor;
                    }
                    else
                    {
                        colItem = this.NonSafeColor;
                    }
                    itemGraphics.FillRectangle(new SolidBrush(colItem), new Rectangle(0, 0, itemBmp.Width - shadowOffset, itemBmp.Height - shadowOffset));
                }

                Bitmap image1 = new Bitmap(iconFileName);
                // The icon is scaled into the box inset by backgroundimageOffset on each side.
                // Example: 74 - 6 - 4 = 64 pixels square.
                itemGraphics.DrawImage(image1, new RectangleF(new PointF(backgroundimageOffset, backgroundimageOffset), new SizeF(itemBmp.Width - (backgroundimageOffset * 2) - shadowOffset, itemBmp.Height - (backgroundimageOffset * 2) - shadowOffset)), new RectangleF(new PointF(0, 0), new SizeF(image1.Width, image1.Height)), GraphicsUnit.Pixel);
                image1.Dispose();
            }
            else if (itemShadowed && (useItemBackgroundImage == false))
            {
                // no color gradient
                itemGraphics.FillRectangle(new SolidBrush(this.shadowColor), new Rectangle(shadowOffset, shadowOffset, itemBmp.Height - shadowOffset, itemBmp.Width - shadowOffset));

                Bitmap image1 = new Bitmap(iconFileName);
                itemGraphics.DrawImage(image1, new RectangleF(new PointF(0, 0), new SizeF(itemBmp.Width - shadowOffset, itemBmp.Height - shadowOffset)), new RectangleF(new PointF(0, 0), new SizeF(image1.Width, image1.Height)), GraphicsUnit.Pixel);
                image1.Dispose();
            }
            else if (!itemShadowed && (useItemBackgroundImage == true))
            {
                if (this.itemBackgroundImage != null)
                {
                    itemGraphics.DrawImage(this.itemBackgroundImage, new RectangleF(new PointF(0, 0), new SizeF(itemBmp.Width - shadowOffset, itemBmp.Height - shadowOffset)), new RectangleF(new PointF(0, 0), new SizeF(this.itemBackgroundImage.Width, this.itemBackgroundImage.Height)), GraphicsUnit.Pixel);
                }

                Bitmap image1 = new Bitmap(iconFileName);
                itemGraphics.DrawImage(image1, new RectangleF(new PointF(backgroundimageOffset, backgroundimageOffset), new SizeF(itemBmp.Width - (backgroundimageOffset * 2), itemBmp.Height - (backgroundimageOffset * 2))), new RectangleF(new PointF(0, 0), new SizeF(image1.Width, image1.Height)), GraphicsUnit.Pixel);
                image1.Dispose();
            }
            else
            {
                // Without shadow and background the prepared bitmap is replaced by the file image
                // itself. The caller gets the new bitmap through ref and must dispose it.
                itemBmp = new Bitmap(iconFileName);
            }
        }

        /// <summary>
        /// Creates the dynamic item bitmap.
        /// </summary>
        /// <param name="name">The name.</param>
        /// <param name="backGroundColor">Color of the back ground.</param>
        /// <param name="direction">The direction.</param>
        /// <param name="largeIcon">if set to <c>true</c> [large icon].</param>
        /// <returns></returns>
        private Bitmap CreateDynamicItemBitmap(string name, Color backGroundColor, InOutDirection direction, bool largeIcon)
        {
            int ymargin = 0;
            int w = this.imageList1.ImageSize.Width;
            int h = this.imageList1.ImageSize.Height;
            int d = this.imageList2.ImageSize.Width;
            int iconHeight = this.imageList2.ImageSize.Height;

            StringFormat stringFormat = new StringFormat();
            stringFormat.Alignment = StringAlignment.Center;
            stringFormat.LineAlignment = StringAlignment.Center;
            Font font = new Font("Arial", 12, FontStyle.Regular, GraphicsUnit.Pixel);
            Bitmap itemBmp;
            if (largeIcon)
            {
                // Worked numbers with the default sizes: h = 74 and iconHeight = 18. Since 74 >=
                // 36, ymargin = 37, so the bar is drawn in the lower half of the large bitmap.
                // Otherwise the bar is centred vertically.
                if (h >= iconHeight * 2)
                {
                    ymargin = h / 2;
                }
                else
                {
                    ymargin = (h - iconHeight) / 2;
                }

                itemBmp = new Bitmap(w, h);
            }
            else
            {
                itemBmp = new Bitmap(d, iconHeight);
            }

            Graphics itemGraphics = Graphics.FromImage(itemBmp);

            // no color gradient
            Rectangle rect = new Rectangle(0, ymargin, w - 1, iconHeight - 1);

            // margin for direction display
            int margin = iconHeight - 6;

            int dirSize = iconHeight - 6;

            itemGraphics.FillRectangle(new SolidBrush(backGroundColor), rect);
            itemGraphics.DrawRectangle(new Pen(Brushes.Black, 1), rect);

            // draw direction if available
            // Left
            if (direction == InOutDirection.InOut || direction == InOutDirection.Output)
            {
                Rectangle directionRect = new Rectangle(0, (ymargin + 3), margin - 1, dirSize - 1);
                itemGraphics.FillRectangle(new SolidBrush(Color.Black), directionRect);

                if (direction == InOutDirection.Input)
                {
                    rect.Width = rect.Width - margin;
                    rect.X = rect.X + margin;
                }
            }

            // Right
            if (direction == InOutDirection.InOut || direction == InOutDirection.Input)
            {
                // The right square starts at w - dirSize. Example: 74 - 12 = 62.
                Rectangle directionRect = new Rectangle(w - dirSize, (ymargin + 3), margin - 1, dirSize - 1);
                itemGraphics.FillRectangle(new SolidBrush(Color.Black), directionRect);

                if (direction == InOutDirection.Output)
                {
                    rect.Width = rect.Width - margin;
                }
            }

            // draw name
            itemGraphics.DrawString(name, font, Brushes.Black, rect, stringFormat);
            itemGraphics.Dispose();
            return itemBmp;
        }

        /// <summary>
        /// Adds icon to the image list.
        /// </summary>
        /// <param name="itemBmp">Icon bitmap.</param>
        /// <returns>The index of the newly inserted icon.</returns>
        [SuppressMessage("Microsoft.Security", "CA2122:DoNotIndirectlyExposeMethodsWithLinkDemands", Justification = ".Net Framework code only.")]
        private object AddToImageList(Bitmap itemBmp)
        {
            // GetHicon creates an unmanaged icon handle. The image list stores a new Icon built
            // from it at the bitmap's own size. The returned index is the position of that image,
            // i.e. Count - 1 right after the add.
            return AddToImageList(itemBmp, this.imageList1);
        }

        [DllImport("user32.dll")]
        [return: MarshalAs(UnmanagedType.Bool)]
        private static extern bool DestroyIcon(IntPtr handle);

        [SuppressMessage("Microsoft.Security", "CA2122:DoNotIndirectlyExposeMethodsWithLinkDemands", Justification = ".Net Framework code only.")]
        private static object AddToImageList(Bitmap itemBmp, ImageList imageList)
        {
            IntPtr icHandle = itemBmp.GetHicon();
            try
            {
                using (Icon ic = Icon.FromHandle(icHandle))
                using (Icon sizedIcon = new Icon(ic, itemBmp.Width, itemBmp.Height))
                {
                    imageList.Images.Add(sizedIcon);
                }
            }
            finally
            {
                DestroyIcon(icHandle);
            }
            object imgIdx = (imageList.Images.Count - 1);
            return imgIdx;
        }

        /// <summary>
        /// Draws gray scale bitmap.
        /// </summary>
        /// <param name="itemBmp">Target bitmap.</param>
        private static void DrawGrayscaleBitmap(ref Bitmap itemBmp)
        {
            using (ImageAttributes ia = new ImageAttributes())
            {
                // The matrix halves R, G and B and keeps alpha. The bitmap is drawn onto itself
                // with it, giving a darker copy of the same size.
                float[][] ptsArray ={
                   new float[] {0.5F, 0, 0, 0, 0},
                   new float[] {0, 0.5F, 0, 0, 0},
                   new float[] {0, 0, 0.5F, 0, 0},
                   new float[] {0, 0, 0, 1, 0},
                   new float[] {0, 0, 0, 0, 1}
               };
                ia.SetColorMatrix(new ColorMatrix(ptsArray));
                using (Graphics g = Graphics.FromImage(itemBmp))
                {
                    Rectangle rectangle = new Rectangle(0, 0, itemBmp.Width, itemBmp.Height);
                    g.DrawImage(itemBmp, rectangle, 0, 0, itemBmp.Width, itemBmp.Height, GraphicsUnit.Pixel, ia);
                }
            }
        }

        /// <summary>
        /// Gets the index of a given point in a given listview control.
        /// </summary>
        /// <param name="listView">The list view control.</param>
        /// <param name="clientPt">The client pt.</param>
        /// <param name="append">A flag indicating if the item is to be appended.</param>
        /// <returns>The index of the given point in a given listview control.</returns>
        private static int GetToolBoxListViewItemIndex(ListView listView,
                                                       Point clientPt,
                                                       ref bool append)
        {
            // Returns the index of the item under the point, or -1. append is set when the list is
            // empty, when the point is below the last scanned item, or when it is on that item's
            // row to its right.
            append = false;
            int idx = -1;
            if (listView.Items.Count == 0)
            {
                append = true;
            }
            else
            {
                bool found = false;
                Rectangle lastRect = new Rectangle();
                IEnumerator items = listView.Items.GetEnumerator();
                while (!found && items.MoveNext())
                {
                    if (items.Current is ListViewItem tblvItem)
                    {
                        if (tblvItem.Bounds.Contains(clientPt))
                        {
                            found = true;
                            idx = tblvItem.Index;
                        }
                        else
                        {
                            // lastRect is the last item not hit, which is the final item when
                            // nothing is hit. Gaps between items therefore return -1 without
                            // append.
                            lastRect = tblvItem.Bounds;
                        }
                    }
                }
                if (!found && (!lastRect.IsEmpty))
                {
                    if ((clientPt.Y > lastRect.Bottom) ||
                        ((clientPt.Y >= lastRect.Y) &&
                         (clientPt.X > lastRect.Right)))
                    {
                        append = true;
                    }
                }
            }
            return idx;
        }

        /// <summary>
        /// Moves an item within a given list view.
        /// </summary>
        /// <param name="listView">The listview.</param>
        /// <param name="oldIdx">The index of the item to be moved.</param>
        /// <param name="newIdx">The index of the item that supposedly follows.</param>
        private static void MoveItemInFrontOfItemViaIndices(ref ListView listView,
                                                              int oldIdx,
                                                              int newIdx)
        {
            if (newIdx >= 0)
            {
                // Nothing moves when the item is dropped onto itself or onto the item already
                // following it. newIdx names the item that should end up after the moved one.
                if ((oldIdx != newIdx) && (oldIdx + 1 != newIdx))
                {
                    int itemCount = listView.Items.Count;
                    ToolboxListViewItem[] itemsArr = new ToolboxListViewItem[itemCount];
                    listView.Items.CopyTo(itemsArr, 0);
                    listView.Items.Clear();
                    int count = 0;
                    bool copyItem = true;
                    // The list is rebuilt from a snapshot. count walks the old positions: at
                    // newIdx the moved item is inserted, the next step repeats position newIdx
                    // once, and oldIdx is skipped. Example: A B C D E with oldIdx 3 and newIdx 1
                    // gives A D B C E.
                    for (int i = 0; i < itemCount; i++)
                    {
                        if (count == newIdx)
                        {
                            listView.Items.Add(itemsArr[oldIdx]);
                        }
                        else
                        {
                            if ((count == newIdx + 1) && (copyItem == true))
                            {
                                copyItem = false;
                                count--;
                            }
                            else if (count == oldIdx)
                            {
                                count++;
                            }
                            listView.Items.Add(itemsArr[count]);
                        }
                        count++;
                    }
                }
            }
        }

        /// <summary>
        /// Moves an item given by its index at the end of th list.
        /// </summary>
        /// <param name="listView">The listview.</param>
        /// <param name="oldIdx">The index of the item to be moved.</param>
        private static void MoveItemToTheEndViaIndex(ref ListView listView,
                                                      int oldIdx)
        {
            // Rebuilds the list without the item, then appends it. Example: A B C with oldIdx 0
            // gives B C A.
            int itemCount = listView.Items.Count;
            ToolboxListViewItem[] itemsArr = new ToolboxListViewItem[itemCount];
            listView.Items.CopyTo(itemsArr, 0);
            listView.Items.Clear();
            for (int i = 0; i < itemCount; i++)
            {
                if (i != oldIdx)
                {
                    listView.Items.Add(itemsArr[i]);
                }
            }
            listView.Items.Add(itemsArr[oldIdx]);
        }

        /// <summary>
        /// Moves an item within a listview via its indices.
        /// </summary>
        /// <param name="listView">The listview.</param>
        /// <param name="oldIdx">The index of the item to be moved.</param>
        /// <param name="newIdx">The index of the item that supposedly follows.</param>
        /// <param name="append">The flag indicting if the item is to be appended.</param>
        private static void MoveItemWithinListViewViaIndices(ref ListView listView,
                                                               int oldIdx,
                                                               int newIdx,
                                                               bool append)
        {
            if (newIdx >= 0)
            {
                MoveItemInFrontOfItemViaIndices(ref listView, oldIdx, newIdx);
            }
            else
            {
                if (append)
                {
                    MoveItemToTheEndViaIndex(ref listView, oldIdx);
                }
            }
        }

        /// <summary>
        /// Inserts an item before a given index.
        /// </summary>
        /// <param name="listView">The listview.</param>
        /// <param name="tblvItem">The item to insert.</param>
        /// <param name="newIdx">The index of the item that supposedly follows.</param>
        private static void InsertItemInFrontOfItemViaIndex(ref ListView listView,
                                                              ListViewItem tblvItem,
                                                              int newIdx)
        {
            if (newIdx >= 0)
            {
                int itemCount = listView.Items.Count;
                ToolboxListViewItem[] itemsArr = new ToolboxListViewItem[itemCount];
                listView.Items.CopyTo(itemsArr, 0);
                listView.Items.Clear();
                // The new item is added just before the item that was at newIdx. A newIdx past the
                // end adds nothing.
                for (int i = 0; i < itemCount; i++)
                {
                    if (i == newIdx)
                    {
                        listView.Items.Add(tblvItem);
                    }
                    listView.Items.Add(itemsArr[i]);
                }
            }
        }

        /// <summary>
        /// Moves a given item within a given category.
        /// </summary>
        /// <param name="listView">The ListView to move the item within</param>
        /// <param name="clientPt">The client pt.</param>
        private void MoveItemWithinCategory(ListView listView, Point clientPt)
        {
            if ((this.nodeUnderMouseToDrag != null) && (listView != null))
            {
                bool append = false;
                int oldIdx = this.nodeUnderMouseToDrag.Index;
                int newIdx = GetToolBoxListViewItemIndex(listView, clientPt, ref append);
                // A drop on a gap that is neither on an item nor after the end leaves the order
                // unchanged.
                if ((newIdx >= 0) || append)
                {
                    MoveItemWithinListViewViaIndices(ref listView, oldIdx, newIdx, append);
                }
            }
        }

        /// <summary>
        /// Inserts a new node to a category.
        /// </summary>
        /// <param name="listView">The ListView to insert the item.</param>
        /// <param name="newItem">New Item.</param>
        /// <param name="clientPt">The client pt.</param>
        /// <param name="appendItem">Append item indication.</param>
        private void InsertNewItemIntoCategory(ListView listView,
                                               ListViewItem newItem,
                                               Point clientPt,
                                               bool appendItem)
        {
            if ((listView != null) && (newItem != null))
            {
                int eqWithIdx = -1;
                // Duplicates are detected by the item's Tag, i.e. its drag data. If the item is
                // already there, that existing item is selected instead of adding a copy.
                if (!IsAlreadyInListView(listView, newItem, ref eqWithIdx))
                {
                    if (newItem is ToolboxListViewItem tblvItem)
                    {
                        // A new item is built so that the same ListViewItem is never in two lists.
                        // A ListViewItem can belong to only one ListView.
                        ToolboxListViewItem newTblvItem = new ToolboxListViewItem(tblvItem.Name, tblvItem.Text, tblvItem.CategorieSystemName);
                        newTblvItem.Name = tblvItem.Name;
                        newTblvItem.Tag = tblvItem.Tag;
                        newTblvItem.ImageIndex = tblvItem.ImageIndex;
                        newTblvItem.Enabled = tblvItem.Enabled;
                        newTblvItem.ToolTipText = tblvItem.ToolTipText;
                        newTblvItem.IsSafeItem = tblvItem.IsSafeItem;
                        newTblvItem.HelpId = tblvItem.HelpId;
                        newTblvItem.ToolTipPreviewImage = tblvItem.ToolTipPreviewImage;

                        // In favorites, items from small-icon categories show their large image,
                        // because the favorites view uses imageList1.
                        if (this.IsFavoritesListView(listView) && tblvItem.LargeImageIndex >= 0)
                        {
                            newTblvItem.ImageIndex = tblvItem.LargeImageIndex;
                        }

                        if (appendItem)
                        {
                            listView.Items.Add(newTblvItem);
                            if (this.IsFavoritesListView(listView))
                            {
                                this.SaveFavoritesConfig();
                            }
                        }
                        else
                        {
                            bool append = false;
                            int newIdx = GetToolBoxListViewItemIndex(listView,
                                                                   clientPt,
                                                                   ref append);
                            // An insert before an existing item does not save favorites here; only
                            // the append paths call SaveFavoritesConfig.
                            if (newIdx >= 0)
                            {
                                InsertItemInFrontOfItemViaIndex(ref listView,
                                                                  newTblvItem,
                                                                  newIdx);
                            }
                            else if (append)
                            {
                                listView.Items.Add(newTblvItem);
                                if (this.IsFavoritesListView(listView))
                                {
                                    this.SaveFavoritesConfig();
                                }
                            }
                        }
                    }
                }
                else if (eqWithIdx >= 0)
                {
                    listView.Focus();
                    for (int i = 0; i < listView.Items.Count; i++)
                    {
                        listView.Items[i].Selected = (i == eqWithIdx);
                    }
                }
            }
        }

        /// <summary>
        /// Determines whether the specified ListView is the favorites category.
        /// </summary>
        /// <param name="listView">The ListView to check the favorite category for.</param>
        /// <returns>
        /// 	<c>true</c> if the specified ListView is the favorites category; otherwise, <c>false</c>.
        /// </returns>
        private bool IsFavoritesListView(ListView listView)
        {
            ListView favoriteList = this.htListViews[favoriteCategory] as ListView;
            return favoriteList != null && (favoriteList == listView);
        }

        /// <summary>
        /// Checks if an item is already in a given list.
        /// </summary>
        /// <param name="listView">ListView to test.</param>
        /// <param name="newItem">New Item.</param>
        /// <param name="eqWithIdx">Index, where new Item was found.</param>
        /// <returns>Resulting boolean flag.</returns>
        private static bool IsAlreadyInListView(ListView listView,
                                                ListViewItem newItem,
                                                ref int eqWithIdx)
        {
            eqWithIdx = -1;
            bool found = false;
            if ((listView != null) && (newItem != null))
            {
                if (newItem is ToolboxListViewItem newTblvItem)
                {
                    for (int i = 0; !found && (i < listView.Items.Count); i++)
                    {
                        // Tag is typed object, so == compares references, not string contents.
                        if (listView.Items[i] is ToolboxListViewItem existingTblvItem && existingTblvItem.Tag == newTblvItem.Tag)
                        {
                            eqWithIdx = i;
                            found = true;
                        }
                    }
                }
            }
            return found;
        }

        /// <summary>
        /// Gets the ListView for the given category
        /// </summary>
        /// <param name="category">categorysystemname for whom the view will be created.</param>
        /// <param name="categoryDisplay">category culture display name for whom the view will be created.</param>
        /// <param name="catOrientation">The cat orientation.</param>
        /// <param name="largeIcons">if set to <c>true</c> [large icons].</param>
        /// <returns>listview for this category</returns>
        private ListView GetCategoryView(string category, string categoryDisplay, CategoryOrientation catOrientation, bool largeIcons)
        {
            // Views are keyed by the category system name. categoryDisplay only sets the visible
            // header text.
            ListView categoryView = (ListView)this.htListViews[category];
            if (categoryView == null)
            {
                categoryView = this.CreateCategoryView(category, categoryDisplay, catOrientation, largeIcons);
            }
            else
            {
                // take care that category name (display) always matches the selected resources culture info
                if (!string.IsNullOrEmpty(categoryDisplay))
                {
                    GroupBarItem gbitem = null;
                    for (int gbitIndex = 0; gbitIndex < this.groupBar1.GroupBarItems.Count; gbitIndex++)
                    {
                        string cat = ((OrientedCategory)this.groupBar1.GroupBarItems[gbitIndex].Tag).Category;
                        if (cat == category)
                        {
                            gbitem = this.groupBar1.GroupBarItems[gbitIndex];
                            break;
                        }
                    }

                    if (gbitem != null)
                    {
                        if (gbitem.Text != categoryDisplay)
                        {
                            gbitem.Text = categoryDisplay;
                        }
                    }
                }
            }
            return categoryView;
        }

        /// <summary>
        /// Creates the category view.
        /// </summary>
        /// <param name="category">The category.</param>
        /// <param name="categoryDisplay">The category display.</param>
        /// <param name="catOrientation">The cat orientation.</param>
        /// <param name="largeIcons">if set to <c>true</c> [large icons].</param>
        /// <returns></returns>
        private ListView CreateCategoryView(string category, string categoryDisplay, CategoryOrientation catOrientation, bool largeIcons)
        {
            GroupBarItem gbNewItem = new GroupBarItem();
            ListView newLView = new ListView();
            ColumnHeader chNewItem = new ColumnHeader();
            chNewItem.Width = 400;
            gbNewItem.Client = newLView;
            gbNewItem.Text = categoryDisplay;
            gbNewItem.Tag = new OrientedCategory(category, catOrientation);

            // set the font
            gbNewItem.Font = new Font("Microsoft Sans Serif", 8.25F, FontStyle.Regular);

            // set the backcolor to something like the bar coloring
            newLView.BackColor = SystemColors.ControlLightLight;

            // set the font
            newLView.Font = new Font("Microsoft Sans Serif", 8.25F, FontStyle.Regular);

            // reset old position + size
            newLView.Location = new Point(2, 24);
            newLView.Size = new Size(260, 462);

            // large icons
            newLView.View = View.LargeIcon;
            newLView.HeaderStyle = ColumnHeaderStyle.None;
            newLView.Sorting = SortOrder.None;

            // drag drop
            newLView.MouseDown += new MouseEventHandler(this.listView_MouseDown);
            newLView.MouseUp += new MouseEventHandler(this.listView_MouseUp);
            newLView.QueryContinueDrag += new QueryContinueDragEventHandler(this.listView_QueryContinueDrag);
            newLView.MouseMove += new MouseEventHandler(this.listView_MouseMove);
            newLView.DragEnter += new DragEventHandler(this.listView_DragEnter);
            newLView.ItemSelectionChanged += new ListViewItemSelectionChangedEventHandler(this.result_ItemSelectionChanged);
            newLView.DragDrop += new DragEventHandler(this.listView_DragDrop);
            newLView.AllowDrop = true;
            newLView.Columns.AddRange(new ColumnHeader[] { chNewItem });
            if (largeIcons)
            {
                newLView.SmallImageList = this.imageList1;
                newLView.LargeImageList = this.imageList1;
            }
            else
            {
                newLView.SmallImageList = this.imageList2;
                newLView.LargeImageList = this.imageList2;
            }
            newLView.ShowItemToolTips = true;
            newLView.Tag = category;
            newLView.KeyDown += new KeyEventHandler(this.listView_KeyDown);
            // Single selection by default. CreateFavorites switches favorites to MultiSelect.
            newLView.MultiSelect = false;

            // Put new categories before templates(Bottom) to default
            int insertIndex = this.FindInsertionIndex(catOrientation);

            this.groupBar1.GroupBarItems.Insert(insertIndex, gbNewItem);
            this.groupBar1.Controls.Add(newLView);
            this.htListViews.Add(category, newLView);

            return newLView;
        }

        private void result_ItemSelectionChanged(object sender, ListViewItemSelectionChangedEventArgs e)
        {
            // Tracks the last selected item for F1. It is cleared when that item is deselected or
            // the category changes.
            if (e.IsSelected)
            {
                this.selectedItem = e.Item;
            }
            else
            {
                if (e.Item == selectedItem)
                {
                    this.selectedItem = null;
                }
            }
        }

        /// <summary>
        /// Finds the insertion position for the category orientation.
        /// </summary>
        /// <param name="orientation">The orientation.</param>
        /// <returns>The insertion position for the category orientation</returns>
        [SuppressMessage("Microsoft.Globalization", "CA1305:SpecifyIFormatProvider", MessageId = "System.String.Format(System.String,System.Object)", Justification = "Exception message will not be localized")]
        private int FindInsertionIndex(CategoryOrientation orientation)
        {
            int result = 0;
            switch (orientation)
            {
                case CategoryOrientation.None:
                case CategoryOrientation.Bottom:
                    // None and Bottom insert right after the last category that is not Bottom.
                    // With no categories, or only Bottom ones, the result is 0.
                    for (int i = this.groupBar1.GroupBarItems.Count - 1; i >= 0; i--)
                    {
                        OrientedCategory cat = (OrientedCategory)this.groupBar1.GroupBarItems[i].Tag;
                        if (cat.Orientation != CategoryOrientation.Bottom)
                        {
                            result = i + 1;
                            break;
                        }
                    }
                    break;

                case CategoryOrientation.Top:
                    // Top inserts before the first category that is not Top. If every category is
                    // Top, result stays 0 and the new one goes first.
                    for (int i = 0; i < this.groupBar1.GroupBarItems.Count; i++)
                    {
                        OrientedCategory cat = (OrientedCategory)this.groupBar1.GroupBarItems[i].Tag;
                        if (cat.Orientation != CategoryOrientation.Top)
                        {
                            result = i;
                            break;
                        }
                    }
                    break;

                default:
                    // Only None, Bottom and Top are handled; any other enum value throws.
                    throw new InvalidOperationException(string.Format("Orientation {0} not supported.", orientation));
            }
            return result;
        }

        /// <summary>
        /// Creates the Favorite Category with the Favorite entries
        /// </summary>
        private void CreateFavorites()
        {
            // Favorites are created on first use as a Top, large-icon category keyed by
            // "Favorites".
            ListView favoriteList = this.GetCategoryView(favoriteCategory, this.favoriteCategoryDisplay, CategoryOrientation.Top, true);

            // ListView.Clear also removes columns, not just items.
            favoriteList.Clear();
            favoriteList.MultiSelect = true;

            if (this.favoritesConfig != null && this.favoritesConfig.Items != null)
            {
                // add the favorite items
                for (int i = 0; i < this.favoritesConfig.Items.Length; i++)
                {
                    FavoritesItemConfiguration favoritesItem = this.favoritesConfig.Items[i];
                    // Restored favorites start with the system name as their text and no Tag. The
                    // real entry added later fills them in through UpdateFavoritesEntry.
                    ToolboxListViewItem item = new ToolboxListViewItem(favoritesItem.ItemSystemName, favoritesItem.ItemSystemName, favoritesItem.CategorieSystemName);
                    item.IsSafeItem = favoritesItem.IsSafeItem;

                    int imgIdx = this.GetImageIndex(favoritesItem.ItemSystemName, this.iconItemNotAvailablePath, false, false, false, false);
                    if (imgIdx >= 0)
                    {
                        item.ImageIndex = imgIdx;
                    }
                    favoriteList.Items.Add(item);

                    // Restored favorites are disabled until a matching entry is added or enabled.
                    // Matching is by name, ignoring case, and only the first match is changed.
                    this.EnableEntryFavorites(favoritesItem.ItemSystemName, false);
                }
            }
        }

        /// <summary>
        /// Gets the original item.
        /// </summary>
        /// <param name="categorieSystemName">Name of the categorie system.</param>
        /// <param name="itemSystemName">Name of the item system.</param>
        /// <param name="safe">if set to <c>true</c> [safe].</param>
        /// <returns></returns>
        private ToolboxListViewItem GetOriginalItem(string categorieSystemName, string itemSystemName, bool? safe)
        {
            ToolboxListViewItem resultItem = null;

            // get the list of items
            if (this.htListViews[categorieSystemName] is ListView list)
            {
                int listCount;

                // search the items
                for (listCount = 0; listCount < list.Items.Count; listCount++)
                {
                    // get the item
                    if (list.Items[listCount] is ToolboxListViewItem item)
                    {
                        // check the item name
                        if (item.Name == itemSystemName)
                        {
                            // if we need to check safe and the flag is set
                            // get only the item with the right safe value
                            if (safe.HasValue && item.IsSafeStateSet)
                            {
                                // skip item if safe flag does not match
                                if (!(item.IsSafeItem == safe.Value))
                                {
                                    continue;
                                }
                            }

                            resultItem = item;
                            break;
                        }
                    }
                }
            }
            return resultItem;
        }

        #region Menu handling

        /// <summary>
        /// Fills the contextmenus used in Toolbox
        /// </summary>
        private void FillContextMenus()
        {
            // context menu for normal items
            this.tbContextMenu = new ContextMenu();

            MenuItem favoriteItem = new MenuItem();
            favoriteItem.Text = this.menuItemAddToFavoritesText;
            favoriteItem.Click += new EventHandler(this.MenuItemAddToFavorites_Click);
            this.tbContextMenu.MenuItems.Add(favoriteItem);

            // help
            MenuItem helpSep = new MenuItem();
            helpSep.Name = helpSeparatorKey;
            helpSep.Text = "-";
            MenuItem helpItem = new MenuItem(this.resManager.GetString(helpMenuKey));
            helpItem.Name = helpMenuKey;
            helpItem.Click += new EventHandler(MenuItemHelp_Click);
            this.tbContextMenu.MenuItems.Add(helpSep);
            this.tbContextMenu.MenuItems.Add(helpItem);
            // The help entries start hidden. Each right click sets them again with the item's help
            // id.
            EnableHelpMenuItem(0, this.tbContextMenu);

            // context menu for favorite items
            this.tbFavoritesContextMenu = new ContextMenu();
            MenuItem menuItem = new MenuItem();
            menuItem.Text = this.menuItemDeleteFromFavoritesText;
            menuItem.Click += new EventHandler(this.MenuItemDeleteFromFavorites_Click);
            this.tbFavoritesContextMenu.MenuItems.Add(menuItem);

            MenuItem deleteAllItem = new MenuItem();
            deleteAllItem.Text = this.menuItemDeleteAllFavoritesText;
            deleteAllItem.Click += new EventHandler(this.MenuItemDeleteAllFavorites_Click);
            this.tbFavoritesContextMenu.MenuItems.Add(deleteAllItem);

            // help
            MenuItem favoritesHelpSep = new MenuItem();
            favoritesHelpSep.Name = helpSeparatorKey;
            favoritesHelpSep.Text = "-";
            MenuItem favoritesHelp = new MenuItem(this.resManager.GetString(helpMenuKey));
            favoritesHelp.Name = helpMenuKey;
            favoritesHelp.Click += new EventHandler(MenuItemHelp_Click);
            this.tbFavoritesContextMenu.MenuItems.Add(favoritesHelpSep);
            this.tbFavoritesContextMenu.MenuItems.Add(favoritesHelp);
            EnableHelpMenuItem(0, this.tbFavoritesContextMenu);

            // context menu for templates items
            this.templatesContextMenu = new ContextMenu();
            MenuItem deleteTemplateItem = new MenuItem();
            deleteTemplateItem.Text = Resources.Strings.DeleteTemplate;
            deleteTemplateItem.Click += new EventHandler(this.MenuItemDeleteTemplate_Click);
            this.templatesContextMenu.MenuItems.Add(deleteTemplateItem);

            MenuItem addToFavoritesItem = new MenuItem();
            addToFavoritesItem.Text = this.menuItemAddToFavoritesText;
            addToFavoritesItem.Click += new EventHandler(this.MenuItemAddToFavorites_Click);
            this.templatesContextMenu.MenuItems.Add(addToFavoritesItem);

            MenuItem exportTemplateItem = new MenuItem();
            exportTemplateItem.Text = Resources.Strings.ExportEasyClip;
            exportTemplateItem.Click += new EventHandler(this.MenuItemExportTemplate_Click);
            this.templatesContextMenu.MenuItems.Add(exportTemplateItem);

            MenuItem clipSafePropertiesItem = new MenuItem();
            clipSafePropertiesItem.Text = Resources.Strings.ClipSafeProperties;
            clipSafePropertiesItem.Click += new EventHandler(this.menuItemClipSafeProperties_Click);
            this.templatesContextMenu.MenuItems.Add(clipSafePropertiesItem);

            // context menu for templates library itself
            this.templatesCategoryContextMenu = new ContextMenu();
            MenuItem importTemplateItem = new MenuItem();
            importTemplateItem.Text = Resources.Strings.ImportEasyClip;
            importTemplateItem.Click += new EventHandler(this.MenuItemImportTemplate_Click);
            this.templatesCategoryContextMenu.MenuItems.Add(importTemplateItem);
        }

        /// <summary>
        /// Enables the given helpid in the given context menu item.
        /// If the helpid is 0, the help menuitem gets disabled.
        /// </summary>
        /// <param name="helpId"></param>
        /// <param name="contextMenu"></param>
        private static void EnableHelpMenuItem(uint helpId, Menu contextMenu)
        {
            // enable help menu item only if at least one help id can be found
            bool enableHelpMenu = (0 != helpId);

            // find items, which show up differently
            if (contextMenu.MenuItems.ContainsKey(helpSeparatorKey))
            {
                MenuItem hmenu = contextMenu.MenuItems[helpSeparatorKey];
                hmenu.Visible = enableHelpMenu;
            }

            if (contextMenu.MenuItems.ContainsKey(helpMenuKey))
            {
                // get the menu item
                MenuItem hmenu = contextMenu.MenuItems[helpMenuKey];

                // enable item only if one help id is given
                // use the tag to store the help id for use when the item is selected
                hmenu.Visible = enableHelpMenu;
                // The help id rides on the menu item's Tag. MenuItemHelp_Click reads it back when
                // clicked.
                hmenu.Tag = enableHelpMenu ? (object)helpId : null;
            }
        }

        /// <summary>
        /// Opens the online help of the selected tooblox item.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private static void MenuItemHelp_Click(object sender, EventArgs e)
        {
            // get the help id
            MenuItem helpMenuItem = sender as MenuItem;
            if (helpMenuItem != null)
            {
                object tag = helpMenuItem.Tag;
                // A null Tag means help is hidden or was never set, so nothing opens.
                if (tag != null &&
                TypeDescriptor.GetConverter(tag).CanConvertTo(typeof(uint)))
                {
                    uint tagHelpCommand = Convert.ToUInt32(tag, CultureInfo.InvariantCulture);
                    // open help ...
                    NativeMethods.ShowHelp(Process.GetCurrentProcess().MainWindowHandle, tagHelpCommand);
                }
            }
        }

        /// <summary>
        /// Updates the context menu items to be enabled for a given category.
        /// </summary>
        /// <param name="contextMnu">The context menu.</param>
        /// <param name="enable">if set to <c>true</c> [enable].</param>
        private static void UpdateContextMenuItems(ref ContextMenu contextMnu, bool enable)
        {
            if (contextMnu != null)
            {
                for (int i = 0; i < contextMnu.MenuItems.Count; i++)
                {
                    // All items of the menu, help included, follow the item's enabled state.
                    contextMnu.MenuItems[i].Enabled = enable;
                }
            }
        }

        /// <summary>
        /// Menus the item add to favorites_ click.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
        private void MenuItemAddToFavorites_Click(object sender, EventArgs e)
        {
            ListView favoriteList = (ListView)this.htListViews[favoriteCategory];
            // A default point is passed because append is true and the position is not used.
            this.InsertNewItemIntoCategory(favoriteList, this.nodeUnderMouseForContextMenu, new Point(), true);
            this.nodeUnderMouseForContextMenu = null;
        }

        /// <summary>
        /// Menus the item delete from favorites_ click.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
        private void MenuItemDeleteFromFavorites_Click(object sender, EventArgs e)
        {
            ListView favoriteList = (ListView)this.htListViews[favoriteCategory];

            if (favoriteList != null && this.nodeUnderMouseForContextMenu != null)
            {
                // Removes all selected favorites, not just the clicked one. The clicked item was
                // selected by the right click.
                this.RemoveSelectedFavoriteItems();
            }
            this.nodeUnderMouseForContextMenu = null;
        }

        /// <summary>
        /// Menus the item delete all favorites_ click.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
        private void MenuItemDeleteAllFavorites_Click(object sender, EventArgs e)
        {
            ListView favoriteList = (ListView)this.htListViews[favoriteCategory];
            if (favoriteList != null)
            {
                favoriteList.Items.Clear();
                this.SaveFavoritesConfig();
            }

            this.nodeUnderMouseForContextMenu = null;
        }

        /// <summary>
        /// Menus the item delete template_ click.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
        private void MenuItemDeleteTemplate_Click(object sender, EventArgs e)
        {
            if (this.nodeUnderMouseForContextMenu != null && this.templateManager != null)
            {
                string templateName = this.nodeUnderMouseForContextMenu.Name;
                this.DeleteTemplate(templateName);
            }
        }

        /// <summary>
        /// Deletes a template.
        /// </summary>
        /// <param name="templateName">Name of the template.</param>
        private void DeleteTemplate(string templateName)
        {
            // The favorites copy is matched by Text, the template name, and only removed when the
            // template manager reported success. Only the first match is removed.
            bool isDeleted = this.templateManager.RemoveTemplate(templateName);
            if (isDeleted)
            {
                ListView favoriteList = (ListView)this.htListViews[favoriteCategory];
                foreach (ToolboxListViewItem item in favoriteList.Items)
                {
                    if (item.Text == templateName && item.CategorieSystemName == templatesCategory)
                    {
                        favoriteList.Items.Remove(item);
                        this.SaveFavoritesConfig();
                        break;
                    }
                }
            }
        }

        /// <summary>
        /// Menus the item import template_ click.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
        private void MenuItemImportTemplate_Click(object sender, EventArgs e)
        {
            if (this.templateManager != null)
            {
                this.templateManager.ImportTemplate();
            }
        }

        /// <summary>
        /// Menus the item clip safe properties_ click.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
        private void menuItemClipSafeProperties_Click(object sender, EventArgs e)
        {
            if (this.templateManager != null)
            {
                if (this.nodeUnderMouseForContextMenu is ToolboxListViewItem item)
                {
                    string itemName = item.Name;
                    string changedItemName = string.Empty;

                    // Edit Properties ...
                    bool changesApplied = this.templateManager.EditTemplateProperties(itemName, out changedItemName);
                    if (changesApplied)
                    {
                        // Rebuilds the template category first, so the renamed template exists as
                        // a new item before it is searched for below.
                        this.UpdateTemplates();

                        // Check if previous normal item was a favourite!
                        ToolboxListViewItem itemFavoriteToSwap = null;
                        ListView favoriteList = (ListView)this.htListViews[favoriteCategory];

                        // Save index.
                        foreach (ToolboxListViewItem favoriteItem in
                            favoriteList.Items)
                        {
                            if (favoriteItem.Name == itemName &&
                                favoriteItem.CategorieSystemName == templatesCategory)
                            {
                                itemFavoriteToSwap = favoriteItem;
                                break;
                            }
                        }

                        // If template was favorite and item has been renamed...
                        if ((itemFavoriteToSwap != null) &&
                            (itemName != changedItemName))
                        {
                            ToolboxListViewItem itemFavoriteNew = null;
                            ListView templateList = (ListView)this.htListViews[templatesCategory];
                            foreach (ToolboxListViewItem templateItem in
                                templateList.Items)
                            {
                                if (templateItem.Name == changedItemName)
                                {
                                    itemFavoriteNew = templateItem;
                                    break;
                                }
                            }

                            if ((itemFavoriteToSwap != null) &&
                                (itemFavoriteNew != null))
                            {
                                favoriteList.Items.Remove(itemFavoriteToSwap);
                                this.InsertNewItemIntoCategory(
                                    favoriteList,
                                    itemFavoriteNew,
                                    new Point(),
                                    true);
                                this.SaveFavoritesConfig();
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Menus the item export template_ click.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
        private void MenuItemExportTemplate_Click(object sender, EventArgs e)
        {
            if (this.templateManager != null && this.nodeUnderMouseForContextMenu != null)
            {
                this.templateManager.ExportTemplate(this.nodeUnderMouseForContextMenu.Name);
            }
        }
        #endregion

        /// <summary>
        /// Gets the index of the image.
        /// </summary>
        /// <param name="name">The File Block's name.</param>
        /// <param name="iconFileName">Icon file name.</param>
        /// <param name="useItemBackgroundImage">if set to <c>true</c> [use item background image].</param>
        /// <param name="itemshadowed">if set to <c>true</c> [itemshadowed].</param>
        /// <param name="grayScale">if set to <c>true</c> [gray scale].</param>
        /// <param name="forceReadFile">if set to <c>true</c> [force read file].</param>
        /// <returns></returns>
        [SuppressMessage("Microsoft.Design", "CA1031:DoNotCatchGeneralExceptionTypes", Justification = "Failure on image creation should never affect program execution")]
        private int GetImageIndex(string name, string iconFileName, bool useItemBackgroundImage, bool itemshadowed, bool grayScale, bool forceReadFile)
        {
            int imgIdx = -1;
            if (iconFileName != null)
            {
                // forceReadFile drops the cached index so the file is read and added again. The
                // older images stay in imageList1 and are no longer referenced.
                if (forceReadFile && this.htIcons.ContainsKey(iconFileName))
                {
                    this.htIcons.Remove(iconFileName);
                }
                // htIcons is keyed by the icon path or key string. Entries whose IconFileName
                // equals one of the template resource keys registered in the constructor reuse
                // those indices and never touch the file system.
                if (this.htIcons.ContainsKey(iconFileName))
                {
                    imgIdx = (int)this.htIcons[iconFileName];
                }
                else
                {
                    // create the icon
                    try
                    {
                        // file exists?
                        if (File.Exists(iconFileName))
                        {
                            Bitmap itemBmp;
                            // createdBmp keeps the bitmap first created, so it is disposed even if
                            // DrawToItemBitmap replaces itemBmp through the ref parameter, as its
                            // last branch does.
                            using (Bitmap createdBmp = itemBmp = this.CreateItemBitmap(useItemBackgroundImage, itemshadowed))
                            {
                                this.DrawToItemBitmap(name, ref itemBmp, iconFileName, useItemBackgroundImage, itemshadowed);
                                // Images are added in pairs: the normal image at idx and a second
                                // copy right after it at idx + 1. Only idx is cached in htIcons.
                                // The second copy is grayed only when grayScale is set; otherwise
                                // it is the same picture again, so the pairing still holds.
                                object idx = this.AddToImageList(itemBmp);
                                this.htIcons.Add(iconFileName, idx);
                                imgIdx = (int)idx;
                                if (grayScale)
                                {
                                    DrawGrayscaleBitmap(ref itemBmp);
                                }
                                this.AddToImageList(itemBmp);
                                itemBmp.Dispose();
                            }
                        }
                        // file not exists ...
                        else if (iconFileName != this.iconItemNotAvailablePath)
                        {
                            // set Im not available
                            return this.GetImageIndex(name, this.iconItemNotAvailablePath, false, false, false, false);
                        }
                    }
                    catch (Exception)
                    {
                        // return image index -1
                        return imgIdx;
                    }
                }
            }
            return imgIdx;
        }

        /// <summary>
        /// Gets the index of the image.
        /// </summary>
        /// <param name="name">Name of the.</param>
        /// <param name="backGroundColor">Color of the back ground.</param>
        /// <param name="direction">The direction.</param>
        /// <param name="safe">if set to <c>true</c> [safe].</param>
        /// <param name="isLargeItem">if set to <c>true</c> [is large item].</param>
        /// <param name="largeImageIndex">Index of the large image.</param>
        /// <returns></returns>
        [SuppressMessage("Microsoft.Design", "CA1031:DoNotCatchGeneralExceptionTypes", Justification = "Failure on image creation should never affect program execution")]
        [SuppressMessage("Microsoft.Usage", "CA1801:ReviewUnusedParameters", Justification = "Parameter will be used in later versions")]
        private int GetDynamicImageIndex(string name, Color backGroundColor, InOutDirection direction, bool safe, bool isLargeItem, out int largeImageIndex)
        {
            int imgIdx = -1;
            largeImageIndex = -1;

            if (name != null)
            {
                // The cache key combines the name, the safe flag and the direction, so the same
                // name gets separate images per colour and arrow layout. Example: "X" safe with
                // Input becomes "X_s_i". The large variant of a small item is cached under that
                // key plus "_li".
                string uniqueIfbName = name;

                if (safe)
                {
                    uniqueIfbName += "_s";
                }
                else
                {
                    uniqueIfbName += "_ns";
                }

                if (direction == InOutDirection.Input)
                {
                    uniqueIfbName += "_i";
                }
                else if (direction == InOutDirection.Output)
                {
                    uniqueIfbName += "_o";
                }
                else
                {
                    uniqueIfbName += "_io";
                }

                if (this.htIcons.ContainsKey(uniqueIfbName))
                {
                    imgIdx = (int)this.htIcons[uniqueIfbName];

                    if (this.htIcons.ContainsKey(uniqueIfbName + "_li"))
                    {
                        largeImageIndex = (int)this.htIcons[uniqueIfbName + "_li"];
                    }
                }
                else
                {
                    // create the dynamic icon
                    Bitmap itemBmp = null;
                    Bitmap normalItemBmp = null;
                    try
                    {
                        // get the bitmap of Large item
                        itemBmp = this.CreateDynamicItemBitmap(name, backGroundColor, direction, true);
                        object idx = this.AddToImageList(itemBmp);

                        // For a small item the large bitmap goes to imageList1 only as
                        // largeImageIndex. This is the image used when the item is shown in
                        // favorites. The small bitmap goes to imageList2 and becomes the returned
                        // index. Its grayed copy follows at idx + 1 in imageList2.
                        if (!isLargeItem)
                        {
                            largeImageIndex = (int)idx;

                            normalItemBmp = this.CreateDynamicItemBitmap(name, backGroundColor, direction, false);
                            idx = AddToImageList(normalItemBmp, this.imageList2);

                            this.htIcons.Add(uniqueIfbName + "_li", largeImageIndex);

                            DrawGrayscaleBitmap(ref normalItemBmp);
                            AddToImageList(normalItemBmp, this.imageList2);
                        }

                        // For a large item idx still points at the imageList1 image added above.
                        // For a small item it now points at the imageList2 image.
                        this.htIcons.Add(uniqueIfbName, idx);
                        imgIdx = (int)idx;

                        // The grayed large bitmap is appended right after the last imageList1
                        // image. For a large item that is idx + 1. For a small item it follows
                        // largeImageIndex.
                        DrawGrayscaleBitmap(ref itemBmp);
                        this.AddToImageList(itemBmp);

                        // itemBmp is disposed again in finally. The catch returns -1, so a partly
                        // created entry leaves htIcons keys without their grayed partner.
                        itemBmp.Dispose();
                    }
                    catch (Exception)
                    {
                        // return image index -1
                        return imgIdx;
                    }
                    finally
                    {
                        if (normalItemBmp != null)
                        {
                            normalItemBmp.Dispose();
                        }

                        if (itemBmp != null)
                        {
                            itemBmp.Dispose();
                        }
                    }
                }
            }
            return imgIdx;
        }

        /// <summary>
        /// Enables the entry favorites.
        /// </summary>
        /// <param name="name">The function block's name.</param>
        /// <param name="enable">if set to <c>true</c> [enable].</param>
        private void EnableEntryFavorites(string name, bool enable)
        {
            ListView favoriteList = (ListView)this.htListViews[favoriteCategory];
            if (favoriteList != null)
            {
                IEnumerator favoriteItems = favoriteList.Items.GetEnumerator();
                bool dynamicItemMustBeFound = true;
                while (dynamicItemMustBeFound && favoriteItems.MoveNext())
                {
                    if (favoriteItems.Current is ToolboxListViewItem FavoriteTbLVitem &&
                        string.Compare(FavoriteTbLVitem.Name, name, StringComparison.OrdinalIgnoreCase) == 0)
                    {
                        FavoriteTbLVitem.Enabled = enable;
                        dynamicItemMustBeFound = false;
                    }
                }
            }
        }

        /// <summary>
        /// Updates the favorites entry.
        /// </summary>
        /// <param name="tblvRefItem">The referenced item.</param>
        private void UpdateFavoritesEntry(ToolboxListViewItem tblvRefItem)
        {
            ListView favoriteList = (ListView)this.htListViews[favoriteCategory];
            if (favoriteList != null)
            {
                IEnumerator favoriteItems = favoriteList.Items.GetEnumerator();
                bool dynamicItemMustBeFound = true;
                while (dynamicItemMustBeFound && favoriteItems.MoveNext())
                {
                    if (favoriteItems.Current is ToolboxListViewItem FavoriteTbLVitem &&
                        string.Compare(FavoriteTbLVitem.Name, tblvRefItem.Name, StringComparison.OrdinalIgnoreCase) == 0)
                    {
                        if (FavoriteTbLVitem.IsSafeItem != tblvRefItem.IsSafeItem)
                        {
                            continue;
                        }

                        if (tblvRefItem.CategorieSystemName != FavoriteTbLVitem.CategorieSystemName)
                        {
                            continue;
                        }

                        FavoriteTbLVitem.Name = tblvRefItem.Name;
                        FavoriteTbLVitem.Text = tblvRefItem.Text;
                        FavoriteTbLVitem.Tag = tblvRefItem.Tag;
                        FavoriteTbLVitem.Enabled = tblvRefItem.Enabled;
                        FavoriteTbLVitem.ImageIndex = tblvRefItem.ImageIndex;
                        FavoriteTbLVitem.ToolTipText = tblvRefItem.ToolTipText;
                        FavoriteTbLVitem.IsSafeItem = tblvRefItem.IsSafeItem;
                        FavoriteTbLVitem.ToolTipPreviewImage = tblvRefItem.ToolTipPreviewImage;

                        if (tblvRefItem.LargeImageIndex >= 0)
                        {
                            FavoriteTbLVitem.ImageIndex = tblvRefItem.LargeImageIndex;
                        }
                        dynamicItemMustBeFound = false;
                    }
                }
            }
        }

        /// <summary>
        /// Updates the templates's toolbox content.
        /// </summary>
        private void UpdateTemplates()
        {
            if (this.templateManager != null)
            {
                this.BeginChangeEntries();

                // Empty templates category...
                this.ClearCategory(templatesCategory);
                this.GetCategoryView(templatesCategory, Resources.Strings.EasyClipTemplatesDisplay, CategoryOrientation.Top, true);

                if (this.templateManager.Templates != null)
                {
                    // Add templates
                    foreach (ITemplate template in this.templateManager.Templates)
                    {
                        if (template != null)
                        {
                            // The tooltip uses the description, or the name when there is no
                            // description.
                            string dragDropData = string.Empty, toolTipText = string.IsNullOrEmpty(template.Description) ? template.Name : template.Description;
                            Image previewImage = (Image)template.GetTemplatePreviewImage(typeof(Image));

                            // drag data from the template content
                            if (template.Content != null)
                            {
                                System.Xml.XPath.XPathNavigator nav = template.Content.CreateNavigator();
                                if (nav != null)
                                {
                                    // Template drag data is the literal prefix "Template: "
                                    // followed by the template's XML.
                                    dragDropData = "Template: " + nav.OuterXml;
                                }
                            }

                            // If we do not have a preview image...
                            if (previewImage == null)
                            {
                                toolTipText = toolTipText + "\n" + Resources.Strings.NoPreviewImageAvailable;
                            }
                            ToolBoxEntry entry = new ToolBoxEntry
                            {
                                Category = templatesCategory,
                                CategoryDisplayName = Resources.Strings.EasyClipTemplatesDisplay,
                                Name = template.Name,
                                DisplayName = template.Name,
                                Data = dragDropData,
                                ToolTipText = toolTipText,
                                ToolTipPreviewImage = previewImage,
                                IconFileName = template.IconResource,
                                HelpId = 0x00004C51
                            };
                            this.AddEntry(entry);
                        }
                    }
                }
                this.EndChangeEntries();
            }
        }

        /// <summary>
        /// Gets or sets the default color of the control gradient color 1.
        /// </summary>
        /// <value>The default color of the control gradient color 1.</value>
        private Color ControlGradientColor1
        {
            get { return this.controlGradientColor1; }
            set { this.controlGradientColor1 = value; }
        }

        /// <summary>
        /// Gets or sets the default color of the control gradient color 2.
        /// </summary>
        /// <value>The color of the control gradient color 2.</value>
        private Color ControlGradientColor2
        {
            get { return this.controlGradientColor2; }
            set { this.controlGradientColor2 = value; }
        }

        /// <summary>
        /// Gets or sets the default color of the control highlight gradient color 1.
        /// </summary>
        /// <value>The color of the control highlight gradient color 1.</value>
        private Color ControlHighlightGradientColor1
        {
            get { return this.controlHighlightGradientColor1; }
            set { this.controlHighlightGradientColor1 = value; }
        }

        /// <summary>
        /// Gets or sets the default color of the control highlight gradient color 2.
        /// </summary>
        /// <value>The color of the control highlight gradient color 2.</value>
        private Color ControlHighlightGradientColor2
        {
            get { return this.controlHighlightGradientColor2; }
            set { this.controlHighlightGradientColor2 = value; }
        }

        /// <summary>
        /// Gets or sets the default color of the control normal text.
        /// </summary>
        /// <value>The color of the control normal text.</value>
        private Color ControlNormalTextColor
        {
            get { return this.controlNormalTextColor; }
            set { this.controlNormalTextColor = value; }
        }

        /// <summary>
        /// Gets or sets the default color of the control highlight text.
        /// </summary>
        /// <value>The color of the control highlight text.</value>
        private Color ControlHighlightTextColor
        {
            get { return this.controlHighlightTextColor; }
            set { this.controlHighlightTextColor = value; }
        }

        /// <summary>
        /// Determines whether [is custom colored style].
        /// </summary>
        /// <returns>
        /// 	<c>true</c> if [is custom colored style]; otherwise, <c>false</c>.
        /// </returns>
        private bool IsCustomColoredStyle()
        {
            // A custom style needs at least one gradient colour that is not Empty, and not both
            // colours Black.
            return (!(this.ControlGradientColor1 == Color.Empty) ||
                    !(this.ControlGradientColor2 == Color.Empty))
                    && (!(this.ControlGradientColor1 == Color.Black) ||
                        !(this.ControlGradientColor2 == Color.Black));
        }

        /// <summary>
        /// Called when [styling changed].
        /// </summary>
        [SuppressMessage("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode", Justification = "Code will be used in later versions")]
        private void OnStylingChanged()
        {
            this.SetControlStyling();
        }

        /// <summary>
        /// Sets the toolbox style and its colors.
        /// </summary>
        private void SetControlStyling()
        {
            int baseStyle = NativeMethods.GetBaseStyle();

            this.ControlGradientColor1 = ColorTranslator.FromWin32(NativeMethods.GetStyleColor1());
            this.ControlGradientColor2 = ColorTranslator.FromWin32(NativeMethods.GetStyleColor2());
            this.ControlHighlightGradientColor1 = ColorTranslator.FromWin32(NativeMethods.GetHighlightStyleColor1());
            this.ControlHighlightGradientColor2 = ColorTranslator.FromWin32(NativeMethods.GetHighlightStyleColor2());
            this.ControlNormalTextColor = ColorTranslator.FromWin32(NativeMethods.GetNormalTextColor());
            this.ControlHighlightTextColor = ColorTranslator.FromWin32(NativeMethods.GetHighlightTextColor());

            switch (baseStyle)
            {
                // The base style codes come from NativeMethods: 0, 1 and 2 map to these group bar
                // styles, anything else to Default.
                case 0:    // Explorer Bar
                    this.groupBar1.VisualStyle = VisualStyle.Office2003;
                    break;

                case 1:    // Outlook Bar
                    this.groupBar1.VisualStyle = VisualStyle.OfficeXP;
                    // The gradient brush handler is added only for the custom-coloured Outlook
                    // style. Each call adds another subscription.
                    if (this.IsCustomColoredStyle())
                    {
                        this.groupBar1.ProvideGroupBarItemBrush += new ProvideGroupBarItemBrushEventHandler(this.groupBar1_ProvideGroupBarItemBrush);
                    }
                    break;

                case 2:    // Office 2007
                    if (!this.IsCustomColoredStyle())
                    {
                        this.groupBar1.VisualStyle = VisualStyle.Office2003;
                    }
                    else
                    {
                        this.groupBar1.VisualStyle = VisualStyle.Office2007;
                        // These assignments change the shared Office2007Colors.Default, which
                        // affects every Office 2007-styled control using the default colours.
                        Office2007Colors.Default.GroupBarItemColorDark = this.ControlGradientColor1;
                        Office2007Colors.Default.GroupBarItemColorLight = this.ControlGradientColor2;
                        Office2007Colors.Default.GroupBarItemTextColor = this.ControlNormalTextColor;
                        Office2007Colors.Default.GroupBarHeaderColorDark = this.ControlGradientColor1;
                        Office2007Colors.Default.GroupBarHeaderColorLight = this.ControlGradientColor2;
                        Office2007Colors.Default.GroupBarHighlightColorDark = this.ControlGradientColor2;
                        Office2007Colors.Default.GroupBarHighlightColorLight = this.ControlGradientColor1;
                        Office2007Colors.Default.GroupBarSelectedTopColorDark = this.ControlHighlightGradientColor2;
                        Office2007Colors.Default.GroupBarSelectedTopColorLight = this.ControlHighlightGradientColor2;
                        Office2007Colors.Default.GroupBarSelectedColorDark = this.ControlHighlightGradientColor2;
                        Office2007Colors.Default.GroupBarSelectedColorLight = this.ControlHighlightGradientColor1;
                        Office2007Colors.Default.GroupBarSelectedHighlightColorDark = this.ControlHighlightGradientColor1;
                        Office2007Colors.Default.GroupBarSelectedHighlightColorLight = this.ControlHighlightGradientColor2;
                        Office2007Colors.Default.GroupBarBorderColor = this.ControlGradientColor1;

                        groupBar1.GroupBarItemSelected += new EventHandler(this.groupBar1_GroupBarItemSelected);
                    }
                    break;

                default:
                    this.groupBar1.VisualStyle = VisualStyle.Default;
                    break;
            }

            this.groupBar1.Refresh();
        }

        private int lastSelectedItem;

        private void groupBar1_GroupBarItemSelected(object sender, EventArgs e)
        {
            // lastSelectedItem can point past the end after categories were removed, so it is
            // range-checked before use.
            if (lastSelectedItem < this.groupBar1.GroupBarItems.Count)
                this.groupBar1.GroupBarItems[this.lastSelectedItem].ForeColor = this.ControlNormalTextColor;

            if (this.groupBar1.SelectedItem < this.groupBar1.GroupBarItems.Count)
            {
                this.groupBar1.GroupBarItems[this.groupBar1.SelectedItem].ForeColor = this.ControlHighlightTextColor;

                this.lastSelectedItem = this.groupBar1.SelectedItem;
            }

            // Changing the category drops the remembered item so help and F1 do not refer to a
            // hidden list.
            this.selectedItem = null;
        }

        /// <summary>
        /// Handles color styling for an itembar
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="args"></param>
        private void groupBar1_ProvideGroupBarItemBrush(object sender, ProvideGroupBarItemBrushEventArgs args)
        {
            Blend blend = new Blend();
            // The blend jumps at 0.4 to give a two-part header gradient.
            blend.Positions = new float[] { 0F, 0.4F, 0.401F, 1F };
            blend.Factors = new float[] { 0F, 0.5F, 1, 0.5F };

            // A new brush is created for every paint request.
            LinearGradientBrush brush = new LinearGradientBrush(args.Bounds, this.ControlGradientColor1, this.ControlGradientColor2, LinearGradientMode.Vertical);
            brush.Blend = blend;
            args.BackgroundBrush = brush;

            foreach (GroupBarItem groupBarItem in this.groupBar1.GroupBarItems)
            {
                groupBarItem.ClientBorderColors = new BorderColors(this.ControlGradientColor1, this.ControlGradientColor1, this.ControlGradientColor1, this.ControlGradientColor1);
            }
        }

        /// <summary>
        /// Quities the continue drag.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The <see cref="System.Windows.Forms.QueryContinueDragEventArgs"/> instance containing the event data.</param>
        private void listView_QueryContinueDrag(object sender, QueryContinueDragEventArgs e)
        {
            // use point to easily find out wether mouse is in toolbox area or not
            // rq 1989: access to toolbox with together with plant browser
            if (sender is ListBox listBox)
            {
                Form parentForm = listBox.FindForm();
                if (parentForm != null)
                {
                    // mouse pointer left toolbox area?
                    if (((Control.MousePosition.X - this.screenOffset.X) < parentForm.DesktopBounds.Left) ||
                        ((Control.MousePosition.X - this.screenOffset.X) > parentForm.DesktopBounds.Right) ||
                        ((Control.MousePosition.Y - this.screenOffset.Y) < parentForm.DesktopBounds.Top) ||
                        ((Control.MousePosition.Y - this.screenOffset.Y) > parentForm.DesktopBounds.Bottom))
                    {
                        e.Action = DragAction.Cancel;
                    }
                }
            }
        }

        /// <summary>
        /// Listviews the mouse down.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The <see cref="System.Windows.Forms.MouseEventArgs"/> instance containing the event data.</param>
        private void listView_MouseDown(object sender, MouseEventArgs e)
        {
            ListView listView = (ListView)sender;

            // close tooltip after item dragging has ended
            this.toolTip.Hide(listView);

            this.nodeUnderMouseToDrag = listView.GetItemAt(e.X, e.Y);
            if (this.nodeUnderMouseToDrag != null)
            {
                // Disabled items get an empty drag box, so listView_MouseMove never starts a drag
                // for them.
                if (this.nodeUnderMouseToDrag is ToolboxListViewItem tblvItem &&
                    tblvItem.Enabled)
                {
                    // Remember the point where the mouse down occured.
                    // The DragSize indicates the size that the mouse can move
                    // before a drag event should be started.
                    Size dragSize = SystemInformation.DragSize;

                    // Create a rectangle using the DragSize, with the mouse position
                    // being at the center of the rectangle.
                    this.dragBoxFromMouseDown = new Rectangle(
                        new Point(e.X - (dragSize.Width / 2), e.Y - (dragSize.Height / 2)),
                        dragSize);
                }
                else
                {
                    this.dragBoxFromMouseDown = Rectangle.Empty;
                }
            }
        }

        /// <summary>
        /// Listviews the mouse up.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The <see cref="System.Windows.Forms.MouseEventArgs"/> instance containing the event data.</param>
        private void listView_MouseUp(object sender, MouseEventArgs e)
        {
            ListView listView = (ListView)sender;
            // Reset on every release. The WM_CONTEXTMENU that follows a right click is then
            // swallowed in WndProc only if one of the toolbox's own menus was shown below.
            this.showControlContextMenu = true;

            this.nodeUnderMouseToDragBackup = null;
            this.nodeUnderMouseForContextMenu = null;

            // if right button is pressed ...
            if (e.Button == MouseButtons.Right)
            {
                if (listView != null)
                {
                    // if an item is hovered ...
                    if (this.nodeUnderMouseToDrag != null)
                    {
                        // get current mouse position in toolbox
                        // necessary also for preselection of context menu items
                        this.nodeUnderMouseForContextMenu = this.nodeUnderMouseToDrag;
                        Point clientPt = new Point(e.X, e.Y);

                        ToolboxListViewItem selectedToolBoxListViewItem = this.nodeUnderMouseForContextMenu as ToolboxListViewItem;

                        string listviewTag = listView.Tag as string;
                        uint helpId = GetSelectedHelpId(selectedToolBoxListViewItem);

                        // context menu for favorites
                        if (string.Compare(listviewTag, favoriteCategory, StringComparison.OrdinalIgnoreCase) == 0)
                        {
                            // available for all entries
                            this.showControlContextMenu = false;

                            // Enable help menu and update tag with help id
                            EnableHelpMenuItem(helpId, this.tbFavoritesContextMenu);

                            this.tbFavoritesContextMenu.Show(listView, clientPt);
                        }

                        // context menu for templates
                        else if (string.Compare(
                                    listviewTag,
                                    templatesCategory,
                                    StringComparison.OrdinalIgnoreCase) == 0)
                        {
                            this.showControlContextMenu = false;

                            this.templatesContextMenu.Show(listView, clientPt);
                        }
                        // context menu for system categories (hardware)
                        else if (string.Compare(listviewTag, hardwareCategory, StringComparison.OrdinalIgnoreCase) == 0)
                        {
                            // no context menu on network functions for now, just for calculated elementary functions
                        }
                        // context menu for normal functions
                        else
                        {
                            this.showControlContextMenu = false;

                            // Enable help menu and update tag with help id
                            EnableHelpMenuItem(helpId, this.tbContextMenu);

                            // Update enabled/disabled mode of context menu items
                            if (selectedToolBoxListViewItem != null)
                            {
                                UpdateContextMenuItems(ref this.tbContextMenu, selectedToolBoxListViewItem.Enabled);
                            }
                            this.tbContextMenu.Show(listView, clientPt);
                        }

                        // Clears drag state so a right click can never turn into a drag on the
                        // next move.
                        this.dragStartCategory = "";
                        this.dragBoxFromMouseDown = Rectangle.Empty;
                        this.nodeUnderMouseToDrag = null;
                    }
                    // Empty area of toolbox.
                    else
                    {
                        string tag = listView.Tag as string;
                        if (tag != null && tag == templatesCategory)
                        {
                            this.showControlContextMenu = false;
                            this.templatesCategoryContextMenu.Show(listView, new Point(e.X, e.Y));
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Listviews the mouse move.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The <see cref="System.Windows.Forms.MouseEventArgs"/> instance containing the event data.</param>
        private void listView_MouseMove(object sender, MouseEventArgs e)
        {
            ListView listView = (ListView)sender;
            if ((e.Button & MouseButtons.Left) == MouseButtons.Left)
            {
                // If the mouse moves outside the rectangle, start the drag.
                if (this.dragBoxFromMouseDown != Rectangle.Empty &&
                    !this.dragBoxFromMouseDown.Contains(e.X, e.Y))
                {
                    // point where the drop occurs
                    this.screenOffset = SystemInformation.WorkingArea.Location;
                    if (this.nodeUnderMouseToDrag != null && this.nodeUnderMouseToDrag.Tag != null)
                    {
                        // remember initial category
                        this.dragStartCategory = listView.Tag as string;

                        // The drag data starts with this process id and a newline.
                        // listView_DragEnter uses it to tell its own drags from drags of another
                        // toolbox instance. Example: "1234\n" followed by the item's Tag.
                        int id = Process.GetCurrentProcess().Id;

                        // the drag data is extended by it's source-process ID, to allow for dragging
                        // between two toolbox instances
                        StringBuilder format = new StringBuilder();
                        // The Tag is formatted with its ToString, so only string tags round-trip
                        // for the comparison in DragEnter.
                        format.AppendFormat("{0}\n{1}", id, this.nodeUnderMouseToDrag.Tag);

                        listView.DoDragDrop(
                            format.ToString(),
                            DragDropEffects.Copy |      // VSna21280
                            DragDropEffects.Move |
                            DragDropEffects.Link |
                            DragDropEffects.Scroll);
                    }
                }
            }

            // Not by pressed mouse (Drag&Drop), but only hover
            else
            {
                this.listViewItemUnderMouseCursor = listView.GetItemAt(e.X, e.Y);

                // ToolTip
                // Only valid if hovering a nonempty item
                if (this.listViewItemUnderMouseCursor != null)
                {
                    // Check if the redisplay on same item is enabled
                    // Display each tootip only once
                    if ((string.IsNullOrEmpty(this.toolTip.GetToolTip(listView))) ||
                        (this.toolTip.GetToolTip(listView) != this.currentToolTipText))
                    {
                        // Get the text of the item.
                        // This will be set in the tooltip next mousemove event and it will be displayed.
                        // This is needed to prohibit redisplaying of same tooltip on
                        // same items (flickrings and annoying in the long run).
                        // Disabled entried may be hovered, but tooltip is avoided.
                        this.currentToolTipText = this.listViewItemUnderMouseCursor.ToolTipText;
                        if (this.listViewItemUnderMouseCursor is ToolboxListViewItem tbLVItem)
                        {
                            this.toolTip.ToolTipImage = tbLVItem.ToolTipPreviewImage;
                        }
                        else
                        {
                            this.toolTip.ToolTipImage = null;
                        }
                        this.toolTip.ToolTipText = this.currentToolTipText;
                        this.toolTip.Show(this.currentToolTipText, listView);
                    }
                }
                else
                {
                    this.currentToolTipText = "";
                    this.toolTip.ToolTipText ="";
                    this.toolTip.ToolTipImage = null;


                    // hide tooltip immediately
                    this.toolTip.Show(this.currentToolTipText, listView,0);
                }
            }
        }

        /// <summary>
        /// Listviews the drag enter.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The <see cref="System.Windows.Forms.DragEventArgs"/> instance containing the event data.</param>
        private void listView_DragEnter(object sender, DragEventArgs e)
        {
            ListView lView = (ListView)sender;

            // toolbox scrolling: constructed sequence leads to missed scrolling
            if (this.nodeUnderMouseToDrag != null)
            {
                this.nodeUnderMouseToDragBackup = null;
            }

            // if drag enters within same toolbox object
            if (e.Data != null && this.nodeUnderMouseToDrag != null)
            {
                // check wether source and target process are identtical and the tag captured at the start of the drag operation is the same as the one at the end.
                string fromData =
                    Convert.ToString(e.Data.GetData(typeof(string)), CultureInfo.InvariantCulture);
                int currentProcId = Process.GetCurrentProcess().Id;
                int dragStartProcId = -1;

                // remove the additional information: source process id
                int newLine = fromData.IndexOf("\n", StringComparison.Ordinal);
                // newLine must be above 0, so data without a leading id keeps dragStartProcId at
                // -1. Such data is treated as foreign.
                if (newLine > 0)
                {
                    try
                    {
                        string dragProc =
                            fromData.Substring(0, newLine);
                        fromData = fromData.Substring(newLine + 1);
                        dragStartProcId = Convert.ToInt32(dragProc, CultureInfo.InvariantCulture);
                    }
                    catch (OverflowException)
                    {
                        dragStartProcId = -1;
                    }
                    catch (FormatException)
                    {
                        dragStartProcId = -1;
                    }
                    catch (ArgumentOutOfRangeException)
                    {
                        dragStartProcId = -1;
                    }
                }

                string nodeTag = this.nodeUnderMouseToDrag.Tag as string;

                // A drag is local only if it comes from this process and carries the same tag as
                // the pressed item. Otherwise the remembered items are cleared and the drop is
                // ignored.
                if (currentProcId != dragStartProcId ||
                    string.Compare(nodeTag, fromData, StringComparison.Ordinal) != 0)
                {
                    this.nodeUnderMouseToDrag = null;
                    this.nodeUnderMouseToDragBackup = null;
                }
            }
            else
            {
                if (this.nodeUnderMouseToDrag != null)
                {
                    this.nodeUnderMouseToDrag = null;
                }
            }

            // evaluate drop effect, support multiple selection
            if ((this.nodeUnderMouseToDrag != null && this.nodeUnderMouseToDrag.Tag != null) ||
               (this.nodeUnderMouseToDragBackup != null && this.nodeUnderMouseToDragBackup.Tag != null))
            {
                // Leaving the start category parks the item in the backup. Entering favorites
                // brings it back. So passing over other lists on the way to favorites still allows
                // the drop.
                if (lView.Tag != null)
                {
                    // remember current category
                    this.dragCurrentCategory = lView.Tag as string;
                    if (string.Compare(this.dragCurrentCategory, favoriteCategory, StringComparison.OrdinalIgnoreCase) == 0)
                    {
                        if (this.nodeUnderMouseToDrag == null)
                        {
                            this.nodeUnderMouseToDrag = this.nodeUnderMouseToDragBackup;
                            this.nodeUnderMouseToDragBackup = null;
                        }

                        // there are complex versions of nodeUnderMouseToDrag being set to null,
                        // that lead to the chance, that this property is null here and
                        // the check for the start category of this drag is done against property.Current from previous drag operation.
                        // The previous drag operation may have had a favorite category as well and
                        // thus the check against favorites is true (Current has been equaly !!!
                        // This is avoided with additional property testing for not being null.
                        if (string.Compare(this.dragStartCategory, favoriteCategory, StringComparison.OrdinalIgnoreCase) == 0)
                        {
                            // From favorites to favorites is a reorder (Move). Hardware items can
                            // never be dropped into favorites. Everything else is copied.
                            e.Effect = DragDropEffects.Move;
                        }
                        else if (string.Compare(this.dragStartCategory, hardwareCategory, StringComparison.OrdinalIgnoreCase) == 0)
                        {
                            e.Effect = DragDropEffects.None;
                        }
                        else
                        {
                            e.Effect = DragDropEffects.Copy;
                        }
                    }
                    else
                    {
                        // moved to another category (not favorites) => change effect to none
                        if (string.Compare(this.dragCurrentCategory, this.dragStartCategory, StringComparison.OrdinalIgnoreCase) != 0 && this.nodeUnderMouseToDrag != null)
                        {
                            this.nodeUnderMouseToDragBackup = this.nodeUnderMouseToDrag;
                            this.nodeUnderMouseToDrag = null;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Listviews the drag drop.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The <see cref="System.Windows.Forms.DragEventArgs"/> instance containing the event data.</param>
        private void listView_DragDrop(object sender, DragEventArgs e)
        {
            ListView lView = (ListView)sender;
            // Drops are handled only when the current target is favorites. Drops on other
            // categories do nothing here.
            if (this.nodeUnderMouseToDrag != null && lView != null && string.Compare(this.dragCurrentCategory, favoriteCategory, StringComparison.OrdinalIgnoreCase) == 0)
            {
                // e.X = position in screen
                Point newScreenPt = new Point(e.X, e.Y);

                // must be converted into client points
                Point newClientPt = lView.PointToClient(newScreenPt);

                if (string.Compare(this.dragStartCategory, favoriteCategory, StringComparison.OrdinalIgnoreCase) == 0)
                {
                    this.MoveItemWithinCategory(lView, newClientPt);
                    this.SaveFavoritesConfig();
                }
                else
                {
                    // angedockte elementfunktionen nach drag&drop deaktiviert #21346
                    this.InsertNewItemIntoCategory(lView, this.nodeUnderMouseToDrag, newClientPt, true);
                }
            }
        }

        /// <summary>
        /// Listviews the key down.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The <see cref="System.Windows.Forms.KeyEventArgs"/> instance containing the event data.</param>
        private void listView_KeyDown(object sender, KeyEventArgs e)
        {
            ListView listView = (ListView)sender;
            if (e.KeyCode == Keys.Delete)
            {
                string currentTag = listView.Tag as string;

                // Only valid in favourites...
                if (string.Compare(currentTag, favoriteCategory, StringComparison.OrdinalIgnoreCase) == 0)
                {
                    // remove selected items
                    IEnumerator items = listView.Items.GetEnumerator();
                    while (items.MoveNext())
                    {
                        ToolboxListViewItem FavoriteTbLVitem = items.Current as ToolboxListViewItem;
                        if (FavoriteTbLVitem != null && FavoriteTbLVitem.Selected)
                        {
                            listView.Items.Remove(FavoriteTbLVitem);
                        }
                    }
                }
                else if (string.Compare(currentTag, templatesCategory, StringComparison.OrdinalIgnoreCase) == 0)
                {
                    // Delete templates from libary
                    List<string> templatesToBeRemoved = new List<string>();
                    foreach (ListViewItem item in listView.Items)
                    {
                        if (item.Selected)
                        {
                            templatesToBeRemoved.Add(item.Name);
                        }
                    }
                    foreach (string templateName in templatesToBeRemoved)
                    {
                        this.DeleteTemplate(templateName);
                    }
                }
                // Saved after any Delete key, also when nothing in favorites changed.
                this.SaveFavoritesConfig();
            }
        }
        #endregion

        #endregion

        #region Interface IToolBox
        /// <summary>
        /// Clears all categories
        /// </summary>
        public void ClearAll()
        {
            this.emptyCategories.Clear();

            this.SuspendLayout();

            // The keys are copied first because ClearCategoryCore is called while iterating. Every
            // cleared, unlocked category is queued for removal when empty.
            ArrayList categories = new ArrayList(this.htListViews.Keys);
            foreach (object category in categories)
            {
                this.ClearCategoryCore((string)category, true);
            }

            this.ResumeLayout();
        }

        /// <summary>
        /// Gets or sets the mode as to wether the control is available or not
        /// </summary>
        /// <value></value>
        /// <returns></returns>
        public bool IsEnabled
        {
            get { return this.Enabled; }
            set { this.Enabled = value; }
        }

        /// <summary>
        /// To be called when the toolbox is filled.
        /// </summary>
        /// <remarks>
        /// This method is called in method FillToolBox.
        /// </remarks>
        public void FillToolBoxFinished()
        {
            // Rebuilds the templates before empty categories are dropped, so the templates
            // category is filled first. Favorites and templates are never removed even when empty.
            this.OnTemplatesChanged(this, null);
            this.RemoveAllEmptyCategories();
            if (this.toolBoxFilled != null)
            {
                this.toolBoxFilled(this, System.EventArgs.Empty);
            }
        }

        /// <summary>
        /// Clears a category
        /// </summary>
        /// <param name="category">index of the category</param>
        /// <param name="removeCategoryItem">remove category item (for caller of this method) ...
        /// but general fillToolbox must keep categories (include shown as empty !!!)</param>
        /// <returns></returns>
        private bool ClearCategoryCore(string category, bool removeCategoryItem)
        {
            // Locked categories keep their items and return false.
            if (this.lockedCategories.Contains(category))
            {
                {
                    return false;
                }
            }

            if (!this.htListViews.ContainsKey(category))
            {
                return false;
            }
            ListView listView = (ListView)this.htListViews[category];
            listView.Items.Clear();
            if (removeCategoryItem)
            {
                // Only ClearAll queues categories. RemoveAllEmptyCategories drops them at
                // FillToolBoxFinished unless they got items again.
                this.emptyCategories.Add(category);
            }
            return true;
        }

        /// <summary>
        /// Clears the category.
        /// </summary>
        /// <param name="category">Category to be cleared.</param>
        /// <returns><c>true</c> if operation was successfull.</returns>
        public bool ClearCategory(string category)
        {
            this.SuspendLayout();

            // Do not remove the category item itself here!!!
            bool ok = this.ClearCategoryCore(category, false);

            this.ResumeLayout();

            return ok;
        }

        /// <summary>
        /// Begins changing entries.
        /// </summary>
        public void BeginChangeEntries()
        {
            // Must be paired with EndChangeEntries. Views created in between are resumed there
            // without having been suspended.
            this.SuspendLayout();

            foreach (ListView lview in this.htListViews.Values)
            {
                lview.SuspendLayout();
            }
        }

        /// <summary>
        /// Ends the change entries.
        /// </summary>
        public void EndChangeEntries()
        {
            // The group bar stays hidden from construction until the first EndChangeEntries.
            this.groupBar1.Visible = true;

            this.ResumeLayout();

            foreach (ListView lview in this.htListViews.Values)
            {
                lview.ResumeLayout();
            }

            if (this.groupBar1.SelectedItem >= 0)
                this.groupBar1.GroupBarItems[this.groupBar1.SelectedItem].ForeColor = this.ControlHighlightTextColor;
        }

        /// <summary>
        /// Sets the entry in the toolbox accoring to the given entry object
        /// </summary>
        /// <param name="entry"><see cref="ToolBoxEntry"/> object defining the new toolbox item</param>
        public void AddEntry(ToolBoxEntry entry)
        {
            if (entry == null)
            {
                throw new ArgumentNullException("entry");
            }

            this.AddEntry(entry.Category, entry.CategoryDisplayName, entry.Name, entry.DisplayName, entry.Data, entry.IconFileName, entry.ToolTipText, entry.UseItemBackgroundImage, entry.ItemIsShadowed, entry.ItemIsEnabled, entry.CategoryOrientation ,entry.HelpId, entry.ToolTipPreviewImage);
        }

        /// <summary>
        /// Sets the entry in the toolbox accoring to the given arguments
        /// </summary>
        /// <param name="category">category name for whom the entry will be created</param>
        /// <param name="categoryDisplay">category display name for whom the entry will be created</param>
        /// <param name="name">name of the entry</param>
        /// <param name="nameDisplay">display name of the entry</param>
        /// <param name="data">data to be moved by calling left click</param>
        /// <param name="iconFileName">file name of the icon for the entry</param>
        /// <param name="toolTipText">tool tip text for the entry</param>
        /// <param name="useItemBackgroundImage">use background image</param>
        /// <param name="itemshadowed">draw a shadow around the item</param>
        /// <param name="imgIdx">enables(true)/disables(false) the item</param>
        /// <param name="catOrientation">Orientation (for selecting the proper category).</param>
        /// <param name="helpId">The help id.</param>
        /// <param name="previewImage">The preview image.</param>
        private void AddEntry(string category, string categoryDisplay, string name, string nameDisplay, object data, string iconFileName, string toolTipText, bool useItemBackgroundImage, bool itemshadowed, bool imgIdx, CategoryOrientation catOrientation,uint helpId, Image previewImage)
        {
            // Entries aimed at favorites are ignored. Favorites are only filled from the saved
            // config, by drag and drop or through the menu.
            if (string.Compare(category, favoriteCategory, StringComparison.OrdinalIgnoreCase) != 0)
            {
                ToolboxListViewItem item = new ToolboxListViewItem(name, nameDisplay, category);
                item.Tag = data;

                bool isHardware = false;
                if (string.Compare(category, hardwareCategory, StringComparison.OrdinalIgnoreCase) == 0)
                {
                    isHardware = true;
                }
                // Static icons always get a grayed second image. Hardware icons are re-read from
                // file every time, so a changed file shows up.
                int imgIdxTemp = this.GetImageIndex(name, iconFileName, useItemBackgroundImage, itemshadowed, true, isHardware);
                if (imgIdxTemp >= 0)
                {
                    item.ImageIndex = imgIdxTemp;
                }
                if (!string.IsNullOrEmpty(toolTipText))
                {
                    item.ToolTipText = toolTipText;
                }

                item.ToolTipPreviewImage = previewImage;

                // The parameter named imgIdx is the item's enabled flag, taken from ItemIsEnabled.
                item.Enabled = imgIdx;
                item.HelpId = helpId;

                ListView categoryView = this.GetCategoryView(category, categoryDisplay, catOrientation, true);
                categoryView.Items.Add(item);
                // Refreshes a matching favorite with this entry's data, image and state. It is
                // matched by name ignoring case, plus safe flag and category.
                this.UpdateFavoritesEntry(item);
            }
        }

        /// <summary>
        /// Adds a dynamic entry in the toolbox accoring to the given arguments
        /// </summary>
        /// <param name="category">category name for whom the entry will be created</param>
        /// <param name="categoryDisplay">category display name for whom the entry will be created</param>
        /// <param name="name">name of the entry</param>
        /// <param name="nameDisplay">display name of the entry</param>
        /// <param name="dynamicAttribute">dynamic attribute of the entry</param>
        /// <param name="toolTipText">tool tip text for the entry</param>
        /// <param name="isSafeItem">if set to <c>true</c> [is safe item].</param>
        /// <param name="isLargeItem">if set to <c>true</c> [is large item].</param>
        /// <param name="isLocalVariable">if set to <c>true</c> [is local variable].</param>
        /// <param name="direction">The direction.</param>
        /// <param name="itemEnabled">enables(true)/disables(false) the item</param>
        /// <param name="helpId">help id for help menu item, use 0 to disable help item of this entry</param>
        /// <param name="addToFavorites">if set to <c>true</c> item will be added to favorites, too</param>
        [CLSCompliant(false)]
        public void AddDynamicEntry(string category, string categoryDisplay, string name, string nameDisplay, string dynamicAttribute, string toolTipText, bool isSafeItem, bool isLargeItem, bool isLocalVariable, InOutDirection direction, bool itemEnabled, uint helpId, bool addToFavorites)
        {
            this.AddDynamicEntry(category, categoryDisplay, name, nameDisplay, dynamicAttribute, toolTipText, isSafeItem, isLargeItem, isLocalVariable, direction, itemEnabled, helpId, addToFavorites, string.Empty);
        }

        /// <summary>
        /// Adds the dynamic entry.
        /// </summary>
        /// <param name="category">The category.</param>
        /// <param name="categoryDisplay">The category display.</param>
        /// <param name="name">The name.</param>
        /// <param name="nameDisplay">The name display.</param>
        /// <param name="dynamicAttribute">The dynamic attribute.</param>
        /// <param name="toolTipText">The tool tip text.</param>
        /// <param name="isSafeItem">if set to <c>true</c> [is safe item].</param>
        /// <param name="isLargeItem">if set to <c>true</c> [is large item].</param>
        /// <param name="isLocalVariable">if set to <c>true</c> [is local variable].</param>
        /// <param name="direction">The direction.</param>
        /// <param name="itemEnabled">if set to <c>true</c> [item enabled].</param>
        /// <param name="helpId">The help id.</param>
        /// <param name="addToFavorites">if set to <c>true</c> [add to favorites].</param>
        /// <param name="dragDropData">The drag drop data.</param>
        [CLSCompliant(false)]
        public void AddDynamicEntry(string category, string categoryDisplay, string name, string nameDisplay, string dynamicAttribute, string toolTipText, bool isSafeItem, bool isLargeItem, bool isLocalVariable, InOutDirection direction, bool itemEnabled, uint helpId, bool addToFavorites, string dragDropData)
        {
            if (string.Compare(category, favoriteCategory, StringComparison.OrdinalIgnoreCase) != 0)
            {
                ToolboxListViewItem item = new ToolboxListViewItem(name, nameDisplay, category, isSafeItem);

                // create DragString
                if (isLargeItem)
                {
                    string dataOfItem = string.Empty;
                    // Large items drag "name\nSAFE" or "name\nNONSAFE" unless explicit drag data
                    // is given.
                    if (string.IsNullOrEmpty(dragDropData))
                    {
                        dataOfItem += name;
                        dataOfItem += "\n";

                        if (isSafeItem)
                        {
                            dataOfItem += "SAFE";
                        }
                        else
                        {
                            dataOfItem += "NONSAFE";
                        }
                    }
                    else
                    {
                        dataOfItem = dragDropData;
                    }

                    item.Tag = dataOfItem;
                }
                else
                {
                    // Small items drag seven newline-separated fields: name, attribute, name,
                    // type, safety, direction, local flag, then the category. Example, safe input
                    // and not local: "X\nattr\nX\nSAFEBOOL\nSAFE\nINPUT\nFALSE\ncat".
                    string dataOfItem = string.Empty;
                    if (string.IsNullOrEmpty(dragDropData))
                    {
                        dataOfItem += name;
                        dataOfItem += "\n";
                        dataOfItem += dynamicAttribute;
                        dataOfItem += "\n";
                        dataOfItem += name;
                        dataOfItem += "\n";
                        if (isSafeItem)
                        {
                            dataOfItem += "SAFEBOOL";
                            dataOfItem += "\n";
                            dataOfItem += "SAFE";
                        }
                        else
                        {
                            dataOfItem += "BOOL";
                            dataOfItem += "\n";
                            dataOfItem += "NONSAFE";
                        }
                        dataOfItem += "\n";

                        switch (direction)
                        {
                            case InOutDirection.Input:
                                dataOfItem += "INPUT";
                                break;

                            case InOutDirection.Output:
                                dataOfItem += "OUTPUT";
                                break;

                            case InOutDirection.InOut:
                                dataOfItem += "INOUT";
                                break;

                            default:
                                dataOfItem += "NONE";
                                break;
                        }

                        dataOfItem += "\n";
                        if (isLocalVariable)
                        {
                            dataOfItem += "TRUE";
                        }
                        else
                        {
                            dataOfItem += "FALSE";
                        }
                        dataOfItem += "\n";

                        // The prototype flag is set only when the drag data is built here. Items
                        // with explicit drag data are never prototypes, so
                        // EnableDynamicPrototypeEntry ignores them.
                        if (dynamicAttribute != null && dynamicAttribute.StartsWith(this.PrototypePrefixForDynamics, StringComparison.Ordinal))
                        {
                            item.IsProtoType = true;
                        }
                        dataOfItem += category;
                    }
                    else
                    {
                        dataOfItem = dragDropData;
                    }
                    item.Tag = dataOfItem;
                }
                Color colBackGround = isSafeItem ? this.SafeColor : this.NonSafeColor;

                int largeImageIndex = -1;
                int imgIdx = this.GetDynamicImageIndex(name, colBackGround, direction, isSafeItem, isLargeItem, out largeImageIndex);
                item.LargeImageIndex = largeImageIndex;

                if (imgIdx >= 0)
                {
                    item.ImageIndex = imgIdx;
                }
                if (!string.IsNullOrEmpty(toolTipText))
                {
                    item.ToolTipText = toolTipText;
                }

                item.Enabled = itemEnabled;
                item.HelpId = helpId;

                // we must sort out the items by orirentation
                ListView categoryView = this.GetCategoryView(category, categoryDisplay, CategoryOrientation.None, isLargeItem);
                categoryView.Items.Add(item);
                this.UpdateFavoritesEntry(item);

                if (addToFavorites)
                {
                    ListView favoriteList = (ListView)this.htListViews[favoriteCategory];
                    // The item is not added again if favorites already holds one with the same Tag
                    // reference.
                    this.InsertNewItemIntoCategory(favoriteList, item, new Point(), true);
                }
            }
        }

        /// <summary>
        /// Removes the dynamic entry.
        /// </summary>
        /// <param name="categorieSystemName">Name of the categorie system.</param>
        /// <param name="itemSystemName">Name of the item system.</param>
        /// <param name="safe">if set to <c>true</c> [safe].</param>
        /// <returns></returns>
        public bool RemoveDynamicItem(string categorieSystemName, string itemSystemName, bool safe)
        {
            bool removed = false;
            // When safe is given, an item with a set but different safe state is skipped.
            ToolboxListViewItem item = this.GetOriginalItem(categorieSystemName, itemSystemName, safe);
            if (item != null)
            {
                // remove from Category List
                ListView categoryView = (ListView)this.htListViews[categorieSystemName];
                if (categoryView != null &&
                    categoryView.Items.Contains(item))
                {
                    categoryView.Items.Remove(item);
                }

                // remove from Favorites list
                ToolboxListViewItem itemInOtherList = this.GetOriginalItem(favoriteCategory, itemSystemName, safe);
                if (itemInOtherList != null)
                {
                    ListView favoriteCategoryView = (ListView)this.htListViews[favoriteCategory];
                    if (favoriteCategoryView != null &&
                        favoriteCategoryView.Items.Contains(itemInOtherList))
                    {
                        favoriteCategoryView.Items.Remove(itemInOtherList);
                        this.SaveFavoritesConfig();
                        // Returns true only when a favorites copy was removed, even if the
                        // category item itself was removed.
                        removed = true;
                    }
                }
            }
            return removed;
        }

        /// <summary>
        /// Tests existence of an entry in the toolbox
        /// </summary>
        /// <param name="category">entry's category</param>
        /// <param name="name">name of the entry</param>
        /// <returns><c>true</c> if item exists</returns>
        public bool EntryExists(string category, string name)
        {
            bool exists = false;

            ListView categoryView = (ListView)this.htListViews[category];
            if (categoryView != null)
            {
                IEnumerator categoryItems = categoryView.Items.GetEnumerator();
                bool itemMustBeFound = true;
                while (itemMustBeFound && categoryItems.MoveNext())
                {
                    if (categoryItems.Current is ToolboxListViewItem item &&
                            string.Compare(item.Name, name, StringComparison.OrdinalIgnoreCase) == 0)
                    {
                        itemMustBeFound = false;
                        exists = true;
                    }
                }
            }
            return exists;
        }

        /// <summary>
        /// Enables the entry.
        /// </summary>
        /// <param name="category">The category.</param>
        /// <param name="name">The name.</param>
        /// <param name="enable">if set to <c>true</c> [enable].</param>
        public void EnableEntry(string category, string name, bool enable)
        {
            ListView categoryView = (ListView)this.htListViews[category];
            if (categoryView != null)
            {
                IEnumerator categoryItems = categoryView.Items.GetEnumerator();
                bool itemMustBeFound = true;
                while (itemMustBeFound && categoryItems.MoveNext())
                {
                    if (categoryItems.Current is ToolboxListViewItem item && string.Compare(item.Name, name, StringComparison.OrdinalIgnoreCase) == 0)
                    {
                        item.Enabled = enable;
                        itemMustBeFound = false;
                        // Favorites are updated by name only, so a favorite of another category
                        // with the same name changes too.
                        this.EnableEntryFavorites(name, enable);
                    }
                }
            }
        }

        /// <summary>
        /// Enables the dynamic prototype entry.
        /// </summary>
        /// <param name="category">The category.</param>
        /// <param name="enable">if set to <c>true</c> [enable].</param>
        public void EnableDynamicPrototypeEntry(string category, bool enable)
        {
            ListView categoryView = (ListView)this.htListViews[category];
            ListView favoriteList = (ListView)this.htListViews[favoriteCategory];
            if (categoryView != null)
            {
                IEnumerator categoryItems = categoryView.Items.GetEnumerator();
                while (categoryItems.MoveNext())
                {
                    if (!(categoryItems.Current is ToolboxListViewItem item))
                    {
                        continue;
                    }
                    if (!item.IsProtoType)
                    {
                        continue;
                    }

                    item.Enabled = enable;

                    if (favoriteList != null)
                    {
                        IEnumerator favoriteItems = favoriteList.Items.GetEnumerator();
                        while (favoriteItems.MoveNext())
                        {
                            // find item and disable, too ...

                            if (favoriteItems.Current is ToolboxListViewItem FavoriteTbLVitem &&
                                string.Compare(FavoriteTbLVitem.Name, item.Name, StringComparison.OrdinalIgnoreCase) == 0)
                            {
                                FavoriteTbLVitem.Enabled = enable;
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Determines whether [is entry enabled] [the specified category].
        /// </summary>
        /// <param name="category">The category.</param>
        /// <param name="name">The name.</param>
        /// <returns>
        /// 	<c>true</c> if [is entry enabled] [the specified category]; otherwise, <c>false</c>.
        /// </returns>
        public bool EntryEnabled(string category, string name)
        {
            bool enabled = false;

            ListView categoryView = (ListView)this.htListViews[category];
            if (categoryView != null)
            {
                IEnumerator categoryItems = categoryView.Items.GetEnumerator();
                bool itemMustBeFound = true;
                while (itemMustBeFound && categoryItems.MoveNext())
                {
                    ToolboxListViewItem item = (ToolboxListViewItem)categoryItems.Current;

                    // if item is found, then take its state
                    if (string.Compare(item.Name, name, StringComparison.OrdinalIgnoreCase) == 0)
                    {
                        enabled = item.Enabled;
                        itemMustBeFound = false;
                    }
                }
            }

            return enabled;
        }

        /// <summary>
        /// Sets the user app data path.
        /// </summary>
        /// <param name="userAppDataPath">The user app data path.</param>
        public void SetUserAppDataPath(string userAppDataPath)
        {
            // Must be called before Initialize, because GetFavoritesConfig reads and creates the
            // file at this path.
            this.configFilePath = Path.Combine(userAppDataPath, configFileName);
        }

        /// <summary>
        /// Initializes the toolbox.
        /// </summary>
        /// <remarks>
        /// This method must be called after AddEntry to create a category for faforites. This method also
        /// calls GetFavoritesConfig to read the saved favorites and CreateFavorites to assign the favorite
        /// entries to the newly created category.
        /// </remarks>
        public void Initialize()
        {
            // Reads the saved favorites, or writes an empty config file when none can be read,
            // then builds the favorites category.
            this.favoritesConfig = this.GetFavoritesConfig();
            this.CreateFavorites();
        }

        /// <summary>
        /// Locks the category. No entries can be added or removed
        /// </summary>
        public bool LockCategory(string category)
        {
            // Favorites can never be locked. Only existing categories can be locked, and locking
            // twice still returns true.
            if (category == favoriteCategory)
            {
                return false;
            }
            if (this.lockedCategories.Contains(category))
            {
                return true;
            }

            if (this.htListViews.ContainsKey(category))
            {
                this.lockedCategories.Add(category);
                return true;
            }
            return false;
        }

        /// <summary>
        /// Unlocks the category
        /// </summary>
        public bool UnlockCategory(string category)
        {
            return this.lockedCategories.Remove(category);
        }

        /// <summary>
        /// Gets the locked categories.
        /// </summary>
        /// <value></value>
        public IEnumerable<string> LockedCategories
        {
            get { return this.lockedCategories; }
        }
        /// <summary>
        /// Returns the current display name of the favorite category.
        /// </summary>
        /// <value></value>
        public string FavoritesCategoryDisplayName
        {
            get
            {
                return this.favoriteCategoryDisplay;
            }
        }

        /// <summary>
        /// Gets the category display name for EasyClip templates.
        /// </summary>
        /// <value></value>
        public string EasyClipCategoryDisplayName
        {
            get { return Resources.Strings.EasyClipTemplatesDisplay; }
        }

        /// <summary>
        /// Called when [templates changed].
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
        private void OnTemplatesChanged(object sender, EventArgs e)
        {
            this.UpdateTemplates();
        }
        #endregion
    }
}
