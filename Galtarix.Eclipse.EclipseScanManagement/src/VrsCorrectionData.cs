using Galtarix.Eclipse.Toolkit.Controllers;

namespace Galtarix.Eclipse.EclipseScanManagement
{
    /// <summary>
    /// Pairs the correction settings from before and after a change on CorrectionPage so listeners
    /// can compare them. Both references are fixed at construction; the class never copies or
    /// alters the states.
    /// </summary>
    public class VrsCorrectionData
    {
        //Holds the Correction settings values before modification occurred on CorrectionPage.
        private readonly ControllerState m_oldSettingValues;

        //Holds the Correction settings values  after modification (e.g. user changes checked property of tree node) occurred on CorrectionPage.
        private readonly  ControllerState m_newSettingValues;

        public VrsCorrectionData(ControllerState oldSettingValues,ControllerState newSettingValues)
        {
            // Stored as passed: null is accepted here, so consumers must check before comparing
            // old and new.
            m_oldSettingValues = oldSettingValues;
            m_newSettingValues = newSettingValues;

        }

        /// <summary>
        /// Returns the Correction settings values before modification occurred on CorrectionPage.
        /// </summary>
        public ControllerState OldSettingValues => m_oldSettingValues;

        /// <summary>
        /// Returns the Correction settings values  after modification (e.g. user changes checked property of tree node) occurred on CorrectionPage.
        /// </summary>
        public ControllerState NewSettingValues => m_newSettingValues;
    }
}
