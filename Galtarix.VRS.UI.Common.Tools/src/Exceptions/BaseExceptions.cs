using System;
using System.Diagnostics.CodeAnalysis;

namespace Galtarix.VRS.UI.Common.Tools.Exceptions
{
	/// <summary>
	/// Exception thrown when a conversion request has been cancelled.
	/// </summary>
	public class ConvertCancelledException : Exception
	{
		/// <summary>
		/// OutputFile
		/// </summary>
		public readonly string OutputFile;

		/// <summary>
		/// Constructor.
		/// </summary>
		public ConvertCancelledException(string outputFile)
		{
			OutputFile = outputFile;
		}

		/// <summary>
		/// Gets a message that describes the current exception.
		/// </summary>
		public override string Message
		{
			get 
			{
                // Fixed English text, not a resource string. A null OutputFile gives "Conversion
                // cancelled: ." because string.Format prints null as empty.
                return string.Format("Conversion cancelled: {0}.", OutputFile);
			}
		}
	}

	/// <summary>
	/// Defines an exception thrown when a requested path is invalid.
	/// </summary>
	public class InvalidPathException : BaseException
	{
		/// <summary>
		/// Variable that contains the path name that is invalid.
		/// </summary>
		public readonly string PathName;

		/// <summary>
		/// Accepts the path name to use when creating the complete message.
		/// </summary>
		public InvalidPathException(string pathName)
		{
			PathName = pathName;
		}

		/// <summary>
		/// Create a message for this exception based on a resource string passed by the constructor.
		/// </summary>
		protected override string CreateMessage()
		{
			// Runs on the first Message read, so the text uses the resource culture in effect at
			// that moment. BaseException then caches it.
			return string.Format(Properties.Resources.Ex_PathInvalid, PathName);
		}

	}

	/// <summary>
	/// Defines an exception thrown when a requested file already exists.
	/// </summary>
	public class FileExistsException : BaseException
	{
		/// <summary>
		/// Variable that contains the file name.
		/// </summary>
		public readonly string FileName;

		/// <summary>
		/// Accepts the file name to use when creating the complete message.
		/// </summary>
		public FileExistsException(string fileName)
		{
			FileName = fileName;
		}

		/// <summary>
		/// Create a message for this exception based on a resource string passed by the constructor.
		/// </summary>
		protected override string CreateMessage()
		{
			return string.Format(Properties.Resources.Ex_FileExists, FileName);
		}

	}

	/// <summary>
	/// Defines an exception thrown when a requested file doesn't exists.
	/// </summary>
	public class FileDoesNotExistException : BaseException
	{
		/// <summary>
		/// Variable that contains the file name.
		/// </summary>
		public readonly string FileName;

		/// <summary>
		/// Accepts the file name to use when creating the complete message.
		/// </summary>
		public FileDoesNotExistException(string fileName)
		{
			FileName = fileName;
		}

		/// <summary>
		/// Create a message for this exception based on a resource string passed by the constructor.
		/// </summary>
		protected override string CreateMessage()
		{
			return string.Format(Properties.Resources.Ex_FileDoesNotExist, FileName);
		}

	}

	/// <summary>
	/// This exception is thrown in a place where the UI knows the real reason it has failed --
	/// it doesn't want to use a generic exception (e.g. standard Exception), but would
	/// rather communicate exactly what went wrong. In the calling code, by catching this
	/// exception, we know that the method that threw it is simply using it to pass an error
	/// message to an outer scope.
	/// <p />
	/// This is superior to passing back a string out of the calling method explaining exactly
	/// what the error was with the way things used to be handled for unexpected return values,
	/// since the caller can now catch it and know for sure what is wrong by checking exception
	/// types, rather than running the risk that some method call actually is valid and returns
	/// the specific string and the caller erroneously thinks it has failed.
	/// <p />
	/// This is also superior to handling multiple return values with an out parameter.
	/// </summary>
	/// <see cref="WaitingDialogManager"/>
	public class UI_FailureException : BaseException
	{
		/// <summary>
		/// The message that the thrower of this exception would like to accompany it.
		/// </summary>
		public readonly string 	FailureMessage;

		/// <summary>
		/// Constructor. 
		/// </summary>
		public UI_FailureException(string failureMessage)
			: base()
		{
			FailureMessage = failureMessage;
		}

		/// <summary>
		/// Shortcut to simply return the failure message.
		/// </summary>
		protected override string CreateMessage()
		{
			// A null failureMessage makes Message return null, and CreateMessage is called again
			// on every read.
			return FailureMessage;
		}
	}

	#region Base Exception classes

	/// <summary>
	/// Defines the base class for the UI exceptions.
	/// </summary>
	public abstract class BaseException : Exception
	{
		/// <summary>
		/// Message cache. A derived class may set it before the first read, as BaseExceptionEx
		/// does, and CreateMessage is then skipped.
		/// </summary>
		protected string m_message;
		/// <summary>
		/// Passes a null message to Exception. Message is overridden, so the base text is never
		/// shown.
		/// </summary>
		protected BaseException (Exception cause) : base (null, cause) {}
		protected BaseException () {}

		/// <summary>
		/// The idea is to specify the format of the Format Message in derived classes.
		/// </summary>
		protected abstract string CreateMessage ();
		/// <summary>
		/// Gets a message that describes the current exception.
		/// </summary>
		public override string Message
		{
			get 
			{
				// CreateMessage normally runs once. It runs again on later reads only while it
				// keeps returning null.
				if (m_message == null)
				{
					m_message = CreateMessage();
				}
				return m_message;
			}
		}
	}
	/// <summary>
	/// BaseExceptionEx exception to be used when passing exception messages from external
	/// manager modules.
	/// </summary>
	public class BaseExceptionEx : BaseException
	{
		/// <summary>
		/// Constructor. 
		/// </summary>
		public BaseExceptionEx(string strMessage)
		{
			// Set here, so CreateMessage is reached only when strMessage is null, and it then
			// returns null as well.
			m_message = strMessage;
		}
		/// <summary>
		/// Constructor. 
		/// </summary>
		public BaseExceptionEx(string strMessage, Exception innerException)
			: base(innerException)
		{
			m_message = strMessage;
		}
		/// <summary>
		/// Shortcut to simply return the failure message.
		/// </summary>
		protected override string CreateMessage()
		{
			return m_message;
		}
	}
	#endregion

}
