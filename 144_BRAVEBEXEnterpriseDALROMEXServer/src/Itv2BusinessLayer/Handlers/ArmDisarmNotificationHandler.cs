/*
 * Handles an arm or disarm notification from an intrusion panel. It finds the partition named in
 * the message and does nothing more unless that partition is known and enabled. It then builds a
 * user label from the user number and maps the reported arm type onto a stored ArmStatus and a
 * journal entry. A non-empty label selects the by-user journal call, which also receives the user
 * and personnel objects; an empty label selects the plain call. On a disarm it also asks the
 * panel's controller to read zone bypass status back, and every failure is logged while Default is
 * still returned.
 */
using System;
using System.Collections.Generic;
using BRAVEBEX.Enterprise.DALROMEX.ServerComponent.Controllers;
using BRAVEBEX.Enterprise.DALROMEX.ServerComponent.ServerComponentHelpers;
using BRAVEBEX.Enterprise.DALROMEX.ServerComponent.Caching;
using BRAVEBEX.Enterprise.DALROMEX.ServerComponent.Itv2BusinessLayer.Models;
using BRAVEBEX.Enterprise.DALROMEX.ServerComponent.Itv2BusinessLayer.Handlers.EventNotificationHandlers;
using BRAVEBEX.Intrusion.Common.ITV2Objects;
using ITV2ProtocolLibrary;
using LanneDex.CrossFire.Common.DataServiceLayer;
using LanneDex.CrossFire.Common.Core;
using BRAVEBEX.Enterprise.DALROMEX.ServerComponent.Itv2Commands;
using BRAVEBEX.Intrusion.Common.JournalMessageContract;
using ObjectIdentifier = LanneDex.CrossFire.Common.DataServiceLayer.ObjectIdentifier;

namespace BRAVEBEX.Enterprise.DALROMEX.ServerComponent.Itv2BusinessLayer.Handlers
{
    /// <summary>
    /// Stateless handler; each call works only from the panel and the values dictionary it is given
    /// plus shared persistence and cache singletons.
    /// </summary>
    internal class ArmDisarmNotificationHandler : IHandler
    {
        /// <summary>
        /// Expects boxed ints under "Partition" and "UserNumber" and a value under "ArmDisarmType"
        /// whose text matches an Itv2ProtocolArmTypes name. A missing key or a wrong box type
        /// throws, the catch logs it, and the partition is left unchanged. Default is returned on
        /// every path.
        /// </summary>
        public MessageHandlingReturnType Handle(Itv2LocalPanel panel, Dictionary<string, object> values)
        {
            // Filled from persistence only after the alarm filter check, and used only for the
            // bypass read on disarm.
            Itv2IntrusionPanel sPanel = null;
            try
            {
                // The event is counted toward the per-second rate before any validation, so
                // messages for unknown or disabled partitions are counted too.
                ObjectHelper.IncrementNoOfEventsReceivedPerSecond(() =>
                {
                    PerfCounter.NoOfEventsReceivedPerSecondSample.Increment();
                });

                int partition = (int)values["Partition"];
                // Ignoring hardware partition and zone events if disabled - for the panel
                Itv2Partition itv2Partition = ServerComponentKnownObjects.Instance.Itv2PersistenceLayerProvider.Partition
                    .FindPartitionByPartitionNumberAndPanelId(partition, panel.ObjectId);
                // An unknown or disabled partition ends handling here, with nothing stored or
                // journaled.
                if (itv2Partition != null && itv2Partition.Enabled)
                {
                    // The (int) cast unboxes, so the value must have been stored as an int; a long
                    // or string box throws InvalidCastException.
                    int userId = (int)values["UserNumber"];
                    // Stays empty when no name can be resolved, and an empty label later selects
                    // the journal call that carries no user.
                    string userName = String.Empty;
                    Itv2Personnel personnel = null;
                    Itv2User itv2User = null;

                    if (userId == 0)
                    {
                        // User always 0 for Global commands(for global local arm/disarm commands, mostly global disarm events)
                        userName = "Special User";
                    }
                    else if (userId == 1)
                    {
                        // User always 1 for local system commands(for local arm/disarm commands, mostly auto arm events from panels)
                        userName = "Master User";
                    }
                    else
                    {
                        // User numbers other than 0 and 1, negatives included, are looked up in
                        // the panel-user map for this panel. When there is no map entry, userName
                        // stays empty and both user objects stay null.
                        Itv2IntrusionUsers panelUserMap = ServerComponentKnownObjects.Instance.
                                Itv2PersistenceLayerProvider.Panel.FindPanelUserMapByPanelIdAndUserIndex(panel.ObjectId, Convert.ToInt32(userId));
                        if (panelUserMap != null)
                        {
                            var tempUser = ServerComponentKnownObjects.Instance.Itv2Cache.UserProfile.Get(panelUserMap.ObjectID);
                            // Example: a map entry with a PersonnelGUID where both caches hit
                            // gives "Personnel: A and ITV2 User: B", and personnel is set. If the
                            // GUID is set but the personnel cache misses, no label is built,
                            // because the else-if below is not reached. In that case userName
                            // stays empty, though itv2User is still set.
                            if (panelUserMap.PersonnelGUID != Guid.Empty && tempUser != null)
                            {
                                var tempPersonnel = ServerComponentKnownObjects.Instance.Itv2Cache.User.Get(panelUserMap.PersonnelGUID);
                                if (tempPersonnel != null && tempUser != null)
                                {
                                    userName = $"Personnel: {tempPersonnel.Name} and ITV2 User: {tempUser.Name}";
                                    personnel = tempPersonnel;
                                }
                            }
                            else if (tempUser != null)
                            {
                                // A map entry whose PersonnelGUID is empty gets a label naming
                                // only the ITV2 user.
                                userName = $"ITV2 User: {tempUser.Name}";
                            }

                            // The ITV2 user object is kept whenever the profile cache hits,
                            // whether or not a label was built.
                            if (tempUser != null)
                            {
                                itv2User = tempUser;
                            }
                        }
                    }

                    // A new NotificationUtility is created for each event; only its alarm filter
                    // result is used here.
                    var utility = new NotificationUtility();
                    // The journalType filled in by the alarm filter is passed to every journal
                    // call below.
                    utility.CheckAlarmFilter(panel.ObjectId, SupportedAlarms.PartitionArmDisarm, out var journalType);
                    sPanel = ServerComponentKnownObjects.Instance.Itv2PersistenceLayerProvider.Panel.FindPanelByObjectId(panel.ObjectId);
                    // The stored value's ToString is compared as exact, case-sensitive text with
                    // each enum name. A status that matches no branch falls through with no
                    // ArmStatus update and no journal entry.
                    var status = values["ArmDisarmType"].ToString();
                    // The journal calls receive name-only data objects for the partition and
                    // panel, not the full persistence records.
                    var partitionDSO = new CoreDSO(itv2Partition.ObjectKey) { ["Name"] = itv2Partition.Name };
                    var itv2PanelDSO = new CoreDSO(panel.ObjectKey) { ["Name"] = panel.Name };

                    DataServiceObject partitionObject = partitionDSO.ToDataServiceObject();
                    DataServiceObject itv2PanelObject = itv2PanelDSO.ToDataServiceObject();
                    // The user and personnel objects stay null when unresolved. The by-user
                    // journal call can therefore get nulls, for example for users 0 and 1, whose
                    // labels are fixed strings.
                    DataServiceObject userDSO = null;
                    if (itv2User != null)
                    {
                        userDSO = new CoreDSO((ObjectIdentifier)itv2User.ObjectKey) { ["Name"] = itv2User.Name }.ToDataServiceObject();
                    }
                    DataServiceObject personnelDSO = null;
                    if (personnel != null)
                    {
                        personnelDSO = new CoreDSO((ObjectIdentifier)personnel.ObjectKey) { ["Name"] = personnel.Name }.ToDataServiceObject();
                    }
                    // Each branch stores the ArmStatus and journals that same state.
                    if (status == Itv2ProtocolArmTypes.FORCED_AWAY.ToString())
                    {
                        // ArmStatus is written as the enum's int value before journaling, so the
                        // stored state is already in place if the journal call then throws.
                        ServerComponentKnownObjects.Instance.Itv2PersistenceLayerProvider.Partition.UpdatePartition(itv2Partition.ObjectKey, new[] { "ArmStatus" }, new object[] { (int)PartitionArmedStateEnum.ForceArmedAway });
                        if (!string.IsNullOrEmpty(userName))
                        {
                            Itv2ServerComponent.Itv2JournalHelperObject.JournalPartitionArmDisarmActivityByUser(partitionObject, itv2PanelObject, userDSO, personnelDSO, PartitionArmedStateEnum.ForceArmedAway, userName, journalType);
                        }
                        else
                        {
                            Itv2ServerComponent.Itv2JournalHelperObject.JournalPartitionArmDisarmActivity(partitionObject, itv2PanelObject, PartitionArmedStateEnum.ForceArmedAway, journalType);
                        }
                    } 
                    else if (status == Itv2ProtocolArmTypes.AWAY.ToString())
                    {
                        ServerComponentKnownObjects.Instance.Itv2PersistenceLayerProvider.Partition.UpdatePartition(itv2Partition.ObjectKey, new[] { "ArmStatus" }, new object[] { (int)PartitionArmedStateEnum.Away });
                        if (!string.IsNullOrEmpty(userName))
                        {
                            Itv2ServerComponent.Itv2JournalHelperObject.JournalPartitionArmDisarmActivityByUser(partitionObject, itv2PanelObject, userDSO, personnelDSO, PartitionArmedStateEnum.Away, userName, journalType);
                        }
                        else
                        {
                            Itv2ServerComponent.Itv2JournalHelperObject.JournalPartitionArmDisarmActivity(partitionObject, itv2PanelObject, PartitionArmedStateEnum.Away, journalType);
                        }
                    }
                    else if (status == Itv2ProtocolArmTypes.STAY.ToString())
                    {
                        ServerComponentKnownObjects.Instance.Itv2PersistenceLayerProvider.Partition.UpdatePartition(itv2Partition.ObjectKey, new[] { "ArmStatus" }, new object[] { (int)PartitionArmedStateEnum.Stay });
                        if (!string.IsNullOrEmpty(userName))
                        {
                            Itv2ServerComponent.Itv2JournalHelperObject.JournalPartitionArmDisarmActivityByUser(partitionObject, itv2PanelObject, userDSO, personnelDSO, PartitionArmedStateEnum.Stay, userName, journalType);
                        }
                        else
                        {
                            Itv2ServerComponent.Itv2JournalHelperObject.JournalPartitionArmDisarmActivity(partitionObject, itv2PanelObject, PartitionArmedStateEnum.Stay, journalType);
                        }
                    }
                    else if (status == Itv2ProtocolArmTypes.FORCED_STAY.ToString())
                    {
                        ServerComponentKnownObjects.Instance.Itv2PersistenceLayerProvider.Partition.UpdatePartition(itv2Partition.ObjectKey, new[] { "ArmStatus" }, new object[] { (int)PartitionArmedStateEnum.ForceArmedStay });
                        if (!string.IsNullOrEmpty(userName))
                        {
                            Itv2ServerComponent.Itv2JournalHelperObject.JournalPartitionArmDisarmActivityByUser(partitionObject, itv2PanelObject, userDSO, personnelDSO, PartitionArmedStateEnum.ForceArmedStay, userName, journalType);
                        }
                        else
                        {
                            Itv2ServerComponent.Itv2JournalHelperObject.JournalPartitionArmDisarmActivity(partitionObject, itv2PanelObject, PartitionArmedStateEnum.ForceArmedStay, journalType);
                        }
                    }
                    else if (status == Itv2ProtocolArmTypes.UNKNOWN1.ToString())
                    {
                        ServerComponentKnownObjects.Instance.Itv2PersistenceLayerProvider.Partition.UpdatePartition(itv2Partition.ObjectKey, new[] { "ArmStatus" }, new object[] { (int)PartitionArmedStateEnum.UnknownArmMode1 });
                        if (!string.IsNullOrEmpty(userName))
                        {
                            Itv2ServerComponent.Itv2JournalHelperObject.JournalPartitionArmDisarmActivityByUser(partitionObject, itv2PanelObject, userDSO, personnelDSO, PartitionArmedStateEnum.UnknownArmMode1, userName, journalType);
                        }
                        else
                        {
                            Itv2ServerComponent.Itv2JournalHelperObject.JournalPartitionArmDisarmActivity(partitionObject, itv2PanelObject, PartitionArmedStateEnum.UnknownArmMode1, journalType);
                        }
                    }
                    else if (status == Itv2ProtocolArmTypes.UNKNOWN2.ToString())
                    {
                        ServerComponentKnownObjects.Instance.Itv2PersistenceLayerProvider.Partition.UpdatePartition(itv2Partition.ObjectKey, new[] { "ArmStatus" }, new object[] { (int)PartitionArmedStateEnum.UnknownArmMode2 });
                        if (!string.IsNullOrEmpty(userName))
                        {
                            Itv2ServerComponent.Itv2JournalHelperObject.JournalPartitionArmDisarmActivityByUser(partitionObject, itv2PanelObject, userDSO, personnelDSO, PartitionArmedStateEnum.UnknownArmMode2, userName, journalType);
                        }
                        else
                        {
                            Itv2ServerComponent.Itv2JournalHelperObject.JournalPartitionArmDisarmActivity(partitionObject, itv2PanelObject, PartitionArmedStateEnum.UnknownArmMode2, journalType);
                        }
                    }
                    else if (status == Itv2ProtocolArmTypes.ANY_STAY.ToString())
                    {
                        // ANY_STAY is stored and journaled as AnyArmed rather than as one of the
                        // stay states.
                        ServerComponentKnownObjects.Instance.Itv2PersistenceLayerProvider.Partition.UpdatePartition(itv2Partition.ObjectKey, new[] { "ArmStatus" }, new object[] { (int)PartitionArmedStateEnum.AnyArmed });
                        if (!string.IsNullOrEmpty(userName))
                        {
                            Itv2ServerComponent.Itv2JournalHelperObject.JournalPartitionArmDisarmActivityByUser(partitionObject, itv2PanelObject, userDSO, personnelDSO, PartitionArmedStateEnum.AnyArmed, userName, journalType);
                        }
                        else
                        {
                            Itv2ServerComponent.Itv2JournalHelperObject.JournalPartitionArmDisarmActivity(partitionObject, itv2PanelObject, PartitionArmedStateEnum.AnyArmed, journalType);
                        }
                    }
                    else if (status == Itv2ProtocolArmTypes.ARM_AND_SPECIAL_1.ToString())
                    {
                        ServerComponentKnownObjects.Instance.Itv2PersistenceLayerProvider.Partition.UpdatePartition(itv2Partition.ObjectKey, new[] { "ArmStatus" }, new object[] { (int)PartitionArmedStateEnum.ArmedPlusSpecialStatus1 });
                        if (!string.IsNullOrEmpty(userName))
                        {
                            Itv2ServerComponent.Itv2JournalHelperObject.JournalPartitionArmDisarmActivityByUser(partitionObject, itv2PanelObject, userDSO, personnelDSO, PartitionArmedStateEnum.ArmedPlusSpecialStatus1, userName, journalType);
                        }
                        else
                        {
                            Itv2ServerComponent.Itv2JournalHelperObject.JournalPartitionArmDisarmActivity(partitionObject, itv2PanelObject, PartitionArmedStateEnum.ArmedPlusSpecialStatus1, journalType);
                        }
                    }
                    else if (status == Itv2ProtocolArmTypes.ARM_AND_SPECIAL_2.ToString())
                    {
                        ServerComponentKnownObjects.Instance.Itv2PersistenceLayerProvider.Partition.UpdatePartition(itv2Partition.ObjectKey, new[] { "ArmStatus" }, new object[] { (int)PartitionArmedStateEnum.ArmedPlusSpecialStatus2 });
                        if (!string.IsNullOrEmpty(userName))
                        {
                            Itv2ServerComponent.Itv2JournalHelperObject.JournalPartitionArmDisarmActivityByUser(partitionObject, itv2PanelObject, userDSO, personnelDSO, PartitionArmedStateEnum.ArmedPlusSpecialStatus2, userName, journalType);
                        }
                        else
                        {
                            Itv2ServerComponent.Itv2JournalHelperObject.JournalPartitionArmDisarmActivity(partitionObject, itv2PanelObject, PartitionArmedStateEnum.ArmedPlusSpecialStatus2, journalType);
                        }
                    }
                    else if (status == Itv2ProtocolArmTypes.DISARM.ToString())
                    {
                        // Disarm is the only branch that does more than store and journal.
                        ServerComponentKnownObjects.Instance.Itv2PersistenceLayerProvider.Partition.UpdatePartition(itv2Partition.ObjectKey, new[] { "ArmStatus" }, new object[] { (int)PartitionArmedStateEnum.Disarmed });
                        if (!string.IsNullOrEmpty(userName))
                        {
                            Itv2ServerComponent.Itv2JournalHelperObject.JournalPartitionArmDisarmActivityByUser(partitionObject, itv2PanelObject, userDSO, personnelDSO, PartitionArmedStateEnum.Disarmed, userName, journalType);
                        }
                        else
                        {
                            Itv2ServerComponent.Itv2JournalHelperObject.JournalPartitionArmDisarmActivity(partitionObject, itv2PanelObject, PartitionArmedStateEnum.Disarmed, journalType);
                        }

                        // Runs after the Disarmed state has been stored and journaled, and passes
                        // the panel record loaded into sPanel.
                        if (panel != null)
                        {
                            // Read bypass status from panel on disarm.
                            ReadZoneBypassStatusOnDisarm(sPanel);
                        }
                    }
                    else if (status == Itv2ProtocolArmTypes.USER_CLOSING.ToString())
                    {
                        ServerComponentKnownObjects.Instance.Itv2PersistenceLayerProvider.Partition.UpdatePartition(itv2Partition.ObjectKey, new[] { "ArmStatus" }, new object[] { (int)PartitionArmedStateEnum.UserClosing });
                        if (!string.IsNullOrEmpty(userName))
                        {
                            Itv2ServerComponent.Itv2JournalHelperObject.JournalPartitionArmDisarmActivityByUser(partitionObject, itv2PanelObject, userDSO, personnelDSO, PartitionArmedStateEnum.UserClosing, userName, journalType);
                        }
                        else
                        {
                            Itv2ServerComponent.Itv2JournalHelperObject.JournalPartitionArmDisarmActivity(partitionObject, itv2PanelObject, PartitionArmedStateEnum.UserClosing, journalType);
                        }
                    }
                    else if (status == Itv2ProtocolArmTypes.EXIT_DELAY.ToString())
                    {
                        ServerComponentKnownObjects.Instance.Itv2PersistenceLayerProvider.Partition.UpdatePartition(itv2Partition.ObjectKey, new[] { "ArmStatus" }, new object[] { (int)PartitionArmedStateEnum.ExitDelay });
                        if (!string.IsNullOrEmpty(userName))
                        {
                            Itv2ServerComponent.Itv2JournalHelperObject.JournalPartitionArmDisarmActivityByUser(partitionObject, itv2PanelObject, userDSO, personnelDSO, PartitionArmedStateEnum.ExitDelay, userName, journalType);
                        }
                        else
                        {
                            Itv2ServerComponent.Itv2JournalHelperObject.JournalPartitionArmDisarmActivity(partitionObject, itv2PanelObject, PartitionArmedStateEnum.ExitDelay, journalType);
                        }
                    }
                    else if (String.Compare(status, Itv2ProtocolArmTypes.EXIT_DELAYPLUSSTAY.ToString(), StringComparison.Ordinal) == 0)
                    {
                        ServerComponentKnownObjects.Instance.Itv2PersistenceLayerProvider.Partition.UpdatePartition(itv2Partition.ObjectKey, new[] { "ArmStatus" }, new object[] { (int)PartitionArmedStateEnum.ExitDelayPlusStay });
                        if (!string.IsNullOrEmpty(userName))
                        {
                            Itv2ServerComponent.Itv2JournalHelperObject.JournalPartitionArmDisarmActivityByUser(partitionObject, itv2PanelObject, userDSO, personnelDSO, PartitionArmedStateEnum.ExitDelayPlusStay, userName, journalType);
                        }
                        else
                        {
                            Itv2ServerComponent.Itv2JournalHelperObject.JournalPartitionArmDisarmActivity(partitionObject, itv2PanelObject, PartitionArmedStateEnum.ExitDelayPlusStay, journalType);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // Exceptions from any step are logged with the panel name and swallowed. Steps
                // finished before the failure stay done.
                Utility.LogException(ex, "ProcessArmDisarmNotification.Handle().", panel.Name);
            }

            return MessageHandlingReturnType.Default;
        }

        /// <summary>
        /// Asks the panel's live controller to read zone bypass status. If no controller is found
        /// for the panel's ObjectID, nothing is sent.
        /// </summary>
        private void ReadZoneBypassStatusOnDisarm(Itv2IntrusionPanel itv2Panel)
        {
            Itv2PanelController previousController = Itv2ServerComponent.GetController(itv2Panel.ObjectID);
            if(previousController!=null)
            {
                // The expected response type is registered with the controller before the command
                // goes out, so it is already queued when the reply comes in.
                previousController.EnqueueReceiveResponse(Itv2ProtocolCommonDefinition.BypassZonesResponse);
                Dictionary<string, object> values = new Dictionary<string, object>();
                // The read always targets partition 1, whichever partition was disarmed, and uses
                // the panel's stored access code in read-only mode.
                values.Add("Partition", 1);
                values.Add("ProgrammingType", ProgrammingTypeEnum.UserBypassProgramming);
                values.Add("ProgrammingAccessCode", itv2Panel.AccessCode);
                values.Add("ReadWriteAccess", ReadWriteAccessEnum.ReadOnlyMode);
                String command = Itv2Commands.Itv2Commands.BYPASSZONESREAD.ToString();
                // The command is identified by the BYPASSZONESREAD enum name as text, together
                // with the parameter dictionary built above.
                previousController.SendItv2Command(command, values, true, 10000);
            }
        }

        /// <summary>
        /// Reports Default, the same value Handle returns.
        /// </summary>
        public MessageHandlingReturnType GetHandleType()
        {
            return MessageHandlingReturnType.Default;
        }
    }
}
