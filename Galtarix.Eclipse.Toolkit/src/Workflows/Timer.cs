namespace Galtarix.Eclipse.Toolkit.Workflows
{
  using System;
  using System.ComponentModel;
  using System.Runtime.InteropServices;

  // Timer
  /// <summary>
  /// Provides a mechanism for timing code sections.
  /// The Timer is designed so that an instance can be used in a single thread.
  /// In Eclipse there is a timer instance for every connector in every thread.
  /// Timers provide the ability to track the time spent in various connectors.
  /// Timers record elapsed, total CPU, and thread CPU time.  For statistical purposes
  /// Timers also maintain a count of the number of Start/Stop cycles.  Timers can
  /// also be reset back to a seed value.
  /// </summary>
  public class Timer
  {
    // Frequency
    /// <summary>Initializes an instance of the Timer class with the frequency of the processor.</summary>
    /// <remarks>The constructor initializes the running times and count to zero.</remarks>
    public Timer()
    {
      // Construction throws when QueryPerformanceFrequency fails; the timings themselves come from
      // GetThreadTimes, GetProcessTimes and DateTime.Now.
      if (!QueryPerformanceFrequency(out m_Frequency))
      {
        throw new System.ComponentModel.Win32Exception();
      }
    }

    // Reset
    /// <summary>Reinitializes the Timer class with zeros.</summary>
    /// <remarks>This can be used to change statistical seeds occasionally.</remarks>
    public void Reset()
    {
      m_ThreadCPUTime = 0;
      m_TotalCPUTime = 0;
      m_ElapsedTime = 0;
      m_Count = 0;
    }

    // ThreadCPUTime
    /// <summary>Gets the time spent in the current thread.</summary>
    public float ThreadCPUTime
    {
      get
      {
        // Thread and process times are reported in 100-nanosecond units, the same as DateTime
        // ticks, so all three totals divide by 10,000,000. For example 25,000,000 ticks reads as
        // 2.5 seconds.
        return m_ThreadCPUTime / (float)c_TicksPerSecond;
      }
    }

    // TotalCPUTime
    /// <summary>Gets the time spent in the applications as a whole.</summary>
    public float TotalCPUTime
    {
      get
      {
        return m_TotalCPUTime / (float)c_TicksPerSecond;
      }
    }

    // ElapsedTime
    /// <summary>Gets the time elapsed.</summary>
    public float ElapsedTime
    {
      get
      {
        return m_ElapsedTime / (float)c_TicksPerSecond;
      }
    }

    // Count
    /// <summary>Gets or sets the number of Start/Stop occurrances.</summary>
    public int Count
    {
      get
      {
        return m_Count;
      }

      set
      {
        m_Count = value;
      }
    }

    // AverageThreadCPUTime
    /// <summary>Gets the average time spent in the current thread.</summary>
    public int AverageThreadCPUTime
    {
      get
      {
        // Seconds per cycle times 1000, truncated to whole milliseconds: 2.5 s over 10 cycles
        // gives 250. With Count zero the float division yields Infinity or NaN, and converting
        // those to int gives an unspecified value.
        return ((int)((ThreadCPUTime / m_Count) * c_MilliSecondsPerSecond));
      }
    }

    // AverageTotalCPUTime
    /// <summary>Gets the average time spent in the application as a whole.</summary>
    public int AverageTotalCPUTime
    {
      get
      {
        return ((int)((TotalCPUTime / m_Count) * c_MilliSecondsPerSecond));
      }
    }

    // AverageElpasedTime
    /// <summary>Gets the average time elapsed.</summary>
    public int AverageElapsedTime
    {
      get
      {
        return ((int)((ElapsedTime / m_Count) * c_MilliSecondsPerSecond));
      }
    }

    // Start
    /// <summary>Starts the timer.</summary>
    /// <remarks>This method is used to set the status of the timers to accept running times upon a subsequent call to Stop.</remarks>
    public void Start()
    {
      // GetCurrentThread returns a pseudo-handle for the calling thread that needs no closing;
      // Start and Stop must run on the same thread for the thread CPU delta to mean anything.
      System.IntPtr hThread = GetCurrentThread();

      m_StartThreadCPUTime = GetThreadTime(hThread);

      hThread = GetCurrentProcess();
      // Process time covers all threads of the process, so TotalCPUTime can exceed ElapsedTime
      // when several cores are busy.
      m_StartTotalCPUTime = GetProcessTime(hThread);

      // Elapsed time follows the system clock through DateTime.Now, in the same 100-nanosecond
      // ticks.
      m_StartElapsedTime = DateTime.Now.Ticks;
    }

    // Stop
    /// <summary>Stops the timer.</summary>
    /// <remarks>This method is used to update the timer with the time since the last Start.</remarks>
    public void Stop()
    {
      System.IntPtr hThread = GetCurrentThread();

      m_StopThreadCPUTime = GetThreadTime(hThread);

      hThread = GetCurrentProcess();
      m_StopTotalCPUTime = GetProcessTime(hThread);

      m_StopElapsedTime = DateTime.Now.Ticks;

      // accumulate running time
      Int64 runningThreadCPUTime = (m_StopThreadCPUTime - m_StartThreadCPUTime);
      Int64 runningTotalCPUTime = (m_StopTotalCPUTime - m_StartTotalCPUTime);
      Int64 runningElapsedTime = (m_StopElapsedTime - m_StartElapsedTime);

      // accumulate running time
      m_ThreadCPUTime += runningThreadCPUTime;
      m_TotalCPUTime += runningTotalCPUTime;
      m_ElapsedTime += runningElapsedTime;
      // Each Stop adds one cycle and the time since the most recent Start; a Stop with no prior
      // Start measures from zero start values.
      m_Count += 1;
    }

    // GetThreadTime
    private static Int64 GetThreadTime(System.IntPtr handle)
    {
      Int64 creationTime = 0;
      Int64 exitTime = 0;
      Int64 kernelTime = 0;
      Int64 userTime = 0;

      if (!GetThreadTimes(handle, ref creationTime, ref exitTime, ref kernelTime, ref userTime))
      {
        // A failed query returns 0 rather than throwing, so the delta in Stop may then span from
        // zero or go negative.
        return (0);
      }

      // Kernel plus user time is the CPU time consumed, in 100-nanosecond units.
      return ((kernelTime + userTime));
    }

    // GetProcessTime
    private static Int64 GetProcessTime(System.IntPtr handle)
    {
      Int64 creationTime = 0;
      Int64 exitTime = 0;
      Int64 kernelTime = 0;
      Int64 userTime = 0;

      if (!GetProcessTimes(handle, ref creationTime, ref exitTime, ref kernelTime, ref userTime))
      {
        return (0);
      }

      return ((kernelTime + userTime));
    }

    // P/Invokes
    [DllImport("Kernel32.dll", EntryPoint = "OpenThread", CallingConvention = System.Runtime.InteropServices.CallingConvention.StdCall)]
    [DefaultDllImportSearchPaths(DllImportSearchPath.System32)]
    private static extern System.IntPtr OpenThread(Int32 flags, bool inherit, Int32 id);

    [DllImport("Kernel32.dll", EntryPoint = "GetCurrentThread", CallingConvention = System.Runtime.InteropServices.CallingConvention.StdCall)]
    [DefaultDllImportSearchPaths(DllImportSearchPath.System32)]
    private static extern System.IntPtr GetCurrentThread();

    [DllImport("Kernel32.dll", EntryPoint = "GetCurrentProcess", CallingConvention = System.Runtime.InteropServices.CallingConvention.StdCall)]
    [DefaultDllImportSearchPaths(DllImportSearchPath.System32)]
    private static extern System.IntPtr GetCurrentProcess();

    [DllImport("Kernel32.dll", EntryPoint = "GetThreadTimes", CallingConvention = System.Runtime.InteropServices.CallingConvention.StdCall)]
    [DefaultDllImportSearchPaths(DllImportSearchPath.System32)]
    private static extern bool GetThreadTimes(System.IntPtr handel, ref Int64 creationTime, ref Int64 exitTime, ref Int64 kernelTime, ref Int64 UserTime);

    [DllImport("Kernel32.dll", EntryPoint = "GetProcessTimes", CallingConvention = System.Runtime.InteropServices.CallingConvention.StdCall)]
    [DefaultDllImportSearchPaths(DllImportSearchPath.System32)]
    private static extern bool GetProcessTimes(System.IntPtr handel, ref Int64 creationTime, ref Int64 exitTime, ref Int64 kernelTime, ref Int64 UserTime);

    [DllImport("Kernel32.dll", EntryPoint = "QueryPerformanceCounter", CallingConvention = System.Runtime.InteropServices.CallingConvention.StdCall)]
    [DefaultDllImportSearchPaths(DllImportSearchPath.System32)]
    private static extern bool QueryPerformanceCounter(out Int64 lpPerformanceCount);

    [DllImport("Kernel32.dll", EntryPoint = "QueryPerformanceFrequency", CallingConvention = System.Runtime.InteropServices.CallingConvention.StdCall)]
    [DefaultDllImportSearchPaths(DllImportSearchPath.System32)]
    private static extern bool QueryPerformanceFrequency(out Int64 lpFrequency);

    // private data
    private Int64 m_Frequency;
    private Int64 m_StartThreadCPUTime;
    private Int64 m_StopThreadCPUTime;
    private Int64 m_ThreadCPUTime;
    private Int64 m_StartTotalCPUTime;
    private Int64 m_StopTotalCPUTime;
    private Int64 m_TotalCPUTime;
    private Int64 m_StartElapsedTime;
    private Int64 m_StopElapsedTime;
    private Int64 m_ElapsedTime;
    private Int32 m_Count;

    // Constants
    private const Int32 c_MilliSecondsPerSecond = 1000;
    private const Int32 c_TicksPerSecond = 10000000;
    private const Int32 c_TicksPerMillisecond = 10000;
    private const Int32
        THREAD_QUERY_INFORMATION = 0x00000040;
  }
}
