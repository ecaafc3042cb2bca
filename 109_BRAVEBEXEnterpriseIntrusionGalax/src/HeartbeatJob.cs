/*
 * Asks every non-null panel controller in the shared
 * GalaxyServerComponent.PanelControllersCollection to check its heartbeat, in parallel, each time
 * Quartz fires this job; errors are logged and not thrown to the scheduler.
 */
namespace BRAVEBEX.Enterprise.Intrusion.Galaxy.Server.ServerComponent
{
    using Quartz;
    using LanneDex.CrossFire.Common.Core;
    using System;
    using System.Globalization;
    using System.Threading.Tasks;
    using BRAVEBEX.Enterprise.Intrusion.Galaxy.Common.Objects;

    public class HeartbeatJob : IJob
    {
        Task IJob.Execute(IJobExecutionContext context)
        {
            try
            {
                var dataMap = context.JobDetail.JobDataMap;

                // Parallel.ForEach blocks until all iterations end, and an exception thrown in a
                // body reaches the catch wrapped in an AggregateException.
                Parallel.ForEach(GalaxyServerComponent.PanelControllersCollection, panelObject =>
                {
                    var panelController = panelObject.Value;

                    if (panelController != null)
                    {
                        panelController.CheckHeartBeat();
                    }
                });
            }
            catch (Exception ex)
            {
                // We dont throw new exception because -->  we should continue with the remaining items...
                GalaxyServerHelper.WriteErrorLog(string.Format(CultureInfo.InvariantCulture, "Exception: HeartbeatJob.  Exception Details: {0}", ex.Message));
            }

            return Task.CompletedTask;
        }
    }
}
