/*
 * Recognition failure exception; the detail constructor places its text into the recognition error
 * format, while the parameterless one sets no message.
 */
using System;

namespace Galtarix.VRS.UI.Common.OCR.Exceptions
{
    [Serializable]
    public class RecognitionException : OCRException
    {
        public RecognitionException()
        {
        }

        public RecognitionException(string detailMessage)
        {
            m_strMessage = string.Format(ErrorMessages.RECOG_ERR, detailMessage);
        }
    }
}
