using System;

namespace Galtarix.VRS.UI.Common.IOCR.OCREventArgs
{
    /// <summary>
    /// Event arguments passed by OCRAsyncOpercompleted event.
    /// </summary>
    public class AsyncOperCompletedEventArgs : EventArgs
    {
        /// <summary>
        /// ErrorException object
        /// </summary>
        public Exception Exception
        {
            get { return m_oError; }
        }

        /// <summary>
        /// return Cancelled flag.
        /// </summary>
        public bool Cancelled
        {
            get { return m_bCancelled; }
        }

        // Operation result
        public object Result { get { return m_oResult; } } 
        
        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="error">Any reported exception</param>
        /// <param name="cancelled">Cancelled flag</param>
        public AsyncOperCompletedEventArgs(Exception error, bool cancelled)
        {
            m_oError = error;
            m_bCancelled = cancelled;
            // This constructor always leaves the result null.
            m_oResult = null;
        }

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="error">Any reported exception</param>
        /// <param name="cancelled">Cancelled flag</param>
        /// <param name="result">Operation result</param>
        public AsyncOperCompletedEventArgs(Exception error, bool cancelled, Object result)
        {
            m_oError = error;
            m_bCancelled = cancelled;
            m_oResult = result;
        }

        private Exception m_oError;
        private bool m_bCancelled;
        private object m_oResult;
    }


    /// <summary>
    /// Event arguments passed by OCRProgress and OCRPoolProgressChanged events.
    /// </summary>
    [Obsolete("Uses ProgressChangedEventArgs", true)]
    public class PercentageProcessedEventArgs : EventArgs
    {
        /// <summary>
        /// Set or return the percentage number
        /// </summary>
        public int Percentage
        {
            get { return m_percentage; }
            set { m_percentage = value; }
        }

        /// <summary>
        /// Returns an operation description.
        /// </summary>
        public string Description
        {
            get { return m_strDesc; }
        }

        /// <summary>
        /// Default constructor
        /// </summary>
        public PercentageProcessedEventArgs()
        {
        }


        /// <summary>
        /// Constructor that takes in progress value as a percentage
        /// </summary>
        public PercentageProcessedEventArgs(int percentage)
        {
            m_percentage = percentage;
        }

        /// <summary>
        /// Constructor that takes in progress value as a percentage and
        /// an operation description.
        /// </summary>
        public PercentageProcessedEventArgs(int percentage, string description)
        {
            m_percentage = percentage;
            m_strDesc = description;
        }

        private int m_percentage;
        private string m_strDesc = "";
    }

    public class ProgressChangedEventArgs : EventArgs
    {
        /// <summary>
        /// Set or return the percentage number
        /// </summary>
        public double Percentage
        {
            get { return m_dPercentage; }
            // The setter is private, so the percentage is fixed once the constructor has run.
            private set { m_dPercentage = value; }
        }
        
        /// <summary>
        /// Returns a number of files processed.
        /// </summary>
        public int FilesDone
        {
            get { return _filesDone; }
        }
        

        /// <summary>
        /// Constructor that takes in progress value as a percentage
        /// </summary>
        public ProgressChangedEventArgs(double percentage, int filesDone)
        {
            // The percentage is a double and is not clamped. The file count is stored as given.
            Percentage = percentage;
            _filesDone = filesDone;
        }
       

        private double m_dPercentage;
        private int _filesDone;
    }
}
