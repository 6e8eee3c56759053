/*
 * Holds a flat copy of one graphic object's properties for the clipboard, with fields for several
 * object kinds, such as function blocks, signals, parameters, comments and lines, so that one type
 * can carry any of them. Related objects are referenced by their long object numbers rather than
 * by object references.
 */
namespace Syritia.ST.Graphic.GraphicEditorBase
{
    using System.Collections.Generic;
    using System.Drawing;
    using GraphicData.Internal;
    using GraphicData;

    /// <summary>
    /// Marked serializable so the whole object can pass through serialization; every field type
    /// added here must be serializable too.
    /// </summary>
    [System.Serializable]
    internal class ClipboardData
    {
        /// <summary>
        /// Children are stored by object number, like successors and predecessors, not as object
        /// references.
        /// </summary>
        internal List<long> ChildList = new List<long>();

        /// <summary>
        /// References of all successors.
        /// </summary>
        internal List<long> SuccessorList = new List<long>();

        /// <summary>
        /// References of all predecessor.
        /// </summary>
        internal List<long> PredecessorList = new List<long>();

        /// <summary>
        /// Line geometry is kept as integer points; junction points are kept in a separate list.
        /// </summary>
        internal List<Point> Lines = new List<Point>();

        internal List<Point> JunctionPoints = new List<Point>();

        /// <summary>
        /// Identifies the copied object; ParentObjectNumber holds the parent's object number.
        /// </summary>
        internal long ObjectNumber;

        internal long ParentObjectNumber;

        internal string FBName;

        internal BlockType BlockType;

        internal FBType FBType;

        internal int[] OutDummyPositions;

        internal int[] InDummyPositions;

        internal long HelpID;

        internal string SignalAddress;

        internal string SignalName;

        internal SignalType SignalType;

        internal string CategoryName;

        internal int LocalVariableNumber;

        internal SafeState SafetyState;

        internal string CommentText;

        internal bool Frame;

        internal System.Drawing.Font Font;

        internal System.Drawing.Color TextColor;

        internal FPConnection Connection;

        internal bool AbleToDuplicate;

        internal int MinNumberOfFP;

        internal string FullName;

        internal string ShortName;

        internal bool Hide;

        internal bool Constant;

        internal string CurrentValue;

        internal string DataType;

        internal string MinValue;

        internal string MaxValue;

        internal string ValueChoices;

        internal bool HideContactArea;

        internal bool NameVisible;

        internal bool DiagFlag;

        internal bool ErrorFlag;

        internal Edge Edge;

        internal string SafeNetworkName;

        internal bool IsSafeNetworkBottom;

        internal bool Locked;

        internal bool Certified;

        internal RectangleF SourceRect;

        internal System.DateTime CertifiedTimeStamp;

        internal string CertifyingUser;
    }
}
