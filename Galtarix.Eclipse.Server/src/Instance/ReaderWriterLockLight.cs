using System.Threading;

namespace Galtarix.Eclipse.Server.Instance
{
	/// <summary>
	/// A reader-writer lock with the acquire and release calls the server's data classes make.
	/// A thread may take it again while it holds it, and releasing a lock the thread does not hold
	/// does nothing, so a finally block may release what its try block never got to take.
	/// </summary>
	internal class ReaderWriterLockLight
	{
		private readonly ReaderWriterLockSlim m_lock = new ReaderWriterLockSlim(LockRecursionPolicy.SupportsRecursion);

		public void AcquireReaderLock()
		{
			m_lock.EnterReadLock();
		}

		public void ReleaseReaderLock()
		{
			if (m_lock.IsReadLockHeld)
			{
				m_lock.ExitReadLock();
			}
		}

		public void AcquireWriterLock()
		{
			m_lock.EnterWriteLock();
		}

		public void ReleaseWriterLock()
		{
			if (m_lock.IsWriteLockHeld)
			{
				m_lock.ExitWriteLock();
			}
		}
	}
}
