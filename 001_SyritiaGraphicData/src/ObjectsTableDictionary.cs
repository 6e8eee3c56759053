/*
 * A Hashtable of objects keyed by number, whose search returns the first unused number at or above
 * a moving lower bound.
 */
using System.Collections;

namespace Syritia.GraphicData
{
	internal class ObjectsTableDictionary : Hashtable
	{
		internal ObjectsTableDictionary() : base()
		{
		}

		internal long GetNextFreeObjectNumber(ref long minNumber)
		{
			while (Contains(minNumber))
			{
				// Once the bound reaches uint.MaxValue - 1 and that number is taken, the search
				// wraps around to 1.
				if (minNumber == uint.MaxValue - 1)
					minNumber = 0;
				minNumber++;
			}
			long result = minNumber;
			minNumber++;
			return result;
		}
    }
}
