using System;
using Galtarix.Eclipse.EclipseScanManagement;
using Galtarix.Eclipse.EclipseTools;
using Galtarix.Eclipse.EclipseTools.ShortcutKey;
using Galtarix.Eclipse.JobsManagement;
using Galtarix.Eclipse.Toolkit.Analysis;
using Galtarix.VRS.UI.Common.Tools;

namespace Galtarix.Eclipse.GeneralUI
{
    /// <summary>
    /// The performance pane of the side bar: the Toolkit's scan statistics view.
    /// </summary>
    public class PerformanceUI : ScanPerformanceUI
    {
    }

    /// <summary>
    /// Shows the scan manager's scan statistics (speed, CPU, pages) and the scanner's settings in
    /// the performance pane; the statistics follow each scanned sheet.
    /// </summary>
    public class PerformanceManager
    {
        private PerformanceUI m_performanceUI;
        private EclipseScanManager m_eclipseScanManager;

        public void Initialize(PerformanceUI performanceUI, AppSettingsManager appSettingsManager, JobsManager jobsManager,
            EclipseScanManager eclipseScanManager, ShortcutKeysManager shortcutKeysManager, LogManager logManager, ThemesManager themesManager)
        {
            m_performanceUI = performanceUI;
            m_eclipseScanManager = eclipseScanManager;
            m_performanceUI.ScannerSettings = eclipseScanManager.EScanSettingsManager.ScannerSettingsManager.ScannerSettings;
            m_performanceUI.ScanPerformance = eclipseScanManager.PerformanceUpdatedEventArgs.ScanPerformance;
            m_eclipseScanManager.ScanStatusChanged += EclipseScanManager_ScanStatusChanged;
        }

        public void Exit()
        {
            if (m_eclipseScanManager != null)
            {
                m_eclipseScanManager.ScanStatusChanged -= EclipseScanManager_ScanStatusChanged;
                m_eclipseScanManager = null;
            }
        }

        public bool ContainsFocus
        {
            get { return m_performanceUI.ContainsFocus; }
        }

        public void Focus()
        {
            m_performanceUI.Focus();
        }

        /// <summary>
        /// A scan reports the settings it scans with (another scanner or profile may be in use).
        /// </summary>
        private void EclipseScanManager_ScanStatusChanged(object sender, ScanStatusChangedEventArgs e)
        {
            if (e.Mode == EclipseScanStatus.ScanStarted)
            {
                m_performanceUI.ScannerSettings = m_eclipseScanManager.EScanSettingsManager.ScannerSettingsManager.ScannerSettings;
            }
        }
    }
}
