/*
 * Wraps a status code with the module and description that reported it, and turns it into a
 * ServiceException when Throw is called. Throw maps known status codes to fixed resource names and
 * builds a name for any other code. Fields are set only in the constructor.
 */
namespace Galtarix.Eclipse.Toolkit
{
    using System.Resources;
    using System.Security;
    using System.Text;
    using System.Windows.Forms;
    using System.Xml.Serialization;
    using Galtarix.Eclipse.Toolkit;

    public class KPMError
    {
        // private members
        private int m_nStatus;
        private string m_strModuleName;
        private string m_strDescription;
        /// <summary>
        /// When true, Throw asks KPM for localized status text instead of using m_strDescription;
        /// the three-argument constructor sets it to true.
        /// </summary>
        private bool m_bAutoText;

        // ctors/dtors
        public KPMError( int nStatus, string strModuleName, string strDescription )
            : this( nStatus, strModuleName, strDescription, true )
        {
        }

        /// <summary>
        /// Both constructors end up here; nothing else writes these fields afterwards.
        /// </summary>
        public KPMError( int nStatus, string strModuleName, string strDescription, bool bAutoText )
        {
            m_nStatus = nStatus;
            m_strModuleName = strModuleName;
            m_strDescription = strDescription;
            m_bAutoText = bAutoText;
        }

        // properties
        public int Status
        {
            get { return m_nStatus; }
        }

        // public methods
        public void Throw()
        {
            string strResourceName = string.Empty;
            string strDescription = string.Empty;

            if ( m_bAutoText )
            {
                // The buffer's capacity of 999 is also passed to the native call as the buffer
                // size.
                StringBuilder szBuffer = new StringBuilder( "", 999 );
                int nTextLength = 0;
                int nRetVal = KPM.KCLGetKERRLocalizedStatusText( m_nStatus, szBuffer, szBuffer.Capacity, ref nTextLength );
                if ( nTextLength == 0 )
                {
                    strDescription = szBuffer.ToString();
                }
            }
            else
            {
                strDescription = m_strDescription;
            }

            switch ( m_nStatus )
            {
                case -122:
                    strResourceName = "Error.ImageService.CoverOpen";
                    break;

                case -37:
                    strResourceName = "Error.ImageService.OutOfPaper";
                    break;

                case -38:
                    strResourceName = "Error.ImageService.PaperJam";
                    break;

                // Two codes share one resource name here: -306 and -367 both become
                // MultifeedDetected.
                case -306:
                case -367:
                    strResourceName = "Error.ImageService.MultifeedDetected";
                    break;

                default:
                    // Example: status -5 from module Scan with description Busy gives
                    // "Error.ImageService.OtherError in Scan: Busy: -5".
                    strResourceName = "Error.ImageService.OtherError in " +
                                      m_strModuleName + ": " + m_strDescription + ": " + m_nStatus.ToString();
                    break;
            }

            // Throw never returns normally; the exception carries this object and the raw status.
            throw new ServiceException(this, null, strResourceName, m_nStatus);
        }
    }
}
