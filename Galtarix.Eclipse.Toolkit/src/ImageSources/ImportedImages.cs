using System;
using Galtarix.Eclipse.Toolkit.Pages;

namespace Galtarix.Eclipse.Toolkit.ImageSources
{
	/// <summary>
	/// Result of importing one image file.
	/// </summary>
	public class ImportedImages
	{
		private String m_SourceImageFullPath;
		private Sheet[] m_OutputSheets;
		private int m_Status;

		/// <summary>
		/// The destination directory is kept here but never exposed by this class.
		/// </summary>
		private String m_destinationDir;

		/// <summary>
		/// Get/Set the path of file to be imported.
		/// </summary>
		public String SourceImageFullPath
		{
			set
			{
				m_SourceImageFullPath = value;
			}
			get
			{
				return m_SourceImageFullPath;
			}
		}

		/// <summary>
		/// Get/Set the array of output sheets
		/// after this file has been imported.
		/// </summary>
		public Sheet[] OutputSheets
		{
			set
			{
				m_OutputSheets = value;
			}
			get
			{
				return m_OutputSheets;
			}
		}

		/// <summary>
		/// Get/Set the status of import for this file.
		/// </summary>
		public int Status
		{
			set
			{
				m_Status = value;
			}
			get
			{
				return m_Status;
			}
		}

		/// <summary>
		/// Status starts at 0 and OutputSheets at null until the import sets them.
		/// </summary>
		public ImportedImages(String sourceImagePath, String destinationDir)
		{
			SourceImageFullPath = sourceImagePath;
			m_destinationDir = destinationDir;
		}
	}
}
