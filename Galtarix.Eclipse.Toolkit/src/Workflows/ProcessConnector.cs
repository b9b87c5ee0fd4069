/*
 * Request-response connector. Apply passes an object to the bound process delegate and returns the
 * delegate's result, and Connect makes Apply forward to another ProcessConnector.
 */
using System;
using Galtarix.Eclipse.Toolkit.Workflows;

namespace Galtarix.Eclipse.Toolkit.Workflows
{
public class ProcessConnector: Connector
{
  private ProcessDelegate m_Delegate;

  public ProcessConnector(Component component): base(component)
  {
  }

  public ProcessDelegate Delegate
  {
    get { return m_Delegate; }
    set { m_Delegate = value; }
  }

  public object Apply(object obj)
  {
    if (Delegate != null)
    {
      if (obj != null)
        TimerStart();

      object o = Delegate(obj);

      // The test is on the input, not the result, so every TimerStart is paired with a TimerStop.
      if (obj != null)
        TimerStop();

      return o;
    }
    else
      throw new NoProcessDelegateException(OfComponent);
  }

  public void Connect(ProcessConnector process)
  {
    Delegate = new ProcessDelegate(process.Apply);
  }
}
}
