using System;

using Galtarix.VRS.UI.Common.OCR.Resources;

namespace Galtarix.VRS.UI.Common.OCR.Exceptions
{
  /// <summary>
  /// Base OCR component exception
  /// </summary>
  [Serializable]
  public class OCRException : Exception
  {
    /// <summary>
    /// Error message for current exception
    /// </summary>
    protected string m_strMessage;

		/// <summary>
		/// Leaves the message null; derived classes must set m_strMessage themselves.
		/// </summary>
		protected OCRException()
		{

		}

    /// <summary>
    /// Constructor
    /// </summary>
    /// <param name="strMessage">Error message for current exception</param>
    public OCRException(string strMessage)
    {
      // Wraps the text in the generic error format, so Message is never the raw text alone.
      m_strMessage = string.Format(ErrorMessages.GENERIC_ERR, strMessage);
    }

    /// <summary>
    /// Constructor
    /// </summary>
    /// <param name="oInnerException">Common object exception</param>
    public OCRException(Exception oInnerException)
      : base(null, oInnerException)
    {
      // Reads the inner exception's message right away, so a null inner exception throws here.
      m_strMessage = string.Format(ErrorMessages.GENERIC_ERR, oInnerException.Message);
    }

    /// <summary>
		/// Property gets detailed error message for current exception
    /// </summary>
    public override string Message
    {
			// Replaces the base message with the stored one, so the message given to the base
			// constructor is ignored.
			get
			{
				return m_strMessage; 
			}
		}
  }
}
