/*
 * Runs the elevator server component as a Windows service. Connect starts Initialize on its own
 * thread, and Initialize loads caches, creates a two-queue task scheduler, starts the server
 * objects, communication and business logic in a fixed order, and finally builds the journal code
 * maps. State is shared through static fields such as Instance, Businesslogic and the schedulers,
 * so code that reads them before Initialize reaches those steps sees null. Heartbeat only returns
 * the flag that Connect and Shutdown set, and Shutdown tears the objects down again inside a
 * single try block.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Diagnostics;
using System.Threading;
using System.Threading.Tasks;
using TORLEVO.Enterprise.Common.EventManagement;
using LanneDex.CrossFire.Common.Core;
using LanneDex.CrossFire.Common.DataServiceLayer;
using LanneDex.CrossFire.Common.EventServer;
using LanneDex.CrossFire.Common.Objects;
using BRAVEBEX.Elevator.ServerComponent.ElleTia.ServerObjects;
using BRAVEBEX.Elevator.ServerComponent.ElleTia.Utilities;
using BRAVEBEX.Enterprise.Common.IxteRex;
using BRAVEBEX.Enterprise.Elevator.Common.EventArgs;
using BRAVEBEX.Enterprise.Elevator.Helper;
using BRAVEBEX.Enterprise.Objects.LanlaVel;
using BRAVEBEX.Enterprise.Server.ConcurrentTaskLibrary;
using BRAVEBEX.Enterprise.Server.ElevatorServerComponent;
using BRAVEBEX.Enterprise.Server.RetryManagerLibrary;
using BRAVEBEX.Intrusion.Common.JournalMessageContract;
using LanneDex.NextGen.Common.LogMessageFormats;
using LanneDex.NextGen.Common.SecurityObjectDefinitions;
using LanneDex.CrossFire.Common.ObjectDefinitions;
using ESObjects = BRAVEBEX.Elevator.ServerComponent.ElleTia.ServerObjects;

namespace BRAVEBEX.Elevator.ServerComponent.ElleTia
{
    public class ElleTia : ElevatorServerComponent
    {
        #region Variables
        /// <summary>
        /// Maps each field name of CardRejectedFormat.JournalLogCardRejectCode to the Format of its
        /// JournalLogCardRejectCodeAttribute. It is filled near the end of Initialize, so it stays
        /// empty until that point or if an earlier step throws.
        /// </summary>
        public readonly Dictionary<string, int> JournallogRejectCodeMap = new Dictionary<string, int>();
        /// <summary>
        /// Admit counterpart of JournallogRejectCodeMap, filled by PrepareAdmitFormatMap as the
        /// last step of Initialize.
        /// </summary>
        public readonly Dictionary<string, int> JournallogAdmitCodeMap = new Dictionary<string, int>();
        internal static ErrorLogger _errorHandler = new ErrorLogger(true);
        /// <summary>
        /// Returned by Heartbeat. It is true from Connect until Shutdown or until the
        /// initialization thread fails to start, whether or not Initialize itself succeeds.
        /// </summary>
        private bool _heartBeat;
        private Thread _initializeThread;
        /// <summary>
        /// Backing field of Instance. Initialize assigns it after the caches and performance
        /// counters are set up, so it is null before that step.
        /// </summary>
        private static ElleTia _sc;
        private static BelreRenServerBusinessLogic _businesslogic;
        /// <summary>
        /// Created in Initialize. The two TaskSchedulers below are queues activated on it and are
        /// exposed as HighPriorityTask and NormalPriorityTask.
        /// </summary>
        private static QueuedTaskScheduler _taskManager = null;
        private static TaskScheduler _taskSchedulerHighPriority = null;
        private static TaskScheduler _taskSchedulerNormalPriority = null;       

        /// <summary>
        /// TraceSwitch levels are read from application configuration by these display names.
        /// TRACEVERBOSE and TraceHeartBeat only report whether the matching switch is set to
        /// Verbose.
        /// </summary>
        public static readonly TraceSwitch _elevatorTraceSwitch = new TraceSwitch("BelreRen Elevator Integration", "Elevator Integration Trace Switch");
        /// <summary>
        /// Separate switches let pin entry, ES status and heartbeat tracing be raised independently
        /// of the main switch.
        /// </summary>
        public static readonly TraceSwitch _elevatorTraceSwitchPinEntry = new TraceSwitch("BelreRen Elevator Integration Pin Entry", "Elevator Integration Trace Switch");
        public static readonly TraceSwitch _elevatorTraceSwitchEsStatus = new TraceSwitch("BelreRen Elevator Integration: ESStatus", "Elevator Integration Trace Switch");
        public static readonly TraceSwitch _elevatorcTraceSwitchHB = new TraceSwitch("BelreRen Elevator Integration:Heart Beat", "Elevator Integration Trace Switch");

        public static ElleTia Instance
        {
            get
            {
                return _sc;
            }
            set
            {
                _sc = value;
            }
        }

        public static bool TraceHeartBeat
        {
            get
            {
                return _elevatorcTraceSwitchHB.TraceVerbose;
            }
        }

        public static bool TRACEVERBOSE
        {
            get
            {
                return _elevatorTraceSwitch.TraceVerbose;
            }
        }
        #endregion

        #region Public Methods
        /// <summary>
        /// Returns as soon as the initialization thread has started, so the component is not ready
        /// yet when Connect returns. A new Thread is a foreground thread by default, so the process
        /// does not end before Initialize finishes.
        /// </summary>
        public override void Connect()
        {
            try
            {
                Trace.WriteLineIf(TRACEVERBOSE, string.Format(System.Globalization.CultureInfo.InvariantCulture, "Enter:  {0}.Connect()", "ElleTia"));

                // Set before the thread starts so Heartbeat reports alive during initialization.
                // Only a failure to create or start the thread clears it here.
                _heartBeat = true;
                _initializeThread = new Thread(Initialize);
                _initializeThread.Start();
            }
            catch (Exception ex)
            {
                _heartBeat = false;
                string strMessage = string.Format(System.Globalization.CultureInfo.InvariantCulture, "Exception:  {0}.Connect().  " +
                    "Exception Details: {1}", "ElleTia", ex.Message);
                _errorHandler.WriteLogEntry(strMessage, EventLogEntryType.Error);
                Trace.WriteLineIf(TRACEVERBOSE, strMessage);
            }
        }

        public override bool Heartbeat()
        {
            return _heartBeat;
        }

        /// <summary>
        /// All teardown steps share one catch, so an exception in any step is logged and every step
        /// after it is skipped. The call on _businesslogic depends on Initialize having created it.
        /// </summary>
        public override void Shutdown()
        {
            try
            {
                Trace.WriteLineIf(TRACEVERBOSE, string.Format(System.Globalization.CultureInfo.InvariantCulture, "Enter:  {0}.Shutdown()", "ElleTia"));

                // Cleared first, so Heartbeat reports down even if a later teardown step throws.
                _heartBeat = false;
                JournalEvents.UnInitialize();
                CommunicationManager.UnInitializeCommunication();
                _businesslogic.Uninitialize();
                FloorObject.UnInitialize();

                DefaultLandingMatrixObject.UnInitialize();
                ClearanceLandingMatrixObject.UnInitialize();
                ESObjects.SchedulesLandingMatrix.UnInitialize();
                ESObjects.SchedulesObject.UnInitialize();
                ManualActionServerObject.UnInitialize();
                EventServerObject.UnInitialize();
                ESObjects.UserTypeMap.UnInitialize();
                ESObjects.UserTypeObject.UnInitialize();
                ESObjects.ScheduleOperationMode.UnInitialize();
                ESObjects.DecClearanceMap.UnInitialize();
                PersonnelClearancePairObject.Uninitialize();
                XFireTkCredential.Uninitialize();
                XfireTkPersonnel.Uninitialize();
                XfireEventsProcessing.Stop();
                RegisterCallObject.UnInitialize();
                RegisterCallDoorMap.UnInitialize();
            }
            catch (Exception ex)
            {
                string strMessage = string.Format(System.Globalization.CultureInfo.InvariantCulture, "Exception:  {0}.Shutdown().  " +
                    "Exception Details: {1}", "ElleTia", ex.Message);
                _errorHandler.WriteLogEntry(strMessage, EventLogEntryType.Error);
                Trace.WriteLineIf(TRACEVERBOSE, strMessage);
            }
        }
        #endregion

        /// <summary>
        /// Gets a bool value indicating whether the server component is a windows service or not.
        /// </summary>
        public override bool RunAsWindowsSerivce
        {
            get
            {
                return true;
            }
        }

        public override string WindowsSerivceName
        {
            get { return "PelvoLia"; }
        }

        public override bool SupportMultipleInstance
        {
            get { return true; }
        }

        /// <summary>
        /// Adds nothing to the base behaviour; the helper is passed straight through.
        /// </summary>
        public override void JournalMessage(IJournalHelper helper)
        {
            base.JournalMessage(helper);
        }

        public override string ClassName
        {
            get
            {
                return "ElleTia";
            }
        }

        /// <summary>
        /// Returns this same instance rather than constructing a new component.
        /// </summary>
        public override LanneDex.CrossFire.Common.Core.ServerComponent CreateServerComponent()
        {
            return this;
        }

        public override string InstallerDisplayName
        {
            get
            {
                return "PelvoLia";
            }
        }

        public override string InstallerDescription
        {
            get
            {
                return "Windows Service for BelreRen Elevator driver";
            }
        }

        public override string InstallerServiceName
        {
            get
            {
                return "PelvoLia";
            }
        }

        public override string ServiceName
        {
            get
            {
                return "PelvoLia";
            }
        }

        /// <summary>
        /// Set by Initialize when the business logic is created; Shutdown calls Uninitialize on it.
        /// </summary>
        public static BelreRenServerBusinessLogic Businesslogic
        {
            get { return _businesslogic; }
            set { _businesslogic = value; }
        }

        public static QueuedTaskScheduler TaskManager
        {
            get { return _taskManager; }
        }

        public static TaskScheduler HighPriorityTask
        {
            get { return _taskSchedulerHighPriority; }
        }

        public static TaskScheduler NormalPriorityTask
        {
            get { return _taskSchedulerNormalPriority; }
        }

        #region Private Methods

        /// <summary>
        /// To initialize the server component.
        /// </summary>
        private void Initialize()
        {
            try
            {
                Trace.WriteLineIf(TRACEVERBOSE, string.Format(System.Globalization.CultureInfo.InvariantCulture, "Enter:  {0}.Initialize()", "ElleTia"));

                // Runs first. The whole sequence shares one catch, so a throw here or in any later
                // step skips everything after it.
                ManageCache.LoadAllCacheOnStart();

                // Counters are created only when the setting equals 1. SharedTimerLogic checks the
                // counters for null before using them.
                if (AppConfigReader.UsePerformanceCounters == 1)
                {
                    ESPerformanceCounters.CreatePerformanceCounters();
                    ESPerformanceCounters.UsePerformanceCounters();
                }

                Instance = this;

                // The scheduler and its queues are created before XfireEventsProcessing.Start and
                // the object initializations, so TaskManager, HighPriorityTask and
                // NormalPriorityTask are already set when those steps run. Queue 0 is exposed as
                // high priority and queue 1 as normal.
                _taskManager = new QueuedTaskScheduler(TaskScheduler.Default, int.MaxValue);
                _taskSchedulerHighPriority = _taskManager.ActivateNewQueue(0);
                _taskSchedulerNormalPriority = _taskManager.ActivateNewQueue(1); 

                XfireEventsProcessing.Start();                

                TkGlobalSettingsObject.Initialize();

                ElevatorSystem.Initialize();

                ESObjects.UserTypeMap.Initialize();
                ESObjects.UserTypeObject.Initialize();
                ESObjects.ScheduleOperationMode.Initialize();

                ESObjects.DecClearanceMap.Initialize();

                FloorObject.Initialize();
                KioskObject.Initialize();

                DefaultLandingMatrixObject.Initialize();
                ClearanceLandingMatrixObject.Initialize();
                ESObjects.SchedulesLandingMatrix.Initialize();
                ESObjects.SchedulesObject.Initialize();
                JournalEvents.Initialize();
                ManualActionServerObject.Initialize();

                EventServerObject.Initialize();

                GroupObject.Initialize();
                ElevatorAction.Initialize();
                ElevatorActionItemsDetails.Initialize();

                RegisterCallObject.Initialize();
                RegisterCallDoorMap.Initialize();

                // Communication starts only after the object initializations above and before the
                // business logic is created.
                CommunicationManager.InitializeCommunication();

                _businesslogic = new BelreRenServerBusinessLogic();
                _businesslogic.Initialize();

                PersonnelClearancePairObject.Initialize();
                XFireTkCredential.Initialize();
                XfireTkPersonnel.Initialize();
                // The journal code maps are built last, so an exception in any earlier step leaves
                // both maps empty.
                PrepareRejectFormatMap();
                PrepareAdmitFormatMap();

                Trace.WriteLineIf(TRACEVERBOSE, string.Format(System.Globalization.CultureInfo.InvariantCulture, "Exit:  {0}.Initialize()", "ElleTia"));
            }
            catch (Exception ex)
            {
                // A failure is only logged. _heartBeat is not cleared, so Heartbeat keeps
                // returning true.
                string strMessage = string.Format(System.Globalization.CultureInfo.InvariantCulture, "Exception:  {0}.Initialize().  " +
                    "Exception Details: {1}", "ElleTia", ex.Message);
                _errorHandler.WriteLogEntry(strMessage, EventLogEntryType.Error);
                Trace.WriteLineIf(TRACEVERBOSE, strMessage);
            }
        }

        /// <summary>
        /// Reflects over the public fields of the admit code type. Each field with exactly one
        /// JournalLogCardAdmitCodeAttribute adds an entry keyed by the field name with the
        /// attribute's Format; for example, a field whose attribute has Format 7 maps its name to
        /// 7. Fields without the attribute are skipped, and the indexer assignment overwrites
        /// existing keys instead of throwing if this runs a second time.
        /// </summary>
        private void PrepareAdmitFormatMap()
        {
            foreach (var field in typeof(CardAdmittedFormat.JournalLogCardAdmitCode).GetFields())
            {
                if (field == null)
                {
                    continue;
                }

                var attributes = field.GetCustomAttributes(typeof(JournalLogCardAdmitCodeAttribute), false);
                // Attributes are not inherited here, and a field needs exactly one attribute; any
                // other count leaves the field out of the map.
                if (attributes.Length == 1)
                {
                    var attribute = attributes[0] as JournalLogCardAdmitCodeAttribute;
                    if (attribute != null)
                    {
                        JournallogAdmitCodeMap[field.Name] = attribute.Format;
                    }
                }
            }
        }

        /// <summary>
        /// Same procedure as PrepareAdmitFormatMap, applied to the reject code type and its
        /// attribute, and it fills JournallogRejectCodeMap.
        /// </summary>
        private void PrepareRejectFormatMap()
        {
            foreach (var field in typeof(CardRejectedFormat.JournalLogCardRejectCode).GetFields())
            {
                if (field == null)
                {
                    continue;
                }

                var attributes = field.GetCustomAttributes(typeof(JournalLogCardRejectCodeAttribute), false);
                if (attributes.Length == 1)
                {
                    var attribute = attributes[0] as JournalLogCardRejectCodeAttribute;
                    if (attribute != null)
                    {
                        JournallogRejectCodeMap[field.Name] = attribute.Format;
                    }
                }
            }
        }
        #endregion
    }


}
