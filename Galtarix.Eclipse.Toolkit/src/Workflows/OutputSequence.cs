/*
 * A Sequence with its own Output, which AddSequenceComponent wires each added component's output
 * into.
 */
namespace Galtarix.Eclipse.Toolkit.Workflows
{
public class OutputSequence: Sequence, IOutput
{
  private InputConnector m_Output;
    
  public OutputSequence()
  {
    m_Output = new InputConnector(this);
  }

  public InputConnector Output { get { return m_Output; } }
}
}
