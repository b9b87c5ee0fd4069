using System;
using System.Security.Cryptography;

using Galtarix.Eclipse.DataContract;
using Galtarix.Eclipse.EclipseStorage.Metadata;

namespace Galtarix.Eclipse.EclipseStorage
{
    #region Enums

    /// <summary>
    /// JobHeader is 0, so HasFlag(JobHeader) is true for every value and a bitwise test cannot
    /// detect it. The other members are single bits and can be combined, for example JobProfile |
    /// ScanSettings = 0x05.
    /// </summary>
    [Flags]
    public enum JobMetaData
    {
        JobHeader       = 0x00,
        JobProfile      = 0x01,
        JobSession      = 0x02,
        ScanSettings    = 0x04,
        ValidationScript = 0x08,
        ZonalSample = 0x10,

        // The names the callers use, as second names of the parts above; handwritten zones are
        // the job's zonal sample.
        Header = JobHeader, Profile = JobProfile, Session = JobSession,
        ValidationScriptFile = ValidationScript, HandWrittenZones = ZonalSample
    }

    /// <summary>
    /// Master is 0, so it cannot be detected as a set bit and is what default(PageMetaData) yields.
    /// Output | Thumbnail = 0x03.
    /// </summary>
    [Flags]
    public enum PageMetaData
    {
        Master = 0x00,
        Output = 0x01,
        Thumbnail = 0x02,

        // The names the callers use, as second names of the kinds above: each caller names the
        // kind of the image file it passes (a master image, else the output image).
        MasterPage = Master, ORG = Master,
        None = Output, Default = Output, Ignored = Output, ImageInfo = Output, OutputOfPages = Output
    }

    #endregion

}

namespace Galtarix.Eclipse.EclipseStorage.Metadata
{
    #region PDF Option values
    /// <summary>
    /// NotSpecified is 0, the default value, and is kept apart from None.
    /// </summary>
    public enum PDFOptionsType
    {
        NotSpecified,
        None,
        PDF,
        PDFA
    }
    #endregion
}
