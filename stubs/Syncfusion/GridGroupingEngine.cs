// Stand-in for the grid library's grouping engine (Syncfusion.Grouping and the table descriptors of
// Syncfusion.Windows.Forms.Grid.Grouping), the members that 019 SignalInfoView calls: records of a
// bound list, sorted and grouped by the grouped columns (comparer, categorizer), groups that expand
// and collapse, and the display rows (group captions and records) the grid shows.
namespace Syncfusion.Grouping
{
    using System.Collections;
    using System.Collections.Generic;
    using System.ComponentModel;

    /// <summary>A row the grid shows; GroupLevel 1 is the outermost group.</summary>
    public class Element
    {
        public int GroupLevel { get; internal set; }

        internal int Height;
    }

    /// <summary>One item of the bound list.</summary>
    public class Record
    {
        private readonly object data;
        private readonly PropertyDescriptorCollection properties;

        internal Record(object data, PropertyDescriptorCollection properties)
        {
            this.data = data;
            this.properties = properties;
        }

        public object GetData()
        {
            return this.data;
        }

        public object GetValue(string fieldName)
        {
            PropertyDescriptor property = this.properties.Find(fieldName, true);
            return property == null ? null : property.GetValue(this.data);
        }

        /// <summary>The grid row that shows the record, -1 when it is in a collapsed group.</summary>
        public virtual int GetRowIndex()
        {
            // This stub's base record always answers -1; GridRecord, the only record the table
            // here builds, overrides it with the row it is laid out in.
            return -1;
        }

        internal PropertyDescriptor GetProperty(string fieldName)
        {
            return this.properties.Find(fieldName, true);
        }
    }

    /// <summary>Gives the category (the group) a record falls in for a grouped column.</summary>
    public interface IGroupByColumnCategorizer
    {
        object GetGroupByCategoryKey(SortColumnDescriptor column, bool isForeignKey, Record record);
    }

    /// <summary>A column that records are sorted and grouped by.</summary>
    public class SortColumnDescriptor
    {
        public SortColumnDescriptor(string name)
        {
            this.Name = name;
        }

        public string Name { get; set; }

        /// <summary>Compares two values of the column; the default compares them as they are.</summary>
        public IComparer Comparer { get; set; }

        /// <summary>Gives a record's category; the default is the column's value.</summary>
        public IGroupByColumnCategorizer Categorizer { get; set; }
    }

    /// <summary>The records of a table in the order they are shown.</summary>
    public class RecordsCollection : IEnumerable<Record>
    {
        internal readonly List<Record> List = new List<Record>();

        public int Count
        {
            get { return this.List.Count; }
        }

        public Record this[int index]
        {
            get { return this.List[index]; }
        }

        public int IndexOf(Record record)
        {
            return this.List.IndexOf(record);
        }

        public IEnumerator<Record> GetEnumerator()
        {
            return this.List.GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return this.List.GetEnumerator();
        }
    }
}

namespace Syncfusion.Windows.Forms.Grid.Grouping
{
    using System;
    using System.Collections;
    using System.Collections.Generic;
    using System.Collections.ObjectModel;
    using System.ComponentModel;
    using Syncfusion.Grouping;

    public abstract class GridEngineFactoryBase
    {
        public abstract GridEngine CreateEngine();
    }

    public class GroupingEngineFactory : GridEngineFactoryBase
    {
        public override GridEngine CreateEngine()
        {
            return new GridEngine();
        }
    }

    /// <summary>The factory a grid takes its engine from when it is created.</summary>
    public static class GridEngineFactory
    {
        public static GridEngineFactoryBase Factory { get; set; }
    }

    /// <summary>A grid's engine: the table's descriptor and the table built from the bound list.</summary>
    public class GridEngine
    {
        public GridEngine()
        {
            this.TableDescriptor = new GridTableDescriptor();
            this.Table = new GridTable(this.TableDescriptor);
        }

        public GridTableDescriptor TableDescriptor { get; private set; }

        public GridTable Table { get; private set; }
    }

    public class GridGroupOptions
    {
        public GridGroupOptions()
        {
            this.ShowCaption = true;
            this.ShowCaptionPlusMinus = true;
            this.ShowColumnHeaders = true;
            this.IsExpandedInitialValue = true;
        }

        /// <summary>The caption of a group: {Category}, {CategoryName} and {RecordCount} are filled in.</summary>
        public string CaptionText { get; set; }

        public bool IsExpandedInitialValue { get; set; }

        public bool ShowCaption { get; set; }

        public bool ShowCaptionPlusMinus { get; set; }

        public bool ShowGroupHeader { get; set; }

        public bool ShowGroupIndentAsCoveredRange { get; set; }

        public bool ShowColumnHeaders { get; set; }

        public bool ShowSummaries { get; set; }
    }

    public class GridTableOptions
    {
        public GridTableOptions()
        {
            this.CaptionRowHeight = 22;
            this.DefaultColumnWidth = 65;
            this.IndentWidth = 16;
            this.ShowRowHeader = true;
        }

        public int CaptionRowHeight { get; set; }

        public int DefaultColumnWidth { get; set; }

        public int IndentWidth { get; set; }

        public bool ShowRecordPlusMinus { get; set; }

        public bool ShowRowHeader { get; set; }

        public bool ShowTableIndent { get; set; }
    }

    public class GridTableDescriptorAppearance
    {
        public GridTableDescriptorAppearance()
        {
            this.AnyRecordFieldCell = new GridTableCellStyleInfo();
            this.RecordFieldCell = new GridTableCellStyleInfo();
            this.AlternateRecordFieldCell = new GridTableCellStyleInfo();
            this.GroupCaptionCell = new GridTableCellStyleInfo();
        }

        public GridTableCellStyleInfo AnyRecordFieldCell { get; private set; }

        public GridTableCellStyleInfo RecordFieldCell { get; private set; }

        public GridTableCellStyleInfo AlternateRecordFieldCell { get; private set; }

        public GridTableCellStyleInfo GroupCaptionCell { get; private set; }
    }

    public class GridColumnDescriptorAppearance
    {
        public GridColumnDescriptorAppearance()
        {
            this.AnyRecordFieldCell = new GridTableCellStyleInfo();
            this.RecordFieldCell = new GridTableCellStyleInfo();
            this.AlternateRecordFieldCell = new GridTableCellStyleInfo();
        }

        public GridTableCellStyleInfo AnyRecordFieldCell { get; private set; }

        public GridTableCellStyleInfo RecordFieldCell { get; private set; }

        public GridTableCellStyleInfo AlternateRecordFieldCell { get; private set; }
    }

    /// <summary>A column of the table: its name, the field it shows and how its cells look.</summary>
    public class GridColumnDescriptor
    {
        public GridColumnDescriptor()
        {
            this.AllowSort = true;
            this.Appearance = new GridColumnDescriptorAppearance();
        }

        public GridColumnDescriptor(string name, string mappingName)
            : this()
        {
            this.Name = name;
            this.MappingName = mappingName;
        }

        public string Name { get; set; }

        public string MappingName { get; set; }

        public bool AllowSort { get; set; }

        public bool ReadOnly { get; set; }

        public GridColumnDescriptorAppearance Appearance { get; private set; }
    }

    public class GridColumnDescriptorCollection : Collection<GridColumnDescriptor>
    {
        public GridColumnDescriptor this[string name]
        {
            get
            {
                foreach (GridColumnDescriptor column in this)
                {
                    if (column.Name == name)
                    {
                        return column;
                    }
                }

                return null;
            }
        }

        public void AddRange(GridColumnDescriptor[] columns)
        {
            foreach (GridColumnDescriptor column in columns)
            {
                this.Add(column);
            }
        }
    }

    /// <summary>A column that is shown, by its column name.</summary>
    public class GridVisibleColumnDescriptor
    {
        public GridVisibleColumnDescriptor(string name)
        {
            this.Name = name;
        }

        public string Name { get; private set; }
    }

    public class GridVisibleColumnDescriptorCollection : Collection<GridVisibleColumnDescriptor>
    {
        public void AddRange(GridVisibleColumnDescriptor[] columns)
        {
            foreach (GridVisibleColumnDescriptor column in columns)
            {
                this.Add(column);
            }
        }
    }

    /// <summary>The columns the records are grouped by, outermost first.</summary>
    public class GridTableDescriptorGroupedColumns : Collection<SortColumnDescriptor>
    {
        internal event EventHandler Changed;

        public bool Contains(string name)
        {
            return this.IndexOf(name) >= 0;
        }

        public bool Remove(string name)
        {
            int index = this.IndexOf(name);
            if (index >= 0)
            {
                this.RemoveAt(index);
            }

            return index >= 0;
        }

        protected override void InsertItem(int index, SortColumnDescriptor item)
        {
            base.InsertItem(index, item);
            this.OnChanged();
        }

        protected override void RemoveItem(int index)
        {
            base.RemoveItem(index);
            this.OnChanged();
        }

        protected override void SetItem(int index, SortColumnDescriptor item)
        {
            base.SetItem(index, item);
            this.OnChanged();
        }

        protected override void ClearItems()
        {
            base.ClearItems();
            this.OnChanged();
        }

        private int IndexOf(string name)
        {
            for (int i = 0; i < this.Count; i++)
            {
                if (this[i].Name == name)
                {
                    return i;
                }
            }

            return -1;
        }

        private void OnChanged()
        {
            if (this.Changed != null)
            {
                this.Changed(this, EventArgs.Empty);
            }
        }
    }

    /// <summary>How the table looks and is grouped.</summary>
    public class GridTableDescriptor
    {
        public GridTableDescriptor()
        {
            this.AllowNew = true;
            this.AllowRemove = true;
            this.Appearance = new GridTableDescriptorAppearance();
            this.ChildGroupOptions = new GridGroupOptions();
            this.TopLevelGroupOptions = new GridGroupOptions();
            this.TableOptions = new GridTableOptions();
            this.Columns = new GridColumnDescriptorCollection();
            this.VisibleColumns = new GridVisibleColumnDescriptorCollection();
            this.GroupedColumns = new GridTableDescriptorGroupedColumns();
        }

        public bool AllowNew { get; set; }

        public bool AllowRemove { get; set; }

        public GridTableDescriptorAppearance Appearance { get; private set; }

        public GridGroupOptions ChildGroupOptions { get; private set; }

        public GridGroupOptions TopLevelGroupOptions { get; private set; }

        public GridTableOptions TableOptions { get; private set; }

        public GridColumnDescriptorCollection Columns { get; private set; }

        /// <summary>The columns shown, in order; when none are named, all columns are shown.</summary>
        public GridVisibleColumnDescriptorCollection VisibleColumns { get; private set; }

        public GridTableDescriptorGroupedColumns GroupedColumns { get; private set; }

        internal GridColumnDescriptor GetVisibleColumn(int index)
        {
            return this.VisibleColumns.Count == 0 ? this.Columns[index] : this.Columns[this.VisibleColumns[index].Name];
        }

        internal int VisibleColumnCount
        {
            get { return this.VisibleColumns.Count == 0 ? this.Columns.Count : this.VisibleColumns.Count; }
        }
    }

    /// <summary>A group of records with the same category for its grouped column.</summary>
    internal class GridGroup
    {
        internal readonly List<GridGroup> Groups = new List<GridGroup>();
        internal readonly List<GridRecord> Records = new List<GridRecord>();
        internal GridGroup Parent;
        internal GridCaptionRow CaptionRow;
        internal object Category;
        internal string Path = string.Empty;
        internal int Level;

        internal int RecordCount
        {
            get
            {
                int count = this.Records.Count;
                foreach (GridGroup group in this.Groups)
                {
                    count += group.RecordCount;
                }

                return count;
            }
        }
    }

    public class GridCaptionRow : Element
    {
        internal GridCaptionRow(GridGroup group)
        {
            this.ParentGroup = group;
            this.GroupLevel = group.Level;
        }

        internal GridGroup ParentGroup { get; private set; }
    }

    public class GridRecordRow : Element
    {
        internal GridRecordRow(GridRecord record)
        {
            this.ParentRecord = record;
        }

        public GridRecord ParentRecord { get; private set; }

        internal bool IsAlternate;
    }

    public class GridRecord : Record
    {
        private readonly GridTable table;

        internal GridRecord(GridTable table, object data, PropertyDescriptorCollection properties)
            : base(data, properties)
        {
            this.table = table;
            this.Row = new GridRecordRow(this);
        }

        internal GridRecordRow Row { get; private set; }

        internal GridGroup Group;

        internal int Position;

        internal bool IsExpanded;

        /// <summary>Expands the record's own nested rows; a record of a flat list has none.</summary>
        public void SetExpanded(bool expanded, bool recurse, bool setCurrentRecord)
        {
            // The stub only stores the flag: recurse and setCurrentRecord are ignored and no
            // layout follows, while the library's call can also expand nested records and make the
            // record current.
            this.IsExpanded = expanded;
        }

        /// <summary>Makes the record's cell of that field the current cell, opening its groups.</summary>
        public void SetCurrent(string fieldName)
        {
            this.table.SetCurrent(this, fieldName);
        }

        public override int GetRowIndex()
        {
            return this.table.RowIndexOf(this.Row);
        }
    }

    /// <summary>The bound list's records, sorted and grouped, and the rows shown for them.</summary>
    public class GridTable
    {
        private readonly Dictionary<string, bool> expanded = new Dictionary<string, bool>();
        private IList list;
        private PropertyDescriptorCollection properties = new PropertyDescriptorCollection(null);
        private GridGroup root = new GridGroup();

        internal GridTable(GridTableDescriptor tableDescriptor)
        {
            this.TableDescriptor = tableDescriptor;
            this.Records = new RecordsCollection();
            this.Rows = new List<Element>();
        }

        internal event EventHandler LayoutChanging;

        internal event EventHandler LayoutChanged;

        internal Action<GridRecord, string> CurrentRecordRequested;

        public GridTableDescriptor TableDescriptor { get; private set; }

        public RecordsCollection Records { get; private set; }

        /// <summary>The rows shown; grid row i is Rows[i - 1].</summary>
        internal List<Element> Rows { get; private set; }

        public void ExpandAllGroups()
        {
            this.SetAllExpanded(this.root, true);
            this.Layout();
        }

        public void CollapseAllGroups()
        {
            this.SetAllExpanded(this.root, false);
            this.Layout();
        }

        internal PropertyDescriptor GetProperty(string fieldName)
        {
            return this.properties.Find(fieldName, true);
        }

        internal void Build(IList list, PropertyDescriptorCollection properties)
        {
            this.list = list ?? new object[0];
            this.properties = properties ?? new PropertyDescriptorCollection(null);
            List<GridRecord> records = new List<GridRecord>();
            foreach (object item in this.list)
            {
                records.Add(new GridRecord(this, item, this.properties) { Position = records.Count });
            }

            IList<SortColumnDescriptor> grouped = this.TableDescriptor.GroupedColumns;
            records.Sort((a, b) =>
            {
                foreach (SortColumnDescriptor column in grouped)
                {
                    object x = a.GetValue(column.Name);
                    object y = b.GetValue(column.Name);
                    int result = (column.Comparer ?? Comparer.Default).Compare(x, y);
                    if (result != 0)
                    {
                        return result;
                    }
                }

                return a.Position - b.Position;
            });

            this.Records.List.Clear();
            this.Records.List.AddRange(records);
            this.root = new GridGroup();
            this.BuildGroups(this.root, records);
            this.Layout();
        }

        internal void Rebuild()
        {
            this.Build(this.list, this.properties);
        }

        internal int RowIndexOf(Element row)
        {
            int index = this.Rows.IndexOf(row);
            return index < 0 ? -1 : index + 1;
        }

        internal void Toggle(GridCaptionRow caption)
        {
            GridGroup group = caption.ParentGroup;
            this.expanded[group.Path] = !this.IsExpanded(group);
            this.Layout();
        }

        internal bool IsExpanded(GridGroup group)
        {
            bool value;
            return this.expanded.TryGetValue(group.Path, out value) ? value : this.TableDescriptor.ChildGroupOptions.IsExpandedInitialValue;
        }

        internal void SetCurrent(GridRecord record, string fieldName)
        {
            bool opened = false;
            for (GridGroup group = record.Group; group != null && group.Level > 0; group = group.Parent)
            {
                if (!this.IsExpanded(group))
                {
                    this.expanded[group.Path] = opened = true;
                }
            }

            if (opened)
            {
                this.Layout();
            }

            if (this.CurrentRecordRequested != null)
            {
                this.CurrentRecordRequested(record, fieldName);
            }
        }

        private void BuildGroups(GridGroup parent, List<GridRecord> records)
        {
            IList<SortColumnDescriptor> grouped = this.TableDescriptor.GroupedColumns;
            if (parent.Level == grouped.Count)
            {
                foreach (GridRecord record in records)
                {
                    record.Group = parent;
                    parent.Records.Add(record);
                }

                return;
            }

            SortColumnDescriptor column = grouped[parent.Level];
            Dictionary<GridGroup, List<GridRecord>> members = new Dictionary<GridGroup, List<GridRecord>>();
            GridGroup group = null;
            foreach (GridRecord record in records)
            {
                object category = column.Categorizer != null ? column.Categorizer.GetGroupByCategoryKey(column, false, record) : record.GetValue(column.Name);
                if (group == null || !object.Equals(category, group.Category))
                {
                    group = new GridGroup { Parent = parent, Category = category, Level = parent.Level + 1 };
                    group.Path = parent.Path + "/" + column.Name + "=" + category;
                    group.CaptionRow = new GridCaptionRow(group);
                    parent.Groups.Add(group);
                    members[group] = new List<GridRecord>();
                }

                members[group].Add(record);
            }

            foreach (GridGroup child in parent.Groups)
            {
                this.BuildGroups(child, members[child]);
            }
        }

        private void SetAllExpanded(GridGroup group, bool value)
        {
            foreach (GridGroup child in group.Groups)
            {
                this.expanded[child.Path] = value;
                this.SetAllExpanded(child, value);
            }
        }

        private void Layout()
        {
            if (this.LayoutChanging != null)
            {
                this.LayoutChanging(this, EventArgs.Empty);
            }

            this.Rows.Clear();
            this.AddRows(this.root);
            if (this.LayoutChanged != null)
            {
                this.LayoutChanged(this, EventArgs.Empty);
            }
        }

        private void AddRows(GridGroup group)
        {
            if (group.Level > 0)
            {
                if (this.TableDescriptor.ChildGroupOptions.ShowCaption)
                {
                    this.Rows.Add(group.CaptionRow);
                }

                if (!this.IsExpanded(group))
                {
                    return;
                }
            }

            foreach (GridGroup child in group.Groups)
            {
                this.AddRows(child);
            }

            for (int i = 0; i < group.Records.Count; i++)
            {
                group.Records[i].Row.GroupLevel = group.Level;
                group.Records[i].Row.IsAlternate = i % 2 == 1;
                this.Rows.Add(group.Records[i].Row);
            }
        }

        internal string GetCaption(GridGroup group)
        {
            string text = this.TableDescriptor.ChildGroupOptions.CaptionText ?? "{CategoryName}: {Category} - {RecordCount} Items";
            return text.Replace("{Category}", Convert.ToString(group.Category)).Replace("{CategoryName}", this.TableDescriptor.GroupedColumns[group.Level - 1].Name).Replace("{RecordCount}", group.RecordCount.ToString());
        }
    }
}
