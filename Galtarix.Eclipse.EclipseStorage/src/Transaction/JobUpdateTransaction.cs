using System;
using System.IO;

using Galtarix.VRS.UI.Common.Tools;

using Galtarix.Eclipse.EclipseStorage.Shared;
namespace Galtarix.Eclipse.EclipseStorage.Transaction
{
	/// <summary>
	/// Backs up a job's data folder under the job's Tx\U folder before an update so the previous
	/// state can be restored; the job counterpart of BatchUpdateTransaction.
	/// </summary>
	class JobUpdateTransaction
	{
		private const string c_TrxPath = @"{0}\Tx\U";

		private string DataPath
		{
			get;
			set;
		}

		private string TransactionPath
		{
			get;
			set;
		}

		public bool CanRollback
		{
			get
			{
				return this.BackupExists && this.IsBackupValid;
			}
		}

		public bool BackupExists
		{
			get
			{
				return Directory.Exists(this.TransactionPath);
			}
		}

		/// <summary>
		/// A backup restores a job only when it holds the three files that make a job: header,
		/// profile and scan settings.
		/// </summary>
		public bool IsBackupValid
		{
			get
			{
				return Directory.Exists(this.TransactionPath) && File.Exists(Paths.JobHeaderFullName(this.TransactionPath)) && File.Exists(Paths.JobProfileFullName(this.TransactionPath)) && File.Exists(Paths.JobScanSettingsFullName(this.TransactionPath));
			}
		}

		public JobUpdateTransaction(string jobPath)
		{
			this.DataPath = Paths.JobDataPath(jobPath);
			this.TransactionPath = string.Format(c_TrxPath, jobPath);
		}

		/// <summary>
		/// Length of the longest backup path, a session file of the longest station name.
		/// </summary>
		public static int GetTransactionMaxPath(string jobPath)
		{
			return Paths.JobSessionFullName(string.Format(c_TrxPath, jobPath), new string('0', Paths.MaximumStationName)).Length;
		}

		public void Begin()
		{
			try
			{
				string parent = Directory.GetParent(this.TransactionPath).FullName;
				if (!Directory.Exists(parent))
				{
					Directory.CreateDirectory(parent);
					Utilities.UpdateSecurityFile(parent);
				}
				if (Directory.Exists(this.TransactionPath))
				{
					Directory.Delete(this.TransactionPath);
				}
				// As for batches: the original moves into the backup untouched and the update
				// works on a copy.
				Directory.Move(this.DataPath, this.TransactionPath);
				Utilities.UpdateSecurityFile(this.TransactionPath);
				Utilities.CopyDirectory(this.TransactionPath, this.DataPath);
				Utilities.UpdateSecurityFile(this.DataPath);
			}
			catch (Exception e)
			{
				if (e is UnauthorizedAccessException || e is DirectoryNotFoundException || e is IOException)
					throw new Galtarix.Eclipse.CommonException.EclipseExceptionEx(e.Message, e.InnerException);
				else
					throw;
			}
		}

		public void Commit()
		{
			this.Cleanup();
		}

		public void Rollback()
		{
			if (this.IsBackupValid)
			{
				try
				{
					Utilities.DeleteDirectory(this.DataPath);
					Directory.Move(this.TransactionPath, this.DataPath);
				}
				catch (Exception e)
				{
					if (e is UnauthorizedAccessException || e is DirectoryNotFoundException || e is IOException)
						throw new Galtarix.Eclipse.CommonException.EclipseExceptionEx(e.Message, e.InnerException);
					else
						throw;
				}
			}
			else
			{
				// An incomplete backup cannot restore the job; it is discarded and the current
				// data stays.
				this.Cleanup();
			}
		}

		public void Cleanup()
		{
			try
			{
				Utilities.DeleteDirectory(this.TransactionPath);
			}
			catch (Exception e)
			{
				if (e is UnauthorizedAccessException || e is DirectoryNotFoundException || e is IOException)
					throw new Galtarix.Eclipse.CommonException.EclipseExceptionEx(e.Message, e.InnerException);
				else
					throw;
			}
		}
	}
}
