using System;
using System.Text;
using System.Runtime.Remoting;
using System.Security.Permissions;
using System.Security;
using System.Collections.Generic;

using Galtarix.VRS.UI.Common.IOCR.OCREventArgs;
using Galtarix.VRS.UI.Common.IOCR.Exceptions;
using Galtarix.VRS.UI.Common.Tools;

namespace Galtarix.VRS.UI.Common.IOCR
{
    #region OCREngineFactory class

    /// <summary>
    /// Recognition engine factory class
    /// </summary>
    public abstract class OCREngineFactory : System.MarshalByRefObject
    {

        /// <summary>
        /// Instance recognition engine object
        /// </summary>
        /// <returns>Recognition engine object</returns>
        public abstract IOCREngine GetOCREngine();
        
        /// <summary>
        /// Gets a language's properties based on the string passed to the function.
        /// </summary>
        /// <param name="strName">
        /// The language name to get.
        /// </param>
        /// <returns>
        /// Specified language name properties
        /// </returns>
        public abstract OCRLanguage GetLanguage(string strName);

  
        /// <summary>
        /// Function to retrieve the developer's key array.
        /// </summary>
        /// <returns>
        /// A char key array.
        /// </returns>
        protected virtual char[] GetKeyChars()
        {
            return new char[] { 'K', 'E', 'Y', '_', 'P', 'L', 'A', 'C', 'E', 'H', 'O', 'L', 'D', 'E', 'R' };
        }

        /// <summary>
        /// Returns the decrypted developer's key.
        /// </summary>
        protected virtual string GetDecryptedKey()
        {
            // The key returned by GetEncryptedKey is passed through AesCryptoUtils.DecryptText. A
            // subclass that overrides GetKeyChars changes the input to this decryption.
            return AesCryptoUtils.DecryptText(GetEncryptedKey());
        }

        /// <summary>
        /// Returns the encrypted developer's key as a string.
        /// </summary>
        protected virtual string GetEncryptedKey()
        {
            // Joins the characters from GetKeyChars into a single string, in the same order.
            StringBuilder sb = new StringBuilder();
            foreach (char c in GetKeyChars())
            {
                sb.Append(c);
            }
            return sb.ToString();
        }
    }
    #endregion

    #region Async operation classes

    /// <summary>
    /// Method invocation result
    /// </summary>
    public class MethodInvokeResult
    {
        #region Constructors
        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="success">Operation success flag</param>
        /// <param name="cancelled">Operation cancelled flag</param>
        /// <param name="error">Exception in case method terminates with error.
        /// Could be null if no exception occured</param>
        /// <param name="data">Method return value</param>
        public MethodInvokeResult(bool success, bool cancelled, Exception error, object data)
        {
            // Success, cancelled and error are stored independently, and no combination of them is
            // rejected.
            m_bSuccess = success;
            m_bCancelled = cancelled;
            m_oError = error;
            m_oResultObject = data;
        }
        #endregion

        #region Properties

        /// <summary>
        /// Operation finished with success indicator
        /// </summary>
        public bool Success
        {
            get
            {
                return m_bSuccess;
            }
        }

        /// <summary>
        /// Gets the exception if the process ends with Error
        /// </summary>
        public Exception Error
        {
            get
            {
                return m_oError;
            }
        }

        /// <summary>
        /// Cancelled operation flag
        /// </summary>
        public bool Cancelled
        {
            get
            {
                return m_bCancelled;
            }
        }

        /// <summary>
        /// Get the operation result object.
        /// </summary>
        public object ResultObject
        {
            get
            {
                return m_oResultObject;
            }
        }
        #endregion

        #region Private members

        // Operation success flag
        private bool m_bSuccess = true;

        // Exception
        private Exception m_oError;

        // Operation result object
        private Object m_oResultObject;

        // Cancelled flag
        private bool m_bCancelled;

        #endregion
    }

    #endregion

    /// <summary>
    /// A class that describes the OCR capabilities of the engine according to flavour.
    /// </summary>
    [Serializable]
    public abstract class OCRCapabilities
    {
        /// <summary>
        /// These members are provided by each concrete engine flavour.
        /// </summary>
        public abstract IList<OCRLanguage> PredefinedLanguages { get; }

        /// <summary>
        /// Ability to query the OCR engine for barcoded areas on the page.
        /// </summary>
        public abstract bool SupportBarcode { get; }

        /// <summary>
        /// Ability to query the OCR engine for tabular areas on the page.
        /// </summary>
        public abstract bool SupportTable { get; }

        /// <summary>
        /// Indicates whether the OCR engine can support formatted text.
        /// </summary>
        public abstract bool SupportFormattedText { get; }

        /// <summary>
        /// Gets an indication of whether the OCR engine supports asynchronous processing.
        /// </summary>
        public abstract bool SupportAsync { get; }

        /// <summary>
        /// Gets an indication of whether the OCR engine supports cancel capability.
        /// </summary>
        public abstract bool SupportCancel { get; }

        /// <summary>
        /// Gets an indication of whether the OCR engine supports progress reporting.
        /// </summary>
        public abstract bool SupportReportingProgress { get; }

        /// <summary>
        /// Gets the default language OCR engine uses for OCR.
        /// </summary>
        public abstract OCRLanguage DefaultLanguage { get; }

        #region ICR Options

        /// <summary>
        /// Gets a value to indicate whether the ICR options are available.
        /// </summary>
        public virtual bool ICROptionsAvailable
        {
            // ICR options are off unless a subclass overrides this.
            get { return false; }
        }

        public abstract IList<OCRLanguage> ICRSupportedLanguages { get; }
        public abstract OCRLanguage ICRDefaultLanguage { get; }
        #endregion
    }

    /// <summary>
    /// Represents an OCR language needed for object recognition
    /// </summary>
    [Serializable]
    public class OCRLanguage 
        : IEquatable<OCRLanguage>, IComparable<OCRLanguage>
    {
        /// <summary>
        /// Get the internal name of the OCR language.
        /// </summary>
        public string InternalName
        {
            get
            {
                return m_internalName;
            }
        }

        /// <summary>
        /// Get the display name of the OCR language
        /// </summary>
        public string DisplayName
        {
            get
            {
                return m_displayName;
            }
        }

        /// <summary>
        /// Create an instance of an object describing OCR language. 
        /// </summary>
        /// <param name="internalName">Internal name of the language</param>
        /// <param name="displayName">Display name of the language</param>
        public OCRLanguage(string internalName, string displayName)
        {
            m_displayName = displayName;
            m_internalName = internalName;
        }

        /// <summary>
        /// Create an instance of an object describing OCR language
        /// </summary>
        /// <param name="internalName">Internal name of the language</param>
        public OCRLanguage(string internalName)
        {
            m_internalName = internalName;
            // The base class returns an empty display name. A subclass supplies real names, but
            // this call runs before the subclass constructor body.
            m_displayName = GetLanguageDisplayName(internalName);
        }

        /// <summary>
        /// Gets the display name of a language by internal name.
        /// </summary>
        /// <param name="languageInternalName">The internal language name to get a display name for.</param>
        /// <returns>Display name for the input internal language name.
        /// Empty string is returned if the display name is unknown.</returns>
        protected virtual string GetLanguageDisplayName(string languageInternalName)
        {
            return string.Empty;
        }

        #region Private members
        private string m_internalName;
        private string m_displayName;
        #endregion

        #region IEquatable<OCRLanguage> Members

        /// <summary>
        /// Serves as a hash function for OCRLanguage.
        /// </summary>
        /// <returns>
        /// A hash code for the current OCRLanguage.
        /// </returns>
        /// <remarks>The hash is calculated from the language's internal name and display name.</remarks>
        public override int GetHashCode()
        {
            // Uses the same "internal display" key as Equals and CompareTo, so equal languages
            // always have equal hash codes.
            string key = string.Format("{0} {1}", InternalName, DisplayName);
            return key.GetHashCode();
        }

        /// <summary>
        /// Returns the language's display name.
        /// </summary>
        /// <returns>
        /// A string that represents the current OCRLanguage.
        /// </returns>
        public override string ToString()
        {
            // Returns the display name, which is empty when the single-argument constructor is
            // used with the base class.
            return m_displayName;
        }

        /// <summary>
        /// Determines whether the specified object is equal to the current object.
        /// </summary>
        /// <param name="other">The object to compare with the current object.</param>
        /// <returns>
        /// true if the specified object  is equal to the current object; otherwise, false.
        /// </returns>
        public bool Equals(OCRLanguage other)
        {
            if (other == null)
                return false;

            // Both names must match. The same internal name with a different display name counts
            // as a different language, so de-duplication by internal name alone needs extra work.
            return InternalName == other.InternalName && DisplayName == other.DisplayName;
        }

        /// <summary>
        /// Determines whether the specified object is equal to the current object.
        /// </summary>
        /// <param name="obj">The object to compare with the current object.</param>
        /// <returns>
        /// true if the specified object  is equal to the current object; otherwise, false.
        /// </returns>
        public override bool Equals(object obj)
        {
            if (obj == null)
                return false;

            OCRLanguage otherOcrLanguage = obj as OCRLanguage;
            if (otherOcrLanguage == null)
                return false;

            return Equals(otherOcrLanguage);

        }
        #endregion

        #region IComparable<OCRLanguage> Members

        /// <summary>
        /// Compares the current instance with another object of the same type.
        /// </summary>
        /// <param name="other">An object to compare with this object.</param>
        /// <returns>
        /// A 32-bit signed integer that indicates the relative order of the objects being compared.
        /// The return value has the following meanings: 
        /// Less than zero - This instance is less than obj. 
        /// Zero - This instance is equal to obj. 
        /// Greater than zero - This instance is greater than obj.
        /// </returns>
        public int CompareTo(OCRLanguage other)
        {
            // Any non-null instance sorts after null.
            if (other == null)
                return 1;

            string thisStr = string.Format("{0} {1}", InternalName, DisplayName);
            string otherStr = string.Format("{0} {1}", other.InternalName, other.DisplayName);

            // Uses the current culture's string order on the joined names, so sorting by internal
            // name is exact only when internal names do not share a prefix.
            return thisStr.CompareTo(otherStr);
        }
        #endregion
    }

    /// <summary>
    /// Class used to represent the recognition results as an array of strings.
    /// </summary>
    public class OCRResultValues
    {
        private string[] _textValues;
        /// <summary>
        /// There is one confidence entry per recognized character. The code does not check that it
        /// lines up with the text array.
        /// </summary>
        private int[] _confidence;

        /// <summary>
        /// Gets or sets an array containing the recognized text.
        /// </summary>
        public string[] TextValues
        {
            get { return _textValues; }
            set { _textValues = value; }
        }

        /// <summary>
        /// Gets or sets an array containing confidence for the recognized characters.
        /// </summary>
        public int[] ConfidenceValues
        {
            get { return _confidence; }
            set { _confidence = value; }
        }

        public OCRResultValues(string[] textValues, int[] confidences)
        {
            _textValues = textValues;
            _confidence = confidences;
        }

        public OCRResultValues()
        {

        }
    }

    #region Unmanaged exports OCR process related classes

	/// <summary>
	/// ProgressTracker class.
	/// </summary>
	/// <remarks>
	/// This class is obsoleted.
	/// </remarks>
    [Obsolete("ProgressTracker is obsoleted!")]
    public class ProgressTracker
    {
        /// <summary>
        /// Initializes instance of ProgressTracker.
        /// </summary>
        /// <param name="min">Minimum value.</param>
        /// <param name="max">Maximum value.</param>
        public ProgressTracker(int min, int max)
        {
            m_nMin = min;
            m_nMax = max;
        }

        /// <summary>
        /// Minimum value.
        /// </summary>
        public int Min
        {
            get { return m_nMin; }
        }

        /// <summary>
        /// Maximum value.
        /// </summary>
        public int Max
        {
            get { return m_nMax; }
        }
    
        /// <summary>
        /// Current progress value.
        /// </summary>
        public int Value
        {
            get { return m_nValue; }
        }

        /// <summary>
        /// Current progress percentage.
        /// </summary>
        public int Percentage
        {
            // Based only on the maximum, not on Min. For example, Value 30 with Max 120 gives 25.
            get { return (m_nValue * 100) / m_nMax; }
        }

        /// <summary>
        /// Current operation description.
        /// </summary>
        public string CurrentOperationDescription
        {
            get { return m_strCurOperDesc; }
            set { m_strCurOperDesc = value; }
        }

        /// <summary>
        /// Percentage of the step.
        /// </summary>
        public int CurrentOperationPercentage
        {
            get { return m_nCurOperValue; }
            set { m_nCurOperValue = value; }
        }

        /// <summary>
        /// Notify that a step is completed.
        /// </summary>
        public void CurrentOperationComplete()
        {
            // Adds the step's share to the running total and clears it, so each completed step
            // counts once.
            m_nValue += CurrentOperationPercentage;
            CurrentOperationPercentage = 0;
        }

        /// <summary>
        /// Reports progress to clients.
        /// </summary>
        public void ReportProgress()
        {            
            PercentageProcessedEventArgs poolArgs = new PercentageProcessedEventArgs(Percentage, CurrentOperationDescription);
            
            // Just report if new progress differs by some value or if the description has changed
                if ((m_nLastReportedPercentage != poolArgs.Percentage) ||
                    (!m_strLastOperDesc.Equals(poolArgs.Description)))
                {
                    // The event is raised only when the percentage or the description changes,
                    // which keeps repeated identical reports from flooding subscribers.
                    OnPercentageProcessed(this, poolArgs);
                }

            m_nLastReportedPercentage = poolArgs.Percentage;
            m_strLastOperDesc = poolArgs.Description;
        }

        /// <summary>
        /// Reset tracker
        /// </summary>
        /// <param name="min">New progress minimum value</param>
        /// <param name="max">New progress maximum value</param>
        public void Reset(int min, int max)
        {
            m_nMin = min;
            m_nMax = max;
            m_nValue = 0;
            m_strCurOperDesc = string.Empty;
            m_nCurOperValue = 0; 

            // Setting -1 forces the next ReportProgress to fire, because no real percentage can
            // equal it.
            m_nLastReportedPercentage = -1;
        }

        #region Events

        /// <summary>
        /// Event which fires when percentage progress is changed.
        /// </summary>
        public event EventHandler<PercentageProcessedEventArgs> PercentageProcessed;

        /// <summary>
        /// Raises percentage progress changed event.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="args"></param>
        private void OnPercentageProcessed(object sender, PercentageProcessedEventArgs args)
        {
            if (PercentageProcessed != null)
            {
                PercentageProcessed(sender, args);
            }
        }
        #endregion

        #region Private members

        // Tracker Min/Max values
        private int m_nMin = 0;
        private int m_nMax = 100;

        // Tracker value
        private int m_nValue = 0;
        // Current operation description
        private string m_strCurOperDesc = "";
        // Current operation progress value
        private int m_nCurOperValue = 0;

       // Progress values based on previously reported one
        private int m_nLastReportedPercentage = -1;
        private string m_strLastOperDesc = "";

        #endregion
    }

    #endregion

}
