/*
 * A graphic object that adds a connector name, a plain stored string, to the GraphicObject base
 * state.
 */
namespace Syritia.GraphicData.Internal
{
	public class GraphicConnector : GraphicObject, IGraphicConnector
	{
        private string connectorName;

		public GraphicConnector() : base()
		{
		}

        public string ConnectorName
        {
            get { return connectorName; }
            set { connectorName = value; }
        }
	}
}
