/*
 * Keeps a single shared pool of RemoteExport helpers. StartProcesses grows or shrinks the pool
 * toward a requested size, recording each helper both in a list of all helpers and in a queue of
 * available ones; StopProcesses stops every helper and resets the state. ObtainProcess first asks
 * the PDF compression manager for its own process, then takes the head of the queue. If there is
 * no head, or its process has exited, it rebuilds the pool with one helper and polls until that
 * helper's remote task is reachable. Synchronized instance methods lock on the instance, while
 * GetProcess also uses m_lock.
 */
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using System.Threading;

namespace Galtarix.Eclipse.JobsManagement
{
    public class RemoteExportManager
    {
        #region Fields
        private static RemoteExportManager m_oInstance;

        private bool m_bProcessesStarted;
        private int m_oProcCount;
        private List<RemoteExport> m_oAllStartedProcesses = new List<RemoteExport>();
        private Queue<RemoteExport> m_oAvailProcesses = new Queue<RemoteExport>();
        /// <summary>
        /// Used only by GetProcess, for its wait and pulse.
        /// </summary>
        private object m_lock = new object();
        #endregion

        #region Constructors
        private RemoteExportManager()
        {
        }
        #endregion

        #region Properties
        public bool ProcessesStarted
        {
            get { return m_bProcessesStarted; }
        }

        public int ProcessesCount
        {
            get { return m_oProcCount; }
        }
        #endregion

        #region Methods
        [MethodImpl(MethodImplOptions.Synchronized)]
        public static RemoteExportManager GetInstance()
        {
            if (m_oInstance == null)
            {
                m_oInstance = new RemoteExportManager();
            }
            return m_oInstance;
        }
        public static void SetConfiguration()
        {
        }
        [MethodImpl(MethodImplOptions.Synchronized)]
        public void StartProcesses(int numOfProc)
        {
            // A repeat call with the current size returns at once. Zero also returns, without
            // stopping any helpers.
            if (((ProcessesStarted) && (ProcessesCount == numOfProc)) || (numOfProc == 0))
            {
                return;
            }

            int addedProc = 0;
            int removedProc = 0;
            // Example: with 3 helpers and numOfProc 1, addedProc is 0 and removedProc is 2.
            addedProc = numOfProc > ProcessesCount ? numOfProc - ProcessesCount : 0;
            removedProc = ProcessesCount > numOfProc ? ProcessesCount - numOfProc : 0;

            for (int i = 0; i < addedProc; i++)
            {
                // A helper whose Start throws, for example because the executable is missing, is
                // skipped. Fewer helpers may then run than m_oProcCount records.
                try
                {
                    RemoteExport oProc = new RemoteExport();
                    oProc.Start();

                    m_oAllStartedProcesses.Add(oProc);
                    m_oAvailProcesses.Enqueue(oProc);
                }
                catch
                {
                }
            }

            for (int i = 0; i < removedProc; i++)
            {
                try
                {
                    // If the queue is empty, Dequeue throws InvalidOperationException, which the
                    // catch absorbs.
                    RemoteExport oProc = m_oAvailProcesses.Dequeue();
                    oProc.Stop();
                    m_oAllStartedProcesses.Remove(oProc);
                }
                catch
                {
                }
            }

            // The count is set to the requested size even if some starts failed.
            m_bProcessesStarted = true;
            m_oProcCount = numOfProc;

        }
        [MethodImpl(MethodImplOptions.Synchronized)]
        public void StopProcesses()
        {
            if (!m_bProcessesStarted)
            {
                return;
            }

            for (int i = 0; i < m_oAllStartedProcesses.Count; i++)
            {
                RemoteExport oProc = m_oAllStartedProcesses[i];
                oProc.Stop();
            }

            m_oAllStartedProcesses.Clear();
            m_oAvailProcesses.Clear();
            m_bProcessesStarted = false;
            m_oProcCount = 0;
        }
        /// <summary>
        /// Goes through ObtainProcess, so this call may start a new helper before forwarding the
        /// handle.
        /// </summary>
        public void ResetMainFormHandleForRemoteTask(int iMainFormHandle)
        {
            RemoteExport oProc = ObtainProcess();
            if (oProc != null)
            {
                RemoteExportTask oRemoteExportTask = oProc.GetRemoteExportTask();
                if (oRemoteExportTask != null)
                {
                    oRemoteExportTask.ResetMainFormHandle(iMainFormHandle);
                }
            }
        }
        [MethodImpl(MethodImplOptions.Synchronized)]
        public RemoteExport ObtainProcess()
        {
            RemotePDFCompressionProcessManager.GetInstance().ObtainProcess();

            RemoteExport oProc = GetProcess();
            if ((oProc == null) || (oProc.IsProcessExited()))
            {
                // Zeroing the count and clearing the flag lets StartProcesses(1) pass its
                // early-return check: with a count of 0, addedProc is 1.
                m_oAllStartedProcesses = new List<RemoteExport>();
                m_oAvailProcesses = new Queue<RemoteExport>();
                m_bProcessesStarted = false;
                m_oProcCount = 0;
                StartProcesses(1);
                RemoteExportTask oRemoteExportTask = null;
                oProc = GetProcess();
                // Polls once a second until the new helper serves its task. If no helper could be
                // started, GetProcess gives null, the loop is skipped, and null is returned.
                while (oProc != null && oRemoteExportTask == null)
                {
                    System.Threading.Thread.Sleep(1000);
                    oRemoteExportTask = oProc.GetRemoteExportTask();
                }
            }

            return oProc;
        }
        private RemoteExport GetProcess()
        {
            // No helper could be started (e.g. the helper executable is missing): give null
            // instead of waiting for ever on an empty queue.
            if (!m_bProcessesStarted || m_oAllStartedProcesses.Count == 0)
                return null;

            lock (m_lock)
            {
                // Monitor.Wait releases m_lock while waiting and takes it back when pulsed.
                while (m_oAvailProcesses.Count == 0)
                {
                    Monitor.Wait(m_lock);
                }

                // Peek leaves the helper in the queue, so every caller receives the same head
                // helper.
                RemoteExport oRemoteProcess = m_oAvailProcesses.Peek();

                Monitor.PulseAll(m_lock);
                return (oRemoteProcess);
            }
        }
        public void ReturnProcess(RemoteExport oProc)
        {
        }
        #endregion
    }
}
