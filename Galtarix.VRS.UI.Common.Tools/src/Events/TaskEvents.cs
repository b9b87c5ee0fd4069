/*
 * Relays task notifications from working code to the UI through static events, so every subscriber
 * in the process shares them. Working code builds one of the nested argument objects and calls the
 * matching Fire method, which does nothing when no handler is attached and otherwise runs each
 * handler in turn on the calling thread. Message box arguments are also the reply channel: a
 * handler writes Result, and the caller reads it once Fire returns. Static events keep their
 * subscribers reachable until they unsubscribe.
 */
using System;
using System.Windows.Forms;

namespace Galtarix.VRS.UI.Common.Tools.Events
{
	/// <summary>
	/// Summary contains the events passed into the UI.
	/// </summary>
	public class TaskEvents
	{
		public class TaskDoneEventArgs : EventArgs
		{
			public enum eTaskType
			{
				Scan,
				Import,
				Export,
				ProcessPage,
				ProcessFolder,
				ProcessDocuments,
				PerformVRS,
				Search,
				Initialization,
				MasterImageCleanup,
				DatabaseRegeneration
			}

			public enum eTaskCompletionType
			{
				CompletedSuccessfully,
				Aborted,
				CanceledByUser
			}

			/// <summary>
			/// Public fields; the constructor sets only the task type, so the completion type stays
			/// CompletedSuccessfully, the zero value, unless assigned before firing.
			/// </summary>
			public eTaskType			m_eTaskType;
			public eTaskCompletionType	m_eCompletionType;

			public TaskDoneEventArgs(eTaskType taskType)
			{
				m_eTaskType = taskType;
			}
		}

		public static event TaskDoneHandler EventTaskDone;
		/// <summary>
		/// Passes sender and e unchanged to every handler; an exception thrown by one handler stops
		/// the later handlers and reaches the caller. The other Fire methods below work the same
		/// way.
		/// </summary>
		public static void FireTaskDoneEvent(Object sender, TaskDoneEventArgs e)
		{
			if (EventTaskDone != null)
			{
				EventTaskDone(sender, e);
			}
		}

		public class TaskProgressEventArgs : EventArgs
		{
			public enum eProgressType
			{
				InProgress
			}

			private eProgressType	m_eProgressType;
			private string			m_strStatus;
			/// <summary>
			/// Starts as InProgress, the only progress type, with null text until a caller sets
			/// Text.
			/// </summary>
			public TaskProgressEventArgs() : base()
			{
				m_eProgressType = eProgressType.InProgress;
				m_strStatus = null;
			}

			public eProgressType Type
			{
				get {return m_eProgressType;} 
				set { m_eProgressType = value;}
			}

			public string Text
			{
				get {return m_strStatus;} 
				set { m_strStatus = value;}
			}
		}

		public static event TaskProgressHandler EventTaskProgress;
		public static void FireTaskProgressEvent(Object sender, TaskProgressEventArgs e)
		{
			if (EventTaskProgress != null)
			{
				EventTaskProgress(sender, e);
			}
		}

		public class TaskCancelEventArgs : EventArgs
		{
			public enum eCancelType
			{
				CancelTask,
				StopTask
			}

			public eCancelType m_eCancelType;
			public TaskCancelEventArgs(eCancelType CancelType) : base()
			{
				m_eCancelType = CancelType;
			}
		}

		public static event TaskCancelHandler EventTaskCancel;
		public static void FireTaskCancelEvent(Object sender, TaskCancelEventArgs e)
		{
			if (EventTaskCancel != null)
			{
				EventTaskCancel(sender, e);
			}
		}

		public class TaskMessageBoxEventArgs : EventArgs
		{
			private string					m_strMessage;
			private string					m_strCaption;
			private MessageBoxButtons		m_Buttons;
			private DialogResult			m_Result;

			/// <summary>
			/// Defaults give a plain OK box with Result None; if no handler is attached, Result is
			/// still None after firing, so callers must treat None as no answer.
			/// </summary>
			public TaskMessageBoxEventArgs() : base()
			{
				m_strMessage	= null;
				m_strCaption	= null;
				m_Buttons		= MessageBoxButtons.OK;
				m_Result		= DialogResult.None;
			}

			public string Message
			{
				get {return m_strMessage;} 
				set { m_strMessage = value;}
			}

			public string Caption
			{
				get {return m_strCaption;} 
				set { m_strCaption = value;}
			}

			public MessageBoxButtons Buttons
			{
				get {return m_Buttons;} 
				set { m_Buttons = value;}
			}

			public DialogResult Result
			{
				get {return m_Result;} 
				set { m_Result = value;}
			}
		}

		public static event TaskMessageBoxHandler EventTaskMessageBox;
		public static void FireTaskMessageBoxEvent(Object sender, TaskMessageBoxEventArgs e)
		{
			if (EventTaskMessageBox != null)
			{
				EventTaskMessageBox(sender, e);
			}
		}

		public class TaskCustomMessageBoxEventArgs : EventArgs
		{
			public enum CustomButtons
			{
				None = 0,
				YesYes2allNoNo2allCancel = 100,
			}

			/// <summary>
			/// Results count up from Yes at 100: Yes2all is 101, No 102, No2all 103 and Cancel 104,
			/// each matching one button of YesYes2allNoNo2allCancel.
			/// </summary>
			public enum CustomResults
			{
				None = 0,
				Yes = 100,
				Yes2all,
				No,
				No2all,
				Cancel,
			}

			private string					m_strMessage;
			private string					m_strCaption;
			private CustomButtons		m_Buttons;
			private CustomResults			m_Result;

			public TaskCustomMessageBoxEventArgs()
				: base()
			{
				m_strMessage = null;
				m_strCaption = null;
				// Unlike the plain message box arguments, the default here is the five-button set
				// rather than None; Result stays None if no handler answers.
				m_Buttons = CustomButtons.YesYes2allNoNo2allCancel;
				m_Result = CustomResults.None;
			}

			public string Message
			{
				get { return m_strMessage; }
				set { m_strMessage = value; }
			}

			public string Caption
			{
				get { return m_strCaption; }
				set { m_strCaption = value; }
			}

			public CustomButtons Buttons
			{
				get { return m_Buttons; }
				set { m_Buttons = value; }
			}

			public CustomResults Result
			{
				get { return m_Result; }
				set { m_Result = value; }
			}
		}

		public static event TaskCustomMessageBoxHandler EventTaskCustomMessageBox;
		public static void FireTaskCustomMessageBoxEvent(Object sender, TaskCustomMessageBoxEventArgs e)
		{
			if (EventTaskCustomMessageBox != null)
			{
				EventTaskCustomMessageBox(sender, e);
			}
		}

		public class TaskWaitEventArgs : EventArgs
		{
			public enum eWaitType
			{
				Start,
				Stop
			}

			/// <summary>
			/// Public field set only by the constructor; Start and Stop arrive as separate events
			/// of the same type, told apart by this value.
			/// </summary>
			public eWaitType m_eWaitType;
			public TaskWaitEventArgs(eWaitType WaitType) : base()
			{
				m_eWaitType = WaitType;
			}
		}

		public static event TaskWaitHandler EventTaskWait;
		public static void FireTaskWaitEvent(Object sender, TaskWaitEventArgs e)
		{
			if (EventTaskWait != null)
			{
				EventTaskWait(sender, e);
			}
		}

		public class TaskStatusTextEventArgs : EventArgs
		{
			/// <summary>
			/// Public field that the constructor copies as given, null included.
			/// </summary>
			public String StatusText;

			public TaskStatusTextEventArgs(String statusText)
			{
				StatusText = statusText;
			}
		}

		public static event TaskStatusTextHandler EventTaskStatusText;

		public static void FireTaskStatusTextEvent(Object sender, TaskStatusTextEventArgs e)
		{
			if (EventTaskStatusText != null)
			{
				EventTaskStatusText(sender, e);
			}
		}
		/// <summary>
		/// Delegates
		/// </summary>
		public delegate void TaskDoneHandler(Object o, TaskDoneEventArgs e);
		/// <summary>
		/// Each handler delegate takes the sender and its own argument class, matching the Fire
		/// method of the same name.
		/// </summary>
		public delegate void TaskProgressHandler(Object o, TaskProgressEventArgs e);
		public delegate void TaskCancelHandler(Object o, TaskCancelEventArgs e);
		public delegate void TaskMessageBoxHandler(Object o, TaskMessageBoxEventArgs e);
		public delegate void TaskCustomMessageBoxHandler(Object o, TaskCustomMessageBoxEventArgs e);
		public delegate void TaskWaitHandler(Object o, TaskWaitEventArgs e);
		public delegate void TaskStatusTextHandler(Object o, TaskStatusTextEventArgs e);
	}
}
