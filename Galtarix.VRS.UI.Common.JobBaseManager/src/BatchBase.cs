/*
 * Keeps an ordered list of DocumentBase objects for one JobBase. It offers lookups by name or by
 * position and a current-document pointer. Open, Close, Save, Rename, Delete and TryRestore are
 * empty virtual hooks, and their short overloads forward to the fuller ones with fixed flags, so
 * subclasses override the fuller overloads. Name lookups compare Name with ==. With duplicate
 * names, GetDocument finds the first match and GetDocumentIndex finds the last.
 */
using System;
using System.Collections.Generic;

namespace Galtarix.VRS.UI.Common.JobBaseManager
{
	public abstract class BatchBase
	{
		private string m_Name = string.Empty;
		private string m_OutputBatchPath = string.Empty;
		private List<DocumentBase> m_Documents = new List<DocumentBase>();
		private JobBase m_OfJob;
		private DateTime m_CreationDateTime = DateTime.MinValue;
		private DocumentBase m_CurrentDocument;
		private int m_DocumentCount;
		private int m_SelectedDocumentCount;
		private int m_SelectedPageCount;

		#region Construction and Destruction

		/// <summary>
		/// Leaves Name empty, OfJob null and CreationDateTime at DateTime.MinValue, so a batch
		/// built this way needs those set before use.
		/// </summary>
		public BatchBase()
		{
		}

		public BatchBase(JobBase ofJob, string batchName)
		{
			m_OfJob = ofJob;
			m_Name = batchName;
			// Stamps local time, not UTC.
			m_CreationDateTime = System.DateTime.Now;
		}

		#endregion

		#region Public Functions

		public virtual void Open(string userName)
		{
			// Forwards with cleanup set to false.
			Open(userName, false);
		}

		public virtual void Open(string userName, bool cleanup)
		{
		}

		public virtual DocumentBase AddDocument(DocumentBase document)
		{
			// Appends at the end with no null or duplicate check, so the same instance can appear
			// twice; the argument is returned so callers can chain.
			m_Documents.Add(document);

			return document;
		}

		private DocumentBase InsertDocumentAfter(DocumentBase document)
		{
			// This looks up a document with the same name as the one being inserted; with no match
			// the index is -1, so the insert lands at position 0.
			int insertBefore = GetDocumentIndex(document.Name);
			m_Documents.Insert(insertBefore + 1, document);

			return document;
		}

		private DocumentBase InsertDocumentBefore(DocumentBase document)
		{
			// With no matching name the index is -1, and List.Insert throws
			// ArgumentOutOfRangeException.
			int insertBefore = GetDocumentIndex(document.Name);
			m_Documents.Insert(insertBefore, document);

			return document;
		}

		public virtual void DeleteDocument(string documentName)
		{
			// An unknown name looks up null, so nothing is removed unless the list holds a null
			// entry; otherwise only the first equal entry goes.
			m_Documents.Remove(GetDocument(documentName));
		}

		public virtual void DeleteDocument(DocumentBase document)
		{
			m_Documents.Remove(document);
		}

		public virtual bool Contains(string documentName)
		{
			// An unknown name gives null, so this is false unless a null entry is present.
			return m_Documents.Contains(GetDocument(documentName));
		}

		public virtual bool Contains(DocumentBase document)
		{
			return m_Documents.Contains(document);
		}

		public virtual DocumentBase GetDocument(string documentName)
		{
			foreach (DocumentBase document in m_Documents)
			{
				if (document.Name == documentName)
				{
					return document;
				}
			}
			return null;
		}

		public virtual int GetDocumentIndex(string documentName)
		{
			// Get the index of the document in the documents list
			int documentIndex = m_Documents.Count - 1;
			// Scans from the end and stops at the first hit, so names [A, B, A] with "A" give 2;
			// if nothing matches the loop runs out at -1.
			for (; documentIndex >= 0; documentIndex--)
				if (m_Documents[documentIndex].Name == documentName) break;
			return documentIndex;
		}

		public virtual DocumentBase GetDocumentByIndex(int documentIndex)
		{
			// An out-of-range index gives null rather than throwing.
			if (documentIndex >= 0 && documentIndex < m_Documents.Count)
			{
				return m_Documents[documentIndex];
			}
			return null;
		}

		public virtual void Close()
		{
			// The short overload saves changes by default.
			Close(true);
		}

		public virtual void Close(bool saveChanges)
		{
		}

		public virtual void Save()
		{
			// The short overload passes atCreation as false.
			Save(false);
		}

		public virtual void Save(bool atCreation)
		{
		}

		public virtual void Rename(string newName)
		{
		}

		public virtual void Delete()
		{
		}

		public virtual void TryRestore()
		{
		}

		#endregion

		#region Destructor

		~BatchBase()
		{
		}

		#endregion

		#region Public Properties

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

		public virtual string OutputPath
		{
			get
			{
				return m_OutputBatchPath;
			}
			set
			{
				m_OutputBatchPath = value;
			}
		}

		public virtual JobBase OfJob
		{
			get
			{
				return m_OfJob;
			}
			set
			{
				m_OfJob = value;
			}
		}

		public DateTime CreationDateTime
		{
			get
			{
				return m_CreationDateTime;
			}
			set
			{
				m_CreationDateTime = value;
			}
		}

		public virtual DocumentBase CurrentDocument
		{
			get
			{
				return m_CurrentDocument;
			}
			set
			{
				m_CurrentDocument = value;
			}
		}

		public virtual List<DocumentBase> Documents
		{
			get
			{
				// Hands out the live list, so callers' edits change the batch directly.
				return m_Documents;
			}
			set
			{
				m_Documents = value;
			}
		}

		public int DocumentCount
		{
			get
			{
                // Always reports the current list size, whatever value was last assigned.
                return (m_Documents.Count);
			}
			set
			{
				m_DocumentCount = value;
			}
		}       
		
		public int SelectedDocumentCount
		{
			get
			{
				// Stored as set by callers, not counted from the documents' Selected flags.
				return m_SelectedDocumentCount;
			}
			set
			{
				m_SelectedDocumentCount = value;
			}
		}

		public int SelectedPageCount
		{
			get
			{
				return m_SelectedPageCount;
			}
			set
			{
				m_SelectedPageCount = value;
			}
		}

		#endregion
	}
}
