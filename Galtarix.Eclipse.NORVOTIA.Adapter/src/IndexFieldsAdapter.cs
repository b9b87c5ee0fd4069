/*
 * Stores index fields in an OrderedDictionary under caller-given string keys, keeping insertion
 * order so each item can be reached either by key or by zero-based position.
 */
using System;
using System.Collections.Specialized;
using System.Runtime.InteropServices;

namespace Galtarix.Eclipse.NORVOTIA.Adapter
{
  [ClassInterface(ClassInterfaceType.None)]
  [Guid("00040004-BEF2-11CF-9EB0-00AA0017B76B")]
  [ComVisible(true)]
  public class IndexFieldsAdapter : IIndexFieldsAdapter
  {
    private OrderedDictionary m_props = null;

    public IndexFieldsAdapter()
    {
      m_props = new OrderedDictionary();
    }

    public void Add(IIndexFieldAdapter Item, string Key)
    {
      // OrderedDictionary throws on a duplicate or null key.
      m_props.Add(Key, Item);
    }

    public int Count
    {
      get { return m_props.Count; }
    }

    /// <summary>
    /// Any key whose text parses as an integer selects by position, so Item(2) or "2" returns the
    /// third field, never one stored under the key "2". An unknown string key returns null, an
    /// out-of-range position throws, and a null Key fails at ToString.
    /// </summary>
    public IIndexFieldAdapter Item(ref object Key)
    {
      int keyIndex = 0;
      string keyStr = Key.ToString();
      if (Int32.TryParse(keyStr, out keyIndex))
      {
        return m_props[keyIndex] as IIndexFieldAdapter;
      }

      return m_props[keyStr] as IIndexFieldAdapter;
    }

    public void Remove(ref object Key)
    {
      int keyIndex = 0;
      string keyStr = Key.ToString();
      if (Int32.TryParse(keyStr, out keyIndex))
      {
        m_props.RemoveAt(keyIndex);
      }
      else
      {
        m_props.Remove(keyStr);
      }
    }
  }
}
