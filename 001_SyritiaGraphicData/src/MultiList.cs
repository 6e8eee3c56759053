using System.Collections;

namespace Syritia.GraphicData
{
  /// <summary>
  /// Keys kept sorted by the given comparer, each with the list of values added under it in the
  /// order they were added. FirstItem/NextItem walk all values in key order.
  /// </summary>
  public class MultiList
  {
    private SortedList table;
    private int keyIndex;
    private int valueIndex;

    public MultiList()
    {
      table = new SortedList();
    }

    public MultiList(IComparer comparer)
    {
      table = new SortedList(comparer);
    }

    /// <summary>
    /// Number of keys.
    /// </summary>
    public int Count
    {
      get { return table.Count; }
    }

    public void Add(object key, object value)
    {
      ArrayList values = table[key] as ArrayList;
      if (values == null)
      {
        values = new ArrayList();
        table.Add(key, values);
      }
      values.Add(value);
    }

    /// <summary>
    /// The values of the key, or null when the key is not there.
    /// </summary>
    public ArrayList GetValueListByKey(object key)
    {
      return table[key] as ArrayList;
    }

    public bool Contains(object key)
    {
      return table.Contains(key);
    }

    /// <summary>
    /// Removes the key with all its values.
    /// </summary>
    public void Remove(object key)
    {
      table.Remove(key);
    }

    public void Clear()
    {
      table.Clear();
      keyIndex = 0;
      valueIndex = 0;
    }

    /// <summary>
    /// First value of the lowest key, or null when the list is empty.
    /// </summary>
    public object FirstItem()
    {
      keyIndex = 0;
      valueIndex = -1;
      return NextItem();
    }

    /// <summary>
    /// Next value after the one returned last, or null after the last one.
    /// </summary>
    public object NextItem()
    {
      valueIndex++;
      while (keyIndex < table.Count)
      {
        ArrayList values = (ArrayList)table.GetByIndex(keyIndex);
        if (valueIndex < values.Count)
          return values[valueIndex];
        keyIndex++;
        valueIndex = 0;
      }
      return null;
    }
  }
}
