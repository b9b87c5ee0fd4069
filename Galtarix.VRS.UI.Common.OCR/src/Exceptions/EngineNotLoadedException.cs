/*
 * Exception whose message is preset from the engine-not-loaded error text at construction.
 */
using System;

namespace Galtarix.VRS.UI.Common.OCR.Exceptions
{
    [Serializable]
    public class EngineNotLoadedException : OCRException
    {
        public EngineNotLoadedException()
        {
            m_strMessage = string.Format(ErrorMessages.ENGINE_NOTLOADED_ERR);
        }
    }
}
