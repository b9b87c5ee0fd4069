namespace Galtarix.Eclipse.Toolkit.Workflows
{
/// <summary>
/// A sequence with an input, feeding the first component added, and an output, fed by the last.
/// </summary>
public class InputOutputSequence: Sequence, IInputOutput
{
  private InputConnector m_Input;
  private InputConnector m_Output;

  public InputOutputSequence(params Component[] components)
  {
    m_Input = new InputConnector(this);
    m_Output = new InputConnector(this);
    Add(components);
  }

  public InputConnector Input { get { return m_Input; } }
  public InputConnector Output { get { return m_Output; } }
}
}
