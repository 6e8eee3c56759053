namespace Syritia.ST.Graphic.DataValidation
{
    using System;
    using System.Collections.Generic;
    using System.Drawing;
    using System.IO;
    using System.Linq;
    using Syritia.GraphicData;
    using Syritia.ST.Graphic.GraphicEditorBase;
    using Northwoods.Go;

    /// <summary>
    /// Builds the on-screen side of the comparison from a GoDiagram collection, finding links
    /// between nodes and multi strokes from their geometry.
    /// </summary>
    internal class GraphicValidationSet : ValidationSet
    {
        /// <summary>
        /// Kept private so a set always has a source collection.
        /// </summary>
        private GraphicValidationSet()
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="GraphicValidationSet" /> class.
        /// </summary>
        public GraphicValidationSet(IGoCollection source)
        {
            if (source == null)
            {
                throw new ArgumentNullException("source");
            }

            this.data = source;
        }

        /// <summary>
        /// Holds the source only; it is not walked until Load runs.
        /// </summary>
        private readonly IGoCollection data;

        /// <summary>
        /// Store all graphic nodes.
        /// </summary>
        private readonly List<GraphicNodeBase> nodes = new List<GraphicNodeBase>();

        /// <summary>
        /// Store all graphic multi strokes.
        /// </summary>
        private readonly List<MultiStroke> multiStrokes = new List<MultiStroke>();

        /// <summary>
        /// Cache for forward connected nodes in order to avoid expensive access.
        /// </summary>
        private Dictionary<MultiStroke, IEnumerable<GraphicNodeBase>> forwardConnectedNodes = new Dictionary<MultiStroke, IEnumerable<GraphicNodeBase>>();

        /// <summary>
        /// Cache for backward connected nodes in order to avoid expensive access.
        /// </summary>
        private Dictionary<MultiStroke, IEnumerable<GraphicNodeBase>> backwardConnectedNodes = new Dictionary<MultiStroke, IEnumerable<GraphicNodeBase>>();

        /// <summary>
        /// Cache for forward connected multi strokes in order to avoid expensive access.
        /// </summary>
        private Dictionary<GraphicNodeBase, IEnumerable<MultiStroke>> forwardConnectedStrokes = new Dictionary<GraphicNodeBase, IEnumerable<MultiStroke>>();

        /// <summary>
        /// Cache for backward connected multi strokes in order to avoid expensive access.
        /// </summary>
        private Dictionary<GraphicNodeBase, IEnumerable<MultiStroke>> backwardConnectedStrokes = new Dictionary<GraphicNodeBase, IEnumerable<MultiStroke>>();

        /// <summary>
        /// Loads the graphic collection and initializes the validation sets.
        /// </summary>
        public override byte[] Load()
        {
            // Nodes and strokes must be gathered before any item is initialized, because the
            // connection searches below scan these lists.
            this.CollectItems(this.data);

            // Initializes connections
            foreach (MultiStroke multiStroke in this.multiStrokes)
            {
                var validationItem = new ConnectionValidationItem(this, multiStroke);
                validationItem.Initialize();
                this.Connections.Add(validationItem);
            }

            // Initializes objects
            foreach (GraphicNodeBase node in this.nodes)
            {
                // An object may already be registered by GetItem while an earlier connection or
                // dual signal was initialized, so it is not added twice.
                if (!this.Objects.ContainsKey(node.ObjectNumber))
                {
                    INodeValidationItem validationItem = this.CreateObjectValidationItem<INodeValidationItem>(node);
                    if (validationItem != null)
                    {
                        // Adding before Initialize means a recursive GetItem for the same object
                        // finds it and does not recurse without end.
                        this.Objects.Add(node.ObjectNumber, validationItem);
                        validationItem.Initialize();
                    }
                }
            }

            // Sorting gives a stable order so that byte streams from both sides line up.
            this.Sort();

            using (MemoryStream stream = new MemoryStream())
            using (BinaryWriter writer = new BinaryWriter(stream))
            {
                // Store all connections
                foreach (ConnectionValidationItem item in this.Connections)
                {
                    // Connections are written before objects; the data side must use the same
                    // order.
                    item.Serialize(writer, true);
                }

                // Store all objects
                foreach (INodeValidationItem item in this.Objects.Values)
                {
                    item.Serialize(writer, true);
                }

                byte[] result = stream.ToArray();
                return result;
            }
        }

        private void CollectItems(IGoCollection source)
        {
            foreach (object item in source)
            {
                GraphicNodeBase node = item as GraphicNodeBase;
                if (node != null)
                {
                    this.nodes.Add(node);
                }

                var multiStroke = item as MultiStroke;
                if (multiStroke != null)
                {
                    this.multiStrokes.Add(multiStroke);
                }

                var collection = item as IGoCollection;
                // Skipping the collection itself stops it from recursing into itself; nested
                // groups are searched depth first.
                if (collection != null && collection != source)
                {
                    this.CollectItems(collection);
                }
            }
        }


        /// <summary>
        /// Returns null for a null node or for a node that has no validation item type.
        /// </summary>
        public INodeValidationItem GetItem(GraphicNodeBase node)
        {
            INodeValidationItem item = null;
            if (node != null)
            {
                long objectNumber = node.ObjectNumber;
                if (this.Objects.ContainsKey(objectNumber))
                {
                    item = this.Objects[objectNumber];
                }
                else
                {
                    item = this.CreateObjectValidationItem<INodeValidationItem>(node);
                    if (item != null)
                    {
                        this.Objects.Add(objectNumber, item);
                        item.Initialize();
                    }
                    else
                    {
                        // Kept null on purpose so nothing is added to Objects.
                        item = null;
                    }
                }
            }

            return item;
        }

        public IEnumerable<INodeValidationItem> GetPredecessors(GraphicNodeBase node)
        {
            // Predecessors are the nodes at the start of the strokes that end on this node's left
            // edge.
            return this.GetConnectedItems(node, false);
        }

        public IEnumerable<INodeValidationItem> GetSuccessors(GraphicNodeBase node)
        {
            return this.GetConnectedItems(node, true);
        }

        private IEnumerable<INodeValidationItem> GetConnectedItems(GraphicNodeBase node, bool forward)
        {
            List<INodeValidationItem> items = new List<INodeValidationItem>();
            foreach (MultiStroke multiStroke in this.FindConnectedMultiStrokes(node, forward))
            {
                foreach (GraphicNodeBase otherNode in this.FindConnectedNodes(multiStroke, forward))
                {
                    // Don't add self for safety opl symbols only.
                    if (otherNode != node)
                    {
                        INodeValidationItem item = this.GetItem(otherNode);
                        if (item != null)
                        {
                            items.Add(item);
                        }
                    }
                }
            }

            return items;
        }

        /// <summary>
        /// The results are cached per stroke and direction, so the lists must not change after the
        /// first lookup.
        /// </summary>
        public IEnumerable<GraphicNodeBase> FindConnectedNodes(MultiStroke multiStroke, bool forward)
        {
            IEnumerable<GraphicNodeBase> nodes = null;

            /*
             * Try to find it inside a cache.
             * Since it is a simple lookup and much faster than 'LINQ query' is always preferred before running it.
             */
            var cache = forward ? this.forwardConnectedNodes : this.backwardConnectedNodes;
            if (cache.ContainsKey(multiStroke))
            {
                nodes = cache[multiStroke];
            }
            else
            {
                IEnumerable<Stroke> strokes = multiStroke.OfType<Stroke>();
                var connectedNodes = new List<GraphicNodeBase>();
                // The cheap bounds test runs first and narrows down the nodes given to the point
                // test.
                foreach (GraphicNodeBase node in this.nodes.Where(n => n.Bounds.IntersectsWith(multiStroke.Bounds)))
                {
                    /*
                     * Create a test bound, where to look for.
                     * Here it is expected the bounds location to lay one pixel away from the node (+/-1).
                     */
                    float x = forward ? node.Left : node.Right;
                    // The strip is 1 unit wide at the node's left edge for a forward search or its
                    // right edge for a backward one. Example: a node with Left 100 and Top 20,
                    // Height 40, checks the end points in x 100 to 101, y 20 to 60.
                    var testBounds = new RectangleF(x, node.Top, 1, node.Height);
                    if (strokes.Any(s => forward ? testBounds.Contains(s.EndPoint) : testBounds.Contains(s.StartPoint)))
                    {
                        connectedNodes.Add(node);
                    }
                }

                // Add loked results inside cache
                cache.Add(multiStroke, connectedNodes);
                nodes = connectedNodes;
            }

            return nodes;
        }

        private IEnumerable<MultiStroke> FindConnectedMultiStrokes(GraphicNodeBase node, bool forward)
        {
            IEnumerable<MultiStroke> multiStrokes = null;

            /*
             * Try to find it inside a cache.
             * Since it is a simple lookup and much faster than 'LINQ query' is always preferred before running it.
             */
            var cache = forward ? this.forwardConnectedStrokes : this.backwardConnectedStrokes;
            if (cache.ContainsKey(node))
            {
                multiStrokes = cache[node];
            }
            else
            {
                /*
                 * Create a test bound, where to look for.
                 * Here it is expected the bounds location to lay one pixel away from the node (+/-1).
                 */
                float x = forward ? node.Right : node.Left;
                // A forward search looks at the node's right edge for stroke start points, and a
                // backward search looks at its left edge for end points.
                var testBounds = new RectangleF(x, node.Top, 1, node.Height);
                var connectedMultiStrokes = new List<MultiStroke>();
                foreach (MultiStroke ms in this.multiStrokes.Where(ms => ms.Bounds.IntersectsWith(node.Bounds)))
                {
                    IEnumerable<Stroke> strokes = ms.OfType<Stroke>();
                    if (strokes.Any(s => forward ? testBounds.Contains(s.StartPoint) : testBounds.Contains(s.EndPoint)))
                    {
                        connectedMultiStrokes.Add(ms);
                    }
                }

                // Add loked results inside cache
                cache.Add(node, connectedMultiStrokes);
                multiStrokes = connectedMultiStrokes;
            }

            return multiStrokes;
        }
    }
}
