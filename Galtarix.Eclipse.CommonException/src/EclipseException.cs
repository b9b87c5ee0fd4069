using System;
using System.ServiceModel;

namespace Galtarix.Eclipse.CommonException
{
    /// <summary>
    /// an abstract class representing exception in Eclipse.
    /// The message is built from CreateMessage on first access unless it was set before.
    /// </summary>
    public abstract class EclipseException : Exception
    {
        /// <summary>
        /// explain what this error is
        /// </summary>
        protected string m_message;
        /// <summary>
        /// build error message from error code
        /// </summary>
        /// <returns>the messages</returns>
        protected abstract string CreateMessage();

        /// <summary>
        /// Gets a message that describes the current exception.
        /// </summary>
        /// <returns>
        /// The error message that explains the reason for the exception.
        ///</returns>
        public override string Message
        {
            // A message already stored in m_message, for example by a subclass constructor, takes
            // priority and CreateMessage is never called.
            get
            {
                // The null-coalescing assignment caches the result, so CreateMessage runs at most
                // once per instance while it returns non-null. If it returns null, it runs again
                // on every access and the property yields null, never the base message.
                return m_message ?? (m_message = CreateMessage());
            }
        }

        /// <summary>
        /// Initializes a new instance of the EclipseException
        /// class with the specified inner exception.
        /// </summary>
        /// <param name="cause">Inner exception</param>
        protected EclipseException(Exception cause) : base(null, cause)
        { }

        /// <summary>
        /// Default constructor
        /// </summary>
        protected EclipseException()
        {
        }
    }
}
