using System.Collections.Specialized;
using System.Runtime.InteropServices;

namespace Galtarix.Eclipse.NORVOTIA.Adapter
{
  #region IValuesAdapter
  /// <summary>
  /// Exposes the collection of Value objects.
  /// </summary>
  /// <remarks>This collection is only accessible from script.</remarks>
  [ComVisible(true)]
  [Guid("00050003-BEF2-11CF-9EB0-00AA0017B76B")]
  public interface IValuesAdapter
  {
    /// <summary>
    /// Adds an object to the collection.
    /// </summary>
    /// <param name="Item">The object to add.</param>
    /// <param name="Key">The key to identify the object.</param>
    void Add(IValueAdapter Item, string Key);
    /// <summary>
    /// Number of elements in the Values collection.
    /// </summary>
    int Count { get; }
    /// <summary>
    /// Returns a Value object using the specified key.
    /// </summary>
    /// <param name="Key">A String containing the name of the Value object you want to return.</param>
    /// <returns>The Value object.</returns>
    IValueAdapter Item(ref object Key);
    /// <summary>
    /// Removes a Value object from the Values collection.
    /// </summary>
    /// <param name="Key">A String containing the name of the Value object you want to remove.</param>
    void Remove(ref object Key);
    /// <summary>
    /// Removes all Value objects from the Values collection.
    /// </summary>
    void RemoveAll();
  }
  #endregion

  #region ValuesAdapter
  /// <summary>
  /// Collection of Value objects, accessible by key or by index.
  /// </summary>
  [ComVisible(true)]
  [ClassInterface(ClassInterfaceType.None)]
  [Guid("00050004-BEF2-11CF-9EB0-00AA0017B76B")]
  public class ValuesAdapter : IValuesAdapter
  {
    /// <summary>
    /// Entries keep insertion order, so each is reachable by its string key or by its zero-based
    /// position.
    /// </summary>
    private OrderedDictionary m_props;

    public ValuesAdapter()
    {
      m_props = new OrderedDictionary();
    }

    public void Add(IValueAdapter Item, string Key)
    {
      // Keys compare case-sensitively; a duplicate key throws ArgumentException and a null key
      // throws ArgumentNullException.
      m_props.Add(Key, Item);
    }

    public int Count
    {
      get { return m_props.Count; }
    }

    /// <summary>
    /// A key whose text parses as an integer is always read as a position, so an entry added under
    /// a digit-only key such as "3" can be reached only by position. After adding "A" then "B",
    /// both 1 and "B" return the second entry. A null Key throws NullReferenceException.
    /// </summary>
    public IValueAdapter Item(ref object Key)
    {
      int index = 0;
      string keyText = Key.ToString();
      if (int.TryParse(keyText, out index))
        return m_props[index] as IValueAdapter;
      // An unknown key returns null rather than throwing.
      return m_props[(object)keyText] as IValueAdapter;
    }

    /// <summary>
    /// Keys are read as in Item. Removing by position moves every later entry down one: removing 0
    /// from A, B, C leaves B at 0. An unknown key is ignored, but an out-of-range position throws.
    /// </summary>
    public void Remove(ref object Key)
    {
      int index = 0;
      string keyText = Key.ToString();
      if (int.TryParse(keyText, out index))
      {
        m_props.RemoveAt(index);
        return;
      }
      m_props.Remove(keyText);
    }

    public void RemoveAll()
    {
      m_props.Clear();
    }
  }
  #endregion

  #region IValueAdapter
  /// <summary>
  /// Exposes the properties of a Value object.
  /// </summary>
  /// <remarks>The Value collection is only accessible from script.</remarks>
  [ComVisible(true)]
  [Guid("00050005-BEF2-11CF-9EB0-00AA0017B76B")]
  public interface IValueAdapter
  {
    /// <summary>
    /// Data type of the Galtarix Capture field as defined in the data definition of the related batch class.
    /// </summary>
    short DataType { get; }
    /// <summary>
    /// Destination of the Value object.
    /// </summary>
    string Destination { get; }
    /// <summary>
    /// Name of the Value object as specified in the batch class field. Also used as the indexed string value.
    /// </summary>
    string SourceName { get; }
    /// <summary>
    /// Type of Value object. This is an enum, FieldType.
    /// </summary>
    short SourceType { get; }
    /// <summary>
    /// Value of the Value object.
    /// </summary>
    string Value { get; }
    /// <summary>
    /// Name of Value object if SourceType is Table.
    /// </summary>
    string TableName { get; }
    /// <summary>
    /// Returns a value stored in the Value object.
    /// </summary>
    /// <param name="lKey">The index of the value to return.</param>
    /// <returns>The String value stored in the Value object.</returns>
    string RowValue(int lKey);
    /// <summary>
    /// Returns an Array of a Table Value object.
    /// </summary>
    /// <param name="Key">The key to identify the object.</param>
    /// <returns>The Value object's value.</returns>
    object RowValues(ref object Key);
    /// <summary>
    /// Number of values stored in the Value object.
    /// </summary>
    int RowsCount { get; }
  }
  #endregion

  #region ValueAdapter
  /// <summary>
  /// A single Value object.
  /// </summary>
  [ComVisible(true)]
  [ClassInterface(ClassInterfaceType.None)]
  [Guid("00050006-BEF2-11CF-9EB0-00AA0017B76B")]
  public class ValueAdapter : IValueAdapter
  {
    public ValueAdapter()
    {
    }

    /// <summary>
    /// With ClassInterfaceType.None, COM callers see only IValueAdapter, so these setters work only
    /// from .NET code holding ValueAdapter.
    /// </summary>
    public short DataType { get; set; }

    public string Destination { get; set; }

    public string SourceName { get; set; }

    public short SourceType { get; set; }

    public string Value { get; set; }

    public string RowValue(int lKey)
    {
      return string.Empty;
    }

    public string TableName
    {
      get { return string.Empty; }
    }

    public object RowValues(ref object Key)
    {
      return null;
    }

    public int RowsCount
    {
      get { return 0; }
    }
  }
  #endregion

}
