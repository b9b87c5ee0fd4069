/*
 * Carries one progress report for the waiting dialog: a caption, the names of the current task and
 * item, and task and item counts. The counts are nullable because WaitingDialogManager reads a
 * null as keeping the value already shown. A new report defaults to none processed out of one.
 */
namespace Galtarix.VRS.UI.Common.Tools
{
    public class WaitingDialogInfo : ICallbackResult
    {
        //Public Variables

        public string ActionDialogName = string.Empty;

        public string CurrentTaskName = string.Empty;
        public int? TotalTasksProcessed = 0;
        public int? TotalTasks = 1;

        public string CurrentItemName = string.Empty;
        public int? TotalItemsOfCurrentTask = 1;
        public int? TotalItemsProcessedOfCurrentTask = 0;
        public int? TotalItems = 1;

        public WaitingDialogInfo()
        {
        }

        /// <summary>
        /// The parameters are ordered differently from the fields: the item name comes second and
        /// the task name fifth.
        /// </summary>
        public WaitingDialogInfo(string actionDialogName, string currentItemName, int? totalItemsProcessedOfCurrentTask,
                                 int? totalItems, string currentTaskName, int? totalItemsOfCurrentTask,
                                 int? totalTasksProcessed, int? totalTasks)
        {
            ActionDialogName = actionDialogName;

            CurrentTaskName = currentTaskName;
            TotalItemsOfCurrentTask = totalItemsOfCurrentTask;
            TotalTasksProcessed = totalTasksProcessed;
            TotalTasks = totalTasks;

            CurrentItemName = currentItemName;
            TotalItemsProcessedOfCurrentTask = totalItemsProcessedOfCurrentTask;
            TotalItems = totalItems;
        }
    }
}
