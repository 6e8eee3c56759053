namespace Syritia.ST.Graphic.DataValidation
{
    using System.Collections.Generic;
    using System.IO;
    using System.Linq;
    using Syritia.GraphicData;
    using Syritia.ST.Graphic.GraphicEditorBase;
    using Syritia.ST.Graphic.GraphicSafeEditor;

    /// <summary>
    /// Object type <see cref="Parameter"/>.
    /// </summary>
    internal class ParameterValidationItem : ConnectedNodeValidationItem<IGraphicSafeParameter, GraphicNodeBase>
    {
        /// <summary>
        /// The parameter name, or empty for parameters of an OPL pattern block.
        /// </summary>
        private string name;

        private DataFlow direction;

        private string value;

        public ParameterValidationItem(DataValidationSet dataValidationSet, IGraphicSafeParameter dataObject)
            : base(dataValidationSet, dataObject)
        {
        }

        public ParameterValidationItem(GraphicValidationSet graphicValidationSet, GraphicNodeBase graphicObject)
            : base(graphicValidationSet, graphicObject)
        {
        }

        protected override void InitializeFromData()
        {
            base.InitializeFromData();
            var fb = this.DataValidationSet.FindObject<IGraphicFunctionBlock>(this.DataSource.Parent);

            // Names of OPL pattern parameters are not drawn, so an empty string is used to match
            // the graphic text.
            if (fb != null && fb.BlockType == Syritia.GraphicData.Internal.BlockType.OPLPattern)
            {
                this.name = string.Empty;
            }
            else
            {
                this.name = this.DataSource.ShortName;
            }

            // A constant [Time] field must be as well postfixed with [s].
            if (this.DataSource.Constant)
            {
                if (this.DataSource.DataType == "TIME" || this.DataSource.DataType == "SAFETIME")
                {
                    // Example: a constant of type TIME named "T" becomes "T [s]", matching how the
                    // label is drawn.
                    this.name = this.name + " [s]";
                }
            }

            // A null value is written as empty, because BinaryWriter cannot write null.
            this.value = this.DataSource.CurrentValue ?? "";

            switch (this.DataSource.Connection)
            {
                case Syritia.GraphicData.Internal.FPConnection.Input:
                    this.direction = DataFlow.Inbound;
                    break;
                case Syritia.GraphicData.Internal.FPConnection.Output:
                    this.direction = DataFlow.Outbound;
                    break;
                case Syritia.GraphicData.Internal.FPConnection.InputOutput:
                    this.direction = DataFlow.InOut;
                    break;
                // Any other connection kind becomes Undefined, which the graphic side has to
                // produce as well for a match.
                default:
                    this.direction = DataFlow.Undefined;
                    break;
            }
        }

        protected override void InitializeFromGraphic()
        {
            base.InitializeFromGraphic();

            /*
             * Loop shortcut parameters has no defined data flow
             * They appear very late in several FB
             * They are declared in the same way in different FB
             */
            this.name = this.GraphicSource.Text ?? string.Empty;
            this.direction = this.DeduceDirectionFromGraphic();

            if (this.direction == DataFlow.None)
            {
                /* 
                 * Try to deduce constants from the geometry of their combo box
                 * Unfortunately, it is not always able to retieve the value as not initialized at this point
                 * This leads to differences in validation. At the end it finds a value that don't exist inside the database.
                 * This might be fixed if it is possible to acquire the value using a different way.
                 */
                IEnumerable<GraphicComboBox> combobox = this.GraphicSource.OfType<GraphicComboBox>();
                // Exactly one combo box is taken to mean a constant input; with none or several
                // the node is handled as a variable or an output.
                if (combobox.Count() == 1)
                {
                    // A constant.
                    this.direction = DataFlow.Inbound;
                    this.value = combobox.First().Value;
                }
                else
                {
                    var fb = this.GraphicSource.Parent;
                    // A parameter whose right edge lines up with its parent block's right edge is
                    // taken as an output.
                    if (this.GraphicSource.Right == fb.Right)
                    {
                        // A right side connected parameter.
                        this.direction = DataFlow.Outbound;
                        this.value = string.Empty;
                    }
                    else
                    {
                        // A variable
                        this.value = string.Empty;
                    }
                }
            }
            else
            {
                this.value = string.Empty;
            }
        }

        public override void Serialize(BinaryWriter writer, bool extended)
        {
            base.Serialize(writer, extended);
            // Name, direction and value are written even when not extended, unlike the block and
            // channel fields.
            writer.Write(this.name);
            // The direction is written as its enum name, so renaming a DataFlow member changes the
            // bytes on both sides alike.
            writer.Write(this.direction.ToString());
            writer.Write(this.value);
        }
    }
}
