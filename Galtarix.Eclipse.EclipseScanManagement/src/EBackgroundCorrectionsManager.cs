using Galtarix.Eclipse.Toolkit.Controllers;
using Galtarix.Eclipse.Toolkit.Pages;

namespace Galtarix.Eclipse.EclipseScanManagement
{
    public class EBackgroundCorrectionsManager : ECorrectionsManager
    {
        /// <summary>
        /// Command interface to set background correction values
        /// </summary>
        public VrsCorrectionData SetBackgroundCorrectionsValue(Page page, CorrectionsSettingsID vrsSettingsType, object oValue)
        {
            // Captures the page's state before the change, once the page is targeted and its
            // settings loaded, so the returned data holds both before and after states.
            ControllerState oOldState = null;

            Transaction(
                () =>
                {
                    SetValue(CorrectionsSettingsID.TargetPage, page);
                    oOldState = State;
                    SeValueEx(vrsSettingsType, oValue);
                    return;
                }
            );
            // Clears the target page after the transaction so later changes cannot act on this
            // page.
            SetValue(CorrectionsSettingsID.TargetPage, null);

            //update image manager cache
            if ((object)page == (object)EclipseScanManager.ECorrectionsManager.TargetPage.Value)
            {
                EclipseScanManager.ECorrectionsManager.VrsImageManager.PageUpdated();
            }
            ControllerState oNewState = State;

            return new VrsCorrectionData(oOldState, oNewState);
        }
    }
}
