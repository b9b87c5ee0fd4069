/*
 * Keeps a pool of started OCR host processes and lends them out one at a time. StartProcesses
 * grows or shrinks the pool to a requested size. It loads an engine in each new host with the
 * configuration stored by SetConfiguration, which must be set first. ObtainProcess blocks on
 * m_lock until an idle process is queued, and ReturnProcess puts it back; both wake waiters with
 * PulseAll. StopProcesses stops every host, checked out or idle, and releases blocked callers with
 * null.
 */
using System.Collections.Generic;
using System.Threading;
using System.Runtime.CompilerServices;

using Galtarix.VRS.UI.Common.IOCR;

namespace Galtarix.VRS.UI.Common.OCR.RemoteProcess
{
    public class RemoteProcessManager
    {
        private static RemoteProcessManager m_oInstance;
        private bool m_bProcessesStarted;
        /// <summary>
        /// Static and passed to LoadEngine for each host started after it is set.
        /// </summary>
        private static EngineConfig m_oConfig;
        /// <summary>
        /// Every running host, idle or lent out; m_oAvailProcesses holds only the idle ones and is
        /// touched only under m_lock.
        /// </summary>
        private List<RemoteProcess> m_oAllStartedProcesses = new List<RemoteProcess>();
        private Queue<RemoteProcess> m_oAvailProcesses = new Queue<RemoteProcess>();
        private object m_lock = new object();
        /// <summary>
        /// Set to the requested size at the end of StartProcesses, even when some hosts failed to
        /// start and were skipped.
        /// </summary>
        private int m_oProcCount;

        private RemoteProcessManager()
        {
        }

        public bool ProcessesStarted
        {
            get
            {
                return m_bProcessesStarted;
            }
        }

        public int ProcessesCount
        {
            get
            {
                return m_oProcCount;
            }
        }

        [MethodImpl(MethodImplOptions.Synchronized)]
        public static RemoteProcessManager GetInstance()
        {
            if (m_oInstance == null)
                m_oInstance = new RemoteProcessManager();
            return m_oInstance;
        }

        public static void SetConfiguration(EngineConfig config)
        {
            m_oConfig = config;
        }

        [MethodImpl(MethodImplOptions.Synchronized)]
        public void StartProcesses(int numOfProc)
        {
            // A request of 0 is ignored here; StopProcesses is what empties the pool.
            if ((ProcessesStarted && ProcessesCount == numOfProc) || numOfProc == 0)
                return;

            // Example: with 3 running, a request of 5 starts 2 and a request of 1 stops 2.
            int procToStart = numOfProc > ProcessesCount ? (numOfProc - ProcessesCount) : 0;
            int procToStop = ProcessesCount > numOfProc ? (ProcessesCount - numOfProc) : 0;

            for (int i = 0; i < procToStart; i++)
            {
                try
                {
                    RemoteProcess oRemoteProc = new RemoteProcess();
                    oRemoteProc.Start();
                    RemoteTask oRemoteTask = oRemoteProc.GetRemoteTask();
                    oRemoteTask.LoadEngine(m_oConfig);
                    m_oAllStartedProcesses.Add(oRemoteProc);
                    lock (m_lock)
                    {
                        m_oAvailProcesses.Enqueue(oRemoteProc);
                    }
                }
                catch {}
            }

            // Only idle hosts are dequeued and stopped. When none is idle, Dequeue throws and the
            // catch skips it, so lent-out hosts stay running.
            for (int i = 0; i < procToStop; i++)
            {
                try
                {
                    RemoteProcess oRemoteProc;
                    lock (m_lock)
                    {
                        oRemoteProc = m_oAvailProcesses.Dequeue();
                    }
                    oRemoteProc.Stop();
                    m_oAllStartedProcesses.Remove(oRemoteProc);
                }
                catch {}
            }

            lock (m_lock)
            {
                m_bProcessesStarted = true;
                // Wakes callers blocked in ObtainProcess so they see the newly queued hosts.
                Monitor.PulseAll(m_lock);
            }
            m_oProcCount = numOfProc;
        }

        [MethodImpl(MethodImplOptions.Synchronized)]
        public void StopProcesses()
        {
            if (m_bProcessesStarted)
            {
                for (int i = 0; i < m_oAllStartedProcesses.Count; i++)
                {
                    RemoteProcess oRemoteProc = m_oAllStartedProcesses[i];
                    oRemoteProc.Stop();
                }
                m_oAllStartedProcesses.Clear();
                lock (m_lock)
                {
                    m_oAvailProcesses.Clear();
                    m_bProcessesStarted = false;
                    Monitor.PulseAll(m_lock);
                }
                m_oProcCount = 0;
            }
        }

        public RemoteProcess ObtainProcess()
        {
            if (!m_bProcessesStarted)
                return null;

            lock (this.m_lock)
            {
                while (m_oAvailProcesses.Count == 0)
                {
                    // Rechecked after every wake-up, so a StopProcesses call releases waiters with
                    // null instead of leaving them blocked.
                    if (!m_bProcessesStarted || m_oAllStartedProcesses.Count == 0)
                        return null;
                    Monitor.Wait(m_lock);
                }
                RemoteProcess oRemoteProc = m_oAvailProcesses.Dequeue();
                Monitor.PulseAll(m_lock);
                return oRemoteProc;
            }
        }

        public void ReturnProcess(RemoteProcess oProc)
        {
            // After the pool is stopped, the returned host is not queued again.
            if (!m_bProcessesStarted)
                return;

            lock (this.m_lock)
            {
                m_oAvailProcesses.Enqueue(oProc);
                Monitor.PulseAll(m_lock);
            }
        }
    }
}
