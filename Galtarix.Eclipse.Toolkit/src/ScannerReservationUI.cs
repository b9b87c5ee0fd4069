using System.Diagnostics;
using System;
using System.Collections.Generic;
using System.Windows.Forms;

namespace Galtarix.Eclipse.Toolkit
{
    /// <summary>
    /// Provides the ability to find, select, and reserve scanners.
    /// </summary>
    public class ScannerReservationUI
    {
        /// <summary>
        /// Sent by the instance of the ScannerReservationUI prior to finding scanners.
        /// </summary>
        public event EventHandler FindingScanners
        {
            // The event is stored on the static ScannerSource, so handlers added through any
            // instance are shared by all instances and stay attached until removed.
            add { ScannerSource.FindingScanners += value; }
            remove { ScannerSource.FindingScanners -= value; }
        }

        /// <summary>
        /// Sent by the instance of the ScannerReservationUI after finding scanners.
        /// </summary>
        public event EventHandler<ScannersFoundEventArgs> ScannersFound
        {
            add { ScannerSource.ScannersFound += value; }
            remove { ScannerSource.ScannersFound -= value; }
        }

        /// <summary>
        /// Sent by the instance of the ScannerReservationUI just before opening the SelectScanner dialog box.
        /// </summary>
        public event EventHandler SelectingScanner
        {
            // The event is stored on SelectScannerManager rather than on this instance, so
            // handlers stay attached until removed.
            add { SelectScannerManager.SelectingScanner += value; }
            remove { SelectScannerManager.SelectingScanner -= value; }
        }

        /// <summary>
        /// Sent by the instance of the ScannerReservationUI when the user cancels the SelectScanner dialog.
        /// </summary>
        public event EventHandler ScannerSelectionCanceled
        {
            add { SelectScannerManager.ScannerSelectionCanceled += value; }
            remove { SelectScannerManager.ScannerSelectionCanceled -= value; }
        }

        /// <summary>
        /// Sent by the instance of the ScannerReservationUI when the user selects a scanner from the SelectScanner dialog.
        /// </summary>
        public event EventHandler<ScannerSelectedArgs> ScannerSelected
        {
            add { SelectScannerManager.ScannerSelected += value; }
            remove { SelectScannerManager.ScannerSelected -= value; }
        }

        /// <summary>
        /// Sent by the instance of the ScannerReservationUI just before attempting to reserve a scanner.
        /// </summary>
        public event EventHandler<ScannerSourceArgs> ReservingScanner
        {
            add { ScannerSource.ReservingScanner += value; }
            remove { ScannerSource.ReservingScanner -= value; }
        }

        /// <summary>
        /// Sent by the instance of the ScannerReservationUI when the reserve fails.
        /// </summary>
        public event EventHandler<ScannerSourceArgs> ReserveScannerFailed
        {
            add { ScannerSource.ReserveScannerFailed += value; }
            remove { ScannerSource.ReserveScannerFailed -= value; }
        }

        /// <summary>
        /// Sent by the instance of the ScannerReservationUI after a successful reserve.
        /// </summary>
        public event EventHandler<ScannerSourceArgs> ScannerReserved
        {
            add { ScannerSource.ScannerReserved += value; }
            remove { ScannerSource.ScannerReserved -= value; }
        }

        /// <summary>
        /// Sent by the instance of the ScannerReservationUI after unreserving a scanner.
        /// </summary>
        public event EventHandler<ScannerSourceArgs> ScannerUnreserved
        {
            add { ScannerSource.ScannerUnreserved += value; }
            remove { ScannerSource.ScannerUnreserved -= value; }
        }

        /// <summary>
        /// Sent by the instance of the ScannerReservationUI when a scanner has been resolved and reserved by FindReserve.
        /// </summary>
        public event EventHandler<ScannerSourceArgs> ScannerResolved;

        /// <summary>
        /// Sets or get the current scanner.
        /// </summary>
        public ScannerSource CurrentScanner
        {
            // CurrentScanner is static state on ScannerSource, so every ScannerReservationUI
            // instance sees and replaces the same scanner.
            get
            {
                return ScannerSource.CurrentScanner;
            }
            set
            {
                ScannerSource.CurrentScanner = value;
            }
        }

        /// <summary>
        /// Returns a list of all currently detected scanners.
        /// </summary>
        public List<ScannerInfo> ScannerList
        {
            get
            {
                return ScannerSource.ScannerList;
            }
        }


        /// <summary>
        /// Initializes a new instance of the ScannerReservationUI class.
        /// </summary>
        [DebuggerStepThrough]
        public ScannerReservationUI()
        {
        }

        /// <summary>
        /// Reserves scanner based on preferred scanner name.
        /// </summary>
        /// <param name="preferredScannerName">Preferred scanner name.</param>
        /// <returns>Returns Reserved if scanner is successfully reserved.  Returns Failed if an error occurred attempting
        /// to reserve scanner.  Returns Canceled if the user canceled the scanner selection dialog.
        /// </returns>
        /// <remarks>
        /// <para>
        /// If a preferred scanner name is specified and a scanner can be resolved, then that scanner is reserved otherwise
        /// the scanner selection dialog is opened and a scanner can be selected from the list.
        /// </para>
        /// </remarks>
        public ScanStatus FindReserve(string preferredScannerName)
        {
            // The early return skips detection only when the current scanner matches the preferred
            // name, ignoring case, and still holds its reservation. A null preferred name never
            // matches a named scanner.
            if (CurrentScanner != null)
                if (string.Compare(CurrentScanner.Name, preferredScannerName, true) == 0)
                    if (CurrentScanner.IsReserved())
                        return ScanStatus.Reserved;

            ScannerInfo scanner = null;
            // Detection must run before ScannerList is read, because the list reflects the last
            // FindSources call.
            FindScanners();

            // A null name skips the lookup, while an empty name is still compared and normally
            // finds nothing, so both fall through to auto-selection or the dialog.
            if (preferredScannerName != null)
                scanner = this.ScannerList.Find(delegate (ScannerInfo info) { return (string.Compare(info.ScannerName, preferredScannerName, true) == 0); });

            if (scanner == null)
            {
                // Since only one scanner is installed other than the folder
                // scanner, there is no reason to prompt with the scanner
                // selection dialog.  Check if a preferred scanner was not specified (or not found)
                // and check if a folder scanner is installed; if so automatically
                // select the only scanner detected.
                var scannerCount = 0;
                // Keeps the index of the last non-FolderScan entry. When exactly one such entry
                // exists, it is that scanner. Example: for FolderScan, ScanA, the count is 1 and
                // the index is 1.
                var recentScannerIndex = 0;
                for (int i = 0; i < this.ScannerList.Count; i++)
                {
                    if (!ScannerList[i].ScannerName.Equals("FolderScan"))
                    {
                        scannerCount++;
                        recentScannerIndex = i;
                    }
                }
                // Auto-selection happens only when no preferred name was given. A preferred name
                // that was not found always opens the dialog, even with a single device.
                if (string.IsNullOrEmpty(preferredScannerName) && scannerCount == 1)
                {
                    scanner = ScannerList[recentScannerIndex];
                }
                else
                {
                    scanner = this.PickScanner(preferredScannerName);
                    // A dialog result other than OK, or a dialog that selected nothing, yields
                    // null and is reported as Canceled.
                    if (scanner == null)
                        return ScanStatus.Canceled;
                }
            }
            ScanStatus reserveStatus = this.Reserve(scanner);
            // ScannerResolved is raised only on this path and only after a successful reserve,
            // carrying the CurrentScanner read after the Reserve call.
            if (reserveStatus == ScanStatus.Reserved && ScannerResolved != null)
                ScannerResolved(this, new ScannerSourceArgs(CurrentScanner));

            return reserveStatus;
        }

        /// <summary>
        /// Reserves a scanner selected by the user.
        /// </summary>
        /// <param name="preferredScannerName">Preferred scanner name.</param>
        /// <returns>Returns Reserved if scanner is successfully reserved.  Returns Failed if an error occurred attempting
        /// to reserve scanner.  Returns Canceled if user canceled the scanner selection dialog.
        /// </returns>
        /// <remarks>
        /// <para>
        /// The SelectScanner GUI dialog is opened. The user can then select a scanner to be reserved. 
        /// The use of the interactively selected scanner does not influence the behavior of future 
        /// calls to the FindReserve method. This means that when the scanner selected in this method 
        /// and then the FindReserve method is called, the scanner that the user may chosen will
        /// probably not be resolved and used.
        /// </para>
        /// </remarks>
        public ScanStatus SelectReserve(string preferredScannerName)
        {
            // Scanners must be detected here in case the previously CurrentScanner was a scanner that for some reason is no longer there.
            FindScanners();
            // SelectReserve always shows the dialog, even when a preferred name matches exactly.
            ScannerInfo scanner = this.PickScanner(preferredScannerName);
            if (scanner != null)
                return this.Reserve(scanner);

            return ScanStatus.Canceled;
        }

        /// <summary>
        /// Detects existing scanner devices.
        /// </summary>
        public static void FindScanners()
        {
            ScannerSource.FindSources();
        }

        /// <summary>
        /// Reserves the specified scanner based on ScannerInfo.
        /// </summary>
        /// <param name="scannerInfo">Scanner information.</param>
        public ScanStatus Reserve(ScannerInfo scannerInfo)
        {
            ScannerSource scanner;

            // Check if the specified scanner information is the same as the CurrentScanner.  If so,
            // check if the scanner is already reserved.  If not reserved then call Reserve on this scanner.
            // Otherwise, create a new scanner source for the specified scanner information.

            if (CurrentScanner != null && (CurrentScanner.Name == scannerInfo.ScannerName && CurrentScanner.ScannerNotReady == false))
            {
                if (CurrentScanner.IsReserved())
                    return ScanStatus.Reserved;
                else
                    scanner = CurrentScanner;
            }
            else
                scanner = new ScannerSource(scannerInfo);

            string appName = string.Empty;
            // FolderScan is exempt. For other scanners, each Retry checks the conflicting service
            // again, so the loop ends only when the service is inactive or the user cancels.
            while (scanner.Name != "FolderScan" && ToolkitManager.VrsActive(out appName))
            {
                // The message uses scannerInfo.ScannerName, which equals scanner.Name whenever the
                // current source was reused.
                DialogResult result = ToolkitMessageBox.Show(string.Format(Toolkit.Resources.VrsActiveScannerReserve, ToolkitManager.ApplicationName, scannerInfo.ScannerName, appName),
                                                Toolkit.Resources.VrsActiveCaption,
                                                MessageBoxButtons.RetryCancel,
                                                MessageBoxIcon.Warning,
                                                MessageBoxDefaultButton.Button1);
                // Cancel returns before any reserve attempt, so no reserve events are raised on
                // this path.
                if (result == DialogResult.Cancel)
                    return ScanStatus.Canceled;
            }

            ScanStatus status = scanner.Reserve();

            return status;
        }

        /// <summary>
        /// Unreserves the current scanner.
        /// </summary>
        public void Unreserve()
        {
            // The IsReserved check means calling this with nothing reserved does nothing.
            if (CurrentScanner != null)
                if (CurrentScanner.IsReserved())
                    CurrentScanner.Unreserve();
        }

        private ScannerInfo PickScanner(string preferredScannerName)
        {
            SelectScannerManager scannerSelectorManager = new SelectScannerManager();
            scannerSelectorManager.PreferredScanner = preferredScannerName;
            // The dialog lists the scanners from the most recent FindScanners call, so callers
            // must refresh detection first.
            scannerSelectorManager.DetectedScanners = this.ScannerList;

            System.Windows.Forms.Form dlg = ToolkitManager.CreateSelectScannerDialog(scannerSelectorManager);
            System.Windows.Forms.DialogResult result;

            // The dialog is parented to the toolkit's current control when one is set, and
            // otherwise is shown without an owner.
            if (ToolkitManager.CurrentControl == null)
                result = dlg.ShowDialog();
            else
                result = dlg.ShowDialog(ToolkitManager.CurrentControl);

            if (result != System.Windows.Forms.DialogResult.OK)
                return null;

            return scannerSelectorManager.SelectedScannerInfo;
        }
    }
}
