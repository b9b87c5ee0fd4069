/*
 * Pushes each object to TeeOutput first, then returns it unchanged, so Output receives the same
 * object afterward, including null.
 */
using System;

namespace Galtarix.Eclipse.Toolkit.Workflows
{
public class Tee : ProcessorComponent
{
  private InputConnector m_TeeOutput;

  public Tee()
  {
    m_TeeOutput = new InputConnector(this);
    Processor.Delegate = new ProcessDelegate(DoTee);
  }
    
  public InputConnector TeeOutput { get { return m_TeeOutput; } }

  private object DoTee(object obj)
  {
    TeeOutput.Put(obj);
    return obj;
  }
}
}
