/*
 * Paired start and end hooks for undo, redo and cleanup, where undo and cleanup start with a
 * complete action and redo ends with one.
 */
using Galtarix.VRS.UI.Common.Tools;

namespace Galtarix.Eclipse.Tools
{
	public interface IUndoableManager
	{
		void StartUndo(CompleteUndoableAction action);
		void EndUndo(UndoableAction action);
		void StartRedo(UndoableAction action);
		void EndRedo(CompleteUndoableAction action);
		/// <summary>
		/// Only the cleanup pair carries the extra done flag.
		/// </summary>
		void StartCleanup(CompleteUndoableAction action, bool done);
		void EndCleanup(UndoableAction action, bool done);
	}
}
