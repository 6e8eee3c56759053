/*
 * Editor-controller overrides for a safety graphic editor: they keep signals, safe networks,
 * comments and multi-stroke connections consistent, and guard loading, saving and clipboard
 * transfer with CRC checks. Loading reads the file, sizes the worksheet from its content, records
 * the editor CRC in ActualCRC and clears undo history, and StoreData later refuses to write if
 * that CRC no longer matches. Copying stamps the clipboard document with a CRC that pasting
 * recomputes. Paste opens vertical room below the target network before the Go document copy runs.
 * Connection and comment repair walk DefaultLayer and compare each node's stored predecessor,
 * successor or child numbers against the strokes and networks actually present.
 */
#define CODE_ANALYSIS

using System;
using System.Drawing;
using System.Collections;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Xml;
using System.Text;
using System.Diagnostics.CodeAnalysis;
using System.IO;

using Northwoods.Go;

using Syritia.GraphicData;
using Syritia.GraphicData.Internal;
using Syritia.ST.Graphic.GraphicEditorBase;
using GraphicResources.Dialogs;

namespace Syritia.ST.Graphic.GraphicSafeEditor
{
  internal partial class SafeEditorController : EditController, IPouInfoClient, IVarDataInfoClient, IGeInfoClient, INetGETestClient
  {
    #region TEST
    /// <summary>
    /// Re-derives the direction of each selected signal that has a local variable number, after a
    /// copy. DirectionChanged is called only when the type really changes, so unchanged signals are
    /// not redrawn.
    /// </summary>
    internal void TestCopiedDynamicVariables()
    {
      foreach(GoObject o in MyGraphView.Selection)
      {
        Signal s = o as Signal;

        if(s != null && s.LocalVariableNumber > 0)
        {
          // An unconnected copy becomes a target if another object with the same local variable
          // number is an inside source; otherwise it is marked Deleted.
          if(s.SignalData.PredecessorList.Count == 0 && s.SignalData.SuccessorList.Count == 0)
          {
            bool found = false;
            foreach(GoObject goObject in DefaultLayer)
            {
              Signal o2 = goObject as Signal;

              // Comparing ObjectNumber keeps the signal from matching itself as its own source.
              if(o2 != null && o2.LocalVariableNumber == s.LocalVariableNumber &&
                        o2.ObjectNumber != s.ObjectNumber && o2.SignalType == SignalType.InsideSignalSource)
              {
                found = true;
                break;
              }
            }

            if(found)
            {
              if(s.SignalData.SignalType != SignalType.InsideSignalTarget)
              {
                s.SignalData.SignalType = SignalType.InsideSignalTarget;
                s.DirectionChanged();
              }
            }
            else if(s.SignalData.SignalType != SignalType.Deleted)
            {
              s.SignalData.SignalType = SignalType.Deleted;
              s.DirectionChanged();
            }
          }
          else
          {
            // For a connected signal, the type follows its wiring: a target with only predecessors
            // becomes a source, and a source with only successors becomes a target. Signals wired
            // on both sides or on neither keep their type here.
            if(s.SignalData.SignalType == SignalType.InsideSignalTarget && s.SignalData.PredecessorList.Count > 0 &&
                          s.SignalData.SuccessorList.Count == 0)
            {
              s.SignalData.SignalType = SignalType.InsideSignalSource;
              s.DirectionChanged();
            }

            if(s.SignalData.SignalType == SignalType.InsideSignalSource && s.SignalData.PredecessorList.Count == 0 &&
                        s.SignalData.SuccessorList.Count > 0)
            {
              s.SignalData.SignalType = SignalType.InsideSignalTarget;
              s.DirectionChanged();
            }
          }
        }
      }
    }
    #endregion

    #region Overriden methods

    [SuppressMessage("Microsoft.Globalization", "CA1300:SpecifyMessageBoxOptions")]
    internal override void SelectionMoved(object sender, EventArgs e)
    {
      // When the moved selection cannot be auto-placed, the user is told and the current
      // transaction is marked aborted.
      if(!DoAutoPlacement(MyView.Selection, true, GraphicDirection.None))
      {
        MessageBox.Show(MyGraphView, ResourceService.GetString("NoSpaceForDropping"), GetProductName(), MessageBoxButtons.OK);
        MyGraphView.SetTransactionAborted();
      }
    }

    /// <summary>
    /// Converts line-grid coordinates to document coordinates by scaling; with LineGridWidth 10 and
    /// LineGridHeight 20, grid point (3,5) becomes (30,100).
    /// </summary>
    internal override PointF DocPointFromGrid(Point p)
    {
      return new PointF(p.X * LineGridWidth, p.Y * LineGridHeight);
    }

    internal override PointF DocPointFromGrid(PointF p)
    {
      return new PointF(p.X * LineGridWidth, p.Y * LineGridHeight);
    }

    internal override void ObjectGotSelection(object sender, GoSelectionEventArgs e)
    {
      base.ObjectGotSelection(sender, e);

      // Selecting an object switches the help context to a fixed help id; losing selection
      // restores an id that depends on whether the view is online.
      geInfoPurchaser.SetHelpId(4690L);
    }

    internal override void ObjectLostSelection(object sender, GoSelectionEventArgs e)
    {
      base.ObjectLostSelection(sender, e);

      if(ViewMode == ViewMode.Online)
        geInfoPurchaser.SetHelpId(4501L);
      else
        geInfoPurchaser.SetHelpId(4500L);
    }

    internal override bool CheckPasteValidation(RectangleF pasteBounds)
    {
      // Pasting is allowed only where the safe network manager accepts a drop for the whole paste
      // rectangle.
      return ActualSafeNetworkManager.IsDropAllowed(pasteBounds);
    }

    /// <summary>
    /// Reports, without changing any data, every broken link between the objects on the two ends of
    /// each multi-stroke. Each mismatch gets its own message box.
    /// </summary>
    [SuppressMessage("Microsoft.Globalization", "CA1300:SpecifyMessageBoxOptions")]
    [SuppressMessage("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
    internal void CheckConnectionConsistencyWhileTransactionFinished()
    {
      Hashtable inObjects;
      Hashtable outObjects;

      foreach(object o in DefaultLayer)
      {
        MultiStroke multiStroke = o as MultiStroke;

        if(multiStroke != null)
        {
          multiStroke.GetInOutObjects(out inObjects, out outObjects);

          // For each object feeding the stroke, every successor it lists must exist, must not be
          // deleted, and must list that object back among its predecessors.
          foreach(long numIn in inObjects.Keys)
          {
            GraphicNode inNode = GetGraphicNode(numIn);

            if(inNode != null)
            {
              foreach(long numSucc in inNode.GetAllSuccessors())
              {
                GraphicNode targetNode = GetGraphicNode(numSucc);

                if(targetNode == null || targetNode.Deleted)
                {
                  StringBuilder sb = new StringBuilder();
                  sb.AppendFormat("Nachfolger {0} von Objekt {1} existiert nicht", numSucc, numIn);
                  MessageBox.Show(MyGraphView, sb.ToString(), GetProductName(), MessageBoxButtons.OK);
                }
                else if(!targetNode.GetAllPredeccessors().Contains(numIn))
                {
                  StringBuilder sb = new StringBuilder();
                  sb.AppendFormat("Objekt {0} kennt nicht Vorgänger {1}", numSucc, numIn);
                  MessageBox.Show(MyGraphView, sb.ToString(), GetProductName(), MessageBoxButtons.OK);
                }
              }
            }
          }

          // Mirror check for objects the stroke leads into: each listed predecessor must exist,
          // must not be deleted, and must list this object among its successors.
          foreach(long numOut in outObjects.Keys)
          {
            GraphicNode outNode = GetGraphicNode(numOut);

            if(outNode != null)
            {
              foreach(long numPred in outNode.GetAllPredeccessors())
              {
                GraphicNode targetNode = GetGraphicNode(numPred);

                if(targetNode == null || targetNode.Deleted)
                {
                  StringBuilder sb = new StringBuilder();
                  sb.AppendFormat("Vorgänger {0} von Objekt {1} existiert nicht", numPred, numOut);
                  MessageBox.Show(MyGraphView, sb.ToString(), GetProductName(), MessageBoxButtons.OK);
                }
                else if(!targetNode.GetAllSuccessors().Contains(numOut))
                {
                  StringBuilder sb = new StringBuilder();
                  sb.AppendFormat("Objekt {0} kennt nicht Nachfolger {1}", numPred, numOut);
                  MessageBox.Show(MyGraphView, sb.ToString(), GetProductName(), MessageBoxButtons.OK);
                }
              }
            }
          }
        }
      }
    }

    /// <summary>
    /// Repairs, rather than reports, the successor and predecessor lists of the objects at each
    /// multi-stroke's ends so they agree with the stroke's own in/out sets. For example, with
    /// stroke ins {5} and outs {7,8}, node 5 listing successors [7,9] has 9 removed and 8 added,
    /// giving [7,8].
    /// </summary>
    [SuppressMessage("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode",
      Justification = "Function will only be called in DEBUG mode")]
    internal void CheckConnectionConsistencyAfterLoading()
    {
      Hashtable inObjects;
      Hashtable outObjects;

      foreach(object o in DefaultLayer)
      {
        MultiStroke multiStroke = o as MultiStroke;

        if(multiStroke != null)
        {
          multiStroke.GetInOutObjects(out inObjects, out outObjects);

          foreach(long numIn in inObjects.Keys)
          {
            GraphicNode inNode = GetGraphicNode(numIn);

            if(inNode != null)
            {
              // Differences are collected first and applied afterwards, so the lists being
              // enumerated are not modified during their own foreach loops.
              List<long> all_succ_to_remove = new List<long>();
              List<long> outObjects_to_remove = new List<long>();

              foreach(long numSucc in inNode.GetAllSuccessors())
              {
                if(!outObjects.ContainsKey(numSucc))
                {
                  all_succ_to_remove.Add(numSucc);
                }
              }

              // Out-objects of the stroke that the in-node does not yet list are gathered here and
              // appended to its successors below.
              foreach(long numOut in outObjects.Keys)
              {
                if(!inNode.GetAllSuccessors().Contains(numOut))
                {
                  outObjects_to_remove.Add(numOut);
                }
              }
              if(all_succ_to_remove.Count > 0)
              {
                foreach(long o1 in all_succ_to_remove)
                {
                  if(inNode.GetAllSuccessors().Contains(o1))
                  {
                    inNode.GetAllSuccessors().Remove(o1);
                  }
                }
              }

              if (outObjects_to_remove.Count > 0)
              {
                foreach (long o2 in outObjects_to_remove)
                {
                  if (!inNode.GetAllSuccessors().Contains(o2))
                  {
                    inNode.GetAllSuccessors().Add(o2);
                  }
                }
              }
            }
          }

          // Same repair for out-nodes: predecessors not among the stroke's in-objects are dropped,
          // and missing in-objects are added.
          foreach(long numOut in outObjects.Keys)
          {
            GraphicNode outNode = GetGraphicNode(numOut);
            if(outNode != null)
            {
              List<long> all_pred_to_remove = new List<long>();
              List<long> inObjects_to_remove = new List<long>();

              foreach(long numPred in outNode.GetAllPredeccessors())
              {
                if(!inObjects.ContainsKey(numPred))
                {
                  all_pred_to_remove.Add(numPred);
                }
              }

              foreach(long numIn in inObjects.Keys)
              {
                if(!outNode.GetAllPredeccessors().Contains(numIn))
                {
                  inObjects_to_remove.Add(numIn);
                }
              }

              if(all_pred_to_remove.Count > 0)
              {
                foreach(long o1 in all_pred_to_remove)
                {
                  if(outNode.GetAllPredeccessors().Contains(o1))
                  {
                    outNode.GetAllPredeccessors().Remove(o1);
                  }
                }
              }

              if (inObjects_to_remove.Count > 0)
              {
                foreach (long o2 in inObjects_to_remove)
                {
                  if (!outNode.GetAllPredeccessors().Contains(o2))
                  {
                    outNode.GetAllPredeccessors().Add(o2);
                  }
                }
              }
            }
          }
        }
      }
    }
    internal override bool IsInternalDrop(DragEventArgs evt)
    {
      // A drop counts as internal when the view's active tool is the dragging tool, that is, when
      // the drag started inside this view.
      return MyView.Tool is DraggingTool;
    }

    internal override bool CanInsertObjects()
    {
      PointF pos = MyView.LastInput.DocPoint;
      // Only the vertical position of the last input point is checked, because the network manager
      // decides insertability by height alone.
      return ActualSafeNetworkManager.IsDropAllowed(pos.Y);
    }

    internal override bool CanUndo()
    {
      // Undo and redo are disabled in online mode and when no view mode is set.
      if(ViewMode == ViewMode.Online || ViewMode == ViewMode.None)
        return false;

      return true;
    }

    internal override bool CanRedo()
    {
      if(ViewMode == ViewMode.Online || ViewMode == ViewMode.None)
        return false;

      return true;
    }

    internal override DrawingManager CreateDrawingMananger()
    {
      return new SafeDrawingManager(this);
    }

    internal override MultiStroke CreateMultiStroke()
    {
      return new SafeMultiStroke();
    }

    /// <summary>
    /// The multi-stroke is built against this controller, not the one passed in.
    /// </summary>
    internal override MultiStroke CreateMultiStroke(Controller controller)
    {
      return new SafeMultiStroke(this);
    }

    /// <summary>
    /// Selects every viewable, selectable object on selectable document layers except safe
    /// networks, which stay out of bulk selection. The method reports true even when the view
    /// forbids selection and nothing is added.
    /// </summary>
    internal override bool SelectAll()
    {
      if(!MyView.CanSelectObjects())
        return true;

      // Objects are gathered first and added afterwards, so the layers are not enumerated while
      // the selection changes.
      ArrayList arr = new ArrayList();

      foreach(GoLayer l in MyView.Layers)
      {
        if(l.IsInDocument && l.CanViewObjects() && l.CanSelectObjects())
        {
          foreach(GoObject o in l)
          {
            if(!(o is SafeNetwork))
            {
              if(o.CanView() && o.CanSelect())
                arr.Add(o);
            }
          }
        }
      }

      foreach(GoObject o in arr)
      {
        MyView.Selection.Add(o);
      }

      return true;
    }

    internal override GoCopyDictionary CopyDocument(GraphDocument target, GraphDocument source, bool copyableOnly, bool dragging, SizeF offset, GoCopyDictionary env)
    {
      // A clipboard paste copies every object, not only those flagged copyable.
      if(CopyAction == CopyAction.PasteFromClipboard)
      {
        copyableOnly = false;
      }

      if(env == null)
        env = new GoCopyDictionary();

      List<SafeNetwork> clipNetworkList = new List<SafeNetwork>();

      foreach(GoObject o in source)
      {
        SafeNetwork n = o as SafeNetwork;

        if(n != null)
          clipNetworkList.Add(n);
      }

      // Pasting whole safe networks inserts them below the network under the paste point (or
      // network 0 if none is found). The horizontal offset is zeroed and the vertical offset is
      // reset so the clipboard's top aligns with that network's top.
      if(CopyAction == CopyAction.PasteFromClipboard && clipNetworkList.Count > 0)
      {
        PointF leftUpper = EditorUtils.GetTopLeftPosition(source);

        SafeNetwork n = ActualSafeNetworkManager.GetNetworkBelowVertPos(offset.Height + leftUpper.Y);

        if(n == null)
          n = ActualSafeNetworkManager.GetNetworkFromNumber(0);

        offset.Width = 0;
        offset.Height = n.Top - leftUpper.Y;

        RectangleF sourceRect = EditorUtils.GetBounds(source);
        // The room opened is rounded up to whole grid lines: a source height of 45 with a grid
        // cell height of 20 needs ceil(2.25) = 3 lines, so the network is pushed down by 60.
        int numberOfLinesNeeded = (int)System.Math.Ceiling(sourceRect.Height / MyGraphView.GridCellSize.Height);
        float distance = numberOfLinesNeeded * MyGraphView.GridCellSize.Height;

        SafeNetworkManager.MoveNetworkVertical(n, distance, null, true);

        foreach(SafeNetwork network in clipNetworkList)
        {
          MyGraphView.MyGraphicData.AddFootlooseGraphicObject(network.IBase);

          // Each clipboard network gets a freshly created network. The old-to-new object number
          // pair is recorded, and the new network is registered in env as its copy before env is
          // passed to CopyFromCollection.
          SafeNetwork newNetwork = ObjectsFactory.CreateSafeNetwork(network.Top + offset.Height, network.SafeNetworkData);
          NewObjectNumberAllocation ona = new NewObjectNumberAllocation
          {
            NewObjectNumber = newNetwork.ObjectNumber,
            OldObjectNumber = network.ClipboardData.ObjectNumber
          };
          TempNewObjectNumberAllocationList.Add(ona);
          env.Add(network, newNetwork);
        }

        MyGraphView.Invalidate();
      }

      GoCopyDictionary h = target.CopyFromCollection(source, copyableOnly, dragging, offset, env);

      // Multi-stroke object numbers are remapped only when there are strokes and recorded number
      // allocations to apply.
      if(MultiStrokeList.Count > 0 && TempNewObjectNumberAllocationList.Count > 0)
        SetNewObjectNumbersForMultistrokes();

      return h;
    }

    internal override void TestDataBeforeAddToClipboard(GraphDocument clipDoc)
    {
      if(clipDoc != null)
      {
        // The clipboard document carries its own CRC in UserObject so that a paste can detect
        // whether its contents changed.
        uint crc = CalculateClipboardCRC(clipDoc);
        clipDoc.UserObject = crc;
      }
    }

    internal override void TestDataBeforeCopyFromClipboard(GraphDocument clipDoc)
    {

      if(clipDoc != null)
      {
        uint crc = CalculateClipboardCRC(clipDoc);

        // A CRC mismatch on paste triggers an emergency exit instead of inserting the altered
        // data.
        if((uint)clipDoc.UserObject != crc)
        {
          EmergencyExit(ResourceService.GetString("CRCClipboard"));
        }
      }
    }

    internal override void CreateNewWorkSheet()
    {
      GraphDocument doc = MyGraphView.Document as GraphDocument;
      // A new worksheet starts at two pages by two pages and with a fixed size.
      doc.Size = new SizeF(PageLayoutSourceSize.Width * 2, PageLayoutSourceSize.Height * 2);
      doc.FixedSize = true;

      // The maximum document size is stored in line-grid units; for example, a page width of 800
      // with 4 horizontal pages and LineGridWidth 10 gives 320.
      maxDocumentSize_LineGrid = new SizeF(PageLayoutSourceSize.Width * maxHorizontalPages / LineGridWidth,
                                           PageLayoutSourceSize.Height * maxVerticalPages / LineGridHeight);

      // A blank sheet holds a first safe network at the top and a last one placed at one page
      // height.
      objectsFactory.CreateSafeNetwork(0);
      objectsFactory.CreateLastSafeNetwork(PageLayoutSourceSize.Height);

      ActualSafeNetworkManager.SetSafeNetworkProperties();

      // The CRC recorded here is what StoreData compares against before writing.
      ActualCRC = GetEditorCRC();

      if(MyView.MyDocument.UndoManager != null)
        MyView.MyDocument.ClearUndoRedoStack();

      resetUndoRedoStackAfterFirstLogin = true;
    }

    [SuppressMessage("Microsoft.Design", "CA1031:DoNotCatchGeneralExceptionTypes")]
    internal override void LoadData(string fileName)
    {

      // On a successful read, the sheet is sized to its content, network state is initialised, the
      // CRC baseline is recorded and undo history is cleared.
      try
      {
        MyGraphView.MyGraphicData.Read(fileName);

        SetWorkSheetSize(false);

        ActualSafeNetworkManager.SetSafeNetworkStateOnStart();

        ActualCRC = GetEditorCRC();

        MyView.MyDocument.ClearUndoRedoStack();

        resetUndoRedoStackAfterFirstLogin = true;
      }
      catch(EmergencyExitException ex)
      {
        geInfoPurchaser.EmergencyExit(ex.Message);
      }
      catch(Exception)
      {
        CreateNewWorkSheet();
      }

      // Signal and visual validation run whether the file loaded or the fallback sheet was
      // created.
      ValidateSignals();

      if(!ValidateVisualData(true))
      {
        geInfoPurchaser.EmergencyExit(ResourceService.GetString("InternalError"));
      }
    }

    /// <summary>
    /// Repairs comment parent links and network membership, then asks before deleting any comment
    /// that cannot be placed in a network. Only an OK from the dialog keeps the removals; any other
    /// result clears the list, so nothing is deleted.
    /// </summary>
    public void RepairCommentsWhileLogon()
    {
      commentRepairCalled = true;

      List<Comment> removedCommentList = new List<Comment>();

      foreach(object o in DefaultLayer)
      {
        Comment c = o as Comment;

        if(c != null)
        {
          // A stored parent is dropped when it no longer exists, does not list the comment as a
          // child, or lies in a different network; in the last case the parent's child entry is
          // removed too.
          if(c.CommentData.Parent != 0)
          {
            GraphicNode parent = GetGraphicNode(c.CommentData.Parent);

            if(parent == null)
            {
              c.CommentData.Parent = 0;
            }
            else
            {
              if(!parent.IBase.ChildList.Contains(c.ObjectNumber))
              {
                c.CommentData.Parent = 0;
              }
              else
              {
                if(c.NetworkNumber != parent.NetworkNumber)
                {
                  c.CommentData.Parent = 0;
                  parent.IBase.ChildList.Remove(c.ObjectNumber);
                }
              }
            }
          }
          else
          {
            // An orphaned comment adopts any non-comment node that lists it as a child; if several
            // do, the last one found in the layer wins.
            foreach(object dlObject in DefaultLayer)
            {
              GraphicNode graphicNode = dlObject as GraphicNode;

              if(graphicNode != null && !(graphicNode is Comment))
              {
                if(graphicNode.IBase.ChildList.Contains(c.ObjectNumber))
                  c.CommentData.Parent = graphicNode.ObjectNumber;
              }
            }
          }

          SafeNetwork n;

          // A comment without a network number is matched to a network by its top position; one
          // with no matching network is queued for removal.
          if(c.NetworkNumber > 0)
          {
            n = SafeNetworkManager.GetSafeNetwork(c.NetworkNumber);
          }
          else
          {
            n = SafeNetworkManager.GetNetworkFromVertPos(c.Top);
          }

          if(n == null)
          {
            removedCommentList.Add(c);
            continue;
          }

          if(c.NetworkNumber <= 0)
          {
            // An unassigned comment is adopted by the network only if it lies between that
            // network's bottom edge and the network top plus NetWorkHeight.
            if(c.Top > n.Bottom && c.Bottom <= n.Top + n.NetWorkHeight)
            {
              c.NetworkNumber = n.ObjectNumber;
            }
            else
            {
              removedCommentList.Add(c);
              continue;
            }
          }
          else
          {
            if(c.Top >= n.Top && c.Top > n.Bottom)
            {
              if(c.Top <= n.Top + n.NetWorkHeight)
              {
                // A comment whose top is within the network area but whose bottom runs past both
                // the network area and the lower limit of all safe networks is queued for removal.
                if(c.Bottom > n.Top + n.NetWorkHeight && c.Bottom > SafeNetworkManager.GetSafeNetworksLowerLimit())
                {
                  removedCommentList.Add(c);
                  continue;
                }
              }
              else
              {
                removedCommentList.Add(c);
                continue;
              }
            }
          }
        }
      }

      // Removals are deferred until after the layer walk so DefaultLayer is not changed while
      // being enumerated.
      if(removedCommentList.Count > 0)
      {
        CommentRepairDialog dlg = new CommentRepairDialog();
        DialogResult res = dlg.ShowDialog();
        switch(res)
        {
          case DialogResult.OK:
            SetWorksheetChanged(true);
            break;
          case DialogResult.Cancel:
            removedCommentList.Clear();
            break;
          default:
            removedCommentList.Clear();
            break;
        }
      }

      foreach(Comment c in removedCommentList)
      {
        if(c != null)
        {
          if(c.CommentData.Parent != 0)
          {
            GraphicNode parent = GetGraphicNode(c.CommentData.Parent);

            // The deleted comment is also unlinked from its parent's child list, so no dangling
            // child number remains.
            if(parent != null && parent.IBase.ChildList.Contains(c.ObjectNumber))
            {
              parent.IBase.ChildList.Remove(c.ObjectNumber);
            }
          }

          c.Deleted = true;
          c.Remove();
        }
      }
    }

    internal void LoadFootlooseData(XmlDocument data)
    {
      if(data == null)
      {
        throw new ArgumentNullException("data");
      }

      // Existing footloose entries are cleared first, so the read result replaces the previous
      // list rather than adding to it.
      MyGraphView.MyGraphicData.ClearFootlooseList();

      using(StringReader sr = new StringReader(data.OuterXml))
      {
        using(XmlReader xr = XmlReader.Create(sr))
        {
          MyGraphView.MyGraphicData.ReadFootloose(xr);
        }
      }
    }

    internal override void CheckConnections()
    {
      // The connection check used here is the repairing variant, so lists are corrected instead of
      // reported.
      CheckConnectionConsistencyAfterLoading();
    }

    internal override void StoreData(string fileName)
    {
      uint saveCRC = GetEditorCRC();

      // Writing is refused when the editor CRC has drifted from the baseline in ActualCRC or when
      // any network fails its own CRC test.
      if(ActualCRC != saveCRC || !ActualSafeNetworkManager.TestNetworksCRC())
      {
        GeInfoPurchaser.EmergencyExit(ResourceService.GetString("InternalError"));
        return;
      }

      if(!ValidateVisualData(true))
      {
        GeInfoPurchaser.EmergencyExit(ResourceService.GetString("InternalError"));
        return;
      }


      MyGraphView.MyGraphicData.Write(fileName);
    }

    [SuppressMessage("Microsoft.Design", "CA1031:DoNotCatchGeneralExceptionTypes")]
    internal override uint GetCompilerCRC()
    {
      // If the calculation throws, an emergency exit is requested; should that call return, 0 is
      // handed back.
      uint crc = 0;

      try
      {
        crc = CalculateCompilerCRC();
      }
      catch(Exception)
      {
        GeInfoPurchaser.EmergencyExit(ResourceService.GetString("CRCCalculationError"));
      }

      return crc;
    }

    [SuppressMessage("Microsoft.Design", "CA1031:DoNotCatchGeneralExceptionTypes")]
    internal uint GetEditorCRC()
    {
      uint crc = 0;

      try
      {
        // Same fallback as GetCompilerCRC: 0 if the calculation throws and EmergencyExit returns.
        crc = CalculateEditorCRC(0);
      }
      catch(Exception)
      {
        EmergencyExit(ResourceService.GetString("CRCCalculationError"));
      }

      return crc;
    }

    internal override void UpdateConnections()
    {
      foreach(object o in DefaultLayer)
      {
        GraphicNode gn = o as GraphicNode;

        if(gn != null)
        {
          gn.UpdateConnectionPoints();
        }
      }
    }

    /// <summary>
    /// Resizes the document to whole pages that cover all content, keeping a maximum page count
    /// that can grow but is reset only when the page layout changes. Below the maximum, one spare
    /// page is added. For example, with a page width of 800, content reaching 1700 needs
    /// ceil(2.125) = 3 pages; with a maximum of 4 the sheet becomes 4 pages, that is 3200 wide.
    /// </summary>
    internal override void SetWorkSheetSize(bool pageLayoutChanged)
    {
      if(pageLayoutChanged)
      {
        maxHorizontalPages = MaxHorizontalPagesDefault;
        maxVerticalPages = MaxVerticalPagesDefault;
      }

      SizeF content = new SizeF(PageLayoutSourceSize.Width, PageLayoutSourceSize.Height);

      foreach(object o in DefaultLayer)
      {
        GraphicNode gn = o as GraphicNode;

        if(gn != null)
        {
          // Safe networks are left out of the width calculation because they are stretched to the
          // document width below; counting their current width would stop the sheet from ever
          // shrinking.
          if(!(gn is SafeNetwork))
          {
            if(gn.Bounds.Right > content.Width)
              content.Width = gn.Bounds.Right;
          }

          if(gn.Bounds.Bottom > content.Height)
            content.Height = gn.Bounds.Bottom;
        }
        else
        {
          MultiStroke ms = o as MultiStroke;

          if(ms != null)
          {
            if(ms.Bounds.Right > content.Width)
              content.Width = ms.Bounds.Right;

            if(ms.Bounds.Bottom > content.Height)
              content.Height = ms.Bounds.Bottom;
          }
        }
      }

      GraphDocument gd = MyGraphView.Document as GraphDocument;

      SizeF newPageCount = new SizeF(2, 2);

      newPageCount.Width = (float)System.Math.Ceiling(content.Width / PageLayoutSourceSize.Width);

      if(newPageCount.Width > maxHorizontalPages)
        maxHorizontalPages = newPageCount.Width;
      else if(newPageCount.Width < maxHorizontalPages)
        newPageCount.Width += 1;

      newPageCount.Height = (float)System.Math.Ceiling(content.Height / PageLayoutSourceSize.Height);

      if(newPageCount.Height > maxVerticalPages)
        maxVerticalPages = newPageCount.Height;
      else if(newPageCount.Height < maxVerticalPages)
        newPageCount.Height += 1;

      gd.Size = new SizeF(PageLayoutSourceSize.Width * newPageCount.Width, PageLayoutSourceSize.Height * newPageCount.Height);
      gd.FixedSize = true;

      foreach(object o in DefaultLayer)
      {
        SafeNetwork sn = o as SafeNetwork;

        if(sn != null)
        {
          // Updates are suspended while each network is widened to the new document width.
          sn.SuspendsUpdates = true;
          sn.Bounds = new RectangleF(sn.Left, sn.Top, gd.Size.Width, sn.Height);
          sn.SuspendsUpdates = false;
        }
      }

      // The grid-unit maximum is recomputed from the possibly enlarged page maxima.
      maxDocumentSize_LineGrid = new SizeF(PageLayoutSourceSize.Width * maxHorizontalPages / LineGridWidth,
                                           PageLayoutSourceSize.Height * maxVerticalPages / LineGridHeight);
      MyView.Invalidate();
    }

    internal void ReRouteOverlappedLines(RectangleF bounds)
    {
      // Clearing the list first means only strokes overlapping the given bounds are rerouted.
      MultiStrokeList.Clear();
      AddOverlappedStrokesToReRoute(bounds);
      ReRouteMultiStrokes(false);
    }

    private List<GraphicNode> GetGraphicalObjectsFromRect(RectangleF rect)
    {
      List<GraphicNode> listOfGraphicalObjects;

      listOfGraphicalObjects = new List<GraphicNode>();

      foreach(object o in this.MyView.Document.DefaultLayer)
      {
        GraphicNode gn = o as GraphicNode;

        if(gn != null)
        {
          // Only function blocks, signals, dual signals and safe networks whose bounds intersect
          // the rectangle are returned; other node types and strokes are ignored.
          if(gn is FunctionBlock || gn is Signal || gn is DualSignal || gn is SafeNetwork)
          {

            if(gn.Bounds.IntersectsWith(rect))
            {
              listOfGraphicalObjects.Add(gn);
            }
          }
        }
      }
      return listOfGraphicalObjects;
    }

    #endregion

  }
}
