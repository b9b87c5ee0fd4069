/*
 * Defines the event data and exceptions of the controllers. ChangedEventArgs carries the changes
 * of a controller; its Control slot is filled per handler by the AddControl wrappers.
 * ErrorEventArgs carries a message and a ThrowException switch that starts true. ReadOnlyException
 * is thrown by Setting.CheckValue when a setting is read-only, and UnallowedActionException by
 * Controller.InternalCheck, each with a resource message.
 */
using System;
namespace Galtarix.Eclipse.Toolkit.Controllers
{
  public class ChangedEventArgs : EventArgs
  {
    private Controller m_Controller;
    private Changes m_Changes;
    /// <summary>
    /// Null when RaiseChanged builds the args; AddControl wrappers overwrite it before each
    /// handler.
    /// </summary>
    private object m_Control;
    public ChangedEventArgs(Controller controller, Changes changes, object control)
    {
      this.m_Controller = controller;
      this.m_Changes = changes;
      this.m_Control = control;
    }
    public Controller Controller
    {
      get
      {
        return this.m_Controller;
      }
      set
      {
        this.m_Controller = value;
      }
    }
    public Changes Changes
    {
      get
      {
        return this.m_Changes;
      }
      set
      {
        this.m_Changes = value;
      }
    }
    public object Control
    {
      get
      {
        return this.m_Control;
      }
      set
      {
        this.m_Control = value;
      }
    }
  }
  public class ErrorEventArgs : EventArgs
  {
    private Controller m_controller;
    private bool m_throwException;
    private string m_message;
    public ErrorEventArgs(Controller controller, string message)
    {
      this.m_controller = controller;
      // New error args ask for an exception until a handler sets this to false.
      this.m_throwException = true;
      this.m_message = message;
    }
    public Controller Controller
    {
      get
      {
        return this.m_controller;
      }
      set
      {
        this.m_controller = value;
      }
    }
    public string Message
    {
      get
      {
        return this.m_message;
      }
      set
      {
        this.m_message = value;
      }
    }
    public bool ThrowException
    {
      get
      {
        return this.m_throwException;
      }
      set
      {
        this.m_throwException = value;
      }
    }
  }
  public class ReadOnlyException : ToolkitException
  {
    public ReadOnlyException(Controller controller) : base((object) controller, Resources.ReadOnlySettingSetException)
    {}
  }
  public class UnallowedActionException : ToolkitException
  {
    public UnallowedActionException(Controller sourceObject) : base((object) sourceObject, Resources.UnallowedExternalChangeException)
    {}
  }
}
