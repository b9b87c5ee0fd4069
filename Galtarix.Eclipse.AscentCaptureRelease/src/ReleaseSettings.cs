/*
 * Holds the options used when building import XML: the auto import folder, batch naming, the batch
 * class, and how each document's form type is chosen. Clone uses MemberwiseClone. Every field is a
 * value type, a Guid or a string, so changing a copy's properties leaves the original unchanged.
 */
using Galtarix.Eclipse.Base;
using Galtarix.VRS.UI.Common.Tools;
using System;

namespace Galtarix.Eclipse.AscentCaptureRelease
{
	/// <summary>
	/// Batch save settings
	/// </summary>
	public class ReleaseSettings : ICloneable
	{
		#region Private data members
		/// <summary>
		/// Default image file type ID, replaced through Images_FileTypeId.
		/// </summary>
		protected Guid m_Images_FileTypeId = new Guid("{DE32AE85-FF8D-42e5-A8E7-D8EF23684E27}");
		protected string m_XMLAutoImportFolder = string.Empty;
		protected string m_PrefixBatchName = string.Empty;
		protected bool m_UseGaltarixCaptureBatchName;
		protected string m_BatchClassName = "EvvoNor";
		/// <summary>
		/// Read by CreateXMLAIDocumentSettings: 1 selects DocumentFormTypeSpecifiedName, 2 selects
		/// DocumentFormTypeUsedAsIndexField, and the default 0 leaves the form type unset.
		/// </summary>
		protected int m_DocumentFormTypeOption;
		protected string m_DocumentFormTypeSpecifiedName = string.Empty;
		protected string m_DocumentFormTypeUsedAsIndexField = string.Empty;
		#endregion

		#region Public methods && properties

		/// <summary>
		/// Gets and sets output batch image files type ID
		/// </summary>
		public Guid Images_FileTypeId
		{
			get { return m_Images_FileTypeId; }
			set { m_Images_FileTypeId = value; }
		}

		/// <summary>
		/// Gets and sets XMLAI Auto Import Folder
		/// </summary>
		public string XMLAutoImportFolder
		{
			get { return m_XMLAutoImportFolder; }
			// Every assignment passes through Utilities.TrimSpaceForFileFolderPath, so the stored
			// value can differ from the one assigned.
			set { m_XMLAutoImportFolder = Utilities.TrimSpaceForFileFolderPath(value); }
		}

		public string PrefixBatchName
		{
			get { return m_PrefixBatchName; }
			set { m_PrefixBatchName = value; }
		}

		public bool UseGaltarixCaptureBatchName
		{
			get { return m_UseGaltarixCaptureBatchName; }
			set { m_UseGaltarixCaptureBatchName = value; }
		}

		public string BatchClassName
		{
			get { return m_BatchClassName; }
			set { m_BatchClassName = value; }
		}

		public int DocumentFormTypeOption
		{
			get { return m_DocumentFormTypeOption; }
			set { m_DocumentFormTypeOption = value; }
		}

		public string DocumentFormTypeSpecifiedName
		{
			get { return m_DocumentFormTypeSpecifiedName; }
			set { m_DocumentFormTypeSpecifiedName = value; }
		}

		public string DocumentFormTypeUsedAsIndexField
		{
			get { return m_DocumentFormTypeUsedAsIndexField; }
			set { m_DocumentFormTypeUsedAsIndexField = value; }
		}

		public object Clone()
		{
			return MemberwiseClone();
		}

		#endregion
	}
}
