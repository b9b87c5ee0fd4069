namespace Galtarix.Eclipse.EclipseScanManagement
{
    using Galtarix.Eclipse.EclipseStorage;
    using Galtarix.Eclipse.EclipseTools;
    using Galtarix.Eclipse.Toolkit;
    using Galtarix.Eclipse.Toolkit.Controllers;
    using Galtarix.Eclipse.Tools;

    public partial class EScanSettingsManager
    {
        /// <summary>
        /// Runs on any change to the separation mode or patch code type, so a patch-code separation
        /// never ends up with no patch code type to look for.
        /// </summary>
        private void PatchCodeTypeAction(object sender, ChangedEventArgs e)
        {
            if (this.DocumentSeparationMode.Value == Galtarix.Eclipse.EclipseScanManagement.DocumentSeparationMode.PatchCode &&
                this.PatchCodeType.Value == Galtarix.Eclipse.Toolkit.PatchCodeType.None)
            {
                // Any patch code is the fallback only when PatchCodeType is None while the separation
                // mode is PatchCode; any other chosen type is left as it is.
                SetValue(ScanSettingsID.PatchCodeType, Galtarix.Eclipse.Toolkit.PatchCodeType.PatchCodeAll);
            }
        }
    }
}
