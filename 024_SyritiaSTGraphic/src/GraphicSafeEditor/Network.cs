namespace Syritia.ST.Graphic.GraphicSafeEditor
{
    using System;
    using System.Collections.Generic;
    using Syritia.ST.Graphic.GraphicEditorBase;
    using Northwoods.Go;
 
    /// <summary>
    /// One safety network with nodes and multistrokes
    /// </summary>
    internal class Network
    {
        /// <summary>
        /// List with graphical nodes 
        /// </summary>
        private List<GraphicNode> nodes;

        /// <summary>
        /// List with multistrokes
        /// </summary>
        private List<MultiStroke> multiStrokes;

        /// <summary>
        /// actual top coord
        /// </summary>
        private float top;
        
        /// <summary>
        /// actual bottom coord
        /// </summary>
        private float bottom;

        /// <summary>
        /// actual left coord
        /// </summary>
        private float left;

        /// <summary>
        /// actual right coord
        /// </summary>
        private float right;

        /// <summary>
        /// Getter for nodes
        /// </summary>
        internal List<GraphicNode> Nodes
        {
            get
            {
                return this.nodes;
            }
        }

        /// <summary>
        /// Getter for multistrokes
        /// </summary>
        internal List<MultiStroke> MultiStrokes
        {
            get
            {
                return this.multiStrokes;
            }
        }

        /// <summary>
        /// Top for network rectangle
        /// </summary>
        internal float Top
        {
            get
            {
                return this.top;
            }

            set
            {
                this.top = value;
            }
        }

        /// <summary>
        /// Bottom for network rectangle
        /// </summary>
        internal float Bottom
        {
            get
            {
                return this.bottom;
            }

            set
            {
                this.bottom = value;
            }
        }

        /// <summary>
        /// Left for network rectangle
        /// </summary>
        internal float Left
        {
            get
            {
                return this.left;
            }

            set
            {
                this.left = value;
            }
        }

        /// <summary>
        /// Right for network rectangle
        /// </summary>
        internal float Right
        {
            get
            {
                return this.right;
            }

            set
            {
                this.right = value;
            }
        }

        /// <summary>
        /// separate part from constructor
        /// </summary>
        internal void Init()
        {
            this.nodes = new List<GraphicNode>();
            this.multiStrokes = new List<MultiStroke>();

            this.top = 0;
            this.bottom = 0;
            this.left = 0;
            this.right = 0;
        }

        /// <summary>
        /// separate part from constructor with a first object
        /// </summary>
        /// <param name="node">A new graphic node</param>
        internal void Init(GraphicNode node)
        {
            this.Init();

            if (node != null)
            {
                // A null node yields an empty network whose bounds all stay at zero.
                this.AddSorted(node);
            }
        }

        /// <summary>
        /// Adds a node to a Network
        /// Nodes are sorted first top then left
        /// </summary>
        /// <param name="node">A new graphic node</param>
        internal void AddSorted(GraphicNode node)
        {
            if (node == null)
            {
                // The bounds and the ordering below both read node coordinates, so a null node
                // cannot be placed.
                throw new ArgumentNullException("node", "AddSorted");
            }

            // The first node defines the bounds outright; widening against the zero values from
            // Init would wrongly pull the rectangle toward the origin.
            if (this.nodes.Count == 0)
            {
                this.top = node.Top;
                this.bottom = node.Bottom;
                this.left = node.Left;
                this.right = node.Right;
                this.nodes.Add(node);
                return;
            }

            // Each bound only grows, so after every add the rectangle encloses all nodes added so
            // far.
            if (this.top > node.Top)
            {
                this.top = node.Top;
            }

            if (this.bottom < node.Bottom)
            {
                this.bottom = node.Bottom;
            }

            if (this.left > node.Left)
            {
                this.left = node.Left;
            }

            if (this.right < node.Right)
            {
                this.right = node.Right;
            }

            bool isAdded = false;

            for (int i = 0; i < this.nodes.Count; i++)
            {
                // Inserts before the first node that is higher, or at the same height further
                // right, giving top-then-left order; nodes with equal top and left keep insertion
                // order.
                if (node.Top < this.nodes[i].Top || (node.Top == this.nodes[i].Top && node.Left < this.nodes[i].Left))
                {
                    this.nodes.Insert(i, node);
                    isAdded = true;
                    break;
                }
            }

            if (!isAdded)
            {
                // No node comes after the new one in reading order, so it is appended at the end.
                this.nodes.Add(node);
            }
        }
    }

    /// <summary>
    /// Special network sort rules
    /// Networks ordered by top value and left value
    /// </summary> 
    internal class NetworkComparer : IComparer<Network>
    {

        /// <summary>
        /// Constructor
        /// </summary>
        internal NetworkComparer()
        {
        }

        /// <summary>
        /// Compare function for networks - see IComparer
        /// </summary>
        /// <param name="x">first Network</param>
        /// <param name="y">second Network</param>
        /// <returns>Compare return</returns>
        public int Compare(Network x, Network y)
        {
            int result = 0;

            if (x == null)
            {
                throw new ArgumentNullException("x", "NetworkComparer");
            }

            if (y == null)
            {
                throw new ArgumentNullException("y", "NetworkComparer");
            }

            // Networks are ordered like text on a page: by top edge first, and by left edge only
            // when the tops are equal.
            if (x.Top < y.Top)
            {
                result = -1;
            }
            else if (x.Top > y.Top)
            {
                result = 1;
            }
            else if (x.Left < y.Left)
            {
                result = -1;
            }
            else if (x.Left > y.Left)
            {
                result = 1;
            }
            else
            {
                result = 0;
            }

            return result;
        }
    }
}
