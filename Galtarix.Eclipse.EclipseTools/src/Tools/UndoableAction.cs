/*
 * Defines the action objects the undo manager stores. UndoableAction is a bare base, also usable
 * for start markers. CompleteUndoableAction adds a viewer state, a hidden flag and a description
 * the subclass builds on first use. The two exceptions report an action still open or an end that
 * does not match, with message text taken from resources.
 */
using System;
using Galtarix.Eclipse.EclipseTools;
using Galtarix.Eclipse.EclipseTools.Properties;

namespace Galtarix.Eclipse.Tools
{
  public abstract class UndoableAction
  {
    protected UndoableAction() { }
  }

  /// <summary>
  /// Abstract class CompleteUndoableAction represents a single undoable action.
  /// </summary>
  public abstract class CompleteUndoableAction : UndoableAction
  {
    #region Instance variables

	  private EclipseViewerState m_ViewerState;
	  private string m_description;
    bool _isHidden;
	
    #endregion

	  #region Properties

	  /// <summary>
	  /// A state in Scanning mode is switched to Normal as it is assigned, so this setter never
	  /// stores Scanning.
	  /// </summary>
	  public EclipseViewerState ViewerState
    {
      get { return m_ViewerState;  }
      set
      {
        m_ViewerState = value;
        if (m_ViewerState.WorkingMode == EclipseWorkingMode.Scanning)
          m_ViewerState.WorkingMode = EclipseWorkingMode.Normal;
      }
    }

    public string Description
    {
      get 
      {
        // Built on first read and cached; if CreateDescription returns null, nothing is cached and
        // it is called again on the next read.
        if (m_description == null)
        {
          m_description = CreateDescription();
        }
        return m_description;
      }
    }

    public bool IsHidden
    {
      get { return _isHidden; }
      set { _isHidden = value; }
    }

    #endregion

	  #region Constructor

      /// <summary>
      /// Leaves ViewerState unset and IsHidden false.
      /// </summary>
      public CompleteUndoableAction(){}

      public CompleteUndoableAction(EclipseViewerState viewerState)
      {
        ViewerState = viewerState;
        _isHidden = false;
      }

      /// <summary>
      /// Constructor to set viewer state and IsHidden
      /// </summary>
      /// 
      /// <param name="viewerState">EclipseViewerState</param>
      /// <param name="isHidden">bool</param>
      public CompleteUndoableAction(EclipseViewerState viewerState, bool isHidden)
      {
        ViewerState = viewerState;
        _isHidden = isHidden;
      }
    #endregion

    protected abstract string CreateDescription();
  }


  public class PendingActionException : Exception
  {
    public PendingActionException() : base(Resources.Ex_PendingActionException) { }
  }

  public class MismatchActionException : Exception
  {
    /// <summary>
    /// The action description is inserted into the resource format string.
    /// </summary>
    public MismatchActionException(string actionDescription) : base(String.Format(Resources.Ex_MismatchActionException, actionDescription)) {}
  }
}
