namespace Galtarix.VRS.UI.Common.Tools
{
	/// <summary>
	/// Shows the start-up progress on the OEM splash screen while the main form initialises.
	/// </summary>
	public interface IOEMSplashStatusManager
	{
		void Show();

		void Close();

		void SetStatusText(string statusText);
	}
}
