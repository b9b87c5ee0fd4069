/*
 * Holds a document's ordered pages, its owning batch, and its selection and mark flags. Removing a
 * page goes through PageBase.DeleteImages before the page leaves the list. The serialization
 * helpers walk every page. DeinitAfterSerialize clears the batch link here and on each page, and
 * InitAfterDeserialize sets it back and passes this document, formatter and stream to each page.
 */
using System;
using System.Security.Permissions;
using System.Runtime.Serialization;
using System.Collections.Generic;
using System.IO;

namespace Galtarix.VRS.UI.Common.JobBaseManager
{
	public abstract class DocumentBase
	{
		private string m_Name = string.Empty;
		private BatchBase m_OfBatch;
		private PageBase m_CurrentPage;
		private List<PageBase> m_Pages;
		private bool m_Selected;
		private DateTime m_CreationDateTime = DateTime.MinValue;
		private bool m_Marked = false;

		/// <summary>
		/// The page list stays null here. PageCount and GetPage then report no pages, but
		/// AppendPage, DeletePage, Delete, Contains and the serialization helpers need Pages
		/// assigned first.
		/// </summary>
		public DocumentBase()
		{
		}

		public DocumentBase(BatchBase batch, string name)
		{
			m_Name = name;
			m_OfBatch = batch;
			m_Pages = new List<PageBase>();
			m_CreationDateTime = DateTime.Now;
		}

		public virtual void AppendPage(PageBase page)
		{
			m_Pages.Add(page);
		}

		public virtual void DeletePage(PageBase page)
		{
			// The images are deleted even when the page is not in this document's list.
			page.DeleteImages();
			m_Pages.Remove(page);
		}

		public virtual void Delete()
		{
			foreach (PageBase mCurPage in m_Pages)
                mCurPage.DeleteImages();
			// Cleared after the loop, because changing a List inside its own foreach throws
			// InvalidOperationException.
			m_Pages.Clear();
		}

		public virtual bool Contains(PageBase page)
		{
			if (m_Pages.Contains(page))
			{
				return true;
			}
			return false;
		}

		public virtual PageBase GetPage(int pageNumber)
		{
			// Page numbers are 1-based: 1 returns the first entry, while 0 or anything above
			// PageCount returns null.
			if ((pageNumber > 0) && (pageNumber <= PageCount))
			{
				return m_Pages[pageNumber - 1];
			}
			return null;
		}

		public string Name
		{
			get
			{
				return m_Name;
			}
			set
			{
				m_Name = value;
			}
		}

		public virtual BatchBase OfBatch
		{
			get
			{
				return m_OfBatch;
			}
			set
			{
				m_OfBatch = value;
			}
		}

		public virtual List<PageBase> Pages
		{
			get
			{
				return m_Pages;
			}
			set
			{
				m_Pages = value;
			}
		}

		public virtual PageBase CurrentPage
		{
			get
			{
				return m_CurrentPage;
			}
		}

		public bool Selected
		{
			get { return m_Selected; }
			set { m_Selected = value; }
		}

		public int PageCount
		{
			get	
			{ 
				if (m_Pages != null) 
					return m_Pages.Count ;
				else
					return 0 ;
		    }
		}

		public DateTime CreationDateTime
		{
			get { return m_CreationDateTime; }
			set { m_CreationDateTime = value; }
		}

		public bool Marked
		{
			get { return m_Marked; }
			set { m_Marked = value; }
		}

		public virtual void InitAfterDeserialize(BatchBase batch, IFormatter formatter, Stream stream)
		{
			m_OfBatch = batch;
			foreach(PageBase mCurPage in m_Pages)
			{
				mCurPage.InitAfterDeserialize(this, formatter, stream);
			}
		}

		public virtual void SerializeThumbnails(IFormatter formatter, Stream stream)
		{
			// Writes one thumbnail per page, in page order, to the same stream.
			foreach (PageBase mCurPage in m_Pages)
			{
				mCurPage.SerializeThumbnail(formatter, stream);
			}
		}

		public virtual void DeinitAfterSerialize()
		{
			m_OfBatch = null;
			foreach (PageBase mCurPage in m_Pages)
			{
				mCurPage.DeinitAfterSerialize();
			}
		}
	}
}
