/*
 * Exception for a DSN name that could not be found; CreateMessage fills the DsnNotFound resource
 * format string with the stored name.
 */
using Galtarix.Eclipse.CommonException;
using Galtarix.VRS.UI.Common.DatabaseLookup.Properties;

namespace Galtarix.VRS.UI.Common.DatabaseLookup.Common.Exceptions
{
    public class DsnNotFoundException : EclipseException
    {
        private string _dsnName = string.Empty;

        public DsnNotFoundException(string dsnName)
        {
            _dsnName = dsnName;
        }

        protected override string CreateMessage()
        {
            return string.Format(Resources.DsnNotFound, _dsnName);
        }
    }
}
