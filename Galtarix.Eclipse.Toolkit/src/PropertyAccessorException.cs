using System.Web;

namespace Galtarix.Eclipse.Toolkit
{

    /// <summary>
    /// Represents exceptional errors of the <see cref="PropertyAccessor"/>.
    /// </summary>
    public class PropertyAccessorException : ToolkitException
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="PropertyAccessorException"/> class.
        /// </summary>
        /// <param name="message">The message.</param>
        public PropertyAccessorException(string message) :
            base(null, message)
        {
        }
    }
}
