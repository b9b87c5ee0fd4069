/*
 * Keeps one linear undo history in which each recorded action takes two list entries: a start
 * marker from StartAction and a completed entry from EndAction that shares its Guid, so other
 * actions can nest between them. A stack of open start markers tracks the nesting. m_currentIndex
 * points at the last applied entry and m_topIndex at the last entry kept, and the entries between
 * them form the redo range. Undo walks entries downward and Redo walks them upward, calling the
 * owning actor's start and end callbacks and counting only outermost actions, while hidden actions
 * ride along with the entry they were attached to.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using Galtarix.Eclipse.EclipseTools;

namespace Galtarix.Eclipse.Tools
{
  /// <summary>
  /// This Class handles all the undo redo operations.
  /// </summary>
  public class UndoRedoManager
  {
    /// <summary>
    /// One history entry. A start marker has IsCompleted false and a fresh Guid, and the matching
    /// end entry reuses that Guid with IsCompleted true, so EndAction can pair the two.
    /// </summary>
    private class UndoableStackItem
    {
      public readonly Guid      Id;
      public readonly IUndoableManager Actor;
      public readonly UndoableAction   Action;
      public readonly bool      IsCompleted;

      public UndoableStackItem(Guid id, IUndoableManager actor, UndoableAction action)
      {
        Id          = id;
        Actor       = actor;
        Action      = action;
        IsCompleted = true;
      }
      
      /// <summary>
      /// Start-marker form: it chains to the other constructor to get a new Guid, then overrides
      /// IsCompleted back to false.
      /// </summary>
      public UndoableStackItem(IUndoableManager actor, UndoableAction action)
        : this(Guid.NewGuid(), actor, action)
      {
        IsCompleted = false;
      }
    }

    /// <summary>
    /// Shared instance created lazily by GetInstance or CreateInstance; the constructor is private,
    /// so these two methods are the way to obtain a manager.
    /// </summary>
    private static  UndoRedoManager m_singleManager = null;
    public event     EventHandler<ActionsEventArgs> ActionsDone;
    public event     EventHandler<ActionsEventArgs> ActionsUndone;
    public event     EventHandler<ActionsEventArgs> ActionsRedone;
    public event     EventHandler ActionsCleared;
    public bool                 IsUndoing { get; private set; }
    public bool                 IsRedoing { get; private set; }
    /// <summary>
    /// Flat history of start markers and completed entries; its indices are the ones
    /// m_currentIndex, m_topIndex and the m_hiddenActions keys refer to.
    /// </summary>
    private readonly List<UndoableStackItem> m_actions = new List<UndoableStackItem>();
    /// <summary>
    /// Start markers whose end has not been reached yet, innermost on top. Undo and Redo refill it
    /// temporarily while crossing a nested group, and it must be empty before Clear, Undo or Redo
    /// begin.
    /// </summary>
    private readonly Stack<UndoableStackItem> m_pendingActions = new Stack<UndoableStackItem>();
    /// <summary>
    /// Hidden actions grouped under the m_currentIndex at the time they were added; they are not
    /// entries of m_actions and move with the entry at that index.
    /// </summary>
    private SortedList<int, List<UndoableStackItem>> m_hiddenActions = new SortedList<int, List<UndoableStackItem>>();
    /// <summary>
    /// -1 means nothing is applied; when both indices are equal there is nothing to redo.
    /// </summary>
    private int m_currentIndex = -1;
    private int m_topIndex     = -1;
    // synchronization for start actions
    object m_objLock = new object();

    #region Constructors

      private UndoRedoManager()
      {
      }

    #endregion
    #region Initialization

      public void Initialize()
      {
        // Do nothing.
      }

      public void Exit()
      {
        // Do nothing.
      }

    #endregion

    #region Methods

      [Obsolete("CreateInstance() is now obsoleted.")]
      [SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "1", Justification = "New implementation doesn't need to pass any argument.")]
      public static UndoRedoManager CreateInstance()
      {
        if (m_singleManager == null)
            m_singleManager = new UndoRedoManager();

        return m_singleManager;
      }

      /// <summary>
      /// Creates the shared manager on the first call and returns that same instance afterwards.
      /// </summary>
      public static UndoRedoManager GetInstance()
      {
        if (m_singleManager == null)
          m_singleManager = new UndoRedoManager();

        return m_singleManager;
      }
      public void Clear()
      {
        if (m_pendingActions.Count > 0)
          throw new PendingActionException();

        // With -1 every entry is cleaned up and removed, applied or not, and both indices end at
        // -1.
        ClearActions(-1);
        if (ActionsCleared != null)
          ActionsCleared(this, EventArgs.Empty);
      }
      /// <summary>
      /// Removes entries above startIndex from the top down. Completed entries get StartCleanup and
      /// start markers get EndCleanup, with the flag true only for entries still applied (i &lt;=
      /// m_currentIndex). Hidden lists keyed at removed indices go too. Example: top 5, current 3,
      /// ClearActions(3) cleans 5 and 4 with false and leaves both indices at 3.
      /// </summary>
      private void ClearActions(int startIndex)
      {
        // Monitor locks are reentrant, so StartAction can call this while already holding
        // m_objLock.
        lock (m_objLock)
        {
          for (int i = m_topIndex; i > startIndex; i--)
          {
            if (m_actions[i].IsCompleted)
              m_actions[i].Actor.StartCleanup(m_actions[i].Action as CompleteUndoableAction, i <= m_currentIndex);
            else
              m_actions[i].Actor.EndCleanup(m_actions[i].Action, i <= m_currentIndex);

            m_actions.RemoveAt(i);
            m_hiddenActions.Remove(i);            
          }

          m_currentIndex = m_topIndex = startIndex;
        }
      }
      public Guid StartAction(IUndoableManager actor, UndoableAction action)
      {
        lock (m_objLock)
        {
          // Starting a new action discards the redo range above the current entry.
          ClearActions(m_currentIndex);
          // After the clear the list holds current+1 entries, so the new marker lands exactly at
          // index current+1; e.g. current 3 puts the start marker at 4.
          m_currentIndex = m_topIndex = m_currentIndex + 1;
          UndoableStackItem item = new UndoableStackItem(actor, action);
          m_actions.Add(item);
          m_pendingActions.Push(item);
          return item.Id;
        }
      }
      public void EndAction(Guid actionId, IUndoableManager actor, CompleteUndoableAction action)
      {
        lock (m_objLock)
        {
          UndoableStackItem pending = m_pendingActions.Count > 0 ? m_pendingActions.Peek() : null;
          // The end must close the innermost open start, and no undo may have moved current below
          // top since it began; otherwise MismatchActionException is thrown and nothing changes.
          if (pending == null || !pending.Id.Equals(actionId) || m_topIndex != m_currentIndex)
            throw new MismatchActionException(action.Description);

          m_currentIndex = m_topIndex = m_currentIndex + 1;
          m_actions.Add(new UndoableStackItem(actionId, actor, action));
          m_pendingActions.Pop();

          // Only the outermost end raises ActionsDone, so a nested group reports once, with the
          // outer description.
          if (m_pendingActions.Count == 0)
          {
            List<string> actions = new List<string> { action.Description };
            if (ActionsDone != null)
              ActionsDone(this, new ActionsEventArgs(actions));
          }
        }
      }
      /// <summary>
      /// A visible action becomes a start marker with a null action followed at once by its
      /// completed entry, taking two indices. A hidden one is only attached to the current entry,
      /// moving neither index and keeping the redo range.
      /// </summary>
      public void Add(IUndoableManager actor, CompleteUndoableAction action)
      {
        // Record as a regular action if action is not Hidden
        if (!action.IsHidden)
        {
          Guid guid = StartAction(actor, null);
          EndAction(guid, actor, action);
          return;
        }

        UndoableStackItem item = new UndoableStackItem(actor, action);

        List<UndoableStackItem> items;

        // Get the index key that matches currentIndex
        if (m_hiddenActions.TryGetValue(m_currentIndex, out items))
        {
          items.Add(item);
          return;
        }
        
        // The index key does not exist, create the item and add it to the SortedList.
        m_hiddenActions.Add(m_currentIndex, new List<UndoableStackItem> { item });
      }

      /// <summary>
      /// count is in outermost actions: it drops only when popping a start marker empties the
      /// pending stack. Example: after one Add (entries 0 and 1, current 1), Undo(1) calls
      /// StartUndo on entry 1 and pushes it, then EndUndo on entry 0 and pops, so count reaches 0
      /// and current ends at -1.
      /// </summary>
      public void Undo(int count)
      {
        if (m_pendingActions.Count > 0)
          throw new PendingActionException();

        List<string> actions = new List<string>();

        IsUndoing = true;

        try
        {
          while (count > 0 && m_currentIndex >= 0)
          {
            // Retrieve Hidden actions
            List<UndoableStackItem> items;
            // Hidden actions at this index were added after its entry ran, so they are undone
            // first, latest first.
            if (m_hiddenActions.TryGetValue(m_currentIndex, out items))
            {
              // Undo the set last to first
              for (int index = (items.Count - 1); index >= 0; index--)
              {
                items[index].Actor.StartUndo((CompleteUndoableAction)items[index].Action);
                items[index].Actor.EndUndo(items[index].Action);
              }
            }

            // Retrieve regular actions
            UndoableStackItem reverse = m_actions[m_currentIndex];
            CompleteUndoableAction action = (CompleteUndoableAction)reverse.Action;
            if (reverse.IsCompleted)
            {
              reverse.Actor.StartUndo(action);
              // Only an outermost completed entry adds a description; inner ones are met while the
              // stack is non-empty.
              if (m_pendingActions.Count == 0)
                actions.Add(action.Description);
              m_pendingActions.Push(reverse);
            }
            else
            {
              reverse.Actor.EndUndo(reverse.Action);
              m_pendingActions.Pop();
              if (m_pendingActions.Count == 0)
                count--;
            }
            m_currentIndex--;
          }
        }
        finally
        {
          // Reset even when an actor callback throws.
          IsUndoing = false;
        }

        if (ActionsUndone != null && actions.Count > 0)
          ActionsUndone(this, new ActionsEventArgs(actions));
      }

      /// <summary>
      /// Mirrors Undo upward. A start marker gets StartRedo and is pushed; a completed entry gets
      /// EndRedo and is popped, and when that pop closes an outermost action its description is
      /// kept and count drops.
      /// </summary>
      public void Redo(int count)
      {
        if (m_pendingActions.Count > 0)
          throw new PendingActionException();

        List<string> actions = new List<string>();

        IsRedoing = true;

        try
        {
          while (count > 0 && m_currentIndex < m_topIndex)
          {
            m_currentIndex++;
            UndoableStackItem action = m_actions[m_currentIndex];
            if (action.IsCompleted)
            {
              
              var completedAction = (CompleteUndoableAction)action.Action;
              action.Actor.EndRedo(completedAction);
              m_pendingActions.Pop();
              if (m_pendingActions.Count == 0)
              {
                actions.Add(completedAction.Description);
                count--;
              }
            }
            else
            {
              action.Actor.StartRedo(action.Action);
              m_pendingActions.Push(action);
            }

            // Retrieve Hidden actions
            List<UndoableStackItem> items;
            
            // Hidden actions at the new index are replayed after its entry, in the order they were
            // added, which reverses the order Undo used.
            if (m_hiddenActions.TryGetValue(m_currentIndex, out items))
            {
              foreach (UndoableStackItem item in items)
              {
                item.Actor.StartRedo(item.Action);
                item.Actor.EndRedo((CompleteUndoableAction)item.Action);
              }
            }
          }
        }
        finally
        {
          IsRedoing = false;
        }

        if (ActionsRedone != null && actions.Count > 0)
          ActionsRedone(this, new ActionsEventArgs(actions));
      }

      public bool IsUndoable
      {
        get
        {
          // We cannot undo if there is any pending UndoAction or there is no action to undo.
          return (m_pendingActions.Count == 0 && m_currentIndex >= 0);
        }
      }

      public bool IsRedoable
      {
        get
        {
          // We cannot redo if there is any pending UndoAction or there is no action to redo.
          return (m_pendingActions.Count == 0 && m_topIndex > m_currentIndex && m_topIndex >= 0);
        }
      }

      #endregion

    /// <summary>
    /// Carries the descriptions of the outermost actions handled in one call, in the order they
    /// were processed; ActionsDone carries just one.
    /// </summary>
    public class ActionsEventArgs : EventArgs
    {
      public readonly List<string> Actions;

      public ActionsEventArgs(List<string> actions)
      {
        Actions = actions;
      }
    }
  }
}
