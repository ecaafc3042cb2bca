/*
 * Adds partition objects to a client host as a GUI add-in. It publishes three callable methods:
 * health info, verbs and journal-to-alert maps. It also describes its UI classes and add-in
 * settings through DataSet tables built with the host's Utilities helpers. GetVerbs returns a
 * different verb list for each verb context, and each context-menu verb is wired to a handler
 * here. The arm, disarm and command-output handlers share one path: they find the partition's
 * panel by its PanelID, run Execute as a gate, and only then open a dialog filled with the panel
 * and partition number.
 */
using ConnectedPro.Common.DSC.Objects;
using ConnectedPro.Common.DSC.Common;
using JALBERIO.Unified.Client.Core.MiscControls;
using JALBERIO.Unified.Client.Core.Misc;
using JALBERIO.Unified.Client.Core.Misc.HealthMonitoring;
using JALBERIO.Unified.Client.Framework;
using JALBERIO.Unified.Client.Framework.AddIn;
using JALBERIO.Unified.Client.Framework.AddInView;
using JALBERIO.Unified.Client.Framework.Interfaces;
using LanneDex.CrossFire.Common.ClientInterfaceLayer;
using LanneDex.CrossFire.Common.Core;
using LanneDex.CrossFire.Common.DataServiceLayer;
using System;
using System.AddIn;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Reflection;
using System.Resources;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using BRAVEBEX.Intrusion.Common.DSC.ClientObjectsLite;
using DSCPartitionStatus = ConnectedPro.Common.DSC.Objects.DSCPartitionStatus;

namespace PartitionAddIn
{
    /// <summary>
    /// The Partition AddIn implementation.
    /// </summary>
    [AddIn("PartitionAddin")]
    public class PartitionAddin : AddInBase
    {
        /// <summary>
        /// The one data type this add-in describes, read by UITypeNames, AddInInfo and GetVerbs as
        /// the default Datatype argument.
        /// </summary>
        private Type _liteObjectType = typeof(PartitionLite);

        /// <inheritdoc />
        public override void PublishEventsAndMethods()
        {
            // Each method is described as a row in the publication's "Methods" table, and the
            // whole set is sent to the host only after every row has been added. The row columns
            // hold the owner, the method name, the argument directions, the argument types, the
            // argument names and a description.
            DataSet publication = Utilities.CreatePublication(InstanceId);
            DataTable methods = publication.Tables["Methods"];

            methods.Rows.Add(new object[] { "PartitionAddin", "GetVerbs", "in,in,in,in,out", "string,string,CoreDSO[],string,List<AddInVerb>", "Context,Datatype,Instance,ExecuteVerb,Verbs", "Retrieve this addins list of supported verbs." });

            // This method is published under the PartitionLite full name, not "PartitionAddin".
            // The handler registration below must use the same owner and name pair, or the
            // published method has nothing bound to it.
            methods.Rows.Add(new object[] { typeof(PartitionLite).FullName, "GetHealthInfo", "in, out", "CoreDSO, HealthInfo", "DataObject, HealthInfo", "Retrieve the DSC Partition's health information" });

			RegisterMethodHandler(typeof(PartitionLite).FullName, "GetHealthInfo", GetHealthInfo);
			RegisterMethodHandler("PartitionAddin", "GetVerbs", this.GetVerbs);

            methods.Rows.Add(new object[] { "PartitionAddin", "GetJournalToAlertMaps", "out,out", "Type,Dictionary<string, EnumInfo[]>", "AlertSourceType,JournalToAlertMap", "get the datatypes and the Alert Messages that it supports" });
            RegisterMethodHandler("PartitionAddin", "GetJournalToAlertMaps", GetJournalToAlertMaps);

            PublishEventsAndMethods(InstanceId, publication);
        }

		/// <summary>
		/// Returns a "HealthInfo" argument set. The value is null when the DataObject argument is
		/// missing or is not a partition, and otherwise holds device and status entries built from
		/// the partition's lite object.
		/// </summary>
		public DataSet GetHealthInfo(DataSet methodArgs)
		{
			var coreDso = Utilities.GetArgValue<CoreDSO>(methodArgs, "DataObject", null);
			if (coreDso == null)
				return Utilities.GenerateArgs("HealthInfo", null);

			// The cast uses "as", so a lite object of any other type gives null rather than
			// throwing.
			var receiverLite = GuiStaticLibrary.GetLiteDsoFromCoreDso(coreDso) as PartitionLite;
			if (receiverLite == null)
				return Utilities.GenerateArgs("HealthInfo", null);

			var healthInfo = new HealthInfo();
			var deviceInfoItems = GetDeviceInfo(receiverLite);
			if (deviceInfoItems != null)
			{
				// Both helpers below build and return a list on every path, so these null checks
				// only matter if a helper changes.
				healthInfo.DeviceInfo.AddRange(deviceInfoItems); 
			}
			var statusInfoItems = GetStatusInfo(receiverLite);
			if (statusInfoItems != null)
			{
				healthInfo.StatusInfo.AddRange(statusInfoItems);
			}
			return Utilities.GenerateArgs("HealthInfo", healthInfo);
		}

		/// <summary>
		/// Device information holds a single entry: the partition's Name, labelled with a
		/// resource-string display name.
		/// </summary>
		private static IEnumerable<DeviceInfoProperty> GetDeviceInfo(PartitionLite receiverLite)
		{
			var deviceInfoItems = new List<DeviceInfoProperty>();

			// 'Name'
			deviceInfoItems.Add(new DeviceInfoProperty
			{
				PropertyName = "Name",
				DisplayName = ManagedResources.FindResourceString("ACVS.Enterprise.Client.Core.Misc.DsoLiteBase_Name"),
				PropertyValue = receiverLite.Name
			});

			return deviceInfoItems;
		}

		/// <summary>
		/// Gets the status information.
		/// </summary>
		/// <param name="receiverLite">The receiver lite reference.</param>
		private static IEnumerable<StatusInfoProperty> GetStatusInfo(PartitionLite receiverLite)
		{
			// Status information holds at most one entry, the partition status, and the entry is
			// added only when the helper returns one.
			var statusInfoItems = new List<StatusInfoProperty>();
            {
					
				var persistentConnectionState = GetCommunicationStatusInfo(receiverLite);
				if (persistentConnectionState != null)
					statusInfoItems.Add(persistentConnectionState);
			}
			return statusInfoItems;
		}
        /// <summary>
        /// Shared by every add-in instance and built on first use. It maps the integer value of
        /// each of the nine listed partition states to that state's health StateInfo.
        /// </summary>
        private static Dictionary<int, StateInfo> _communicationStateDictionary;
		private static StatusInfoProperty GetCommunicationStatusInfo(PartitionLite receiverLite)
		{
			// The Type is set to the status enum so the states in the map can be read as values of
			// that enum.
			var persistentConnectionState = new StatusInfoProperty { Name = "PartitionStatus", DisplayName = "PartitionStatus", Type = typeof(DSCPartitionStatus) };
            if (_communicationStateDictionary == null)
            {
                _communicationStateDictionary = new Dictionary<int, StateInfo>
                {
                    { (int)DSCPartitionStatus.Unknown, DSCPartitionStatus.Unknown.GetHealthStateInfo() },
                    { (int)DSCPartitionStatus.NotReady, DSCPartitionStatus.NotReady.GetHealthStateInfo() },
                    { (int)DSCPartitionStatus.Alarm, DSCPartitionStatus.Alarm.GetHealthStateInfo() },
                    { (int)DSCPartitionStatus.AwayArmed, DSCPartitionStatus.AwayArmed.GetHealthStateInfo() },
                    { (int)DSCPartitionStatus.StayArmed, DSCPartitionStatus.StayArmed.GetHealthStateInfo() },
                    { (int)DSCPartitionStatus.Disarmed, DSCPartitionStatus.Disarmed.GetHealthStateInfo() },
                    { (int)DSCPartitionStatus.StaySteadyStateArmed, DSCPartitionStatus.StaySteadyStateArmed.GetHealthStateInfo() },
                    { (int)DSCPartitionStatus.AwaySteadyStateArmed, DSCPartitionStatus.AwaySteadyStateArmed.GetHealthStateInfo() },
                    { (int)DSCPartitionStatus.NotReadyToArm, DSCPartitionStatus.NotReadyToArm.GetHealthStateInfo() },
                };
            }
            // The full map goes into States, but CurrentState is set only when the partition's
            // status is a key. For example, a status of Alarm looks up (int)Alarm and gets the
            // Alarm StateInfo, while a status outside the nine keys leaves CurrentState unset.
            persistentConnectionState.States = _communicationStateDictionary;
            if(_communicationStateDictionary != null && _communicationStateDictionary.ContainsKey((int)receiverLite.PartitionStatus))
			persistentConnectionState.CurrentState = _communicationStateDictionary[(int)receiverLite.PartitionStatus];

			return persistentConnectionState;
		}

        /// <summary>
        /// Get the datatypes and the Alert Messages that it supports
        /// </summary>
        public DataSet GetJournalToAlertMaps(DataSet methodArgs)
        {
            // Keyed by the full name of the change-state type. EnumValueNames and
            // TranslatedEnumValueNames are matched by position, so index 0 is Alarm in both
            // arrays, index 4 is NotReady in both, and reordering one array without the other
            // mislabels alerts.
            var returnDictionary = new Dictionary<string, EnumInfo[]>();
            returnDictionary.Add("ConnectedPro.Common.DSC.Common.DSCObjectChangedState", new EnumInfo[] {
                new EnumInfo
                {
                    // Value names come from the journal change-state codes, while translations are
                    // looked up on DSCPartitionStatus members with the same names.
                    EnumType = typeof(JournalLogPartitionObjectChangeStateCodes),
                    EnumValueNames = new string[]
                    {
                        JournalLogPartitionObjectChangeStateCodes.Alarm.ToString(),
                        JournalLogPartitionObjectChangeStateCodes.AwayArmed.ToString(),
                        JournalLogPartitionObjectChangeStateCodes.StayArmed.ToString(),
                        JournalLogPartitionObjectChangeStateCodes.Disarmed.ToString(),
                        JournalLogPartitionObjectChangeStateCodes.NotReady.ToString(),
                    },
                    TranslatedEnumValueNames = new string[]
                    {
                         
                        ManagedResources.GetTranslatedEnumValue(typeof(DSCPartitionStatus), DSCPartitionStatus.Alarm.ToString()),
                        ManagedResources.GetTranslatedEnumValue(typeof(DSCPartitionStatus), DSCPartitionStatus.AwayArmed.ToString()),
                        ManagedResources.GetTranslatedEnumValue(typeof(DSCPartitionStatus), DSCPartitionStatus.StayArmed.ToString()),
                        ManagedResources.GetTranslatedEnumValue(typeof(DSCPartitionStatus), DSCPartitionStatus.Disarmed.ToString()),
                        ManagedResources.GetTranslatedEnumValue(typeof(DSCPartitionStatus), DSCPartitionStatus.NotReady.ToString()),
                         },
                    InheritTimeZoneFromParent = true,
                },
            });

            // Results are written into the caller's own argument set and returned, whereas
            // GetHealthInfo builds a new one.
            Utilities.SetArgValue(ref methodArgs, "AlertSourceType", typeof(PartitionLite));
            Utilities.SetArgValue(ref methodArgs, "JournalToAlertMap", returnDictionary);

            return methodArgs;
        }
		/// <inheritdoc />
		public override DataSet UITypeNames
		{
			get
			{
				// Each row pairs a data type and a verb with the class and assembly path that
				// supply it. GenerateArgs creates the table with the first row (Edit), and the
				// rows after it are appended to Tables[0].
				DataSet uiInfo = Utilities.GenerateArgs(
					"Type", this._liteObjectType.FullName,
					"Verb", "Edit",
					"Assembly", Assembly.GetExecutingAssembly().Location,
					"Class", typeof(Edit).FullName);

				//Get the Table reference
				DataTable creationTable = uiInfo.Tables[0];

				Utilities.AddRowToTable(
					ref creationTable,
					"Type", this._liteObjectType.ToString(),
					"Verb", "Toolbar",
					"Assembly", Assembly.GetExecutingAssembly().Location,
					"Class", typeof(RibbonBarElements).FullName);

				Utilities.AddRowToTable(
					ref creationTable,
					"Type", this._liteObjectType.FullName,
					"Verb", "ContextMenu",
					"Assembly", Assembly.GetExecutingAssembly().Location,
					"Class", typeof(ContextMenuCollection).FullName);


				// The ClassImage row takes its assembly path from PartitionClassImage's own
				// assembly, while the other rows use the executing assembly.
				Utilities.AddRowToTable(
					ref creationTable,
					"Type", typeof(PartitionLite).ToString(),
					"Verb", "ClassImage",
					"Assembly", typeof(PartitionClassImage).Assembly.Location,
					"Class", typeof(PartitionClassImage).FullName);

				Utilities.AddRowToTable(
					ref creationTable,
					"Type", typeof(PartitionLite).FullName,
					"Verb", "HealthImage",
					"Assembly", Assembly.GetExecutingAssembly().Location,
					"Class", typeof(DSCPartitionHealthImage).FullName);

				return uiInfo;
			}
		}

		/// <inheritdoc />
		public override DataSet AddInInfo
		{
			get
			{
				// Shown as the add-in's DisplayName.
				const string toolsTreeName = "Intrusion";

				DataSet addInData = new DataSet("AddInInfo");
				// Invariant culture keeps the formatting of values in this DataSet the same under
				// every user locale.
				addInData.Locale = System.Globalization.CultureInfo.InvariantCulture;

				// The table name ends in InstanceId, so each instance of this multi-instance
				// add-in yields a distinctly named table.
				DataTable dataTable = Utilities.GenerateTable(
				   "PartitionAddin." + InstanceId,
				   "AddInName", "PartitionAddin",
					"AddInInstance", InstanceId,
					"DisplayName", toolsTreeName,
					"TypeList", new[] { _liteObjectType },
					"MultiInstance", true,
					"Unloadable", true,
					"IsHost", false,
					"IsGUI", true,
					"GUIPosition", "",
					"HasVerbs", true,
					"RoleBaseTypeList", new[] { _liteObjectType },
					"RoleTabTypeList", new[] { "PartitionAddin_Setup" },
					"RoleGroupTypeList", new[] { "PartitionAddin_Tab" },
					"RoleIconTypeList", new[] { "_4230_Partition" });

				addInData.Tables.Add(dataTable);

				return addInData;
			}
		}

		#region AddIn Verb Stuff
		/// <summary>
		/// Deny Arm Verb Constant
		/// </summary>
		public static readonly string DenyArm = "LanneDex.Crossfire.Common.Core.Arm";
		/// <summary>
		/// Deny Disarm Verb Constant
		/// </summary>
		public static readonly string DenyDisarm = "LanneDex.Crossfire.Common.Core.Disarm";
		/// <summary>
		/// Deny Command Output Verb Constant
		/// </summary>
		public static readonly string DenyCmdOutput = "LanneDex.Crossfire.Common.Core.CommandOutput";
		
		/// <summary>
		/// Partition Addin GetVerbs overrides the Utilities.GetAddInVerbs
		/// </summary>
		/// <param name="methodArgs">
		/// Input parameter is an DataSet with the following column values
		/// 1)string,Datatype; 
		/// 2)string,Context; 
		/// 3)CoreDSO[],Instance; 
		/// </param>
		/// <returns>
		/// Output parameter is an DataSet with the following column values
		/// 1)List&lt;AddInVerb&gt;,Verbs;
		/// </returns>
		public DataSet GetVerbs(DataSet methodArgs)
		{
			#region Context Argument
			// dataType is always the PartitionLite full name, while dataTypefromObject comes from
			// the caller and falls back to _liteObjectType. Every verb below receives both values.
			string dataType = typeof(PartitionLite).FullName;
            string dataTypefromObject = Utilities.GetArgValue(methodArgs, "Datatype", this._liteObjectType.FullName);
            string contextString = Utilities.GetArgValue(methodArgs, "Context", VerbContext.None.ToString());
            // A missing Context defaults to None. A Context string that names no VerbContext
            // member makes Enum.Parse throw.
            VerbContext context = (VerbContext)Enum.Parse(typeof(VerbContext), contextString);
            #endregion

            #region Instance Argument
            object nullInstance = null;
            // instances is null when the Instance argument is absent or is not a CoreDSO array,
            // and the verbs then carry a null instance list.
            CoreDSO[] instances = Utilities.GetArgValue(methodArgs, "Instance", nullInstance) as CoreDSO[];
            #endregion
            #region ExecuteVerb Argument
            string verbToExecute = Utilities.GetArgValue(methodArgs, "ExecuteVerb", string.Empty);
			#endregion

			var verbs = new List<AddInVerb>();
			// Only the None, MultiInstance, SingleInstance, Toolbar and ContextMenu contexts add
			// verbs. Any other context, and Toolbar itself, returns an empty list.
			switch (context)
			{
				case VerbContext.None:
				case VerbContext.MultiInstance:
                    
                    // These four commands have no image and no handler (the trailing null). The
                    // three AddInVerb entries after them reuse the identifiers of the context-menu
                    // arm, disarm and command-output commands.
                    verbs.Add(new AddInCommand(dataType, dataTypefromObject, instances, "LanneDex.CrossFire.Common.Core.DenyRead", ManagedResources.FindResourceString("LanneDex.CrossFire.Common.Core.DenyRead"), null, 0, true, null));
                    verbs.Add(new AddInCommand(dataType, dataTypefromObject, instances, "LanneDex.CrossFire.Common.Core.DenyUpdate", ManagedResources.FindResourceString("LanneDex.CrossFire.Common.Core.DenyUpdate"), null, 0, true, null));
                    verbs.Add(new AddInCommand(dataType, dataTypefromObject, instances, "DenyFindInMap", ManagedResources.FindResourceString("DenyFindInMap"), null, 0, true, null));
                    verbs.Add(new AddInCommand(dataType, dataTypefromObject, instances, "DenyFindInJournal", ManagedResources.FindResourceString("DenyFindInJournal"), null, 0, true, null));

                    AddInVerb arm = new AddInVerb(dataType, dataTypefromObject, instances, DenyArm, ManagedResources.FindResourceString("ArmPartition"));
                    verbs.Add(arm);
                    AddInVerb disarm = new AddInVerb(dataType, dataTypefromObject, instances, DenyDisarm, ManagedResources.FindResourceString("DisArmPartition"));
                    verbs.Add(disarm);
                    AddInVerb commandOutput = new AddInVerb(dataType, dataTypefromObject, instances, DenyCmdOutput, ManagedResources.FindResourceString("CommandOutput"));
                    verbs.Add(commandOutput);
                    break;

				case VerbContext.SingleInstance:
					ImageSource showAllImage = null;
					// The Show All image is combined only when the caller's data type is
					// PartitionLite; for any other type the command gets a null image.
					if (dataTypefromObject == typeof(PartitionLite).FullName)
					{
						showAllImage = ManagedResources.CombineResourceImageSource("_4230_Partition", GuiStaticLibrary.LargeIconSize, new[] { "_Modifier_Show_All_design" });
					}

					verbs.Add(new AddInCommand(dataType, dataTypefromObject, instances, "LanneDex.CrossFire.Common.Core.DenyRead", ManagedResources.FindResourceString("ShowAll"), showAllImage, 0, true, ExecuteVerb_ShowAll));
					break;

				case VerbContext.Toolbar:
					break;

				// The integer argument runs 0 for Edit, 1 for both find commands, and then 2, 3
				// and 4 for arm, disarm and command output.
				case VerbContext.ContextMenu:

					ImageSource partitionEditImage = ManagedResources.FindResourceImageSource("_4230_Partition_Edit", GuiStaticLibrary.ContextMenuIconSize);
					verbs.Add(new AddInCommand(dataType, dataTypefromObject, instances, "LanneDex.CrossFire.Common.Core.DenyUpdate", ManagedResources.FindResourceString("Edit"), partitionEditImage, 0, true, ExecuteVerb_Edit));
                    ImageSource maps_FindInMap = ManagedResources.FindResourceImageSource("Maps_FindInMap", GuiStaticLibrary.ContextMenuIconSize);

                    // Find in Journal is offered only when exactly one object is selected. A null
                    // list or a multi-selection omits it, while Find in Map is still added.
                    if (instances != null && instances.Length == 1)
                    {
                        AddInCommand findInJournal = new AddInCommand(
                            dataType,
                            dataTypefromObject,
                            instances,
                            "DenyFindInJournal",
                            ManagedResources.FindResourceString("DenyFindInJournal"),
                            ManagedResources.FindResourceImageSource("_Journal_Find_in_Journal", GuiStaticLibrary.ContextMenuIconSize),
                            1,
                            true,
                            ExecuteVerb_FindInJournal);

                        verbs.Add(findInJournal);
                    }
                    verbs.Add(new AddInCommand(dataType, dataTypefromObject, instances, "DenyFindInMap", ManagedResources.FindResourceString("DenyFindInMap"), maps_FindInMap, 1, true, ExecuteVerb_FindInMap));

                    AddInCommand armCommand = new AddInCommand(dataType, dataTypefromObject, instances, DenyArm, ManagedResources.FindResourceString("ArmPartition"), ManagedResources.FindResourceImageSource("_4230_Partition_Armed", GuiStaticLibrary.ContextMenuIconSize), 2, true, ExecuteVerb_ManualAction);
                    verbs.Add(armCommand);
                    AddInCommand disarmCommand = new AddInCommand(dataType, dataTypefromObject, instances, DenyDisarm, ManagedResources.FindResourceString("DisArmPartition"), ManagedResources.FindResourceImageSource("_4230_Partition_Disarmed", GuiStaticLibrary.ContextMenuIconSize), 3, true, ExecuteVerb_ManualActionDisArm);
                    verbs.Add(disarmCommand);
                    AddInCommand Commandoutput = new AddInCommand(dataType, dataTypefromObject, instances, DenyCmdOutput, ManagedResources.FindResourceString("CommandOutput"), ManagedResources.FindResourceImageSource("_4237_PartitionCommand_Output", GuiStaticLibrary.ContextMenuIconSize), 4, true, ExecuteVerb_ManualActioncommandOutput);
                    verbs.Add(Commandoutput);

					break;
			}

			// Return the list of AddInVerbs
			Utilities.SetArgValue(ref methodArgs, "Verbs", verbs);
			// The verb list goes back to the caller in the same argument set, under "Verbs".
			return methodArgs;
		}

		/// <summary>
		/// Each of the simple handlers casts the sender to AddInVerb and passes it, mostly together
		/// with HostSystem, to the matching GuiStaticLibrary routine, returning that routine's
		/// result.
		/// </summary>
		private bool ExecuteVerb_New(object sender, EventArgs e)
		{
			return GuiStaticLibrary.ProcessNewVerb(sender as AddInVerb, HostSystem);
		}

		private bool ExecuteVerb_Edit(object sender, EventArgs e)
		{
			return GuiStaticLibrary.ProcessEditVerb(sender as AddInVerb, HostSystem);
		}

		private bool ExecuteVerb_Delete(object sender, EventArgs e)
		{
			return GuiStaticLibrary.ProcessDeleteVerb(sender as AddInVerb);
		}

		private bool ExecuteVerb_ShowAll(object sender, EventArgs e)
		{
			return GuiStaticLibrary.ProcessShowAllVerb(sender as AddInVerb, HostSystem);
		}

		/// <summary>
		/// Sends the verb's selected objects to the host's DataVisualizer as search objects, and
		/// skips the call when nothing is selected. It returns true in every case.
		/// </summary>
		private bool ExecuteVerb_FindInJournal(object sender, EventArgs e)
		{
			AddInVerb activeVerb = sender as AddInVerb;
			if (activeVerb != null)
			{
				if (activeVerb.DsoList.Count > 0)
				{
					DataSet args = Utilities.GenerateArgs("objects", activeVerb.DsoList);
					InvokeMethod("Host", "*", "DataVisualizer", "SetSearchOjects", args);
				}
			}

			return true;
		}

        private bool ExecuteVerb_View(object sender, EventArgs e)
        {
            return GuiStaticLibrary.ProcessViewVerb(sender as AddInVerb, HostSystem, null);
        }

        private bool ExecuteVerb_FindInMap(object sender, EventArgs e)
        {
            return GuiStaticLibrary.ProcessFindInMap(sender as AddInVerb, HostSystem);
        }
        /// <summary>
        /// Arm handler. A temporary PartitionLite is created by reflection from the type registered
        /// under its full name, and the finally block disposes it on every path. The method returns
        /// true whether or not Execute lets the dialog open, unlike the disarm and command-output
        /// handlers.
        /// </summary>
        private bool ExecuteVerb_ManualAction(object sender, EventArgs e)
        {
            CoreDSO panelCDSO;
            DataServiceObject partitionLiteDSO;
            // InvokeMember with CreateInstance and no arguments calls the parameterless
            // constructor. The "as" cast yields null if the result is not a PartitionLite, which
            // is why the finally block checks for null.
            PartitionLite partitionLite = TypeManager.Instance[typeof(PartitionLite).FullName].InvokeMember("", BindingFlags.CreateInstance, null, null, null, System.Globalization.CultureInfo.InvariantCulture) as PartitionLite;
            try
            {
                // Only the first selected object is used. The (int) unbox requires PanelID to be
                // stored as an int, otherwise it throws.
                CoreDSO dso = (sender as AddInVerb).DsoList[0];
                int id = (int)dso["PanelID"];

                // The panel is fetched by matching its ObjectID to the partition's PanelID. The
                // "as" cast leaves panelCDSO null if no CoreDSO comes back.
                var panelObject = ClientServerConnection.Instance.FindCoreDSO("ConnectedPro.Common.DSC.Objects.DSCPanel", "ObjectID=?", new object[] { id }, true);

                panelCDSO = panelObject as CoreDSO;
                partitionLiteDSO = partitionLite.GetDso().ToDataServiceObject();
                var panelDSO = panelCDSO.ToDataServiceObject();
                // Execute shows its own message for each failed check, so this handler only
                // decides whether to open the dialog.
                if (Execute(dso, panelCDSO))
                {
                    ArmDisarmManualAction manualactionwindow = new ArmDisarmManualAction();

                    manualactionwindow.panelDSO = panelCDSO.ToDataServiceObject();
                    // In the arm dialog every option stays available except Disarm with Code.
                    manualactionwindow.rdbtn_DisarmwithCode.IsEnabled = false;
                    manualactionwindow.panelCDSO = panelCDSO;
                    manualactionwindow.panelID = (int)dso["PanelID"];
                    manualactionwindow.partitionNumber = (int)dso["PartitionNumber"];
                    manualactionwindow.mode = 0;
                    // ShowDialog blocks until the window closes, so the finally block disposes
                    // partitionLite only after the user is done.
                    manualactionwindow.ShowDialog();

                }
            }
            finally
            {
                if (partitionLite != null)
                    partitionLite.Dispose();
            }

            return true;
        }

        /// <summary>
        /// Disarm handler. It follows the same lookup as the arm handler, but it runs Execute
        /// before any conversion and returns false when a check fails.
        /// </summary>
        private bool ExecuteVerb_ManualActionDisArm(object sender, EventArgs e)
        {
            CoreDSO panelCDSO;
            DataServiceObject partitionLiteDSO;
            PartitionLite partitionLite = TypeManager.Instance[typeof(PartitionLite).FullName].InvokeMember("", BindingFlags.CreateInstance, null, null, null, System.Globalization.CultureInfo.InvariantCulture) as PartitionLite;
            try
            {
                CoreDSO dso = (sender as AddInVerb).DsoList[0];
                int id = (int)dso["PanelID"];

                var panelObject = ClientServerConnection.Instance.FindCoreDSO("ConnectedPro.Common.DSC.Objects.DSCPanel", "ObjectID=?", new object[] { id }, true);

                panelCDSO = panelObject as CoreDSO;
                if (!Execute(dso, panelCDSO))
                {
                    return false;
                }

                partitionLiteDSO = partitionLite.GetDso().ToDataServiceObject();
                var panelDSO = panelCDSO.ToDataServiceObject();

                ArmDisarmManualAction manualactionwindow = new ArmDisarmManualAction();

                manualactionwindow.panelDSO = panelCDSO.ToDataServiceObject();
                manualactionwindow.panelCDSO = panelCDSO;
                manualactionwindow.panelID = (int)dso["PanelID"];
                manualactionwindow.partitionNumber = (int)dso["PartitionNumber"];
                manualactionwindow.mode = 0;
                // All four arm options are disabled, Disarm with Code is preselected and the
                // password box is enabled, leaving disarm with a code as the only action in the
                // dialog.
                manualactionwindow.rdbtn_Armed.IsEnabled = false;
                manualactionwindow.rdbtn_ArmedNoEntryDelay.IsEnabled = false;
                manualactionwindow.rdbtn_ArmedwithCode.IsEnabled = false;
                manualactionwindow.rdbtn_AwayArmed.IsEnabled = false;
                manualactionwindow.rdbtn_DisarmwithCode.IsChecked = true;
                manualactionwindow.passwordBox.IsEnabled = true;
                manualactionwindow.ShowDialog();
            }
            finally
            {
                if (partitionLite != null)
                    partitionLite.Dispose();
            }

            return true;
        }

        /// <summary>
        /// Command-output handler. It uses the same lookup and Execute gate as the disarm handler,
        /// then opens a CommandOutput window instead of the arm/disarm dialog.
        /// </summary>
        private bool ExecuteVerb_ManualActioncommandOutput(object sender, EventArgs e)
        {
            CoreDSO panelCDSO;
            DataServiceObject partitionLiteDSO;
            PartitionLite partitionLite = TypeManager.Instance[typeof(PartitionLite).FullName].InvokeMember("", BindingFlags.CreateInstance, null, null, null, System.Globalization.CultureInfo.InvariantCulture) as PartitionLite;
            try
            {
                CoreDSO dso = (sender as AddInVerb).DsoList[0];
                int id = (int)dso["PanelID"];

                var panelObject = ClientServerConnection.Instance.FindCoreDSO("ConnectedPro.Common.DSC.Objects.DSCPanel", "ObjectID=?", new object[] { id }, true);

                panelCDSO = panelObject as CoreDSO;
                partitionLiteDSO = partitionLite.GetDso().ToDataServiceObject();
                var panelDSO = panelCDSO.ToDataServiceObject();
                if (!Execute(dso, panelCDSO))
                {
                    return false;
                }

                CommandOutput manualactionwindow = new CommandOutput();

                // BeginInvoke only queues the setup and ShowDialog on the window's dispatcher. The
                // method therefore returns true, and its finally block runs, without waiting for
                // the dialog; the queued delegate captures panelCDSO and dso for later use.
                manualactionwindow.Dispatcher.BeginInvoke(System.Windows.Threading.DispatcherPriority.Normal,
                  (Action)delegate ()
                  {
                      manualactionwindow.panelDSO = panelCDSO.ToDataServiceObject();
                      manualactionwindow.panelCDSO = panelCDSO;
                      manualactionwindow.panelID = (int)dso["PanelID"];
                      manualactionwindow.partitionNumber = (int)dso["PartitionNumber"];
                      manualactionwindow.output = (int)LCDCode.windows;
                      manualactionwindow.ShowDialog();
                  });
            }
            finally
            {
                if (partitionLite != null)
                    partitionLite.Dispose();
            }

            return true;
        }
        /// <summary>
        /// Gate shared by the three manual-action handlers. It runs its checks in order and stops
        /// at the first failure: partition disabled, partition not ready while disarmed, panel
        /// missing, panel offline, and panel busy getting partitions. Every failure except a
        /// missing panel shows a stop message box. It returns true only when all checks pass.
        /// </summary>
        public bool Execute(CoreDSO liteDSO, CoreDSO panel)
        {
            if (liteDSO != null)
            {
                // Enabled is compared through its string form, so only a value that prints as
                // "False" blocks the action.
                if (liteDSO["Enabled"].ToString() == "False")
                {
                    GuiStaticLibrary.DisplayMessageBox(ManagedResources.FindResourceString("MessagePartitionDisabled"), ManagedResources.FindResourceString("MessageBoxCaption"), MessageBoxButton.OK, MessageBoxImage.Stop);
                    return false;
                }
                // A not-ready partition is blocked only while it is also disarmed. For example,
                // NotReady with ArmedStatus armed passes, so an armed not-ready partition can
                // still be disarmed.
                if ((int)liteDSO["ReadyStatus"] == (int)DSCPartitionReadyStatus.NotReady && (int)liteDSO["ArmedStatus"] == (int)DSCPartitionArmedStatus.Disarmed)
                {
                    GuiStaticLibrary.DisplayMessageBox(ManagedResources.FindResourceString("MessagePartitionIsNotReady"), ManagedResources.FindResourceString("MessageBoxCaption"), MessageBoxButton.OK, MessageBoxImage.Stop);
                    return false;
                }
                // A missing panel fails without showing a message.
                if (panel == null)
                    return false;
                if ((int)panel["OnlineStatus"] != (int)DSCPanelOnlineStatus.Online)
                {
                    GuiStaticLibrary.DisplayMessageBox(ManagedResources.FindResourceString("MessagePanelNotOnline"), ManagedResources.FindResourceString("MessageBoxCaption"), MessageBoxButton.OK, MessageBoxImage.Stop);
                    return false;
                }
                // Blocks while the panel's IsGettingDSCPartition flag prints as "True", matched by
                // string as with Enabled.
                if (panel["IsGettingDSCPartition"].ToString() == "True")
                {
                    GuiStaticLibrary.DisplayMessageBox(ManagedResources.FindResourceString("MessagePanelGetMapping"), ManagedResources.FindResourceString("MessageBoxCaption"), MessageBoxButton.OK, MessageBoxImage.Stop);
                    return false;
                }
            }
            return true;
        }
        #endregion
    }


}
