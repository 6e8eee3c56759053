namespace Syritia.ST.Graphic.GraphicSafeEditor
{
    internal partial class SafeEditorController
    {
        /// <summary>
        /// Line grid units from a dual signal's channel one to its channel two
        /// (DualSignal.ArrangeChildren).
        /// </summary>
        internal int SignalHeightFactor
        {
            get { return 4; }
        }
    }
}
