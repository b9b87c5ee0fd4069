using System;

namespace Galtarix.Eclipse.EclipseTools.Events
{
    /// <summary>
    /// TaskDone, TaskProgress and TaskCancel events
    /// </summary>
    public class TaskEvents
    {
        /// <summary>Delegate that handles the task done event.</summary>
        public delegate void TaskDoneHandler(object o, TaskDoneEventArgs e);
        /// <summary>Delegate that handles the task progress event.</summary>
        public delegate void TaskProgressHandler(object o, TaskProgressEventArgs e);
        /// <summary>Delegate that handles the task cancel event.</summary>
        public delegate void TaskCancelHandler(object o, TaskCancelEventArgs e);
        /// <summary>Delegate that handles the task message box event.</summary>
        public delegate void TaskMessageBoxHandler(object o, TaskMessageBoxEventArgs e);
        /// <summary>Delegate that handles the task custom message box event.</summary>
        public delegate void TaskCustomMessageBoxHandler(object o, TaskCustomMessageBoxEventArgs e);
        /// <summary>Delegate that handles the task wait event.</summary>
        public delegate void TaskWaitHandler(object o, TaskWaitEventArgs e);
        /// <summary>Delegate that handles the task status text event.</summary>
        public delegate void TaskStatusTextHandler(object o, TaskStatusTextEventArgs e);

        /// <summary>Event that arises when a task is done.</summary>
        public static event TaskDoneHandler EventTaskDone = null;
        /// <summary>Call the task done event.</summary>
        /// <param name="sender">Object that generates the event.</param>
        /// <param name="e">Event arguments that contains the task done status.</param>
        public static void FireTaskDoneEvent(System.Object sender, TaskDoneEventArgs e)
        {
            // The null check keeps firing with no subscriber from throwing; a handler removed on
            // another thread between the check and the call can still leave a null delegate here.
            if (EventTaskDone != null)
                EventTaskDone(sender, e);
        }
        /// <summary>Event that arises to indicate a task is progressing.</summary>
        public static event TaskProgressHandler EventTaskProgress = null;
        /// <summary>Call the task progress ended event.</summary>
        /// <param name="sender">Object that generates the event.</param>
        /// <param name="e">Event arguments that contains the task progress status.</param>
        public static void FireTaskProgressEvent(System.Object sender, TaskProgressEventArgs e)
        {
            // Progress is raised with no subscriber count required; when nobody listens the call
            // does nothing, so a task cannot tell whether its progress was seen.
            if (EventTaskProgress != null)
                EventTaskProgress(sender, e);
        }
        /// <summary>Event that arises when a task has been cancelled.</summary>
        public static event TaskCancelHandler EventTaskCancel = null;
        /// <summary>Call the task cancel event.</summary>
        /// <param name="sender">Object that generates the event.</param>
        /// <param name="e">Event arguments that contains the task atom that has been cancelled.</param>
        public static void FireTaskCancelEvent(System.Object sender, TaskCancelEventArgs e)
        {
            // Subscribers run one after another on the caller's thread; an exception in one stops
            // the rest and reaches the code that fired the cancel.
            if (EventTaskCancel != null)
                EventTaskCancel(sender, e);
        }
        /// <summary>Event that arises when a task need to display a message box.</summary>
        public static event TaskMessageBoxHandler EventTaskMessageBox = null;
        /// <summary>Call the task message box event.</summary>
        /// <param name="sender">Object that generates the event.</param>
        /// <param name="e">Event arguments that contains the information relating to the message box being displayed.</param>
        public static void FireTaskMessageBoxEvent(System.Object sender, TaskMessageBoxEventArgs e)
        {
            // The handler is expected to show the box and write its choice back into e.Result,
            // which the caller reads after this returns; with no subscriber Result stays None.
            if (EventTaskMessageBox != null)
                EventTaskMessageBox(sender, e);
        }

        /// <summary>Event that arises when a task need to display a custom message box.</summary>
        public static event TaskCustomMessageBoxHandler EventTaskCustomMessageBox = null;
        /// <summary>Call the task custom message box event.</summary>
        /// <param name="sender">Object that generates the event.</param>
        /// <param name="e">Event arguments that contains the information relating to the message box being displayed.</param>
        public static void FireTaskCustomMessageBoxEvent(System.Object sender, TaskCustomMessageBoxEventArgs e)
        {
            // As with the plain message box, the answer comes back through e.Result; with no
            // subscriber it stays CustomResults.None, which callers must treat as no answer.
            if (EventTaskCustomMessageBox != null)
                EventTaskCustomMessageBox(sender, e);
        }

        /// <summary>Event that arises when the task wait need to be started or stopped.</summary>
        public static event TaskWaitHandler EventTaskWait = null;
        /// <summary>Call the task wait event.</summary>
        /// <param name="sender">Object that generates the event.</param>
        /// <param name="e">Event arguments containing the wait status.</param>
        public static void FireTaskWaitEvent(System.Object sender, TaskWaitEventArgs e)
        {
            // Start and Stop arrive as separate events, so a task that fires Start must fire Stop
            // on every path, failure included, or the wait state stays on.
            if (EventTaskWait != null)
                EventTaskWait(sender, e);
        }

        /// <summary>Event that arises when a task needs to update the status text.</summary>
        public static event TaskStatusTextHandler EventTaskStatusText = null;
        /// <summary>Call the task status text event.</summary>
        /// <param name="sender">Object that generates the event.</param>
        /// <param name="e">Event arguments that contains the new status text.</param>
        public static void FireTaskStatusTextEvent(System.Object sender, TaskStatusTextEventArgs e)
        {
            // The handler receives the text as given, null included.
            if (EventTaskStatusText != null)
                EventTaskStatusText(sender, e);
        }

        /// <summary>The Task Done EventArgs class.</summary>
        public class TaskDoneEventArgs : EventArgs
        {
            /// <summary>The task type enumeration.</summary>
            public enum eTaskType
            {
                /// <summary>
                /// These values name the task in the done event; handlers switch on them, so
                /// renaming or reordering changes what existing handlers match.
                /// </summary>
                Scan, Import, Export,
                ProcessPage, ProcessFolder, ProcessDocuments,
                PerformVRS, Search, Initialization, MasterImageCleanup,
                DatabaseRegeneration,

                // Names other parts use for the values above.
                InitditializingContext = Initialization
            }
            /// <summary>The task completion type enumeration.</summary>
            public enum eTaskCompletionType
            {
                /// <summary>
                /// Completion type is not set by the constructor and defaults to
                /// CompletedSuccessfully, the first member, unless the sender assigns it.
                /// </summary>
                CompletedSuccessfully, Aborted, CanceledByUser
            }
            /// <summary>Type of the task that is being terminated or done.</summary>
            public eTaskType m_eTaskType;
            /// <summary>Type of completion for that task.</summary>
            public eTaskCompletionType m_eCompletionType;
            /// <summary>Constructor of the TaskDoneEventArgs class.</summary>
            /// <param name="taskType">The task type.</param>
            public TaskDoneEventArgs(eTaskType taskType)
            {
                m_eTaskType = taskType;
            }
        }

        /// <summary>The Task Progress EventArgs class.</summary>
        public class TaskProgressEventArgs : EventArgs
        {
            /// <summary>Progress type.</summary>
            public enum eProgressType
            {
                /// <summary>
                /// This is the only progress type, so Type is always InProgress unless new members
                /// are added.
                /// </summary>
                InProgress
            }
            /// <summary>Type of the task that is reporting progress.</summary>
            private eProgressType m_eProgressType;
            /// <summary>Progress status text.</summary>
            private string m_strStatus;
            /// <summary>Constructor of the TaskProgressEventArgs class.</summary>
            public TaskProgressEventArgs()
            {
                m_eProgressType = eProgressType.InProgress;
                // Text is null until the sender sets it, so handlers must accept a null status.
                m_strStatus = null;
            }
            /// <summary>The progress type.</summary>
            public eProgressType Type { get { return m_eProgressType; } set { m_eProgressType = value; } }
            /// <summary>The progress status text.</summary>
            public string Text { get { return m_strStatus; } set { m_strStatus = value; } }
        }

        /// <summary>The Task Cancel EventArgs class.</summary>
        public class TaskCancelEventArgs : EventArgs
        {
            /// <summary>The cancel type enumeration.</summary>
            public enum eCancelType
            {
                /// <summary>
                /// Callers choose between CancelTask and StopTask; the difference is decided by
                /// whoever handles the event.
                /// </summary>
                CancelTask, StopTask
            }
            /// <summary>Type of the cancel operation to perform.</summary>
            public eCancelType m_eCancelType;
            /// <summary>Constructor of the TaskCancelEventArgs class.</summary>
            /// <param name="CancelType">The cancel type to handle.</param>
            public TaskCancelEventArgs(eCancelType CancelType)
            {
                m_eCancelType = CancelType;
            }
        }

        /// <summary>The Task MessageBox EventArgs class.</summary>
        public class TaskMessageBoxEventArgs : EventArgs
        {
            /// <summary>The messag box message text.</summary>
            private string m_strMessage;
            /// <summary>The message box caption.</summary>
            private string m_strCaption;
            /// <summary>The message box button combination.</summary>
            private System.Windows.Forms.MessageBoxButtons m_Buttons;
            /// <summary>The message box button result.</summary>
            private System.Windows.Forms.DialogResult m_Result;
            /// <summary>Constructor of the TaskMessageBoxEventArgs class.</summary>
            public TaskMessageBoxEventArgs()
            {
                m_strMessage = null;
                m_strCaption = null;
                // OK and None are the defaults, so a box raised without setting Buttons offers one
                // button, and an unanswered box reads as None.
                m_Buttons = System.Windows.Forms.MessageBoxButtons.OK;
                m_Result = System.Windows.Forms.DialogResult.None;
            }
            /// <summary>Gets or sets the message box message text.</summary>
            public string Message { get { return m_strMessage; } set { m_strMessage = value; } }
            /// <summary>Gets or sets the message box caption.</summary>
            public string Caption { get { return m_strCaption; } set { m_strCaption = value; } }
            /// <summary>Gets or sets the message box button combination.</summary>
            public System.Windows.Forms.MessageBoxButtons Buttons { get { return m_Buttons; } set { m_Buttons = value; } }
            /// <summary>Gets or sets the message box button result.</summary>
            public System.Windows.Forms.DialogResult Result { get { return m_Result; } set { m_Result = value; } }
        };

        /// <summary>The Task Custom MessageBox EventArgs class.</summary>
        public class TaskCustomMessageBoxEventArgs : EventArgs
        {
            /// <summary>Custom Result enumeration.</summary>
            public enum CustomResults
            {
                None = 0,
                /// <summary>
                /// Custom results start at 100, away from the DialogResult range, so a custom
                /// answer cannot be mistaken for a standard dialog result of the same number.
                /// </summary>
                Yes = 100,
                Yes2all = 101,
                No = 102,
                No2all = 103,
                Cancel = 104,

            }
            /// <summary>Custom Buttons enumeration.</summary>
            public enum CustomButtons
            {
                None = 0,
                /// <summary>
                /// The single custom combination is numbered 100, matching the start of the custom
                /// results.
                /// </summary>
                YesYes2allNoNo2allCancel = 100
            }
            /// <summary>The messag box message text.</summary>
            private string m_strMessage;
            /// <summary>The message box caption.</summary>
            private string m_strCaption;
            /// <summary>The message box button combination.</summary>
            private CustomButtons m_Buttons;
            /// <summary>The message box button result.</summary>
            private CustomResults m_Result;
            /// <summary>Constructor of the TaskCustomMessageBoxEventArgs class.</summary>
            public TaskCustomMessageBoxEventArgs()
            {
                m_strMessage = null;
                m_strCaption = null;
                // Unlike the plain message box, the default here is the full five-button set, not
                // None.
                m_Buttons = CustomButtons.YesYes2allNoNo2allCancel;
                m_Result = CustomResults.None;
            }
            /// <summary>Gets or sets the message box message text.</summary>
            public string Message { get { return m_strMessage; } set { m_strMessage = value; } }
            /// <summary>Gets or sets the message box caption.</summary>
            public string Caption { get { return m_strCaption; } set { m_strCaption = value; } }
            /// <summary>Gets or sets the message box button combination.</summary>
            public CustomButtons Buttons { get { return m_Buttons; } set { m_Buttons = value; } }
            /// <summary>Gets or sets the message box button result.</summary>
            public CustomResults Result { get { return m_Result; } set { m_Result = value; } }
        };
        

        /// <summary>The Task Wait EventArgs class.</summary>
        public class TaskWaitEventArgs : EventArgs
        {
            /// <summary>The wait type enumeration.</summary>
            public enum eWaitType
            {
                /// <summary>
                /// Start must be followed by a matching Stop.
                /// </summary>
                Start, Stop
            }
            /// <summary>Type of the wait to perform.</summary>
            public eWaitType m_eWaitType;
            /// <summary>Constructor of the TaskWaitEventArgs class.</summary>
            /// <param name="WaitType">The wait type to handle.</param>
            public TaskWaitEventArgs(eWaitType WaitType)
            {
                m_eWaitType = WaitType;
            }
        }

        /// <summary>The Task StatusText EventArgs class.</summary>
        public class TaskStatusTextEventArgs : EventArgs
        {
            /// <summary>Status text.</summary>
            public string StatusText;
            /// <summary>Constructor of the TaskStatusTextEventArgs class.</summary>
            /// <param name="statusText">The new status text.</param>
            public TaskStatusTextEventArgs(string statusText)
            {
                // The text is stored as given; a null is passed on to handlers.
                StatusText = statusText;
            }
        }
    }
}
