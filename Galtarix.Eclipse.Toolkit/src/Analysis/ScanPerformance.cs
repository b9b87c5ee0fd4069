/*
 * Measures scanning throughput. NewSheet counts each incoming sheet and its front and back pages,
 * and adds up the server elapsed and CPU times that each sheet carries. It also restarts a local
 * timer, so the local totals cover the span from the first sheet to the latest one. The rate
 * properties derive per-second, per-minute, per-sheet and per-page figures from those totals under
 * one lock, and FormatStatistics renders them as a text table. A null sheet stops timing, and the
 * next non-null sheet after a stop clears every counter first; Updated is raised after NewSheet
 * and Reset.
 */
using System;
using System.Diagnostics;

namespace Galtarix.Eclipse.Toolkit.Analysis
{
	/// <summary>
	/// Summary description for ScanPerformance.
	/// </summary>
	public class ScanPerformance : ISerialize
	{
		/// <summary>
		/// Each instance takes the current static counter as its id and then advances it, so the
		/// first instance gets 0.
		/// </summary>
		public ScanPerformance()
		{
			m_MyInstanceId = m_numInstances;
			m_numInstances++;

		}

    public event System.EventHandler Updated;

    #region Properties

    public int SheetCount
    {
      get { return m_SheetCount; }
    }

    public int PageCount
    {
      get { return m_PageCount; }
    }

    /// <summary>
    /// The timer starts only when the first sheet arrives, so the measured time spans SheetCount -
    /// 1 intervals; 5 sheets over 8 seconds gives 4 / 8 = 0.5 sheets per second. Returns 0 until
    /// some time has been recorded.
    /// </summary>
    public double SheetsPerSecond
    {
      get
      {
        lock (m_Lock)
          return m_TotalTime > 0 ? (m_SheetCount - 1) / m_TotalTime : 0;
      }
    }
  
    public double SheetsPerCpuSecond
    {
      get
      {
        lock (m_Lock)
          return m_TotalCpuTime > 0 ? (m_SheetCount - 1) / m_TotalCpuTime : 0;
      }
    }
  
    public double SheetsPerMinute
    {
      get
      {
        return 60 * SheetsPerSecond;
      }
    }
  
    /// <summary>
    /// Inverse of SheetsPerSecond, with 0 in place of a division by zero; 0.5 sheets per second
    /// gives 2 seconds. The nested getter takes m_Lock again, which a Monitor allows on the same
    /// thread.
    /// </summary>
    public double SecondsPerSheet
    {
      get
      {
        lock (m_Lock)
          return SheetsPerSecond > 0 ? 1 / SheetsPerSecond : 0;
      }
    }
  
    public double CpuSecondsPerSheet
    {
      get
      {
        lock (m_Lock)
          return SheetsPerCpuSecond > 0 ? 1 / SheetsPerCpuSecond : 0;
      }
    }

    /// <summary>
    /// Subtracts the pages of the first, untimed sheet: 2 once any sheet had a back side, otherwise
    /// 1. In duplex, 10 pages over 8 seconds gives (10 - 2) / 8 = 1 page per second.
    /// </summary>
    public double PagesPerSecond
    {
      get
      {
        lock (m_Lock)
          return m_TotalTime > 0 ? (m_PageCount - (m_Duplex ? 2 : 1)) / m_TotalTime : 0;
      }
    }

    public double PagesPerCpuSecond
    {
      get
      {
        lock (m_Lock)
          return m_TotalCpuTime > 0 ? (m_PageCount - (m_Duplex ? 2 : 1)) / m_TotalCpuTime : 0;
      }
    }

    public double PagesPerMinute
    {
      get
      {
        return 60 * PagesPerSecond;
      }
    }

    public double SecondsPerPage
    {
      get
      {
        lock (m_Lock)
          return PagesPerSecond > 0 ? 1 / PagesPerSecond : 0;
      }
    }

    public double CpuSecondsPerPage
    {
      get
      {
        lock (m_Lock)
          return PagesPerCpuSecond > 0 ? 1 / PagesPerCpuSecond : 0;
      }
    }

    /// <summary>
    /// CPU time as a share of elapsed time, capped at 100 and 0 before any time is recorded.
    /// </summary>
    public double PercentCPU
    {
      get
      {
        lock (m_Lock)
        {
          double percent = 0;
          if (m_TotalTime > 0)
          {
            percent = 100 * (m_TotalCpuTime / m_TotalTime);
            if (percent > 100)
              percent = 100;
          }
          return percent;
        }
      }
    }

    /// <summary>
    /// Adds one average sheet time to stand for the first sheet, which the timer never measured: 8
    /// measured seconds at 2 seconds per sheet reports 10.
    /// </summary>
    public double TotalTime
    {
      get
      {
        lock (m_Lock)
          return m_TotalTime + SecondsPerSheet;
      }
    }

    /// <summary>
    /// Same estimate as TotalTime, using CPU seconds per sheet.
    /// </summary>
    public double TotalCpuTime
    {
      get
      {
        lock (m_Lock)
          return m_TotalCpuTime + CpuSecondsPerSheet;
      }
    }

    /// <summary>
    /// Sum of the ElapsedTime each Sheet reports, separate from the local timer.
    /// </summary>
    public double ServerTotalTime
    {
      get
      {
        lock (m_Lock)
          return m_ServerTotalTime;
      }
    }

    public double ServerTotalCpuTime
    {
      get
      {
        lock (m_Lock)
          return m_ServerTotalCpuTime;
      }
    }

    public double ServerPercentCPU
    {
      get
      {
        lock (m_Lock)
        {
          double percent = 0;
          if (m_ServerTotalTime > 0)
          {
            percent = 100 * (m_ServerTotalCpuTime / m_ServerTotalTime);
            if (percent > 100)
              percent = 100;
          }
          return percent;
        }
      }
    }

    public static int VrsServerCount
    {
      get
      {
        return ToolkitManager.VrsProcessorCount;
      }
    }

    /// <summary>
    /// Counted from the current process's affinity mask and cached in a static field; a result of 0
    /// is recomputed on the next call.
    /// </summary>
    public static int ProcessorCount
    {
      get
      {
        if (m_ProcessorCount == 0)
        {
          m_ProcessorCount = BitsOn((int)Process.GetCurrentProcess().ProcessorAffinity);
        }
        return (int)m_ProcessorCount;
      }
    }

    public int RawDPI
    {
      get { return (int)m_RawDPI; }
    }
    #endregion

    /// <summary>
    /// Counts set bits among only the four lowest bits of mask, stopping early once no bits remain:
    /// 0b1011 gives 3, and any mask whose four low bits are set gives 4 whatever its higher bits.
    /// </summary>
    private static int BitsOn(int mask)
    {
      int i = mask;
      int count = 0;
      for (int p = 0; p < 4 && i != 0; i >>= 1, p++)
        count += i & 0x01;
      return count;
    }

		/// <summary>
		/// Call once per arriving sheet, and with null when the run ends.
		/// </summary>
		public void NewSheet(Galtarix.Eclipse.Toolkit.Pages.Sheet sheet)
		{
      lock (m_Lock)
      {
        // A sheet arriving while not scanning starts a new run, so the totals of an earlier run
        // are cleared here.
        if (!m_Scanning)
        {
          DoReset();
        }
        if (sheet != null)
        {
          if (m_Scanning)
          {
            // Totals are copied from the timer rather than added to; the timer itself is cleared
            // only in DoReset.
            m_Timer.Stop();
            m_TotalTime = m_Timer.ElapsedTime;
            m_TotalCpuTime = m_Timer.TotalCPUTime;
          }
          else
          {
            // The first sheet of a run only starts the timer; no time is recorded for it.
            m_Scanning = true;
          }

          m_ServerTotalTime += sheet.ElapsedTime;
          m_ServerTotalCpuTime += sheet.CPUTime;

          m_SheetCount++;

          // RawDPI keeps the scan DPI of the last page seen, the back side winning when present,
          // and is 0 in CondorMode; DoReset does not clear it.
          if (sheet.Front != null)
          {
            m_PageCount++;
            m_RawDPI = ToolkitManager.CondorMode? 0 : sheet.Front.VrsCmdSettings.ScanDPI.Value;
          }

          if (sheet.Back != null)
          {
            // Once any sheet has a back, the run counts as duplex for the page-rate correction
            // until the next reset.
            m_Duplex = true;
            m_PageCount++;
            m_RawDPI = ToolkitManager.CondorMode? 0 : sheet.Back.VrsCmdSettings.ScanDPI.Value;
          }

          m_Timer.Start();
        }
        else
        {
          Stop();
        }
      }
      // Raised after m_Lock is released, so handlers run without holding it.
      OnUpdated();
		}

    /// <summary>
    /// Stops the timer only if a run is active, then marks the run ended; totals stay readable
    /// until the next sheet or Reset.
    /// </summary>
    public void Stop()
    {
      lock (m_Lock)
      {
        if (m_Scanning)
        {
          m_Timer.Stop();
        }
        m_Scanning = false;
      }
    }

    public void Reset()
    {
      DoReset();
      OnUpdated();
    }

    /// <summary>
    /// Clears counts, times and the timer without raising Updated; NewSheet calls it inside its own
    /// lock.
    /// </summary>
    private void DoReset()
    {
      lock (m_Lock)
      {
        Stop();

        m_Duplex = false;

        m_SheetCount = 0;
        m_PageCount = 0;

        m_TotalTime = 0;
        m_TotalCpuTime = 0;

        m_ServerTotalTime = 0;
        m_ServerTotalCpuTime = 0;

        m_Timer.Reset();
      }
    }

    /// <summary>
    /// Each row is a label left-aligned in 20 characters, a tab, then the preformatted value
    /// right-aligned in 6, ended by CRLF. Blank lines separate the groups. Counts and rates show no
    /// decimals, per-item times show 3 and totals 1.
    /// </summary>
    public string FormatStatistics()
    {
      lock (m_Lock)
      {
        System.Text.StringBuilder sb = new System.Text.StringBuilder();

        sb.AppendFormat("{0,-20}\t{1,6}\r\n", Resources.Sheets, String.Format("{0,4:d}", m_SheetCount));
        sb.AppendFormat("{0,-20}\t{1,6}\r\n", Resources.Images, String.Format("{0,4:d}", m_PageCount));

        sb.AppendLine();

        sb.AppendFormat("{0,-20}\t{1,6}\r\n", Resources.SheetsPerMinute, String.Format("{0,4:f0}", SheetsPerMinute));
        sb.AppendFormat("{0,-20}\t{1,6}\r\n", Resources.ImagesPerMinute, String.Format("{0,4:f0}", PagesPerMinute));

        sb.AppendLine();

        sb.AppendFormat("{0,-20}\t{1,6}\r\n", Resources.SecondsPerSheet, String.Format("{0,5:f3}", SecondsPerSheet));
        sb.AppendFormat("{0,-20}\t{1,6}\r\n", Resources.SecondsPerImage, String.Format("{0,5:f3}", SecondsPerPage));

        sb.AppendLine();

        sb.AppendFormat("{0,-20}\t{1,6}\r\n", Resources.ElapsedTime, String.Format("{0,6:f1}", TotalTime));
        sb.AppendFormat("{0,-20}\t{1,6}\r\n", Resources.CPUTime, String.Format("{0,6:f1}", TotalCpuTime));
        sb.AppendFormat("{0,-20}\t{1,6}\r\n", Resources.PercentCPU, String.Format("{0,6:f1}%", PercentCPU));
        
        sb.AppendLine();

        sb.AppendFormat("{0,-20}\t{1,6}\r\n", Resources.ServerTotalTime, String.Format("{0,6:f1}", ServerTotalTime));
        sb.AppendFormat("{0,-20}\t{1,6}\r\n", Resources.ServerCPUTime, String.Format("{0,6:f1}", ServerTotalCpuTime));
        sb.AppendFormat("{0,-20}\t{1,6}\r\n", Resources.ServerPercentCPU, String.Format("{0,6:f1}%", ServerPercentCPU));
        
        return sb.ToString();
      }
    }

    /// <summary>
    /// Passes null, not EventArgs.Empty, as the event arguments.
    /// </summary>
    protected void OnUpdated()
    {
      if (Updated != null)
      {
        Updated(this, null);
      }
    }

		#region ISerialize interface
		/// <summary>
		/// Version 2 added RawDPI; Deserialize gets the stored version to know whether that field
		/// is present.
		/// </summary>
		public int ClassVersion { get { return 2; } }
		public void Serialize(Serializer serializer)
		{
			serializer.Write("Scanning", m_Scanning);
      serializer.Write("SheetCount", m_SheetCount);
      serializer.Write("PageCount", m_PageCount);
      serializer.Write("Duplex", m_Duplex);
			serializer.Write("TotalTime", m_TotalTime);
			serializer.Write("TotalCpuTime", m_TotalCpuTime);
			serializer.Write("ServerTotalTime", m_ServerTotalTime);
			serializer.Write("ServerTotalCpuTime", m_ServerTotalCpuTime);
      serializer.Write("RawDPI", m_RawDPI);
    }

		/// <summary>
		/// Data from before version 2 has no RawDPI, so that field keeps its current value. The
		/// timer is not stored, so only the totals are restored.
		/// </summary>
		public void Deserialize(Deserializer deserializer, int classVersion)
		{
      m_Scanning = deserializer.Read<bool>("Scanning");
      m_SheetCount = deserializer.Read<int>("SheetCount");
      m_PageCount = deserializer.Read<int>("PageCount");
      m_Duplex = deserializer.Read<bool>("Duplex");
			m_TotalTime = deserializer.Read<Double>("TotalTime");
			m_TotalCpuTime = deserializer.Read<Double>("TotalCpuTime");
			m_ServerTotalTime = deserializer.Read<Double>("ServerTotalTime");
			m_ServerTotalCpuTime = deserializer.Read<Double>("ServerTotalCpuTime");
      if (classVersion >= 2)
        m_RawDPI = deserializer.Read<int>("RawDPI");
		}
    #endregion

    #region data members
    /// <summary>
    /// Shared by all instances and advanced once per construction.
    /// </summary>
    protected static int m_numInstances = 0;
		protected int m_MyInstanceId = 0;
    private static int m_ProcessorCount = 0;

    private Workflows.Timer m_Timer = new Toolkit.Workflows.Timer();

    /// <summary>
    /// Guards the counters and totals; the static fields are not covered by it.
    /// </summary>
    private object m_Lock = new object();
    private bool m_Scanning = false;

    private int m_SheetCount = 0;
    private int m_PageCount = 0;
    private bool m_Duplex = false;

		private double m_TotalTime = 0;
		private double m_TotalCpuTime = 0;

		private double m_ServerTotalTime = 0;
		private double m_ServerTotalCpuTime = 0;

    private int m_RawDPI = 0;

    #endregion
  }
}
