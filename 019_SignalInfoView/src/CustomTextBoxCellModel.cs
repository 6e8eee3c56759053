using Syncfusion.Windows.Forms.Grid;

namespace SignalInfoView
{
    /// <summary>
    /// The text box cell type the Value column is edited with, registered as "CustomText".
    /// </summary>
    public class CustomTextBoxCellModel : GridTextBoxCellModel
    {
        public CustomTextBoxCellModel(GridModel grid)
            : base(grid)
        {
        }
    }
}
