/*
 * Declares the COM contract for one named string property whose name and value can both be set.
 */
using System;
using System.Runtime.InteropServices;

namespace Galtarix.Eclipse.NORVOTIA.Adapter
{
  [Guid("00040009-BEF2-11CF-9EB0-00AA0017B76B")]
  [ComVisible(true)]
  public interface IPropertyAdapter
  {
    string Name
    {
      get;
      set;
    }
    string Value
    {
      get;
      set;
    }
  }
}
