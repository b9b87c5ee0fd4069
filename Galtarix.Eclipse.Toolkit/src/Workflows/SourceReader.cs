namespace Galtarix.Eclipse.Toolkit.Workflows
{
  using Galtarix.Eclipse.Toolkit.Pages;
  using Galtarix.Eclipse.Toolkit.Storage;
  using System.Threading;

  /// <summary>
  /// Represents a component that pulls objects until a null object is encountered.
  /// The SourceReader class pulls objects from its <see cref="Consumer" /> connector until a null object is encountered.
  /// The SourceReader class can be thought of as the beginning of a traditional pipeline.
  /// </summary>
  /// <remarks>For more information about component thread and activity management consult the <see cref="Component" /> class.</remarks>
  /// <remarks>For more information about combining connectors to build a translation system, consult the sample in the installation directory: Samples\Toolkit.</remarks>
  public class SourceReader : Component, IConsumer, IOutput
  {
    // constructor
    /// <summary>Initializes an instance of the SourceReader class.</summary>
    public SourceReader()
    {
      // Consumer pulls items in, and Output, an input-type connector, pushes them on to the next
      // component.
      m_Consumer = new SourceConnector(this);
      m_Output = new InputConnector(this);
    }

    // Consumer
    /// <summary>Gets the consumer connector of the source reader.</summary>
    /// <value>The consumer connector of the SourceReader class.</value>
    /// <remarks>For more information about connectors consult the <see cref="SourceConnector" /> class.</remarks>
    /// <seealso cref="Output" />
    public SourceConnector Consumer
    {
      get
      {
        return (m_Consumer);
      }
    }

    // Priority
    /// <summary>Gets or sets a value describing the preference of scheduling order by the operating system.</summary>
    /// <value>
    /// A member of the <see cref="ThreadPriority" /> enumeration representing an indicator of scheduling order.
    /// If the value is not assigned, the default value used by the SourceReader class is Normal.
    /// </value>
    /// <remarks>For more information about connectors consult the <see cref="ThreadPriority" /> class.</remarks>
    public ThreadPriority Priority
    {
      get
      {
        return (m_Priority);
      }

      set
      {
        m_Priority = value;
      }
    }

    /// <summary>Attaches a worker thread to the current component and marks its state as running.</summary>
    /// <remarks>This method is part of the Component Contract.</remarks>
    /// <seealso cref="OnSuspend" />
    /// <seealso cref="OnResume" />
    /// <seealso cref="OnStop" />
    protected override void OnStart()
    {
      m_Worker = new Thread(new ThreadStart(DoWork));
      m_Worker.Name = Galtarix.Eclipse.Toolkit.Workflows.Resources.SourceReaderName;
      // The worker copies the caller's UI culture so localized resource text matches the starting
      // thread.
      m_Worker.CurrentUICulture = Thread.CurrentThread.CurrentUICulture;
      // The state is set to Running before Start so the worker's first state check does not see an
      // earlier value.
      LocalState = ActivityState.Running;
      m_Worker.Start();
    }

    /// <summary>Marks the state of the component as Suspending.</summary>
    /// <remarks>This method is part of the Component Contract.</remarks>
    /// <seealso cref="OnStart" />
    /// <seealso cref="OnResume" />
    /// <seealso cref="OnStop" />
    protected override void OnSuspend()
    {
      LocalState = ActivityState.Suspending;
      // The caller must hold m_Lock, as Monitor.Pulse throws SynchronizationLockException
      // otherwise; the pulse wakes a worker waiting in the Suspended state.
      Monitor.Pulse(m_Lock);
    }

    /// <summary>Marks the state of the component as Running.</summary>
    /// <remarks>This method is part of the Component Contract.</remarks>
    /// <seealso cref="OnStart" />
    /// <seealso cref="OnSuspend" />
    /// <seealso cref="OnStop" />
    protected override void OnResume()
    {
      LocalState = ActivityState.Running;
      // Wakes a worker blocked in Monitor.Wait so it sees Running and resumes pulling.
      Monitor.Pulse(m_Lock);
    }

    /// <summary>Request that the component stop.</summary>
    /// <remarks>This method is part of the Component Contract.</remarks>
    /// <seealso cref="OnStart" />
    /// <seealso cref="OnSuspend" />
    /// <seealso cref="OnResume" />
    protected override void OnStop()
    {
      // A Stopped state is not moved back to Stopping, so stopping an already finished reader
      // leaves it Stopped.
      if (LocalState != ActivityState.Stopped)
      {
        LocalState = ActivityState.Stopping;
      }

      Monitor.Pulse(m_Lock);
    }

    /// <summary>Manages the worker thread of the component.</summary>
    /// <remarks>
    /// This method is responsible for calling the connectors in an appropriate order to push data through the connector system.
    /// This method handles state transitions, such as Stop, Suspend and Resume.
    /// This method returns the state to Stopped when a null object is received.
    /// </remarks>
    private void DoWork()
    {
      // ImageStorage keeps one engine per thread, so Initialize and Terminate both run on this
      // worker thread, on success and on failure.
      try
      {
        // Make sure we've allocated our unique per-thread image engine
        Galtarix.Eclipse.Toolkit.Storage.ImageStorage.Initialize();

        // by testing for null, we run until a null object is read
        object obj;
        do
        {
          lock (m_Lock)
          {
            // Stopping becomes Stopped and exits; Suspending becomes Suspended and waits for a
            // pulse; Running leaves the loop.
            while (LocalState != ActivityState.Running)
            {
              if (LocalState == ActivityState.Stopping)
              {
                LocalState = ActivityState.Stopped;
              }

              if (LocalState == ActivityState.Stopped)
              {
                break;
              }

              if (LocalState == ActivityState.Suspending)
              {
                LocalState = ActivityState.Suspended;
              }

              if (LocalState == ActivityState.Suspended)
              {
                Monitor.Wait(m_Lock);
              }
            }

            // changes state on error
            if (LocalState == ActivityState.Stopped)
            {
              // The break in the inner loop only leaves the while, so this second test is what
              // ends the do loop on a stop.
              break;
            }
          }

          // Get and Put run outside the lock, so state changes can be made while the worker is
          // blocked on a queue; a stop takes effect only after the current item has been passed
          // on.
          obj = Consumer.Get();

          // The null is forwarded before the loop ends, so downstream components also receive the
          // end-of-stream marker.
          Output.Put(obj);
        }
        while (obj != null);
        LocalState = ActivityState.Stopped;

        // Free the unique per-thread image engine
        Galtarix.Eclipse.Toolkit.Storage.ImageStorage.Terminate();

        m_Worker = null;
      }
      catch
      {
        lock (m_Lock)
        {
          LocalState = ActivityState.Stopped;

          // Free the unique per-thread image engine
          Galtarix.Eclipse.Toolkit.Storage.ImageStorage.Terminate();

          m_Worker = null;
        }

        // State and engine are cleaned up before the rethrow; throw; keeps the original stack
        // trace.
        throw;
      }
    }

    /// <summary>Gets an input connector of the source writer.</summary>
    /// <value>Returns a reference to an <see cref="InputConnector" /> representing the output connector of an sink.</value>
    /// <remarks>The delegate contained within the input connector is to be overrode.</remarks>
    /// <remarks>For more information about connectors consult the <see cref="InputConnector" /> class.</remarks>
    /// <seealso cref="Consumer" />
    public InputConnector Output
    {
      get
      {
        return (m_Output);
      }
    }

    // data storage
    private Thread m_Worker;
    private SourceConnector m_Consumer;
    private InputConnector m_Output;
    private ThreadPriority m_Priority = ThreadPriority.Normal;
  }
}
