namespace Galtarix.Eclipse.Base
{
    /// <summary>
    /// Every member is a getter, so plug-ins can read licence and product details but never change
    /// them.
    /// </summary>
    public interface IApplication
        // Information about working application (license and product information)
    {
        // Product part number and serial (in Eclipse validated format)
        // for example: A12-2222222 and SWEC123-1212
        string PartNumber { get; }
        /// <summary>
        /// Part and serial numbers are strings in a validated format with letters and dashes, such
        /// as "A12-2222222", so they must not be parsed as numbers.
        /// </summary>
        string SerialNumber { get; }

        // Product code as follows inside license file :
        // RPAX, CPEAX, RPX etc...
        string ProductCode { get; }

        // License code inside the license file
        // Will be "E" or "F" indicating Eval or Full license (respectively)
        // for a valid license
        string LicenseCode { get; }

        // License level (RPAX2, CPEAX2__1 etc...)
        // Reserved - used for future expansion, always returns empty string so far
        string LicenseLevel { get; }

        // Returns license level for a valid license preceded by the license code
        // otherwise returns one of the following:
        //      "Unlicensed" - license does not exist
        //      "Evaluation Expired" - eval license has expired
        //      "License File Error" - an error occurred reading the license file
        string LicenseState { get; }

        // Currently not used and will be empty.
        // Vendors can use this field to return empty string or
        // list of vendor's scanner software used for scanning.
        string Scanner { get; }

        // Returns the full product version
        // for example: 7.4.0.676
        string ProductVersion { get; }

        // Returns the VRS Engine version
        // for example: 5.3.41.26654
        string VrsVersion { get; }
    }
}
