/*
 * Acts as a host add-in for partition objects. It publishes callable methods for verbs, health
 * information, journal-to-alert maps and class images, and declares which UI classes serve each
 * verb. It also handles the arm, disarm, edit, delete, find and show actions.
 * PublishEventsAndMethods puts one row per method into a publication and registers a delegate for
 * each, and the host then calls GetVerbs, GetHealthInfo and the other handlers through those
 * entries. GetVerbs stores the first instance it receives in _dsoPoint, and the Detail branch and
 * the callback registration read it later. A static dictionary of armed-state display data is
 * built once and reused by every health query. Dispose unregisters the arm and disarm callbacks
 * and then runs Shutdown, which withdraws the class image method published at startup.
 */
using System;
using System.AddIn;
using System.Collections.Generic;
using System.Data;
using System.Diagnostics;
using System.Windows.Controls;
using System.Windows.Media;
using JALBERIO.Unified.Client.Core.Misc;
using JALBERIO.Unified.Client.Core.Misc.HealthMonitoring;
using JALBERIO.Unified.Client.Framework;
using Utilities = JALBERIO.Unified.Client.Framework.Utilities;
using JALBERIO.Unified.Client.Framework.AddIn;
using JALBERIO.Unified.Client.Framework.Interfaces;
using LanneDex.CrossFire.Common.ClientInterfaceLayer;
using LanneDex.CrossFire.Common.Core;
using LanneDex.CrossFire.Common.DataServiceLayer;
using BRAVEBEX.Enterprise.Common.IntrusionEventArgs;
using BRAVEBEX.Enterprise.Common.IntrusionObjects;
using BRAVEBEX.Enterprise.Intrusion.Galaxy.Common.EventArgs;
using BRAVEBEX.Enterprise.Intrusion.Galaxy.Common.Objects;
using BRAVEBEX.Enterprise.Intrusion.Galaxy.Victor.GalaxyLiteObjects;

namespace BRAVEBEX.Enterprise.Intrusion.Galaxy.Victor.AddIns.GalaxyPartitionAddin
{
    /// <summary>
    /// The string in this attribute is the add-in name. The same literal is repeated as the
    /// publisher name in the method rows, the handler registrations, every verb built in GetVerbs
    /// and the AddInInfo table, so renaming the add-in means changing each of those places
    /// together.
    /// </summary>
    [AddIn("GalaxyPartitionAddin")]
    public class GalaxyPartitionAddin : AddInBase, IDisposable
    {
        /// <summary>
        /// Holds the data object of the first element of the Instance array from the most recent
        /// GetVerbs call that supplied one. It keeps its previous value when a call carries no
        /// Instance array. The Detail branch reads its Enabled and DeviceGUID fields, and
        /// RegisterObjectKeyClientCallback uses its TypeFullName to filter notifications.
        /// </summary>
        DataServiceObject _dsoPoint;

        #region Methods

        /// <summary>
        /// Get the PictureSource for the image for an object or type
        /// </summary>
        /// <param name="methodArgs"></param>
        /// <returns></returns>
        private DataSet GetClassImageSource(DataSet methodArgs)
        {
            // Passes StateImageSourceBase as the type argument to the shared base lookup and
            // returns its DataSet unchanged. This exact method is the delegate handed to
            // PublishGetClassImageSourceMethod and later to UnpublishGetClassImageSourceMethod, so
            // the two calls name the same handler.
            return GetClassImageSourceCore<JALBERIO.Unified.Client.Core.MiscControls.StateImageSourceBase>(methodArgs);
        }

        #endregion

        #region AddInBase overrides

        /// <summary>
        /// Hooks up AddInMethods
        /// </summary>
        public override void PublishEventsAndMethods()
        {
            //EventRecords
            DataSet publication = Utilities.CreatePublication(InstanceId);
            // Each row added to this table describes one callable method in six columns:
            // publisher, method name, a comma-separated list of directions, a list of types, a
            // list of argument names, and a description. The three lists line up by position. For
            // GetVerbs, the fifth entries are out, List<AddinVerb> and Verbs, so Verbs is that
            // method's only output.
            DataTable table = publication.Tables["Methods"];

            #region Verbs/Methods

            //Method to get the verbs that this addin offers
            table.Rows.Add(new object[]
            {
                "GalaxyPartitionAddin",
                "GetVerbs",
                "in,in,in,in,out",
                "string,string,CoreDSO,string,List<AddinVerb>",
                "Context,Datatype,Instance,ExecuteVerb,Verbs",
                "Retrieve this addins list of supported verbs."
            });
            // The row above only advertises the method. This call links the same publisher and
            // method-name pair to the GetVerbs delegate, so the two string arguments must match
            // the first two columns of the row exactly.
            RegisterMethodHandler("GalaxyPartitionAddin", "GetVerbs", GetVerbs);

            // The health method is keyed by the full type name of GalaxyPartitionLite rather than
            // by the add-in name, which ties it to that data type. The registration that follows
            // uses the same typeof expression, so the publisher key matches on both sides.
            table.Rows.Add(new object[]
            {
                typeof(GalaxyPartitionLite).FullName,
                "GetHealthInfo",
                "in, out",
                "CoreDSO, HealthInfo",
                "DataObject, HealthInfo",
                "Retrieve the Galaxy Partition's health information"
            });
            // Routes GetHealthInfo calls for the partition type to the instance method on this
            // add-in, under the same type-name key the row above advertises.
            RegisterMethodHandler(typeof(GalaxyPartitionLite).FullName, "GetHealthInfo", GetHealthInfo);

			//Get the SupportedJournalToAlertMaps method
			table.Rows.Add(new object[]
			{
				"GalaxyPartitionAddin",
				"GetJournalToAlertMaps",
				"out,out",
				"Type[],Dictionary<string, EnumInfo[]>[]",
				"AlertSourceType,JournalToAlertMap",
				"get the datatypes and the Alert Messages that it supports"
			});
			// Both declared arguments of GetJournalToAlertMaps are outputs. The handler therefore
			// reads nothing from the incoming DataSet and only writes AlertSourceType and
			// JournalToAlertMap into it.
			RegisterMethodHandler("GalaxyPartitionAddin", "GetJournalToAlertMaps", GetJournalToAlertMaps);

            // Adds the class image method to the same Methods table before the publication is
            // sent. Shutdown removes it with the same GetClassImageSource delegate.
            PublishGetClassImageSourceMethod(table, GetClassImageSource);

            #endregion

            // Runs after every row and handler has been added, so the publication handed to the
            // base class already holds the full method list.
            PublishEventsAndMethods(InstanceId, publication);
        }

        /// <summary>
        /// Returns a DataSet representing the GalaxyPartition's HealthInfo.
        /// </summary>
        /// <returns>The new GalaxyPartition Health Info</returns>
        public DataSet GetHealthInfo(DataSet methodArgs)
        {
            // Uses a typed null as the default. An absent DataObject argument and an explicit null
            // both end up as null here and take the early return below.
            CoreDSO dataObject = Utilities.GetArgValue(methodArgs, "DataObject", (CoreDSO) null);
            if (dataObject == null)
            {
                // Returns an args DataSet whose HealthInfo value is null instead of throwing.
                // Callers get the same shape of result whether or not an object was supplied.
                return Utilities.GenerateArgs("HealthInfo", null);
            }

            // Converts the core object to its lite form. A null result, or a lite object of any
            // other type, fails the pattern and falls through to the null HealthInfo return at the
            // end of the method.
            if (JALBERIO.Unified.Client.Core.Misc.GuiStaticLibrary.GetLiteDsoFromCoreDso(dataObject) is GalaxyPartitionLite partitionLite)
            {
                // The two helpers below each contribute one list. Device info supplies the
                // partition name, and status info supplies the armed state with its table of
                // possible states.
                HealthInfo healthInfo = new HealthInfo();

                // GetDeviceInfo as written always returns a one-element list, so the null check
                // that follows only matters if that helper changes.
                IEnumerable<DeviceInfoProperty> deviceInfo = GetDeviceInfo(partitionLite);
                if (deviceInfo != null)
                {
                    healthInfo.DeviceInfo.AddRange(deviceInfo);
                }

                // The status list carries the single ArmedState entry built by GetArmedStatusInfo,
                // including the shared state dictionary and, when the current state is known, the
                // matching StateInfo.
                IEnumerable<StatusInfoProperty> statusInfoProperties = GetStatusInfo(partitionLite);
                if (statusInfoProperties != null)
                {
                    healthInfo.StatusInfo.AddRange(statusInfoProperties);
                }
                
                // Wraps the filled HealthInfo under the argument name HealthInfo. This is the same
                // name declared as the output column in the publication row.
                return Utilities.GenerateArgs("HealthInfo", healthInfo);
            }

            return Utilities.GenerateArgs("HealthInfo", null);
        }

        /// <summary>
        /// Retrieve the DeviceInfo properties off of the passed in partition.
        /// </summary>
        /// <param name="partitionLite">The partition from which to retrieve the properties.</param>
        /// <returns>All of the DeviceInfo properties for this partition.</returns>
        private static IEnumerable<DeviceInfoProperty> GetDeviceInfo(GalaxyPartitionLite partitionLite)
        {
            // Returns exactly one property. PropertyName uses nameof, so it follows any rename of
            // Name. The display label is looked up under the DsoLiteBase full name plus _Name
            // rather than under the partition type, so it shares that base type's resource string.
            return new List<DeviceInfoProperty>
            {
                new DeviceInfoProperty
                {
                    PropertyName = nameof(GalaxyPartitionLite.Name),
                    DisplayName = ManagedResources.FindResourceString(typeof(DsoLiteBase).FullName + "_Name"),
                    PropertyValue = partitionLite.Name,
                }
            };
        }

        /// <summary>
        /// Retrieve the StatusInfo properties off of the passed in partition.
        /// </summary>
        /// <param name="partitionLite">The partition from which to retrieve the properties.</param>
        /// <returns>All of the StatusInfo properties for this partition.</returns>
        private static IEnumerable<StatusInfoProperty> GetStatusInfo(GalaxyPartitionLite partitionLite)
        {
            // GetArmedStatusInfo always returns a newly created object, so this list ends up with
            // exactly one entry. The null check keeps the method correct if that helper is later
            // changed to return null.
            List<StatusInfoProperty> statusInfoProperties = new List<StatusInfoProperty>();

            StatusInfoProperty armedStatusProperty = GetArmedStatusInfo(partitionLite);
            if (armedStatusProperty != null)
            {
                statusInfoProperties.Add(armedStatusProperty);
            }

            return statusInfoProperties;
        }

        /// <summary>
        /// Process-wide cache shared by every instance of the add-in. The key is the integer value
        /// of a GalaxyModeStatusLiteEnum member, and the value is the StateInfo that member's
        /// GetHealthStateInfo extension returns. It stays null until the first health query builds
        /// it.
        /// </summary>
        private static Dictionary<int, StateInfo> _armedStateDictionary;

        /// <summary>
        /// Builds the ArmedState status entry for one partition. The possible states come from the
        /// static cache, and the current state is looked up by the partition's ArmedState value.
        /// </summary>
        private static StatusInfoProperty GetArmedStatusInfo(GalaxyPartitionLite partitionLite)
        {
            
            // Name and DisplayName are both the literal ArmedState and are not passed through
            // resource translation, unlike the device-info label. Type records the enum whose
            // integer values key the States dictionary.
            StatusInfoProperty statusInfoProperty = new StatusInfoProperty
            {
                Name = "ArmedState", 
                DisplayName = "ArmedState",
                Type = typeof(GalaxyModeStatusLiteEnum)
            };

            // Build dictionary of states for health monitoring Popup display
            if (_armedStateDictionary == null)
            {
                // The field is assigned only after the whole initializer finishes, so if
                // GetHealthStateInfo throws, the field stays null and the next call tries again.
                // The initializer calls Add for each entry, so two listed members with the same
                // integer value would throw ArgumentException on the first build. Any enum member
                // not listed has no entry, and a partition in that state gets no CurrentState.
                _armedStateDictionary = new Dictionary<int, StateInfo>
                {
                    {(int) GalaxyModeStatusLiteEnum.Unknown,  GalaxyModeStatusLiteEnum.Unknown.GetHealthStateInfo() },
                    {(int) GalaxyModeStatusLiteEnum.DisarmedNotReady,  GalaxyModeStatusLiteEnum.DisarmedNotReady.GetHealthStateInfo() },
                    {(int) GalaxyModeStatusLiteEnum.ArmedFullSet,  GalaxyModeStatusLiteEnum.ArmedFullSet.GetHealthStateInfo() },
                    {(int) GalaxyModeStatusLiteEnum.Dormant,  GalaxyModeStatusLiteEnum.Dormant.GetHealthStateInfo() },
                    {(int) GalaxyModeStatusLiteEnum.DisarmedReady,  GalaxyModeStatusLiteEnum.DisarmedReady.GetHealthStateInfo() },
                    {(int) GalaxyModeStatusLiteEnum.Unset,  GalaxyModeStatusLiteEnum.Unset.GetHealthStateInfo() },
                    {(int) GalaxyModeStatusLiteEnum.Setting,  GalaxyModeStatusLiteEnum.Setting.GetHealthStateInfo() },
                    {(int) GalaxyModeStatusLiteEnum.Suspend,  GalaxyModeStatusLiteEnum.Suspend.GetHealthStateInfo() },
                    {(int) GalaxyModeStatusLiteEnum.Set,  GalaxyModeStatusLiteEnum.Set.GetHealthStateInfo() },
                    {(int) GalaxyModeStatusLiteEnum.Unsetting,  GalaxyModeStatusLiteEnum.Unsetting.GetHealthStateInfo() },
                    {(int) GalaxyModeStatusLiteEnum.PartSetAndUnset,  GalaxyModeStatusLiteEnum.PartSetAndUnset.GetHealthStateInfo() },
                    {(int) GalaxyModeStatusLiteEnum.AlarmAndUnset,  GalaxyModeStatusLiteEnum.AlarmAndUnset.GetHealthStateInfo() },
                    {(int) GalaxyModeStatusLiteEnum.SystemAndUnset,  GalaxyModeStatusLiteEnum.SystemAndUnset.GetHealthStateInfo() },
                    {(int) GalaxyModeStatusLiteEnum.PAAlarmAndUnset,  GalaxyModeStatusLiteEnum.PAAlarmAndUnset.GetHealthStateInfo() },
                    {(int) GalaxyModeStatusLiteEnum.TamperAndUnset,  GalaxyModeStatusLiteEnum.TamperAndUnset.GetHealthStateInfo() },
                    {(int) GalaxyModeStatusLiteEnum.PartSetAndSetting,  GalaxyModeStatusLiteEnum.PartSetAndSetting.GetHealthStateInfo() },
                    {(int) GalaxyModeStatusLiteEnum.AlarmAndSetting,  GalaxyModeStatusLiteEnum.AlarmAndSetting.GetHealthStateInfo() },
                    {(int) GalaxyModeStatusLiteEnum.SystemAndSetting,  GalaxyModeStatusLiteEnum.SystemAndSetting.GetHealthStateInfo() },
                    {(int) GalaxyModeStatusLiteEnum.PAAlarmAndSetting,  GalaxyModeStatusLiteEnum.PAAlarmAndSetting.GetHealthStateInfo() },
                    {(int) GalaxyModeStatusLiteEnum.TamperAndSetting,  GalaxyModeStatusLiteEnum.TamperAndSetting.GetHealthStateInfo() },
                    {(int) GalaxyModeStatusLiteEnum.PartSetAndSuspend,  GalaxyModeStatusLiteEnum.PartSetAndSuspend.GetHealthStateInfo() },
                    {(int) GalaxyModeStatusLiteEnum.AlarmAndSuspend,  GalaxyModeStatusLiteEnum.AlarmAndSuspend.GetHealthStateInfo() },
                    {(int) GalaxyModeStatusLiteEnum.SystemAndSuspend,  GalaxyModeStatusLiteEnum.SystemAndSuspend.GetHealthStateInfo() },
                    {(int) GalaxyModeStatusLiteEnum.PAAlarmAndSuspend,  GalaxyModeStatusLiteEnum.PAAlarmAndSuspend.GetHealthStateInfo() },
                    {(int) GalaxyModeStatusLiteEnum.TamperAndSuspend,  GalaxyModeStatusLiteEnum.TamperAndSuspend.GetHealthStateInfo() },
                    {(int) GalaxyModeStatusLiteEnum.PartSetAndSet,  GalaxyModeStatusLiteEnum.PartSetAndSet.GetHealthStateInfo() },
                    {(int) GalaxyModeStatusLiteEnum.AlarmAndSet,  GalaxyModeStatusLiteEnum.AlarmAndSet.GetHealthStateInfo() },
                    {(int) GalaxyModeStatusLiteEnum.SystemAndSet,  GalaxyModeStatusLiteEnum.SystemAndSet.GetHealthStateInfo() },
                    {(int) GalaxyModeStatusLiteEnum.PAAlarmAndSet,  GalaxyModeStatusLiteEnum.PAAlarmAndSet.GetHealthStateInfo() },
                    {(int) GalaxyModeStatusLiteEnum.TamperAndSet,  GalaxyModeStatusLiteEnum.TamperAndSet.GetHealthStateInfo() },
                    {(int) GalaxyModeStatusLiteEnum.PartSetAndUnsetting,  GalaxyModeStatusLiteEnum.PartSetAndUnsetting.GetHealthStateInfo() },
                    {(int) GalaxyModeStatusLiteEnum.AlarmAndUnsetting,  GalaxyModeStatusLiteEnum.AlarmAndUnsetting.GetHealthStateInfo() },
                    {(int) GalaxyModeStatusLiteEnum.SystemAndUnsetting,  GalaxyModeStatusLiteEnum.SystemAndUnsetting.GetHealthStateInfo() },
                    {(int) GalaxyModeStatusLiteEnum.PAAlarmAndUnsetting,  GalaxyModeStatusLiteEnum.PAAlarmAndUnsetting.GetHealthStateInfo() },
                    {(int) GalaxyModeStatusLiteEnum.TamperAndUnsetting,  GalaxyModeStatusLiteEnum.TamperAndUnsetting.GetHealthStateInfo() },
                    {(int) GalaxyModeStatusLiteEnum.PartSetAlarmAndUnset,  GalaxyModeStatusLiteEnum.PartSetAlarmAndUnset.GetHealthStateInfo() },
                    {(int) GalaxyModeStatusLiteEnum.PartSetSystemAndUnset,  GalaxyModeStatusLiteEnum.PartSetSystemAndUnset.GetHealthStateInfo() },
                    {(int) GalaxyModeStatusLiteEnum.PartSetPAAlarmAndUnset,  GalaxyModeStatusLiteEnum.PartSetPAAlarmAndUnset.GetHealthStateInfo() },
                    {(int) GalaxyModeStatusLiteEnum.PartSetTamperAndUnset,  GalaxyModeStatusLiteEnum.PartSetTamperAndUnset.GetHealthStateInfo() },
                    {(int) GalaxyModeStatusLiteEnum.PartSetAlarmAndSetting,  GalaxyModeStatusLiteEnum.PartSetAlarmAndSetting.GetHealthStateInfo() },
                    {(int) GalaxyModeStatusLiteEnum.PartSetSystemAndSetting,  GalaxyModeStatusLiteEnum.PartSetSystemAndSetting.GetHealthStateInfo() },
                    {(int) GalaxyModeStatusLiteEnum.PartSetPAAlarmAndSetting,  GalaxyModeStatusLiteEnum.PartSetPAAlarmAndSetting.GetHealthStateInfo() },
                    {(int) GalaxyModeStatusLiteEnum.PartSetTamperAndSetting,  GalaxyModeStatusLiteEnum.PartSetTamperAndSetting.GetHealthStateInfo() },
                    {(int) GalaxyModeStatusLiteEnum.PartSetAlarmAndSuspend,  GalaxyModeStatusLiteEnum.PartSetAlarmAndSuspend.GetHealthStateInfo() },
                    {(int) GalaxyModeStatusLiteEnum.PartSetSystemAndSuspend,  GalaxyModeStatusLiteEnum.PartSetSystemAndSuspend.GetHealthStateInfo() },
                    {(int) GalaxyModeStatusLiteEnum.PartSetPAAlarmAndSuspend,  GalaxyModeStatusLiteEnum.PartSetPAAlarmAndSuspend.GetHealthStateInfo() },
                    {(int) GalaxyModeStatusLiteEnum.PartSetTamperAndSuspend,  GalaxyModeStatusLiteEnum.PartSetTamperAndSuspend.GetHealthStateInfo() },
                    {(int) GalaxyModeStatusLiteEnum.PartSetAlarmAndSet,  GalaxyModeStatusLiteEnum.PartSetAlarmAndSet.GetHealthStateInfo() },
                    {(int) GalaxyModeStatusLiteEnum.PartSetSystemAndSet,  GalaxyModeStatusLiteEnum.PartSetSystemAndSet.GetHealthStateInfo() },
                    {(int) GalaxyModeStatusLiteEnum.PartSetPAAlarmAndSet,  GalaxyModeStatusLiteEnum.PartSetPAAlarmAndSet.GetHealthStateInfo() },
                    {(int) GalaxyModeStatusLiteEnum.PartSetTamperAndSet,  GalaxyModeStatusLiteEnum.PartSetTamperAndSet.GetHealthStateInfo() },
                    {(int) GalaxyModeStatusLiteEnum.PartSetAlarmAndUnsetting,  GalaxyModeStatusLiteEnum.PartSetAlarmAndUnsetting.GetHealthStateInfo() },
                    {(int) GalaxyModeStatusLiteEnum.PartSetSystemAndUnsetting,  GalaxyModeStatusLiteEnum.PartSetSystemAndUnsetting.GetHealthStateInfo() },
                    {(int) GalaxyModeStatusLiteEnum.PartSetPAAlarmAndUnsetting,  GalaxyModeStatusLiteEnum.PartSetPAAlarmAndUnsetting.GetHealthStateInfo() },
                    {(int) GalaxyModeStatusLiteEnum.PartSetTamperAndUnsetting,  GalaxyModeStatusLiteEnum.PartSetTamperAndUnsetting.GetHealthStateInfo() },
                    {(int) GalaxyModeStatusLiteEnum.AlarmSystemAndUnset,  GalaxyModeStatusLiteEnum.AlarmSystemAndUnset.GetHealthStateInfo() },
                    {(int) GalaxyModeStatusLiteEnum.AlarmPAAlarmAndUnset,  GalaxyModeStatusLiteEnum.AlarmPAAlarmAndUnset.GetHealthStateInfo() },
                    {(int) GalaxyModeStatusLiteEnum.AlarmTamperAndUnset,  GalaxyModeStatusLiteEnum.AlarmTamperAndUnset.GetHealthStateInfo() },
                    {(int) GalaxyModeStatusLiteEnum.AlarmSystemAndSetting,  GalaxyModeStatusLiteEnum.AlarmSystemAndSetting.GetHealthStateInfo() },
                    {(int) GalaxyModeStatusLiteEnum.AlarmPAAlarmAndSetting,  GalaxyModeStatusLiteEnum.AlarmPAAlarmAndSetting.GetHealthStateInfo() },
                    {(int) GalaxyModeStatusLiteEnum.AlarmTamperAndSetting,  GalaxyModeStatusLiteEnum.AlarmTamperAndSetting.GetHealthStateInfo() }
                };
            }

            // Every StatusInfoProperty receives the same dictionary instance, not a copy. Anything
            // that changes States through one property changes it for all later health results in
            // the process.
            statusInfoProperty.States = _armedStateDictionary;

            // The ContainsKey test guards the indexer, which would otherwise throw
            // KeyNotFoundException. For example, if ArmedState is Setting, its integer value is
            // found and CurrentState gets the matching StateInfo. For a member missing from the
            // initializer, CurrentState is left as the object initializer set it.
            if (_armedStateDictionary != null && _armedStateDictionary.ContainsKey((int) partitionLite.ArmedState))
            {
                // We found the current state, store it in statusInfoProperty.
                statusInfoProperty.CurrentState = _armedStateDictionary[(int) partitionLite.ArmedState];
            }
            
            // The returned property always has States set. CurrentState is set only when the
            // partition's state appears in the dictionary.
            return statusInfoProperty;
        }

		/// <summary>
		/// Returns a DataSet representing the Alert info.
		/// </summary>
		/// <returns>The array of supported events</returns>
		public DataSet GetJournalToAlertMaps(DataSet methodArgs)
		{
			// Only GalaxyPartitionLite is declared as an alert source, so these maps apply to that
			// one data type.
			Type[] alertSourceType = new Type[] { typeof(GalaxyPartitionLite) };

			// The single key is a journal message type name given as a string, and its value is an
			// array with one EnumInfo. EnumValueNames and TranslatedEnumValueNames are parallel
			// arrays: index i in each refers to the same GalaxyModeStatus member. A member added
			// to one list must be inserted at the same position in the other, or names and
			// translations will be mismatched. The method builds the whole map again, with fresh
			// resource lookups, on every call.
			Dictionary<string, EnumInfo[]> journalToAlertMap = new Dictionary<string, EnumInfo[]>
            {
                {
                    "BRAVEBEX.Intrusion.Galaxy.Client.VictorResourceObjects.JournalGalaxyMessage",
                    new EnumInfo[]
                    {
                        new EnumInfo() 
                        {
                            // This map uses GalaxyModeStatus, not the lite enum keyed in the
                            // health dictionary. Its member list differs from that dictionary, for
                            // example it includes Armed and Disarmed. The translated type name is
                            // looked up by the enum's full type name.
                            EnumType = typeof(GalaxyModeStatus),
                            TranslatedEnumTypeName = ManagedResources.FindResourceString(typeof(GalaxyModeStatus).FullName),
                            EnumValueNames = new string[]
                            {
                                GalaxyModeStatus.Unknown.ToString(),
                                GalaxyModeStatus.Armed.ToString(),
                                GalaxyModeStatus.Disarmed.ToString(),
                                GalaxyModeStatus.Unset.ToString(),
                                GalaxyModeStatus.Setting.ToString(),
                                GalaxyModeStatus.Suspend.ToString(),
                                GalaxyModeStatus.Set.ToString(),
                                GalaxyModeStatus.Unsetting.ToString(),
                                GalaxyModeStatus.PartSetAndUnset.ToString(),
                                GalaxyModeStatus.AlarmAndUnset.ToString(),
                                GalaxyModeStatus.SystemAndUnset.ToString(),
                                GalaxyModeStatus.PAAlarmAndUnset.ToString(),
                                GalaxyModeStatus.TamperAndUnset.ToString(),
                                GalaxyModeStatus.PartSetAndSetting.ToString(),
                                GalaxyModeStatus.AlarmAndSetting.ToString(),
                                GalaxyModeStatus.SystemAndSetting.ToString(),
                                GalaxyModeStatus.PAAlarmAndSetting.ToString(),
                                GalaxyModeStatus.TamperAndSetting.ToString(),
                                GalaxyModeStatus.PartSetAndSuspend.ToString(),
                                GalaxyModeStatus.AlarmAndSuspend.ToString(),
                                GalaxyModeStatus.SystemAndSuspend.ToString(),
                                GalaxyModeStatus.PAAlarmAndSuspend.ToString(),
                                GalaxyModeStatus.TamperAndSuspend.ToString(),
                                GalaxyModeStatus.PartSetAndSet.ToString(),
                                GalaxyModeStatus.AlarmAndSet.ToString(),
                                GalaxyModeStatus.SystemAndSet.ToString(),
                                GalaxyModeStatus.PAAlarmAndSet.ToString(),
                                GalaxyModeStatus.TamperAndSet.ToString(),
                                GalaxyModeStatus.PartSetAndUnsetting.ToString(),
                                GalaxyModeStatus.AlarmAndUnsetting.ToString(),
                                GalaxyModeStatus.SystemAndUnsetting.ToString(),
                                GalaxyModeStatus.PAAlarmAndUnsetting.ToString(),
                                GalaxyModeStatus.TamperAndUnsetting.ToString(),
								GalaxyModeStatus.PartSetAlarmAndUnset.ToString(),
								GalaxyModeStatus.PartSetSystemAndUnset.ToString(),
								GalaxyModeStatus.PartSetPAAlarmAndUnset.ToString(),
								GalaxyModeStatus.PartSetTamperAndUnset.ToString(),
								GalaxyModeStatus.PartSetAlarmAndSetting.ToString(),
								GalaxyModeStatus.PartSetSystemAndSetting.ToString(),
								GalaxyModeStatus.PartSetPAAlarmAndSetting.ToString(),
								GalaxyModeStatus.PartSetTamperAndSetting.ToString(),
								GalaxyModeStatus.PartSetAlarmAndSuspend.ToString(),
								GalaxyModeStatus.PartSetSystemAndSuspend.ToString(),
								GalaxyModeStatus.PartSetPAAlarmAndSuspend.ToString(),
								GalaxyModeStatus.PartSetTamperAndSuspend.ToString(),
								GalaxyModeStatus.PartSetAlarmAndSet.ToString(),
								GalaxyModeStatus.PartSetSystemAndSet.ToString(),
								GalaxyModeStatus.PartSetPAAlarmAndSet.ToString(),
								GalaxyModeStatus.PartSetTamperAndSet.ToString(),
								GalaxyModeStatus.PartSetAlarmAndUnsetting.ToString(),
								GalaxyModeStatus.PartSetSystemAndUnsetting.ToString(),
								GalaxyModeStatus.PartSetPAAlarmAndUnsetting.ToString(),
								GalaxyModeStatus.PartSetTamperAndUnsetting.ToString(),
								GalaxyModeStatus.AlarmSystemAndUnset.ToString(),
								GalaxyModeStatus.AlarmPAAlarmAndUnset.ToString(),
								GalaxyModeStatus.AlarmTamperAndUnset.ToString(),
								GalaxyModeStatus.AlarmSystemAndSetting.ToString(),
								GalaxyModeStatus.AlarmPAAlarmAndSetting.ToString(),
								GalaxyModeStatus.AlarmTamperAndSetting.ToString(),
								GalaxyModeStatus.AlarmSystemAndSuspend.ToString(),
								GalaxyModeStatus.AlarmPAAlarmAndSuspend.ToString(),
								GalaxyModeStatus.AlarmTamperAndSuspend.ToString(),
								GalaxyModeStatus.AlarmSystemAndSet.ToString(),
								GalaxyModeStatus.AlarmPAAlarmAndSet.ToString(),
								GalaxyModeStatus.AlarmTamperAndSet.ToString(),
								GalaxyModeStatus.AlarmSystemAndUnsetting.ToString(),
								GalaxyModeStatus.AlarmPAAlarmAndUnsetting.ToString(),
								GalaxyModeStatus.AlarmTamperAndUnsetting.ToString(),
								GalaxyModeStatus.SystemPAAlarmAndUnset.ToString(),
								GalaxyModeStatus.SystemTamperAndUnset.ToString(),
								GalaxyModeStatus.SystemPAAlarmAndSetting.ToString(),
								GalaxyModeStatus.SystemTamperAndsetting.ToString(),
								GalaxyModeStatus.SystemPAAlarmAndSuspend.ToString(),
								GalaxyModeStatus.SystemTamperAndSuspend.ToString(),
								GalaxyModeStatus.SystemPAAlarmAndSet.ToString(),
								GalaxyModeStatus.SystemTamperAndSet.ToString(),
								GalaxyModeStatus.SystemPAAlarmAndUnsetting.ToString(),
								GalaxyModeStatus.SystemTamperAndUnsetting.ToString(),
								GalaxyModeStatus.PartSetAlarmSystemAndUnset.ToString(),
								GalaxyModeStatus.PartSetAlarmPAAlarmAndUnset.ToString(),
								GalaxyModeStatus.PartSetAlarmTamperAndUnset.ToString(),
								GalaxyModeStatus.PartSetAlarmSystemAndSetting.ToString(),
								GalaxyModeStatus.PartSetAlarmPAAlarmAndSetting.ToString(),
								GalaxyModeStatus.PartSetAlarmTamperAndSetting.ToString(),
								GalaxyModeStatus.PartSetAlarmSystemAndSuspend.ToString(),
								GalaxyModeStatus.PartSetAlarmPAAlarmAndSuspend.ToString(),
								GalaxyModeStatus.PartSetAlarmTamperAndSuspend.ToString(),
								GalaxyModeStatus.PartSetAlarmSystemAndSet.ToString(),
								GalaxyModeStatus.PartSetAlarmPAAlarmAndSet.ToString(),
								GalaxyModeStatus.PartSetAlarmTamperAndSet.ToString(),
								GalaxyModeStatus.PartSetAlarmSystemAndUnsetting.ToString(),
								GalaxyModeStatus.PartSetAlarmPAAlarmAndUnsetting.ToString(),
								GalaxyModeStatus.PartSetAlarmTamperAndUnsetting.ToString(),
								GalaxyModeStatus.PartSetAlarmSystemTamperAndUnset.ToString(),
								GalaxyModeStatus.PartSetAlarmSystemTamperAndsetting.ToString(),
								GalaxyModeStatus.PartSetAlarmSystemTamperAndSuspend.ToString(),
								GalaxyModeStatus.PartSetAlarmSystemTamperAndSet.ToString(),
								GalaxyModeStatus.PartSetAlarmSystemTamperAndUnsetting.ToString(),
								GalaxyModeStatus.PartSetAndAlarm.ToString(),
								GalaxyModeStatus.PartSetAndSystem.ToString(),
								GalaxyModeStatus.PartSetAndPAAlarm.ToString(),
								GalaxyModeStatus.PartSetAndTamper.ToString(),
								GalaxyModeStatus.AlarmAndSystem.ToString(),
								GalaxyModeStatus.AlarmAndPAAlarm.ToString(),
								GalaxyModeStatus.AlarmAndTamper.ToString(),
								GalaxyModeStatus.SystemAndPAAlarm.ToString(),
								GalaxyModeStatus.SystemAndTamper.ToString(),
								GalaxyModeStatus.PartSetAlarmSystemPAAlarmAndTamper.ToString(),
								GalaxyModeStatus.PartSetAlarmSystemPAAlarmAndUnset.ToString(),
								GalaxyModeStatus.PartSetAlarmSystemPAAlarmAndSetting.ToString(),
								GalaxyModeStatus.PartSetAlarmSystemPAAlarmAndSuspend.ToString(),
								GalaxyModeStatus.PartSetAlarmSystemPAAlarmAndSet.ToString(),
								GalaxyModeStatus.PartSetAlarmSystemPAAlarmAndUnsetting.ToString(),
								GalaxyModeStatus.AlarmSystemPAAlarmTamperAndUnset.ToString(),
								GalaxyModeStatus.AlarmSystemPAAlarmTamperAndSetting.ToString(),
								GalaxyModeStatus.AlarmSystemPAAlarmTamperAndSuspend.ToString(),
								GalaxyModeStatus.AlarmSystemPAAlarmTamperAndSet.ToString(),
								GalaxyModeStatus.AlarmSystemPAAlarmTamperAndUnsetting.ToString(),
								GalaxyModeStatus.AlarmSystemPAAlarmAndUnset.ToString(),
								GalaxyModeStatus.AlarmSystemAndPAAlarmAndSetting.ToString(),
								GalaxyModeStatus.AlarmSystemAndPAAlarmAndSuspend.ToString(),
								GalaxyModeStatus.AlarmSystemAndPAAlarmAndSet.ToString(),
								GalaxyModeStatus.AlarmSystemAndPAAlarmAndUnsetting.ToString(),
								GalaxyModeStatus.PartSetSystemPAAlarmAndUnset.ToString(),
								GalaxyModeStatus.PartSetSystemPAAlarmAndSetting.ToString(),
								GalaxyModeStatus.PartSetSystemPAAlarmAndSuspend.ToString(),
								GalaxyModeStatus.PartSetSystemPAAlarmAndSet.ToString(),
								GalaxyModeStatus.PartSetSystemPAAlarmAndUnsetting.ToString(),
								GalaxyModeStatus.PAAlarmTamperAndUnset.ToString(),
								GalaxyModeStatus.PAAlarmTamperAndSetting.ToString(),
								GalaxyModeStatus.PAAlarmTamperAndSuspend.ToString(),
								GalaxyModeStatus.PAAlarmTamperAndSet.ToString(),
								GalaxyModeStatus.PAAlarmTamperAndUnsetting.ToString(),
								GalaxyModeStatus.SystemPAAlarmTamperAndUnset.ToString(),
								GalaxyModeStatus.SystemPAAlarmTamperAndSetting.ToString(),
								GalaxyModeStatus.SystemPAAlarmTamperAndSuspend.ToString(),
								GalaxyModeStatus.SystemPAAlarmTamperAndSet.ToString(),
								GalaxyModeStatus.SystemPAAlarmTamperAndUnsetting.ToString(),
								GalaxyModeStatus.AlarmPAAlarmTamperAndUnset.ToString(),
								GalaxyModeStatus.AlarmPAAlarmTamperAndSetting.ToString(),
								GalaxyModeStatus.AlarmPAAlarmTamperAndSuspend.ToString(),
								GalaxyModeStatus.AlarmPAAlarmTamperAndSet.ToString(),
								GalaxyModeStatus.AlarmPAAlarmTamperAndUnsetting.ToString(),
								GalaxyModeStatus.AlarmSystemTamperAndUnset.ToString(),
								GalaxyModeStatus.AlarmSystemTamperAndsetting.ToString(),
								GalaxyModeStatus.AlarmSystemTamperAndSuspend.ToString(),
								GalaxyModeStatus.AlarmSystemTamperAndSet.ToString(),
								GalaxyModeStatus.AlarmSystemTamperAndUnsetting.ToString(),
								GalaxyModeStatus.PartSetPAAlarmTamperAndUnset.ToString(),
								GalaxyModeStatus.PartSetPAAlarmTamperAndSetting.ToString(),
								GalaxyModeStatus.PartSetPAAlarmTamperAndSuspend.ToString(),
								GalaxyModeStatus.PartSetPAAlarmTamperAndSet.ToString(),
								GalaxyModeStatus.PartSetPAAlarmTamperAndUnsetting.ToString(),
								GalaxyModeStatus.PartSetSystemTamperAndUnset.ToString(),
								GalaxyModeStatus.PartSetSystemTamperAndsetting.ToString(),
								GalaxyModeStatus.PartSetSystemTamperAndSuspend.ToString(),
								GalaxyModeStatus.PartSetSystemTamperAndSet.ToString(),
								GalaxyModeStatus.PartSetSystemTamperAndUnsetting.ToString(),
								GalaxyModeStatus.PartSetPAAlarmSystemTamperAndUnset.ToString(),
								GalaxyModeStatus.PartSetPAAlarmSystemTamperAndsetting.ToString(),
								GalaxyModeStatus.PartSetPAAlarmSystemTamperAndSuspend.ToString(),
								GalaxyModeStatus.PartSetPAAlarmSystemTamperAndSet.ToString(),
								GalaxyModeStatus.PartSetPAAlarmSystemTamperAndUnsetting.ToString(),
								GalaxyModeStatus.PartSetAlarmPAAlarmTamperAndUnset.ToString(),
								GalaxyModeStatus.PartSetAlarmPAAlarmTamperAndSetting.ToString(),
								GalaxyModeStatus.PartSetAlarmPAAlarmTamperAndSuspend.ToString(),
								GalaxyModeStatus.PartSetAlarmPAAlarmTamperAndSet.ToString(),
								GalaxyModeStatus.PartSetAlarmPAAlarmTamperAndUnsetting.ToString(),
                            },
                            TranslatedEnumValueNames = new string[]
                            {
                                ManagedResources.GetTranslatedEnumValue(typeof(GalaxyModeStatus), GalaxyModeStatus.Unknown.ToString()),
                                ManagedResources.GetTranslatedEnumValue(typeof(GalaxyModeStatus), GalaxyModeStatus.Armed.ToString()),
                                ManagedResources.GetTranslatedEnumValue(typeof(GalaxyModeStatus), GalaxyModeStatus.Disarmed.ToString()),
                                ManagedResources.GetTranslatedEnumValue(typeof(GalaxyModeStatus), GalaxyModeStatus.Unset.ToString()),
                                ManagedResources.GetTranslatedEnumValue(typeof(GalaxyModeStatus), GalaxyModeStatus.Setting.ToString()),
                                ManagedResources.GetTranslatedEnumValue(typeof(GalaxyModeStatus), GalaxyModeStatus.Suspend.ToString()),
                                ManagedResources.GetTranslatedEnumValue(typeof(GalaxyModeStatus), GalaxyModeStatus.Set.ToString()),
                                ManagedResources.GetTranslatedEnumValue(typeof(GalaxyModeStatus), GalaxyModeStatus.Unsetting.ToString()),
                                ManagedResources.GetTranslatedEnumValue(typeof(GalaxyModeStatus), GalaxyModeStatus.PartSetAndUnset.ToString()),
                                ManagedResources.GetTranslatedEnumValue(typeof(GalaxyModeStatus), GalaxyModeStatus.AlarmAndUnset.ToString()),
                                ManagedResources.GetTranslatedEnumValue(typeof(GalaxyModeStatus), GalaxyModeStatus.SystemAndUnset.ToString()),
                                ManagedResources.GetTranslatedEnumValue(typeof(GalaxyModeStatus), GalaxyModeStatus.PAAlarmAndUnset.ToString()),
                                ManagedResources.GetTranslatedEnumValue(typeof(GalaxyModeStatus), GalaxyModeStatus.TamperAndUnset.ToString()),
                                ManagedResources.GetTranslatedEnumValue(typeof(GalaxyModeStatus), GalaxyModeStatus.PartSetAndSetting.ToString()),
                                ManagedResources.GetTranslatedEnumValue(typeof(GalaxyModeStatus), GalaxyModeStatus.AlarmAndSetting.ToString()),
                                ManagedResources.GetTranslatedEnumValue(typeof(GalaxyModeStatus), GalaxyModeStatus.SystemAndSetting.ToString()),
                                ManagedResources.GetTranslatedEnumValue(typeof(GalaxyModeStatus), GalaxyModeStatus.PAAlarmAndSetting.ToString()),
                                ManagedResources.GetTranslatedEnumValue(typeof(GalaxyModeStatus), GalaxyModeStatus.TamperAndSetting.ToString()),
                                ManagedResources.GetTranslatedEnumValue(typeof(GalaxyModeStatus), GalaxyModeStatus.PartSetAndSuspend.ToString()),
                                ManagedResources.GetTranslatedEnumValue(typeof(GalaxyModeStatus), GalaxyModeStatus.AlarmAndSuspend.ToString()),
                                ManagedResources.GetTranslatedEnumValue(typeof(GalaxyModeStatus), GalaxyModeStatus.SystemAndSuspend.ToString()),
                                ManagedResources.GetTranslatedEnumValue(typeof(GalaxyModeStatus), GalaxyModeStatus.PAAlarmAndSuspend.ToString()),
                                ManagedResources.GetTranslatedEnumValue(typeof(GalaxyModeStatus), GalaxyModeStatus.TamperAndSuspend.ToString()),
                                ManagedResources.GetTranslatedEnumValue(typeof(GalaxyModeStatus), GalaxyModeStatus.PartSetAndSet.ToString()),
                                ManagedResources.GetTranslatedEnumValue(typeof(GalaxyModeStatus), GalaxyModeStatus.AlarmAndSet.ToString()),
                                ManagedResources.GetTranslatedEnumValue(typeof(GalaxyModeStatus), GalaxyModeStatus.SystemAndSet.ToString()),
                                ManagedResources.GetTranslatedEnumValue(typeof(GalaxyModeStatus), GalaxyModeStatus.PAAlarmAndSet.ToString()),
                                ManagedResources.GetTranslatedEnumValue(typeof(GalaxyModeStatus), GalaxyModeStatus.TamperAndSet.ToString()),
                                ManagedResources.GetTranslatedEnumValue(typeof(GalaxyModeStatus), GalaxyModeStatus.PartSetAndUnsetting.ToString()),
                                ManagedResources.GetTranslatedEnumValue(typeof(GalaxyModeStatus), GalaxyModeStatus.AlarmAndUnsetting.ToString()),
                                ManagedResources.GetTranslatedEnumValue(typeof(GalaxyModeStatus), GalaxyModeStatus.SystemAndUnsetting.ToString()),
                                ManagedResources.GetTranslatedEnumValue(typeof(GalaxyModeStatus), GalaxyModeStatus.PAAlarmAndUnsetting.ToString()),
                                ManagedResources.GetTranslatedEnumValue(typeof(GalaxyModeStatus), GalaxyModeStatus.TamperAndUnsetting.ToString()),
								ManagedResources.GetTranslatedEnumValue(typeof(GalaxyModeStatus), GalaxyModeStatus.PartSetAlarmAndUnset.ToString()),
								ManagedResources.GetTranslatedEnumValue(typeof(GalaxyModeStatus), GalaxyModeStatus.PartSetSystemAndUnset.ToString()),
								ManagedResources.GetTranslatedEnumValue(typeof(GalaxyModeStatus), GalaxyModeStatus.PartSetPAAlarmAndUnset.ToString()),
								ManagedResources.GetTranslatedEnumValue(typeof(GalaxyModeStatus), GalaxyModeStatus.PartSetTamperAndUnset.ToString()),
								ManagedResources.GetTranslatedEnumValue(typeof(GalaxyModeStatus), GalaxyModeStatus.PartSetAlarmAndSetting.ToString()),
								ManagedResources.GetTranslatedEnumValue(typeof(GalaxyModeStatus), GalaxyModeStatus.PartSetSystemAndSetting.ToString()),
								ManagedResources.GetTranslatedEnumValue(typeof(GalaxyModeStatus), GalaxyModeStatus.PartSetPAAlarmAndSetting.ToString()),
								ManagedResources.GetTranslatedEnumValue(typeof(GalaxyModeStatus), GalaxyModeStatus.PartSetTamperAndSetting.ToString()),
								ManagedResources.GetTranslatedEnumValue(typeof(GalaxyModeStatus), GalaxyModeStatus.PartSetAlarmAndSuspend.ToString()),
								ManagedResources.GetTranslatedEnumValue(typeof(GalaxyModeStatus), GalaxyModeStatus.PartSetSystemAndSuspend.ToString()),
								ManagedResources.GetTranslatedEnumValue(typeof(GalaxyModeStatus), GalaxyModeStatus.PartSetPAAlarmAndSuspend.ToString()),
								ManagedResources.GetTranslatedEnumValue(typeof(GalaxyModeStatus), GalaxyModeStatus.PartSetTamperAndSuspend.ToString()),
								ManagedResources.GetTranslatedEnumValue(typeof(GalaxyModeStatus), GalaxyModeStatus.PartSetAlarmAndSet.ToString()),
								ManagedResources.GetTranslatedEnumValue(typeof(GalaxyModeStatus), GalaxyModeStatus.PartSetSystemAndSet.ToString()),
								ManagedResources.GetTranslatedEnumValue(typeof(GalaxyModeStatus), GalaxyModeStatus.PartSetPAAlarmAndSet.ToString()),
								ManagedResources.GetTranslatedEnumValue(typeof(GalaxyModeStatus), GalaxyModeStatus.PartSetTamperAndSet.ToString()),
								ManagedResources.GetTranslatedEnumValue(typeof(GalaxyModeStatus), GalaxyModeStatus.PartSetAlarmAndUnsetting.ToString()),
								ManagedResources.GetTranslatedEnumValue(typeof(GalaxyModeStatus), GalaxyModeStatus.PartSetSystemAndUnsetting.ToString()),
								ManagedResources.GetTranslatedEnumValue(typeof(GalaxyModeStatus), GalaxyModeStatus.PartSetPAAlarmAndUnsetting.ToString()),
								ManagedResources.GetTranslatedEnumValue(typeof(GalaxyModeStatus), GalaxyModeStatus.PartSetTamperAndUnsetting.ToString()),
								ManagedResources.GetTranslatedEnumValue(typeof(GalaxyModeStatus), GalaxyModeStatus.AlarmSystemAndUnset.ToString()),
								ManagedResources.GetTranslatedEnumValue(typeof(GalaxyModeStatus), GalaxyModeStatus.AlarmPAAlarmAndUnset.ToString()),
								ManagedResources.GetTranslatedEnumValue(typeof(GalaxyModeStatus), GalaxyModeStatus.AlarmTamperAndUnset.ToString()),
								ManagedResources.GetTranslatedEnumValue(typeof(GalaxyModeStatus), GalaxyModeStatus.AlarmSystemAndSetting.ToString()),
								ManagedResources.GetTranslatedEnumValue(typeof(GalaxyModeStatus), GalaxyModeStatus.AlarmPAAlarmAndSetting.ToString()),
								ManagedResources.GetTranslatedEnumValue(typeof(GalaxyModeStatus), GalaxyModeStatus.AlarmTamperAndSetting.ToString()),
								ManagedResources.GetTranslatedEnumValue(typeof(GalaxyModeStatus), GalaxyModeStatus.AlarmSystemAndSuspend.ToString()),
								ManagedResources.GetTranslatedEnumValue(typeof(GalaxyModeStatus), GalaxyModeStatus.AlarmPAAlarmAndSuspend.ToString()),
								ManagedResources.GetTranslatedEnumValue(typeof(GalaxyModeStatus), GalaxyModeStatus.AlarmTamperAndSuspend.ToString()),
								ManagedResources.GetTranslatedEnumValue(typeof(GalaxyModeStatus), GalaxyModeStatus.AlarmSystemAndSet.ToString()),
								ManagedResources.GetTranslatedEnumValue(typeof(GalaxyModeStatus), GalaxyModeStatus.AlarmPAAlarmAndSet.ToString()),
								ManagedResources.GetTranslatedEnumValue(typeof(GalaxyModeStatus), GalaxyModeStatus.AlarmTamperAndSet.ToString()),
								ManagedResources.GetTranslatedEnumValue(typeof(GalaxyModeStatus), GalaxyModeStatus.AlarmSystemAndUnsetting.ToString()),
								ManagedResources.GetTranslatedEnumValue(typeof(GalaxyModeStatus), GalaxyModeStatus.AlarmPAAlarmAndUnsetting.ToString()),
								ManagedResources.GetTranslatedEnumValue(typeof(GalaxyModeStatus), GalaxyModeStatus.AlarmTamperAndUnsetting.ToString()),
								ManagedResources.GetTranslatedEnumValue(typeof(GalaxyModeStatus), GalaxyModeStatus.SystemPAAlarmAndUnset.ToString()),
								ManagedResources.GetTranslatedEnumValue(typeof(GalaxyModeStatus), GalaxyModeStatus.SystemTamperAndUnset.ToString()),
								ManagedResources.GetTranslatedEnumValue(typeof(GalaxyModeStatus), GalaxyModeStatus.SystemPAAlarmAndSetting.ToString()),
								ManagedResources.GetTranslatedEnumValue(typeof(GalaxyModeStatus), GalaxyModeStatus.SystemTamperAndsetting.ToString()),
								ManagedResources.GetTranslatedEnumValue(typeof(GalaxyModeStatus), GalaxyModeStatus.SystemPAAlarmAndSuspend.ToString()),
								ManagedResources.GetTranslatedEnumValue(typeof(GalaxyModeStatus), GalaxyModeStatus.SystemTamperAndSuspend.ToString()),
								ManagedResources.GetTranslatedEnumValue(typeof(GalaxyModeStatus), GalaxyModeStatus.SystemPAAlarmAndSet.ToString()),
								ManagedResources.GetTranslatedEnumValue(typeof(GalaxyModeStatus), GalaxyModeStatus.SystemTamperAndSet.ToString()),
								ManagedResources.GetTranslatedEnumValue(typeof(GalaxyModeStatus), GalaxyModeStatus.SystemPAAlarmAndUnsetting.ToString()),
								ManagedResources.GetTranslatedEnumValue(typeof(GalaxyModeStatus), GalaxyModeStatus.SystemTamperAndUnsetting.ToString()),
								ManagedResources.GetTranslatedEnumValue(typeof(GalaxyModeStatus), GalaxyModeStatus.PartSetAlarmSystemAndUnset.ToString()),
								ManagedResources.GetTranslatedEnumValue(typeof(GalaxyModeStatus), GalaxyModeStatus.PartSetAlarmPAAlarmAndUnset.ToString()),
								ManagedResources.GetTranslatedEnumValue(typeof(GalaxyModeStatus), GalaxyModeStatus.PartSetAlarmTamperAndUnset.ToString()),
								ManagedResources.GetTranslatedEnumValue(typeof(GalaxyModeStatus), GalaxyModeStatus.PartSetAlarmSystemAndSetting.ToString()),
								ManagedResources.GetTranslatedEnumValue(typeof(GalaxyModeStatus), GalaxyModeStatus.PartSetAlarmPAAlarmAndSetting.ToString()),
								ManagedResources.GetTranslatedEnumValue(typeof(GalaxyModeStatus), GalaxyModeStatus.PartSetAlarmTamperAndSetting.ToString()),
								ManagedResources.GetTranslatedEnumValue(typeof(GalaxyModeStatus), GalaxyModeStatus.PartSetAlarmSystemAndSuspend.ToString()),
								ManagedResources.GetTranslatedEnumValue(typeof(GalaxyModeStatus), GalaxyModeStatus.PartSetAlarmPAAlarmAndSuspend.ToString()),
								ManagedResources.GetTranslatedEnumValue(typeof(GalaxyModeStatus), GalaxyModeStatus.PartSetAlarmTamperAndSuspend.ToString()),
								ManagedResources.GetTranslatedEnumValue(typeof(GalaxyModeStatus), GalaxyModeStatus.PartSetAlarmSystemAndSet.ToString()),
								ManagedResources.GetTranslatedEnumValue(typeof(GalaxyModeStatus), GalaxyModeStatus.PartSetAlarmPAAlarmAndSet.ToString()),
								ManagedResources.GetTranslatedEnumValue(typeof(GalaxyModeStatus), GalaxyModeStatus.PartSetAlarmTamperAndSet.ToString()),
								ManagedResources.GetTranslatedEnumValue(typeof(GalaxyModeStatus), GalaxyModeStatus.PartSetAlarmSystemAndUnsetting.ToString()),
								ManagedResources.GetTranslatedEnumValue(typeof(GalaxyModeStatus), GalaxyModeStatus.PartSetAlarmPAAlarmAndUnsetting.ToString()),
								ManagedResources.GetTranslatedEnumValue(typeof(GalaxyModeStatus), GalaxyModeStatus.PartSetAlarmTamperAndUnsetting.ToString()),
								ManagedResources.GetTranslatedEnumValue(typeof(GalaxyModeStatus), GalaxyModeStatus.PartSetAlarmSystemTamperAndUnset.ToString()),
								ManagedResources.GetTranslatedEnumValue(typeof(GalaxyModeStatus), GalaxyModeStatus.PartSetAlarmSystemTamperAndsetting.ToString()),
								ManagedResources.GetTranslatedEnumValue(typeof(GalaxyModeStatus), GalaxyModeStatus.PartSetAlarmSystemTamperAndSuspend.ToString()),
								ManagedResources.GetTranslatedEnumValue(typeof(GalaxyModeStatus), GalaxyModeStatus.PartSetAlarmSystemTamperAndSet.ToString()),
								ManagedResources.GetTranslatedEnumValue(typeof(GalaxyModeStatus), GalaxyModeStatus.PartSetAlarmSystemTamperAndUnsetting.ToString()),
								ManagedResources.GetTranslatedEnumValue(typeof(GalaxyModeStatus), GalaxyModeStatus.PartSetAndAlarm.ToString()),
								ManagedResources.GetTranslatedEnumValue(typeof(GalaxyModeStatus), GalaxyModeStatus.PartSetAndSystem.ToString()),
								ManagedResources.GetTranslatedEnumValue(typeof(GalaxyModeStatus), GalaxyModeStatus.PartSetAndPAAlarm.ToString()),
								ManagedResources.GetTranslatedEnumValue(typeof(GalaxyModeStatus), GalaxyModeStatus.PartSetAndTamper.ToString()),
								ManagedResources.GetTranslatedEnumValue(typeof(GalaxyModeStatus), GalaxyModeStatus.AlarmAndSystem.ToString()),
								ManagedResources.GetTranslatedEnumValue(typeof(GalaxyModeStatus), GalaxyModeStatus.AlarmAndPAAlarm.ToString()),
								ManagedResources.GetTranslatedEnumValue(typeof(GalaxyModeStatus), GalaxyModeStatus.AlarmAndTamper.ToString()),
								ManagedResources.GetTranslatedEnumValue(typeof(GalaxyModeStatus), GalaxyModeStatus.SystemAndPAAlarm.ToString()),
								ManagedResources.GetTranslatedEnumValue(typeof(GalaxyModeStatus), GalaxyModeStatus.SystemAndTamper.ToString()),
								ManagedResources.GetTranslatedEnumValue(typeof(GalaxyModeStatus), GalaxyModeStatus.PartSetAlarmSystemPAAlarmAndTamper.ToString()),
								ManagedResources.GetTranslatedEnumValue(typeof(GalaxyModeStatus), GalaxyModeStatus.PartSetAlarmSystemPAAlarmAndUnset.ToString()),
								ManagedResources.GetTranslatedEnumValue(typeof(GalaxyModeStatus), GalaxyModeStatus.PartSetAlarmSystemPAAlarmAndSetting.ToString()),
								ManagedResources.GetTranslatedEnumValue(typeof(GalaxyModeStatus), GalaxyModeStatus.PartSetAlarmSystemPAAlarmAndSuspend.ToString()),
								ManagedResources.GetTranslatedEnumValue(typeof(GalaxyModeStatus), GalaxyModeStatus.PartSetAlarmSystemPAAlarmAndSet.ToString()),
								ManagedResources.GetTranslatedEnumValue(typeof(GalaxyModeStatus), GalaxyModeStatus.PartSetAlarmSystemPAAlarmAndUnsetting.ToString()),
								ManagedResources.GetTranslatedEnumValue(typeof(GalaxyModeStatus), GalaxyModeStatus.AlarmSystemPAAlarmTamperAndUnset.ToString()),
								ManagedResources.GetTranslatedEnumValue(typeof(GalaxyModeStatus), GalaxyModeStatus.AlarmSystemPAAlarmTamperAndSetting.ToString()),
								ManagedResources.GetTranslatedEnumValue(typeof(GalaxyModeStatus), GalaxyModeStatus.AlarmSystemPAAlarmTamperAndSuspend.ToString()),
								ManagedResources.GetTranslatedEnumValue(typeof(GalaxyModeStatus), GalaxyModeStatus.AlarmSystemPAAlarmTamperAndSet.ToString()),
								ManagedResources.GetTranslatedEnumValue(typeof(GalaxyModeStatus), GalaxyModeStatus.AlarmSystemPAAlarmTamperAndUnsetting.ToString()),
								ManagedResources.GetTranslatedEnumValue(typeof(GalaxyModeStatus), GalaxyModeStatus.AlarmSystemPAAlarmAndUnset.ToString()),
								ManagedResources.GetTranslatedEnumValue(typeof(GalaxyModeStatus), GalaxyModeStatus.AlarmSystemAndPAAlarmAndSetting.ToString()),
								ManagedResources.GetTranslatedEnumValue(typeof(GalaxyModeStatus), GalaxyModeStatus.AlarmSystemAndPAAlarmAndSuspend.ToString()),
								ManagedResources.GetTranslatedEnumValue(typeof(GalaxyModeStatus), GalaxyModeStatus.AlarmSystemAndPAAlarmAndSet.ToString()),
								ManagedResources.GetTranslatedEnumValue(typeof(GalaxyModeStatus), GalaxyModeStatus.AlarmSystemAndPAAlarmAndUnsetting.ToString()),
								ManagedResources.GetTranslatedEnumValue(typeof(GalaxyModeStatus), GalaxyModeStatus.PartSetSystemPAAlarmAndUnset.ToString()),
								ManagedResources.GetTranslatedEnumValue(typeof(GalaxyModeStatus), GalaxyModeStatus.PartSetSystemPAAlarmAndSetting.ToString()),
								ManagedResources.GetTranslatedEnumValue(typeof(GalaxyModeStatus), GalaxyModeStatus.PartSetSystemPAAlarmAndSuspend.ToString()),
								ManagedResources.GetTranslatedEnumValue(typeof(GalaxyModeStatus), GalaxyModeStatus.PartSetSystemPAAlarmAndSet.ToString()),
								ManagedResources.GetTranslatedEnumValue(typeof(GalaxyModeStatus), GalaxyModeStatus.PartSetSystemPAAlarmAndUnsetting.ToString()),
								ManagedResources.GetTranslatedEnumValue(typeof(GalaxyModeStatus), GalaxyModeStatus.PAAlarmTamperAndUnset.ToString()),
								ManagedResources.GetTranslatedEnumValue(typeof(GalaxyModeStatus), GalaxyModeStatus.PAAlarmTamperAndSetting.ToString()),
								ManagedResources.GetTranslatedEnumValue(typeof(GalaxyModeStatus), GalaxyModeStatus.PAAlarmTamperAndSuspend.ToString()),
								ManagedResources.GetTranslatedEnumValue(typeof(GalaxyModeStatus), GalaxyModeStatus.PAAlarmTamperAndSet.ToString()),
								ManagedResources.GetTranslatedEnumValue(typeof(GalaxyModeStatus), GalaxyModeStatus.PAAlarmTamperAndUnsetting.ToString()),
								ManagedResources.GetTranslatedEnumValue(typeof(GalaxyModeStatus), GalaxyModeStatus.SystemPAAlarmTamperAndUnset.ToString()),
								ManagedResources.GetTranslatedEnumValue(typeof(GalaxyModeStatus), GalaxyModeStatus.SystemPAAlarmTamperAndSetting.ToString()),
								ManagedResources.GetTranslatedEnumValue(typeof(GalaxyModeStatus), GalaxyModeStatus.SystemPAAlarmTamperAndSuspend.ToString()),
								ManagedResources.GetTranslatedEnumValue(typeof(GalaxyModeStatus), GalaxyModeStatus.SystemPAAlarmTamperAndSet.ToString()),
								ManagedResources.GetTranslatedEnumValue(typeof(GalaxyModeStatus), GalaxyModeStatus.SystemPAAlarmTamperAndUnsetting.ToString()),
								ManagedResources.GetTranslatedEnumValue(typeof(GalaxyModeStatus), GalaxyModeStatus.AlarmPAAlarmTamperAndUnset.ToString()),
								ManagedResources.GetTranslatedEnumValue(typeof(GalaxyModeStatus), GalaxyModeStatus.AlarmPAAlarmTamperAndSetting.ToString()),
								ManagedResources.GetTranslatedEnumValue(typeof(GalaxyModeStatus), GalaxyModeStatus.AlarmPAAlarmTamperAndSuspend.ToString()),
								ManagedResources.GetTranslatedEnumValue(typeof(GalaxyModeStatus), GalaxyModeStatus.AlarmPAAlarmTamperAndSet.ToString()),
								ManagedResources.GetTranslatedEnumValue(typeof(GalaxyModeStatus), GalaxyModeStatus.AlarmPAAlarmTamperAndUnsetting.ToString()),
								ManagedResources.GetTranslatedEnumValue(typeof(GalaxyModeStatus), GalaxyModeStatus.AlarmSystemTamperAndUnset.ToString()),
								ManagedResources.GetTranslatedEnumValue(typeof(GalaxyModeStatus), GalaxyModeStatus.AlarmSystemTamperAndsetting.ToString()),
								ManagedResources.GetTranslatedEnumValue(typeof(GalaxyModeStatus), GalaxyModeStatus.AlarmSystemTamperAndSuspend.ToString()),
								ManagedResources.GetTranslatedEnumValue(typeof(GalaxyModeStatus), GalaxyModeStatus.AlarmSystemTamperAndSet.ToString()),
								ManagedResources.GetTranslatedEnumValue(typeof(GalaxyModeStatus), GalaxyModeStatus.AlarmSystemTamperAndUnsetting.ToString()),
								ManagedResources.GetTranslatedEnumValue(typeof(GalaxyModeStatus), GalaxyModeStatus.PartSetPAAlarmTamperAndUnset.ToString()),
								ManagedResources.GetTranslatedEnumValue(typeof(GalaxyModeStatus), GalaxyModeStatus.PartSetPAAlarmTamperAndSetting.ToString()),
								ManagedResources.GetTranslatedEnumValue(typeof(GalaxyModeStatus), GalaxyModeStatus.PartSetPAAlarmTamperAndSuspend.ToString()),
								ManagedResources.GetTranslatedEnumValue(typeof(GalaxyModeStatus), GalaxyModeStatus.PartSetPAAlarmTamperAndSet.ToString()),
								ManagedResources.GetTranslatedEnumValue(typeof(GalaxyModeStatus), GalaxyModeStatus.PartSetPAAlarmTamperAndUnsetting.ToString()),
								ManagedResources.GetTranslatedEnumValue(typeof(GalaxyModeStatus), GalaxyModeStatus.PartSetSystemTamperAndUnset.ToString()),
								ManagedResources.GetTranslatedEnumValue(typeof(GalaxyModeStatus), GalaxyModeStatus.PartSetSystemTamperAndsetting.ToString()),
								ManagedResources.GetTranslatedEnumValue(typeof(GalaxyModeStatus), GalaxyModeStatus.PartSetSystemTamperAndSuspend.ToString()),
								ManagedResources.GetTranslatedEnumValue(typeof(GalaxyModeStatus), GalaxyModeStatus.PartSetSystemTamperAndSet.ToString()),
								ManagedResources.GetTranslatedEnumValue(typeof(GalaxyModeStatus), GalaxyModeStatus.PartSetSystemTamperAndUnsetting.ToString()),
								ManagedResources.GetTranslatedEnumValue(typeof(GalaxyModeStatus), GalaxyModeStatus.PartSetPAAlarmSystemTamperAndUnset.ToString()),
								ManagedResources.GetTranslatedEnumValue(typeof(GalaxyModeStatus), GalaxyModeStatus.PartSetPAAlarmSystemTamperAndsetting.ToString()),
								ManagedResources.GetTranslatedEnumValue(typeof(GalaxyModeStatus), GalaxyModeStatus.PartSetPAAlarmSystemTamperAndSuspend.ToString()),
								ManagedResources.GetTranslatedEnumValue(typeof(GalaxyModeStatus), GalaxyModeStatus.PartSetPAAlarmSystemTamperAndSet.ToString()),
								ManagedResources.GetTranslatedEnumValue(typeof(GalaxyModeStatus), GalaxyModeStatus.PartSetPAAlarmSystemTamperAndUnsetting.ToString()),
								ManagedResources.GetTranslatedEnumValue(typeof(GalaxyModeStatus), GalaxyModeStatus.PartSetAlarmPAAlarmTamperAndUnset.ToString()),
								ManagedResources.GetTranslatedEnumValue(typeof(GalaxyModeStatus), GalaxyModeStatus.PartSetAlarmPAAlarmTamperAndSetting.ToString()),
								ManagedResources.GetTranslatedEnumValue(typeof(GalaxyModeStatus), GalaxyModeStatus.PartSetAlarmPAAlarmTamperAndSuspend.ToString()),
								ManagedResources.GetTranslatedEnumValue(typeof(GalaxyModeStatus), GalaxyModeStatus.PartSetAlarmPAAlarmTamperAndSet.ToString()),
								ManagedResources.GetTranslatedEnumValue(typeof(GalaxyModeStatus), GalaxyModeStatus.PartSetAlarmPAAlarmTamperAndUnsetting.ToString()),
                            }
                        }
                    }
                }
            };

			// Writes the outputs into the caller's DataSet. The argument is passed by ref so the
			// helper can replace the reference, and the reference after both calls is the one
			// returned.
			Utilities.SetArgValue(ref methodArgs, "AlertSourceType", alertSourceType);
			// The key name matches the second output declared for this method in the publication
			// row, so renaming it means changing both places.
			Utilities.SetArgValue(ref methodArgs, "JournalToAlertMap", journalToAlertMap);

			// Returns the same DataSet that came in, now carrying both outputs. Any inputs the
			// caller put in it are still there.
			return methodArgs;
		}

        //Return UI TypeNames
        public override DataSet UITypeNames
        {
            // Builds a new DataSet on every read. Each row pairs the partition type and a verb
            // name with this add-in's assembly path and the full name of the class for that verb:
            // Edit, ClassImage, ContextMenu and HealthImage.
            get
            {
                #region Verbs and Methods

                // GenerateArgs creates the table and its first row, the Edit row. The later rows
                // are appended to that same table. For a non-generic type like this one, ToString
                // and FullName give the same string, so the Type column is consistent across rows
                // even though both forms are used.
                DataSet args = Utilities.GenerateArgs("Type", typeof(GalaxyPartitionLite).ToString(),
                                                      "Verb", "Edit",
                                                      "Assembly", System.Reflection.Assembly.GetExecutingAssembly().Location,
                                                      "Class", typeof(GalaxyPartitionAddinEdit).FullName);

                // Takes the table GenerateArgs just created so the other verb rows go into it
                // rather than into a new table.
                DataTable dataTable = args.Tables[0];

                // The ClassImage row names GalaxyPartitionAddinClassImage. The image source
                // objects returned by the Class Images overrides are a separate type,
                // GalaxyPartitionAddinClassImageSource.
                Utilities.AddRowToTable(ref dataTable,
                                        "Type", typeof(GalaxyPartitionLite).ToString(),
                                        "Verb", "ClassImage",
                                        "Assembly", System.Reflection.Assembly.GetExecutingAssembly().Location,
                                        "Class", typeof(GalaxyPartitionAddinClassImage).FullName);

                // The ContextMenu row follows the same column order as the others: Type, Verb,
                // Assembly, Class.
                Utilities.AddRowToTable(ref dataTable,
                                        "Type", typeof(GalaxyPartitionLite).FullName,
                                        "Verb", "ContextMenu",
                                        "Assembly", System.Reflection.Assembly.GetExecutingAssembly().Location,
                                        "Class", typeof(GalaxyPartitionAddinContextMenu).FullName);

	            // The HealthImage row points at GalaxyPartitionHealthImage in this same assembly,
	            // since the Assembly column always holds the executing assembly's location.
	            Utilities.AddRowToTable(ref dataTable,
		            "Type", typeof(GalaxyPartitionLite).FullName,
		            "Verb", "HealthImage",
		            "Assembly", System.Reflection.Assembly.GetExecutingAssembly().Location,
		            "Class", typeof(GalaxyPartitionHealthImage).FullName);

                #endregion

                // Returns a new DataSet each time, so changes a caller makes to it do not affect
                // later reads.
                return args;
            }
        }

        #region Return NotifyInfo
        /// <summary>
        /// Get the AddInInfo
        /// {AddInName, AddInInstance, DisplayName, TypeList, MultiInstance, Unloadable,IsHost,IsGUI, GUIPosition,HasVerbs, EventClassList}
        /// </summary>
        public override DataSet AddInInfo
        {
            // Builds the add-in description fresh on each read. The table is named after the
            // add-in plus its InstanceId, which keeps the tables of several instances apart; this
            // fits MultiInstance being true.
            get
            {
                //prepare structure to publish
                DataSet dataSet = new DataSet("AddInInfo");
                // The invariant culture keeps the DataSet's culture-sensitive formatting and
                // comparisons independent of the user's regional settings.
                dataSet.Locale = System.Globalization.CultureInfo.InvariantCulture;

                // TypeList and RoleBaseTypeList both name only GalaxyPartitionLite. The role tab
                // and group names are built from the add-in name with _Tab and _Group suffixes.
                // The role icon key is the same partition image key that GetVerbs loads for
                // VisualizeRegion.
                DataTable table = Utilities.GenerateTable("GalaxyPartitionAddin" + "." + InstanceId,
                    "AddInName", "GalaxyPartitionAddin",
                    "AddInInstance", InstanceId,
                    "DisplayName", "Object",
                    "TypeList", new Type[] { typeof(GalaxyPartitionLite) },
                    "MultiInstance", true,
                    "Unloadable", true,
                    "IsHost", false,
                    "IsGUI", true,
                    "GUIPosition", string.Empty,
                    "HasVerbs", true,
                    "RoleBaseTypeList", new Type[] { typeof(GalaxyPartitionLite) },
				    "RoleTabTypeList", new string[] { "GalaxyPartitionAddin" + "_Tab" },
                    "RoleGroupTypeList", new string[] { "GalaxyPartitionAddin" + "_Group" },
				    "RoleIconTypeList", new string[] { "_4230_Partition" }
                    );
                // The table has to be added to the DataSet here because Utilities.GenerateTable
                // creates it on its own.
                dataSet.Tables.Add(table);

                // Returns a DataSet with a single table describing this instance.
                return dataSet;
            }
        }

        #endregion

        /// <summary>
        /// Retrieve this addins list of supported verbs.
        /// </summary>
        /// <param name="methodArgs"></param>
        /// <returns></returns>
        public virtual DataSet GetVerbs(DataSet methodArgs)
        {
            // Wraps the whole method. Any exception, such as an unknown Context name, an empty
            // Instance array or a failed cast while checking the panel, is written to trace and
            // turns the result into null rather than a DataSet with an empty Verbs list.
            try
            {
                // An absent Datatype becomes an empty string and is passed unchanged into every
                // verb created below.
                string datatype = Utilities.GetArgValue(methodArgs, "Datatype", String.Empty);
                // An absent Context defaults to the name of VerbContext.Display, so a caller that
                // sends no context gets the Display verb set.
                string verbContextName = Utilities.GetArgValue(methodArgs, "Context", VerbContext.Display.ToString());
                // Enum.Parse here is case-sensitive and throws ArgumentException for a name that
                // is not a VerbContext member, which ends in a null result. A numeric string is
                // also accepted and becomes that integer value of the enum.
                VerbContext verbContext = (VerbContext)Enum.Parse(typeof(VerbContext), verbContextName);
                object defaultValue = null;
                // The object-typed default makes the helper return the raw value. The as cast then
                // turns anything that is not a CoreDSO array into null, so a single CoreDSO, or a
                // value of any other type, is treated the same as a missing Instance.
                CoreDSO[] dataServiceObjects = Utilities.GetArgValue(methodArgs, "Instance", defaultValue) as CoreDSO[];
                if (dataServiceObjects != null)
                {
                    // Only the first element is converted and kept. With an empty array, the index
                    // throws IndexOutOfRangeException and the method returns null. With a null
                    // array, _dsoPoint keeps whatever an earlier call stored.
                    _dsoPoint = dataServiceObjects[0].ToDataServiceObject();
                }
                string verbName = Utilities.GetArgValue(methodArgs, "ExecuteVerb", String.Empty);
                // AddInCommand objects are added to this same list, so the Verbs output mixes both
                // kinds under the AddInVerb element type.
                List<AddInVerb> verbs = new List<AddInVerb>();

                // Contexts other than the four handled cases match no branch and leave the list
                // empty. The empty list is still written out as Verbs.
                switch (verbContext)
                {
                    // Display and Grid fall through to one shared block that always offers seven
                    // verbs: Show, Edit, Delete, Arm, Disarm, Find in Map and Find in Journal.
                    // Unlike Detail, it applies no enabled or panel check and no single-object
                    // check.
                    case VerbContext.Display:
                    case VerbContext.Grid:
                        {
                            // The arguments are positional: publisher, datatype, target objects,
                            // verb key, label from resources, image, priority, a flag, and
                            // handler. Show passes a null handler, so this object carries no
                            // action of its own.
                            AddInVerb verb = new AddInVerb(
                                "GalaxyPartitionAddin",
                                datatype,
                                dataServiceObjects,
                                "LanneDex.CrossFire.Common.Core.DenyRead",
                                ManagedResources.FindResourceString("Show"),
                                null,
                                (int) AddInVerb.PriorityEnum.VeryHigh,
                                true,
                                null);
                            // Each verb is added as soon as it is built, so the list keeps this
                            // order: Show, Edit, Delete, Arm, Disarm, Find in Map, Find in
                            // Journal.
                            verbs.Add(verb);

                            // In this context Edit has a null handler, whereas the Detail branch
                            // attaches ExecuteVerbEdit to its Edit command.
                            verb = new AddInVerb(
                                "GalaxyPartitionAddin",
                                datatype,
                                dataServiceObjects,
                                "LanneDex.CrossFire.Common.Core.DenyUpdate",
                                ManagedResources.FindResourceString("Edit"),
                                null,
                                (int)AddInVerb.PriorityEnum.VeryHigh,
                                true,
                                null);
                            verbs.Add(verb);
                            // Delete here also has no handler. ExecuteVerb_Delete is attached only
                            // in the Detail branch.
                            verb = new AddInVerb(
                                "GalaxyPartitionAddin",
                                datatype,
                                dataServiceObjects,
                                "LanneDex.CrossFire.Common.Core.DenyDelete",
                                ManagedResources.FindResourceString("Delete"),
                                null,
                                (int)AddInVerb.PriorityEnum.VeryHigh,
                                true,
                                null);
                            verbs.Add(verb);

                            // Arm is offered here for any objects, enabled or not. ExecuteVerbArm
                            // only acts on the first object in the verb's list.
                            verb = new AddInVerb(
                                "GalaxyPartitionAddin",
                                datatype,
                                dataServiceObjects,
                                "PartitionAddin.Arm",
                                ManagedResources.FindResourceString("Galaxy_PartitionAddin_Arm"),
                                null,
                                (int) AddInVerb.PriorityEnum.VeryHigh,
                                true,
                                ExecuteVerbArm);
                            verbs.Add(verb);

                            // Disarm mirrors Arm and uses ExecuteVerbDisarm, which acts on the
                            // first object only.
                            verb = new AddInVerb(
                                "GalaxyPartitionAddin",
                                datatype,
                                dataServiceObjects,
                                "PartitionAddin.Disarm",
                                ManagedResources.FindResourceString("Galaxy_PartitionAddin_Disarm"),
                                null,
                                (int)AddInVerb.PriorityEnum.VeryHigh,
                                true,
                                ExecuteVerbDisarm);
                            verbs.Add(verb);

                            // Find in Map is the only verb in this block with High priority rather
                            // than VeryHigh, and here it does carry a handler.
                            verb = new AddInVerb(
                                "GalaxyPartitionAddin",
                                datatype,
                                dataServiceObjects,
                                "DenyFindInMap",
                                ManagedResources.FindResourceString("DenyFindInMap"),
                                null,
                                (int) AddInVerb.PriorityEnum.High,
                                true,
                                ExecuteVerbFindInMap);
                            verbs.Add(verb);

                            // Find in Journal has no handler in this context. The Detail branch
                            // attaches ExecuteVerbFindInJournal to its own command.
                            verb = new AddInVerb(
                                "GalaxyPartitionAddin",
                                datatype,
                                dataServiceObjects,
                                "DenyFindInJournal",
                                ManagedResources.FindResourceString("DenyFindInJournal"),
                                null,
                                (int)AddInVerb.PriorityEnum.VeryHigh,
                                true,
                                null);
                            verbs.Add(verb);

                            // Leaves the switch with the seven verbs in place. Nothing in this
                            // block depends on _dsoPoint.
                            break;
                        }
                    // The region view offers one command, Show All, with the partition icon.
                    // ExecuteVerbShowAll passes it to the shared show-all routine together with
                    // the host.
                    case VerbContext.VisualizeRegion:
                        {
                            // The image key is the same one AddInInfo gives as the role icon, so
                            // the command and the role share one picture.
                            ImageSource imageSource = ManagedResources.FindResourceImageSource("_4230_Partition");
                            AddInCommand command = new AddInCommand(
                                "GalaxyPartitionAddin",
                                datatype,
                                dataServiceObjects,
                                "LanneDex.CrossFire.Common.Core.DenyRead",
                                ManagedResources.FindResourceString("ShowAll"),
                                imageSource,
                                (int) AddInVerb.PriorityEnum.High,
                                true,
                                ExecuteVerbShowAll);
                            verbs.Add(command);
                            break;
                        }
                    // Builds the Detail command set. Edit and Delete are always offered. Arm and
                    // Disarm depend on the object and its panel. Find in Journal and Find in Map
                    // require exactly one object.
                    case VerbContext.Detail:
                        {
                            // Registration reads _dsoPoint.TypeFullName, so it relies on the
                            // Instance value stored at the top of this call or kept from an
                            // earlier call. It unregisters first, so repeated Detail requests do
                            // not stack duplicate callbacks.
                            RegisterObjectKeyClientCallback();
                            // Detail commands use small-size icons, while the VisualizeRegion
                            // command loads its image at the default size.
                            ImageSource imageSource = ManagedResources.FindResourceImageSource("_4230_Partition_Edit", GuiStaticLibrary.SmallIconSize);
                            verbs.Add(new AddInCommand(
                                "GalaxyPartitionAddin",
                                datatype,
                                dataServiceObjects,
                                "LanneDex.CrossFire.Common.Core.DenyUpdate",
                                ManagedResources.FindResourceString("Edit"),
                                imageSource,
                                (int) AddInVerb.PriorityEnum.VeryHigh,
                                true,
                                ExecuteVerbEdit));

                            // The Delete command reuses the imageSource variable for a different
                            // resource. Each command gets the image assigned just before it is
                            // built.
                            imageSource = ManagedResources.FindResourceImageSource("Red", GuiStaticLibrary.SmallIconSize);
                            verbs.Add(new AddInCommand(
                                "GalaxyPartitionAddin",
                                datatype,
                                dataServiceObjects,
                                "LanneDex.CrossFire.Common.Core.DenyDelete",
                                ManagedResources.FindResourceString("Delete"),
                                imageSource,
                                (int) AddInVerb.PriorityEnum.VeryHigh,
                                true,
                                ExecuteVerb_Delete));

                            // The && short-circuits, so the panel lookup and its server query run
                            // only for an enabled partition. Convert.ToBoolean returns false for a
                            // null value, while a DBNull or non-convertible value throws and the
                            // method returns null.
                            if (Convert.ToBoolean(_dsoPoint["Enabled"]) && CheckPanelAndSyncStatus(_dsoPoint))
                            {
                                // Arm and Disarm appear only when the partition is enabled and its
                                // panel is online and not synchronizing. Otherwise the Detail set
                                // has no arm controls.
                                AddInVerb verb = new AddInVerb(
                                    "GalaxyPartitionAddin",
                                    datatype,
                                    dataServiceObjects,
                                    "PartitionAddin.Arm",
                                    ManagedResources.FindResourceString("Galaxy_PartitionAddin_Arm"),
                                    null,
                                    (int) AddInVerb.PriorityEnum.VeryHigh,
                                    true,
                                    ExecuteVerbArm);
                                verbs.Add(verb);

                                // Disarm is added under the same condition as Arm, so the two are
                                // always offered or hidden together.
                                verb = new AddInVerb(
                                    "GalaxyPartitionAddin",
                                    datatype,
                                    dataServiceObjects,
                                    "PartitionAddin.Disarm",
                                    ManagedResources.FindResourceString("Galaxy_PartitionAddin_Disarm"),
                                    null,
                                    (int) AddInVerb.PriorityEnum.VeryHigh,
                                    true,
                                    ExecuteVerbDisarm);
                                verbs.Add(verb);
                            }

                            // Both find commands need a single object. A null array or a selection
                            // of two or more objects leaves them out.
                            if (dataServiceObjects != null && dataServiceObjects.Length == 1)
                            {
                                // Find in Journal uses Medium priority here, below the VeryHigh
                                // commands above it.
                                imageSource = ManagedResources.FindResourceImageSource("_Journal_Find_in_Journal", GuiStaticLibrary.SmallIconSize);
                                var findInJournal = new AddInCommand(
                                    "GalaxyPartitionAddin",
                                    datatype,
                                    dataServiceObjects,
                                    "DenyFindInJournal",
                                    ManagedResources.FindResourceString("DenyFindInJournal"),
                                    imageSource,
                                    (int) AddInVerb.PriorityEnum.Medium,
                                    true,
                                    ExecuteVerbFindInJournal);
                                verbs.Add(findInJournal);

                                // Find in Map keeps High priority and the same handler as in the
                                // Display and Grid set.
                                imageSource = ManagedResources.FindResourceImageSource("Maps_FindInMap", GuiStaticLibrary.SmallIconSize);
                                verbs.Add(new AddInCommand(
                                    "GalaxyPartitionAddin",
                                    datatype,
                                    dataServiceObjects,
                                    "DenyFindInMap",
                                    ManagedResources.FindResourceString("DenyFindInMap"),
                                    imageSource,
                                    (int) AddInVerb.PriorityEnum.High,
                                    true,
                                    ExecuteVerbFindInMap));
                            }
                            // Ends the Detail set. Depending on the checks above, it holds two to
                            // six commands.
                            break;
                        }
                }

                // Writes the list under Verbs, the name declared as the single output in the
                // publication row, into the caller's DataSet, passed by ref.
                Utilities.SetArgValue(ref methodArgs, "Verbs", verbs);
                return methodArgs;
            }
            catch (Exception ex)
            {
                // Only the exception message is traced; the stack trace and inner exceptions are
                // dropped.
                Trace.WriteLine("Exception details:" + ex.Message);
                // A null result means the call failed. It is different from a DataSet holding an
                // empty Verbs list, which means no verbs apply.
                return null;
            }
        }

        /// <summary>
        /// Start any background activities for this addin
        /// </summary>
        public override void Startup()
        {
            // Adds nothing of its own. Methods and handlers are set up in PublishEventsAndMethods.
            base.Startup();
        }

        #endregion

        #region Verbs Execution Handlers

        /// <summary>
        /// The as cast yields null when the sender is not an AddInVerb. The shared edit routine
        /// receives that value together with the host system.
        /// </summary>
        private bool ExecuteVerbEdit(object sender, EventArgs e)
        {
            return GuiStaticLibrary.ProcessEditVerb(sender as AddInVerb, HostSystem);
        }

        private bool ExecuteVerb_Delete(object sender, EventArgs e)
        {
            // Delete gets no host system, unlike edit, find-in-map, new and show-all.
            return GuiStaticLibrary.ProcessDeleteVerb(sender as AddInVerb);
        }

        private bool ExecuteVerbFindInMap(object sender, EventArgs e)
        {
            // Forwards to the shared find-in-map routine, which receives the verb and the host.
            return GuiStaticLibrary.ProcessFindInMap(sender as AddInVerb, HostSystem);
        }

        private bool ExecuteVerbNew(object sender, EventArgs e)
        {
            return GuiStaticLibrary.ProcessNewVerb(sender as AddInVerb, HostSystem);
        }

        private bool ExecuteVerbShowAll(object sender, EventArgs e)
        {
            // Serves the region-view command built in GetVerbs. The bool comes straight from the
            // shared routine.
            return GuiStaticLibrary.ProcessShowAllVerb(sender as AddInVerb, HostSystem);
        }

        private bool ExecuteVerbFindInJournal(object sender, EventArgs e)
        {
            AddInVerb verb = sender as AddInVerb;
            // Does nothing for a non-verb sender or an empty object list, but still reports
            // success, because the method returns true on every path.
            if (verb != null && verb.DsoList.Count > 0)
            {
                // Passes every object in the verb's list under the argument name objects, not just
                // the first one.
                DataSet dataSetArgs = Utilities.GenerateArgs("objects", verb.DsoList);
                // Asks the host's DataVisualizer to use these objects as its search objects. The
                // method name string must match what the receiver registered, exactly as spelled.
                InvokeMethod("Host", "*", "DataVisualizer", "SetSearchOjects", dataSetArgs);
            }
            return true;
        }

        /// <summary>
        /// Perform the shutdown
        /// </summary>
        public override void Shutdown()
        {
            // Withdraws the class image method with the same delegate that PublishEventsAndMethods
            // published, before the base shutdown runs.
            UnpublishGetClassImageSourceMethod(GetClassImageSource);

            // The base shutdown runs after the add-in's own cleanup.
            base.Shutdown();
        }
        #endregion

        #region Disposal

        public void Dispose()
        {
            // Disposes with disposing set to true, which unregisters the callbacks and runs
            // Shutdown.
            Dispose(true);
            // Tells the garbage collector not to run a finalizer for this object, since Dispose
            // has already done the cleanup.
            GC.SuppressFinalize(this);
        }

        protected virtual void Dispose(bool disposing)
        {
            // Runs whatever the disposing flag is, so the arm and disarm callbacks are removed on
            // both paths.
            UnRegisterObjectKeyClientCallback();
            if (disposing)
            {
                // Shutdown runs only on the explicit Dispose path, when disposing is true.
                Shutdown();
            }
        }

        #endregion

        #region Private Methods

        private bool CheckPanelAndSyncStatus(DataServiceObject dataServiceObject)
        {
            // Looks up the panel whose GUID equals the partition's DeviceGUID, using a ?
            // placeholder filled from the object array. If no match is found, or the result is not
            // a CoreDSO, the method returns false.
            if (ClientServerConnection.Instance.FindCoreDSO(LiteObjectTypes.GalaxyPanelTypeFullName, "GUID = ?", new object[] { dataServiceObject["DeviceGUID"] }, false) is CoreDSO galaxyPanelDso)
            {
                DataServiceObject dso = galaxyPanelDso.ToDataServiceObject();
                // These casts unbox directly. They throw InvalidCastException unless the stored
                // values are boxed ints; inside GetVerbs that becomes a null result.
                int channelStatus = (int)dso["CommandChannelStatus"];
                int syncStatus = (int)dso["SynchronizationStatus"];
                // True only when the command channel is Online and the sync status is neither
                // Synchronizing nor StartSynchronization. For example, an online panel in
                // StartSynchronization yields false, which hides Arm and Disarm.
                if (channelStatus == (int)ChannelStatusEnum.Online &&
                    syncStatus != (int)PanelSynchronizeStatus.Synchronizing &&
                    syncStatus != (int)PanelSynchronizeStatus.StartSynchronization)
                {
                    return true;
                }
            }
            // Reached when no panel is found or the status test fails. GetVerbs then leaves out
            // Arm and Disarm.
            return false;
        }

        #region Service Callback

        /// <summary>
        /// Register Data notification callback
        /// </summary>
        private void RegisterObjectKeyClientCallback()
        {
            // Clearing both callbacks first means each registration below exists only once,
            // however many Detail requests arrive.
            UnRegisterObjectKeyClientCallback();
            // Subscribes PartitionArmActionOccured to PartitionArmEventArgs notifications for the
            // stored object's type name, asking for all results.
            ClientServerConnection.Instance.RegisterTypeClientCallback(typeof(PartitionArmEventArgs),
                                                           new[] { _dsoPoint.TypeFullName },
                                                           PartitionArmActionOccured,
                                                           NotificationReturn.AllResults);
            // Same subscription for PartitionDisarmEventArgs, routed to
            // PartitionDisarmActionOccured.
            ClientServerConnection.Instance.RegisterTypeClientCallback(typeof(PartitionDisarmEventArgs),
                                                          new[] { _dsoPoint.TypeFullName },
                                                          PartitionDisarmActionOccured,
                                                          NotificationReturn.AllResults);
        }

        /// <summary>
        /// Un-Register Data notification callback
        /// </summary>
        private void UnRegisterObjectKeyClientCallback()
        {
            // Unregisters by event-args type and the same handler methods used at registration.
            // Dispose and the registration method both call this.
            ClientServerConnection.Instance.UnregisterClientCallback(typeof(PartitionArmEventArgs), PartitionArmActionOccured);
            ClientServerConnection.Instance.UnregisterClientCallback(typeof(PartitionDisarmEventArgs), PartitionDisarmActionOccured);
        }

        #endregion

        #endregion

        #region Hook-up verbs

        /// <summary>
        /// Sends a disarm request for the first object of the verb. It builds a map from DeviceID
        /// to a one-element list holding GroupNumber; for example, DeviceID 12 and GroupNumber 3
        /// give {12: [3]}. Any other objects in the list are ignored.
        /// </summary>
        private void PartitionDisarmActionOccured(object sender, EventArgs e)
        {
            try
            {
                // A sender that is not an AddInVerb makes the method do nothing, without throwing.
                AddInVerb verb = sender as AddInVerb;
                if (verb != null)
                {
                    // An empty DsoList throws here, and the catch below traces it, so no request
                    // is sent.
                    CoreDSO coreObject = verb.DsoList[0];
                    if (coreObject != null)
                    {
                        // Both fields go through ToString and int.Parse. A non-numeric or null
                        // field throws and is caught, so no request is sent.
                        Dictionary<int, List<int>> disarmedPartitionList = new Dictionary<int, List<int>>
                        {
                            { int.Parse(coreObject["DeviceID"].ToString()), new List<int> { int.Parse(coreObject["GroupNumber"].ToString()) } },
                        };

                        GalaxyPartitionDisarmEventArgs groupEventArg = new GalaxyPartitionDisarmEventArgs(null, disarmedPartitionList);
                        // Sends the object, the event args and true to the Notify method of the
                        // client interface engine service.
                        ClientServerConnection.Instance.ServiceRequest(typeof(IClientInterfaceEngine).FullName, "Notify", new object[] { coreObject, groupEventArg, true });
                    }
                }
            }
            catch (Exception ex)
            {
                // Failures are only traced. ExecuteVerbDisarm still reports success.
                Trace.WriteLine(ex.Message);
            }
        }

        /// <summary>
        /// Mirrors the disarm path but builds GalaxyPartitionArmEventArgs. The same {DeviceID:
        /// [GroupNumber]} map is built from the first object only.
        /// </summary>
        private void PartitionArmActionOccured(object sender, EventArgs e)
        {
            try
            {
                AddInVerb verb = sender as AddInVerb;
                if (verb != null)
                {
                    CoreDSO coreObject = verb.DsoList[0];
                    if (coreObject != null)
                    {
                        // For example, DeviceID 12 and GroupNumber 3 give {12: [3]}, a single
                        // panel entry with a single group.
                        Dictionary<int, List<int>> armedPartitionList = new Dictionary<int, List<int>>{
                            { int.Parse(coreObject["DeviceID"].ToString()), new List<int> { int.Parse(coreObject["GroupNumber"].ToString()) } },
                        };

                        GalaxyPartitionArmEventArgs groupEventArg = new GalaxyPartitionArmEventArgs(null, armedPartitionList);
                        // Sends the same Notify request shape as disarm, with only the event args
                        // type differing.
                        ClientServerConnection.Instance.ServiceRequest(typeof(IClientInterfaceEngine).FullName, "Notify", new object[] { coreObject, groupEventArg, true });
                    }
                }
            }
            catch (Exception ex)
            {
                // Parse errors, an empty list and service failures all end here, traced by message
                // only.
                Trace.WriteLine(ex.Message);
            }
        }

        private bool ExecuteVerbDisarm(object sender, EventArgs e)
        {
            // Reuses the disarm action, so this verb and the registered notification callback go
            // through the same code.
            PartitionDisarmActionOccured(sender, e);
            // Always returns true. Whether a request was actually sent is not passed back to the
            // caller.
            return true;
        }

        private bool ExecuteVerbArm(object sender, EventArgs e)
        {
            // Reuses the arm action, so the verb and the arm callback share one path.
            PartitionArmActionOccured(sender, e);
            // Always returns true, even when the arm request was skipped or failed.
            return true;
        }

        #endregion

		#region Class Images

		/// <summary>
		/// Custom virtual method for GetClassImageSource method, for an addin to customize the class imagesource from a dataObject, if it so desires.
		/// </summary>
		/// <param name="dataObject"></param>
		/// <returns></returns>
		protected override object GetClassImageSourceFromDataObject(object dataObject)
		{
			// Null, and any object that is not a CoreDSO, gives no image source.
			if (!(dataObject is CoreDSO))
			{
				return null;
			}

			// The image source is built from the specific object.
			return new GalaxyPartitionAddinClassImageSource(dataObject as CoreDSO);
		}

		/// <summary>
		/// Custom virtual method for GetClassImageSource method, for an addin to customize the class imagesource from a type, if it so desires.
		/// </summary>
		/// <param name="type"></param>
		/// <returns></returns>
		protected override object GetClassImageSourceFromClientType(Type type)
		{
			// The type argument is not used: every type gets the same parameterless image source.
			return new GalaxyPartitionAddinClassImageSource();
		}

		/// <summary>
		/// Custom virtual method for GetClassImageSource method, for an addin to customize the class imagesource from a type, if it so desires.
		/// </summary>
		/// <param name="typeName"></param>
		/// <returns></returns>
		protected override object GetClassImageSourceFromClientTypeName(string typeName)
		{
			// The type name is not used either, so every name gets the same parameterless image
			// source.
			return new GalaxyPartitionAddinClassImageSource();
		}

		/// <summary>
		/// Custom virtual method for GetClassImageSource method, for an addin to customize the default class imagesource, if it so desires.
		/// </summary>
		/// <returns></returns>
		protected override object GetDefaultClassImageSource()
		{
			// The default image source is the same parameterless object as the type and type-name
			// overrides.
			return new GalaxyPartitionAddinClassImageSource();
		}

		#endregion
	}
}
