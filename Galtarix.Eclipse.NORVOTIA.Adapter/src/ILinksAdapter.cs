/*
 * Declares the COM contract for a link collection whose Add builds each link from its three parts
 * rather than taking a ready-made item.
 */
using System;
using System.Runtime.InteropServices;

namespace Galtarix.Eclipse.NORVOTIA.Adapter
{
  [ComVisible(true)]
  [Guid("0004000B-BEF2-11CF-9EB0-00AA0017B76B")]
  public interface ILinksAdapter
  {
    void Add(string Source, short SourceType, string Destination);
    int Count
    {
      get;
    }
    ILinkAdapter Item(ref object Key);
    void Remove(ref object Key);
    void RemoveAll();
  }
}
