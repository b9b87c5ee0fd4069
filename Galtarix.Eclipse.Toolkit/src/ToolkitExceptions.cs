/*
 * ToolkitException holds a resource format string and its arguments, and fills them in each time
 * Message is read. Three subclasses each supply their own format arguments. Every construction
 * writes a timestamped stack trace to the trace listeners, unless the format is null or matches
 * the filter.
 */
using System;
using System.Diagnostics;

namespace Galtarix.Eclipse.Toolkit
{
    public class NotImplementedException : ToolkitException
    {
        /// <summary>
        /// StackFrame(1) is the method that created this exception, so its name and the source
        /// object's type become the format arguments. sourceObject must not be null.
        /// </summary>
        public NotImplementedException(object sourceObject)
            : base(sourceObject, null, Resources.MethodNotImplementedException, new StackFrame(1).GetMethod().Name, sourceObject.GetType())
        {
        }
    }

    public class ServiceException : ToolkitException
    {
        private int m_ErrorStatus;

        public ServiceException(object sourceObject, Exception exception, string messageResource, int nErrorStatus, params object[] args)
            : base(sourceObject, exception, messageResource, args)
        {
            m_ErrorStatus = nErrorStatus;
        }

        public int ErrorStatus
        {
            get { return m_ErrorStatus; }
            set {m_ErrorStatus = value; }
        }
    }

    public class UnexpectedValueException : ToolkitException
    {
        /// <summary>
        /// The value and its runtime type become the format arguments. value must not be null,
        /// because GetType is called on it.
        /// </summary>
        public UnexpectedValueException(object sourceObject, object value)
            : base(sourceObject, null, Resources.UnexpectedValueException, value, value.GetType())
        {
        }
    }


    public class ToolkitException : Exception
    {
        private string m_MessageResource;
        private object m_SourceObject;
        private object[] m_MessageArgs;

        /// <summary>
        /// The base message is empty because Message is overridden to build the text from the
        /// resource and its arguments.
        /// </summary>
        public ToolkitException(object sourceObject, Exception exception, string messageResource, params object[] args)
            : base(String.Empty, exception)
        {
            m_MessageResource = messageResource;
            m_MessageArgs = args;
            m_SourceObject = sourceObject;

            if (m_MessageResource != null && !m_MessageResource.Contains("9019")) // ignore warnings about no scan window for tracing purposes
            {
                StackTrace st = new StackTrace();
                string stackTrace = st.ToString();
                System.Diagnostics.Trace.WriteLine(String.Format("{0} {1}\r\n{2}\r\n", DateTime.Now.ToString("G"), m_MessageResource, stackTrace));
                Trace.Flush();
            }
        }

        public ToolkitException(object sourceObject, string messageResource, params object[] args)
            : this(sourceObject, null, messageResource, args)
        {
        }

        /// <summary>
        /// Adds the inner exception's message, if there is one, after a blank line.
        /// </summary>
        public override string Message
        {
            get
            {
                string message = ThisMessage;
                if (InnerException != null)
                {
                    message = message + "\n\n" + InnerException.Message;
                }

                return message;
            }
        }

        public string ThisMessage
        {
            get
            {
                // Formatted on every read, so later changes to MessageResource or MessageArgs
                // change the message. String.Format throws if MessageResource is null.
                return String.Format(m_MessageResource, m_MessageArgs);
            }
        }

        public object SourceObject
        {
            get { return m_SourceObject; }
            set { m_SourceObject = value; }
        }

        public string MessageResource
        {
            get
            {
                return m_MessageResource;
            }
            set
            {
                m_MessageResource = value;
            }
        }

        public object[] MessageArgs
        {
            get
            {
                return m_MessageArgs;
            }
            set
            {
                m_MessageArgs = value;
            }
        }
    }
}
