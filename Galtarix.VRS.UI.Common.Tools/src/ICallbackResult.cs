namespace Galtarix.VRS.UI.Common.Tools
{
	/// <summary>
	/// What a long action hands back to its progress callback (e.g. WaitingDialogInfo).
	/// </summary>
	public interface ICallbackResult
	{
	}
}
