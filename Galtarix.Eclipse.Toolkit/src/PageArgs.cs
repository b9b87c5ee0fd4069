using System;

using Galtarix.Eclipse.Toolkit.Pages;

namespace Galtarix.Eclipse.Toolkit
{
  /// <summary>
  /// Provides data for the events that pertain to pages.
  /// </summary>
  public class PageArgs : EventArgs
  {
    #region Constructors

    /// <summary>
    /// Initializes a new instance of the <see cref="PageArgs"/> class.
    /// </summary>
    /// <param name="page">The page to which this event argument pertains.</param>
    public PageArgs(Page page)
    {
      // The page is stored as given, and null is not rejected.
      Page = page;
    }
    #endregion

    #region Properties

    /// <summary>
    /// Gets the page to which this event argument pertains.
    /// </summary>
    public Page Page = null;
    #endregion
  }
}
