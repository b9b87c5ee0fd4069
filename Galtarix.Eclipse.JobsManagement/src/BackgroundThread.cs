/*
 * Calls the ThreadProc delegate over and over on a background thread, with a 200 ms sleep between
 * calls, until Stop is called. Pause makes the worker wait in 100 ms sleeps before its next call,
 * and Resume or Stop clears that wait. The caller and the worker share the _stopped and _paused
 * flags. Stop does not interrupt a call that is running; the loop ends after that call. Any
 * exception from the delegate is swallowed and the loop keeps going.
 */
using System;
using System.Threading;

namespace Galtarix.Eclipse.JobsManagement
{
	internal class BackgroundThread
	{
		private bool _stopped;
        private bool _paused;
        private Thread _innerThread;
        public ParameterizedThreadStart ThreadProc;

		public string Name {get; set;}

        public void Start(object data)
        {
            this._stopped = false;
            this._paused = false;
            // A Thread cannot be started twice, so a new one is created whenever the previous one
            // is no longer running.
            if (this._innerThread == null || !this._innerThread.IsAlive)
            {
                this._innerThread = new Thread(InnerThreadProc)
                {
                    IsBackground = true,
                    Name = this.Name
                };
            }

            // The worker takes the starting thread's UI culture, so culture-dependent resource
            // lookups inside ThreadProc match the caller's.
            this._innerThread.CurrentUICulture = Thread.CurrentThread.CurrentUICulture;

            this._innerThread.Start(data);
        }

        public void Stop()
        {
            this._stopped = true;
            // Clearing the pause as well lets a worker that is waiting in the pause loop leave it
            // and then exit on _stopped.
            this._paused = false;
        }

        public void Pause()
        {
            this._paused = true;
        }

        public bool PauseRequested
        {
            get { return this._paused; }
        }

        public void Resume()
        {
            this._paused = false;
        }

        private void InnerThreadProc(object state)
        {
            while (!this._stopped)
            {
                try
                {
                    while (this._paused)
                    {
                        Thread.Sleep(100);
                    }
                    // _stopped is checked again after the pause wait, so a Stop issued during a
                    // pause does not cause one more call.
                    if (ThreadProc != null && !this._stopped)
                    {
                        ThreadProc(state);
                    }

                    Thread.Sleep(200);
                }
                catch (Exception)
                {
                    // An exception from ThreadProc ends only this iteration; the loop retries
                    // after the same 200 ms delay.
                    Thread.Sleep(200);
                }
            }
        }
    }
}
