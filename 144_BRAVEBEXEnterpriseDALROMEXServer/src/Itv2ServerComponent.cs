using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Diagnostics;
using System.Globalization;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using Quartz;
using LanneDex.CrossFire.Common.ClientInterfaceLayer;
using LanneDex.CrossFire.Common.Core;
using LanneDex.CrossFire.Common.DataServiceLayer;
using BRAVEBEX.Enterprise.Common.BaseServerComponent;
using BRAVEBEX.Enterprise.Common.IntrusionObjects;
using BRAVEBEX.Enterprise.Server.IntrusionServerComponent;
using BRAVEBEX.Enterprise.DALROMEX.ServerComponent.Controllers;
using BRAVEBEX.Intrusion.Common.ITV2Objects;
using BRAVEBEX.Enterprise.DALROMEX.ServerComponent.ServerComponentHelpers;

namespace BRAVEBEX.Enterprise.DALROMEX.ServerComponent
{
    /// <summary>
    /// The ITV2 panel driver: the server component the host creates. Connect loads the caches,
    /// registers the client-request callbacks, creates one controller per enabled panel (each panel
    /// connects in to its controller's listening port, or is reached over serial) and starts the
    /// Quartz heartbeat that polls every connected panel. Everything the rest of the driver reads
    /// from the component is static: the controllers by panel id, the journal helpers, the error
    /// log, the trace switch and the settings read from ServerComponents\ITV2Configuration.xml.
    /// </summary>
    public class Itv2ServerComponent : IntrusionServerComponent
    {
        private bool heartbeat;
        private IScheduler scheduler;
        private Task startup;

        #region Static state read by the driver

        /// <summary>Trace output of the driver (Verbose writes the driver's trace lines).</summary>
        public static readonly TraceSwitch DalromexTraceSwitch = new TraceSwitch("DALROMEX ITV2 Driver", "ITV2 driver trace switch");

        /// <summary>The host's event-log writer for the driver's errors.</summary>
        public static ErrorLogger ErrorHandler = new ErrorLogger("ITV2 Driver");

        /// <summary>Controllers of the panels, by panel object id.</summary>
        internal static readonly ConcurrentDictionary<int, Itv2PanelController> PanelControllersCollection =
            new ConcurrentDictionary<int, Itv2PanelController>();

        /// <summary>Journal helper of the intrusion framework (026), set on Connect.</summary>
        public static IntrusionJournalHelper IntrusionFrameworkJournalHelper;

        /// <summary>The ITV2 journal helper, set on Connect.</summary>
        public static ITV2JournalHelper Itv2JournalHelperObject;

        /// <summary>Whether the trouble and event-reporting status requests are sent to a panel.</summary>
        public static bool configVal;

        /// <summary>Whether log-only panel events are journaled with their extra details.</summary>
        public static bool isAdditionalPanelEventLogsEnabled;

        /// <summary>How many users one partition-user query handles.</summary>
        public static int numberOfUsersToHandle = 100;

        /// <summary>Whether raw frames are written to the trace.</summary>
        public static bool enableRawDataLogsKeyValue;

        /// <summary>Timeout of a panel command in milliseconds (0: the caller's own).</summary>
        public static int commandTimeout;

        /// <summary>How often a command without answer is sent again.</summary>
        public static int retryCount = 3;

        /// <summary>Seconds a new panel connection has to send its first frame.</summary>
        public static int packetTimeoutInterval = 10;

        /// <summary>Number of keypads read from a panel on synchronization.</summary>
        public static int maxKeypads = 16;

        /// <summary>Whether protocol-context changes are written to the trace.</summary>
        public static bool isContextLogEnabled;

        /// <summary>Interval in milliseconds of the firmware-download status checks.</summary>
        public static double fwdStatusCheckInterval = 30000;

        /// <summary>Interval in seconds of the heartbeat that polls the panels.</summary>
        public static int heartbeatInterval = 30;

        #endregion

        public ITV2JournalHelper Itv2JournalHelper
        {
            get { return ITV2JournalHelper.Instance(this); }
        }

        #region Controllers

        internal static Itv2PanelController GetController(int panelObjectId)
        {
            Itv2PanelController controller;
            return PanelControllersCollection.TryGetValue(panelObjectId, out controller) ? controller : null;
        }

        /// <summary>Adds the controller of the panel, or puts it in place of the one there.</summary>
        internal static void AddController(int panelObjectId, Itv2PanelController controller)
        {
            PanelControllersCollection[panelObjectId] = controller;
        }

        public static void RemoveController(int panelObjectId)
        {
            Itv2PanelController removed;
            PanelControllersCollection.TryRemove(panelObjectId, out removed);
        }

        #endregion

        #region Time

        /// <summary>The time zone of the panel's TimeZone object (the server's own when it has none).</summary>
        public static TimeZoneInfo GetTimeZoneForPanel(int panelObjectId)
        {
            try
            {
                var panel = ClientServerConnection.Instance.FindObject(new ObjectKey(typeof(Itv2IntrusionPanel), panelObjectId)) as Itv2IntrusionPanel;
                if (panel != null && panel.TimeZone > 0)
                {
                    var timeZone = ClientServerConnection.Instance.FindObject(new ObjectKey(typeof(CoreTimeZone), panel.TimeZone)) as CoreTimeZone;
                    if (timeZone != null && !string.IsNullOrEmpty(timeZone.Name))
                    {
                        return TimeZoneInfo.FindSystemTimeZoneById(timeZone.Name);
                    }
                }
            }
            catch (Exception ex)
            {
                ITV2ServerHelper.WriteTraceLog("Itv2ServerComponent.GetTimeZoneForPanel: " + ex.Message);
            }
            return TimeZoneInfo.Local;
        }

        /// <summary>The server time given in the panel's time zone.</summary>
        public static DateTime GetTime(DateTime serverTime, TimeZoneInfo panelTimeZone)
        {
            return TimeZoneInfo.ConvertTime(serverTime, panelTimeZone ?? TimeZoneInfo.Local);
        }

        #endregion

        #region ServerComponent

        public override void Connect()
        {
            heartbeat = true;
            IntrusionFrameworkJournalHelper = JournalHelper;
            Itv2JournalHelperObject = Itv2JournalHelper;
            ReadSettings();
            startup = Task.Factory.StartNew(Startup, CancellationToken.None, TaskCreationOptions.None, ServerComponentKnownObjects.Instance.TaskSchedulerHighPriority);
        }

        /// <summary>Completes when the start begun by Connect has run.</summary>
        public Task Started
        {
            get { return startup ?? Task.CompletedTask; }
        }

        private static void ReadSettings()
        {
            configVal = Setting("EnablePanelStatusRequests", configVal);
            isAdditionalPanelEventLogsEnabled = Setting("AdditionalPanelEventLogs", isAdditionalPanelEventLogsEnabled);
            numberOfUsersToHandle = Setting("NumberOfUsersToHandle", numberOfUsersToHandle);
            enableRawDataLogsKeyValue = Setting("EnableRawDataLogs", enableRawDataLogsKeyValue);
            commandTimeout = Setting("CommandTimeout", commandTimeout);
            retryCount = Setting("RetryCount", retryCount);
            packetTimeoutInterval = Setting("PacketTimeoutInterval", packetTimeoutInterval);
            maxKeypads = Setting("MaxKeypads", maxKeypads);
            isContextLogEnabled = Setting("EnableContextLogs", isContextLogEnabled);
            fwdStatusCheckInterval = Setting("FirmwareStatusCheckInterval", (int)fwdStatusCheckInterval);
            heartbeatInterval = Setting("HeartbeatInterval", heartbeatInterval);
        }

        private static int Setting(string key, int fallback)
        {
            int value;
            object text = ITV2ServerHelper.GetKeyValueFromConfigFile(key);
            return text != null && int.TryParse(text.ToString(), NumberStyles.Integer, CultureInfo.InvariantCulture, out value) ? value : fallback;
        }

        private static bool Setting(string key, bool fallback)
        {
            bool value;
            object text = ITV2ServerHelper.GetKeyValueFromConfigFile(key);
            return text != null && bool.TryParse(text.ToString(), out value) ? value : fallback;
        }

        private void Startup()
        {
            // Each start step runs on its own, so a step that fails (logged) does not keep the
            // panels from being started.
            Step("cache", () => ServerComponentKnownObjects.Instance.Itv2Cache.Load());
            Step("panel cache", Itv2PanelController.LoadCache);
            Step("schedules", TimeSpecObject.Initialize);
            Step("action items", ITV2ActionItemsObject.Initialize);
            Step("actions", ITV2ActionObject.Initialize);
            Step("panel callbacks", Itv2PanelController.RegisterCallbacks);
            Step("partition callbacks", Itv2PartitionController.RegisterCallbacks);
            Step("zone callbacks", Itv2ZoneController.RegisterCallbacks);
            Step("personnel callbacks", PersonnelObject.RegisterCallbacks);
            Step("manual action callbacks", RegisterManualActionCallbacks);
            Step("panels", StartPanels);
            Step("heartbeat", StartHeartbeat);
        }

        private static void Step(string name, Action step)
        {
            try
            {
                step();
            }
            catch (Exception ex)
            {
                ITV2ServerHelper.WriteErrorLog(string.Format(CultureInfo.InvariantCulture, "Exception: Itv2ServerComponent.Startup ({0}).  Exception Details: {1}", name, ex.Message));
            }
        }

        /// <summary>The clients' manual actions on ITV2 panels (synchronize, firmware download, import) and the
        /// status changes of manual actions and events go to the manual action controller, which reads the events, action
        /// items and group members from the cache when a panel comes online.</summary>
        private static void RegisterManualActionCallbacks()
        {
            var controller = ServerComponentKnownObjects.Instance.ManualActionController;
            var panelType = new[] { typeof(Itv2IntrusionPanel).FullName };
            ClientServerConnection.Instance.RegisterTypeClientCallback(typeof(BRAVEBEX.Enterprise.Common.IntrusionEventArgs.SynchronizeEventArgs), panelType, controller.SynchronizeActionOccured, NotificationReturn.Always);
            ClientServerConnection.Instance.RegisterTypeClientCallback(typeof(BRAVEBEX.Enterprise.DALROMEX.RENBELIXEventArgs.FirmwreRequestEventArgs), panelType, controller.FirmwareDownloadActionOccured, NotificationReturn.Always);
            ClientServerConnection.Instance.RegisterTypeClientCallback(typeof(BRAVEBEX.Enterprise.DALROMEX.RENBELIXEventArgs.ImportEventArgs), panelType, controller.ImportActionOccured, NotificationReturn.Always);
            ClientServerConnection.Instance.RegisterTypeClientCallback(typeof(ObjectChangedEventArgs), new[] { typeof(LanneDex.CrossFire.Common.Objects.ManualAction).FullName }, controller.StatusChangedHandler, NotificationReturn.New);
            var eventCacheFilter = new CacheFilter { TypeFullName = typeof(LanneDex.CrossFire.Common.Objects.XFEvent).FullName, KeepLive = true };
            eventCacheFilter.customChangedCallback += controller.EventObjectChanged;
            BaseServerComponent.LoadCache(eventCacheFilter);
            BaseServerComponent.LoadCache(new CacheFilter { TypeFullName = typeof(LanneDex.CrossFire.Common.Objects.ActionItem).FullName, KeepLive = true });
            BaseServerComponent.LoadCache(new CacheFilter { TypeFullName = typeof(LanneDex.CrossFire.Common.Objects.GroupMember).FullName, KeepLive = true });
        }

        private static void StartPanels()
        {
            var panels = ((IDataServiceCollection)ClientServerConnection.Instance.FindCollection(typeof(Itv2IntrusionPanel), "Template = ?", false))
                .OfType<Itv2IntrusionPanel>().ToList();
            foreach (Itv2IntrusionPanel panel in panels)
            {
                if (panel.Enabled && GetController(panel.ObjectID) == null)
                {
                    AddController(panel.ObjectID, new Itv2PanelController(panel));
                }
            }
        }

        private void StartHeartbeat()
        {
            scheduler = new Quartz.Impl.StdSchedulerFactory().GetScheduler().Result;
            scheduler.Start().Wait();
            IJobDetail job = JobBuilder.Create<HeartbeatJob>().WithIdentity("Itv2HeartbeatJob", "Itv2HeartbeatGroup").Build();
            ITrigger trigger = TriggerBuilder.Create().WithIdentity("Itv2HeartbeatTrigger", "Itv2HeartbeatGroup")
                .StartAt(DateTimeOffset.UtcNow.AddSeconds(heartbeatInterval))
                .WithSimpleSchedule(x => x.WithIntervalInSeconds(heartbeatInterval).RepeatForever()).Build();
            scheduler.ScheduleJob(job, trigger).Wait();
        }

        public override void Shutdown()
        {
            try
            {
                if (startup != null) startup.Wait(TimeSpan.FromSeconds(30));
                if (scheduler != null) scheduler.Shutdown().Wait();
                ServerComponentKnownObjects.Instance.Processor.Shutdown();
                foreach (var pair in PanelControllersCollection.ToList())
                {
                    pair.Value.StopPanelTcpServer();
                    pair.Value.DisconnectTransportLayer();
                    pair.Value.Dispose();
                }
                PanelControllersCollection.Clear();
                Itv2PanelController.UnInitialize();
                TimeSpecObject.UnInitialize();
                ITV2ActionItemsObject.UnInitialize();
                ServerComponentKnownObjects.Instance.Itv2Cache.Unload();
                BRAVEBEX.Enterprise.Server.ConcurrentQueueProcessor.ThreadManager.Instance.StopAll();
                heartbeat = false;
            }
            catch (Exception ex)
            {
                ITV2ServerHelper.WriteErrorLog(string.Format(CultureInfo.InvariantCulture, "Exception: Itv2ServerComponent.Shutdown.  Exception Details: {0}", ex.Message));
            }
        }

        public override bool Heartbeat()
        {
            return heartbeat;
        }

        public override LanneDex.CrossFire.Common.Core.ServerComponent CreateServerComponent()
        {
            return this;
        }

        public override string ClassName
        {
            get { return GetType().FullName; }
        }

        public override string ServiceName
        {
            get { return "BRAVEBEX.Enterprise.DALROMEX.ServerComponent.Itv2DriverService"; }
        }

        public override string InstallerDisplayName
        {
            get { return "ITV2 Driver Service"; }
        }

        public override string InstallerDescription
        {
            get { return "Windows Service for the ITV2 panel driver"; }
        }

        public override string InstallerServiceName
        {
            get { return "BRAVEBEX.Enterprise.DALROMEX.ServerComponent.Itv2DriverService"; }
        }

        #endregion
    }
}
