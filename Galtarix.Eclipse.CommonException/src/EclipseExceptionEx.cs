using System;

namespace Galtarix.Eclipse.CommonException
{
    /// <summary>
    /// Just a general exception can be used for any cases.
    /// Should encapsulate resources, and should avoid manually setting error message.
    /// </summary>
    public class EclipseExceptionEx : EclipseException
    {
        /// <summary>
        /// constructor
        /// </summary>
        /// <param name="strMessage">meesage about the error occurred</param>
        public EclipseExceptionEx(string strMessage)
        {
            // Storing the text before any access means Message returns it directly without calling
            // CreateMessage.
            m_message = strMessage;
        }

        /// <summary>
        /// constructor
        /// </summary>
        /// <param name="strMessage">meesage about the error occurred</param>
        /// <param name="innerException">the exception cause the error</param>
        public EclipseExceptionEx(string strMessage, Exception innerException)
            : base(innerException)
        {
            // The inner exception goes to the base constructor, while the text stays here rather
            // than in Exception's own message.
            m_message = strMessage;
        }

        /// <summary>
        /// Only reached when m_message is null, so this returns null and Message stays null for a
        /// null strMessage.
        /// </summary>
        protected override string CreateMessage()
        {
            return m_message;
        }
    }
}
