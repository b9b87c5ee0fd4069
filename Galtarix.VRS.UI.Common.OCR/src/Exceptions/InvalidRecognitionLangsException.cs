/*
 * Exception type signalling invalid recognition languages; its constructor sets no message of its
 * own.
 */
using System;

namespace Galtarix.VRS.UI.Common.OCR.Exceptions
{
    [Serializable]
    public class InvalidRecognitionLangsException : OCRException
    {
        public InvalidRecognitionLangsException()
        {
        }
    }
}
