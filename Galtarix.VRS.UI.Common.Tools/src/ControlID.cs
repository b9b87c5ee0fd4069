namespace Galtarix.VRS.UI.Common.Tools
{
	// This is a list of control IDs that need to be defined by the customer in their skin.
	// These IDs are used by their skin.
	public enum ControlID {
		/// <summary>
		/// Values follow declaration order; inserting a member shifts later values.
		/// </summary>
		menuVRSScanSettingsDeleteBlank,
		inputFolderPanel
	};
}
