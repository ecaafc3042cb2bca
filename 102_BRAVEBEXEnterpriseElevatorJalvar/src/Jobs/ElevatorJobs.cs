/*
 * Runs a Quartz scheduler that, once a minute, copies each elevator system's LastSyncLocalTime
 * into its cached Jalvaro elevator object as LastPersonnelSyncDateTime, converted to UTC.
 * Constructing ElevatorJobs starts the scheduler. Initialize must then be called to register the
 * job and its cron trigger, and Shutdown stops the scheduler. LastSyncMessageDateTimeJob does the
 * work on each run and skips systems whose time is out of range or already stored.
 */
using Quartz;
using Quartz.Impl;
using System;
using System.Globalization;
using System.Threading.Tasks;
using LanneDex.CrossFire.Common.ClientInterfaceLayer;
using LanneDex.CrossFire.Common.DataServiceLayer;
using LanneDex.CrossFire.Common.ObjectDefinitions;
using BRAVEBEX.Enterprise.Common.BaseServerComponent;
using BRAVEBEX.Enterprise.Elevator.Jalvaro.Common.DataServiceObjects;
using BRAVEBEX.Enterprise.Elevator.Jalvaro.Common.Objects;
using BRAVEBEX.Enterprise.Elevator.Jalvaro.Server.ServerComponent.ServerObejcts;

namespace BRAVEBEX.Enterprise.Elevator.Jalvaro.Server.ServerComponent.Jobs
{
    public class ElevatorJobs
    {
        private readonly IScheduler scheduler;
        private readonly StdSchedulerFactory factory = new StdSchedulerFactory();

        public ElevatorJobs()
        {
            // .Result blocks the constructor until the scheduler has been created.
            this.scheduler = this.factory.GetScheduler().Result;
            scheduler.Start();
        }

        /// <summary>
        /// The cron expression fires at second 0 of every minute, so the job runs once a minute.
        /// </summary>
        public void Initialize()
        {
            //Run every minute
			string everyMinute = "0 * * * * ?";
            //Create Job detail and trigger of quartz job
            IJobDetail jobDetail = JobBuilder.Create<LastSyncMessageDateTimeJob>()
                .WithIdentity("LastSyncMessageJob", "group1").Build();

            // StartNow sets the trigger's start time, but the cron schedule decides when it fires,
            // so the first run comes at the next whole minute.
            ITrigger trigger = TriggerBuilder.Create().WithIdentity("LastSyncMessageJobTrigger", "group1")
                .StartNow()
                .WithCronSchedule(everyMinute)
                .Build();
            //Scheduler will trigger job on based of cron schedule time.
            scheduler.ScheduleJob(jobDetail, trigger);
        }

        public void Shutdown()
        {
            this.scheduler.Shutdown();
        }
    }

    public class LastSyncMessageDateTimeJob : IJob
    {
        public Task Execute(IJobExecutionContext context)
        {
            foreach (ElevatorSystem elevatorSystem in ElevatorSystem.FindAllObjectsElevatorSystem())
            {
                // A time is copied only when it lies strictly between Helper's min and max bounds
                // and differs from the stored value, so a system that has not changed is not
                // updated every minute.
                if (
                                elevatorSystem.LastSyncLocalTime > Helper.MinUTCDateTime
                                && elevatorSystem.LastSyncLocalTime < Helper.MaxUTCDateTime
                                && elevatorSystem.LastPersonnelSyncDateTime != elevatorSystem.LastSyncLocalTime
                            )
                {
                    // Only DataServiceException is caught, so a failed update is logged and the
                    // loop goes on to the next system.
                    try
                    {
                        JalvaroElevatorObject obj =  JalvaroElevatorSystem.FindElevatorSystemObjectfromCache(elevatorSystem.ObjectID);
                        // The value is stored in UTC. A system missing from the cache makes obj
                        // null and is skipped.
                        if (obj == null)
                        {
                            continue;
                        }
                        ClientServerConnection.Instance.UpdateObject(obj.ObjectKey, new[] { "LastPersonnelSyncDateTime" }, new object[] { elevatorSystem.LastSyncLocalTime.ToUniversalTime() });

                    }
                    catch (DataServiceException de)
                    {
                        String sMessage =
                            String.Format(
                                CultureInfo.InvariantCulture,
                                "Exception: Job.LastSyncMessageDateTimeJob(). Exception Details: {0}",
                                de.Message);
                        Helper.WriteErrorLog(sMessage);
                        Helper.WriteTraceLog(sMessage);
                    }
                }
            }
            // All of the work runs synchronously, so an already completed task is returned.
            return Task.CompletedTask;
        }
    }
}
