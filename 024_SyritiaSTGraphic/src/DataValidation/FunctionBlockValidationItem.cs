/*
 * Validation item for a function block that adds two values to the base node output: whether the
 * block counts as a function block, and its instance name. The data side reads them from BlockType
 * and InstanceName, while the graphic side infers them from the node's shape.
 */
namespace Syritia.ST.Graphic.DataValidation
{
    using System.IO;
    using Syritia.GraphicData;
    using Syritia.GraphicData.Internal;
    using Syritia.ST.Graphic.GraphicSafeEditor;
    using Northwoods.Go;

    /// <summary>
    /// Object type <see cref="FunctionBlock"/>.
    /// </summary>
    internal class FunctionBlockValidationItem : NodeValidationItem<IGraphicFunctionBlock, FunctionBlock>
    {
        private bool isFunctionBlock;
        private string instanceName;

        public FunctionBlockValidationItem(DataValidationSet dataValidationSet, IGraphicFunctionBlock dataObject)
            : base(dataValidationSet, dataObject)
        {
        }

        public FunctionBlockValidationItem(GraphicValidationSet graphicValidationSet, FunctionBlock graphicObject)
            : base(graphicValidationSet, graphicObject)
        {
        }

        protected override void InitializeFromData()
        {
            base.InitializeFromData();
            this.isFunctionBlock = this.DataSource.BlockType == BlockType.FunctionBlock;
            this.instanceName = this.DataSource.InstanceName;
        }

        protected override void InitializeFromGraphic()
        {
            base.InitializeFromGraphic();
            // A block 50 units wide with a hidden instance name is taken as not a function block.
            // Any other width, or a visible name, makes it one, with the instance name text or an
            // empty string when there is no text object.
            if (this.GraphicSource.Width == 50F && !this.GraphicSource.InstanceNameVisible)
            {
                this.isFunctionBlock = false;
                this.instanceName = null;
            }
            else
            {
                this.isFunctionBlock = true;
                if (this.GraphicSource.InstanceNameText != null)
                {
                    this.instanceName = this.GraphicSource.InstanceNameText.Text;
                }
                else
                {
                    this.instanceName = string.Empty;
                }
            }
        }

        public override void Serialize(BinaryWriter writer, bool extended)
        {
            base.Serialize(writer, extended);
            if (extended)
            {
                writer.Write(this.isFunctionBlock);
                // A null name is written as an empty string, so null and empty serialize to the
                // same bytes.
                writer.Write(this.instanceName ?? string.Empty);
            }
        }
    }
}
