using System;
using System.Collections.Generic;
using System.IO;

using Galtarix.Eclipse.EclipseStorage.Metadata;

namespace Galtarix.Eclipse.EclipseStorage
{
	/// <summary>
	/// Parent interface for both scan and export profile storage.
	/// </summary>
	public interface IProfileStorage
	{
        #region Methods and Properties - AppMode

        /// <summary>
        /// Get AppMode
        /// </summary>
        AppMode AppMode
        {
            // The mode can be replaced after construction, so later calls on the same instance act
            // under whatever AppMode was last set.
            get;
            set;
        }

        #endregion

		#region Methods - Scan Profile

		/// <summary>
		/// Save scan profile
		/// </summary>
        /// <param name="scanSettings">Stream to save</param>
		/// <param name="strScannerName">Scanner name</param>
		/// <param name="strScanProfileName">Profile name</param>
        void SaveScanProfile(Stream scanSettings, string strScannerName, string strScanProfileName);

        /// <summary>
        /// This function checks for a physical folder path ".\DorvoLinEcl\Profiles\ScannerProfiles\<Scanner Name>" against the one Scanner name  name.
        /// If the scanner name folder found, then the .xml file is also checked for its existence.
        /// If the folder found but xml file missing, it deletes the folder is one for the scanner name and creates a fresh folder.
        /// If the scanner name folder is missing, in that case, it even creates a fresh new folder against that scanner name.
        /// If the scanner name was disconnected before, that scanner name folder existed under the above physical path.
        /// then it tried to find its corresponding xml file just to be asserted. This was not found in this case and then the folder needs to be refreshed.
        /// </summary>
        /// <param name="strScannerName">Name of the scanner found, for which this phycial path needs to be evaluated.</param>
        /// <param name="strScanProfileName">Name of the ScanProfile for wose sc_d file needs to be validated.</param>
        void ValidateScanProfile(string strScannerName, string strScanProfileName);

        /// <summary>
        /// Checks if a scan profile still exists in the storage
        /// </summary>
        /// <param name="strScannerName"></param>
        /// <param name="strScanProfileName"></param>
        /// <returns></returns>
        bool IsScanProfileExisted(string strScannerName, string strScanProfileName);

        /// <summary>
        /// The isCreateNew flag is the only difference from ValidateScanProfile's scanner and
        /// profile name pair.
        /// </summary>
        void CheckScanProfile(string strScannerName, string strScanProfileName, bool isCreateNew);

        /// <summary>
        /// This function take scanner hashtable object and store it to disk for later use
        /// </summary>
        /// <param name="scannerCapabilities"></param>
        /// <param name="strScannerName"></param>
        void CreateScannerCapabilities(Stream scannerCapabilities, string strScannerName);

        /// <summary>
        /// This function gets scanner hashtable object and store it to disk for later use.
        /// Entry point from C code for retrieving the selected scanner capabilities.
        /// </summary>
        /// <param name="strScannerName">Scanner name corresponding to the scanner which is opened in the module.</param>
        /// <returns>.sp_d disk file</returns> 
        Stream GetScannerCapabilities(string strScannerName);

        /// <summary>
        /// check if scannerCapabilities still existed
        /// </summary>
        /// <param name="strScannerName"></param>
        /// <returns></returns>
        bool IsScannerCapabilitiesExisted(string strScannerName);

        /// <summary>
        /// Gets scanner capabilities full file name and path
        /// </summary>
        /// <param name="strScannerName"></param>
        /// <returns></returns>
        string GetScannerCapabilitiesFullFileName(string strScannerName);

        /// <summary>
        /// This function returns if the ScanProfile deleted successfully or not.
        /// It parses through the required physical path corresponding to the ScanProfile name passed and deletes all the files inside that.
        /// </summary>
        /// <param name="strScannerName">Scanner name corresponding to the scanner which is opened in the module.</param> 
        /// <param name="strScanProfileName">ScanProfile name</param> 
        void DeleteScanProfile(string strScannerName, string strScanProfileName);

        /// <summary>
        /// This function iterates through the file names inside a scanner name. and scanner profile name are retrieved, starting with the one which is recently created. per scanner name in case of multiple scanner attached.
        /// </summary>
        /// <returns>a SortedList with scanner name as key and a list of profile names in this scanner.</returns>
        SortedList<string, List<ProfileInfo>> GetScanProfileNames();


        /// <summary>
        /// Retruns a specific scanner profile content
        /// </summary>
        /// <param name="strScannerName"></param>
        /// <param name="strScanProfileName"></param>
        /// <returns></returns>
        Stream GetScanProfile(string strScannerName, string strScanProfileName);

        /// <summary>
        /// This function returns the root folder where all the scan profiles of different drivers are stored.
        /// </summary>
        /// <returns>PathName has been retrieved</returns>
        string GetScanProfilePath();

        /// <summary>
        /// Returns the last write time of a specific scanner profile.
        /// </summary>
        /// <param name="strScannerName"></param>
        /// <param name="strScanProfileName"></param>
        /// <returns></returns>
        System.DateTime GetScanProfileLastWriteTime(string strScannerName, string strScanProfileName);

        /// <summary>
        /// This function renames a ScanProfile to an indermediary state, so that even if the ScanProfile exists in multiple Job-Profiles or ScanTempltes that relation would still not vanish.
        /// 
        /// </summary>
        /// <param name="strScannerName">Scanner name corresponding to the scanner which is opened in the module.</param> 
        /// <param name="strSourceProfileName">ScanProfile name as a source.</param> 
        /// <param name="strDestinationProfileName">ScanProfile name as a destination.</param> 
        /// <remarks>
        /// ScanOption name could be an item like "Advanced Imaging" for "DORVOLIN_e2Scan" Driver or a number like "Black & White" for "TWAIN" Driver.
        /// PARSE THROUGH All the Job Profiles created so for with the extension .sj_d,
        /// By seeing the .sj_d disk files in all the workspaces in all the systems.
        /// Each of these .sj_d files have a section of <DocumentPort> within the <jobs><job>.
        /// Look into each of these sections to see availability of <ScanTemplate>&<ProfileName> for which this rename operation is performed upon.
        /// Rename the Scan Templates and Profile names accordingly.
        /// NOTE:   We have modified a DB schema for a Job Profile, where Ctrl+S on a job up ons save, performs physical save on top to exising drive
        ///         & latest job profile with a _Data extension is also saved to the DB for a given job.
        /// </remarks>
        void RenameScanProfile(string strScannerName, string strSourceProfileName, string strDestinationProfileName);

        /// <summary>
        /// Retrieve scanner names stored in ScanProfiles folder.
        /// </summary>
        /// <returns></returns>
        List<string> GetScannerNames();

        /// <summary>
        /// This is the scan profile counterpart of RestorePredefinedJobs and
        /// RestorePredefinedJobTemplates on the job storage.
        /// </summary>
        void RestorePredefineProfiles();

		#endregion
	}
}
