/*
 * Extends the diagram selection so that Add keeps a SafeNetwork as the only selected object, and
 * draws each bounding handle with a 4-wide pen colored by its relation to the primary selection.
 * Add clears the selection when a network arrives and ignores other objects while a network is
 * held. CreateBoundingHandle gets its color from GetSelectionColor and caches the pen, reusing it
 * while the color stays the same; Dispose releases that pen. The colors depend on focus and on
 * whether a comment and a function block or signal are linked through a node's child list.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using Northwoods.Go;
namespace Syritia.ST.Graphic.GraphicSafeEditor
{
    /// <summary>
    /// Manages all currently selected objects.
    /// </summary>
    internal class GraphicSafeSelection : GoSelection, IDisposable
    {
        [NonSerialized]
        private Pen boundingHandlePen;
        [NonSerialized]
        private GraphicEditorControl graphicEditor;

        /// <summary>
        /// Initializes a new instance of <see cref="GraphicSafeSelection"/> class.
        /// </summary>
        /// <param name="view">view</param>
        public GraphicSafeSelection(GoView view) : base(view)
        {
            // Null when the view is not a GraphicEditorControl; GetSelectionColor reads its colors
            // from this editor.
            this.graphicEditor = view as GraphicEditorControl;
        }

        /// <inheritdoc />
        public override void Add(GoObject obj)
        {
            // Example: with two function blocks selected, adding a network clears them and selects
            // only the network; with a network selected, adding a block is ignored.
            if (obj is SafeNetwork)
            {
                this.Clear();
            }

            if (!this.ContainsSafeNetwork())
            {
                base.Add(obj);
            }
        }
        
        /// <inheritdoc />
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
        public override IGoHandle CreateBoundingHandle(GoObject obj, GoObject selectedObj)
        {
            // Handle creation is delegated to the object; if it returns null, or a handle without
            // a GoObject, no handle is added.
            IGoHandle handle = obj.CreateBoundingHandle();
            if (handle == null)
            { 
                return null;
            }
            
            handle.SelectedObject = selectedObj;
            GoObject realBoundingHandle = handle.GoObject;   
            if (realBoundingHandle == null)
            { 
                return null;
            }

            // The handle itself cannot be selected.
            realBoundingHandle.Selectable = false;
            GoShape shape = realBoundingHandle as GoShape;
            if (shape != null)
            {
                Color color = Color.LightGray;
                GoView view = this.View;
                if (view != null)
                {
                    // The color is looked up only when the selection has a view; otherwise light
                    // gray is used.
                    color = this.GetSelectionColor(obj);
                }

                // A new pen is made only when none exists or the color has changed, so consecutive
                // handles of the same color share one pen.
                if (this.boundingHandlePen == null || this.boundingHandlePen.Color != color)
                {
                    this.boundingHandlePen = new Pen(color, 4f);
                }

                shape.Pen = this.boundingHandlePen;
                // With no brush, only the outline is drawn.
                shape.Brush = null;
            }

            // Registers the handle with this selection under obj.
            this.AddHandle(obj, handle);
            return handle;
        }
        
        /// <summary>
        /// Gets the correct bounding handle color of the FBs and Signals.
        /// </summary>
        /// <param name="obj">GoObject instance.</param>
        /// <returns>The Color.</returns>
        internal Color GetSelectionColor(GoObject obj)
        {
            // Without focus, every object gets NoFocusSelectionColor.
            if (this.Focused)
            {
                Comment comment = obj as Comment;
                Comment primaryComment = this.Primary as Comment;

                // The primary object itself gets the primary color.
                if (this.Primary != null && this.Primary.SelectionObject == obj)
                {
                    return this.graphicEditor.PrimarySelectionColor;
                }
                else if (primaryComment != null)
                {
                    // When the primary is a comment, a block or signal whose child list contains
                    // that comment's object number is drawn in the primary color, and other blocks
                    // and signals in the secondary color.
                    if (obj is FunctionBlock || obj is DualSignal || obj is Signal)
                    {
                        GraphicNode graphicNode = obj as GraphicNode;
                        if (graphicNode != null)
                        {
                            if (graphicNode.IBase.ChildList.Contains(primaryComment.IBase.ObjNumber))
                            {
                                return this.graphicEditor.PrimarySelectionColor;   
                            }
                            else
                            {
                                return this.graphicEditor.SecondarySelectionColor;
                            }
                        }
                    }
                    else if (comment != null)
                    {
                        // Another comment gets the primary color when the node it belongs to also
                        // lists the primary comment among its children, meaning both comments
                        // belong to the same node.
                        GraphicNode graphicNode = this.graphicEditor.GetGraphicNode(comment.CommentData.Parent) as GraphicNode;
                        if (graphicNode != null)
                        {
                            if (graphicNode.IBase.ChildList.Contains(primaryComment.ObjectNumber))
                            {
                                return this.graphicEditor.PrimarySelectionColor;
                            }
                            else
                            {
                                return this.graphicEditor.SecondarySelectionColor;
                            }
                        }
                        else
                        {
                            return this.graphicEditor.SecondarySelectionColor;
                        }
                    }
                }
                else
                {
                    // When the primary is a block or signal, only comments in its child list get
                    // the primary color; every other object gets the secondary color.
                    if (this.Primary is FunctionBlock || this.Primary is DualSignal || this.Primary is Signal)
                    {
                        GraphicNode graphicNode = this.Primary as GraphicNode;
                        if (comment != null)
                        {
                            if (graphicNode.IBase.ChildList.Contains(comment.IBase.ObjNumber))
                            {
                                return this.graphicEditor.PrimarySelectionColor;
                            }
                            else
                            {
                                return this.graphicEditor.SecondarySelectionColor;
                            }
                        }
                        else
                        {
                            return this.graphicEditor.SecondarySelectionColor;
                        }
                    }
                    else
                    {
                        return this.graphicEditor.SecondarySelectionColor;
                    }
                }
            }
            else
            {
                return this.graphicEditor.NoFocusSelectionColor;
            }

            // Reached when the primary is a comment and obj is either a block or signal that is
            // not a GraphicNode, or neither a node type nor a comment.
            return Color.Empty;
        }

        /// <summary>
        /// Checkes whether the selection contains a safenetwork.
        /// </summary>
        /// <returns>Whether object is safenetwork.</returns>
        private bool ContainsSafeNetwork()
        {
            GoCollectionEnumerator enumerator = this.GetEnumerator();
            while (enumerator.MoveNext())
            {
                GoObject obj = enumerator.Current;
                if (obj is SafeNetwork)
                {
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// resources disposing.
        /// </summary>
        /// <param name="disposing">whether disposing.</param>
        protected virtual void Dispose(bool disposing)
        {
            // Only the cached pen is released, and the field is cleared so that a second Dispose
            // does nothing.
            if (disposing && this.boundingHandlePen != null)
            {
                this.boundingHandlePen.Dispose();
                this.boundingHandlePen = null;
            }
        }

        /// <inheritdoc />
        public void Dispose()
        {
            this.Dispose(true);
            GC.SuppressFinalize(this);
        }
    }
}
