using System;
using System.IO;

using Galtarix.VRS.UI.Common.Tools;

using Galtarix.Eclipse.EclipseStorage.Shared;
namespace Galtarix.Eclipse.EclipseStorage.Transaction
{
	/// <summary>
	/// Deletes a job or template with its batches folder. Begin writes a journal in the job's
	/// Tx\X folder and moves the batches folder into the job's Tx\B folder; Commit deletes the job
	/// folder with all of it; Rollback moves the batches back. A delete that a stopped program
	/// left half done is found by the journal and rolled back.
	/// </summary>
	class JobDeleteTransaction
	{
		private const string c_TrxPath = @"{0}\Tx\X";
		private const string c_BatchesBackupPath = @"{0}\Tx\B";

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

		private bool IsTemplate
		{
			get;
			set;
		}

		public JobDeleteTransaction(string jobName, string jobsBatchesPath, bool template)
		{
			this.JobName = jobName;
			this.JobsBatchesPath = jobsBatchesPath;
			this.IsTemplate = template;
		}

		/// <summary>
		/// The unfinished delete of the job or template folder of this name, or null when there
		/// is none.
		/// </summary>
		public static JobDeleteTransaction Load(string jobFolderName)
		{
			foreach (bool template in new bool[] { false, true })
			{
				string journal = string.Format(c_TrxPath, Paths.JobPath(JobsPath(template), jobFolderName));
				if (File.Exists(journal))
				{
					return new JobDeleteTransaction(jobFolderName, File.ReadAllText(journal), template);
				}
			}
			return null;
		}

		public static int GetTransactionMaxPath(string jobPath)
		{
			return string.Format(c_BatchesBackupPath, jobPath).Length;
		}

		private static string JobsPath(bool template)
		{
			return template ? Storage.StorageInfo.JobTemplatesPath : Storage.StorageInfo.JobsPath;
		}

		private string JobPath
		{
			get { return Paths.JobPath(JobsPath(this.IsTemplate), this.JobName); }
		}

		private string BatchesPath
		{
			get { return Paths.JobBatchesPath(this.JobsBatchesPath, this.JobName); }
		}

		public void Begin()
		{
			try
			{
				string journal = string.Format(c_TrxPath, this.JobPath);
				Directory.CreateDirectory(Directory.GetParent(journal).FullName);
				File.WriteAllText(journal, this.JobsBatchesPath ?? string.Empty);
				if (!string.IsNullOrEmpty(this.BatchesPath) && Directory.Exists(this.BatchesPath))
				{
					// The batches may lie on another drive than the job.
					DirectoryHelper.Move(this.BatchesPath, string.Format(c_BatchesBackupPath, this.JobPath), false);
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
			Utilities.DeleteDirectory(this.JobPath);
		}

		public void Rollback()
		{
			try
			{
				string backup = string.Format(c_BatchesBackupPath, this.JobPath);
				if (Directory.Exists(backup))
				{
					DirectoryHelper.Move(backup, this.BatchesPath, false);
				}
				Utilities.DeleteFile(string.Format(c_TrxPath, this.JobPath));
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
