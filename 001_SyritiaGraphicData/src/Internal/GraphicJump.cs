/*
 * A graphic object that adds a jump name, stored and returned unchanged.
 */
namespace Syritia.GraphicData.Internal
{
	public class GraphicJump : GraphicObject, IGraphicJump
	{
        private string jumpName;

		public GraphicJump() : base()
		{
		}

        public string JumpName
        {
            get { return jumpName; }
            set { jumpName = value; }
        }
	}
}
