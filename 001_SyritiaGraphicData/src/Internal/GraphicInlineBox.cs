/*
 * A graphic object type with no state beyond the GraphicObject base.
 */
namespace Syritia.GraphicData.Internal
{
	public class GraphicInlineBox : GraphicObject, IGraphicInlineBox
	{
		public GraphicInlineBox() : base()
		{
		}
	}
}
