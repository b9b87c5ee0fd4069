using System;
using System.IO;

using Galtarix.VRS.UI.Common.Tools;

using Galtarix.Eclipse.EclipseStorage.Shared;
namespace Galtarix.Eclipse.EclipseStorage.Transaction
{
	/// <summary>
	/// Renames a job: its folder under the jobs path and its batches folder under the jobs
	/// batches path. A journal in the job's Tx\R folder names both sides; it moves with the job
	/// folder, so a rename that a stopped program left half done is found under either name and
	/// rolled back.
	/// </summary>
	class JobRenameTransaction
	{
		private const string c_TrxPath = @"{0}\Tx\R";

		private string JobName
		{
			get;
			set;
		}

		private string JobsBatchesPath
		{
			get;
			set;
		}

		private string NewJobName
		{
			get;
			set;
		}

		public JobRenameTransaction(string jobName, string jobsBatchesPath, string newJobName)
		{
			this.JobName = jobName;
			this.JobsBatchesPath = jobsBatchesPath;
			this.NewJobName = newJobName;
		}

		/// <summary>
		/// The unfinished rename of the job folder of this name, or null when there is none.
		/// </summary>
		public static JobRenameTransaction Load(string jobFolderName)
		{
			string journal = string.Format(c_TrxPath, Paths.JobPath(Storage.StorageInfo.JobsPath, jobFolderName));
			if (!File.Exists(journal))
			{
				return null;
			}
			string[] lines = File.ReadAllLines(journal);
			return new JobRenameTransaction(lines[0], lines[1], lines[2]);
		}

		public static int GetTransactionMaxPath(string jobPath)
		{
			return string.Format(c_TrxPath, jobPath).Length;
		}

		private string OldJobPath
		{
			get { return Paths.JobPath(Storage.StorageInfo.JobsPath, this.JobName); }
		}

		private string NewJobPath
		{
			get { return Paths.JobPath(Storage.StorageInfo.JobsPath, this.NewJobName); }
		}

		public void Begin()
		{
			try
			{
				string journal = string.Format(c_TrxPath, this.OldJobPath);
				Directory.CreateDirectory(Directory.GetParent(journal).FullName);
				File.WriteAllLines(journal, new string[] { this.JobName, this.JobsBatchesPath ?? string.Empty, this.NewJobName });

				Directory.Move(this.OldJobPath, this.NewJobPath);
				string oldBatchesPath = Paths.JobBatchesPath(this.JobsBatchesPath, this.JobName);
				if (Directory.Exists(oldBatchesPath))
				{
					Directory.Move(oldBatchesPath, Paths.JobBatchesPath(this.JobsBatchesPath, this.NewJobName));
				}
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
			Utilities.DeleteFile(string.Format(c_TrxPath, this.NewJobPath));
		}

		/// <summary>
		/// Moves back whatever was moved, then drops the journal.
		/// </summary>
		public void Rollback()
		{
			try
			{
				if (Directory.Exists(this.NewJobPath) && !Directory.Exists(this.OldJobPath))
				{
					Directory.Move(this.NewJobPath, this.OldJobPath);
				}
				string oldBatchesPath = Paths.JobBatchesPath(this.JobsBatchesPath, this.JobName);
				string newBatchesPath = Paths.JobBatchesPath(this.JobsBatchesPath, this.NewJobName);
				if (Directory.Exists(newBatchesPath) && !Directory.Exists(oldBatchesPath))
				{
					Directory.Move(newBatchesPath, oldBatchesPath);
				}
				Utilities.DeleteFile(string.Format(c_TrxPath, this.OldJobPath));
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
