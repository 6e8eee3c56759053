using System;
using System.Collections.Generic;
using System.Text;
using System.Windows.Forms;
using System.Drawing;
using System.Security;
using Northwoods.Go;
using System.Diagnostics.CodeAnalysis;
using Syritia.ST.Graphic.GraphicSafeEditor;

namespace Syritia.ST.Graphic.GraphicEditorBase
{
    /// <summary>
    /// This class represents a text object in the graphic editors
    /// </summary>
    [Serializable]
    public class ObjectText : GoText
    {
        /// <summary>
        /// The text editor for an ObjectText object
        /// </summary>
        [NonSerialized]
        private GoControl myEditor;

        /// <summary>
        /// The text before the editing start
        /// </summary>
        private String backupText;

        /// <summary>
        /// true if the background should be cleared before painting
        /// </summary>
        private bool clearBackgroundBeforePainting = false;

        /// <summary>
        /// The type of this text
        /// </summary>
        private ObjectTextType textType;

        /// <summary>
        /// This member is set to true as long as lock is active.
        /// That prevents a recursion because the textchanged event would occur again.
        /// </summary>
        private bool lockTextChangedFlag;

        /// <summary>
        /// true if the size of the editor must not follow the text
        /// </summary>
        private bool fixedEditorSize = true;

        /// <summary>
        /// Initialies a new instance of the ObjectText class
        /// </summary>
        public ObjectText()
        {
        }

        ///<summary>
        /// An event that client forms can use to be notified when the editing
        /// is finished (the user has pressed Escape or Return)
        /// </summary>
        public event EventHandler EditFinished;

        /// <summary>
        /// An event that client forms can use to be notified when the editing
        /// is aborted (the user has pressed Escape or Return)
        /// </summary>
        public event EventHandler EditAborted;

        /// <summary>
        /// An event that client forms can use to be notified when the editing
        /// of a text begins. This event is raised only if the current object accept the
        /// editing process.
        /// </summary>
        public event EventHandler EditBegin;

        /// <summary>
        /// Handles all keypressings for the editor control
        /// </summary>
        /// <param name="sender">The sender of this event</param>
        /// <param name="e">The key event args</param>
        private void ctrl_KeyDown(object sender, KeyEventArgs e)
        {
            TextBox tc = sender as TextBox;

            if (e.KeyCode == Keys.Escape)
            {
                if (tc != null && this.myEditor != null)
                {
                    // Escape restores the text held before editing and then ends the edit through
                    // the normal path.
                    tc.Text = backupText;
                    this.DoEndEdit(this.myEditor.View);
                }
            }
            else if (e.Alt && (e.KeyCode == Keys.Return || e.KeyCode == Keys.Return))
            {
                if (tc != null && this.myEditor != null)
                {
                    this.Text = tc.Text;
                    this.DoEndEdit(this.myEditor.View);
                }
            }
            else if (e.KeyCode == Keys.Tab)
            {
              // Tab is swallowed so it does not leave the editor or insert a tab.
              e.SuppressKeyPress = true;
            }
        }

        /// <summary>
        /// Handles the SizeChanged event of the editor control. If the text is to large for the
        /// given size of the editor, this method will cut off the last line and sets the 
        /// size of the editor new.
        /// </summary>
        /// <param name="sender">The sender of this event</param>
        /// <param name="e">The event args</param>
        private void ctrl_SizeChanged(object sender, EventArgs e)
        {
            // While SizeChanged is trimming text itself, nested size and text events are ignored.
            if (lockTextChangedFlag)
              return;

            TextBox tbc = sender as TextBox;

            if (tbc != null && !this.fixedEditorSize)
            {
                Comment comment = this.Parent as Comment;

                if (comment != null)
                {
                    GraphDocument gdoc = this.Document as GraphDocument;
                    SafeEditorController sec = gdoc.Controller as SafeEditorController;
                    RectangleF textDocBounds = this.GetTextDocBounds(tbc);
                    lockTextChangedFlag = true;

                    // If the new size does not fit where comments may be placed, the last
                    // keystroke is undone first and the undo buffer cleared so it cannot be
                    // restored.
                    if (!sec.ActualSafeNetworkManager.IsDropAllowed(textDocBounds))
                    {
                      tbc.Undo();
                      tbc.ClearUndo();
                      this.ResizeTextBoxEditorControl(tbc);
                      textDocBounds = this.GetTextDocBounds(tbc);
                    }

                    // Then whole trailing lines are removed until the comment fits; the flag
                    // blocks the events this triggers.
                    while (!sec.ActualSafeNetworkManager.IsDropAllowed(textDocBounds))
                    {
                      tbc.Text = EditorUtils.RemoveLastLine(tbc.Text);
                      this.ResizeTextBoxEditorControl(tbc);
                      textDocBounds = this.GetTextDocBounds(tbc);
                    }

                    lockTextChangedFlag = false;
                }
            }
        }


        /// <summary>
        /// Handles the events of the editor control being lost
        /// </summary>
        /// <param name="sender">The sender of the event</param>
        /// <param name="e">The event args</param>
        private void ctrl_LostFocus(object sender, EventArgs e)
        {
            if (this.myEditor != null)
            {
                TextBox tb = sender as TextBox;

                if (tb != null)
                {
                    this.Text = tb.Text;
                }
                this.DoEndEdit(this.myEditor.View);
            }
        }

        /// <summary>
        /// Gets the bounding rectnalge for the text in document coordinates
        /// </summary>
        /// <param name="tbc">The textbox to get the measurements for</param>
        /// <returns>The bounds in document coordinates</returns>
        private RectangleF GetTextDocBounds(TextBox tbc)
        {
            GraphDocument gdoc = this.Document as GraphDocument;
            Graphics g = tbc.CreateGraphics();

            int linesFilled, charsFitted;
            StringFormat fmt = new StringFormat(StringFormatFlags.MeasureTrailingSpaces);

            // The very large layout box keeps MeasureString from wrapping, so the measured size is
            // the unwrapped text size.
            SizeF textViewSize = g.MeasureString(tbc.Text, tbc.Font, new SizeF(1000000, 1000000), fmt, out charsFitted, out linesFilled);
            SizeF textDocSize = gdoc.Controller.MyView.ConvertViewToDoc(new Size((int)textViewSize.Width, (int)textViewSize.Height));
            
            return new RectangleF(this.Position, textDocSize);
        }

        /// <summary>
        /// Handles the TextChanged event of the editor control
        /// </summary>
        /// <param name="sender">The sender of the event</param>
        /// <param name="e">The event args</param>
        private void ctrl_TextChanged(object sender, EventArgs e)
        {
            if (lockTextChangedFlag)
                return;

            TextBox tbc = sender as TextBox;

            if (tbc != null && !this.fixedEditorSize)
            {
                Comment comment = this.Parent as Comment;

                if (comment != null)
                {
                    GraphDocument gdoc = this.Document as GraphDocument;

                    Graphics g = tbc.CreateGraphics();
                    int linesFilled, charsFitted;

                    StringFormat fmt = new StringFormat( StringFormatFlags.MeasureTrailingSpaces );
                    SizeF textViewSize = g.MeasureString(tbc.Text, tbc.Font, new SizeF(1000000, 1000000), fmt, out charsFitted, out linesFilled);
                    SizeF textDocSize = gdoc.Controller.MyView.ConvertViewToDoc(new Size((int)textViewSize.Width, (int)textViewSize.Height));
                    SizeF maxDocSize = comment.SafeController.MaxDocumentSize;

                    // The text must stay 100 document units smaller than the maximum document size
                    // in each direction; if it grows past that, the last edit is undone again
                    // and the user is told.
                    if (textDocSize.Width > maxDocSize.Width - 100
                        || textDocSize.Height > maxDocSize.Height - 100)
                    {
                        lockTextChangedFlag = true;
                        tbc.Undo();
                        tbc.ClearUndo();
                        lockTextChangedFlag = false;
                        var messageBoxOptions = System.Globalization.CultureInfo.CurrentUICulture.TextInfo.IsRightToLeft ? System.Windows.Forms.MessageBoxOptions.RtlReading | System.Windows.Forms.MessageBoxOptions.RightAlign : 0;
                        MessageBox.Show(this.View, comment.SafeController.ResourceService.GetString("Comment_Oversized"), comment.SafeController.GetProductName(), MessageBoxButtons.OK, MessageBoxIcon.Error, MessageBoxDefaultButton.Button1, messageBoxOptions);

                        return;
                    }

                    // A trailing newline opens a line MeasureString does not count, so one is
                    // added to keep the caret line visible.
                    if (tbc.Text.EndsWith("\n", StringComparison.Ordinal))
                    {
                        linesFilled++;
                    }

                    this.ResizeTextBoxEditorControl(textViewSize, textDocSize, linesFilled);
                }
            }
        } 
      
        /// <summary>
        /// Handles the KeyUp Event of the TextBox
        /// </summary>
        /// <param name="sender">The sender of the event</param>
        /// <param name="e">The event args</param>
        private void ctrl_KeyUp(object sender, KeyEventArgs e)
        {
            if (lockTextChangedFlag)
              return;

            TextBox tc = sender as TextBox;

            if (tc != null)
            {
                // The textbox undo buffer is cleared after every key so its own undo never goes
                // back past the editor's checks.
                tc.ClearUndo();
            }
        }

        /// <summary>
        /// Get or set the objects type
        /// </summary>
        internal ObjectTextType TextType
        {
            get { return textType; }
            set { textType = value; }
        }

        /// <summary>
        /// Flag to enable/disable editor size scaling
        /// </summary>
        [SuppressMessage("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode", 
          Justification = "May be accessed via Reflection")]
        internal bool FixedEditorSize
        {
          get
          {
            return this.fixedEditorSize;
          }
          set
          {
            this.fixedEditorSize = value;
          }
        }

        /// <summary>
        /// Provides access to this objects editor
        /// </summary>
        internal GoControl MyEditor
        {
            get
            {
                return myEditor;
            }
            set
            {
                myEditor = value as GoControl;
            }
        }

        /// <summary>
        /// Gets or set the string which contains the backup text
        /// </summary>
        [SuppressMessage("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode",
          Justification="May be accessed via Reflection")]
        internal string BackupText
        {
            get { return this.backupText; }
            set { this.backupText = value; }
        }

        /// <summary>
        /// Gets or sets the flag which controls, wether background AND SELECTION should be cleared before painting
        /// </summary>
        [SuppressMessage("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode", 
          Justification="May be accessed via Reflection")]
        internal bool ClearBackgroundBeforePainting
        {
            get { return this.clearBackgroundBeforePainting; }
            set { this.clearBackgroundBeforePainting = value; }
        }
        #region GoText overriden methods

        /// <summary>
        /// This method overrides the standard behavior when the background should be cleared before painting.
        /// </summary>
        /// <param name="g">The graphic object caller paints on.</param>
        /// <param name="view">The current Displayed view</param>
        public override void Paint(Graphics g, GoView view)
        {
            if (this.clearBackgroundBeforePainting)
            {
                RectangleF rect = this.Bounds;
                // The bounds are filled white so that text drawn over earlier content stays
                // readable.
                Brush b = new SolidBrush(Color.White);
                GoShape.DrawRectangle(g, view, null, b, rect.X, rect.Y, rect.Width, rect.Height);
                b.Dispose();
            }

            base.Paint(g, view);
        }

        /// <summary>
        /// This property returns the editor control for the comment.
        /// </summary>
        public override GoControl Editor
        {
            get
            {
                return this.myEditor;
            }
        }

        /// <summary>
        /// This method in invoked, when the comment should be configured for the editing.
        /// This method also does stuff to start a transaction , if necessary and register 
        /// the events for the editor
        /// </summary>
        /// <param name="view">The graph view of the changing object</param>
        public override void DoBeginEdit(GoView view)
        {
            bool enableEdit = false;

            // Does nothing when an edit is already open on this text.
            if ((view == null) || (this.myEditor != null))
            {
                return;
            }

            GraphicNodeBase gNode = this.Parent as GraphicNodeBase;

            if (gNode != null)
            {
                // Only text whose parent is a graphic node can be edited, and only when that node
                // reports itself changeable.
                enableEdit = gNode.Changeable;
            }

            if (enableEdit)
            {

                this.DoEditBegin();

                try
                {
                    this.backupText = this.Text;

                    GraphView graphView = view as GraphView;

                    if (graphView == null)
                    {
                        // A transaction is only started when none is active, so the edit joins an
                        // enclosing one instead of nesting.
                        view.StartTransaction();
                    }
                    else if (! graphView.TransActionActiv )
                    {
                        view.StartTransaction();
                    }

                    this.RemoveSelectionHandles(view.Selection);
                    this.myEditor = this.CreateEditor(view);
                    
                    if (!this.fixedEditorSize)
                    {
                        this.myEditor.Bounds = this.CalculateEditorBounds();
                    }
                    this.myEditor.EditedObject = this;
                    view.EditControl = this.myEditor;
                    Control tb = myEditor.GetControl(view);

                    // The handlers are attached on each begin; the editor reference is dropped at
                    // end so a new control is created next time.
                    if (tb != null)
                    {
                        tb.Focus();
                        tb.TextChanged += new EventHandler(this.ctrl_TextChanged);
                        tb.KeyDown += new KeyEventHandler(this.ctrl_KeyDown);
                        tb.KeyUp += new KeyEventHandler(this.ctrl_KeyUp);
                        tb.SizeChanged += new EventHandler(this.ctrl_SizeChanged);
                        tb.LostFocus += new EventHandler(this.ctrl_LostFocus);
                    }
                }
                catch (SecurityException se)
                {
                    System.Diagnostics.Trace.WriteLine("GoText DoBeginEdit: " + se.ToString());
                    view.EditControl = null;
                    this.myEditor = null;
                    // The security failure rolls back the transaction started above and reports an
                    // abort.
                    view.AbortTransaction();
                    this.DoEditAborted();
                }

            }
        }

        /// <summary>
        /// This method is called when editing of a text object is finished. This method sets the new text or aborts
        /// editing, if there wasn't a new text inserted.
        /// </summary>
        /// <param name="view">The graph view of the editing object.</param>
        public override void DoEndEdit(GoView view)
        {
            if (this.myEditor != null)
            {
                // The editor is detached before the text is handled so a LostFocus arriving during
                // end-edit finds myEditor null and does nothing.
                this.myEditor.EditedObject = null;

                if (view != null)
                {
                    view.EditControl = null;
                }

                this.myEditor = null;

                if (view != null)
                {
                    Comment comment = this.Parent as Comment;

                    if (comment != null)
                    {
                        this.DoEndEditComment(view, comment);
                    }
                    else
                    {
                        // An unchanged text is treated as a cancel: the transaction is rolled back
                        // and no edit is reported.
                        if (this.backupText == this.Text)
                        {
                            view.AbortTransaction();
                            this.DoEditAborted();
                        }
                        else
                        {
                            view.RaiseObjectEdited(this);
                            view.FinishTransaction("Text Edit");
                            if (this.EditFinished != null)
                            {
                                this.EditFinished(this, EventArgs.Empty);
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// This Method changes the view of the comment in greek.
        /// This method always returns false, because the tet of a comment must never be drawn in
        /// greek.
        /// </summary>
        /// <param name="g">The graphic object.</param>
        /// <param name="view">The graph view of the displaying object.</param>
        /// <returns>false</returns>
        public override bool PaintGreek(Graphics g, GoView view)
        {
            // Returning false keeps the text drawn normally at every zoom level.
            return false;
        }

        /// <summary>
        /// Resize the texboxcontrol
        /// </summary>
        /// <param name="tbc">The textbox control</param>
        private void ResizeTextBoxEditorControl( TextBox tbc)
        {
          GraphDocument gdoc = this.Document as GraphDocument;
          Graphics g = tbc.CreateGraphics();

          int linesFilled, charsFitted;

          StringFormat fmt = new StringFormat(StringFormatFlags.MeasureTrailingSpaces);
          SizeF textViewSize = g.MeasureString(tbc.Text, tbc.Font, new SizeF(1000000, 1000000), fmt, out charsFitted, out linesFilled);
          SizeF textDocSize = gdoc.Controller.MyView.ConvertViewToDoc(new Size((int)textViewSize.Width, (int)textViewSize.Height));
          
          this.ResizeTextBoxEditorControl(textViewSize, textDocSize, linesFilled);
        }

        /// <summary>
        /// Resize the texboxcontrol
        /// </summary>
        /// <param name="textViewSize">The size of the text in view coordinates</param>
        /// <param name="textDocSize">The size of the text in document coordinates</param>
        /// <param name="linesFilled">The number of text lines</param>
        private void ResizeTextBoxEditorControl(SizeF textViewSize, SizeF textDocSize, int linesFilled)
        {
          // Empty text measures as zero, so the editor falls back to its minimum size.
          if (textViewSize.Width == 0 || textViewSize.Height == 0)
          {
            this.myEditor.Bounds = this.CalculateMinEditorBounds();
            return;
          }

          // Height is recounted from lines so trailing empty lines are included, for example 3
          // lines at a font height of 16 give 48 + 4 + 4 = 56.
          textDocSize.Height = linesFilled * this.Font.Height;
          textDocSize.Height += 4 + this.Font.Height * 0.25f;
          textDocSize.Width += 4;
                

          RectangleF temp = this.CalculateMinEditorBounds();
          // The editor never gets smaller than the minimum bounds computed for two spaces.
          textDocSize.Width = textDocSize.Width < temp.Width ? temp.Width : textDocSize.Width;
          textDocSize.Height = textDocSize.Height < temp.Height ? temp.Height : textDocSize.Height;

          this.myEditor.Bounds = new RectangleF(this.myEditor.Location, new SizeF(textDocSize.Width, textDocSize.Height));
        }

        /// <summary>
        /// Commits or rolls back a comment edit; every branch closes all open transaction levels so
        /// nesting cannot leave one open.
        /// </summary>
        private void DoEndEditComment(GoView view, Comment comment)
        {
            long objNumber = comment.CommentData.ObjNumber;
            long parentObjNumber = comment.IBase.Parent;
            GraphicNode parent = comment.SafeController.GetGraphicNode(parentObjNumber);
            
            if (parent != null)
            {
                if (!String.IsNullOrEmpty(this.Text))
                {
                    // A comment not yet in the data is a new one: it is registered, linked to its
                    // parent both ways and recorded so undo can remove it.
                    if (comment.SafeController.MyGraphView.Data.IsFootloose(objNumber))
                    {
                        comment.SafeController.MyGraphView.MyGraphicData.AddFootlooseGraphicObject(comment.CommentData);
                        comment.IBase.Parent = parentObjNumber;
                        parent.IBase.ChildList.Add(comment.ObjectNumber);
                        parent.Changed(Comment.ChangedAddComment, 0, comment.ObjectNumber, NullRect, 0, comment.ObjectNumber, NullRect);
                        while (view.Document.UndoManager.TransactionLevel > 0)
                        {
                            view.FinishTransaction("Create comment");
                        }
                    }
                    else if (this.backupText == this.Text)
                    {
                        while (view.Document.UndoManager.TransactionLevel > 0)
                        {
                            view.AbortTransaction();
                        }

                        this.DoEditAborted();
                    }
                    else
                    {
                        view.RaiseObjectEdited(this);
                        
                        while (view.Document.UndoManager.TransactionLevel > 0)
                        {
                            view.FinishTransaction("Text Edit");
                        }
                        
                        this.DoEditFinished();
                    }
                }
                else
                {
                    // An emptied comment is unlinked from its parent and removed. If it was empty
                    // before, it was never created, so everything is rolled back; otherwise the
                    // removal is committed.
                    comment.IBase.Parent = 0;
                    parent.IBase.ChildList.Remove(objNumber);
                    comment.Remove();
                    if (String.IsNullOrEmpty(this.backupText))
                    {
                        while (view.Document.UndoManager.TransactionLevel > 0)
                        {
                            view.AbortTransaction();
                        }
                    }
                    else
                    {
                        while (comment.SafeController.MyGraphView.Document.UndoManager.TransactionLevel > 0)
                        {
                            view.FinishTransaction("Remove comment");
                        }
                    }
                }
            }
            else
            {
                if (!String.IsNullOrEmpty(this.Text))
                {
                    if (comment.SafeController.MyGraphView.MyGraphicData.IsFootloose(objNumber))
                    {
                        comment.SafeController.MyView.Data.AddFootlooseGraphicObject(comment.CommentData);

                        while (view.Document.UndoManager.TransactionLevel > 0)
                        {
                            view.FinishTransaction("Create comment");
                        }
                    }
                    else if (this.backupText == this.Text)
                    {
                        while (view.Document.UndoManager.TransactionLevel > 0)
                        {
                            view.AbortTransaction();
                        }

                        this.DoEditAborted();
                    }
                    else
                    {
                        view.RaiseObjectEdited(this);

                        while (view.Document.UndoManager.TransactionLevel > 0)
                        {
                            view.FinishTransaction("Text Edit");
                        }
                        
                        this.DoEditFinished();
                    }
                }
                else
                {
                    comment.Remove();
                    if (String.IsNullOrEmpty(this.backupText))
                    {
                        while (view.Document.UndoManager.TransactionLevel > 0)
                        {
                            view.AbortTransaction();
                        }
                    }
                    else
                    {
                        while (comment.SafeController.MyGraphView.Document.UndoManager.TransactionLevel > 0)
                        {
                            view.FinishTransaction("Remove comment");
                        }
                    }
                }
            }

            // The data text is written last, after the transaction is already closed.
            comment.CommentData.Text = this.Text;
            
        }

        [SuppressMessage("Microsoft.Globalization", "CA1303:DoNotPassLiteralsAsLocalizedParameters", MessageId = "Syritia.ST.Graphic.GraphicEditorBase.EditorUtils.CalculateFontBoundingSize(System.String,System.Drawing.Font)")]
        private RectangleF CalculateMinEditorBounds()
        {
            // The minimum is the size of two spaces plus the same margins used by
            // CalculateEditorBounds.
            RectangleF result = new RectangleF(this.Location, EditorUtils.CalculateFontBoundingSize("  ", this.Font));
            result.X -= 2;
            result.Y -= 2;
            result.Width += 4 + this.Font.Height * 0.30f;
            result.Height += 4 + this.Font.Height * 0.25f;
            return result;
        }

        /// <summary>
        /// This method calculates the bounds of the editor based on the size of the text.
        /// </summary>
        /// <returns>The bounds for the editor</returns>
        private RectangleF CalculateEditorBounds()
        {
            RectangleF rect = this.Bounds;
            rect.X -= 2;
            rect.Y -= 2;
            rect.Width += 4 + this.Font.Height * 0.30f; //Correction Factor for loosing last letter add one or two letters on the right side.
            rect.Height += 4 + this.Font.Height * 0.25f;//Correction Factor for loosing last letter update caulculation of number of lines from STAT_FBD by means of extra estimate.
            
            return rect;
        }

        /// <summary>
        /// Invokes the <see cref="M:ObjectText.EditFinished()"> event
        /// </summary>
        internal void DoEditFinished()
        {
            if (this.EditFinished != null)
            {
                this.EditFinished(this, EventArgs.Empty);
            }
        }

        /// <summary>
        /// Invoke the <see cref="M:ObjectText.EditAborted()"> event
        /// </summary>
        internal void DoEditAborted()
        {
            if (this.EditAborted != null)
            {
                this.EditAborted(this, EventArgs.Empty);
            }
        }

        /// <summary>
        /// Invokes the <see cref="M:ObjectText.EditBegin()"> event
        /// </summary>
        [SuppressMessage("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode", 
          Justification="May be accessed via Reflection")]
        internal void DoEditBegin()
        {
            if (this.EditBegin != null)
            {
                this.EditBegin(this, EventArgs.Empty);
            }
        }
        #endregion
    }
}
