/*
 * Progress event data: a settable percentage plus a read-only description fixed at construction.
 */
using System;

namespace Galtarix.VRS.UI.Common.OCR.OCREventArgs
{
    public class PercentageProcessedEventArgs : EventArgs
    {
        /// <summary>
        /// Starts empty so Description is not null for the first two constructors; the third stores
        /// whatever it is given, null included.
        /// </summary>
        private string m_strDesc = string.Empty;
        private int m_percentage;

        /// <summary>
        /// No range check; whatever value is set is reported.
        /// </summary>
        public int Percentage
        {
            get
            {
                return m_percentage;
            }

            set
            {
                m_percentage = value;
            }
        }

        public string Description
        {
            get
            {
                return m_strDesc;
            }
        }

        public PercentageProcessedEventArgs()
        {
        }

        public PercentageProcessedEventArgs(int percentage)
        {
            m_percentage = percentage;
        }

        public PercentageProcessedEventArgs(int percentage, string description)
        {
            m_percentage = percentage;
            m_strDesc = description;
        }
    }
}
