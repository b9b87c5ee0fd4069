using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Drawing;
using System.IO;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Text;
using CONDORCENTRALLib;
using Galtarix.Eclipse.Toolkit.ScannerSetting;
using Galtarix.Eclipse.Toolkit.Pages;

namespace Galtarix.Eclipse.Toolkit
{
    public class VrsCmdSettings: ISerialize
    {
        public VrsCmdSettings()
            : base()
        {}

        public VrsCmdSettings(string vrsProfilePath)
            : this()
        {
            LoadCpsProfile(vrsProfilePath);
        }


        public VrsCmdSettings Clone()
        {
            // A field-by-field copy. All fields are value types or strings, so the copy shares no
            // mutable state with the original.
            return (VrsCmdSettings) this.MemberwiseClone();
        }


        // The mode changes how the VrsCmdString will be generated
        public SettingsMode SettingsMode
        {
            get
            {
                return m_SettingsMode;
            }
            set
            {
                m_SettingsMode = value;
            }
        }

        public ScannerCapabilityFlags ScannerCapabilitiesMask
        {
            get
            {
                return m_ScannerCapabilitiesMask;
            }
            set
            {
                m_ScannerCapabilitiesMask = value;
            }
        }


        public bool SupplyDefault
        {
            get
            {
                return !m_NoDefault;
            }
            set
            {
                m_NoDefault = !value;
            }
        }

        /// <summary>
        /// Property specific for smart-scanning with interactive profiles since
        /// the user may check the AdvanceClarit box in WinScan but the change
        /// will not be reflected as the AdvancedClarity VRSCmdSettings object is
        /// not modified by HostRSService.
        /// The m_ForceAdvancedClarity boolean is used by Eclipse to determine when to
        /// force the use of the AdvanceClarity algorithm without changing the AdvancedClarity 
        /// VrsCmdSetting property as to not change the interactive profile during image 
        /// processing (see CR www01155).
        /// </summary>
        public bool ForceAdvancedClarity
        {
            get
            {
                return this.m_ForceAdvancedClarity;
            }
            set
            {
                this.m_ForceAdvancedClarity = value;
            }
        }

        public int? ScanDPI
        {
            get
            {
                return m_ScanDPI;
            }
            set
            {
                m_ScanDPI = value;
            }
        }

        public string HvrsResults
        {
            get
            {
                return m_HvrsResults;
            }
            set
            {
                m_HvrsResults = value;
            }
        }

        public void SetScanningMode(ScannerCapabilities capabilities)
        {
            // The mask is rebuilt from scratch on every call, so a capability the new scanner
            // lacks does not stay set.
            m_ScannerCapabilitiesMask = ScannerCapabilityFlags.None;
            m_SettingsMode = SettingsMode.Scanning;

            if( capabilities.HasHVRS)
            {
                m_ScannerCapabilitiesMask |= ScannerCapabilityFlags.HVRS;
            }

            if( capabilities.ColorDetectionCap)
            {
                m_ScannerCapabilitiesMask |= ScannerCapabilityFlags.ColorDetection;
            }

            if( capabilities.BackgroundSmoothingCap)
            {
                m_ScannerCapabilitiesMask |= ScannerCapabilityFlags.BackgroundSmoothing;
            }
            if (capabilities.RotationCap)
            {
                m_ScannerCapabilitiesMask |= ScannerCapabilityFlags.Rotation;
            }
        }

        public void SetCorrectionsMode(Page page)
        {
            // Only the first switch into Correcting does any work, so calling this again is
            // harmless. Settings still in Interactive mode skip the scan clean-up.
            if( m_SettingsMode != SettingsMode.Correcting)
            {
                if ( m_SettingsMode == SettingsMode.Scanning)
                {
                    if( m_ScannerCapabilitiesMask != ScannerCapabilityFlags.None)
                    {
                        // This must run while HvrsResults and the capability mask still hold the
                        // scan's values, because WasDoneByHVRS reads both. They are cleared
                        // further down.
                        DoForEachSetting( RemoveIfDoneByHvrsAction, null);
                    }

                    ColorDetect = 0;

                    // For the back side, annotation position 1 becomes 0 and 2 becomes 1. Other
                    // values, including null, are left as they are.
                    if (page != null && page.TypeOf == Page.Type.Back)
                    {
                        // For back side pages, swap annotation position:
                        // from Front to Back
                        if ( AnnotateEnable == 1)
                        {
                            AnnotateEnable = 0;
                        }
                        // from Back to Front
                        else if ( AnnotateEnable == 2)
                        {
                            AnnotateEnable = 1;
                        }
                    }

                    BlnkPgDeletion = 0;
                    // Condor auto orientation is not active when blank page deletion
                    // runs because blank pages would not be identified correctly
                    AutoOrientation = 0;

                    HvrsResults = string.Empty;

                    m_ScannerCapabilitiesMask = ScannerCapabilityFlags.None;
                }

                m_SettingsMode = SettingsMode.Correcting;
            }
        }

        public void SetInteractiveMode()
        {
            HvrsResults = string.Empty;

            m_SettingsMode = SettingsMode.Interactive;
        }


        public string ToVrsCmdString()
        {
            // Settings are emitted in the dictionary's enumeration order.
            StringBuilder builder = new StringBuilder(2000);

            DoForEachSetting( ToVrsCmdStringAction, builder);

            return builder.ToString();
        }

        public void PushDown2KPM( int kpmHandle)
        {
            DoForEachSetting( PushDown2KPMAction, kpmHandle);
        }

        public void LoadCpsProfile(string fileName )
        {
            DoForEachSetting( LoadCpsSettingAction, fileName);
        }

        public void LoadInteractiveSettings( GetSettingDelegate getSetting)
        {
            DoForEachSetting( LoadInteractiveSetting, getSetting);
        }

        public void SaveInteractiveSettings( SetSettingDelegate setSetting)
        {
            DoForEachSetting( SaveInteractiveSettingAction, setSetting);
        }


        /// <summary>
        /// Compare the settings that can be set interactively
        /// </summary>
        /// <param name="otherVrsCmdSettings"></param>
        /// <returns></returns>
        public bool ProfileEquals( VrsCmdSettings otherVrsCmdSettings)
        {
            foreach ( VrsCmdSettingInfo info in VrsCmdSettingInfo.Dictionary.Values)
            {
                // In interactive mode with auto brightness on, the manual gray values are ignored.
                // BW brightness is also ignored unless auto contrast is on. Equals applies the
                // same exemptions.
                if( SettingsMode == SettingsMode.Interactive)
                {
                    if( AutoBrightness == 1)
                    {
                        if( info.SettingName == "BWBrightness" &&  AutoContrast == 0)
                        {
                            continue;
                        }
                        if (info.SettingName == "GrayBrightness" || info.SettingName == "GrayContrast")
                        {
                            continue;
                        }
                    }
                }

                if (info.SettingName == "PageDeleted")
                {
                    // Their is no interactive UI to manage this setting
                    continue;
                }

                if (info.SettingName == "ColorMode" && SettingsMode == SettingsMode.Interactive)
                {
                    // Galtarix Express always has Color Mode set to Auto Detect
                    continue;
                }

                if (info.SettingName.Contains("Clip"))
                {
                    // These setting are not applicable to Galtarix Express so we will
                    // ignore their comparison
                    continue;
                }

                if (info.SettingName == "CropRectangle")
                {
                    // These setting are not applicable to Galtarix Express so we will
                    // ignore their comparison
                    continue;
                }

                // Values are compared through the property getters, so an unset value and its
                // default compare equal while SupplyDefault is on.
                if( ! Equals( info.GetValue(this), info.GetValue(otherVrsCmdSettings)))
                {
                    return false;
                }
            }
            return true;
        }

        public override bool Equals(object obj)
        {
            if (null == obj || GetType() != obj.GetType())
                return false;

            VrsCmdSettings settings = (VrsCmdSettings) obj;
            // Unlike ProfileEquals, this compares every instance field by reflection, including
            // mode, capability mask and scan results.
            foreach ( FieldInfo field in m_fieldInfos)
            {
                if( SettingsMode == SettingsMode.Interactive)
                {
                    if (AutoBrightness == 1)
                    {
                        if (field.Name == "m_BWBrightness" && AutoContrast == 0)
                        {
                            continue;
                        }
                        if (field.Name == "m_GrayBrightness" || field.Name == "m_GrayContrast")
                        {
                            continue;
                        }
                    }
                }

                if (!Equals(field.GetValue(this), field.GetValue(settings)))
                    return false;
            }

            return true;
        }

        public override int GetHashCode()
        {
            int hashCode = 0;

            foreach (FieldInfo field in m_fieldInfos)
            {
                object fieldValue = field.GetValue(this);
                if (fieldValue != null)
                {
                    // Fields are combined with XOR, so two fields holding equal values cancel each
                    // other out.
                    hashCode ^= fieldValue.GetHashCode();
                }
            }

            return hashCode;
        }

        #region Implementation of ScannerSettings

        /// <summary>
        /// Set to 1 to enable the VRS AdvancedClarity feature for backgrounds
        /// 
        /// If enabled, VRS will use AdvancedClarity algorithms for background removal,
        /// deskewing, and cropping
        ///
        /// This field corresponds to VRS option 312.0.X
        /// </summary>
        public int? AdvancedClarity
        {
            get
            {
                return Default("AdvancedClarity", m_AdvancedClarity);
            }
            set
            {
                m_AdvancedClarity = RangeCheck("AdvancedClarity", value);
            }
        }

        /// <summary>
        /// Determines the processing time of the iCapture AdvClarity algorithms
        ///
        /// AdvancedClarity differentiates content from the image background by calculating
        ///   and operating on the homogenity of individual pixels within the content matrix.
        ///
        /// Lower values in this setting decrease processing time by operating on a less dense
        ///   content matrix, while higher settings produce longer processing time and better
        ///   image quality when used in combination with high image resolutions.
        ///
        /// AdvancedClarity perfomance settings are best defined by a minor decrease in image
        ///    quality that produces an increase in throughput speed.
        ///     
        /// This field corresponds to VRS option 3301.0.X
        /// </summary>
        public int? AdvancedClarityPerf
        {
            get { return Default("AdvancedClarityPerf", m_AdvancedClarityPerf); }
            set
            {
                m_AdvancedClarityPerf = RangeCheck("AdvancedClarityPerf", value);
            }
        }

        /// <summary>
        /// false => not set to true to enable auxiliary analysis of color images.
        /// true  => set to true to enable auxiliary analysis of color images.
        /// This field corresponds to VRS option 312.0.X
        /// </summary>
        public int? AnalyzeColor
        {
            get
            {
                return Default("AnalyzeColor", m_AnalyzeColor);
            }
            set
            {
                m_AnalyzeColor = RangeCheck("AnalyzeColor", value);
            }
        }
        /// <summary>
        /// Set to 1 to enable annotation.
        /// Annotation strings are specified indirectly by iCaptureScan
        /// by use of a KPM.
        /// 
        /// This field corresponds to VRS option 312.0.X
        /// </summary>
        public int? AnnotateEnable
        {
            get
            {
                return Default("AnnotateEnable", m_AnnotateEnable);
            }
            set
            {
                m_AnnotateEnable = RangeCheck("AnnotateEnable", value);
            }
        }

        public int? AnnotationFont
        {
            get
            {
                return Default("AnnotationFont", m_AnnotationFont);
            }
            set
            {
                m_AnnotationFont = RangeCheck("AnnotationFont", value);
            }
        }

        /// <summary>
        /// AnnotationLeftOffset is the horizontal offset in inches where the 
        /// annotation starts
        /// Valid values are from 0 thru 3000 
        /// </summary>
        public int? AnnotationLeftOffset
        {
            get
            {
                return Default("AnnotationLeftOffset", m_AnnotationLeftOffset);
            }
            set
            {
                m_AnnotationLeftOffset = RangeCheck("AnnotationLeftOffset", value);
            }
        }

        public int? AnnotationOffsetUnits
        {
            get
            {
                return Default("AnnotationOffsetUnits", m_AnnotationOffsetUnits);
            }
            set
            {
                m_AnnotationOffsetUnits = RangeCheck("AnnotationOffsetUnits", value);
            }
        }

        public int? AnnotationRotation
        {
            get
            {
                return Default("AnnotationRotation", m_AnnotationRotation);
            }
            set
            {
                m_AnnotationRotation = RangeCheck("AnnotationRotation", value);
            }
        }

        public string AnnotationString
        {
            get
            {
                return DefaultString("AnnotationString", m_AnnotationString);
            }
            set
            {
                m_AnnotationString = value;
            }
        }

        /// <summary>
        /// AnnotationTopOffset is the vertical offset in inches from the bottom
        /// of the page where the annotation starts
        /// Valid values are from 0 thru 3000 
        /// </summary>
        public int? AnnotationTopOffset
        {
            get
            {
                return Default("AnnotationTopOffset", m_AnnotationTopOffset);
            }
            set
            {
                m_AnnotationTopOffset = RangeCheck("AnnotationTopOffset", value);
            }
        }

        /// <summary>
        /// AnnotationPageIndexStartValue is the starting number for page level annotations
        /// </summary>
        public int? AnnotationPageIndexStartValue
        {
            get
            {
                return Default("AnnotationPageIndexStartValue", m_AnnotationPageIndexStartValue);
            }
            set
            {
                m_AnnotationPageIndexStartValue = RangeCheck("AnnotationPageIndexStartValue", value);
            }
        }


        /// <summary>
        /// Set to 1 to analyze the contents of an image and apply the 
        /// appropriate brightness setting.  If zero, a default brightness setting
        /// may be applied.
        /// 
        /// AutoBrightness is not implemented.
        /// 
        /// This field corresponds to VRS options 313.9.1 and 313.9.2
        /// </summary>
        public int? AutoBrightness
        {
            get
            {
                return Default("AutoBrightness", m_AutoBrightness);
            }
            set
            {
                m_AutoBrightness = RangeCheck("AutoBrightness", value);
            }
        }

        /// <summary>
        /// Set to 1 to analyze the contents of an image and apply the 
        /// appropriate contrast setting.
        /// 
        /// This field corresponds to VRS option 312.78.1
        /// </summary>
        public int? AutoContrast
        {
            get
            {
                return Default("AutoContrast", m_AutoContrast);
            }
            set
            {
                m_AutoContrast = RangeCheck("AutoContrast", value);
            }
        }

        public int? AutoCrop
        {
            get
            {
                return Default("AutoCrop", m_AutoCrop);
            }
            set
            {
                m_AutoCrop = RangeCheck("AutoCrop", value);
            }
        }

        /// <summary>
        /// Determines the sensitivity threshold for the conficence trap;
        /// Setting scaling ranges from Least Sensitive (0) to Most Sensitive (100) to apply a greater 
        /// or lesser degree of background removal  
        /// 
        /// This field corresponds to VRS option 414.0.X
        /// </summary>
        public int? AutoProfileConfidenceThreshold
        {
            get { return Default("AutoProfileConfidenceThreshold", m_AutoProfileConfidenceThreshold); }
            set
            {
                m_AutoProfileConfidenceThreshold = RangeCheck("AutoProfileConfidenceThreshold", value);
            }
        }

        /// <summary>
        /// If > 0, will automatically set scan and processing settings based on 
        /// available information prior to scanning a page to ensure the highest quality
        /// and accurate image.  Only valid in interactive mode.
        /// 
        /// This field corresponds to VRS option 414.0.X
        /// </summary>
        public int? AutoProfileEnable
        {
            get { return Default("AutoProfileEnable", m_AutoProfileEnable); }
            set
            {
                m_AutoProfileEnable = RangeCheck("AutoProfileEnable", value);
            }
        }

        /// <summary>
        /// Set to 1 to analyze the contents of an image and deskew it.
        /// 
        /// This field corresponds to VRS options 312.2.5, 312.2.6, 331.8.1.
        /// </summary>
        public int? AutoDeskew
        {
            get
            {
                return Default("AutoDeskew", m_AutoDeskew);
            }
            set
            {
                m_AutoDeskew = RangeCheck("AutoDeskew", value);
            }
        }

        public int? AutoOrientation
        {
            get
            {
                return Default("AutoOrientation", m_AutoOrientation);
            }
            set
            {
                m_AutoOrientation = RangeCheck("AutoOrientation", value);
            }
        }

        /// <summary>
        /// Set to true to only evaluate black and white images.
        /// 
        /// This field corresponds to VRS options 312.67.X
        /// </summary>
        public int? BarEnable
        {
            get
            {
                return Default("BarEnable", m_BarEnable);
            }
            set
            {
                m_BarEnable = RangeCheck("BarEnable", value);
            }
        }

        /// <summary>
        /// Set equal to 1 to use standard barcode reading.
        /// Set equal to 0 to use enhanced barcode reading.
        /// 
        /// This field corresponds to VRS options 312.A9.X and 312.68.X
        /// </summary>
        public int? BarAlg
        {
            get
            {
                return Default("BarAlg", m_BarAlg);
            }
            set
            {
                // Standard barcode reading (1) is rejected when running as Express.
                if( ToolkitManager.UsingEvvoNor && value == 1)
                {
                    throw new ToolkitException(this,
                        Resources.CannotSetBarAlgToStandardException);
                }
                else
                {
                    m_BarAlg = RangeCheck("BarAlg", value);
                }
            }
        }

        /// <summary>
        /// Set the minimum barcode size
        /// 
        /// This field corresponds to VRS options 312.66.3
        /// </summary>
        public int? BarHeight
        {
            get
            {
                return Default("BarHeight", m_BarHeight);
            }
            set
            {
                m_BarHeight = RangeCheck("BarHeight", value);
            }
        }

        /// <summary>
        /// Set to the minimum number of individual barcodes that must be
        /// contained in a single linear barcode.  For example, a linear
        /// barcode BarLength of 2 would mean two or more individual barcodes must be
        /// found for VRS to detect a linear barcode.
        /// 
        /// This field corresponds to VRS options 312.66.1
        /// </summary>
        public int? BarLength
        {
            get
            {
                return Default("BarLength", m_BarLength);
            }
            set
            {
                m_BarLength = RangeCheck("BarLength", value);
            }
        }

        /// <summary>
        /// Specifies the maximum number of PDF417 barcodes on a single line.
        /// Only applies to PDF417 scanning.
        /// 
        /// This field corresponds to VRS options 312.C3.5, 312.C3.6
        /// </summary>
        public int? BarMaxPerLine
        {
            get
            {
                return Default("BarMaxPerLine", m_BarMaxPerLine);
            }
            set
            {
                m_BarMaxPerLine = RangeCheck("BarMaxPerLine", value);
            }
        }

        /// <summary>
        /// Specifies the maximum number of barcodes to be scanned on a page
        /// 
        /// This field corresponds to VRS options 312.C3.4
        /// </summary>
        public int? BarMaxPerPage
        {
            get
            {
                return Default("BarMaxPerPage", m_BarMaxPerPage);
            }
            set
            {
                m_BarMaxPerPage = RangeCheck("BarMaxPerPage", value);
            }
        }
        /// <summary>
        /// Specifies which qualifiers are enabled for scanning.
        /// Currently only 32 is supported (which turns enhanced option on)
        /// Other Qualifiers are never and the parameter is being depreciated
        /// </summary>
        public int? BarQualifiers
        {
            get
            {
                return Default("BarQualifiers", m_BarQualifiers);
            }
            set
            {
                // Only 0 and 32 are accepted. Any other value, including null, throws.
                if( value == 0 || value == 32)
                {
                    m_BarQualifiers = value;
                }
                else
                {
                    throw new ToolkitException( this,
                        Resources.InvalidBarQualifiersException,
                        value );
                }
            }
        }
        /// <summary>
        /// Specifies the quality threshold of the barcode searching algorithms.
        /// 
        /// This field corresponds to VRS options 312.66.7
        ///
        /// </summary>
        public int? BarQuality
        {
            get
            {
                return Default("BarQuality", m_BarQuality);
            }
            set
            {
                m_BarQuality = RangeCheck("BarQuality", value);
            }
        }

        /// <summary>
        /// Set to define different properties
        /// 
        /// This field corresponds to VRS options 312.A9.X and 312.70.X
        /// </summary>
        public int? BarSearchDirection
        {
            get
            {
                return Default("BarSearchDirection", m_BarSearchDirection);
            }
            set
            {
                m_BarSearchDirection = RangeCheck("BarSearchDirection", value);
            }
        }

        /// <summary>
        /// Set bitmap for the type of barcode to be scanned (must set both BarAlg and BarType)
        /// 
        /// This is corresponds to VRS option 312.A9.X
        /// </summary>
        public int? BarType
        {
            get
            {
                return Default("BarType", m_BarType);
            }
            set
            {
                m_BarType = RangeCheck("BarType", value);
            }
        }

        /// <summary>
        /// Set to the minimum number of individual barcodes that must be
        /// contained in a single linear barcode.  For example, a linear
        /// barcode BarWidth of 2 would mean two or more individual barcodes must be
        /// found for VRS to detect a linear barcode.
        /// 
        /// This field corresponds to VRS options 312.66.2
        /// </summary>
        public int? BarWidth
        {
            get
            {
                return Default("BarWidth", m_BarWidth);
            }
            set
            {
                m_BarWidth = RangeCheck("BarWidth", value);
            }
        }

        /// <summary>
        /// Specifies whether or not to return the encoded Barcode binary value.  This setting does not affect
        /// the return of the recognized barcode value string.
        /// <b>This setting is non-functional at this time.</b>
        ///  
        /// This field corresponds to VRS option 312.A9.30
        /// </summary>
        public int? BarTextBase64
        {
            get
            {
                return Default("BarTextBase64", m_BarTextBase64);
            }
            set
            {
                m_BarTextBase64 = RangeCheck("BarTextBase64", value);
            }
        }

        /// <summary>
        /// Specifies whether background smoothing 1) does not execute, or 2) executes with a particular
        /// level of smoothing.
        /// 
        /// This field corresponds to VRS options 312.57.1 and 312.57.2 and 414.0.3
        /// </summary>
        public int? BGSmoothing
        {
            get
            {
                return Default("BGSmoothing", m_BGSmoothing);
            }
            set
            {
                m_BGSmoothing = RangeCheck("BGSmoothing", value);
            }
        }

        /// <summary>
        /// The _HW properties read and write the same field as the setting without the suffix,
        /// under the same range.
        /// </summary>
        public int? BGSmoothing_HW
        {
            get
            {
                return Default("BGSmoothing", m_BGSmoothing);
            }
            set
            {
                m_BGSmoothing = RangeCheck("BGSmoothing", value);
            }
        }

        /// <summary>
        /// Set to 1 to enable background smoothing for images that contain
        /// aggressive image content such as blue dithering, etc.  This setting
        /// must be enabled in conjunction with BGSmoothing.
        /// 
        /// This field corresponds to VRS option 312.57.3
        /// </summary>
        public int? BGSmoothingAggr
        {
            get
            {
                return Default("BGSmoothingAggr", m_BGSmoothingAggr);
            }
            set
            {
                m_BGSmoothingAggr = RangeCheck("BGSmoothingAggr", value);
            }
        }

        public int? BGSmoothingAggr_HW
        {
            get
            {
                return Default("BGSmoothingAggr", m_BGSmoothingAggr);
            }
            set
            {
                m_BGSmoothingAggr = RangeCheck("BGSmoothingAggr", value);
            }
        }

        /// <summary>
        /// Set to 1 to enable background smoothing for images that contain
        /// aggressive images such as blue dithering, etc.  This setting must
        /// be enabled in conjunction with BGSmoothing
        /// 
        /// This field corresponds to VRS option 312.57.3
        /// </summary>
        public int? BGSmoothingColor
        {
            get
            {
                return Default("BGSmoothingColor", m_BGSmoothingColor);
            }
            set
            {
                m_BGSmoothingColor = RangeCheck("BGSmoothingColor", value);
            }
        }

        public int? BGSmoothingColor_HW
        {
            get
            {
                return Default("BGSmoothingColor", m_BGSmoothingColor);
            }
            set
            {
                m_BGSmoothingColor = RangeCheck("BGSmoothingColor", value);
            }
        }

        /// <summary>
        /// Set to 1 to make the background white when running background
        /// smoothing.
        /// 
        /// This field corresponds to VRS options 312.133.X
        /// </summary>
        public int? BGSnapToWhite
        {
            get
            {
                return Default("BGSnapToWhite", m_BGSnapToWhite);
            }
            set
            {
                m_BGSnapToWhite = RangeCheck("BGSnapToWhite", value);
            }
        }

        public int? BGSnapToWhite_HW
        {
            get
            {
                return Default("BGSnapToWhite", m_BGSnapToWhite);
            }
            set
            {
                m_BGSnapToWhite = RangeCheck("BGSnapToWhite", value);
            }
        }

        /// <summary>
        /// Set to 1 to make the background black when running background
        /// smoothing.
        /// 
        /// This field corresponds to VRS option 312.11.1
        /// </summary>
        public int? BlackBG
        {
            get
            {
                return Default("BlackBG", m_BlackBG);
            }
            set
            {
                m_BlackBG = RangeCheck("BlackBG", value);
            }
        }

        /// <summary>
        /// BlnkPgCtntSensitivity - The sensitivity level for blank page detection using the content of the image
        /// Valid values (low, medium, high)
        /// Low - Only detect blank pages that are very easily identified and without any content of any kind
        /// High - Device will identify any page that has little to no content that may or may not be readable or identified by OCR
        /// This field corresponds to VRS option 413.0.X
        /// </summary>
        public int? BlnkPgCtntSensitivity
        {
            get { return Default("BlnkPgCtntSensitivity", m_BlnkPgCtntSensitivity); }
            set { m_BlnkPgCtntSensitivity = RangeCheck("BlnkPgCtntSensitivity", value); }
        }

        /// <summary>
        /// To be wired up with the HBP API to enable blank page deletion
        /// and saved to CPS in order to receive an argument in the command line
        /// This field corresponds to VRS option 413.0.X
        /// </summary>
        public int? BlnkPgDeletion
        {
            get { return Default("BlnkPgDeletion", m_BlnkPgDeletion); }
            set { m_BlnkPgDeletion = RangeCheck("BlnkPgDeletion", value); }
        }

        public int? BlnkPgDetection
        {
            get { return Default("BlnkPgDetection", m_BlnkPgDetection); }
            set { m_BlnkPgDetection = RangeCheck("BlnkPgDetection", value); }
        }

        public int? CHealthEnable
        {
            get { return Default("CHealthEnable", m_CHealthEnable); }
            set { m_CHealthEnable = RangeCheck("CHealthEnable", value); }
        }

        public int? CDumpImgDumpSrcImages
        {
            get { return Default( "CDumpImgDumpSrcImages", m_CDumpImgDumpSrcImages); }
            set { m_CDumpImgDumpSrcImages = RangeCheck("CDumpImgDumpSrcImages", value); }
        }

        /// <summary>
        /// No default applies to this path, so it stays null until set.
        /// </summary>
        public string CDumpImgDumpedImgPath
        {
            get { return m_CDumpImgDumpedImgPath; }
            set { m_CDumpImgDumpedImgPath = (value); }
        }

        public int? CDumpImgDumpedImgSequence
        {
            get { return Default("CDumpImgDumpedImgSequence", m_CDumpImgDumpedImgSequence); }
            set { m_CDumpImgDumpedImgSequence = RangeCheck("CDumpImgDumpedImgSequence", value); }
        }


        public int? MultiFeedTrap
        {
            get { return Default("MultiFeedTrap", m_MultiFeedTrap); }
            set { m_MultiFeedTrap = RangeCheck("MultiFeedTrap", value); }
        }

        public int? I600Multicore
        {
            get { return Default("I600Multicore", m_I600Multicore); }
            set { m_I600Multicore = RangeCheck("I600Multicore", value); }
        }

        public int? DorvolinScsiErrRecEnable
        {
            get { return Default("DorvolinScsiErrRecEnable", m_DorvolinScsiErrRecEnable); }
            set { m_DorvolinScsiErrRecEnable = RangeCheck("DorvolinScsiErrRecEnable", value); }
        }

        public int? MultiFeedTrapModeCap
        {
            get {

                return Default("MultiFeedTrapModeCap", m_MultiFeedTrapModeCap); }
            set { m_MultiFeedTrapModeCap = RangeCheck("MultiFeedTrapModeCap", value); }
        }

        public int? BOORTrapEnable
        {
            get { return Default("BOORTrapEnable", m_BOORTrapEnable); }
            set { m_BOORTrapEnable = RangeCheck("BOORTrapEnable", value); }
        }

        public int? BOORTrapThreshold
        {
            get { return Default("BOORTrapThreshold", m_BOORTrapThreshold); }
            set { m_BOORTrapThreshold = RangeCheck("BOORTrapThreshold", value); }
        }

        /// <summary>
        /// Applies a black-and white brightness setting to a scanned page.  The setting
        /// must be in the range of -1024 to 1023.
        /// 
        /// This corresponds to VRS option 312.79.X
        /// </summary>
        public int? BWBrightness
        {
            get
            {
                return Default("BWBrightness", m_BWBrightness);
            }
            set
            {
                m_BWBrightness = RangeCheck("BWBrightness", value);
            }
        }


        /// <summary>
        /// Applies a black-and-white contrast setting to a scanned page.  The setting
        /// can range from -512 to 511.
        /// 
        /// This corresponds to VRS option 312.80.X
        /// </summary>
        public int? BWContrast
        {
            get
            {
                return Default("BWContrast", m_BWContrast);
            }
            set
            {
                m_BWContrast = RangeCheck("BWContrast", value);
            }
        }

        /// <summary>
        /// Applicable only to reprocessing, an input clip rectangle may be
        /// provided in CLIP_HEIGHT, CLIP_WIDTH, CLIP_TOP and CLIP_LEFT.
        /// The values are in units of inches*1000 relative to the upper
        /// left corner of the image.  Setting this field to 1 causes the
        /// clipping rectangle values to be popagated to the output image,
        /// and related operations that require this information; such
        /// as odering the front and back images to be side by side or
        /// stacked in the merge operation. Setting this field to 0 will
        /// cause the clipping rectangle to not be modified.  To specify
        /// the exact clipping rectangle, the clipping rectangle values
        /// must be specified and this value set to 0.
        /// 
        /// The left and right floating point clipping rectangle values must
        /// not exceed the input image width. If this occurs the clipping
        /// rectangle values will be calculated in the output space.
        ///
        /// The clip height and width cannot exceed the input image size and
        /// the height and width will be calculated to the nearest legal                                  
        /// clip rectangle. 0, 0 values for width and height are illegal and
        /// will return an error.  If the clip value exceeds the page content
        /// the image may have no content and no error will occur.
        /// 
        /// This corresponds to VRS option 312.148.1
        /// </summary>
        public int? ClipEnable
        {
            get
            {
                return Default("ClipEnable", m_ClipEnable);
            }
            set
            {
                int intValue;
                // The cast throws on a null value, so a clip field cannot be cleared through its
                // property.
                intValue = (int)RangeCheck("ClipEnable", value);
                if ( intValue != m_ClipEnable)
                {
                    m_ClipEnable = intValue;
                    // The crop rectangle is rebuilt only when the value actually changes, which
                    // keeps CropRectangle and the clip fields in step.
                    m_CropRectangle = CreateRectangleFromClip();
                }
            }
        }

        /// <summary>
        /// Applicable only to reprocessing, an input clip rectangle may be
        /// provided in CLIP_HEIGHT, CLIP_WIDTH, CLIP_TOP and CLIP_LEFT.
        /// The values are in units of inches*1000 relative to the upper
        /// left corner of the image.  Setting this field to 1 causes the
        /// clipping rectangle values to be popagated to the output image,
        /// and related operations that require this information; such
        /// as odering the front and back images to be side by side or
        /// stacked in the merge operation. Setting this field to 0 will
        /// cause the clipping rectangle to not be modified.  To specify
        /// the exact clipping rectangle, the clipping rectangle values
        /// must be specified and this value set to 0.
        /// 
        /// The left and right floating point clipping rectangle values must
        /// not exceed the input image width. If this occurs the clipping
        /// rectangle values will be calculated in the output space.
        ///
        /// The clip height and width cannot exceed the input image size and
        /// the height and width will be calculated to the nearest legal
        /// clip rectangle.  0, 0 values for width and height are illegal
        /// and will return an error.  If the clip value exceeds the page
        /// content the image may have no content and no error will occur.
        ///
        /// This corresponds to VRS option 312.131.X
        /// </summary>
        public int? ClipLeft
        {
            get
            {
                return Default("ClipLeft", m_ClipLeft);
            }
            set
            {
                int intValue;
                intValue = (int)RangeCheck("ClipLeft", value);
                if (intValue != m_ClipLeft)
                {
                    m_ClipLeft = intValue;
                    m_CropRectangle = CreateRectangleFromClip();
                }
            }
        }

        /// <summary>
        /// Applicable only to reprocessing, an input clip rectangle may be
        /// provided in CLIP_HEIGHT, CLIP_WIDTH, CLIP_TOP and CLIP_LEFT.
        /// The values are in units of inches*1000 relative to the upper
        /// left corner of the image.  Setting this field to 1 causes the
        /// clipping rectangle values to be popagated to the output image,
        /// and related operations that require this information; such
        /// as odering the front and back images to be side by side or
        /// stacked in the merge operation. Setting this field to 0 will
        /// cause the clipping rectangle to not be modified.  To specify
        /// the exact clipping rectangle, the clipping rectangle values
        /// must be specified and this value set to 0.
        /// 
        /// The left and right floating point clipping rectangle values must
        /// not exceed the input image width. If this occurs the clipping
        /// rectangle values will be calculated in the output space.
        ///
        /// The clip height and width cannot exceed the input image size and
        /// the height and width will be calculated to the nearest legal
        /// clip rectangle.  0, 0 values for width and height are illegal
        /// and will return an error.  If the clip value exceeds the page
        /// content the image may have no content and no error will occur.
        ///
        /// This corresponds to VRS option 312.134.X
        /// </summary>
        public int? ClipHeight
        {
            get
            {
                return Default("ClipHeight", m_ClipHeight);
            }
            set
            {
                int intValue;
                intValue = (int)RangeCheck("ClipHeight", value);
                if (intValue != m_ClipHeight)
                {
                    m_ClipHeight = intValue;
                    m_CropRectangle = CreateRectangleFromClip();
                }
            }
        }

        /// <summary>
        /// Applicable only to reprocessing, an input clip rectangle may be
        /// provided in CLIP_HEIGHT, CLIP_WIDTH, CLIP_TOP and CLIP_LEFT.
        /// The values are in units of inches*1000 relative to the upper
        /// left corner of the image.  Setting this field to 1 causes the
        /// clipping rectangle values to be popagated to the output image,
        /// and related operations that require this information; such
        /// as odering the front and back images to be side by side or
        /// stacked in the merge operation. Setting this field to 0 will
        /// cause the clipping rectangle to not be modified.  To specify
        /// the exact clipping rectangle, the clipping rectangle values
        /// must be specified and this value set to 0.
        /// 
        /// The left and right floating point clipping rectangle values must
        /// not exceed the input image width. If this occurs the clipping
        /// rectangle values will be calculated in the output space.
        ///
        /// The clip height and width cannot exceed the input image size and
        /// the height and width will be calculated to the nearest legal
        /// clip rectangle.  0, 0 values for width and height are illegal
        /// and will return an error.  If the clip value exceeds the page
        /// content the image may have no content and no error will occur.
        ///
        /// This corresponds to VRS option 312.132.X
        /// </summary>
        public int? ClipTop
        {
            get
            {
                return Default("ClipTop", m_ClipTop);
            }
            set
            {
                int intValue;
                intValue = (int)RangeCheck("ClipTop", value);
                if (intValue != m_ClipTop)
                {
                    m_ClipTop = intValue;
                    m_CropRectangle = CreateRectangleFromClip();
                }
            }
        }

        /// <summary>
        /// Applicable only to reprocessing, an input clip rectangle may be
        /// provided in CLIP_HEIGHT, CLIP_WIDTH, CLIP_TOP and CLIP_LEFT.
        /// The values are in units of inches*1000 relative to the upper
        /// left corner of the image.  Setting this field to 1 causes the
        /// clipping rectangle values to be popagated to the output image,
        /// and related operations that require this information; such
        /// as odering the front and back images to be side by side or
        /// stacked in the merge operation. Setting this field to 0 will
        /// cause the clipping rectangle to not be modified.  To specify
        /// the exact clipping rectangle, the clipping rectangle values
        /// must be specified and this value set to 0.
        /// 
        /// The left and right floating point clipping rectangle values must
        /// not exceed the input image width. If this occurs the clipping
        /// rectangle values will be calculated in the output space.
        ///
        /// The clip height and width cannot exceed the input image size and
        /// the height and width will be calculated to the nearest legal
        /// clip rectangle.  0, 0 values for width and height are illegal
        /// and will return an error.  If the clip value exceeds the page
        /// content the image may have no content and no error will occur.
        ///
        /// This corresponds to VRS option 312.135.X
        /// </summary>
        public int? ClipWidth
        {
            get
            {
                return Default("ClipWidth", m_ClipWidth);
            }
            set
            {
                int intValue;
                intValue = (int)RangeCheck("ClipWidth", value);
                if (intValue != m_ClipWidth)
                {
                    m_ClipWidth = intValue;
                    m_CropRectangle = CreateRectangleFromClip();
                }
            }
        }

        private Rectangle CreateRectangleFromClip()
        {
            // With clipping enabled, all four clip fields must already be set, or .Value throws.
            // This matters when ClipEnable is set to 1 before the coordinates.
            if (m_ClipEnable == null || m_ClipEnable == 0)
            {
                return Rectangle.Empty;
            }

            return new Rectangle(m_ClipLeft.Value, m_ClipTop.Value, m_ClipWidth.Value, m_ClipHeight.Value);
        }
        


        /// <summary>
        /// Enable picking for a front side page
        /// 
        /// This corresponds to VRS option 312.142.1
        /// </summary>
        public int? PickingEnableF
        {
            get
            {
                return Default("PickingEnableF", m_PickingEnableF);
            }
            set
            {
                int intValue;
                intValue = (int)RangeCheck("PickingEnableF", value);
                if (intValue != m_PickingEnableF)
                {
                    m_PickingEnableF = intValue;
                }

            }
        }

        /// <summary>
        /// Height of region that will be scanned for a front side page
        ///
        /// This corresponds to VRS option 312.144.1
        /// </summary>
        public int? PickingTopF
        {
            get
            {
                return Default("PickingTopF", m_PickingTopF);
            }
            set
            {
                int intValue;
                intValue = (int)RangeCheck("PickingTopF", value);
                if (intValue != m_PickingTopF)
                {
                    m_PickingTopF = intValue;
                }

            }
        }

        /// <summary>
        /// Width of region that will be scanned for a front side page
        /// 
        /// This corresponds to VRS option 312.143.1
        /// </summary>
        public int? PickingLeftF
        {
            get
            {
                return Default("PickingLeftF", m_PickingLeftF);
            }
            set
            {
                int intValue;
                intValue = (int)RangeCheck("PickingLeftF", value);
                if (intValue != m_PickingLeftF)
                {
                    m_PickingLeftF = intValue;
                }

            }
        }

        /// <summary>
        /// Width of region that will be scanned for a front side page
        /// 
        /// This corresponds to VRS option 312.146.1
        /// </summary>
        public int? PickingWidthF
        {
            get
            {
                return Default("PickingWidthF", m_PickingWidthF);
            }
            set
            {
                int intValue;
                intValue = (int)RangeCheck("PickingWidthF", value);
                if (intValue != m_PickingWidthF)
                {
                    m_PickingWidthF = intValue;
                }

            }
        }

        /// <summary>
        /// Height of region that will be scanned for a front side page
        /// 
        /// This corresponds to VRS option 312.145.1
        /// </summary>
        public int? PickingHeightF
        {
            get
            {
                return Default("PickingHeightF", m_PickingHeightF);
            }
            set
            {
                int intValue;
                intValue = (int)RangeCheck("PickingHeightF", value);
                if (intValue != m_PickingHeightF)
                {
                    m_PickingHeightF = intValue;
                }

            }
        }

        /// <summary>
        /// Units used for the front page picking coordinates
        /// 
        /// This corresponds to VRS option 312.141.1
        /// </summary>
        public int? PickingUnitF
        {
            get
            {
                return Default("PickingUnitF", m_PickingUnitF);
            }
            set
            {
                int intValue;
                intValue = (int)RangeCheck("PickingUnitF", value);
                if (intValue != m_PickingUnitF)
                {
                    m_PickingUnitF = intValue;
                }

            }
        }

        /// <summary>
        /// Enable picking for a back side page
        /// 
        /// This corresponds to VRS option 312.142.2
        /// </summary>
        public int? PickingEnableB
        {
            get
            {
                return Default("PickingEnableB", m_PickingEnableB);
            }
            set
            {
                int intValue;
                intValue = (int)RangeCheck("PickingEnableB", value);
                if (intValue != m_PickingEnableB)
                {
                    m_PickingEnableB = intValue;
                }

            }
        }

        /// <summary>
        /// Height of region that will be scanned for a back side page
        /// 
        /// This corresponds to VRS option 312.144.2
        /// </summary>
        public int? PickingTopB
        {
            get
            {
                return Default("PickingTopB", m_PickingTopB);
            }
            set
            {
                int intValue;
                intValue = (int)RangeCheck("PickingTopB", value);
                if (intValue != m_PickingTopB)
                {
                    m_PickingTopB = intValue;
                }

            }
        }

        /// <summary>
        /// Width of region that will be scanned for a back side page
        /// 
        /// This corresponds to VRS option 312.143.2
        /// </summary>
        public int? PickingLeftB
        {
            get
            {
                return Default("PickingLeftB", m_PickingLeftB);
            }
            set
            {
                int intValue;
                intValue = (int)RangeCheck("PickingLeftB", value);
                if (intValue != m_PickingLeftB)
                {
                    m_PickingLeftB = intValue;
                }

            }
        }

        /// <summary>
        /// Width of region that will be scanned for a back side page
        /// 
        /// This corresponds to VRS option 312.146.2
        /// </summary>
        public int? PickingWidthB
        {
            get
            {
                return Default("PickingWidthB", m_PickingWidthB);
            }
            set
            {
                int intValue;
                intValue = (int)RangeCheck("PickingWidthB", value);
                if (intValue != m_PickingWidthB)
                {
                    m_PickingWidthB = intValue;
                }

            }
        }

        /// <summary>
        /// Height of region that will be scanned for a back side page
        /// 
        /// This corresponds to VRS option 312.145.2
        /// </summary>
        public int? PickingHeightB
        {
            get
            {
                return Default("PickingHeightB", m_PickingHeightB);
            }
            set
            {
                int intValue;
                intValue = (int)RangeCheck("PickingHeightB", value);
                if (intValue != m_PickingHeightB)
                {
                    m_PickingHeightB = intValue;
                }

            }
        }

        /// <summary>
        /// Units used for the back page picking coordinates
        /// 
        /// This corresponds to VRS option 312.141.2
        /// </summary>
        public int? PickingUnitB
        {
            get
            {
                return Default("PickingUnitB", m_PickingUnitB);
            }
            set
            {
                int intValue;
                intValue = (int)RangeCheck("PickingUnitB", value);
                if (intValue != m_PickingUnitB)
                {
                    m_PickingUnitB = intValue;
                }

            }
        }

        /// <summary>
        /// Specify what scan settings to use for scanning when picking is enabled (either:
        /// 0 = current scan settings, 1 = same scan settings for picking
        /// 
        /// This corresponds to VRS option 312.147.X
        /// </summary>
        public int? PickingDPISetting
        {
            get
            {
                return Default("PickingDPISetting", m_PickingDPISetting);
            }
            set
            {
                int intValue;
                intValue = (int)RangeCheck("PickingDPISetting", value);
                if (intValue != m_PickingDPISetting)
                {
                    m_PickingDPISetting = intValue;
                }

            }
        }

        /// <summary>
        /// DPI for the vertical axis for picking
        /// 
        /// This corresponds to VRS option 312.154.X
        /// </summary>
        public int? DDPIV
        {
            get
            {
                return Default("DDPIV", m_DDPIV);
            }
            set
            {
                int intValue;
                intValue = (int)RangeCheck("DDPIV", value);
                if (intValue != m_DDPIV)
                {
                    m_DDPIV = intValue;
                }

            }
        }

        /// <summary>
        /// DPI for the horizontal axis for picking
        /// 
        /// This corresponds to VRS option 312.155.X
        /// </summary>
        public int? DDPIH
        {
            get
            {
                return Default("DDPIH", m_DDPIH);
            }
            set
            {
                int intValue;
                intValue = (int)RangeCheck("DDPIH", value);
                if (intValue != m_DDPIH)
                {
                    m_DDPIH = intValue;
                }

            }
        }

        /// <summary>
        /// Applies a color brightness setting to a scanned page.
        /// The setting must be in the range -512 to 512
        /// This setting will affect both color and grayscale images.
        /// 
        /// This corresponds to VRS option 312.129.1
        /// </summary>
        public int? ColorBrightness
        {
            get
            {
                return Default("ColorBrightness", m_ColorBrightness);
            }
            set
            {
                m_ColorBrightness = RangeCheck("ColorBrightness", value);
            }
        }

        /// <summary>
        /// Enables or disables the color confidence trap, which analyzes the color
        /// in a color or grayscale image and positions it as either color or grayscale,
        /// depending on the threshold value of the ColorConfTrapThreshold setting.
        /// 
        /// This corresponds to VRS option 312.0.X
        /// </summary>
        public int? ColorConfTrapEnable
        {
            get { return Default("ColorConfTrapEnable", m_ColorConfTrapEnable); }
            set { m_ColorConfTrapEnable = RangeCheck("ColorConfTrapEnable", value); }
        }

        /// <summary>
        /// Determines the threshold value of the confidence trap
        /// 
        /// This corresponds to VRS option 312.0.X
        /// </summary>
        public int? ColorConfTrapThreshold
        {
            get { return Default("ColorConfTrapThreshold", m_ColorConfTrapThreshold); }
            set { m_ColorConfTrapThreshold = RangeCheck("ColorConfTrapThreshold", value); }
        }

        /// <summary>
        /// Specifies how aggressive content detection should be executed.  The higher
        /// the value will catch more lighter and less-distinct portions of an image.
        /// 
        /// This corresponds to VRS option 414.0.X
        /// </summary>
        public int? ColorConfidence
        {
            get
            {
                return Default("ColorConfidence", m_ColorConfidence);
            }
            set
            {
                m_ColorConfidence = RangeCheck("ColorConfidence", value);
            }
        }

        /// <summary>
        /// Specifies how aggressive color content detection should be executed.  A higher value
        /// will catch more faint color such as yellow marker, etc.  It will do this at the price 
        /// of identifying a lighter gray image as a color image.
        /// 
        /// Clear4 content aggressiveness.
        /// 
        /// This corresponds to VRS option 314.3.41
        /// </summary>
        public int? ColorContentAggr
        {
            get {
                return Default("ColorContentAggr", m_ColorContentAggr);
            }
            set {
                m_ColorContentAggr = RangeCheck("ColorContentAggr", value);
            }
        }

        public int? ColorContentAggr_HW
        {
            get
            {
                return Default("ColorContentAggr", m_ColorContentAggr);
            }
            set
            {
                m_ColorContentAggr = RangeCheck("ColorContentAggr", value);
            }
        }

        /// <summary>
        /// Applies a color contrast setting to a scanned page.
        /// The setting must be in the range -256 to 255.
        /// This setting will affect both color and grayscale images.
        /// 
        /// This corresponds to VRS option .312.131.X
        /// </summary>
        public int? ColorContrast
        {
            get
            {
                return Default("ColorContrast", m_ColorContrast);
            }
            set
            {
                m_ColorContrast = RangeCheck("ColorContrast", value);
            }
        }

        
        /// <summary>
        /// If > 0, inspects documents for non-useful information.
        /// If 2, color is maintained and uses fine-tuned sensitivity.
        /// This corresponds to VRS option 314.3.X
        /// </summary>
        public int? ColorDetect
        {
            get
            {
                return Default("ColorDetect", m_ColorDetect);
            }
            set
            {
                m_ColorDetect = RangeCheck("ColorDetect", value);
            }
        }

        public int? ColorDetect_HW
        {
            get
            {
                return Default("ColorDetect", m_ColorDetect);
            }
            set
            {
                m_ColorDetect = RangeCheck("ColorDetect", value);
            }
        }

        /// <summary>
        /// Controls the method in which the scanner picks color pages.
        /// If = 0, uses traditional color detection.
        /// If = 1, color when it sees red.
        /// If = 2, color when it sees blue.
        /// If = 3, color when it sees red or blue.
        /// Only used when ColorDetect = 2.
        /// If operating in the "I600SP_CCC" profile/driver mode,
        /// I600 scanners can set Color Detect to 3.
        /// This corresponds to VRS option 3.3.X
        /// </summary>
        public int? ColorDetectColorChoice
        {
            get
            {
                return Default("ColorDetectColorChoice", m_ColorDetectColorChoice);
            }
            set
            {
                m_ColorDetectColorChoice = RangeCheck("ColorDetectColorChoice", value);
            }
        }

        public int? ColorDetectColorChoice_HW
        {
            get
            {
                return Default("ColorDetectColorChoice", m_ColorDetectColorChoice);
            }
            set
            {
                m_ColorDetectColorChoice = RangeCheck("ColorDetectColorChoice", value);
            }
        }

        /// <summary>
        /// Applies a color gamma setting to a scanned page.
        /// The setting must be in the range -128 to 127.
        /// This setting will affect both color and grayscale images.
        /// 
        /// This corresponds to VRS option 312.136.X
        /// </summary>
        public int? ColorGamma
        {
            get
            {
                return Default("ColorGamma", m_ColorGamma);
            }
            set
            {
                m_ColorGamma = RangeCheck("ColorGamma", value);
            }
        }

        /// <summary>
        /// Specifies if the image should be scanned color, gray scale, bitonal,
        /// or auto detected.
        /// When auto detect is specified, based on the scanner capabilities
        /// the correct option will be chosen.  If BlackBG is true, it will
        /// return color
        /// 
        /// This corresponds to VRS option 312.22.2
        /// </summary>
        public int? ColorMode
        {
            get
            {
                return Default("ColorMode", m_ColorMode);
            }
            set
            {
                m_ColorMode = RangeCheck("ColorMode", value);
            }
        }

        // Same as ColorMode, except that scanning may overwrite ColorMode, while UserColorMode is not modified by scanning.
        public int? UserColorMode
        {
            get
            {
                return Default("UserColorMode", m_UserColorMode);
            }
            set
            {
                m_UserColorMode = RangeCheck("UserColorMode", value);
            }
        }


        /// <summary>
        /// Determines if small content objects, like noise, bleedthru, marks, etc,
        /// are removed in the background image.
        /// 0 no action
        /// 1 low sensitivity
        /// 2 medium sensitivity
        /// 3 high sensitivity.
        /// 
        /// This corresponds to VRS option 415.0.X
        /// </summary>
        public int? ColorSmallObject
        {
            get
            {
                return Default("ColorSmallObject", m_ColorSmallObject);
            }
            set
            {
                m_ColorSmallObject = RangeCheck("ColorSmallObject", value);
            }
        }

        public int? ColorSmallObject_HW
        {
            get
            {
                return Default("ColorSmallObject", m_ColorSmallObject);
            }
            set
            {
                m_ColorSmallObject = RangeCheck("ColorSmallObject", value);
            }
        }

        /// <summary>
        /// COLR_SMALL_OBJ_AGGR: If "COLR_SMALL_OBJ" setting is set to zero,
        /// then this field is ignored.
        /// Determines the aggressive level for removing small content
        /// objects from the background.
        /// Valid Range 0 - 100
        ///             0: Minimal detection     -> More content remains
        ///             100: Max detection       -> More content is removed
        /// "COLR_SMALL_OBJ_AGGR" and "COLR_SMALL_OBJ" (if set to 2) and
        /// "COLR_IMPROV_SNAP_TO_WHITE" settings must be set to
        /// appropriate values before this command to be effective.
        /// 
        /// This corresponds to VRS option 415.0.X
        /// </summary>
        public int? ColorSmallObjectAggr
        {
            get
            {
                return Default("ColorSmallObjectAggr", m_ColorSmallObjectAggr);
            }
            set
            {
                m_ColorSmallObjectAggr = RangeCheck("ColorSmallObjectAggr", value);
            }
        }

        public int? ColorSmallObjectAggr_HW
        {
            get
            {
                return Default("ColorSmallObjectAggr", m_ColorSmallObjectAggr);
            }
            set
            {
                m_ColorSmallObjectAggr = RangeCheck("ColorSmallObjectAggr", value);
            }
        }

        /// <summary>
        /// Determines the quality of JPEG images.
        /// Values from 0 to 100: 0=low quality 100=high quality
        /// If 100, images are saved raw with no compression.
        /// When greater than 50, quantization tables are modified for
        /// less compression artifacts.
        /// 
        /// This corresponds to VRS option 331.6.X
        /// </summary>
        public int? CompressionQuality
        {
            get
            {
                return Default("CompressionQuality", m_CompressionQuality);
            }
            set
            {
                m_CompressionQuality = RangeCheck("CompressionQuality", value);
            }
        }

        /// <summary>
        /// Control the sensitivity of background image cleanup when executing
        /// improved content detection.  Higher settings will reduce the amount
        /// of bleedthrough artifacts, illumination differences, and background
        /// imperfections, but may result in complete background removal.
        /// 
        /// Conservative to Aggressive(0-3).
        /// 
        /// This corresponds to VRS option 414.0.X
        /// </summary>
        public int? ContrastSensitivity
        {
            get
            {
                return Default("ContrastSensitivity", m_ContrastSensitivity);
            }
            set
            {
                m_ContrastSensitivity = RangeCheck("ContrastSensitivity", value);
            }
        }

        /// <summary>
        /// Determines the state of the color orientation polling trap for charge coupled
        /// devices
        /// 
        /// This corresponds to VRS option 312.0.X
        /// </summary>
        public int? COORTrapEnable
        {
            get {
                    return Default("COORTrapEnable", m_COORTrapEnable);
                }
            set { m_COORTrapEnable = RangeCheck("COORTrapEnable", value); }
        }

        /// <summary>
        /// Generates a sensitivity threshold for a flip trap (flip front to back when content is
        /// is detected at an unexpected orientation)
        /// 
        /// This corresponds to VRS option 312.0.X
        /// </summary>
        public int? COORTrapThreshold
        {
            get
            {
                return Default("COORTrapThreshold", m_COORTrapThreshold);
            }
            set { m_COORTrapThreshold = RangeCheck("COORTrapThreshold", value); }
        }

        /// <summary>
        /// Specifies if the image should be cropped to the crop rectangle.
        /// 
        /// This corresponds to VRS options 312.148.X, 312.131-134.X
        /// </summary>
        public Rectangle CropRectangle
        {
            get
            {
                return m_CropRectangle;
            }
            set
            {
                if (value != m_CropRectangle)
                {
                    m_CropRectangle = value;

                    // Rectangle.Empty means no clipping. Any other rectangle enables clipping and
                    // copies its edges into the clip fields directly, without RangeCheck.
                    if (m_CropRectangle == Rectangle.Empty)
                    {
                        m_ClipEnable = 0;
                    }
                    else
                    {
                        m_ClipEnable = 1;
                        m_ClipLeft = m_CropRectangle.X;
                        m_ClipTop = m_CropRectangle.Y;
                        m_ClipWidth = m_CropRectangle.Width;
                        m_ClipHeight = m_CropRectangle.Height;
                    }
                }
            }
        }

        /// <summary>
        /// Specifies the aggressiveness level in the deskewing algorithm used
        /// to measure skew based on content pixels.
        /// 
        /// This corresponds to VRS option 312.28.X
        /// </summary>
        public int? DeskewContent
        {
            get
            {
                return Default("DeskewContent", m_DeskewContent);
            }
            set
            {
                m_DeskewContent = RangeCheck("DeskewContent", value);
            }
        }

        /// <summary>
        /// Specifies the aggressiveness level in the deskewing algorithm
        /// used to measure skew based on the edge of the page.
        /// 
        /// This corresponds to VRS option 312.27.X
        /// </summary>
        public int? DeskewEdges
        {
            get
            {
                return Default("DeskewEdges", m_DeskewEdges);
            }
            set
            {
                m_DeskewEdges = RangeCheck("DeskewEdges", value);
            }
        }

        /// <summary>
        /// Set to 1 to enable character despeckling.
        /// This field corresponds to VRS options 312.4.X
        /// </summary>
        public int? DespeckleEnable
        {
            get
            {
                return Default("DespeckleEnable", m_DespeckleEnable);
            }
            set
            {
                m_DespeckleEnable = RangeCheck("DespeckleEnable", value);
            }
        }

        /// <summary>
        /// If > 0, turns on high-performance despeckling and uses lines as
        /// units of measurement.
        /// Valid values range from 0 to 100.
        /// This field corresponds to VRS options 312.409.X
        /// </summary>
        public int? DespeckleAggr
        {
            get
            {
                return Default("DespeckleAggr", m_DespeckleAggr);
            }
            set
            {
                m_DespeckleAggr = RangeCheck("DespeckleAggr", value);
            }
        }

        /// <summary>
        /// Set to 1 to enable aggressive despeckling.
        /// This field corresponds to VRS options 312.14.X
        /// </summary>
        public int? DespeckleHeight
        {
            get
            {
                // SupplyDefault is turned off briefly so that Default() reports whether
                // DespeckleAggr was explicitly set rather than defaulted. The previous flag is
                // restored before any further call that depends on it.
                bool originalSupplyDefault = SupplyDefault;
                SupplyDefault = false;

                bool despeckleAggrIsSet = (Default("DespeckleAggr", m_DespeckleAggr) != null);

                SupplyDefault = originalSupplyDefault;

                // An explicit DespeckleAggr overrides the stored height, and the size is derived
                // from it and the scan DPI.
                if( despeckleAggrIsSet)
                {
                    return DespeckleAggrToSize( DespeckleAggr.Value);
                }
                else
                {
                    return Default("DespeckleHeight", m_DespeckleHeight); ;
                }
            }
            set
            {
                m_DespeckleHeight = RangeCheck("DespeckleHeight", value);
            }
        }

        /// <summary>
        /// Set to 1 to enable aggressive despeckling.
        /// This field corresponds to VRS options 312.13.X
        /// </summary>
        public int? DespeckleWidth
        {
            get
            {
                // Same check as DespeckleHeight: an explicit DespeckleAggr overrides the stored
                // width.
                bool originalSupplyDefault = SupplyDefault;
                SupplyDefault = false;

                bool despeckleAggrIsSet = (Default("DespeckleAggr", m_DespeckleAggr) != null);

                SupplyDefault = originalSupplyDefault;

                if (despeckleAggrIsSet)
                {
                    return DespeckleAggrToSize(DespeckleAggr.Value);
                }
                else
                {
                    return Default("DespeckleWidth", m_DespeckleWidth);
                }
            }
            set
            {
                m_DespeckleWidth = RangeCheck("DespeckleWidth", value);
            }
        }

        /// <summary>
        /// When greater than 1, scanner will convert black and white images
        /// with an edge clean-up algorithm.  Higher values will result in more
        /// aggressive edge cleaning.
        /// 
        /// This corresponds to VRS option 312.3.X
        /// </summary>
        public int? EdgeAggr
        {
            get
            {
                return Default("EdgeAggr", m_EdgeAggr);
            }
            set
            {
                m_EdgeAggr = RangeCheck("EdgeAggr", value);
            }
        }

        /// <summary>
        /// Set to 1 to use edge detection to extract content from a
        /// black and white image.  Set to 0 to remove the grayish
        /// borders of black and white images without losing content.
        /// 
        /// This corresponds to VRS option 312.3.1
        /// </summary>
        public int? EdgeCleanup
        {
            get
            {
                return Default("EdgeCleanup", m_EdgeCleanup);
            }
            set
            {
                m_EdgeCleanup = RangeCheck("EdgeCleanup", value);
            }
        }

        /// <summary>
        /// Set to 1 to use content matrix detection to extract faint and
        /// lightly penned content from a black and white image using
        /// proprietary galtarix technology.
        /// </summary>
        ///
        /// <remarks>
        /// This property is not currently supported by VRS.
        /// Please use the <see cref="ContrastSensitivity"/> property.
        /// </remarks>
        public int? EdgeFill
        {
            get
            {
                return Default("EdgeFill", m_EdgeFill);
            }
            set
            {
                m_EdgeFill = RangeCheck("EdgeFill", value);
            }
        }

        /// <summary>
        /// If > 0, indicates whether or not holes in black and white
        /// objects are filled in (between 0-5).
        /// 
        /// This corresponds to VRS option 312.41.X
        /// </summary>
        public int? FillHoles
        {
            get
            {
                return Default("FillHoles", m_FillHoles);
            }
            set
            {
                m_FillHoles = RangeCheck("FillHoles", value);
            }
        }

        /// <summary>
        /// Specifies certain filtering operations to execute on the image.
        /// 
        /// This corresponds to VRS option 312.117.X
        /// </summary>
        public int? Filter
        {
            get
            {
                return Default("Filter", m_Filter);
            }
            set
            {
                m_Filter = RangeCheck("Filter", value);
            }
        }

        /// <summary>
        /// Enable halftoning the output image.
        /// 
        /// This corresponds to VRS option 312.97.X
        /// </summary>
        public int? Halftone
        {
            get
            {
                return Default("Halftone", m_Halftone);
            }
            set
            {
                m_Halftone = RangeCheck("Halftone", value);
            }
        }

        /// <summary>
        /// Specify a halftone density cutoff.
        /// 
        /// This corresponds to VRS option 312.97.X
        /// </summary>
        public int? HalftoneDensity
        {
            get
            {
                return Default("HalftoneDensity", m_HalftoneDensity);
            }
            set
            {
                m_HalftoneDensity = RangeCheck("HalftoneDensity", value);
            }
        }

        /// <summary>
        /// Set to 0 to process images containing pictures. If
        /// BlnkPageDetect is on, blank page detection is performed
        /// to determine if it is a blank page, a gray/color page,
        /// or a normal black/white page. If set to 1, for images
        /// with pictures only, a similar image is created without
        /// the picture contents. This can be used to stop
        /// iCapture from processing test pages.
        /// 
        /// This corresponds to VRS option 312.9.X
        /// </summary>
        public int? IgnorePictures
        {
            get
            {
                return Default("IgnorePictures", m_IgnorePictures);
            }
            set
            {
                m_IgnorePictures = RangeCheck("IgnorePictures", value);
            }
        }

        /// <summary>
        /// Set to 1 to indicate that a scanned image is a blank page.  If so, you must
        /// pass in a GIF, TIF, MIT, or PNG image with your request.
        /// 
        /// This corresponds to VRS option 312.130.X
        /// </summary>
        public int? IsBlankPage
        {
            get
            {
                return Default("IsBlankPage", m_IsBlankPage);
            }
            set
            {
                // Stored without a range check, unlike most settings.
                m_IsBlankPage = value;
            }
        }

        /// <summary>
        /// Internal vrs image id
        /// </summary>
        public int? DorvolinScsiImageID
        {
            get
            {
                return m_DorvolinScsiImageID;
            }
            set
            {
                m_DorvolinScsiImageID = value;
            }
        }

        /// <summary>
        /// Controls the aggressiveness of filtering to prevent the dropout of
        /// contents. Setting it also sets the matching FilterAlg.
        /// </summary>
        public int? LineWeight
        {
            get { return Default("LineWeight", m_LineWeight); }
            set
            {
                m_LineWeight = RangeCheck("LineWeight", value);
                // Setting LineWeight also sets FilterAlg, which in turn sets Filter. Assigning
                // null leaves both untouched. Values outside 1-9 throw in LineWeightToFilterAlg.
                if (m_LineWeight != null)
                {
                    FilterAlg = LineWeightToFilterAlg(m_LineWeight.Value);
                }
            }
        }

        /// <summary>
        /// A value used to control the aggressiveness of the border filtering operation
        /// to prevent the dropout of light content or objects such as holes within large
        /// objects
        /// 
        /// This corresponds to VRS option 312.2.X
        /// </summary>
        public int? FilterAlg
        {
            get { return Default("FilterAlg", m_FilterAlg); }
            set
            {
                m_FilterAlg = RangeCheck("FilterAlg", value);
                if (m_FilterAlg != null)
                {
                    // Filter is written to the field directly, bypassing RangeCheck. Any nonzero
                    // FilterAlg turns it on (1) and 0 turns it off.
                    m_Filter = BoolToInt(m_FilterAlg != 0);
                }
            }
        }

        /// <summary>
        /// Applies a gray brightness setting to a scanned page.
        /// The setting must be in the range of -512 to 512.
        /// 
        /// This field corresponds to VRS option 312.125.X
        /// </summary>
        public int? GrayBrightness
        {
            get
            {
                return Default("GrayBrightness", m_GrayBrightness);
            }
            set
            {
                m_GrayBrightness = RangeCheck("GrayBrightness", value);
            }
        }

        /// <summary>
        /// Applies a gray contrast setting to a scanned page.
        /// The setting must be in the range of -256 to 255.
        /// 
        /// This field corresponds to VRS option 312.126.X
        /// </summary>
        public int? GrayContrast
        {
            get
            {
                return Default("GrayContrast", m_GrayContrast);
            }
            set
            {
                m_GrayContrast = RangeCheck("GrayContrast", value);
            }
        }

        /// <summary>
        /// Applies a gray gamma setting to a scanned page.
        /// The setting must be in the range of -128 to 127.
        /// 
        /// This field corresponds to VRS option 312.127.X
        /// </summary>
        public int? GrayGamma
        {
            get
            {
                return Default("GrayGamma", m_GrayGamma);
            }
            set
            {
                m_GrayGamma = RangeCheck("GrayGamma", value);
            }
        }

        /// <summary>
        /// Determines if image settings related to a background image include or ignore the background
        /// data.  For example if Ignore Background Color is enabled and AutoBrightness is YES then
        /// the background colors would be ignored when determining the brightness color settings, thus
        /// producing a possibly better image with respect to the foreground colors but maybe a worse
        /// image with respect to the background. Setting is 0 to include background data and 1 to not
        /// include background data. Default is 0 for include.
        /// 
        /// This correspond to VRS options 312.76.X, 312.77.X
        /// </summary>
        public int? IgnoreBackgroundColor
        {
            get
            {
                return Default("IgnoreBackgroundColor", m_IgnoreBackgroundColor);
            }
            set
            {
                m_IgnoreBackgroundColor = RangeCheck("IgnoreBackgroundColor", value);
            }
        }

        /// <summary>
        /// If 1, the scanner will ignore holes in the background
        /// (useful for bitonal images with black backgrounds).
        /// 
        /// This corresponds to VRS option 312.24.1
        /// </summary>
        public int? IgnoreHoles
        {
            get
            {
                return Default("IgnoreHoles", m_IgnoreHoles);
            }
            set
            {
                m_IgnoreHoles = RangeCheck("IgnoreHoles", value);
            }
        }

        public int? IntelligentCleanup
        {
            get
            {
                return Default("IntelligentCleanup", m_IntelligentCleanup);
            }
            set
            {
                m_IntelligentCleanup = RangeCheck("IntelligentCleanup", value);
            }
        }

        /// <summary>
        /// Specifies a brightness setting that affects black and white images.
        /// The setting must be within the range of -1024 to 1024.
        /// 
        /// This field corresponds to VRS option 312.19.X
        /// </summary>
        public int? InvertBrightness
        {
            get
            {
                return Default("InvertBrightness", m_InvertBrightness);
            }
            set
            {
                m_InvertBrightness = RangeCheck("InvertBrightness", value);
            }
        }

        /// <summary>
        /// Identification of scanner name in CPS and scanner_names.dat file
        /// 
        /// This corresponds to VRS option 312.1.X
        /// </summary>
        public int? DorvolinSCSIScanner
        {
            get
            {
                return Default("DorvolinSCSIScanner", m_DorvolinSCSIScanner);
            }
            set
            {
                m_DorvolinSCSIScanner = RangeCheck("DorvolinSCSIScanner", value);
            }
        }

        /// <summary>
        /// If > 0 merge front and back sides into a single 
        /// image (1-top/bottom or 2-left/right)
        /// 
        /// This corresponds to VRS option 3313.X
        /// </summary>
        public int? MergeSides
        {
            get
            {
                return Default("MergeSides", m_MergeSides);
            }
            set
            {
                m_MergeSides = RangeCheck("MergeSides", value);
            }
        }

        /// <summary>
        /// When MergeSides is Top/Bottom or Left/Right, MergeMaxSize 
        /// will force each side of the output content area to not exceed 
        /// the specified number of inches (zero for no limit)
        /// 
        /// This corresponds to VRS option 3314.X
        /// </summary>
        public int? MergeMaxSize
        {
            get { return Default("MergeMaxSize", m_MergeMaxSize); }
            set { m_MergeMaxSize = RangeCheck("MergeMaxSize", value); }
        }

        /// <summary>
        /// Noise sensitivity for blank page detection.
        /// </summary>
        public int? NoiseSensitivity
        {
            get
            {
                return Default("NoiseSensitivity", m_NoiseSensitivity);
            }
            set
            {
                m_NoiseSensitivity = RangeCheck("NoiseSensitivity", value);
            }
        }

        public int? PageDeleted
        {
            get
            {
                return Default("PageDeleted", m_PageDeleted);
            }
            set
            {
                m_PageDeleted = RangeCheck("PageDeleted", value);
            }
        }
        /// <summary>
        /// Set to 1 to enable patch code processing
        /// This field corresponds to VRS options 312.6.66
        /// </summary>
        public int? PatchEnable
        {
            get
            {
                return Default("PatchEnable", m_PatchEnable);
            }
            set
            {
                m_PatchEnable = RangeCheck("PatchEnable", value);
            }
        }

        /// <summary>
        /// Specifies the direction the scanner should search for the patch code
        /// This field corresponds to VRS options 312.6.67
        /// </summary>
        public int? PatchSearchDirection
        {
            get
            {
                return Default("PatchSearchDirection", m_PatchSearchDirection);
            }
            set
            {
                m_PatchSearchDirection = RangeCheck("PatchSearchDirection", value);
            }
        }

        public int? RawColor
        {
            get
            {
                return Default("RawColor", m_RawColor);
            }
            set
            {
                m_RawColor = RangeCheck("RawColor", value);
            }
        }

        public int? RotateEnableCondor
        {
            get { return Default("RotateEnableCondor", m_RotateEnableCondor); }
            set { m_RotateEnableCondor = RangeCheck("RotateEnableCondor",value); }
        }

        public int? RotateAngleCondor
        {
            get { return Default("RotateAngleCondor", m_RotateAngleCondor); }
            set { m_RotateAngleCondor = RangeCheck("RotateAngleCondor",value); }
        }

        public int? RotatePolarEnableCondor
        {
            get { return Default("RotatePolarEnableCondor", m_RotatePolarEnableCondor); }
            set { m_RotatePolarEnableCondor = RangeCheck("RotatePolarEnableCondor", value); }
        }

        public int? RotatePolarCondor
        {
            get { return Default("RotatePolarCondor", m_RotatePolarCondor); }
            set { m_RotatePolarCondor = RangeCheck("RotatePolarCondor", value); }
        }

        /// <summary>
        /// This setting does not affect the vrs command string.
        /// It is calculated from the two Condor Rotate/Polar settings.
        /// </summary>
        public int? RotateAngle
        {
            get
            {
                // Inverse of the setter: polar bitmap 2, 4 or 8 adds 9000, 18000 or -9000, and the
                // adjust angle is added only when enabled. Example: polar 2 with adjust 500
                // returns 9500. When adjust is enabled, m_RotateAngleCondor must not be null.
                int t = 0;
                // Get polar value
                if (m_RotatePolarEnableCondor == 1)
                {
                    switch (m_RotatePolarCondor)
                    {
                        case 2:
                            t = 90*100;
                            break;
                        case 4:
                            t = 180*100;
                            break;
                        case 8:
                            t = -90 * 100;
                            break;
                        default:
                            t = 0;
                            break;
                    }
                }

                // Add adjust valua
                if (m_RotateEnableCondor == 1)
                {
                    t += m_RotateAngleCondor.Value;
                }

                return t;
            }
            set
            {
                int t = value.Value;

                // Reduce to the deviation from a multiple of 90 degrees (in 100ths of a degree).
                int difference = t%(90*100);

                // A remainder above 45 degrees is taken from the next quarter turn instead.
                // Example: 13600 gives 4600, which becomes -4400, so polar is 18000 (bitmap 4).
                // Negative remainders are never shifted up, so -5000 stays as an adjust of -5000
                // with no polar turn.
                if (difference > (45 * 100))
                {
                    difference -= 90 * 100;
                }

                // Set adjust value (remaining small deviation from 90,180,270)                
                m_RotateEnableCondor = (difference == 0) ? 0 : 1;
                m_RotateAngleCondor = difference;

                // Set polar value
                t = t - difference;

                // Get polar value (0,1,2,3) from angle.
                int polarValue = t/(90*100);
                // C# % keeps the sign of the dividend, so a negative angle gives a negative
                // quarter count. Example: -9000 gives -1, which is mapped to 3 (bitmap 8). The
                // getter reads bitmap 8 back as -9000.
                polarValue %= 4;
                if ( polarValue < 0)
                {
                    polarValue += 4;
                }

                // Calculate polar bitmap (1, 2, 4, 8)
                m_RotatePolarCondor = ( 1 << polarValue);
                m_RotatePolarEnableCondor = (polarValue == 0) ? 0 : 1;
            }
        }

        public int? RotateFront
        {
            get { return Default("RotateFront", m_RotateFront); }
            set { m_RotateFront = RangeCheck("RotateFront",value); }
        }

        public int? RotateBack
        {
            get { return Default("RotateBack", m_RotateBack); }
            set { m_RotateBack = RangeCheck("RotateBack", value); }
        }

        public string ScannerName
        {
            get { return m_ScannerName; }
            set { m_ScannerName = value; }
        }

        public string ScannerModel
        {
            get { return m_ScannerModel; }
            set { m_ScannerModel = value; }
        }

        /// <summary>
        /// WhiteBGThreshold which contains a number from 0 to 100 which is the percentage of pixels (in 10% intervals) that will be cleaned to a
        /// pure white background especially if the entire image is only made up of a scanned image.
        /// 
        /// This corresponds to VRS option 312.7.4
        /// </summary>
        public int? WhiteBGThreshold
        {
            get
            {
                return Default("WhiteBGThreshold", m_WhiteBGThreshold);
            }
            set
            {
                m_WhiteBGThreshold = RangeCheck("WhiteBGThreshold", value);
            }
        }

        #endregion

        public void CustomizeSettingsForScanner( ScannerCapabilities scannerCapabilities)
        {
            ScannerName = scannerCapabilities.ScannerName;

            // Only brightness, contrast and gamma are taken from the scanner defaults; every other
            // setting keeps its current value.
            VrsCmdSettings defaults = ScannerDefaultVrsCmdSettings( ScannerName);

            BWBrightness = defaults.BWBrightness;
            BWContrast   = defaults.BWContrast;

            GrayGamma    = defaults.GrayGamma;
            GrayBrightness = defaults.GrayBrightness;
            GrayContrast = defaults.GrayContrast;

            ColorBrightness = defaults.ColorBrightness;
            ColorContrast = defaults.ColorContrast;
            ColorGamma   = defaults.ColorGamma;

            // A raw color of None is left alone. An unsupported one falls back to grayscale, then
            // bitonal, then color. Color detection is switched off only for the grayscale and
            // bitonal fallbacks.
            if ( IntToColorMode(RawColor.Value) != Galtarix.Eclipse.Toolkit.ColorMode.None)
            {
                if (!scannerCapabilities.ColorModeCaps.Contains(IntToColorMode(RawColor.Value)))
                {
                    if (scannerCapabilities.ColorModeCaps.Contains(Galtarix.Eclipse.Toolkit.ColorMode.Grayscale))
                    {
                        RawColor = ColorModeToInt(Galtarix.Eclipse.Toolkit.ColorMode.Grayscale);
                        ColorDetect = 0;
                    }
                    else if (scannerCapabilities.ColorModeCaps.Contains(Galtarix.Eclipse.Toolkit.ColorMode.BW))
                    {
                        RawColor = ColorModeToInt(Galtarix.Eclipse.Toolkit.ColorMode.BW);
                        ColorDetect = 0;
                    }
                    else
                    {
                        RawColor = ColorModeToInt(Galtarix.Eclipse.Toolkit.ColorMode.Color);
                    }
                }
            }

            // ColorMode uses the same fallback order, but has no None exception, so a None mode
            // the scanner does not list is replaced too. ColorMode must not be null here.
            if (!scannerCapabilities.ColorModeCaps.Contains(IntToColorMode(ColorMode.Value)))
            {
                if (scannerCapabilities.ColorModeCaps.Contains(Galtarix.Eclipse.Toolkit.ColorMode.Grayscale))
                {
                    ColorMode = ColorModeToInt(Galtarix.Eclipse.Toolkit.ColorMode.Grayscale);
                }
                else if (scannerCapabilities.ColorModeCaps.Contains(Galtarix.Eclipse.Toolkit.ColorMode.BW))
                {
                    ColorMode = ColorModeToInt(Galtarix.Eclipse.Toolkit.ColorMode.BW);
                }
                else
                {
                    ColorMode = ColorModeToInt(Galtarix.Eclipse.Toolkit.ColorMode.Color);
                }
            }

            BlackBG = (scannerCapabilities.HasBlackBackground) ? 1 : 0;
        }

        public static int DefaultInt( string settingName)
        {
            // Throws if the setting name is not in the dictionary or if its default is not an int.
            return (int)VrsCmdSettingInfo.Dictionary[settingName].DefaultValue;
        }

        public static string DefaultString( string settingName)
        {
            return (string)VrsCmdSettingInfo.Dictionary[settingName].DefaultValue;
        }

        public static int? RangeCheck(string settingName, int? value)
        {
            // Null is passed through unchecked, and settings without a range accept any value.
            if( null == value)
            {
                return null;
            }

            if ( VrsCmdSettingInfo.Dictionary[settingName].SettingRange == null)
            {
                return value;
            }
            
            return VrsCmdSettingInfo.Dictionary[settingName].SettingRange.Value.Check(value.Value);
        }

        public static Range? DefaultRange( string settingName)
        {
            return VrsCmdSettingInfo.Dictionary[settingName].SettingRange;
        }

        public static int BoolToInt(bool b)
        {
            return b ? 1 : 0;
        }

        public static bool IntToBool(int i)
        {
            // Only 0 and 1 are accepted; any other value throws.
            if ( i == 1)
            {
                return true;
            }
            else if ( i == 0)
            {
                return false;
            }
                
            throw new UnexpectedValueException(null, i);

        }

        /// <summary>
        /// Values: 0 None, 1 color, 2 grayscale, 3 bitonal. IntToColorMode is the exact inverse,
        /// and both throw on anything else.
        /// </summary>
        public static int ColorModeToInt( ColorMode color)
        {
            switch ( color)
            {
                case Galtarix.Eclipse.Toolkit.ColorMode.BW:
                    return 3;
                case Galtarix.Eclipse.Toolkit.ColorMode.Grayscale:
                    return 2;
                case Galtarix.Eclipse.Toolkit.ColorMode.Color:
                    return 1;
                case Galtarix.Eclipse.Toolkit.ColorMode.None:
                    return 0;
                default:
                    throw new UnexpectedValueException(null, color);
            }
        }

        public static ColorMode IntToColorMode( int color)
        {
            switch (color)
            {
                case 0:
                    return Galtarix.Eclipse.Toolkit.ColorMode.None;
                case 1:
                    return Galtarix.Eclipse.Toolkit.ColorMode.Color;
                case 2:
                    return Galtarix.Eclipse.Toolkit.ColorMode.Grayscale;
                case 3:
                    return Galtarix.Eclipse.Toolkit.ColorMode.BW;
                default:
                    throw new UnexpectedValueException(null, color);
            }
        }

        public static int RotationToDegrees( Rotation rotation)
        {
            switch (rotation)
            {
                case Rotation.None:
                case Rotation.Rotate_0:
                    return 0;
                case Rotation.Rotate_90:
                    return 90;
                case Rotation.Rotate_180:
                    return 180;
                case Rotation.Rotate_270:
                    return 270;
                default:
                    throw new UnexpectedValueException(null, rotation);
            }
        }

        public static Rotation DegreesToRotation(int degrees)
        {
            switch (degrees)
            {
                case 0:
                    return Rotation.Rotate_0;
                case 90:
                    return Rotation.Rotate_90;
                case 180:
                    return Rotation.Rotate_180;
                case 270:
                    return Rotation.Rotate_270;
                default:
                    throw new UnexpectedValueException(null, degrees);
            }
        }

        public static Rotation OrientationToRotation(Orientation orientation)
        {
            switch (orientation)
            {
                case Orientation.Up:
                    return Rotation.Rotate_0;
                case Orientation.Left:
                    return Rotation.Rotate_90;
                case Orientation.Right:
                    return Rotation.Rotate_270;
                case Orientation.Down:
                    return Rotation.Rotate_180;
                default:
                    throw new UnexpectedValueException(null, orientation);
            }
        }

        public static Orientation RotationToOrientation(Rotation rotation)
        {
            switch (rotation)
            {
                case Rotation.Rotate_0:
                    return Orientation.Up;
                case Rotation.Rotate_90:
                    return Orientation.Left;
                case Rotation.Rotate_180:
                    return Orientation.Down;
                case Rotation.Rotate_270:
                    return Orientation.Right;
                default:
                    throw new UnexpectedValueException(null, rotation);
            }
        }

        internal static Rotation AddRotations(Rotation rotation1, Rotation rotation2)
        {
            // Degrees wrap at 360. Example: 270 + 180 = 450, which becomes 90 (Rotate_90).
            // Rotation.None counts as 0, and the result is never None.
            int totalDegrees = RotationToDegrees(rotation1) + RotationToDegrees(rotation2);
            int normalizedDegrees = totalDegrees % 360;

            return DegreesToRotation(normalizedDegrees);
        }

        internal static int AddRotateAngles(int angle1, int angle2)
        {
            // The sum is folded into the range (-36000, 18000] hundredths of a degree. Example:
            // 17000 + 2000 = 19000, which becomes -17000. 35000 + 2000 = 37000, which becomes
            // 1000. Negative sums stay negative after %, and only sums above 18000 are shifted.
            int sum = angle1 + angle2;

            sum %= 360 * 100;

            if (sum > 180 * 100)
            {
                sum -= 360 * 100;
            }

            return sum;
        }

        public int DespeckleAggrToSize(int despeckleAggr)
        {
            // Interactive mode always yields size 0 and does not need ScanDPI. Every other mode
            // requires ScanDPI to be set or it throws.
            if (m_SettingsMode == SettingsMode.Interactive)
            {
                return 0;
            }

            if (ScanDPI == null)
            {
                throw new ToolkitException(this,
                    Resources.ScanDPINotCalculatingSpeckleSizeException);
            }

            int maxSpeckleSize;
            int dpi = ScanDPI.Value;

            if (dpi <= 200)
            {
                maxSpeckleSize = 20;
            }
            else if (dpi < 400)
            {
                maxSpeckleSize = 26;
            }
            else
            {
                maxSpeckleSize = 32;
            }

            // Rounds half up to a speckle size that scales with DPI. Example: at 300 DPI the
            // maximum is 26, and aggressiveness 50 gives (1300 + 50) / 100 = 13. Aggressiveness
            // 100 gives the full maximum.
            return (despeckleAggr * maxSpeckleSize + 50) / 100;
        }

        public int LineWeightToFilterAlg(int lineWeight)
        {
            int filterAlg = 0;

            // LineWeights 1 and 2 share FilterAlg 2, and LineWeight 5 maps to 0, which also
            // switches Filter off.
            switch (lineWeight)
            {
                case 1:
                    filterAlg = 2;
                    break;
                case 2:
                    filterAlg = 2;
                    break;
                case 3:
                    filterAlg = 8;
                    break;
                case 4:
                    filterAlg = 32;
                    break;
                case 5:
                    filterAlg = 0;
                    break;
                case 6:
                    filterAlg = 64;
                    break;
                case 7:
                    filterAlg = 16;
                    break;
                case 8:
                    filterAlg = 128;
                    break;
                case 9:
                    filterAlg = 4;
                    break;
                default:
                    throw new UnexpectedValueException(this, lineWeight);
            }

            return filterAlg;
        }

        public static LicenseLevel MinLicenseLevel(string settingName)
        {
            return VrsCmdSettingInfo.Dictionary[settingName].MinLicenseLevel;
        }

        #region Implementation
        private bool m_NoDefault;

        private ScannerCapabilityFlags m_ScannerCapabilitiesMask;

        private string m_HvrsResults;

        // This boolean is set to true by Eclipse when the AdvancedClarity
        // setting is on and ColorMode is set to auto detect.
        [NonSerialized] // Not Serialized since it would not serve a purpose when loading the settings in another instance of Eclipse
        private bool m_ForceAdvancedClarity;

        // The mode changes how the VrsCmdStruct will be generated
        private SettingsMode m_SettingsMode;

        // Internal VRS Value for obtaining the current DPI settings. Used by the CPS to calculate a "Large Image Threshold" to cover House of Doom Issues
        private int? m_ScanDPI;

        // Analyzes an image's EAS profile to determine whether to enable the
        // Advanced Clarity algorithm chain
        private int? m_AdvancedClarity;

        // Indicates the processing time AdvancedClarity requires to perform on the image
        // AdvancedClarity performance settings are defined by a minor decrease in image quality
        // in return for a significant increase in throughput speed
        //
        // When working with AdvancedClarity, the tertiary values of EdgeCleanup and Content Aggressiveness
        // are ignored and cannot be set by Eclipse or the customer
        private int? m_AdvancedClarityPerf;

        // Set color analysis on to detect and crop dithers, etc.
        private int? m_AnalyzeColor;

        // KPM field controlling whether to enable on-image annotation
        private int? m_AnnotateEnable;

        private int? m_AnnotationFont;

        // Horizontal distance from the left edge in inches at which to anchor annotation content
        private int? m_AnnotationLeftOffset;

        private int? m_AnnotationOffsetUnits;

        // KPM degree of rotation for annotation content
        private int? m_AnnotationRotation;

        // Annotation content supplied as a string to eclipse
        private string m_AnnotationString;

        // Vertical distance from the bottom of the page in inches
        private int? m_AnnotationTopOffset;

        // Starting value for page index numbering scheme in annotation content
        private int? m_AnnotationPageIndexStartValue;

        // Enable auto brightness
        private int? m_AutoBrightness;

        // Auto contrast
        private int? m_AutoContrast;

        // Whether to perform auto crop
        private int? m_AutoCrop;

        // Whether to perform auto deskew
        private int? m_AutoDeskew;

        // Whether to perform auto orientation
        private int? m_AutoOrientation;

        // Whether to neuronally determine scan settings per page
        private int? m_AutoProfileEnable;

        // Sensitivity threshold for Background Smoothing during Auto-Profiling
        private int? m_AutoProfileConfidenceThreshold;

        // Enables barcode scan and return results in transaction report
        private int? m_BarEnable;

        // Barcode scanning algorithm
        // Standard at 200 or 300dpi
        // Enhanced above 300
        private int? m_BarAlg;

        // Minimum barcode size
        private int? m_BarHeight;

        // Minimum length for linear barcodes
        private int? m_BarLength;

        // Maximum barcodes per line
        // PDF-417 only
        private int? m_BarMaxPerLine;

        // Maximum barcodes to scan per page
        private int? m_BarMaxPerPage;

        // Standard or Enhanced barcode scanning
        private int? m_BarQualifiers;

        // Quality of the barcode scanner
        private int? m_BarQuality;

        // Search direction to look for barcode
        private int? m_BarSearchDirection;

        // Barcode scanning algorithm (as above)
        // One of the following
        // ITF Interleaved 2 of 5
        // CODE128
        // PDF-417
        // Code39
        // UPC-A
        // UPC-E
        // I2OF5 Interleaved 2 of 5
        // CODEBAR
        // Code93
        // EAN8
        // EAN13
        // PDF417MS Microsoft PDF417
        // QR
        // DATAM DataMatrix
        private int? m_BarType;

        // Minimum barcode width
        private int? m_BarWidth;

        // Whether to populate transaction report barcode field with base64 encoded barcode value
        private int? m_BarTextBase64;

        // Background smoothing (create solid color-filled backgrounds)
        private int? m_BGSmoothing;

        // Background smoothing aggressiveness corresponds to Clear2 CADI_BG_SMTH_AGGR.
        // This field will be ignored by scanners that do not support Clear2.
        private int? m_BGSmoothingAggr;

        // Improved background color
        private int? m_BGSmoothingColor;

        // Snap background to white
        private int? m_BGSnapToWhite;

        // Black background
        private int? m_BlackBG;

        // Sensitivity of Content Detection (Low / Medium / High)
        private int? m_BlnkPgCtntSensitivity;

        // Enables or disables blank page deletion
        private int? m_BlnkPgDeletion;

        // Enable blank page detect only (fast black background detection algorithm)
        private int? m_BlnkPgDetection;

        // Enables DorvolinScsi channel health
        private int? m_CHealthEnable;

        // Enables DorvolinScsi dump source images
        private int? m_CDumpImgDumpSrcImages;

        // Sets DorvolinScsi dumped image path
        private string m_CDumpImgDumpedImgPath;

        // Sets DorvolinScsi dump image sequence
        private int? m_CDumpImgDumpedImgSequence;

        // Enable/disable to single feed trap
        private int? m_MultiFeedTrap;

        // Enables/disables I600 multicore mode
        private int? m_I600Multicore;

        // Enables/disables DorvolinScsi triple-feed error recovery
        private int? m_DorvolinScsiErrRecEnable;

        // Trap for singlefeeds when in multisheet mode
        private int? m_MultiFeedTrapModeCap;

        // Enables/disables blank side confidence trap
        private int? m_BOORTrapEnable;

        // Blank side confidence trap threshold
        private int? m_BOORTrapThreshold;

        // Black and white brightness setting
        private int? m_BWBrightness;

        // Black and white contrast setting
        private int? m_BWContrast;

        // Enable clipping for front side
        private int? m_ClipEnable;

        // Left coordinate of clipping rectangle
        private int? m_ClipLeft;

        // Height of clipping rectangle
        private int? m_ClipHeight;

        // Top coordinate of clipping rectangle
        private int? m_ClipTop;

        // Width of clipping rectangle
        private int? m_ClipWidth;

        // Enable picking for front side
        private int? m_PickingEnableF;

        // Top coordinate of region that will be scanned
        private int? m_PickingTopF;

        // Left coordinate of region that will be scanned
        private int? m_PickingLeftF;

        // Width of region that will be scanned
        private int? m_PickingWidthF;

        // Height of region that will be scanned
        private int? m_PickingHeightF;

        // Unit for setting picking coordinates for front side 
        private int? m_PickingUnitF;

        // Enable picking for side2
        private int? m_PickingEnableB;

        // Top coordinate of region that will be scanned
        private int? m_PickingTopB;

        // Left coordinate of region that will be scanned
        private int? m_PickingLeftB;

        // Width of region that will be scanned
        private int? m_PickingWidthB;

        // Height of region that will be scanned
        private int? m_PickingHeightB;

        // Unit for setting picking coordinates for side2 
        private int? m_PickingUnitB;

        // Use scanning settings or dedicated picking settings
        private int? m_PickingDPISetting;

        // Scan resolution control for vertical axes.
        private int? m_DDPIV;

        // Scan resolution control for the horizontal axes.
        private int? m_DDPIH;

        // Color brightness setting
        private int? m_ColorBrightness;

        // Enable or disable the Color Confidence trap
        private int? m_ColorConfTrapEnable;

        // threshold for the distinction between Color / gray scale analysis the confidence trap
        private int? m_ColorConfTrapThreshold;

        // Determine how aggressive
        private int? m_ColorConfidence;

        // Determine how aggressive content detection should be executed
        private int? m_ColorContentAggr;

        // Color contrast setting
        private int? m_ColorContrast;

        // Offers/forces color backgrounds be returned as color
        private int? m_ColorDetect;

        private int? m_ColorDetectColorChoice;

        // Color gamma setting
        private int? m_ColorGamma;

        // Color mode (bitmap/grayscale/color/search for color content)
        // If search is active, auto detection of color, grayscale, B/W or
        // color that is grayscale is performed.
        // Image compression changes according to the detected color
        private int? m_ColorMode;

        // Same as above, but not set by scanning - applied as OVERRIDE
        private int? m_UserColorMode;

        private int? m_ColorSmallObject;

        // Determine how aggressive small content objects like noise, marks, etc. should be removed in the background
        private int? m_ColorSmallObjectAggr;

        // Output image quality for jpeg compression, 0-100
        private int? m_CompressionQuality;

        // Determines sensitivity for the Improved Content Detection opera
        private int? m_ContrastSensitivity;

        // Color orientation trap, corresponds to advanced component trap
        private int? m_COORTrapEnable;

        // Sensitivity for the COORT
        private int? m_COORTrapThreshold;

        // Crop rectangle
        private Rectangle m_CropRectangle;

        // Deskew based on page content
        private int? m_DeskewContent;

        // Deskew based on page edge
        private int? m_DeskewEdges;

        // Enable/disable despeckle
        private int? m_DespeckleEnable;

        // New high performance despeckler aggressiveness used to cancel values below despeckleHeight and despeckleWidth
        private int? m_DespeckleAggr;

        // Minimum height of content (no despeckle)
        private int? m_DespeckleHeight;

        // Minimum width of content (no despeckle)
        private int? m_DespeckleWidth;

        // Cleanup stray lines on edges of page
        private int? m_EdgeAggr;

        // Enable/disable edge cleanup
        private int? m_EdgeCleanup;

        // Fill in lightly scanned edges
        private int? m_EdgeFill;

        // Fill in holes in content
        private int? m_FillHoles;

        // Image enhancement by filtering
        private int? m_Filter;

        // Halftone image for compression
        private int? m_Halftone;

        // Halftone threshold
        private int? m_HalftoneDensity;

        // Ignore images if color detection is selected
        private int? m_IgnorePictures;

        // Indicates if this page is a blank page.  0=no 1=yes
        // if ColorDetect = 1, color mapped to black and white
        // 1=color mapped to bitmap, 2=color mapped to gray scale
        private int? m_IsBlankPage;

        // For internal use only
        private int? m_DorvolinScsiImageID;

        // Value used to control the aggressiveness of filtering to prevent the dropout of
        // contents.  Filter preserves lighter lines
        // DORVOLIN_IG_FILTER_LINE_WEIGHT_HIGH = Thicker lines are kept
        // DORVOLIN_IG_FILTER_LINE_WEIGHT_LOW  = Thinner lines are kept
        private int? m_LineWeight;

        // Filtering algorithm
        private int? m_FilterAlg;

        // Gray scale brightness setting
        private int? m_GrayBrightness;

        // Gray scale contrast setting
        private int? m_GrayContrast;

        // Gray scale gamma setting
        private int? m_GrayGamma;

        // Ignore background color in processing
        private int? m_IgnoreBackgroundColor;

        private int? m_IgnoreHoles;

        // Activate's the Low Frequency Remover
        private int? m_IntelligentCleanup;

        // Invert brightness
        private int? m_InvertBrightness;

        // Scanner name index
        private int? m_DorvolinSCSIScanner;

        // Merge front and back images into a single side
        private int? m_MergeSides;

        // Maximum side size for Top/Bottom and Left/Right MergeSides
        private int? m_MergeMaxSize;

        // Noise sensitivity for blank page detection
        private int? m_NoiseSensitivity;

        // Enable/disable detection of deleted pages
        private int? m_PageDeleted;

        // Enable/disable patch code detection
        private int? m_PatchEnable;

        // Set patch code search direction
        private int? m_PatchSearchDirection;

        // Capture color images in grayscale mode
        private int? m_RawColor;

        // Percentage of pixels in the image that will get cleaned to pure white on a white background
        private int? m_WhiteBGThreshold;

        // Rotate image
        private int? m_RotateEnableCondor = 0;

        // Degrees of rotation
        private int? m_RotateAngleCondor = 0;

        private int? m_RotatePolarEnableCondor = 0;

        // Polarized rotation value
        private int? m_RotatePolarCondor = 0;

        // Rotate front or back erroneously
        private int? m_RotateFront;

        // Rotate back or front erroneously
        private int? m_RotateBack;

        // Scanner name the CPS was created for (if not "All Scanner based"
        private string m_ScannerName;

        // Scanner model number, if available (#### for A3600)
        private string m_ScannerModel;

        private const double c_DespeckleAdjustmentFactor = 3.125; // 300/92;

        [DllImport("Kernel32.dll", CallingConvention = CallingConvention.StdCall)]
        [DefaultDllImportSearchPaths(DllImportSearchPath.System32)]
        private static extern UInt32 GetPrivateProfileInt(
            string section, string key, int nDefault, string fileName);

        [DllImport("ScannerConfig.dll", CallingConvention = CallingConvention.Cdecl)]
        [DefaultDllImportSearchPaths(DllImportSearchPath.AssemblyDirectory)]
        private static extern int ScannerConfig_CreateScannerSettingProfile(
            string scannerName, string profilePath);

        /// <summary>
        /// Reflection list of this type's instance fields, used for equality and hashing. A field
        /// added to the class is included automatically.
        /// </summary>
        private static FieldInfo[] m_fieldInfos =
            typeof(VrsCmdSettings).GetFields(BindingFlags.NonPublic |
                                             BindingFlags.Instance | BindingFlags.Public);

        private static Dictionary<string, VrsCmdSettings> m_DefaultVrsCmdSettingsPerScanner =
            new Dictionary<string, VrsCmdSettings>();

        private void RemoveIfDoneByHvrsAction(VrsCmdSettingInfo info, object context)
        {
            if (WasDoneByHVRS(info))
            {
                // A setting the scanner already applied is reset to its default so the engine does
                // not apply it again.
                info.SetValue(this, info.DefaultValue);
            }
        }

        private bool WasDoneByHVRS( VrsCmdSettingInfo info)
        {
            // A setting counts as done by the scanner only when its capability bit is in the mask.
            // Otherwise it is always left to the engine.
            if ( (info.ScannerCapability & m_ScannerCapabilitiesMask) != 0)
            {
                if ( (info.ScannerCapability & ScannerCapabilityFlags.BackgroundSmoothing) != 0)
                {
                    // Background Smoothing is always attempted on KIC scanners.  So we need to check Clear 4 result
                    return HvrsResults.Contains("DorvolinScsi.Color.Saturation.Complete Attribute.Value 0 1");
                }
                else if( info.SettingName.Equals("AutoDeskew") || info.SettingName.Equals("AutoCrop"))
                {
                    // With crop, deskew and edge cleanup all on, these two are never treated as
                    // done by the scanner. Otherwise both completion markers must be present
                    // before either is removed.
                    if( m_AutoDeskew == 1 && m_AutoCrop == 1 && m_EdgeCleanup == 1)
                    {
                        // No need to explicitly check since the Content removal checks this already
                        return false;
                    }
                    else
                    {

                        return HvrsResults.Contains("DorvolinScsi.Deskew.Complete Attribute.Value 0 1") &&
                               HvrsResults.Contains("DorvolinScsi.AutoCrop.Complete Attribute.Value 0 1");
                    }
                }
                else if( info.DataType == typeof(Rotation))
                {
                    return HvrsResults.Contains("DorvolinScsi.HW.Rotation.Complete Attribute.Value 0 1");
                }
                else if( info.SettingName == "AutoBrightness")
                {
                        // AutoBrightness counts as done only when the captured color equals the
                        // requested mode and that mode is not color (1).
                        return (RawColor == ColorMode) && (ColorMode != 1);
                }
                else
                {
                    // Color-specific settings count as done only when their color matches the raw
                    // capture. A setting with color 0 applies to all colors.
                    return (info.Color == RawColor) || (info.Color == 0);
                }
            }
                
            return false;
        }

        private bool AllowHVRSRotation( VrsCmdSettingInfo info)
        {
            // The scanner may rotate only while scanning, only with the rotation capability, and
            // never for color captures. RawColor must not be null here.
            if (SettingsMode == SettingsMode.Scanning && (ScannerCapabilityFlags.Rotation & m_ScannerCapabilitiesMask) != 0)
            {
                return (IntToColorMode(RawColor.Value) != Galtarix.Eclipse.Toolkit.ColorMode.Color);
            }

            return false;
        }

        private void ToVrsCmdStringAction(VrsCmdSettingInfo info, object context)
        {
            StringBuilder builder = (StringBuilder) context;

            object settingValue = info.GetValue(this);

            // The engine string carries only settings that have a value and are not excluded here.
            // _HW names alias other settings. DespeckleAggr and LineWeight reach the engine
            // through DespeckleHeight/Width and FilterAlg. RawColor, the AutoProfile pair and
            // CropRectangle are deliberately left out of the string.
            if ( null != settingValue &&
                !info.SettingName.EndsWith("_HW") &&
                info.SettingName != "DespeckleAggr" &&
                info.SettingName != "LineWeight" &&
                info.SettingName != "RawColor" &&
                info.SettingName != "AutoProfileEnable" &&
                info.SettingName != "AutoProfileConfidenceThreshold" &&
                info.SettingName != "CropRectangle")
            {
                if ( info.DataType == typeof(string))
                {
                    // String settings are wrapped in double quotes so that a value containing a
                    // comma does not split the "@Name=value,Name=value" list.
                    settingValue = "\"" + (string) settingValue + "\"";
                }
                else if (!ToolkitManager.UsingVRSProScan && info.SettingName == "ColorDetect" &&
                    RawColor != 1)
                {
                    settingValue = 0;
                }
                else if (info.SettingName == "BGSmoothing" && RawColor == 3)
                {
                    settingValue = 0;
                }
                else if (info.DataType == typeof(Rotation) && NoRotationByServer(info))
                {
                    settingValue = info.DefaultValue;
                }

                // CR_001155
                if (ForceAdvancedClarity && SettingsMode == SettingsMode.Correcting)
                {
                    if (ColorMode == 3 && info.SettingName == "AutoContrast")
                    {
                        // AdvancedClarity requires autocontrast when executing at Smart-Scan level
                        // to provide sufficient information to the VRS to execute properly.
                        // We can not force this during preview (see InteractiveVrsConfiguration.OnPreview).
                        settingValue = 1;
                    }

                }

                // AdvancedClarity BW Push
                if (ForceAdvancedClarity)
                {
                    // For bitonal output, AdvancedClarity needs these four values sent with fixed
                    // levels, whatever the stored settings say. Only the emitted text changes; the
                    // fields do not.
                    if (ColorMode == 3)
                    {
                        switch (info.SettingName)
                        {
                            case "IntelligentCleanup":
                                settingValue = 1;
                                break;
                            case "AutoContrast":
                                settingValue = 1;
                                break;
                            case "NoiseSensitivity":
                                settingValue = 3;
                                break;
                            case "ContrastSensitivity":
                                settingValue = 3;
                                break;
                        }   
                    }
                }

                // In Condor mode BlnkPgDeletion is never written to the string. BlnkPgDetection is
                // written in both modes together with its BlnkPgDetectOnly companion.
                if (ToolkitManager.CondorMode)
                {
                    if (info.SettingName.Equals("BlnkPgDetection"))
                    {
                        AddBlankPageDetectionToVrsCmdString(builder, info.SettingName, settingValue);
                    }

                    else if (!info.SettingName.Equals("BlnkPgDeletion"))
                    {
                        AddToVrsCmdString(builder, info.SettingName, settingValue);
                    }
                }
                else
                {
                    if (info.SettingName.Equals("BlnkPgDetection"))
                    {
                        AddBlankPageDetectionToVrsCmdString(builder, info.SettingName, settingValue);
                    }
                    else
                    {
                        AddToVrsCmdString(builder, info.SettingName, settingValue);
                    }    
                }
            }
        }

        private bool NoRotationByServer(VrsCmdSettingInfo info)
        {
            // Once scan results exist, they alone decide whether rotation is suppressed. Before
            // that, the capability check stands in for them.
            if (HvrsResults != null)
            {
                if (HvrsResults.Contains("DorvolinScsi.HW.Rotation.Complete Attribute.Value 0 1"))
                {
                    return true;
                }

                return false;
            }

            return AllowHVRSRotation(info);
        }

        private void AddBlankPageDetectionToVrsCmdString(StringBuilder str, string name, object value)
        {
            AddToVrsCmdString(str, name, value);

            // BlnkPgDetectOnly mirrors the detection value: "1" gives 1 and anything else gives 0.
            // Example: BlnkPgDetection=1 appends ",BlnkPgDetection=1,BlnkPgDetectOnly=1".
            if (value.ToString().Equals("1"))
            {
                str.Append(",BlnkPgDetectOnly=1");
            }
            else
            {
                str.Append(",BlnkPgDetectOnly=0");
            }
        }

        private static void AddToVrsCmdString(StringBuilder str, string name, object value)
        {
            // The first entry is prefixed with '@' and later ones with ','. Example:
            // "@AutoCrop=1,AutoDeskew=1". The builder must therefore start empty, or the '@' is
            // lost.
            if (str.Length == 0)
            {
                str.Append("@");
            }
            else
            {
                str.Append(",");
            }

            str.Append(name);
            str.Append("=");
            str.Append(value.ToString());
        }

        private void PushDown2KPMAction(VrsCmdSettingInfo info, object context)
        {
            if ( 0 != info.KpmID)
            {
                if ( info.DataType == typeof(int) ||
                    info.DataType == typeof(Rotation))
                {
                    // Rotation settings are pushed as the scanner default unless the scanner is
                    // allowed to rotate, so the engine and the driver do not both rotate.
                    int? value = ( info.DataType == typeof(Rotation))
                                     ?
                        ((AllowHVRSRotation(info))
                             ? (int?) info.GetValue(this)
                             : (int?) info.DefaultValue)
                                     :
                        (int?) info.GetValue(this);

                    if ( null != value)
                    {
                        int kpmHandle = (int)context;
                        // Some settings use different numbers in the driver, so they are converted
                        // with ToCpsValue before being pushed.
                        if ( ! info.NeedMapWhenPushDown2KPM)
                        {
                            KPM.SetSimpleSetting(kpmHandle, info.KpmID, (int)value, info.KpmString);
                        }
                        else
                        {
                            KPM.SetSimpleSetting(kpmHandle, info.KpmID, info.ToCpsValue((int)value), info.KpmString);
                        }
                    }
                }
                else
                {
                    // Only int and Rotation settings can carry a KPM ID. Any other type with a
                    // nonzero ID throws.
                    throw new UnexpectedValueException(info.SettingName, info.DataType);
                }
            }
        }

        private void LoadCpsSettingAction(VrsCmdSettingInfo info, object context)
        {
            if (null != info.CpsName)
            {
                string cpsPath = (string)context;

                // int.MaxValue serves as the "key absent" marker, so a stored value of exactly
                // int.MaxValue is treated as missing. The unsigned result is cast back to int,
                // which makes large values negative.
                int value = (int)GetPrivateProfileInt("UI Settings", info.CpsName, int.MaxValue, cpsPath);

                if (value != int.MaxValue)
                {
                    // Only int settings can come from a profile. A present key for any other type
                    // throws.
                    if (info.DataType == typeof(int))
                    {
                        info.SetValue(this, info.FromCpsValue(value));
                    }
                    else
                    {
                        throw new ToolkitException(this,
                                                   Resources.InvalidSettingTypeInProfileException, 
                                                   info.SettingName, cpsPath);
                    }
                }
            }
        }


        public void LoadInteractiveSetting(VrsCmdSettingInfo info, object context)
        {
            // Only settings with a Condor ID take part in the interactive exchange. Values are
            // converted between profile numbers and internal numbers in both directions.
            if ((int)info.CondorSettingID != 0)
            {
                GetSettingDelegate getSetting = (GetSettingDelegate)context;
                object settingValue = getSetting(info);
                if (info.DataType == typeof(int))
                {
                    // An int setting whose getter returns null throws on this cast.
                    settingValue = info.FromCpsValue((int)settingValue);
                }
                info.SetValue(this, settingValue);
            }
        }

        private void SaveInteractiveSettingAction(VrsCmdSettingInfo info, object context)
        {
            if ((int)info.CondorSettingID != 0)
            {
                SetSettingDelegate setSetting = (SetSettingDelegate)context;
                object settingValue = info.GetValue(this);
                if (info.DataType == typeof(int))
                {
                    settingValue = info.ToCpsValue((int)settingValue);
                }
                setSetting(info, settingValue);
            }
        }

        private void SerializeAction(VrsCmdSettingInfo info, object context)
        {
            Serializer serializer = (Serializer)context;

            if (IsSerializable(info.SettingName))
            {
                serializer.Write(info.SettingName, info.GetValue(this));
            }
        }

        private static bool IsSerializable(string settingName)
        {
            // _HW properties duplicate other settings and despeckle sizes are derived, so neither
            // is stored.
            return (! settingName.EndsWith("_HW")) &&
                settingName != "DespeckleHeight" &&
                settingName != "DespeckleWidth";
        }


        private void DeserializeAction(VrsCmdSettingInfo info, object context)
        {
            DeserializerContext deserializerContext = (DeserializerContext) context;
            Deserializer deserializer = deserializerContext.Deserializer;
            int version = deserializerContext.Version;

            if (IsSerializable(info.SettingName))
            {
                // Settings added after a stream version were not written in it, so they are reset
                // to default instead of read. Version 1 lacks the two settings listed first, and
                // versions 1 and 2 lack the long list. Version 3 reads everything.
                if ((version == 1 && (
                                         info.SettingName == "AnalyzeColor" ||
                                         info.SettingName == "IgnorePictures"))
                    ||
                    (version <= 2 && (
                                         info.SettingName == "AnnotationPageIndexStartValue" ||
                                         info.SettingName == "AutoContrast" ||
                                         info.SettingName == "AutoProfileEnable" ||
                                         info.SettingName == "AutoProfileConfidenceThreshold" ||
                                         info.SettingName == "BarTextBase64" ||
                                         info.SettingName == "BlnkPgDetection" ||
                                         info.SettingName == "CHealthEnable" ||
                                         info.SettingName == "CDumpImgDumpSrcImages" ||
                                         info.SettingName == "CDumpImgDumpedImgPath" ||
                                         info.SettingName == "CDumpImgDumpedImgSequence" ||
                                         info.SettingName == "MultiFeedTrap" ||
                                         info.SettingName == "I600Multicore" ||
                                         info.SettingName == "DorvolinScsiErrRecEnable" ||
                                         info.SettingName == "MultiFeedTrapModeCap" ||
                                         info.SettingName == "BOORTrapEnable" ||
                                         info.SettingName == "BOORTrapThreshold" ||
                                         info.SettingName == "PickingEnableF" ||
                                         info.SettingName == "PickingTopF" ||
                                         info.SettingName == "PickingLeftF" ||
                                         info.SettingName == "PickingHeightF" ||
                                         info.SettingName == "PickingWidthF" ||
                                         info.SettingName == "PickingUnitF" ||
                                         info.SettingName == "PickingEnableB" ||
                                         info.SettingName == "PickingTopB" ||
                                         info.SettingName == "PickingLeftB" ||
                                         info.SettingName == "PickingHeightB" ||
                                         info.SettingName == "PickingWidthB" ||
                                         info.SettingName == "PickingUnitB" ||
                                         info.SettingName == "PickingDPISetting" ||
                                         info.SettingName == "DDPIH" ||
                                         info.SettingName == "DDPIV" ||
                                         info.SettingName == "ColorConfidence" ||
                                         info.SettingName == "UserColorMode" ||
                                         info.SettingName == "ContrastSensitivity" ||
                                         info.SettingName == "COORTrapEnable" ||
                                         info.SettingName == "COORTrapThreshold" ||
                                         info.SettingName == "ColorConfTrapEnable" ||
                                         info.SettingName == "ColorConfTrapThreshold" ||
                                         info.SettingName == "CropRectangle" ||
                                         info.SettingName == "DeskewContent" ||
                                         info.SettingName == "DeskewEdges" ||
                                         info.SettingName == "EdgeFill" ||
                                         info.SettingName == "Halftone" ||
                                         info.SettingName == "HalftoneDensity" ||
                                         info.SettingName == "IsBlankPage" ||
                                         info.SettingName == "IntelligentCleanup" ||
                                         info.SettingName == "DorvolinSCSIScanner" ||
                                         info.SettingName == "MergeSides" ||
                                         info.SettingName == "MergeMaxSize" ||
                                         info.SettingName == "NoiseSensitivity" ||
                                         info.SettingName == "PageDeleted" ||
                                         info.SettingName == "RotateEnableCondor" ||
                                         info.SettingName == "RotateAngleCondor" ||
                                         info.SettingName == "RotatePolarEnableCondor" ||
                                         info.SettingName == "RotatePolarCondor" ||
                                         info.SettingName == "RotateAngle" ||
                                         info.SettingName == "ScannerModel" ||
                                         info.SettingName == "WhiteBGThreshold")))
                {
                    info.SetValue(this, info.DefaultValue);
                }
                else if (info.DataType == typeof(int))
                {
                    info.SetValue(this, deserializer.Read<int>(info.SettingName));
                }
                else if (info.DataType == typeof(bool))
                {
                    info.SetValue(this, deserializer.Read<bool>(info.SettingName));
                }
                else if (info.DataType == typeof(string))
                {
                    info.SetValue(this, deserializer.Read<string>(info.SettingName));
                }
                else if (info.DataType == typeof(Rotation))
                {
                    // Rotation values are stored as plain ints.
                    info.SetValue(this, deserializer.Read<int>(info.SettingName));
                }
                else if (info.DataType == typeof(Rectangle))
                {
                    info.SetValue(this, deserializer.Read<Rectangle>(info.SettingName));
                }
                else
                {
                    // A new setting type must be handled here as well as in Serialize, or loading
                    // throws.
                    throw new ToolkitException(this,
                                               Resources.TypeNotHandledByDeserializerException,
                                               info.DataType.Name);
                }
            }
        }

        public struct DeserializerContext
        {
            public Deserializer Deserializer;
            public int Version;
        }

        private int? Default(string settingName, int? value)
        {
            // A set value always wins. With SupplyDefault off, an unset value stays null instead
            // of taking the dictionary default.
            if (value != null || !SupplyDefault)
            {
                return value;
            }
            else
            {
                return DefaultInt(settingName);
            }
        }

        private string DefaultString(string settingName, string value)
        {
            if (value != null || !SupplyDefault)
            {
                return value;
            }
            else
            {
                return DefaultString(settingName);
            }
        }

        public int ClassVersion
        {
            get
            {
                // Raise this whenever a setting is added, and list the new setting under the
                // previous version in DeserializeAction.
                return 3;
            }
        }

        public void Serialize(Serializer serializer)
        {
            // ScanDPI and SettingsMode are not in the settings dictionary, so they are written
            // separately. Deserialize must read them back under the same names.
            DoForEachSetting(SerializeAction, serializer);

            serializer.Write("ScanDPI", m_ScanDPI);
            serializer.Write("SettingsMode", m_SettingsMode);
        }

        public void Deserialize(Deserializer deserializer, int version)
        {
            DeserializerContext context;
            context.Deserializer = deserializer;
            context.Version = version;

            DoForEachSetting(DeserializeAction, context);

            m_ScanDPI = deserializer.Read<int?>("ScanDPI");

            // Streams up to version 2 carry SavedBWContrast. It is read and the value is
            // discarded.
            if (version <= 2)
            {
                // This value is deprecated since the color contrast setting has been replaced by the B/W contrast
                int? bwContrast = deserializer.Read<int?>("SavedBWContrast");
            }


            m_SettingsMode = deserializer.Read<SettingsMode>("SettingsMode");
        }

        #endregion

        internal void GetAnnotationText(ScannerSource scannerSource)
        {
            // A source without a KPM handle (0) leaves the annotation unchanged.
            if (scannerSource.SourceKPM == 0)
            {
                return;
            }

            StringBuilder str = new StringBuilder(256);
            KPM.GetSettingStringFromKPM(scannerSource.SourceKPM, 2408, str, "AnnotationString");

            AnnotationString = str.ToString();
        }

        internal void GetAnnotationSettings( ScannerSource scannerSource)
        {
            if (scannerSource.SourceKPM == 0)
            {
                return;
            }


            // The values are read straight into the fields, bypassing range checks.
            int value = 0;

            KPM.GetSimpleSetting(scannerSource.SourceKPM, 2402, ref value, "AnnotateEnable");
            m_AnnotateEnable = value;

            KPM.GetSimpleSetting(scannerSource.SourceKPM, 2405, ref value, "AnnotationFont");
            m_AnnotationFont = value;
            
            KPM.GetSimpleSetting(scannerSource.SourceKPM, 2404, ref value, "AnnotationLeftOffset");
            m_AnnotationLeftOffset = value;

            KPM.GetSimpleSetting(scannerSource.SourceKPM, 2403, ref value, "AnnotationTopOffset");
            m_AnnotationTopOffset = value;

            KPM.GetSimpleSetting(scannerSource.SourceKPM, 2406, ref value, "AnnotationRotation");
            m_AnnotationRotation = value;
        }

        public object GetSetting( VrsCmdSettingInfo info)
        {
            return info.GetValue(this);
        }

        public void SetSetting( VrsCmdSettingInfo info, object value)
        {
            info.SetValue(this, value);
        }

        public delegate void SetSettingDelegate(VrsCmdSettingInfo info, object value);

        public delegate object GetSettingDelegate(VrsCmdSettingInfo info);

        private delegate void SettingActionDelegate(VrsCmdSettingInfo info, object context);

        private static VrsCmdSettings ScannerDefaultVrsCmdSettings( string scannerName)
        {
            // Defaults are created once per scanner name and cached for the life of the process.
            // The same instance is returned each time, so callers must not modify it.
            if( m_DefaultVrsCmdSettingsPerScanner.ContainsKey(scannerName))
            {
                return m_DefaultVrsCmdSettingsPerScanner[scannerName];
            }
            else
            {
                string profilePath = Path.Combine(ToolkitManager.ImageFolder, "DefaultScannerProfile.cps");

                if (!Directory.Exists(ToolkitManager.ImageFolder))
                {
                    Directory.CreateDirectory(ToolkitManager.ImageFolder);
                }

                // The driver writes a temporary profile for this scanner. It is loaded into
                // settings and then deleted, so only the cached object remains.
                ScannerConfig_CreateScannerSettingProfile(
                    scannerName, profilePath);

                VrsCmdSettings settings = new VrsCmdSettings(profilePath);

                File.Delete(profilePath);

                m_DefaultVrsCmdSettingsPerScanner[scannerName] = settings;

                return settings;
            }
        }
        
        private static void DoForEachSetting( SettingActionDelegate action, object context)
        {
            foreach (VrsCmdSettingInfo info in VrsCmdSettingInfo.Dictionary.Values)
            {
                // The clip settings reach these actions only through CropRectangle, so they are
                // skipped here to avoid handling them twice. AnnotationFont and InvertBrightness
                // are also never emitted, pushed, loaded or serialized.
                if (info.SettingName != "AnnotationFont" &&
                    info.SettingName != "ClipEnable" &&
                    info.SettingName != "ClipTop" &&
                    info.SettingName != "ClipLeft" &&
                    info.SettingName != "ClipHeight" &&
                    info.SettingName != "ClipWidth" &&
                    info.SettingName != "InvertBrightness")
                {
                    action(info, context);
                }
            }
        }
    }
}
