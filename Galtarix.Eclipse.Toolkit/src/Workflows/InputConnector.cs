/*
 * Push-style connector. Put hands an object to the bound delegate, and Connect binds that delegate
 * to another connector's Put, which chains stages together. With no delegate bound, Put throws
 * instead of dropping the object.
 */
using System;
using Galtarix.Eclipse.Toolkit.Workflows;

namespace Galtarix.Eclipse.Toolkit.Workflows
{
public class InputConnector: Connector
{
  private InputDelegate m_Delegate;

  public InputConnector(Component component): base(component)
  {
  }

  public InputDelegate Delegate
  {
    get { return m_Delegate; }
    set { m_Delegate = value; }
  }

  public void Put(object obj)
  {
    if (Delegate != null)
    {
      // Null objects are passed through but not timed.
      if (obj != null)
        TimerStart();

      Delegate(obj);

      if (obj != null)
        TimerStop();
    }
    else
      throw new NoInputDelegateException(OfComponent);
  }

  public void Connect(InputConnector Destination)
  {
    Delegate = new InputDelegate(Destination.Put);
  }
}
}
