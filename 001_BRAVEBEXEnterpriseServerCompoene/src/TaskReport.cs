/*
 * Collects per-panel import results and turns them into the summary text shown after an import.
 * GenerateImportResults sorts TaskResults into succeeded, validation-error, server-error and
 * exception groups. It writes each non-empty group under its own heading, in that fixed order.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Threading.Tasks;

namespace BRAVEBEX.Enterprise.ServerCompoenent.ITV2ImportExport
{
    public class TaskReport
    {
        /// <summary>
        /// Starts with an empty list so results can be added straight away; the setter can still
        /// replace it with null, which GenerateImportResults handles.
        /// </summary>
        public TaskReport()
        {
            TaskResults = new List<TaskResult>();
        }

        /// <summary>
        /// Generate Import Summary infomartion.
        /// </summary>
        /// <returns>Return a string of the summary report to show on UI.</returns>
        public string GenerateImportResults()
        {
            StringBuilder sb = new StringBuilder();

            // A null list yields an empty string rather than an exception.
            if(this.TaskResults != null)
            {
                // FindAll keeps the list order within each group. A result that is neither
                // succeeded nor errored appears in no group and is left out of the text. A result
                // flagged both succeeded and errored appears twice.
                List<TaskResult> successList = TaskResults.FindAll(delegate (TaskResult item) { return item.IsSucceeded == true; });
                List<TaskResult> validationErrorList = TaskResults.FindAll(delegate (TaskResult item) { return item.IsErrored == true && item.ErrorType == ErorrType.Validation; });
                List<TaskResult> serverErrorList = TaskResults.FindAll(delegate (TaskResult item) { return item.IsErrored == true && item.ErrorType == ErorrType.Server; });
                List<TaskResult> exceptionList = TaskResults.FindAll(delegate (TaskResult item) { return item.IsErrored == true && item.ErrorType == ErorrType.Exception; });

                if (successList.Count > 0)
                {
                    sb.AppendLine("The configuration import succeeded for the following panels.");
                }
                foreach (TaskResult success in successList)
                {
                    sb.AppendLine(success.PanelName);
                }

                if (validationErrorList.Count > 0)
                {
                    sb.AppendLine("Validation Failure Information:");
                }
                // Each failed entry prints the panel name, then ErrorInfo on its own line. For
                // results [A succeeded, B validation error "bad zone"], the text is the success
                // heading, A, "Validation Failure Information:", B and bad zone, one per line.
                foreach (TaskResult failed in validationErrorList)
                {
                    sb.AppendLine(failed.PanelName);
                    sb.AppendLine(failed.ErrorInfo);
                }

                if (serverErrorList.Count > 0)
                {
                    sb.AppendLine("Server Error Information:");
                }
                foreach (TaskResult failed in serverErrorList)
                {
                    sb.AppendLine(failed.PanelName);
                    sb.AppendLine(failed.ErrorInfo);
                }

                if (exceptionList.Count > 0)
                {
                    sb.AppendLine("Exception Information:");
                }
                foreach (TaskResult failed in exceptionList)
                {
                    sb.AppendLine(failed.PanelName);
                    sb.AppendLine(failed.ErrorInfo);
                }
            }
            return sb.ToString();
        }

        /// <summary>
        /// Task results in each task thread.
        /// </summary>
        public List<TaskResult> TaskResults
        { get; set; }
    }
}
