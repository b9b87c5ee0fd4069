namespace Galtarix.VRS.UI.Common.Tools
{
	using System;
    using Galtarix.VRS.UI.Common.Tools.Properties;

    /// <summary>
	/// Occurs when an undo, redo or clear is requested
	/// while an action is still pending.
	/// </summary>
	public class PendingActionException : Exception
	{
		/// <summary>
		/// Construct <code>PendingActionException</code>.
		/// </summary>
        public PendingActionException()
            : base(Resources.Ex_PendingActionException)
        {
        }
    }

	/// <summary>
	/// Occurs when Undo actions do not match.
	/// </summary>
	public class MismatchActionException : Exception
	{
		/// <summary>
		/// Construct <code>MismatchActionException</code>.
		/// </summary>
		/// <param name="actionDescription">
        /// The description of action.
		/// </param>
        public MismatchActionException(string actionDescription)
            : base(string.Format(Resources.Ex_MismatchActionException, actionDescription))
        {
        }
    }
}
