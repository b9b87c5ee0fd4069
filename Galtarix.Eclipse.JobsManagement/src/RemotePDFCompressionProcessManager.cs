namespace Galtarix.Eclipse.JobsManagement
{
    using System.Threading;
    using System.Collections.Generic;

    /// <summary>
    /// Process-wide singleton tracking started compression processes; the public queue and list
    /// access is synchronized on the instance.
    /// </summary>
    public class RemotePDFCompressionProcessManager
    {
        private static RemotePDFCompressionProcessManager m_oInstance = null;
        private List<RemotePDFCompressionProcess> m_oAllStartedProcesses = new List<RemotePDFCompressionProcess>();
        private Queue<RemotePDFCompressionProcess> m_oAvailProcesses = new Queue<RemotePDFCompressionProcess>();
        private bool m_bProcessesStarted = false;
        private int m_oProcCount = 0;
        private object m_lock = new object();

        private RemotePDFCompressionProcessManager() { }

        #region Public Properties

        public bool ProcessesStarted
        {
            get
            {
                return this.m_bProcessesStarted;
            }
        }

        public int ProcessesCount
        {
            get
            {
                return this.m_oProcCount;
            }
        }

        #endregion

        /// <summary>
        /// Retrieves the one and only instance of RemotePDFCompressionProcessManager object.
        /// </summary>
        /// <returns>Instance of RemotePDFCompressionProcessManager.</returns>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
        public static RemotePDFCompressionProcessManager GetInstance()
        {
            if (null == m_oInstance)
            {
                m_oInstance = new RemotePDFCompressionProcessManager();
            }

            return m_oInstance;
        }

        public static void SetConfiguration()
        {
        }

        #region PDF Compression Processes Management

        /// <summary>
        /// Starts or stops PDF compression processes so that the given number of processes is running.
        /// </summary>
        /// <param name="numOfProc">Total number of processes to run.</param>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
        public void StartProcesses(int numOfProc)
        {          
            // Zero is ignored instead of stopping everything; use StopProcesses for that.
            if ((this.ProcessesStarted) && (this.ProcessesCount == numOfProc) || numOfProc==0)
            {
                return; //the processes are already running with the same amount
            }

            int iNumProcToStart = numOfProc > this.ProcessesCount ? numOfProc - this.ProcessesCount : 0;
            int iNumProcToStop = this.ProcessesCount > numOfProc ? this.ProcessesCount - numOfProc : 0;

            //do start
            for (int i = 0; i < iNumProcToStart; i++)
            {
                try
                {
                    RemotePDFCompressionProcess oCompressProc = new RemotePDFCompressionProcess();

                    oCompressProc.Start();

                    this.m_oAllStartedProcesses.Add(oCompressProc);
                    this.m_oAvailProcesses.Enqueue(oCompressProc);
                }
                catch { }

            }
            //do stop
            for (int i = 0; i < iNumProcToStop; i++)
            {
                try
                {
                    // Dequeue throws when fewer processes are queued than requested; the catch
                    // makes that a no-op for this iteration.
                    RemotePDFCompressionProcess oCompressProc = this.m_oAvailProcesses.Dequeue();

                    oCompressProc.Stop();
                    this.m_oAllStartedProcesses.Remove(oCompressProc);
                }
                catch { }
            }
           
            this.m_bProcessesStarted = true;
            // The count is the requested number, not what actually started or is still alive.
            this.m_oProcCount = numOfProc; //use the number passed instead of this.m_oAllStartedProcesses.Count as some processes may have exited prematurely  
        }

        /// <summary>
        /// Shuts down all running PDF compression processes.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
        public void StopProcesses()
        {
            if (this.m_bProcessesStarted)
            {
                for (int i = 0; i < m_oAllStartedProcesses.Count; i++)
                {
                    RemotePDFCompressionProcess oRemPDF = m_oAllStartedProcesses[i];

                    oRemPDF.Stop();
                }

                m_oAllStartedProcesses.Clear();
                m_oAvailProcesses.Clear();

                m_bProcessesStarted = false;
                m_oProcCount = 0;
            }
        }

        public void ResetMainFormHandleForRemoteTask(int iMainFormHandle)
        {
            RemotePDFCompressionProcess oCompressProc = this.ObtainProcess();

            if (oCompressProc != null)
            {
                EvvoNor.IPDFCompressionRemoteObject.IPDFRemoteObject oTask = oCompressProc.GetPDFRemoteObject();
            }
        }

        /// <summary>
        /// return an available process and guarantee to return live process
        /// </summary>
        /// <returns></returns>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
        public RemotePDFCompressionProcess ObtainProcess()
        {
            RemotePDFCompressionProcess oProc = GetProcess();

            // When no process is started or the first queued one has exited, the old processes
            // are stopped, the bookkeeping is reset and one new process is started.
            if (oProc == null || oProc.IsProcessExited())
            {
                StopProcesses();
                m_oAllStartedProcesses = new List<RemotePDFCompressionProcess>();
                m_oAvailProcesses = new Queue<RemotePDFCompressionProcess>();
                this.m_bProcessesStarted = false;
                this.m_oProcCount = 0;

                StartProcesses(1); // a new process will be added to avail process queue

                EvvoNor.IPDFCompressionRemoteObject.IPDFRemoteObject oTask = null;

                oProc = GetProcess();
                // GetPDFRemoteObject only returns non-null, so this loop runs once, after a
                // one-second pause; it is skipped when the restart failed (oProc null).
                while (oProc != null && oTask == null)
                {
                    Thread.Sleep(1000);
                    oTask = oProc.GetPDFRemoteObject();
                }
            }

            return oProc;
        }

        private RemotePDFCompressionProcess GetProcess()
        {
            // No process could be started (e.g. the executable is missing): give null instead of
            // waiting for ever on an empty queue.
            if (!m_bProcessesStarted || m_oAllStartedProcesses.Count == 0)
            {
                return null;
            }

            // ObtainProcess, the only caller, holds the instance, which excludes StartProcesses
            // and StopProcesses.
            lock(m_lock)
            {
                while (m_oAvailProcesses.Count == 0)
                {
                    //thread will wait here for someone to call Pulse
                    Monitor.Wait(this.m_lock);
                }

                // Peek leaves the process queued, so every caller shares the process at the front
                // instead of taking one for itself.
                RemotePDFCompressionProcess oProc = m_oAvailProcesses.Peek();

                Monitor.PulseAll(m_lock);//wake up all threads waiting for a pulse

                return oProc;
            }
        }

        /// <summary>
        /// Needs no action, since GetProcess never removes the process from the queue.
        /// </summary>
        public void ReturnProcess(RemotePDFCompressionProcess oProc)
        {
            //does nothing as the process is kept in the m_oAvailProcesses queue
        }

        #endregion

    }

}
