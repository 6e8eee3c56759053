/*
 * Builds the data side of a validation from the worksheet data and turns it into a byte stream
 * that can be compared with the diagram side. DataValidationSet.Load first wraps each connection
 * that is not deleted. Each connection's Initialize looks up the nodes at both of its ends through
 * GetItem and links them back to the connection. Load then visits every object, so nodes without
 * connections get items too. GetItem caches items by object number in the shared Objects map, so a
 * node reached from several connections gets a single item. After the connections are sorted,
 * Serialize writes them and then the objects in number order, and node items compare equal when
 * these bytes match.
 */
namespace Syritia.ST.Graphic.DataValidation
{
    using System;
    using System.Collections;
    using System.Collections.Generic;
    using System.IO;
    using System.Linq;
    using Northwoods.Go;
    using Syritia.GraphicData;
    using Syritia.GraphicData.Internal;
    using Syritia.ST.Graphic.GraphicEditorBase;
    using Syritia.ST.Graphic.GraphicSafeEditor;

    /// <summary>
    /// Direction of the data at a connected node, as both sides of a validation see it.
    /// </summary>
    internal enum DataFlow
    {
        /// <summary>
        /// DeduceDirectionFromGraphic returns None for a node that has no visible pin.
        /// </summary>
        None,
        Undefined,
        Inbound,
        Outbound,
        InOut
    }

    /// <summary>
    /// One side of a validation: the items of all objects (kept in object number order) and of
    /// all connections.
    /// </summary>
    internal abstract class ValidationSet
    {
        /// <summary>
        /// A sorted dictionary makes Values run in ascending object number, so the order of the
        /// objects in the stream does not depend on the order in which items were created.
        /// </summary>
        private readonly SortedDictionary<long, INodeValidationItem> objects = new SortedDictionary<long, INodeValidationItem>();

        /// <summary>
        /// Holds connections in the order they were added until Sort runs.
        /// </summary>
        private readonly List<ConnectionValidationItem> connections = new List<ConnectionValidationItem>();

        public SortedDictionary<long, INodeValidationItem> Objects
        {
            get { return this.objects; }
        }

        public List<ConnectionValidationItem> Connections
        {
            get { return this.connections; }
        }

        /// <summary>
        /// Fills the set and returns its byte stream: connections first, then objects by number.
        /// </summary>
        public abstract byte[] Load();

        /// <summary>
        /// Objects are kept sorted by number; connections are sorted by their end points.
        /// </summary>
        protected void Sort()
        {
            // Connections that compare equal have the same sources and targets, and those lists
            // are all that ConnectionValidationItem.Serialize writes. After this sort, the stream
            // therefore depends only on the set of connections, not on the order they were found
            // in.
            this.connections.Sort();
        }

        protected byte[] Serialize()
        {
            using (MemoryStream stream = new MemoryStream())
            using (BinaryWriter writer = new BinaryWriter(stream))
            {
                foreach (ConnectionValidationItem item in this.connections)
                {
                    // Connections come first in the stream and objects follow, each written with
                    // extended set to true.
                    item.Serialize(writer, true);
                }

                foreach (INodeValidationItem item in this.objects.Values)
                {
                    item.Serialize(writer, true);
                }

                return stream.ToArray();
            }
        }

        /// <summary>
        /// Creates the item for a drawn node, or null for a node that is not validated.
        /// </summary>
        protected T CreateObjectValidationItem<T>(GraphicNodeBase node) where T : class
        {
            // The cast throws InvalidCastException unless this set is a GraphicValidationSet, so
            // only the diagram side can call this method.
            GraphicValidationSet set = (GraphicValidationSet)this;
            object item = null;
            // The types are tested in this order and the first match wins, so a node is never
            // checked against a later type once an earlier test succeeds.
            if (node is FunctionBlock)
            {
                item = new FunctionBlockValidationItem(set, (FunctionBlock)node);
            }
            else if (node is DualSignal)
            {
                item = new DualSignalValidationItem(set, (DualSignal)node);
            }
            else if (node is Signal)
            {
                item = new SignalValidationItem(set, (Signal)node);
            }
            else if (node is Parameter || node is Constant)
            {
                item = new ParameterValidationItem(set, node);
            }

            // Returns null when no type matched or when the created item is not a T.
            return item as T;
        }
    }

    /// <summary>
    /// The data side of a validation, built from the worksheet data. It takes the objects the
    /// editor draws: not deleted, and no hidden parameter that a function block leaves out.
    /// </summary>
    internal class DataValidationSet : ValidationSet
    {
        private readonly GraphicManager data;

        public DataValidationSet(GraphicManager data)
        {
            if (data == null)
            {
                throw new ArgumentNullException("data");
            }

            this.data = data;
        }

        /// <summary>
        /// The lists are not cleared first, so each call adds to whatever is already in the set.
        /// </summary>
        public override byte[] Load()
        {
            foreach (object item in this.data.ConnectionList)
            {
                IGraphicConnection connection = item as IGraphicConnection;
                if (connection != null && !connection.Deleted)
                {
                    var validationItem = new ConnectionValidationItem(this, connection);
                    // Initialize resolves both ends through GetItem, which creates and caches the
                    // node items. It then sets the nodes' inbound or outbound connection to this
                    // item.
                    validationItem.Initialize();
                    this.Connections.Add(validationItem);
                }
            }

            // The enumerator is non-generic, and any entry that is not an IGraphicObject is
            // skipped.
            IEnumerator objects = this.data.ObjectEnumerator;
            while (objects.MoveNext())
            {
                IGraphicObject graphicObject = objects.Current as IGraphicObject;
                if (graphicObject != null)
                {
                    // The return value is not needed. The call is made so that every validated
                    // object gets an item, including objects that no connection reached.
                    this.GetItem(graphicObject.ObjNumber);
                }
            }

            this.Sort();
            return this.Serialize();
        }

        public T FindObject<T>(long objectNumber) where T : class
        {
            // Returns null when nothing is found or when the object is not a T.
            return this.data.GetEditBaseInterface(objectNumber) as T;
        }

        /// <summary>
        /// Returns the item of an object, creating it on first use; null for an object that is not
        /// validated.
        /// </summary>
        public INodeValidationItem GetItem(long objectNumber)
        {
            INodeValidationItem item;
            if (!this.Objects.TryGetValue(objectNumber, out item))
            {
                // A null result is not cached, so an object that is not validated is looked up
                // again on every call.
                item = this.CreateItem(this.FindObject<IGraphicObject>(objectNumber));
                if (item != null)
                {
                    // The item is stored before Initialize runs. If Initialize asks for the same
                    // number again, it finds this item instead of creating a second one, whose Add
                    // would throw on the duplicate key.
                    this.Objects.Add(objectNumber, item);
                    item.Initialize();
                }
            }

            return item;
        }

        private INodeValidationItem CreateItem(IGraphicObject graphicObject)
        {
            // Deleted objects get no item, which keeps them out of the stream.
            if (graphicObject == null || graphicObject.Deleted)
            {
                return null;
            }

            if (graphicObject is IGraphicFunctionBlock)
            {
                return new FunctionBlockValidationItem(this, (IGraphicFunctionBlock)graphicObject);
            }

            if (graphicObject is IGraphicDualSignal)
            {
                return new DualSignalValidationItem(this, (IGraphicDualSignal)graphicObject);
            }

            if (graphicObject is IGraphicSignal)
            {
                return new SignalValidationItem(this, (IGraphicSignal)graphicObject);
            }

            IGraphicSafeParameter parameter = graphicObject as IGraphicSafeParameter;
            // The parent lookup gives null when Parent is not a function block. In that case a
            // hidden, non-diagnostic parameter is not drawn.
            if (parameter != null && IsDrawn(parameter, this.FindObject<IGraphicFunctionBlock>(parameter.Parent)))
            {
                return new ParameterValidationItem(this, parameter);
            }

            return null;
        }

        /// <summary>
        /// A hidden parameter is drawn only as a diagnostic parameter or in a function; a hidden
        /// constant never (FunctionBlock.AddNewParameter, AddNewConstant).
        /// </summary>
        private static bool IsDrawn(IGraphicSafeParameter parameter, IGraphicFunctionBlock fb)
        {
            // For example, a hidden parameter that is not a constant, has no DiagnoseFlag and
            // belongs to a block whose BlockType is not Function gets false and no item. The same
            // parameter under a Function block gets true.
            if (!parameter.Hide)
            {
                return true;
            }

            if (parameter.Constant)
            {
                return false;
            }

            return parameter.DiagnoseFlag || (fb != null && fb.BlockType == BlockType.Function);
        }
    }

    /// <summary>
    /// Base of the object items: the object number, and on which side the item stands.
    /// </summary>
    internal abstract class NodeValidationItem<TData, TGraphic> : INodeValidationItem
        where TData : class
        where TGraphic : GraphicNodeBase
    {
        private readonly ValidationSource source;

        /// <summary>
        /// Only the data-side members are set here, so GraphicValidationSet and GraphicSource stay
        /// null. The cast requires every data object to be an IGraphicObject.
        /// </summary>
        protected NodeValidationItem(DataValidationSet dataValidationSet, TData dataObject)
        {
            this.source = ValidationSource.Data;
            this.DataValidationSet = dataValidationSet;
            this.DataSource = dataObject;
            this.ObjectNumber = ((IGraphicObject)dataObject).ObjNumber;
        }

        /// <summary>
        /// Only the diagram-side members are set here, so DataValidationSet and DataSource stay
        /// null.
        /// </summary>
        protected NodeValidationItem(GraphicValidationSet graphicValidationSet, TGraphic graphicObject)
        {
            this.source = ValidationSource.Graphic;
            this.GraphicValidationSet = graphicValidationSet;
            this.GraphicSource = graphicObject;
            this.ObjectNumber = graphicObject.ObjectNumber;
        }

        public DataValidationSet DataValidationSet { get; private set; }

        public GraphicValidationSet GraphicValidationSet { get; private set; }

        public TData DataSource { get; private set; }

        public TGraphic GraphicSource { get; private set; }

        public long ObjectNumber { get; private set; }

        public ValidationSource Source
        {
            get { return this.source; }
        }

        public object SourceObject
        {
            get { return this.source == ValidationSource.Data ? (object)this.DataSource : this.GraphicSource; }
        }

        /// <summary>
        /// Subclasses read their fields in the override that matches the side the item was built
        /// for.
        /// </summary>
        public void Initialize()
        {
            if (this.source == ValidationSource.Data)
            {
                this.InitializeFromData();
            }
            else
            {
                this.InitializeFromGraphic();
            }
        }

        protected virtual void InitializeFromData()
        {
        }

        protected virtual void InitializeFromGraphic()
        {
        }

        public virtual void Serialize(BinaryWriter writer, bool extended)
        {
            // The concrete type name is written first. Items of different types therefore never
            // serialize alike, even when they share an object number.
            writer.Write(this.GetType().Name);
            writer.Write(this.ObjectNumber);
        }

        public byte[] Serialize(bool extended)
        {
            using (MemoryStream stream = new MemoryStream())
            using (BinaryWriter writer = new BinaryWriter(stream))
            {
                this.Serialize(writer, extended);
                return stream.ToArray();
            }
        }

        public bool Equals(IValidationItem other)
        {
            // Two items are equal when both write the same extended bytes, whichever side each
            // came from.
            return other != null && this.Serialize(true).SequenceEqual(other.Serialize(true));
        }

        public int CompareTo(INodeValidationItem other)
        {
            // Orders items by object number, and any item sorts after null.
            return other == null ? 1 : this.ObjectNumber.CompareTo(other.ObjectNumber);
        }
    }

    /// <summary>
    /// Base of the items of nodes that connections end at (parameters, signals).
    /// </summary>
    internal abstract class ConnectedNodeValidationItem<TData, TGraphic> : NodeValidationItem<TData, TGraphic>, IConnectedNodeValidationItem
        where TData : class
        where TGraphic : GraphicNodeBase
    {
        protected ConnectedNodeValidationItem(DataValidationSet dataValidationSet, TData dataObject)
            : base(dataValidationSet, dataObject)
        {
        }

        protected ConnectedNodeValidationItem(GraphicValidationSet graphicValidationSet, TGraphic graphicObject)
            : base(graphicValidationSet, graphicObject)
        {
        }

        /// <summary>
        /// Each node keeps one connection per direction, and a later Link call replaces the one
        /// stored before.
        /// </summary>
        public ConnectionValidationItem InboundConnection { get; set; }

        public ConnectionValidationItem OutboundConnection { get; set; }

        /// <summary>
        /// Reads the direction from the visible pins of the node: a left pin takes data in, a right
        /// pin gives it out, both is InOut, none is None.
        /// </summary>
        protected DataFlow DeduceDirectionFromGraphic()
        {
            bool left = false;
            bool right = false;
            // The item is enumerated as its diagram node, so this only works for items built on
            // the diagram side. For data-side items GraphicSource is null.
            foreach (GoObject child in this.GraphicSource)
            {
                ConnectionPoint pin = child as ConnectionPoint;
                if (pin != null && pin.Visible)
                {
                    // Pins that are not visible do not count, and pins pointing up or down set
                    // neither flag.
                    left |= pin.LinkDir == GraphicDirection.LINK_LEFT;
                    right |= pin.LinkDir == GraphicDirection.LINK_RIGHT;
                }
            }

            if (left && right)
            {
                return DataFlow.InOut;
            }

            return left ? DataFlow.Inbound : (right ? DataFlow.Outbound : DataFlow.None);
        }
    }

    /// <summary>
    /// A connection: the numbers of the connected nodes it starts at and ends at. From the data
    /// these are OutObjects and InObjects; from the diagram the nodes at the stroke ends.
    /// </summary>
    internal class ConnectionValidationItem : IComparable<ConnectionValidationItem>
    {
        /// <summary>
        /// Only one pair of these fields is set: the data pair or the diagram pair, depending on
        /// the constructor used.
        /// </summary>
        private readonly DataValidationSet dataValidationSet;
        private readonly IGraphicConnection dataSource;
        private readonly GraphicValidationSet graphicValidationSet;
        private readonly MultiStroke graphicSource;

        /// <summary>
        /// Object numbers of the connected nodes, kept sorted and without duplicates by Link.
        /// </summary>
        private List<long> sources = new List<long>();
        private List<long> targets = new List<long>();

        public ConnectionValidationItem(DataValidationSet dataValidationSet, IGraphicConnection dataSource)
        {
            this.dataValidationSet = dataValidationSet;
            this.dataSource = dataSource;
        }

        public ConnectionValidationItem(GraphicValidationSet graphicValidationSet, MultiStroke graphicSource)
        {
            this.graphicValidationSet = graphicValidationSet;
            this.graphicSource = graphicSource;
        }

        public void Initialize()
        {
            // The data side is chosen whenever a data connection was given.
            if (this.dataSource != null)
            {
                // Nodes in OutObjects give data into this connection, so they are linked as
                // outbound. Nodes in InObjects take data from it, so they are linked as inbound.
                this.sources = this.Link(this.dataSource.OutObjects.Select(n => this.dataValidationSet.GetItem(n)), false);
                this.targets = this.Link(this.dataSource.InObjects.Select(n => this.dataValidationSet.GetItem(n)), true);
            }
            else
            {
                this.sources = this.Link(this.graphicValidationSet.FindConnectedNodes(this.graphicSource, false).Select(n => this.graphicValidationSet.GetItem(n)), false);
                this.targets = this.Link(this.graphicValidationSet.FindConnectedNodes(this.graphicSource, true).Select(n => this.graphicValidationSet.GetItem(n)), true);
            }
        }

        /// <summary>
        /// Keeps the connected node items among the given ones and links them to this connection.
        /// </summary>
        private List<long> Link(IEnumerable<INodeValidationItem> items, bool inbound)
        {
            var numbers = new SortedSet<long>();
            foreach (INodeValidationItem item in items)
            {
                // A null item, or an item that is not a connected node, is left out of both the
                // links and the numbers.
                IConnectedNodeValidationItem node = item as IConnectedNodeValidationItem;
                if (node != null)
                {
                    if (inbound)
                    {
                        node.InboundConnection = this;
                    }
                    else
                    {
                        node.OutboundConnection = this;
                    }

                    // The SortedSet drops a repeated number and returns the numbers in ascending
                    // order. For example, nodes 9, 4 and 9 give [4, 9].
                    numbers.Add(item.ObjectNumber);
                }
            }

            return numbers.ToList();
        }

        public void Serialize(BinaryWriter writer, bool extended)
        {
            // Each list is written as its count followed by its numbers.
            writer.Write(this.sources.Count);
            this.sources.ForEach(writer.Write);
            writer.Write(this.targets.Count);
            this.targets.ForEach(writer.Write);
        }

        public int CompareTo(ConnectionValidationItem other)
        {
            // Sources are compared first, and targets only break a tie.
            int result = Compare(this.sources, other.sources);
            return result != 0 ? result : Compare(this.targets, other.targets);
        }

        /// <summary>
        /// Compares the lists element by element, so the first differing number decides. For
        /// example, [3, 7] sorts before [3, 9]. When one list is a prefix of the other, the shorter
        /// list comes first, so [3] sorts before [3, 5].
        /// </summary>
        private static int Compare(List<long> a, List<long> b)
        {
            for (int i = 0; i < a.Count && i < b.Count; i++)
            {
                if (a[i] != b[i])
                {
                    return a[i].CompareTo(b[i]);
                }
            }

            return a.Count.CompareTo(b.Count);
        }
    }

    internal static class ValidationItemWriter
    {
        /// <summary>
        /// Writes whether an item is there, then the item.
        /// </summary>
        public static void Write(this BinaryWriter writer, IValidationItem item, bool extended)
        {
            // The flag lets a reader tell a missing item from an empty one. A null item writes
            // only false.
            writer.Write(item != null);
            if (item != null)
            {
                item.Serialize(writer, extended);
            }
        }
    }
}
