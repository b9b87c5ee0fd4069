namespace Galtarix.VRS.UI.Common.Tools
{
   using System;
   using System.Collections.Generic;

   /// <summary>
   /// This class holds commands that should be undone in one complete
   /// action.
    /// </summary>
    public class UndoSession
    {
        private Guid Guid
        {
            get { return m_guid; }
            set { m_guid = value; }
        }

        private string Description
        {
            get { return m_strDescription; }
            set { m_strDescription = value; }
        }

        private List<UndoStep> UndoStepList
        {
            get
            {
                return m_listUndoStep;
            }
        }

        /// <summary>
        /// Adds specific <code>CompleteUndoableAction</code> object into collection.
        /// </summary>
        /// <param name="undoActor">
        /// The one that invokes undoable operations.
        /// </param>
        /// <param name="undoAction">
        /// The <code>CompleteUndoableAction</code> to be added.
        /// </param>
        /// <param name="bUseDescriptionAsSessionDescription">
        /// Indicates whether override the <code>UndoSession</code>'s description with
        /// <code>CompleteUndoableAction</code>'s one.
        /// </param>
        public void Add(IUndoableManager undoActor, CompleteUndoableAction undoAction, bool bUseDescriptionAsSessionDescription)
        {
            m_listUndoStep.Add(new UndoStep(undoActor, undoAction));

            if (bUseDescriptionAsSessionDescription)
            {
                Description = undoAction.Description;
            }
        }

        /// <summary>
        /// Adds this undo session into <code>UndoRedoManager</code>.
        /// </summary>
        public void Commit()
        {
            // The session is recorded as one outer action wrapping each step. That makes a single
            // Undo(1) or redo handle the whole session, and only the session description gets
            // reported.
            UndoRedoManager CachedUndoManager = UndoRedoManager.GetInstance();

            // An empty session records nothing at all, so the manager sees no empty group.
            if (UndoStepList.Count > 0)
            {
                // The opening and closing entries use separate but identical placeholder and actor
                // objects, because the manager only checks that the ids match. Description
                // defaults to an empty string unless a step supplied one.
                Guid = CachedUndoManager.StartAction(new UndoSessionManager(), new UndoActionPlaceHolder(Description));
                foreach (UndoStep step in UndoStepList)
                {
                    // Steps are added in recorded order, so undo reverses them from last to first.
                    CachedUndoManager.Add(step.UndoActor, step.UndoAction);
                }
                CachedUndoManager.EndAction(Guid, new UndoSessionManager(), new UndoActionPlaceHolder(Description));
            }
        }

        private string m_strDescription = string.Empty;
        private List<UndoStep> m_listUndoStep = new List<UndoStep>();
        private Guid m_guid;
    }

    /// <summary>
    /// UndoStep stands for an undo operation to be invoked in the recorded oder.
    /// </summary>
    public class UndoStep
    {
        /// <summary>
        /// <code>UndoAction</code> to be invoked.
        /// </summary>
        public CompleteUndoableAction UndoAction
        {
            get { return m_undoAction; }
        }

        /// <summary>
        /// <code>UndoActor</code> to invoke above undo operation.
        /// </summary>
        public IUndoableManager UndoActor
        {
            get { return m_undoActor; }
        }

        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="undoActor">
        /// <code>UndoActor</code> to be invoked to be saved.
        /// </param>
        /// <param name="undoAction">
        /// <code>UndoAction</code> to be invoked later. 
        /// </param>
        public UndoStep(IUndoableManager undoActor, CompleteUndoableAction undoAction)
        {
            m_undoActor = undoActor;
            m_undoAction = undoAction;
        }

        private readonly CompleteUndoableAction m_undoAction;
        private readonly IUndoableManager m_undoActor;
    }

    /// <summary>
    /// A place holder class for undo session.
    /// </summary>
    public class UndoActionPlaceHolder : CompleteUndoableAction
    {
        private readonly string m_strDescription;

        /// <summary>
        /// Constrouct UndoActionPlaceHolder.  
        /// </summary>
        /// <param name="strDescription">
        /// A description for holding downs.
        /// </param>
        public UndoActionPlaceHolder(string strDescription)
        {
            m_strDescription = strDescription;
        }

        /// <inheritdoc />
        protected override string CreateDescription()
        {
            return m_strDescription;
        }
    }

    /// <summary>
    /// A fake UndoSessionManager.
    /// </summary>
    public class UndoSessionManager : IUndoableManager
    {
        /// <inheritdoc />
        public void StartUndo(CompleteUndoableAction action)
        {
        }

        /// <inheritdoc />
        public void EndUndo(UndoableAction action)
        {
        }

        /// <inheritdoc />
        public void StartRedo(UndoableAction action)
        {
        }

        /// <inheritdoc />
        public void EndRedo(CompleteUndoableAction action)
        {
        }

        /// <inheritdoc />
        public void StartCleanup(CompleteUndoableAction action, bool done)
        {
        }

        /// <inheritdoc />
        public void EndCleanup(UndoableAction action, bool done)
        {
        }
    }
}
