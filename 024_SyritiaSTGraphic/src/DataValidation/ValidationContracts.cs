using System;
using System.IO;

namespace Syritia.ST.Graphic.DataValidation
{
    /// <summary>
    /// Defines the source of a data validation item.
    /// </summary>
    internal enum ValidationSource
    {
        /// <summary>
        /// Type unknown
        /// </summary>
        None,

        /// <summary>
        /// For internal use only. Indicates, that the
        /// underlying item will be compared to exactly one
        /// item of the other category.
        /// </summary>
        Data,

        /// <summary>
        /// Indicates, that the underlying item is a graphical 
        /// item and may appear multiple times on the corresponding
        /// worksheet.
        /// </summary>
        Graphic
    }

    /// <summary>
    /// Base interface for data validation items. Both graphical- and 
    /// data sources, which are to be compared through data validation, 
    /// must provide data-wise a validation item it's key member.
    /// </summary>
    internal interface IValidationItem : IEquatable<IValidationItem>
    {
        /// <summary>
        /// Gets the source type of this validation item.
        /// </summary>
        ValidationSource Source { get; }

        /// <summary>
        /// Gets the source object of this item. This may be a
        /// graphical data item, or may also help to gather data
        /// (variable-, function block-data) later.
        /// </summary>
        object SourceObject { get; }

        /// <summary>
        /// Initializes the receiving validation item
        /// </summary>
        void Initialize();

        /// <summary>
        /// Serializes the validation item to a byte array for
        /// further "comparison-stream" usage.
        /// </summary>
        /// <returns>Byte array with serialized data.</returns>
        byte[] Serialize(bool extended);

        /// <summary>
        /// Serializes the validation item to a <code>BinaryWriter</code>-Instance
        /// </summary>
        /// <param name="writer">The output stream</param>
        /// <param name="extended">Indicates if an extended set of serialized values is needed (meaning to serialize graphical only data)</param>
        void Serialize(BinaryWriter writer, bool extended);
    }

    /// <summary>
    /// Defines a contract for validation items, which may be connected
    /// graphically (e. g. in a CFC).
    /// </summary>
    internal interface IConnectedNodeValidationItem
    {
        /// <summary>
        /// Gets or sets the incoming connection validation item.
        /// </summary>
        ConnectionValidationItem InboundConnection { get; set; }

        /// <summary>
        /// Gets or sets the outgoing connection validation item.
        /// </summary>
        ConnectionValidationItem OutboundConnection { get; set; }
    }

    /// <summary>
    /// Special validation items for CFC graphic editors. Nodes (Blocks, I / O items)
    /// and connections may have different validation distances. The distance is used
    /// to compare a special block / network, bypassing a certain boundary. This actually
    /// solves the problem, that graphical networks provide various values for a certain 
    /// networknumber, if e. g. a networknumber is used, that has the form 1.x.y.
    /// 
    /// Graphic editors MUST provide unique numbers for a given distance!
    /// </summary>
    internal interface INodeValidationItem : IValidationItem, IComparable<INodeValidationItem>
    {
        /// <summary>
        /// Gets the object number of this item.
        /// </summary>
        long ObjectNumber { get; }
    }
}
