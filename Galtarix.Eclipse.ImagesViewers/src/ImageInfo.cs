using Galtarix.Eclipse.EclipseTools;

namespace Galtarix.Eclipse.ImagesViewers
{
	// Definition of page information. 
	internal class ImageInfo
	{
		private readonly bool m_bAccessible;
		private readonly bool m_bImageUpdated;
		private readonly EclipseVrsViewMode m_vrsViewMode;

		/// <summary>
		/// Returns what the constructor received. The empty-string default is always overwritten.
		/// </summary>
		internal string FilePath
		{
			get { return m_strFilePath; }
		}

		// true, if the image file can be reloaded (image has not yet been cleaned up).
		internal bool Accessible
		{
			get { return m_bAccessible; }
		}

		// flags the image file as having been updated since it was last loaded into the viewer.  If so reloading the image is required even if the file just happens to have the
		// same name.
		internal bool ImageUpdated
		{
			get { return m_bImageUpdated; }
		}

		public EclipseVrsViewMode VrsViewMode
		{
			get { return m_vrsViewMode; }
		}
		private readonly string m_strFilePath = string.Empty;

		/// <summary>
		/// All fields are readonly. A changed file, view mode or accessibility needs a new
		/// ImageInfo.
		/// </summary>
		internal ImageInfo(string strFilePath, bool bImageUpdated, EclipseVrsViewMode vrsViewMode, bool bAccessible)
		{
			m_strFilePath = strFilePath;
			m_bImageUpdated = bImageUpdated;
			m_vrsViewMode = vrsViewMode;
			m_bAccessible = bAccessible;
		}
	}
}
