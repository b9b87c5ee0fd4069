/*
 * Builds a static catalog, keyed by setting name, that describes the VRS command settings and
 * links each one to up to three other back ends: a CPS name and range, a KPM numeric ID and
 * string, and a Condor Central setting ID. The static Dictionary field is filled once, when the
 * type is initialized, by CreateSettingsDictionary. That method calls AddSettingInfo once per
 * setting, and each call builds one VrsCmdSettingInfo and stores it under its setting name.
 * Callers look entries up with Get and read or write the matching VrsCmdSettings property through
 * GetValue and SetValue. They convert integer values with ToCpsValue and FromCpsValue, which
 * rescale only entries that carry a CpsRange.
 */
using System;
using System.Drawing;
using System.Collections.Generic;

using CONDORCENTRALLib;

namespace Galtarix.Eclipse.Toolkit
{
	/// <summary>
	/// VrsCmdSetting comprehensive record contain all necessary info of each VRS command
	/// </summary>
	public class VrsCmdSettingInfo
	{
		/// <summary>
		/// All setting information
		/// </summary>
		public static VrsCmdSettingInfoDictionary Dictionary = CreateSettingsDictionary();

		#region fields

		/// <summary>
		/// Setting's implement type
		/// </summary>
		public Type DataType;

		/// <summary>
		/// Setting Name
		/// </summary>
		public string SettingName;

		/// <summary>
		/// Setting Default Value
		/// </summary>
		public object DefaultValue;

		/// <summary>
		/// Setting Value Value or enumeration value
		/// </summary>
		public Range? SettingRange;

		/// <summary>
		/// Setting supported by which scanner type
		/// </summary>
		public ScannerCapabilityFlags ScannerCapability;

		/// <summary>
		/// The matching format
		/// </summary>
		public int Color;

		/// <summary>
		/// Minimum supported license level
		/// </summary>
		public LicenseLevel MinLicenseLevel;

		/// <summary>
		/// The same setting name in CPS 
		/// </summary>
		public string CpsName;

		/// <summary>
		/// CPS range, we need to map it to VrsCmdSetting when kicking setting down since these two may not consistent
		/// </summary>
		public Range? CpsRange;

		/// <summary>
		/// KPM setting ID value
		/// </summary>
		public int KpmID;

		/// <summary>
		/// The same settings in KPM
		/// </summary>
		public string KpmString;

		/// <summary>
		/// Whether need map before calling SetQuailPreProcessSetting
		/// </summary>
		public bool NeedMapWhenPushDown2KPM;

		/// <summary>
		/// The same settings in Condor Central
		/// </summary>
		public eCondor_SettingID CondorSettingID;

		/// <summary>
		/// For fast access property in Settngs
		/// </summary>
		public PropertyAccessor PropertyAccessor;

		#endregion
		/// <summary>
		/// If the property is an integer, scale the value to CPS precision.
		/// </summary>
		/// <param name="value">setting value.</param>
		/// <returns>CPS setting.</returns>
		public int ToCpsValue(int value)
		{
			// A null CpsRange means the value goes to CPS unchanged. Many rows give a CpsRange
			// equal to their SettingRange (AdvancedClarityPerf uses 1 to 5 on both sides), and for
			// those rows MapToRange is still called.
			if (this.CpsRange != null)
			{
				// MapToRange is called on the CPS range with the setting range as its argument.
				// For BWBrightness, ToCpsValue(128) evaluates new Range(0, 100).MapToRange(128,
				// new Range(0, 0xff)). Casting a null SettingRange to Range throws
				// InvalidOperationException, so any entry with a CpsRange also needs a
				// SettingRange. Each such entry in CreateSettingsDictionary has both.
				return ((Range)this.CpsRange).MapToRange(value, (Range)this.SettingRange);
			}
			// Settings without a CpsRange, such as ClipTop or BarHeight, return the caller's value
			// exactly as given.
			return value;
		}

		/// <summary>
		/// If the property is an integer, scale the value to API precision.
		/// </summary>
		/// <param name="value">cps setting value.</param>
		/// <returns>Setting.</returns>
		public int FromCpsValue(int value)
		{
			// Uses the same null test as ToCpsValue, so a setting either converts in both
			// directions or in neither.
			if (this.CpsRange != null)
			{
				// The roles are the reverse of ToCpsValue: the setting range is the receiver and
				// the CPS range is the argument. The same rule applies here: an entry with a
				// CpsRange must also have a SettingRange.
				return ((Range)this.SettingRange).MapToRange(value, (Range)this.CpsRange);
			}
			// Without a CpsRange the CPS value is already in the setting's own units.
			return value;
		}

		/// <summary>
		/// Get setting value
		/// </summary>
		/// <param name="settings">VrsCmdSetting Instance</param>
		/// <returns>Setting value</returns>
		public object GetValue(VrsCmdSettings settings)
		{
			// Reads through the PropertyAccessor that AddSettingInfo built for the VrsCmdSettings
			// property named SettingName. The result comes back as object, so an int property
			// arrives boxed and callers cast it to DataType themselves.
			return this.PropertyAccessor.Get(settings);
		}

		/// <summary>
		/// Set setting value
		/// </summary>
		/// <param name="settings">VrsCmdSetting Instance</param>
		/// <param name="value">Setting value</param>
		public void SetValue(VrsCmdSettings settings, object value)
		{
			// Writes through the same accessor. Nothing here checks the value against DataType or
			// SettingRange, so the caller must supply a value the target property accepts.
			this.PropertyAccessor.Set(settings, value);
		}

		/// <summary>
		/// Add VrsCmdSetting ( include setting name, value type, value range etc )
		/// </summary>
		/// <param name="settingsDictionary">All setting dictionary</param>
		/// <param name="settingName">setting name</param>
		/// <param name="dataType">type for C#</param>
		/// <param name="defaultValue">Default Value</param>
		/// <param name="settingRange">SettingRange (include valiable and enumlize Range)</param>
		/// <param name="scannerCapability">ScannerCapability</param>
		/// <param name="color">Color</param>
		/// <param name="minLicenseLevel">MinLicenseLevel</param>
		/// <param name="cpsName">CpsName</param>
		/// <param name="cpsRange">CpsRange</param>
		/// <param name="needToMapWhenPushDown2KPM">NeedMapWhenPushDown2KPM</param>
		/// <param name="kpmID">KpmID</param>
		/// <param name="kpmString">KpmString</param>
		public static void AddSettingInfo(VrsCmdSettingInfoDictionary settingsDictionary, string settingName, Type dataType, object defaultValue, Range? settingRange, ScannerCapabilityFlags scannerCapability, int color, LicenseLevel minLicenseLevel, string cpsName, Range? cpsRange, bool needToMapWhenPushDown2KPM, int kpmID, string kpmString)
		{
			// Rows with no Condor Central counterpart use this shorter overload, which stores
			// eCondor_qnUNKNOWN. DespeckleHeight, DespeckleWidth and FilterAlg pass
			// eCondor_qnUNKNOWN explicitly through the longer overload instead, because they have
			// KPM IDs to give.
			AddSettingInfo(settingsDictionary, settingName, dataType, defaultValue, settingRange, scannerCapability, color, minLicenseLevel, cpsName, cpsRange, needToMapWhenPushDown2KPM, kpmID, kpmString, eCondor_SettingID.eCondor_qnUNKNOWN);
		}

		/// <summary>
		/// Add VrsCmdSetting ( include setting name, value type, value range etc )
		/// </summary>
		/// <param name="settingsDictionary">All setting dictionary</param>
		/// <param name="settingName">setting name</param>
		/// <param name="dataType">type for C#</param>
		/// <param name="defaultValue">Default Value</param>
		/// <param name="settingRange">SettingRange (include valiable and enumlize Range)</param>
		/// <param name="scannerCapability">ScannerCapability</param>
		/// <param name="color">Color</param>
		/// <param name="minLicenseLevel">MinLicenseLevel</param>
		/// <param name="cpsName">CpsName</param>
		/// <param name="cpsRange">CpsRange</param>
		/// <param name="needToMapWhenPushDown2KPM">NeedMapWhenPushDown2KPM</param>
		/// <param name="kpmID">KpmID</param>
		/// <param name="kpmString">KpmString</param>
		/// <param name="condorSettingID">condorSettingID</param>
		public static void AddSettingInfo(VrsCmdSettingInfoDictionary settingsDictionary, string settingName, Type dataType, object defaultValue, Range? settingRange, ScannerCapabilityFlags scannerCapability, int color, LicenseLevel minLicenseLevel, string cpsName, Range? cpsRange, bool needToMapWhenPushDown2KPM, int kpmID, string kpmString, eCondor_SettingID condorSettingID)
		{
			// Every field is copied straight from the arguments with no validation, so each range,
			// license level and ID in the table is stored exactly as written.
			VrsCmdSettingInfo settingInfo = new VrsCmdSettingInfo();
			settingInfo.SettingName = settingName;
			settingInfo.DataType = dataType;
			settingInfo.DefaultValue = defaultValue;
			settingInfo.SettingRange = settingRange;
			settingInfo.ScannerCapability = scannerCapability;
			settingInfo.Color = color;
			settingInfo.MinLicenseLevel = minLicenseLevel;
			settingInfo.CpsName = cpsName;
			settingInfo.CpsRange = cpsRange;
			settingInfo.KpmID = kpmID;
			// NeedMapWhenPushDown2KPM is only stored here; neither ToCpsValue nor FromCpsValue
			// reads it.
			settingInfo.NeedMapWhenPushDown2KPM = needToMapWhenPushDown2KPM;
			settingInfo.KpmString = kpmString;
			settingInfo.CondorSettingID = condorSettingID;
			// The setting name is also the name of the VrsCmdSettings property this accessor
			// reaches. The dictionary key and the property name therefore have to stay identical,
			// or GetValue and SetValue will not reach the property that Get's key suggests.
			settingInfo.PropertyAccessor = new PropertyAccessor(typeof(VrsCmdSettings), settingName);

			// The entry is added only after all its fields and its accessor are set, so an entry
			// found in the dictionary is complete. It is stored under the same string that Get
			// takes.
			settingsDictionary.Add(settingName, settingInfo);
		}

		/// <summary>
		/// Fast get special setting info
		/// </summary>
		/// <param name="settingName">Setting Name</param>
		/// <returns>Setting info</returns>
		public static VrsCmdSettingInfo Get(string settingName)
		{
			// Reads the shared static Dictionary. The static field initializer has filled it
			// before any static member of the type is first used, so Get never sees a partly built
			// table.
			return Dictionary[settingName];
		}

		/// <summary>
		/// Runs once, from the initializer of the static Dictionary field. If any AddSettingInfo
		/// call inside it throws, the runtime reports a TypeInitializationException and every later
		/// use of VrsCmdSettingInfo fails the same way.
		/// </summary>
		private static VrsCmdSettingInfoDictionary CreateSettingsDictionary()
		{
			// Each row passes its values in AddSettingInfo's parameter order: name, CLR type,
			// default, setting range, capability flags, Color, minimum license level, CPS name,
			// CPS range, KPM map flag, KPM ID, KPM string and, where given, Condor ID. A null CPS
			// name, a KPM ID of 0 with a null string, or no Condor ID means the row names no
			// counterpart in that back end.
			VrsCmdSettingInfoDictionary settingsDictionary = new VrsCmdSettingInfoDictionary();
			// Range.Bool marks on/off settings, which are typed as int rather than bool. A literal
			// 0 in the capability position converts to ScannerCapabilityFlags with no flag set.
			AddSettingInfo(settingsDictionary, "AdvancedClarity", typeof(int), 0, Range.Bool, 0, 0, LicenseLevel.Desktop, "AdvancedThresholdEnable", Range.Bool, false, 2197, "KPM_SET_QUAIL_bADVANCEDTHRESHOLD", eCondor_SettingID.eCondor_qnADVANCEDTHRESHOLDENABLE);
			AddSettingInfo(settingsDictionary, "AdvancedClarityPerf", typeof(int), 3, new Range(1, 5), 0, 0, LicenseLevel.Desktop, "AdvancedThresholdPerformance", new Range(1, 5), false, 2198, "KPM_SET_QUAIL_bADVANCEDTHRESHOLDPERFORMANCE", eCondor_SettingID.eCondor_qnADVANCEDTHRESHOLDPERFORMANCE);
			AddSettingInfo(settingsDictionary, "AnalyzeColor", typeof(int), 0, Range.Bool, 0, 0, LicenseLevel.Desktop, "AnalyzeColor", Range.Bool, false, 2222, "c_KPM_SET_QUAIL_bANALYZE_COLOR_ENABLE", eCondor_SettingID.eCondor_qnAnalyzeColor);
			AddSettingInfo(settingsDictionary, "IgnorePictures", typeof(int), 0, Range.Bool, 0, 0, LicenseLevel.Desktop, "IgnorePictures", Range.Bool, false, 2223, "c_KPM_SET_QUAIL_bIGNORE_PICTURES_ENABLE", eCondor_SettingID.eCondor_qnIgnorePictures);
			// This row has no CPS name but still gets a CpsRange equal to its setting range, so
			// the conversion methods call MapToRange for it even though both ranges match.
			AddSettingInfo(settingsDictionary, "AnnotateEnable", typeof(int), 0, new Range(0, 3), 0, 0, LicenseLevel.Basic, null, new Range(0, 3), false, 0, null);
			AddSettingInfo(settingsDictionary, "AnnotationFont", typeof(int), 1, new Range(1, 2), 0, 0, LicenseLevel.Basic, null, new Range(1, 2), false, 0, null);
			AddSettingInfo(settingsDictionary, "AnnotationLeftOffset", typeof(int), 0, new Range(0, int.MaxValue), 0, 0, LicenseLevel.Basic, "AnnotationLeftOffset", new Range(0, int.MaxValue), false, 0, null);
			AddSettingInfo(settingsDictionary, "AnnotationOffsetUnits", typeof(int), 1, new Range(1, 4), 0, 0, LicenseLevel.Basic, "AnnotationOffsetUnits", new Range(1, 4), false, 0, null);
			AddSettingInfo(settingsDictionary, "AnnotationRotation", typeof(int), 1, new Range(1, 143), 0, 0, LicenseLevel.Desktop, "AnnotationRotation", new Range(1, 143), false, 0, null);
			// String settings have no range on either side. The integer conversion methods take
			// and return int, so they do not serve this value; only GetValue and SetValue do.
			AddSettingInfo(settingsDictionary, "AnnotationString", typeof(string), string.Empty, (Range?)null, 0, 0, LicenseLevel.Basic, "AnnotationString", (Range?)null, false, 0, null);
			AddSettingInfo(settingsDictionary, "AnnotationTopOffset", typeof(int), 0, new Range(0, int.MaxValue), 0, 0, LicenseLevel.Basic, "AnnotationTopOffset", new Range(0, int.MaxValue), false, 0, null);
			AddSettingInfo(settingsDictionary, "AnnotationPageIndexStartValue", typeof(int), 0, new Range(0, int.MaxValue), 0, 0, LicenseLevel.Basic, "AnnotationTopOffset", new Range(0, int.MaxValue), false, 0, null);
			AddSettingInfo(settingsDictionary, "AutoBrightness", typeof(int), 0, Range.Bool, ScannerCapabilityFlags.HVRS, 0, LicenseLevel.Basic, "AutoBrightnessEnable", Range.Bool, false, 2079, "KPM_SET_QUAIL_bAUTOBRIGHTNESS", eCondor_SettingID.eCondor_qnAUTOBRIGHTNESS);
			AddSettingInfo(settingsDictionary, "AutoContrast", typeof(int), 0, Range.Bool, 0, 0, LicenseLevel.Basic, "AutoContrastEnable", Range.Bool, false, 0, null, eCondor_SettingID.eCondor_qnAUTOCONTRAST);
			AddSettingInfo(settingsDictionary, "AutoCrop", typeof(int), 0, Range.Bool, ScannerCapabilityFlags.HVRS, 0, LicenseLevel.Basic, "CropEnable", Range.Bool, false, 2052, "KPM_SET_QUAIL_bAUTOPAGESIZE", eCondor_SettingID.eCondor_qnCROPENABLE);
			AddSettingInfo(settingsDictionary, "AutoDeskew", typeof(int), 0, Range.Bool, ScannerCapabilityFlags.HVRS, 0, LicenseLevel.Basic, "GrayscaleDeskew", Range.Bool, false, 2051, "KPM_SET_QUAIL_bGRAYSCALEDESKEW", eCondor_SettingID.eCondor_qnGRAYSCALEDESKEW);
			AddSettingInfo(settingsDictionary, "AutoProfileEnable", typeof(int), 0, Range.Bool, 0, 0, LicenseLevel.Basic, null, Range.Bool, false, 0, null);
			AddSettingInfo(settingsDictionary, "AutoProfileConfidenceThreshold", typeof(int), 128, new Range(0, 0xff), 0, 0, LicenseLevel.Basic, null, new Range(0, 0xff), false, 0, null);
			AddSettingInfo(settingsDictionary, "AutoOrientation", typeof(int), 0, Range.Bool, 0, 0, LicenseLevel.Basic, "AutoOrientationEnable", Range.Bool, false, 2182, "KPM_SET_QUAIL_bDETECT_ORIENTATION_ENABLE", eCondor_SettingID.eCondor_qnDETECTORIENTATION);
			// The barcode rows from here set a SettingRange but leave the CpsRange null, so
			// ToCpsValue passes their values through unchanged. All of them require
			// LicenseLevel.Workgroup.
			AddSettingInfo(settingsDictionary, "BarAlg", typeof(int), 2, new Range(1, 2), 0, 0, LicenseLevel.Workgroup, null, (Range?)null, false, 0, null);
			AddSettingInfo(settingsDictionary, "BarEnable", typeof(int), 0, Range.Bool, 0, 0, LicenseLevel.Workgroup, null, Range.Bool, false, 0, null);
			AddSettingInfo(settingsDictionary, "BarHeight", typeof(int), 15, new Range(0, int.MaxValue), 0, 0, LicenseLevel.Workgroup, null, (Range?)null, false, 0, null);
			AddSettingInfo(settingsDictionary, "BarLength", typeof(int), 1, new Range(0, int.MaxValue), 0, 0, LicenseLevel.Workgroup, null, (Range?)null, false, 0, null);
			AddSettingInfo(settingsDictionary, "BarMaxPerLine", typeof(int), 64, new Range(1, 64), 0, 0, LicenseLevel.Workgroup, null, (Range?)null, false, 0, null);
			AddSettingInfo(settingsDictionary, "BarMaxPerPage", typeof(int), 5, new Range(1, 64), 0, 0, LicenseLevel.Workgroup, null, (Range?)null, false, 0, null);
			AddSettingInfo(settingsDictionary, "BarQualifiers", typeof(int), 0, new Range(0, 0xff), 0, 0, LicenseLevel.Workgroup, null, (Range?)null, false, 0, null);
			AddSettingInfo(settingsDictionary, "BarQuality", typeof(int), 1, new Range(1, 3), 0, 0, LicenseLevel.Workgroup, null, (Range?)null, false, 0, null);
			AddSettingInfo(settingsDictionary, "BarSearchDirection", typeof(int), 15, new Range(1, 15), 0, 0, LicenseLevel.Workgroup, null, (Range?)null, false, 0, null);
			AddSettingInfo(settingsDictionary, "BarType", typeof(int), 0, new Range(0, 32767), 0, 0, LicenseLevel.Workgroup, null, (Range?)null, false, 0, null);
			AddSettingInfo(settingsDictionary, "BarWidth", typeof(int), 0, new Range(0, int.MaxValue), 0, 0, LicenseLevel.Workgroup, null, (Range?)null, false, 0, null);
			AddSettingInfo(settingsDictionary, "BarTextBase64", typeof(int), 0, Range.Bool, 0, 0, LicenseLevel.Workgroup, null, Range.Bool, false, 0, null);
			// Each background-smoothing setting has a plain row and an _HW row. The two are
			// separate dictionary entries with different CPS names and both carry the
			// BackgroundSmoothing capability flag.
			AddSettingInfo(settingsDictionary, "BGSmoothing", typeof(int), 0, Range.Bool, ScannerCapabilityFlags.BackgroundSmoothing, 0, LicenseLevel.Desktop, "BackgroundBleachEnable", Range.Bool, false, 2188, "KPM_SET_QUAIL_bBACKGROUND_BLEACH_ENABLE", eCondor_SettingID.eCondor_qnBACKGROUND_BLEACH_ENABLE);
			AddSettingInfo(settingsDictionary, "BGSmoothing_HW", typeof(int), 0, Range.Bool, ScannerCapabilityFlags.BackgroundSmoothing, 0, LicenseLevel.Desktop, "BackgroundSaturationEnable", Range.Bool, false, 2159, "KPM_SET_QUAIL_bCOLORSATURATION", eCondor_SettingID.eCondor_qnCOLORSATURATION);
			AddSettingInfo(settingsDictionary, "BGSmoothingAggr", typeof(int), 128, new Range(0, 0xff), ScannerCapabilityFlags.BackgroundSmoothing, 0, LicenseLevel.Desktop, "BackgroundBleachAggressiveness", new Range(0, 0xff), false, 2191, "KPM_SET_QUAIL_dwBACKGROUND_BLEACH_AGGRESSIVENESS", eCondor_SettingID.eCondor_qnBACKGROUND_BLEACH_AGGRESSIVENESS);
			AddSettingInfo(settingsDictionary, "BGSmoothingAggr_HW", typeof(int), 128, new Range(0, 0xff), ScannerCapabilityFlags.BackgroundSmoothing, 0, LicenseLevel.Desktop, "ColorSaturationAggressiveness", new Range(0, 0xff), false, 2165, "KPM_SET_QUAIL_dwSATURATIONAGGRESSIVENESS", eCondor_SettingID.eCondor_qnSATURATIONAGGRESSIVENESS);
			AddSettingInfo(settingsDictionary, "BGSmoothingColor", typeof(int), 1, new Range(1, 3), ScannerCapabilityFlags.BackgroundSmoothing, 0, LicenseLevel.Desktop, "BackgroundBleachChoice", new Range(1, 3), false, 2189, "KPM_SET_QUAIL_dwBACKGROUND_BLEACH_CHOICE", eCondor_SettingID.eCondor_qnBACKGROUND_BLEACH_CHOICE);
			AddSettingInfo(settingsDictionary, "BGSmoothingColor_HW", typeof(int), 1, new Range(1, 3), ScannerCapabilityFlags.BackgroundSmoothing, 0, LicenseLevel.Desktop, "ColorBackgroundChoice", new Range(1, 3), false, 2163, "KPM_SET_QUAIL_dwBACKGROUNDCHOICE", eCondor_SettingID.eCondor_qnBACKGROUNDCHOICE);
			AddSettingInfo(settingsDictionary, "BGSnapToWhite", typeof(int), 0, Range.Bool, ScannerCapabilityFlags.BackgroundSmoothing, 0, LicenseLevel.Desktop, "BackgroundBleachSnapToWhiteEnable", Range.Bool, false, 2164, "KPM_SET_QUAIL_bSNAPTOWHITE", eCondor_SettingID.eCondor_qnSNAPTOWHITE);
			AddSettingInfo(settingsDictionary, "BGSnapToWhite_HW", typeof(int), 0, Range.Bool, ScannerCapabilityFlags.BackgroundSmoothing, 0, LicenseLevel.Desktop, "ColorSnapToWhiteEnable", Range.Bool, false, 2164, "KPM_SET_QUAIL_bSNAPTOWHITE", eCondor_SettingID.eCondor_qnSNAPTOWHITE);
			AddSettingInfo(settingsDictionary, "BlackBG", typeof(int), 0, Range.Bool, 0, 0, LicenseLevel.Basic, null, Range.Bool, false, 0, null);
			AddSettingInfo(settingsDictionary, "BlnkPgCtntSensitivity", typeof(int), 128, new Range(0, 0xff), 0, 0, LicenseLevel.Desktop, "BlankPageContentSensitivity", new Range(0, 0xff), false, 2185, "KPM_SET_QUAIL_dwBLANK_PAGE_CONTENT_SENSITIVITY", eCondor_SettingID.eCondor_qnBLANK_PAGE_CONTENT_SENSITIVITY);
			AddSettingInfo(settingsDictionary, "BlnkPgDetection", typeof(int), 0, Range.Bool, 0, 0, LicenseLevel.Desktop, "BlnkPgDetection", Range.Bool, false, 2208, "KPM_SET_QUAIL_bBLANK_PAGE_DETECT_ONLY", eCondor_SettingID.eCondor_qnBLANK_PAGE_DETECT_ONLY);
			AddSettingInfo(settingsDictionary, "BlnkPgDeletion", typeof(int), 0, Range.Bool, 0, 0, LicenseLevel.Desktop, "BlankPageDeletionEnable", Range.Bool, false, 2184, "KPM_SET_QUAIL_bBLANK_PAGE_DELETION_ENABLE", eCondor_SettingID.eCondor_qnBLANK_PAGE_DELETION_ENABLE);
			AddSettingInfo(settingsDictionary, "CHealthEnable", typeof(int), 0, Range.Bool, 0, 0, LicenseLevel.Basic, null, Range.Bool, false, 0, null);
			AddSettingInfo(settingsDictionary, "CDumpImgDumpSrcImages", typeof(int), 0, Range.Bool, 0, 0, LicenseLevel.Basic, null, Range.Bool, false, 0, null);
			AddSettingInfo(settingsDictionary, "CDumpImgDumpedImgPath", typeof(string), null, new Range(0, 0), 0, 0, LicenseLevel.Basic, null, new Range(0, 0), false, 0, null);
			// Unlike its neighbouring CDump rows, this sequence counter has no CPS range and
			// requires the Workgroup license level.
			AddSettingInfo(settingsDictionary, "CDumpImgDumpedImgSequence", typeof(int), 0, new Range(0, int.MaxValue), 0, 0, LicenseLevel.Workgroup, null, (Range?)null, false, 0, null);
			AddSettingInfo(settingsDictionary, "MultiFeedTrap", typeof(int), 0, Range.Bool, 0, 0, LicenseLevel.Basic, null, Range.Bool, false, 0, null);
			AddSettingInfo(settingsDictionary, "I600Multicore", typeof(int), 0, Range.Bool, 0, 0, LicenseLevel.Basic, null, Range.Bool, false, 0, null);
			AddSettingInfo(settingsDictionary, "DorvolinScsiErrRecEnable", typeof(int), 0, Range.Bool, 0, 0, LicenseLevel.Basic, null, Range.Bool, false, 0, null);
			AddSettingInfo(settingsDictionary, "MultiFeedTrapModeCap", typeof(int), 0, Range.Bool, 0, 0, LicenseLevel.Basic, null, Range.Bool, false, 0, null);
			AddSettingInfo(settingsDictionary, "BOORTrapEnable", typeof(int), 0, Range.Bool, 0, 0, LicenseLevel.Basic, null, Range.Bool, false, 0, null);
			AddSettingInfo(settingsDictionary, "BOORTrapThreshold", typeof(int), 128, new Range(0, 0xff), 0, 0, LicenseLevel.Basic, null, new Range(0, 0xff), false, 0, null);
			// The BW, Color and Gray brightness, contrast and gamma rows differ from the others in
			// two ways. Their setting range and CPS range are not the same (0 to 0xff against 0 to
			// 100, or -100 to 100 for gamma), so the conversion methods actually rescale them.
			// They also set NeedMapWhenPushDown2KPM to true.
			AddSettingInfo(settingsDictionary, "BWBrightness", typeof(int), 128, new Range(0, 0xff), ScannerCapabilityFlags.HVRS, 3, LicenseLevel.Basic, "GlobalThreshold", new Range(0, 100), true, 2060, "KPM_SET_QUAIL_dwBRIGHTNESS", eCondor_SettingID.eCondor_qnBRIGHTNESS);
			AddSettingInfo(settingsDictionary, "BWContrast", typeof(int), 128, new Range(0, 0xff), ScannerCapabilityFlags.HVRS, 3, LicenseLevel.Basic, "EdgeThreshold", new Range(0, 100), true, 2059, "KPM_SET_QUAIL_dwCONTRAST", eCondor_SettingID.eCondor_qnCONTRAST);
			AddSettingInfo(settingsDictionary, "ClipEnable", typeof(int), 0, Range.Bool, 0, 0, LicenseLevel.Basic, null, Range.Bool, false, 0, null, eCondor_SettingID.eCondor_qnCLIPENABLE);
			// The clip rows set the KPM map flag but have no CpsRange, so ToCpsValue returns their
			// values as given. The picking rows below follow the same pattern but carry no Condor
			// ID.
			AddSettingInfo(settingsDictionary, "ClipTop", typeof(int), 0, new Range(0, int.MaxValue), 0, 0, LicenseLevel.Basic, null, (Range?)null, true, 0, null, eCondor_SettingID.eCondor_qnCLIPTOP);
			AddSettingInfo(settingsDictionary, "ClipLeft", typeof(int), 0, new Range(0, int.MaxValue), 0, 0, LicenseLevel.Basic, null, (Range?)null, true, 0, null, eCondor_SettingID.eCondor_qnCLIPLEFT);
			AddSettingInfo(settingsDictionary, "ClipHeight", typeof(int), 0, new Range(0, int.MaxValue), 0, 0, LicenseLevel.Basic, null, (Range?)null, true, 0, null, eCondor_SettingID.eCondor_qnCLIPHEIGHT);
			AddSettingInfo(settingsDictionary, "ClipWidth", typeof(int), 0, new Range(0, int.MaxValue), 0, 0, LicenseLevel.Basic, null, (Range?)null, true, 0, null, eCondor_SettingID.eCondor_qnCLIPWIDTH);
			AddSettingInfo(settingsDictionary, "PickingEnableF", typeof(int), 0, Range.Bool, 0, 0, LicenseLevel.Basic, null, Range.Bool, false, 0, null);
			AddSettingInfo(settingsDictionary, "PickingTopF", typeof(int), 0, new Range(0, int.MaxValue), 0, 0, LicenseLevel.Basic, null, (Range?)null, true, 0, null);
			AddSettingInfo(settingsDictionary, "PickingLeftF", typeof(int), 0, new Range(0, int.MaxValue), 0, 0, LicenseLevel.Basic, null, (Range?)null, true, 0, null);
			AddSettingInfo(settingsDictionary, "PickingHeightF", typeof(int), 0, new Range(0, int.MaxValue), 0, 0, LicenseLevel.Basic, null, (Range?)null, true, 0, null);
			AddSettingInfo(settingsDictionary, "PickingWidthF", typeof(int), 0, new Range(0, int.MaxValue), 0, 0, LicenseLevel.Basic, null, (Range?)null, true, 0, null);
			AddSettingInfo(settingsDictionary, "PickingUnitF", typeof(int), 0, new Range(0, int.MaxValue), 0, 0, LicenseLevel.Basic, null, (Range?)null, true, 0, null);
			AddSettingInfo(settingsDictionary, "PickingEnableB", typeof(int), 0, Range.Bool, 0, 0, LicenseLevel.Basic, null, Range.Bool, false, 0, null);
			AddSettingInfo(settingsDictionary, "PickingTopB", typeof(int), 0, new Range(0, int.MaxValue), 0, 0, LicenseLevel.Basic, null, (Range?)null, true, 0, null);
			AddSettingInfo(settingsDictionary, "PickingLeftB", typeof(int), 0, new Range(0, int.MaxValue), 0, 0, LicenseLevel.Basic, null, (Range?)null, true, 0, null);
			AddSettingInfo(settingsDictionary, "PickingHeightB", typeof(int), 0, new Range(0, int.MaxValue), 0, 0, LicenseLevel.Basic, null, (Range?)null, true, 0, null);
			AddSettingInfo(settingsDictionary, "PickingWidthB", typeof(int), 0, new Range(0, int.MaxValue), 0, 0, LicenseLevel.Basic, null, (Range?)null, true, 0, null);
			AddSettingInfo(settingsDictionary, "PickingUnitB", typeof(int), 0, new Range(0, int.MaxValue), 0, 0, LicenseLevel.Basic, null, (Range?)null, true, 0, null);
			AddSettingInfo(settingsDictionary, "PickingDPISetting", typeof(int), 0, new Range(0, int.MaxValue), 0, 0, LicenseLevel.Basic, null, (Range?)null, true, 0, null);
			AddSettingInfo(settingsDictionary, "DDPIH", typeof(int), 0, new Range(0, int.MaxValue), 0, 0, LicenseLevel.Basic, null, (Range?)null, true, 0, null);
			AddSettingInfo(settingsDictionary, "DDPIV", typeof(int), 0, new Range(0, int.MaxValue), 0, 0, LicenseLevel.Basic, null, (Range?)null, true, 0, null);
			// The color-detection rows follow the same plain and _HW pairing as background
			// smoothing, each pair sharing the ColorDetection capability flag.
			AddSettingInfo(settingsDictionary, "ColorSmallObject", typeof(int), 0, Range.Bool, ScannerCapabilityFlags.ColorDetection, 0, LicenseLevel.Desktop, "ColorDetectSmallObjEnable", Range.Bool, false, 2174, "KPM_SET_QUAIL_bCOLORDETSMALLOBJENABLE", eCondor_SettingID.eCondor_qnCOLORDETSMALLOBJENABLE);
			AddSettingInfo(settingsDictionary, "ColorSmallObject_HW", typeof(int), 0, Range.Bool, ScannerCapabilityFlags.ColorDetection, 0, LicenseLevel.Desktop, "ColorObjectSizeEnable", Range.Bool, false, 2160, "KPM_SET_QUAIL_bSMALLOBJECTDETECT", eCondor_SettingID.eCondor_qnSMALLOBJECTDETECT);
			AddSettingInfo(settingsDictionary, "ColorSmallObjectAggr", typeof(int), 128, new Range(0, 0xff), ScannerCapabilityFlags.ColorDetection, 0, LicenseLevel.Desktop, "ColorDetectSmallObjAggressiveness", new Range(0, 0xff), false, 2175, "KPM_SET_QUAIL_COLORDETSMALLOBJAGGRESSIVENESS", eCondor_SettingID.eCondor_qnCOLORDETSMALLOBJAGGRESSIVENESS);
			AddSettingInfo(settingsDictionary, "ColorSmallObjectAggr_HW", typeof(int), 128, new Range(0, 0xff), ScannerCapabilityFlags.ColorDetection, 0, LicenseLevel.Desktop, "ColorSizeAggressiveness", new Range(0, 0xff), false, 2162, "KPM_SET_QUAIL_dwSMALLOBJAGGRESSIVENESS", eCondor_SettingID.eCondor_qnSMALLOBJAGGRESSIVENESS);
			AddSettingInfo(settingsDictionary, "ColorConfidence", typeof(int), 50, new Range(0, 100), 0, 0, LicenseLevel.Basic, null, new Range(0, 100), false, 0, null);
			// Color is 1 on the ColorBrightness, ColorContrast and ColorGamma rows, 2 on the Gray
			// rows and 3 on the BW rows; every other row passes 0.
			AddSettingInfo(settingsDictionary, "ColorBrightness", typeof(int), 128, new Range(0, 0xff), ScannerCapabilityFlags.HVRS, 1, LicenseLevel.Basic, "CLUT_Brightness", new Range(0, 100), true, 2151, "KPM_SET_QUAIL_dwCLUT_BRIGHTNESS", eCondor_SettingID.eCondor_qnCLUT_BRIGHTNESS);
			AddSettingInfo(settingsDictionary, "ColorContrast", typeof(int), 128, new Range(0, 0xff), ScannerCapabilityFlags.HVRS, 1, LicenseLevel.Basic, "CLUT_Contrast", new Range(0, 100), true, 2152, "KPM_SET_QUAIL_dwCLUT_CONTRAST", eCondor_SettingID.eCondor_qnCLUT_CONTRAST);
			AddSettingInfo(settingsDictionary, "ColorDetect", typeof(int), 0, Range.Bool, ScannerCapabilityFlags.ColorDetection, 0, LicenseLevel.Desktop, "ColorDetectEnable", Range.Bool, false, 2172, "KPM_SET_QUAIL_bCOLORDETENABLE", eCondor_SettingID.eCondor_qnCOLORDETENABLE);
			AddSettingInfo(settingsDictionary, "ColorDetect_HW", typeof(int), 0, Range.Bool, ScannerCapabilityFlags.ColorDetection, 0, LicenseLevel.Desktop, "ColorSwitchingEnable", Range.Bool, false, 2158, "KPM_SET_QUAIL_bCOLORSWITCHING", eCondor_SettingID.eCondor_qnCOLORSWITCHING);
			AddSettingInfo(settingsDictionary, "ColorContentAggr", typeof(int), 128, new Range(0, 0xff), ScannerCapabilityFlags.ColorDetection, 0, LicenseLevel.Desktop, "ColorDetectContentAggressiveness", new Range(0, 0xff), false, 2173, "KPM_SET_QUAIL_COLORDETCONTENTAGGRESSIVENESS", eCondor_SettingID.eCondor_qnCOLORDETCONTENTAGGRESSIVENESS);
			AddSettingInfo(settingsDictionary, "ColorContentAggr_HW", typeof(int), 128, new Range(0, 0xff), ScannerCapabilityFlags.ColorDetection, 0, LicenseLevel.Desktop, "ColorContentAggressiveness", new Range(0, 0xff), false, 2161, "KPM_SET_QUAIL_dwCOLORAGGRESIVENESS", eCondor_SettingID.eCondor_qnCOLORAGGRESIVENESS);
			// This row and its _HW twin have a KPM ID and a Condor ID but no CPS name. They still
			// carry a CpsRange equal to the setting range.
			AddSettingInfo(settingsDictionary, "ColorDetectColorChoice", typeof(int), 1, new Range(1, 3), ScannerCapabilityFlags.ColorDetection, 0, LicenseLevel.Desktop, null, new Range(1, 3), false, 2178, "KPM_SET_QUAIL_dwCOLORDETCOLORSELECTIONCHOICE", eCondor_SettingID.eCondor_qnCOLORDETCOLORSELECTIONCHOICE);
			AddSettingInfo(settingsDictionary, "ColorDetectColorChoice_HW", typeof(int), 1, new Range(1, 3), ScannerCapabilityFlags.ColorDetection, 0, LicenseLevel.Desktop, null, new Range(1, 3), false, 2166, "KPM_SET_QUAIL_dwCOLORSELECTIONCHOICE", eCondor_SettingID.eCondor_qnCOLORSELECTIONCHOICE);
			// The gamma rows are the only ones with a signed CPS range. For ColorGamma,
			// FromCpsValue(-100) evaluates new Range(0, 0xff).MapToRange(-100, new Range(-100,
			// 100)).
			AddSettingInfo(settingsDictionary, "ColorGamma", typeof(int), 128, new Range(0, 0xff), ScannerCapabilityFlags.HVRS, 1, LicenseLevel.Basic, "CLUT_Gamma", new Range(-100, 100), true, 2153, "KPM_SET_QUAIL_dwCLUT_GAMMA", eCondor_SettingID.eCondor_qnCLUT_GAMMA);
			// ColorMode and UserColorMode have the same type, default and ranges; only ColorMode
			// carries a Condor ID.
			AddSettingInfo(settingsDictionary, "ColorMode", typeof(int), 3, new Range(0, 3), 0, 0, LicenseLevel.Basic, null, new Range(0, 3), false, 0, null, eCondor_SettingID.eCondor_qnCOLOR);
			AddSettingInfo(settingsDictionary, "UserColorMode", typeof(int), 3, new Range(0, 3), 0, 0, LicenseLevel.Basic, null, new Range(0, 3), false, 0, null);
			AddSettingInfo(settingsDictionary, "CompressionQuality", typeof(int), 82, new Range(0, 100), 0, 0, LicenseLevel.Basic, null, new Range(0, 100), false, 0, null);
			AddSettingInfo(settingsDictionary, "ContrastSensitivity", typeof(int), 3, new Range(1, 5), 0, 0, LicenseLevel.Basic, "AutoContrastSensitivity", new Range(1, 5), false, 0, null, eCondor_SettingID.eCondor_qnAUTOCONTRASTSENSITIVITY);
			AddSettingInfo(settingsDictionary, "COORTrapEnable", typeof(int), 0, Range.Bool, 0, 0, LicenseLevel.Basic, null, Range.Bool, false, 0, null);
			AddSettingInfo(settingsDictionary, "COORTrapThreshold", typeof(int), 128, new Range(0, 0xff), 0, 0, LicenseLevel.Basic, null, new Range(0, 0xff), false, 0, null);
			AddSettingInfo(settingsDictionary, "ColorConfTrapEnable", typeof(int), 0, Range.Bool, 0, 0, LicenseLevel.Basic, null, Range.Bool, false, 0, null);
			AddSettingInfo(settingsDictionary, "ColorConfTrapThreshold", typeof(int), 128, new Range(0, 0xff), 0, 0, LicenseLevel.Basic, null, new Range(0, 0xff), false, 0, null);
			// CropRectangle holds a System.Drawing.Rectangle with Rectangle.Empty as its default
			// and no ranges, so only GetValue and SetValue apply to it.
			AddSettingInfo(settingsDictionary, "CropRectangle", typeof(Rectangle), Rectangle.Empty, (Range?)null, 0, 0, LicenseLevel.Basic, null, (Range?)null, false, 0, null);
			AddSettingInfo(settingsDictionary, "DeskewContent", typeof(int), 0, Range.Bool, 0, 0, LicenseLevel.Basic, "DeskewContentEnable", Range.Bool, false, 0, null, eCondor_SettingID.eCondor_qnDESKEWCONTENTENABLE);
			AddSettingInfo(settingsDictionary, "DeskewEdges", typeof(int), 1, Range.Bool, 0, 0, LicenseLevel.Basic, "DeskewEdgesEnable", Range.Bool, false, 0, null, eCondor_SettingID.eCondor_qnDESKEWEDGESENABLE);
			// The KPM strings on the despeckle, edge-cleanup and filter rows lack the QUAIL
			// segment that most other KPM strings have.
			AddSettingInfo(settingsDictionary, "DespeckleEnable", typeof(int), 0, Range.Bool, 0, 0, LicenseLevel.Basic, "DespecEnable", Range.Bool, false, 20481, "KPM_SET_bDESPECENABLE", eCondor_SettingID.eCondor_qnDESPECENABLE);
			AddSettingInfo(settingsDictionary, "DespeckleAggr", typeof(int), 0, new Range(0, 100), 0, 0, LicenseLevel.Basic, "Despec", new Range(0, 100), false, 0, null, eCondor_SettingID.eCondor_qnDESPEC);
			AddSettingInfo(settingsDictionary, "DespeckleHeight", typeof(int), 0, new Range(0, 75), 0, 0, LicenseLevel.Basic, null, new Range(0, 75), false, 20483, "KPM_SET_nDESPECHEIGHT", eCondor_SettingID.eCondor_qnUNKNOWN);
			AddSettingInfo(settingsDictionary, "DespeckleWidth", typeof(int), 0, new Range(0, 75), 0, 0, LicenseLevel.Basic, null, new Range(0, 75), false, 20482, "KPM_SET_nDESPECWIDTH", eCondor_SettingID.eCondor_qnUNKNOWN);
			AddSettingInfo(settingsDictionary, "EdgeAggr", typeof(int), 128, new Range(0, 0xff), 0, 0, LicenseLevel.Basic, null, new Range(0, 0xff), false, 0, null);
			AddSettingInfo(settingsDictionary, "EdgeCleanup", typeof(int), 0, Range.Bool, 0, 0, LicenseLevel.Basic, "BlackBorder", Range.Bool, false, 24577, "KPM_SET_bEDGECLEANUPENABLE", eCondor_SettingID.eCondor_qnEDGECLEANUPENABLE);
			AddSettingInfo(settingsDictionary, "EdgeFill", typeof(int), 0, Range.Bool, 0, 0, LicenseLevel.Basic, "EdgeFillEnable", Range.Bool, false, 0, null, eCondor_SettingID.eCondor_qnEDGEFILLENABLE);
			AddSettingInfo(settingsDictionary, "FillHoles", typeof(int), 0, Range.Bool, 0, 0, LicenseLevel.Desktop, "FillHolesEnable", Range.Bool, false, 2201, "KPM_GET_QUAIL_bFILL_HOLES_ENABLE", eCondor_SettingID.eCondor_qnFillHolesEnable);
			AddSettingInfo(settingsDictionary, "Filter", typeof(int), 0, Range.Bool, 0, 0, LicenseLevel.Basic, "DilateEnable", Range.Bool, false, 39322, "KPM_SET_bFILTERENABLE", eCondor_SettingID.eCondor_qnFILTERENABLE);
			AddSettingInfo(settingsDictionary, "Halftone", typeof(int), 0, Range.Bool, 0, 0, LicenseLevel.Basic, "HalftoneEnable", Range.Bool, false, 0, null, eCondor_SettingID.eCondor_qnHALFTONEENABLE);
			AddSettingInfo(settingsDictionary, "HalftoneDensity", typeof(int), 50, new Range(0, 100), 0, 0, LicenseLevel.Basic, "HalftoneDensity", new Range(0, 100), false, 0, null, eCondor_SettingID.eCondor_qnHALFTONE);
			AddSettingInfo(settingsDictionary, "IgnoreBackgroundColor", typeof(int), 0, Range.Bool, 0, 0, LicenseLevel.Desktop, "DropBGColorForBitonalFG", Range.Bool, false, 2183, "KPM_SET_QUAIL_bDROP_BG_COLOR_FOR_BITONAL_FG", eCondor_SettingID.eCondor_qnDROP_BG_COLOR_FOR_BITONAL_FG);
			AddSettingInfo(settingsDictionary, "IsBlankPage", typeof(int), 0, Range.Bool, 0, 0, LicenseLevel.Basic, null, Range.Bool, false, 0, null, eCondor_SettingID.eCondor_qnISBLANKPAGE);
			AddSettingInfo(settingsDictionary, "LineWeight", typeof(int), 5, new Range(1, 9), 0, 0, LicenseLevel.Basic, "Dilate", new Range(1, 9), false, 0, null, eCondor_SettingID.eCondor_qnDILATE);
			AddSettingInfo(settingsDictionary, "FilterAlg", typeof(int), 0, new Range(0, 0x1ff), 0, 0, LicenseLevel.Basic, null, new Range(0, 0x1ff), false, 39323, "KPM_SET_dwfFILTERALGORITHM", eCondor_SettingID.eCondor_qnUNKNOWN);
			AddSettingInfo(settingsDictionary, "GrayBrightness", typeof(int), 128, new Range(0, 0xff), ScannerCapabilityFlags.HVRS, 2, LicenseLevel.Basic, "GLUT_Brightness", new Range(0, 100), true, 2140, "KPM_SET_QUAIL_dwGLUT_BRIGHTNESS", eCondor_SettingID.eCondor_qnGLUT_BRIGHTNESS);
			AddSettingInfo(settingsDictionary, "GrayContrast", typeof(int), 128, new Range(0, 0xff), ScannerCapabilityFlags.HVRS, 2, LicenseLevel.Basic, "GLUT_Contrast", new Range(0, 100), true, 2141, "KPM_SET_QUAIL_dwGLUT_CONTRAST", eCondor_SettingID.eCondor_qnGLUT_CONTRAST);
			AddSettingInfo(settingsDictionary, "GrayGamma", typeof(int), 128, new Range(0, 0xff), ScannerCapabilityFlags.HVRS, 2, LicenseLevel.Basic, "GLUT_Gamma", new Range(-100, 100), true, 2142, "KPM_SET_QUAIL_dwGLUT_GAMMA", eCondor_SettingID.eCondor_qnGLUT_GAMMA);
			AddSettingInfo(settingsDictionary, "IgnoreHoles", typeof(int), 0, Range.Bool, 0, 0, LicenseLevel.Desktop, "IgnoreHolesEnable", Range.Bool, false, 2202, "KPM_GET_QUAIL_bIGNORE_HOLES_ENABLE", eCondor_SettingID.eCondor_qnIGNORE_HOLES_ENABLE);
			AddSettingInfo(settingsDictionary, "IntelligentCleanup", typeof(int), 0, Range.Bool, 0, 0, LicenseLevel.Basic, "IntelligentCleanupEnable", Range.Bool, false, 0, null, eCondor_SettingID.eCondor_qnINTELLIGENTCLEANUPENABLE);
			AddSettingInfo(settingsDictionary, "InvertBrightness", typeof(int), 0, Range.Bool, 0, 0, LicenseLevel.Basic, "InvertBrightness", Range.Bool, false, 0, null);
			AddSettingInfo(settingsDictionary, "DorvolinSCSIScanner", typeof(int), 0, Range.Bool, 0, 0, LicenseLevel.Basic, "DorvolinSCSIScanner", Range.Bool, false, 0, null);
			AddSettingInfo(settingsDictionary, "MergeSides", typeof(int), 0, Range.Bool, 0, 0, LicenseLevel.Basic, "MergeSideEnable", Range.Bool, false, 0, null, eCondor_SettingID.eCondor_qnMERGESIDEENABLE);
			// MergeMaxSize defaults to 0x400000, the top of a range that is identical on the
			// setting and CPS sides, so conversion keeps both ends fixed in the same units.
			AddSettingInfo(settingsDictionary, "MergeMaxSize", typeof(int), 0x400000, new Range(0, 0x400000), 0, 0, LicenseLevel.Basic, "MergeMaxPaperSize", new Range(0, 0x400000), false, 0, null, eCondor_SettingID.eCondor_qnMERGEMAXPAPERSIZE);
			AddSettingInfo(settingsDictionary, "NoiseSensitivity", typeof(int), 3, new Range(1, 5), 0, 0, LicenseLevel.Basic, "NoiseSensitivity", new Range(1, 5), false, 0, null, eCondor_SettingID.eCondor_qnNOISESENSITIVITY);
			AddSettingInfo(settingsDictionary, "PageDeleted", typeof(int), 0, Range.Bool, 0, 0, LicenseLevel.Basic, null, Range.Bool, false, 0, null, eCondor_SettingID.eCondor_qnPAGEDELETED);
			AddSettingInfo(settingsDictionary, "PatchEnable", typeof(int), 0, Range.Bool, 0, 0, LicenseLevel.Basic, null, Range.Bool, false, 0, null);
			AddSettingInfo(settingsDictionary, "PatchSearchDirection", typeof(int), 15, new Range(1, 15), 0, 0, LicenseLevel.Basic, null, (Range?)null, false, 0, null);
			// RawColor has a setting range but a null CpsRange, unlike ColorMode, so its value
			// reaches CPS without conversion even though it shares ColorMode's 0 to 3 range.
			AddSettingInfo(settingsDictionary, "RawColor", typeof(int), 2, new Range(0, 3), 0, 0, LicenseLevel.Basic, null, (Range?)null, false, 0, null, eCondor_SettingID.eCondor_qnRAWCOLOR);
			AddSettingInfo(settingsDictionary, "RotateEnableCondor", typeof(int), 0, Range.Bool, 0, 0, LicenseLevel.Basic, null, Range.Bool, false, 0, null, eCondor_SettingID.eCondor_qnROTATEENABLE);
			// RotateAngleCondor has no range on either side, while RotateAngle below allows -18000
			// to 18000. Neither has a CPS range, so both pass through ToCpsValue unchanged.
			AddSettingInfo(settingsDictionary, "RotateAngleCondor", typeof(int), 0, (Range?)null, 0, 0, LicenseLevel.Basic, null, (Range?)null, false, 0, null, eCondor_SettingID.eCondor_qnROTATEANGLE);
			AddSettingInfo(settingsDictionary, "RotatePolarEnableCondor", typeof(int), 0, Range.Bool, 0, 0, LicenseLevel.Basic, null, Range.Bool, false, 0, null, eCondor_SettingID.eCondor_qnROTATEPOLARENABLE);
			// The Rotation-typed rows take an int default of 1 and a range of 0 to 15 and share
			// the Rotation capability flag. RotatePolarCondor has a Condor ID, while RotateFront
			// and RotateBack have the KPM IDs 2213 and 2214.
			AddSettingInfo(settingsDictionary, "RotatePolarCondor", typeof(Rotation), 1, new Range(0, 15), ScannerCapabilityFlags.Rotation, 0, LicenseLevel.Basic, null, (Range?)null, false, 0, null, eCondor_SettingID.eCondor_qnROTATEPOLAR);
			AddSettingInfo(settingsDictionary, "RotateAngle", typeof(int), 0, new Range(-18000, 18000), 0, 0, LicenseLevel.Basic, null, (Range?)null, false, 0, null);
			AddSettingInfo(settingsDictionary, "RotateFront", typeof(Rotation), 1, new Range(0, 15), ScannerCapabilityFlags.Rotation, 0, LicenseLevel.Basic, null, (Range?)null, false, 2213, "KPM_SET_QUAIL_HW_ROTATION_FRONT");
			AddSettingInfo(settingsDictionary, "RotateBack", typeof(Rotation), 1, new Range(0, 15), ScannerCapabilityFlags.Rotation, 0, LicenseLevel.Basic, null, (Range?)null, false, 2214, "KPM_SET_QUAIL_HW_ROTATION_BACK");
			// ScannerName and ScannerModel are strings with a null default and a range of 0 to 0
			// on both sides.
			AddSettingInfo(settingsDictionary, "ScannerName", typeof(string), null, new Range(0, 0), 0, 0, LicenseLevel.Basic, null, new Range(0, 0), false, 0, null);
			AddSettingInfo(settingsDictionary, "ScannerModel", typeof(string), null, new Range(0, 0), 0, 0, LicenseLevel.Basic, null, new Range(0, 0), false, 0, null);
			AddSettingInfo(settingsDictionary, "WhiteBGThreshold", typeof(int), 128, new Range(0, 0xff), 0, 0, LicenseLevel.Basic, null, new Range(0, 0xff), false, 0, null);
			// The returned object becomes the shared Dictionary. That field is public, static and
			// not readonly, and AddSettingInfo is public, so code elsewhere can add entries to it
			// or replace it after initialization, and Get reads whatever it holds at the time.
			return settingsDictionary;
		}
	}
}
