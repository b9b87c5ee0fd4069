/*
 * Keeps properties in an OrderedDictionary keyed by name in insertion order, reachable from COM by
 * name or by position. Add always stores a new PropertyAdapter, so every stored item is one.
 * Serialize writes the Properties list, and Deserialize replaces all entries through its setter.
 */
using System;
using System.Collections.Specialized;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using Galtarix.Eclipse.Toolkit;

namespace Galtarix.Eclipse.NORVOTIA.Adapter
{
  [ClassInterface(ClassInterfaceType.None)]
  [Guid("00040008-BEF2-11CF-9EB0-00AA0017B76B")]
  [ComVisible(true)]
  public class PropertiesAdapter : IPropertiesAdapter, ISerialize
  {
    private OrderedDictionary m_props = null;

    public PropertiesAdapter()
    {
      m_props = new OrderedDictionary();
    }

    public void Add(string Name, string Value)
    {
      IPropertyAdapter prop = new PropertyAdapter();
      prop.Name = Name;
      prop.Value = Value;
      // Because the name is the key, adding an existing name throws instead of overwriting its
      // value.
      m_props.Add(Name, prop);
    }

    public int Count
    {
      get { return m_props.Count; }
    }

    /// <summary>
    /// Text that parses as an integer, such as "1", returns the second property by position; other
    /// text is looked up by name and returns null when absent.
    /// </summary>
    public IPropertyAdapter Item(ref object Key)
    {
      int keyIndex = 0;
      string keyStr = Key.ToString();
      if (Int32.TryParse(keyStr, out keyIndex))
      {
        return m_props[keyIndex] as IPropertyAdapter;
      }

      return m_props[keyStr] as IPropertyAdapter;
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

    public void RemoveAll()
    {
      m_props.Clear();
    }

    #region ISerialize Members

    public int ClassVersion
    {
      get { return 1; }
    }

    public void Serialize(Serializer serializer)
    {
      serializer.WriteList<PropertyAdapter>("Properties", Properties);
    }

    public void Deserialize(Deserializer deserializer, int classVersion)
    {
      Properties = deserializer.ReadList<PropertyAdapter>("Properties");
    }

    public List<PropertyAdapter> Properties
    {
      get 
      {
        // Each get builds a new list in stored order; the list is a copy, but the PropertyAdapter
        // objects in it are shared.
        List<PropertyAdapter> list = new List<PropertyAdapter>();
        for (int idx = 0; idx < m_props.Count; idx++)
        {
          list.Add(m_props[idx] as PropertyAdapter);
        }
        return list;
      }
      set
      {
        // The setter fills a separate dictionary first, so a duplicate name in value throws before
        // m_props is replaced.
        OrderedDictionary props = new OrderedDictionary();
        for (int idx = 0; idx < value.Count; idx++)
        {
          props.Add(value[idx].Name, value[idx]);
        }
        m_props = props;
      }
    }

    #endregion
  }
}
