/*
 * Holds one value of the type parameter, stored by the constructor through the SettingsType
 * property, whose public setter lets callers replace it afterward.
 */
namespace Galtarix.Eclipse.EclipseScanManagement
{
    public class EclipseController<TValue>
    {
        private TValue m_settingsType;

        public EclipseController(TValue settingsType)
        {
            SettingsType = settingsType;
        }

        public TValue SettingsType
        {
            set
            {
                m_settingsType = value;
            }

            get
            {
                return m_settingsType;
            }
        }
    }
}
