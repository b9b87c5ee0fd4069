/*
 * Declares the COM contract for one link, made of a settable source string, a numeric source type
 * and a destination string.
 */
using System;
using System.Runtime.InteropServices;

namespace Galtarix.Eclipse.NORVOTIA.Adapter
{
  [Guid("0004000D-BEF2-11CF-9EB0-00AA0017B76B")]
  [ComVisible(true)]
  public interface ILinkAdapter
  {
    string Destination
    {
      get;
      set;
    }

    string Source
    {
      get;
      set;
    }

    short SourceType
    {
      get;
      set;
    }
  }
}
