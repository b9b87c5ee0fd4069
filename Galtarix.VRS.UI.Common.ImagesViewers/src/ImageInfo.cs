using Galtarix.VRS.UI.Common.Tools;

namespace Galtarix.VRS.UI.Common.ImagesViewers
{
    /// <summary>
    /// Immutable snapshot of one image file: every value is fixed at construction and only read
    /// afterwards.
    /// </summary>
    internal class ImageInfo
    {
        #region Private fields       

        private readonly string m_strFilePath = string.Empty;
        /// <summary>
        /// Accessible is supplied by the caller; this class never checks the file itself.
        /// </summary>
        private readonly bool m_bAccessible; // this is a property that shows if the file is accessible AND readable
        private readonly bool m_bImageUpdated;
        private readonly VrsViewMode m_vrsViewMode;
        #endregion

        #region Methods

        #region Constructors

        /// <summary>
        /// Create ImageInfo
        /// </summary>
        /// <param name="strFilePath"></param>
        /// <param name="bImageUpdated"></param>
        /// <param name="vrsViewMode"></param>
        /// <param name="bAccessible"></param>
        internal ImageInfo(string strFilePath, bool bImageUpdated, VrsViewMode vrsViewMode, bool bAccessible)
        {
            // The path is stored as given, so a null argument replaces the empty-string default
            // and FilePath can return null.
            m_strFilePath = strFilePath;
            m_bImageUpdated = bImageUpdated;
            m_vrsViewMode = vrsViewMode;
            m_bAccessible = bAccessible;
        }
        #endregion

        #endregion
        #region Public properties

        /// <summary>
        /// Return the file path
        /// </summary>
        internal string FilePath
        {
            get
            {
                return m_strFilePath;
            }
        }

        /// <summary>
        /// Returns a flag that indicates whether the image is accessible and readable
        /// </summary>
        internal bool Accessible
        {
            get
            {
                return m_bAccessible;
            }
        }
        /// <summary>
        /// Should the canvas read the image from the file system or not
        /// </summary>
        internal bool ImageUpdated
        {
            // When true, the canvas reads the image from the file system again instead of reusing
            // what it already holds.
            get
            {
                return m_bImageUpdated;
            }
        }
        
        /// <summary>
        /// Returns ViewMode
        /// </summary>
        public VrsViewMode VrsViewMode
        {
            get
            {
                return m_vrsViewMode;
            }
        }
        #endregion
    }
}
