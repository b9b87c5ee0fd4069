/*
 * Caches SharePoint connectors so that calls with the same site, user, password and domain reuse
 * one connector. CreateConnector trims its inputs, wraps them in a SharePointCredential key and
 * looks that key up in a static sorted list; on a miss it builds a new connector and stores it.
 * ClearConnector empties the cache, so later calls build fresh connectors.
 */
using System;
using System.Collections.Generic;

namespace Galtarix.Eclipse.SharePoint2007Release
{
	public static class ConnectorFactory
	{
		#region Variables
		/// <summary>
		/// SortedList finds keys through CompareTo, so two credential objects with equal strings
		/// count as the same entry.
		/// </summary>
		private static SortedList<SharePointCredential, Release.SharePoint.SharePointConnector> list_Connectors = new SortedList<SharePointCredential, Release.SharePoint.SharePointConnector>();
		#endregion

		#region Methods

		/// <summary>
		/// Create Or Get existing SharePointConnector
		/// </summary>
		public static Release.SharePoint.SharePointConnector CreateConnector(string siteURL, string userName,
			string password, string domain, bool isRequiredGetLibraries)
		{
			// Only site, user and domain are trimmed, so "x " and "x" match for those but the
			// password must match exactly; a null argument throws here.
			siteURL = siteURL.Trim();
			userName = userName.Trim();
			domain = domain.Trim();

			SharePointCredential credential = new SharePointCredential(siteURL, userName, password, domain);
			Release.SharePoint.SharePointConnector result = null;

			// isRequiredGetLibraries is not part of the key, so a cached connector is returned
			// whatever flag this call passes.
			if (list_Connectors.TryGetValue(credential, out result))
			{
				return result;
			}
			else
			{
				result = new Release.SharePoint.SharePointConnector(siteURL, userName, password,
					domain, isRequiredGetLibraries);

				list_Connectors.Add(credential, result);
				return result;
			}
		}
      public static void ClearConnector()
      {
         list_Connectors.Clear();
      }
		#endregion

		#region Nested classes
		/// <summary>
		/// Work as key of SharePointConnector
		/// </summary>
		internal class SharePointCredential : IComparable<SharePointCredential>
		{
			#region Variables
			public string SiteURL = string.Empty;
			public string UserName = string.Empty;
			public string Password = string.Empty;
			public string Domain = string.Empty;
			#endregion

			#region Functions
			public SharePointCredential(string siteURL, string userName, string password, string domain)
			{
				this.SiteURL = siteURL;
				this.UserName = userName;
				this.Password = password;
				this.Domain = domain;
			}
			#endregion

			#region IComparable<SharePointCredential> Members
			/// <summary>
			/// Compares the fields in order with ordinal, case-sensitive comparison, and the first
			/// field that differs decides the result; a result of 0 means all four strings are
			/// equal.
			/// </summary>
			public int CompareTo(SharePointCredential other)
			{
				int result = string.CompareOrdinal(SiteURL, other.SiteURL);
				if (result == 0) result = string.CompareOrdinal(UserName, other.UserName);
				if (result == 0) result = string.CompareOrdinal(Password, other.Password);
				if (result == 0) result = string.CompareOrdinal(Domain, other.Domain);
				return result;
			}
			#endregion
		}
		#endregion


	}
}
