namespace Galtarix.Eclipse.SharePoint2007Release
{
    using System;
    using System.Collections.Generic;
    using System.Drawing;
    using System.Threading;
    using Galtarix.VRS.UI.Common.Tools;

    /// <summary>
    /// The settings of the SharePoint release script: the connection, the output file type and
    /// one SiteSetting per site that documents go to. The root URL may hold index value tags,
    /// which choose the site per document.
    /// </summary>
    public class ReleaseSettings : ICloneable
    {
        public Size FormSize
        {
            get { return m_FormSize; }
            set { m_FormSize = value; }
        }

        /// <summary>
        /// The URL of the site, or of the sites when it holds index value tags.
        /// </summary>
        public string RootURL
        {
            get { return m_RootURL; }
            set { m_RootURL = value; }
        }

        public string SharePointUsername
        {
            get { return m_SharePointUsername; }
            set { m_SharePointUsername = value; }
        }

        /// <summary>
        /// Encrypted with AesCryptoUtils when Encrypted is set.
        /// </summary>
        public string SharePointPassword
        {
            get { return m_SharePointPassword; }
            set { m_SharePointPassword = value; }
        }

        public string SharePointDomain
        {
            get { return m_SharePointDomain; }
            set { m_SharePointDomain = value; }
        }

        public bool Encrypted
        {
            get { return m_Encrypted; }
            set { m_Encrypted = value; }
        }

        /// <summary>
        /// The UI language the file name patterns are written in.
        /// </summary>
        public string Language
        {
            get { return m_Language; }
            set { m_Language = value; }
        }

        public Guid Images_FileTypeId
        {
            get { return m_Images_FileTypeId; }
            set { m_Images_FileTypeId = value; }
        }

        public List<SiteSetting> SiteSettings
        {
            get { return m_SiteSettings; }
            set { m_SiteSettings = value; }
        }

        /// <summary>
        /// The site marked default, else the first one; null without sites.
        /// </summary>
        public SiteSetting DefaultSiteSettings
        {
            get { return m_SiteSettings.Find(s => s.IsDefault) ?? (m_SiteSettings.Count > 0 ? m_SiteSettings[0] : null); }
        }

        /// <summary>
        /// The first site added becomes the default.
        /// </summary>
        public void AddSiteSetting(SiteSetting siteSetting)
        {
            siteSetting.IsDefault = m_SiteSettings.Count == 0;
            m_SiteSettings.Add(siteSetting);
        }

        public void RemoveSiteSetting(SiteSetting siteSetting)
        {
            m_SiteSettings.Remove(siteSetting);
        }

        public void ClearSiteSetting()
        {
            m_SiteSettings.Clear();
        }

        /// <summary>
        /// Only one site is the default.
        /// </summary>
        public void SetSiteSettingIsDefault(SiteSetting siteSetting, bool isDefault)
        {
            foreach (SiteSetting site in m_SiteSettings)
            {
                site.IsDefault = isDefault ? site == siteSetting : site.IsDefault && site != siteSetting;
            }
        }

        /// <summary>
        /// The settings of the site at url (case and a trailing slash aside), or null.
        /// </summary>
        public SiteSetting GetSiteSetting(string url)
        {
            return m_SiteSettings.Find(s => String.Equals(TrimURL(s.SharePointURL), TrimURL(url), StringComparison.OrdinalIgnoreCase));
        }

        /// <summary>
        /// The default site's settings, for a site at url that has none of its own.
        /// </summary>
        public SiteSetting GetSettingOfDefaultSite(string url)
        {
            SiteSetting site = DefaultSiteSettings == null ? null : (SiteSetting)DefaultSiteSettings.Clone();
            if (site != null)
            {
                site.SharePointURL = url;
            }
            return site;
        }

        internal void BeforeSerialize()
        {
            foreach (SiteSetting site in m_SiteSettings)
            {
                site.BeforeSerialize();
            }
        }

        /// <summary>
        /// Settings of the older single-site form become the one default site; the size they
        /// hold was another dialog's.
        /// </summary>
        internal void AfterDeserialize()
        {
            if (m_SiteSettings.Count == 0 && m_OldSite != null)
            {
                m_OldSite._sDocProperties = m_OldDocProperties;
                m_RootURL = m_OldSite.SharePointURL;
                AddSiteSetting(m_OldSite);
                m_FormSize = DefaultFormSize;
            }
            m_OldSite = null;
            foreach (SiteSetting site in m_SiteSettings)
            {
                site.AfterDeserialize();
            }
        }

        public object Clone()
        {
            ReleaseSettings result = (ReleaseSettings)MemberwiseClone();
            result.m_SiteSettings = m_SiteSettings.ConvertAll(s => (SiteSetting)s.Clone());
            return result;
        }

        private static string TrimURL(string url)
        {
            return (url ?? String.Empty).Trim().TrimEnd('/');
        }

        #region Settings of the older single-site form (read only)

        public string SharePointURL
        {
            get { return null; }
            set { OldSite.SharePointURL = value; }
        }

        public string Images_SharePointFolder
        {
            get { return null; }
            set { OldSite.Images_SharePointFolder = value; }
        }

        public string DocumentFileName
        {
            get { return null; }
            set { OldSite.DocumentFileName = value; }
        }

        public SiteSetting.Definition ContentType
        {
            get { return m_OldSite == null ? new SiteSetting.Definition() : m_OldSite.ContentType; }
            set { OldSite.ContentType = value; }
        }

        public bool ShouldSerializeContentType()
        {
            return false;
        }

        public List<SiteSetting.Mapping> _sDocProperties
        {
            get { return m_OldDocProperties; }
            set { m_OldDocProperties = value; }
        }

        public bool ShouldSerialize_sDocProperties()
        {
            return false;
        }

        private SiteSetting OldSite
        {
            get { return m_OldSite ?? (m_OldSite = new SiteSetting()); }
        }

        private SiteSetting m_OldSite;
        private List<SiteSetting.Mapping> m_OldDocProperties = new List<SiteSetting.Mapping>();

        #endregion

        #region ---   Settings   ---

        private static readonly Size DefaultFormSize = new Size(656, 599);
        private Size m_FormSize = DefaultFormSize;
        private string m_RootURL = String.Empty;
        private string m_SharePointUsername = String.Empty;
        private string m_SharePointPassword = String.Empty;
        private string m_SharePointDomain = String.Empty;
        private bool m_Encrypted;
        private string m_Language = Thread.CurrentThread.CurrentUICulture.Name;
        private Guid m_Images_FileTypeId = Utilities.DefaultOutputConverterId;
        private List<SiteSetting> m_SiteSettings = new List<SiteSetting>();

        #endregion
    }
}
