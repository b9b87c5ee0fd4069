/*
 * Keeps an in-memory, optionally sorted list of the image files in one folder, plus a dictionary
 * from file name to list position so lookups by name are fast. Setting Pathname drops the cached
 * state, and Refresh then rebuilds it from disk, rescanning only when the folder's write time or
 * the filter changed and otherwise just re-reading file times. Add, Remove and RemoveAt keep the
 * list and dictionary aligned between refreshes. A static lock shared by every instance guards the
 * list during copying, removal and refresh.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Text.RegularExpressions;
using System.Threading;

namespace Galtarix.Eclipse.Toolkit
{
	public class FolderContents
	{
		private static object sm_oLock = new object();
		private string m_Pathname = "";
		private DirectoryInfo m_DirectoryInfo;
		private List<FileInfo> m_FileInfoList = new List<FileInfo>();
		/// <summary>
		/// Names are compared case-insensitively under the current culture, so "A.TIF" and "a.tif"
		/// share one entry; each value is that file's position in m_FileInfoList.
		/// </summary>
		private Dictionary<string, int> m_FileIndexDictionary = new Dictionary<string, int>(StringComparer.CurrentCultureIgnoreCase);
		private Pages.ImageFileTypes m_ImageFileTypes = Pages.ImageFileTypes.TIF | Pages.ImageFileTypes.PDF | Pages.ImageFileTypes.JPG | Pages.ImageFileTypes.BMP;
		private Regex m_FilePassThroughRegex = new Regex("^$");

		private bool m_FilterChanged;
		private bool m_FileComparisonChanged;

		private FilterPredicate m_Filter;
		private Comparison<FileInfo> m_FileComparison;

		public delegate bool FilterPredicate(string fileName);

		/// <summary>
		/// Adapts a Comparison delegate to IComparer so List.BinarySearch in Add can order by
		/// FileComparison.
		/// </summary>
		class Comparer<T> : IComparer<T>
		{
			private Comparison<T> m_Comparison;
			public Comparer(Comparison<T> comparison)
			{
				m_Comparison = comparison;
			}
			public int Compare(T x, T y)
			{
				return m_Comparison(x, y);
			}
		}

		public Pages.ImageFileTypes ImageFileTypes
		{
			get { return m_ImageFileTypes; }
			set { m_ImageFileTypes = value; }
		}

		public Regex FilePassThroughRegex
		{
			get { return m_FilePassThroughRegex; }
			set { m_FilePassThroughRegex = value; }
		}

		public string Pathname
		{
			get { return m_Pathname; }
			set
			{
				// The new folder may be replaced by Utils.RedirectFolderImport, and null becomes
				// an empty string so Refresh returns false. Clearing DirectoryInfo forces the next
				// Refresh into a full rescan.
				if (m_Pathname != value)
				{
					var folder = value;
					var actfolder = string.Empty;
					if (Utils.RedirectFolderImport(folder, ref actfolder))
					{
						m_Pathname = actfolder;
					}
					else
					{
						m_Pathname = folder;
					}
					if (m_Pathname == null)
					{
						m_Pathname = string.Empty;
					}
					m_DirectoryInfo = null;
					m_FileInfoList.Clear();
					m_FileIndexDictionary.Clear();
				}
			}
		}
		public DirectoryInfo DirectoryInfo
		{
			get
			{
				return m_DirectoryInfo;
			}
			private set
			{
				m_DirectoryInfo = value;
			}
		}

		public List<FileInfo> FileInfoList
		{
			get
			{
				// Returns a copy taken under the lock, so callers can enumerate it while Refresh
				// replaces the contents.
				lock (sm_oLock)
				{
					List<FileInfo> fileInfoList = new List<FileInfo>();
					fileInfoList.AddRange(m_FileInfoList);
					return fileInfoList;
				}
			}
		}

		public Dictionary<string, int> FileIndexDictionary
		{
			get
			{
				return m_FileIndexDictionary;
			}
		}

		public FilterPredicate Filter
		{
			get
			{
				return m_Filter;
			}
			set
			{
				if (m_Filter != value)
				{
					m_Filter = value;
					FilterChanged = true;
				}
			}
		}

		public Comparison<FileInfo> FileComparison
		{
			get
			{
				return m_FileComparison;
			}
			set
			{
				if (m_FileComparison != value)
				{
					m_FileComparison = value;
					FileComparisonChanged = true;
				}
			}
		}

		public bool FilterChanged
		{
			get { return m_FilterChanged; }
			set { m_FilterChanged = value; }
		}

		public bool FileComparisonChanged
		{
			get { return m_FileComparisonChanged; }
			set { m_FileComparisonChanged = value; }
		}

		public FolderContents Clone()
		{
			// MemberwiseClone is shallow, so the clone shares this instance's list and dictionary.
			return (FolderContents)MemberwiseClone();
		}

		public int IndexOf(string fileName)
		{
			int index;
			if (!m_FileIndexDictionary.TryGetValue(fileName, out index))
			{
				return -1;
			}
			return index;
		}

		public FileInfo GetFileInfo(string fileName)
		{
			var index = IndexOf(fileName);
			if (index >= 0)
			{
				return FileInfoList[index];
			}
			return null;
		}

		public int Remove(string fileName)
		{
			var index = IndexOf(fileName);
			if (index >= 0)
			{
				RemoveAt(index);
			}
			return index;
		}

		public void RemoveAt(int index)
		{
			var fileInfo = m_FileInfoList[index];
			lock (sm_oLock)
			{
				m_FileInfoList.RemoveAt(index);
				m_FileIndexDictionary.Remove(fileInfo.Name);
				// Every entry after the removed one has moved down one place, so its stored
				// position is rewritten; removing position 2 of 5 makes the old positions 3 and 4
				// become 2 and 3.
				for (var i = index; i < this.FileInfoList.Count; i++)
				{
					m_FileIndexDictionary[this.FileInfoList[i].Name] = i;
				}
			}
		}

		public int Add(string fileName)
		{
			return this.Add(new FileInfo(fileName));
		}

		public int Add(FileInfo fileInfo)
		{
			var index = IndexOf(fileInfo.Name);
			if (index >= 0)
			{
				// An existing entry with the same name is kept unless the new one has a later
				// access time, in which case it is removed and placed again.
				if (fileInfo.LastAccessTime <= this.FileInfoList[index].LastAccessTime)
				{
					return index;
				}
				this.RemoveAt(index);
			}
			// BinarySearch returns the complement of the insertion point when no equal item
			// exists, so -3 becomes position 2. This assumes the list is already sorted by
			// m_FileComparison.
			index = m_FileInfoList.BinarySearch(fileInfo, new Comparer<FileInfo>(m_FileComparison));
			if (index < 0)
			{
				index = ~index;
			}
			Insert(index, fileInfo);
			return index;
		}

		private void Insert(int index, FileInfo fileInfo)
		{
			// Entries from the insertion point onward will shift up one place, so their stored
			// positions are raised first.
			for (var i = index; i < this.FileInfoList.Count; i++)
			{
				this.FileIndexDictionary[this.FileInfoList[i].Name] = i + 1;
			}
			m_FileInfoList.Insert(index, fileInfo);
			m_FileIndexDictionary[fileInfo.Name] = index;
		}

		/// <summary>
		/// Returns true when the list's contents or order changed. A missing folder clears all
		/// cached state and then throws DirectoryNotFoundException.
		/// </summary>
		public bool Refresh()
		{
			bool bChange = false;
			if (string.IsNullOrEmpty(Pathname))
			{
				return false;
			}
			var newDirectoryInfo = new DirectoryInfo(Pathname);

			if (!newDirectoryInfo.Exists)
			{
				lock (sm_oLock)
				{
					DirectoryInfo = null;
					m_FileInfoList.Clear();
					m_FileIndexDictionary.Clear();
				}
				throw new DirectoryNotFoundException();
			}

			Monitor.Enter(sm_oLock);
			try
			{
				// A full directory listing happens only with no previous snapshot, a changed
				// folder write time, or a changed filter.
				if (DirectoryInfo == null || newDirectoryInfo.LastWriteTime != DirectoryInfo.LastWriteTime || FilterChanged)
				{
					var files = Directory.GetFiles(Pathname);
					var newFileInfoList = new List<FileInfo>(files.Length + 50);
					// Starts at the number of known files and drops by one for each known file
					// found again. If 5 were known and 4 are found, 1 remains, so some file
					// vanished and a change is reported.
					var count = FileInfoList.Count;
					foreach (var file in files)
					{
						var fileName = Path.GetFileName(file);
						if (FolderScan.Filter(fileName, FolderScan.GetFileTypesRegex(m_ImageFileTypes), m_FilePassThroughRegex))
						{
							FileInfo fileInfo;
							if (m_FileIndexDictionary.TryGetValue(fileName, out var index))
							{
								--count;
								fileInfo = m_FileInfoList[index];
								var prevWriteTime = fileInfo.LastWriteTime;
								fileInfo.Refresh();
								// deals with the fact that if the previous file was being written to as it takes time the
								// fileinfo.lastwritetime wont be updated.
								if (prevWriteTime != fileInfo.LastWriteTime)
								{
									bChange = true;
								}
							}
							else
							{
								fileInfo = new FileInfo(file);
								// Newly seen files carrying the System attribute are skipped.
								if ((fileInfo.Attributes & FileAttributes.System) != 0)
								{
									continue;
								}
								bChange = true;
							}
							newFileInfoList.Add(fileInfo);
						}
					}
					if (count > 0)
					{
						bChange = true;
					}
					if (bChange)
					{
						m_FileInfoList.Clear();
						m_FileInfoList.AddRange(newFileInfoList);
					}
				}
				else if (newDirectoryInfo.LastAccessTime != DirectoryInfo.LastAccessTime)
				{
					// With only the folder's access time changed, each known file is re-read so a
					// file still being written is noticed.
					foreach (var fileInfo in m_FileInfoList)
					{
						var prevWriteTime = fileInfo.LastWriteTime;
						fileInfo.Refresh();
						if (prevWriteTime != fileInfo.LastWriteTime)
						{
							bChange = true;
						}
					}
				}
				this.DirectoryInfo = newDirectoryInfo;

				// The list is sorted only when a comparison is set, but the name index is always
				// rebuilt so positions match the final order.
				if (bChange || FilterChanged || (FileComparisonChanged && this.FileComparison != null))
				{
					if (FileComparison != null)
					{
						m_FileInfoList.Sort(FileComparison);
					}
					bChange = true;
					var newFileInfoListCount = m_FileInfoList.Count;
					m_FileIndexDictionary.Clear();
					for (var i = 0; i < newFileInfoListCount; i++)
					{
						m_FileIndexDictionary.Add(m_FileInfoList[i].Name, i);
					}
				}
				this.DirectoryInfo.Refresh();
				// Both change flags are cleared so the next call only reacts to new changes.
				FilterChanged = false;
				FileComparisonChanged = false;
			}
			finally
			{
				Monitor.Exit(sm_oLock);
			}

			return bChange;
		}
	}
}
