/*
 * Bundles what one batch export needs: the item to export, the batch path, the licence level and
 * data, and the release-script data. Its readonly fields are set only by the constructor, so a
 * queued request cannot change while it waits.
 */
namespace Galtarix.Eclipse.JobsManagement
{
	using System;
	using Galtarix.Eclipse.Toolkit;
	using Galtarix.Eclipse.EclipseStorage.Metadata;

	[Serializable]
	public class ExportRequest
	{
		#region Member Variables
		public readonly string BatchPath = string.Empty;
		public readonly ExportDataItem ExportItem;
		public readonly EclipseLicenseLevel LicenseLevel = EclipseLicenseLevel.None;
		public readonly ExportLicenseData LicenseData;
		public readonly ReleaseScriptData ReleaseScriptData;
		#endregion Member Variables

		#region Constructors

		public ExportRequest(ExportDataItem item, string batchPath,
					EclipseLicenseLevel licenseLevel, ExportLicenseData licenseData, ReleaseScriptData releaseScriptData)
		{
			ExportItem = item;
			BatchPath = batchPath;
			LicenseLevel = licenseLevel;
			LicenseData = licenseData;
			ReleaseScriptData = releaseScriptData;
		}

		#endregion Constructors
	}
}
