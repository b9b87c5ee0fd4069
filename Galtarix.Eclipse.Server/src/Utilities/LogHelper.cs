/*
 * Gives server code one log manager plus ready-made messages for client actions on jobs and
 * batches. Initialize must run first: it fetches the log manager and sets the current and previous
 * log file names, the app-data folder and the configured level; until then Logger is null. Each
 * helper builds one sentence naming the client and the object and writes it at information level
 * with no source.
 */
using System;
using System.Linq;
using EclipseTools = Galtarix.Eclipse.EclipseTools;
using EclipseStorage = Galtarix.Eclipse.EclipseStorage;
using Galtarix.VRS.UI.Common.Tools;

namespace Galtarix.Eclipse.Server.Utilities {
    public static class LogHelper {
        /// <summary>
        /// Names of the current and previous log files, passed to the log manager in Initialize.
        /// </summary>
        private const string SERVER_LOG_FILE = "logServer.txt";
        private const string SERVER_LOG_PREV_FILE = "logServerPrev.txt";

        public static void Initialize(EclipseTools.AppSettingsManager settings) {
                    
            Logger   = LogManager.GetInstance();
            Logger.Initialize(LogHelper.SERVER_LOG_FILE, LogHelper.SERVER_LOG_PREV_FILE, "Galtarix Express", settings.AppDataPath, settings.LogLevel);
        }

        /// <summary>
        /// Set only by Initialize.
        /// </summary>
        public static LogManager Logger {
            get;
            private set;
        }

        /// <summary>
        /// Logs a message at the information level.
        /// </summary>
        public static void Log(this LogManager logger, object source, string message) {
            logger.Log(source, message, LogLevel2.Info);
        }

        public static void LogServerDBInfo(EclipseStorage.Shared.StorageInfo info) {
            string msgFormat = "Server Storage Paths:" + Environment.NewLine + "   Database Root Path: {0}" + Environment.NewLine +
                "   Jobs Path         : {1}" + Environment.NewLine +
                "   Job Templates Path: {2}" + Environment.NewLine +
                "   Scan Profiles Path: {3}";

            // The Database Root Path slot takes JobsBatchesRootPath.
            string msg = string.Format(msgFormat, info.JobsBatchesRootPath, info.JobsPath, info.JobTemplatesPath, info.ProfilesPath);
            // The cast to object picks the overload that takes a source object, passed here as
            // null.
            Logger.Log((object)null, msg, LogLevel2.Info);
        }

        /// <summary>
        /// Used when a job is created from a template; the overload below covers publishing a job
        /// or a template.
        /// </summary>
        public static void LogPublishJob(string client, string jobName, string templateName) {
            string msg = string.Format("{0} Created new Job \"{1}\" from Job Template  \"{2}\".", client, jobName, templateName);
            Logger.Log((object)null, msg, LogLevel2.Info);
        }

        public static void LogPublishJob(string client, string jobName, bool isTemplate) {
            string msg = string.Empty;
            if (isTemplate) {
                msg = string.Format("{0} Published Job Template\"{1}\"", client, jobName);
            } else {
                msg = string.Format("{0} Published Job \"{1}\"", client, jobName);
            }

            Logger.Log((object)null, msg, LogLevel2.Info);
        }

        public static void LogRenameJob(string client, string jobName, string newJobName) {
            string msg = string.Format("{0} Renamed Job \"{1}\" to \"{2}\"", client, jobName, newJobName);
            Logger.Log((object)null, msg, LogLevel2.Info);
        }

        public static void LogDeleteJob(string client, string jobName, bool isTemplate) {
            string msg = string.Empty;
            if (isTemplate) {
                msg = string.Format("{0} Deleted Job Template\"{1}\".", client, jobName);
            } else {
                msg = string.Format("{0} Deleted Job \"{1}\".", client, jobName);
            }

            Logger.Log((object)null, msg, LogLevel2.Info);
        }

        public static void LogOpenJob(string client, string jobName) {
            string msg = string.Format("{0} Opened Job \"{1}\".", client, jobName);
            Logger.Log((object)null, msg, LogLevel2.Info);
        }

        public static void LogCloseJob(string client, string jobName) {
            string msg = string.Format("{0} Closed Job \"{1}\".", client, jobName);
            Logger.Log((object)null, msg, LogLevel2.Info);
        }

        /// <summary>
        /// Written once for each batch that ClientService unlocks when its connection closes.
        /// </summary>
        public static void LogAutoUnlockBatch(string connectionID, string batchPath) {
            string msg = string.Format("Batch \"{0}\" Un-Locked for the closed connection \"{1}\".", batchPath, connectionID);
            Logger.Log((object)null, msg,LogLevel2.Info);
        }

        /// <summary>
        /// The state arrives as text, so the caller decides how each state is named in the log.
        /// </summary>
        public static void LogBatchTransition(string client, string jobName, string batchName, string state) {
            string msg = string.Format("{0} Job \"{1}\", Batch \"{2}\", changed state to \"{3}\".", client, jobName, batchName, state);
            Logger.Log((object)null, msg, LogLevel2.Info);

        }

    }
}
