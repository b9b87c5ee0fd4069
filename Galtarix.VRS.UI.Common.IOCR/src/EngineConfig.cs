using System;

namespace Galtarix.VRS.UI.Common.IOCR
{
    /// <summary>
    /// Engine Configuration Base class
    /// </summary>
    public abstract class EngineConfig
    {
        #region Properties

        /// <summary>
        /// Distribution folder (optional)
        /// </summary>
        public string DistributionFolder
        {
            get { return m_strDistFolder; }
            // A trailing backslash is appended to any non-empty path, so the getter always returns
            // a path ending in "\" and callers can concatenate file names directly. For example,
            // "C:\data" becomes "C:\data\".
            set
            {
                m_strDistFolder = value;
                // Null and empty values are stored as given and are not turned into "\".
                if (!String.IsNullOrEmpty(m_strDistFolder) && !m_strDistFolder.EndsWith(@"\"))
                {
                    m_strDistFolder += @"\";
                }
            }
        }

        /// <summary>
        /// Resource data folder
        /// </summary>
        public string DataFolder
        {
            get { return m_strDataFolder; }
            set 
            { 
                m_strDataFolder = value;
                // Same rule as DistributionFolder: a non-empty path always ends in "\" once set.
                if (!String.IsNullOrEmpty(m_strDataFolder) && !m_strDataFolder.EndsWith(@"\"))
                {
                    m_strDataFolder += @"\";
                }
            }
        }

        /// <summary>
        /// Developer SN. Processing will be aborted if the SN does not match to an installed engine on the system.
        /// </summary>
        public string DeveloperSN
        {
            get { return m_strDeveloperSN; }
        }

        /// <summary>
        /// Path to License File.
        /// </summary>
        public string LicFilePath
        {
            // Relies on DataFolder ending in "\". For example, with DataFolder "C:\d\" and license
            // file "a.lic" the result is "C:\d\a.lic". When DataFolder is empty, the result is the
            // bare file name.
            get { return DataFolder + m_strLicFile; }
        }

        /// <summary>
        /// License File's Opening Password
        /// </summary>
        public string OpenLicPassword
        {
            get { return m_strOpenLicPassword; }
        }

        /// <summary>
        /// Flag to indicate a remote engine instance to use
        /// </summary>
        public bool UseRemoteProcess
        {
            get { return m_bUseRemoteProcess; }
        }

        /// <summary>
        /// Indicates whether new image document will be stored in memory
        /// </summary>
        public virtual bool CreateImageDocumentsInMemory
        {
            get { return m_bCreateImageDocumentsInMemory; }
            // Defaults to true.
            set { m_bCreateImageDocumentsInMemory = value; }
        }

        /// <summary>
        /// Specifies the FRE Version that the behavior should be based on
        /// </summary>
        public int UseDefaultsOfFRVersion
        {
            get { return m_nUseDefaultsOfVersion; }
            set { m_nUseDefaultsOfVersion = value; }
        }

        /// <summary>
        /// JPEG quality setting for image compression.
        /// </summary>
        public int JpegQualityForExportPDF
        {
            get { return m_nJpegQualityForExportPDF; }
            set { m_nJpegQualityForExportPDF = value; }
        }

        /// <summary>
        /// Sets or gets flag specifying whether each document page should be recognized separately
        /// </summary>
        public bool MPMSequentialExport
        {
            // Defaults to false.
            get { return m_bMPMSequentialExport; }
            set { m_bMPMSequentialExport = value; }
        }

        /// <summary>
        /// Sets/gets font names filters as string with font names separated by '\r'
        /// </summary>
        public string EngineFontNamesFilter
        {
            // Several names are held in one string, separated by '\r'. The default is an empty
            // string.
            get { return m_strEngineFontNamesFilters; }
            set { m_strEngineFontNamesFilters = value; }
        }

        /// <summary>
        /// Indicated PDF correct skew usage
        /// </summary>
        public bool PDFCorrectSkew
        {
            get { return m_bPDFCorrectSkew; }
            set { m_bPDFCorrectSkew = value; }
        }

        /// <summary>
        /// Gets or Sets strings that contain value describing each available skew correction modes.
        /// </summary>
        public string[] PDFCorrectSkewModes
        {
            // Defaults to an empty array, not null.
            get { return m_strPDFCorrectSkewModes; }
            set { m_strPDFCorrectSkewModes = value; }
        }

        /// <summary>
        /// Gets or sets the predefined profile
        /// </summary>
        public string PredefinedProfile 
        { 
            get { return m_strPredefinedProfile; } 
            set { m_strPredefinedProfile = value; } 
        }

        /// <summary>
        /// Gets or Sets a value which indicates whether OneTouchOcr API should be used for recognition 
        /// </summary>
        public bool UseOneTouchOcrApi { get => m_bUseOneTouchOcrApi; set => m_bUseOneTouchOcrApi = value; }

        #endregion

        #region Constructors
        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="SerialNo">Developer serial no.</param>
        /// <param name="LicPwd">License File Password</param>
        /// <param name="LicFileName">License File Name</param>
        protected EngineConfig(string SerialNo, string LicPwd, string LicFileName)
        {
            m_strDeveloperSN = SerialNo;
            m_strOpenLicPassword = LicPwd;
            m_strLicFile = LicFileName;
            // This overload always enables the remote process. Use the other overload to turn it
            // off.
            m_bUseRemoteProcess = true;
        }
        
        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="SerialNo">Developer serial no.</param>
        /// <param name="LicPwd">License File Password</param>
        /// <param name="LicFileName">License File Name</param>
        /// <param name="UseRemote">Flag to use a remote engine instance</param>
        protected EngineConfig(string SerialNo, string LicPwd, string LicFileName, bool UseRemote)
        {
            m_strDeveloperSN = SerialNo;
            m_strOpenLicPassword = LicPwd;
            m_strLicFile = LicFileName;
            // Here the remote flag comes entirely from the caller.
            m_bUseRemoteProcess = UseRemote;
        }
        #endregion

        private bool m_bMPMSequentialExport;
        private int m_nUseDefaultsOfVersion;
        private string m_strDistFolder = string.Empty;
        private string m_strDataFolder = string.Empty;
        private string m_strDeveloperSN = string.Empty;
        private string m_strOpenLicPassword = string.Empty;
        private string m_strLicFile = string.Empty;
        private bool m_bUseRemoteProcess = true;
        private bool m_bCreateImageDocumentsInMemory = true;
        private int m_nJpegQualityForExportPDF = 70;
        private string m_strEngineFontNamesFilters = "";
        private bool m_bPDFCorrectSkew = true;
        private string[] m_strPDFCorrectSkewModes = new string[] { };
        private string m_strPredefinedProfile = "";
        private bool m_bUseOneTouchOcrApi = true;

    }
}
