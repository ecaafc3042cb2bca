/*
 * Quartz job that, on each run, sweeps every elevator system's collection of sent commands, keyed
 * by sender message id. Entries retried more than AppConfigReader.NumberOfRetries times are
 * removed; any of the rest sent longer ago than SendRetriesInterval milliseconds get their
 * TimeoutCallback run in parallel. An exception anywhere ends the sweep for this run and is
 * logged.
 */
using System;
using System.Collections.Concurrent;
using System.Diagnostics;
using System.Linq;
using System.Threading.Tasks;
using BRAVEBEX.Elevator.ServerComponent.Veldadex.ServerObjects;
using Quartz;
using System.Globalization;

namespace BRAVEBEX.Elevator.ServerComponent.Veldadex.Utilities
{
    /// <summary>
    /// Job called by quatrz for retries 
    /// </summary>
    public class RetryJob : IJob
    {
        /// <summary>
        /// Execute method of quartz
        /// called for Queued and retry requirements.
        /// </summary>
        /// <param name="context">context</param>
        /// <returns> task</returns>
        public Task Execute(IJobExecutionContext context)
        {
            try
            {
                Trace.WriteLineIf(VeldadexServerComponent.Traceverbose, string.Format(CultureInfo.InvariantCulture, "Retry Job Call at = " + DateTime.Now.ToString()));
                // A null list means there are no systems to sweep, so the job ends at once.
                var allElevters = ElevatorSystem.FindAllObjectsES();

                if (allElevters == null)
                {
                    return Task.CompletedTask;
                }

                foreach (var elevatorSystem in allElevters)
                {
                    // This is the system's own live dictionary, so removals below affect that
                    // system directly.
                    ConcurrentDictionary<uint, CommandStructure> retryDictionary = elevatorSystem._senderMsgIdCollection;

                    // The query is deferred and runs again on every enumeration, so Any and the
                    // foreach each read the dictionary as it stands at that moment.
                    var removeFaultyEntries = from c in retryDictionary.Values.AsParallel()
                                                    where c.NoOfSendReTry > AppConfigReader.NumberOfRetries
                                                    select c;

                    if (removeFaultyEntries.Any())
                    {
                        foreach (CommandStructure faultyEntry in removeFaultyEntries)
                        {
                            CommandStructure cmd;
                            // TryRemove is used so an entry that is already gone is skipped
                            // without error.
                            retryDictionary.TryRemove(faultyEntry.SenderMsgID, out cmd);
                            Trace.WriteLineIf(VeldadexServerComponent.VeldadexDataSwitch, string.Format(CultureInfo.InvariantCulture, "Retry entry removed for packet id = " + faultyEntry.SenderMsgID.ToString() + " at Date time = " + DateTime.Now.ToString()));
                        }
                    }

                    // Runs after the removals, so dropped entries get no callback. Sendtime is
                    // compared with UtcNow and must hold a UTC time: with an interval of 5000, a
                    // command sent 6 seconds ago is selected and one sent 2 seconds ago is not.
                    var retryequal3Times = from c in retryDictionary.Values.AsParallel()
                                           where (DateTime.UtcNow - c.Sendtime).TotalMilliseconds > AppConfigReader.SendRetriesInterval
                                           select c;

                    if (retryequal3Times.Any())
                    {
                        // Callbacks may run at the same time on pool threads. An exception from
                        // any callback comes out as an AggregateException and is caught below,
                        // which skips the remaining elevator systems for this run.
                        Parallel.ForEach(retryequal3Times, result =>
                        {
                            // call back
                            if (result != null)
                            {
                                if (result.TimeoutCallback != null)
                                    result.TimeoutCallback(result);
                            }
                        });//// foreach              
                    }

                }
            }
            catch (Exception e)
            {
                var msg = string.Format(CultureInfo.InvariantCulture, "Exception: RetryJob.  Exception Details: {0}", e.Message);
                VeldadexServerComponent.ErrorHandler.WriteLogEntry(msg, System.Diagnostics.EventLogEntryType.Error);             
            }

            return Task.CompletedTask;
        }// End Execute
    }
}
