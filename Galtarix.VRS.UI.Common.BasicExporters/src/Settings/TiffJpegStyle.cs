namespace Galtarix.VRS.UI.Common.BasicExporters.Settings
{
	/// <summary>
	/// Compression styles supported by TIFF 6.0 specification.
	/// </summary>
	public enum TiffJpegStyle : int
	{
		/// <summary>
		/// The numeric values are persisted with the settings, so they must not be renumbered.
		/// </summary>
		KFClassic = 1,	// defined by TIFF 6.0 specification (Old-style JPEG)
		TTN2 = 2	// defined by TIFF 6.0 specification (New-style JPEG)
	};
}
