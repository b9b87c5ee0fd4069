/*
 * Runs each input through the Processor connector and pushes the result to Output.
 */
using System;

namespace Galtarix.Eclipse.Toolkit.Workflows
{
public class ProcessorComponent: InputOutput, IProcessor
{
  private ProcessConnector m_Processor;

  public ProcessorComponent()
  {
    m_Processor = new ProcessConnector(this);
    Input.Delegate = new InputDelegate(DoProcess);
  }

  public ProcessConnector Processor { get { return m_Processor; } }

  private void DoProcess(object inObj)
  {
    object outObj = null;

    outObj = Processor.Apply(inObj);

    // A null result for non-null input is dropped, so the processor can filter. A null input still
    // forwards the result, which lets an end marker pass.
    if (inObj != null && outObj == null)
      return;

    Output.Put(outObj);
  }
}
}
