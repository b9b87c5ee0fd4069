/*
 * Keeps links in an OrderedDictionary keyed by destination in insertion order, and exposes them to
 * COM by key or position. Add always wraps its arguments in a new LinkAdapter, so every stored
 * item is a LinkAdapter. Serialize writes the list produced by Links, and Deserialize replaces the
 * whole dictionary through the Links setter.
 */
using System;
using System.Collections.Specialized;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using Galtarix.Eclipse.Toolkit;

namespace Galtarix.Eclipse.NORVOTIA.Adapter
{
  [ClassInterface(ClassInterfaceType.None)]
  [Guid("0004000C-BEF2-11CF-9EB0-00AA0017B76B")]
  [ComVisible(true)]
  public class LinksAdapter : ILinksAdapter, ISerialize
  {
    private OrderedDictionary m_props = null;

    public LinksAdapter()
    {
      m_props = new OrderedDictionary();
    }

    public void Add(string source, short sourceType, string destination)
    {
      ILinkAdapter link = new LinkAdapter()
      {
        Destination = destination,
        Source = source,
        SourceType = sourceType
      };

      // Because destination is the key, a second Add with the same destination throws.
      m_props.Add(destination, link);
    }

    public int Count
    {
      get { return m_props.Count; }
    }

    /// <summary>
    /// Text such as "0" selects by zero-based position; any other text is looked up as a
    /// destination.
    /// </summary>
    public ILinkAdapter Item(ref object Key)
    {
      int keyIndex = 0;
      string keyStr = Key.ToString();
      if (Int32.TryParse(keyStr, out keyIndex))
      {
        return m_props[keyIndex] as ILinkAdapter;
      }

      return m_props[keyStr] as ILinkAdapter;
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
      serializer.WriteList<LinkAdapter>("Links", Links);
    }

    public void Deserialize(Deserializer deserializer, int classVersion)
    {
      Links = deserializer.ReadList<LinkAdapter>("Links");
    }

    public List<LinkAdapter> Links
    {
      get
      {
        // Each get builds a new list, so changing the list does not change the collection, but the
        // LinkAdapter objects in it are the stored ones.
        List<LinkAdapter> list = new List<LinkAdapter>();
        for (int idx = 0; idx < m_props.Count; idx++)
        {
          list.Add(m_props[idx] as LinkAdapter);
        }
        return list;
      }
      set
      {
        // The setter fills a fresh dictionary and swaps it in only at the end, so a duplicate
        // destination in value throws and leaves the current links unchanged.
        OrderedDictionary links = new OrderedDictionary();
        for (int idx = 0; idx < value.Count; idx++)
        {
          links.Add(value[idx].Destination, value[idx]);
        }
        m_props = links;
      }
    }

    #endregion
  }
}
