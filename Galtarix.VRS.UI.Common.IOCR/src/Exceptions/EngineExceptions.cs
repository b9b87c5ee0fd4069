using System;

namespace Galtarix.VRS.UI.Common.IOCR.Exceptions
{
    #region OCRException class

    /// <summary>
    /// Base recognition exception thrown by the recognition engine.
    /// </summary>
    [Serializable]
    public class OCRException : Exception
    {
        /// <summary>
        /// Default constructor
        /// </summary>
        protected OCRException(){}
        
        /// <summary>
        /// Constructor that takes a message
        /// </summary>
        /// <param name="strMessage">Exception Message</param>
        public OCRException(string strMessage)
            : base()
        {
            // Wraps the caller's text in the localized "General error {0}" message. Message
            // returns this text instead of the base message.
            m_strMessage = String.Format(ErrorMessages.GENERIC_ERR, strMessage);
        }

        /// <summary>
        /// Constructor that takes an inner exception
        /// </summary>
        /// <param name="oInnerException">Inner exception</param>
        public OCRException(Exception oInnerException)
            : base(null, oInnerException)
        {
            // The text comes from the inner exception's Message, so a null inner exception throws
            // here.
            m_strMessage = String.Format(ErrorMessages.GENERIC_ERR, oInnerException.Message);
        }
        
        /// <summary>
        /// Get exception message
        /// </summary>
        public override string Message
        {
            get { return m_strMessage; }
        }
        /// Error message text
        protected string m_strMessage;
    }
    #endregion

    #region EngineBusyException class

    /// <summary>
    /// Exception thrown by an operation such as "Startup" when the engine is
    /// currently busy (training, recognizing, etc.)
    /// </summary>
    [Serializable]
    public class EngineBusyException : OCRException
    {
        /// <summary>
        /// Default constructor.
        /// </summary>
        public EngineBusyException():base()
        {
            
            // The resource has no placeholder, so Format only returns the localized text.
            m_strMessage = String.Format(ErrorMessages.ENGINE_BUSY_ERR);
        }
    }
    #endregion


    #region EngineNotLoadedException class

    /// <summary>
    /// Exception thrown if there is an attempt to run an operation
    /// that requires the engine to be in 'Running' state, when
    /// it is not running.
    /// </summary>
    [Serializable]
    public class EngineNotLoadedException : OCRException
    {
        /// <summary>
        /// Default constructor.
        /// </summary>
        public EngineNotLoadedException() : base()
        {
            m_strMessage = String.Format(ErrorMessages.ENGINE_NOTLOADED_ERR);
        }
    }
    #endregion

    #region LoadEngineException class

    /// <summary>
    /// Exception thrown by the LoadEngine() method if an error occurs
    /// during load.
    /// </summary>
    [Serializable]
    public class LoadEngineException : OCRException
    {
        /// <summary>
        /// Default constructor.
        /// </summary>
        public LoadEngineException() : base()
        {}

        /// <summary>
        /// Constructor that takes a detail message
        /// </summary>
        public LoadEngineException(string detailMessage) : base()
        {
            // Wraps the detail text in the localized "Unable to start Recognition engine properly"
            // message.
            m_strMessage = String.Format(ErrorMessages.LOAD_ENGINE_ERR, detailMessage);
        }
    }
    #endregion

    #region RecognitionException class

    /// <summary>
    /// Exception thrown by the Recognize() method if an error occurs
    /// during recognition.
    /// </summary>
    [Serializable]
    public class RecognitionException : OCRException
    {
        /// <summary>
        /// Default constructor.
        /// </summary>
        public RecognitionException() : base()
        {}

        /// <summary>
        /// Constructor that takes a detail message
        /// </summary>
        public RecognitionException(string detailMessage) : base()
        {
            // Wraps the detail text in the localized "Recognition error" message.
            m_strMessage = String.Format(ErrorMessages.RECOG_ERR, detailMessage);
        }
    }
    #endregion

    #region LoadImageException class

    /// <summary>
    /// Exception thrown by the LoadImage() method if an error occurs
    /// during load.
    /// </summary>
    [Serializable]
    public class LoadImageException : OCRException
    {
        /// <summary>
        /// Default constructor.
        /// </summary>
        public LoadImageException():base()
        {
            
        }
        
        /// <summary>
        /// Constructor that takes a detail message
        /// </summary>
        /// <param name="filename">Name of the file which fails to load</param>
        /// <param name="detailMessage">Details of the exception</param>
        public LoadImageException(string filename, string detailMessage) : base()
        {
            // The file name goes into {0} and the detail into {1}, in that order.
            m_strMessage = String.Format(ErrorMessages.LOAD_IMAGE_ERR,
                filename, detailMessage);
        }
    }
    #endregion

    #region SaveResultException class

    /// <summary>
    /// Exception thrown by the SaveRecognitionResults() method if an error occurs
    /// during save.
    /// </summary>
    [Serializable]
    public class ExportException : OCRException
    {
        /// <summary>
        /// Default constructor.
        /// </summary>
        public ExportException():base()
        {
        }

        /// <summary>
        /// Constructor that takes a detail message
        /// </summary>
        /// <param name="detailMessage">Details of the exception</param>
        public ExportException(string detailMessage):base()
        {
            // Wraps the detail text in the localized export error message.
            m_strMessage = String.Format(ErrorMessages.EXPORT_ERR, detailMessage);
        }
    }
    #endregion

    #region UnloadEngineException class

    /// <summary>
    /// Exception thrown by the UnloadEngine() method if an error occurs
    /// during unload, or if the current operation is not supported.
    /// </summary>
    [Serializable]
    public class UnloadEngineException : OCRException
    {
        /// <summary>
        /// Default constructor.
        /// </summary>
        public UnloadEngineException():base()
        { 
        }
        
        /// <summary>
        /// Constructor that takes a detail message
        /// </summary>
        /// <param name="detailMessage">Details of the exception</param>
        public UnloadEngineException(string detailMessage):base()
        {
            // Wraps the detail text in the localized unload error message.
            m_strMessage = String.Format(ErrorMessages.UNLOAD_ENGINE_ERR,
                detailMessage);
        }
    }
    #endregion
        
    #region InvalidRecognitionLangsException class

    /// <summary>
    /// Exception thrown if the recognition languages do not match
    /// the passed image files.
    /// </summary>
    [Serializable]
    public class InvalidRecognitionLangsException : OCRException
    {
        /// <summary>
        /// Default constructor
        /// </summary>
        public InvalidRecognitionLangsException(){}
    }
    #endregion
}
