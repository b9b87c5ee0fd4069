/*
 * Caches thumbnails built from image byte buffers, keyed by file name, and builds missing or
 * wrongly sized ones on the thread pool or inline. A request passes from Query to PlaceQuery,
 * which puts it at the front of m_queryList. Each placed request runs DecompressImage once. That
 * run takes the newest pending entry, marks it in m_queryingList while ImageUtility.GetThumbnail
 * decodes it, and stores the result in m_readyList. Each shared collection is guarded by locking
 * that collection itself.
 */
using System;
using System.Drawing;
using System.Collections.Generic;
using System.Threading;

namespace Galtarix.VRS.UI.Common.JobBaseManager
{
	public class ImageDecompressor
	{
		private class ThumbData
		{
			/// <summary>
			/// Pairs a bitmap with the size it was built for, which Query compares against new
			/// requests.
			/// </summary>
			private Bitmap m_thumbBitmap;
			public Bitmap ThumbBitmap { get { return m_thumbBitmap; } }

			private int m_thumbSize;
			public int ThumbSize { get { return m_thumbSize; } }

			public ThumbData(Bitmap bitmap, int size)
			{
				m_thumbBitmap = bitmap;
				m_thumbSize = size;
			}
		}

		private class QueryData
		{
			private string m_fileName;
			private int m_thumbSize;
			private byte[] m_buffer;

			public string FileName { get { return m_fileName; } }
			public int ThumbSize { get { return m_thumbSize; } }
			public byte[] Buffer { get { return m_buffer; } }

			public QueryData(string fileName, int thumbSize, byte[] buffer)
			{
				m_fileName = fileName;
				m_thumbSize = thumbSize;
				m_buffer = buffer;
			}
		}

		private class OrderedDictionary<TKey, TValue>
		{
			/// <summary>
			/// A dictionary plus a linked list of keys that keeps order at both ends. Capacity only
			/// drives IsFull: callers drop one entry after an add that fills it, so a capacity of
			/// 500 settles at 499 entries.
			/// </summary>
			private Dictionary<TKey, TValue> m_dict;
			private LinkedList<TKey> m_keys;
			private int m_capacity;

			public OrderedDictionary(int capacity)
			{
				m_dict = new Dictionary<TKey, TValue>(capacity);
				m_keys = new LinkedList<TKey>();
				m_capacity = capacity;
			}

			public void Clear()
			{
				m_dict.Clear();
				m_keys.Clear();
			}

			public void AddLast(TKey key, TValue value)
			{
				// Dictionary.Add throws ArgumentException on a duplicate key, so callers check or
				// remove first.
				m_dict.Add(key, value);
				m_keys.AddLast(key);
			}

			public void AddFirst(TKey key, TValue value)
			{
				m_dict.Add(key, value);
				m_keys.AddFirst(key);
			}

			public void Replace(TKey key, TValue newValue)
			{
				// Only the value changes; the key keeps its place in the order.
				// LinkedList.Contains scans the list.
				if (!m_keys.Contains(key)) return;
				m_dict[key] = newValue;
			}

			public TValue Remove(TKey key)
			{
				// A missing key throws KeyNotFoundException here, before anything is removed.
				TValue tVal = m_dict[key];
				m_dict.Remove(key);
				m_keys.Remove(key);
				return tVal;
			}

			public TValue RemoveFirst()
			{
				// Needs at least one entry; on an empty list First is null.
				return Remove(m_keys.First.Value);
			}

			public TValue RemoveLast()
			{
				return Remove(m_keys.Last.Value);
			}

			public TValue Get(TKey key)
			{
				return m_dict[key];
			}

			public bool ContainsKey(TKey key)
			{
				// Dictionary.ContainsKey throws for a null key, so null is answered as absent.
				if (key == null) return false;
				return m_dict.ContainsKey(key);
			}

			public int Count { get { return m_dict.Count; } }

			public bool IsFull { get { return m_dict.Count == m_capacity; } }
		}

		/// <summary>
		/// Oldest insert is evicted first. Get does not reorder entries, so reads do not keep a
		/// thumbnail alive.
		/// </summary>
		private OrderedDictionary<string, ThumbData> m_readyList;
		/// <summary>
		/// Newest request sits at the front, where DecompressImage takes it; overflow drops the
		/// oldest at the back.
		/// </summary>
		private OrderedDictionary<string, QueryData> m_queryList;
		private Dictionary<string, QueryData> m_queryingList;
		private bool m_batchProcessing;
		private Stack<QueryData> m_waitingQueries = new Stack<QueryData>();

		public ImageDecompressor(int readyListSize, int queryListSize)
		{
			m_readyList = new OrderedDictionary<string, ThumbData>(readyListSize);
			m_queryList = new OrderedDictionary<string, QueryData>(queryListSize);
			m_queryingList = new Dictionary<string, QueryData>();
		}

		public Bitmap Query(byte[] buffer, string fileName, int size, bool async)
		{
			// A null name or size 0 returns null and queues nothing.
			if (fileName == null || size == 0) return null;

			Bitmap retBitmap = null;
			bool needReQuery = true;

			lock (m_readyList)
			{
				if (m_readyList.ContainsKey(fileName))
				{
					ThumbData tData = m_readyList.Get(fileName);

					retBitmap = tData.ThumbBitmap;
					// With 100 cached, a request for 105 differs by 5 and is served as is. A
					// request for 130 differs by 30, so it returns the 100 bitmap and queues a
					// rebuild. A size of -1 accepts whatever is cached.
					if (Math.Abs(size - tData.ThumbSize) < 10 || size == -1)
						needReQuery = false;
				}
			}

			if (needReQuery)
			{
				// In batch mode the async flag is ignored, because waiting queries are later
				// placed asynchronously.
				if (!m_batchProcessing) PlaceQuery(new QueryData(fileName, size, buffer), async);
				else m_waitingQueries.Push(new QueryData(fileName, size, buffer));
			}

			// May be null or a bitmap of another size; a queued rebuild only shows up in a later
			// call.
			return retBitmap;
		}

		/// <summary>
		/// <para>Stores an already created thumbnail image inside ImageDecompressor.</para>
		/// </summary>
		public void Inject(string fileName, Bitmap bmp, int size)
		{
			lock (m_readyList)
			{
				// AddLast throws if the name is already cached, so only new names can be injected.
				m_readyList.AddLast(fileName, new ThumbData(bmp, size));

				if (m_readyList.IsFull) m_readyList.RemoveFirst();
			}
		}

		/// <summary>
		/// <para>Called by ImageUtility when a thumbnail image is deallocated.
		/// It will remove the entry of this image from ImageDecompressor.</para>
		/// </summary>
		public void Eject(string imageFile)
		{
			lock (m_readyList)
			{
				if (m_readyList.ContainsKey(imageFile))
				{
					m_readyList.Remove(imageFile);
				}
			}
		}

		public void Clear(bool clearQueries)
		{
			lock (m_readyList)
			{
				// Queued work items that later find m_queryList empty just return. A decode
				// already running still stores its result after this.
				m_readyList.Clear();
			}

			if (clearQueries)
			{
				lock (m_queryingList)
				{
					m_queryingList.Clear();
				}

				lock (m_queryList)
				{
					m_queryList.Clear();
				}
			}
		}

		public void BeginBatchProcess()
		{
			// A nested Begin is ignored and keeps the queries already waiting.
			if (m_batchProcessing) return;
			m_waitingQueries.Clear();
			m_batchProcessing = true;
		}

		public void EndBatchProcess()
		{
			if (!m_batchProcessing) return;
			// Popping the stack places the newest waiting request first.
			while (m_waitingQueries.Count > 0)
				PlaceQuery(m_waitingQueries.Pop(), true);
			m_batchProcessing = false;
		}

		private void PlaceQuery(QueryData data, bool async)
		{
			lock (m_queryingList)
			{
				// A file already being decoded is not queued again.
				if (m_queryingList.ContainsKey(data.FileName)) return;
			}

			lock (m_queryList)
			{
				// Re-requesting a pending file replaces its data and moves it to the front.
				if (m_queryList.ContainsKey(data.FileName))
				{
					m_queryList.Remove(data.FileName);
				}

				m_queryList.AddFirst(data.FileName, data);

				if (m_queryList.IsFull)
					m_queryList.RemoveLast();
			}

			// Each call schedules one DecompressImage. That run takes whatever is at the front,
			// not necessarily this request.
			if (async) ThreadPool.QueueUserWorkItem(DecompressImage, this);
			else DecompressImage(this);
		}

		/// <summary>
		/// Static with an object argument so it matches the ThreadPool WaitCallback signature.
		/// </summary>
		private static void DecompressImage(object stateInfo)
		{
			ImageDecompressor scope = stateInfo as ImageDecompressor;
			if (scope == null) return;

			ImageDecompressor.QueryData data;

			lock (scope.m_queryList)
			{
				if (scope.m_queryList.Count <= 0) return;
				data = scope.m_queryList.RemoveFirst();
			}

			lock (scope.m_queryingList)
			{
				// If the same name is already being decoded, the request just dequeued is dropped.
				if (scope.m_queryingList.ContainsKey(data.FileName)) return;
				scope.m_queryingList.Add(data.FileName, data);
			}

			// Decode the buffer into a thumbnail of the requested size
			Bitmap newBmp = ImageUtility.GetThumbnail(data.Buffer, data.ThumbSize);

			lock (scope.m_readyList)
			{
				if (scope.m_readyList.ContainsKey(data.FileName))
				{
					// Replace keeps the entry's slot, so a refreshed thumbnail keeps its eviction
					// age.
					scope.m_readyList.Replace(data.FileName, new ThumbData(newBmp, data.ThumbSize));
				}
				else scope.m_readyList.AddLast(data.FileName, new ThumbData(newBmp, data.ThumbSize));

				if (scope.m_readyList.IsFull)
					scope.m_readyList.RemoveFirst();
			}

			lock (scope.m_queryingList)
			{
				// Cleared only after the result is stored, so a PlaceQuery for this file in the
				// meantime is skipped.
				scope.m_queryingList.Remove(data.FileName);
			}
		}
	}
}
