using System;
using System.Diagnostics.CodeAnalysis;
using System.Collections.Generic;
using Syritia.GraphicData;
using Northwoods.Go;

namespace Syritia.ST.Graphic.GraphicEditorBase
{
    /// <summary>
    /// <para>Base class for all graphic nodes</para>
    /// </summary>
    [Serializable]
    internal abstract class GraphicNodeBase : GoNode
    {
        #region Attributes

        /// <summary>
        /// Represents a SuccessorListChanged HINT
        /// </summary>
        public const int ChangedSuccessorList = 10001;
        /// <summary>
        /// Represents a PredecessorListChanged HINT
        /// </summary>
        public const int ChangedPredecessorList = 10002;
        /// <summary>
        /// Represents a LocationChanged HINT
        /// </summary>
        public new const int ChangedLocation = 10003;
        /// <summary>
        /// Represents a ChangedText HINT
        /// </summary>
        public new const int ChangedText = 10004;
        /// <summary>
        /// Represents a ChangedSize HINT
        /// </summary>
        public new const int ChangedSize = 10005;
        /// <summary>
        /// Change comment font of the block
        /// </summary>
        public new const int ChangedCommentFont = 10006;
        /// <summary>
        /// Change comment font color of the block
        /// </summary>
        public new const int ChangedCommentColor = 10007;
        /// <summary>
        /// Change the comment frame of the block
        /// </summary>
        public new const int ChangedCommentFrame = 10008;
        /// <summary>
        /// Change the comment back color of the block
        /// </summary>
        public new const int ChangedCommentBack = 10009;
        /// <summary>
        /// Change a block from deleted to not 
        /// </summary>
        public const int ChangedDeleted = 10010;
        /// <summary>
        /// Remove a predecessor
        /// </summary>
        public const int ChangedRemovePredecessor = 10011;
        /// <summary>
        /// Remove a successor
        /// </summary>
        public const int ChangedRemoveSuccessor = 10012;

        /// <summary>
        /// Change the signal direction
        /// </summary>
        public const int ChangedSignalDirection = 10013;

        /// <summary>
        /// Separate dual signals
        /// </summary>
        public const int ChangeSeperateDualSignals = 10014;

        /// <summary>
        /// Duplicate a formal parameter
        /// </summary>
        public const int ChangedDuplicateFormalParameter = 10030;

        /// <summary>
        /// Remove a Formal Parameter
        /// </summary>
        public const int ChangedRemoveFormalParameter = 10031;

        /// <summary>
        /// Change parent of comment node
        /// </summary>
        public const int ChangedCommentParent = 10034;

        /// <summary>
        /// Add a comment to an object
        /// </summary>
        public const int ChangedAddComment = 10035;

        /// <summary>
        /// Remove a comment
        /// </summary>
        public const int ChangedRemoveComment = 10036;

        /// <summary>
        /// Change the size of the objekt width/height
        /// </summary>
        public const int ChangedDataSize = 10037;

        /// <summary>
        /// Mark a SNE label as unsafe
        /// </summary>
        public const int ChangedSafeNetworkText = 10041;

        /// <summary>
        /// Mark a constant block as unsafe
        /// </summary>
        public const int ChangedConstText = 10042;

        /// <summary>
        /// The IGraphicObject of this GraphicNode
        /// </summary>
        [NonSerialized]
        private IGraphicObject iBase;

        /// <summary>
        /// The clipboard data
        /// </summary>
        private ClipboardData clipboardData;

        /// <summary>
        /// The current Controller
        /// </summary>
        [NonSerialized]
        private Controller currentController;

        #endregion

        #region Abstract methods

        /// <summary>
        /// Init a copied Object
        /// </summary>
        /// <param name="newObj">The new Copied object</param>
        internal abstract void InitCopiedObject(GraphicNodeBase newObj);

        /// <summary>
        /// Copy the graphic representation to the data representation
        /// </summary>
        internal abstract void SetBoundsToData();

        #endregion

        #region Properties

        /// <summary>
        /// Get or set the object number
        /// </summary>
        public long ObjectNumber
        {
          // Requires IBase to be set; both accessors go straight through to the data object.
          get { return IBase.ObjNumber; }
          set { IBase.ObjNumber = value; }
        }

        /// <summary>
        /// Get or set the IGraphicObject
        /// </summary>
        internal IGraphicObject IBase
        {
            get { return iBase; }
            set
            {
                // Assigning the same object again does nothing, so the back reference is only
                // written on a real change; assigning null throws on the next line.
                if (iBase != value)
                {
                    iBase = value;
                    iBase.GraphicEditorObject = this;
                }

            }
        }

        /// <summary>
        /// The clipboard data
        /// </summary>
        internal ClipboardData ClipboardData
        {
            get { return clipboardData; }
            set { clipboardData = value; }
        }

        /// <summary>
        /// Get or set the editor controller
        /// </summary>
        internal virtual Controller EditorController
        {
            get { return currentController; }
            set
            {
                currentController = value;

                // Propagates the controller to nested graphic nodes so every child sees the same
                // controller.
                for (int i = 0; i < this.Count; i++)
                {
                    GraphicNodeBase gNode = this[i] as GraphicNodeBase;

                    if (gNode != null)
                    {
                        gNode.EditorController = value;
                    }
                }
            }                
        }

        /// <summary>
        /// Indicates whether this GraphicFBDObject is deleted
        /// </summary>
        internal virtual bool Deleted
        {
            get
            {
                return iBase.Deleted;
            }
            set
            {
                if (value != iBase.Deleted)
                {
                    // The change is recorded with the old value first, while iBase still holds it;
                    // old and new are stored as 1 or 0 so ChangeValue can rebuild the flag on undo
                    // and redo.
                    this.Changed(GraphicNodeBase.ChangedDeleted, iBase.Deleted ? 1 : 0, null, NullRect, value ? 1 : 0, null, NullRect);
                    iBase.Deleted = value;
                }
            }
        }

        /// <summary>
        /// Retrieves whether the block is changeable
        /// </summary>
        internal virtual bool Changeable
        {
            get
            {
                return true;
            }
        }

        #endregion

        #region Methods

        /// <summary>
        /// Copy object
        /// </summary>
        /// <param name="env">The geo copy dictionary</param>
        /// <returns>The new copy</returns>
        public override GoObject CopyObject(GoCopyDictionary env)
        {
            GraphicNodeBase n = base.CopyObject(env) as GraphicNodeBase;

            if (n != null)
            {
                // On a normal copy the clipboard snapshot is taken fresh from the current data;
                // when pasting, the snapshot read from the clipboard is kept and passed on to the
                // copy.
                if (this.EditorController.CopyAction != CopyAction.PasteFromClipboard)
                {
                    this.ClipboardData = WriteClipboardData();
                }
                n.ClipboardData = this.ClipboardData;
            }

            return n;
        }

        /// <summary>
        /// Change hint method
        /// </summary>
        /// <param name="e">The Changed Event args</param>
        /// <param name="undo">Is this a undo command</param>
        public override void ChangeValue(GoChangedEventArgs e, bool undo)
        {
            if (e != null)
            {
                switch (e.SubHint)
                {
                    case ChangedDeleted:
                        // The stored int is 1 for deleted and 0 otherwise, as written by the
                        // Deleted setter.
                        int it = e.GetInt(undo);
                        IBase.Deleted = (it == 1) ? true : false;
                        break;

                    case ChangedRemovePredecessor:
                        long objValuep = (long)e.GetValue(undo);
                        // On undo the number is reinserted at its recorded index so the list order
                        // is restored; redo removes it by value.
                        if (undo)
                        {
                            int i = e.GetInt(undo);
                            iBase.PredecessorList.Insert(i, objValuep);
                        }
                        else
                        {
                            iBase.PredecessorList.Remove(objValuep);
                        }
                        break;
                    case ChangedRemoveSuccessor:
                        long objValues = (long)e.GetValue(undo);

                        if (undo)
                        {
                            int i = e.GetInt(undo);
                            iBase.SuccessorList.Insert(i, objValues);
                        }
                        else
                        {
                            iBase.SuccessorList.Remove(objValues);
                        }
                        break;
                    default:
                        base.ChangeValue(e, undo);
                        break;
                }
            }
        }

        /// <summary>
        /// Get a list of all valid connections
        /// </summary>
        /// <returns>The list of all valid connections</returns>
        internal List<AutoConnectionPair> GetValidConnections()
        {
            List<AutoConnectionPair> ret = new List<AutoConnectionPair>();
            AutoConnectionPair conPair = new AutoConnectionPair();

            conPair.SourceObjectNumber = this.ObjectNumber;

            IGraphicSignal sig = this.iBase as IGraphicSignal;
            IGraphicSafeParameter fp = this.iBase as IGraphicSafeParameter;
            
            if (sig != null)
            {
                if (sig.SignalType == SignalType.OutputSignal)
                {
                    conPair.SourceDirection = LinkDirection.Right();
                }
                else
                {
                    conPair.SourceDirection = LinkDirection.Left();
                }
            }

            if (fp != null)
            {
                // For a formal parameter the source side is the opposite of its connection side,
                // the reverse of the signal rule above.
                if (((IGraphicParameter)fp).Connection == Syritia.GraphicData.Internal.FPConnection.Right)
                {
                    conPair.SourceDirection = LinkDirection.Left();
                }
                else
                {
                    conPair.SourceDirection = LinkDirection.Right();
                }
            }

            // conPair is a single instance reused for every entry; Contains and Add therefore
            // depend on AutoConnectionPair being compared and stored by value.
            for (int i = 0; i < IBase.PredecessorList.Count; i++)
            {
                conPair.DestinationObjectNumber = IBase.PredecessorList[i];
                conPair.DestinationDirection = LinkDirection.Right();
                if (!ret.Contains(conPair))
                {
                    ret.Add(conPair);
                }
            }

            for (int i = 0; i < IBase.SuccessorList.Count; i++)
            {
                conPair.DestinationObjectNumber = IBase.SuccessorList[i];
                conPair.DestinationDirection = LinkDirection.Left();

                if (!ret.Contains(conPair))
                {
                    ret.Add(conPair);
                }
            }

            // Pairs from nested graphic nodes are merged in, skipping ones already present.
            foreach (GoObject go in this)
            {
                GraphicNodeBase gNode = go as GraphicNodeBase;

                if (gNode != null)
                {
                    List<AutoConnectionPair> temp = gNode.GetValidConnections();

                    for (int i = 0; i < temp.Count; i++)
                    {
                        if (!ret.Contains(temp[i]))
                        {
                            ret.Add(temp[i]);
                        }
                    }
                }
            }

            return ret;
        }

        /// <summary>
        /// Update objectnumber of a graphic node
        /// </summary>
        /// <param name="allocations">All allocations</param>
        /// <param name="alreadyUpdated">The updated nodes</param>
        internal void UpdateObjectNumbers(IEnumerable<NewObjectNumberAllocation> allocations, IList<GraphicNodeBase> alreadyUpdated)
        {
            if (allocations == null)
            {
                throw new ArgumentNullException("allocations");
            }

            if (alreadyUpdated == null)
            {
                throw new ArgumentNullException("alreadyUpdated");
            }

            // alreadyUpdated guards against handling the same node twice while recursing into
            // children.
            if (!alreadyUpdated.Contains(this))
            {

                alreadyUpdated.Add(this);

                for (int i = 0; i < IBase.PredecessorList.Count; i++)
                {
                    // Every predecessor and successor number is mapped in place to its newly
                    // allocated number.
                    IBase.PredecessorList[i] = EditorUtils.GetNewObjectNumberFromMapping(allocations, IBase.PredecessorList[i]);
                }

                for (int i = 0; i < IBase.SuccessorList.Count; i++)
                {
                    IBase.SuccessorList[i] = EditorUtils.GetNewObjectNumberFromMapping(allocations, IBase.SuccessorList[i]);
                }

                foreach (GoObject go in this)
                {
                    GraphicNodeBase gNode = go as GraphicNodeBase;

                    if (gNode != null)
                    {
                        gNode.UpdateObjectNumbers(allocations, alreadyUpdated);
                    }
                }

                // Children and parent come from the clipboard snapshot, not the current data, so
                // ClipboardData must be set before this call; mapped children are added only when
                // not already present.
                foreach (long objNum in this.ClipboardData.ChildList)
                {
                    long tempObjNum = EditorUtils.GetNewObjectNumberFromMapping(allocations, objNum);
                    if (!IBase.ChildList.Contains(tempObjNum))
                    {
                        IBase.ChildList.Add(tempObjNum);
                    }
                }

                IBase.Parent = EditorUtils.GetNewObjectNumberFromMapping(allocations, this.ClipboardData.ParentObjectNumber);
            }
        }

        /// <summary>
        /// Write clipboard datas
        /// </summary>
        /// <returns>The clipboard data</returns>
        internal ClipboardData WriteClipboardData()
        {
            // GetRange over the full count gives independent copies, so later edits to the node's
            // lists do not change the snapshot.
            return new ClipboardData()
            {
                ObjectNumber = this.IBase.ObjNumber,
                ParentObjectNumber = this.IBase.Parent,
                ChildList = this.IBase.ChildList.GetRange(0, this.iBase.ChildList.Count),
                PredecessorList = this.iBase.PredecessorList.GetRange(0, this.iBase.PredecessorList.Count),
                SuccessorList = this.iBase.SuccessorList.GetRange(0, this.iBase.SuccessorList.Count),
            };
        }

        /// <summary>
        /// Read Clipboard data
        /// </summary>
        /// <param name="clipData">The clipboard data to read from</param>
        internal void ReadClipboardData(ClipboardData clipData)
        {
            clipboardData = clipData;
            // Size is stored in grid units, for example a height of 60 with a grid height of 20
            // gives 3; the controller must already be set.
            this.IBase.Height = (int)(this.Height / this.currentController.LineGridHeight);
            this.IBase.Width = ((int)this.Width / this.currentController.LineGridWidth);

            // Links are appended to whatever the lists already hold, not replacing them.
            foreach (long temp in clipData.PredecessorList)
            {
                this.IBase.PredecessorList.Add(temp);
            }

            foreach (long temp in clipData.SuccessorList)
            {
                this.IBase.SuccessorList.Add(temp);
            }
        }

        /// <summary>
        /// Remove a predecessor
        /// </summary>
        /// <param name="objNum">The object number to remove from the predecessor list</param>
        internal void RemovePredecessor(long objNum)
        {
            if (this.iBase.PredecessorList.Contains(objNum))
            {
                // The index is taken before removal so undo can reinsert at the same position.
                int i = this.iBase.PredecessorList.IndexOf(objNum);
                this.iBase.PredecessorList.Remove(objNum);
                this.Changed(GraphicNodeBase.ChangedRemovePredecessor, i, objNum, NullRect, i, objNum, NullRect);
            }
        }

        /// <summary>
        /// Remove a successor
        /// </summary>
        /// <param name="objNum">The object number to remove from the successor list</param>
        internal void RemoveSuccessor(long objNum)
        {
            if (this.iBase.SuccessorList.Contains(objNum))
            {
                int i = this.iBase.SuccessorList.IndexOf(objNum);
                this.iBase.SuccessorList.Remove(objNum);
                this.Changed(GraphicNodeBase.ChangedRemoveSuccessor, i, objNum, NullRect, i, objNum, NullRect);
            }
        }

        #endregion
    }
}
