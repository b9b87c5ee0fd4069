using Galtarix.Eclipse.CommonException;
using System;

namespace Galtarix.Eclipse.EclipseStorage.Remote.Action
{
  /// <summary>
  /// Internal use. Encapsulates the service action of Eclipse Storage
  /// </summary>
  public class ActionContext
  {/// <summary>
  /// Initialize an instance of ActionContext
  /// </summary>
  /// <param name="action">The target action that needs to be encapsulated</param>
    public ActionContext(System.Action action)
    {
      // The connection ID is captured when the context is built. ActionExecutor compares it with
      // the current ID after a failure to detect a reconnect.
      this.Action = action;
      if (Storage.Connection != null)
      {
        this.ConnectionID = Storage.Connection.ID;
      }
    }


    /// <summary>
    /// Internal use. Current connection ID.
    /// </summary>
    public string ConnectionID { get; set; }


    /// <summary>
    /// Internal use. Action target.
    /// </summary>
    public ActionTarget Target { get; set; }

    /// <summary>
    /// Internal use. Target action.
    /// </summary>
    public System.Action Action { get; set; }

    /// <summary>
    /// Internal use. Pre-retry action
    /// </summary>
    public System.Action PreRetryAction { get; set; }


    ExceptionHandler m_exHandler = new ExceptionHandler();

    /// <summary>
    /// Internal use. Exception handler
    /// </summary>
    public ExceptionHandler ExceptionHandler
    {
      get
      {
        return m_exHandler;
      }
      set
      {
        m_exHandler = value;
      }
    }
    /// <summary>
    /// Internal use.
    /// </summary>
    /// <param name="inException"></param>
    /// <param name="outException"></param>
    /// <returns></returns>
    public bool HandleException(Exception inException, out EclipseCommonException outException)
    {
      // Returns true when a reconnect was started and the action should be retried. Returns false
      // when the caller should rethrow outException, or the original exception if outException is
      // null.
      bool ret = m_exHandler.HandleException(inException, out outException);
      return ret;
    }
  }
}
