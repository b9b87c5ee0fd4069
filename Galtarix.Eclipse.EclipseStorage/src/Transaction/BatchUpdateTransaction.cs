/*
 * Lets an update to a batch's data folder be undone. Begin moves the data folder into a Tx\U
 * folder under the batch and copies it back, so the batch keeps working on a fresh copy while the
 * moved original serves as the backup. Commit deletes the backup; Rollback puts the backup back in
 * place if it holds the batch header, batch profile and documents profile files, and otherwise
 * only deletes it. Access, not-found and IO errors are rethrown as EclipseExceptionEx with the
 * original message and the original's inner exception, while other errors propagate unchanged.
 */
using System;
using System.IO;

using Galtarix.VRS.UI.Common.Tools;

using Galtarix.Eclipse.EclipseStorage;
using Galtarix.Eclipse.EclipseStorage.Shared;
namespace Galtarix.Eclipse.EclipseStorage.Transaction
{
	class BatchUpdateTransaction
	{
		/// <summary>
		/// For example, a batchPath of C:\B\b1 gives a transaction folder of C:\B\b1\Tx\U.
		/// </summary>
		private const string c_TrxPath = @"{0}\Tx\U";

		private string BatchPath
		{
			get;
			set;
		}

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
				// Rollback can restore data only when the backup folder exists and holds all three
				// metadata files.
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

		public bool IsBackupValid
		{
			get
			{
				return Directory.Exists(this.TransactionPath) && File.Exists(this.BatchBackupMetaDataFile(BatchMetaData.BatchHeader)) && File.Exists(this.BatchBackupMetaDataFile(BatchMetaData.BatchProfile)) && File.Exists(this.BatchBackupMetaDataFile(BatchMetaData.DocumentsProfile));
			}
		}

		public DateTime BackupDateTime
		{
			get
			{
				DirectoryInfo directoryInfo = new DirectoryInfo(this.TransactionPath);
				// Reports the backup folder's last-write time.
				return directoryInfo.LastWriteTime;
			}
		}

		public BatchUpdateTransaction(string batchPath)
		{
			this.BatchPath = batchPath;
			this.DataPath = Paths.BatchDataPath(batchPath);
			this.TransactionPath = string.Format(c_TrxPath, batchPath);
		}

		public static int GetTransactionMaxPath(string batchPath)
		{
			string batchPath2 = string.Format(c_TrxPath, batchPath);
			// Returns the character length of the documents-profile path as it would sit under
			// batchPath's transaction folder.
			return Paths.BatchDocumentsProfileFullName(batchPath2).Length;
		}

		public void Begin()
		{
            try
            {
                // The parent is the batch's Tx folder, which is created, with its security
                // updated, only if missing.
                string parent = Directory.GetParent(this.TransactionPath).FullName;
                if (!Directory.Exists(parent))
                {
                    Directory.CreateDirectory(parent);
                    Utilities.UpdateSecurityFile(parent);
                }
                if (Directory.Exists(this.TransactionPath))
                {
                    // Directory.Delete without the recursive flag removes only an empty leftover;
                    // a non-empty one throws an IOException, which is rewrapped below.
                    Directory.Delete(this.TransactionPath);
                }
                // Moving rather than copying keeps the original files untouched as the backup, and
                // the copy back gives the batch a working data folder again.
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
			try
			{
				// Deleting the backup makes the update final.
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

		public void Rollback()
		{
			if (this.IsBackupValid)
			{
				try
				{
					// The current data folder is deleted before the backup is moved into its
					// place.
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
				// An incomplete backup is never restored; it is only removed.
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

		/// <summary>
		/// Maps a metadata kind to its file inside the transaction folder; any other kind gives an
		/// empty string.
		/// </summary>
		public string BatchBackupMetaDataFile(BatchMetaData type)
		{
			string result;
            if (type == BatchMetaData.BatchHeader)
			{
				result = Paths.BatchHeaderFullName(this.TransactionPath);
			}
			else
				if (type == BatchMetaData.BatchProfile)
			{
				result = Paths.BatchProfileFullName(this.TransactionPath);
			}
			else
				if (type == BatchMetaData.DocumentsProfile)
			{
				result = Paths.BatchDocumentsProfileFullName(this.TransactionPath);
			}
			else
			{
				result = string.Empty;
			}
			return result;
		}
	}
}
