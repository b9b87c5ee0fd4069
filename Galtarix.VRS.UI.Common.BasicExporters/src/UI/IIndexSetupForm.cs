using System.Windows.Forms;

namespace Galtarix.VRS.UI.Common.BasicExporters.UI
{
	/// <summary>
	/// Interface to use IIndexSetupForm controls.
	/// </summary>
	/// <typeparam name="T">Settings class.</typeparam>
	internal interface IIndexSetupForm<T>
	{
		/// <summary>
		/// Sets current settings to form controls.
		/// </summary>
		/// <param name="settings">Current settings.</param>
		void InitializeForm(T settings);

		/// <summary>
		/// Collects form control state and saves values to settings instance.
		/// </summary>
		/// <param name="settings">Current settings.</param>
		void UpdateSettingsByControls(T settings);

		/// <summary>
		/// Displays a form.
		/// </summary>
		/// <returns></returns>
		DialogResult ShowDialog();
	}
}
