/*
 * Keeps licenses in a collection keyed by serial number and lets code announce a changed license
 * to subscribers through the Update event, which carries that license in LicenseUpdateEventArgs.
 */
using System;
using System.Collections.ObjectModel;

using LicError = Galtarix.Eclipse.Toolkit.ActivationServer.LicError;
using System.Windows.Forms;

namespace Galtarix.Eclipse.Toolkit.Licensing
{
  internal class LicenseCollection : KeyedCollection<string, ExpressLicense>
  {
    public event UpdateCollectionHandler Update;

    /// <summary>
    /// Threshold 0 builds the key lookup on the first add; adding a license whose serial number is
    /// already present throws.
    /// </summary>
    public LicenseCollection()
      : base(null, 0)
    {}

    protected override string GetKeyForItem(ExpressLicense item)
    {
      return item.SerialNumber;
    }

    public void UpdateCollection(ExpressLicense expressLicense)
    {
      // Copied to a local so an unsubscribe between the null check and the call cannot leave it
      // null.
      UpdateCollectionHandler handler = this.Update;
      if (handler != null)
      {
        handler(this, new LicenseUpdateEventArgs(expressLicense));
      }
    }
  }

  public class LicenseUpdateEventArgs : EventArgs
  {
    public readonly ExpressLicense expressLicense;
    public LicenseUpdateEventArgs(ExpressLicense license)
    {
      this.expressLicense = license;
    }
  }
}
