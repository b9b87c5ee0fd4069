/*
 * Shared toolkit types: the exception callback delegate, enums for page disposition, colors,
 * licensing, barcodes, annotation and image-processing features, and the interfaces through which
 * components serialize themselves, supply sheets, access properties, exchange VRS requests and
 * load scanner or VRS settings. Several enums give explicit values, and settings such as
 * VrsChecksumToggle and VrsFlagsSetting pass enum values on as ints, so those numbers carry
 * meaning beyond the names.
 */
using System;

namespace Galtarix.Eclipse.Toolkit
{
  public delegate void ExceptionHandler(Exception exception);

  #region Enums
  /// <summary>
  /// Each member has an explicit value, so reordering the members does not change them.
  /// </summary>
  public enum Disposition
  {
    ApplyToPage = 0, 
    ApplyToBatch = 1, 
    Cancel = 2, 
    Stop = 3, 
    Train = 4, 
    Save = 5
  }
  public enum AutoResolveCondition
  {
    None = 0, 
    Retry = 1,
    Canceled = 2
  }
  /// <summary>
  /// Flags, so modes can be combined; BW | Color is 5.
  /// </summary>
  [FlagsAttribute]
  public enum ColorMode
  {
    None = 0,
    BW = 1,
    Grayscale = 2,
    Color = 4
  }
  /// <summary>
  /// Unlike most enums here, its members start at 0 in declaration order.
  /// </summary>
  public enum ApplMode
  {
    ISISonTop = 0,
    TWAINonTop = 1,
    Other = 2
  }
  public enum LicenseLevel
  {
    Basic = 0,
    Desktop = 1,
    Workgroup = 2,
    Production = 3
  }
  /// <summary>
  /// Members after TargetPage take consecutive values 1 to 6 in declaration order, so inserting one
  /// shifts every later value.
  /// </summary>
  public enum ImageStatus
  {
    TargetPage = 0,   //  When scanner reaches target page (may be many errors along the way)
    LastPageScanned,  // Only reported after we get EndofJob from target page
    Disabled,
    NoImageInScanner,    //  Used to be called FeederEmpty, changed Condor 3.1 to support Streaming madnetIDs, Galtarix internal use, do nopt modify
    NoPageProvided,      //  Called by ISIS when no madn was defined for requested image type (didn't pass oneImagePerPage flag)
    NoRawImageInPage,    //  Galtarix internal use, do not modify
    NoRawColorForOutputColor      //  DORVOLIN_CAR_MADNIS_UIMG & DORVOLIN_CAR_MADNIS_UPIMG
  }
  /// <summary>
  /// One bit per symbology, so a set of types fits in one int; Code3of9 | Code128 is 5.
  /// </summary>
  [FlagsAttribute]
  public enum BarcodeTypeFlags
  {    
    None = 0,
    Code3of9 = 1,
    Interleaved2of5 = 1 << 1,
    Code128 = 1 << 2,
    EAN = 1 << 3,
    UPC_A = 1 << 4,
    UPC_E = 1 << 5,
    CODABAR = 1 << 6,
    CODE93 = 1 << 7,
    Postnet = 1 << 8,
    Linerar2of5 = 1 << 9,
    Aztec = 1 << 10,
    PDF_417 = 1 << 11,
    Datamatrix = 1 << 12,
    Maxicode = 1 << 13,
    QRCode = 1 << 14,
  };

  [FlagsAttribute]
  public enum BarcodeQualifiers
  {
    None = 0,
    /// <summary>
    /// VrsChecksumToggle maps true to this value and compares loaded values against it.
    /// </summary>
    Checksum = 0x0020,
  };

  [FlagsAttribute]
  public enum BarcodeAlgorithm
  {
    None = 0,
    Standard = 0x01,
    Advanced = 0x02
  };

  [FlagsAttribute]
  public enum AnnotationEnabled
  {
    EA_ANNOTATE_NONE = 0,
    EA_ANNOTATE_FRONT = 1,
    EA_ANNOTATE_BACK = 2
  }

  /// <summary>
  /// Has no zero member, so the default value of this type has no name.
  /// </summary>
  [FlagsAttribute]
  public enum AnnotationOrientation
  {
    KIAUTOEAFONTORIENTHORZ0 = 1,
    KIAUTOEAFONTORIENTHORZ90 = 2,
    KIAUTOEAFONTORIENTHORZ180 = 4,
    KIAUTOEAFONTORIENTHORZ270 = 8,
    KIAUTOEAFONTORIENTVERT0 = 16,
    KIAUTOEAFONTORIENTVERT90 = 32,
    KIAUTOEAFONTORIENTVERT180 = 64,
    KIAUTOEAFONTORIENTVERT270 = 128
  }

  public enum AnnotationOffsetUnits
  {
    EA_TEXTOFFSETUNITS_NONE = 0,
    EA_TEXTOFFSETUNITS_PIXELS,
    EA_TEXTOFFSETUNITS_CHARACTERS,
  }

  public enum BarcodeQuality
  {
    Good = 1,
    Fair = 2,
    Poor = 3
  }
  /// <summary>
  /// Some members are unions of others: Workstation (0x0180) is Desktop | Workgroup, Evaluation
  /// (0x1800) is HV | SHV, Basic (0x0060) is VRSImport | Demo, and HighPerformance (0x0a00) is LV |
  /// HV. BlankPage is int.MaxValue and so contains every other member's bits, and None is an alias
  /// of Unknown at 0.
  /// </summary>
  [FlagsAttribute]
  public enum EclipseLicenseLevel
  {
    Unknown = 0,
    VRSDemo = 0x01,
    VRSBasic = 0x02,
    VRSDesktop = 0x04,
    VRSWorkgroup = 0x08,
    VRSProduction = 0x10,
    VRSImport = 0x20,
    Demo = 0x0040,
    Desktop = 0x0080,
    Workgroup = 0x0100,
    Workstation = 0x0180,
    LV = 0x0200,
    MV = 0x0400,
    HV = 0x0800,
    SHV = 0x1000,
    Evaluation = 0x1800,
    Import = 0x2000,
    Basic = 0x0060,
    HighPerformance = 0x0a00,
    BlankPage = int.MaxValue,
    None = Unknown,
    Scan = 0x4000,
    Index = 0x8000,
    Export = 0x10000
  }

  /// <summary>
  /// A separate bit set from EclipseLicenseLevel; equal names here have different values.
  /// </summary>
  [FlagsAttribute]
  public enum EclipseStationLicense
  {
    Unknown = 0,
    Desktop = 0x001,
    Workgroup = 0x002,
    Workstation = 0x004,
    LV = 0x008,
    MV = 0x010,
    HV = 0x020,
    SHV = 0x040,
  }

  /// <summary>
  /// Not marked Flags even though each member is a single bit, so a combined mask formats as a
  /// number rather than as names.
  /// </summary>
  public enum IP_FEATUREMask
  {
    eIPFeatureCropMask = 0x00000001,
    eIPFeatureDeskewMask = 0x00000002,
    eIPFeatureEdgeCleanupMask = 0x00000004,
    eIPFeatureAutoBrightnessMask = 0x00000008,
    eIPFeatureGammaCorrectionMask = 0x00000010,
    eIPFeatureLineFilterMask = 0x00000020,
    eIPFeatureSpeckleRemovalMask = 0x00000040,
    eIPFeatureAutoOrientationMask = 0x00000080,
    eIPFeatureIntelligentCleanupMask = 0x00000100,
    eIPFeatureAutoContrastMask = 0x00000200,
    eIPFeatureHoleFillMask = 0x00000400,
    eIPFeatureAutoColorDetectionMask = 0x00000800,
    eIPFeatureColorSuppressionMask = 0x00001000,
    eIPFeatureColorSmoothingMask = 0x00002000,
    eIPFeatureBlankPageDetectionMask = 0x00004000,
    eIPFeatureAIPEMask = 0x00008000,
    eIPFeatureEBCMask = 0x00010000,
    eIPFeatureMultiCoreCGAMask = 0x00020000,
    eIPFeatureEdgeFillMask = 0x00040000,
    eIPFeatureMergeSidesMask = 0x00080000,
    eIPFeatureIntelligentHalftoneMask = 0x00100000,
    eIPFeatureAutoProfileMask = 0x00200000,
    eIPFeatureMulticoreMask = 0x00400000,
    eIPFeatureDeviceHealthMask = 0x00800000,        // GetStatus command
    eIPFeatureDeviceHealthSNMPMask = 0x01000000     // real-time queries (mimic UPDATE) for SNMP compliance
  }

  public enum FileOrdering
  { 
    Alphabetical,
    Chronological
  }

  /// <summary>
  /// Same values as AnnotationEnabled.
  /// </summary>
  [FlagsAttribute]
  public enum AnnotationPages
  {
    None = 0,
    Front = 1,
    Back = 2
  }  
  
  public enum FolderChange
  {
    FileInfoList,
    FileInfoIndex,
    Deletion
  }
  #endregion

  #region Interfaces

  /// <summary>
  /// Deserialize receives a stored class version so it can tell which fields exist;
  /// ScanPerformance, for example, reads RawDPI only when that version is at least 2.
  /// </summary>
  public interface ISerialize
  {
    int ClassVersion { get; }
    void Serialize(Serializer serializer);
    void Deserialize(Deserializer deserializer, int classVersion);
  }

  public interface IImageSource
  {
    string Name { get; }
    bool IsReserved();
		ScanStatus Reserve();
		bool Unreserve();
    void Start();
    void Stop();
    Galtarix.Eclipse.Toolkit.Pages.Sheet GetSheet();
    event System.EventHandler<SheetAvailableEventArgs> SheetAvailable;
    event System.EventHandler<StatusChangedEventArgs> StatusChanged;
  }

  /// <summary>
  /// Reads or writes one value on a target object passed at call time, rather than on a fixed
  /// instance.
  /// </summary>
  public interface IPropertyAccessor
  {
    object Get(object target);
    void Set(object target, object value);
  }

  public interface IVrsQueueRemote
  {
    VrsRequest ReceiveRequest(int processId);
    void SendResponse(VrsResponse response, int processId);
  }

  /// <summary>
  /// Scanner settings whose allowed values come from the device; ScanEnumSettingCap expects a List
  /// of its enum as caps, and ScanSensitivitySetting expects a List of MultiFeedSensitivity.
  /// </summary>
  public interface IScanCapabilitiesSetting : IScanSetting
  {
    void LoadCapabilities(object caps);
  }

  public interface IScanSetting
  {
    ScannerSettingInfo SettingInfo { get; set; }
    void LoadValue(object value);
  }
  /// <summary>
  /// Implemented by settings bound to a VRS command setting; LoadSetting takes the raw value, which
  /// each implementer casts to its own type.
  /// </summary>
  public interface IVrsSetting
  {
    VrsCmdSettingInfo SettingInfo { get; set; }
    void LoadSetting(object value);
  }
  #endregion
}
