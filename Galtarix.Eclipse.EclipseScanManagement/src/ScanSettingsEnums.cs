#region Using Directives

using System;

#endregion

namespace Galtarix.Eclipse.EclipseScanManagement
{
    #region Enum


    /// <summary>
    /// Unique ID for predefine scan profile.
    /// </summary>
	public enum PredefineScanProfileID
	{
		Default,
		Automatic,
        Color,
		NetworkScanner,
		FolderScan,
    }

    /// <summary>
    /// Mask of supported scan settings.
    /// </summary>
    [FlagsAttribute]
    public enum ScanSettingsCategoryID : uint
    {
        /// <summary>
        /// Each member is a single bit, so categories combine with |: AppSettings | ScanSettings is
        /// 5. None is the empty mask, and a new category needs the next free bit, 1 &lt;&lt; 3.
        /// </summary>
        None = 0,
        AppSettings = 1 << 0, // (0x00000001)
        JobSettings = 1 << 1, // (0x00000002)
        ScanSettings = 1 << 2 // (0x00000004)
    }

    public enum SaveMode
    {
        CreateNew,
        SaveExisting
    }

    public enum DocumentSeparationMode
    {
        Blank,
        NSheet,
        PatchCode,
        BarCode,
        DoubleFeedOrJam
    }

    #endregion
}
