using System;
using Galtarix.Eclipse.SharePoint2007Release.Properties;

namespace Galtarix.Eclipse.Release.SharePoint
{
    /// <summary>
    /// The site refused the user name and password.
    /// </summary>
    public class SPUnauthorizeException : Exception
    {
        public SPUnauthorizeException(Exception inner) : base(Resources.Error_InvalidUserNamePassword, inner) { }
    }

    /// <summary>
    /// No SharePoint site answers at the URL.
    /// </summary>
    public class SPSiteNotFoundException : Exception
    {
        public SPSiteNotFoundException(Exception inner) : base(Resources.Error_SiteNotFound, inner) { }
    }

    /// <summary>
    /// The site's web services are unavailable.
    /// </summary>
    public class SPServiceUnavailableException : Exception
    {
        public SPServiceUnavailableException(Exception inner) : base(Resources.Error_ServiceUnavailable, inner) { }
    }
}
