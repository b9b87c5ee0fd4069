/*
 * Base for components with one Input and one Output. Both are InputConnectors: subclasses bind
 * Input's delegate, and Output forwards once Connect points it at the next stage's Input.
 */
namespace Galtarix.Eclipse.Toolkit.Workflows
{
public abstract class InputOutput: Component, IInputOutput, IInput, IOutput
{
  private InputConnector m_Input;
  private InputConnector m_Output;

  public InputOutput()
  {
    m_Input = new InputConnector(this);
    m_Output = new InputConnector(this);
  }

  protected void DoOutput(object obj)
  {
    Output.Put(obj);
  }

  public InputConnector Input { get { return m_Input; } }
  public InputConnector Output { get { return m_Output; } }
}
}
