/*
 * Defines a fixed, non-selectable button and a comment text object for the safe graphic editor.
 * The button's action is enabled only while its controller's CheckProjectLogOn returns true and
 * its view mode is Edit. It raises Press or Release each time its activation flag changes. When
 * editing of the text ends, the text object decides whether its parent Comment is kept, attached
 * to a logic node, or removed, and whether the edit counts as finished or aborted.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using Northwoods.Go;
using Syritia.GraphicData;
using Syritia.ST.Graphic.GraphicEditorBase;
using Syritia.EasyClip;

namespace Syritia.ST.Graphic.GraphicSafeEditor
{
	#region Safe Network Button 

	[Serializable]
	class SafeNetworkButton : GoButton
	{
		#region Object Info

		public SafeNetworkButton(SafeEditorController controller)
		{
			Selectable = false;
			Movable = false;
			safeController = controller;
		}

		/// <summary>
		/// Background must be a GoRectangle, since the cast result is used without a null check.
		/// </summary>
		internal void SetBrush(Brush newBrush)
		{
			GoRectangle myCenter = Background as GoRectangle;
			myCenter.Brush = newBrush as System.Drawing.Brush;
			Background = myCenter as GoRectangle;
		}

		#endregion Object Info

		#region Behavior

		/// <summary>
		/// Worked out from the controller on every read; the setter ignores assigned values, so
		/// callers cannot force the button on or off.
		/// </summary>
		public override bool ActionEnabled
		{
			get
			{
				bool retValue = false;

				if ((safeController.GeInfoPurchaser.CheckProjectLogOn() == true) && (safeController.ViewMode == GraphicEditorBase.ViewMode.Edit))
				{ 
					retValue = true;
				}
				return retValue;
			}
			
			set
			{
				// on puirpose empty so no one can change it
			}	
		}



		private bool myActionActivated;
		/// <summary>
		/// Excluded from serialization; it is set only by the constructor and is read by
		/// ActionEnabled on every access.
		/// </summary>
		[NonSerialized]
		private SafeEditorController safeController;

		/// <summary>
		/// Handlers run only on a real change: setting the current value again raises nothing. A
		/// false-to-true change raises Press, true-to-false raises Release, both with null event
		/// args and after the views are invalidated.
		/// </summary>
		public override bool ActionActivated
		{
			get
			{
				return myActionActivated;
			}
			set
			{
				bool old = myActionActivated;
				if (old != value)
				{
					myActionActivated = value;
					this.InvalidateViews();
					if (myActionActivated)
					{
						if (pressEvent != null)
						{
							pressEvent(this, null);
						}
					}
					else
					{
						if (releaseEvent != null)
						{
							releaseEvent(this, null);
						}
					}
				}
			}
		}


		public event GoInputEventHandler Press
		{
			add { pressEvent += value; }
			remove { pressEvent -= value; }
		}

		public event GoInputEventHandler Release
		{
			add { releaseEvent += value; }
			remove { releaseEvent -= value; }
		}

		private GoInputEventHandler releaseEvent;
		private GoInputEventHandler pressEvent;

		#endregion

		#region Override

		/// <summary>
		/// Only the background is laid out, stretched to the button's full bounds.
		/// </summary>
		public override void LayoutChildren(GoObject childchanged)
		{
			GoObject back = this.Background;
			if (back != null)
			{
				RectangleF r = this.Bounds;
				back.Bounds = r;
			}
		}
		
		#endregion
	}
	#endregion Safe Network Button

	#region Safe Child Object Text

	[Serializable]
	class SafeObjectText : ObjectText
	{
		#region EndEdit

		/// <summary>
		/// Does nothing unless an editor is active. The editor and the view's edit control are
		/// detached before the comment logic runs.
		/// </summary>
		public override void DoEndEdit(GoView view)
		{
			if (MyEditor != null)
			{
				MyEditor.EditedObject = null;
					if (view != null)
					{
							view.EditControl = null;
					}
					MyEditor = null;
					if (view != null)
					{
						Comment myComment = Parent as Comment;
						if (myComment != null)
						{
							long commentNumber = myComment.CommentData.ObjNumber;
							long logicNumber = myComment.IBase.Parent;
							myComment.Visible = true;
							if (!string.IsNullOrEmpty(this.Text))
							{
								myComment.ToolTipText = this.Text;
								
							}
						// With a logic node: non-empty text on a footloose comment registers it
						// and links it as the node's child; empty text detaches and removes it.
						GraphicNode logicNode = myComment.SafeController.GetGraphicNode(logicNumber);
						if (logicNode != null)
						{
							if (!string.IsNullOrEmpty(this.Text))
							{
								if (myComment.SafeController.MyGraphView.Data.IsFootloose(commentNumber) == true)
								{
									myComment.SafeController.MyGraphView.MyGraphicData.AddFootlooseGraphicObject(myComment.CommentData);
									myComment.IBase.Parent = logicNumber;
									logicNode.IBase.ChildList.Add(myComment.ObjectNumber);
									logicNode.Changed((int)ChangedEvents.ChildVisibility, 0, myComment.ObjectNumber, GoObject.NullRect, 0, myComment.ObjectNumber, GoObject.NullRect);
									DoEditFinished();
							}
							else if (BackupText == Text)
							{
								DoEditAborted();
							}
							else
							{
								view.RaiseObjectEdited(this);
								DoEditFinished();
							}				   
							}
							else
						{
							myComment.IBase.Parent = 0;
							logicNode.RemoveComment(commentNumber);
							myComment.Remove();
							// An empty backup means the comment had no text before editing, so
							// removing it is treated as an abort.
							if (string.IsNullOrEmpty(BackupText))
							{
								DoEditAborted();
							}
							else
							{
								DoEditFinished();
							}							
							}
						}
						else if (!string.IsNullOrEmpty(this.Text))
						{
							// Without a logic node, a footloose comment with text is only
							// registered; empty text removes it.
							if (myComment.SafeController.MyGraphView.MyGraphicData.IsFootloose(commentNumber) == true)
							{
								myComment.SafeController.MyView.Data.AddFootlooseGraphicObject(myComment.CommentData);
								DoEditFinished();
							}
							else if (BackupText == Text)
							{
								DoEditAborted();
							}
							else
							{
								view.RaiseObjectEdited(this);
								DoEditFinished();
							}
						}
						else
						{
							myComment.Remove();
							if (string.IsNullOrEmpty(BackupText))
							{
								DoEditAborted();
							}
							else
							{
								DoEditFinished();
							}
						}
						// Runs after every comment branch, including those that removed the
						// comment.
						myComment.CommentData.Text = this.Text;
					}

					else if (BackupText == Text)
					{
						DoEditAborted();
					}
					else
					{
						view.RaiseObjectEdited(this);
						DoEditFinished();
					}
				}
			}
		}
		#endregion EndEdit

		#region Methods

		/// <summary>
		/// A null argument is ignored.
		/// </summary>
		public override void ChangeValue(GoChangedEventArgs e, bool undo)
		{
			if (e != null)
			{
				int OwnerHint = e.SubHint;
				if (OwnerHint == (int)ChangedEvents.BoundsAndAnnotationsArranged)
				{
					Comment myComment = this.Parent as Comment;
					// For signal-description comments only the saved position is restored and the
					// current size is kept, outside the undo manager. Example: saved rect
					// (10,20,80,15) with current size 120×30 gives bounds (10,20,120,30).
					if ((myComment != null) && (myComment.CommentData.IsSignalDescription == true))
					{
						RectangleF r = e.GetRect(undo);
						r.Width = this.Bounds.Width;
						r.Height = this.Bounds.Height;
						this.SkipsUndoManager = true;
						this.Bounds = r;
						this.SkipsUndoManager = false;
					}
					else
					{
						base.ChangeValue(e, undo);
					}
				}
				else
				{
					base.ChangeValue(e, undo);
				}
			}
		}

		#endregion Methods
	}
	#endregion
}
