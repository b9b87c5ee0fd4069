namespace Galtarix.Eclipse.Toolkit
{
	using System;
	using System.Collections.Generic;
	using System.ComponentModel;

	using Panel 			= System.Windows.Forms.Panel;
	using Control 			= System.Windows.Forms.Control;
	using Label 			= System.Windows.Forms.Label;
	using ListView 			= System.Windows.Forms.ListView;
	using ListViewItem 		= System.Windows.Forms.ListViewItem;
	using ListViewGroup 	= System.Windows.Forms.ListViewGroup;
	using ListBox 			= System.Windows.Forms.ListBox;
	using ComboBox 			= System.Windows.Forms.ComboBox;
	using NumericUpDown		= System.Windows.Forms.NumericUpDown;
	using TextBox 			= System.Windows.Forms.TextBox;
	using Button 			= System.Windows.Forms.Button;
	using CheckBox 			= System.Windows.Forms.CheckBox;
	using RadioButton 		= System.Windows.Forms.RadioButton;
	using StatusStrip 		= System.Windows.Forms.StatusStrip;
	using ToolStripLabel 	= System.Windows.Forms.ToolStripStatusLabel;
	using SplitContainer	= System.Windows.Forms.SplitContainer;


	public enum TheLicenseState
	{
		Inactive,
		New,
		InProcess,
		TrialPeriod,
		ExpiredTrial,
		GracePeriod,
		ExpiredGrace,
		Activated,
		Deactivated,
		Removed,
		Error,
		Automatic
	}

	public enum LicenseValidationError
	{
		NoError,
		CompanyNameEmpty,
		EmailEmpty,
		LicenseCodeDeactivated,
		LicenseCodeEmpty,
		LicenseCodeInvalid,
		LicenseLevelInvalid,
		LicenseNotInGracePeriod,
		LicenseStorageInvalid,
		LicenseStorageMissing,
		LicenseStorageRemoved,
		LicenseVersionInvalid,
		MachineIdEmpty,
		MachineIdInvalid,
		PartNumberEmpty,
		PartNumberInvalidLength,
		PartNumberInvalidProduct,
		PartNumberInvalidVersion,
		ProductCodeEmpty,
		ProductCodeInvalid,
		SerialNumberEmpty,
		SerialNumberInvalid,
		UserNameEmpty,
		EvalModeCancelled
	}

	public enum ModeType
	{
		Preview,
		AdjustFirstPage,
		QualityWarning,
		EditEveryPage,
		Unknown,
		ProfileEditor,
		ViewerOnly
	}

	public enum MyEnumType
	{
		AutoDeskew,
		AutoCrop,
		BrightnessOutput,
		RotateFront
	}

	public enum ScanStatus
	{
		None,
		ScanStarted,
		Reserved,
		DriverFailed,
		ScannerInUse,
		DriverNotInstalled,
		DriverLicenseFailed,
		NoImageAvailable,
		ImageProcessDone,
		Canceled
	}

	[FlagsAttribute]
	public enum ScannerCapabilityFlags
	{
		None			 = 0,
		HVRS 			 = 1 << 0,
		ColorDetection	 = 1 << 1,
		BackgroundSmoothing = 1 << 2,
		Rotation = 1 << 3
	}


	public enum SettingsMode
	{
		None,
		Scanning,
		Correcting,
		Interactive
	}

	public enum ThumbnailImageType
	{
		BM_ERROR = -1,
		BM_UNKNOWN = 0,
		BM_WINDIB = 1,
		BM_TIFF = 2,
		BM_JPEG = 3,
		BM_JPEG2000 = 4,
		BM_PDF = 5,
		BM_TEXT = 6,
		BM_MIME = 7,
		BM_HTML = 8
	}

	public enum eCondor_DialogReturn
	{
		Condor_DialogReturn_Ok,
		Condor_DialogReturn_Cancel,
		Condor_DialogReturn_Accept,
		Condor_DialogReturn_Retry,
		Condor_DialogReturn_Abort,
		Condor_DialogReturn_Interactive,
		Condor_DialogReturn_Calibrate,
		Condor_DialogReturn_AutoRetry
	}

	[FlagsAttribute]
	public enum Rotation
	{
		None = 0,
		Rotate_0 =  1 << 0,
		Rotate_90 = 1 << 1,
		Rotate_180 = 1 << 2,
		Rotate_270 = 1 << 3
	}

	[FlagsAttribute]
	public enum Orientation
	{
		None = 0,    // Use default orientation.
		Up = 1 << 0, // Facing up.
		Right = 1 << 1, // Facing right.
		Down = 1 << 2, // Facing down.
		Left = 1 << 3, // Facing left.
	};

	[FlagsAttribute]
	public enum PatchCodeType
	{
		None = 0,
		PatchCode1 = 1 << 3,
		PatchCode2 = 1 << 1,
		PatchCode3 = 1 << 0,
		PatchCode4 = 1 << 4,
		PatchCode6 = 1 << 5,
		PatchCodeT = 1 << 2,
		PatchCodeAll = PatchCode1 | PatchCode2 | PatchCode3 | PatchCode4 | PatchCode6 | PatchCodeT
	}

	[FlagsAttribute]
	public enum Units
	{
		None = 0,
		Characters = 1 << 0,
		Pixels = 1 << 1
	}

	public struct SelectScannerState
	{
		public string PreferredScanner;
		public ScannerInfo SelectedScannerInfo;
		public List<ScannerInfo> DetectedScanners;
	}
}

namespace Galtarix.Eclipse.Toolkit.Controllers
{
	using Galtarix.Eclipse.Toolkit.Pages;
	using Galtarix.Eclipse.Toolkit.Storage;
	using Galtarix.Eclipse.Toolkit.Workflows;
	using System;
	using System.Collections.Generic;
	using System.ComponentModel;
	using System.Diagnostics;
	using System.Windows.Forms;

	public enum SmoothingColor
	{
		Average = 1,
		White = 2,
		Black = 3,
	}

	/// <summary>
	/// Tooltip can display different information about the element
	/// 
	/// Name			Name of the element
	/// Description		Description of the element
	/// Shortcut		Shortcut key(s) for the element
	/// Details			Detail information about the element
	/// </summary>
	[FlagsAttribute]
	public enum TooltipType
	{
		None		= 0,
		Name		= 1 << 0,
		Description = 1 << 1,
		Shortcut	= 1 << 2,
		Details		= 1 << 3
	}

	[FlagsAttribute]
	public enum ChangeFlags
	{
		None 			 = 0,
		Other			 = 1 << 0,	// Other change occured not covered by already defined flags
		Value			 = 1 << 1,	// Value changed
		Enabled			 = 1 << 2,	// Enabled (true) is changed
		Capable			 = 1 << 3,	// Capable (IsCapable) is changed
		Message			 = 1 << 4,	// Message is changed. Optionally Message Value is also changed
		Pushed			 = 1 << 5,	// Double state change, all controller aare notified about unpushing
		Member			 = 1 << 6,	// Member has been changed
		Focused			 = 1 << 7,	// Focused (HasSelected) property changed - set true if this control may receive selected events
	}

	public delegate bool ControllerStopAction(Controller controller);
	public delegate bool ControlStopAction(object control);
}

namespace Galtarix.Eclipse.Toolkit.Workflows
{
	using Galtarix.Eclipse.Toolkit.Pages;
	using Galtarix.Eclipse.Toolkit.Storage;
	using Galtarix.Eclipse.Toolkit.Controllers;
	using System;
	using System.ComponentModel;
	using System.Collections.Generic;
	using System.Diagnostics;
	using System.Windows.Forms;

	public enum ActivityState
	{
		Running		= 1 << 0,
		Suspending	= 1 << 1,
		Suspended	= 1 << 2,
		Stopping	= 1 << 3,
		Stopped		= 1 << 4,
	}

	public delegate bool ConditionDelegate(object obj);
	public delegate object SourceDelegate();
	public delegate object ProcessDelegate(object obj);
	public delegate void InputDelegate(object obj);
	public delegate void StateChangedHandler();

	public interface ISupplier
	{
		SourceConnector Supplier { get; }
	}

	public interface IProcessor
	{
		ProcessConnector Processor { get; }
	}

	public interface IConsumer
	{
		SourceConnector Consumer { get; }
	}

	public interface IProcess
	{
		ProcessConnector Process { get; }
	}

	public interface IInput
	{
		InputConnector Input { get; }
	}

	public interface IOutput
	{
		InputConnector Output { get; }
	}
}

namespace Galtarix.Eclipse.Toolkit.ActivationServer
{
	using System;
	using System.Collections.Generic;
	using System.Windows.Forms;
	using System.Diagnostics.CodeAnalysis;

	[System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.8.3761.0")]
	public delegate void ActivateCompletedEventHandler(object sender, ActivateCompletedEventArgs e);

	[System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.8.3761.0")]
	public delegate void ActivateExpressCompletedEventHandler(object sender, ActivateExpressCompletedEventArgs e);

	[System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.8.3761.0")]
	public delegate void ActivateVRSServerCompletedEventHandler(object sender, ActivateVRSServerCompletedEventArgs e);

	[System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.8.3761.0")]
	public delegate void Activate_4_10CompletedEventHandler(object sender, Activate_4_10CompletedEventArgs e);

	[System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.8.3761.0")]
	public delegate void Activate_4_10_1CompletedEventHandler(object sender, Activate_4_10_1CompletedEventArgs e);

	[System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.8.3761.0")]
	public delegate void DeactivateCompletedEventHandler(object sender, DeactivateCompletedEventArgs e);

	[System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.8.3761.0")]
	public delegate void Deactivate_4_10CompletedEventHandler(object sender, Deactivate_4_10CompletedEventArgs e);

	[System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.8.3761.0")]
	public delegate void Desktop_ActivateCompletedEventHandler(object sender, Desktop_ActivateCompletedEventArgs e);

	[System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.8.3761.0")]
	public delegate void Desktop_AnotherActivationAvailableCompletedEventHandler(object sender, Desktop_AnotherActivationAvailableCompletedEventArgs e);

	[System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.8.3761.0")]
	public delegate void Desktop_DeactivateCompletedEventHandler(object sender, Desktop_DeactivateCompletedEventArgs e);

	[System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.8.3761.0")]
	public delegate void Desktop_EnableAnotherActivationCompletedEventHandler(object sender, Desktop_EnableAnotherActivationCompletedEventArgs e);

	[System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.8.3761.0")]
	public delegate void Desktop_GetConcurrentActivationsCompletedEventHandler(object sender, Desktop_GetConcurrentActivationsCompletedEventArgs e);

	[System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.8.3761.0")]
	public delegate void Desktop_GetVerCompletedEventHandler(object sender, Desktop_GetVerCompletedEventArgs e);

	[System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.8.3761.0")]
	public delegate void Desktop_JustificationAllowedFromKDAppCompletedEventHandler(object sender, Desktop_JustificationAllowedFromKDAppCompletedEventArgs e);

	[System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.8.3761.0")]
	public delegate void Desktop_RegisterUserCompletedEventHandler(object sender, Desktop_RegisterUserCompletedEventArgs e);

	[System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.8.3761.0")]
	public delegate void GetEmailValidatedCompletedEventHandler(object sender, GetEmailValidatedCompletedEventArgs e);

	[System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.3761.0")]
	[Serializable()]
	[System.Xml.Serialization.XmlTypeAttribute(Namespace="http://galtarix.com/vrs/licensing")]
	public enum KLError
	{
		OK,
		MachineIDMissing,
		LicenseKeyNotFound,
		IncorrectPartNum,
		LicenseKeyMissing,
		DatabaseError,
		InvalidVersion,
		InvalidEmail,
		EditorMissing,
		AppVersionMissing,
		AppVersionInvalid,
		NoteMissing,
		ComputerNameMissing,
		NothingNewToUpdate,
		UserNotFound,
		ActivationNotFound,
		NoMoreActivationsAllowed,
		OrderIdMissing,
		SerialNumberMissing,
		EmailMissing,
		UsernameMissing,
		CompanyMissing,
		IncorrectUserId,
		IncorrectOem,
		InvalidAllowedActivationMax,
		InvalidCushionActivationMax,
		NoLicensesFoundToDeactivate,
		EncryptionError,
		FailureInServer,
		NoConnection,
		JustificationMissing,
		ProductMissing,
		ProductVerMissing,
		FirstNameMissing,
		LastNameMissing,
		PhoneMissing,
		CountryMissing,
		StateProvinceMissing,
		IndustryMissing,
		GaltarixPartnerMissing,
		ReceiveEmailMissing,
	}

	[Serializable()]
	[System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.3761.0")]
	[System.Xml.Serialization.XmlTypeAttribute(Namespace="http://galtarix.com/vrs/licensing")]
	[SuppressMessage("Microsoft.MSInternal", "CA908:AvoidTypesThatRequireJitCompilationInPrecompiledAssemblies", Justification = "Generated code.")]
	public enum LicError
	{
		OK,
		NoConnection,
		UserInfoIncomplete,
		ProductInfoIncomplete,
		MachineIDMissing,
		ProductInfoInvalid,
		SerialNumNotFound,
		IncorrectPartNum,
		LicenseInUse,
		SerialNumMissing,
		DeactivationCodeMissing,
		NoActiveLicense,
		InvalidDeactivationCode,
		DatabaseError,
		FailureInServer,
		InvalidDataFloStatus,
		InvalidLicenseType,
		VersionMissing,
		InvalidVersion,
		InvalidEmail,
		EditorMissing,
		AppVersionMissing,
		VrsVersionMissing,
		AppNameMissing,
		HardwareKeySNMissing,
		AppVersionInvalid,
		GuidInValid,
		ProductCodeMissing,
		OEMNameMissing
	}

	[System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.8.3761.0")]
	public delegate void PingCompletedEventHandler(object sender, System.ComponentModel.AsyncCompletedEventArgs e);

	[System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.8.3761.0")]
	public delegate void RegisterVrsAppCompletedEventHandler(object sender, RegisterVrsAppCompletedEventArgs e);

	[System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.8.3761.0")]
	public delegate void Register_4_10CompletedEventHandler(object sender, Register_4_10CompletedEventArgs e);

	[System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.8.3761.0")]
	public delegate void Register_OEMCompletedEventHandler(object sender, Register_OEMCompletedEventArgs e);

	[System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.8.3761.0")]
	public delegate void ResetIsValidEmailCompletedEventHandler(object sender, ResetIsValidEmailCompletedEventArgs e);

	[System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.8.3761.0")]
	public delegate void UpdateIsValidEmailCompletedEventHandler(object sender, UpdateIsValidEmailCompletedEventArgs e);

	[System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.8.3761.0")]
	public delegate void ValidateEmailCompletedEventHandler(object sender, ValidateEmailCompletedEventArgs e);
}

namespace Galtarix.Eclipse.Toolkit.Licensing
{
	using Galtarix.Eclipse.Toolkit.Controllers;
	using System;
	using System.Collections.Generic;
	using System.Windows.Forms;

	public delegate void LicenseStateChangeHandler(ExpressLicense currentLicense, EventArgs e);
	public delegate void UpdateCollectionHandler(object obj, LicenseUpdateEventArgs e);
}

namespace Galtarix.Eclipse.Toolkit.ScannerSetting
{
	using System;

	[FlagsAttribute]
	public enum ColorDropout
	{
		None = 0,
		Red = 1 << 0,
		Green = 1 << 1,
		Blue = 1 << 2,
		Custom = 1 << 3,
	}

	[FlagsAttribute]
	public enum DPI
	{
		None = 0,
		DPI75	= 1 << 0,
		DPI100	= 1 << 1,
		DPI150	= 1 << 2,
		DPI200	= 1 << 3,
		DPI240	= 1 << 4,
		DPI300	= 1 << 5,
		DPI400	= 1 << 6,
		DPI600	= 1 << 7,
		DPI500	= 1 << 13,
	}

	[FlagsAttribute]
	public enum ErrorAction
	{
		None = 0,
		Ignore = 1 << 0,
		ReturnError = 1 << 1,
		Beep = 1 << 2,
		AutoResolve = 1 << 3,
	}

	[FlagsAttribute]
	public enum Feeder
	{
		None     = 0,
		Flatbed  = 1 << 0,
		ADF      = 1 << 1,
	}

	[FlagsAttribute]
	public enum FeederMode
	{
		UseAppScanButton = 1 << 0,
		SheetBySheet = 1 << 1,
		UseScannerScanButton = 1 << 2,
		StartWhenFeedPaper = 1 << 3,
	}

	[FlagsAttribute]
	public enum FeederSpeed
	{
		None = 0,
		Slow = 1 << 0,
		Fast = 1 << 1,
	}

	public enum FontSize
	{
		Small  = 0x01,
		Medium = 0x02,
		Normal = 0x03,
		Large = 0x04,

		Font5 = 0x05,
		Font6 = 0x06,
		Font7 = 0x07,
		Font8 = 0x08,
		Font9 = 0x09,
		Font10 = 0x0a,
		Font11 = 0x0b,
		Font12 = 0x0C,
		Font13 = 0x0D,
		Font14 = 0x0E,
		Font15 = 0x0F,
		Font16 = 0x10,
		Font17 = 0x11,
		Font18 = 0x12,
		Font19 = 0x13,
		Font20 = 0x14,
		Font21 = 0x15,
		Font22 = 0x16,
		Font23 = 0x17,
		Font24 = 0x18,
		Font25 = 0x19,
		Font26 = 0x1A,
		Font27 = 0x1B,
		Font28 = 0x1C,
		Font29 = 0x1D,
		Font30 = 0x1E,
	};

	[FlagsAttribute]
	public enum MultiFeedSensitivity
	{
		None = 0,
		Low = 1 << 0,
		Normal = 1 << 1,
		High = 1 << 2,
	}

	[FlagsAttribute]
	public enum PaperOrientation
	{
		Portrait = 1 << 0,
		Landscape = 1 << 1,
	}

	[FlagsAttribute]
	public enum PaperSize
	{
		None = 0,
		A0 = 1 << 0,
		A1 = 1 << 1,
		A2 = 1 << 2,
		A3 = 1 << 3,
		A4 = 1 << 4,
		A5 = 1 << 5,
		B = 1 << 6,
		Letter = 1 << 7,
		B0 = 1 << 8,
		B1 = 1 << 9,
		B2 = 1 << 10,
		B3 = 1 << 11,
		B4 = 1 << 12,
		B5 = 1 << 13,
		B6 = 1 << 14,
		Legal = 1 << 15,
		A6 = 1 << 23,
		Maximum = 1 << 22,
		Minimum = 1 << 25
	}

	[FlagsAttribute]
	public enum SaveMasterImage
	{
		Never  = 0,
		Always = 1 << 0,
		OnTrap = 1 << 1,
	}

	[FlagsAttribute]
	public enum ScannerMultiFeedAction
	{
		None = 0,
		Beep  = 1 << 0,
		Stop = 1 << 1,
	}

	[FlagsAttribute]
	public enum ScannerSettingCategory
	{
		None = 0,
		Basic  = 1 << 0,
		Endorsing = 1 << 1,
		RawColor = 1 << 2,
	}

	public enum ScannerSettingID
	{
		DUPLEX       = 0x01,
		DPI          = 0x02,
		PAPERSIZE    = 0x03,
		PAPERSOURCE  = 0x04,
		PAPERDEST    = 0x05,
		ORIENTATION  = 0x06,
		DENSITY      = 0x07,
		CONTRAST     = 0x08,
		TIMEOUT      = 0x09,
		PRESCAN      = 0x0A,
		DRIVER       = 0x0B,
		BATCH        = 0x0C,
		BITSPERSAMP  = 0x0D,
		SAMPPERPIXEL = 0x0E,
		SAMPCOLOR    = 0x0F,
		COMPRESSION  = 0x10,
		STOP         = 0x11,
		MAKE         = 0x12,
		MODEL        = 0x13,
		INVERTCOLOR  = 0x14,
		DPICOLOR     = 0x21,
		DPIBITONAL   = 0x22,
		COLORMODE    = 0x23,
	}

	[FlagsAttribute]
	public enum Sides
	{
		SingleSided = 0,
		Duplex      = 1 << 0,
	}

	public enum TextOrientation
	{
		Up    = 0,
		Down  = 1,
		Right = 2,
		Left  = 3,
	}

	public enum TextOrientationIA
	{
		Horizontal_Up = 1 << 0,
		Horizontal_Right = 1 << 1,
		Horizontal_Down = 1 << 2,
		Horizontal_Left = 1 << 3,
		Vertical_Up = 1 << 4,
		Vertical_Right = 1 << 5,
		Vertical_Down = 1 << 6,
		Vertical_Left = 1 << 7,
	}

	[FlagsAttribute]
	public enum ColorSampling
	{
		MPEG_2 = 422,
		MPEG_4 = 444,
	}
}

namespace Galtarix.Eclipse.Toolkit.Storage
{
	using Galtarix.Eclipse.Toolkit.Licensing;
	using System;
	
	[FlagsAttribute]
	public enum CompressionFormat
	{
		AutoSelect	= 0,
		None		= 0,						// No compression
		GROUP31D	= 1 <<  0,					// CCITT Group 3 - 1 Dimensional
		GROUP32D	= 1 <<  1,					// CCITT Group 3 - 2 Dimensional
		TIFF2		= 1 <<  2,					// CCITT 1D modified Huffman
		GROUP4		= 1 <<  3,					// CCITT Group 4
		RAW			= 1 <<  4,					// raw (If it's an option.)
		PACKBITS	= 1 <<  5,					// TIFF variable byte encoding, TIL
		PACKBYTES	= 1 <<  6,					// TIFF byte encoding (PCX-type)
		LZW			= 1 <<  7,					// TIFF Rev 5.0 LZW
		G4RAW		= 1 <<  8,					// CCITT Group 4
		IBMMMR		= 1 <<  9,					// done with Modified Modified READ
		REE			= 1 << 10,					// Regional Element Encoding
		RLE4		= 1 << 11,					// TIFF 4-bit run-length encoding
		RLE8		= 1 << 12,					// TIFF 8-bit run-length encoding
		JPEG		= 1 << 13,					// TIFF JPEG compression
		PACKDIB		= 1 << 14,					// Windows DIB PACKBITS
		RGB			= 1 << 15,					// Windows DIB run-length encoding
		HWREE		= 1 << 16,					// Hardware REE compression exists!
		ZLIB		= 1 << 17,					// TIFF ZLIB LZW compression
		JPEG_GALTARIX_CLASSIC	= 1 << 18,			// TIFF JPEG compression
		JPEG_TECH_NOTE_2	= 1 << 19,			// TIFF JPEG compression
		USER		= 1 << 24,					// Plugin compression.
	}

	public enum OutputMode
	{
		Default = 0,
		NameFromInput = 1,          // Name the output file the same as the input file, default name is used if input file is camera
	}

	public enum OutputType
	{
		SinglePageTIFF = 1,
		JPEG = 2,
		MultiPageTIFF = 3,
		PDF = 4,
		BMP = 5,
		PNG = 6,
		GIF = 7
	}
}

namespace Galtarix.Eclipse.Toolkit.Pages
{
	using Galtarix.Eclipse.Toolkit.Controllers;
	using System;
	using System.Collections.Generic;
	using System.Windows.Forms;

	public struct BarcodeInfo
	{
		public int	barType;
		public int	barAngle;
		public int	X;
		public int	Y;
		public int	length;
		public string	barText;
	}
	
	[FlagsAttribute]
	public enum ImageFileTypes
	{
		None = 0,
		TIF = 1 << 0,
		PDF = 1 << 1,
		JPG = 1 << 2,		
		BMP = 1 << 3,
		PNG = 1 << 4,
	}

	public enum DSO
	{
		Default		= 0,
		ForceOn		= 1,
		ForceOff	= 2,
	}

}
