using System;

namespace Galtarix.Eclipse.Release.SharePoint
{
    /// <summary>
    /// A SharePoint site: its title, its URL and the part of the URL below the site it was
    /// listed from. Two entries are the same site when their URLs are.
    /// </summary>
    public class SiteDataBackend
    {
        public string Title { get; set; }

        public string URL { get; set; }

        public string SubURL { get; set; }

        public override bool Equals(object obj)
        {
            SiteDataBackend other = obj as SiteDataBackend;
            return other != null && String.Equals(URL, other.URL, StringComparison.OrdinalIgnoreCase);
        }

        public override int GetHashCode()
        {
            return URL == null ? 0 : URL.ToLowerInvariant().GetHashCode();
        }

        public override string ToString()
        {
            return String.IsNullOrEmpty(Title) ? URL : Title;
        }
    }
}
