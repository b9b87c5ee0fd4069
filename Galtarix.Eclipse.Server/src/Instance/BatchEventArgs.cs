using System;
using Galtarix.Eclipse.DataContract;

namespace Galtarix.Eclipse.Server.Instance
{
	/// <summary>
	/// A batch of a job was added or deleted: its header and its full path.
	/// </summary>
	internal class BatchEventArgs : EventArgs
	{
		public BatchEventArgs(BatchHeader batch, string batchPath)
		{
			Batch = batch;
			BatchPath = batchPath;
		}

		public BatchHeader Batch { get; private set; }
		public string BatchPath { get; private set; }
	}

	/// <summary>
	/// A batch changed: the new header and path, and the ones before the change.
	/// </summary>
	internal class BatchUpdatedEventArgs : BatchEventArgs
	{
		public BatchUpdatedEventArgs(BatchHeader batch, string batchPath, BatchHeader oldBatch, string oldBatchPath)
			: base(batch, batchPath)
		{
			OldBatch = oldBatch;
			OldBatchPath = oldBatchPath;
		}

		public BatchHeader OldBatch { get; private set; }
		public string OldBatchPath { get; private set; }
	}

	/// <summary>
	/// A batch was locked or unlocked by the connection named.
	/// </summary>
	internal class BatchLockedChangedEventArgs : BatchEventArgs
	{
		public BatchLockedChangedEventArgs(BatchHeader batch, string batchPath, string connectionID)
			: base(batch, batchPath)
		{
			ConnectionID = connectionID;
		}

		public string ConnectionID { get; private set; }
	}
}
