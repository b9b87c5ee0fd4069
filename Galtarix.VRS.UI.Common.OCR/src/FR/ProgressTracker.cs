namespace Galtarix.VRS.UI.Common.OCR.FR
{
    using System;

    using Galtarix.VRS.UI.Common.OCR;
    using Galtarix.VRS.UI.Common.OCR.OCREventArgs;

    /// <summary>
    /// Accumulates progress across several operations and raises an event only when the reported
    /// percentage or the description changes.
    /// </summary>
    internal class ProgressTracker
    {
        public event EventHandler<PercentageProcessedEventArgs> PercentageProcessed;

        int m_nMin;
        /// <summary>
        /// Percentage divides by this value, so a maximum of zero makes reading it throw.
        /// </summary>
        int m_nMax = 100; // this is typical case, if someone customizes it, then use different methods
        int m_nValue;
        string m_strCurOperDesc = string.Empty;
        int m_nCurOperValue;
        int m_nLastReportedPercentage;
        string m_strLastOperDesc = string.Empty;
        /// <summary>
        /// Min is stored but has no part in Percentage.
        /// </summary>
        public ProgressTracker(int min, int max)
        {
            m_nMin = min;
            m_nMax = max;
        }
        public int Min { get { return this.m_nMin; } }
        public int Max { get { return this.m_nMax; } }
        public int Value { get { return this.m_nValue; } }
        /// <summary>
        /// Integer division truncates. For example, a value of 37 with a maximum of 80 gives 3700 /
        /// 80, which is 46.
        /// </summary>
        public int Percentage { get { return this.m_nValue * 100 / this.m_nMax; } }
        public string CurrentOperationDescription
        {
            get { return this.m_strCurOperDesc; }

            set { this.m_strCurOperDesc = value; }
        }
        public int CurrentOperationPercentage
        {
            get { return this.m_nCurOperValue; }
            set { this.m_nCurOperValue = value; }
        }
        public void CurrentOperationComplete()
        {
            // basically, this will add the CurrentOperationPercentage to m_nValue
            // (that simulates Engine's increasing progress)
            // This function is used because SDK is still
            // updating their progress machinery to a percentage
            this.m_nValue += this.CurrentOperationPercentage;
            this.CurrentOperationPercentage = 0;
        }
        public void ReportProgress()
        {
            PercentageProcessedEventArgs args = new PercentageProcessedEventArgs(this.Percentage, this.CurrentOperationDescription);
            // Repeated calls with no change in percentage or description are suppressed.
            if(this.m_nLastReportedPercentage != args.Percentage || !this.m_strLastOperDesc.Equals(args.Description))
            { // only report if some progress has been made (else someone UI based may be updating itself in a disorderly manner)
                this.OnPercentageProcessed(this, args);
            }
            // The last reported state is updated even when no event was raised.
            this.m_nLastReportedPercentage = args.Percentage;
            this.m_strLastOperDesc = args.Description;
        }

        private void OnPercentageProcessed(object sender, PercentageProcessedEventArgs args)
        {
            if (this.PercentageProcessed != null)
                this.PercentageProcessed(sender, args);
        }

        /// <summary>
        /// Setting the last reported percentage to -1 forces the next ReportProgress to fire, even
        /// at 0%. The last description is not cleared.
        /// </summary>
        public void Reset(int min, int max)
        {
            this.m_nMin = min;
            this.m_nMax = max;
            this.m_nValue = 0;
            this.m_strCurOperDesc = string.Empty;
            this.m_nCurOperValue = 0;
            this.m_nLastReportedPercentage = -1;
        }
    }
}
