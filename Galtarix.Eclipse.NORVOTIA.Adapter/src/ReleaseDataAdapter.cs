#region Using clauses
using System;
using System.Runtime.InteropServices;
using System.Collections.Generic;
using Galtarix.Eclipse.NORVOTIA.Adapter;
#endregion

namespace Galtarix.Eclipse.NORVOTIA.Adapter
{
    /// <summary>
    /// COM clients see this class only through IReleaseDataAdapter, because no class interface is
    /// generated. The Guid fixes the CLSID that registered clients use to create it.
    /// </summary>
    [ComVisible(true)]
    [ClassInterface(ClassInterfaceType.None)]
    [Guid("00050002-BEF2-11CF-9EB0-00AA0017B76B")] 
    public class ReleaseDataAdapter : IReleaseDataAdapter
    {
        #region Private Variables
        private LogUtil m_log;
        private IReleaseSetupDataAdapter m_oSetupData =null;
        #endregion
        #region Constructors and Distructors
        /// <summary>
        /// Every instance starts with its own image, PDF and value collections. The setters are
        /// private, so these stay non-null and keep the same instance for the object's lifetime.
        /// </summary>
        public ReleaseDataAdapter()
        {
            //Required for initializing the logging object here
            m_log = new LogUtil();
            //Setting the properties here in the default constructor itself..
            this.ImageFiles = new ImageFilesAdapter();
            
            this.GaltarixPDFFiles = new PDFFilesAdapter();

            this.Values = new ValuesAdapter();

            this.CustomStorageString = new Dictionary<string, string>();
            

        }

        ~ReleaseDataAdapter()
        {
        }
        #endregion
        #region Properties of the IReleaseDataAdapter Interface
        /// <summary>
        /// Returns the prog id of the therelease plugin object reside in the memory
        /// </summary>
        public string ProgID { get; set; }

        /// <summary>
        /// to know is the document released or not ?
        /// </summary>
        public bool Released
        {
            get
            {
                return false;
            }
        }

        /// <summary>
        /// Sets the release-setup data for this object to access further
        /// </summary>
        public IReleaseSetupDataAdapter SetupData
        {
            get
            {
                return m_oSetupData;
            }
            set
            {
                m_oSetupData = value;
            }
        }

        /// <summary>
        /// Current Document Id
        /// </summary>
        public int CurrentDocumentIndex { get; set; }

        /// <summary>
        /// Unuiqe Document Id of this object
        /// </summary>
        public int UniqueDocumentID { get; set; }

        /// <summary>
        /// Batch Name of the document to be released
        /// </summary>
        public string BatchName { get; set; }
        /// <summary>
        /// Batch Description
        /// </summary>
        public string BatchDescription
        {
            get
            {
                return string.Empty;
            }
        }

        /// <summary>
        /// Image files 
        /// </summary>
        public IImageFilesAdapter ImageFiles { get;  private set; }
        /// <summary>
        /// PDF files 
        /// </summary>
        public IPDFFilesAdapter GaltarixPDFFiles { get; private set; }
        /// <summary>
        /// image field values here...
        /// </summary>
        public IValuesAdapter Values { get; private set; }
        /// <summary>
        /// Custom storage String
        /// </summary>
        public Dictionary<string, string> CustomStorageString { get; set; }
        #endregion
        #region Methods of the IReleaseDataAdapter Interface
        /// <summary>
        /// Returns the custom storage string for a document from the dictionary
        /// </summary>
        /// <param name="Name">Name for the object to store</param>
        /// <returns></returns>
        public string get_DocumentCustomStorageString(string Name)
        {
            // A name that is not stored gives an empty string, so callers cannot tell a missing
            // name from a stored empty value. Names are matched case-sensitively, and a null name
            // throws ArgumentNullException.
            if (CustomStorageString.ContainsKey(Name))
            {
                return CustomStorageString[Name];
            }
            return string.Empty;
        }

        /// <summary>
        /// Sets the custom storage string into the dictionary
        /// </summary>
        /// <param name="Name">Name of the string objectto store</param>
        /// <param name="pVal">Value to store</param>
        public void set_DocumentCustomStorageString(string Name, string pVal)
        {
            // Storing an existing name replaces its value, so a repeated set never throws a
            // duplicate-key error and the last value wins.
            if(CustomStorageString.ContainsKey(Name))
            {
                CustomStorageString[Name] = pVal;
            }
            else
            {
                CustomStorageString.Add(Name, pVal);
            }
        }
        #endregion
    }
}
