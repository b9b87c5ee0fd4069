using System;
using System.Collections.Generic;

namespace Galtarix.Eclipse.Tools
{
  /// <summary>
  /// This class acts as UndoSession which groups CompleteUndoableAction's in one set.
  /// </summary>
  public class UndoSession
  {
    #region Variables

      private string m_strDescription = string.Empty;
      private Guid m_guid;

      //used to hold the undostep list.
      private List<UndoStep> m_listUndoStep = new List<UndoStep>();
    #endregion

    #region Internal Methods

      private Guid Guid
      {
        get { return m_guid; }
        set { m_guid = value; }
      }

      private string Description
      {
        get { return m_strDescription; }
        set { m_strDescription = value;}
      }

    #endregion
    #region private Properties
      private List<UndoStep> UndoStepList
      {
        get { return m_listUndoStep;}
      }

    #endregion

    #region Methods
      
      /// <summary>
      /// Steps are kept in insertion order. When the flag is set, the step's description replaces
      /// the session description, so the last flagged step wins.
      /// </summary>
      public void Add(IUndoableManager undoActor, CompleteUndoableAction undoAction, bool bUseDescriptionAsSessionDescription)
      {
        UndoStepList.Add(new UndoStep(undoActor, undoAction));
        if(bUseDescriptionAsSessionDescription)
          Description = undoAction.Description;
      }

      /// <summary>
      /// Commits the steps as one history entry. The steps are recorded between a placeholder start
      /// and end, so Undo and Redo count the whole session as one unit. Hidden steps are instead
      /// attached to the slot current before the session begins.
      /// </summary>
      public void Commit()
      {        
        UndoRedoManager undoManager = UndoRedoManager.GetInstance();

        // An empty session records nothing and leaves the history untouched.
        if (UndoStepList.Count > 0)
        {
          // The returned Id must be passed to EndAction. Any action left open inside the session
          // makes EndAction throw MismatchActionException.
          Guid = undoManager.StartAction(new UndoSessionManager(), new UndoActionPlaceHolder(Description));
          foreach (UndoStep step in UndoStepList)
            undoManager.Add(step.UndoActor, step.UndoAction);
          undoManager.EndAction(Guid, new UndoSessionManager(), new UndoActionPlaceHolder(Description));
        }
      }
    #endregion
  }

  /// <summary>
  /// This class creates UndoStep for UndoSession and hold the undochangeable items in undoaction
  /// </summary>
  public class UndoStep
  {
    #region Properties
      public IUndoableManager UndoActor
      {
        get { return m_undoActor;}
      }
      public CompleteUndoableAction UndoAction
      {
        get { return m_undoAction;}
      }
    #endregion

    #region Constructor
      public UndoStep(IUndoableManager undoActor, CompleteUndoableAction undoAction)
      {
        m_undoActor = undoActor;
        m_undoAction = undoAction;
      }
      #endregion
    #region Variables

      private readonly CompleteUndoableAction  m_undoAction;
      private readonly IUndoableManager m_undoActor;

    #endregion
  }

  /// <summary>
  /// This class an "empty" undo action, it is useful when you want to clear undo stack
  /// and retain your very last action, or when yuo use it with UndoSession
  /// </summary>
  public class UndoActionPlaceHolder : CompleteUndoableAction
  {
    #region Constructor

      public UndoActionPlaceHolder(string strDescription)
      {
        m_strDescription = strDescription;
      }

    #endregion
    #region Variable
      private readonly string m_strDescription;
    #endregion

    protected override string CreateDescription() { return m_strDescription; }
  }

  /// <summary>
  /// This class describes actions as per the undo redo stack behaviour.
  /// </summary>
  public  class UndoSessionManager : IUndoableManager
  {
    #region IManageUndoable Members

      public void StartUndo(CompleteUndoableAction action)
      {
      }

      public void EndUndo(UndoableAction action)
      {
      }

      public void StartRedo(UndoableAction action)
      {
      }

      public void EndRedo(CompleteUndoableAction action)
      {
      }

      public void StartCleanup(CompleteUndoableAction action, bool done)
      {
      }

      public void EndCleanup(UndoableAction action, bool done)
      {
      }

    #endregion
  }
}
