using System;
using System.Collections.Generic;
using Galtarix.Eclipse.Toolkit.Storage;

namespace Galtarix.Eclipse.Toolkit
{
  /// <summary>
  /// Information about the last image processed by VrsCmd.
  /// </summary>
  public class VrsResults : ISerialize
  {
    /// <summary>
    /// When TRUE the imaging task performed the autoprofiling for the transaction.
    /// When FALSE, the autoprofile confidence and page class name is from the ADCS
    /// processing only.
    /// </summary>
    public bool AutoProfiled
    {
      set { m_AutoProfiled = value; }
      get { return m_AutoProfiled; }
    }

    /// <summary>
    /// In the event a profile is auto-selected, this field returns the confidence
    /// value (0-100) assigned to the image by ADCS for classification.
    /// </summary>
    public int AutoProfileConfidence
    {
      set { m_AutoProfileConfidence = value; }
      get { return m_AutoProfileConfidence; }
    }

    /// <summary>
    /// Indicates how confident the Vision software is that the color of the paper background
    /// is that of the detected background color, from 0-100%.
    /// </summary>
    public int BackgroundColorConfidence
    {
      set { m_BackgroundColorConfidence = value; }
      get { return m_BackgroundColorConfidence; }
    }

    /// <summary>
    /// The number of barcodes detected.
    /// </summary>
    public int BarcodeNumFound
    {
      // Setting the count replaces the array with a new one of that length, with default entries.
      // Set the count before filling BarcodesDetected, or the barcodes are lost. A negative count
      // throws.
      set { m_BarcodeNumFound = value; m_BarcodesDetected = new BarcodeDetected[BarcodeNumFound]; }
      get { return m_BarcodeNumFound; }
    }

    /// <summary>
    /// Use to set whether or not to return barcode zone coordinates
    /// </summary>
    public int BarCoordinatesFound
    {
      set { m_BarCoordinatesFound = value; }
      get { return m_BarCoordinatesFound; }
    }

    /// <summary>
    /// An array of the barcodes detected.
    /// </summary>
    public BarcodeDetected[] BarcodesDetected
    {
      set { m_BarcodesDetected = value; }
      get { return m_BarcodesDetected; }
    }

    /// <summary>
    /// Indicates the confidence of the answer to the question 
    /// Are the colors in the document low or high saturation? from 50-100%.
    /// </summary>
    public int ColorConfidence
    {
      set { m_ColorConfidence = value; }
      get { return m_ColorConfidence; }
    }

    /// <summary>
    /// Is Color Detect able to find colors in the document.
    /// </summary>
    public bool ColorDetectIsColor
    {
      set { m_ColorDetectIsColor = value; }
      get { return m_ColorDetectIsColor; }
    }

    /// <summary>
    /// The color mode of the output image that was processed.
    /// </summary>
    public ColorMode ColorMode
    {
      get
      {
        // One bit per sample means BW, whatever the sample count. For example, 8 bits with 1
        // sample is Grayscale, and 8 bits with 3 samples is Color.
        if (ImageBitsPerSample == 1)
          return ColorMode.BW;
        if (ImageSamplesPerPixel == 1)
          return ColorMode.Grayscale;
        return ColorMode.Color;
      }
    }

    /// <summary>
    /// The measured brightness of the output image.
    /// </summary>
    public int DetectedBrightness
    {
      set { m_DetectedBrightness = value; }
      get { return m_DetectedBrightness; }
    }

    /// <summary>
    /// The measured contrast of the output image.
    /// </summary>
    public int DetectedContrast
    {
      set { m_DetectedContrast = value; }
      get { return m_DetectedContrast; }
    }

    /// <summary>
    /// The orientation of the output image detected by the Vision software.
    /// </summary>
    public int DetectedOrientation
    {
      set { m_DetectedOrientation = value; }
      get { return m_DetectedOrientation; }
    }

    /// <summary>
    /// Gets or sets a value indicating how confident the software is in the orientation.
    /// </summary>
    public int DetectedOrientationConfidence
    {
      set { m_DetectedOrientationConfidence = value; }
      get { return m_DetectedOrientationConfidence; }
    }

    /// <summary>
    /// Returns the value of the output image ImageBitsPerSample
    /// </summary>
    public int ImageBitsPerSample
    {
      set { m_ImageBitsPerSample = value; }
      get { return m_ImageBitsPerSample; }
    }

    /// <summary>
    /// Gets or sets the compression format for the output image.
    /// </summary>
    public CompressionFormat ImageCompressionFormat
    {
      set { m_ImageCompressionFormat = value; }
      get { return m_ImageCompressionFormat; }
    }

    /// <summary>
    /// Gets or sets the size of the compressed output image in bytes.
    /// </summary>
    public int ImageDataSize
    {
      set { m_ImageDataSize = value; }
      get { return m_ImageDataSize; }
    }

    /// <summary>
    /// Gets or sets the height of the output image.
    /// </summary>
    public int ImageHeight
    {
      set { m_ImageHeight = value; }
      get { return m_ImageHeight; }
    }

    /// <summary>
    /// Gets or sets the horizontal resolution for the output image.
    /// </summary>
    public int ImageHDPI
    {
      set { m_ImageHDPI = value; }
      get { return m_ImageHDPI; }
    }

    /// <summary>
    /// Gets or sets the number of samples per pixel for the output image.
    /// A black and white image has one sample, a colored image has three of RGB.
    /// </summary>
    public int ImageSamplesPerPixel
    {
      set { m_ImageSamplesPerPixel = value; }
      get { return m_ImageSamplesPerPixel; }
    }

    /// <summary>
    /// Gets or sets the vertical resolution for the output image.
    /// </summary>
    public int ImageVDPI
    {
      set { m_ImageVDPI = value; }
      get { return m_ImageVDPI; }
    }

    /// <summary>
    /// Gets or sets the width of the output image.
    /// </summary>
    public int ImageWidth
    {
      set { m_ImageWidth = value; }
      get { return m_ImageWidth; }
    }

    /// <summary>
    /// Gets or sets a value indicating whether the image has been printed over.
    /// </summary>
    public string ImprintedText
    {
      set { m_ImprintedText = value; }
      get { return m_ImprintedText; }
    }

    /// <summary>
    /// Gets or sets a value indicating whether the background is of color.
    /// </summary>
    public bool IsBackgroundColor
    {
      set { m_IsBackgroundColor = value; }
      get { return m_IsBackgroundColor; }
    }

    /// <summary>
    /// Gets or sets a value indicating whether the image is blank.
    /// </summary>
    public bool IsBlank
    {
      set { m_IsBlank = value; }
      get { return m_IsBlank; }
    }

    /// <summary>
    /// Gets or sets a value indicating whether the side is the front.
    /// </summary>
    public bool IsFrontSide
    {
      set { m_IsFrontSide = value; }
      get { return m_IsFrontSide; }
    }

    /// <summary>
    /// A count of the holes detected.
    /// </summary>
    public int NumHolesDetected
    {
      set { m_NumHolesDetected = value; }
      get { return m_NumHolesDetected; }
    }

    /// <summary>
    /// A count of the specks that were removed during Image Cleanup.
    /// </summary>
    public int NumSpecklesRemoved
    {
      set { m_NumSpecklesRemoved = value; }
      get { return m_NumSpecklesRemoved; }
    }

    /// <summary>
    /// The output image brightness as optimized by the Vision software. When Brightness Cleanup
    /// is enabled the actual Brightness value will not be the same as this value since
    /// post processing may occur after Image Cleanup.
    /// </summary>
    public int OptimizedBrightness
    {
      set { m_OptimizedBrightness = value; }
      get { return m_OptimizedBrightness; }
    }

    /// <summary>
    /// The output image contrast as optimized by the Vision software. When Brightness Cleanup
    /// is enabled the actual Contrast value will not be the same as this value since
    /// post-processing may occur after Image Cleanup.
    /// </summary>
    public int OptimizedContrast
    {
      set { m_OptimizedContrast = value; }
      get { return m_OptimizedContrast; }
    }

    /// <summary>
    /// Get the Patch Code index. The value returned will be ToolkitManager.PatchCode_*.
    /// </summary>
    public PatchCodeType PatchCode
    {
      set { m_PatchCode = value; }
      get { return m_PatchCode; }
    }

    /// <summary>
    /// The Patch Code orintation in degrees. The value returned will be Orientation.OrientN where
    /// N is the angle in degrees.
    /// </summary>
    public Orientation PatchCodeOrientation
    {
      set { m_PatchCodeOrientation = value; }
      get { return m_PatchCodeOrientation; }
    }

    /// <summary>
    /// Gets or sets the XML results.
    /// </summary>
    public string ResultsXML
    {
      set { m_ResultsXML = value; }
      get { return m_ResultsXML; }
    }

    /// <summary>
    /// Gets or sets the rotation that was performed.
    /// </summary>
    public Rotation Rotation
    {
      set { m_Rotation = value; }
      get { return m_Rotation; }
    }

    /// <summary>
    /// The rotation performed on the output image in degrees.
    /// </summary>
    public int RotateAngle
    {
      set { m_RotateAngle = value; }
      get { return m_RotateAngle; }
    }

    /// <summary>
    /// The measured skew angle of the output image in degrees. All angles below the
    /// value of the Skew Detect Threshold will be reported as zero degrees.
    /// </summary>
    public double SkewAngleDetected
    {
      set { m_SkewAngleDetected = value; }
      get { return m_SkewAngleDetected; }
    }

    /// <summary>
    /// Gets or sets whether a target was found on the destination target strip.
    /// 
    /// 0 – no target found 
    /// 1 – target found
    /// 
    /// </summary>
    public int CHealthFoundTarget
    {
      set { m_CHealthFoundTarget = value; }
      get { return m_CHealthFoundTarget; }
    }

    /// <summary>
    /// Gets or sets the status of the scanner analysis.
    /// 
    /// 0 – Not to be analyzed
    /// 1 – Analyzed but may not have a valid result according to the Data Valid code
    /// 2 – Fully analyzed the target and has a valid result according to the Data Valid code
    /// 
    /// </summary>
    public int CHealthAnalysisStatus
    {
      set { m_CHealthAnalysisStatus = value; }
      get { return m_CHealthAnalysisStatus; }
    }

    /// <summary>
    /// Gets or sets the validity of the Clarity, Uniformity, and Rollers data.
    /// 
    /// 0 – Invalid data
    /// 1 – Data is valid
    /// 
    /// </summary>
    public int CHealthDataValidStatus
    {
      set { m_CHealthDataValidStatus = value; }
      get { return m_CHealthDataValidStatus; }
    }

    /// <summary>
    /// This is a good measurement of the scanner’s optical performance. 
    /// From 0 – 1000 clarity is “invalid”, from 1 – 1000 with 1000 being the best. 
    /// 
    /// Vertical lines are measured. The clarity measurement (expressed as a 
    /// value between 1 and 1000) is an average of the line measurements. 
    /// 
    /// </summary>
    public int CHealthClarity
    {
      set { m_CHealthClarity = value; }
      get { return m_CHealthClarity; }
    }

    /// <summary>
    /// This is a good measurement of the scanner’s uniformity of image
    /// across the image width. Larger values imply more variation. 
    /// Range values are from 1 – 1000, where 1000 is the best and 0 is invalid. 
    /// 
    /// </summary>
    public int CHealthUniformity
    {
      set { m_CHealthUniformity = value; }
      get { return m_CHealthUniformity; }
    }

    /// <summary>
    /// This is a measurement of detected rollers in the scanner. 
    /// The scanner will image the black and white segments of the 
    /// target’s vertical strip. Rollers are detected by scanning the 
    /// top and bottom halves of the strip and noting differences. 
    /// Range values are from 1 – 1000, where 1000 is the best and 0 is invalid. 
    /// 
    /// </summary>
    public int CHealthRollers
    {
      set { m_CHealthRollers = value; }
      get { return m_CHealthRollers; }
    }

    /// <summary>
    /// If an error has been detected this value will be ToolkitManager.Condor_VrsTrapError_Found
    /// </summary>
    public int TrapError
    {
      set { m_TrapError = value; }
      get { return m_TrapError; }
    }

    /// <summary>
    /// The name of a table used to match an image and brightness and contrast settings.
    /// </summary>
    public string TrapTable
    {
      set { m_TrapTable = value; }
      get { return m_TrapTable; }
    }

    /// <summary>
    /// Returns a string defining the text to be printed on the pages. This setting is useful with 
    /// any application where printed page numbers are required on documents that are being processed
    /// i.e. client billing applications, data-entry applications, and such. An example of this annotation string is TEXT/PAGE %s of %l.
    /// </summary>
    public string AnnotationString
    {
      set { m_AnnotationString = value; }
      get { return m_AnnotationString; }
    }

    /// <summary>
    /// Returns a string defining the starting value of the counter to be printed on the pages.
    /// </summary>
    public int AnnotationPageIndexStartValue
    {
      set { m_AnnotationPageIndexStartValue = value; }
      get { return m_AnnotationPageIndexStartValue; }
    }

    /// <summary>
    /// Returns a value indicating if the sides of the same sheet was merged into one image. 
    /// </summary>
    public int SidesMerged
    {
      set { m_SidesMerged = value; }
      get { return m_SidesMerged; }
    }

    /// <summary>
    /// 1 - no processing (user profile)
    /// 2 - no processing (auto profile)
    /// 3 - no processing (advanced setting)
    /// 4 - no processing (Early Barcode Cleanup)
    /// 0 - Yes Processing
    /// </summary>
    public int NoVRSProcessing
    {
      set { m_nNoVRSProcessing = value; }
      get { return m_nNoVRSProcessing; }
    }

    /// <summary>
    /// 1 - yes (scannermodel = DORVOLIN or IMPACTR )
    /// 0 - no
    /// </summary>
    public int IsScannerEBCPermitted
    {
      set { m_nIsScannerEBCPermitted = value; }
      get { return m_nIsScannerEBCPermitted; }
    }
    
    /// <summary>
    /// Create a deep copy.
    /// </summary>
    /// <returns>A VrsResults with all fields having the same value as the original.</returns>
    public VrsResults Clone()
    {
      // MemberwiseClone shares the barcode array, so that array alone is copied. BarcodeDetected
      // is a struct, so the copy is independent of the original.
      VrsResults clone = (VrsResults)MemberwiseClone();
      if (BarcodesDetected != null)
        clone.BarcodesDetected = (BarcodeDetected[])BarcodesDetected.Clone();
      return clone;
    }

    #region ISerialize

    /// <summary>
    /// Gets the version of this class that gets serialized.
    /// </summary>
    public int ClassVersion
    {
      // Version 2 added ImprintedText. Deserialize reads that field only when the stored version
      // is at least 2.
      get { return 2; }
    }

    /// <summary>
    /// Serializes the class to the server.
    /// </summary>
    /// <param name="serializer">The serializer to write information to.</param>
    public void Serialize(Serializer serializer)
    {
      // Fields not written here, such as AutoProfiled, the CHealth values, TrapError and
      // annotation data, come back as their defaults after Deserialize.
      serializer.Write("BackgroundColorConfidence", m_BackgroundColorConfidence);
      serializer.Write("BarcodeNumFound", m_BarcodeNumFound);
      // A null array is written as an empty list, so Deserialize always produces a non-null array.
      serializer.WriteList("BarcodesDetected", m_BarcodesDetected == null ? 
          new List<BarcodeDetected>() : new List<BarcodeDetected>(m_BarcodesDetected));
      serializer.Write("ColorConfidence", m_ColorConfidence);
      serializer.Write("ColorDetectIsColor", m_ColorDetectIsColor);
      serializer.Write("DetectedBrightness", m_DetectedBrightness);
      serializer.Write("DetectedContrast", m_DetectedContrast);
      serializer.Write("DetectedOrientation", m_DetectedOrientation);
      serializer.Write("DetectedOrientationConfidence", m_DetectedOrientationConfidence);
      serializer.Write("ImageBitsPerSample", m_ImageBitsPerSample);
      serializer.Write("ImageCompressionFormat", m_ImageCompressionFormat);
      serializer.Write("ImageDataSize", m_ImageDataSize);
      serializer.Write("ImageHDPI", m_ImageHDPI);
      serializer.Write("ImageHeight", m_ImageHeight);
      serializer.Write("ImageSamplesPerPixel", m_ImageSamplesPerPixel);
      serializer.Write("ImageVDPI", m_ImageVDPI);
      serializer.Write("ImageWidth", m_ImageWidth);
      serializer.Write("IsBackgroundColor", m_IsBackgroundColor);
      // The stored key is "pageisblank", not the property name. Deserialize must use the same key.
      serializer.Write("pageisblank", m_IsBlank);
      serializer.Write("NumHolesDetected", m_NumHolesDetected);
      serializer.Write("NumSpecklesRemoved", m_NumSpecklesRemoved);
      serializer.Write("OptimizedBrightness", m_OptimizedBrightness);
      serializer.Write("OptimizedContrast", m_OptimizedContrast);
      serializer.Write("PatchCode", m_PatchCode);
      serializer.Write("Rotation", m_Rotation);
      serializer.Write("SkewAngleDetected", m_SkewAngleDetected);
      serializer.Write("ImprintedText", m_ImprintedText);
    }

    /// <summary>
    /// Deserializes the class.
    /// </summary>
    /// <param name="deserializer">The deserializer to read data from.</param>
    /// <param name="classVersion">The version of the serialized information.</param>
    public void Deserialize(Deserializer deserializer, int classVersion)
    {
      m_BackgroundColorConfidence = deserializer.Read<int>("BackgroundColorConfidence");
      // The field is assigned directly, not through the property, so the array read next is not
      // replaced by an empty one.
      m_BarcodeNumFound = deserializer.Read<int>("BarcodeNumFound");
      m_BarcodesDetected = deserializer.ReadList<BarcodeDetected>("BarcodesDetected").ToArray();
      m_ColorConfidence = deserializer.Read<int>("ColorConfidence");
      m_ColorDetectIsColor = deserializer.Read<bool>("ColorDetectIsColor");
      m_DetectedBrightness = deserializer.Read<int>("DetectedBrightness");
      m_DetectedContrast = deserializer.Read<int>("DetectedContrast");
      m_DetectedOrientation = deserializer.Read<int>("DetectedOrientation");
      m_DetectedOrientationConfidence = deserializer.Read<int>("DetectedOrientationConfidence");
      m_ImageBitsPerSample = deserializer.Read<int>("ImageBitsPerSample");
      m_ImageCompressionFormat = deserializer.Read<CompressionFormat>("ImageCompressionFormat");
      m_ImageDataSize = deserializer.Read<int>("ImageDataSize");
      m_ImageHDPI = deserializer.Read<int>("ImageHDPI");
      m_ImageHeight = deserializer.Read<int>("ImageHeight");
      m_ImageSamplesPerPixel = deserializer.Read<int>("ImageSamplesPerPixel");
      m_ImageVDPI = deserializer.Read<int>("ImageVDPI");
      m_ImageWidth = deserializer.Read<int>("ImageWidth");
      m_IsBackgroundColor = deserializer.Read<bool>("IsBackgroundColor");
      m_IsBlank = deserializer.Read<bool>("pageisblank");
      m_NumHolesDetected = deserializer.Read<int>("NumHolesDetected");
      m_NumSpecklesRemoved = deserializer.Read<int>("NumSpecklesRemoved");
      m_OptimizedBrightness = deserializer.Read<int>("OptimizedBrightness");
      m_OptimizedContrast = deserializer.Read<int>("OptimizedContrast");
      m_PatchCode = deserializer.Read<PatchCodeType>("PatchCode");
      m_Rotation = deserializer.Read<Rotation>("Rotation");
      m_SkewAngleDetected = deserializer.Read<double>("SkewAngleDetected");
      // Older data has no ImprintedText, so the field stays null.
      if (classVersion >= 2)
        m_ImprintedText = deserializer.Read<string>("ImprintedText");
    }

    /// <summary>
    /// Only the format fields are copied from the image. ColorMode is derived from the bits and
    /// samples set here.
    /// </summary>
    internal void UpdateImageInfo(Galtarix.Eclipse.Toolkit.Pages.Image image)
    {
      ImageBitsPerSample = image.ImageInfo.BitsPerSample;
      ImageSamplesPerPixel = image.ImageInfo.SamplesPerPixel;
      ImageCompressionFormat = image.ImageInfo.CompressionFormat;
      ImageDataSize = image.ImageInfo.DataSize;
      ImageHDPI = image.ImageInfo.HorizontalDPI;
      ImageVDPI = image.ImageInfo.VerticalDPI;
      ImageWidth = image.ImageInfo.Width;
      ImageHeight = image.ImageInfo.Height;
    }
    #endregion

    private bool m_AutoProfiled;
    private int m_AutoProfileConfidence;
    private int m_BackgroundColorConfidence;
    private int m_BarcodeNumFound;
    private int m_BarCoordinatesFound;
    private Galtarix.Eclipse.Toolkit.BarcodeDetected[] m_BarcodesDetected;
    private int m_ColorConfidence;
    private bool m_ColorDetectIsColor;
    private int m_DetectedBrightness;
    private int m_DetectedContrast;
    private int m_DetectedOrientation;
    private int m_DetectedOrientationConfidence;
    private int m_ImageBitsPerSample;
    private Galtarix.Eclipse.Toolkit.Storage.CompressionFormat m_ImageCompressionFormat;
    private int m_ImageDataSize;
    private int m_ImageHeight;
    private int m_ImageHDPI;
    private int m_ImageSamplesPerPixel;
    private int m_ImageVDPI;
    private int m_ImageWidth;
    private string m_ImprintedText;
    private bool m_IsBackgroundColor;
    private bool m_IsBlank;
    private bool m_IsFrontSide;
    private int m_NumHolesDetected;
    private int m_NumSpecklesRemoved;
    private int m_OptimizedBrightness;
    private int m_OptimizedContrast;
    private PatchCodeType m_PatchCode;
    private Orientation m_PatchCodeOrientation;
    private string m_ResultsXML;
    /// <summary>
    /// A default or new instance reports no rotation, not the enum's zero value.
    /// </summary>
    private Rotation m_Rotation = Rotation.Rotate_0;
    private int m_RotateAngle;
    private double m_SkewAngleDetected;
    private int m_CHealthFoundTarget = 0;
    private int m_CHealthAnalysisStatus = 0;
    private int m_CHealthDataValidStatus = 0;
    private int m_CHealthClarity = 0;
    private int m_CHealthUniformity = 0;
    private int m_CHealthRollers = 0;
    private int m_TrapError;
    private string m_TrapTable;

    private string m_AnnotationString;
    private int m_AnnotationPageIndexStartValue;

    private int m_SidesMerged;
    private int m_nNoVRSProcessing;
    private int m_nIsScannerEBCPermitted;
  }

  /// <summary>
  /// Holds information about a single barcode that has been found.
  /// </summary>
  public struct BarcodeDetected : ISerialize
  {
    /// <summary>
    /// The type of barcode detected. The value will be one of
    /// BarcodeType_*.
    /// </summary>
    public BarcodeTypeFlags BarcodeType
    {
      set { m_BarcodeType = value; }
      get { return m_BarcodeType; }
    }

    /// <summary>
    /// The detected orientation of the barcode. The value will be one
    /// of Orientation_*.
    /// </summary>
    public Orientation Direction
    {
      set { m_Direction = value; }
      get { return m_Direction; }
    }

    /// <summary>
    /// The string value the barcode has.
    /// </summary>
    public string Value
    {
      set { m_Value = value; }
      get { return m_Value; }
    }

    /// <summary>
    /// The horitonal coordinate of the barcode on the output image.
    /// </summary>
    public int X
    {
      set { m_X = value; }
      get { return m_X; }
    }
   
    /// <summary>
    /// The vertical coordinate of the barcode on the output image.
    /// </summary>
    public int Y
    {
      set { m_Y = value; }
      get { return m_Y; }
    }
    
    /// <summary>
    /// The X coordinate of the topmost point of the barcode. Results are Setting Report-dependent (see Report_*).
    /// </summary> 
    public int XTopMost
    {
      set { m_XTopMost = value; }
      get { return m_XTopMost; }
    } 
   
    /// <summary>
    /// The Y coordinate of the topmost point of the barcode. Results are Setting Report-dependent (see Report_*). 
    /// </summary>
    public int YTopMost
    {
      set { m_YTopMost = value; }
      get { return m_YTopMost; }
    } 
   
    /// <summary>
    /// The X coordinate of the leftmost point of the barcode. Results are Setting Report-dependent (see Report_*). 
    /// </summary>
    public int XLeftMost
    {
      set { m_XLeftMost = value; }
      get { return m_XLeftMost; }
    } 
    
    /// <summary>
    /// The Y coordinate of the leftmost point of the barcode. Results are Setting Report-dependent (see Report_*). 
    /// </summary>
    public int YLeftMost
    {
      set { m_YLeftMost = value; }
      get { return m_YLeftMost; }
    } 
    
    /// <summary>
    /// The X coordinate of the bottommost point of the barcode. Results are Setting Report-dependent (see Report_*). 
    /// </summary>
    public int XBottomMost
    {
      set { m_XBottomMost = value; }
      get { return m_XBottomMost; }
    }

    /// <summary>
    /// The Y coordinate of the bottommost point of the barcode. Results are Setting Report-dependent (see Report_*). 
    /// </summary>
    public int YBottomMost
    {
      set { m_YBottomMost = value; }
      get { return m_YBottomMost; }
    }

    /// <summary>
    /// The X coordinate of the rightmost point of the barcode. Results are Setting Report-dependent (see Report_*). 
    /// </summary>
    public int XRightMost
    {
      set { m_XRightMost = value; }
      get { return m_XRightMost; }
    }

    /// <summary>
    /// The Y coordinate of the rightmost point of the barcode. Results are Setting Report-dependent (see Report_*). 
    /// </summary>
    public int YRightMost
    {
      set { m_YRightMost = value; }
      get { return m_YRightMost; }
    }
    /// <summary>
    /// The width of the barcode.
    /// </summary>
    public int Width
    {
      set { m_Width = value; }
      get { return m_Width; }
    }

    /// <summary>
    /// The height of the barcode.
    /// </summary>
    public int Height
    {
      set { m_Height = value; }
      get { return m_Height; }
    }

    #region ISerialize members

    /// <summary>
    /// Get the version of the class.
    /// </summary>
    public int ClassVersion
    {
      // Version 2 added Width and Height. The corner coordinates are not serialised at all.
      get { return 2; }
    }

    /// <summary>
    /// Serializes the class to the server.
    /// </summary>
    /// <param name="serializer">The serializer to write information to.</param>
    public void Serialize(Serializer serializer)
    {
      serializer.Write("BarcodeType", m_BarcodeType);
      serializer.Write("Direction", m_Direction);
      serializer.Write("Value", m_Value);
      serializer.Write("X", m_X);
      serializer.Write("Y", m_Y);
      serializer.Write("Width", m_Width);
      serializer.Write("Height", m_Height);
    }

    /// <summary>
    /// Deserializes the class.
    /// </summary>
    /// <param name="deserializer">The deserializer to read data from.</param>
    /// <param name="classVersion">The version of the serialized information.</param>
    public void Deserialize(Deserializer deserializer, int classVersion)
    {
      m_BarcodeType = deserializer.Read<BarcodeTypeFlags>("BarcodeType");
      m_Direction = deserializer.Read<Orientation>("Direction");
      m_Value = deserializer.Read<string>("Value");
      m_X = deserializer.Read<int>("X");
      m_Y = deserializer.Read<int>("Y");
      // Version 1 data leaves Width and Height at 0.
      if (classVersion >= 2)
      {
        m_Width = deserializer.Read<int>("Width");
        m_Height = deserializer.Read<int>("Height");
      }
    }
    #endregion

    private Galtarix.Eclipse.Toolkit.BarcodeTypeFlags m_BarcodeType;
    private Galtarix.Eclipse.Toolkit.Orientation m_Direction;
    private string m_Value;
    private int m_X;
    private int m_Y;
    private int m_XTopMost;
    private int m_YTopMost;
    private int m_XLeftMost;
    private int m_YLeftMost;
    private int m_XBottomMost;
    private int m_YBottomMost;
    private int m_XRightMost;
    private int m_YRightMost;
    private int m_Width;
    private int m_Height;
  }
}
