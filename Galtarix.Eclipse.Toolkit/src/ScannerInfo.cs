namespace Galtarix.Eclipse.Toolkit
{
    using System;
    using System.Text;
    using System.Runtime.InteropServices;


    /// <summary>Describes a scanner device known to the system.
    /// You can obtain a list of ScannerInfo objects from the 
    /// ScannerSource.FindScanners method.</summary>
    public class ScannerInfo : ISerialize
    {
        // static members

        /// <summary>
        /// sequence of characters terminated by a null character as 
        /// defined in dlls supplied with scanner drivers.
        /// </summary> 
        [DllImport( "KERNEL32.DLL" )]
        private static extern int GetPrivateProfileString(
            string lpAppName,
            string lpKeyName,
            string lpDefault,
            StringBuilder lpReturnString,
            int    nSize,
            string lpFilename);
 
        // private members
        /// <summary>
        /// Identifies a scanner device.
        /// Used as a friendly name for this information and for online
        /// help.
        /// </summary>
        protected string m_ScannerName = String.Empty;


        /// <summary>
        /// An enumerated property that describes the type of driver that
        /// control the scanner.
        /// </summary>
        protected ScannerDriverType m_DriverType = ScannerDriverType.unknown;


        /// <summary>
        /// Name of the driver interface.
        /// </summary>
        protected string m_ScannerDriverName = String.Empty;


        /// <summary>
        /// Name from Window device manager
        /// </summary>
        protected string m_ScannerNameByWindowDeviceManager = String.Empty;

        /// <summary>
        /// An enumerator with type of properties that Galtarix drivers
        /// can support.
        /// </summary>
        public enum ScannerDriverType
        {
            unknown = -1,
            ISIS    = 1,
            TWAIN   = 2,
            HVRS    = 3,
            FileScan = 4
        }


        /// <summary>
        /// TRUE if the scanner has 
        /// passed certification testing from Galtarix.
        /// </summary>
        protected bool m_Certified;


        /// <summary>
        /// TRUE if the scanner is not on the certification
        /// list, but has been tested.
        /// </summary>
        protected bool m_CertifiedStar;


        /// <summary>
        /// TRUE if the scanner driver is on the Galtarix
        /// TWAIN certification list
        /// </summary>
        protected bool m_Compatible;


        /// <summary>
        /// TRUE if the scanner driver is already installed on the machine
        /// </summary>
        protected bool m_DriverInstalled;
        



        // ctors/dtors
        /// <summary>Constructor</summary>
        public ScannerInfo()
        {
        }



        /// <summary>
        /// Creates an object of the ScannerInfo structure.
        /// </summary>
        /// <param name="aScannerName">the identifying text for the scanner</param>
        /// <param name="aDriverName">the text that identifies the scanner driver</param>
        /// <param name="aDriverType">an enumerated value for the type of driver</param>
        /// <param name="aScannerNameFromWindowsDeviceManager">the Name of the Scanner by Windows device manager.</param>
        /// <param name="isCertified">a flag indicating certified status</param>
        /// <param name="isCompatible">a flag indicating star status</param>
        /// <param name="isVRSCertified">a flag indicating VRS certified status</param>
        /// <param name="driverInstalled">a flag indicating that driver is already installed on the machine</param>
        public ScannerInfo(string aScannerName,
            string aDriverName,
            ScannerDriverType aDriverType,
            string aScannerNameFromWindowsDeviceManager,
            bool isCertified,
            bool isCompatible,
            bool isVRSCertified,
            bool driverInstalled)
        {
            m_ScannerName = aScannerName;
            m_ScannerDriverName = aDriverName;
            m_ScannerNameByWindowDeviceManager = aScannerNameFromWindowsDeviceManager;
            m_DriverType = aDriverType;
            // A compatible scanner also counts as certified; the compatible flag itself is stored
            // as CertifiedStar, and the VRS flag as Compatible.
            m_Certified = isCertified | isCompatible;
            m_CertifiedStar = isCompatible;
            m_Compatible = isVRSCertified;
            m_DriverInstalled = driverInstalled;
        }

        /// <summary>Standard Clone method.</summary>
        /// <returns>A copy of this object.</returns>
        public ScannerInfo Clone()
        {
            // This is a shallow copy; since every field is a string, enum or bool, the copy is
            // independent of the original.
            return (ScannerInfo)MemberwiseClone();
        }
        
        /// <summary>Name of the scanner device this information describes.</summary>
        public string ScannerName
        {
            get { return m_ScannerName; }
            set { m_ScannerName = value; }
        }


        /// <summary>
        /// An enumerated value that describes the type of scanner driver
        /// </summary>
        public ScannerDriverType DriverType
        {
            get { return m_DriverType; }
            set { m_DriverType = value; }
        }


        /// <summary>
        /// The name of the scanner driver. Typically used by instructors.
        /// </summary>
        public string ScannerDriverName
        {
            get { return m_ScannerDriverName; }
            set { m_ScannerDriverName = value; }
        }


        /// <summary>
        /// The Name if the Scanner as listed by Windows device manager.
        /// </summary>
        public string ScannerNameByWindowDeviceManager
        {
            get { return m_ScannerNameByWindowDeviceManager; }
            set { m_ScannerNameByWindowDeviceManager = value; }
        }


        /// <summary>
        /// Returns the Certification TRUE/FASLE status when character string was received from the 
        /// scanner/driver's INI file.
        /// </summary>
        public bool Certified
        {
            get { return m_Certified; }
            set { m_Certified = value; }
        }

        /// <summary>
        /// Returns the certification status when character string was received from the 
        /// scanner/driver's INI file.
        /// </summary>
        public bool CertifiedStar
        {
            get { return m_CertifiedStar; }
            set { m_CertifiedStar = value; }
        }

        /// <summary>
        /// Returns the Certification TRUE/FASLE status when character string was received from the 
        /// scanner/driver's INI file.
        /// </summary>
        public bool Compatible
        {
            get { return m_Compatible; }
            set { m_Compatible = value; }
        }
        
        /// <summary>
        /// Returns the driver certification status when character string was received from the 
        /// scanner/driver's INI file.
        /// </summary>
        public bool DriverInstalled
        {
            get { return m_DriverInstalled; }
            set { m_DriverInstalled = value; }
        }

        /// <summary>Converts the structure to a string usable as the
        /// view of the scanner.</summary>
        /// <returns>A copy of this object.</returns>
        public override string ToString()  
        {          
            string this_status = string.Empty;         
            if (m_Certified || m_CertifiedStar)
            {
                this_status = Resources.Certified;
            }

            // FolderScan entries show only the driver name; a null ScannerName throws here.
            if (this.ScannerName.StartsWith("FolderScan"))
            {
                return this.ScannerDriverName;
            }
            else
            {
                return string.Format(Resources.ScannerInfoToString, this.ScannerName, this_status, this.DriverType, this.ScannerDriverName, this.DriverInstalled ? string.Empty : Resources.DriverNotInstalledPhrase);
            }
        } // end function ToString.



        /// <summary>Implementation of ISerialize interface</summary>
        public int ClassVersion
        {
            // Reading ClassVersion always throws.
            get { throw new Exception(Resources.ScannerInfo_MethodNotImplementedException); }
        }


        /// <summary>Implementation of ISerialize interface</summary>
        /// <param name="serializer">serializer</param>
        public void Serialize(Serializer serializer)
        {
            serializer.Write("ScannerName", this.m_ScannerName);
            serializer.Write("ScannerDriverName", this.m_ScannerDriverName);
            serializer.Write("ScannerNameByWindowsDeviceManager", this.m_ScannerNameByWindowDeviceManager);
            serializer.Write("DriverType", this.m_DriverType);
            // The key "Cerified" must match Deserialize exactly, so changing it breaks data that
            // has already been stored.
            serializer.Write("Cerified", this.m_Certified);
            serializer.Write("CertifiedStar", this.m_CertifiedStar);
            serializer.Write("Compatible", this.m_Compatible);
            serializer.Write("DriverInstalled", this.m_DriverInstalled);
        }


        /// <summary>Implementation of ISerialize interface</summary>
        /// <param name="deserializer">Deserializer</param>
        /// <param name="classVersion">class version</param>
        public void Deserialize(Deserializer deserializer, int classVersion)
        {
            this.m_ScannerName = deserializer.Read<string>("ScannerName");
            this.m_ScannerDriverName = deserializer.Read<string>("ScannerDriverName");
            this.m_ScannerNameByWindowDeviceManager = deserializer.Read<string>("ScannerNameByWindowsDeviceManager");
            this.m_DriverType = deserializer.Read<ScannerDriverType>("DriverType");
            // This reads the same "Cerified" key that Serialize writes.
            this.m_Certified = deserializer.Read<bool>("Cerified");
            this.m_CertifiedStar = deserializer.Read<bool>("CertifiedStar");
            this.m_Compatible = deserializer.Read<bool>("Compatible");
            this.m_DriverInstalled = deserializer.Read<bool>("DriverInstalled");
        }
    }
}
