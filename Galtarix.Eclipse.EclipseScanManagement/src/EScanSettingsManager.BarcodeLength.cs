/*
 * Keeps the barcode length settings consistent with each other. A format change is validated,
 * compiled into the cached regex and turned into the maximum length. A change to the maximum pulls
 * the minimum down to it when needed.
 */
namespace Galtarix.Eclipse.EclipseScanManagement
{
    using System;
    using System.Text.RegularExpressions;
    using Galtarix.Eclipse.EclipseStorage;
    using Galtarix.Eclipse.EclipseTools;
    using Galtarix.Eclipse.Toolkit;
    using Galtarix.Eclipse.Toolkit.Controllers;
    using Galtarix.Eclipse.Tools;

    public partial class EScanSettingsManager
    {
        private void BarcodeMaximumLengthAction(object sender, ChangedEventArgs e)
        {
            Update_BarcodeMinLength();
        }

        private void Update_BarcodeMinLength()
        {
            // Clamping happens only while a format is set, so with an empty format the minimum may
            // exceed the maximum. Example: with minimum 12 and maximum 8, the minimum becomes 8.
            if(!string.IsNullOrEmpty(BarcodeFormat.Value) && BarcodeMinLength.Value > BarcodeMaxLength.Value)
            {
                SetValue(ScanSettingsID.BarcodeMinLength, BarcodeMaxLength.Value);
            }
        }

        private void BarcodeFormatAction(object sender, ChangedEventArgs e)
        {
            int maxlength;
            string regexStr;
            // Validate returns both the longest length the format allows and an equivalent regex
            // pattern. An invalid format throws before the cached regex or the maximum changes.
            if(!FormatString.Validate(BarcodeFormat.Value, false, out maxlength, out regexStr))
            {
                throw new ArgumentException(string.Format("{0}:{1}", GetSettingsName(ScanSettingsID.BarcodeFormat), this.BarcodeFormat.Value));
            }
            this.m_barcodeRegexFormat = new System.Text.RegularExpressions.Regex(regexStr);
            SetValue(ScanSettingsID.BarcodeMaxLength, maxlength);
        }
    }
}
