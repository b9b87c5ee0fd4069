namespace Galtarix.Eclipse.Toolkit.Workflows
{
/// <summary>
/// A sequence whose input feeds the first component added; each later component is fed by the
/// output of the one before.
/// </summary>
public class InputSequence: Sequence, IInput
{
  private InputConnector m_Input;

  public InputSequence(params Component[] components)
  {
    m_Input = new InputConnector(this);
    Add(components);
  }

  public InputConnector Input { get { return m_Input; } }
}
}
