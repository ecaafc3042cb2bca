/*
 * Runs the OTIS elevator driver service. Connect starts Initialize on a background thread, which
 * builds the caches, task scheduler queues, configuration, optional performance counters and the
 * lookup objects the swipe path reads. Each admitted or rejected card swipe enters through
 * CardSwipeActivity_CardSwipeReceived. That handler checks the door map, the kiosk's status and
 * the elevator system, then queues a ProcessLandingMatrix item on that system.
 * ProcessLandingMatrix works out the user type, ORs the clearance landing matrices together,
 * applies either manual actions or the exemption-group full matrix, and passes the result to
 * SendCardSwipe, which sends it to the DEC through the static ElevatorInterface. Shutdown lowers
 * the heartbeat flag and UnInitialize tears the objects down.
 */
using System;
using System.Collections.Generic;
using System.Text;
using LanneDex.CrossFire.Common.Core;
using LanneDex.CrossFire.Common.Objects;
using System.Diagnostics;
using BRAVEBEX.Enterprise.Common.OTISObjects.Objects;
using BRAVEBEX.Enterprise.Common.ElevatorObjects;
using BRAVEBEX.Enterprise.Common.BaseServerComponent;
using BRAVEBEX.Enterprise.Server.ElevatorServerComponent;
using System.Threading;
using System.Linq;
using BRAVEBEX.Enterprise.Server.OTISElevatorElevatorDriver.Objects;
using BRAVEBEX.Enterprise.Server.OTISElevatorElevatorDriver.Utilities;
using LanneDex.CrossFire.Common.DataServiceLayer;
using BRAVEBEX.Enterprise.OTISDataServiceObjects;
using BRAVEBEX.Enterprise.Objects.OTISCCUREESObjects;
using BRAVEBEX.Intrusion.Common.JournalMessageContract;
using BRAVEBEX.Intrusion.Common.IjournalProxy;
using LanneDex.CrossFire.Common.Shared;
using System.Globalization;
using BRAVEBEX.Enterprise.Elevator.Common;
using BRAVEBEX.Enterprise.Server.CardSwipeActivity;
using BRAVEBEX.Enterprise.Server.ConcurrentTaskLibrary;
using BRAVEBEX.Enterprise.Server.ProcessClearanceLandingMatrix;
using Diagnostics = BRAVEBEX.Enterprise.Server.OTISElevatorElevatorDriver.Utilities.Diagnostics;
using BRAVEBEX.Enterprise.Common.OTISObjects;
using GroupObject = BRAVEBEX.Enterprise.Server.OTISElevatorElevatorDriver.Objects.GroupObject;

namespace BRAVEBEX.Enterprise.Server.OTISElevatorElevatorDriver
{
    /// <summary>
    /// Server component whose shared instance is held in the static OtisEd field. The overrides at
    /// the top give the host and installer fixed names and flags. The rest carries the swipe
    /// pipeline, the journal helpers and the service lifecycle.
    /// </summary>
    public class ElevatorDriver : ElevatorServerComponent.ElevatorServerComponent
    {
        #region Public Constants and Members

        /// <summary>
        /// Gets the name of the class - no-setter.
        /// </summary>
        /// <value>The name of the class.</value>
        public override string ClassName
        {
            // Fully qualified type name as a literal, so it does not follow the namespace or class
            // name if either is renamed.
            get { return "BRAVEBEX.Enterprise.Server.OTISElevatorElevatorDriver.ElevatorDriver"; }
        }

        /// <summary>
        /// Gets the service name - no-setter. We will use since we are the main module that runs as a service.
        /// </summary>
        /// <value>The name of the service.</value>
        public override string ServiceName
        {
            // ServiceName, InstallerServiceName and WindowsSerivceName return the same literal;
            // changing one alone makes them differ.
            get { return "OTISElevatorDriverService"; }
        }

        /// <summary>
        /// Gets the display name of the service in the services control panel - no-setter.
        /// </summary>
        /// <value>The display name of the service in the control panel.</value>
        public override string InstallerDisplayName
        {
            get { return "OTISElevator Elevator Driver Service"; }
        }

        /// <summary>
        /// Gets the description that will be display for this service - no-setter.
        /// </summary>
        /// <value>The description for this service.</value>
        public override string InstallerDescription
        {
            get { return "Windows Service for OTISElevator Elevator driver"; }
        }

        /// <summary>
        /// Gets the name of the executable file to be installed as a service - no-setter.
        /// </summary>
        /// <value>The name of the service.</value>
        public override string InstallerServiceName
        {
            get { return "OTISElevatorDriverService"; }
        }

        /// <summary>
        /// Gets a value indicating whether we are running as windows servie - no-setter.
        /// </summary>
        /// <value><c>true</c> if we are a windows service; otherwise, <c>false</c>.</value>
        public override bool RunAsWindowsSerivce
        {
            get { return true; }
        }

        /// <summary>
        /// Gets the name of the Windows service - no-setter.
        /// </summary>
        /// <value>The name of the Windows service.</value>
        public override string WindowsSerivceName
        {
            get { return "OTISElevatorDriverService"; }
        }

        /// <summary>
        /// Gets a value indicating whether the service supports multiple instance - no-setter.
        /// </summary>
        /// <value>
        ///    <c>true</c> if the service support multiple instance; otherwise, <c>false</c>.
        /// </value>
        public override bool SupportMultipleInstance
        {
            // Returns true, but the schedulers, ElevatorInterface and OtisEd are static, so copies
            // in one process share them; only separate processes get their own.
            get { return true; }
        }

        /// <summary>
        /// Stays null unless UsePerformanceCounters is 1 in Initialize. Every counter update in
        /// this class checks for null first, so counters can be switched off without other changes.
        /// </summary>
        protected ElevatorSystemPerformanceCounters PerformanceCounters { get; set; }

        /// <summary>
        /// Map of journal reject code names to their formats
        /// </summary>
        public readonly Dictionary<string, int> JournallogRejectCodeMap = new Dictionary<string, int>();

        /// <summary>
        /// Map of journal admit code names to their formats
        /// </summary>
        public readonly Dictionary<string, int> JournallogAdmitCodeMap = new Dictionary<string, int>();

        /// <summary>
        /// Heartbeat state reported to the service
        /// </summary>
        public bool _heartBeat = false;

        #endregion Public Constants and Members

        #region Private Constants and Members

        /// <summary>
        /// The Error handler
        /// </summary>
        internal static ErrorLogger ErrorHandler = new ErrorLogger(true);

        #endregion Private Constants and Members

        #region Instance

        /// <summary>
        /// Built once when the type is first used; Instance and ElevatorDriverInstance both return
        /// this same object.
        /// </summary>
        private static readonly ElevatorDriver OtisEd = new ElevatorDriver();

        #endregion

        #region private variable

        /// <summary>
        ///    <Summary>
        ///        High Priority instance 
        ///        .
        ///    </Summary>
        ///</summary>
        private static System.Threading.Tasks.TaskScheduler _taskSchedulerHighPriority;

        /// <summary>
        ///    <Summary>
        ///        Main Otis Task Scheduler 
        ///    </Summary>
        ///</summary>
        private static QueuedTaskScheduler _taskScheduler;

        /// <summary>
        ///    <Summary>
        ///        Normal Task Scheduler instance 
        ///    </Summary>
        ///</summary>
        private static System.Threading.Tasks.TaskScheduler _normalSchedulerHighPriority;

        /// <summary>
        ///    <Summary>
        ///        Elevator Interface instance 
        ///    </Summary>
        ///</summary>
        public static ElevatorInterface ElevatorInterface;

        /// <summary>
        ///    <Summary>
        ///        another thread to start ElevatorInterface 
        ///    </Summary>
        ///</summary>
        private Thread _initializeThread;


        /// <summary>
        ///    <Summary>
        ///        Card Swipe Parallel Queue
        ///    </Summary>
        ///</summary>
        private ParallelQueueCollection _processiStarCardSwipe;

        #endregion private variable

        #region Properties

        /// <summary>
        ///    <Summary>
        ///        Gets the App Config Reader 
        ///    </Summary>
        ///</summary>
        public OtisAppconfigReader AppConfigReader { get; set; }

        /// <summary>
        ///    <Summary>
        ///        Gets the Card Swipe Activity 
        ///    </Summary>
        ///</summary>
        public CardSwipeActivity.CardSwipeActivity CardSwipeActivity { get; set; }

        /// <summary>
        ///    <Summary>
        ///        Gets the High Priority Scheduler 
        ///    </Summary>
        ///</summary>
        public System.Threading.Tasks.TaskScheduler HighPriorityTask
        {
            // Assigned in Initialize, so this is null until Initialize has run; it is queue 0 of
            // the shared QueuedTaskScheduler.
            get { return _taskSchedulerHighPriority; }
        }

        /// <summary>
        ///    <Summary>
        ///        Gets the Normal Scheduler 
        ///    </Summary>
        ///</summary>
        protected System.Threading.Tasks.TaskScheduler NormalPriorityTask
        {
            // Queue 1 of the same QueuedTaskScheduler, also null before Initialize.
            get { return _normalSchedulerHighPriority; }
        }

        /// <summary>
        ///    <Summary>
        ///        Gets the Queued Task Scheduler 
        ///    </Summary>
        ///</summary>
        protected QueuedTaskScheduler TaskManager
        {
            // The parent scheduler both queues were activated from, created over the default
            // TaskScheduler.
            get { return _taskScheduler; }
        }

        /// <summary>
        ///    <Summary>
        ///        Gets or sets the Clearance Landing Matrix processor 
        ///    </Summary>
        ///</summary>
        protected ProcessClearenceLandingMatrix ProcessClearenceLandingMatrixObject { get; set; }

        /// <summary>
        ///    <Summary>
        ///        Gets the Instance of ElevatorDrievr 
        ///    </Summary>
        ///</summary>
        public static ElevatorDriver ElevatorDriverInstance
        {
            // Returns the same object as Instance, the static OtisEd field.
            get { return Instance; }
        }

        /// <summary>
        ///    <Summary>
        ///        Gets or sets the Elevator System Object Instance 
        ///    </Summary>
        ///</summary>
        protected static ElevatorSystemObject ElevatorSystemObjectInstance { get; set; }

        /// <summary>
        ///    <Summary>
        ///       Gets or sets the Floor Object Instance 
        ///    </Summary>
        ///</summary>
        protected FloorObject FloorObjectInstance { get; set; }

        /// <summary>
        ///    <Summary>
        ///        Gets or sets the Kiosk Object Instance 
        ///    </Summary>
        ///</summary>
        protected KioskObject KioskObjectInstance { get; set; }

        /// <summary>
        ///    <Summary>
        ///        Gets or sets the Instance of Default Landing Matrix Object 
        ///    </Summary>
        ///</summary>
        protected DefaultLandingMatrixObject DefaultLandingMatrixObjectInstance { get; set; }
        /// <summary>
        /// Gets or sets the instance of Clearance Landing Matrix object
        /// </summary>
        protected ClearanceLandingMatrixObject ClearanceLandingMatrixObjectInstance { get; set; }

        /// <summary>
        ///    <Summary>
        ///        Gets or sets the Schedule Landing Matrix Instance 
        ///    </Summary>
        ///</summary>
        protected SchedulesLandingMatrix SchedulesLandingMatrixInstance { get; set; }

        /// <summary>
        ///    <Summary>
        ///        Gets or sets the Schedule Object Instance 
        ///    </Summary>
        ///</summary>
        protected SchedulesObject SchedulesObjectInstance { get; set; }

        /// <summary>
        ///    <Summary>
        ///        Gets or sets the Manual Action Server Object Instance 
        ///    </Summary>
        ///</summary>
        protected ManualActionServerObject ManualActionServerObjectInstance { get; set; }

        /// <summary>
        ///    <Summary>
        ///        Gets or sets the Event ObjectInstance 
        ///    </Summary>
        ///</summary>
        protected EventServerObject EventServerObjectInstance { get; set; }

        /// <summary>
        ///    <Summary>
        ///        Gets or sets the Gropu Object Instance 
        ///    </Summary>
        ///</summary>
        protected GroupObject GroupObjectInstance { get; set; }

        /// <summary>
        ///    <Summary>
        ///        Gets or sets the Journal Events Instance 
        ///    </Summary>
        ///</summary>
        protected JournalEvents JournalEventsInstance { get; set; }

        /// <summary>
        ///    <Summary>
        ///        Gets or sets the Elevator Operation Mode Instance 
        ///    </Summary>
        ///</summary>
        protected ScheduleOperationMode ScheduleOperationMode { get; set; }

        /// <summary>
        ///    <Summary>
        ///        Gets or sets the OTIS DEC Object Instance 
        ///    </Summary>
        ///</summary>
        protected OtisdecObject OtisdecObject { get; set; }

        /// <summary>
        ///    <Summary>
        ///        Gets or sets the DEG Clearance Map Instance 
        ///    </Summary>
        ///</summary>
        protected DecClearanceMap DECClearanceMapObjectLocal { get; set; }

        /// <summary>
        ///    <Summary>
        ///        Gets or sets the Instance of DEC DOOR MAP 
        ///    </Summary>
        ///</summary>
        protected DecDoorMap DECDoorMapObject { get; set; }

        /// <summary>
        ///    <Summary>
        ///        Gets or sets the Card Format Instance 
        ///    </Summary>
        ///</summary>
        protected CardFormatObject cardFormatObject { get; set; }

        /// <summary>
        ///    <Summary>
        ///        Gets or sets the OTIS ICD Heat Beat Config 
        ///    </Summary>
        ///</summary>
        protected OTISICDheartbeatConfigObject OTISICDheartbeatConfigObject { get; set; }

        /// <summary>
        ///    <Summary>
        ///        Gets or sets the Activation Post Expiry Flag 
        ///    </Summary>
        ///</summary>
        public bool ActivationPostExpiry { get; set; }

        /// <summary>
        ///    <Summary>
        ///        Gets or sets the Activation Same As Expiry Flag 
        ///    </Summary>
        ///</summary>
        public bool ActivationSameAsExpiry { get; set; }

        #endregion Proterties

        #region Public method

        /// <summary>
        ///    <Summary>
        ///        Initialize the Elevator Server component.
        ///    </Summary>
        ///</summary>
        public void Initialize()
        {
            // Runs on the thread started by Connect. The steps run in order and nothing here
            // catches exceptions, so a failure stops the remaining steps and leaves later
            // properties null. Connect's catch then lowers the heartbeat. Caches load first
            // because the objects initialized below read from them.
            ManageCache.LoadAllCacheOnStart();
            // Int32.MaxValue is passed as the scheduler's second argument over the default
            // TaskScheduler. The two queues activated next use the values 0 and 1 and back
            // HighPriorityTask and NormalPriorityTask.
            _taskScheduler = new QueuedTaskScheduler(System.Threading.Tasks.TaskScheduler.Default, Int32.MaxValue);
            _taskSchedulerHighPriority = _taskScheduler.ActivateNewQueue(0);
            _normalSchedulerHighPriority = _taskScheduler.ActivateNewQueue(1);
            // The config reader has to exist before the swipe queue collection, which takes its
            // queue count from ParallelCCureCardSwipeMessageQueueCount.
            AppConfigReader = new OtisAppconfigReader();

            _processiStarCardSwipe = new ParallelQueueCollection(AppConfigReader.ParallelCCureCardSwipeMessageQueueCount,"CCure card swipe Queue");

            // Initialize the performance counters
            if (AppConfigReader.UsePerformanceCounters.Equals(1))
            {
                // Any existing "Elevator System" category is deleted before
                // ElevatorSystemPerformanceCounters is built. When counters are off, both steps
                // are skipped and PerformanceCounters stays null.
                if (PerformanceCounterCategory.Exists("Elevator System"))
                    PerformanceCounterCategory.Delete("Elevator System");

                PerformanceCounters = new ElevatorSystemPerformanceCounters();
            }

            // PerformanceCounters is passed as it stands, so this processor, CardSwipeActivity and
            // ElevatorInterface all receive null when counters are off.
            ProcessClearenceLandingMatrixObject = new ProcessClearenceLandingMatrix(PerformanceCounters);

            CardSwipeActivity = new CardSwipeActivity.CardSwipeActivity(typeof(OTISCCUREDOP), AppConfigReader, PerformanceCounters);
            CardSwipeActivity.LoadCache();
            // From this point swipes can reach CardSwipeActivity_CardSwipeReceived while the rest
            // of Initialize is still running. That handler takes its early exit while
            // ElevatorInterface is still null.
            CardSwipeActivity.CardSwipeReceived += CardSwipeActivity_CardSwipeReceived;

            XfireEventsProcessing.Start();

            // Each lookup object is created and then initialized in turn. The instances kept in
            // properties are the ones the swipe path reads and UnInitialize later tears down.
            FloorObjectInstance = new FloorObject();
            FloorObjectInstance.Initialize();

            KioskObjectInstance = new KioskObject();
            KioskObjectInstance.Initialize();

            DefaultLandingMatrixObjectInstance = new DefaultLandingMatrixObject();
            DefaultLandingMatrixObjectInstance.Initialize();

            ClearanceLandingMatrixObjectInstance = new ClearanceLandingMatrixObject();
            ClearanceLandingMatrixObjectInstance.Initialize();

            SchedulesLandingMatrixInstance = new SchedulesLandingMatrix();
            SchedulesLandingMatrixInstance.Initialize();

            SchedulesObjectInstance = new SchedulesObject();
            SchedulesObjectInstance.Initialize();

            ManualActionServerObjectInstance = new ManualActionServerObject();
            ManualActionServerObjectInstance.Initialize();

            EventServerObjectInstance = new EventServerObject();
            EventServerObjectInstance.Initialize();

            GroupObjectInstance = new GroupObject();
            GroupObjectInstance.Initialize();

            DopConnectedDisconnectedLandingMatrix.Initialize();

            DopClearanceLandingMatrixMap.Initialize();

            // This UserTypeObject is local, so it is neither kept nor torn down here; Usertype
            // uses the type's static lookup instead.
            var userTypeObject = new UserTypeObject();
            userTypeObject.Initialize();

            UserTypeMap.Initialize();

            ScheduleOperationMode = new ScheduleOperationMode();
            ScheduleOperationMode.Initialize();

            OtisdecObject = new OtisdecObject();
            OtisdecObject.Initialize();

            DECClearanceMapObjectLocal = new DecClearanceMap();
            DECClearanceMapObjectLocal.Initialize();

            OtisActionObject.Initialize();
            OtisActionItemObject.Initialize();

            CcureSystemVariablesLocal.Initialize();

            cardFormatObject = new CardFormatObject();
            cardFormatObject.Initialize();

            OTISICDheartbeatConfigObject = new OTISICDheartbeatConfigObject();
            OTISICDheartbeatConfigObject.Initialize();

            DECDoorMapObject = new DecDoorMap();
            DECDoorMapObject.Initialize();

            OtisDecCardMap.Initialize();

            CardFormatFieldObject.Initialize();

            CHUIDFieldObject.Initialize();
            PersonnelClearancePairObject.Initialize();
            XFireCredential.Initialize();
            XfirePersonnel.Initialize();

            // Both code maps are filled by reflection before the elevator interface is created.
            PrepareRejectFormatMap();
            PrepareAdmitFormatMap();

            //Initialize the Elevator Interface
            ElevatorInterface = new ElevatorInterface(AppConfigReader, PerformanceCounters);
            // ElevatorInterface was assigned on the line above, so it exists before the elevator
            // system objects initialize and before InitializeHeartBeat. The swipe handler's
            // null-interface exit no longer applies from here.
            ElevatorSystemObjectInstance = new ElevatorSystemObject();
            ElevatorSystemObjectInstance.Initialize();
            ElevatorInterface.InitializeHeartBeat();

            // Last step: reads the two activation flags from the CCure system variables.
            FillSystemVariablesOnStart();
        }

        /// <summary>
        ///    <Summary>
        ///        Calls the process when CCure send the personnel to the OTIS Driver 
        ///    </Summary>
        ///</summary>
        private void CardSwipeActivity_CardSwipeReceived(uint personalId, int doorId, JournalLogMessageTypes cardSwipeMessageType, long initCallTime)
        {
            // Only admit and reject swipes go on; every other message type is dropped without any
            // counter change.
            if (cardSwipeMessageType != JournalLogMessageTypes.CardRejected 
                && cardSwipeMessageType != JournalLogMessageTypes.CardAdmitted)
            {
                return;
            }
            Trace.WriteLineIf(Diagnostics.TraceCardswipeDispatch,
                String.Format("----------Card swipe Callback received---------  for personnelID: " + personalId + " --------"));


            // The door id is mapped to its DEC door map. A door with no map is dropped without a
            // trace line or a counter change.
            var doorMap = DECDoorMapObject.FindOTISDECDoorMap(doorId);

            if (doorMap == null)
            {
                return;
            }
            // The kiosk object is disposed when this block ends. The values needed later are
            // copied into the queued item first, so the queued work does not hold the kiosk
            // object.
            using (var ckioskObject = KioskObjectInstance.FindKioskObjectbyId(doorMap.KioskObjectID))
            {
                if (ckioskObject == null || ckioskObject.CommunicationStatus != CommunicationStateEnum.Online)
                {
                    // A missing or offline kiosk ends the swipe here. ProcessQueueCounter is
                    // decremented just as SendCardSwipe does after sending, and NextValue samples
                    // the counter after the change.
                    if (PerformanceCounters != null && PerformanceCounters.ProcessQueueCounter != null)
                    {
                        PerformanceCounters.ProcessQueueCounter.Decrement();
                        PerformanceCounters.ProcessQueueCounter.NextValue();
                    }
                    return;
                }
                if (ElevatorInterface == null)
                {
                    return;
                }
                // The elevator system is found by the kiosk's ElevatorGUID; a missing or disabled
                // system drops the swipe.
                var eSystem = ElevatorInterface.GetEsByElevatorGuid(ckioskObject.ElevatorGUID);
                if (eSystem == null || !eSystem.Enabled)
                {
                    return;
                }

                // Both KioskIndex and kioskObjectID are carried because SendCardSwipe finds the
                // kiosk by index but the DEC by object id. initCallTime travels so later counters
                // can measure elapsed time from the original swipe.
                var card = new ProcessLandingMatrix()
                {
                    cardSwipeMessageType = cardSwipeMessageType,
                    doorId = doorId,
                    esObjectId = eSystem.ObjectId,
                    initCallTime = initCallTime,
                    KioskIndex = ckioskObject.KioskIndex,
                    kioskObjectID = ckioskObject.ObjectID,
                    personalId = personalId
                };


                // The handler's work ends once the item is queued on that elevator system's own
                // card-swipe queue.
                eSystem.AddToiStarCardSwipeQueue(card);
            }
        }

        /// <summary>
        ///    <Summary>
        ///        Builds the user type byte, setting the ADA bits when required   
        ///    </Summary>
        ///</summary>
        public static byte ProcessUserType(int type, bool ada)
        {
            try
            {
                // type is written in binary and reversed so index 0 holds the lowest bit, then
                // copied into an eight-slot array of '0'. A value needing more than eight digits,
                // such as 256, or a negative value, whose binary form has 32 digits, makes
                // Array.Copy throw, and the method returns 0.
                var usertypeArray = Convert.ToString(type, 2).ToCharArray();
                var reversedArray = new[] { '0', '0', '0', '0', '0', '0', '0', '0' };
                Array.Reverse(usertypeArray);
                Array.Copy(usertypeArray, reversedArray, usertypeArray.Length);
                // ADA clears bit 0 and sets bit 1. Type 5 (00000101) becomes 6 (00000110), type 4
                // also becomes 6, and type 0 becomes 2.
                if (ada)
                {
                    reversedArray[0] = '0';
                    reversedArray[1] = '1';
                }
                // Reversing back restores most-significant-first order for Convert.ToByte with
                // base 2. Without ADA the result equals type for any value from 0 to 255.
                Array.Reverse(reversedArray);
                return Convert.ToByte(new string(reversedArray), 2);
            }
            catch (Exception)
            {
                // Any conversion failure yields 0, which Usertype's OR treats as adding no bits.
                return 0;
            }

        }

        #endregion Public method

        #region Private method

        /// <summary>
        ///    <Summary>
        ///        Fills the system variable from CCure 
        ///    </Summary>
        ///</summary>
        private void FillSystemVariablesOnStart()
        {
            // Both flags are read from the Personnel category with false passed as the default,
            // and they are set only once, at startup.
            ActivationSameAsExpiry = CcureSystemVariablesLocal.GetSystemVariableBool("Personnel", "AllowActivationEqualExpiration", false);
            ActivationPostExpiry = CcureSystemVariablesLocal.GetSystemVariableBool("Personnel", "AllowActivationAfterExpiration", false);
        }

        /// <summary>
        ///    <Summary>
        ///        Figures out the user Type and also do all validation
        ///    </Summary>
        ///</summary>
        private byte Usertype(int kioskObjectId, int personalId)
        {
            // Starts at 0 so that, when no mapped group contains the personnel, the default branch
            // below runs.
            byte usertype2Set = 0;
            var kiosksObject = KioskObject.FindKioskObject(kioskObjectId);
            if (kiosksObject != null)
            {
                // The EDA object is found from the kiosk's ElevatorObjectID, and its user-type map
                // from that object's ObjectID. A missing link at any level falls through to the
                // default type.
                var dOtisEda = UserTypeObject.FindEdaObjectByElevatorObjectId(kiosksObject.ElevatorObjectID);

                if (dOtisEda != null)
                {
                    var dOtisEdaMap = UserTypeMap.FindUserTypeMap(dOtisEda.ObjectID);

                    if (dOtisEdaMap != null)
                    {
                        // Only map entries that convert to OTISESElevatorDirectDoorMap are used.
                        // In each one, DoorID is used as a group id and TerminalID as the
                        // user-type value given to ProcessUserType.
                        foreach (var dOtisEdaMapItem in from dobjEds in dOtisEdaMap
                                                        let dOtisEdaItem = dobjEds.ToDataServiceObject() as OTISESElevatorDirectDoorMap
                                                        where dOtisEdaItem != null
                                                        select dOtisEdaItem)
                        {
                            var groupMembers = UserTypeMap.FindGroupByGroupId(dOtisEdaMapItem.DoorID);

                            if (groupMembers != null && groupMembers.Any())
                            {
                                Trace.WriteLineIf(Diagnostics.TraceCardswipeDispatch,
                                    string.Format("User Type Enter: done group member find query for group:{0} and number of groupmembers found are {1}",
                                        dOtisEdaMapItem.DoorID, groupMembers.Length));

                                Trace.WriteLineIf(Diagnostics.TraceCardswipeDispatch,
                                   string.Format("User Type Enter: personnel id: {0} to be found", personalId));
                                // Membership is matched by comparing personalId with each member's
                                // TargetObjectID.
                                if (groupMembers.Any(
                                        groupSel => personalId == groupSel.TargetObjectID))
                                {
                                    Trace.WriteLineIf(Diagnostics.TraceCardswipeDispatch,
                                        string.Format("User Type Enter: personnel id: {0} found", personalId));
                                    var pAda = UserTypeMap.IsAdaPersonnel(personalId);
                                    var usertype3Set = ProcessUserType(dOtisEdaMapItem.TerminalID, pAda);
                                    // The types of all matching groups are ORed together, with ADA
                                    // folded into each one first. Groups with types 4 and 1 give 5
                                    // for a standard person; for an ADA person each becomes 6 and
                                    // 2, giving 6.
                                    usertype2Set |= usertype3Set;
                                }

                            }

                        }
                        // Zero means either no group matched or every matched type came to 0; both
                        // cases fall through to the default.
                        if (usertype2Set != 0)
                        {
                            return usertype2Set;
                        }
                    }
                }
            }

            //Handling Default Usertype

            var isAda = UserTypeMap.IsAdaPersonnel(personalId);

            // The default type is 1 for standard personnel and 2 for ADA. It is also used when the
            // kiosk, EDA object or map lookup fails.
            usertype2Set = 1;
            if (isAda)
            {
                usertype2Set = 2;
                Trace.WriteLineIf(Diagnostics.TraceCardswipeDispatch, string.Format("Personnel is: ADA"));
            }
            else
            {
                Trace.WriteLineIf(Diagnostics.TraceCardswipeDispatch, string.Format("Personnel is: STANDARD"));
            }

            return usertype2Set;
        }

        /// <summary>
        ///    <Summary>
        ///        Do ADA/Normal Merger Landing Matrix 
        ///    </Summary>
        ///</summary>
        private void CombinedClm(byte[] frontClm, byte[] rearClm, uint personalId, int esObjectId, int kioskObjectId, out int homefloor, out FloorSide homefloorSide)
        {
            // The outputs start at floor 0 and FRONT, and the caller sends them unchanged when no
            // clearance sets a home floor. frontClm and rearClm are ORed into, so the caller
            // passes 32-byte arrays, zeroed in ProcessLandingMatrix.
            homefloor = 0;
            homefloorSide = FloorSide.FRONT;

            Trace.WriteIf(Diagnostics.Traceverbose, "CombinedClm");

            //Step 1: get Both Door landing Matrix for Personnel, ES
            var clearanceLandingMatrix = ClearanceLandingMatrixObjectInstance.FindAllClearanceLandingMatrixForPersonnel(personalId,
                 esObjectId, typeof(OTISESDOPClearanceLandingMatrix), kioskObjectId);
            // A null result leaves the outputs and arrays untouched. Only items that convert to
            // OTISCCUREDOPClearanceLandingMatrix are used, even though the query passes
            // typeof(OTISESDOPClearanceLandingMatrix).
            if (clearanceLandingMatrix != null)
            {
                foreach (var clmObjectItem in clearanceLandingMatrix)
                {
                    var otisesDopClearanceLandingMatrixObject = clmObjectItem.ToDataServiceObject() as OTISCCUREDOPClearanceLandingMatrix;
                    if (otisesDopClearanceLandingMatrixObject != null)
                    {
                        // A nonzero HomeFloor replaces any earlier one, so the last clearance in
                        // the list that has a home floor decides the floor and side.
                        if (otisesDopClearanceLandingMatrixObject.HomeFloor != 0)
                        {
                            homefloor = otisesDopClearanceLandingMatrixObject.HomeFloor;
                            homefloorSide = otisesDopClearanceLandingMatrixObject.HomeFloorSide;
                        }
                        Trace.WriteIf(Diagnostics.Traceverbose, "homefloor" + homefloor);
                        Trace.WriteIf(Diagnostics.Traceverbose, "homefloorSide" + homefloorSide);
                        //Step 3: Get DLm mapped to ClmId

                        var mapClmCollection = DopClearanceLandingMatrixMap.FindLandingMatrixDopObject(otisesDopClearanceLandingMatrixObject.ObjectID);
                        // Each clearance maps by its ObjectID to zero or more default landing
                        // matrices, and each mapped matrix adds its bits.
                        if (mapClmCollection != null)
                        {
                            foreach (var mapClmDataServicesObject in mapClmCollection)
                            {
                                var mapClmObject = mapClmDataServicesObject.ToDataServiceObject() as OTISESDOPClearanceLandingMatrixMap;
                                if (mapClmObject != null)
                                {
                                    var defaultLandingMatrix = DefaultLandingMatrixObject.FindDefaultLandingMatrixObject(mapClmObject.LandingMatrixID);

                                    if (defaultLandingMatrix.LandingMatrixValues != null)
                                    {
                                        // The stored values are read as one array: bytes 0 to 31
                                        // are the front matrix and bytes 32 to 63 the rear. An
                                        // array shorter than 64 bytes makes Array.Copy throw,
                                        // which ProcessLandingMatrix catches.
                                        var completeLandingMatrix = defaultLandingMatrix.LandingMatrixValues as byte[];

                                        if (completeLandingMatrix != null)
                                        {
                                            Trace.WriteIf(Diagnostics.Traceverbose, "completeLandingMatrix##" + Encoding.UTF8.GetString(completeLandingMatrix));
                                            var landingMatrixFront = new byte[32];
                                            var landingMatrixRear = new byte[32];

                                            Array.Copy(completeLandingMatrix, landingMatrixFront, 32);
                                            Array.Copy(completeLandingMatrix, 32, landingMatrixRear, 0, landingMatrixRear.Length);

                                            for (var j = 0; j < landingMatrixFront.Length; j++)
                                            {
                                                Trace.WriteIf(Diagnostics.Traceverbose, "Get one by one the DLM and ||  them to get two DLM for Rear and Front 32 byte array");
                                                // A bit set in any mapped matrix stays set, so
                                                // access is the union of all clearances. For
                                                // example, front byte 0x05 ORed with 0x02 gives
                                                // 0x07.
                                                frontClm[j] |= landingMatrixFront[j];
                                                rearClm[j] |= landingMatrixRear[j];
                                                // Until a home floor is known, the side is taken
                                                // from the current clearance when the first byte of
                                                // either half is exactly 0x01. The test does not
                                                // depend on j, so every pass of the loop gives the
                                                // same answer.
                                                if (homefloor == 0)
                                                {
                                                    if (landingMatrixFront[0] == 0x01 || landingMatrixRear[0] == 0x01)
                                                    {
                                                        homefloorSide = otisesDopClearanceLandingMatrixObject.HomeFloorSide;
                                                    }
                                                }
                                            }
                                        }
                                        else
                                        {
                                            Trace.WriteIf(Diagnostics.Traceverbose, "completeLandingMatrix is Null");
                                        }
                                    }
                                }
                                else
                                {
                                    Trace.WriteIf(Diagnostics.Traceverbose, "mapClmObject is Null");
                                }
                            }
                        }
                        else
                        {
                            Trace.WriteIf(Diagnostics.Traceverbose, "mapClmCollection is Null");
                        }
                    }
                }
            }
            else
            {
                Trace.WriteIf(Diagnostics.Traceverbose, "clearanceLandingMatrix is Null");
            }
        }

        /// <summary>
        ///    <Summary>
        ///        Check wether Override clearnance is added to personnel 
        ///    </Summary>
        ///</summary>
        private bool IsOverride(int esObjectId, uint personalId)
        {
            // Only an elevator system with ExemptionGroup above 0 is checked; a missing system or
            // a group of 0 returns false.
            var otisesObjectItem = ElevatorSystemObject.FindElevatorSystemObject(esObjectId);
            if (otisesObjectItem != null && otisesObjectItem.ExemptionGroup > 0)
            {
                Trace.WriteLineIf(Diagnostics.Traceverbose, "Found Exemption group configured for elevator with groupid:" + otisesObjectItem.ExemptionGroup);
                var groupMemberlist = UserTypeMap.FindGroupByGroupId(otisesObjectItem.ExemptionGroup);
                if (groupMemberlist != null && groupMemberlist.Any())
                {
                    Trace.WriteLineIf(Diagnostics.Traceverbose, "Found groupmember:" + groupMemberlist.Length);
                    Trace.WriteLineIf(Diagnostics.Traceverbose, "Trying to find whether personnelid:" + personalId + "is present in Groupid:" + otisesObjectItem.ExemptionGroup);
                    // Membership is matched the same way as in Usertype, by comparing personalId
                    // with each member's TargetObjectID.
                    if (groupMemberlist.Any(
                            groupSel => personalId == groupSel.TargetObjectID))
                    {
                        Trace.WriteLineIf(Diagnostics.Traceverbose, "Found Personnel:" + personalId + " to be part of Exemption group: " + otisesObjectItem.ExemptionGroup + "configured for elevator");
                        return true;
                    }
                    Trace.WriteLineIf(Diagnostics.Traceverbose, "Didn't find personnelid:" + personalId + "in Groupid:" + otisesObjectItem.ExemptionGroup);
                }
                else
                {
                    Trace.WriteLineIf(Diagnostics.Traceverbose, "Didn't find Any groupmember for groupid:" + otisesObjectItem.ExemptionGroup);
                }
            }
            return false;
        }

        /// <summary>
        ///    <Summary>
        ///        Manual Action Landing Matrix Calculation.
        ///    </Summary>
        ///</summary>
        private void ManualActionmatrix(byte[] frontClm, byte[] rearClm, int kioskObjectId)
        {
            // The front and rear arrays are combined before the kiosk check, using their values as
            // CombinedClm left them.
            var kiosksObject = KioskObject.FindKioskObject(kioskObjectId);
            var completLandingMatrix = KioskObject.Combine(frontClm, rearClm);
            if (kiosksObject != null)
            {
                var dOtisEsa = ElevatorSystemObject.FindElevatorSystemByGuid(kiosksObject.ElevatorGUID);
                if (dOtisEsa != null)
                {
                    // Active manual actions for the kiosk's elevator system may replace the
                    // combined matrix. A null result, or a missing kiosk or system, leaves
                    // frontClm and rearClm as they were.
                    completLandingMatrix = ManualActionServerObject.GetActiveManualActionLandingMatrix(completLandingMatrix, dOtisEsa);
                    if (completLandingMatrix != null)
                    {
                        // The result is split the same way it was built: the first 32 bytes go to
                        // front and the next 32 to rear, written in place into the caller's
                        // arrays.
                        Array.Copy(completLandingMatrix, frontClm, 32);
                        Array.Copy(completLandingMatrix, 32, rearClm, 0, rearClm.Length);
                    }
                }
            }
        }

        /// <summary>
        ///    <Summary>
        ///        Process the landing matrix to figure out the Front clearance and rear clearance 
        ///    </Summary>
        ///</summary>
        public void ProcessLandingMatrix(uint personalId, int esObjectId, int kioskIndex, int kioskObjectId, JournalLogMessageTypes cardSwipeMessageType, long initCallTime)
        {
            try
            {
                // The whole method runs inside one try. Any exception is traced and
                // ProcessQueueCounter is decremented, so a swipe that fails before sending still
                // counts as leaving the queue.
                Trace.WriteLineIf(Diagnostics.Traceverbose, "ProcessLandingMatrix started @:  " + DateTime.Now.ToString("MM/dd/yyyy hh:mm:ss.fff tt") + " for personnelID: " + personalId);
                Trace.WriteIf(Diagnostics.Traceverbose, "ProcessLandingMatrix## ES ObjectId:" + esObjectId + " KioskIndex: " + kioskIndex + " kioskObjectId:" + kioskObjectId);
                // The user type is worked out for both admit and reject, with personalId cast to
                // int for the group lookups.
                var usertype2Set = Usertype(kioskObjectId, (int)personalId);

                Trace.WriteIf(Diagnostics.Traceverbose, "ProcessLandingMatrix## usertype2Set:" + usertype2Set);
                Trace.WriteIf(Diagnostics.Traceverbose, "ProcessLandingMatrix## cardSwipeMessageType:" + cardSwipeMessageType);
                //Admit Send Full Landing Matrix

                if (cardSwipeMessageType == JournalLogMessageTypes.CardAdmitted)
                {
                    // An admitted swipe starts from two zeroed 32-byte arrays, and CombinedClm ORs
                    // the personnel's clearances into them.
                    var front = new byte[32];
                    var rear = new byte[32];
                    CombinedClm(front, rear, personalId, esObjectId, kioskObjectId, out var homefloor, out var side);
                    // Personnel outside the exemption group get manual actions applied to their
                    // clearance matrices. Members instead get the kiosk's full landing matrix ORed
                    // in, and no manual action is applied to them.
                    if (!IsOverride(esObjectId, personalId))
                    {
                        ManualActionmatrix(front, rear, kioskObjectId);
                    }
                    else
                    {
                        Trace.WriteLineIf(Diagnostics.Traceverbose, "Found personnel to be part of exemption group");
                        // The system and its ExemptionGroup are looked up again here, although
                        // IsOverride has already checked both.
                        var otisesObjectItem = ElevatorSystemObject.FindElevatorSystemObject(esObjectId);
                        if (otisesObjectItem != null && otisesObjectItem.ExemptionGroup > 0)
                        {
                            var dopOtisDec = KioskObject.FindKioskObject(kioskObjectId);

                            var kioskObj = new KioskObject();
                            // GetFullLandingMatrix is called on a new KioskObject with the kiosk
                            // found by kioskObjectId. A null result leaves the clearance matrices
                            // unchanged; otherwise its 64 bytes are split front and rear and ORed
                            // in.
                            var fullLandingMatrix = kioskObj.GetFullLandingMatrix(dopOtisDec, true);
                            var arrFront = new byte[32];
                            var arrRear = new byte[32];
                            if (fullLandingMatrix != null)
                            {
                                Array.Copy(fullLandingMatrix, arrFront, 32);
                                Array.Copy(fullLandingMatrix, 32, arrRear, 0, arrRear.Length);
                                for (var j = 0; j < arrFront.Length; j++)
                                {
                                    front[j] |= arrFront[j];
                                    rear[j] |= arrRear[j];
                                }
                            }
                        }
                    }

                    Trace.WriteLineIf(Diagnostics.TraceCardswipeDispatch,
                        "All Calculations finished and ready to dispatch");
                    // Elapsed time is DateTime.Now.Ticks minus initCallTime, so initCallTime must
                    // be a DateTime ticks value; 2,500,000 ticks is 250 ms. Each aggregate grows
                    // by the elapsed ticks and its base by one, which gives an average per swipe.
                    if (PerformanceCounters != null
                        && PerformanceCounters.CpuDatabasePerformanceAggregate != null
                        && PerformanceCounters.AverageDurationBaseForCpuDatabase != null)
                    {
                        PerformanceCounters.CpuDatabasePerformanceAggregate.IncrementBy(DateTime.Now.Ticks - initCallTime);
                        PerformanceCounters.AverageDurationBaseForCpuDatabase.Increment();
                        PerformanceCounters.CpuDatabasePerformanceAggregate.NextValue();
                    }
                    Trace.WriteIf(Diagnostics.Traceverbose, "Dispatch Card Swipe Message @ #" + DateTime.Now.Ticks);
                    // The admitted swipe is sent with validcredential true and with the home floor
                    // and side from CombinedClm.
                    SendCardSwipe(front, rear, kioskIndex, kioskObjectId, homefloor, side,
                         personalId.ToString(CultureInfo.InvariantCulture), true, usertype2Set, initCallTime);
                }
                // A rejected swipe sends all-zero matrices, floor 0, FRONT and validcredential
                // false, but still includes usertype2Set.
                if (cardSwipeMessageType == JournalLogMessageTypes.CardRejected)
                {
                    var front = new byte[32];
                    var rear = new byte[32];
                    SendCardSwipe(front, rear, kioskIndex, kioskObjectId, 0, FloorSide.FRONT,
                        personalId.ToString(CultureInfo.InvariantCulture), false, usertype2Set, initCallTime);
                }
                // The network and TAT aggregates and AckCounter are updated for both admit and
                // reject, after SendCardSwipe has returned, so they include the send time.
                if (PerformanceCounters != null)
                {
                    if (PerformanceCounters.NetworkPerformanceAggregate != null
                        && PerformanceCounters.AverageDurationBaseForClmFetch != null)
                    {
                        PerformanceCounters.NetworkPerformanceAggregate.IncrementBy(DateTime.Now.Ticks - initCallTime);
                        PerformanceCounters.AverageDurationBaseForClmFetch.Increment();
                        PerformanceCounters.NetworkPerformanceAggregate.NextValue();
                    }

                    if (PerformanceCounters.TatPerformanceAggregate != null
                        && PerformanceCounters.AverageDurationBaseForTat != null)
                    {
                        PerformanceCounters.TatPerformanceAggregate.IncrementBy(DateTime.Now.Ticks - initCallTime);
                        PerformanceCounters.AverageDurationBaseForTat.Increment();
                        PerformanceCounters.TatPerformanceAggregate.NextValue();
                    }

                    if (PerformanceCounters.AckCounter != null)
                        PerformanceCounters.AckCounter.Increment();
                }
            }
            catch (Exception ex)
            {
                var exceptionDetails = string.Format(CultureInfo.InvariantCulture,
                                        "Exception:  ElevatorDriver.ProcessLandingMatrix()  Exception Details: {0}", ex.Message);

                Trace.WriteLineIf(Diagnostics.Traceverbose, exceptionDetails);

                if (PerformanceCounters != null && PerformanceCounters.ProcessQueueCounter != null)
                {
                    PerformanceCounters.ProcessQueueCounter.Decrement();
                    PerformanceCounters.ProcessQueueCounter.NextValue();
                }
            }
        }

        /// <summary>
        ///    <Summary>
        ///        Set the homefloor in the Landing matrix 
        ///    </Summary>
        ///</summary>
        public static void SetHomeFloorLandingMatrix(byte[] lm, int floorNumber)
        {
            // A floor n of 0 or more sets bit n%8 of byte n/8; floor 10, for example, sets 0x04 in
            // byte 1. lm must be long enough for that byte, and at least 32 bytes for negative
            // floors.
            if (floorNumber >= 0)
            {
                lm[floorNumber / 8] |= (byte)(1 << (floorNumber % 8));
            }
            else
            {
                // Negative floors fill from byte 31 downward, highest bit first. Floor -1 sets
                // 0x80 in byte 31, -3 sets 0x20 in byte 31, and -9 sets 0x80 in byte 30.
                if (Math.Abs(floorNumber) % 8 != 0)
                {
                    lm[31 - Math.Abs(floorNumber) / 8] |= (byte)(1 << (8 - Math.Abs(floorNumber) % 8));
                }
                else
                {
                    // Multiples of 8 take this branch so they land on bit 0. Floor -8 sets 0x01 in
                    // byte 31 and -16 sets 0x01 in byte 30.
                    lm[32 - Math.Abs(floorNumber) / 8] |= (byte)(1 << Math.Abs(floorNumber) % 8);
                }
            }
        }

        /// <summary>
        ///    <Summary>
        ///        Calls the OTISESHandler to send the command to Driver to send the command to ESU 
        ///    </Summary>
        ///</summary>
        public void SendCardSwipe(byte[] front, byte[] rear, int kioskIndex, int kioskObjectId, int homefloor, FloorSide side, string credentialNumber, bool validcredential, byte usertype2Set, long initCallTime)
        {
            // Errors here are caught and traced locally, so they do not reach
            // ProcessLandingMatrix's catch. Either path decrements ProcessQueueCounter once.
            try
            {
                //Get My DEC
                var kiosksObject = KioskObject.FindKioskObjectByKioskId(kioskIndex);
                // The kiosk is found by kioskIndex but the DEC by kioskObjectId. If either is
                // missing, nothing is sent, yet the counter below is still decremented.
                if (kiosksObject != null)
                {
                    var decObject = OtisdecObject.FindDecObject(kioskObjectId);

                    if (decObject != null)
                    {
                        var ipaddress = decObject.IpAddress;

                        // The active operation mode is chosen from the kiosk's ObjectID and its
                        // DefaultDisconnectedLandingMatrixID.
                        var opMode = ScheduleOperationMode.FindActiveOperationMode(kiosksObject.ObjectID, kiosksObject.DefaultDisconnectedLandingMatrixID);

                        // ElevatorInterface builds the packet from both matrices, the home floor
                        // and side, the credential number, the validity flag and the user type,
                        // and sends it to the DEC's IP address.
                        ElevatorInterface.PreapareClmPacketandSend(front, rear, ipaddress, opMode, homefloor, side,
                            credentialNumber, validcredential, usertype2Set, initCallTime);
                        Trace.WriteLineIf(Diagnostics.TraceCardswipeDispatch,
                           String.Format("Card Dispatched: for UserType={0} and PersonnelID={1} with mode={2}",
                         usertype2Set, credentialNumber, decObject.ScheduledOperationMode));

                    }
                }
                // Decremented once per swipe whether or not anything was sent, and NextValue
                // samples the counter after the change.
                if (PerformanceCounters != null && PerformanceCounters.ProcessQueueCounter != null)
                {
                    PerformanceCounters.ProcessQueueCounter.Decrement();
                    PerformanceCounters.ProcessQueueCounter.NextValue();
                }
            }
            catch (Exception ex)
            {
                var exceptionDetails = string.Format(CultureInfo.InvariantCulture,
                    "Exception:  ElevatorDriver.SendCardSwipe()  Exception Details: {0}", ex.Message);

                Trace.WriteLineIf(Diagnostics.Traceverbose, exceptionDetails);

                if (PerformanceCounters != null && PerformanceCounters.ProcessQueueCounter != null)
                {
                    PerformanceCounters.ProcessQueueCounter.Decrement();
                    PerformanceCounters.ProcessQueueCounter.NextValue();
                }
            }
        }



        /// <summary>
        ///    <Summary>
        ///        Uninitialize the Elevator Object 
        ///    </Summary>
        ///</summary>
        public void UnInitialize()
        {
            // Every teardown step shares one try, so the first exception skips all later steps and
            // is only written to the trace.
            try
            {
                if (_processiStarCardSwipe != null)
                {
                    // Signals cancellation to the parallel swipe queues created in Initialize
                    // before the interface is shut down.
                    _processiStarCardSwipe.CancellationTokenSource.Cancel();
                }
                // Disconnect from the elevator interface
                if (ElevatorInterface != null)
                    ElevatorInterface.Uninitialize();


                // After the interface is shut down, each cached elevator system that converts to
                // OTISES has its kiosks and both its primary and backup server links marked
                // Offline.
                foreach (var elevatorSystem in ElevatorSystemObject.FindAllElevatorObjectInCache())
                {
                    var eSystem = elevatorSystem.ToDataServiceObject() as OTISES;
                    if (eSystem == null)
                        continue;
                    KioskObject.UpdateKioskStatus(eSystem, CommunicationStateEnum.Offline);
                    ElevatorSystemObject.SetOnlineStatus(eSystem, CommunicationStateEnum.Offline, ElevatorSystemObject.ElevatorServerType.Primary);
                    ElevatorSystemObject.SetOnlineStatus(eSystem, CommunicationStateEnum.Offline, ElevatorSystemObject.ElevatorServerType.Backup);
                }

                // The remaining objects are torn down directly without null checks, except the two
                // checked below. If Initialize stopped before creating one of them, its null
                // reference ends the teardown at that step.
                CardSwipeActivity.UnLoadCache();

                FloorObjectInstance.UnInitialize();

                DefaultLandingMatrixObjectInstance.UnInitialize();

                ClearanceLandingMatrixObjectInstance.UnInitialize();

                SchedulesLandingMatrixInstance.UnInitialize();

                SchedulesObjectInstance.UnInitialize();

                ManualActionServerObjectInstance.UnInitialize();

                EventServerObjectInstance.UnInitialize();

                GroupObjectInstance.UnInitialize();

                DopClearanceLandingMatrixMap.UnInitialize();

                ScheduleOperationMode.UnInitialize();

                if (cardFormatObject != null)
                    cardFormatObject.UnInitialize();

                OtisDecCardMap.UnInitialize();

                CardFormatFieldObject.UnInitialize();

                CHUIDFieldObject.UnInitialize();

                PersonnelClearancePairObject.Uninitialize();

                XFireCredential.Uninitialize();

                XfirePersonnel.Uninitialize();

                // Stops the event processing started in Initialize.
                XfireEventsProcessing.Stop();

                if (OTISICDheartbeatConfigObject != null)
                    OTISICDheartbeatConfigObject.UnInitialize();

                if (DECDoorMapObject != null)
                    DECDoorMapObject.Initialize();
            }
            catch (Exception ex)
            {
                var exceptionDetails = string.Format(CultureInfo.InvariantCulture,
                    "Exception:  ElevatorDriver.UnInitialize()  Exception Details: {0}", ex.Message);

                Trace.WriteLineIf(Diagnostics.Traceverbose, exceptionDetails);
            }
        }

        /// <summary>
        ///    <Summary>
        ///        Gets the Instance of ElevatorDriver 
        ///    </Summary>
        ///</summary>
        public static ElevatorDriver Instance
        {
            // Returns the static OtisEd object, the same one ElevatorDriverInstance returns.
            get { return OtisEd; }
        }

        /// <summary>
        ///    <Summary>
        ///        Sends the journal message through the base component 
        ///    </Summary>
        ///</summary>
        public override void JournalMessage(IJournalHelper helper)
        {
            // Passes straight to the base component; both landing-selection journal methods send
            // their helpers through here.
            base.JournalMessage(helper);
        }

        /// <summary>
        ///    <Summary>
        ///         Journal the Landing selection 
        ///    </Summary>
        ///</summary>
        public void LandingSelectionMessage(object primaryDsoObject, string Bank, string Car, string Destination, string DestinationSide, string stateCode)
        {
            try
            {
                // A primaryDsoObject that is not a DataServiceObject makes this cast throw. A null
                // one fails when its Name is read. Both errors are only written to the trace.
                var dso = (DataServiceObject)primaryDsoObject;
                var helper = new JournalHelper
                {
                    MessageFormatProperty = "JournalOTISElevatorMessageFormatString",
                    MessageTypeProperty = "JournalOTISElevatorMessageType",
                    MsgPersistOption = PersistMessage.DontPersist,
                    DSO = primaryDsoObject as DataServiceObject,
                    MessageObjects = new List<INotifier> { (DataServiceObject)primaryDsoObject }
                };
                // MessageTime is local time as invariant-culture text, while MessageUtc is the
                // same moment as a UTC DateTime. Bank, Car and Destination are passed through as
                // given.
                var formatParameters = new Dictionary<string, object>
                {
                    {"Object", dso["Name"]},
                    {"Bank", Bank},
                    {"Car", Car},
                    {"PrimaryObject", dso},
                    {"MessageTime", (DateTime.Now).ToString(CultureInfo.InvariantCulture)},
                    {"MessageUtc", (DateTime.Now).ToUniversalTime()},
                    {"Destination", Destination},
                    {"DestinationSide", DestinationSide},
                    {"stateCode", stateCode}
                };
                helper.MsgFormatParameterDictionary = formatParameters;
                JournalMessage(helper);
                // The parameters are cleared once JournalMessage returns, so the helper carries
                // none afterward.
                helper.MsgFormatParameterDictionary.Clear();
            }
            catch (Exception ex)
            {
                Trace.WriteLine(ex.Message);
            }
        }

        /// <summary>
        ///    <Summary>
        ///        Journal the Landing Selection Message 
        ///    </Summary>
        ///</summary>
        public void LandingSelectionFailedMessage(object primaryDsoObject, string Destination, string DestinationSide, string DirectionDesignation, string stateCode)
        {
            try
            {
                var dso = (DataServiceObject)primaryDsoObject;
                // Uses a separate format property for failed selections, and DirectionDesignation
                // replaces Bank and Car in the parameters.
                var helper = new JournalHelper
                {
                    MessageFormatProperty = "JournalOTISElevatorMessageFormatLandingSelectionFailedString",
                    MessageTypeProperty = "JournalOTISElevatorMessageType",
                    MsgPersistOption = PersistMessage.DontPersist,
                    DSO = primaryDsoObject as DataServiceObject,
                    MessageObjects = new List<INotifier> { (DataServiceObject)primaryDsoObject }
                };
                var formatParameters = new Dictionary<string, object>
                {
                    {"Object", dso["Name"]},
                    {"PrimaryObject", dso},
                    {"MessageTime", (DateTime.Now).ToString(CultureInfo.InvariantCulture)},
                    {"MessageUtc", (DateTime.Now).ToUniversalTime()},
                    {"Destination", Destination},
                    {"DestinationSide", DestinationSide},
                    {"DirectionDesignation", DirectionDesignation},
                    {"stateCode", stateCode}
                };
                helper.MsgFormatParameterDictionary = formatParameters;
                JournalMessage(helper);
                // Cleared after journaling, as in LandingSelectionMessage.
                helper.MsgFormatParameterDictionary.Clear();
            }
            catch (Exception ex)
            {
                Trace.WriteLine(ex.Message);
            }
        }

        #endregion Public method

        #region service_boiler_plate

        /// <summary>
        ///    <Summary>
        ///        Connect methods called from Service 
        ///    </Summary>
        ///</summary>
        public override void Connect()
        {
            // The heartbeat is raised before initialization starts, so Heartbeat reports true
            // while Initialize is still running on the new thread.
            _heartBeat = true;
            // Initialize runs on its own thread so Connect returns at once. The thread is kept in
            // _initializeThread but is not joined anywhere in this class.
            _initializeThread = new Thread(() =>
            {
                try
                {
                    Initialize();
                }
                catch (Exception ex)
                {
                    // A failed Initialize lowers the heartbeat. Objects created before the failure
                    // stay assigned and are not torn down here.
                    _heartBeat = false;
                    var exceptionDetails = string.Format(CultureInfo.InvariantCulture,
                        "Exception:  ElevatorDriver.Initialize()  Exception Details: {0}", ex.Message);

                    Trace.WriteLineIf(Diagnostics.Traceverbose, exceptionDetails);
                }
            });
            _initializeThread.Start();
        }

        /// <summary>
        ///    <Summary>
        ///        Shutdown function to perform clean way of shutting down 
        ///    </Summary>
        ///</summary>
        public override void Shutdown()
        {
            // The heartbeat drops before teardown, so a poll during UnInitialize already sees
            // false. Shutdown does not wait for the initialize thread to finish.
            _heartBeat = false;
            UnInitialize();
        }

        /// <summary>
        ///    <Summary>
        ///        Heartbeat from Service 
        ///    </Summary>
        ///</summary>
        public override bool Heartbeat()
        {
            // Only Connect, a failed Initialize and Shutdown change this flag.
            return _heartBeat;
        }

        /// <summary>
        ///    <Summary>
        ///        Boiler plate to create the Service 
        ///    </Summary>
        ///</summary>
        public override ServerComponent CreateServerComponent()
        {
            // Returns this instance rather than building a new component.
            return this;
        }

        /// <summary>
        ///    <Summary>
        ///        Prepare all admit code and its map for journal log 
        ///    </Summary>
        ///</summary>
        private void PrepareAdmitFormatMap()
        {
            // GetFields with no arguments returns the public fields of the admit-code type. A
            // field is mapped only when it carries exactly one admit-code attribute, keyed by the
            // field's name with that attribute's Format as the value.
            var fields = typeof(LanneDex.NextGen.Common.LogMessageFormats.CardAdmittedFormat.JournalLogCardAdmitCode).GetFields();
            foreach (var fieldInfo in fields)
            {
                if (fieldInfo == null)
                    continue;
                var attrs = fieldInfo.GetCustomAttributes(typeof(LanneDex.NextGen.Common.LogMessageFormats.JournalLogCardAdmitCodeAttribute), false);
                if (attrs.Length != 1 || attrs[0] == null)
                    continue;
                // The indexer overwrites existing keys, so running this again leaves one entry per
                // field name instead of throwing.
                JournallogAdmitCodeMap[fieldInfo.Name] = ((LanneDex.NextGen.Common.LogMessageFormats.JournalLogCardAdmitCodeAttribute)attrs[0]).Format;
            }
        }

        /// <summary>
        ///    <Summary>
        ///        Prepare all Reject code and its map for journal log 
        ///    </Summary>
        ///</summary>
        private void PrepareRejectFormatMap()
        {
            // Built the same way as the admit map: one entry per public field that carries exactly
            // one reject-code attribute, keyed by field name.
            var fields = typeof(LanneDex.NextGen.Common.LogMessageFormats.CardRejectedFormat.JournalLogCardRejectCode).GetFields();
            foreach (var fieldInfo in fields)
            {
                if (fieldInfo == null)
                    continue;
                var attrs = fieldInfo.GetCustomAttributes(typeof(LanneDex.NextGen.Common.LogMessageFormats.JournalLogCardRejectCodeAttribute), false);
                if (attrs.Length != 1 || attrs[0] == null)
                    continue;
                // Overwrites on repeat just like the admit map, so the map always holds one Format
                // per field name.
                JournallogRejectCodeMap[fieldInfo.Name] = ((LanneDex.NextGen.Common.LogMessageFormats.JournalLogCardRejectCodeAttribute)attrs[0]).Format;
            }
        }

        #endregion service_boiler_plate
    }
}
