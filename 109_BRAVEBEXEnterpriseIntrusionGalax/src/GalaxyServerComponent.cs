/*
 * Server component for the Galaxy intrusion driver. Connect raises the heartbeat flag and runs
 * Startup on the high-priority task scheduler. Startup loads the controller caches, creates the
 * manual action controller and registers its client callbacks, and builds one
 * GalaxyPanelController per enabled panel into the static collection. It then starts a Quartz job
 * that polls panel status at a configured interval. Shutdown stops the scheduler and threads,
 * publishes every panel as offline (and any panel that was mid-synchronization as failed),
 * disposes the controllers and processors, and uninitialises the caches and callbacks. Heartbeat
 * simply reports the flag.
 */
using GalaxyProtocolLibrary.Common;
using Quartz;
using LanneDex.CrossFire.Common.ClientInterfaceLayer;
using LanneDex.CrossFire.Common.Core;
using LanneDex.CrossFire.Common.DataServiceLayer;
using LanneDex.CrossFire.Common.Objects;
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Diagnostics;
using System.Globalization;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using BRAVEBEX.Enterprise.Common.BaseServerComponent;
using BRAVEBEX.Enterprise.Common.IntrusionEventArgs;
using BRAVEBEX.Enterprise.Common.IntrusionObjects;
using BRAVEBEX.Enterprise.Intrusion.Galaxy.Common.Objects;
using BRAVEBEX.Enterprise.Intrusion.Galaxy.Server.ServerComponent.ThreadPool;
using BRAVEBEX.Enterprise.Server.ConcurrentQueueProcessor;
using BRAVEBEX.Enterprise.Server.IntrusionServerComponent;

namespace BRAVEBEX.Enterprise.Intrusion.Galaxy.Server.ServerComponent
{
    public class GalaxyServerComponent : IntrusionServerComponent
    {
        #region Fields
        /// <summary>
        /// Reported by Heartbeat(); set on Connect and cleared when Startup fails or at the end
        /// of a successful Shutdown.
        /// </summary>
        private bool heartbeat = false;

        #endregion

        #region TraceSwitch
        /// <summary>
        /// Trace switch level for Galaxy Driver.
        /// </summary>
        public static readonly TraceSwitch GalaxyTraceSwitch = new TraceSwitch("Galaxy Driver Integration",
                                                                          "Galaxy Driver Integration Trace switch");
        /// <summary>
        /// Like every TraceSwitch, its level is read from the application configuration under the
        /// display name given here.
        /// </summary>
        public static readonly TraceSwitch GalaxyActionTraceSwitch = new TraceSwitch("Galaxy Driver Actions",
                                                                        "Galaxy Driver Events Manual Actions Triggers Trace switch");
        public static readonly TraceSwitch GalaxyPanelCommTraceSwitch = new TraceSwitch("Galaxy Driver Panel Communication",
                                                                       "Galaxy Driver Panel Communication Trace switch");
        #endregion

        #region Properties

        internal static ErrorLogger ErrorHandler = new ErrorLogger(true);

        /// <summary>
        /// Keyed by panel ObjectKey and static, so it is shared within the process. Startup fills
        /// it, the heartbeat job receives it through its data map, and Shutdown walks and disposes
        /// its entries without removing them.
        /// </summary>
        internal static ConcurrentDictionary<ObjectKey, GalaxyPanelController> PanelControllersCollection =
            new ConcurrentDictionary<ObjectKey, GalaxyPanelController>();

        /// <summary>
        /// Copied from the base JournalHelper in Connect. Shutdown uses it to journal offline and
        /// synchronization-failed activity.
        /// </summary>
        public static IntrusionJournalHelper IntrusionFrameworkJournalHelper;

        /// <summary>
        /// Access Journal helper methods using the instance.
        /// </summary>
        public GalaxyJournalHelper GalaxyJournalHelper
        {
            // Fetched from GalaxyJournalHelper.Instance on every get. Connect stores one result in
            // the static field below.
            get { return GalaxyJournalHelper.Instance(this); }
        }
        public static GalaxyJournalHelper GalaxyJournalHelperObject;
        #endregion

        #region ServerComponent Methods


        public override void Connect()
        {
           // Set before Startup runs, so Heartbeat reports true until Startup fails or Shutdown
           // completes.
           heartbeat = true;
            IntrusionFrameworkJournalHelper = JournalHelper;
            GalaxyJournalHelperObject = GalaxyJournalHelper;
            // Startup runs off the calling thread so Connect returns at once; its errors are
            // logged and clear the heartbeat.
            Task.Factory.StartNew(Startup, CancellationToken.None, TaskCreationOptions.None,ServerComponentKnownObjects.Instance.TaskSchedulerHighPriority);
            
        }

        private void Startup()
        {
            try
            {
                // The controller caches and object tables are initialised before callbacks are
                // registered and panel controllers are built. Shutdown uninitialises them in its
                // final steps.
                GalaxyPanelController.LoadCache();
                GalaxyPartitionController.LoadCache();
                GalaxyZoneController.LoadCache();
                GalaxyOutputController.LoadCache();
                TimeSpecObject.Initialize();
                GalaxyActionObject.Initialize();
                GalaxyActionItemsObject.Initialize();
                // Must exist before RegisterCallbacks, which binds this controller's handlers to
                // client callbacks and cache filters.
                ManualActionController = new GalaxyManualActionController();

                RegisterCallbacks();

                // Every stored panel is converted to a Panel, and any conversion that yields null
                // is dropped.
                Panel[] panels = ServerComponentKnownObjects.Instance.GalaxyPersistenceLayerProvider.Panel.FindAllPanels().Select(dsopanel => (Panel)dsopanel.ToDataServiceObject()).Where(panel => panel != null).ToArray();

                foreach (Panel panel in panels)
                {
                    // Initialize Panel only if it is enabled.
                    if (panel.Enabled)
                    {
                        // Only enabled panels get a controller. Disabled panels are never polled,
                        // marked offline or disposed by this component.
                        GalaxyPanelController panelController = new GalaxyPanelController(panel);

                        // The first controller for a key wins; a duplicate is released.
                        if (!PanelControllersCollection.TryAdd(panel.ObjectKey, panelController))
                        {
                            // The alarm channel is released before Dispose, in the same order
                            // Shutdown uses.
                            panelController.DisposeAlarmChannel();
                            panelController.Dispose();
                        }
                    }
                }

                ISchedulerFactory schedulerFactory = new Quartz.Impl.StdSchedulerFactory();
                // Blocks this background task until Quartz returns the scheduler.
                _scheduler = schedulerFactory.GetScheduler().Result;

                // Polling starts only after every enabled panel's controller has been added, so
                // the job sees the full collection.
                StartStatusPollJob(PanelControllersCollection);
            }
            catch (Exception ex)
            {
                // Any failure clears the heartbeat. Controllers added before the failure stay in
                // the collection.
                heartbeat = false;
                GalaxyServerHelper.WriteErrorLog(
                                                             string.Format(
                                                                 CultureInfo.InvariantCulture,
                                                                 "Exception: Startup.  Exception Details: {0}",
                                                                 ex.Message));
            }
        }

        // Schedules a recurring job that polls the communication status of the panels
        private void StartStatusPollJob(ConcurrentDictionary<ObjectKey, GalaxyPanelController> panelControllersCollection)
        {
            _scheduler.Start();
            IJobDetail job = JobBuilder.Create<HeartbeatJob>().WithIdentity("HeartbeatJob", "HeartbeatGroup").Build();
            // The job reads the collection from its data map under this key, so the key string
            // must match on both sides.
            job.JobDataMap["PanelControllersCollection"] = panelControllersCollection;

            // The five-argument TimeSpan is days, hours, minutes, seconds, milliseconds, so
            // StatusPollInterval is read as minutes. For example, 5 gives 00:05:00.
            TimeSpan statusPollInterval = new TimeSpan(0, 0, AppConfigReader.StatusPollInterval, 0, 0); ;

            // StartNow fires the first poll immediately, then it repeats forever at the interval.
            ITrigger Heartbeatrigger = TriggerBuilder.Create().WithIdentity("HeartTrigger", "HeartbeatGroup").StartNow().WithSimpleSchedule(x => x.WithInterval(statusPollInterval).RepeatForever()).Build();

            _scheduler.ScheduleJob(job, Heartbeatrigger);
        }




        /// <summary>
        /// Removes the two client callbacks that RegisterCallbacks added. The cache filters loaded
        /// there are not touched here.
        /// </summary>
        private void UnRegisterCallbacks()
        {
            
            ClientServerConnection.Instance.UnregisterClientCallback(
                typeof(SynchronizeEventArgs),
                ManualActionController.SynchronizeActionOccured);

            ClientServerConnection.Instance.UnregisterClientCallback(
                typeof(ObjectChangedEventArgs),
                ManualActionController.StatusChangedHandler);
        }

        private void RegisterCallbacks()
        {
          
            // Synchronize requests for Galaxy Panel objects go to the manual action controller,
            // with NotificationReturn.Always.
            ClientServerConnection.Instance.RegisterTypeClientCallback(
                typeof(SynchronizeEventArgs),
                new string[] { typeof(BRAVEBEX.Enterprise.Intrusion.Galaxy.Common.Objects.Panel).FullName },
                ManualActionController.SynchronizeActionOccured, NotificationReturn.Always);

            // Changes to cached XFEvent objects are routed to EventObjectChanged. The filter is
            // loaded with KeepLive set.
            CacheFilter eventCacheFilter = new CacheFilter {TypeFullName = typeof (XFEvent).FullName};
            eventCacheFilter.customChangedCallback += ManualActionController.EventObjectChanged;
            eventCacheFilter.KeepLive = true;
            BaseServerComponent.LoadCache(eventCacheFilter);

            BaseServerComponent.LoadCache(new CacheFilter
            {
                TypeFullName = typeof(ActionItem).FullName,
                KeepLive = true
            });
            // Object changes for ManualAction go to StatusChangedHandler, with
            // NotificationReturn.New.
            ClientServerConnection.Instance.RegisterTypeClientCallback(
                       typeof(ObjectChangedEventArgs),
                       new string[] { typeof(ManualAction).FullName },
                       ManualActionController.StatusChangedHandler, NotificationReturn.New);

            // The ? placeholder is bound to false, so only Group rows whose Template column is
            // false are cached.
            BaseServerComponent.LoadCache(new CacheFilter
                                              {
                                                  TypeFullName = typeof (Group).FullName,
                                                  WhereClause = "Template = ?",
                                                  Arguments = new object[] {false},
                                                  KeepLive = true
                                              });
            BaseServerComponent.LoadCache(new CacheFilter {TypeFullName = typeof (GroupMember).FullName, KeepLive = true});
        }

        /// <summary>
        /// It is called at shutdown
        /// Shutdown all the panels which are currently connected
        /// </summary>
        public override void Shutdown()
        {
           
            try
            {
                // Stops the status poll job before the controllers it reads are disposed further
                // down.
                _scheduler.Shutdown();
                ThreadManager.Instance.StopAll();
                List<object[]> list = new List<object[]>();
                List<object[]> syncList = new List<object[]>();
                foreach (var panelController in PanelControllersCollection)
                {
                    // Each entry is the panel key, the property names and the matching new values.
                    // Here both channels are set to Offline.
                    list.Add(new object[]
                            {
                                panelController.Key, new[] {"CommandChannelStatus", "AlarmChannelStatus"},
                                new object[] {ChannelStatusEnum.Offline, ChannelStatusEnum.Offline}
                            });

                    // Only panels caught in the middle of synchronization are marked
                    // SynchronizationFailed and journaled as such.
                    if (panelController.Value.CurrentOperation == OperationEnums.Synchronization)
                    {
                        syncList.Add(new object[]
                            {
                                panelController.Key, new[] {"SynchronizationStatus"},
                                new object[]{PanelSynchronizeStatus.SynchronizationFailed}
                            });

                        Panel panelInfo = ServerComponentKnownObjects.Instance.GalaxyPersistenceLayerProvider.Panel.FindPanelByObjectId(panelController.Value.PanelObjectId);
                        if (panelInfo != null)
                        {
                            IntrusionFrameworkJournalHelper.JournalPanelSynchronizationStatusActivity(       
                                                                                    panelInfo,
                                                                                    PanelSynchronizeStatus.SynchronizationFailed);
                        }
                    }

                }

                // Offline activity is journaled for each panel still found in persistence. Panels
                // that cannot be found are skipped silently.
                foreach (KeyValuePair<ObjectKey, GalaxyPanelController> pair in PanelControllersCollection)
                {
                    Panel galaxyPanel =
                                   ServerComponentKnownObjects.Instance.GalaxyPersistenceLayerProvider.Panel.
                                       FindPanelByObjectId(pair.Value.PanelObjectId);
                    if (galaxyPanel != null)
                    {
                        IntrusionFrameworkJournalHelper.JournalPanelCommunicationStatusActivity(galaxyPanel,
                                                                    ChannelStatusEnum.Offline);

                    }
                }

                // Every panel's channel update goes in one bulk call, and the call is skipped when
                // there are no controllers.
                if (list.Count() > 0)
                    ClientServerConnection.Instance.BulkUpdateObject(list.ToArray());

                if (syncList.Count() > 0)
                    ClientServerConnection.Instance.BulkUpdateObject(syncList.ToArray());

                // Controllers are disposed only after their offline status has been published and
                // journaled.
                foreach (var panelController in PanelControllersCollection)
                {
                    panelController.Value.DisposeAlarmChannel();
                    panelController.Value.Dispose();
                }

                // Processors and object tables are released next. Callbacks are unregistered
                // before the controller caches are uninitialised.
                ServerComponentKnownObjects.Instance.ProcessorCom.Dispose();
                ServerComponentKnownObjects.Instance.Processor.Dispose();
                TimeSpecObject.UnInitialize();
                GalaxyActionItemsObject.UnInitialize();
                UnRegisterCallbacks();
                GalaxyPanelController.UnInitialize();
                GalaxyPartitionController.UnInitialize();
                GalaxyZoneController.UnInitialize();
                GalaxyOutputController.UnInitialize();

                ThreadPool.MyThreadPool.Instance.ShutDown();
                // Cleared only when every step succeeds. An exception skips all remaining steps
                // and leaves the heartbeat true.
                heartbeat = false;
                GalaxyServerHelper.WriteTraceLog(string.Format(CultureInfo.InvariantCulture, " Shutdown Ends"));
            }
            catch (Exception ex)
            {
                GalaxyServerHelper.WriteErrorLog(
                                                                          string.Format(CultureInfo.InvariantCulture,
                                                                          "Exception: ShutDown.  Exception Details: {0}",
                                                                          ex.Message));
            }
        }

        public override bool Heartbeat()
        {
            return heartbeat;
        }

        public override LanneDex.CrossFire.Common.Core.ServerComponent CreateServerComponent()
        {
            // The component acts as its own factory and returns this same instance.
            return this;
        }

        public override string ClassName
        {
            get
            {
                // Uses the runtime type, so a derived class reports its own name.
                return GetType().Name;
            }           
        }
        #endregion

        #region Serice

        public override string ServiceName
        {
            // The same string is returned by InstallerServiceName and WindowsSerivceName.
            get { return "BRAVEBEX.Enterprise.Intrusion.Galaxy.Server.GalaxyDriverService"; }
        }

        public override string InstallerDisplayName
        {
            get { return "Galaxy Driver Service"; }
        }

        public override string InstallerDescription
        {
            get { return "Windows Service for Galaxy Driver"; }
        }

        public override string InstallerServiceName
        {
            get { return "BRAVEBEX.Enterprise.Intrusion.Galaxy.Server.GalaxyDriverService"; }
        }

        public override bool RunAsWindowsSerivce
        {
            get { return true; }
        }

        public override string WindowsSerivceName
        {
            get { return "BRAVEBEX.Enterprise.Intrusion.Galaxy.Server.GalaxyDriverService"; }
        }

        public override bool SupportMultipleInstance
        {
            get { return true; }
        }
        /// <summary>
        /// Assigned in Startup and shut down first in Shutdown.
        /// </summary>
        private IScheduler _scheduler;
        /// <summary>
        /// Static and assigned in Startup. The registered callbacks point at this instance's
        /// handlers, and UnRegisterCallbacks removes them through it.
        /// </summary>
        public static GalaxyManualActionController ManualActionController;
        #endregion
    }
}
