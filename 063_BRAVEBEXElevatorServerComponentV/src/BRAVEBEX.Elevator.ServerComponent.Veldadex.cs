/*
 * Runs an elevator driver as a server component and writes its journal entries. Connect starts a
 * background thread that runs Initialize. Initialize loads caches, may enable performance
 * counters, builds a two-queue task scheduler and initializes the static server objects. It then
 * opens TCP channels for each elevator system and schedules a repeating Quartz retry job. Shutdown
 * stops that scheduler and un-initializes the objects. Most public methods fill a JournalHelper
 * with a format property name, a message type and a keyed parameter dictionary, then hand it to
 * JournalMessage. The instance, schedulers and personnel list are static and shared across the
 * process.
 */
using LanneDex.CrossFire.Common.Core;
using LanneDex.CrossFire.Common.DataServiceLayer;
using LanneDex.CrossFire.Common.ObjectDefinitions;
using LanneDex.NextGen.Common.SecurityObjects;
using BRAVEBEX.Enterprise.Elevator.Common.EventArgs;
using BRAVEBEX.Enterprise.Elevator.Helper;
using BRAVEBEX.Enterprise.Common.BaseServerComponent;
using BRAVEBEX.Enterprise.Server.ConcurrentTaskLibrary;
using BRAVEBEX.Enterprise.Server.ElevatorServerComponent;
using BRAVEBEX.Elevator.ServerComponent.Veldadex.ServerObjects;
using BRAVEBEX.Elevator.ServerComponent.Veldadex.Utilities;
using BRAVEBEX.Intrusion.Common.IjournalProxy;
using BRAVEBEX.Intrusion.Common.JournalMessageContract;
using System;
using System.Threading.Tasks;
using Quartz;
using Quartz.Impl;
using System.Threading;
using System.Globalization;
using System.Diagnostics;
using System.Collections.Generic;
using LanneDex.CrossFire.Common.Shared;

namespace BRAVEBEX.Elevator.ServerComponent.Veldadex
{
	/// <summary>
	/// VELDADEX Elevator Server Component class  
	/// </summary>
	public class VeldadexServerComponent : ElevatorServerComponent
	{
        /// <summary>
        /// Veldadex elevator server component error handler.
        /// Error logger initialize to enable trace level logging.
        /// </summary>
        internal static ErrorLogger ErrorHandler = new ErrorLogger(true);

        #region VELDADEX Specific

        /// <summary>
        /// This stays null until Initialize reaches the scheduler step, so TaskManager returns null
        /// before that point. Shutdown never resets it, so after Shutdown it still holds the
        /// scheduler built by the last Initialize.
        /// </summary>
        private static QueuedTaskScheduler _taskManager = null;
		/// <summary>
		/// Assigned in Initialize from the queue activated with priority 0. HighPriorityTask
		/// returns null until then.
		/// </summary>
		private static TaskScheduler _taskSchedulerHighPriority = null;
		/// <summary>
		/// Assigned in Initialize from the queue activated with priority 1. NormalPriorityTask
		/// returns null until then.
		/// </summary>
		private static TaskScheduler _taskSchedulerNormalPriority = null;
		/// <summary>
		/// The static initializer creates one instance at type load, before the fields declared
		/// below it are assigned. Connect later replaces it with the instance the host actually
		/// connects.
		/// </summary>
		static VeldadexServerComponent _sc = new VeldadexServerComponent();
		/// <summary>
		/// Holds the thread Connect starts for Initialize. Nothing in this class joins or inspects
		/// it afterwards.
		/// </summary>
		private System.Threading.Thread _initializeThread;
		/// <summary>
		/// The default Quartz scheduler is fetched once at type initialization by blocking on the
		/// task's Result. Both StartRetryPollJob and Shutdown use this single static reference.
		/// </summary>
		private static IScheduler scheduler = StdSchedulerFactory.GetDefaultScheduler().Result;

		/// <summary>
		/// Gets the server component instance.
		/// </summary>
		/// <value>The server component instance.</value>
		public static VeldadexServerComponent Instance
		{
			// Before Connect this returns the instance built by the static initializer. After
			// Connect it returns the connected instance.
			get { return _sc; }
		}

        /// <summary>
        /// Gets a value indicating whether this <see cref="VeldadexServerComponent"/> is veldadex data switch.
        /// </summary>
        /// <value><c>true</c> if veldadex data switch; otherwise, <c>false</c>.</value>
		public static bool VeldadexDataSwitch
        {
            // This is true only when the "VELDADEX Data Message" switch is at Verbose level.
            get { return VeldadexDataTraceSwitch.TraceVerbose; }
        }
		/// <summary>
		/// Gets the _elevator serv comp trace switch.
		/// </summary>
		/// <value>The _elevator serv comp trace switch.</value>
		public static readonly System.Diagnostics.TraceSwitch _elevatorTraceSwitch =
			new System.Diagnostics.TraceSwitch("VELDADEX Elevator Integration", "Elevator Integration Trace Switch");
        /// <summary>
        /// The level of this switch comes from configuration under its display name "VELDADEX Data
        /// Message". It is only read through VeldadexDataSwitch.
        /// </summary>
        private static readonly System.Diagnostics.TraceSwitch VeldadexDataTraceSwitch =
            new System.Diagnostics.TraceSwitch("VELDADEX Data Message", "VELDADEX Integration Data message Trace switch");
        /// <summary>
        /// Traceverbose and VeldadexDataSwitch read two separately configured switches. Turning one
        /// to Verbose does not change the other.
        /// </summary>
        public static bool Traceverbose
		{
			// This reads the "VELDADEX Elevator Integration" switch, not the data-message switch.
			get { return _elevatorTraceSwitch.TraceVerbose; }
		}
        /// <summary>
        /// The queued scheduler wraps TaskScheduler.Default, so work queued through either priority
        /// queue still runs on the default pool.
        /// </summary>
        public static QueuedTaskScheduler TaskManager
		{
			get { return _taskManager; }
		}

		/// <summary>
		/// Tasks started on this scheduler go into the queue activated with priority 0.
		/// </summary>
		public static TaskScheduler HighPriorityTask
		{
			get { return _taskSchedulerHighPriority; }
		}

		/// <summary>
		/// Tasks started on this scheduler go into the queue activated with priority 1.
		/// </summary>
		public static TaskScheduler NormalPriorityTask
		{
			get { return _taskSchedulerNormalPriority; }
		}
		/// <summary>
		/// Connect sets this to true. It becomes false only if Initialize throws or Shutdown runs.
		/// </summary>
		private bool _heartBeat;


        /// <summary>
        /// The field is public and static, so any code can replace or modify the list. Shutdown
        /// clears it and then sets it to null.
        /// </summary>
        public static List<PersonnelObject> _personnelObjectList = new List<PersonnelObject>();

        /// <summary>
        /// Returns the field itself, not a copy. After Shutdown it returns null, and nothing in
        /// this class creates a new list.
        /// </summary>
        public static List<PersonnelObject> PersonnelObjectList
        {
            get { return _personnelObjectList; }
        }

        /// <summary>
		/// Connects this instance.
		/// </summary>
		public override void Connect()
		{
			// Set before the thread starts, so Heartbeat reports true while Initialize is still
			// running. It reports false only if Initialize throws.
			_heartBeat = true;
			// Repointing the static reference makes Instance return the component the host
			// connected, not the one from the static initializer.
			_sc = this;
			// Initialize runs on its own thread so Connect returns immediately. The catch sits
			// inside the thread body because an unhandled exception on a thread would end the
			// process.
			_initializeThread = new System.Threading.Thread(() =>
			{
				try
				{
					// Any exception from any step of Initialize stops the remaining steps. That
					// includes channel setup and scheduling the retry job.
					Initialize();
				}
				catch (Exception ex)
				{
					// Clearing the flag is the only way the host learns that Initialize failed,
					// through Heartbeat returning false.
					_heartBeat = false;
					// The whole exception, including its stack trace, goes into the entry.
					// Shutdown logs only ex.Message.
					string s = string.Format(CultureInfo.InvariantCulture,
						"Exception:  VeldadexServerComponent.Initialize().Exception Details: {0}", ex);
					VeldadexServerComponent.ErrorHandler.WriteLogEntry(s, EventLogEntryType.Error);
				}
			});
			// The thread is started and not awaited, so Connect may return before caches or
			// channels exist.
			_initializeThread.Start();
		}

		/// <summary>
		/// Heartbeats this instance.
		/// </summary>
		/// <returns></returns>
		public override bool Heartbeat()
		{
			// Returns the flag that Connect, the Initialize failure path and Shutdown maintain. It
			// does not probe any channel.
			return _heartBeat;
		}

		/// <summary>
		/// Shutdowns this instance.
		/// </summary>
		public override void Shutdown()
		{
			try
			{
                // The scheduler is stopped first, so no further RetryJob runs start while the
                // objects below are being un-initialized.
                scheduler.Shutdown();
				// Heartbeat reports false from here on, even if a later step in this block throws.
				_heartBeat = false;

                // The null check lets a second Shutdown call skip this block instead of failing on
                // a null list.
                if (_personnelObjectList != null)
                {
                    _personnelObjectList.Clear();
                    // From here on, PersonnelObjectList returns null.
                    _personnelObjectList = null;
                }
                // All the un-initialize calls share one try block. If one throws, the calls after
                // it are skipped and only the message is logged.
                ElevatorSystem.UnInitialize();
				COPObject.UnInitialize();
				FloorObject.UnInitialize();
				KioskObject.UnInitialize();
				EDAObject.UnInitialize();
				EDADoorMap.UnInitialize();
				DefaultLandingMatrixObject.UnInitialize();
				DOPConnectedDisconnectedCallType.UnInitialize();
				ClearanceLandingMatrixObject.UnInitialize();
				GlobalLandingMatrixObject.UnInitialize();
				JournalEvents.UnInitialize();
				SchedulesLandingMatrix.UnInitialize();
				SchedulesObject.UnInitialize();
                ManualActionServerObject.UnInitialize();
				EventServerObject.UnInitialize();
                DopClearanceLandingMatrix.UnInitialize();
                DopClearanceLandingMatrixMap.UnInitialize();
                PersonnelClearancePairObject.Uninitialize();
                XfirekonePersonnel.Uninitialize();
                // Event processing started first in Initialize and is stopped last here.
                XfireEventsProcessing.Stop();
			}
			catch (Exception ex)
			{
				// Only the message text is logged, not the stack trace.
				string s = string.Format(CultureInfo.InvariantCulture,
					"Exception:  VeldadexServerComponent.Shutdown().Exception Details: {0}", ex.Message);
				VeldadexServerComponent.ErrorHandler.WriteLogEntry(s, EventLogEntryType.Error);
			}
		}

		/// <summary>
		/// The member name must match the base member exactly for the override to compile.
		/// </summary>
		public override bool RunAsWindowsSerivce
		{
			get { return true; }
		}

		/// <summary>
		/// Returns the same string as InstallerServiceName and ServiceName, so all three must
		/// change together.
		/// </summary>
		public override string WindowsSerivceName
		{
			get { return "VeldadexElevatorDriverService"; }
		}

		/// <summary>
		/// Returns true unconditionally. This class does not read it itself.
		/// </summary>
		public override bool SupportMultipleInstance
		{
			get { return true; }
		}

		/// <summary>
		/// Initialize the VELDADEX driver
		/// </summary>
		private static void Initialize()
		{
            // Caches load before any server object is initialized. Every later step runs after
            // this call returns.
            ManageCache.LoadAllCacheOnStart();
			// Counters are set up only when the configured value equals 1. Values such as 0 or 2
			// skip both calls.
			if (AppConfigReader.UsePerformanceCounters.Equals(1))
			{
				ESPerformanceCounters.CreatePerformanceCounters();
				ESPerformanceCounters.UsePerformanceCounters();
			}
            //Thread pool for handling xfire event writing into db 
            _taskManager = new QueuedTaskScheduler(TaskScheduler.Default, Int32.MaxValue);
            // Both queues exist before any of the initializers below run, so anything they start
            // can already read HighPriorityTask and NormalPriorityTask.
            _taskSchedulerHighPriority = _taskManager.ActivateNewQueue(0);
            _taskSchedulerNormalPriority = _taskManager.ActivateNewQueue(1);
            // Event processing starts before any server object initializes. Shutdown stops it
            // after all of them.
            XfireEventsProcessing.Start();
            // The personnel and clearance objects are initialized before ElevatorSystem and the
            // other landing-matrix objects, so they are loaded first.
            PersonnelClearancePairObject.Initialize();
            XfirekonePersonnel.Initialize();
            ClearanceLandingMatrixObject.Initialize();
			DopClearanceLandingMatrix.Initialize();
            DopClearanceLandingMatrixMap.Initialize();
			ElevatorSystem.Initialize();
			COPObject.Initialize();
			FloorObject.Initialize();
			KioskObject.Initialize();
			EDAObject.Initialize();
			EDADoorMap.Initialize();
			DefaultLandingMatrixObject.Initialize();
			DOPConnectedDisconnectedCallType.Initialize();
			GlobalLandingMatrixObject.Initialize();
			JournalEvents.Initialize();
			SchedulesLandingMatrix.Initialize();
            SchedulesObject.Initialize();
            VeldadexElevatorActionObject.Initialize();
            VeldadexActionItemObject.Initialize();
            ManualActionServerObject.Initialize();
            EventServerObject.Initialize();
            GroupObject.Initialize();
            
            // The lookup may return null, which skips channel setup entirely. The retry job is
            // still scheduled afterwards.
            ElevatorSystem[] poll = ElevatorSystem.FindAllObjectsES();
			if (poll != null)
				foreach (ElevatorSystem ele in poll)
				{
					// Every elevator system gets an ELI channel. With two systems where only one
					// has an EDA object, three channels are opened: two ELI and one EDA.
					ele.InitializeELIChannelTCPCommunication(null);
					// An EDA channel is opened only when an EDAObject is found for this system's
					// ObjectID.
					if (EDAObject.FindEdaObjectByElevatorObjectID(ele.ObjectID) != null)
						ele.InitializeEDAChannelTCPCommunication(null);
				}
			// The retry job is scheduled last, after all objects and channels are set up. If any
			// earlier step throws, it is never scheduled.
			StartRetryPollJob();
		}
		/// <summary>
		/// Starts the retry poll job. use to retry communication in case communication is lost between Enterprise Server and Veldadex DataCenter
		/// </summary>
		private static void StartRetryPollJob()
		{
            // The scheduler is started before the job is added. Quartz runs a job scheduled on a
            // started scheduler as soon as its trigger fires.
            scheduler.Start();

            // define the job and tie it to the RetryJob class
            IJobDetail job = JobBuilder.Create<RetryJob>()
                .WithIdentity("RetryJob", "RetryJobGroup")
                .Build();

            // Trigger the job to run after given intervals
            ITrigger trigger = TriggerBuilder.Create()
                .WithIdentity("RetryJobTrigger", "RetryJobGroup")
                .StartNow()
                .WithSimpleSchedule(x => x
                    .WithIntervalInSeconds(AppConfigReader.RetryTimerFrequencyInterval)
                    .RepeatForever())
                .Build();

            // Schedule the job using the job and trigger 
            scheduler.ScheduleJob(job, trigger);
		}
		/// <summary>
		/// Use to journalizing the VELDADEX Transportation request message.
		/// </summary>
		/// <param name="primaryDsoObject"></param>
		/// <param name="elevatorId"></param>
		/// <param name="userType"></param>
		/// <param name="destinationFloorId"></param>
		/// <param name="LandingSide"></param>
		/// <param name="stateCode"></param>
		public void VeldadexTransportationMessage(object primaryDsoObject, string elevatorId,
			string userType, string destinationFloorId, string LandingSide, string stateCode)
		{
			try
			{
				// A non-DataServiceObject argument throws InvalidCastException here. A null one
				// throws at the "Name" lookup. Both are caught below, so nothing is journaled.
				DataServiceObject primaryDso = (DataServiceObject)primaryDsoObject;
				// This one uses the "_15" format with JournalVeldadexElevatorMessageType.
				// JournalVeldadexTransportationMessage sends the same parameters through the
				// JournalVeldadex family instead.
				var jHelper = new JournalHelper
				{
					MessageFormatProperty = "JournalVeldadexElevatorMessageFormatString_15",
					MessageTypeProperty = "JournalVeldadexElevatorMessageType",
					MsgPersistOption = PersistMessage.DoNotPersistMessage,
					DSO = primaryDsoObject as DataServiceObject,
					MessageObjects = new List<INotifier>() { primaryDsoObject as DataServiceObject }
				};

				// Each key must match a placeholder name used by the chosen format string.
				// Dictionary.Add would throw on a repeated key, and all keys here are distinct.
				var messageFormatParameterDictionary = new Dictionary<string, Object>();
				messageFormatParameterDictionary.Add("User", primaryDso["Name"]);
				messageFormatParameterDictionary.Add("ServingElevatorId", elevatorId);
				messageFormatParameterDictionary.Add("UserType", userType);
				messageFormatParameterDictionary.Add("DestinationFloor", destinationFloorId);
				messageFormatParameterDictionary.Add("FloorSide", LandingSide);
				messageFormatParameterDictionary.Add("PrimaryObject", primaryDso);
				// MessageTime is local time rendered in the invariant culture, as month/day/year
				// and 24-hour time. MessageUtc is a DateTime value.
				messageFormatParameterDictionary.Add("MessageTime", DateTime.Now.ToString(CultureInfo.InvariantCulture));
				// DateTime.Now is read again here, so MessageTime and MessageUtc can differ
				// slightly.
				messageFormatParameterDictionary.Add("MessageUtc", DateTime.Now.ToUniversalTime());
                messageFormatParameterDictionary.Add("stateCode", stateCode);

                jHelper.MsgFormatParameterDictionary = messageFormatParameterDictionary;
				// The helper goes through this class's JournalMessage, which passes it straight to
				// the base implementation.
				JournalMessage(jHelper);
                // The dictionary is emptied right after JournalMessage returns. This relies on the
                // base having consumed the parameters by then.
                jHelper.MsgFormatParameterDictionary.Clear();
            }
			catch (Exception ex)
			{
				// Only the message reaches Trace, and the caller gets no sign that the entry was
				// not written.
				Trace.WriteLine(ex.Message);
			}
		}

		#region Elevator System Specific Jounal Message

		/// <summary>
		/// This journals an illegal DOP under the JournalVeldadexElevator format family, putting the
		/// object name under the "Object" key.
		/// </summary>
		public void ElevatorIllegalDOP(object primaryDsoObject, string dopName)
		{
			/*
			 * Journal The Message When A Elevator has an illegal DOP.
			 */
			try
			{
				// The object name goes under the "Object" key, paired with "DopName", in format _5
				// of the elevator message family.
				DataServiceObject primaryDso = (DataServiceObject)primaryDsoObject;
				var jHelper = new JournalHelper
				{
					MessageFormatProperty = "JournalVeldadexElevatorMessageFormatString_5",
					MessageTypeProperty = "JournalVeldadexElevatorMessageType",
					MsgPersistOption = PersistMessage.DoNotPersistMessage,
					DSO = primaryDsoObject as DataServiceObject,
					MessageObjects = new List<INotifier>() { primaryDsoObject as DataServiceObject }
				};

				var messageFormatParameterDictionary = new Dictionary<string, Object>();
                messageFormatParameterDictionary.Add("Object", primaryDso["Name"]);
                messageFormatParameterDictionary.Add("DopName", dopName);
				messageFormatParameterDictionary.Add("PrimaryObject", primaryDso);
				messageFormatParameterDictionary.Add("MessageTime", DateTime.Now.ToString(CultureInfo.InvariantCulture));
				messageFormatParameterDictionary.Add("MessageUtc", DateTime.Now.ToUniversalTime());
				jHelper.MsgFormatParameterDictionary = messageFormatParameterDictionary;
				JournalMessage(jHelper);
                jHelper.MsgFormatParameterDictionary.Clear();
            }
			catch (Exception ex)
			{
				Trace.WriteLine(ex.Message);
			}

		}

        #region Elevator System Specific Jounal Message

		/// <summary>
		/// This is the same event as ElevatorIllegalDOP, but it uses the JournalVeldadexMessage format
		/// family and puts the name under the "PrimaryDsoObjectName" key.
		/// </summary>
		public void ElevatorIllegalDopJournal(object primaryDsoObject, string dopName)
		{
			/*
			 * Journal The Message When A Elevator has an illegal DOP.
			 */
			try
			{
				DataServiceObject primaryDso = (DataServiceObject)primaryDsoObject;
				var jHelper = new JournalHelper
				{
					MessageFormatProperty = "JournalVeldadexMessageFormatString5",
					MessageTypeProperty = "JournalVeldadexMessage",
					MsgPersistOption = PersistMessage.DoNotPersistMessage,
					DSO = primaryDsoObject as DataServiceObject,
					MessageObjects = new List<INotifier>() { primaryDsoObject as DataServiceObject }
				};

				var messageFormatParameterDictionary = new Dictionary<string, Object>();
				messageFormatParameterDictionary.Add("PrimaryDsoObjectName", primaryDso["Name"]);
				messageFormatParameterDictionary.Add("DopName", dopName);
				messageFormatParameterDictionary.Add("PrimaryObject", primaryDso);
				messageFormatParameterDictionary.Add("MessageTime", DateTime.Now.ToString(CultureInfo.InvariantCulture));
				messageFormatParameterDictionary.Add("MessageUtc", DateTime.Now.ToUniversalTime());
				jHelper.MsgFormatParameterDictionary = messageFormatParameterDictionary;
				JournalMessage(jHelper);
                jHelper.MsgFormatParameterDictionary.Clear();
            }
			catch (Exception ex)
			{
				Trace.WriteLine(ex.Message);
			}
		}

		/// <summary>
		/// Journals format _6 of the elevator message family. The object name goes under "Object"
		/// and the floor under "FloorName". It mirrors ElevatorIllegalDOP.
		/// </summary>
		public void ElevatorIllegalFloor(object primaryDsoObject, string floorName)
		{
			try
			{
				DataServiceObject primaryDso = (DataServiceObject)primaryDsoObject;
				var jHelper = new JournalHelper
				{
					MessageFormatProperty = "JournalVeldadexElevatorMessageFormatString_6",
					MessageTypeProperty = "JournalVeldadexElevatorMessageType",
					MsgPersistOption = PersistMessage.DoNotPersistMessage,
					DSO = primaryDsoObject as DataServiceObject,
					MessageObjects = new List<INotifier>() { primaryDsoObject as DataServiceObject }
				};

				var messageFormatParameterDictionary = new Dictionary<string, Object>();
                // Using "Object" here, not "PrimaryDsoObjectName", is what makes the _6 format
                // line up with ElevatorIllegalFloorJournal's keys.
                messageFormatParameterDictionary.Add("Object", primaryDso["Name"]);
                messageFormatParameterDictionary.Add("FloorName", floorName);
				messageFormatParameterDictionary.Add("PrimaryObject", primaryDso);
				messageFormatParameterDictionary.Add("MessageTime", DateTime.Now.ToString(CultureInfo.InvariantCulture));
				messageFormatParameterDictionary.Add("MessageUtc", DateTime.Now.ToUniversalTime());
				jHelper.MsgFormatParameterDictionary = messageFormatParameterDictionary;
				JournalMessage(jHelper);
                jHelper.MsgFormatParameterDictionary.Clear();
            }
			catch (Exception ex)
			{
				Trace.WriteLine(ex.Message);
			}

		}

		/// <summary>
		/// This is the JournalVeldadexMessage counterpart of ElevatorIllegalFloor, with the name under
		/// "PrimaryDsoObjectName".
		/// </summary>
		public void ElevatorIllegalFloorJournal(object primaryDsoObject, string floorName)
		{
			try
			{
				// Same cast-then-lookup path as the other methods: a wrong or null argument is
				// caught and leaves no entry.
				DataServiceObject primaryDso = (DataServiceObject)primaryDsoObject;
				var jHelper = new JournalHelper
				{
					MessageFormatProperty = "JournalVeldadexMessageFormatString6",
					MessageTypeProperty = "JournalVeldadexMessage",
					MsgPersistOption = PersistMessage.DoNotPersistMessage,
					DSO = primaryDsoObject as DataServiceObject,
					MessageObjects = new List<INotifier>() { primaryDsoObject as DataServiceObject }
				};

				var messageFormatParameterDictionary = new Dictionary<string, Object>();
				messageFormatParameterDictionary.Add("PrimaryDsoObjectName", primaryDso["Name"]);
				messageFormatParameterDictionary.Add("FloorName", floorName);
				messageFormatParameterDictionary.Add("PrimaryObject", primaryDso);
				messageFormatParameterDictionary.Add("MessageTime", DateTime.Now.ToString(CultureInfo.InvariantCulture));
				messageFormatParameterDictionary.Add("MessageUtc", DateTime.Now.ToUniversalTime());
				jHelper.MsgFormatParameterDictionary = messageFormatParameterDictionary;
				JournalMessage(jHelper);
                jHelper.MsgFormatParameterDictionary.Clear();
            }
			catch (Exception ex)
			{
				Trace.WriteLine(ex.Message);
			}

		}


        #endregion
        /// <summary>
        /// Journals format _8 of the elevator family with "User" and "SourceFloor". It adds
        /// "stateCode", which LandingSelectionTimeOutJournal leaves out.
        /// </summary>
        public void LandingSelectionTimeOut(object primaryDsoObject, string floorName, string stateCode)
        {
            try
            {
                DataServiceObject primaryDso = (DataServiceObject)primaryDsoObject;
                var jHelper = new JournalHelper
                {
                    MessageFormatProperty = "JournalVeldadexElevatorMessageFormatString_8",
                    MessageTypeProperty = "JournalVeldadexElevatorMessageType",
                    MsgPersistOption = PersistMessage.DoNotPersistMessage,
                    DSO = primaryDsoObject as DataServiceObject,
                    MessageObjects = new List<INotifier>() { primaryDsoObject as DataServiceObject }
                };

                var messageFormatParameterDictionary = new Dictionary<string, Object>();
                // The "User" value is the "Name" field of the passed object, so a floor or
                // elevator object passed in would have its own name shown as the user.
                messageFormatParameterDictionary.Add("User", primaryDso["Name"]);
                messageFormatParameterDictionary.Add("SourceFloor", floorName);
                messageFormatParameterDictionary.Add("PrimaryObject", primaryDso);
                messageFormatParameterDictionary.Add("MessageTime", DateTime.Now.ToString(CultureInfo.InvariantCulture));
                messageFormatParameterDictionary.Add("MessageUtc", DateTime.Now.ToUniversalTime());
                messageFormatParameterDictionary.Add("stateCode", stateCode);

                jHelper.MsgFormatParameterDictionary = messageFormatParameterDictionary;
                JournalMessage(jHelper);
                jHelper.MsgFormatParameterDictionary.Clear();
            }
            catch (Exception ex)
            {
                Trace.WriteLine(ex.Message);
            }
        }

        /// <summary>
        /// This is the JournalVeldadexMessage variant of the timeout; it carries no state code.
        /// </summary>
        public void LandingSelectionTimeOutJournal(object primaryDsoObject, string floorName)
        {
            try
            {
                DataServiceObject primaryDso = (DataServiceObject)primaryDsoObject;
                var jHelper = new JournalHelper
                {
                    MessageFormatProperty = "JournalVeldadexMessageFormatString8",
                    MessageTypeProperty = "JournalVeldadexMessage",
                    MsgPersistOption = PersistMessage.DoNotPersistMessage,
                    DSO = primaryDsoObject as DataServiceObject,
                    MessageObjects = new List<INotifier>() { primaryDsoObject as DataServiceObject }
                };

                var messageFormatParameterDictionary = new Dictionary<string, Object>();
                messageFormatParameterDictionary.Add("User", primaryDso["Name"]);
                messageFormatParameterDictionary.Add("SourceFloor", floorName);
                messageFormatParameterDictionary.Add("PrimaryObject", primaryDso);
                messageFormatParameterDictionary.Add("MessageTime", DateTime.Now.ToString(CultureInfo.InvariantCulture));
                messageFormatParameterDictionary.Add("MessageUtc", DateTime.Now.ToUniversalTime());

                jHelper.MsgFormatParameterDictionary = messageFormatParameterDictionary;
                JournalMessage(jHelper);
                jHelper.MsgFormatParameterDictionary.Clear();
            }
            catch (Exception ex)
            {
                Trace.WriteLine(ex.Message);
            }
        }


        /// <summary>
        /// Takes the same parameters and builds the same keys as
        /// VeldadexCopLandingSelectionMessage. The only difference is format _9 instead of _10.
        /// </summary>
        public void VeldadexCopLandingSelectionMessageByElevatorName(object primaryDsoObject, string sourceFloorId, string destinationFloorId, string LandingSide, string stateCode)
		{
            try
			{
				DataServiceObject primaryDso = (DataServiceObject)primaryDsoObject;
				var jHelper = new JournalHelper
				{
					MessageFormatProperty = "JournalVeldadexElevatorMessageFormatString_9",
					MessageTypeProperty = "JournalVeldadexElevatorMessageType",
					MsgPersistOption = PersistMessage.DoNotPersistMessage,
					DSO = primaryDsoObject as DataServiceObject,
					MessageObjects = new List<INotifier>() { primaryDsoObject as DataServiceObject }
				};

				var messageFormatParameterDictionary = new Dictionary<string, Object>();
				messageFormatParameterDictionary.Add("User", primaryDso["Name"]);
				messageFormatParameterDictionary.Add("SourceFloor", sourceFloorId);
				messageFormatParameterDictionary.Add("DestinationFloor", destinationFloorId);
				messageFormatParameterDictionary.Add("FloorSide", LandingSide);
				messageFormatParameterDictionary.Add("PrimaryObject", primaryDso);
				messageFormatParameterDictionary.Add("MessageTime", DateTime.Now.ToString(CultureInfo.InvariantCulture));
				messageFormatParameterDictionary.Add("MessageUtc", DateTime.Now.ToUniversalTime());
                messageFormatParameterDictionary.Add("stateCode", stateCode);

                jHelper.MsgFormatParameterDictionary = messageFormatParameterDictionary;
				JournalMessage(jHelper);
                jHelper.MsgFormatParameterDictionary.Clear();
            }
			catch (Exception ex)
			{
				Trace.WriteLine(ex.Message);
			}
		}

		/// <summary>
		/// VELDADEX the cop landing selection message journal.
		/// </summary>
		/// <param name="primaryDsoObject">The primary dso object.</param>
		/// <param name="sourceFloorId">The source floor id.</param>
		/// <param name="destinationFloorId">The destination floor id.</param>
		/// <param name="LandingSide">The landing side.</param>
		public void VeldadexCopLandingSelectionMessageJournal(object primaryDsoObject, string sourceFloorId, string destinationFloorId, string LandingSide)
		{
			try
			{
				// Journals format 9 of the JournalVeldadexMessage family with the same keys as the
				// _9 variant above, but without "stateCode".
				DataServiceObject primaryDso = (DataServiceObject)primaryDsoObject;
				var jHelper = new JournalHelper
				{
					MessageFormatProperty = "JournalVeldadexMessageFormatString9",
					MessageTypeProperty = "JournalVeldadexMessage",
					MsgPersistOption = PersistMessage.DoNotPersistMessage,
					DSO = primaryDsoObject as DataServiceObject,
					MessageObjects = new List<INotifier>() { primaryDsoObject as DataServiceObject }
				};

				var messageFormatParameterDictionary = new Dictionary<string, Object>();
				messageFormatParameterDictionary.Add("User", primaryDso["Name"]);
				messageFormatParameterDictionary.Add("SourceFloor", sourceFloorId);
				messageFormatParameterDictionary.Add("DestinationFloor", destinationFloorId);
				messageFormatParameterDictionary.Add("FloorSide", LandingSide);
				messageFormatParameterDictionary.Add("PrimaryObject", primaryDso);
				messageFormatParameterDictionary.Add("MessageTime", DateTime.Now.ToString(CultureInfo.InvariantCulture));
				messageFormatParameterDictionary.Add("MessageUtc", DateTime.Now.ToUniversalTime());

				jHelper.MsgFormatParameterDictionary = messageFormatParameterDictionary;
				JournalMessage(jHelper);
                jHelper.MsgFormatParameterDictionary.Clear();
            }
			catch (Exception ex)
			{
				Trace.WriteLine(ex.Message);
			}
		}


		/// <summary>
		/// Kones the cop landing selection message.
		/// </summary>
		/// <param name="primaryDsoObject">The primary dso object.</param>
		/// <param name="sourceFloorId">The source floor id.</param>
		/// <param name="destinationFloorId">The destination floor id.</param>
		/// <param name="LandingSide">The landing side.</param>
		/// <param name="stateCode">The state code.</param>
		public void VeldadexCopLandingSelectionMessage(object primaryDsoObject, string sourceFloorId, string destinationFloorId, string LandingSide, string stateCode)
		{
			// Same keys as the ByElevatorName variant, but rendered with format _10 of the
			// elevator family.
			try
			{
				DataServiceObject primaryDso = (DataServiceObject)primaryDsoObject;
				var jHelper = new JournalHelper
				{
					MessageFormatProperty = "JournalVeldadexElevatorMessageFormatString_10",
					MessageTypeProperty = "JournalVeldadexElevatorMessageType",
					MsgPersistOption = PersistMessage.DoNotPersistMessage,
					DSO = primaryDsoObject as DataServiceObject,
					MessageObjects = new List<INotifier>() { primaryDsoObject as DataServiceObject }
				};

				var messageFormatParameterDictionary = new Dictionary<string, Object>();
				messageFormatParameterDictionary.Add("User", primaryDso["Name"]);
				messageFormatParameterDictionary.Add("SourceFloor", sourceFloorId);
				messageFormatParameterDictionary.Add("DestinationFloor", destinationFloorId);
				messageFormatParameterDictionary.Add("FloorSide", LandingSide);
				messageFormatParameterDictionary.Add("PrimaryObject", primaryDso);
				messageFormatParameterDictionary.Add("MessageTime", DateTime.Now.ToString(CultureInfo.InvariantCulture));
				messageFormatParameterDictionary.Add("MessageUtc", DateTime.Now.ToUniversalTime());
                messageFormatParameterDictionary.Add("stateCode", stateCode);

                jHelper.MsgFormatParameterDictionary = messageFormatParameterDictionary;
				JournalMessage(jHelper);
                jHelper.MsgFormatParameterDictionary.Clear();
            }
			catch (Exception ex)
			{
				Trace.WriteLine(ex.Message);
			}
		}

		/// <summary>
		/// Kones the cop landing selection journal message.
		/// </summary>
		/// <param name="primaryDsoObject">The primary dso object.</param>
		/// <param name="sourceFloorId">The source floor id.</param>
		/// <param name="destinationFloorId">The destination floor id.</param>
		/// <param name="LandingSide">The landing side.</param>
		public void VeldadexCopLandingSelectionJournalMessage(object primaryDsoObject, string sourceFloorId, string destinationFloorId, string LandingSide)
		{
			// This is the JournalVeldadexMessage counterpart of format _10 and carries no
			// "stateCode".
			try
			{
				DataServiceObject primaryDso = (DataServiceObject)primaryDsoObject;
				var jHelper = new JournalHelper
				{
					MessageFormatProperty = "JournalVeldadexMessageFormatString10",
					MessageTypeProperty = "JournalVeldadexMessage",
					MsgPersistOption = PersistMessage.DoNotPersistMessage,
					DSO = primaryDsoObject as DataServiceObject,
					MessageObjects = new List<INotifier>() { primaryDsoObject as DataServiceObject }
				};

				var messageFormatParameterDictionary = new Dictionary<string, Object>();
				messageFormatParameterDictionary.Add("User", primaryDso["Name"]);
				messageFormatParameterDictionary.Add("SourceFloor", sourceFloorId);
				messageFormatParameterDictionary.Add("DestinationFloor", destinationFloorId);
				messageFormatParameterDictionary.Add("FloorSide", LandingSide);
				messageFormatParameterDictionary.Add("PrimaryObject", primaryDso);
				messageFormatParameterDictionary.Add("MessageTime", DateTime.Now.ToString(CultureInfo.InvariantCulture));
				messageFormatParameterDictionary.Add("MessageUtc", DateTime.Now.ToUniversalTime());

				jHelper.MsgFormatParameterDictionary = messageFormatParameterDictionary;
				JournalMessage(jHelper);
                jHelper.MsgFormatParameterDictionary.Clear();
            }
			catch (Exception ex)
			{
				Trace.WriteLine(ex.Message);
			}
		}

		/// <summary>
		/// The format string is chosen by the caller, so the entry only renders if that property
		/// exists in the JournalVeldadexMessage family.
		/// </summary>
		public void ElevatorCommunicationELIandEDA(object primaryDsoObject, string formatString, CommunicationStateEnum stateEnum)
		{
			try
			{
                // A null object returns here silently, before the cast. The other journal methods
                // without this check fail inside the try instead.
                if (primaryDsoObject == null)
                    return;
				DataServiceObject primaryDso = (DataServiceObject)primaryDsoObject;
				var jHelper = new JournalHelper
				{
					MessageFormatProperty = formatString,
					MessageTypeProperty = "JournalVeldadexMessage",
					MsgPersistOption = PersistMessage.DoNotPersistMessage,
					DSO = primaryDsoObject as DataServiceObject,
					MessageObjects = new List<INotifier>() { primaryDsoObject as DataServiceObject }
				};

				var messageFormatParameterDictionary = new Dictionary<string, Object>();
				messageFormatParameterDictionary.Add("PrimaryDsoObjectName", primaryDso["Name"]);
				messageFormatParameterDictionary.Add("PrimaryObject", primaryDso);
				// "State" holds the enum value itself, so the format string decides how it is
				// rendered.
				messageFormatParameterDictionary.Add("State", stateEnum);
				messageFormatParameterDictionary.Add("MessageTime", DateTime.Now.ToString(CultureInfo.InvariantCulture));
				messageFormatParameterDictionary.Add("MessageUtc", DateTime.Now.ToUniversalTime());
				jHelper.MsgFormatParameterDictionary = messageFormatParameterDictionary;
				// Unlike most methods here, the dictionary is not cleared after journaling.
				JournalMessage(jHelper);
			}
			catch (Exception ex)
			{
				Trace.WriteLine(ex.Message);
			}
		}

        /// <summary>
        /// Picks a format property from the server name and status pair. For example,
        /// "BackupCommunicationStatus" with Offline gives _4 and with Online gives _3. In every
        /// pair, Online maps to the lower of the two numbers.
        /// </summary>
        public void JournalElevatorSystemStatus(object primaryDsoObject, string commServerName, CommunicationStateEnum commStatus)
        {
            try
            {
                // With a null object, the cast succeeds and no exception occurs unless a format is
                // chosen. Then the "Name" lookup throws, and the catch below swallows it.
                DataServiceObject primaryDso = (DataServiceObject)primaryDsoObject;
                // The format stays empty for an unknown server name or for any state other than
                // Online or Offline, and then nothing is journaled.
                string formatstring = string.Empty;
                // String switch matching is exact and case-sensitive, so a name differing only in
                // letter case selects nothing.
                switch (commServerName)
                {
                    case "CommunicationStatus":
                        {
                            switch(commStatus)
                            {
                                case CommunicationStateEnum.Offline:
                                    {
                                        formatstring = "JournalVeldadexElevatorMessageFormatString_2";
                                        break;
                                    }
                                case CommunicationStateEnum.Online:
                                    {
                                        formatstring = "JournalVeldadexElevatorMessageFormatString_1";
                                        break;
                                    }
                            }
                            break;
                        }
                    case "BackupCommunicationStatus":
                        {
                            switch (commStatus)
                            {
                                case CommunicationStateEnum.Offline:
                                    {
                                        formatstring = "JournalVeldadexElevatorMessageFormatString_4";
                                        break;
                                    }
                                case CommunicationStateEnum.Online:
                                    {
                                        formatstring = "JournalVeldadexElevatorMessageFormatString_3";
                                        break;
                                    }
                            }
                            break;
                        }
                    case "ServerCELICommStatus":
                        {
                            switch (commStatus)
                            {
                                case CommunicationStateEnum.Offline:
                                    {
                                        formatstring = "JournalVeldadexElevatorMessageFormatString_22";
                                        break;
                                    }
                                case CommunicationStateEnum.Online:
                                    {
                                        formatstring = "JournalVeldadexElevatorMessageFormatString_21";
                                        break;
                                    }
                            }
                            break;
                        }
                    case "ServerDELICommStatus":
                        {
                            switch (commStatus)
                            {
                                case CommunicationStateEnum.Offline:
                                    {
                                        formatstring = "JournalVeldadexElevatorMessageFormatString_24";
                                        break;
                                    }
                                case CommunicationStateEnum.Online:
                                    {
                                        formatstring = "JournalVeldadexElevatorMessageFormatString_23";
                                        break;
                                    }
                            }
                            break;
                        }
                    case "ServerEELICommStatus":
                        {
                            switch (commStatus)
                            {
                                case CommunicationStateEnum.Offline:
                                    {
                                        formatstring = "JournalVeldadexElevatorMessageFormatString_26";
                                        break;
                                    }
                                case CommunicationStateEnum.Online:
                                    {
                                        formatstring = "JournalVeldadexElevatorMessageFormatString_25";
                                        break;
                                    }
                            }
                            break;
                        }
                    case "EDAPrimaryCommunicationStatus":
                        {
                            switch (commStatus)
                            {
                                case CommunicationStateEnum.Offline:
                                    {
                                        formatstring = "JournalVeldadexElevatorMessageFormatString_13";
                                        break;
                                    }
                                case CommunicationStateEnum.Online:
                                    {
                                        formatstring = "JournalVeldadexElevatorMessageFormatString_11";
                                        break;
                                    }
                            }
                            break;
                        }
                    case "EDABackupCommunicationStatus":
                        {
                            switch (commStatus)
                            {
                                case CommunicationStateEnum.Offline:
                                    {
                                        formatstring = "JournalVeldadexElevatorMessageFormatString_14";
                                        break;
                                    }
                                case CommunicationStateEnum.Online:
                                    {
                                        formatstring = "JournalVeldadexElevatorMessageFormatString_12";
                                        break;
                                    }
                            }
                            break;
                        }
                    case "ServerEDACCommStatus":
                        {
                            switch (commStatus)
                            {
                                case CommunicationStateEnum.Offline:
                                    {
                                        formatstring = "JournalVeldadexElevatorMessageFormatString_28";
                                        break;
                                    }
                                case CommunicationStateEnum.Online:
                                    {
                                        formatstring = "JournalVeldadexElevatorMessageFormatString_27";
                                        break;
                                    }
                            }
                            break;
                        }
                    case "ServerEDADCommStatus":
                        {
                            switch (commStatus)
                            {
                                case CommunicationStateEnum.Offline:
                                    {
                                        formatstring = "JournalVeldadexElevatorMessageFormatString_30";
                                        break;
                                    }
                                case CommunicationStateEnum.Online:
                                    {
                                        formatstring = "JournalVeldadexElevatorMessageFormatString_29";
                                        break;
                                    }
                            }
                            break;
                        }
                    case "ServerEDAECommStatus":
                        {
                            switch (commStatus)
                            {
                                case CommunicationStateEnum.Offline:
                                    {
                                        formatstring = "JournalVeldadexElevatorMessageFormatString_32";
                                        break;
                                    }
                                case CommunicationStateEnum.Online:
                                    {
                                        formatstring = "JournalVeldadexElevatorMessageFormatString_31";
                                        break;
                                    }
                            }
                            break;
                        }
                }


                // This guard skips journaling for unmatched names and for statuses other than
                // Online and Offline.
                if (!string.IsNullOrEmpty(formatstring))
                {
                    var jHelper = new JournalHelper
                    {
                        MessageFormatProperty = formatstring,
                        MessageTypeProperty = "JournalVeldadexElevatorMessageType",
                        MsgPersistOption = PersistMessage.DoNotPersistMessage,
                        DSO = primaryDsoObject as DataServiceObject,
                        MessageObjects = new List<INotifier>() { primaryDsoObject as DataServiceObject }
                    };

                    var messageFormatParameterDictionary = new Dictionary<string, Object>();
                    // The object name goes under "Object", matching the elevator-family formats
                    // used by the other "_n" methods.
                    messageFormatParameterDictionary.Add("Object", primaryDso["Name"]);
                    messageFormatParameterDictionary.Add("PrimaryObject", primaryDso);
                    messageFormatParameterDictionary.Add("MessageTime", DateTime.Now.ToString(CultureInfo.InvariantCulture));
                    messageFormatParameterDictionary.Add("MessageUtc", DateTime.Now.ToUniversalTime());
                    jHelper.MsgFormatParameterDictionary = messageFormatParameterDictionary;
                    JournalMessage(jHelper);
                    jHelper.MsgFormatParameterDictionary.Clear();
                }
            }
            catch (Exception ex)
            {
                Trace.WriteLine(ex.Message);
            }
        }

        /// <summary>
        /// Works like ElevatorCommunicationELIandEDA. The caller supplies the format property, and
        /// "State" carries a FloorStatus value instead of a communication state.
        /// </summary>
        public void VeldadexLandingJournal(object primaryDsoObject, string formatString, FloorStatus stateEnum)
		{
			try
			{
				// A null object returns without any trace output.
				if (primaryDsoObject == null)
					return;
				DataServiceObject primaryDso = (DataServiceObject)primaryDsoObject;
				var jHelper = new JournalHelper
				{
					MessageFormatProperty = formatString,
					MessageTypeProperty = "JournalVeldadexMessage",
					MsgPersistOption = PersistMessage.DoNotPersistMessage,
					DSO = primaryDsoObject as DataServiceObject,
					MessageObjects = new List<INotifier>() { primaryDsoObject as DataServiceObject }
				};

				var messageFormatParameterDictionary = new Dictionary<string, Object>();
				messageFormatParameterDictionary.Add("PrimaryDsoObjectName", primaryDso["Name"]);
				messageFormatParameterDictionary.Add("PrimaryObject", primaryDso);
				messageFormatParameterDictionary.Add("State", stateEnum);
				messageFormatParameterDictionary.Add("MessageTime", DateTime.Now.ToString(CultureInfo.InvariantCulture));
				messageFormatParameterDictionary.Add("MessageUtc", DateTime.Now.ToUniversalTime());
				jHelper.MsgFormatParameterDictionary = messageFormatParameterDictionary;
				// As in ElevatorCommunicationELIandEDA, the dictionary is left filled after
				// journaling.
				JournalMessage(jHelper);
			}
			catch (Exception ex)
			{
				Trace.WriteLine(ex.Message);
			}
		}

		/// <summary>
		/// Journals format _7 of the elevator family with source and destination floor, side and
		/// "stateCode".
		/// </summary>
		public void VELDADEXLandingSelectionMessage(object primaryDsoObject, string sourceFloorId, string destinationFloorId, string LandingSide, string stateCode)
		{
			try
			{
				DataServiceObject primaryDso = (DataServiceObject)primaryDsoObject;
				var jHelper = new JournalHelper
				{
					MessageFormatProperty = "JournalVeldadexElevatorMessageFormatString_7",
					MessageTypeProperty = "JournalVeldadexElevatorMessageType",
					MsgPersistOption = PersistMessage.DoNotPersistMessage,
					DSO = primaryDsoObject as DataServiceObject,
					MessageObjects = new List<INotifier>() { primaryDsoObject as DataServiceObject }
				};

				var messageFormatParameterDictionary = new Dictionary<string, Object>();
				messageFormatParameterDictionary.Add("User", primaryDso["Name"]);
				messageFormatParameterDictionary.Add("SourceFloor", sourceFloorId);
				messageFormatParameterDictionary.Add("DestinationFloor", destinationFloorId);
				messageFormatParameterDictionary.Add("FloorSide", LandingSide);
				messageFormatParameterDictionary.Add("PrimaryObject", primaryDso);
				messageFormatParameterDictionary.Add("MessageTime", DateTime.Now.ToString(CultureInfo.InvariantCulture));
				messageFormatParameterDictionary.Add("MessageUtc", DateTime.Now.ToUniversalTime());
                messageFormatParameterDictionary.Add("stateCode", stateCode);

                jHelper.MsgFormatParameterDictionary = messageFormatParameterDictionary;
				JournalMessage(jHelper);
                jHelper.MsgFormatParameterDictionary.Clear();
            }
			catch (Exception ex)
			{
				Trace.WriteLine(ex.Message);
			}
		}

		/// <summary>
		/// This is the JournalVeldadexMessage "7" variant; it carries no state code.
		/// </summary>
		public void VeldadexLandingSelectionJournalMessage(object primaryDsoObject, string sourceFloorId, string destinationFloorId, string LandingSide)
		{
			// Same keys as VELDADEXLandingSelectionMessage minus "stateCode", under the
			// JournalVeldadexMessage family.
			try
			{
				DataServiceObject primaryDso = (DataServiceObject)primaryDsoObject;
				var jHelper = new JournalHelper
				{
					MessageFormatProperty = "JournalVeldadexMessageFormatString7",
					MessageTypeProperty = "JournalVeldadexMessage",
					MsgPersistOption = PersistMessage.DoNotPersistMessage,
					DSO = primaryDsoObject as DataServiceObject,
					MessageObjects = new List<INotifier>() { primaryDsoObject as DataServiceObject }
				};

				var messageFormatParameterDictionary = new Dictionary<string, Object>();
				messageFormatParameterDictionary.Add("User", primaryDso["Name"]);
				messageFormatParameterDictionary.Add("SourceFloor", sourceFloorId);
				messageFormatParameterDictionary.Add("DestinationFloor", destinationFloorId);
				messageFormatParameterDictionary.Add("FloorSide", LandingSide);
				messageFormatParameterDictionary.Add("PrimaryObject", primaryDso);
				messageFormatParameterDictionary.Add("MessageTime", DateTime.Now.ToString(CultureInfo.InvariantCulture));
				messageFormatParameterDictionary.Add("MessageUtc", DateTime.Now.ToUniversalTime());
				jHelper.MsgFormatParameterDictionary = messageFormatParameterDictionary;
				JournalMessage(jHelper);
                jHelper.MsgFormatParameterDictionary.Clear();
            }
			catch (Exception ex)
			{
				Trace.WriteLine(ex.Message);
			}
		}

		/// <summary>
		/// Its parameters match VeldadexTransportationMessage, but it uses the JournalVeldadexMessage "15"
		/// format.
		/// </summary>
		public void JournalVeldadexTransportationMessage(object primaryDsoObject, string elevatorId,
			  string userType, string destinationFloorId, string LandingSide, string stateCode)
		{
			try
			{
				// A failed cast or null object is caught below, so neither this nor
				// VeldadexTransportationMessage journals anything for bad input.
				DataServiceObject primaryDso = (DataServiceObject)primaryDsoObject;
				var jHelper = new JournalHelper
				{
					MessageFormatProperty = "JournalVeldadexMessageFormatString15",
					MessageTypeProperty = "JournalVeldadexMessage",
					MsgPersistOption = PersistMessage.DoNotPersistMessage,
					DSO = primaryDsoObject as DataServiceObject,
					MessageObjects = new List<INotifier>() { primaryDsoObject as DataServiceObject }
				};

				var messageFormatParameterDictionary = new Dictionary<string, Object>();
				messageFormatParameterDictionary.Add("User", primaryDso["Name"]);
				messageFormatParameterDictionary.Add("ServingElevatorId", elevatorId);
				messageFormatParameterDictionary.Add("UserType", userType);
				messageFormatParameterDictionary.Add("DestinationFloor", destinationFloorId);
				messageFormatParameterDictionary.Add("FloorSide", LandingSide);
				messageFormatParameterDictionary.Add("PrimaryObject", primaryDso);
				messageFormatParameterDictionary.Add("MessageTime", DateTime.Now.ToString(CultureInfo.InvariantCulture));
				messageFormatParameterDictionary.Add("MessageUtc", DateTime.Now.ToUniversalTime());
                messageFormatParameterDictionary.Add("stateCode", stateCode);

                jHelper.MsgFormatParameterDictionary = messageFormatParameterDictionary;
				JournalMessage(jHelper);
                jHelper.MsgFormatParameterDictionary.Clear();
            }
			catch (Exception ex)
			{
				Trace.WriteLine(ex.Message);
			}
		}

		/// <summary>
		/// Journals format _16 of the elevator family. "Object" here carries the response text, not
		/// an object name.
		/// </summary>
		public void VeldadexTransportationResponseMessage(object primaryDsoObject, string stringResponse, string stateCode)
		{
			try
			{
				DataServiceObject primaryDso = (DataServiceObject)primaryDsoObject;
				var jHelper = new JournalHelper
				{
					MessageFormatProperty = "JournalVeldadexElevatorMessageFormatString_16",
					MessageTypeProperty = "JournalVeldadexElevatorMessageType",
					MsgPersistOption = PersistMessage.DoNotPersistMessage,
					DSO = primaryDsoObject as DataServiceObject,
					MessageObjects = new List<INotifier>() { primaryDsoObject as DataServiceObject }
				};

				var messageFormatParameterDictionary = new Dictionary<string, Object>();
				messageFormatParameterDictionary.Add("User", primaryDso["Name"]);
				// No "PrimaryObject" key is added, unlike the other object-based messages in this
				// class.
				messageFormatParameterDictionary.Add("Object", stringResponse);
				messageFormatParameterDictionary.Add("MessageTime", DateTime.Now.ToString(CultureInfo.InvariantCulture));
				messageFormatParameterDictionary.Add("MessageUtc", DateTime.Now.ToUniversalTime());
                messageFormatParameterDictionary.Add("stateCode", stateCode);

                jHelper.MsgFormatParameterDictionary = messageFormatParameterDictionary;
				JournalMessage(jHelper);
                jHelper.MsgFormatParameterDictionary.Clear();
            }
			catch (Exception ex)
			{
				Trace.WriteLine(ex.Message);
			}
		}
		/// <summary>
		/// Used to Journalize when VeldaDex Server serviceis Initializing
		/// </summary>
		public void VeldadexServerInitialize()
		{
			try
			{
				// No DSO or MessageObjects are set, so the entry carries only the two timestamp
				// parameters.
				var jHelper = new JournalHelper
				{
					MessageFormatProperty = "JournalVeldadexElevatorMessageFormatString_17",
					MessageTypeProperty = "JournalVeldadexElevatorMessageType",
					MsgPersistOption = PersistMessage.DoNotPersistMessage
				};

				var messageFormatParameterDictionary = new Dictionary<string, Object>();
				messageFormatParameterDictionary.Add("MessageTime", DateTime.Now.ToString(CultureInfo.InvariantCulture));
				messageFormatParameterDictionary.Add("MessageUtc", DateTime.Now.ToUniversalTime());
                jHelper.MsgFormatParameterDictionary = messageFormatParameterDictionary;
				JournalMessage(jHelper);
                jHelper.MsgFormatParameterDictionary.Clear();
            }
			catch (Exception ex)
			{
				Trace.WriteLine(ex.Message);
			}
		}
		/// <summary>
		/// Used to Journalize when Veldadex Server Service Initialized.
		/// </summary>
		public void VeldadexServerInitialized()
		{
			try
			{
				// Built like VeldadexServerInitialize, with no DSO, and differs only in using
				// format _18 instead of _17.
				var jHelper = new JournalHelper
				{
					MessageFormatProperty = "JournalVeldadexElevatorMessageFormatString_18",
					MessageTypeProperty = "JournalVeldadexElevatorMessageType",
					MsgPersistOption = PersistMessage.DoNotPersistMessage
				};

				var messageFormatParameterDictionary = new Dictionary<string, Object>();
				messageFormatParameterDictionary.Add("MessageTime", DateTime.Now.ToString(CultureInfo.InvariantCulture));
				messageFormatParameterDictionary.Add("MessageUtc", DateTime.Now.ToUniversalTime());
                jHelper.MsgFormatParameterDictionary = messageFormatParameterDictionary;
				JournalMessage(jHelper);
                jHelper.MsgFormatParameterDictionary.Clear();
            }
			catch (Exception ex)
			{
				Trace.WriteLine(ex.Message);
			}
		}
		/// <summary>
		/// Used to Journalize when VELDADEX Server is Initializing
		/// </summary>
		public void VeldadexServerComInitializing()
		{
			try
			{
				// This message and VeldadexServerComInitialized are the only ones here built with
				// PersistMessage.PersistMessage; all the others use DoNotPersistMessage.
				var jHelper = new JournalHelper
				{
					MessageFormatProperty = "JournalVeldadexMessageFormatString20",
					MessageTypeProperty = "JournalVeldadexMessage",
					MsgPersistOption = PersistMessage.PersistMessage
				};

				var messageFormatParameterDictionary = new Dictionary<string, Object>();
				messageFormatParameterDictionary.Add("MessageTime", DateTime.Now.ToString(CultureInfo.InvariantCulture));
				messageFormatParameterDictionary.Add("MessageUtc", DateTime.Now.ToUniversalTime());
                jHelper.MsgFormatParameterDictionary = messageFormatParameterDictionary;
				// The dictionary is not cleared after this call, unlike the non-persisted
				// timestamp-only messages above.
				JournalMessage(jHelper);
			}
			catch (Exception ex)
			{
				Trace.WriteLine(ex.Message);
			}
		}
		/// <summary>
		/// Used to Journalize when the VELDADEX Server is Initilaized.
		/// </summary>
		public void VeldadexServerComInitialized()
		{
			try
			{
				// Same shape as VeldadexServerComInitializing, using format 21 instead of 20.
				var jHelper = new JournalHelper
				{
					MessageFormatProperty = "JournalVeldadexMessageFormatString21",
					MessageTypeProperty = "JournalVeldadexMessage",
					MsgPersistOption = PersistMessage.PersistMessage
				};

				var messageFormatParameterDictionary = new Dictionary<string, Object>();
				messageFormatParameterDictionary.Add("MessageTime", DateTime.Now.ToString(CultureInfo.InvariantCulture));
				messageFormatParameterDictionary.Add("MessageUtc", DateTime.Now.ToUniversalTime());
                jHelper.MsgFormatParameterDictionary = messageFormatParameterDictionary;
				JournalMessage(jHelper);
			}
			catch (Exception ex)
			{
				Trace.WriteLine(ex.Message);
			}

		}

        #endregion VELDADEX Specific

        /// <summary>
        /// The static _sc initializer calls this constructor before the fields declared after _sc
        /// are assigned. Code added here would see scheduler, the trace switches and
        /// _personnelObjectList as null for that first instance.
        /// </summary>
        public VeldadexServerComponent()
        {
        }

        /// <summary>
        /// Overrides CreateServerComponent() in BravebexEnterpriseCommonLib.ServerComponent to return a ServerComponent object
        /// that allows the library and the driver to access ElevatorServerComponent members.
        /// </summary>
        /// <returns></returns>
        public override LanneDex.CrossFire.Common.Core.ServerComponent CreateServerComponent()
        {
            // Returns this same object, so the host works with the instance it created, not a new
            // one.
            return this;
        }

        /// <summary>
        /// Overrides abstract property ClassName in BravebexEnterpriseCommonLib.ServerComponent.
        /// Returns a generic class name for the specific driver being instantiated.
        /// </summary>
        /// <returns></returns>
        public override string ClassName
        {
            // Uses the runtime type, so a subclass reports its own name. For this class it yields
            // "VeldadexServerComponent".
            get { return GetType().Name; }
        }

        /// <summary>
        /// JournalMessage method specific to the VeldadexOutputServerComponent class used to issue a formatted journal message
        /// Wraps the base class method of the same name in ServerComponent, and then invokes it with the specific string and type to issue
        /// the message for this driver.
        /// </summary>
        /// <param name="helper">JouernalHelper object used to mange and consolidate journal messages</param>
        public override void JournalMessage(IJournalHelper helper)
        {
            // Every journal method in this class goes through this one call. Handling added here
            // applies to all of them.
            base.JournalMessage(helper);
            return;
        }

        /// <summary>
        /// Overrides property InstallerDisplayName in ServerComponent.
        /// Returns the driver-specific display name for the VELDADEX driver installer, used when installing the driver binaries as a windows service.
        /// </summary>
        public override string InstallerDisplayName
        {
            get
            {
                // This is the display text only. The service identity comes from
                // InstallerServiceName.
                return "Veldadex Elevator Driver Service";
            }
        }
        /// <summary>
        /// Overrides property InstallerDescription in ServerComponent.
        /// Returns the driver-specific description for the VELDADEX driver installer, used when installing the driver binaries as a windows service.
        /// </summary>
        public override string InstallerDescription
        {
            get
            {
                // This is the description text shown for the installed service.
                return "Windows Service for Veldadex Elevator driver";
            }
        }
        /// <summary>
        /// Overrides property InstallerServiceName in ServerComponent.
        /// Returns the driver-specific service name for the VELDADEX driver installer, used when installing the driver binaries as a windows service.
        /// </summary>
        public override string InstallerServiceName
        {
            get
            {
                // Must stay equal to ServiceName and WindowsSerivceName, which return the same
                // string.
                return "VeldadexElevatorDriverService";
            }
        }
        /// <summary>
        /// Overrides property ServiceName in ServerComponent.
        /// Returns the driver-specific service name for the VELDADEX driver installer, used when installing the driver binaries as a windows service.
        /// </summary>
        public override string ServiceName
        {
            get
            {
                // Duplicates InstallerServiceName, so renaming the service means changing all
                // three name members together.
                return "VeldadexElevatorDriverService";
            }
        }
        #endregion
    }

}
