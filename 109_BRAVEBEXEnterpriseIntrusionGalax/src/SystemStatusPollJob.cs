/*
 * Sends the system status command through every non-null panel controller in the shared
 * GalaxyServerComponent.PanelControllersCollection, in parallel, each time Quartz fires this job,
 * after writing a trace line; errors go to the error log.
 */
namespace BRAVEBEX.Enterprise.Intrusion.Galaxy.Server.ServerComponent
{
    using Quartz;
    using LanneDex.CrossFire.Common.Core;
    using System;
    using System.Globalization;
    using System.Threading.Tasks;
    using BRAVEBEX.Enterprise.Intrusion.Galaxy.Common.Objects;

    public class SystemStatusPollJob : IJob
    {
        Task IJob.Execute(IJobExecutionContext context)
        {
            try
            {
                GalaxyServerHelper.WriteTraceLog("System Status Poll Job on all online Panels");

                var dataMap = context.JobDetail.JobDataMap;

                // Each entry's Value is the controller, and null entries are skipped. An exception
                // from a body surfaces after the loop as an AggregateException, so only that
                // wrapper's Message is logged below.
                Parallel.ForEach(GalaxyServerComponent.PanelControllersCollection, panelObject =>
                {
                    var panelController = panelObject.Value;

                    if (panelController != null)
                    {
                        // Send the System Status command - regardless of panel status
                        panelController.SendSystemStatusCommand();
                    }
                });
            }
            catch (Exception ex)
            {
                // We dont throw new exception because -->  we should continue with the remaining items...
                GalaxyServerHelper.WriteErrorLog(string.Format(CultureInfo.InvariantCulture, "Exception: SystemStatusPollJob.  Exception Details: {0}", ex.Message));
            }

            // The loop has already finished synchronously, so a completed task is handed back to
            // Quartz.
            return Task.CompletedTask;
        }
    }
}
