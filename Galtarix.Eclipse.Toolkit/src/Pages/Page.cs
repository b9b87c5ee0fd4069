/*
 * Holds everything known about one page as plain settable fields: its side and sheet, up to four
 * images, the current and original VRS settings, the results, licence and status, the
 * classification outcome and where the input came from. Callers fill and read these through the
 * properties, and the class adds only a few operations over them. Images gathers the non-null
 * image slots, and DeleteData and ReleaseData act through it. Clone makes a copy detached from any
 * sheet, and the ISerialize members save and restore most fields by key.
 */
using System;
using System.Collections.Generic;

namespace Galtarix.Eclipse.Toolkit.Pages
{
  /// <summary>
  /// One side of a sheet: its images (master, output, classifier, thumbnail), the VRS settings it
  /// is processed with and the results, its licence level and status, and where it came from.
  /// </summary>
  public class Page : ISerialize
  {
    /// <summary>
    /// FrontSide and FormFeedAfter share Front's value and BackSide shares Back's, so each alias
    /// compares equal to its target and cannot appear as a separate case in the same switch.
    /// </summary>
    public enum Type
    {
      Unknown,
      Front,
      Back,
      FrontSide = Front,
      // The key a one-page sheet's barcodes are read under on a rescan: that page is its front.
      FormFeedAfter = Front,
      BackSide = Back,
    }

    public enum ImageType
    {
      Master,
      Output,
      Classifier,
      Thumbnail,
    }

    public enum AutoProfileState
    {
      Default,
      Binarize,
      Classify,
    }

    /// <summary>
    /// The states in which VrsServer processes a page: under the parent profile, or the child
    /// profile that classification chose. Both are Default here.
    /// </summary>
    public enum enumAutoState
    {
      AutoProfileState_Parent = AutoProfileState.Default,
      AutoProfileState_Child = AutoProfileState.Default,
    }

    /// <summary>The Status of a page that was read without error.</summary>
    public static class StatusType
    {
      /// <summary>
      /// A const, so its value is compiled into the code that compares Status with it.
      /// </summary>
      public const int Valid = (int)KPMErrorCodes.ErrorCode.KPME_SM_SUCCESS;
    }

    private Type m_Type;
    private int m_SheetNumber;
    /// <summary>
    /// The owning sheet. Clone clears it and Serialize does not write it, so a copied or restored
    /// page has no sheet until one is assigned.
    /// </summary>
    private Sheet m_OfSheet;
    private Image m_MasterImage;
    private Image m_OutputImage;
    private Image m_ClassifierImage;
    private Image m_ThumbnailImage;
    private VrsCmdSettings m_VrsCmdSettings;
    private VrsCmdSettings m_OriginalVrsCmdSettings;
    private VrsResults m_VrsResults;
    private EclipseLicenseLevel m_EclipseLicenseLevel;
    private AutoProfileState m_AutoProfileState;
    private int m_Status;
    private string m_StatusMessage;
    private bool m_IsBlank;
    private bool m_IsPassThrough;
    private string m_InputFilePath;
    private int m_InputFilePageNumber;
    private int m_InputFilePageCount;
    /// <summary>
    /// InputFolderLastPage, InputFolderScan and Tag are not serialized, so Deserialize leaves them
    /// as they were, which is false and null on a newly constructed page.
    /// </summary>
    private bool m_InputFolderLastPage;
    private FolderScan m_InputFolderScan;
    private string m_ClassifierClassName;
    private int m_ClassifierScore;
    private string m_HVRSScanResult;
    private object m_Tag;

    public Page()
    {
    }

    /// <summary>A page holding image as its image of the given type.</summary>
    public Page(Image image, ImageType imageType)
    {
      // Only the slot named by imageType is set and the other slots stay null. An imageType
      // outside the four members matches no case and leaves every slot null.
      switch (imageType)
      {
        case ImageType.Master:
          m_MasterImage = image;
          break;
        case ImageType.Output:
          m_OutputImage = image;
          break;
        case ImageType.Classifier:
          m_ClassifierImage = image;
          break;
        case ImageType.Thumbnail:
          m_ThumbnailImage = image;
          break;
      }
    }

    public Type TypeOf { get { return m_Type; } set { m_Type = value; } }
    public int SheetNumber { get { return m_SheetNumber; } set { m_SheetNumber = value; } }
    public Sheet OfSheet { get { return m_OfSheet; } set { m_OfSheet = value; } }
    public Image MasterImage { get { return m_MasterImage; } set { m_MasterImage = value; } }
    public Image OutputImage { get { return m_OutputImage; } set { m_OutputImage = value; } }
    public Image ClassifierImage { get { return m_ClassifierImage; } set { m_ClassifierImage = value; } }
    public Image ThumbnailImage { get { return m_ThumbnailImage; } set { m_ThumbnailImage = value; } }
    public VrsCmdSettings VrsCmdSettings { get { return m_VrsCmdSettings; } set { m_VrsCmdSettings = value; } }
    public VrsCmdSettings OriginalVrsCmdSettings { get { return m_OriginalVrsCmdSettings; } set { m_OriginalVrsCmdSettings = value; } }
    public VrsResults VrsResults { get { return m_VrsResults; } set { m_VrsResults = value; } }
    public EclipseLicenseLevel EclipseLicenseLevel { get { return m_EclipseLicenseLevel; } set { m_EclipseLicenseLevel = value; } }
    public AutoProfileState AutoProfileStateOf { get { return m_AutoProfileState; } set { m_AutoProfileState = value; } }
    public int Status { get { return m_Status; } set { m_Status = value; } }
    public string StatusMessage { get { return m_StatusMessage; } set { m_StatusMessage = value; } }
    public bool IsBlank { get { return m_IsBlank; } set { m_IsBlank = value; } }
    public bool IsPassThrough { get { return m_IsPassThrough; } set { m_IsPassThrough = value; } }
    public string InputFilePath { get { return m_InputFilePath; } set { m_InputFilePath = value; } }
    public int InputFilePageNumber { get { return m_InputFilePageNumber; } set { m_InputFilePageNumber = value; } }
    public int InputFilePageCount { get { return m_InputFilePageCount; } set { m_InputFilePageCount = value; } }
    public bool InputFolderLastPage { get { return m_InputFolderLastPage; } set { m_InputFolderLastPage = value; } }
    public FolderScan InputFolderScan { get { return m_InputFolderScan; } set { m_InputFolderScan = value; } }
    public string ClassifierClassName { get { return m_ClassifierClassName; } set { m_ClassifierClassName = value; } }
    public int ClassifierScore { get { return m_ClassifierScore; } set { m_ClassifierScore = value; } }
    public string HVRSScanResult { get { return m_HVRSScanResult; } set { m_HVRSScanResult = value; } }
    public object Tag { get { return m_Tag; } set { m_Tag = value; } }

    /// <summary>The images the page has.</summary>
    public Image[] Images
    {
      // Builds a new array on each call, in the fixed order master, output, classifier, thumbnail,
      // skipping null slots. A page holding only output and thumbnail images returns those two,
      // output first. A page with no images returns an empty array, never null.
      get
      {
        List<Image> images = new List<Image>();
        foreach (Image image in new Image[] { m_MasterImage, m_OutputImage, m_ClassifierImage, m_ThumbnailImage })
        {
          if (image != null)
            images.Add(image);
        }
        return images.ToArray();
      }
    }

    /// <summary>A copy with copies of the images, settings and results, on no sheet.</summary>
    public Page Clone()
    {
      // MemberwiseClone copies every field, sharing every reference with the original. The lines
      // below replace the sheet link and the image, settings and results references, while
      // InputFolderScan and Tag stay shared.
      Page page = (Page)MemberwiseClone();
      page.m_OfSheet = null;
      // Each slot is cloned only when it is set, so a null slot stays null instead of calling
      // Clone on null.
      page.m_MasterImage = m_MasterImage == null ? null : m_MasterImage.Clone();
      page.m_OutputImage = m_OutputImage == null ? null : m_OutputImage.Clone();
      page.m_ClassifierImage = m_ClassifierImage == null ? null : m_ClassifierImage.Clone();
      page.m_ThumbnailImage = m_ThumbnailImage == null ? null : m_ThumbnailImage.Clone();
      page.m_VrsCmdSettings = m_VrsCmdSettings == null ? null : m_VrsCmdSettings.Clone();
      page.m_OriginalVrsCmdSettings = m_OriginalVrsCmdSettings == null ? null : m_OriginalVrsCmdSettings.Clone();
      page.m_VrsResults = m_VrsResults == null ? null : m_VrsResults.Clone();
      return page;
    }

    /// <summary>Frees the images held in memory.</summary>
    public void DeleteData()
    {
      // Goes through Images, so empty slots are skipped, and the page's fields still refer to the
      // same Image objects afterwards.
      foreach (Image image in Images)
        image.DeleteData();
    }

    /// <summary>Lets go of the images in memory without freeing them.</summary>
    public void ReleaseData()
    {
      // As in DeleteData, only non-null images are visited and the page keeps its references to
      // them.
      foreach (Image image in Images)
        image.ReleaseData();
    }

    #region ISerialize

    /// <summary>
    /// Handed back to Deserialize as classVersion, which reads the same keys whatever its value.
    /// </summary>
    public int ClassVersion
    {
      get { return 1; }
    }

    public void Serialize(Serializer serializer)
    {
      // Writes 21 keyed values in the order Deserialize reads them back.
      serializer.Write("Type", m_Type);
      serializer.Write("SheetNumber", m_SheetNumber);
      // Images, settings and results are passed to Write as whole objects, even when a slot is
      // null.
      serializer.Write("MasterImage", m_MasterImage);
      serializer.Write("OutputImage", m_OutputImage);
      serializer.Write("ClassifierImage", m_ClassifierImage);
      serializer.Write("ThumbnailImage", m_ThumbnailImage);
      serializer.Write("VrsCmdSettings", m_VrsCmdSettings);
      serializer.Write("OriginalVrsCmdSettings", m_OriginalVrsCmdSettings);
      serializer.Write("VrsResults", m_VrsResults);
      serializer.Write("EclipseLicenseLevel", m_EclipseLicenseLevel);
      serializer.Write("AutoProfileState", m_AutoProfileState);
      serializer.Write("Status", m_Status);
      serializer.Write("StatusMessage", m_StatusMessage);
      serializer.Write("IsBlank", m_IsBlank);
      serializer.Write("IsPassThrough", m_IsPassThrough);
      serializer.Write("InputFilePath", m_InputFilePath);
      serializer.Write("InputFilePageNumber", m_InputFilePageNumber);
      serializer.Write("InputFilePageCount", m_InputFilePageCount);
      serializer.Write("ClassifierClassName", m_ClassifierClassName);
      serializer.Write("ClassifierScore", m_ClassifierScore);
      serializer.Write("HVRSScanResult", m_HVRSScanResult);
    }

    public void Deserialize(Deserializer deserializer, int classVersion)
    {
      // Each key here must match one written by Serialize, so a key added or renamed on one side
      // needs the same change on the other.
      m_Type = deserializer.Read<Type>("Type");
      m_SheetNumber = deserializer.Read<int>("SheetNumber");
      m_MasterImage = deserializer.Read<Image>("MasterImage");
      m_OutputImage = deserializer.Read<Image>("OutputImage");
      m_ClassifierImage = deserializer.Read<Image>("ClassifierImage");
      m_ThumbnailImage = deserializer.Read<Image>("ThumbnailImage");
      m_VrsCmdSettings = deserializer.Read<VrsCmdSettings>("VrsCmdSettings");
      m_OriginalVrsCmdSettings = deserializer.Read<VrsCmdSettings>("OriginalVrsCmdSettings");
      m_VrsResults = deserializer.Read<VrsResults>("VrsResults");
      m_EclipseLicenseLevel = deserializer.Read<EclipseLicenseLevel>("EclipseLicenseLevel");
      m_AutoProfileState = deserializer.Read<AutoProfileState>("AutoProfileState");
      m_Status = deserializer.Read<int>("Status");
      m_StatusMessage = deserializer.Read<string>("StatusMessage");
      m_IsBlank = deserializer.Read<bool>("IsBlank");
      m_IsPassThrough = deserializer.Read<bool>("IsPassThrough");
      m_InputFilePath = deserializer.Read<string>("InputFilePath");
      m_InputFilePageNumber = deserializer.Read<int>("InputFilePageNumber");
      m_InputFilePageCount = deserializer.Read<int>("InputFilePageCount");
      m_ClassifierClassName = deserializer.Read<string>("ClassifierClassName");
      m_ClassifierScore = deserializer.Read<int>("ClassifierScore");
      m_HVRSScanResult = deserializer.Read<string>("HVRSScanResult");
    }

    #endregion ISerialize
  }
}
