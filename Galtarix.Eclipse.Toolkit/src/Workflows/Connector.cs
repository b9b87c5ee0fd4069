namespace Galtarix.Eclipse.Toolkit.Workflows
{
/// <summary>
/// The base of the connectors of a component. Each connector times its calls under its name in
/// the timers of the component's workflow, when there are any.
/// </summary>
public class Connector
{
  private Component m_Component;
  private string m_Name;

  public Connector(Component component)
  {
    m_Component = component;
  }

  public Component OfComponent { get { return m_Component; } }

  public string Name
  {
    get { return m_Name ?? GetType().Name; }
    set { m_Name = value; }
  }

  protected void TimerStart()
  {
    Timers timers = m_Component.Timers;
    if (timers != null)
      timers.Start(m_Component.Name + "." + Name);
  }

  protected void TimerStop()
  {
    Timers timers = m_Component.Timers;
    if (timers != null)
      timers.Stop(m_Component.Name + "." + Name);
  }
}
}
