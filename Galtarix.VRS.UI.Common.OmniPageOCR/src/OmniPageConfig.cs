using System.Drawing;
using Galtarix.VRS.UI.Common.IOCR;

namespace Galtarix.VRS.UI.Common.OmniPageOCR
{
    /// <summary>
    /// Engine configuration of the OmniPage plug-in.
    /// </summary>
    internal class OmniPageConfig : EngineConfig
    {
        private Size m_oImageSize;

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="oImageSize">Image size the factory sets for the engine</param>
        /// <param name="strSerialNo">Developer serial no.</param>
        /// <param name="strLicFileName">License File Name</param>
        /// <param name="bUseRemote">Flag to use a remote engine instance</param>
        public OmniPageConfig(Size oImageSize, string strSerialNo, string strLicFileName, bool bUseRemote)
            : base(strSerialNo, string.Empty, strLicFileName, bUseRemote)
        {
            m_oImageSize = oImageSize;
        }

        public Size ImageSize
        {
            get { return m_oImageSize; }
        }
    }
}
