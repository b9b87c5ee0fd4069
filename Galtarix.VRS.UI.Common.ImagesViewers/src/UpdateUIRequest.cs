namespace Galtarix.VRS.UI.Common.ImagesViewers
{
    /// <summary>
    /// Specifies operations relevant to updating the user interface.
    /// </summary>
    public enum UpdateUIRequest
    {
        /// <summary>
        /// Values are single bits, so requests can be OR-combined, e.g. RefreshImage |
        /// LoadImageFile = 0x5; None means nothing to do.
        /// </summary>
        None = 0x0,
        /// <summary>
        /// Refresh the Image.
        /// </summary>
        RefreshImage = 0x1,
        /// <summary>
        /// Update user interface layout (title, camera, toolbar).
        /// </summary>
        UpdateUI_Layout = 0x2,
        /// <summary>
        /// Load the current @Image file from disk again.
        /// </summary>
        /// <remarks>
        /// <para>This feature is useful for applications which are updating the current image using
        /// Image Transform operations (converting TIFF to PDF for example) prior to update the Image on the DataView.
        /// This has been much preferable over replacing the image set as the user of the application might make changes
        /// around editing the image prior to image transform.</para>
        /// </remarks>
        LoadImageFile = 0x4,

        /// <summary>
        /// The next distinct bit after LoadImageFile; any new request needs 0x10 to keep the bits
        /// apart.
        /// </summary>
        ShowView = 0x8

    }


}
