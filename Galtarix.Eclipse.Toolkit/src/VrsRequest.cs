using System;
using Galtarix.Eclipse.Toolkit.Pages;

namespace Galtarix.Eclipse.Toolkit
{
  /// <summary>
  /// Holds all the information for processing an image through VrsCmd.
  /// </summary>
  [Serializable]
  public class VrsRequest
  {
    /// <summary>
    /// Holds image referenced information for the front and back side.
    /// </summary>
    [Serializable]
    public class PageInfo
    {
      /// <summary>
      /// Create a PageInfo of a sheet.
      /// </summary>
      /// <param name="page">The page to extract information from.</param>
      public PageInfo(Page page)
      {
        if (page != null)
        {
          // A non-null page must have MasterImage and OutputImage. A missing ClassifierImage
          // becomes an empty string, not null.
          InputImageFilename = page.MasterImage.Pathname;
          OutputImageFilename = page.OutputImage.Pathname;
          ClassifierImageFilename = page.ClassifierImage == null ? 
              String.Empty : page.ClassifierImage.Pathname;
          HVRSScanResult = page.VrsCmdSettings.HvrsResults;
          EclipseLicenseValidator = page.MasterImage.LicenseValidator;
          AutoProfileState = page.AutoProfileStateOf;
          ClassifierClassName = page.ClassifierClassName;
          ClassifierConfidenceThreshold = 
              page.VrsCmdSettings.AutoProfileConfidenceThreshold.GetValueOrDefault();
          if (page.VrsCmdSettings.SettingsMode == SettingsMode.Correcting)
          {
            // This will result in a timing info with a license level of
            // 64 (inplementation impossible) every 10 seconds.
            // We don't want VRS (or really imprint or charge / bmp cleanup)
            // to possibly give 512 (new license level) to this timing info
            // for every transaction.
            EclipseLicenseLevel = (EclipseLicenseLevel)(
                ToolkitManager.GetLicenseLevel(m_RequestCount++ % 10 == 0)
                >= page.EclipseLicenseLevel ? page.EclipseLicenseLevel
                : (EclipseLicenseLevel)EclipseLicenseLevel.Demo);
          }
          else// If bitonal and recognizing, skipping, or in demo, set to the license level of the original image.
            EclipseLicenseLevel = page.EclipseLicenseLevel;
        }
        else
        {
          // A missing side produces empty info at Demo level, so the request is always
          // serialisable with both FrontInfo and BackInfo present.
          InputImageFilename = null;
          OutputImageFilename = null;
          ClassifierImageFilename = null;
          HVRSScanResult = null;
          EclipseLicenseValidator = null;
          EclipseLicenseLevel = EclipseLicenseLevel.Demo;
          AutoProfileState = Page.AutoProfileState.Default;
          ClassifierClassName = null;
          ClassifierConfidenceThreshold = 0;
        }
      }

      /// <summary>
      /// The filaname of the input image.
      /// </summary>
      public string InputImageFilename;

      /// <summary>
      /// The filename of the output image.
      /// </summary>
      public string OutputImageFilename;

      /// <summary>
      /// The filename of image that the classifier will use.
      /// </summary>
      public string ClassifierImageFilename;

      /// <summary>
      /// The output from HVRS.
      /// </summary>
      public string HVRSScanResult;

      /// <summary>
      /// The license validator.
      /// </summary>
      public string EclipseLicenseValidator;

      /// <summary>
      /// The Eclipse license level.
      /// </summary>
      public EclipseLicenseLevel EclipseLicenseLevel;

      /// <summary>
      /// The profile type.
      /// </summary>
      public Galtarix.Eclipse.Toolkit.Pages.Page.AutoProfileState AutoProfileState;

      /// <summary>
      /// The classifier class name.
      /// </summary>
      public string ClassifierClassName;

      /// <summary>
      /// The classifier confidence threshold.
      /// </summary>
      public int ClassifierConfidenceThreshold;
    }

    /// <summary>
    /// Create a request out of an allocated sheet with a profile path.
    /// </summary>
    /// <param name="sheet">The allocated sheet.</param>
    /// <param name="profilePath">The profile the sheet is using.</param>
    public VrsRequest(Sheet sheet, string profilePath)
    {
      Sheet = sheet;
      _DSO = sheet._DSO;
      SheetSerialNumber = sheet.SerialNumber;
      
      // With only a back side, the back page carries the command string.
      Page outputImageCarrier = sheet.Front ?? sheet.Back;
      int? frontRotation = null;
      if (sheet.Front == null)
      {
        // If Back is the only one being processed, use the back's rotation since
        // back is now in the front spot.
        frontRotation = outputImageCarrier.VrsCmdSettings.RotateFront;
        // The back rotation is put into the front slot only while the command string is built, and
        // is restored afterwards.
        outputImageCarrier.VrsCmdSettings.RotateFront = outputImageCarrier.VrsCmdSettings.RotateBack;
      }
      // Forcing ColorMode to 1 here is not undone. The page's settings keep it after this request
      // is built.
      if (outputImageCarrier.VrsCmdSettings.ColorDetect != 0 && outputImageCarrier.VrsCmdSettings.RawColor == 1)
        outputImageCarrier.VrsCmdSettings.ColorMode = 1;
      // The command string captures the settings at this moment. Later changes to the page do not
      // affect this request.
      VrsCmdString = outputImageCarrier.VrsCmdSettings.ToVrsCmdString();
      if (frontRotation.HasValue)
        outputImageCarrier.VrsCmdSettings.RotateFront = frontRotation;
      ProfilePath = profilePath;
      // PageInfo accepts null, so a single-sided sheet still yields both infos.
      FrontInfo = new PageInfo(sheet.Front);
      BackInfo = new PageInfo(sheet.Back);
    }
    /// <summary>
    /// Create an empty request.
    /// </summary>
    public VrsRequest() {}
    
    /// <summary>
    /// The counter for request numbers.
    /// The thread-unsafe increment during the serialization of the page info
    /// should not cause major problems.
    /// </summary>
    [NonSerialized]
    private static long m_RequestCount;
    /// <summary>
    /// The sheet waiting for the VRS results.
    /// </summary>
    [NonSerialized]
    public Sheet Sheet;
    /// <summary>
    /// The image information for the front side.
    /// </summary>
    public PageInfo FrontInfo;
    /// <summary>
    /// The image information for the back side.
    /// </summary>
    public PageInfo BackInfo;
    /// <summary>
    /// The filename of the profile that is passed on the command line to
    /// VrsCmd.
    /// </summary>
    public string ProfilePath;
    /// <summary>
    /// The complete command line to run VrsCmd
    /// </summary>
    public string VrsCmdString;
    /// <summary>
    /// A unique identifier for the allocated procesing.
    /// </summary>
    public ulong SheetSerialNumber;
    /// <summary>
    /// The Galtarix Capture DSO.
    /// </summary>
    public DSO _DSO;
  }
}
