/*
 * Declares small enumerations for line direction, link test results and connection point shapes,
 * plus a struct holding a line counter and two points.
 */
using System.Drawing;
using System.Windows.Forms;
using Syritia.GraphicData;
using Syritia.ST.AFIntegration;

namespace Syritia.ST.Graphic.GraphicEditorBase
{
    #region Enumerations

    enum LineDir
    {
        // $CSUnusedVariable$
        horizontal = 0,    
        // $CSUnusedVariable$
        vertical = 1
    }

    enum LinkTest 
    {
        NoLinkObject,
        LinkAllowed,
        LinkForbidden
    }

    enum ConnectionPointType { Ellipse, Square, Diamond, Cross } 
    #endregion

    internal struct DirectLine
    {
        internal long lineCounter;
        internal Point fromPoint;
        internal Point rePoint;
    }
}
