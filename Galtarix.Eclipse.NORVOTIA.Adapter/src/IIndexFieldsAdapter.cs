/*
 * Declares the COM contract for a collection of index fields that can be added under a string key,
 * counted, looked up and removed by key.
 */
using System;
using System.Runtime.InteropServices;

namespace Galtarix.Eclipse.NORVOTIA.Adapter
{
  [Guid("00040003-BEF2-11CF-9EB0-00AA0017B76B")]
  [ComVisible(true)]
  public interface IIndexFieldsAdapter
  {
    void Add(IIndexFieldAdapter Item, string Key);
    int Count
    {
      get;
    }
    IIndexFieldAdapter Item(ref object Key);
    void Remove(ref object Key);
  }
}
