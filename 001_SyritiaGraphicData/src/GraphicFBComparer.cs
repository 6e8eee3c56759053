/*
 * Orders function blocks by row first: smaller Top comes first, and within equal Top, smaller Left
 * comes first. If either argument is null, the two compare as equal.
 */
using System.Collections.Generic;
using Syritia.GraphicData.Internal;

namespace Syritia.GraphicData
{
    internal class GraphicFBComparer : IComparer<IGraphicFunctionBlock>
	{
		internal GraphicFBComparer()
		{
		}

        #region IComparer Members
        public int Compare(IGraphicFunctionBlock obj1, IGraphicFunctionBlock obj2)
        {
            if (obj1 == null) return 0;
            if (obj2 == null) return 0;
            else if (obj1.Top < obj2.Top)
                return -1;
            else if (obj1.Top > obj2.Top)
                return 1;
            else if (obj1.Left < obj2.Left)
                return -1;
            else
                if (obj1.Left > obj2.Left)
                return 1;

            return 0;
        }

        #endregion
    }
}
