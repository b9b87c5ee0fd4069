namespace Galtarix.Eclipse.Toolkit.Workflows
{
  using System;
  using System.Collections.Generic;
  using System.Runtime.InteropServices;
  using System.Text;

  // Timers
  /// <summary>
  /// Provides a collection of named timers.
  /// The Timers class provides a collection of timers each uniquely
  /// identified by a string name.  In Eclipse there is an instance
  /// of the Timers class per-thread.  In this context, Timers tracks
  /// performance of connectors while a thread is running.  Timers
  /// (and thus thread) names are composed using the combination of
  /// a connector name and a thread Id.  This approach ensures thread
  /// safety while eliminating complex data structures that require
  /// fine-grained locks.  The Timers class provides a mechanism for
  /// managing multiple Timer instances within a single thread.
  /// </summary>
  public class Timers
  {
    // constructor
    /// <summary>Creates an instance of the Timers class.</summary>
    public Timers()
    {
      m_TimerDictionary = new Dictionary<string, Timer>();
    }

    // Start
    /// <summary>Starts or creates a timer.</summary>
    /// <param name="name">The name of the timer to be started.</param>
    /// <remarks>Each timer is identified by a string name.  On calling this function reference to the timer is returned if the timer exists, otherwise a new timer is created and returned.  In Eclipse, timer names are composed using the combination of a connector name and a thread ID.</remarks>
    public void Start(string name)
    {
      lock (m_Lock)
      {
        Timer timer;

        // If we have a timer with this name, we will use it.  Otherwise
        // we'll create a new timer with this name
        String key = name + "-" + GetCurrentThreadId().ToString();
        if (m_TimerDictionary.ContainsKey(key))
        {
          timer = m_TimerDictionary[key];
        }
        else
        {
          timer = new Timer();
          m_TimerDictionary.Add(key, timer);
        }

        // Timer itself does no locking; the lock here guards the dictionary, and Start and Stop
        // touch a key only from the thread whose id it carries.
        timer.Start();
      }
    }

    // Stop
    /// <summary>Stops or deletes a timer.</summary>
    /// <param name="name">The name of the timer to be stopped.</param>
    /// <remarks>Each timer is identified by a string name.  On calling this function the timer is stopped if the timer exists.  In Eclipse, timer names are composed using the combination of a connector name and a thread ID.</remarks>
    public void Stop(string name)
    {
      lock (m_Lock)
      {
        String key = name + "-" + GetCurrentThreadId().ToString();
        // Stopping a name never started on this thread does nothing.
        if (m_TimerDictionary.ContainsKey(key))
        {
          Timer timer = m_TimerDictionary[key];
          timer.Stop();
        }
      }
    }

    // Reset
    /// <summary>Resets all timers.</summary>
    public void Reset()
    {
      // Reset all timers for this thread
      lock (m_Lock)
      foreach (string key in m_TimerDictionary.Keys)
      {
        // Only the Timer objects change, not the dictionary, so the key enumeration stays valid.
        Timer timer = m_TimerDictionary[key];
        timer.Reset();
      }
    }

    // TimerInfo
    /// <summary>Provides a formatted string of the information for all timers.</summary>
    /// <value>This contains an informational summary of all timers residing in an instance of the Timers class.</value>
    public string TimerInfo
    {
      get
      {
        lock (m_Lock)
        {
          StringBuilder sb = new StringBuilder(100);

          // Output timer headings
          string headingFormat = "{0,-40} {1,-26} {2,-5}  {3,-22}\r\n";
          // Column widths line up with the heading format; keys longer than 40 characters push the
          // remaining columns right.
          string lineFormat = "{0,-40} {1,8:f3}   {2,8:f3}    {3,3:d} {4,5:d}  {5,5:d}    {6,5:d}   {7,3:d}\r\n";

          sb.Append(String.Format(headingFormat, "Connector Name", "Total Time(sec)       ", "Count", "Average Time(msec)    "));
          sb.Append(String.Format(headingFormat, "              ", "     CPU    Elapsed      %", "     ", "  CPU  Elapsed     %"));
          sb.Append(String.Format(headingFormat, "--------------", "--------------------------", "-----", "----------------------"));

          // foreach timer
          foreach (String key in m_TimerDictionary.Keys)
          {
            Timer timer = m_TimerDictionary[key];
            Int32 percentCPU = 0;
            Int32 averagePercentCPU = 0;
            // Percent is thread CPU over elapsed time, e.g. 0.5 s CPU in 2 s elapsed prints 25;
            // the test avoids dividing by zero for a timer never stopped.
            if (timer.ElapsedTime != 0)
            {
              percentCPU = (int)System.Math.Round((((float)(timer.ThreadCPUTime * 100)) / timer.ElapsedTime));
            }

            if (timer.AverageElapsedTime != 0)
            {
              // The averages are already whole milliseconds, so small ones are coarse: 3 ms CPU in
              // 7 ms elapsed prints 43.
              averagePercentCPU = (int)System.Math.Round((((float)(timer.AverageThreadCPUTime * 100)) / (float)timer.AverageElapsedTime));
            }

            String line = String.Format(lineFormat,
                                        key,
                                        timer.ThreadCPUTime,
                                        timer.ElapsedTime,
                                        percentCPU,
                                        timer.Count,
                                        timer.AverageThreadCPUTime,
                                        timer.AverageElapsedTime,
                                        averagePercentCPU);
            sb.Append(line);
          }

          return (sb.ToString());
        }
      }
    }

    // private and p/invokes
    [DllImport("Kernel32.dll", EntryPoint = "GetCurrentThreadId", CallingConvention = System.Runtime.InteropServices.CallingConvention.StdCall)]
    [DefaultDllImportSearchPaths(DllImportSearchPath.System32)]
    private static extern Int32 GetCurrentThreadId();

    private Dictionary<string, Timer> m_TimerDictionary;
    private Object m_Lock = new object();
  }
}
