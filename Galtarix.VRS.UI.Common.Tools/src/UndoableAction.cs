namespace Galtarix.VRS.UI.Common.Tools
{
	/// <summary>
	/// A UI.Common.Tools internal, generic UndoableAction class
	/// derived from which specific actions should be defined.
	/// </summary>
	public abstract class UndoableAction
	{
		/// <summary>
		/// Specific UndoableAction classes should have their own constructors
		/// that should do all the bookkeeping by invoking the base constructor
		/// (directly or indirectly via another specific constructor).
		/// </summary>
		protected UndoableAction() { }
	}
}
