/*
 * A graphic object type adding nothing to the GraphicObject base state.
 */
namespace Syritia.GraphicData.Internal
{
	public class GraphicReturn : GraphicObject, IGraphicReturn
	{
		public GraphicReturn() : base()
		{
		}
	}
}
