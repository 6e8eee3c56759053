namespace Syritia.ST.Graphic.GraphicEditorBase
{
	using System;
	using System.ComponentModel;
	using System.Drawing;
	using System.Drawing.Drawing2D;
	using Northwoods.Go;
	using System.Windows.Forms;
	using Resources = Syritia.ST.Graphic.Properties.Resources;
	using Resource = Syritia.ST.Graphic.Properties.Resources;
	using Syritia.ST.Graphic.GraphicSafeEditor;
	using System.Diagnostics.CodeAnalysis;
	using Syritia.GraphicData;


	/// <summary>
	/// Grafikfenster 
	/// </summary>
	public abstract class GraphView: GoView,ISupportInitialize 
	{
	#region attributes

		private GoOverview _overView;
		private Form _overViewForm;

		private string _appDataPath;

		private Controller _actController;

		private ContextMenu _contextMenu;

		private Syritia.GraphicData.GraphicManager _graphicData;

		private bool _killTransaction;

		private bool _transActionActiv;

		private string _statusText;

		private string _positionText;

		private PointF _newDocPositionAfterAutoScroll;

		private bool _suspendTransaction;

	#endregion

#region custumerEvents
		/// <summary>
		/// partner-controller muß eine Zeichnungsanforderung auslösen
		/// </summary>
		public event System.EventHandler TransActionStarted;

		/// <summary>
		/// partner-controller muß eine Zeichnungsanforderung auslösen
		/// </summary>
		public event System.EventHandler TransActionFinished;

		/// <summary>
		/// partner-controller muß eine Zeichnungsanforderung auslösen
		/// </summary>
		public event System.EventHandler TransActionAborted;

		/// <summary>
		/// automatisches Scrolling ausgeführt
		/// </summary>
		public event System.EventHandler AutoScrollExecuted;
#endregion custumerEvents
		
#region constructor/destructor

		internal GraphView()
			: base()
		{
			InitializeComponent();
			
			InitializeGraphView();

			// Clears any tooltip text on the view itself; the tooltip timings are set in
			// InitializeGraphView.
			ToolTip.SetToolTip(this, null);
		}
		
		internal void InitializeGraphView()
		{
			InitGraphViewEvents();
			
			// Tooltip timing in milliseconds: shown for 3 s, appears after 0.1 s, reappears after
			// 0.05 s.
			ToolTip.AutoPopDelay = 3000;
			ToolTip.InitialDelay = 100;
			ToolTip.ReshowDelay = 50;
			ToolTip.UseAnimation = true;
			ToolTip.ShowAlways = false; 
			ToolTip.Active = true;

			ToolTip.Draw   +=new DrawToolTipEventHandler(ToolTip_Draw);
			ToolTip.Popup  +=new PopupEventHandler(ToolTip_Popup);
		}
		/// <summary>
		/// inithialization start
		/// </summary>
		public virtual void BeginInit()
		{
		}

		/// <summary>
		/// inithialization ends
		/// </summary>
		public virtual void EndInit()
		{
			// Builds a fresh document 6000 by 5000 units with a line grid of 10-unit cells that
			// snaps dragging and resizing.
			SuspendLayout();
			
			GraphDocument doc = new GraphDocument();
			doc.Init();

			this.Document = doc;
			this.Document.Size = new SizeF(6000, 5000);
			this.AllowDrop = true;
							  
			GridColor = Color.Black;
			GridSnapDrag = GoViewSnapStyle.Grid;
			GridSnapResize = GoViewSnapStyle.Grid;
			GridStyle = GoViewGridStyle.Lines;
			GridCellSize = new SizeF(10, 10);
			
			this.Name = Resources.GraphView;
			this.TabIndex = 0;
			this.Text = Resources.GraphView;

			ResumeLayout();
		}
		
#endregion constructor/destructor

#region public properteis

		public bool SuspendTransaction
		{
			get
			{
				return _suspendTransaction;
			}
			set
			{
				_suspendTransaction = value;
			}
		}

		public bool TransActionActiv
		{
			get{return _transActionActiv;}
		}
		
		internal Controller ActualController
		{
			get{return _actController;}
			set{_actController =value;}
		}

		
		public override ContextMenu ContextMenu
		{
			get{return _contextMenu;}
			set{_contextMenu = value;}
		}




		/// <summary>
		/// get and set common Data
		/// </summary>
		
		[CLSCompliant(false)]
		public Syritia.GraphicData.GraphicManager Data
		{
			get{return _graphicData;}

			[SuppressMessage("Microsoft.Globalization", "CA1303:DoNotPassLiteralsAsLocalizedParameters", MessageId="System.InvalidOperationException.#ctor(System.String)")]
			set
			{
				// Data can be set only once; any later assignment, including null after a value,
				// throws.
				if (_graphicData != null)
				{
					throw new InvalidOperationException("The Data property must not be changed. It can be set once before the call to EndInit");
				}
				_graphicData = value;

			}
		}
		
		internal GraphDocument MyDocument
		{
			get{return Document as GraphDocument;}
		}

		/// <summary>
		/// frame-text getter and setter
		/// </summary>
		public string StatusText
		{
			get{return _statusText;}			
			set
			{
				if(_statusText != value)
				{
					_statusText = value;
					if(StatusTextChanged != null)
						StatusTextChanged(this,EventArgs.Empty);
				}
			}
		}

		/// <summary>
		/// frame-text getter and setter
		/// </summary>
		public string PositionText
		{
			get{return _positionText;}			
			set
			{
				if(_positionText != value)
				{
					_positionText = value;
					if(PanelTextChanged != null)
						PanelTextChanged(this,EventArgs.Empty);
				}
			}
		}

		public bool KillTransaction 
		{
			get{return _killTransaction;}
			set{_killTransaction = value;}
		}


		/// <summary>
		/// get Overview
		/// </summary>
		public GoOverview OverView
		{
			get{return _overView;}
		}

		public PointF NewDocPositionAfterAutoScroll
		{
			get {return _newDocPositionAfterAutoScroll;}
		}
#endregion public properteis

#region overview

		/// <summary>
		/// app-data-path
		/// </summary>
		public void SetAppDataPath(string path)
		{
			this._appDataPath = path;
		}

		internal string GetAppDataPath()
		{
			return _appDataPath;
		}

		/// <summary>
		/// um den EndlosLoop beim Schließen des Designer zu verhindern
		/// </summary>
		public void BeforeCloseEditor()
		{
			// The overview is detached from this view before the control and form are disposed, so
			// it no longer observes a view being closed.
			if(_overViewForm != null && _overView != null)
			{
				_overView.Observed = null;
				_overViewForm.Controls.Remove(_overView);
				_overView.Dispose();
				_overView = null;
				_overViewForm.Hide();
				_overViewForm.Dispose();
				_overViewForm = null;
			}
		}

		/// <summary>
		/// Sichtbarkeit abfragen
		/// </summary>
		public bool OverviewIsVisible()
		{
			return (_overViewForm!= null && _overViewForm.Visible);
		}

		/// <summary>
		/// Overview anzeigen
		/// </summary>
		public void ShowOverview()
		{
			// The form is built lazily on first use; after it is disposed, the Disposed handler
			// nulls the field so a new one is built next time.
			if(_overViewForm==null)
				CreateOverviewForm();

			// Acts as a toggle: a visible overview is hidden and detached from this view, a hidden
			// one is shown and attached.
			if(_overViewForm.Visible)
			{
				_overView.Observed = null;
				_overViewForm.Visible = false;
			}
			else
			{
				_overViewForm.Show();
				_overView.Observed = this;
				_overViewForm.BringToFront();
				_overViewForm.Visible = true;
			}
		}

		/// <summary>
		/// Overview erstellen
		/// </summary>
		protected void CreateOverviewForm()
		{
			// create overview form
			_overViewForm = new Form();
			_overViewForm.TopLevel = true;
			_overViewForm.TopMost = true;
			_overViewForm.Name = Resources.Overview;
			_overViewForm.Location = new Point(20, 20);
			_overViewForm.Size = new Size(400, 400);
			_overViewForm.MinimizeBox = false;
			_overViewForm.MaximizeBox = false;
			_overViewForm.FormBorderStyle = FormBorderStyle.FixedDialog;
			_overViewForm.Disposed +=new EventHandler(overViewForm_Disposed);
			
			_overViewForm.ShowInTaskbar = false;
			_overViewForm.BackColor = Color.FromArgb(255, 144, 153, 174);

			// The controller may supply its own overview; if it returns null, a read-only default
			// at 1/8 scale (0.125) is built.
			_overView = _actController.CreateOverviewControl();
			if(_overView == null)
			{
				_overView = new GoOverview();
				_overView.AllowCopy = false;
				_overView.AllowDelete = false;
				_overView.AllowDragOut = false;
				_overView.AllowEdit = false;
				_overView.AllowInsert = false;
				_overView.AllowLink = false;
				_overView.AllowReshape = false;
				_overView.AllowResize = true;
				_overView.AllowSelect = false;
				_overView.BackColor = Color.White;
				_overView.DocScale = 0.125f;
				_overView.DragsRealtime = true;
				_overView.Location = new Point(0, 0);
				_overView.Name = Resources.Overview;
				_overView.ShowsNegativeCoordinates = false;
				_overView.Size = new Size(256, 160);
				_overView.TabIndex = 1;
				_overView.Text = Resources.Overview;
				_overView.Visible = true;
			}


			// add subcontrols

			this.Controls.Add(_overView);

			// complete overview form
			
			_overViewForm.Text = _overView.Text;
			// The overview is docked to fill the form and placed in it; a control has only one
			// parent, so adding it here removes it from this view's controls.
			_overView.Dock = DockStyle.Fill;
			_overViewForm.Controls.Add(_overView);
			_overViewForm.Visible = false;
		}

		private void overViewForm_Disposed(object sender, EventArgs e)
		{
			_overViewForm = null;
		}
		#endregion overview
		
		#region contextMenuStuff

		[SuppressMessage("Microsoft.Globalization", "CA1303:DoNotPassLiteralsAsLocalizedParameters", MessageId="System.Windows.Forms.MenuItem.#ctor(System.String)")]
		internal virtual void FillContextMenu( )
		{
			this._contextMenu = new ContextMenu();

			MenuItem menuItemOverview = new MenuItem();
			this._contextMenu.MenuItems.AddRange(new MenuItem[]{menuItemOverview});
					
			// "Übersicht"
			menuItemOverview.Text = this._actController.ResourceService.GetString("Overview", "GraphicResources");

			// The menu is rebuilt on every background right-click, so the check mark reflects the
			// overview's current visibility.
			menuItemOverview.Checked = (this._overView != null && this._overViewForm != null && this._overViewForm.Visible);
			menuItemOverview.Click += new EventHandler(this.menuItemOverview_Click);
			
			this._contextMenu.MenuItems.Add(new MenuItem("-"));

			// zoom in
			MenuItem menuItemZoomIn = new MenuItem(
				this._actController.ResourceService.GetString("ZoomIn", "GraphicResources"),
				new EventHandler(ZoomIn_Command)
				);
			this._contextMenu.MenuItems.Add(menuItemZoomIn);

			// zoom out
			MenuItem menuItemZoomOut = new MenuItem(
				this._actController.ResourceService.GetString("ZoomOut", "GraphicResources"),
				new EventHandler(ZoomOut_Command)
				);
			this._contextMenu.MenuItems.Add(menuItemZoomOut);

			// zoom nomral
			MenuItem menuItemZoomNorm = new MenuItem(
				this._actController.ResourceService.GetString("ZoomToNorm", "GraphicResources"),
				new EventHandler(ZoomNorm_Command)
				);
			this._contextMenu.MenuItems.Add(menuItemZoomNorm);

			// The controller adds its own items after the view's overview and zoom items.
			this._actController.ExtendContextMenu();
		}		

		internal void menuItemOverview_Click(object sender, EventArgs e)
		{
			this.ShowOverview();
		}

		internal void ZoomIn_Command(object sender, EventArgs e)
		{
			this.ActualController.ZoomIn();
			this._actController.CanvasChanged(false);
		}

		internal void ZoomOut_Command(object sender, EventArgs e)
		{
			this.ActualController.ZoomOut();
			this._actController.CanvasChanged(false);
		}

		internal void ZoomNorm_Command(object sender, EventArgs e)
		{
			// Zoom to 100% applies only when the controller allows it.
			if( this._actController.ZoomNormEnabled())
			{
				this.DocScale = 1;
				this._actController.CanvasChanged(false);
			}
		}

		#endregion contextMenuStuff

#region graphOverrides

		#region Overrides

		public override bool CanInsertObjects()
		{
			return (base.CanInsertObjects() && this.ActualController.CanInsertObjects());
		}

		public override bool CanUndo()
		{
			return (base.CanUndo() && this.ActualController.CanUndo());
		}

		public override bool CanRedo()
		{
			// Redo is gated by the controller's CanUndo, the same check used for undo.
			return (base.CanRedo() && this.ActualController.CanUndo());
		}

		#region copyMoveResizeOverrides
		public override float LimitDocScale(float s)
		{
			return this._actController.LimitDocScale(s);
		}
		/// <summary>
		/// Copy the selection to the clipboard. This does not call <see cref="GoObject.Copy"/> or
		/// <see cref="GoLayer.Copy"/> or <see cref="GoDocument.Copy"/> but does call
		/// <see cref="GoDocument.CopyFromCollection"/>.
		/// If <paramref name="coll"/> is <c>null</c> there is no effect except that the clipboard is cleared.
		/// Copy operation fails if document is not an object of type GraphDocument.
		/// </summary>
		/// <param name="coll">the selection from which to copy.</param>
		public override void CopyToClipboard(IGoCollection coll)
		{
			// An empty or null selection replaces the clipboard with an empty data object rather
			// than leaving old content.
			if (coll == null || coll.IsEmpty)
			{
				Clipboard.SetDataObject(new DataObject());
				return;
			}
			GraphDocument copyDoc = this.CreateObjectCopyDocument(coll);
			// copyDoc is null when the view's document is not a GraphDocument; then the clipboard
			// is left unchanged.
			if(copyDoc != null)
			{

				//daten löschen, die nicht ausgeschnitten werden sollen
				this.ActualController.TestDataBeforeAddToClipboard(copyDoc);
				DataObject obj = this.CreateDataObject(coll,copyDoc);
				Clipboard.SetDataObject(obj);
			}
		}
      

		/// <summary>
		/// copy objects from collection to document
		/// </summary>
		/// <param name="collection">objects which shall be copied</param>
		/// <returns>copied objects as document</returns>
		public GraphDocument CreateObjectCopyDocument(IGoCollection collection)
		{
			return CreateObjectCopyDocument (collection, true);
		}

        /// <summary>
        /// copy objects from collection to document
        /// </summary>
        /// <param name="collection">objects which shall be copied</param>
        /// <param name="copyableOnly">only copyable objects shall be copied</param>
        /// <returns>copied objects as document</returns>
		public GraphDocument CreateObjectCopyDocument(IGoCollection collection, bool copyableOnly)
		{
			GoDocument doc = this.Document;
			GraphDocument copyDoc = null;
			if(doc != null && doc is GraphDocument)
			{
				Type type = doc.GetType();

				// create a copy document
				copyDoc = (GraphDocument) Activator.CreateInstance(type);
				// The scratch copy has no undo manager, so filling it records no undo history.
				copyDoc.UndoManager = null;
				copyDoc.MergeLayersFrom(doc);
				
				// copy the selected objects (and sometimes including some links)
				copyDoc.CopyFromCollection(collection,copyableOnly,true,new SizeF(),null);
			}

			return copyDoc;
		}
		/// <summary>
		/// Paste the contents of the clipboard to this view's document
		/// by handing the clipped document to the controller.
		///
		/// If the clipboard doesn't contain a clipping data object of
		/// the right type, this does nothing and returns <c>null</c>.
		/// </summary>
		/// <returns>The <see cref="GoCopyDictionary"/> of pasted objects.</returns>
		[SuppressMessage("Microsoft.Globalization", "CA1303:DoNotPassLiteralsAsLocalizedParameters", MessageId="System.InvalidOperationException.#ctor(System.String)"), 
		SuppressMessage("Microsoft.Globalization", "CA1303:DoNotPassLiteralsAsLocalizedParameters", MessageId="System.Exception.#ctor(System.String)")]
		public override GoCopyDictionary PasteFromClipboard()
		{
			GoCopyDictionary copies = null;
			IDataObject data = Clipboard.GetDataObject();
			if (data != null && this.Document != null)
			{

				// Only a GraphDocument stored under this document's data format is pasted;
				// anything else yields null.
				GraphDocument graphDocument = data.GetData(this.Document.DataFormat) as GraphDocument;
				if( graphDocument != null)
					copies = this._actController.PasteDocument(graphDocument);
			}
			return copies;
		}
		#endregion copyOverrides

		[SuppressMessage("Microsoft.Globalization", "CA1300:SpecifyMessageBoxOptions")]
		[SuppressMessage("Microsoft.Design", "CA1031:DoNotCatchGeneralExceptionTypes")]
		public override void EditPaste()
		{
			//wenn ein EditControl verwendet wird, muß das Paste des EditControls behandelt werden
			if(EditControl != null)
				return;
 
			if (this.CanInsertObjects ())
			{
				try
				{
					this.ActualController.CopyAction = CopyAction.PasteFromClipboard;

					// The paste transaction is opened first, then suspended, so the start and
					// finish that base.EditPaste issues are swallowed and its edits land in this
					// single "Edit Paste" transaction.
					this.StartTransaction();
					this.SuspendTransaction = true;
                    //Fix: kurzzeitig Transaction anhalten, damit Paste von GoView ausgeführt wird
                    //und eine Transaction starten wird (Transaction verhindern)
                    //der Überschriebene Undo-shot von GoView muss entfernt werden (siehe unten)
					base.EditPaste();
					// Suspension must be lifted before FinishTransaction, otherwise the finish
					// would be swallowed and the transaction left open.
					this.SuspendTransaction = false;
					this.ActualController.UpdateObjectNumbers();
					this.ActualController.SelectionCopied(null,null);

					this.FinishTransaction("Edit Paste");

					this.ActualController.CopyAction = CopyAction.None;
				}
				catch(EmergencyExitException ex)
				{
					// An emergency exit is handed to the SafeEditorController; with any other
					// controller it is rethrown. CopyAction and the suspend flag are not reset on
					// this path.
					SafeEditorController ctrl = this._actController as SafeEditorController;

					if(ctrl != null)
						ctrl.GeInfoPurchaser.EmergencyExit(ex.Message);
					else
						throw;
				}
				catch(Exception)
				{
					// On any other failure the copy state and suspension are reset before
					// aborting, since AbortTransaction finishes through FinishTransaction, which
					// does nothing while suspended.
					this.ActualController.CopyAction = CopyAction.None;
					this.SuspendTransaction = false;
					this.AbortTransaction();

					MessageBox.Show((IWin32Window)this,this.ActualController.ResourceService.GetString("Paste_Denied"),
						this._actController.GetProductName(),
						MessageBoxButtons.OK,
						MessageBoxIcon.Error);
						
				}
			}
		}  

        public override void SelectAll()
        {
            if (!ActualController.SelectAll())
            {
                base.SelectAll();
            }
        }

		public override void EditCut ()
		{
			//wenn ein EditControl verwendet wird, müssen die Einstellungen the EditControls beruecksichtigt werden
			if(EditControl != null)
				return;
 
			try
			{
				this.ActualController.CopyAction = CopyAction.CopyToClipboard;
				base.EditCut();

			}
			finally
			{
				// Reset in finally, so CopyAction is cleared even when the cut throws.
				this.ActualController.CopyAction = CopyAction.None;
			}
		}

		[SuppressMessage("Microsoft.Design", "CA1031:DoNotCatchGeneralExceptionTypes")]
		public override void EditCopy ()
		{
			//wenn ein EditControl verwendet wird, müssen die Einstellungen the EditControls beruecksichtigt werden
			if(EditControl != null)
				return;
 
			try
			{
				this.ActualController.CopyAction = CopyAction.CopyToClipboard;
				base.EditCopy();
				// Reset only on success; the general catch resets it too, but the emergency-exit
				// path leaves it set.
				this.ActualController.CopyAction = CopyAction.None;

			}
			catch(EmergencyExitException ex)
			{
				SafeEditorController ctrl = this._actController as SafeEditorController;

				if(ctrl != null)
					ctrl.GeInfoPurchaser.EmergencyExit(ex.Message);
				else
					throw;
			}
			catch(Exception)
			{
				// Right-to-left cultures get right-aligned RTL message text; 0 means no extra
				// options.
				System.Windows.Forms.MessageBoxOptions options
					= (System.Globalization.CultureInfo.CurrentUICulture.TextInfo.IsRightToLeft) ? System.Windows.Forms.MessageBoxOptions.RightAlign | System.Windows.Forms.MessageBoxOptions.RtlReading : 0;
				MessageBox.Show((IWin32Window)this,this.ActualController.ResourceService.GetString("ToBigForClipboard"),
					this.ActualController.GetProductName(),
					MessageBoxButtons.OK,
					MessageBoxIcon.Error,
					MessageBoxDefaultButton.Button1,
					options);
				this.ActualController.CopyAction = CopyAction.None;
			}
		}
		#region overrides of printing and drawing

		/// <summary>
		/// Lets the controller paint the background decoration; falls back to the default painting.
		/// </summary>
		/// <param name="g"></param>
		/// <param name="clipRect"></param>
		protected override void PaintBackgroundDecoration(System.Drawing.Graphics g, System.Drawing.RectangleF clipRect)
		{
			if(!this._actController.PaintBackgroundDecoration(g,clipRect))
				base.PaintBackgroundDecoration(g,clipRect);
		}

		protected override void PaintPaperColor(System.Drawing.Graphics g, System.Drawing.RectangleF clipRect)
		{
			if(!this._actController.PaintPaperColor(g,clipRect))
				base.PaintPaperColor(g,clipRect);
		}

		protected override void OnKeyDown(System.Windows.Forms.KeyEventArgs e)
		{
			// While the controller's mark is shown, letter and digit keys are not passed to the
			// base view. KeyValue is read as a char code, so keys whose code is not a letter or
			// digit still pass.
			if (this._actController.Mark != null 
				&& this._actController.Mark.Shown()
				&& Char.IsLetterOrDigit(System.Convert.ToChar(e.KeyValue)))
				return;

			base.OnKeyDown(e);
		}

		protected override void OnSizeChanged(EventArgs e)
		{
			base.OnSizeChanged(e);
			// Notified after the base resize, so the controller sees the new size.
			this._actController.CanvasChanged(true);
		}

		/// <summary>
		/// Start a transaction.
		/// An inconsistent transaction state leads to an emergency exit;
		/// while transactions are suspended nothing is started.
		/// </summary>
		/// <returns>this method always returns <c>true</c></returns>
		public override bool StartTransaction()
		{
			// Transaction flag and suspend flag must agree: active-but-not-suspended means a
			// nested start, inactive-but-suspended means a start that can never be finished.
			// Either case ends in an emergency exit when the controller is a SafeEditorController;
			// for any other controller nothing is started and true is still returned.
			if ((this._transActionActiv && !this.SuspendTransaction)
				||(!this._transActionActiv && this.SuspendTransaction))
			{
				SafeEditorController ctrl = this._actController as SafeEditorController;

				if(ctrl != null)
				{
					ctrl.EmergencyExit(ctrl.ResourceService.GetString("InternalError"));
				}
			}
			else if(!this.SuspendTransaction)
			{
				// The event is invoked without a null check, so at least one TransActionStarted
				// handler must be attached before the first transaction starts, or this throws.
				this.TransActionStarted(this, EventArgs.Empty);
				this._transActionActiv = true;
				base.StartTransaction();
				// A new transaction always begins un-killed, so a kill flag left from an earlier
				// aborted run cannot undo this one.
				this._killTransaction=false;
			}
			return true;
		}

		/// <summary>
		/// Finish a transaction.
		/// If the transaction was marked as killed, its changes are undone
		/// and removed from the undo list.
		/// </summary>
		/// <returns>whether the transaction was finished successfully</returns>
		public override bool FinishTransaction(string tname)
		{
			bool sucessful = false;
			//es ist sehr surpißantlomäßig, daß die Transactions aus dem Pivot
			//mehrmals ankommen. Z.Z. besteht die Notwendigkeit, wenn die einzige GI
			//außerhalb eines Tree in einem Palett-Element liegt, den PalettObjektPointer
			//zwei mal zu löschen

			//in diesem Fall muß die Transaction aber auch nicht Rueckgaenig gemacht werden
			if (!this._transActionActiv && !this._killTransaction)
			{
				SafeEditorController ctrl = this._actController as SafeEditorController;

				if(ctrl != null)
				{
					ctrl.EmergencyExit(ctrl.ResourceService.GetString("InternalError"));
				}
			}
			else if(!this.SuspendTransaction)
			{
				sucessful = base.FinishTransaction(tname);
				// Cleared even when the base finish fails, so a failed finish never leaves the
				// view stuck in an active state.
				this._transActionActiv = false;

				if(sucessful)
				{
					// A killed transaction is committed first and then undone, and its undo entry
					// is dropped so the aborted change cannot be redone.
					if(this._killTransaction)
					{
						//Rückgängig machen
						this.MyDocument.Undo();
						if(this.MyDocument.UndoManager.AllEdits.Count>0)
							this.MyDocument.UndoManager.AllEdits.RemoveAt(this.MyDocument.UndoManager.AllEdits.Count-1);

						if(this._actController != null)
							this._actController.TransactionFinished();

						// TransActionAborted and TransActionFinished are invoked without a null
						// check; handlers must be attached or these lines throw.
						this.TransActionAborted(this, EventArgs.Empty);
					}
					else
					{
						if(this._actController != null)
							this._actController.TransactionFinished();

						//started Event
						this.TransActionFinished(this, EventArgs.Empty);
					}
					
					// The overview is only repainted when its form is showing; a hidden overview
					// is skipped.
					if(this._overView != null && this.OverviewIsVisible())
						this._overView.Invalidate();
				}

				// Reset on every non-suspended finish, successful or not, so the next transaction
				// starts clean.
				this._killTransaction = false;
			}

			return sucessful;
		}

		/// <summary>
		/// Abort a transaction.
		/// Marks the transaction as killed and finishes it, which undoes its changes.
		/// </summary>
		/// <returns>the result of <see cref="FinishTransaction"/></returns>
		public override bool AbortTransaction()
		{
			// Order matters: both flags are set before FinishTransaction, which then takes the
			// killed path and undoes the changes instead of raising an internal error.
			this._transActionActiv = false;
			this._killTransaction = true;
			return FinishTransaction("AbortTransaction");
		}

		/// <summary>
		/// Marks the running transaction as killed without finishing it; the next FinishTransaction
		/// undoes and drops it.
		/// </summary>
		internal void SetTransactionAborted()
		{
			this._transActionActiv = false;
			this._killTransaction = true;
		}

#region DragDrop
		/// <summary>
		/// Called when something is dragged into the view.
		///
		/// Drags that do not come from this view are passed to the controller.
		/// </summary>
		protected override void OnDragEnter(DragEventArgs drgevent)
		{
			// Only drags from outside this view reach the controller here, with a null sender; the
			// base enter handling is not called.
			if (!this.IsInternalDragDrop(drgevent))
				_actController.DragEnter(null, drgevent);
		}
#endregion DragDrop

		/// <summary>
		/// Deletes the objects of the selection through the controller.
		///
		/// A transaction is started unless one is already running.
		/// </summary>
		/// <param name="sel">The collection of objects to be deleted.
		/// For calls from commands such as the Delete key or the Edit | Delete menu item it is <c>null</c>.</param>
		public override void DeleteSelection(GoSelection sel)
		{
			if (sel == null)
				sel = this.Selection;

			// The permission check applies only to the view's own selection; an explicitly passed
			// collection is deleted without it.
			if (sel == this.Selection && !CanDeleteObjects())
				return;

			if (sel.IsEmpty)
				return;

			String tname = "";
			// When a transaction is already running, the delete joins it and neither starts nor
			// finishes one of its own.
			bool emulated = this.TransActionActiv;//variable zur Emulation der Transaction
			try
			{
				if (!emulated)
					StartTransaction();
				_actController.DeleteSelection(sel);
				
				// The name is set only after the controller delete succeeds; if it throws, the
				// transaction is still finished in the finally block, with an empty name.
				tname = "Delete Selection";

				RaiseSelectionDeleted();
			}
			finally
			{
				if (!emulated)
					FinishTransaction(tname);
			}
		}
		/// <summary>
		/// Find the <see cref="GoObject"/> of the document's default layer that includes the given point,
		/// by calling <see cref="GoLayer.PickObject"/> on that <see cref="GoLayer"/>.
		/// </summary>
		/// <param name="doc">true if the returned <c>GoObject</c> must belong to some <see cref="GoDocument"/></param>
		/// <param name="view">true if the returned <c>GoObject</c> must belong to some <see cref="GoView"/></param>
		/// <param name="p">a point in document coordinates</param>
		/// <param name="selectableOnly">only return an object that passes various tests as to whether it can be selected;
		/// passing true for this argument is useful for finding a <see cref="GoObject"/> you can select, passing false may be useful
		/// for initiating a context menu</param>
		/// <returns>a <see cref="GoObject"/> containing the specified point,
		/// or <c>null</c> if no object was found</returns>
		public override GoObject PickObject(bool doc, bool view, PointF p, bool selectableOnly)
		{
			// we do not create new elements on the clients screens
			if(selectableOnly && !CanSelectObjects())
				return null;
			
			// Assumes the document is a GraphDocument; otherwise MyDocument is null and this
			// throws.
			GoLayer l = this.MyDocument.DefaultLayer;
			GoObject o = l.PickObject(p,selectableOnly);

			if(o != null)
				return o;

			return null;

		}

		public override System.Drawing.PointF FindNearestGridPoint(System.Drawing.PointF p)
		{
			return _actController.FindNearestGridPoint(p);
		}
		protected override void PrintView (System.Drawing.Graphics g, System.Drawing.RectangleF clipRect)
		{
			if(!this._actController.PrintView(g,clipRect))
				base.PrintView(g,clipRect);
		}

		protected override void DrawGridLines(System.Drawing.Graphics g, System.Drawing.RectangleF clipRect)
		{
			this._actController.DrawGridLines(g,clipRect);
		}

		protected override void DrawGridCrosses(Graphics g, SizeF cross, RectangleF clipRect)
		{
			this._actController.DrawGridCrosses(g,cross,clipRect);
		}

		#endregion overrides of printing and drawin

		/// <summary>
		/// ArgumentExceptions raised while painting are swallowed, so that frame is skipped instead
		/// of failing.
		/// </summary>
		protected override void OnPaint(System.Windows.Forms.PaintEventArgs e)
		{
			//beim Neuladen einer Datei tritt manchmal der Fehler auf,
			//daß der Draw-Ebereich nicht gefunden wird; 
			//Wahrscheinlich durch timing bei Aktivierung eines GeTandard-Plugins
			try
			{
				base.OnPaint (e);
			}
			catch(ArgumentException) 
			{
			}
		}

		/// <summary>
		/// Called when either scrollbar is scrolled.
		///
		/// Raises the <see cref="GoView.ViewScrolled"/> event.
		/// </summary>
		public override void HandleScroll (object sender, System.Windows.Forms.ScrollEventArgs e)
		{

			base.HandleScroll (sender, e);
			// The controller is notified once, when scrolling ends, not on every scroll step.
			if (e!= null && e.Type == ScrollEventType.EndScroll)
				this._actController.CanvasChanged(false);

		}

		/// <summary>
		/// Lets the controller handle the mouse wheel and notifies it of the canvas change.
		/// </summary>
		/// <param name="evt">describes the mouse-wheel movement</param>
		public override void DoWheel (GoInputEventArgs evt)
		{
			this._actController.DoWheel(evt);
			this._actController.CanvasChanged(true);
		}
		/// <summary>
		/// The document scale; a change is reported to the controller.
		/// </summary>
		public override float DocScale
		{
			get{return base.DocScale;}
			set
			{
				float old = base.DocScale;

				base.DocScale = value;
				// The controller is notified only when the scale really changed; base.DocScale may
				// clamp the value (see LimitDocScale), so the stored value is compared, not the
				// requested one.
				if(old != base.DocScale)
				{
					this._actController.CanvasChanged(false);
				}
			}
		}
		/// <summary>
		/// A background context click shows this view's own context menu.
		/// </summary>
		/// <param name="evt"></param>
		protected override void OnBackgroundContextClicked(GoInputEventArgs evt)
		{
			this.FillContextMenu();
			this._contextMenu.Show(this, evt.ViewPoint);
		}

		#endregion
		#region nDraw-Events

		/// <summary>
		/// frame-text geändert
		/// </summary>
		public event System.EventHandler StatusTextChanged;

		/// <summary>
		/// Position geändert
		/// </summary>
		public event System.EventHandler PanelTextChanged;
		#endregion

		#endregion

		#region events

		/// <summary>
		/// init events
		/// </summary>
		internal void InitGraphViewEvents()
		{
			// register mouse-events
			
			this.DragEnter +=new DragEventHandler(this.GraphView_DragEnter);
			this.DragLeave +=new EventHandler(this.GraphView_DragLeave);
			this.DragOver +=new DragEventHandler(this.GraphView_DragOver);
			this.DragDrop +=new DragEventHandler(this.GraphView_DragDrop);
			this.ObjectContextClicked +=new GoObjectEventHandler(this.GraphView_ObjectContextClicked);
			this.ObjectGotSelection +=new GoSelectionEventHandler(this.GraphView_ObjectGotSelection);
			this.ObjectLostSelection +=new GoSelectionEventHandler(this.GraphView_ObjectLostSelection);
			this.SelectionMoved +=new EventHandler(this.GraphView_SelectionMoved);
			this.SelectionCopied +=new EventHandler(this.GraphView_SelectionCopied);
			this.SelectionDeleted +=new EventHandler(this.GraphView_SelectionDeleted);
			this.MouseDown +=new MouseEventHandler(this.GraphView_MouseDown);
			this.MouseUp +=new MouseEventHandler(this.GraphView_MouseUp);
			this.MouseMove +=new MouseEventHandler(this.GraphView_MouseMove);
			this.MouseLeave +=new EventHandler(this.GraphView_MouseLeave);
			this.KeyPress +=new KeyPressEventHandler(this.GraphView_KeyPress);
			AutoScrollExecuted +=  new EventHandler(this.GraphView_AutoScrollExecuted);
		}

		/// <summary>
		/// init events
		/// </summary>
		internal virtual void CleanUp()
		{
			// Disposing the form raises its Disposed handler, which also nulls the field.
			if(this._overViewForm != null)
			{
				this._overViewForm.Dispose();
				this._overViewForm = null;
			}
			// Detaches exactly the handlers attached in InitGraphViewEvents; keep both lists in
			// step.
			this.DragEnter -= new DragEventHandler(this.GraphView_DragEnter);
			this.DragLeave -= new EventHandler(this.GraphView_DragLeave);
			this.DragOver -= new DragEventHandler(this.GraphView_DragOver);
			this.DragDrop -= new DragEventHandler(this.GraphView_DragDrop);
			this.ObjectContextClicked -= new GoObjectEventHandler(this.GraphView_ObjectContextClicked);
			this.ObjectGotSelection -= new GoSelectionEventHandler(this.GraphView_ObjectGotSelection);
			this.ObjectLostSelection -= new GoSelectionEventHandler(this.GraphView_ObjectLostSelection);
			this.SelectionMoved -= new EventHandler(this.GraphView_SelectionMoved);
			this.SelectionCopied -= new EventHandler(this.GraphView_SelectionCopied);
			this.SelectionDeleted -= new EventHandler(this.GraphView_SelectionDeleted);
			this.MouseDown -= new MouseEventHandler(this.GraphView_MouseDown);
			this.MouseUp -= new MouseEventHandler(this.GraphView_MouseUp);
			this.MouseMove -= new MouseEventHandler(this.GraphView_MouseMove);
			this.MouseLeave -= new EventHandler(this.GraphView_MouseLeave);
			this.KeyPress -= new KeyPressEventHandler(this.GraphView_KeyPress);
			AutoScrollExecuted -=  new EventHandler(this.GraphView_AutoScrollExecuted);
		}
		/// <summary>
		/// Dragging into the page.
		/// This is called when something new is dragged
		/// into the page.
		/// 
		/// This happens at all pointertip movements over the page.
		/// This function ends with setting the passed eventargs dragevent.effect
		/// parameter to how the outcome of the drag will be treated.
		/// </summary>
		/// <param name="sender">The sender argument.</param>
		/// <param name="e">The dragevent argument that keeps all data relevant to the event to be transmitted.</param>
		private void GraphView_DragEnter(object sender, System.Windows.Forms.DragEventArgs e)
		{
			this._actController.DragEnter(sender, e);
		}

		/// <summary>
		/// Dragging leaves the page.
		/// This is called when something is dragged out from
		/// the page.
		/// 
		/// This ends the copyAction DrangDrop.
		/// </summary>
		/// <param name="sender">The sender argument.</param>
		/// <param name="e">The dragevent argument that keeps all data relevant to the event to be transmitted.</param>
		private void GraphView_DragLeave(object sender, System.EventArgs e)
		{
			this._actController.DragLeave(sender, e);
		}

		/// <summary>
		/// Dragging over the page.
		/// This is called whenever something new that has been
		/// dragged into the page is dragged around.
		/// 
		/// Once this is called, the new object will be shown of
		/// the position where the dragging took place.
		/// </summary>
		/// <param name="sender">The sender argument.</param>
		/// <param name="e">The dragevent argument that keeps all data relevant to the event to be transmitted.</param>
		private void GraphView_DragOver(object sender, System.Windows.Forms.DragEventArgs e)
		{
			this._actController.DragOver(sender, e);
		}

		/// <summary>
		/// Dragging stops operation.
		/// This is called whenever a new loop is being droped
		/// into the document.
		/// 
		/// This will always cause the controller to stop trying to
		/// insert a new object at the position.
		/// The function triggers the insertion of the new object.
		/// </summary>
		/// <param name="sender">The sender argument.</param>
		/// <param name="e">The dragevent argument that keeps all data relevant to the event to be transmitted.</param>
		private void GraphView_DragDrop(object sender, System.Windows.Forms.DragEventArgs e)
		{
			this._actController.DragDrop(sender, e);
		}

		private void GraphView_ObjectContextClicked(object sender, GoObjectEventArgs e)
		{
			this._actController.ObjectContextClicked(sender, e);
		}

		private void GraphView_ObjectGotSelection(object sender, GoSelectionEventArgs e)
		{
			this._actController.ObjectGotSelection(sender, e);
		}

		private void GraphView_ObjectLostSelection(object sender, GoSelectionEventArgs e)
		{
			this._actController.ObjectLostSelection(sender, e);
		}
	
		private void GraphView_SelectionMoved(object sender, EventArgs e)
		{
			this._actController.SelectionMoved(sender, e);
		}
		private void GraphView_SelectionCopied(object sender, EventArgs e)
		{
			this._actController.SelectionCopied(sender, e);
		}
		private void GraphView_SelectionDeleted(object sender, EventArgs e)
		{
			this._actController.SelectionDeleted(sender, e);
		}

		private void GraphView_MouseDown(object sender, MouseEventArgs e)
		{
			this._actController.MouseDown(sender, e);
		}

		private void GraphView_MouseUp(object sender, MouseEventArgs e)
		{
			this._actController.MouseUp(sender, e);
		}

		private void GraphView_MouseMove(object sender, MouseEventArgs e)
		{
			this._actController.MouseMove(sender, e);
		}

		private void GraphView_MouseLeave(object sender, System.EventArgs e)
		{
			this._actController.MouseLeave(sender, e);
		}
		private void GraphView_KeyPress(object sender, KeyPressEventArgs e)
		{
			this._actController.KeyPress(sender, e);
		}

		private void GraphView_AutoScrollExecuted(object sender, EventArgs e)
		{
		}
		
		private void ToolTip_Popup(object sender, PopupEventArgs e)
		{
		}

		private void ToolTip_Draw(object sender, DrawToolTipEventArgs e)
		{
		}

		public override PointF ComputeAutoScrollDocPosition(Point viewPnt)
		{
			// The computed position is stored for NewDocPositionAfterAutoScroll, and
			// AutoScrollExecuted is raised only when it differs from the current position.
			_newDocPositionAfterAutoScroll = base.ComputeAutoScrollDocPosition (viewPnt);
			if(_newDocPositionAfterAutoScroll != this.DocPosition)
			{
				if(this.AutoScrollExecuted != null)
					AutoScrollExecuted(this, new EventArgs());
			}
	
			return _newDocPositionAfterAutoScroll;
		}

		#endregion

#region component designer generated code
		
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components = null;
		
		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing && components != null )
			{
				components.Dispose();
			}
			base.Dispose( disposing );
		}
		#region Component Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			//
			// GraphView
			//
			this.components = new System.ComponentModel.Container();

		}
		#endregion
#endregion
	} // class GraphView
}// namespace
