/*
 * Coordinates sheet processing between application threads and external Vrs server processes
 * through one monitor lock. Callers queue requests with SendRequest. Each server thread takes one
 * with ReceiveRequest, which moves it into a received list, and later posts a VrsResponse with
 * SendResponse, which pairs it with that received request by sheet serial number. ReceiveResponse
 * blocks until the response for a given sheet appears, and calls Recover on each timeout to
 * restart an exited server or ask the user whether to keep waiting. All three collections are
 * bounded by capacities, and every method waits on and pulses the same lock, so producers and
 * consumers block on one another.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Threading;
using System.Windows.Forms;
using Galtarix.Eclipse.Toolkit.Pages;

namespace Galtarix.Eclipse.Toolkit
{
    internal class VrsQueue
    {
        #region Properties

        /// <summary>
        /// Number of queued, not yet received requests at which SendRequest blocks. Changing it
        /// pulses no thread, so a waiter sees the new value only when it next wakes or times out.
        /// </summary>
        public int RequestQueueCapacity
        {
            get { return m_requestQueueCapacity; }
            set { m_requestQueueCapacity = value; }
        }

        /// <summary>
        /// Bound on responses held for pickup. SendResponse may raise it one step at a time for the
        /// sheet currently awaited, and no code here lowers it again.
        /// </summary>
        public int ResponseListCapacity
        {
            get { return m_responseListCapacity; }
            set { m_responseListCapacity = value; }
        }

        #endregion

        #region Delegates

        /// <summary>
        /// ReceiveRequest calls IsActiveServer, and Recover calls ServerExited and ServerRestart,
        /// each without a null check, so the owner must assign them before those paths run.
        /// </summary>
        public VrsQueue.ServerRestartDelegate ServerRestart;
        public VrsQueue.IsActiveServerDelegate IsActiveServer;
        public VrsQueue.ServerExitedDelegate ServerExited;

        public delegate void ServerRestartDelegate();
        public delegate bool ServerExitedDelegate();
        public delegate bool IsActiveServerDelegate(int pid);

        #endregion


        /// <summary>
        /// Each constructed queue overwrites the static Instance, so Instance refers to the most
        /// recently built one.
        /// </summary>
        public VrsQueue()
        {
            Instance = this;
        }

        /// <summary>
        /// Blocks while the queue is at capacity, enqueues, then keeps blocking until servers have
        /// taken enough requests to bring the count below capacity again. timeout is in seconds. A
        /// timed-out Wait only re-checks the condition, so the caller waits for as long as the
        /// queue stays full.
        /// </summary>
        public void SendRequest(VrsRequest request, int timeout)
        {
            lock (m_lock)
            {
                bool loggingEnabled = ToolkitManager.LoggingEnabled;
                while (m_requestQueue.Count >= m_requestQueueCapacity)
                {
                    if (loggingEnabled)
                    {
                        ToolkitManager.LogAppend(String.Format(
                            "{0} waiting to send Vrs request for SheetSerialNumber {1}",
                            Thread.CurrentThread.ManagedThreadId,
                            request.SheetSerialNumber));
                    }
                    Monitor.Wait(m_lock, timeout * 1000);
                }
                if (loggingEnabled)
                {
                    if (request.Sheet != null)
                    {
                        ToolkitManager.LogAppend(String.Format(
                            "{0} enqueuing Vrs request for SheetSerialNumber {1}; command string = {2}",
                            Thread.CurrentThread.ManagedThreadId,
                            request.SheetSerialNumber,
                            request.VrsCmdString));
                    }
                    else
                    {
                        ToolkitManager.LogAppend(String.Format(
                            "{0} enqueuing Vrs request for null sheet",
                            Thread.CurrentThread.ManagedThreadId));
                    }
                }
                if (request.Sheet != null)
                {
                    // Clears the flag that CancelAllPendingRequests sets, so the sheet enters the
                    // queue uncancelled.
                    request.Sheet.ProcessingCancelled = false;
                }
                m_requestQueue.Enqueue(request);
                // Wakes server threads blocked in ReceiveRequest.
                Monitor.PulseAll(m_lock);
                // Example with capacity 9: after the ninth request is enqueued the count is 9, so
                // the sender stays here until ReceiveRequest dequeues one.
                while (m_requestQueue.Count >= m_requestQueueCapacity)
                {
                    if (loggingEnabled)
                    {
                        ToolkitManager.LogAppend(String.Format(
                            "{0} waiting after sending Vrs request",
                            Thread.CurrentThread.ManagedThreadId));
                    }
                    Monitor.Wait(m_lock, timeout * 1000);
                }
            }
        }

        /// <summary>
        /// Called on a server thread identified by its process id, and waits with no timeout for a
        /// request. If that process cannot be found, has exited or is reported inactive, it returns
        /// a new empty VrsRequest and leaves the queue untouched, so the request stays for another
        /// server.
        /// </summary>
        public VrsRequest ReceiveRequest(int vrsServerPid)
        {
            lock (m_lock)
            {
                bool loggingEnabled = ToolkitManager.LoggingEnabled;
                while (m_requestQueue.Count <= 0)
                {
                    if (loggingEnabled)
                    {
                        ToolkitManager.LogAppend(String.Format(
                            "{0} waiting to receive Vrs request",
                            vrsServerPid));
                    }
                    Monitor.Wait(m_lock);
                }
                Process vrsServer;
                try
                {
                    vrsServer = Process.GetProcessById(vrsServerPid);
                }
                catch
                {
                    return new VrsRequest();
                }
                if (vrsServer.HasExited ||
                    !IsActiveServer(vrsServerPid))
                {
                    return new VrsRequest();
                }
                VrsRequest request = m_requestQueue.Dequeue();
                // Kept here until SendResponse matches its answer, or until Recover requeues it
                // after a restart.
                m_receivedRequestList.Add(request);
                if (loggingEnabled)
                {
                    if (request.Sheet != null)
                    {
                        string sRcvdListMembers = null;
                        m_receivedRequestList.ForEach(vr => { sRcvdListMembers += " <" + vr.SheetSerialNumber.ToString() + "> "; });

                        ToolkitManager.LogAppend(String.Format(
                            "{0} dequeuing Vrs request for SheetSerialNumber {1}; received list = {2}",
                            vrsServerPid,
                            request.Sheet.SerialNumber,
                            sRcvdListMembers));
                    }
                    else
                    {
                        ToolkitManager.LogAppend(String.Format(
                            "{0} dequeuing Vrs request for null sheet",
                            vrsServerPid));
                    }
                }
                // Wakes senders waiting for queue space.
                Monitor.PulseAll(m_lock);
                return request;
            }
        }

        /// <summary>
        /// Posts a server's answer. It is added only if a received request with the same
        /// SheetSerialNumber exists; otherwise it is dropped with no pulse. After adding, the
        /// server thread blocks while the response list is full.
        /// </summary>
        public void SendResponse(VrsResponse response, int vrsServerPid)
        {
            lock (m_lock)
            {
                bool loggingEnabled = ToolkitManager.LoggingEnabled;
                // If ReceiveResponse is waiting on this very sheet and the list is full, capacity
                // grows instead of blocking, because that waiter removes only its own sheet's
                // response and could never free room for it. Example: capacity 9 with 9 held
                // becomes 10, the response is added (10 held), and the server then waits in the
                // final loop until a response is removed.
                if ((m_requestedSheetSerialNumber == response.SheetSerialNumber) &&
                    (m_responseList.Count >= m_responseListCapacity))
                {
                    if (loggingEnabled)
                    {
                        ToolkitManager.LogAppend(String.Format(
                            "{0} increased response list capacity for SheetSerialNumber {1}",
                            vrsServerPid,
                            response.SheetSerialNumber));
                    }
                    ++m_responseListCapacity;
                }
                else
                {
                    if (loggingEnabled)
                    {
                        ToolkitManager.LogAppend(String.Format(
                            "{0} waiting to send Vrs response for SheetSerialNumber {1}",
                            vrsServerPid,
                            response.SheetSerialNumber));
                    }

                    while (m_responseList.Count >= m_responseListCapacity)
                    {
                        Monitor.Wait(m_lock);
                    }
                }
                // Pairing is by serial number; the first match is taken and removed from the
                // in-flight list.
                VrsRequest request = m_receivedRequestList.Find(rekwest => { return rekwest.SheetSerialNumber == response.SheetSerialNumber; });
                if (request == null)
                {
                    return;
                }
                else
                {
                    m_receivedRequestList.Remove(request);
                }
                // Every added response carries its request, and ReceiveResponse relies on that to
                // compare sheets.
                response.VrsRequest = request;
                m_responseList.Add(response);
                if (loggingEnabled)
                {
                    string sRespListMembers = null;
                    m_responseList.ForEach(vr => { sRespListMembers += " <" + vr.SheetSerialNumber.ToString() + "> "; });

                    ToolkitManager.LogAppend(String.Format(
                        "{0} added Vrs response for SheetSerialNumber {1}; response list = {2}",
                        vrsServerPid,
                        response.SheetSerialNumber,
                        sRespListMembers));
                }
                // Wakes ReceiveResponse callers so they rescan the list.
                Monitor.PulseAll(m_lock);
                while (m_responseList.Count >= m_responseListCapacity)
                {
                    Monitor.Wait(m_lock);
                }
            }
        }

        /// <summary>
        /// Blocks until a response whose request refers to this sheet is in the list, then removes
        /// it and returns it. Each timeout period, in seconds, that passes without a pulse calls
        /// Recover, which either returns so the loop resumes or throws out of this method.
        /// </summary>
        public VrsResponse ReceiveResponse(Sheet sheet, int timeout)
        {
            lock (m_lock)
            {
                VrsResponse response = null;
                // Publishing the awaited serial lets SendResponse grow the list for it, and the
                // start time feeds Recover's delay message.
                m_requestedSheetSerialNumber = sheet.SerialNumber;
                m_waitForResponseStartTime = DateTime.Now;
                bool loggingEnabled = ToolkitManager.LoggingEnabled;
                while (true)
                {
                    if (loggingEnabled)
                    {
                        string sRespListMembers = null;
                        m_responseList.ForEach(vr => { sRespListMembers += " <" + vr.SheetSerialNumber.ToString() + "> "; });

                        ToolkitManager.LogAppend(String.Format(
                            "{0} looking for SheetSerialNumber {1}; response list = {2}",
                            Thread.CurrentThread.ManagedThreadId,
                            sheet.SerialNumber,
                            sRespListMembers));
                    }
                    response = m_responseList.Find(respnse => { return respnse.VrsRequest.Sheet == sheet; });
                    if (response != null)
                    {
                        break;
                    }
                    if (Monitor.Wait(m_lock, timeout * 1000) == false)
                    {
                        Recover(timeout);
                    }
                }
                m_waitForResponseStartTime = DateTime.MinValue;
                m_responseList.Remove(response);
                if (loggingEnabled)
                {
                    ToolkitManager.LogAppend(String.Format(
                        "{0} removing Vrs response for SheetSerialNumber {1}, response = {2}, status={3}",
                        Thread.CurrentThread.ManagedThreadId,
                        response.SheetSerialNumber,
                        response.Results,
                        response.VrsStatus));
                }
                // MaxValue marks that no sheet is awaited.
                m_requestedSheetSerialNumber = UInt64.MaxValue;
                // Wakes server threads blocked on a full response list.
                Monitor.PulseAll(m_lock);
                return response;
            }
        }

        /// <summary>
        /// Turns every request still waiting in the queue into an empty response with zero times,
        /// and marks its sheet cancelled, so ReceiveResponse callers get an answer for each one.
        /// Requests a server has already received stay in the received list untouched.
        /// </summary>
        public void CancelAllPendingRequests()
        {
            lock (m_lock)
            {
                ToolkitManager.LogAppend(String.Format(
                    "KMB: (Toolkit) {0} CancelAllPendingRequests() (pre)",
                    Thread.CurrentThread.ManagedThreadId));

                // move all the Vrs requests pending in the request queue to the response queue, so the Entry origFunc can send all the responses to the upstream component
                while (m_requestQueue.Count > 0)
                {
                    // Waits for room before each move; only another thread's ReceiveResponse can
                    // free it.
                    while (m_responseList.Count >= m_responseListCapacity)
                    {
                        ToolkitManager.LogAppend(String.Format(
                            "KMB: (Toolkit) Response list full. Waiting to move cancelled Vrs requests."));
                        Monitor.Wait(m_lock);
                    }

                    VrsRequest request = m_requestQueue.Dequeue();
                    if (request.Sheet != null)
                    {
                        request.Sheet.ProcessingCancelled = true;

                        ToolkitManager.LogAppend(String.Format(
                            "KMB: (Toolkit) Cancelling Vrs request: Master image={0}", request.Sheet.Front.MasterImage.Pathname));
                    }

                    VrsResponse response = new VrsResponse("", 0);
                    response.SheetSerialNumber = request.SheetSerialNumber;
                    response.VrsRequest = request;
                    response.CPUTime = 0.0f;
                    response.ElapsedTime = 0.0f;

                    m_responseList.Add(response);
                }
                Monitor.PulseAll(m_lock);

                ToolkitManager.LogAppend(String.Format(
                    "KMB: (Toolkit) {0} CancelAllPendingRequests() (post)",
                    Thread.CurrentThread.ManagedThreadId));
            }
        }

        /// <summary>
        /// Runs inside ReceiveResponse with m_lock held, so the prompt and the two-second sleep
        /// block every other queue user. Returning means keep waiting. Declining either prompt
        /// unreserves the current scanner if it is reserved, then throws ToolkitException.
        /// </summary>
        private void Recover(int timeout)
        {
            if (ServerExited())
            {
                string message = String.Format(Resources.ImageProcessorExitedError, ToolkitManager.ApplicationName);
                DialogResult result = ToolkitMessageBox.Show(message, Resources.ImageProcessorExitedCaption, MessageBoxButtons.YesNo);
                if (DialogResult.Yes == result)
                {
                    ServerRestart();
                    Thread.Sleep(2000);
                    // Puts in-flight requests ahead of the untaken ones, in their received order,
                    // so the work the exited server held is resent first. Example: received [A, B]
                    // and queued [C] give [A, B, C].
                    Queue<VrsRequest> newRequestQueue = new Queue<VrsRequest>(m_requestQueue.Count + m_receivedRequestList.Count);
                    while (m_receivedRequestList.Count > 0)
                    {
                        newRequestQueue.Enqueue(m_receivedRequestList[0]);
                        m_receivedRequestList.RemoveAt(0);
                    }
                    while (m_requestQueue.Count > 0)
                    {
                        newRequestQueue.Enqueue(m_requestQueue.Dequeue());
                    }
                    m_requestQueue = newRequestQueue;
                    Monitor.PulseAll(m_lock);
                    return;
                }
            }
            else
            {
                TimeSpan waitTime = DateTime.Now - m_waitForResponseStartTime;
                // Whole seconds since ReceiveResponse began waiting, so 37.8 s shows as 37.
                double elapsedSeconds = Math.Truncate(waitTime.TotalSeconds);
                string message = String.Format(Resources.ImageProcessorDelayMessage, ToolkitManager.ApplicationName, elapsedSeconds);
                DialogResult result = ToolkitMessageBox.Show(message, Resources.ImageProcessorDelayCaption, MessageBoxButtons.YesNo);
                if (DialogResult.Yes == result)
                {
                    return;
                }
            }

            if (((ScannerSource.CurrentScanner != null) && ScannerSource.CurrentScanner.IsReserved()))
            {
                ScannerSource.CurrentScanner.Unreserve();
            }
            throw new ToolkitException(this, null, Resources.VRSServerFailedToRespondException);
        }


        #region Fields

        private const int c_RequestQueueCapacity = 9;
        private const int c_ResponseListCapacity = 9;
        private int m_requestQueueCapacity = 9;
        private int m_responseListCapacity = 9;
        /// <summary>
        /// Requests not yet taken by a server.
        /// </summary>
        private Queue<VrsRequest> m_requestQueue = new Queue<VrsRequest>(9);
        /// <summary>
        /// Requests taken by a server and not yet answered.
        /// </summary>
        private List<VrsRequest> m_receivedRequestList = new List<VrsRequest>(9);
        /// <summary>
        /// Answered requests awaiting pickup by ReceiveResponse.
        /// </summary>
        private List<VrsResponse> m_responseList = new List<VrsResponse>(9);
        /// <summary>
        /// Serial of the sheet ReceiveResponse is waiting for, or MaxValue when none is awaited.
        /// </summary>
        private UInt64 m_requestedSheetSerialNumber = UInt64.MaxValue;
        /// <summary>
        /// Guards all the state above; every public method, and Recover through its caller, runs
        /// under it.
        /// </summary>
        private object m_lock = new object();
        public static VrsQueue Instance;
        private DateTime m_waitForResponseStartTime;

        #endregion
    }
}
