using System;

namespace Galtarix.VRS.UI.Common.OCR.OCREventArgs
{
    /// <summary>
    /// Completion data for asynchronous OCR work; Result is private, so handlers can read only
    /// Exception and Cancelled.
    /// </summary>
    public class AsyncOperCompletedEventArgs : EventArgs
    {
        /// <summary>
        ///  Error if any occurred during asynchronous operations
        ///  </summary>
        private Exception m_oError;

        /// <summary>
        /// Flag indicating Async operation cancelled
        /// </summary>
        private bool m_bCancelled;

        /// <summary>
        /// Data returned by asynchronous method
        /// </summary>
        private object m_oResult;

        /// <summary>
        /// OCR exception if any occurred.
        /// </summary>
        public Exception Exception
        {
            get { return m_oError; }
        }

        /// <summary>
        /// An indicator for if the asynchronous operation was cancelled.
        /// </summary>
        public bool Cancelled
        {
            get { return m_bCancelled; }
        }

        /// <summary>
        /// Asynchronous method result object
        /// </summary>
        private object Result
        {
            get { return m_oResult; }
        }

        /// <summary>
        /// Constructor for AsyncOperCompletedEventArgs
        /// </summary>
        public AsyncOperCompletedEventArgs(Exception error, bool cancelled)
        {
            // The two-argument form is for operations with no returned data, leaving Result null.
            m_oError = error;
            m_bCancelled = cancelled;
            m_oResult = null;
        }

        /// <summary>
        /// Constructor for AsyncOperCompletedEventArgs
        /// </summary>
        public AsyncOperCompletedEventArgs(Exception error, bool cancelled, object result)
        {
            m_oError = error;
            m_bCancelled = cancelled;
            m_oResult = result;
        }
    }
}
