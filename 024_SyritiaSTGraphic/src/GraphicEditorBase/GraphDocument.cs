/*
 * Extends the diagram document with a fixed stack of layers, an undo manager, and custom copy and
 * undo/redo handling for the editor's nodes, strokes, networks and comments. Init must run before
 * the layer accessors or the Add/Clear helpers are used, because it creates every layer field.
 * CopyFromCollection filters the incoming objects, lets the base class copy them, then either
 * trims parent and child links in clipboard metadata or, for pastes and drag copies, registers the
 * copies with the Controller and gathers them in CopiedObjects. ChangeValue keeps each model
 * object's Deleted flag in step with insertions and removals being undone or redone, and skips a
 * change when a signal-description comment cannot get its text.
 */
namespace Syritia.ST.Graphic.GraphicEditorBase
{
    using System;
    using System.Drawing;
    using System.Collections;
    using System.Collections.Generic;
    using Northwoods.Go;
    using Syritia.GraphicData;
    using Syritia.ST.Graphic;
    using Syritia.ST.Graphic.GraphicSafeEditor;
    using System.Diagnostics.CodeAnalysis;

    /// <summary>
    /// Summary description for GraphDocument.
    /// </summary>

    [Serializable()]
    [SuppressMessage("Microsoft.Design", "CA1010:CollectionsShouldImplementGenericInterface")]
    public class GraphDocument : GoDocument
    {
        #region Fields

        /// <summary>
        /// The layer fields are NonSerialized, so a deserialized document holds null layers until
        /// Init is called on it.
        /// </summary>
        [NonSerialized()]
        private GoLayer frontLayer;
        [NonSerialized()]
        private GoLayer backLayer;
        [NonSerialized()]
        private GoLayer tempObjectsLayer;
        [NonSerialized()]
        private GoLayer printLayer;
        [NonSerialized()]
        private GoLayer activeLayer;
        /// <summary>
        /// Read by CopyFromCollection to pick the copy action and to register copies; when null,
        /// copying falls back to CutAndPaste and skips all controller work.
        /// </summary>
        [NonSerialized()]
        private Controller currentController;
        /// <summary>
        /// Replaced with a new empty list on every CopyFromCollection call and filled only for
        /// copies whose action is not CopyToClipboard.
        /// </summary>
        [NonSerialized()]
        private ArrayList copiedObjects;

        #endregion Fields

        #region Methods

        /// <summary>
        /// Same field as currentController; CopyFromCollection reads it under both names.
        /// </summary>
        internal Controller Controller
        {
            get { return currentController; }
            set { currentController = value; }
        }

        /// <summary>
        /// Leaves every layer null; Init supplies them.
        /// </summary>
        public GraphDocument()
        {
        }

        public GoLayer FrontLayer
        {
            get { return frontLayer; }
        }

        public GoLayer BackLayer
        {
            get { return backLayer; }
        }

        public GoLayer PrintLayer
        {
            get { return printLayer; }
        }

        [SuppressMessage("Microsoft.Usage", "CA2227:CollectionPropertiesShouldBeReadOnly")]
        public GoLayer ActiveLayer
        {
            // Init sets this to DefaultLayer; the setter accepts any layer, including null, with
            // no check.
            get { return activeLayer; }
            set
            {
                activeLayer = value;
            }
        }

        public GoLayer TempObjectsLayer
        {
            get { return tempObjectsLayer; }
        }

        internal ArrayList CopiedObjects
        {
            get { return copiedObjects; }
            set { copiedObjects = value; }
        }

        /// <summary>
        /// Creates the layers and the undo manager of the document.
        /// </summary>
        internal void Init()
        {
            // rename/replace the default layer(s) provided by GoDocument
            activeLayer = DefaultLayer;

            // Starting from [Default], the four calls give Back, Default, TempObjects, Print,
            // Front in layer order: temp and print are each inserted just before Front, so print,
            // inserted second, sits between temp and front.
            frontLayer = Layers.CreateNewLayerAfter(DefaultLayer);
            backLayer = Layers.CreateNewLayerBefore(DefaultLayer);
            tempObjectsLayer = Layers.CreateNewLayerBefore(frontLayer);
            printLayer = Layers.CreateNewLayerBefore(frontLayer);

            // Each Init call installs a fresh undo manager on the document.
            UndoManager = new GoUndoManager();
            UndoManager.MaximumEditCount = -1;
        }

        /// <summary>Adds an object to the front layer.     </summary>
        public void AddFront(GoObject obj)
        {
            // Fails with NullReferenceException if Init has not run, since the layer field is
            // still null; the same holds for AddBack, AddTemp and ClearTemp.
            frontLayer.Add(obj);
        }

        /// <summary>Adds an object to the back layer.     </summary>
        public void AddBack(GoObject obj)
        {
            backLayer.Add(obj);
        }

        /// <summary>
        /// Adds an object to the temporary objects layer.     
        /// </summary>
        public void AddTemp(GoObject obj)
        {
            tempObjectsLayer.Add(obj);
        }

        /// <summary>
        /// Removes all temporary objects.     
        /// </summary>
        public void ClearTemp()
        {
            // Empties only the temporary layer; objects on the other layers stay in place.
            tempObjectsLayer.Clear();
        }

        private static bool AlreadyCopied(Hashtable copieds, GoObject obj)
        {
            // Walks from the object up through its Parent chain, so an object counts as copied
            // when it or any group containing it is a key in the table.
            for (GoObject obj2 = obj; obj2 != null; obj2 = obj2.Parent)
            {
                if (copieds.Contains(obj2))
                {
                    return true;
                }
            }
            return false;
        }

        public void ClearUndoRedoStack()
        {
            // History is cleared before the event fires, so handlers see an empty stack.
            UndoManager.Clear();
            UndoRedoStackClearedExecuted(this, EventArgs.Empty);
        }

        /// <summary>
        /// Commentに取り付いている信号情報を表示させることをこのメソッドで実装
        /// </summary>
        /// <param name="comment"></param>
        /// <returns></returns>
        private bool CheckSignalDescriptionForUndoRedo(Comment comment)
        {
            // Returns true only when the comment's parent is a Signal found through a
            // SafeEditorController and its signal info yields non-blank text; a null comment,
            // parent number 0, another controller type or a non-signal parent all give false.
            bool isValid = false;
            if (comment != null)
            {
                SafeEditorController sEc = this.Controller as SafeEditorController;
                if (comment.CommentData.Parent != 0 && sEc != null)
                {
                    Signal signal = sEc.GetGraphicNode(comment.CommentData.Parent) as Signal;
                    if (signal != null)
                    {
                        // For example, info "  ABC " is trimmed to "ABC" and applied; info "   "
                        // trims to an empty string and leaves the comment unchanged with false.
                        string newText = sEc.VarDataInfoPurchaser.GetSignalInfo(signal.SignalData.SignalName);
                        if (newText != null)
                        {
                            newText = newText.Trim();
                        }
                        if ((!string.IsNullOrEmpty(newText)))
                        {
                            // Display text, stored data and tooltip are set together so all three
                            // show the same signal text.
                            comment.Text = newText;
                            comment.CommentData.Text = newText;
                            comment.ToolTipText = newText;
                            isValid = true;
                        }
                    }
                }
            }
            return isValid;
        }

        public override void Undo()
        {
            // The base undo runs first, so UndoExecuted handlers see the document after the undo;
            // Redo follows the same order.
            base.Undo();
            UndoExecuted(this, EventArgs.Empty);
        }

        public override void Redo()
        {
            base.Redo();
            RedoExecuted(this, EventArgs.Empty);
        }

        // Add a copy of everything in the collection to the document.
        public override GoCopyDictionary CopyFromCollection(IGoCollection coll, bool copyableOnly, bool dragging, SizeF offset, GoCopyDictionary env)
        {
            // Without a controller the copy is treated as CutAndPaste, which also skips number
            // allocation and stroke registration later.
            CopyAction action = this.Controller != null ? this.Controller.CopyAction : CopyAction.CutAndPaste; ;
            if (env == null)
            {
                // A fresh copy dictionary is made only when the caller passes none, so a supplied
                // one keeps its earlier mappings.
                env = new GoCopyDictionary();
            }
            GoCollection safeCollection = new GoCollection();
            List<SafeNetwork> networkList = new List<SafeNetwork>();
            List<long> copiedSignalDescriptions = new List<long>();
            foreach (GoObject objectToReGenerate in coll)
            {
                GraphicNodeBase node = objectToReGenerate as GraphicNodeBase;
                MultiStroke mStroke = objectToReGenerate as MultiStroke;
                SafeNetwork network = objectToReGenerate as SafeNetwork;
                // Nodes and strokes that have no editor controller adopt this document's
                // controller before any copying.
                if (node != null && node.EditorController == null)
                {
                    node.EditorController = this.Controller;
                }
                else if (mStroke != null && mStroke.EditorController == null)
                {
                    mStroke.EditorController = this.Controller;
                }
                // A stroke is kept when a controller exists or when EditorUtils finds it valid
                // within the collection; non-stroke objects always pass this test.
                if (mStroke == null || this.Controller != null || EditorUtils.CheckStrokeValidInCollection(coll, mStroke))
                {
                    // Networks are copied only for CopyToClipboard; for paste and drag copies they
                    // are left out of safeCollection and so never duplicated.
                    if (network != null)
                    {
                        networkList.Add(network);
                        if (action == CopyAction.CopyToClipboard)
                        {
                            safeCollection.Add(objectToReGenerate);
                        }
                    }
                    else
                    {
                        bool addAsValid = true;
                        Comment comment = objectToReGenerate as Comment;
                        // Signal-description comments are never copied; their object numbers are
                        // kept so clipboard metadata can drop them from parents' child lists.
                        if (comment != null && comment.CommentData != null && comment.CommentData.IsSignalDescription)
                        {
                            addAsValid = false;
                            copiedSignalDescriptions.Add(comment.ObjectNumber);
                        }
                        if (addAsValid)
                        {
                            safeCollection.Add(objectToReGenerate);
                        }
                    }
                }
            }

            this.CopiedObjects = new ArrayList();
            if (this.Controller != null)
            {
                // The controller's stroke list is cleared here and refilled in the final loop with
                // only the newly made strokes.
                this.Controller.MultiStrokeList.Clear();
            }
            // Only the filtered safeCollection is passed to the base copy, so excluded networks
            // and signal descriptions get no copies.
            GoCopyDictionary copyDict = base.CopyFromCollection(safeCollection, copyableOnly, dragging, offset, env);
            if (action == CopyAction.CopyToClipboard)
            {
                Dictionary<long, GraphicNode> regenerateList = new Dictionary<long, GraphicNode>();


                List<long> adjustList = new List<long>();
                // Builds regenerateList of copied graphic nodes keyed by the copy's ObjectNumber,
                // and adjustList holding those numbers plus every child number of each copied
                // node.
                foreach (DictionaryEntry de in copyDict)
                {
                    GoObject cpy = de.Value as GoObject;
                    GoObject bsObj = de.Key as GoObject;
                    if (cpy != null && safeCollection.Contains(bsObj))
                    {
                        GraphicNode node = cpy as GraphicNode;
                        if (node != null)
                        {
                            // Dictionary.Add throws ArgumentException if two copied nodes carry
                            // the same ObjectNumber.
                            regenerateList.Add(node.ObjectNumber, node);
                            if (!adjustList.Contains(node.ObjectNumber))
                            {
                                adjustList.Add(node.ObjectNumber);
                                foreach (long childObjectNumber in node.IBase.ChildList)
                                {
                                    if (!(adjustList.Contains(childObjectNumber)))
                                    {
                                        adjustList.Add(childObjectNumber);
                                    }
                                }
                            }
                        }
                    }
                }
                // top生成に関わるリスト作成終了


                foreach (GraphicNode node in regenerateList.Values)
                {
                    if (node != null)
                    {
                        // A parent link survives only when the parent is itself copied or is a
                        // child of a copied node; for example, copying nodes 5 (parent 3) and 3
                        // keeps 3, while copying 5 alone sets it to 0.
                        if (node.IBase.Parent != 0)
                        {
                            if (!adjustList.Contains(node.IBase.Parent))
                            {
                                node.ClipboardData.ParentObjectNumber = 0;//ClipboardDataに自分からだけ指していた場合はメタデータに取っておく.ペーストする先でvis設定できる
                            }
                        }
                        else
                        {
                            node.ClipboardData.ParentObjectNumber = 0;
                        }
                        foreach (long childObjectNumber in node.IBase.ChildList)
                        {
                            // Children that were skipped as signal descriptions are removed from
                            // the clipboard child list, so no pasted node points at a comment that
                            // was never copied.
                            if (copiedSignalDescriptions.Contains(childObjectNumber))
                            {
                                node.ClipboardData.ChildList.Remove(childObjectNumber);
                            }
                        }
                    }
                }
            }
            foreach (DictionaryEntry entry in copyDict)
            {
                GoObject cpy = entry.Value as GoObject;
                GoObject bsObj = entry.Key as GoObject;
                // Only entries whose source was in safeCollection are handled; other dictionary
                // entries made while copying those objects are passed over.
                if (safeCollection.Contains(bsObj))
                {
                    if (!(cpy is SafeNetwork))
                    {
                        GraphicNode cpyGraphicNode = cpy as GraphicNode;
                        GraphicNode objGraphicNode = bsObj as GraphicNode;
                        if (cpyGraphicNode != null && action != CopyAction.CopyToClipboard && this.Controller != null)
                        {
                            // The controller is told which source node each new copy came from,
                            // and the copy then asks for a network number from its Top.
                            this.Controller.NoticeNewObjectNumberAllocation(cpyGraphicNode, objGraphicNode);
                            cpyGraphicNode.RequestSafeNetworkNumber(cpyGraphicNode.Top);

                            //CommentだけをコピーペーストをDnDコピーしたときにはmoveBeginで元のオブジェクトが動的変数からの取りうる向きと同一であるかチェックを行い,
                            //異っていた場合には元のオブジェクトを新しい向きに変更する
                            //この挙動はCommentをDnDコピーしたときには行わなく,Signal,DynamicVariableのDnDコピー時のみ行う.
                            if (action == CopyAction.DragDropCopy)
                            {
                                this.Controller.ChangeCopiedDynamicVariablesDirection(cpyGraphicNode, safeCollection);
                            }

                            if (cpyGraphicNode.IBase != null)
                            {
                                foreach (long childNumber in cpyGraphicNode.IBase.ChildList)
                                {
                                    // Children are resolved through the controller by number; a
                                    // child Comment left with no layer is added to the copy's
                                    // layer so it sits with its parent.
                                    GraphicNodeBase childNode = this.Controller.GetGraphicNodeBase(childNumber);
                                    //ParentがコピーされていないためにLayerがからのものがあったら追加を行う
                                    if (childNode is Comment && childNode.Layer == null)
                                    {
                                        cpyGraphicNode.Layer.Add(childNode);
                                    }
                                }
                            }
                        }
                        // For paste and drag copies, each copy goes into CopiedObjects; clipboard
                        // copies leave that list empty.
                        if (action != CopyAction.CopyToClipboard)
                        {
                            CopiedObjects.Add(cpy);
                            MultiStroke mStroke = cpy as MultiStroke;
                            if (mStroke != null && currentController != null)
                            {
                                // Strokes are recorded in the controller's list only when a
                                // controller is present.
                                currentController.MultiStrokeList.Add(mStroke);
                            }
                        }
                    }
                }
            }
            return copyDict;

        }

        #region "UndoRedoイベントハンドラ"

        [SuppressMessage("Microsoft.Performance", "CA1804:RemoveUnusedLocals", MessageId = "coll")]
        public override void ChangeValue(GoChangedEventArgs e, bool undo)
        {
            // Starts true so every change other than a failed signal-description refresh reaches
            // the base class.
            bool isSignalDescriptionDeleted = true;
            // handle certain hints
            if (e != null)
            {
                switch (e.Hint)
                {
                    case GoLayer.InsertedObject: // Ungrouped事前分を想定していない,Undoすると１具体にまとめられてしまう
                        {
                            IGoCollection coll = (IGoCollection)e.NewValue;
                            GoObject obj = e.GoObject;
                            MultiStroke mStroke = obj as MultiStroke;
                            // Undoing an insertion marks the connection deleted (undo true), and
                            // redoing it clears the flag.
                            if (mStroke != null && mStroke.IConnection != null)
                            {
                                mStroke.IConnection.Deleted = undo;
                            }
                            GraphicNodeBase node = obj as GraphicNodeBase;
                            Comment cm = node as Comment;
                            // Only redoing the insertion of a signal-description comment refreshes
                            // its text; if no text is found the flag becomes false and the whole
                            // change is skipped.
                            if (!undo && cm != null && cm.CommentData.IsSignalDescription)
                            {
                                isSignalDescriptionDeleted = CheckSignalDescriptionForUndoRedo(cm);
                            }
                            if (node != null && node.IBase != null && isSignalDescriptionDeleted)
                            {
                                node.IBase.Deleted = undo;
                                // The node's enumerated child objects get the same Deleted value,
                                // so grouped parts follow their parent.
                                foreach (GoObject same in node)
                                {
                                    GraphicNodeBase gn = same as GraphicNodeBase;
                                    if (gn != null && gn.IBase != null)
                                    {
                                        gn.IBase.Deleted = undo;
                                    }
                                }
                            }
                        }
                        break;
                    case GoLayer.RemovedObject: // ConnectionはUngroupされた後にRemoveイベントがあがるのでこの段階では問題はない
                        {
                            IGoCollection coll = (IGoCollection)e.OldValue;
                            GoObject obj = e.GoObject;
                            MultiStroke mStroke = obj as MultiStroke;
                            if (mStroke != null && mStroke.IConnection != null)
                            {
                                // Removal is the reverse case: undoing a removal clears Deleted,
                                // and redoing it sets Deleted.
                                mStroke.IConnection.Deleted = !undo;
                            }
                            GraphicNodeBase node = obj as GraphicNodeBase;
                            Comment cm = node as Comment;
                            // Here the refresh happens when undoing a removal, the moment the
                            // comment comes back into the document.
                            if (undo && cm != null && cm.CommentData.IsSignalDescription)
                            {
                                isSignalDescriptionDeleted = CheckSignalDescriptionForUndoRedo(cm);
                            }
                            if (isSignalDescriptionDeleted && node != null && node.IBase != null)
                            {
                                node.IBase.Deleted = !undo;
                                foreach (GoObject same in node)
                                {
                                    GraphicNodeBase gn = same as GraphicNodeBase;
                                    if (gn != null && gn.IBase != null)
                                    {
                                        gn.IBase.Deleted = !undo;
                                    }
                                }
                            }
                        }
                        break;
                }
            }
            if (isSignalDescriptionDeleted)
            {
                // The base class applies the layer change only when the signal-description check
                // allowed it.
                base.ChangeValue(e, undo);
            }
        }


        #endregion "UndoRedoイベントハンドラ"

        #endregion Methods

        /// <summary>
        /// These events are raised without a null check, so each needs a subscriber before Undo,
        /// Redo or ClearUndoRedoStack runs.
        /// </summary>
        public event EventHandler UndoExecuted;
        public event EventHandler RedoExecuted;
        public event EventHandler UndoRedoStackClearedExecuted;
    }
}
