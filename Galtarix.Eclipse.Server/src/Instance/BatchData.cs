/*
 * Holds one batch header together with a lock object created for it, and decides whether a client
 * may touch the batch. CheckBatchAccess reads only the header: a locked batch admits just the user
 * and workstation that hold the lock, and an unlocked batch is refused only when the caller
 * demands a lock. A refusal is an exception from the shared exception factory that carries the
 * batch and job names as parameters.
 */
using System;
using System.Runtime.Remoting.Lifetime;
using Galtarix.Eclipse.DataContract;
using Galtarix.Eclipse.EclipseStorage.Shared;

namespace Galtarix.Eclipse.Server.Instance
{
	/// <summary>
	/// Container for server batch data. 
	/// </summary>
	internal class BatchData
	{
		#region constructor
		public BatchData()
		{
			// Header stays null here until it is assigned through the internal setter, and it must
			// be assigned before CheckBatchAccess runs, because that method reads Header on its
			// first line.
			BatchLock = new ReaderWriterLockLight();
		}

		public BatchData(BatchHeader header)
		{
			Header = header;
			BatchLock = new ReaderWriterLockLight();
		}
		#endregion
		#region public Properties
		public BatchHeader Header { get; internal set; }
		public ReaderWriterLockLight BatchLock { get; private set; }
		#endregion

		#region Methods
		/// <summary>
		/// Returns normally when access is allowed. For example, a batch locked by user A on WS1
		/// admits client A on WS1, but it rejects A on WS2 and B on WS1.
		/// </summary>
		public void CheckBatchAccess(Client client, bool bMustBeLocked)
		{
			if (Header.Locked)
			{
				// A locked batch needs both the user name and the computer name to match, so the
				// same user working from another workstation is refused.
				if (!(Header.Owner.Equals(client.UserName) && Header.Workstation.Equals(client.ComputerName)))
				{
					throw CommonException.ExceptionFactory.CreateException(
						CommonException.BatchExceptionEnum.BatchDataAccessExceptionBatchLockedByOtherUser,
						new System.Collections.Generic.Dictionary<CommonException.BatchExceptionParamEnum, object>
					    {
							{CommonException.BatchExceptionParamEnum.BatchName, Header.BatchName}, 
							{CommonException.BatchExceptionParamEnum.Job, Header.JobName}, 
							{CommonException.BatchExceptionParamEnum.BatchOwner, Header.Owner},
							{CommonException.BatchExceptionParamEnum.WorkstationName, Header.Workstation},
					    });
				}
			}
			// Access method requires the batch to be locked
			else if (bMustBeLocked)
			{
				// This is reached only when the batch is unlocked and bMustBeLocked is true.
				throw CommonException.ExceptionFactory.CreateException(
						CommonException.BatchExceptionEnum.BatchDataAccessExceptionNotLocked,
						new System.Collections.Generic.Dictionary<CommonException.BatchExceptionParamEnum, object>
					    {
							{CommonException.BatchExceptionParamEnum.BatchName, Header.BatchName},
							{CommonException.BatchExceptionParamEnum.Job, Header.JobName},});
			}
		}
		#endregion
	}
}
