/*
 * Pull connector. Get calls the bound source delegate and returns its object, and Connect makes
 * Get forward to another SourceConnector.
 */
using System;

namespace Galtarix.Eclipse.Toolkit.Workflows
{
public class SourceConnector: Connector
{
  private SourceDelegate m_Delegate;

  public SourceConnector(Component component): base(component)
  {
  }

  public SourceDelegate Delegate
  {
    get { return m_Delegate; }
    set { m_Delegate = value; }
  }

  public object Get()
  {
    if (Delegate != null)
    {
      // The timer runs on every call, because there is no input to test for null.
      TimerStart();
      object o = Delegate();
      TimerStop();

      return o;
    }
    else
      throw new NoSourceDelegateException(OfComponent);
  }

  public void Connect(SourceConnector Source)
  {
    Delegate = new SourceDelegate(Source.Get);
  }
}
}
