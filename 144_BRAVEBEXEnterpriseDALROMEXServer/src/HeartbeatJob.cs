/*
 * Runs as a Quartz job that sends a poll to each registered panel controller, working through them
 * in parallel. The shared controller collection is copied to a list first. Controllers that are
 * null or lack a transport layer are skipped. A failure for one panel is logged and does not stop
 * the rest, and a completed task is returned after the loop ends.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Quartz;

namespace BRAVEBEX.Enterprise.DALROMEX.ServerComponent
{
    public class HeartbeatJob : IJob
    {
        Task IJob.Execute(IJobExecutionContext context)
        {
            try
            {
                ITV2ServerHelper.WriteTraceLog("Execute heartbeat job");
                // Copy the values to a list so the parallel loop indexes a fixed snapshot rather
                // than the shared collection.
                List<BRAVEBEX.Enterprise.DALROMEX.ServerComponent.Controllers.Itv2PanelController> controllers =
                    Itv2ServerComponent.PanelControllersCollection.Values.ToList();

                Parallel.For(0, controllers.Count, (index) =>
                {
                    try
                    {
                        var controller = controllers[index];
                        if (controller?.TransportLayer != null)
                        {
                            controller.PrepareAndSendPoll();
                        }
                    }
                    catch (Exception ex)
                    {
                        // Catching inside the loop body keeps one panel's exception from ending
                        // the whole Parallel.For.
                        string exAsString =
                            $"Exception: HeartbeatJob.Execute() for panel.  Exception Details: {ex.Message}";
                        ITV2ServerHelper.WriteErrorLog(exAsString);
                        ITV2ServerHelper.WriteTraceLog(exAsString);
                    }
                });
            }
            catch (Exception ex)
            {
                string exAsString = $"Exception: HeartbeatJob.Execute().  Exception Details: {ex.Message}";
                ITV2ServerHelper.WriteErrorLog(exAsString);
                ITV2ServerHelper.WriteTraceLog(exAsString);
            }

            return Task.CompletedTask;
        }
    }
}
