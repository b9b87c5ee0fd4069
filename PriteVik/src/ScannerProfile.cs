/*
 * Restores the scan manager's predefined scanner profiles; any exception is ignored on first
 * launch and rethrown on later launches, the same first-launch rule the job templates follow.
 */
using System;
using Galtarix.Eclipse.EclipseScanManagement;

namespace PriteVik
{
    internal class ScannerProfile
    {
        public static void RestorePredefineProfiles(bool firstLaunch)
        {
            try
            {
                EclipseScanManager eScanManager = EclipseScanManager.GetInstance();
                eScanManager.EScanSettingsManager.RestorePredefineProfiles();
            }
            catch (Exception ex)
            {
                if (firstLaunch) return;
                throw ex;
            }

        }

    }
}
