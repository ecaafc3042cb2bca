/*
 * Runs the Jalvaro elevator integration as a hosted server component and writes its journal
 * entries. Connect raises the heartbeat flag and starts a background thread. That thread's
 * Initialize builds the personnel clearance map, the static ElevatorInterface, a fixed series of
 * static server objects and the job runner, and last registers the emergency-command callback;
 * Shutdown lowers the flag and tears those pieces down. Two callbacks react to notifications
 * raised for JalvaroElevatorObject: one sends emergency on/off text to every connected call-type
 * manager of an elevator system, and the other brings a system's live-reporting port managers in
 * line with the configured port list. The journal methods build a JournalHelper with the shared
 * message type key, DontPersist, a format key, the primary object and a dictionary of message
 * parameters. They pass it through JournalMessage, then empty the dictionary, and they log only
 * ArgumentException.
 */
using LanneDex.CrossFire.Common.Core;
using BRAVEBEX.Enterprise.Common.BaseServerComponent;
using System.Threading;
using LanneDex.CrossFire.Common.ClientInterfaceLayer;
using System;
using BRAVEBEX.Enterprise.Elevator.Jalvaro.Common.DataServiceObjects;
using BRAVEBEX.Enterprise.Elevator.Jalvaro.Common.EventArgs;
using BRAVEBEX.Enterprise.Elevator.Jalvaro.Server.ProtocolMessages;
using BRAVEBEX.Enterprise.Elevator.Jalvaro.Server.ServerComponent.Jobs;
using BRAVEBEX.Enterprise.Elevator.Jalvaro.Server.ServerComponent.ServerObejcts;
using BRAVEBEX.Enterprise.Elevator.Jalvaro.Common.Objects;
using System.Globalization;
using System.Collections.Generic;
using System.Diagnostics;
using LanneDex.CrossFire.Common.DataServiceLayer;
using CallType = BRAVEBEX.Enterprise.Elevator.Jalvaro.Common.DataServiceObjects.CallType;

namespace BRAVEBEX.Enterprise.Elevator.Jalvaro.Server.ServerComponent
{
    /// <summary>
    /// Jalvaro Elevator Server to interact with Elevator system
    /// </summary>
    public class ElevatorDriver : BaseServerComponent
    {
        #region Private member variables
        /// <summary>
        /// Trace switch for Jalvaro Driver Integration
        /// </summary>
        public static readonly TraceSwitch JalvaroTraceSwitch = new TraceSwitch("Jalvaro Driver Integration", "Jalvaro Driver Integration Trace switch");

        /// <summary>
        /// Error Logger
        /// </summary>
        internal static ErrorLogger ErrorHandler = new ErrorLogger(true);

        /// <summary>
        /// Server status.
        /// </summary>
        private bool heartBeat;

        /// <summary>
        /// Initialize thread of server.
        /// </summary>
        private Thread initializeThread;

        /// <summary>
        /// ElevatorJobs object runs all the jobs scheduled in the elevator driver.
        /// </summary>
        private ElevatorJobs elevatorJobs;

        /// <summary>
        /// Single instance is maintained for the driver server.
        /// </summary>
        private static readonly ElevatorDriver Instance = new ElevatorDriver();
        #endregion

        #region Properties
        /// <summary>
        /// Getter Setter for BRAVEBEX Elevator Interface object.
        /// </summary>
        public static ElevatorInterface ElevatorInterface { get; set; }

        /// <summary>
        /// Personnel based Clearance mapping
        /// </summary>
        protected PersonnelClearanceMap PersonnelClearance { get; set; }

        #endregion

        #region Server Life Cycle Methods

        /// <summary>
        /// public implementation of the Connect method. starts the server thread which will
        /// initialize the server.
        /// </summary>
        public override void Connect()
        {
            // The flag is raised before the worker thread starts, so Heartbeat reports true as
            // soon as Connect returns. It stays true while Initialize is still running and also if
            // Initialize later stops partway, because nothing in Initialize changes it.
            this.heartBeat = true;
            // Initialize runs on its own thread, so Connect returns without waiting for the
            // elevator interface, the server objects or the jobs to come up. The thread reference
            // is stored in a field, but no code here joins or checks it.
            this.initializeThread = new Thread(Initialize);
            this.initializeThread.Start();
        }

        /// <summary>
        /// Returns elevator driver instance.
        /// </summary>
        public static ElevatorDriver ElevatorDriverInstance
        {
            // Instance is created once, when the type is first used, by the private static
            // readonly initializer. Each call to this getter returns that same object. Because the
            // class has no declared constructor, other instances can still be made, and such an
            // instance is a different object from this one.
            get
            {
                return Instance;
            }
        }

        /// <summary>
        /// Initializes the Elevator Server which includes
        /// 1. Register all the servers objects.
        /// 2. Start the Elevator Interface to beginning elevator interaction.
        /// </summary>
        private void Initialize()
        {
                // Performance counters are set up only when the helper setting equals exactly 1;
                // any other value skips both calls. The counters are created before
                // UsePerformanceCounters runs, and this keeps that order.
                if (Helper.UsePerformanceCounters.Equals(1))
                {
                PerformanceCounters.CreatePerformanceCounters();
                PerformanceCounters.UsePerformanceCounters();
                }

            // The clearance map is built and initialized before the interface, because the
            // ElevatorInterface constructor takes it as an argument. Shutdown later calls
            // Uninitialize on this same property.
            PersonnelClearance = new PersonnelClearanceMap();
                PersonnelClearance.Initialize();
                // JalvaroElevatorSystem is set up before the interface and before the call-type,
                // zone and port objects that follow.
                JalvaroElevatorSystem.Initialize();
                   

                // ElevatorInterface is a static property, so every ElevatorDriver object shares
                // the one value. Whichever instance runs Initialize last leaves its interface in
                // place.
                ElevatorInterface = new ElevatorInterface(PersonnelClearance);
                ElevatorInterface.Initialize();

                // Each of these static Initialize calls runs in the order written. Initialize has
                // no try/catch, so an exception in any one of them leaves every later call unrun,
                // including the job runner and the emergency callback registration, while
                // heartBeat stays true.
                ServerObejcts.JalvaroCallTypeMap.Initialize();
                JalvaroCallTypeServerObject.Initialize();
                ServerObejcts.CallType.Initialize();
                JalvaroClearanceMap.Initialize();
                EventServerObject.Initialize();
                JalvaroZoneMatrix.Initialize();
                SchedulesObject.Initialize();
                JalvaroUnrestrictedZone.Initialize();
                ElevatorZones.Initialize();
                JalvaroLiveReportingPorts.Initialize();
                JalvaroCallTypePorts.Initialize();
                
                // ZoneFloorMap is the last server object brought up. It is also the last one that
                // Shutdown takes down.
                ZoneFloorMap.Initialize();

                // The job runner is created only after all server objects are initialized, so no
                // scheduled job runs before them. Shutdown checks this field for null because it
                // may run before this line has been reached.
                elevatorJobs = new ElevatorJobs();
                elevatorJobs.Initialize();

            // Registering the emergency handler is the final step. Emergency commands are
            // therefore handled only once every earlier step in Initialize has completed without
            // throwing.
            RegisterEmergencyCmdCallbacks();
        }

        /// <summary>
        /// Method to register handler(s) for Emergency On/Off callbacks
        /// </summary>
        private void RegisterEmergencyCmdCallbacks()
        {
            // The callback receives EmergencyCommandEventArgs only for JalvaroElevatorObject,
            // and is delivered under CallbackAll.
            ClientServerConnection.Instance.RegisterTypeClientCallback(typeof(EmergencyCommandEventArgs), new string[] { typeof(JalvaroElevatorObject).FullName },
                EmergencyCommandEvents, NotificationReturn.CallbackAll);
        }

        /// <summary>
        /// Event Handler to trigger Jalvaro API for EmergencyOn/Off methods
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void EmergencyCommandEvents(object sender, EventArgs e)
        {
            // es is declared outside the try so that the catch block can still mark the failure
            // against the same system. It is still null there if the failure came before the
            // lookup, or if the lookup found nothing.
            ElevatorSystem es = null;
            try
            {
                // The "as" cast turns any other EventArgs type into null, and such events are then
                // ignored without logging.
                EmergencyCommandEventArgs emergencyCmdEventArgs = e as EmergencyCommandEventArgs;
                if (emergencyCmdEventArgs != null)
                {
                    // Both texts and the requested state are taken from the event itself, not from
                    // a stored elevator object. The handler copies them into locals before it
                    // looks up the system.
                    string emergencyOFFText = emergencyCmdEventArgs.EmergencyOFFText;
                    string emergencyONText = emergencyCmdEventArgs.EmergencyONText;
                    bool emergencyState = emergencyCmdEventArgs.State;
                    // The system is looked up by the ObjectID in the event. An unknown id returns
                    // at once: no command is dispatched and no status is recorded.
                    es = ElevatorSystem.GetEsbyObjectId(emergencyCmdEventArgs.ObjectID);
                    if (es == null)
                    {
                        return;
                    }

                    // The two branches differ only in which text they send. For example, State
                    // true sends EmergencyONText to each connected call-type manager, and State
                    // false sends EmergencyOFFText.
                    if (emergencyState)
                    {
                        // The collection is keyed by int, and only the values are used. A manager
                        // whose ConnectionStatus is not true is skipped and gets nothing, and no
                        // record of the skip is made.
                        foreach (KeyValuePair<int, CommunicationManagerCallType> callType in es.CommunicationManagerCallTypeCol)
                        {
                            if (callType.Value.ConnectionStatus == true)
                            {
                                callType.Value.DispatchEmergencyCmd(es.ObjectID, emergencyONText);
                            }
                        }
                    }
                    else
                    {
                        // This mirrors the "on" loop. Disconnected managers are skipped in the
                        // same way.
                        foreach (KeyValuePair<int, CommunicationManagerCallType> callType in es.CommunicationManagerCallTypeCol)
                        {
                            if (callType.Value.ConnectionStatus == true)
                            {
                                callType.Value.DispatchEmergencyCmd(es.ObjectID, emergencyOFFText);
                            }
                        }
                    }
                    // The status is written after the loop whatever number of managers were
                    // connected, including zero. For example, three managers with all disconnected
                    // still records On for a true State.
                    JalvaroElevatorSystem.UpdateEmergencyCommandStatus(es, emergencyState ? EmergencyReCallStateEnum.On : EmergencyReCallStateEnum.Off);
                }
            }
            catch (Exception ex)
            {
                // Any exception from the lookup, a dispatch or the status update lands here and
                // records Failed. This happens even if some managers had already received the
                // command before another one threw. es may be null at this point.
                JalvaroElevatorSystem.UpdateEmergencyCommandStatus(es, EmergencyReCallStateEnum.Failed);
                // The same text goes to both the error log and the trace log. It carries only the
                // exception message, not the stack.
                string msg = string.Format(CultureInfo.InvariantCulture, "Exception: ElevatorDriver.EmergencyCommandEvents().Exception Details: {0}", ex.Message);
                Helper.WriteErrorLog(msg);
                Helper.WriteTraceLog(msg);
            }
        }

        /// <summary>
        /// Shuts down the Elevator Server which includes
        /// 1. UnRegister all the servers objects.
        /// 2. Stop the Elevator Interface from interacting with elevators.
        /// </summary>
        public override void Shutdown()
        {
            // The flag is lowered first, so Heartbeat reports stopped while the rest of the
            // teardown is still running.
            this.heartBeat = false;
            // The null check covers a Shutdown that arrives before Initialize has created the job
            // runner, or after Initialize stopped early.
            if (this.elevatorJobs != null)
            {
                this.elevatorJobs.Shutdown();
            }

            // This call has no null check, so it relies on Initialize having already assigned
            // PersonnelClearance.
            PersonnelClearance.Uninitialize();


            // The interface is static and is set by Initialize. The check skips interface teardown
            // when Initialize never reached that point.
            if (ElevatorInterface != null)
            {
                // The processor is disposed before the interface is uninitialized, and this keeps
                // that order.
                ElevatorInterface.Processor.Dispose();
                ElevatorInterface.UnInitialize();
            }

            // The teardown does not mirror the start order. For example, JalvaroElevatorSystem
            // is initialized before the interface but is uninitialized after the call-type and
            // clearance maps.
            ServerObejcts.JalvaroCallTypeMap.UnInitialize();
            // Each of these is a static UnInitialize. None is guarded, and an exception in one
            // leaves the calls after it unrun.
            JalvaroCallTypeServerObject.UnInitialize();
            JalvaroClearanceMap.UnInitialize();
            JalvaroElevatorSystem.UnInitialize();
            ServerObejcts.CallType.UnInitialize();
            EventServerObject.UnInitialize();
            JalvaroZoneMatrix.UnInitialize();
            SchedulesObject.UnInitialize();
            JalvaroUnrestrictedZone.UnInitialize();
            ElevatorZones.UnInitialize();
            JalvaroLiveReportingPorts.UnInitialize();
            JalvaroCallTypePorts.UnInitialize();
            // ZoneFloorMap is torn down last, matching its late place in Initialize.
            ZoneFloorMap.UnInitialize();
        }

        /// <summary>
        /// Hearbeat.
        /// </summary>
        /// <returns>Heart beat status.</returns>
        public override bool Heartbeat()
        {
            // This returns the flag set by Connect and cleared by Shutdown. It is not a measure of
            // whether Initialize finished.
            return this.heartBeat;
        }
        #endregion

        #region Installation Members

        /// <summary>
        /// Getter Setter for Driver server class name.
        /// </summary>
        public override string ClassName => GetType().FullName;

        /// <summary>
        /// Creates the server component.
        /// </summary>
        /// <returns>Server Component.</returns>
        public override LanneDex.CrossFire.Common.Core.ServerComponent CreateServerComponent()
        {
            // The host receives this very object back, not the static Instance. The two are the
            // same object only if the host is working with Instance.
            return this;
        }

        /// <summary>
        /// Getter Setter for Installer display name.
        /// </summary>
        public override string InstallerDisplayName
        {
            get
            {
                // This is a fixed display string, used only as the installer display name.
                return "Jalvaro Elevator Driver Service";
            }
        }

        /// <summary>
        /// Getter Setter for Installer description.
        /// </summary>
        public override string InstallerDescription
        {
            get
            {
                // This is a fixed description string for the installer.
                return "Windows Service for Jalvaro Elevator driver";
            }
        }

        /// <summary>
        /// Getter Setter for installer service name.
        /// </summary>
        public override string InstallerServiceName
        {
            get
            {
                // The same literal also appears in ServiceName and WindowsSerivceName. Editing one
                // of the three leaves the other two unchanged.
                return "BRAVEBEX.Enterprise.Elevator.Jalvaro.Server.JalvaroDriverService";
            }
        }

        /// <summary>
        /// Getter Setter for service name.
        /// </summary>
        public override string ServiceName
        {
            // Identical to the installer service name literal.
            get { return "BRAVEBEX.Enterprise.Elevator.Jalvaro.Server.JalvaroDriverService"; }
        }

        /// <summary>
        /// Getter Setter for Run as Windows service.
        /// </summary>
        public override bool RunAsWindowsSerivce
        {
            // Always true, so the component declares itself as running as a Windows service.
            get { return true; }
        }

        /// <summary>
        /// Getter Setter for Windows service name.
        /// </summary>
        public override string WindowsSerivceName
        {
            // This repeats the service name literal.
            get { return "BRAVEBEX.Enterprise.Elevator.Jalvaro.Server.JalvaroDriverService"; }
        }

        /// <summary>
        /// Getter Setter for Supports multiple instance.
        /// </summary>
        public override bool SupportMultipleInstance
        {
            // Always true, so the host is told that more than one instance is supported.
            get { return true; }
        }

        #endregion

        /// <summary>
        /// Reconnect Live Reporting.
        /// </summary>
        public void RegisterLiveReprotingCallbacks()
        {
            // Each LiveReportPortEventArgs raised for a JalvaroElevatorObject triggers a full
            // reconcile of that system's live-reporting ports.
            ClientServerConnection.Instance.RegisterTypeClientCallback(typeof(LiveReportPortEventArgs), new string[] { typeof(JalvaroElevatorObject).FullName }, ReConnectLiveReportingPorts, NotificationReturn.CallbackAll);
        }

        /// <summary>
        /// Reconnect Live Reporting Ports
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void ReConnectLiveReportingPorts(object sender, EventArgs e)
        {
            // Any other event type turns into null here and is ignored.
            LiveReportPortEventArgs liveReportPortEventArgs = e as LiveReportPortEventArgs;
            if (liveReportPortEventArgs != null)
            {
                // An unknown ObjectID leaves the system's managers untouched.
                ElevatorSystem esObject = ElevatorSystem.GetEsbyObjectId(liveReportPortEventArgs.ObjectID);
                if (esObject != null)
                {
                    // This blocks the callback thread for 250 ms before the configured ports are
                    // read. Every notification pays this delay.
                    System.Threading.Thread.Sleep(250);
                    // These are the port numbers configured for this object. A null result is
                    // treated below as "no ports configured" rather than as an error.
                    List<int> dbLiveReportingPort = JalvaroLiveReportingPorts.FindAllJalvaroLiveReportingPorts(liveReportPortEventArgs.ObjectID);
                    // This first pass stops each running manager whose port is no longer
                    // configured. For example, with managers running on 5000 and 5001 and a
                    // configured list of [5001, 5002], only the manager on 5000 is uninitialized
                    // here.
                    if (esObject.CommunicationManagerLiveReportingCol != null)
                    {
                        foreach (CommunicationManagerLiveReporting comManager in esObject.CommunicationManagerLiveReportingCol)
                        {
                            // With no configured list at all, every running manager is stopped.
                            if (dbLiveReportingPort == null)
                            {
                                comManager.UnInitailize();
                            }
                            else
                            {
                                // Membership is tested by PortNumber alone. A manager whose port
                                // is still listed keeps running and is not restarted.
                                if (!dbLiveReportingPort.Contains(comManager.PortNumber))
                                {
                                    comManager.UnInitailize();
                                }
                            }
                        }
                    }

                    // Before the loop, the stopped managers are removed from the collection by the
                    // same rule used to stop them. Continuing the example, 5000 is dropped, 5001
                    // stays as it was, and the loop then adds a new manager for 5002.
                    if (dbLiveReportingPort != null)
                    {
                        //Removing uninitialized list from Collection
                        esObject.CommunicationManagerLiveReportingCol?.RemoveAll(lrManager => !dbLiveReportingPort.Contains(lrManager.PortNumber));

                        //Adding new port to client
                        foreach (int port in dbLiveReportingPort)
                        {
                            // A manager is created only when no existing entry has the port. If
                            // the configured list repeats a port, such as [5002, 5002], the first
                            // pass adds a manager and the second finds it and skips. The same
                            // holds for a collection that is null at the start.
                            if (esObject.CommunicationManagerLiveReportingCol == null || !esObject.CommunicationManagerLiveReportingCol.Exists(commManager => commManager.PortNumber == port))
                            {
                                CommunicationManagerLiveReporting liveReportManager = new CommunicationManagerLiveReporting();
                                // The manager is initialized before it is added. If Initailize
                                // throws, it is not added and the exception leaves the handler,
                                // because this method has no try/catch.
                                liveReportManager.Initailize(esObject, port);
                                if (esObject.CommunicationManagerLiveReportingCol != null)
                                {
                                    esObject.CommunicationManagerLiveReportingCol.Add(liveReportManager);
                                }
                                else
                                {
                                    // The collection is created only when the first new port needs
                                    // it.
                                    esObject.CommunicationManagerLiveReportingCol = new List<CommunicationManagerLiveReporting>();
                                    esObject.CommunicationManagerLiveReportingCol.Add(liveReportManager);
                                }
                            }
                        }
                    }
                    else
                    {
                        // When no ports are configured, this drops the managers that were stopped
                        // above from the collection.
                        esObject.CommunicationManagerLiveReportingCol.Clear();
                    }
                }
            }
        }
        #region Journal Methods

        /// <summary>
        /// Journals a CrossFire "online" event.
        /// </summary>
        /// <param name="primaryDsoObject">The primary dso object.</param>
        public void Online(object primaryDsoObject)
        {
            // Only ArgumentException is caught in this method. Any other exception, including a
            // failed cast, reaches the caller.
            try
            {
                // A null object journals nothing and logs nothing.
                if (primaryDsoObject != null)
                {
                    // The direct cast throws InvalidCastException for an object that is not a
                    // DataServiceObject. That exception is not caught by the handler below.
                    var device = (DataServiceObject)primaryDsoObject;

                    // The format property names the "Online" format key. DontPersist is set on
                    // every helper in this class, and the device is both the DSO and the only
                    // message object.
                    var helper = new BRAVEBEX.Intrusion.Common.IjournalProxy.JournalHelper()
                    {
                        MessageFormatProperty = "JournalJalvaroMessageFormatOnline",
                        MessageTypeProperty = "JournalJalvaroMessageType",
                        MsgPersistOption = BRAVEBEX.Intrusion.Common.JournalMessageContract.PersistMessage.DontPersist,
                        DSO = device,
                        MessageObjects = new List<INotifier> { device }
                    };

                    // "Object" holds the device's Name entry. MessageTime is local time as
                    // invariant text, and MessageUtc is a DateTime from a separate DateTime.Now
                    // call, so the two readings can differ by the time between the calls.
                    var msgParameters = new Dictionary<string, object> { { "Object", device["Name"] }, { "PrimaryObject", device }, { "MessageTime", DateTime.Now.ToString(CultureInfo.InvariantCulture) }, { "MessageUtc", DateTime.Now.ToUniversalTime() } };


                    // The dictionary is handed to the helper by reference. It is not copied.
                    helper.MsgFormatParameterDictionary = msgParameters;

                    // This goes through the override below, which forwards the helper to the base
                    // component unchanged.
                    JournalMessage(helper);
                    // The dictionary is emptied only after JournalMessage returns, so the journal
                    // call sees every entry.
                    helper.MsgFormatParameterDictionary.Clear();

                }
            }
            catch (ArgumentException ex)
            {
                // The log text names JournalEvents.Online as the source.
                string msg = string.Format(CultureInfo.InvariantCulture, "Exception: JournalEvents.Online().Exception Details: {0}", ex.Message);
                Helper.WriteErrorLog(msg);
                Helper.WriteTraceLog(msg);
            }
        }

        /// <summary>
        /// Journals a CrossFire "offline" event.
        /// </summary>
        /// <param name="primaryDsoObject">The primary dso object.</param>
        public void Offline(object primaryDsoObject)
        {
            // This has the same structure as Online. The only differences are the "Offline" format
            // key and the log source text.
            try
            {
                if (primaryDsoObject != null)
                {
                    var device = (DataServiceObject)primaryDsoObject;

                    // Only MessageFormatProperty differs from the Online helper.
                    var helper = new BRAVEBEX.Intrusion.Common.IjournalProxy.JournalHelper()
                    {
                        MessageFormatProperty = "JournalJalvaroMessageFormatOffline",
                        MessageTypeProperty = "JournalJalvaroMessageType",
                        MsgPersistOption = BRAVEBEX.Intrusion.Common.JournalMessageContract.PersistMessage.DontPersist,
                        DSO = device,
                        MessageObjects = new List<INotifier> { device }
                    };

                    // The parameters match Online's: the name under "Object", the device itself,
                    // and the local and UTC times.
                    var msgParameters = new Dictionary<string, object> { { "Object", device["Name"] }, { "PrimaryObject", device }, { "MessageTime", DateTime.Now.ToString(CultureInfo.InvariantCulture) }, { "MessageUtc", DateTime.Now.ToUniversalTime() } };


                    helper.MsgFormatParameterDictionary = msgParameters;

                    // This is journaled through the same override as every other method here.
                    JournalMessage(helper);
                    helper.MsgFormatParameterDictionary.Clear();

                }
            }
            catch (ArgumentException ex)
            {
                // The log names JournalEvents.Offline.
                string msg = string.Format(CultureInfo.InvariantCulture, "Exception: JournalEvents.Offline().Exception Details: {0}", ex.Message);
                Helper.WriteErrorLog(msg);
                Helper.WriteTraceLog(msg);
            }
        }

        /// <summary>
        /// Journals a CrossFire "online" event.
        /// </summary>
        /// <param name="primaryDsoObject">The primary dso object.</param>
        /// <param name="message">message.</param>
        public void JournalOnline(object primaryDsoObject, string message)
        {
            // This uses the same "Online" format key as Online, but the parameters are laid out
            // differently.
            try
            {
                // Only the object is null-checked. A null message is still journaled, as a null
                // "Object" value.
                if (primaryDsoObject != null)
                {
                    var device = (DataServiceObject)primaryDsoObject;

                    // The helper is the same as Online's, with DSO and the message object both set
                    // to the device.
                    var helper = new BRAVEBEX.Intrusion.Common.IjournalProxy.JournalHelper()
                    {
                        MessageFormatProperty = "JournalJalvaroMessageFormatOnline",
                        MessageTypeProperty = "JournalJalvaroMessageType",
                        MsgPersistOption = BRAVEBEX.Intrusion.Common.JournalMessageContract.PersistMessage.DontPersist,
                        DSO = device,
                        MessageObjects = new List<INotifier> { device }
                    };

                    // Here "Object" carries the caller's message, and the device name moves to
                    // "PrimaryDsoObjectName". For example, message "link restored" on a device
                    // named "ES1" gives Object = "link restored" and PrimaryDsoObjectName = "ES1".
                    var msgParameters = new Dictionary<string, object> { { "Object", message }, { "PrimaryDsoObjectName", device["Name"] }, { "PrimaryObject", device }, { "MessageTime", DateTime.Now.ToString(CultureInfo.InvariantCulture) }, { "MessageUtc", DateTime.Now.ToUniversalTime() } };
                    helper.MsgFormatParameterDictionary = msgParameters;

                    // The dictionary holds five entries when journaled.
                    JournalMessage(helper);
                    helper.MsgFormatParameterDictionary.Clear();

                }
            }
            catch (ArgumentException ex)
            {
                // The log text is the same as Online's, so log lines from the two methods cannot
                // be told apart.
                string msg = string.Format(CultureInfo.InvariantCulture, "Exception: JournalEvents.Online().Exception Details: {0}", ex.Message);
                Helper.WriteErrorLog(msg);
                Helper.WriteTraceLog(msg);
            }
        }

        /// <summary>
        /// Journals a CrossFire "offline" event.
        /// </summary>
        /// <param name="primaryDsoObject">The primary dso object.</param>
        /// <param name="message">message.</param>
        public void JournalOffline(object primaryDsoObject, string message)
        {
            // This is the "Offline" counterpart of JournalOnline, with the caller's message under
            // "Object".
            try
            {
                if (primaryDsoObject != null)
                {
                    var device = (DataServiceObject)primaryDsoObject;

                    // It uses the same "Offline" format key as Offline.
                    var helper = new BRAVEBEX.Intrusion.Common.IjournalProxy.JournalHelper()
                    {
                        MessageFormatProperty = "JournalJalvaroMessageFormatOffline",
                        MessageTypeProperty = "JournalJalvaroMessageType",
                        MsgPersistOption = BRAVEBEX.Intrusion.Common.JournalMessageContract.PersistMessage.DontPersist,
                        DSO = device,
                        MessageObjects = new List<INotifier> { device }
                    };

                    // The device name goes under "PrimaryDsoObjectName" while "Object" holds the
                    // message text.
                    var msgParameters = new Dictionary<string, object> { { "Object", message }, { "PrimaryDsoObjectName", device["Name"] }, { "PrimaryObject", device }, { "MessageTime", DateTime.Now.ToString(CultureInfo.InvariantCulture) }, { "MessageUtc", DateTime.Now.ToUniversalTime() } };
                    helper.MsgFormatParameterDictionary = msgParameters;

                    JournalMessage(helper);
                    helper.MsgFormatParameterDictionary.Clear();

                }
            }
            catch (ArgumentException ex)
            {
                // The log text matches Offline's.
                string msg = string.Format(CultureInfo.InvariantCulture, "Exception: JournalEvents.Offline().Exception Details: {0}", ex.Message);
                Helper.WriteErrorLog(msg);
                Helper.WriteTraceLog(msg);
            }
        }

        /// <summary>
        /// Synchronization message
        /// </summary>
        /// <param name="primaryDsoObject">The primary dso object.</param>
        /// <param name="state">state.</param>
        public void SyncMsg(object primaryDsoObject, PersonnelSyncState state)
        {
            // Only ArgumentException is handled here. A non-DataServiceObject argument throws from
            // the cast and reaches the caller.
            try
            {
                if (primaryDsoObject != null)
                {
                    // Cast as in the other journal methods.
                    var device = (DataServiceObject)primaryDsoObject;

                    // The format key is the sync-message one. Everything else on the helper
                    // matches the other methods.
                    var helper = new BRAVEBEX.Intrusion.Common.IjournalProxy.JournalHelper()
                    {
                        MessageFormatProperty = "JournalJalvaroMessageFormatSyncMsg",
                        MessageTypeProperty = "JournalJalvaroMessageType",
                        MsgPersistOption = BRAVEBEX.Intrusion.Common.JournalMessageContract.PersistMessage.DontPersist,
                        DSO = device,
                        MessageObjects = new List<INotifier> { device }
                    };

                    // "SyncType" is the enum's ToString: the member name for a defined value, or
                    // its number otherwise.
                    var msgParameters = new Dictionary<string, object> { { "Object", device["Name"] }, { "SyncType", state.ToString() }, { "PrimaryObject", device }, { "MessageTime", DateTime.Now.ToString(CultureInfo.InvariantCulture) }, { "MessageUtc", DateTime.Now.ToUniversalTime() } };
                    helper.MsgFormatParameterDictionary = msgParameters;
                    // The dictionary is emptied after journaling, as elsewhere.
                    JournalMessage(helper);
                    helper.MsgFormatParameterDictionary.Clear();
                }
            }
            catch (ArgumentException ex)
            {
                // The log names JournalEvents.SyncMsg.
                string msg = string.Format(CultureInfo.InvariantCulture, "Exception: JournalEvents.SyncMsg().Exception Details: {0}", ex.Message);
                Helper.WriteErrorLog(msg);
                Helper.WriteTraceLog(msg);
            }
        }

        /// <summary>
        /// Emergency Command Journal methods
        /// </summary>
        /// <param name="primaryDsoObject">The primary dso object.</param>
        /// <param name="state">state.</param>
        public void EmergencyCommandJournal(object primaryDsoObject, EmergencyReCallStateEnum state)
        {
            // This journals the result of an emergency command under the "EmergencyCmd" format
            // key, which EmergencyCmd below also uses.
            try
            {
                // Only a null argument is filtered out. A non-elevator object passes this check.
                if (primaryDsoObject != null)
                {
                    // The "as" cast yields null when the object is not a JalvaroElevatorObject.
                    // That null is then used as the DSO and the message object.
                    JalvaroElevatorObject es = (DataServiceObject)primaryDsoObject as JalvaroElevatorObject;

                    // DSO and the single message object are the cast result.
                    var helper = new BRAVEBEX.Intrusion.Common.IjournalProxy.JournalHelper()
                    {
                        MessageFormatProperty = "EmergencyCmd",
                        MessageTypeProperty = "JournalJalvaroMessageType",
                        MsgPersistOption = BRAVEBEX.Intrusion.Common.JournalMessageContract.PersistMessage.DontPersist,
                        DSO = es,
                        MessageObjects = new List<INotifier> { es }
                    };

                    // The status text starts empty, and each of the three independent checks can
                    // replace it. Any state other than On, Off or Failed journals an empty status.
                    string emergencyCmdStatus = string.Empty;
                    if (state == EmergencyReCallStateEnum.On)
                    {
                        // For On, the text comes from the elevator object's own EmergencyONText,
                        // not from the event that triggered the command.
                        emergencyCmdStatus = es.EmergencyONText;
                    }

                    if (state == EmergencyReCallStateEnum.Off)
                    {
                        // For Off, the object's EmergencyOFFText is used.
                        emergencyCmdStatus = es.EmergencyOFFText;
                    }

                    if (state == EmergencyReCallStateEnum.Failed)
                    {
                        // Failed uses a fixed English sentence rather than a text stored on the
                        // object.
                        emergencyCmdStatus = "Couldn't send Emergency Recall Command";
                    }

                    // No name entry is included here, unlike most other methods. The format gets
                    // the status text, the object and the two times.
                    var msgParameters = new Dictionary<string, object> { { "TagEmergencyCmd", emergencyCmdStatus }, { "PrimaryObject", es }, { "MessageTime", DateTime.Now.ToString(CultureInfo.InvariantCulture) }, { "MessageUtc", DateTime.Now.ToUniversalTime() } };

                    helper.MsgFormatParameterDictionary = msgParameters;

                    // This is the shared journal path.
                    JournalMessage(helper);
                    helper.MsgFormatParameterDictionary.Clear();
                }
            }
            catch (ArgumentException ex)
            {
                // The log names JournalEvents.EmergencyCmd, the same text EmergencyCmd writes.
                string msg = string.Format(CultureInfo.InvariantCulture, "Exception: JournalEvents.EmergencyCmd().Exception Details: {0}", ex.Message);
                Helper.WriteErrorLog(msg);
                Helper.WriteTraceLog(msg);
            }
        }

        /// <summary>
        /// Unrestricted zone command Journal methods
        /// </summary>
        /// <param name="primaryDsoObject">The primary dso object.</param>
        /// <param name="port">port.</param>
        /// <param name="portName">port name.</param>
        /// <param name="command">command.</param>
        /// <param name="callType">call type.</param>
        public void UnrestrictedZoneCommandJournal(object primaryDsoObject, int port, string portName, string command, CallType callType)
        {

            // This journals a command sent for an unrestricted zone port. Only ArgumentException
            // is handled.
            try
            {
                // Only null is filtered. The cast below yields null for any other type.
                if (primaryDsoObject != null)
                {

                    // The "as" cast gives null when the object is not a JalvaroElevatorObject.
                    // That null is then used as the DSO, the message object and PrimaryObject.
                    JalvaroElevatorObject es = (DataServiceObject)primaryDsoObject as JalvaroElevatorObject;

                    // The format key is "UnrestrictedZoneCommand".
                    var helper = new BRAVEBEX.Intrusion.Common.IjournalProxy.JournalHelper()
                    {
                        MessageFormatProperty = "UnrestrictedZoneCommand",
                        MessageTypeProperty = "JournalJalvaroMessageType",
                        MsgPersistOption = BRAVEBEX.Intrusion.Common.JournalMessageContract.PersistMessage.DontPersist,
                        DSO = es,
                        MessageObjects = new List<INotifier> { es }
                    };

                    // TagPrimaryObjectName is null when the object is not a
                    // JalvaroElevatorObject. The other entries still use es as given.
                    var msgParameters = new Dictionary<string, object> { { "TagCommand", command }, { "PrimaryObject", es }, { "TagPortType", portName }, { "TagPortNumber", port }, { "TagCallType", callType }, { "TagPrimaryObjectName", es?.Name }, { "MessageTime", DateTime.Now.ToString(CultureInfo.InvariantCulture) }, { "MessageUtc", DateTime.Now.ToUniversalTime() } };

                    
                    // The parameters keep their types: TagPortNumber is the boxed int and
                    // TagCallType is the enum value itself, not text as in CallTypeMsg.
                    helper.MsgFormatParameterDictionary = msgParameters;

                    // This goes through the shared override.
                    JournalMessage(helper);
                    helper.MsgFormatParameterDictionary.Clear();
                }
            }
            catch (ArgumentException ex)
            {
                // The log text names EmergencyCmd, so these entries read the same as that
                // method's.
                string msg = string.Format(CultureInfo.InvariantCulture, "Exception: JournalEvents.EmergencyCmd().Exception Details: {0}", ex.Message);
                Helper.WriteErrorLog(msg);
                Helper.WriteTraceLog(msg);
            }
        }

        /// <summary>
        /// Calltypes message
        /// </summary>
        /// <param name="primaryDsoObject">The primary dso object.</param>
        /// <param name="type">type.</param>
        /// <param name="stateCode">state code.</param>
        /// <param name="terminalID">terminal identifier.</param>
        /// <param name="port">port.</param>
        public void CallTypeMsg(object primaryDsoObject, CallType type, string stateCode, string terminalID, string port)
        {
            // This journals a call-type message for a device, with terminal and port details. Only
            // ArgumentException is handled.
            try
            {
                // The string arguments are not checked. Null values go into the dictionary as
                // null.
                if (primaryDsoObject != null)
                {
                    // The cast throws for a non-DataServiceObject, and that exception reaches the
                    // caller.
                    var device = (DataServiceObject)primaryDsoObject;

                    // The format key is the call-type one. The device is the DSO and the only
                    // message object.
                    var helper = new BRAVEBEX.Intrusion.Common.IjournalProxy.JournalHelper()
                    {
                        MessageFormatProperty = "JournalJalvaroMessageFormatCallType",
                        MessageTypeProperty = "JournalJalvaroMessageType",
                        MsgPersistOption = BRAVEBEX.Intrusion.Common.JournalMessageContract.PersistMessage.DontPersist,
                        DSO = device,
                        MessageObjects = new List<INotifier> { device }
                    };

                    // "User" holds the device's Name entry, and CallType is the enum's text. The
                    // keys are compared case-sensitively, so the lower-case "stateCode" key is
                    // distinct from "StateCode"; renaming or recasing a key changes what the
                    // journal call receives.
                    var msgParameters = new Dictionary<string, object> { { "User", device["Name"] }, { "CallType", type.ToString() }, { "PrimaryObject", device }, { "MessageTime", DateTime.Now.ToString(CultureInfo.InvariantCulture) }, { "MessageUtc", DateTime.Now.ToUniversalTime() }, { "stateCode", stateCode }, { "TerminalID", terminalID }, { "Port", port } };

                    helper.MsgFormatParameterDictionary = msgParameters;

                    // The dictionary is journaled with eight entries.
                    JournalMessage(helper);
                    helper.MsgFormatParameterDictionary.Clear();

                }
            }
            catch (ArgumentException ex)
            {
                // The log names JournalEvents.CallTypeMsg.
                string msg = string.Format(CultureInfo.InvariantCulture, "Exception: JournalEvents.CallTypeMsg().Exception Details: {0}", ex.Message);
                Helper.WriteErrorLog(msg);
                Helper.WriteTraceLog(msg);
            }
        }

        /// <summary>
        /// Calltypes message for direct call
        /// </summary>
        /// <param name="primaryDsoObject">The primary dso object.</param>
        /// <param name="type">type.</param>
        /// <param name="stateCode">state code.</param>
        /// <param name="terminalID">terminal identifier.</param>
        /// <param name="port">port.</param>
        /// <param name="destinationFloor">destination floor.</param>
        public void CallTypeMsgDirectCall(object primaryDsoObject, CallType type, string stateCode, string terminalID, string port, string destinationFloor)
        {
            // This is the same as CallTypeMsg plus a destination floor, journaled under the
            // direct-call format key.
            try
            {
                // A null device journals nothing.
                if (primaryDsoObject != null)
                {
                    var device = (DataServiceObject)primaryDsoObject;

                    // Only the format key differs from CallTypeMsg.
                    var helper = new BRAVEBEX.Intrusion.Common.IjournalProxy.JournalHelper()
                    {
                        MessageFormatProperty = "JournalJalvaroMessageFormatCallTypeDirectCall",
                        MessageTypeProperty = "JournalJalvaroMessageType",
                        MsgPersistOption = BRAVEBEX.Intrusion.Common.JournalMessageContract.PersistMessage.DontPersist,
                        DSO = device,
                        MessageObjects = new List<INotifier> { device }
                    };

                    // The entries are CallTypeMsg's eight plus "DestinationFloor", passed through
                    // as given.
                    var msgParameters = new Dictionary<string, object> { { "User", device["Name"] }, { "CallType", type.ToString() }, { "PrimaryObject", device }, { "MessageTime", DateTime.Now.ToString(CultureInfo.InvariantCulture) }, { "MessageUtc", DateTime.Now.ToUniversalTime() }, { "stateCode", stateCode }, { "TerminalID", terminalID }, { "Port", port }, { "DestinationFloor", destinationFloor } };

                    helper.MsgFormatParameterDictionary = msgParameters;

                    // This is the shared journal path.
                    JournalMessage(helper);
                    helper.MsgFormatParameterDictionary.Clear();

                }
            }
            catch (ArgumentException ex)
            {
                // The log text is the same as CallTypeMsg's.
                string msg = string.Format(CultureInfo.InvariantCulture, "Exception: JournalEvents.CallTypeMsg().Exception Details: {0}", ex.Message);
                Helper.WriteErrorLog(msg);
                Helper.WriteTraceLog(msg);
            }
        }

        /// <summary>
        /// Emergency Cmd Message
        /// </summary>
        /// <param name="primaryDsoObject">The primary dso object.</param>
        /// <param name="emergencyCmd">emergency command.</param>
        public void EmergencyCmd(object primaryDsoObject, string emergencyCmd)
        {
            // This journals caller-supplied emergency text under the same "EmergencyCmd" key that
            // EmergencyCommandJournal uses.
            try
            {
                // Only the object is checked. A null command text is journaled as null.
                if (primaryDsoObject != null)
                {
                    // The direct cast means any DataServiceObject is accepted here, not just
                    // elevator objects as in EmergencyCommandJournal.
                    var device = (DataServiceObject)primaryDsoObject;

                    // DSO and the message object are the device.
                    var helper = new BRAVEBEX.Intrusion.Common.IjournalProxy.JournalHelper()
                    {
                        MessageFormatProperty = "EmergencyCmd",
                        MessageTypeProperty = "JournalJalvaroMessageType",
                        MsgPersistOption = BRAVEBEX.Intrusion.Common.JournalMessageContract.PersistMessage.DontPersist,
                        DSO = device,
                        MessageObjects = new List<INotifier> { device }
                    };

                    // The text goes in unchanged as "TagEmergencyCmd", with the device and the two
                    // times.
                    var msgParameters = new Dictionary<string, object> { { "TagEmergencyCmd", emergencyCmd }, { "PrimaryObject", device }, { "MessageTime", DateTime.Now.ToString(CultureInfo.InvariantCulture) }, { "MessageUtc", DateTime.Now.ToUniversalTime() } };

                    helper.MsgFormatParameterDictionary = msgParameters;

                    // This is the shared journal path.
                    JournalMessage(helper);
                    helper.MsgFormatParameterDictionary.Clear();
                }
            }
            catch (ArgumentException ex)
            {
                // The log names JournalEvents.EmergencyCmd.
                string msg = string.Format(CultureInfo.InvariantCulture, "Exception: JournalEvents.EmergencyCmd().Exception Details: {0}", ex.Message);
                Helper.WriteErrorLog(msg);
                Helper.WriteTraceLog(msg);
            }
        }

        /// <summary>
        /// Journal Jalvaro Active Timings
        /// </summary>
        /// <param name="primaryDsoObject">The primary dso object.</param>
        /// <param name="activeTimings">list of timings.</param>
        public void JournalJalvaroActiveTimings(object primaryDsoObject, string activeTimings)
        {
            // This journals a text list of active timings for a device. Only ArgumentException is
            // handled.
            try
            {
                // A null object journals nothing.
                if (primaryDsoObject != null)
                {
                    // The cast throws for other types.
                    var device = (DataServiceObject)primaryDsoObject;

                    // This uses the active-timings format key.
                    var helper = new BRAVEBEX.Intrusion.Common.IjournalProxy.JournalHelper()
                    {
                        MessageFormatProperty = "JournalJalvaroMessageFormatforActiveTimings",
                        MessageTypeProperty = "JournalJalvaroMessageType",
                        MsgPersistOption = BRAVEBEX.Intrusion.Common.JournalMessageContract.PersistMessage.DontPersist,
                        DSO = device,
                        MessageObjects = new List<INotifier> { device }
                    };

                    // "TAG_PrimaryObjectName" holds the device object itself, not its Name entry,
                    // and no "PrimaryObject" key is added.
                    var msgParameters = new Dictionary<string, object> { { "TagActiveTiming", activeTimings }, { "TAG_PrimaryObjectName", device }, { "MessageTime", DateTime.Now.ToString(CultureInfo.InvariantCulture) }, { "MessageUtc", DateTime.Now.ToUniversalTime() } };

                    helper.MsgFormatParameterDictionary = msgParameters;

                    // This is the shared journal path.
                    JournalMessage(helper);
                    helper.MsgFormatParameterDictionary.Clear();

                }
            }
            catch (ArgumentException ex)
            {
                // The log names JournalJalvaroActiveTimings.
                string msg = string.Format(CultureInfo.InvariantCulture, "Exception: JournalEvents.JournalJalvaroActiveTimings().Exception Details: {0}", ex.Message);
                Helper.WriteErrorLog(msg);
                Helper.WriteTraceLog(msg);
            }
        }

        /// <summary>
        /// Car allocation message
        /// </summary>
        /// <param name="personnel">personnel.</param>
        /// <param name="ESName">es name.</param>
        /// <param name="origin">origin.</param>
        /// <param name="destination">destination.</param>
        public void CarAllocationWithPersonnelTypeMsg(object personnel, string ESName, JalvaroZoneFloorMap origin, JalvaroZoneFloorMap destination)
        {
            // This journals a car allocation with the personnel record as the primary object and
            // zone-floor maps for origin and destination. An overload taking JalvaroElevatorZone
            // appears further down.
            try
            {
                // Only personnel is checked. A null origin or destination throws
                // NullReferenceException when the dictionary is built, and that exception is not
                // caught here.
                if (personnel != null)
                {
                    // The personnel object must be a DataServiceObject, or the cast throws.
                    var device = (DataServiceObject)personnel;

                    // The personnel record, not the elevator, is the DSO and the message object.
                    var helper = new BRAVEBEX.Intrusion.Common.IjournalProxy.JournalHelper()
                    {
                        MessageFormatProperty = "JournalJalvaroMessageFormatCarAllocationWithPersonnel",
                        MessageTypeProperty = "JournalJalvaroMessageType",
                        MsgPersistOption = BRAVEBEX.Intrusion.Common.JournalMessageContract.PersistMessage.DontPersist,
                        DSO = device,
                        MessageObjects = new List<INotifier> { device }
                    };

                    // Origin is read through its Name property, and the destination through its
                    // "Name" indexer entry. The elevator is given only by the ESName string.
                    var msgParameters = new Dictionary<string, object>
                    {
                        { "PrimaryDsoObjectName", device["Name"] }, { "PrimaryObject", device }, { "Origin", origin.Name }, { "ElevatorName", ESName }, { "SecondaryDsoObjectName", destination["Name"] }, { "SecondaryObject", destination }, { "MessageTime", DateTime.Now.ToString(CultureInfo.InvariantCulture) }, { "MessageUtc", DateTime.Now.ToUniversalTime() }
                    };

                    helper.MsgFormatParameterDictionary = msgParameters;

                    // This is the shared journal path.
                    JournalMessage(helper);
                    helper.MsgFormatParameterDictionary.Clear();

                }
            }
            catch (ArgumentException ex)
            {
                // The log names CarAllocationWithPersonnelTypeMsg.
                string msg = string.Format(CultureInfo.InvariantCulture, "Exception: JournalEvents.CarAllocationWithPersonnelTypeMsg().Exception Details: {0}", ex.Message);
                Helper.WriteErrorLog(msg);
                Helper.WriteTraceLog(msg);
            }
        }

        /// <summary>
        /// Car allocation message with personnel name
        /// </summary>
        /// <param name="personnel">personnel.</param>
        /// <param name="esObject">es object.</param>
        /// <param name="origin">origin.</param>
        /// <param name="destination">destination.</param>
        public void CarAllocationWithPersonnelNameTypeMsg(string personnel, ElevatorSystem esObject, JalvaroZoneFloorMap origin, JalvaroZoneFloorMap destination)
        {
            // This variant takes the person as a plain name string and makes the elevator the
            // primary object.
            try
            {
                // Only the name is null-checked. esObject is dereferenced without a check.
                if (personnel != null)
                {
                    // The elevator object is fetched from the cache by the system's ObjectID. The
                    // same reference then fills both DSO and MessageObjects.
                    JalvaroElevatorObject es = JalvaroElevatorSystem.FindElevatorSystemObjectfromCache(esObject.ObjectID);
                    var device = (DataServiceObject)es;

                    // This uses the personnel-name format key.
                    var helper = new BRAVEBEX.Intrusion.Common.IjournalProxy.JournalHelper()
                    {
                        MessageFormatProperty = "JournalJalvaroMessageFormatCarAllocationWithPersonnelName",
                        MessageTypeProperty = "JournalJalvaroMessageType",
                        MsgPersistOption = BRAVEBEX.Intrusion.Common.JournalMessageContract.PersistMessage.DontPersist,
                        DSO = device,
                        MessageObjects = new List<INotifier> { es }
                    };

                    // "Personnel_Name" carries the string as passed. Origin and destination are
                    // read as in the overload above.
                    var msgParameters = new Dictionary<string, object> {{ "PrimaryDsoObjectName", device["Name"] }, { "PrimaryObject", es }, { "Origin", origin.Name }, { "Personnel_Name", personnel }, { "SecondaryDsoObjectName", destination["Name"] }, { "SecondaryObject", destination }, { "MessageTime", DateTime.Now.ToString(CultureInfo.InvariantCulture) }, { "MessageUtc", DateTime.Now.ToUniversalTime() } };

                    helper.MsgFormatParameterDictionary = msgParameters;

                    // This is the shared journal path.
                    JournalMessage(helper);
                    helper.MsgFormatParameterDictionary.Clear();

                }
            }
            catch (ArgumentException ex)
            {
                // The log text is the same as CarAllocationWithPersonnelTypeMsg's.
                string msg = string.Format(CultureInfo.InvariantCulture, "Exception: JournalEvents.CarAllocationWithPersonnelTypeMsg().Exception Details: {0}", ex.Message);
                Helper.WriteErrorLog(msg);
                Helper.WriteTraceLog(msg);
            }
        }
        
        /// <summary>
        /// Access message with personnel details
        /// </summary>
        /// <param name="personnel">personnel.</param>
        /// <param name="esObject">es object.</param>
        /// <param name="liveReportingAccess">live reporting access.</param>
        /// <param name="origin">origin.</param>
        /// <param name="destination">destination.</param>
        public void AccessMessageWithPersonalObject(object personnel, ElevatorSystem esObject, LiveReportingAccess liveReportingAccess, DataServiceObject origin = null, DataServiceObject destination = null, string companyName = null)
        {
            // This journals a live-reporting access record together with the personnel object.
            // Only ArgumentException is handled.
            try
            {
                // personnel is the gate, while esObject is used without a check.
                if (personnel != null)
                {
                    // The cached elevator object becomes the primary object.
                    JalvaroElevatorObject es = JalvaroElevatorSystem.FindElevatorSystemObjectfromCache(esObject.ObjectID);
                    var device = (DataServiceObject)es;

                    // This uses the access-with-personal-object format key.
                    var helper = new BRAVEBEX.Intrusion.Common.IjournalProxy.JournalHelper()
                    {
                        MessageFormatProperty = "JournalJalvaroMessageFormatAccessWithPersonalObject",
                        MessageTypeProperty = "JournalJalvaroMessageType",
                        MsgPersistOption = BRAVEBEX.Intrusion.Common.JournalMessageContract.PersistMessage.DontPersist,
                        DSO = device,
                        MessageObjects = new List<INotifier> { es }
                    };

                    // The personnel object must be a DataServiceObject, or the cast throws.
                    DataServiceObject p = (DataServiceObject)personnel;

                    // TagPrimaryObjectName and TagSecondaryObjectName hold the objects themselves,
                    // not their names. The company tag is "- Company: " followed by the name, for
                    // example "- Company: Q" for companyName "Q", and it is empty for null or "".
                    var msgParameters = new Dictionary<string, object> { { "PrimaryDsoObjectName", device["Name"] }, { "PrimaryObject", es }, { "TagPrimaryObjectName", es }, { "TagOrigin", liveReportingAccess.Origin }, { "TagDestination", liveReportingAccess.Destination }, { "TagDateTime", liveReportingAccess.DateAndTime }, { "TagAction", liveReportingAccess.Action }, { "SecondaryDsoObjectName", p["Name"] }, { "SecondaryObject", p }, { "TagSecondaryObjectName", p }, { "MessageTime", DateTime.Now.ToString(CultureInfo.InvariantCulture) }, { "MessageUtc", DateTime.Now.ToUniversalTime() }, { "TagBankName", liveReportingAccess.BankName }, { "TagCompanyName", !string.IsNullOrEmpty(companyName) ? ("- Company: " + companyName) : string.Empty } };

                    // Third and fourth objects are added only when supplied, so the dictionary
                    // never carries a null for them.
                    if (origin != null)
                    {
                        msgParameters.Add("ThirdObject", origin);
                    }

                    // The same rule applies to the destination.
                    if (destination != null)
                    {
                        msgParameters.Add("FourthObject", destination);
                    }

                    helper.MsgFormatParameterDictionary = msgParameters;

                    // This is the shared journal path.
                    JournalMessage(helper);
                    helper.MsgFormatParameterDictionary.Clear();

                }
            }
            catch (ArgumentException ex)
            {
                // The log names AccessMessageWithPersonalObject.
                string msg = string.Format(CultureInfo.InvariantCulture, "Exception: JournalEvents.AccessMessageWithPersonalObject().Exception Details: {0}", ex.Message);
                Helper.WriteErrorLog(msg);
                Helper.WriteTraceLog(msg);
            }
        }
        
        /// <summary>
        /// Access Message With Personal Details
        /// </summary>
        /// <param name="esObject">es object.</param>
        /// <param name="liveReportingAccess">live reporting access.</param>
        /// <param name="origin">origin.</param>
        /// <param name="destination">destination.</param>
        public void AccessMessageWithPersonalDetails(ElevatorSystem esObject, LiveReportingAccess liveReportingAccess, DataServiceObject origin = null, DataServiceObject destination = null)
        {
            // This journals an access record whose person is known only by the name fields in the
            // report.
            try
            {
                // esObject is the gate, and a null report throws when its fields are read.
                if (esObject != null)
                {
                    // The cached elevator object is the primary object.
                    JalvaroElevatorObject es = JalvaroElevatorSystem.FindElevatorSystemObjectfromCache(esObject.ObjectID);
                    var device = (DataServiceObject)es;

                    // This uses the access-with-personal-details format key.
                    var helper = new BRAVEBEX.Intrusion.Common.IjournalProxy.JournalHelper()
                    {
                        MessageFormatProperty = "JournalJalvaroMessageFormatAccessWithPersonalDetails",
                        MessageTypeProperty = "JournalJalvaroMessageType",
                        MsgPersistOption = BRAVEBEX.Intrusion.Common.JournalMessageContract.PersistMessage.DontPersist,
                        DSO = device,
                        MessageObjects = new List<INotifier> { es }
                    };

                    // The name is built as "Last, First", with "(Dept)" appended directly when
                    // Dept is neither null nor empty. For example, Doe, Jan and Ops give "Doe,
                    // Jan(Ops)", and an empty Dept gives "Doe, Jan". A null LastName concatenates
                    // as empty, giving ", Jan".
                    string personnelName = liveReportingAccess.LastName + ", " + liveReportingAccess.FirstName + ((liveReportingAccess.Dept == null || (liveReportingAccess.Dept != null && liveReportingAccess.Dept == string.Empty)) ? string.Empty : "(" + liveReportingAccess.Dept + ")");

                    // The built name goes under "TagPersonnelName", and the report's origin,
                    // destination, time, action and bank are passed as they are.
                    var msgParameters = new Dictionary<string, object> { { "PrimaryDsoObjectName", device["Name"] }, { "PrimaryObject", es }, { "TagPrimaryObjectName", es }, { "TagOrigin", liveReportingAccess.Origin }, { "TagDestination", liveReportingAccess.Destination }, { "TagDateTime", liveReportingAccess.DateAndTime }, { "TagAction", liveReportingAccess.Action }, { "TagPersonnelName", personnelName }, { "MessageTime", DateTime.Now.ToString(CultureInfo.InvariantCulture) }, { "MessageUtc", DateTime.Now.ToUniversalTime() }, { "TagBankName", liveReportingAccess.BankName } };

                    // This is added only when supplied.
                    if (origin != null)
                    {
                        msgParameters.Add("ThirdObject", origin);
                    }

                    // This is added only when supplied.
                    if (destination != null)
                    {
                        msgParameters.Add("FourthObject", destination);
                    }

                    helper.MsgFormatParameterDictionary = msgParameters;

                    // This is the shared journal path.
                    JournalMessage(helper);
                    helper.MsgFormatParameterDictionary.Clear();

                }
            }
            catch (ArgumentException ex)
            {
                // The log names AccessMessageWithPersonalDetails.
                string msg = string.Format(CultureInfo.InvariantCulture, "Exception: JournalEvents.AccessMessageWithPersonalDetails().Exception Details: {0}", ex.Message);
                Helper.WriteErrorLog(msg);
                Helper.WriteTraceLog(msg);
            }
        }

        /// <summary>
        /// Access Message Without Personal Details
        /// </summary>
        /// <param name="esObject">es object.</param>
        /// <param name="liveReportingAccess">live reporting access.</param>
        /// <param name="origin">origin.</param>
        /// <param name="destination">destination.</param>
        public void AccessMessageWithoutPersonalDetails(ElevatorSystem esObject, LiveReportingAccess liveReportingAccess, DataServiceObject origin = null, DataServiceObject destination = null)
        {
            // This journals an access record that carries no person information.
            try
            {
                // esObject is the gate.
                if (esObject != null)
                {
                    // The cached elevator object is the primary object.
                    JalvaroElevatorObject es = JalvaroElevatorSystem.FindElevatorSystemObjectfromCache(esObject.ObjectID);
                    var device = (DataServiceObject)es;

                    // This uses the access-without-personal-details format key.
                    var helper = new BRAVEBEX.Intrusion.Common.IjournalProxy.JournalHelper()
                    {
                        MessageFormatProperty = "JournalJalvaroMessageFormatAccessWithoutPersonalDetails",
                        MessageTypeProperty = "JournalJalvaroMessageType",
                        MsgPersistOption = BRAVEBEX.Intrusion.Common.JournalMessageContract.PersistMessage.DontPersist,
                        DSO = device,
                        MessageObjects = new List<INotifier> { es }
                    };

                    // This has the same entries as the personal-details variant, minus
                    // TagPersonnelName.
                    var msgParameters = new Dictionary<string, object> { { "PrimaryDsoObjectName", device["Name"] }, { "PrimaryObject", es }, { "TagPrimaryObjectName", es }, { "TagOrigin", liveReportingAccess.Origin }, { "TagDestination", liveReportingAccess.Destination }, { "TagDateTime", liveReportingAccess.DateAndTime }, { "TagAction", liveReportingAccess.Action }, { "MessageTime", DateTime.Now.ToString(CultureInfo.InvariantCulture) }, { "MessageUtc", DateTime.Now.ToUniversalTime() }, { "TagBankName", liveReportingAccess.BankName } };

                    // This is added only when supplied.
                    if (origin != null)
                    {
                        msgParameters.Add("ThirdObject", origin);
                    }

                    // This is added only when supplied.
                    if (destination != null)
                    {
                        msgParameters.Add("FourthObject", destination);
                    }

                    helper.MsgFormatParameterDictionary = msgParameters;

                    // This is the shared journal path.
                    JournalMessage(helper);
                    helper.MsgFormatParameterDictionary.Clear();

                }
            }
            catch (ArgumentException ex)
            {
                // The log names AccessMessageWithoutPersonalDetails.
                string msg = string.Format(CultureInfo.InvariantCulture, "Exception: JournalEvents.AccessMessageWithoutPersonalDetails().Exception Details: {0}", ex.Message);
                Helper.WriteErrorLog(msg);
                Helper.WriteTraceLog(msg);
            }
        }

        /// <summary>
        /// Car Allocation Message With Personnel Object
        /// </summary>
        /// <param name="personnel">personnel.</param>
        /// <param name="esObject">es object.</param>
        /// <param name="liveReportingCarAllocation">live reporting car allocation.</param>
        /// <param name="origin">origin.</param>
        /// <param name="destination">destination.</param>
        public void CarAllocationMessageWithPersonalObject(object personnel, ElevatorSystem esObject, LiveReportingCarAllocation liveReportingCarAllocation, DataServiceObject origin = null, DataServiceObject destination = null, string companyName = null)
        {
            // This journals a live-reporting car allocation together with the personnel object.
            try
            {
                // personnel is the gate, while esObject is dereferenced without a check.
                if (personnel != null)
                {
                    // The cached elevator object is the primary object.
                    JalvaroElevatorObject es = JalvaroElevatorSystem.FindElevatorSystemObjectfromCache(esObject.ObjectID);
                    var device = (DataServiceObject)es;

                    // This uses the car-allocation-with-personnel-object format key.
                    var helper = new BRAVEBEX.Intrusion.Common.IjournalProxy.JournalHelper()
                    {
                        MessageFormatProperty = "JournalJalvaroMessageFormatCarAllocationMsgWithPersonnelObject",
                        MessageTypeProperty = "JournalJalvaroMessageType",
                        MsgPersistOption = BRAVEBEX.Intrusion.Common.JournalMessageContract.PersistMessage.DontPersist,
                        DSO = device,
                        MessageObjects = new List<INotifier> { es }
                    };

                    // The cast throws for a non-DataServiceObject.
                    DataServiceObject p = (DataServiceObject)personnel;

                    // Unlike the access variant, TagSecondaryObjectName holds the Name entry, and
                    // the company name is quoted. For example, companyName "Q" gives "- Company:
                    // 'Q'", and null or "" gives an empty tag.
                    var msgParameters = new Dictionary<string, object> { { "PrimaryDsoObjectName", device["Name"] }, { "PrimaryObject", es }, { "TagPrimaryObjectName", es }, { "TagOrigin", liveReportingCarAllocation.Origin }, { "TagDestination", liveReportingCarAllocation.Destination }, { "TagDateTime", liveReportingCarAllocation.DateAndTime }, { "SecondaryDsoObjectName", p["Name"] }, { "SecondaryObject", p }, { "TagSecondaryObjectName", p["Name"] }, { "MessageTime", DateTime.Now.ToString(CultureInfo.InvariantCulture) }, { "MessageUtc", DateTime.Now.ToUniversalTime() }, { "TagBankName", liveReportingCarAllocation.BankName }, { "TagCompanyName", !string.IsNullOrEmpty(companyName) ? ("- Company: '" + companyName + "'") : string.Empty } };

                    // This is added only when supplied.
                    if (origin != null)
                    {
                        msgParameters.Add("ThirdObject", origin);
                    }

                    // This is added only when supplied.
                    if (destination != null)
                    {
                        msgParameters.Add("FourthObject", destination);
                    }

                    helper.MsgFormatParameterDictionary = msgParameters;

                    // This is the shared journal path.
                    JournalMessage(helper);
                    helper.MsgFormatParameterDictionary.Clear();

                }
            }
            catch (ArgumentException ex)
            {
                // The log names CarAllocationMessageWithPersonalObject.
                string msg = string.Format(CultureInfo.InvariantCulture, "Exception: JournalEvents.CarAllocationMessageWithPersonalObject().Exception Details: {0}", ex.Message);
                Helper.WriteErrorLog(msg);
                Helper.WriteTraceLog(msg);
            }
        }

        /// <summary>
        /// Car Allocation Message With Personal Details
        /// </summary>
        /// <param name="esObject">es object.</param>
        /// <param name="liveReportingCarAllocation">live reporting car allocation.</param>
        /// <param name="origin">origin.</param>
        /// <param name="destination">destination.</param>
        public void CarAllocationMessageWithPersonalDetails(ElevatorSystem esObject, LiveReportingCarAllocation liveReportingCarAllocation, DataServiceObject origin = null, DataServiceObject destination = null)
        {
            // This journals a car allocation whose person is given only by the report's name
            // fields.
            try
            {
                // esObject is the gate.
                if (esObject != null)
                {
                    // The cached elevator object is the primary object.
                    JalvaroElevatorObject es = JalvaroElevatorSystem.FindElevatorSystemObjectfromCache(esObject.ObjectID);
                    var device = (DataServiceObject)es;

                    // This uses the car-allocation-with-personnel-details format key.
                    var helper = new BRAVEBEX.Intrusion.Common.IjournalProxy.JournalHelper()
                    {
                        MessageFormatProperty = "JournalJalvaroMessageFormatCarAllocationMsgWithPersonnelDetails",
                        MessageTypeProperty = "JournalJalvaroMessageType",
                        MsgPersistOption = BRAVEBEX.Intrusion.Common.JournalMessageContract.PersistMessage.DontPersist,
                        DSO = device,
                        MessageObjects = new List<INotifier> { es }
                    };

                    // This follows the same rule as the access variant: "Last, First" plus
                    // "(Dept)" only for a non-empty Dept. For example, Doe, Jan and an empty Dept
                    // give "Doe, Jan".
                    string personalDetails = liveReportingCarAllocation.LastName + ", " + liveReportingCarAllocation.FirstName + ((liveReportingCarAllocation.Dept == null || (liveReportingCarAllocation.Dept != null && liveReportingCarAllocation.Dept == string.Empty)) ? string.Empty : "(" + liveReportingCarAllocation.Dept + ")");

                    // The built text goes under "TagPersonnelName".
                    var msgParameters = new Dictionary<string, object> { { "PrimaryDsoObjectName", device["Name"] }, { "PrimaryObject", es }, { "TagPrimaryObjectName", es }, { "TagOrigin", liveReportingCarAllocation.Origin }, { "TagDestination", liveReportingCarAllocation.Destination }, { "TagDateTime", liveReportingCarAllocation.DateAndTime }, { "TagPersonnelName", personalDetails }, { "MessageTime", DateTime.Now.ToString(CultureInfo.InvariantCulture) }, { "MessageUtc", DateTime.Now.ToUniversalTime() }, { "TagBankName", liveReportingCarAllocation.BankName } };

                    // This is added only when supplied.
                    if (origin != null)
                    {
                        msgParameters.Add("ThirdObject", origin);
                    }

                    // This is added only when supplied.
                    if (destination != null)
                    {
                        msgParameters.Add("FourthObject", destination);
                    }

                    helper.MsgFormatParameterDictionary = msgParameters;

                    // This is the shared journal path.
                    JournalMessage(helper);
                    helper.MsgFormatParameterDictionary.Clear();

                }
            }
            catch (ArgumentException ex)
            {
                // The log names CarAllocationMessageWithPersonalDetails.
                string msg = string.Format(CultureInfo.InvariantCulture, "Exception: JournalEvents.CarAllocationMessageWithPersonalDetails().Exception Details: {0}", ex.Message);
                Helper.WriteErrorLog(msg);
                Helper.WriteTraceLog(msg);
            }
        }

        /// <summary>
        /// Car Allocation Message Without Personal Details
        /// </summary>
        /// <param name="esObject">es object.</param>
        /// <param name="liveReportingCarAllocation">live reporting access.</param>
        /// <param name="origin">origin.</param>
        /// <param name="destination">destination.</param>
        public void CarAllocationMessageWithoutPersonalDetails(ElevatorSystem esObject, LiveReportingCarAllocation liveReportingCarAllocation, DataServiceObject origin = null,
        DataServiceObject destination = null)
        {
            // This journals a car allocation with no person information.
            try
            {
                // esObject is the gate.
                if (esObject != null)
                {
                    // The cached elevator object is the primary object.
                    JalvaroElevatorObject es = JalvaroElevatorSystem.FindElevatorSystemObjectfromCache(esObject.ObjectID);
                    var device = (DataServiceObject)es;

                    // This uses the car-allocation-without-personnel format key.
                    var helper = new BRAVEBEX.Intrusion.Common.IjournalProxy.JournalHelper()
                    {
                        MessageFormatProperty = "JournalJalvaroMessageFormatCarAllocationMsgWithoutPersonnel",
                        MessageTypeProperty = "JournalJalvaroMessageType",
                        MsgPersistOption = BRAVEBEX.Intrusion.Common.JournalMessageContract.PersistMessage.DontPersist,
                        DSO = device,
                        MessageObjects = new List<INotifier> { es }
                    };

                    // Origin, destination, time and bank come straight from the report.
                    var msgParameters = new Dictionary<string, object> { { "PrimaryDsoObjectName", device["Name"] }, { "PrimaryObject", es }, { "TagPrimaryObjectName", es }, { "TagOrigin", liveReportingCarAllocation.Origin }, { "TagDestination", liveReportingCarAllocation.Destination }, { "TagDateTime", liveReportingCarAllocation.DateAndTime }, { "MessageTime", DateTime.Now.ToString(CultureInfo.InvariantCulture) }, { "MessageUtc", DateTime.Now.ToUniversalTime() }, { "TagBankName", liveReportingCarAllocation.BankName } };

                    // This is added only when supplied.
                    if (origin != null)
                    {
                        msgParameters.Add("ThirdObject", origin);
                    }

                    // This is added only when supplied.
                    if (destination != null)
                    {
                        msgParameters.Add("FourthObject", destination);
                    }

                    helper.MsgFormatParameterDictionary = msgParameters;

                    // This is the shared journal path.
                    JournalMessage(helper);
                    helper.MsgFormatParameterDictionary.Clear();

                }
            }
            catch (ArgumentException ex)
            {
                // The log names CarAllocationMessageWithoutPersonalDetails.
                string msg = string.Format(CultureInfo.InvariantCulture, "Exception: JournalEvents.CarAllocationMessageWithoutPersonalDetails().Exception Details: {0}", ex.Message);
                Helper.WriteErrorLog(msg);
                Helper.WriteTraceLog(msg);
            }
        }

        /// <summary>
        /// Failed Allocation Message
        /// </summary>
        /// <param name="esObject">es object.</param>
        /// <param name="liveReportingFailedCarAllocation">live reporting failed car allocation.</param>
        /// <param name="destination">destination.</param>
        public void FailedAllocationMessage(ElevatorSystem esObject, LiveReportingFailedCarAllocation liveReportingFailedCarAllocation, DataServiceObject personnel = null, DataServiceObject origin = null, DataServiceObject destination = null, string companyName = null)
        {
            // This journals a failed allocation, choosing the format and the extra tags from the
            // report's Type text.
            try
            {
                // esObject is the gate. The report itself is not checked.
                if (esObject != null)
                {
                    // The cached elevator object is the primary object.
                    JalvaroElevatorObject es = JalvaroElevatorSystem.FindElevatorSystemObjectfromCache(esObject.ObjectID);
                    var device = (DataServiceObject)es;

                    // No format key is set here. It is assigned only inside the switch below.
                    var helper = new BRAVEBEX.Intrusion.Common.IjournalProxy.JournalHelper()
                    {
                        MessageTypeProperty = "JournalJalvaroMessageType",
                        MsgPersistOption = BRAVEBEX.Intrusion.Common.JournalMessageContract.PersistMessage.DontPersist,
                        DSO = device,
                        MessageObjects = new List<INotifier> { es }
                    };

                    // The person text stays empty unless the report carries a personnel number.
                    string personanlDetails = string.Empty;

                    if (!string.IsNullOrEmpty(liveReportingFailedCarAllocation.PersonalNo))
                    {
                        // The text starts with a leading ", " so that it can follow other text
                        // directly. For example, PersonalNo "7", Doe, Jan and no Dept give ", Doe,
                        // Jan"; with Dept "Ops" it becomes ", Doe, Jan(Ops)".
                        personanlDetails = ", " + liveReportingFailedCarAllocation.LastName + ", " + liveReportingFailedCarAllocation.FirstName + (!string.IsNullOrEmpty(liveReportingFailedCarAllocation.Dept) ? "(" + liveReportingFailedCarAllocation.Dept + ")" : string.Empty);
                    }

                    // Unlike most methods here, no MessageTime or MessageUtc entries are added.
                    // The time comes only from TagDateTime in the matched case.
                    var msgParameters = new Dictionary<string, object> { { "PrimaryDsoObjectName", device["Name"] }, { "PrimaryObject", es }, { "TagPrimaryObjectName", es } };
                    // The match is exact and case-sensitive. A Type that matches no case leaves
                    // the format key unset and journals only the base entries, bank, company and
                    // any supplied objects.
                    switch (liveReportingFailedCarAllocation.Type)
                    {
                        // "no access" journals terminal, time, floor as the destination, reason
                        // and person, without an origin.
                        case "no access":
                            helper.MessageFormatProperty = "JournalJalvaroMessageFormatFailedAllocationNoAccess";
                            msgParameters.Add("TagTerminalID", liveReportingFailedCarAllocation.TiD);
                            msgParameters.Add("TagDateTime", liveReportingFailedCarAllocation.DateAndTime);
                            msgParameters.Add("TagDestination", liveReportingFailedCarAllocation.Floor);
                            msgParameters.Add("TagReason", liveReportingFailedCarAllocation.Reason);
                            msgParameters.Add("TagPersonnelName", personanlDetails);
                            break;
                        // "no lift" is the only case that adds the zone, as TagOrigin.
                        case "no lift":
                            helper.MessageFormatProperty = "JournalJalvaroMessageFormatFailedAllocationNoLift";
                            msgParameters.Add("TagTerminalID", liveReportingFailedCarAllocation.TiD);
                            msgParameters.Add("TagDateTime", liveReportingFailedCarAllocation.DateAndTime);
                            msgParameters.Add("TagOrigin", liveReportingFailedCarAllocation.Zone);
                            msgParameters.Add("TagDestination", liveReportingFailedCarAllocation.Floor);
                            msgParameters.Add("TagReason", liveReportingFailedCarAllocation.Reason);
                            msgParameters.Add("TagPersonnelName", personanlDetails);
                            break;
                        // "user expired" carries no reason or floor, only terminal, time and
                        // person.
                        case "user expired":
                            helper.MessageFormatProperty = "JournalJalvaroMessageFormatFailedAllocationUserExpired";
                            msgParameters.Add("TagTerminalID", liveReportingFailedCarAllocation.TiD);
                            msgParameters.Add("TagDateTime", liveReportingFailedCarAllocation.DateAndTime);
                            msgParameters.Add("TagPersonnelName", personanlDetails);
                            break;
                        // This is the same as "user expired" apart from the format key.
                        case "user not yet valid":
                            helper.MessageFormatProperty = "JournalJalvaroMessageFormatFailedAllocationUserNotYetValid";
                            msgParameters.Add("TagTerminalID", liveReportingFailedCarAllocation.TiD);
                            msgParameters.Add("TagDateTime", liveReportingFailedCarAllocation.DateAndTime);
                            msgParameters.Add("TagPersonnelName", personanlDetails);
                            break;
                        // "invalid som" adds the SOM code and the reason.
                        case "invalid som":
                            helper.MessageFormatProperty = "JournalJalvaroMessageFormatFailedAllocationInvalidSOM";
                            msgParameters.Add("TagTerminalID", liveReportingFailedCarAllocation.TiD);
                            msgParameters.Add("TagDateTime", liveReportingFailedCarAllocation.DateAndTime);
                            msgParameters.Add("TagSOMCode", liveReportingFailedCarAllocation.SOM);
                            msgParameters.Add("TagReason", liveReportingFailedCarAllocation.Reason);
                            msgParameters.Add("TagPersonnelName", personanlDetails);
                            break;
                        // "invalid pin" adds the SOM code and the PIN value from the report, with
                        // no reason.
                        case "invalid pin":
                            helper.MessageFormatProperty = "JournalJalvaroMessageFormatFailedAllocationInvalidPIN";
                            msgParameters.Add("TagTerminalID", liveReportingFailedCarAllocation.TiD);
                            msgParameters.Add("TagDateTime", liveReportingFailedCarAllocation.DateAndTime);
                            msgParameters.Add("TagSOMCode", liveReportingFailedCarAllocation.SOM);
                            msgParameters.Add("TagPIN", liveReportingFailedCarAllocation.PIN);
                            msgParameters.Add("TagPersonnelName", personanlDetails);
                            break;
                        // "invalid card" adds the SOM code, card type and card number.
                        case "invalid card":
                            helper.MessageFormatProperty = "JournalJalvaroMessageFormatFailedAllocationInvalidCard";
                            msgParameters.Add("TagTerminalID", liveReportingFailedCarAllocation.TiD);
                            msgParameters.Add("TagDateTime", liveReportingFailedCarAllocation.DateAndTime);
                            msgParameters.Add("TagSOMCode", liveReportingFailedCarAllocation.SOM);
                            msgParameters.Add("TagCardType", liveReportingFailedCarAllocation.CardType);
                            msgParameters.Add("TagCardNumber", liveReportingFailedCarAllocation.CardNumber);
                            msgParameters.Add("TagPersonnelName", personanlDetails);
                            break;
                    }
                    // These two are added on every path. Each key is added only once per path; a
                    // repeated key would make Add throw ArgumentException, which the handler below
                    // would catch.
                    msgParameters.Add("TagBankName", liveReportingFailedCarAllocation.BankName);
                    // The company tag has the same form as in AccessMessageWithPersonalObject:
                    // unquoted, or empty when no company name is given.
                    msgParameters.Add("TagCompanyName", (!string.IsNullOrEmpty(companyName)) ? ("- Company: " + companyName) : string.Empty);
                    // The personnel object appears only as SecondaryObject. No name entry is added
                    // for it.
                    if (personnel != null)
                    {
                        msgParameters.Add("SecondaryObject", personnel);
                    }

                    // This is added only when supplied.
                    if (origin != null)
                    {
                        msgParameters.Add("ThirdObject", origin);
                    }

                    // This is added only when supplied.
                    if (destination != null)
                    {
                        msgParameters.Add("FourthObject", destination);
                    }

                    helper.MsgFormatParameterDictionary = msgParameters;

                    // This is the shared journal path.
                    JournalMessage(helper);
                    helper.MsgFormatParameterDictionary.Clear();

                }
            }
            catch (ArgumentException ex)
            {
                // The log names FailedAllocationMessage.
                string msg = string.Format(CultureInfo.InvariantCulture, "Exception: JournalEvents.FailedAllocationMessage().Exception Details: {0}", ex.Message);
                Helper.WriteErrorLog(msg);
                Helper.WriteTraceLog(msg);
            }
        }

        /// <summary>
        /// Car Allocation With Out Personnel Type Msg
        /// </summary>
        /// <param name="esObject">es object.</param>
        /// <param name="origin">origin.</param>
        /// <param name="destination">destination.</param>
        public void CarAllocationWithOutPersonnelTypeMsg(ElevatorSystem esObject, JalvaroZoneFloorMap origin, JalvaroZoneFloorMap destination)
        {
            // This journals a car allocation with no personnel, using zone-floor maps. A
            // JalvaroElevatorZone overload appears further down.
            try
            {
                // esObject is the gate. origin and destination are not checked.
                if (esObject != null)
                {
                    // The cached elevator object is the primary object.
                    JalvaroElevatorObject es = JalvaroElevatorSystem.FindElevatorSystemObjectfromCache(esObject.ObjectID);
                    var device = (DataServiceObject)es;

                    // This uses the without-personnel car-allocation format key.
                    var helper = new BRAVEBEX.Intrusion.Common.IjournalProxy.JournalHelper()
                    {
                        MessageFormatProperty = "JournalJalvaroMessageFormatCarAllocationWithOutPersonnel",
                        MessageTypeProperty = "JournalJalvaroMessageType",
                        MsgPersistOption = BRAVEBEX.Intrusion.Common.JournalMessageContract.PersistMessage.DontPersist,
                        DSO = device,
                        MessageObjects = new List<INotifier> { es }
                    };

                    // Origin is read through its Name property, and the destination through its
                    // "Name" indexer entry.
                    var msgParameters = new Dictionary<string, object> { { "PrimaryDsoObjectName", device["Name"] }, { "PrimaryObject", es }, { "Origin", origin.Name }, { "SecondaryDsoObjectName", destination["Name"] }, { "SecondaryObject", destination }, { "MessageTime", DateTime.Now.ToString(CultureInfo.InvariantCulture) }, { "MessageUtc", DateTime.Now.ToUniversalTime() } };

                    helper.MsgFormatParameterDictionary = msgParameters;

                    // This is the shared journal path.
                    JournalMessage(helper);
                    helper.MsgFormatParameterDictionary.Clear();

                }
            }
            catch (ArgumentException ex)
            {
                // The log names CarAllocationWithOutPersonnelTypeMsg.
                string msg = string.Format(CultureInfo.InvariantCulture, "Exception: JournalEvents.CarAllocationWithOutPersonnelTypeMsg().Exception Details: {0}", ex.Message);
                Helper.WriteErrorLog(msg);
                Helper.WriteTraceLog(msg);
            }
        }

        /// <summary>
        /// Failed Car Allocation Msg
        /// </summary>
        /// <param name="esObject">es object.</param>
        /// <param name="Action_attribute">action attribute.</param>
        /// <param name="Number">number.</param>
        public void FailedCarAllocationWithOutPersonnelMsg(ElevatorSystem esObject, string Action_attribute, string Number)
        {
            // This journals a failed allocation for a car number and action text, with no person
            // or zone.
            try
            {
                // esObject is the gate.
                if (esObject != null)
                {
                    // The cached elevator object is the primary object.
                    JalvaroElevatorObject es = JalvaroElevatorSystem.FindElevatorSystemObjectfromCache(esObject.ObjectID);
                    var device = (DataServiceObject)es;

                    // This uses the format key for a failed car allocation without personnel.
                    var helper = new BRAVEBEX.Intrusion.Common.IjournalProxy.JournalHelper()
                    {
                        MessageFormatProperty = "JournalJalvaroMessageFormatFCAwithoutPersonnel",
                        MessageTypeProperty = "JournalJalvaroMessageType",
                        MsgPersistOption = BRAVEBEX.Intrusion.Common.JournalMessageContract.PersistMessage.DontPersist,
                        DSO = device,
                        MessageObjects = new List<INotifier> { es }
                    };

                    // Both strings pass through unchanged as "Number" and "Action_attribute".
                    var msgParameters = new Dictionary<string, object>{ { "PrimaryDsoObjectName", device["Name"] }, { "PrimaryObject", es }, { "Number", Number }, { "Action_attribute", Action_attribute }, { "MessageTime", DateTime.Now.ToString(CultureInfo.InvariantCulture) }, { "MessageUtc", DateTime.Now.ToUniversalTime() } };

                    helper.MsgFormatParameterDictionary = msgParameters;

                    // This is the shared journal path.
                    JournalMessage(helper);
                    helper.MsgFormatParameterDictionary.Clear();

                }
            }
            catch (ArgumentException ex)
            {
                // The log text names CardRejectTypeMsg, which several other methods also write.
                string msg = string.Format(CultureInfo.InvariantCulture, "Exception: JournalEvents.CardRejectTypeMsg().Exception Details: {0}", ex.Message);
                Helper.WriteErrorLog(msg);
                Helper.WriteTraceLog(msg);
            }
        }

        /// <summary>
        /// Failed Car Allocation With Out Personnel and With Zones Msg
        /// </summary>
        /// <param name="esObject">es object.</param>
        /// <param name="Action_attribute">action attribute.</param>
        /// <param name="origin">origin.</param>
        /// <param name="destination">destination.</param>
        public void FailedCarAllocationWithOutPersonnelandWithZonesMsg(ElevatorSystem esObject, string Action_attribute, JalvaroZoneFloorMap origin, JalvaroZoneFloorMap destination)
        {
            // This journals a failed allocation between two zone-floor maps without personnel.
            try
            {
                // esObject is the gate.
                if (esObject != null)
                {
                    // The cached elevator object is the primary object.
                    JalvaroElevatorObject es = JalvaroElevatorSystem.FindElevatorSystemObjectfromCache(esObject.ObjectID);
                    var device = (DataServiceObject)es;

                    // This uses the without-personnel-with-zones format key.
                    var helper = new BRAVEBEX.Intrusion.Common.IjournalProxy.JournalHelper()
                    {
                        MessageFormatProperty = "JournalJalvaroMessageFormatFCAwithoutPersonnelandWithZones",
                        MessageTypeProperty = "JournalJalvaroMessageType",
                        MsgPersistOption = BRAVEBEX.Intrusion.Common.JournalMessageContract.PersistMessage.DontPersist,
                        DSO = device,
                        MessageObjects = new List<INotifier> { es }
                    };

                    // The destination is cast to DataServiceObject before its "Name" entry is
                    // read, while origin uses its Name property.
                    var msgParameters = new Dictionary<string, object> { { "PrimaryDsoObjectName", device["Name"] }, { "PrimaryObject", es }, { "Origin", origin.Name }, { "SecondaryDsoObjectName", ((DataServiceObject)destination)["Name"] }, { "SecondaryObject", destination }, { "Action_attribute", Action_attribute }, { "MessageTime", DateTime.Now.ToString(CultureInfo.InvariantCulture) }, { "MessageUtc", DateTime.Now.ToUniversalTime() } };

                    helper.MsgFormatParameterDictionary = msgParameters;

                    // This is the shared journal path.
                    JournalMessage(helper);
                    helper.MsgFormatParameterDictionary.Clear();

                }
            }
            catch (ArgumentException ex)
            {
                // The log names FailedCarAllocationWithOutPersonnelandWithZonesMsg.
                string msg = string.Format(CultureInfo.InvariantCulture, "Exception: JournalEvents.FailedCarAllocationWithOutPersonnelandWithZonesMsg().Exception Details: {0}", ex.Message);
                Helper.WriteErrorLog(msg);
                Helper.WriteTraceLog(msg);
            }
        }

        /// <summary>
        /// Failed Car Allocation With Personnel Type Msg
        /// </summary>
        /// <param name="personnel">personnel.</param>
        /// <param name="esObject">es object.</param>
        /// <param name="Action_attribute">action attribute.</param>
        public void FaildCarAllocationWithPersonnelTypeMsg(object personnel, ElevatorSystem esObject, string Action_attribute)
        {
            // This journals a rejected allocation with the personnel object as primary and the
            // elevator as secondary.
            try
            {
                // personnel is the gate, while esObject is dereferenced without a check.
                if (personnel != null)
                {
                    // The cast throws for a non-DataServiceObject.
                    DataServiceObject p = (DataServiceObject)personnel;
                    // The cached elevator object is used here only as the secondary object.
                    JalvaroElevatorObject es = JalvaroElevatorSystem.FindElevatorSystemObjectfromCache(esObject.ObjectID);

                    // This uses the card-reject format key. The personnel object is the DSO and
                    // the message object.
                    var helper = new BRAVEBEX.Intrusion.Common.IjournalProxy.JournalHelper()
                    {
                        MessageFormatProperty = "JournalJalvaroMessageFormatCardReject",
                        MessageTypeProperty = "JournalJalvaroMessageType",
                        MsgPersistOption = BRAVEBEX.Intrusion.Common.JournalMessageContract.PersistMessage.DontPersist,
                        DSO = p,
                        MessageObjects = new List<INotifier> { p }
                    };

                    // The elevator's name is read through a DataServiceObject cast of the cached
                    // object.
                    var msgParameters = new Dictionary<string, object> { { "PrimaryDsoObjectName", p["Name"] }, { "PrimaryObject", p }, { "SecondaryDsoObjectName", ((DataServiceObject)es)["Name"] }, { "SecondaryObject", es }, { "Action_attribute", Action_attribute }, { "MessageTime", DateTime.Now.ToString(CultureInfo.InvariantCulture) }, { "MessageUtc", DateTime.Now.ToUniversalTime() } };

                    helper.MsgFormatParameterDictionary = msgParameters;

                    // This is the shared journal path.
                    JournalMessage(helper);
                    helper.MsgFormatParameterDictionary.Clear();

                }
            }
            catch (ArgumentException ex)
            {
                // The log names CardRejectTypeMsg.
                string msg = string.Format(CultureInfo.InvariantCulture, "Exception: JournalEvents.CardRejectTypeMsg().Exception Details: {0}", ex.Message);
                Helper.WriteErrorLog(msg);
                Helper.WriteTraceLog(msg);
            }
        }

        /// <summary>
        /// Failed Car Allocation With Personnelobject Type Msg
        /// </summary>
        /// <param name="personnel">personnel.</param>
        /// <param name="ESName">es name.</param>
        /// <param name="origin">origin.</param>
        /// <param name="destination">destination.</param>
        /// <param name="Action_attribute">action attribute.</param>
        public void FailedCarAllocationWithPersonnelobjectTypeMsg(object personnel, string ESName, JalvaroZoneFloorMap origin, JalvaroZoneFloorMap destination, string Action_attribute)
        {
            // This journals a failed allocation with the personnel object, elevator name text and
            // zone-floor maps.
            try
            {
                // personnel is the gate.
                if (personnel != null)
                {
                    // The personnel object is the primary object.
                    DataServiceObject p = (DataServiceObject)personnel;

                    // This uses the failed-allocation-with-personnel-and-zone format key.
                    var helper = new BRAVEBEX.Intrusion.Common.IjournalProxy.JournalHelper()
                    {
                        MessageFormatProperty = "JournalJalvaroMessageFormatFCAwithPersonnelandZone",
                        MessageTypeProperty = "JournalJalvaroMessageType",
                        MsgPersistOption = BRAVEBEX.Intrusion.Common.JournalMessageContract.PersistMessage.DontPersist,
                        DSO = p,
                        MessageObjects = new List<INotifier> { p }
                    };

                    // Origin and destination are read for their names here and then added again
                    // below as objects.
                    var msgParameters = new Dictionary<string, object> { { "PrimaryDsoObjectName", p["Name"] }, { "PrimaryObject", p }, { "Origin", origin.Name }, { "ElevatorName", ESName }, { "SecondaryDsoObjectName", ((DataServiceObject)destination)["Name"] }, { "SecondaryObject", destination }, { "Action_attribute", Action_attribute }, { "MessageTime", DateTime.Now.ToString(CultureInfo.InvariantCulture) }, { "MessageUtc", DateTime.Now.ToUniversalTime() } };

                    // When present, origin is also added as ThirdObject, alongside its name under
                    // "Origin".
                    if (origin != null)
                    {
                        msgParameters.Add("ThirdObject", origin);
                    }

                    // When present, destination is also added as FourthObject, in addition to
                    // SecondaryObject.
                    if (destination != null)
                    {
                        msgParameters.Add("FourthObject", destination);
                    }

                    helper.MsgFormatParameterDictionary = msgParameters;

                    // This is the shared journal path.
                    JournalMessage(helper);
                    helper.MsgFormatParameterDictionary.Clear();

                }
            }
            catch (ArgumentException ex)
            {
                // The log names FailedCarAllocationWithPersonnelobjectTypeMsg.
                string msg = string.Format(CultureInfo.InvariantCulture, "Exception: JournalEvents.FailedCarAllocationWithPersonnelobjectTypeMsg().Exception Details: {0}", ex.Message);
                Helper.WriteErrorLog(msg);
                Helper.WriteTraceLog(msg);
            }
        }

        /// <summary>
        /// Failed Car Allocation With Personnel Name Type Msg
        /// </summary>
        /// <param name="PersonnelName">personnelName.</param>
        /// <param name="esObject">es object.</param>
        /// <param name="origin">origin.</param>
        /// <param name="destination">destination.</param>
        /// <param name="Action_attribute">action attribute.</param>
        public void FailedCarAllocationWithPersonnelNameTypeMsg(string PersonnelName, ElevatorSystem esObject, JalvaroZoneFloorMap origin, JalvaroZoneFloorMap destination, string Action_attribute)
        {
            // This journals a failed allocation for a person known only by name, between
            // zone-floor maps.
            try
            {
                // esObject is the gate. A null PersonnelName is journaled as null.
                if (esObject != null)
                {
                    // The cached elevator object is the primary object.
                    JalvaroElevatorObject es = JalvaroElevatorSystem.FindElevatorSystemObjectfromCache(esObject.ObjectID);
                    var device = (DataServiceObject)es;

                    // This uses the failed-allocation-with-personnel-name-and-zone format key.
                    var helper = new BRAVEBEX.Intrusion.Common.IjournalProxy.JournalHelper()
                    {
                        MessageFormatProperty = "JournalJalvaroMessageFormatFCAwithPersonnelNameandZone",
                        MessageTypeProperty = "JournalJalvaroMessageType",
                        MsgPersistOption = BRAVEBEX.Intrusion.Common.JournalMessageContract.PersistMessage.DontPersist,
                        DSO = device,
                        MessageObjects = new List<INotifier> { es }
                    };

                    // Unlike the personnel-object overload, no ThirdObject or FourthObject entries
                    // are added.
                    var msgParameters = new Dictionary<string, object> { { "PrimaryDsoObjectName", device["Name"] }, { "PrimaryObject", es }, { "Origin", origin.Name }, { "Personnel_Name", PersonnelName }, { "SecondaryDsoObjectName", destination["Name"] }, { "SecondaryObject", destination }, { "Action_attribute", Action_attribute }, { "MessageTime", DateTime.Now.ToString(CultureInfo.InvariantCulture) }, { "MessageUtc", DateTime.Now.ToUniversalTime() } };

                    helper.MsgFormatParameterDictionary = msgParameters;

                    // This is the shared journal path.
                    JournalMessage(helper);
                    helper.MsgFormatParameterDictionary.Clear();

                }
            }
            catch (ArgumentException ex)
            {
                // The log names FailedCarAllocationWithPersonnelNameTypeMsg.
                string msg = string.Format(CultureInfo.InvariantCulture, "Exception: JournalEvents.FailedCarAllocationWithPersonnelNameTypeMsg().Exception Details: {0}", ex.Message);
                Helper.WriteErrorLog(msg);
                Helper.WriteTraceLog(msg);
            }
        }

        /// <summary>
        /// Failed Car Allocation With Personnel Names Type Msg
        /// </summary>
        /// <param name="personnel">personnel.</param>
        /// <param name="esObject">es object.</param>
        /// <param name="Action_attribute">action attribute.</param>
        public void FaildCarAllocationWithPersonnelNamesTypeMsg(string personnel, ElevatorSystem esObject, string Action_attribute)
        {
            // This journals a failed allocation for a named person with no zones.
            try
            {
                // The name string is the gate, while esObject is dereferenced without a check.
                if (personnel != null)
                {
                    // The cached elevator object is the primary object.
                    JalvaroElevatorObject es = JalvaroElevatorSystem.FindElevatorSystemObjectfromCache(esObject.ObjectID);
                    var device = (DataServiceObject)es;

                    // This uses the failed-allocation-with-personnel-name format key.
                    var helper = new BRAVEBEX.Intrusion.Common.IjournalProxy.JournalHelper()
                    {
                        MessageFormatProperty = "JournalJalvaroMessageFormatFAWithPersonnelName",
                        MessageTypeProperty = "JournalJalvaroMessageType",
                        MsgPersistOption = BRAVEBEX.Intrusion.Common.JournalMessageContract.PersistMessage.DontPersist,
                        DSO = device,
                        MessageObjects = new List<INotifier> { es }
                    };

                    // There are only six entries: the elevator name and object, the person name,
                    // the action and the two times.
                    var msgParameters = new Dictionary<string, object> { { "PrimaryDsoObjectName", device["Name"] }, { "PrimaryObject", es }, { "Personnel_Name", personnel }, { "Action_attribute", Action_attribute }, { "MessageTime", DateTime.Now.ToString(CultureInfo.InvariantCulture) }, { "MessageUtc", DateTime.Now.ToUniversalTime() } };

                    helper.MsgFormatParameterDictionary = msgParameters;

                    // This is the shared journal path.
                    JournalMessage(helper);
                    helper.MsgFormatParameterDictionary.Clear();

                }
            }
            catch (ArgumentException ex)
            {
                // The log text names CardRejectTypeMsg.
                string msg = string.Format(CultureInfo.InvariantCulture, "Exception: JournalEvents.CardRejectTypeMsg().Exception Details: {0}", ex.Message);
                Helper.WriteErrorLog(msg);
                Helper.WriteTraceLog(msg);
            }
        
        }
        /// <summary>
        /// Failed Car Allocation With Destionation Type Msg
        /// </summary>
        /// <param name="personnel">personnel.</param>
        /// <param name="ESName">es name.</param>
        /// <param name="Zone">zone</param>
        /// <param name="Action_attribute">action attribute.</param>
        public void FaildCarAllocationWithPersonnelandDestination(object personnel, string ESName, JalvaroZoneFloorMap Zone, string Action_attribute)
        {
            // This journals a failed allocation for a personnel object and a destination
            // zone-floor map, with the elevator given only by name.
            try
            {
                // personnel is the gate. Zone is not checked.
                if (personnel != null)
                {
                    // The personnel object is the primary object.
                    DataServiceObject p = (DataServiceObject)personnel;

                    // The format key is shared with the JalvaroElevatorZone overload below.
                    var helper = new BRAVEBEX.Intrusion.Common.IjournalProxy.JournalHelper()
                    {
                        MessageFormatProperty = "JournalJalvaroFCAWithPersonnelandDestinationmsg",
                        MessageTypeProperty = "JournalJalvaroMessageType",
                        MsgPersistOption = BRAVEBEX.Intrusion.Common.JournalMessageContract.PersistMessage.DontPersist,
                        DSO = p,
                        MessageObjects = new List<INotifier> { p }
                    };

                    // The zone's "Name" entry is read through a DataServiceObject cast, and the
                    // zone itself is the secondary object.
                    var msgParameters = new Dictionary<string, object> { { "PrimaryDsoObjectName", p["Name"] }, { "PrimaryObject", p }, {"ElevatorName", ESName }, { "SecondaryDsoObjectName", ((DataServiceObject)Zone)["Name"] }, { "SecondaryObject", Zone }, { "Action_attribute", Action_attribute }, { "MessageTime", DateTime.Now.ToString(CultureInfo.InvariantCulture) }, { "MessageUtc", DateTime.Now.ToUniversalTime() } };

                    helper.MsgFormatParameterDictionary = msgParameters;

                    // This is the shared journal path.
                    JournalMessage(helper);
                    helper.MsgFormatParameterDictionary.Clear();

                }
            }
            catch (ArgumentException ex)
            {
                // The log names FaildCarAllocationWithPersonnelandDestination.
                string msg = string.Format(CultureInfo.InvariantCulture, "Exception: JournalEvents.FaildCarAllocationWithPersonnelandDestination().Exception Details: {0}", ex.Message);
                Helper.WriteErrorLog(msg);
                Helper.WriteTraceLog(msg);
            }
        }

        /// <summary>
        /// Failed Car Allocation With Personnel Name and Destination Type Msg
        /// </summary>
        /// <param name="personnelName">personnelName.</param>
        /// <param name="esObject">es object.</param>
        /// <param name="Zone">zone.</param>
        /// <param name="Action_attribute">action attribute.</param>
        public void FaildCarAllocationWithPersonnelNameandDestination(string personnelName, ElevatorSystem esObject, JalvaroZoneFloorMap Zone, string Action_attribute)
        {
            // This journals a failed allocation for a named person toward a zone-floor map.
            try
            {
                // Here Zone, not the person or the system, is the gate. A null personnelName is
                // journaled as null, and esObject is dereferenced without a check.
                if (Zone != null)
                {
                    // The cached elevator object is the primary object.
                    JalvaroElevatorObject es = JalvaroElevatorSystem.FindElevatorSystemObjectfromCache(esObject.ObjectID);
                    var device = (DataServiceObject)es;

                    // This format key is shared with the JalvaroElevatorZone overload.
                    var helper = new BRAVEBEX.Intrusion.Common.IjournalProxy.JournalHelper()
                    {
                        MessageFormatProperty = "JournalJalvaroFCAWithPersonnelNameandDestinationmsg",
                        MessageTypeProperty = "JournalJalvaroMessageType",
                        MsgPersistOption = BRAVEBEX.Intrusion.Common.JournalMessageContract.PersistMessage.DontPersist,
                        DSO = device,
                        MessageObjects = new List<INotifier> { es }
                    };

                    // The zone's "Name" entry becomes the secondary name.
                    var msgParameters = new Dictionary<string, object> { { "PrimaryDsoObjectName", device["Name"] }, { "PrimaryObject", es }, { "SecondaryDsoObjectName", ((DataServiceObject)Zone)["Name"] }, { "SecondaryObject", Zone }, { "Personnel_Name", personnelName }, { "Action_attribute", Action_attribute }, { "MessageTime", DateTime.Now.ToString(CultureInfo.InvariantCulture) }, { "MessageUtc", DateTime.Now.ToUniversalTime() } };

                    helper.MsgFormatParameterDictionary = msgParameters;

                    // This is the shared journal path.
                    JournalMessage(helper);
                    helper.MsgFormatParameterDictionary.Clear();

                }
            }
            catch (ArgumentException ex)
            {
                // The log names FaildCarAllocationWithPersonnelNameandDestination.
                string msg = string.Format(CultureInfo.InvariantCulture, "Exception: JournalEvents.FaildCarAllocationWithPersonnelNameandDestination().Exception Details: {0}", ex.Message);
                Helper.WriteErrorLog(msg);
                Helper.WriteTraceLog(msg);
            }
        }

        /// <summary>
        /// Failed Card Reject With Out Personnel Type Msg
        /// </summary>
        /// <param name="esObject">es object.</param>
        /// <param name="origin">origin.</param>
        /// <param name="destination">destination.</param>
        /// <param name="Action_attribute">action attribute.</param>
        public void CardRejectwithoutPersonnelTypeMsg(ElevatorSystem esObject, JalvaroElevatorZone origin, JalvaroElevatorZone destination, string Action_attribute)
        {
            // This journals a card reject between two JalvaroElevatorZone objects without
            // personnel.
            try
            {
                // esObject is the gate. origin and destination are read without checks.
                if (esObject != null)
                {
                    // The cached elevator object is the primary object.
                    JalvaroElevatorObject es = JalvaroElevatorSystem.FindElevatorSystemObjectfromCache(esObject.ObjectID);
                    var device = (DataServiceObject)es;

                    // This uses the card-reject-without-personnel format key.
                    var helper = new BRAVEBEX.Intrusion.Common.IjournalProxy.JournalHelper()
                    {
                        MessageFormatProperty = "JournalJalvaroMessageFormatCardRejectwithoutPersonnel",
                        MessageTypeProperty = "JournalJalvaroMessageType",
                        MsgPersistOption = BRAVEBEX.Intrusion.Common.JournalMessageContract.PersistMessage.DontPersist,
                        DSO = device,
                        MessageObjects = new List<INotifier> { es }
                    };

                    // Both zones contribute only their ZoneName text. No zone object is passed as
                    // a secondary object.
                    var msgParameters = new Dictionary<string, object> { { "PrimaryDsoObjectName", device["Name"] }, { "PrimaryObject", es }, { "Origin", origin.ZoneName }, { "Destination", destination.ZoneName }, { "Action_attribute", Action_attribute }, { "MessageTime", DateTime.Now.ToString(CultureInfo.InvariantCulture) }, { "MessageUtc", DateTime.Now.ToUniversalTime() } };

                    helper.MsgFormatParameterDictionary = msgParameters;

                    // This is the shared journal path.
                    JournalMessage(helper);
                    helper.MsgFormatParameterDictionary.Clear();

                }
            }
            catch (ArgumentException ex)
            {
                // The log text names CardRejectTypeMsg.
                string msg = string.Format(CultureInfo.InvariantCulture, "Exception: JournalEvents.CardRejectTypeMsg().Exception Details: {0}", ex.Message);
                Helper.WriteErrorLog(msg);
                Helper.WriteTraceLog(msg);
            }
        }

        /// <summary>
        /// Car availability message without SOM
        /// </summary>
        /// <param name="esObject">es object.</param>
        /// <param name="liveReportingCarAvailability">live reporting car availability.</param>
        /// <param name="origin">origin.</param>
        /// <param name="destination">destination.</param>
        public void AvailabilitywithoutSom(ElevatorSystem esObject, LiveReportingCarAvailability liveReportingCarAvailability, DataServiceObject origin = null, DataServiceObject destination = null)
        {
            // This journals a car availability report that has no SOM details.
            try
            {
                // esObject is the gate.
                if (esObject != null)
                {
                    // The cached elevator object is the primary object.
                    JalvaroElevatorObject es = JalvaroElevatorSystem.FindElevatorSystemObjectfromCache(esObject.ObjectID);
                    var device = (DataServiceObject)es;

                    // This uses the availability-without-SOM format key.
                    var helper = new BRAVEBEX.Intrusion.Common.IjournalProxy.JournalHelper()
                    {
                        MessageFormatProperty = "JournalJalvaroMessageformatforAvailabilitywithoutSOM",
                        MessageTypeProperty = "JournalJalvaroMessageType",
                        MsgPersistOption = BRAVEBEX.Intrusion.Common.JournalMessageContract.PersistMessage.DontPersist,
                        DSO = device,
                        MessageObjects = new List<INotifier> { es }
                    };

                    // The car goes under "Number" and the state under "Action_attribute", the same
                    // keys the failed-allocation methods use for their own values.
                    var msgParameters = new Dictionary<string, object> { { "PrimaryDsoObjectName", device["Name"] }, { "PrimaryObject", es }, { "Number", liveReportingCarAvailability.Car }, { "Action_attribute", liveReportingCarAvailability.State }, { "TagDateTime", liveReportingCarAvailability.DateAndTime }, { "MessageTime", DateTime.Now.ToString(CultureInfo.InvariantCulture) }, { "MessageUtc", DateTime.Now.ToUniversalTime() }, { "TagBankName", liveReportingCarAvailability.BankName } };

                    // This is added only when supplied.
                    if (origin != null)
                    {
                        msgParameters.Add("ThirdObject", origin);
                    }

                    // This is added only when supplied.
                    if (destination != null)
                    {
                        msgParameters.Add("FourthObject", destination);
                    }

                    helper.MsgFormatParameterDictionary = msgParameters;

                    // This is the shared journal path.
                    JournalMessage(helper);
                    helper.MsgFormatParameterDictionary.Clear();

                }
            }
            catch (ArgumentException ex)
            {
                // The log names AvailabilitywithoutSom.
                string msg = string.Format(CultureInfo.InvariantCulture, "Exception: JournalEvents.AvailabilitywithoutSom().Exception Details: {0}", ex.Message);
                Helper.WriteErrorLog(msg);
                Helper.WriteTraceLog(msg);
            }
        }

        /// <summary>
        /// Car availability message with SOM
        /// </summary>
        /// <param name="esObject">es object.</param>
        /// <param name="liveReportingCarAvailability">live reporting car availability.</param>
        /// <param name="origin">origin.</param>
        /// <param name="destination">destination.</param>
        public void AvailabilitywithSOM(ElevatorSystem esObject, LiveReportingCarAvailability liveReportingCarAvailability, DataServiceObject origin = null, DataServiceObject destination = null)
        {
            // This is the same as AvailabilitywithoutSom, adding the SOM name and code.
            try
            {
                // esObject is the gate.
                if (esObject != null)
                {
                    // The cached elevator object is the primary object.
                    JalvaroElevatorObject es = JalvaroElevatorSystem.FindElevatorSystemObjectfromCache(esObject.ObjectID);
                    var device = (DataServiceObject)es;

                    // This uses the availability-with-SOM format key.
                    var helper = new BRAVEBEX.Intrusion.Common.IjournalProxy.JournalHelper()
                    {
                        MessageFormatProperty = "JournalJalvaroMessageformatforAvailabilitywithSOM",
                        MessageTypeProperty = "JournalJalvaroMessageType",
                        MsgPersistOption = BRAVEBEX.Intrusion.Common.JournalMessageContract.PersistMessage.DontPersist,
                        DSO = device,
                        MessageObjects = new List<INotifier> { es }
                    };

                    // These are the without-SOM entries plus TagSOMName and TagSOMCode taken from
                    // the report.
                    var msgParameters = new Dictionary<string, object> { { "PrimaryDsoObjectName", device["Name"] }, { "PrimaryObject", es }, { "Number", liveReportingCarAvailability.Car }, { "Action_attribute", liveReportingCarAvailability.State }, { "TagSOMName", liveReportingCarAvailability.SOM_Name }, { "TagSOMCode", liveReportingCarAvailability.SOM_Code }, { "TagDateTime", liveReportingCarAvailability.DateAndTime }, { "MessageTime", DateTime.Now.ToString(CultureInfo.InvariantCulture) }, { "MessageUtc", DateTime.Now.ToUniversalTime() }, { "TagBankName", liveReportingCarAvailability.BankName } };

                    // This is added only when supplied.
                    if (origin != null)
                    {
                        msgParameters.Add("ThirdObject", origin);
                    }

                    // This is added only when supplied.
                    if (destination != null)
                    {
                        msgParameters.Add("FourthObject", destination);
                    }

                    helper.MsgFormatParameterDictionary = msgParameters;

                    // This is the shared journal path.
                    JournalMessage(helper);
                    helper.MsgFormatParameterDictionary.Clear();

                }
            }
            catch (ArgumentException ex)
            {
                // The log names AvailabilitywithSOM.
                string msg = string.Format(CultureInfo.InvariantCulture, "Exception: JournalEvents.AvailabilitywithSOM().Exception Details: {0}", ex.Message);
                Helper.WriteErrorLog(msg);
                Helper.WriteTraceLog(msg);
            }
        }

        /// <inheritdoc />
        public override void JournalMessage(BRAVEBEX.Intrusion.Common.JournalMessageContract.IJournalHelper helper)
        {            
            // Every journal method in this class calls through this override. It forwards the
            // helper unchanged, so a change here affects all of them at once.
            base.JournalMessage(helper);
        }

        #endregion

        #region Methods after removing obsolete classes
        /// <summary>
        /// Failed Car Allocation With Destionation Type Msg
        /// </summary>
        /// <param name="personnel">personnel.</param>
        /// <param name="ESName">es name.</param>
        /// <param name="Zone">zone.</param>
        /// <param name="Action_attribute">action attribute.</param>
        public void FaildCarAllocationWithPersonnelandDestination(object personnel, string ESName, JalvaroElevatorZone Zone, string Action_attribute)
        {
            // This is the JalvaroElevatorZone overload. Calls whose zone argument is typed
            // JalvaroElevatorZone bind here, and zone-floor-map arguments bind to the earlier
            // method with the same name.
            try
            {
                // personnel is the gate. Zone is not checked.
                if (personnel != null)
                {
                    // The personnel object is the primary object.
                    DataServiceObject p = (DataServiceObject)personnel;

                    // The format key is shared with the zone-floor-map overload.
                    var helper = new BRAVEBEX.Intrusion.Common.IjournalProxy.JournalHelper()
                    {
                        MessageFormatProperty = "JournalJalvaroFCAWithPersonnelandDestinationmsg",
                        MessageTypeProperty = "JournalJalvaroMessageType",
                        MsgPersistOption = BRAVEBEX.Intrusion.Common.JournalMessageContract.PersistMessage.DontPersist,
                        DSO = p,
                        MessageObjects = new List<INotifier> { p }
                    };

                    // The JalvaroElevatorZone overloads read the "ZoneName" entry where the
                    // zone-floor-map overloads read "Name".
                    var msgParameters = new Dictionary<string, object> { { "PrimaryDsoObjectName", p["Name"] }, { "PrimaryObject", p },  {"ElevatorName", ESName }, { "SecondaryDsoObjectName", ((DataServiceObject)Zone)["ZoneName"] }, { "SecondaryObject", Zone }, { "Action_attribute", Action_attribute }, { "MessageTime", DateTime.Now.ToString(CultureInfo.InvariantCulture) }, { "MessageUtc", DateTime.Now.ToUniversalTime() } };

                    // The dictionary is handed over by reference, as in the other methods.
                    helper.MsgFormatParameterDictionary = msgParameters;

                    // This is the shared journal path.
                    JournalMessage(helper);
                    helper.MsgFormatParameterDictionary.Clear();

                }
            }
            catch (ArgumentException ex)
            {
                // The log text is the same as the other overload's.
                string msg = string.Format(CultureInfo.InvariantCulture, "Exception: JournalEvents.FaildCarAllocationWithPersonnelandDestination().Exception Details: {0}", ex.Message);
                Helper.WriteErrorLog(msg);
                Helper.WriteTraceLog(msg);
            }
        }

        /// <summary>
        /// Failed Car Allocation With Personnel Name and Destination Type Msg
        /// </summary>
        /// <param name="personnelName">personnelName.</param>
        /// <param name="esObject">es object.</param>
        /// <param name="Zone">zone.</param>
        /// <param name="Action_attribute">action attribute.</param>
        public void FaildCarAllocationWithPersonnelNameandDestination(string personnelName, ElevatorSystem esObject, JalvaroElevatorZone Zone, string Action_attribute)
        {
            // This is the JalvaroElevatorZone counterpart of the named-person failure message.
            try
            {
                // Zone is the gate. esObject and personnelName are not checked.
                if (Zone != null)
                {
                    // The cached elevator object is the primary object.
                    JalvaroElevatorObject es = JalvaroElevatorSystem.FindElevatorSystemObjectfromCache(esObject.ObjectID);
                    var device = (DataServiceObject)es;

                    // This format key is shared with the zone-floor-map overload.
                    var helper = new BRAVEBEX.Intrusion.Common.IjournalProxy.JournalHelper()
                    {
                        MessageFormatProperty = "JournalJalvaroFCAWithPersonnelNameandDestinationmsg",
                        MessageTypeProperty = "JournalJalvaroMessageType",
                        MsgPersistOption = BRAVEBEX.Intrusion.Common.JournalMessageContract.PersistMessage.DontPersist,
                        DSO = device,
                        MessageObjects = new List<INotifier> { es }
                    };

                    // The zone's "ZoneName" entry becomes the secondary name.
                    var msgParameters = new Dictionary<string, object> { { "PrimaryDsoObjectName", device["Name"] }, { "PrimaryObject", es }, { "SecondaryDsoObjectName", ((DataServiceObject)Zone)["ZoneName"] }, { "SecondaryObject", Zone }, { "Personnel_Name", personnelName }, { "Action_attribute", Action_attribute }, { "MessageTime", DateTime.Now.ToString(CultureInfo.InvariantCulture) }, { "MessageUtc", DateTime.Now.ToUniversalTime() } };

                    helper.MsgFormatParameterDictionary = msgParameters;

                    // This is the shared journal path.
                    JournalMessage(helper);
                    helper.MsgFormatParameterDictionary.Clear();

                }
            }
            catch (ArgumentException ex)
            {
                // The log text is the same as the other overload's.
                string msg = string.Format(CultureInfo.InvariantCulture, "Exception: JournalEvents.FaildCarAllocationWithPersonnelNameandDestination().Exception Details: {0}", ex.Message);
                Helper.WriteErrorLog(msg);
                Helper.WriteTraceLog(msg);
            }
        }

        /// <summary>
        /// Car Allocation With Personnel Type Msg
        /// </summary>
        /// <param name="personnel">personnel.</param>
        /// <param name="ESName">es name.</param>
        /// <param name="origin">origin.</param>
        /// <param name="destination">destination.</param>
        public void CarAllocationWithPersonnelTypeMsg(object personnel, string ESName, JalvaroElevatorZone origin, JalvaroElevatorZone destination)
        {
            // This is the JalvaroElevatorZone overload of the personnel car-allocation message.
            try
            {
                // personnel is the gate. The zones are not checked.
                if (personnel != null)
                {
                    // The personnel object is the primary object.
                    DataServiceObject p = (DataServiceObject)personnel;

                    // This format key is shared with the zone-floor-map overload.
                    var helper = new BRAVEBEX.Intrusion.Common.IjournalProxy.JournalHelper()
                    {
                        MessageFormatProperty = "JournalJalvaroMessageFormatCarAllocationWithPersonnel",
                        MessageTypeProperty = "JournalJalvaroMessageType",
                        MsgPersistOption = BRAVEBEX.Intrusion.Common.JournalMessageContract.PersistMessage.DontPersist,
                        DSO = p,
                        MessageObjects = new List<INotifier> { p }
                    };

                    // Origin uses its ZoneName property, and the destination its "ZoneName"
                    // indexer entry through a DataServiceObject cast.
                    var msgParameters = new Dictionary<string, object>
                    {
                        { "PrimaryDsoObjectName", p["Name"] }, { "PrimaryObject", p }, { "Origin", origin.ZoneName }, { "ElevatorName", ESName }, { "SecondaryDsoObjectName", ((DataServiceObject)destination)["ZoneName"]}, { "SecondaryObject", destination }, { "MessageTime", DateTime.Now.ToString(CultureInfo.InvariantCulture) }, { "MessageUtc", DateTime.Now.ToUniversalTime() }
                    };

                    helper.MsgFormatParameterDictionary = msgParameters;

                    // This is the shared journal path.
                    JournalMessage(helper);
                    helper.MsgFormatParameterDictionary.Clear();

                }
            }
            catch (ArgumentException ex)
            {
                // The log text names CarAllocationWithPersonnelTypeMsg.
                string msg = string.Format(CultureInfo.InvariantCulture, "Exception: JournalEvents.CarAllocationWithPersonnelTypeMsg().Exception Details: {0}", ex.Message);
                Helper.WriteErrorLog(msg);
                Helper.WriteTraceLog(msg);
            }
        }

        /// <summary>
        /// Car Allocation With Personnel Name Type Msg
        /// </summary>
        /// <param name="personnel">personnel.</param>
        /// <param name="esObject">es object.</param>
        /// <param name="origin">origin.</param>
        /// <param name="destination">destination.</param>
        public void CarAllocationWithPersonnelNameTypeMsg(string personnel, ElevatorSystem esObject, JalvaroElevatorZone origin, JalvaroElevatorZone destination)
        {
            // This is the JalvaroElevatorZone overload of the named-person car allocation.
            try
            {
                // The name string is the gate, while esObject is dereferenced without a check.
                if (personnel != null)
                {
                    // The cached elevator object is the primary object.
                    JalvaroElevatorObject es = JalvaroElevatorSystem.FindElevatorSystemObjectfromCache(esObject.ObjectID);
                    var device = (DataServiceObject)es;

                    // This format key is shared with the zone-floor-map overload.
                    var helper = new BRAVEBEX.Intrusion.Common.IjournalProxy.JournalHelper()
                    {
                        MessageFormatProperty = "JournalJalvaroMessageFormatCarAllocationWithPersonnelName",
                        MessageTypeProperty = "JournalJalvaroMessageType",
                        MsgPersistOption = BRAVEBEX.Intrusion.Common.JournalMessageContract.PersistMessage.DontPersist,
                        DSO = device,
                        MessageObjects = new List<INotifier> { es }
                    };

                    // Here the destination's "ZoneName" indexer entry is read without a cast.
                    var msgParameters = new Dictionary<string, object> {{ "PrimaryDsoObjectName", device["Name"] }, { "PrimaryObject", es }, { "Origin", origin.ZoneName }, { "Personnel_Name", personnel }, { "SecondaryDsoObjectName", destination["ZoneName"] }, { "SecondaryObject", destination }, { "MessageTime", DateTime.Now.ToString(CultureInfo.InvariantCulture) }, { "MessageUtc", DateTime.Now.ToUniversalTime() } };

                    helper.MsgFormatParameterDictionary = msgParameters;

                    // This is the shared journal path.
                    JournalMessage(helper);
                    helper.MsgFormatParameterDictionary.Clear();

                }
            }
            catch (ArgumentException ex)
            {
                // The log text names CarAllocationWithPersonnelTypeMsg.
                string msg = string.Format(CultureInfo.InvariantCulture, "Exception: JournalEvents.CarAllocationWithPersonnelTypeMsg().Exception Details: {0}", ex.Message);
                Helper.WriteErrorLog(msg);
                Helper.WriteTraceLog(msg);
            }
        }

        /// <summary>
        /// Car Allocation With Out Personnel Type Msg
        /// </summary>
        /// <param name="esObject">es object.</param>
        /// <param name="origin">origin.</param>
        /// <param name="destination">destination.</param>
        public void CarAllocationWithOutPersonnelTypeMsg(ElevatorSystem esObject, JalvaroElevatorZone origin, JalvaroElevatorZone destination)
        {
            // This is the JalvaroElevatorZone overload of the car allocation without personnel.
            try
            {
                // esObject is the gate.
                if (esObject != null)
                {
                    // The cached elevator object is the primary object.
                    JalvaroElevatorObject es = JalvaroElevatorSystem.FindElevatorSystemObjectfromCache(esObject.ObjectID);
                    var device = (DataServiceObject)es;

                    // This format key is shared with the zone-floor-map overload.
                    var helper = new BRAVEBEX.Intrusion.Common.IjournalProxy.JournalHelper()
                    {
                        MessageFormatProperty = "JournalJalvaroMessageFormatCarAllocationWithOutPersonnel",
                        MessageTypeProperty = "JournalJalvaroMessageType",
                        MsgPersistOption = BRAVEBEX.Intrusion.Common.JournalMessageContract.PersistMessage.DontPersist,
                        DSO = device,
                        MessageObjects = new List<INotifier> { es }
                    };

                    // Origin's ZoneName and the destination's "ZoneName" entry fill the name tags.
                    var msgParameters = new Dictionary<string, object> { { "PrimaryDsoObjectName", device["Name"] }, { "PrimaryObject", es }, { "Origin", origin.ZoneName }, { "SecondaryDsoObjectName", destination["ZoneName"] }, { "SecondaryObject", destination }, { "MessageTime", DateTime.Now.ToString(CultureInfo.InvariantCulture) }, { "MessageUtc", DateTime.Now.ToUniversalTime() } };

                    helper.MsgFormatParameterDictionary = msgParameters;

                    // This is the shared journal path.
                    JournalMessage(helper);
                    helper.MsgFormatParameterDictionary.Clear();

                }
            }
            catch (ArgumentException ex)
            {
                // The log names CarAllocationWithOutPersonnelTypeMsg.
                string msg = string.Format(CultureInfo.InvariantCulture, "Exception: JournalEvents.CarAllocationWithOutPersonnelTypeMsg().Exception Details: {0}", ex.Message);
                Helper.WriteErrorLog(msg);
                Helper.WriteTraceLog(msg);
            }
        }

        
        /// <summary>
        /// Failed Car Allocation With Personnelobject Type Msg
        /// </summary>
        /// <param name="personnel">personnel.</param>
        /// <param name="ESName">es name.</param>
        /// <param name="origin">origin.</param>
        /// <param name="destination">destination.</param>
        /// <param name="Action_attribute">action attribute.</param>
        public void FailedCarAllocationWithPersonnelobjectTypeMsg(object personnel, string ESName, JalvaroElevatorZone origin, JalvaroElevatorZone destination, string Action_attribute)
        {
            // This is the JalvaroElevatorZone overload of the personnel-object failure message.
            try
            {
                // personnel is the gate.
                if (personnel != null)
                {
                    // The personnel object is the primary object.
                    DataServiceObject p = (DataServiceObject)personnel;

                    // This format key is shared with the zone-floor-map overload.
                    var helper = new BRAVEBEX.Intrusion.Common.IjournalProxy.JournalHelper()
                    {
                        MessageFormatProperty = "JournalJalvaroMessageFormatFCAwithPersonnelandZone",
                        MessageTypeProperty = "JournalJalvaroMessageType",
                        MsgPersistOption = BRAVEBEX.Intrusion.Common.JournalMessageContract.PersistMessage.DontPersist,
                        DSO = p,
                        MessageObjects = new List<INotifier> { p }
                    };

                    // Unlike that overload, this one adds no ThirdObject or FourthObject entries.
                    var msgParameters = new Dictionary<string, object> { { "PrimaryDsoObjectName", p["Name"] }, { "PrimaryObject", p }, { "Origin", origin.ZoneName }, { "ElevatorName", ESName }, { "SecondaryDsoObjectName", ((DataServiceObject)destination)["ZoneName"] }, { "SecondaryObject", destination }, { "Action_attribute", Action_attribute }, { "MessageTime", DateTime.Now.ToString(CultureInfo.InvariantCulture) }, { "MessageUtc", DateTime.Now.ToUniversalTime() } };

                    helper.MsgFormatParameterDictionary = msgParameters;

                    // This is the shared journal path.
                    JournalMessage(helper);
                    helper.MsgFormatParameterDictionary.Clear();

                }
            }
            catch (ArgumentException ex)
            {
                // The log names FailedCarAllocationWithPersonnelobjectTypeMsg.
                string msg = string.Format(CultureInfo.InvariantCulture, "Exception: JournalEvents.FailedCarAllocationWithPersonnelobjectTypeMsg().Exception Details: {0}", ex.Message);
                Helper.WriteErrorLog(msg);
                Helper.WriteTraceLog(msg);
            }
        }

        /// <summary>
        /// Failed Car Allocation With Personnel Name Type Msg
        /// </summary>
        /// <param name="PersonnelName">personnelName.</param>
        /// <param name="esObject">es object.</param>
        /// <param name="origin">origin.</param>
        /// <param name="destination">destination.</param>
        /// <param name="Action_attribute">action attribute.</param>
        public void FailedCarAllocationWithPersonnelNameTypeMsg(string PersonnelName, ElevatorSystem esObject, JalvaroElevatorZone origin, JalvaroElevatorZone destination, string Action_attribute)
        {
            // This is the JalvaroElevatorZone overload of the named-person failure between zones.
            try
            {
                // esObject is the gate.
                if (esObject != null)
                {
                    // The cached elevator object is the primary object.
                    JalvaroElevatorObject es = JalvaroElevatorSystem.FindElevatorSystemObjectfromCache(esObject.ObjectID);
                    var device = (DataServiceObject)es;

                    // This format key is shared with the zone-floor-map overload.
                    var helper = new BRAVEBEX.Intrusion.Common.IjournalProxy.JournalHelper()
                    {
                        MessageFormatProperty = "JournalJalvaroMessageFormatFCAwithPersonnelNameandZone",
                        MessageTypeProperty = "JournalJalvaroMessageType",
                        MsgPersistOption = BRAVEBEX.Intrusion.Common.JournalMessageContract.PersistMessage.DontPersist,
                        DSO = device,
                        MessageObjects = new List<INotifier> { es }
                    };

                    // The zone names come from ZoneName, and the person name passes through as
                    // given.
                    var msgParameters = new Dictionary<string, object> { { "PrimaryDsoObjectName", device["Name"] }, { "PrimaryObject", es }, { "Origin", origin.ZoneName }, { "Personnel_Name", PersonnelName }, { "SecondaryDsoObjectName", destination["ZoneName"] }, { "SecondaryObject", destination }, { "Action_attribute", Action_attribute }, { "MessageTime", DateTime.Now.ToString(CultureInfo.InvariantCulture) }, { "MessageUtc", DateTime.Now.ToUniversalTime() } };

                    helper.MsgFormatParameterDictionary = msgParameters;

                    // This is the shared journal path.
                    JournalMessage(helper);
                    helper.MsgFormatParameterDictionary.Clear();

                }
            }
            catch (ArgumentException ex)
            {
                // The log names FailedCarAllocationWithPersonnelNameTypeMsg.
                string msg = string.Format(CultureInfo.InvariantCulture, "Exception: JournalEvents.FailedCarAllocationWithPersonnelNameTypeMsg().Exception Details: {0}", ex.Message);
                Helper.WriteErrorLog(msg);
                Helper.WriteTraceLog(msg);
            }
        }

        /// <summary>
        /// Failed Car Allocation With Out Personnel and With Zones Msg
        /// </summary>
        /// <param name="esObject">es object.</param>
        /// <param name="Action_attribute">action attribute.</param>
        /// <param name="origin">origin.</param>
        /// <param name="destination">destination.</param>
        public void FailedCarAllocationWithOutPersonnelandWithZonesMsg(ElevatorSystem esObject, string Action_attribute, JalvaroElevatorZone origin, JalvaroElevatorZone destination)
        {
            // This is the JalvaroElevatorZone overload of the failure without personnel between
            // zones.
            try
            {
                // esObject is the gate.
                if (esObject != null)
                {
                    // The cached elevator object is the primary object.
                    JalvaroElevatorObject es = JalvaroElevatorSystem.FindElevatorSystemObjectfromCache(esObject.ObjectID);
                    var device = (DataServiceObject)es;

                    // This format key is shared with the zone-floor-map overload.
                    var helper = new BRAVEBEX.Intrusion.Common.IjournalProxy.JournalHelper()
                    {
                        MessageFormatProperty = "JournalJalvaroMessageFormatFCAwithoutPersonnelandWithZones",
                        MessageTypeProperty = "JournalJalvaroMessageType",
                        MsgPersistOption = BRAVEBEX.Intrusion.Common.JournalMessageContract.PersistMessage.DontPersist,
                        DSO = device,
                        MessageObjects = new List<INotifier> { es }
                    };

                    // The destination is cast to DataServiceObject to read its "ZoneName" entry,
                    // while origin uses its property.
                    var msgParameters = new Dictionary<string, object> { { "PrimaryDsoObjectName", device["Name"] }, { "PrimaryObject", es }, { "Origin", origin.ZoneName }, { "SecondaryDsoObjectName", ((DataServiceObject)destination)["ZoneName"] }, { "SecondaryObject", destination }, { "Action_attribute", Action_attribute }, { "MessageTime", DateTime.Now.ToString(CultureInfo.InvariantCulture) }, { "MessageUtc", DateTime.Now.ToUniversalTime() } };

                    helper.MsgFormatParameterDictionary = msgParameters;

                    // This is the shared journal path.
                    JournalMessage(helper);
                    helper.MsgFormatParameterDictionary.Clear();

                }
            }
            catch (ArgumentException ex)
            {
                // The log names FailedCarAllocationWithOutPersonnelandWithZonesMsg.
                string msg = string.Format(CultureInfo.InvariantCulture, "Exception: JournalEvents.FailedCarAllocationWithOutPersonnelandWithZonesMsg().Exception Details: {0}", ex.Message);
                Helper.WriteErrorLog(msg);
                Helper.WriteTraceLog(msg);
            }
        }
        #endregion

    }
}
