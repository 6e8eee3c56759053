namespace Syritia.ST.Graphic.GraphicSafeEditor
{
    using Northwoods.Go;

    /// <summary>
    /// ContextTool sublass to allow multiple selections
    /// </summary>
    internal class ContextTool : GoToolContext
    {
        /// <summary>
        /// Default Constructor
        /// </summary>
        /// <param name="v">The graphical view</param>
        public ContextTool(GoView v) :
            base(v)
        {            
            // SingleSelection is switched off so a context click keeps an existing multiple
            // selection.
            this.SingleSelection = false;
        }
    }
}
