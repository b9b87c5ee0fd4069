/*
 * Shows the scanner choice held by a SelectScannerManager and keeps the two in step. The
 * constructor registers each control with a manager controller. User input goes back as button
 * pushes or a new ScannerSelection value. Controller changes come back through the callbacks,
 * which rebuild the list, restyle the status label, set the Enabled state and copy the manager's
 * DialogResult. Copying a result other than None onto a modal form closes it, so the manager
 * decides when the dialog ends.
 */
using System.Windows.Forms;
using System;
using Galtarix.Eclipse.Toolkit.Controllers;
using System.Collections.Generic;
using System.Drawing;
using System.Diagnostics;

namespace Galtarix.Eclipse.Toolkit
{
    public partial class SelectScanner : Form
    {
        private SelectScannerManager m_Manager;
        private Color m_StatusTextColor;

        public ScannerInfo SelectedScannerInfo
        {
            get { return m_Manager.SelectedScannerInfo; }
        }

        public String SelectedScanner {
            get { return m_Manager.SelectedScannerInfo.ScannerName; }
        }

        public List<ScannerInfo> ScannerList {
            get { return m_Manager.DetectedScanners; }
        }

        #region ctor
        /// <summary>
        /// InitializeComponent must run first because registration needs the designer's controls to
        /// exist, and Initialize runs only after every control is registered.
        /// </summary>
        public SelectScanner(SelectScannerManager manager)
        {
            InitializeComponent();

            // Initialize
            m_Manager = manager;
            // The manager's help action passes Form to ToolkitMessageBox.Show as the owner.
            m_Manager.Form = this;

            // Register
            m_Manager.ScannerSelection.AddControl(scannerList, ScannerSelectionChanged);
            m_Manager.StatusLabel.AddControl(statusLabel, StatusLabelChanged);
            m_Manager.OkButton.AddControl(OK, CommonChanged);
            m_Manager.CancelButton.AddControl(OK, CommonChanged);
            m_Manager.HelpButton.AddControl(OK, CommonChanged);
            m_Manager.Initialize();

            // This saved colour is restored by StatusLabelChanged when the controller sets no
            // colour of its own.
            m_StatusTextColor = statusLabel.ForeColor;
        }
        #endregion

        #region button callbacks
        private void SelectScanner_Load(object sender, EventArgs e) {
            m_Manager.Load();
        }

        private void OK_Click(object sender, EventArgs e)
        {
            m_Manager.OkButton.Push();
        }

        private void Retry_Click(object sender, EventArgs e)
        {
            m_Manager.RetryButton.Push();
        }

        private void Cancel_Click(object sender, EventArgs e)
        {
            m_Manager.CancelButton.Push();
        }

        private void Help_Click(object sender, EventArgs e)
        {
            m_Manager.HelpButton.Push();
        }

        private void scannerList_MouseDoubleClick(object sender, MouseEventArgs e)
        {
            // A double-click on an item acts the same as pressing OK.
            OK_Click(sender, e);
        }
        #endregion

        // group selection into a nicer property
        private void scannerList_SelectedIndexChanged(object sender, EventArgs e)
        {
            // -1 means nothing is selected and maps to a null value. Otherwise the selected name is
            // looked up in CapableValues, so the order of the list box and of that list may differ.
            int index = scannerList.SelectedIndex;
            m_Manager.ScannerSelection.Value = (index == -1) ? null : SelectScannerManager.FindScannerInfo(m_Manager.ScannerSelection.CapableValues, (string)scannerList.SelectedItem);
        }

        private void SelectScanner_FormClosing(object sender, FormClosingEventArgs e) {
            // A close with no result yet, such as from the title bar, is handled as Cancel so that
            // ScannerSelectionCanceled is still raised.
            if (m_Manager.DialogResult == System.Windows.Forms.DialogResult.None) {
                m_Manager.CancelButton.Push();
            }
        }

        private void scannerList_MouseHover(object sender, EventArgs e)
        {
            Point lbLocation = scannerList.PointToClient(Cursor.Position);
            int itemHeight = scannerList.GetItemHeight(0);
            // The row under the cursor comes from integer division, for example Y = 37 with
            // 15-pixel items gives 37 / 15 = index 2, the third item.
            int index = lbLocation.Y / itemHeight;

            if (index >= 0 && index < scannerList.Items.Count)
            {
                Trace.Write("set tooltip\n");
                // The item text is a scanner name, so the full ScannerInfo is looked up by name to
                // build the tooltip.
                ScannerInfo scannerInfo = SelectScannerManager.FindScannerInfo(m_Manager.ScannerSelection.CapableValues, (string)scannerList.Items[index]);
                this.toolTipScannerInfo.SetToolTip(scannerList, scannerInfo.ToString());
            }
            else
            {
                this.toolTipScannerInfo.SetToolTip(scannerList, string.Empty);
            }
        }

        private void scannerList_MouseMove(object sender, MouseEventArgs e)
        {
            // Reusing the hover logic on every move lets the tooltip follow the cursor from one
            // item to the next.
            scannerList_MouseHover(sender, e);
        }
        #region controller callbacks
        private void ScannerSelectionChanged(object sender, ChangedEventArgs e) {
            // The list holds only names and is sorted, so it is rebuilt from CapableValues and
            // then the selection is restored by name.
            scannerList.Items.Clear();
            foreach (ScannerInfo scannerInfo in m_Manager.ScannerSelection.CapableValues)
            {
                scannerList.Items.Add(scannerInfo.ScannerName);
            }

            ScannerInfo selected = m_Manager.ScannerSelection.Value;
            if (selected != null)
            {
                scannerList.SelectedItem = selected.ScannerName;
            }
            else
            {
                scannerList.SelectedIndex = -1;
            }

            CommonChanged(sender, e);
        }

        private void StatusLabelChanged(object sender, ChangedEventArgs e) {
            statusLabel.Text = m_Manager.StatusLabel.Value;
            // Color.Empty means the controller has no colour override.
            if (m_Manager.StatusLabel.TextColor != Color.Empty)
            {
                statusLabel.ForeColor = m_Manager.StatusLabel.TextColor;
            }
            else
            {
                statusLabel.ForeColor = m_StatusTextColor;
            }
            CommonChanged(sender, e);
        }

        private void CommonChanged(object sender, ChangedEventArgs e) {
            // Whichever control raised the change is enabled or disabled to match its controller.
            Control control = (Control)e.Control;
            control.Enabled = e.Controller.Enabled;
            // Because OkButtonAction resets the result to None before it validates, a failed check
            // leaves the dialog open here.
            base.DialogResult = m_Manager.DialogResult;
        }
        #endregion
    }
}
