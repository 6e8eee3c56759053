using System;
using System.ComponentModel;
using System.Collections;
using System.Windows.Forms;
using System.Security.Permissions;
using System.Diagnostics.CodeAnalysis; //Code analyses

using Northwoods.Go;

using Syritia.GraphicData;

#pragma warning disable 1591
namespace Syritia.ST.Graphic
{
    /// <summary>
    /// Zeichnet einen Graphicplan. Es wird ein Druckdokument erzeugt,
    /// dass den Plan enthält.
    /// Dieses Druckdokument wird abhängig vom verwendeten Drucker paginiert,
    /// wenn so ein Dokument gedruckt werden soll.
    /// 
    /// Die Umsetzung des Plans in den Doucumenttyp GraphicContentDocument erlaubt
    /// das Ausdrucken auch auf physikalischen Drucken beliebig anderer Größe.
    /// Falls die tatsächliche Papiergröße des Geräts kleiner ist als
    /// die Sourcegröße wird es verkleinert.
    /// </summary>
    public class GraphicEditorControl : GraphicEditorBase.GraphView, IGraphicEditor, IGraphicEditorOnline, IGraphicEditorPrint
    {
        /// <summary>
        /// Help text.
        /// </summary>
        internal const long GE_HLP_OVERVIEW = 4500;
        /// <summary>
        /// Help text.
        /// </summary>
        internal const long GE_HLP_ONL_OVERVIEW = 4501;
        /// <summary>
        /// Help text.
        /// </summary>
        internal const long GE_HLP_OBJ_COMMON = 4690;

        // Windows messages for graphic combox controls etc. must be defined here.
        // Values allowed: From WM_USER to 0x7FFF.
        [SuppressMessage("Microsoft.Naming", "CA1707:IdentifiersShouldNotContainUnderscores", MessageId = "Member")]
        [SuppressMessage("Microsoft.Naming", "CA1705:LongAcronymsShouldBePascalCased", MessageId = "Member")]
        public const uint WM_USER = 0x0400;
        /// <summary> 
        /// This message will be send from the graphic combox.
        /// </summary>
        public const int WM_GRAPHICCOMBOX_FINISHED = (int)WM_USER + 1;

        private System.Windows.Forms.Form propertiesForm;
        private object activeController;

        /// <summary>
        /// ctor
        /// </summary>
        public GraphicEditorControl()
        {
            // This call is required by the Windows.Forms Designer.
            InitializeComponent();
        }

        /// <summary>
        /// ctor
        /// </summary>
        /// <param name="container"></param>
        public GraphicEditorControl(System.ComponentModel.IContainer container)
        {
            //
            // Required for Windows.Forms Class Composition Designer support
            //
            if (container != null)
            {
                container.Add(this);
            }

            //
            // This call is required by the Windows.Forms Designer.
            //
            InitializeComponent();
        }


        #region overridden methods for basic view functionality

        public override void DoKeyDown()
        {
            // The base handling runs first, so the debug key combinations below are checked after
            // the view has already processed the key.
            base.DoKeyDown();
            GoInputEventArgs evt = LastInput;

            // Debug mode.
            bool isControl = evt.Control;
            bool isAlt = evt.Alt;
            bool isShift = evt.Shift;
            //* Control+Alt+Shift+P
            if (isControl && isAlt && isShift && (evt.Key == Keys.P))
            {
                // Ctrl+Alt+Shift+P opens a modal property grid over the editor properties of the
                // graphic data; ShowDialog blocks until it is closed.
                ShowEditorProperties();
            }
            //* Control+Alt+Shift+D
            if (isControl && isAlt && isShift && (evt.Key == Keys.D) && ActualController != null)
            {
                // Ctrl+Alt+Shift+D toggles the controller's debug mode; skipped when no controller
                // exists yet, such as before EndInit.
                ActualController.DebugMode = !ActualController.DebugMode;
            }
        }

        public override void EndInit()
        {
            // The Graphic manager for the datastorage.
            if (Data == null)
            {
                // Data must exist before base.EndInit and before the controller is created, since
                // the controller and MyGraphicData read it.
                Data = new GraphicManager();
            }
            SuspendLayout();

            base.EndInit();

            // The controller is built only here, so ActualController is null until EndInit has
            // run; most members below dereference it without a check and must not be called
            // earlier.
            GraphicSafeEditor.SafeEditorController safeCtrl = new Graphic.GraphicSafeEditor.SafeEditorController(this);
            ActualController = safeCtrl;
            ActualController.Init();
            // activeController keeps the controller reference for ActiveController even after
            // Dispose clears ActualController.
            activeController = ActualController;
            ((GraphicEditorBase.GraphDocument)Document).Controller = ActualController;

            // If an EmergencyExitException escapes, IsViewValid stays false and ResumeLayout is
            // not reached for this SuspendLayout.
            try
            {
                ActualController.RefreshController();
                // Create a window, that shows a small overview of the doculement.

                CreateOverviewForm();
                // Create a special context menu for the view.
                FillContextMenu();

                // From now the graphic editor is ready for commands.
                ActualController.IsViewValid = true;

                ResumeLayout();
            }
            catch (GraphicEditorBase.EmergencyExitException emEx)
            {
                // An emergency exit is routed to the controller's info handler instead of
                // propagating out of initialization.
                safeCtrl.GeInfoPurchaser.EmergencyExit(emEx.Message);
            }
        }

        internal override void FillContextMenu()
        {
            // Fill context menu
            base.FillContextMenu();
        }

        internal override void CleanUp()
        {
            // Release base view resources
            base.CleanUp();

            // Close external forms
            if (propertiesForm != null)
            {
                // The properties form is disposed before the controller is cleaned up, so its
                // property grid no longer shows controller data.
                propertiesForm.Dispose();
                propertiesForm = null;
            }
            // Release controller resources
            if (ActualController != null)
            {
                ActualController.CleanUp();
            }
        }

        public override GoSelection CreateSelection()
        {
            return new GraphicSafeEditor.GraphicSafeSelection(this);
        }

        public override System.Collections.IList MouseDownTools
        {
            get
            {
                // A null list from the controller means it has no special tools for this phase;
                // the base view's tools are used instead. The same rule applies to the move and up
                // tools.
                ArrayList list = ActualController.GetMouseDownTools();
                if (list != null)
                    return list;
                return base.MouseDownTools;
            }
        }  // MouseDownTools

        public override System.Collections.IList MouseMoveTools
        {
            get
            {
                ArrayList list = ActualController.GetMouseMoveTools();
                if (list != null)
                    return list;
                return base.MouseMoveTools;
            }
        }  // MouseMoveTools

        public override System.Collections.IList MouseUpTools
        {
            get
            {
                ArrayList list = ActualController.GetMouseUpTools();
                if (list != null)
                    return list;
                return base.MouseUpTools;
            }
        }  // MouseUpTools

        public override bool IsInternalDragDrop(DragEventArgs evt)
        {
            // Whether a drop counts as internal is decided only by the controller, not the base
            // view.
            return ActualController.IsInternalDrop(evt);
        }


        /// <summary>
        ///   Override WndProc to add plugin GUI windows for the in-place editing of EditText objects
        /// </summary>
        [SecurityPermissionAttribute(SecurityAction.LinkDemand, Flags = SecurityPermissionFlag.UnmanagedCode)]
        protected override void WndProc(ref Message m)
        {
            // Check the combobox message first!
            if ((int)m.Msg == WM_GRAPHICCOMBOX_FINISHED)
            {
                // The combobox message is handled before base.WndProc. It ends the in-place edit
                // of a constant text and selects the function block that owns it.
                GoControl gc = EditControl;
                if (gc != null)
                {
                    GoObject gb = gc.EditedObject;
                    if (gb != null)
                    {
                        GraphicSafeEditor.ConstantObjectText cotext = gb as GraphicSafeEditor.ConstantObjectText;
                        if (cotext != null)
                        {
                            cotext.DoEndEdit(this);

                            GoObject top = cotext.TopLevelObject;
                            GraphicSafeEditor.FunctionBlock function = top as GraphicSafeEditor.FunctionBlock;
                            if (function != null)
                            {
                                Selection.Select(function);
                            }
                        }
                    }
                }
            }

            // It is not allowed to throw from the wnd proc in .Net 2.
            // Fortunately a wnd proc provides a common workaround:
            // Catch the exception here, pass it to a controlled live environment and leave
            // this unstable WndProc.
            try
            {
                // Exceptions must not leave a window procedure, so an EmergencyExitException is
                // caught here and handed to the controller's emergency exit.
                base.WndProc(ref m);
            }
            catch (GraphicEditorBase.EmergencyExitException exception)
            {
                GraphicSafeEditor.SafeEditorController safeCtrl = ActualController as GraphicSafeEditor.SafeEditorController;
                if (safeCtrl != null)
                {
                    safeCtrl.GeInfoPurchaser.EmergencyExit(exception.Message);
                }
                else
                {
                    // Without a SafeEditorController there is no emergency handler, so a
                    // SecurityException is thrown instead.
                    throw new System.Security.SecurityException();
                }
            }
        }
        #endregion overridden methods for basic view functionality

        #region interface methods for the safe editor
        internal GoObject GetGraphicNode(long objNumber)
        {
            GraphicSafeEditor.SafeEditorController safeCtrl = ActualController as GraphicSafeEditor.SafeEditorController;
            if (safeCtrl != null)
            {
                return safeCtrl.GetGraphicNode(objNumber);
            }
            // Null when the controller is not a SafeEditorController or when no node has that
            // number.
            return null;
        }
        #endregion interface methods for the safe editor

        #region private implementation methods
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Globalization", "CA1303:DoNotPassLiteralsAsLocalizedParameters", MessageId = "System.Windows.Forms.Control.set_Text(System.String)")]
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Security", "CA2122:DoNotIndirectlyExposeMethodsWithLinkDemands")]
        private void ShowEditorProperties()
        {
            // A previous form reference is dropped before a new one is built, so only the latest
            // form is disposed in CleanUp.
            if (propertiesForm != null)
            {
                propertiesForm = null;
            }

            // Create new frame.
            propertiesForm = new System.Windows.Forms.Form();
            propertiesForm.Text = "Editor Properties";
            propertiesForm.MaximizeBox = false;
            propertiesForm.MinimizeBox = false;
            propertiesForm.TopLevel = true;
            propertiesForm.Name = Properties.Resources.EditorProperties;
            propertiesForm.Location = new System.Drawing.Point(10, 20);
            propertiesForm.Size = new System.Drawing.Size(300, 600);

            // Create visual contol for the property grid
            PropertyGrid propertyGrid = new PropertyGrid();
            propertyGrid.Anchor = (AnchorStyles.Top);
            propertyGrid.Dock = (DockStyle.Fill);
            propertyGrid.CommandsVisibleIfAvailable = true;
            propertyGrid.TabIndex = 1;
            propertyGrid.Text = Properties.Resources.EditorProperties;
            propertyGrid.SelectedObject = MyGraphicData.EditorProperties;

            // Add control
            propertiesForm.Controls.Add(propertyGrid);

            // show
            propertiesForm.ShowDialog();
        }


        public object ActiveController
        {
            get { return activeController; }
        }


        /// <summary>
        /// Programmintern können auf die Arbeitsumgebung mit Hilfsfunktionen zugegriffen werden:
        /// </summary>
        /// <value></value>
        internal GraphicManager MyGraphicData
        {
            get { return Data; }
        }

        #endregion private implementation methods

        #region IGraphicEditor Member
        public bool GECanUndo
        {
            get
            {
                // Undo is offered only in Edit view mode, so online and other modes never undo
                // even when the history has entries.
                return ((ActualController.ViewMode == Graphic.GraphicEditorBase.ViewMode.Edit) && CanUndo());
            }
        }
        public bool GECanRedo
        {
            get
            {
                return ((ActualController.ViewMode == Graphic.GraphicEditorBase.ViewMode.Edit) && CanRedo());
            }
        }
        public bool ZoomInEnabled
        {
            get
            {
                return ActualController.ZoomInEnable();
            }
        }

        public bool ZoomOutEnabled
        {
            get
            {
                return ActualController.ZoomOutEnable();
            }
        }

        public bool ZoomNormEnabled
        {
            get
            {
                return ActualController.ZoomNormEnabled();
            }
        }

        public void ZoomIn()
        {
            if (ZoomInEnabled)
            {
				// The command handlers are called with null sender and args, so they must not rely
				// on either. ZoomOut and ZoomNorm follow the same rule.
				ZoomIn_Command(null, null);
			}
		}

		public void ZoomOut()
		{
			if (ZoomOutEnabled)
			{
				ZoomOut_Command(null, null);
			}
		}

		public void ZoomNorm()
		{
			if (ZoomNormEnabled)
			{
				ZoomNorm_Command(null, null);
			}
		}

		public bool GECanCut
		{
			get
			{
				// Should not be done in the presentation.
				return this.CanEditCut();
			}
		}

		public bool GECanCopy
		{
			get
			{
				// Should not be done in the presentation.
				return this.CanEditCopy();
			}
		}

		public bool GECanPaste
		{
			get
			{
				// Should not be done in the presentation.
				return this.CanEditPaste();
			}
		}

		public bool GECanDelete
		{
			get
			{
				// Should not be done in the presentation.
				return this.CanEditDelete();
			}
		}

		public bool GECanSelect
		{
			get
			{
				// Should not be done in the presentation.
				return this.CanSelectObjects();
			}
		}

		/// <summary>
		/// 
		/// </summary>
		/// <param name="cultureInfo"></param>
		public void SetCultureInfo(System.Globalization.CultureInfo cultureInfo)
		{
			// Set the current thread's culture.
			System.Threading.Thread.CurrentThread.CurrentCulture = cultureInfo;
			// Both the formatting culture and the UI resource culture are set on the calling
			// thread only; other threads keep their cultures.
			System.Threading.Thread.CurrentThread.CurrentUICulture = cultureInfo;
		}

		/// <summary>
		/// 
		/// </summary>
		/// <param name="lcid"></param>
		public void SetCultureInfo(int lcid)
		{
			// Create a new culture info object.
			System.Globalization.CultureInfo cultureInfo = new System.Globalization.CultureInfo(lcid);
			this.SetCultureInfo(cultureInfo);
		}

		public virtual void CreateNewWorkSheet()
		{
			ActualController.CreateNewWorkSheet();
		}

		/// <summary>
		/// 
		/// </summary>
		/// <param name="fileName"></param>
		public virtual void LoadData(string fileName)
		{
			ActualController.LoadData(fileName);
		}

		/// <summary>
		/// 
		/// </summary>
		/// <param name="fileName"></param>
		public virtual void StoreData(string fileName)
		{
			ActualController.StoreData(fileName);
		}

		public virtual void CheckConnections()
		{
			ActualController.CheckConnections();
		}

		public virtual uint GetCompilerCrc()
		{
			return ActualController.GetCompilerCRC();
		}
		#endregion interface methods for graphic editor
		#region interface methods for online mode
        public bool SwitchOnline()
        {
			if (ActualController != null)
			{
				ActualController.SwitchOnlineOn();
				// Returns false only when there is no controller; it does not report whether the
				// switch succeeded.
				return true;
			}
			return false;
		}
        public void SwitchOffline()
        {
			if (ActualController != null)
			{
				ActualController.SwitchOnlineOff();
			}
		}
        #endregion interface methods for online mode
        #region interface methods for print mode
        /// <summary>
        /// 
        /// </summary>
        /// <param name="hdc"></param>
        /// <param name="hdevice"></param>
        public void SetPrintingDC(IntPtr hdc, IntPtr hdevice)
        {
			ActualController.SetPrintingDC(hdc, hdevice);
		}
        /// <summary>
        /// 
        /// </summary>
        /// <param name="startPage"></param>
        public void BeginPrinting(int startPage)
        {
			ActualController.BeginPrinting(startPage);
		}
        public void ShowPrintInitializeDialog()
        {
			ActualController.ShowPrintInitializeDialog();
		}
        public void EndPrinting()
        {
			ActualController.EndPrinting();
		}
        /// <summary>
        /// 
        /// </summary>
        /// <param name="index"></param>
        /// <param name="preview"></param>
        /// <returns></returns>
        public int PrintPage(int index, bool preview)
        {
			return ActualController.PrintPage(index, preview);
		}

        public System.Drawing.RectangleF PrinterSourceRect
        {
 			get
			{
				return ActualController.PrinterSourceRect;
			}
            set
			{
				ActualController.PrinterSourceRect = value;
			}
		}
        public System.Drawing.RectangleF ScreenSourceRect
		{
 			get
			{
				return ActualController.ScreenSourceRect;
			}
			set
			{
				ActualController.ScreenSourceRect = value;
			}
		}

		/// <summary>
		/// 
		/// </summary>
		/// <param name="size"></param>
		/// <param name="pageLayoutFound"></param>
		public virtual void SetPageLayoutSourceSize(System.Drawing.SizeF size, bool pageLayoutFound)
		{
			// Size and the layout flag must both be set before SetWorkSheetSize, which recomputes
			// the sheet from them.
			ActualController.PageLayoutSourceSize = size;
			ActualController.PageLayoutExists = pageLayoutFound;
			ActualController.SetWorkSheetSize(true);
		}

		public int NumberOfPages
		{
			get
			{
				return ActualController.GetNumberOfPages();
			}
		}

		public int NumberOfHorizontalPages
		{
			get
			{
				return ActualController.GetNumberOfHorizontalPages();
			}
		}

		public int NumberOfVerticalPages
		{
			get
			{
				return ActualController.GetNumberOfVerticalPages();
			}
		}
		#endregion interface methods for print mode

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if (disposing)
			{
				if (components != null)
				{
					components.Dispose();
				}

				// Close controller
				if (ActualController != null)
				{
					// The view is marked invalid before the controller is disposed, so it takes no
					// further commands during teardown.
					ActualController.IsViewValid = false;
					ActualController.Dispose();
					ActualController = null;
				}
			}
			base.Dispose(disposing);
		}

		#region Component Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
		}
		#endregion
        /// <summary>
        /// Container of resources.
        /// </summary>
        private System.ComponentModel.IContainer components;
	}
}
