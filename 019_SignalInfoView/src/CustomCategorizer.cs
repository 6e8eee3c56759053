using Syncfusion.Grouping;

namespace SignalInfoView
{
    /// <summary>
    /// Groups a column's records under the value of another field, so a group sorted by a number
    /// shows a name as its caption.
    /// </summary>
    public class CustomCategorizer : IGroupByColumnCategorizer
    {
        private readonly string categoryField;

        public CustomCategorizer(string categoryField)
        {
            this.categoryField = categoryField;
        }

        public object GetGroupByCategoryKey(SortColumnDescriptor column, bool isForeignKey, Record record)
        {
            return record.GetValue(this.categoryField);
        }
    }
}
