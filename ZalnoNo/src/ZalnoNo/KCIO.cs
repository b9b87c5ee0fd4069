/*
 * Holds only string constants that name configuration categories and parameters, so each caller
 * spells them the same way. The class has no state, and its constructor does nothing. Composite
 * paths are built at compile time by joining two names with CAT_SEP, and one prefix constant is
 * built by plain concatenation with no separator.
 */
namespace ZalnoNo
{
	/// <summary>
	/// Summary description for KCIO.
	/// </summary>
	public class KCIO
	{
		/// <summary>
		/// This is a single backslash, written escaped in the C# literal, and it sits between the
		/// levels of a category path.
		/// </summary>
		public const string CAT_SEP = "\\";

		public const string kcio_SCANCFG = "SCANNERCFG";
		public const string kcio_SCANNERLIST = "ScannerList";

		public const string kcio_SCANNER = "Scanner";
		public const string kcio_SCANNERS = "SCANNERS";
		
		public const string kcio_VRSINFO = "VRSINFO";

		public const string kcio_VRSSET = "VRSSET";
		public const string kcio_VINSET = "VINSET";
		public const string kcio_VRSISIS_KPMSPEC = "VRSISIS-KPMSPEC";
		public const string kcio_VRSISIS_ISISSET = "VRSISIS-ISISSET";
		public const string kcio_VRS_TRAP_ACTION = "VRS-TRAP-ACTION";
		public const string kcio_VRS_TRAP_THRESHOLD = "VRS-TRAP-THRESHOLD";

		public const string kcio_VRSTWAIN_KPMSPEC = "VRSTWAIN-KPMSPEC";
		public const string kcio_VRSTWAIN_TWAINSET = "VRSTWAIN-TWAINSET";

		// These should probably be kept between Services -> Validation
		public const string kcio_KFXREGISTRY = "KFXREGISTRY";
		public const string kcio_REGISTRY = "Registry";
		public const string kcio_DEFAULT = "DEFAULT";
		/// <summary>
		/// This evaluates to KFXREGISTRY\Registry, with one separator between the two names.
		/// </summary>
		public const string kcio_KFXREGISTRY_PATH = kcio_KFXREGISTRY + CAT_SEP + kcio_REGISTRY;
		public const string kcio_HKEY_LOCAL_MACHINE = "HKEY_LOCAL_MACHINE";
		public const string kcio_HKEY_CURRENT_USER = "HKEY_CURRENT_USER";
		public const string kcio_HKEY_USERS = "HKEY_USERS";
		public const string kcio_HKEY_CLASSES_ROOT = "HKEY_CLASSES_ROOT";


		public const string kcio_KPMTWDS = "KPMTWDS";
		public const string kcio_KPMTWDS_PROFILES = "Profiles";
		/// <summary>
		/// No separator is used here, so the value is KPMTWDS_PROFILE_SETTINGS_, ending in an
		/// underscore.
		/// </summary>
		public const string kcio_KPMTWDS_PROFILE_SETTINGS = kcio_KPMTWDS + "_PROFILE_SETTINGS_";
		public const string kcio_PROFILE_NAME = "PROFILE_NAME";

		//
		// The following should be kept between Services->Call***IO methods over Kfxctrl.dll,
		// Kfax32.dll, Scanctrl.dll and Kpm.dll
		public const string kcio_VRSSETTINGS = "VRSSETTINGS";
		public const string kcio_GALTARIX200	= "GALTARIX200";
		public const string kcio_DEFAULTS = "Defaults";
		public const string kcio_VIRTUAL_RESCAN = "VirtualReScan";
		/// <summary>
		/// This evaluates to "VRSSETTINGS\GALTARIX200".
		/// </summary>
		public const string kcio_GALTARIX200_PATH = kcio_VRSSETTINGS + CAT_SEP + kcio_GALTARIX200;

		public const string kcio_ATTRIBUTESTORE = "ATTRIBUTESTORE";
		public const string kcio_BAGSETTINGSPERSIST = "BAGSETTINGSPERSIST";

		/// <summary>
		/// There is nothing to initialize: every member is a const, so members are reached through
		/// the type name and an instance carries no data.
		/// </summary>
		public KCIO()
		{
		}
	}
}
