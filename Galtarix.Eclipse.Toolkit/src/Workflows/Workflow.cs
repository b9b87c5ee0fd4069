/*
 * Runs a flow from a source. A SourceReader at highest thread priority pulls objects from the
 * source's Supplier and pushes each one into the flow's Input. StartTimer and StopTimer only raise
 * the Starting and Stopping events; ImageSaverComponent, for example, calls StopTimer at end of
 * stream.
 */
using System;
using System.Threading;

namespace Galtarix.Eclipse.Toolkit.Workflows
{
public class Workflow: Component
{
  private SourceComponent m_FlowSource;
  private Component m_Flow;
  private SourceReader m_Reader;

  public Workflow(SourceComponent flowSource, Component flow)
  {
    m_Reader = new SourceReader();
    m_Reader.Priority = ThreadPriority.Highest;

    Add(flowSource);
    Add(m_Reader);
    Add(flow);

    FlowSource = flowSource;
    Flow = flow;

    m_Reader.Consumer.Connect(FlowSource.Supplier);
    // Flow must implement IInput, since its Input is reached through that cast.
    m_Reader.Output.Connect((Flow as IInput).Input);
  }

  public event EventHandler Starting;
  public event EventHandler Stopping;

  public void StartTimer()
  {
    if (Starting != null)
      Starting(this, null);
  }

  public void StopTimer()
  {
    if (Stopping != null)
      Stopping(this, null);
  }

  public SourceComponent FlowSource 
  { 
    get { return m_FlowSource; } 
    set { m_FlowSource = value; }
  }

  public Component Flow 
  { 
    get { return m_Flow; } 
    set { m_Flow = value; }
  }

  protected override void OnStart()
  {
    // A new Timers instance is created on each start, before the base start runs.
    Timers = new Timers();
    base.OnStart();
  }
}
}
