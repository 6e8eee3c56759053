/*
 * Validation item for a dual signal that records references to its two channel items, read either
 * from the data object's child list or from the graphic node's ChannelOne and ChannelTwo.
 */
namespace Syritia.ST.Graphic.DataValidation
{
    using System.IO;
    using Syritia.GraphicData;
    using Syritia.ST.Graphic.GraphicSafeEditor;
    using Northwoods.Go;

    /// <summary>
    /// Object type <see cref="DualSignal"/>.
    /// </summary>
    internal class DualSignalValidationItem : NodeValidationItem<IGraphicDualSignal, DualSignal>
    {
        private IValidationItem channelOne;
        private IValidationItem channelTwo;

        public DualSignalValidationItem(DataValidationSet dataValidationSet, IGraphicDualSignal dataObject)
            : base(dataValidationSet, dataObject)
        {
        }

        public DualSignalValidationItem(GraphicValidationSet graphicValidationSet, DualSignal graphicObject)
            : base(graphicValidationSet, graphicObject)
        {
        }

        protected override void InitializeFromData()
        {
            base.InitializeFromData();
            // Channel one comes from child index 1 and channel two from index 0, so the data side
            // needs at least two children and writes its channels in the same order as the graphic
            // side.
            this.channelOne = this.DataValidationSet.GetItem(this.DataSource.ChildList[1]);
            this.channelTwo = this.DataValidationSet.GetItem(this.DataSource.ChildList[0]);
        }

        protected override void InitializeFromGraphic()
        {
            base.InitializeFromGraphic();
            this.channelOne = this.GraphicValidationSet.GetItem(this.GraphicSource.ChannelOne);
            this.channelTwo = this.GraphicValidationSet.GetItem(this.GraphicSource.ChannelTwo);
        }

        public override void Serialize(BinaryWriter writer, bool extended)
        {
            base.Serialize(writer, extended);
            // Channel references are written only in extended form, each with false as the flag.
            if (extended)
            {
                writer.Write(this.channelOne, false);
                writer.Write(this.channelTwo, false);
            }
        }
    }
}
