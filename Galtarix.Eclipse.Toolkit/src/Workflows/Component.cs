using System;
using System.Collections.Generic;

namespace Galtarix.Eclipse.Toolkit.Workflows
{
/// <summary>
/// A part of a workflow. A component holds the components added to it and follows the component
/// contract: Start, Suspend, Resume and Stop take m_Lock and call OnStart, OnSuspend, OnResume and
/// OnStop, which by default pass the call on to the added components. A component that owns a
/// thread keeps its LocalState; State is Running while it or any added component is running, and
/// StateChanged is raised each time State changes.
/// </summary>
public class Component
{
  protected object m_Lock = new object();
  private object m_StateLock = new object();
  private List<Component> m_Components = new List<Component>();
  private Component m_Parent;
  private ActivityState m_LocalState = ActivityState.Stopped;
  private ActivityState m_State = ActivityState.Stopped;
  private Timers m_Timers;
  private string m_Name;

  public event StateChangedHandler StateChanged;

  public string Name
  {
    get { return m_Name ?? GetType().Name; }
    set { m_Name = value; }
  }

  public Component Parent { get { return m_Parent; } }

  public Component LastComponent
  {
    get { return m_Components.Count == 0 ? null : m_Components[m_Components.Count - 1]; }
  }

  /// <summary>The workflow at the top of this component's tree, or null.</summary>
  public Workflow Workflow
  {
    get
    {
      Component component = this;
      while (component.m_Parent != null)
        component = component.m_Parent;
      return component as Workflow;
    }
  }

  /// <summary>The timers of the connectors; an added component uses those of the one it was added to.</summary>
  public Timers Timers
  {
    get { return m_Timers != null || m_Parent == null ? m_Timers : m_Parent.Timers; }
    set { m_Timers = value; }
  }

  protected virtual void Add(Component component)
  {
    component.m_Parent = this;
    m_Components.Add(component);
    UpdateState();
  }

  protected virtual void Remove(Component component)
  {
    if (m_Components.Remove(component))
      component.m_Parent = null;
    UpdateState();
  }

  public ActivityState LocalState
  {
    get { return m_LocalState; }
    set
    {
      m_LocalState = value;
      UpdateState();
    }
  }

  public ActivityState State
  {
    get { return m_State; }
  }

  public void Start()
  {
    lock (m_Lock)
      OnStart();
  }

  public void Suspend()
  {
    lock (m_Lock)
      OnSuspend();
  }

  public void Resume()
  {
    lock (m_Lock)
      OnResume();
  }

  public void Stop()
  {
    lock (m_Lock)
      OnStop();
  }

  protected virtual void OnStart()
  {
    foreach (Component component in m_Components.ToArray())
      component.Start();
  }

  protected virtual void OnSuspend()
  {
    foreach (Component component in m_Components.ToArray())
      component.Suspend();
  }

  protected virtual void OnResume()
  {
    foreach (Component component in m_Components.ToArray())
      component.Resume();
  }

  protected virtual void OnStop()
  {
    foreach (Component component in m_Components.ToArray())
      component.Stop();
  }

  /// <summary>
  /// The most active of the local state and the states of the added components: Running, then
  /// Suspending, Suspended, Stopping, else Stopped.
  /// </summary>
  private void UpdateState()
  {
    bool changed;
    lock (m_StateLock)
    {
      ActivityState all = m_LocalState;
      foreach (Component component in m_Components.ToArray())
        all |= component.State;

      ActivityState state = ActivityState.Stopped;
      foreach (ActivityState s in new ActivityState[] { ActivityState.Running, ActivityState.Suspending, ActivityState.Suspended, ActivityState.Stopping })
      {
        if ((all & s) != 0)
        {
          state = s;
          break;
        }
      }
      changed = state != m_State;
      m_State = state;
    }

    if (changed)
    {
      if (m_Parent != null)
        m_Parent.UpdateState();
      StateChangedHandler handler = StateChanged;
      if (handler != null)
        handler();
    }
  }
}
}
