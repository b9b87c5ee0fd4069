/*
 * Drives scanner selection for the SelectScanner form through setting and button controllers. The
 * constructor registers the controllers, and the buttons are tied to action methods. Load fills
 * DetectedScanners if it is empty and calls UpdateScannerSelection, which picks a default scanner
 * and writes the status text. The OK action checks the choice, rescans to confirm the scanner is
 * still connected, and asks ScannerSelected subscribers to accept it. Each action sets
 * DialogResult, which the form copies so it can close. The static events report the stages to any
 * listener.
 */
using System.Windows.Forms;
using System;
using System.Collections.Generic;
using Galtarix.Eclipse.Toolkit.Controllers;
using System.Drawing;

namespace Galtarix.Eclipse.Toolkit
{
    public class SelectScannerManager : DialogManager
    {
        /// <summary>
        /// These events are static, so subscribers get them from every manager instance.
        /// </summary>
        public static event EventHandler SelectingScanner;
        public static event EventHandler ScannerSelectionCanceled;
        public static event EventHandler<ScannerSelectedArgs> ScannerSelected;

        #region user preferences
        /// <summary>
        /// Load turns an empty string into null, so an empty value is treated the same as having no
        /// preference.
        /// </summary>
        public String PreferredScanner = null;
        #endregion

        // The scanner selected, or null if no scanner has been selected on this interaction.
        public ScannerInfo SelectedScannerInfo = null;

        /// <summary>
        /// Load detects scanners only when this is null or empty, so a caller can fill it in
        /// advance.
        /// </summary>
        public List<ScannerInfo> DetectedScanners = null;

        #region setting properties
        public DiscreteSetting<ScannerInfo> ScannerSelection
        {
            get { return m_ScannerSelection; }
        }

        public ButtonController OkButton
        {
            get { return m_OkButton; }
        }

        public ButtonController RetryButton
        {
            get { return m_RetryButton; }
        }

        public ButtonController CancelButton
        {
            get { return m_CancelButton; }
        }

        public ButtonController HelpButton
        {
            get { return m_HelpButton; }
        }

        public LabelSetting StatusLabel
        {
            get { return m_StatusLabel; }
        }
        #endregion

        #region Fields
        private DiscreteSetting<ScannerInfo> m_ScannerSelection = new DiscreteSetting<ScannerInfo>(null);
        private ButtonController m_OkButton                     = new ButtonController();
        private ButtonController m_RetryButton                  = new ButtonController();
        private ButtonController m_CancelButton                 = new ButtonController();
        private ButtonController m_HelpButton                   = new ButtonController();
        private LabelSetting     m_StatusLabel                  = new LabelSetting(String.Empty);
        #endregion

        public SelectScannerManager() {

            // Only the buttons get action delegates; the selection and the status label are plain
            // value holders.
            DoInAction(
                delegate() {

                    // Add all of the setting controllers
                    AddController(ScannerSelection);
                    AddController(OkButton, OkButtonAction);
                    AddController(RetryButton,RetryButtonAction);
                    AddController(CancelButton, CancelButtonAction);
                    AddController(HelpButton, HelpButtonAction);
                    AddController(StatusLabel);

                    // Set default values
                    StatusLabel.TextColor = Color.Red;
                    StatusLabel.Name = Resources.Status;
                    // NullCapable matches the null Value that UpdateScannerSelection sets when no
                    // scanner is detected.
                    ScannerSelection.NullCapable = true;
                    ScannerSelection.Name = Resources.DetectedScanners;
                });
        }

        #region "Load()"
        public void Load() {

            // Check if we need to get a list of our scanners
            if (String.IsNullOrEmpty(PreferredScanner))
            {
                PreferredScanner = null;
            }
            if (DetectedScanners == null || DetectedScanners.Count == 0) {
                DetectedScanners = FindScanners(false);
            }

            UpdateScannerSelection();
        }
        #endregion

        #region Actions

        /// <summary>
        /// The action runs only when OK is Pushed, and it ends with OK, Cancel or None for
        /// DialogResult.
        /// </summary>
        private void OkButtonAction(object sender, ChangedEventArgs e) 
        {
            if (OkButton.Pushed) {

                // While the result stays None the form stays open, so each failed check below can
                // return early.
                DialogResult = DialogResult.None;

                if (ScannerSelection.Value == null)
                {
                    ToolkitMessageBox.Show(Resources.SelectScannerOrClickCancelMessage);
                    return;
                }

                ScannerInfo selected = ScannerSelection.Value;

                // sanity check
                if (!selected.DriverInstalled)
                {
                    ToolkitMessageBox.Show(m_Form,
                        String.Format(Resources.ScannerDriverNotInstalledError,
                            selected.ScannerDriverName, selected.ScannerName),
                        Resources.ScannerDriverNotFoundCaption);
                    return;
                }

                // yet another sanity check
                String selectedScannerName = selected.ScannerName;
                // Detection runs again because the chosen scanner may have been disconnected since
                // the list was built.
                List<ScannerInfo> scannerInfoList = FindScanners(false);
                bool stillPresent = (FindScannerInfo(scannerInfoList, selected.ScannerName) != null);
                if (!stillPresent)
                {
                    ToolkitMessageBox.Show(String.Format(Resources.ScannerNoLongerConnectedError,
                        selectedScannerName));
                    SelectedScannerInfo = null;
                    // The fresh detection result replaces the list, so the dialog then shows only
                    // scanners that are still present.
                    DetectedScanners = scannerInfoList;
                    UpdateScannerSelection();
                    return;
                }

                SelectedScannerInfo = selected;


                // First raise the event to let the user know that the scanner source is selected
                if (RaiseScannerSelected(SelectedScannerInfo))
                { 
                    DialogResult = DialogResult.OK;
                }
                else
                {
                    DialogResult = DialogResult.Cancel;
                    RaiseScannerSelectionCanceled();
                }
            }
        }

        private void CancelButtonAction(object sender, ChangedEventArgs e) {
            if(CancelButton.Pushed) {
                DialogResult = DialogResult.Cancel;
                RaiseScannerSelectionCanceled();
            }
        }

        private void RetryButtonAction(object sender, ChangedEventArgs e) {
            if (RetryButton.Pushed) {

                // Retry always detects again, whereas Load keeps a list that is already filled.
                DetectedScanners = FindScanners(true);

                UpdateScannerSelection();
            }
        }

        public void HelpButtonAction(object sender, ChangedEventArgs e) {

            if(HelpButton.Pushed) {
                ToolkitMessageBox.Show(Form,
                                         Resources.NotImplementedForSelectScannerException,
                                         String.Format(Resources.ApplicationHelpCaption, ToolkitManager.ApplicationName),
                                         MessageBoxButtons.OK,
                                         MessageBoxIcon.Asterisk);
            }
        }
        #endregion

        #region Helpers
        #region Scanner helpers
        /// <summary>
        /// The match uses == on the names, so it is exact and case-sensitive. It returns the first
        /// match or null, and scannerList must not be null.
        /// </summary>
        internal static ScannerInfo FindScannerInfo(List<ScannerInfo> scannerList, String scannerName)
        {
            return scannerList.Find(delegate (ScannerInfo info) { return (info.ScannerName == scannerName); });
        }
        #endregion

        #region private UpdateScannerSelection()
        // update the controls to match the detected scanners
        private void UpdateScannerSelection() {
           
            // The default choice is PreferredScanner if it is detected, then the source's current
            // scanner, then the first detected scanner. For example, with detected [A, B],
            // preferred "C" and current B, the status reports that C is not responding and B is
            // selected.
            Transaction(
                delegate() {

                    ScannerSelection.CapableValues = DetectedScanners;
                    ScannerSelection.EnabledValues = DetectedScanners;
                    SelectedScannerInfo = null;

                    string problem = String.Empty;
                    if (DetectedScanners.Count == 0)
                    {
                        problem = Resources.NoScannerResponding;
                    }
                    else 
                    {
                        if (PreferredScanner != null)
                        {
                            SelectedScannerInfo = FindScannerInfo(DetectedScanners, PreferredScanner);
                            if (SelectedScannerInfo == null)
                            {
                                problem = String.Format(Resources.ScannerNotRespondingError, PreferredScanner);
                            }
                        }

                        if (SelectedScannerInfo == null  && ScannerSource.CurrentScanner != null)
                        {
                            SelectedScannerInfo = FindScannerInfo(DetectedScanners, ScannerSource.CurrentScanner.Name);
                        }

                        if (SelectedScannerInfo == null)
                        {
                            SelectedScannerInfo = DetectedScanners[0];
                        }
                    }

                    ScannerSelection.Value = SelectedScannerInfo;

                    // OK is enabled only while a scanner is chosen, which is never the case when
                    // the list is empty.
                    OkButton.Enabled = (ScannerSelection.Value != null);

                    // An empty problem clears any earlier status message.
                    StatusLabel.Value = problem;

                    RaiseSelectingScanner();
                });
        }

        // find scanners, showing the wait cursor meanwhile
        private static List<ScannerInfo> FindScanners(bool bRefresh) {
            // The previous cursor is restored in the finally block, even if detection throws.
            Cursor current = Cursor.Current;
            try {
                Cursor.Current = Cursors.WaitCursor;

                return ScannerSource.FindSources();
            }
            finally {
                Cursor.Current = current;
            }
        }
        #endregion

        #region Event raisers
        protected void RaiseSelectingScanner() {
            ToolkitManager.RaiseEvent(SelectingScanner, this, null);
        }

        protected void RaiseScannerSelectionCanceled() {
            ToolkitManager.RaiseEvent(ScannerSelectionCanceled, this, null);
        }

        protected bool RaiseScannerSelected(ScannerInfo scannerInfo)
        {
            ScannerSelectedArgs args = new ScannerSelectedArgs(scannerInfo);
            ToolkitManager.RaiseEvent(ScannerSelected, this, args);
            // The result is true unless a handler set Canceled on the shared args object.
            return !args.Canceled;
        }
        #endregion
        #endregion
    }
}
