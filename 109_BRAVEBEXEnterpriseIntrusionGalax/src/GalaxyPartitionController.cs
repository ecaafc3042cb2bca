using LanneDex.CrossFire.Common.Core;
using LanneDex.CrossFire.Common.DataServiceLayer;
using System;
using System.Globalization;
using BRAVEBEX.Enterprise.Common.BaseServerComponent;
using BRAVEBEX.Enterprise.Intrusion.Galaxy.Common.EventArgs;
using BRAVEBEX.Enterprise.Intrusion.Galaxy.Common.Objects;
using BRAVEBEX.Enterprise.Intrusion.Galaxy.Server.ServerComponent.BusinessLayer.PanelOperations;
using BRAVEBEX.Intrusion.Common.JournalMessageContract;

namespace BRAVEBEX.Enterprise.Intrusion.Galaxy.Server.ServerComponent
{
    internal class GalaxyPartitionController : IDisposable
    {

        #region Private Static Variables 
        /// <summary>
        /// One shared static delegate, so the cache filter always holds this same handler
        /// reference.
        /// </summary>
        private static readonly EventHandler GalaxyPartitionObjectChangedHandler = GalaxyPartitionObjectChanged;
        #endregion

        #region Private Static Methods
        /// <summary>
        /// Runs for each change the live cache reports on a Partition record. It writes one journal
        /// entry for each changed property that JournalLog handles; all other properties are
        /// ignored.
        /// </summary>
        private static void GalaxyPartitionObjectChanged(object sender, EventArgs eventArgs)
        {
            // Null sender or null args means there is nothing to journal, so the handler returns
            // before any cast.
            if (sender == null || eventArgs == null)
                return;
            // The cast throws if sender is not a CoreDSO, and this method has no catch of its own.
            // If the object is not a Partition, the result is null. JournalLog then fails on the
            // Name read inside its own try, and the error is logged there.
            var partitionObject = ((CoreDSO)sender).ToDataServiceObject() as Partition;
            // Args of any other EventArgs type carry no changed-property list, so nothing is
            // journaled for them.
            var args = eventArgs as ObjectChangedEventArgs;
            if (args != null)
            {
                // ChangedProperties is enumerated directly. If it is null, the foreach throws
                // here, outside any catch in this method.
                var changedProperties = args.ChangedProperties;
                GalaxyServerHelper.WriteTraceLog("GalaxyPartitionObjectChanged : Journal Logging in loop : Initited");
                // Every changed property is passed on. JournalLog acts only on "ArmedState", so an
                // update that changes five fields makes five calls but journals at most once.
                foreach (var changedProperty in changedProperties)
                {
                    // The same partitionObject is used for every property, so each call reads the
                    // ArmedState the object holds now, not a per-property value.
                    JournalLog(changedProperty.Property, partitionObject);
                }
                GalaxyServerHelper.WriteTraceLog("GalaxyPartitionObjectChanged : Journal Logging in loop : Completed");
            }
        }

        /// <summary>
        /// Maps the numeric ArmedState of a partition to a GalaxyModeStatus and journals it as a
        /// Partition activity. Exceptions are caught and logged, so one failing entry does not stop
        /// the loop in the caller.
        /// </summary>
        private static void JournalLog(string property, Partition intrusionPartition)
        {
            try
            {
                // Reading intrusionPartition.Name throws when the partition is null. That
                // exception lands in the catch below, so nothing is journaled for it.
                GalaxyServerHelper.WriteTraceLog(string.Format(CultureInfo.InvariantCulture, "GalaxyPartitionController : JournalLog : Initiated > {0}", intrusionPartition.Name));

                // An ordinal, case-sensitive match on the property name; "armedstate" would not
                // match.
                if (property == "ArmedState")
                {
                    // The case number is the only link between the stored state and the status
                    // written. Renumbering either side changes what every later entry says. Values
                    // with no case write no entry and raise no error: 163 to 167, anything above
                    // 172, and negative values.
                    switch (intrusionPartition.ArmedState)
                    {
                        // The order of the cases does not follow the order of the GalaxyModeStatus
                        // names, so each number has to be checked against its own case and not
                        // inferred from its neighbours.
                        case 0:
                            {
                                GalaxyServerComponent.GalaxyJournalHelperObject.JournalPartitionStatusActivity(intrusionPartition,
                                    GalaxyModeStatus.Armed, JournalType.Partition);
                                break;
                            }
                        case 1:
                            {
                                GalaxyServerComponent.GalaxyJournalHelperObject.JournalPartitionStatusActivity(intrusionPartition,
                                    GalaxyModeStatus.AreaGone, JournalType.Partition);
                                break;
                            }
                        case 2:
                            {
                                GalaxyServerComponent.GalaxyJournalHelperObject.JournalPartitionStatusActivity(intrusionPartition,
                                    GalaxyModeStatus.Dead, JournalType.Partition);
                                break;
                            }
                        case 3:
                            {
                                GalaxyServerComponent.GalaxyJournalHelperObject.JournalPartitionStatusActivity(intrusionPartition,
                                    GalaxyModeStatus.Disapled, JournalType.Partition);
                                break;
                            }
                        case 4:
                            {
                                GalaxyServerComponent.GalaxyJournalHelperObject.JournalPartitionStatusActivity(intrusionPartition,
                                    GalaxyModeStatus.Disarmed, JournalType.Partition);
                                break;
                            }
                        case 5:
                            {
                                GalaxyServerComponent.GalaxyJournalHelperObject.JournalPartitionStatusActivity(intrusionPartition,
                                    GalaxyModeStatus.Downloading, JournalType.Partition);
                                break;
                            }
                        case 6:
                            {
                                GalaxyServerComponent.GalaxyJournalHelperObject.JournalPartitionStatusActivity(intrusionPartition,
                                    GalaxyModeStatus.EngineerTest, JournalType.Partition);
                                break;
                            }
                        case 7:
                            {
                                GalaxyServerComponent.GalaxyJournalHelperObject.JournalPartitionStatusActivity(intrusionPartition,
                                    GalaxyModeStatus.Fire, JournalType.Partition);
                                break;
                            }
                        case 8:
                            {
                                GalaxyServerComponent.GalaxyJournalHelperObject.JournalPartitionStatusActivity(intrusionPartition,
                                    GalaxyModeStatus.Finalalarm, JournalType.Partition);
                                break;
                            }
                        case 9:
                            {
                                GalaxyServerComponent.GalaxyJournalHelperObject.JournalPartitionStatusActivity(intrusionPartition,
                                    GalaxyModeStatus.FinalWarn, JournalType.Partition);
                                break;
                            }
                        case 10:
                            {
                                GalaxyServerComponent.GalaxyJournalHelperObject.JournalPartitionStatusActivity(intrusionPartition,
                                    GalaxyModeStatus.FullArmedlog, JournalType.Partition);
                                break;
                            }
                        case 11:
                            {
                                GalaxyServerComponent.GalaxyJournalHelperObject.JournalPartitionStatusActivity(intrusionPartition,
                                    GalaxyModeStatus.FullyArmed, JournalType.Partition);
                                break;
                            }
                        case 12:
                            {
                                GalaxyServerComponent.GalaxyJournalHelperObject.JournalPartitionStatusActivity(intrusionPartition,
                                    GalaxyModeStatus.FullyOff, JournalType.Partition);
                                break;
                            }
                        case 13:
                            {
                                GalaxyServerComponent.GalaxyJournalHelperObject.JournalPartitionStatusActivity(intrusionPartition,
                                    GalaxyModeStatus.FullyOn, JournalType.Partition);
                                break;
                            }
                        case 14:
                            {
                                GalaxyServerComponent.GalaxyJournalHelperObject.JournalPartitionStatusActivity(intrusionPartition,
                                    GalaxyModeStatus.FullySetlog, JournalType.Partition);
                                break;
                            }
                        case 15:
                            {
                                GalaxyServerComponent.GalaxyJournalHelperObject.JournalPartitionStatusActivity(intrusionPartition,
                                    GalaxyModeStatus.Gas, JournalType.Partition);
                                break;
                            }
                        case 16:
                            {
                                GalaxyServerComponent.GalaxyJournalHelperObject.JournalPartitionStatusActivity(intrusionPartition,
                                    GalaxyModeStatus.Insetting, JournalType.Partition);
                                break;
                            }
                        case 17:
                            {
                                GalaxyServerComponent.GalaxyJournalHelperObject.JournalPartitionStatusActivity(intrusionPartition,
                                    GalaxyModeStatus.Intrusion, JournalType.Partition);
                                break;
                            }
                        case 18:
                            {
                                GalaxyServerComponent.GalaxyJournalHelperObject.JournalPartitionStatusActivity(intrusionPartition,
                                    GalaxyModeStatus.Invalid, JournalType.Partition);
                                break;
                            }
                        case 19:
                            {
                                GalaxyServerComponent.GalaxyJournalHelperObject.JournalPartitionStatusActivity(intrusionPartition,
                                    GalaxyModeStatus.Llclosed, JournalType.Partition);
                                break;
                            }
                        case 20:
                            {
                                GalaxyServerComponent.GalaxyJournalHelperObject.JournalPartitionStatusActivity(intrusionPartition,
                                    GalaxyModeStatus.Llopen, JournalType.Partition);
                                break;
                            }
                        case 21:
                            {
                                GalaxyServerComponent.GalaxyJournalHelperObject.JournalPartitionStatusActivity(intrusionPartition,
                                    GalaxyModeStatus.Mains, JournalType.Partition);
                                break;
                            }
                        case 22:
                            {
                                GalaxyServerComponent.GalaxyJournalHelperObject.JournalPartitionStatusActivity(intrusionPartition,
                                    GalaxyModeStatus.Medical, JournalType.Partition);
                                break;
                            }
                        case 23:
                            {
                                GalaxyServerComponent.GalaxyJournalHelperObject.JournalPartitionStatusActivity(intrusionPartition,
                                    GalaxyModeStatus.Modeset, JournalType.Partition);
                                break;
                            }
                        case 24:
                            {
                                GalaxyServerComponent.GalaxyJournalHelperObject.JournalPartitionStatusActivity(intrusionPartition,
                                    GalaxyModeStatus.NoMains, JournalType.Partition);
                                break;
                            }
                        case 25:
                            {
                                GalaxyServerComponent.GalaxyJournalHelperObject.JournalPartitionStatusActivity(intrusionPartition,
                                    GalaxyModeStatus.Nomianlog, JournalType.Partition);
                                break;
                            }
                        case 26:
                            {
                                GalaxyServerComponent.GalaxyJournalHelperObject.JournalPartitionStatusActivity(intrusionPartition,
                                    GalaxyModeStatus.Notinporg, JournalType.Partition);
                                break;
                            }
                        case 27:
                            {
                                GalaxyServerComponent.GalaxyJournalHelperObject.JournalPartitionStatusActivity(intrusionPartition,
                                    GalaxyModeStatus.Offinprog, JournalType.Partition);
                                break;
                            }
                        case 28:
                            {
                                GalaxyServerComponent.GalaxyJournalHelperObject.JournalPartitionStatusActivity(intrusionPartition,
                                    GalaxyModeStatus.Off, JournalType.Partition);
                                break;
                            }
                        case 29:
                            {
                                GalaxyServerComponent.GalaxyJournalHelperObject.JournalPartitionStatusActivity(intrusionPartition,
                                    GalaxyModeStatus.OffBrsp, JournalType.Partition);
                                break;
                            }
                        case 30:
                            {
                                GalaxyServerComponent.GalaxyJournalHelperObject.JournalPartitionStatusActivity(intrusionPartition,
                                    GalaxyModeStatus.OffFire, JournalType.Partition);
                                break;
                            }
                        case 31:
                            {
                                GalaxyServerComponent.GalaxyJournalHelperObject.JournalPartitionStatusActivity(intrusionPartition,
                                    GalaxyModeStatus.OffMe, JournalType.Partition);
                                break;
                            }
                        case 32:
                            {
                                GalaxyServerComponent.GalaxyJournalHelperObject.JournalPartitionStatusActivity(intrusionPartition,
                                    GalaxyModeStatus.OffPa, JournalType.Partition);
                                break;
                            }
                        case 33:
                            {
                                GalaxyServerComponent.GalaxyJournalHelperObject.JournalPartitionStatusActivity(intrusionPartition,
                                    GalaxyModeStatus.OffSw, JournalType.Partition);
                                break;
                            }
                        case 34:
                            {
                                GalaxyServerComponent.GalaxyJournalHelperObject.JournalPartitionStatusActivity(intrusionPartition,
                                    GalaxyModeStatus.Off24, JournalType.Partition);
                                break;
                            }
                        case 35:
                            {
                                GalaxyServerComponent.GalaxyJournalHelperObject.JournalPartitionStatusActivity(intrusionPartition,
                                    GalaxyModeStatus.OffSystem, JournalType.Partition);
                                break;
                            }
                        case 36:
                            {
                                GalaxyServerComponent.GalaxyJournalHelperObject.JournalPartitionStatusActivity(intrusionPartition,
                                    GalaxyModeStatus.Ok, JournalType.Partition);
                                break;
                            }
                        case 37:
                            {
                                GalaxyServerComponent.GalaxyJournalHelperObject.JournalPartitionStatusActivity(intrusionPartition,
                                    GalaxyModeStatus.Okclosedown, JournalType.Partition);
                                break;
                            }
                        case 38:
                            {
                                GalaxyServerComponent.GalaxyJournalHelperObject.JournalPartitionStatusActivity(intrusionPartition,
                                    GalaxyModeStatus.Okreedown, JournalType.Partition);
                                break;
                            }
                        case 39:
                            {
                                GalaxyServerComponent.GalaxyJournalHelperObject.JournalPartitionStatusActivity(intrusionPartition,
                                    GalaxyModeStatus.On, JournalType.Partition);
                                break;
                            }
                        case 40:
                            {
                                GalaxyServerComponent.GalaxyJournalHelperObject.JournalPartitionStatusActivity(intrusionPartition,
                                    GalaxyModeStatus.Onbody, JournalType.Partition);
                                break;
                            }
                        case 41:
                            {
                                GalaxyServerComponent.GalaxyJournalHelperObject.JournalPartitionStatusActivity(intrusionPartition,
                                    GalaxyModeStatus.Onbodylog, JournalType.Partition);
                                break;
                            }
                        case 42:
                            {
                                GalaxyServerComponent.GalaxyJournalHelperObject.JournalPartitionStatusActivity(intrusionPartition,
                                    GalaxyModeStatus.Onlog, JournalType.Partition);
                                break;
                            }
                        case 43:
                            {
                                GalaxyServerComponent.GalaxyJournalHelperObject.JournalPartitionStatusActivity(intrusionPartition,
                                    GalaxyModeStatus.On24, JournalType.Partition);
                                break;
                            }
                        case 44:
                            {
                                GalaxyServerComponent.GalaxyJournalHelperObject.JournalPartitionStatusActivity(intrusionPartition,
                                    GalaxyModeStatus.Onsystem, JournalType.Partition);
                                break;
                            }
                        case 45:
                            {
                                GalaxyServerComponent.GalaxyJournalHelperObject.JournalPartitionStatusActivity(intrusionPartition,
                                    GalaxyModeStatus.Overdue, JournalType.Partition);
                                break;
                            }
                        case 46:
                            {
                                GalaxyServerComponent.GalaxyJournalHelperObject.JournalPartitionStatusActivity(intrusionPartition,
                                    GalaxyModeStatus.Panic, JournalType.Partition);
                                break;
                            }
                        case 47:
                            {
                                GalaxyServerComponent.GalaxyJournalHelperObject.JournalPartitionStatusActivity(intrusionPartition,
                                    GalaxyModeStatus.Partarmlog, JournalType.Partition);
                                break;
                            }
                        case 48:
                            {
                                GalaxyServerComponent.GalaxyJournalHelperObject.JournalPartitionStatusActivity(intrusionPartition,
                                    GalaxyModeStatus.Partial, JournalType.Partition);
                                break;
                            }
                        case 49:
                            {
                                GalaxyServerComponent.GalaxyJournalHelperObject.JournalPartitionStatusActivity(intrusionPartition,
                                    GalaxyModeStatus.Pendclose, JournalType.Partition);
                                break;
                            }
                        case 50:
                            {
                                GalaxyServerComponent.GalaxyJournalHelperObject.JournalPartitionStatusActivity(intrusionPartition,
                                    GalaxyModeStatus.PendClose, JournalType.Partition);
                                break;
                            }
                        case 51:
                            {
                                GalaxyServerComponent.GalaxyJournalHelperObject.JournalPartitionStatusActivity(intrusionPartition,
                                    GalaxyModeStatus.Reauthorised, JournalType.Partition);
                                break;
                            }
                        case 52:
                            {
                                GalaxyServerComponent.GalaxyJournalHelperObject.JournalPartitionStatusActivity(intrusionPartition,
                                    GalaxyModeStatus.Recent, JournalType.Partition);
                                break;
                            }
                        case 53:
                            {
                                GalaxyServerComponent.GalaxyJournalHelperObject.JournalPartitionStatusActivity(intrusionPartition,
                                    GalaxyModeStatus.SetClosedown, JournalType.Partition);
                                break;
                            }
                        case 54:
                            {
                                GalaxyServerComponent.GalaxyJournalHelperObject.JournalPartitionStatusActivity(intrusionPartition,
                                    GalaxyModeStatus.Sirens, JournalType.Partition);
                                break;
                            }
                        case 55:
                            {
                                GalaxyServerComponent.GalaxyJournalHelperObject.JournalPartitionStatusActivity(intrusionPartition,
                                    GalaxyModeStatus.Sterr, JournalType.Partition);
                                break;
                            }
                        case 56:
                            {
                                GalaxyServerComponent.GalaxyJournalHelperObject.JournalPartitionStatusActivity(intrusionPartition,
                                    GalaxyModeStatus.Sysonoff, JournalType.Partition);
                                break;
                            }
                        case 57:
                            {
                                GalaxyServerComponent.GalaxyJournalHelperObject.JournalPartitionStatusActivity(intrusionPartition,
                                    GalaxyModeStatus.Telecomm, JournalType.Partition);
                                break;
                            }
                        case 58:
                            {
                                GalaxyServerComponent.GalaxyJournalHelperObject.JournalPartitionStatusActivity(intrusionPartition,
                                    GalaxyModeStatus.Test, JournalType.Partition);
                                break;
                            }
                        case 59:
                            {
                                GalaxyServerComponent.GalaxyJournalHelperObject.JournalPartitionStatusActivity(intrusionPartition,
                                    GalaxyModeStatus.Tolongset, JournalType.Partition);
                                break;
                            }
                        case 60:
                            {
                                GalaxyServerComponent.GalaxyJournalHelperObject.JournalPartitionStatusActivity(intrusionPartition,
                                    GalaxyModeStatus.Unauthorised, JournalType.Partition);
                                break;
                            }
                        case 61:
                            {
                                GalaxyServerComponent.GalaxyJournalHelperObject.JournalPartitionStatusActivity(intrusionPartition,
                                    GalaxyModeStatus.Updating, JournalType.Partition);
                                break;
                            }
                        case 62:
                            {
                                GalaxyServerComponent.GalaxyJournalHelperObject.JournalPartitionStatusActivity(intrusionPartition,
                                    GalaxyModeStatus.WarnSet, JournalType.Partition);
                                break;
                            }
                        case 63:
                            {
                                GalaxyServerComponent.GalaxyJournalHelperObject.JournalPartitionStatusActivity(intrusionPartition,
                                    GalaxyModeStatus.Walk, JournalType.Partition);
                                break;
                            }
                        case 64:
                            {
                                GalaxyServerComponent.GalaxyJournalHelperObject.JournalPartitionStatusActivity(intrusionPartition,
                                    GalaxyModeStatus.Waterin, JournalType.Partition);
                                break;
                            }
                        case 65:
                            {
                                GalaxyServerComponent.GalaxyJournalHelperObject.JournalPartitionStatusActivity(intrusionPartition,
                                    GalaxyModeStatus.Water, JournalType.Partition);
                                break;
                            }
                        case 66:
                            {
                                GalaxyServerComponent.GalaxyJournalHelperObject.JournalPartitionStatusActivity(intrusionPartition,
                                    GalaxyModeStatus.Watersensors, JournalType.Partition);
                                break;
                            }
                        case 67:
                            {
                                GalaxyServerComponent.GalaxyJournalHelperObject.JournalPartitionStatusActivity(intrusionPartition,
                                    GalaxyModeStatus.Zonetest, JournalType.Partition);
                                break;
                            }
                        case 68:
                            {
                                GalaxyServerComponent.GalaxyJournalHelperObject.JournalPartitionStatusActivity(intrusionPartition,
                                    GalaxyModeStatus.Abnormal, JournalType.Partition);
                                break;
                            }
                        case 69:
                            {
                                GalaxyServerComponent.GalaxyJournalHelperObject.JournalPartitionStatusActivity(intrusionPartition,
                                    GalaxyModeStatus.All, JournalType.Partition);
                                break;
                            }
                        case 70:
                            {
                                GalaxyServerComponent.GalaxyJournalHelperObject.JournalPartitionStatusActivity(intrusionPartition,
                                    GalaxyModeStatus.Automojn, JournalType.Partition);
                                break;
                            }
                        case 71:
                            {
                                GalaxyServerComponent.GalaxyJournalHelperObject.JournalPartitionStatusActivity(intrusionPartition,
                                    GalaxyModeStatus.Battery, JournalType.Partition);
                                break;
                            }
                        case 72:
                            {
                                GalaxyServerComponent.GalaxyJournalHelperObject.JournalPartitionStatusActivity(intrusionPartition,
                                    GalaxyModeStatus.Bells, JournalType.Partition);
                                break;
                            }
                        case 73:
                            {
                                GalaxyServerComponent.GalaxyJournalHelperObject.JournalPartitionStatusActivity(intrusionPartition,
                                    GalaxyModeStatus.BellTest, JournalType.Partition);
                                break;
                            }
                        case 74:
                            {
                                GalaxyServerComponent.GalaxyJournalHelperObject.JournalPartitionStatusActivity(intrusionPartition,
                                    GalaxyModeStatus.Bod, JournalType.Partition);
                                break;
                            }
                        case 75:
                            {
                                GalaxyServerComponent.GalaxyJournalHelperObject.JournalPartitionStatusActivity(intrusionPartition,
                                    GalaxyModeStatus.BrspInprog, JournalType.Partition);
                                break;
                            }
                        case 76:
                            {
                                GalaxyServerComponent.GalaxyJournalHelperObject.JournalPartitionStatusActivity(intrusionPartition,
                                    GalaxyModeStatus.Bs, JournalType.Partition);
                                break;
                            }
                        case 77:
                            {
                                GalaxyServerComponent.GalaxyJournalHelperObject.JournalPartitionStatusActivity(intrusionPartition,
                                    GalaxyModeStatus.base_, JournalType.Partition);
                                break;
                            }
                        case 78:
                            {
                                GalaxyServerComponent.GalaxyJournalHelperObject.JournalPartitionStatusActivity(intrusionPartition,
                                    GalaxyModeStatus.Closedown, JournalType.Partition);
                                break;
                            }
                        case 79:
                            {
                                GalaxyServerComponent.GalaxyJournalHelperObject.JournalPartitionStatusActivity(intrusionPartition,
                                    GalaxyModeStatus.Cfc, JournalType.Partition);
                                break;
                            }
                        case 80:
                            {
                                GalaxyServerComponent.GalaxyJournalHelperObject.JournalPartitionStatusActivity(intrusionPartition,
                                    GalaxyModeStatus.Csnc, JournalType.Partition);
                                break;
                            }
                        case 81:
                            {
                                GalaxyServerComponent.GalaxyJournalHelperObject.JournalPartitionStatusActivity(intrusionPartition,
                                    GalaxyModeStatus.CriteAreaGone, JournalType.Partition);
                                break;
                            }
                        case 82:
                            {
                                GalaxyServerComponent.GalaxyJournalHelperObject.JournalPartitionStatusActivity(intrusionPartition,
                                    GalaxyModeStatus.CriteClosedown, JournalType.Partition);
                                break;
                            }
                        case 83:
                            {
                                GalaxyServerComponent.GalaxyJournalHelperObject.JournalPartitionStatusActivity(intrusionPartition,
                                    GalaxyModeStatus.CriteNomains, JournalType.Partition);
                                break;
                            }
                        case 84:
                            {
                                GalaxyServerComponent.GalaxyJournalHelperObject.JournalPartitionStatusActivity(intrusionPartition,
                                    GalaxyModeStatus.CriteNomainslog, JournalType.Partition);
                                break;
                            }
                        case 85:
                            {
                                GalaxyServerComponent.GalaxyJournalHelperObject.JournalPartitionStatusActivity(intrusionPartition,
                                    GalaxyModeStatus.CreteOffSw, JournalType.Partition);
                                break;
                            }
                        case 86:
                            {
                                GalaxyServerComponent.GalaxyJournalHelperObject.JournalPartitionStatusActivity(intrusionPartition,
                                    GalaxyModeStatus.CritePartarmlog, JournalType.Partition);
                                break;
                            }
                        case 87:
                            {
                                GalaxyServerComponent.GalaxyJournalHelperObject.JournalPartitionStatusActivity(intrusionPartition,
                                    GalaxyModeStatus.CriteSw, JournalType.Partition);
                                break;
                            }
                        case 88:
                            {
                                GalaxyServerComponent.GalaxyJournalHelperObject.JournalPartitionStatusActivity(intrusionPartition,
                                    GalaxyModeStatus.CriteWalk, JournalType.Partition);
                                break;
                            }
                        case 89:
                            {
                                GalaxyServerComponent.GalaxyJournalHelperObject.JournalPartitionStatusActivity(intrusionPartition,
                                    GalaxyModeStatus.Dc, JournalType.Partition);
                                break;
                            }
                        case 90:
                            {
                                GalaxyServerComponent.GalaxyJournalHelperObject.JournalPartitionStatusActivity(intrusionPartition,
                                    GalaxyModeStatus.For, JournalType.Partition);
                                break;
                            }
                        case 91:
                            {
                                GalaxyServerComponent.GalaxyJournalHelperObject.JournalPartitionStatusActivity(intrusionPartition,
                                    GalaxyModeStatus.Forceset, JournalType.Partition);
                                break;
                            }
                        case 92:
                            {
                                GalaxyServerComponent.GalaxyJournalHelperObject.JournalPartitionStatusActivity(intrusionPartition,
                                    GalaxyModeStatus.Ft, JournalType.Partition);
                                break;
                            }
                        case 93:
                            {
                                GalaxyServerComponent.GalaxyJournalHelperObject.JournalPartitionStatusActivity(intrusionPartition,
                                    GalaxyModeStatus.Full, JournalType.Partition);
                                break;
                            }
                        case 94:
                            {
                                GalaxyServerComponent.GalaxyJournalHelperObject.JournalPartitionStatusActivity(intrusionPartition,
                                    GalaxyModeStatus.Inpl, JournalType.Partition);
                                break;
                            }
                        case 95:
                            {
                                GalaxyServerComponent.GalaxyJournalHelperObject.JournalPartitionStatusActivity(intrusionPartition,
                                    GalaxyModeStatus.Ipe, JournalType.Partition);
                                break;
                            }
                        case 96:
                            {
                                GalaxyServerComponent.GalaxyJournalHelperObject.JournalPartitionStatusActivity(intrusionPartition,
                                    GalaxyModeStatus.Lockout, JournalType.Partition);
                                break;
                            }
                        case 97:
                            {
                                GalaxyServerComponent.GalaxyJournalHelperObject.JournalPartitionStatusActivity(intrusionPartition,
                                    GalaxyModeStatus.LockoutDone, JournalType.Partition);
                                break;
                            }
                        case 98:
                            {
                                GalaxyServerComponent.GalaxyJournalHelperObject.JournalPartitionStatusActivity(intrusionPartition,
                                    GalaxyModeStatus.Lougout, JournalType.Partition);
                                break;
                            }
                        case 99:
                            {
                                GalaxyServerComponent.GalaxyJournalHelperObject.JournalPartitionStatusActivity(intrusionPartition,
                                    GalaxyModeStatus.Lslocal, JournalType.Partition);
                                break;
                            }
                        case 100:
                            {
                                GalaxyServerComponent.GalaxyJournalHelperObject.JournalPartitionStatusActivity(intrusionPartition,
                                    GalaxyModeStatus.Lsnone, JournalType.Partition);
                                break;
                            }
                        case 101:
                            {
                                GalaxyServerComponent.GalaxyJournalHelperObject.JournalPartitionStatusActivity(intrusionPartition,
                                    GalaxyModeStatus.Ndl, JournalType.Partition);
                                break;
                            }
                        case 102:
                            {
                                GalaxyServerComponent.GalaxyJournalHelperObject.JournalPartitionStatusActivity(intrusionPartition,
                                    GalaxyModeStatus.Neglected, JournalType.Partition);
                                break;
                            }
                        case 103:
                            {
                                GalaxyServerComponent.GalaxyJournalHelperObject.JournalPartitionStatusActivity(intrusionPartition,
                                    GalaxyModeStatus.Normal, JournalType.Partition);
                                break;
                            }
                        case 104:
                            {
                                GalaxyServerComponent.GalaxyJournalHelperObject.JournalPartitionStatusActivity(intrusionPartition,
                                    GalaxyModeStatus.Oc, JournalType.Partition);
                                break;
                            }
                        case 105:
                            {
                                GalaxyServerComponent.GalaxyJournalHelperObject.JournalPartitionStatusActivity(intrusionPartition,
                                    GalaxyModeStatus.Offafterreset, JournalType.Partition);
                                break;
                            }
                        case 106:
                            {
                                GalaxyServerComponent.GalaxyJournalHelperObject.JournalPartitionStatusActivity(intrusionPartition,
                                    GalaxyModeStatus.Onset, JournalType.Partition);
                                break;
                            }
                        case 107:
                            {
                                GalaxyServerComponent.GalaxyJournalHelperObject.JournalPartitionStatusActivity(intrusionPartition,
                                    GalaxyModeStatus.Part, JournalType.Partition);
                                break;
                            }
                        case 108:
                            {
                                GalaxyServerComponent.GalaxyJournalHelperObject.JournalPartitionStatusActivity(intrusionPartition,
                                    GalaxyModeStatus.Permitted, JournalType.Partition);
                                break;
                            }
                        case 109:
                            {
                                GalaxyServerComponent.GalaxyJournalHelperObject.JournalPartitionStatusActivity(intrusionPartition,
                                    GalaxyModeStatus.PreWork, JournalType.Partition);
                                break;
                            }
                        case 110:
                            {
                                GalaxyServerComponent.GalaxyJournalHelperObject.JournalPartitionStatusActivity(intrusionPartition,
                                    GalaxyModeStatus.Process, JournalType.Partition);
                                break;
                            }
                        case 111:
                            {
                                GalaxyServerComponent.GalaxyJournalHelperObject.JournalPartitionStatusActivity(intrusionPartition,
                                    GalaxyModeStatus.Sc, JournalType.Partition);
                                break;
                            }
                        case 112:
                            {
                                GalaxyServerComponent.GalaxyJournalHelperObject.JournalPartitionStatusActivity(intrusionPartition,
                                    GalaxyModeStatus.Setting, JournalType.Partition);
                                break;
                            }
                        case 113:
                            {
                                GalaxyServerComponent.GalaxyJournalHelperObject.JournalPartitionStatusActivity(intrusionPartition,
                                    GalaxyModeStatus.Starta, JournalType.Partition);
                                break;
                            }
                        case 114:
                            {
                                GalaxyServerComponent.GalaxyJournalHelperObject.JournalPartitionStatusActivity(intrusionPartition,
                                    GalaxyModeStatus.SteoffFire, JournalType.Partition);
                                break;
                            }
                        case 115:
                            {
                                GalaxyServerComponent.GalaxyJournalHelperObject.JournalPartitionStatusActivity(intrusionPartition,
                                    GalaxyModeStatus.Stop, JournalType.Partition);
                                break;
                            }
                        case 116:
                            {
                                GalaxyServerComponent.GalaxyJournalHelperObject.JournalPartitionStatusActivity(intrusionPartition,
                                    GalaxyModeStatus.Stopc, JournalType.Partition);
                                break;
                            }
                        case 117:
                            {
                                GalaxyServerComponent.GalaxyJournalHelperObject.JournalPartitionStatusActivity(intrusionPartition,
                                    GalaxyModeStatus.Tamper, JournalType.Partition);
                                break;
                            }
                        case 118:
                            {
                                GalaxyServerComponent.GalaxyJournalHelperObject.JournalPartitionStatusActivity(intrusionPartition,
                                    GalaxyModeStatus.Temper, JournalType.Partition);
                                break;
                            }
                        case 119:
                            {
                                GalaxyServerComponent.GalaxyJournalHelperObject.JournalPartitionStatusActivity(intrusionPartition,
                                    GalaxyModeStatus.Tfc, JournalType.Partition);
                                break;
                            }
                        case 120:
                            {
                                GalaxyServerComponent.GalaxyJournalHelperObject.JournalPartitionStatusActivity(intrusionPartition,
                                    GalaxyModeStatus.Text, JournalType.Partition);
                                break;
                            }
                        case 121:
                            {
                                GalaxyServerComponent.GalaxyJournalHelperObject.JournalPartitionStatusActivity(intrusionPartition,
                                    GalaxyModeStatus.Ts, JournalType.Partition);
                                break;
                            }
                        case 122:
                            {
                                GalaxyServerComponent.GalaxyJournalHelperObject.JournalPartitionStatusActivity(intrusionPartition,
                                    GalaxyModeStatus.Unknown, JournalType.Partition);
                                break;
                            }
                        case 123:
                            {
                                GalaxyServerComponent.GalaxyJournalHelperObject.JournalPartitionStatusActivity(intrusionPartition,
                                    GalaxyModeStatus.Unknownlog, JournalType.Partition);
                                break;
                            }
                        case 124:
                            {
                                GalaxyServerComponent.GalaxyJournalHelperObject.JournalPartitionStatusActivity(intrusionPartition,
                                    GalaxyModeStatus.Us, JournalType.Partition);
                                break;
                            }
                        case 125:
                            {
                                GalaxyServerComponent.GalaxyJournalHelperObject.JournalPartitionStatusActivity(intrusionPartition,
                                    GalaxyModeStatus.usercode, JournalType.Partition);
                                break;
                            }
                        case 126:
                            {
                                GalaxyServerComponent.GalaxyJournalHelperObject.JournalPartitionStatusActivity(intrusionPartition,
                                    GalaxyModeStatus.WalktestDone, JournalType.Partition);
                                break;
                            }
                        case 127:
                            {
                                GalaxyServerComponent.GalaxyJournalHelperObject.JournalPartitionStatusActivity(intrusionPartition,
                                    GalaxyModeStatus.Wr, JournalType.Partition);
                                break;
                            }
                        case 128:
                            {
                                GalaxyServerComponent.GalaxyJournalHelperObject.JournalPartitionStatusActivity(intrusionPartition,
                                    GalaxyModeStatus.Zc, JournalType.Partition);
                                break;
                            }
                        case 129:
                            {
                                GalaxyServerComponent.GalaxyJournalHelperObject.JournalPartitionStatusActivity(intrusionPartition,
                                    GalaxyModeStatus.Zn, JournalType.Partition);
                                break;
                            }
                        case 130:
                            {
                                GalaxyServerComponent.GalaxyJournalHelperObject.JournalPartitionStatusActivity(intrusionPartition,
                                    GalaxyModeStatus.Zs, JournalType.Partition);
                                break;
                            }
                        case 131:
                            {
                                GalaxyServerComponent.GalaxyJournalHelperObject.JournalPartitionStatusActivity(intrusionPartition,
                                    GalaxyModeStatus.Zt, JournalType.Partition);
                                break;
                            }
                        case 132:
                            {
                                GalaxyServerComponent.GalaxyJournalHelperObject.JournalPartitionStatusActivity(intrusionPartition,
                                    GalaxyModeStatus.Area, JournalType.Partition);
                                break;
                            }
                        case 133:
                            {
                                GalaxyServerComponent.GalaxyJournalHelperObject.JournalPartitionStatusActivity(intrusionPartition,
                                    GalaxyModeStatus.Pool, JournalType.Partition);
                                break;
                            }
                        case 134:
                            {
                                GalaxyServerComponent.GalaxyJournalHelperObject.JournalPartitionStatusActivity(intrusionPartition,
                                    GalaxyModeStatus.Plotter, JournalType.Partition);
                                break;
                            }
                        case 135:
                            {
                                GalaxyServerComponent.GalaxyJournalHelperObject.JournalPartitionStatusActivity(intrusionPartition,
                                    GalaxyModeStatus.Property, JournalType.Partition);
                                break;
                            }
                        case 136:
                            {
                                GalaxyServerComponent.GalaxyJournalHelperObject.JournalPartitionStatusActivity(intrusionPartition,
                                    GalaxyModeStatus.Dg, JournalType.Partition);
                                break;
                            }
                        case 137:
                            {
                                GalaxyServerComponent.GalaxyJournalHelperObject.JournalPartitionStatusActivity(intrusionPartition,
                                    GalaxyModeStatus.Short, JournalType.Partition);
                                break;
                            }
                        case 138:
                            {
                                GalaxyServerComponent.GalaxyJournalHelperObject.JournalPartitionStatusActivity(intrusionPartition,
                                    GalaxyModeStatus.Mainscutoff, JournalType.Partition);
                                break;
                            }
                        case 139:
                            {
                                GalaxyServerComponent.GalaxyJournalHelperObject.JournalPartitionStatusActivity(intrusionPartition,
                                    GalaxyModeStatus.Cutoff, JournalType.Partition);
                                break;
                            }
                        case 140:
                            {
                                GalaxyServerComponent.GalaxyJournalHelperObject.JournalPartitionStatusActivity(intrusionPartition,
                                    GalaxyModeStatus.OpenOk, JournalType.Partition);
                                break;
                            }
                        case 141:
                            {
                                GalaxyServerComponent.GalaxyJournalHelperObject.JournalPartitionStatusActivity(intrusionPartition,
                                    GalaxyModeStatus.Presstest, JournalType.Partition);
                                break;
                            }
                        case 142:
                            {
                                GalaxyServerComponent.GalaxyJournalHelperObject.JournalPartitionStatusActivity(intrusionPartition,
                                    GalaxyModeStatus.Fail, JournalType.Partition);
                                break;
                            }
                        case 143:
                            {
                                GalaxyServerComponent.GalaxyJournalHelperObject.JournalPartitionStatusActivity(intrusionPartition,
                                    GalaxyModeStatus.Ssh, JournalType.Partition);
                                break;
                            }
                        case 144:
                            {
                                GalaxyServerComponent.GalaxyJournalHelperObject.JournalPartitionStatusActivity(intrusionPartition,
                                    GalaxyModeStatus.Fault, JournalType.Partition);
                                break;
                            }
                        case 145:
                            {
                                GalaxyServerComponent.GalaxyJournalHelperObject.JournalPartitionStatusActivity(intrusionPartition,
                                    GalaxyModeStatus.Walktest, JournalType.Partition);
                                break;
                            }
                        case 146:
                            {
                                GalaxyServerComponent.GalaxyJournalHelperObject.JournalPartitionStatusActivity(intrusionPartition,
                                    GalaxyModeStatus.Dual, JournalType.Partition);
                                break;
                            }
                        case 147:
                            {
                                GalaxyServerComponent.GalaxyJournalHelperObject.JournalPartitionStatusActivity(intrusionPartition,
                                    GalaxyModeStatus.L2, JournalType.Partition);
                                break;
                            }
                        case 148:
                            {
                                GalaxyServerComponent.GalaxyJournalHelperObject.JournalPartitionStatusActivity(intrusionPartition,
                                    GalaxyModeStatus.Long, JournalType.Partition);
                                break;
                            }
                        case 149:
                            {
                                GalaxyServerComponent.GalaxyJournalHelperObject.JournalPartitionStatusActivity(intrusionPartition,
                                    GalaxyModeStatus.Alarm, JournalType.Partition);
                                break;
                            }
                        case 150:
                            {
                                GalaxyServerComponent.GalaxyJournalHelperObject.JournalPartitionStatusActivity(intrusionPartition,
                                    GalaxyModeStatus.Self, JournalType.Partition);
                                break;
                            }
                        case 151:
                            {
                                GalaxyServerComponent.GalaxyJournalHelperObject.JournalPartitionStatusActivity(intrusionPartition,
                                    GalaxyModeStatus.Reset, JournalType.Partition);
                                break;
                            }
                        case 152:
                            {
                                GalaxyServerComponent.GalaxyJournalHelperObject.JournalPartitionStatusActivity(intrusionPartition,
                                    GalaxyModeStatus.Pagertest, JournalType.Partition);
                                break;
                            }
                        case 153:
                            {
                                GalaxyServerComponent.GalaxyJournalHelperObject.JournalPartitionStatusActivity(intrusionPartition,
                                    GalaxyModeStatus.Zone, JournalType.Partition);
                                break;
                            }
                        case 154:
                            {
                                GalaxyServerComponent.GalaxyJournalHelperObject.JournalPartitionStatusActivity(intrusionPartition,
                                    GalaxyModeStatus.Accepted, JournalType.Partition);
                                break;
                            }
                        case 155:
                            {
                                GalaxyServerComponent.GalaxyJournalHelperObject.JournalPartitionStatusActivity(intrusionPartition,
                                    GalaxyModeStatus.Md, JournalType.Partition);
                                break;
                            }
                        case 156:
                            {
                                GalaxyServerComponent.GalaxyJournalHelperObject.JournalPartitionStatusActivity(intrusionPartition,
                                    GalaxyModeStatus.Beam, JournalType.Partition);
                                break;
                            }
                        case 157:
                            {
                                GalaxyServerComponent.GalaxyJournalHelperObject.JournalPartitionStatusActivity(intrusionPartition,
                                    GalaxyModeStatus.Pa, JournalType.Partition);
                                break;
                            }
                        case 158:
                            {
                                GalaxyServerComponent.GalaxyJournalHelperObject.JournalPartitionStatusActivity(intrusionPartition,
                                    GalaxyModeStatus.Sw, JournalType.Partition);
                                break;
                            }
                        case 159:
                            {
                                GalaxyServerComponent.GalaxyJournalHelperObject.JournalPartitionStatusActivity(intrusionPartition,
                                    GalaxyModeStatus.Me, JournalType.Partition);
                                break;
                            }
                        case 160:
                            {
                                GalaxyServerComponent.GalaxyJournalHelperObject.JournalPartitionStatusActivity(intrusionPartition,
                                    GalaxyModeStatus.Sp, JournalType.Partition);
                                break;
                            }
                        case 161:
                            {
                                GalaxyServerComponent.GalaxyJournalHelperObject.JournalPartitionStatusActivity(intrusionPartition,
                                    GalaxyModeStatus.Dp, JournalType.Partition);
                                break;
                            }
                        case 162:
                            {
                                GalaxyServerComponent.GalaxyJournalHelperObject.JournalPartitionStatusActivity(intrusionPartition,
                                    GalaxyModeStatus.Fire1, JournalType.Partition);
                                break;
                            }
                        // The numbering jumps from 162 to 168, so states 163 to 167 fall through
                        // the switch with no journal entry.
                        case 168:
                            {
                                GalaxyServerComponent.GalaxyJournalHelperObject.JournalPartitionStatusActivity(intrusionPartition,
                                    GalaxyModeStatus.Off1, JournalType.Partition);
                                break;
                            }
                        case 169:
                            {
                                GalaxyServerComponent.GalaxyJournalHelperObject.JournalPartitionStatusActivity(intrusionPartition,
                                    GalaxyModeStatus.Partset1, JournalType.Partition);
                                break;
                            }
                        case 170:
                            {
                                GalaxyServerComponent.GalaxyJournalHelperObject.JournalPartitionStatusActivity(intrusionPartition,
                                    GalaxyModeStatus.Partset2, JournalType.Partition);
                                break;
                            }
                        case 171:
                            {
                                GalaxyServerComponent.GalaxyJournalHelperObject.JournalPartitionStatusActivity(intrusionPartition,
                                    GalaxyModeStatus.Partset, JournalType.Partition);
                                break;
                            }
                        case 172:
                            {
                                GalaxyServerComponent.GalaxyJournalHelperObject.JournalPartitionStatusActivity(intrusionPartition,
                                    GalaxyModeStatus.Way, JournalType.Partition);
                                break;
                            }
                    }
                }
                // Written both when the property is ArmedState and when it is not, so its presence
                // in the trace does not mean a journal entry was written.
                GalaxyServerHelper.WriteTraceLog("GalaxyPartitionController : JournalLog : Completed");
            }
            catch (Exception ex)
            {
                // Only ex.Message is kept. The stack trace and any inner exception are not logged.
                string message = string.Format(CultureInfo.InvariantCulture, "Exception: GalaxyPartitionController.JournalLog().  Exception Details: {0}", ex.Message);
                GalaxyServerHelper.WriteErrorLog(message);
                GalaxyServerHelper.WriteTraceLog(message);
            }
        }
        #endregion

        /// <summary>
        /// Loads every non-template Partition into the cache in a single page and keeps it live.
        /// Changes then reach GalaxyPartitionObjectChanged. After a successful load it registers
        /// the arm and disarm client callbacks.
        /// </summary>
        public static void LoadCache()
        {
            try
            {
                // Template=? with false excludes template records, so templates never raise change
                // journal entries. PageSize int.MaxValue with page 1 fetches all matching records
                // in one page.
                var filter = new CacheFilter
                {
                    TypeFullName = typeof(Partition).FullName,
                    WhereClause = "Template=?",
                    Arguments = new object[] { false },
                    PageNumber = 1,
                    PageSize = int.MaxValue,
                    KeepLive = true,
                    customChangedCallback = GalaxyPartitionObjectChangedHandler
                };
                // If this load throws, RegisterCallbacks is skipped, so arm and disarm requests
                // are not handled until LoadCache succeeds.
                BaseServerComponent.LoadCache(filter);
                GalaxyServerHelper.WriteTraceLog(string.Format(CultureInfo.InvariantCulture, "Type: '{0}' objects are loaded", typeof(Partition).FullName));
                // Callbacks are registered only after the cache load, so a request never arrives
                // before the Partition records are in place.
                RegisterCallbacks();
            }
            catch (Exception ex)
            {
                string logMessage = String.Format(CultureInfo.InvariantCulture, "Exception:GalaxyPartitionController.LoadCache().  Exception Details: {0}", ex.Message);
                GalaxyServerHelper.WriteErrorLog(logMessage);
                GalaxyServerHelper.WriteTraceLog(logMessage);
            }
        }

        /// <summary>
        /// Undoes LoadCache in reverse order. Any exception is swallowed without logging. If
        /// unregistering throws, UnLoadCache is skipped and the cache stays loaded.
        /// </summary>
        public static void UnInitialize()
        {
            try
            {
                // Requests stop arriving first, so none is handled while the cached records are
                // being removed.
                UnRegisterCallBacks();
                BaseServerComponent.UnLoadCache(typeof(Partition));
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Must pass the same method groups that RegisterCallbacks used, so that each
        /// unregistration matches a registration.
        /// </summary>
        private static void UnRegisterCallBacks()
        {
            LanneDex.CrossFire.Common.ClientInterfaceLayer.ClientServerConnection.Instance.UnregisterClientCallback(typeof(GalaxyPartitionArmEventArgs), PartitionArmActionOccured);
            LanneDex.CrossFire.Common.ClientInterfaceLayer.ClientServerConnection.Instance.UnregisterClientCallback(typeof(GalaxyPartitionDisarmEventArgs), PartitionDisarmActionOccured);
        }

        /// <summary>
        /// Both arm and disarm are registered against the Partition type name, with OpenResult as
        /// the notification return.
        /// </summary>
        private static void RegisterCallbacks()
        {
            LanneDex.CrossFire.Common.ClientInterfaceLayer.ClientServerConnection.Instance.RegisterTypeClientCallback(typeof(GalaxyPartitionArmEventArgs), new string[] { typeof(Partition).FullName }, PartitionArmActionOccured, NotificationReturn.OpenResult);
            LanneDex.CrossFire.Common.ClientInterfaceLayer.ClientServerConnection.Instance.RegisterTypeClientCallback(typeof(GalaxyPartitionDisarmEventArgs), new string[] { typeof(Partition).FullName }, PartitionDisarmActionOccured, NotificationReturn.OpenResult);
        }

        /// <summary>
        /// Handles an operator disarm request. AreaNumbers maps a panel object id to the area
        /// numbers on that panel. Each panel is disarmed independently: with more than one area as
        /// a group, with exactly one as a single area.
        /// </summary>
        private static void PartitionDisarmActionOccured(object sender, EventArgs e)
        {
            try
            {
                GalaxyServerHelper.WriteActionsTraceLog("PartitionDisarmActionOccured");
                var intrusionGalaxyPartitonDisarmEventArgs = e as GalaxyPartitionDisarmEventArgs;
                // A null or empty AreaNumbers collection sends nothing. A null collection throws
                // on Count, and the catch below logs it.
                if (intrusionGalaxyPartitonDisarmEventArgs == null || intrusionGalaxyPartitonDisarmEventArgs.AreaNumbers.Count <= 0)
                    return;
                // Panels are handled in the order the collection enumerates. A failure on one
                // panel goes to the outer catch and skips every panel after it.
                foreach (var panel in intrusionGalaxyPartitonDisarmEventArgs.AreaNumbers)
                {
                    // A panel id that matches no known panel is skipped silently, with nothing
                    // traced.
                    Panel galaxyPanel =
                        ServerComponentKnownObjects.Instance.GalaxyPersistenceLayerProvider.Panel.FindPanelByObjectId(panel.Key);
                    if (galaxyPanel != null)
                    {
                        string msg = "";
                        GalaxyPanelController galaxyPanelController;
                        // The controller map is keyed by ObjectKey, not by the id used in the
                        // lookup above. TryGetValue leaves the controller null when no controller
                        // is registered, and the panel is then skipped.
                        GalaxyServerComponent.PanelControllersCollection.TryGetValue(galaxyPanel.ObjectKey, out galaxyPanelController);

                        if (galaxyPanelController != null)
                        {
                            // Two or more areas go as one group call, and exactly one goes as a
                            // single-area call. An empty list sends no command, but the trace
                            // write below still runs.
                            if (panel.Value.Count > 1)
                            {
                                msg =
                                    string.Format(CultureInfo.InvariantCulture,
                                        "PartitionDisarmActionOccured(). for {0} Partition Groups {1}", galaxyPanelController.PanelName,
                                        panel.Value.Count.ToString());
                                ControlOperations controlOperations = new ControlOperations();
                                // The areas are copied to an array in list order, so the group
                                // call receives them in the order the client sent them.
                                controlOperations.PartitionGroupArmDisarmAction(galaxyPanelController, panel.Value.ToArray(), ArmMode.DisArm);
                            }
                            else if (panel.Value.Count == 1)
                            {
                                msg =
                                    string.Format(CultureInfo.InvariantCulture,
                                        "PartitionDisarmActionOccured(). for {0} Partition Number {1}", galaxyPanelController.PanelName,
                                        panel.Value[0].ToString());
                                ControlOperations controlOperations = new ControlOperations();
                                // Index 0 is safe only because this branch requires a count of
                                // exactly one.
                                controlOperations.PartitionArmDisarmAction(galaxyPanelController, panel.Value[0], ArmMode.DisArm);
                            }
                            // Written after the controller call returns. If that call throws, this
                            // trace is lost and only the exception message is logged.
                            GalaxyServerHelper.WriteActionsTraceLog(msg);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                string msg = string.Format(CultureInfo.InvariantCulture,
                                "Exception: GalaxyPartitionController.PartitionDisarmActionOccured().  Exception Details: {0}", ex.Message);
                GalaxyServerHelper.WriteErrorLog(msg);
                GalaxyServerHelper.WriteTraceLog(msg);
            }
        }

        /// <summary>
        /// The arm counterpart of PartitionDisarmActionOccured. It follows the same panel lookup,
        /// controller lookup and one-versus-many split, but passes ArmMode.Arm.
        /// </summary>
        private static void PartitionArmActionOccured(object sender, EventArgs eventArgs)
        {
            try
            {
                GalaxyServerHelper.WriteActionsTraceLog("PartitionArmActionOccured");
                var intrusionGalaxyPartitonArmEventArgs = eventArgs as GalaxyPartitionArmEventArgs;
                // As with disarm, null or empty input sends nothing, and a null AreaNumbers is
                // caught and logged below.
                if (intrusionGalaxyPartitonArmEventArgs == null || intrusionGalaxyPartitonArmEventArgs.AreaNumbers.Count <= 0)
                    return;
                foreach (var panelList in intrusionGalaxyPartitonArmEventArgs.AreaNumbers)
                {
                    Panel galaxyPanel =
                        ServerComponentKnownObjects.Instance.GalaxyPersistenceLayerProvider.Panel.FindPanelByObjectId(panelList.Key);
                    if (galaxyPanel != null)
                    {
                        string msg = "";
                        GalaxyPanelController galaxyPanelController;
                        // A missing controller leaves the value null, and that panel is skipped.
                        GalaxyServerComponent.PanelControllersCollection.TryGetValue(galaxyPanel.ObjectKey, out galaxyPanelController);

                        if (galaxyPanelController != null)
                        {
                            // Two or more areas are armed as a group, exactly one as a single
                            // area, and none sends nothing.
                            if (panelList.Value.Count > 1)
                            {
                                msg = string.Format(CultureInfo.InvariantCulture, "PartitionArmActionOccured(). for {0} Partition Groups {1}", galaxyPanelController.PanelName, panelList.Value.Count.ToString());
                                ControlOperations controlOperations = new ControlOperations();
                                controlOperations.PartitionGroupArmDisarmAction(galaxyPanelController, panelList.Value.ToArray(), ArmMode.Arm);
                            }
                            else if (panelList.Value.Count == 1)
                            {
                                msg = string.Format(CultureInfo.InvariantCulture, "PartitionArmActionOccured(). for {0} Partition Number {1}", galaxyPanelController.PanelName, panelList.Value[0].ToString());

                                ControlOperations controlOperations = new ControlOperations();
                                // Index 0 is reached only when the list holds exactly one area.
                                controlOperations.PartitionArmDisarmAction(galaxyPanelController, panelList.Value[0], ArmMode.Arm);
                            }
                            // Traced only after the arm call returns without throwing.
                            GalaxyServerHelper.WriteActionsTraceLog(msg);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // An exception from any panel ends the whole request. Panels later in AreaNumbers
                // are not armed.
                string msg = string.Format(CultureInfo.InvariantCulture,
                                "Exception: GalaxyPartitionController.PartitionArmActionOccured().  Exception Details: {0}", ex.Message);
                GalaxyServerHelper.WriteErrorLog(msg);
                GalaxyServerHelper.WriteTraceLog(msg);
            }
        }

        #region Implementation of IDisposable
        /// <summary>
        /// Used to dispose off Galaxy Partition Controller objects
        /// </summary>
        public void Dispose()
        {
        }

        #endregion
    }
}
