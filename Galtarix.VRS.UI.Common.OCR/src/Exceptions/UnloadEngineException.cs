using System;
using Galtarix.VRS.UI.Common.OCR.Resources;

namespace Galtarix.VRS.UI.Common.OCR.Exceptions
{
	/// <summary>
	/// An error occurred while trying to unload the OCR engine
	/// </summary>
	[Serializable]
	public class UnloadEngineException : OCRException
	{
    /// <summary>
    /// Message stays null when built this way.
    /// </summary>
    public UnloadEngineException()
      : base()
    {
    }
    /// <summary>
    /// Constructor
    /// </summary>
    /// <param name="detailMessage">Custom error message for concrite situation</param>
    public UnloadEngineException(string detailMessage) 
			: base()
		{
			// Uses the unload error format instead of the generic one that the base constructor
			// would apply.
			m_strMessage = string.Format(ErrorMessages.UNLOAD_ENGINE_ERR, detailMessage);
		}
	}
}
