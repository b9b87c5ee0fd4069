namespace Galtarix.VRS.UI.Common.Tools
{
	/// <summary>
	/// Base of the application settings: the timings the common viewers and dialogs read.
	/// </summary>
	public class AppSettingsManagerBase
	{
		/// <summary>
		/// Delay in milliseconds before an ordinary tooltip disappears  (0 - never disappears)
		/// </summary>
		public static int TooltipDelay = 20000;

		/// <summary>
		/// Delay in milliseconds before an ordinary tooltip appears.
		/// </summary>
		public static int TooltipInitialDelay = 1000;

		/// <summary>
		/// Timer interval in milliseconds for waiting dialog to appear
		/// </summary>
		public static int OpenWaitingDialogTimer = 1000;
	}
}
