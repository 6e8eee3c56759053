/*
 * Validation item for a signal that serializes the signal name and its data flow direction after
 * the base node data. The data side maps SignalType to a DataFlow value, while the graphic side
 * takes the node text and the direction deduced by the base class.
 */
namespace Syritia.ST.Graphic.DataValidation
{
    using System.IO;
    using Syritia.GraphicData;
    using Syritia.ST.Graphic.GraphicEditorBase;
    using Syritia.ST.Graphic.GraphicSafeEditor;

    /// <summary>
    /// Object type <see cref="Signal"/>.
    /// </summary>
    internal class SignalValidationItem : ConnectedNodeValidationItem<IGraphicSignal, Signal>
    {
        /// <summary>
        /// Written before the direction; both initializers replace a null source with an empty
        /// string.
        /// </summary>
        private string name;

        private DataFlow direction;

        public SignalValidationItem(DataValidationSet dataValidationSet, IGraphicSignal dataObject)
            : base(dataValidationSet, dataObject)
        {
        }

        public SignalValidationItem(GraphicValidationSet graphicValidationSet, Signal graphicObject)
            : base(graphicValidationSet, graphicObject)
        {
        }

        protected override void InitializeFromData()
        {
            base.InitializeFromData();
            this.name = this.DataSource.SignalName ?? string.Empty;
            // Soft output, soft input and soft input-output map to Outbound, Inbound and InOut;
            // None and any other type become Undefined.
            switch (this.DataSource.SignalType)
            {
                case SignalType.SoftOuput:
                    this.direction = DataFlow.Outbound;
                    break;
                case SignalType.SoftInput:
                    this.direction = DataFlow.Inbound;
                    break;
                case SignalType.SoftInputOutput:
                    this.direction = DataFlow.InOut;
                    break;
                case SignalType.None:
                default:
                    this.direction = DataFlow.Undefined;
                    break;
            }
        }

        protected override void InitializeFromGraphic()
        {
            base.InitializeFromGraphic();
            // BinaryWriter.Write throws on a null string, so a signal with null text is given
            // an empty name.
            this.name = this.GraphicSource.Text ?? string.Empty;
            this.direction = this.DeduceDirectionFromGraphic();
        }

        public override void Serialize(BinaryWriter writer, bool extended)
        {
            base.Serialize(writer, extended);
            writer.Write(this.name);
            // The direction is written by its enum name, so both sides must produce the same
            // DataFlow member for the bytes to match.
            writer.Write(this.direction.ToString());
        }
    }
}
