/*
 * A graphic object that carries a label name, stored and returned unchanged, alongside the
 * GraphicObject base state.
 */
namespace Syritia.GraphicData.Internal
{
    public class GraphicLabel : GraphicObject, IGraphicLabel
    {
        private string labelName;

        public GraphicLabel()
            : base()
        {
        }

        public string LabelName
        {
            get { return labelName; }
            set { labelName = value; }
        }
    }
}
