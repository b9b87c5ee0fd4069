namespace Galtarix.VRS.UI.Common.Tools
{
   using System;
   using System.Collections.Generic;

   /// <summary>
   /// This class holds all functionality related of Undo/Redo framework.
   /// This is a singleton class and only approach user to access Undo/Redo.
   /// Undo/Redo works with action units, and there are 2 kinds of action:
   /// 1) Single stage action, (RotateCCW90, RotateCW90, DeletePage)
   /// 2) Double Stage Action (Copy, Cut, ReorderPage, RecognizeDocument)
   /// A double stage action has to start with StartAction API and end with same action with EndAction
   /// Any single action can be enclosed in double stage action and both single stage or double
   /// stage action can be grouped together and take an unique ID.
   /// E.g. Double stage action A --> Copy, all operations between will be treated as a separate
   /// action only under condition that we need to know.
   /// We can have nested action A, B, C, D, E which means combine A, B together as action X, A, C as
   /// action Y and action D is enclosed in action C...
   /// ////////// A
   /// //          \
   /// //      /     \
   /// //     B       C
   /// //            /
   /// //           D   A
   /// //          /     \
   /// //         E       E
   /// //        /
   /// //      unnamed action
   /// //        \
   /// //         D
    /// </summary>
    public class UndoRedoManager
    {
        /// <summary>
        /// The actions that are done.
        /// </summary>
        public event EventHandler<ActionsEventArgs> ActionsDone;

        /// <summary>
        /// The actions that are undone.
        /// </summary>
        public event EventHandler<ActionsEventArgs> ActionsUndone;

        /// <summary>
        /// The actions that are redone.
        /// </summary>
        public event EventHandler<ActionsEventArgs> ActionsRedone;

        /// <summary>
        /// The actions that are cleared.
        /// </summary>
        public event EventHandler ActionsCleared;

        /// <summary>
        /// Created lazily by GetInstance or CreateInstance. The check-then-create is not locked, so
        /// the first call has to come from a single thread.
        /// </summary>
        private static UndoRedoManager m_singleManager = null;

        /// <summary>
        /// All recorded actions.
        /// </summary>
        private readonly List<UndoableStackItem> m_actions = new List<UndoableStackItem>();

        /// <summary>
        /// The actions that are started but not yet ended.
        /// </summary>
        private readonly Stack<UndoableStackItem> m_pendingActions = new Stack<UndoableStackItem>();

        /// <summary>
        /// This variable indicates the current actions.
        /// This index also indicates the undo operation.
        /// </summary>
        private int m_currentIndex = -1;

        /// <summary>
        /// This variable indicates the top index of actions.
        /// This index also indicted redo operation.
        /// </summary>
        private int m_topIndex = -1;

        /// <summary>
        /// Private constructor.
        /// </summary>
        private UndoRedoManager()
        {

        }

        /// <summary>
        /// Initialize.
        /// </summary>
        public void Initialize()
        {
        }

        /// <summary>
        /// Exit
        /// </summary>
        public void Exit()
        {
        }

        /// <summary>
        /// Creates an instance of <see cref="UndoRedoManager"/> class.
        /// </summary>
        /// <returns>
        /// The instance of <see cref="UndoRedoManager"/> class.
        /// </returns>
        [Obsolete("CreateInstance() method is obsoleted.")]
        public static UndoRedoManager CreateInstance()
        {
            if (m_singleManager == null)
            {
                m_singleManager = new UndoRedoManager();
            }

            return m_singleManager;
        }

        /// <summary>
        /// Gets the instance of <see cref="UndoRedoManager"/> class.
        /// </summary>
        /// <returns>
        /// The instance of <see cref="UndoRedoManager"/> class.
        /// </returns>
        public static UndoRedoManager GetInstance()
        {
            if (m_singleManager == null)
            {
                m_singleManager = new UndoRedoManager();
            } 
            
            return m_singleManager;
        }

        /// <summary>
        /// Clears the list of undoable actions.
        /// </summary>
        public void Clear()
        {
            if (m_pendingActions.Count > 0)
            {
                throw new PendingActionException();
            }

            // Passing -1 removes every recorded entry, both done and undone, and resets both
            // indices to -1.
            this.ClearActions(-1);

            if (ActionsCleared != null)
            {
                ActionsCleared(this, EventArgs.Empty);
            }
        }

        /// <summary>
        /// Clears the actions.
        /// </summary>
        /// <param name="startIndex">The start index.</param>
        private void ClearActions(int startIndex)
        {
            // Walks from the top down, so actions are cleaned up newest first. Entries at or below
            // m_currentIndex are reported as done, and the ones above it as undone.
            for (int i = m_topIndex; i > startIndex; i--)
            {
                // A completed entry is the closing half of an action, so
                // its actor gets StartCleanup. An opening entry, which may hold a null action,
                // gets EndCleanup. This mirrors the order that undo walks in.
                if (m_actions[i].IsCompleted)
                {
                    m_actions[i].Actor.StartCleanup(m_actions[i].Action as CompleteUndoableAction, i <= m_currentIndex);
                }
                else
                {
                    m_actions[i].Actor.EndCleanup(m_actions[i].Action, i <= m_currentIndex);
                }
                m_actions.RemoveAt(i);
            }
            //The following two sentenses should be added after cleanup the action, otherwise while cleanup action(s)
            //element index may be different from list index.
            //Such as when some actions are cleaned up and a blocking action is cleaning up signal broadcasting,
            //the controls will do cleaup for the actions are not removed from the lists yet.
            m_currentIndex = m_topIndex = startIndex;
        }

        /// <summary>
        /// Starts new action.
        /// </summary>
        /// <param name="actor">The actor of the action.</param>
        /// <param name="action">The <see cref="UndoableAction"/> that is being done.</param>
        /// <returns>
        /// Returns a <see cref="Guid"/> type unique ID 
        /// </returns>
        /// <remarks>
        /// If the specified <see cref="UndoableAction"/> is <b>null</b>, then consider it to be an undo-/redoable action if is added later.
        /// </remarks>
        public Guid StartAction(IUndoableManager actor, UndoableAction action)
        {
            // Starting a new action drops every entry above the current index. Once something new
            // is recorded, nothing that was undone can be redone.
            this.ClearActions(m_currentIndex);

            // Each action takes two list entries, an opening one here and a closing one in
            // EndAction. For example, a single Add on an empty list fills entries 0 and 1 and
            // leaves both indices at 1.
            m_topIndex = ++m_currentIndex;
            var item = new UndoableStackItem(actor, action);

            m_actions.Add(item);
            // Nested StartAction calls stack up here. Only the innermost pending action can be
            // ended next.
            m_pendingActions.Push(item);

            return item.Id;
        }

        /// <summary>
        /// Ends the current action and marks the specified <see cref="UndoableAction"/> as undoable or redoable.
        /// </summary>
        /// <param name="actionId">The id of the action.</param>
        /// <param name="actor">The actor of the action.</param>
        /// <param name="action">The <see cref="UndoableAction"/> that needed to ends.</param>
        /// <exception cref="MismatchActionException">
        /// Appears when currentAction doesn't match the specified <see cref="UndoableAction"/> action.
        /// </exception>
        public void EndAction(Guid actionId, IUndoableManager actor, CompleteUndoableAction action)
        {
            var item = m_pendingActions.Count > 0 ? m_pendingActions.Peek() : null;
            // The id has to match the innermost pending action, and nothing may have been undone
            // since it started. Because of this, actions must be ended in reverse order of
            // starting. action.Description is read here even when the exception is thrown, so
            // action has to be non-null.
            if (item == null || !item.Id.Equals(actionId) || m_topIndex != m_currentIndex)
            {
                throw new MismatchActionException(action.Description);
            }

            m_topIndex = ++m_currentIndex;
            m_actions.Add(new UndoableStackItem(actionId, actor, action));

            m_pendingActions.Pop();
            // Listeners hear only about outermost actions. Ending a nested action sends no event,
            // and the outer description is reported once it closes.
            if (m_pendingActions.Count == 0)
            {
                var actions = new List<string>
                                  {
                                      action.Description
                                  };
                if (ActionsDone != null)
                {
                    ActionsDone(this, new ActionsEventArgs(actions));
                }
            }
        }

        /// <summary>
        /// Adds the specified action.
        /// </summary>
        /// <param name="actor">The actor of the action.</param>
        /// <param name="action">The action that is added to the undo buffer.</param>
        public void Add(IUndoableManager actor, CompleteUndoableAction action)
        {
            // A single-stage action is recorded as an opening entry with a null action,
            // immediately followed by its closing entry.
            var id = this.StartAction(actor, null);
            this.EndAction(id, actor, action);
        }

        /// <summary>
        /// Undo <see cref="UndoableAction"/>(s) of specified count.
        /// </summary>
        /// <param name="count">The count of actions to be undone.</param>
        public void Undo(int count)
        {
            if (m_pendingActions.Count > 0)
            {
                throw new PendingActionException();
            }

            List<string> undoneActions = new List<string>();
            // Undo walks backwards from the closing entry. The pending stack is reused to track
            // nesting depth while it goes, and it is empty again whenever a whole outer action has
            // been undone.
            while (count > 0 && m_currentIndex >= 0)
            {
                var item = m_actions[m_currentIndex];
                if (item.IsCompleted)
                {
                    item.Actor.StartUndo(item.Action as CompleteUndoableAction);

                    // The stack is checked before the push, so only the outermost action's
                    // description is reported. Nested actions are undone silently, as part of
                    // their parent.
                    if (m_pendingActions.Count == 0)
                    {
                        undoneActions.Add((item.Action as CompleteUndoableAction).Description);
                    }

                    m_pendingActions.Push(item);
                }
                else
                {
                    item.Actor.EndUndo(item.Action);
                    m_pendingActions.Pop();

                    // count goes down only when the outermost opening entry is reached. A count of
                    // 1 therefore undoes one whole group with every nested action inside it. If
                    // count is 0 or less, nothing happens.
                    if (m_pendingActions.Count == 0)
                    {
                        // End of a complete action
                        count--;
                    }
                }
                
                m_currentIndex--;
            }

            if (ActionsUndone != null && undoneActions.Count > 0)
            {
                ActionsUndone(this, new ActionsEventArgs(undoneActions));
            }
        }

        /// <summary>
        /// Redo <see cref="UndoableAction"/>(s) of specified count.
        /// </summary>
        /// <param name="count">The count of actins to be redone.</param>
        public void Redo(int count)
        {
            if (m_pendingActions.Count > 0)
            {
                throw new PendingActionException();
            }

            List<string> redoneActions = new List<string>();
            // Redo mirrors Undo going forwards. Opening entries push onto the stack and closing
            // entries pop from it. count goes down, and a description is reported, only when an
            // outermost action's closing entry empties the stack.
            while (count > 0 && m_currentIndex < m_topIndex)
            {
                m_currentIndex++;
                var item = m_actions[m_currentIndex];
                if (item.IsCompleted)
                {
                    item.Actor.EndRedo(item.Action as CompleteUndoableAction);
                    m_pendingActions.Pop();

                    if (m_pendingActions.Count == 0)
                    {
                        redoneActions.Add((item.Action as CompleteUndoableAction).Description);
                        count--;
                    }
                }
                else
                {
                    item.Actor.StartRedo(item.Action);
                    m_pendingActions.Push(item);
                }
            }

            if (ActionsRedone != null && redoneActions.Count > 0)
            {
                ActionsRedone(this, new ActionsEventArgs(redoneActions));
            }
        }

        /// <summary>
        /// Gets the flag indicating that can undo be done.
        /// </summary>
        public bool IsUndoable
        {
            // Both flags are false while any action is pending, because Undo, Redo and Clear throw
            // in that state.
            get { return m_pendingActions.Count == 0 && m_currentIndex >= 0; }
        }

        /// <summary>
        /// Gets the flag indicating that a redo can be done.
        /// </summary>
        public bool IsRedoable
        {
            get { return m_pendingActions.Count == 0 && m_topIndex > m_currentIndex && m_topIndex >= 0; }
        }

        /// <summary>
        /// One entry in the action list. The two-argument constructor makes an opening entry with a
        /// new id. The three-argument one makes a closing entry that reuses the opening entry's id.
        /// IsCompleted tells the two apart.
        /// </summary>
        private class UndoableStackItem
        {
            public readonly Guid Id;
            public readonly IUndoableManager Actor;
            public readonly UndoableAction Action;
            public readonly bool IsCompleted;

            public UndoableStackItem(Guid id, IUndoableManager actor, UndoableAction action)
            {
                Id = id;
                Actor = actor;
                Action = action;
                IsCompleted = true;
            }

            public UndoableStackItem(IUndoableManager actor, UndoableAction action)
                :this(Guid.NewGuid(), actor, action)
            {
                // This runs after the chained constructor has set IsCompleted to true, so it
                // overrides that value for opening entries.
                IsCompleted = false;
            }
        }

        /// <summary>
        /// Arguments for undo/redo actions.
        /// </summary>
        public class ActionsEventArgs : EventArgs
        {
            /// <summary>
            /// Actions done, undone or redone.
            /// </summary>
            public readonly List<string> Actions;

            /// <summary>
            /// Construct <code>ActionsEventArgs</code>.
            /// </summary>
            /// <param name="actions">
            /// Actions done, undone or redone.
            /// </param>
            public ActionsEventArgs(List<string> actions)
            {
                Actions = actions;
            }
        }
    }
}
