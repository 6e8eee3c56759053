/*
 * A graphic object type adding nothing to the GraphicObject base state.
 */
namespace Syritia.GraphicData.Internal
{
    public class GraphicStatement : GraphicObject, IGraphicStatement
    {
        public GraphicStatement()
            : base()
        {
        }
    }
}
