/*
 * Orders graphic objects so that those with at least one logic successor come before those with
 * none. Within each group, smaller Left comes first, then smaller Top.
 */
using Syritia.GraphicData.Internal;

namespace Syritia.GraphicData
{
    internal class GraphicObjectsLeftRightComparer : System.Collections.Generic.IComparer<IGraphicObject>
    {
        internal GraphicObjectsLeftRightComparer()
        {
        }

        #region IComparer Members
        /// <summary>
        /// Both arguments must be non-null, since their successor lists are read without a check.
        /// </summary>
        public int Compare(IGraphicObject obj1, IGraphicObject obj2)
        {
            if (obj1.LogicSuccessorObjectList.Count != 0 && obj2.LogicSuccessorObjectList.Count == 0)
                return -1;
            else if (obj1.LogicSuccessorObjectList.Count == 0 && obj2.LogicSuccessorObjectList.Count != 0)
                return 1;
            else if (obj1.Left < obj2.Left)
                return -1;
            else if (obj1.Left > obj2.Left)
                return 1;
            else if (obj1.Top < obj2.Top)
                return -1;
            else if (obj1.Top > obj2.Top)
                return 1;

            return 0;
        }

        #endregion
    }
}
