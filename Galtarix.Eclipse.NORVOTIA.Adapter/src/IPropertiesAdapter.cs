/*
 * Declares the COM contract for a collection of name and value string pairs, built by Add and read
 * back as IPropertyAdapter items.
 */
using System;
using System.Runtime.InteropServices;

namespace Galtarix.Eclipse.NORVOTIA.Adapter
{
  [Guid("00040007-BEF2-11CF-9EB0-00AA0017B76B")]
  [ComVisible(true)]
  public interface IPropertiesAdapter
  {
    void Add(string Name, string Value);
    int Count
    {
      get;
    }
    IPropertyAdapter Item(ref object Key);
    void Remove(ref object Key);
    void RemoveAll();
  }
}
