using System.Drawing;

namespace Syritia.ST.Graphic.GraphicEditorBase
{
    /// <summary>
    /// Mode of the editor; the Controller sets the edit permissions from it.
    /// </summary>
    internal enum ViewMode
    {
        None,
        Edit,
        Online,
        ReadOnly,
        ViewOnly,
        DeviceView,
        AlwaysView
    }

    /// <summary>
    /// State of a safe network.
    /// </summary>
    internal enum SafeNetworkState
    {
        Undefined,
        Editable,
        Locked,
        Certified
    }

    /// <summary>
    /// What a dragging preview holds; None (the default) is a mixed or empty preview.
    /// </summary>
    internal enum DraggingObjects
    {
        None,
        OnlyFuFb,
        OnlyInputSignal,
        OnlyOutputSignal,
        OnlyDualSignal,
        OnlyInputConnector,
        OnlyOutputConnector,
        OnlyFreeConnector
    }

    /// <summary>
    /// What the dragging tool is doing.
    /// </summary>
    internal enum DraggingAction
    {
        Default,
        MoveSafeNetwork
    }

    /// <summary>
    /// Sub-hints passed to Changed; apart from the GraphicNodeBase and MultiStroke constants.
    /// </summary>
    internal enum ChangedEvents
    {
        ChildVisibility = 10060,
        BoundsAndAnnotationsArranged = 10061
    }

    /// <summary>
    /// Kind of a print navigation helper.
    /// </summary>
    internal enum PrintNavigationHelperType
    {
        PageConnector,
        LineConnector,
        PageNumber,
        Constructor
    }

    /// <summary>
    /// A start or end point of a route: its grid point and its LinkDirection bits.
    /// </summary>
    internal class RoutePoints
    {
        internal Point AnchorPoint;

        internal byte direction;
    }
}

namespace Syritia.GraphicData.Internal
{
    /// <summary>
    /// Directions of the editor. Names that mean the same side share a value (Up/Top/dirUp/LINK_TOP
    /// and so on); None, Empty, Undefined and Unknown all mean that no direction is given, which
    /// DoAutoPlacement tests as Empty.
    /// </summary>
    internal enum GraphicDirection
    {
        None = 0,
        NONE = None,
        Empty = None,
        Undefined = None,
        Unknown = None,
        Up = 1,
        Top = Up,
        dirUp = Up,
        LINK_TOP = Up,
        Down = 2,
        Bottom = Down,
        dirDown = Down,
        LINK_DOWN = Down,
        Left = 3,
        dirLeft = Left,
        LINK_LEFT = Left,
        Right = 4,
        dirRight = Right,
        LINK_RIGHT = Right,
        LeftDown = 5,
        RightUp = 6,
        Rechtwinklig21 = 7,
        Rechtwinklig22 = 8,
        Count = 9
    }
}
