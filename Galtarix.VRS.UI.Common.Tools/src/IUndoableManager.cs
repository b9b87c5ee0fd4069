/*
 * Declares start and end hooks for undo, redo and cleanup. Undo start and redo end take a
 * CompleteUndoableAction, while the other hooks take an UndoableAction.
 */
using System;

namespace Galtarix.VRS.UI.Common.Tools
{
    public interface IUndoableManager
    {
        void StartUndo(CompleteUndoableAction action);
        void EndUndo(UndoableAction action);
        void StartRedo(UndoableAction action);
        void EndRedo(CompleteUndoableAction action);
        void StartCleanup(CompleteUndoableAction action, Boolean done);
        void EndCleanup(UndoableAction action, Boolean done);
    }
}
