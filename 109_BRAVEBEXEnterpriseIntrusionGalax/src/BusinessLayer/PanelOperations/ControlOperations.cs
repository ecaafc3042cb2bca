/*
 * Turns operator control requests for a Galaxy panel into panel commands: zone bypass and bypass
 * reset, area arm and disarm, output active and inactive, and raw keypad input. Most methods first
 * raise an empty LCD update in virtual keypad mode. They then build a parameter dictionary keyed
 * by AccountNumber plus a list key, call InitiatePanelComm, and read isOnline. When online, the
 * FunctionInfo from FormGalaxyCommand goes into the controller's transaction queue. When offline,
 * a failure entry is written to the journal instead. The group variants bucket numbers by range,
 * sort each bucket, and send or journal it in chunks of at most sendLimit.
 */
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using GalaxyProtocolLibrary.Common;
using System;

namespace BRAVEBEX.Enterprise.Intrusion.Galaxy.Server.ServerComponent.BusinessLayer.PanelOperations
{
    /// <summary>
    /// The only state is sendLimit, which nothing changes, and every method takes the controller it
    /// acts on, so one instance can serve calls for several panels.
    /// </summary>
    internal class ControlOperations
    {
        /// <summary>
        /// Largest count of numbers carried by one group command. The group methods step through
        /// each sorted bucket by this amount, so 19 zones in one bucket go out as chunks of 8, 8
        /// and 3. The full-chunk branches allocate arrays of the literal size 8, which matches this
        /// value.
        /// </summary>
        private int sendLimit = 8;
        /// <summary>
        /// Sends a single zone number, not an array, under ZoneNumberList. Offline, it journals
        /// BypassInputFailed against the zone record instead.
        /// </summary>
        internal void BypassZone(GalaxyPanelController controller, int zoneNumber)
        {
            // In virtual keypad mode an LCD update with empty text is raised before anything is
            // sent or journaled.
            if (controller.virtualKeypadMode) controller.RaiseLcdUpadateEvent("", true);
            Dictionary<string, Object> parameters = new Dictionary<string, object>()
                {
                    {"AccountNumber", controller.AccountNumber},
                    {"ZoneNumberList", zoneNumber}
                };
            // isOnline is read only after InitiatePanelComm has run, so the online or offline
            // choice reflects the controller state after that call.
            controller.InitiatePanelComm();
            if (controller.isOnline)
            {
                FunctionInfo funcInfo = controller.FormGalaxyCommand(CommandType.BypassZoneCommand, parameters);
                controller.InsertIntoTransactionQueue(funcInfo, 0);
            }
            else
            {
                // Offline, no command is built. The zone record is found by zone index and
                // PanelGuid, and if no record matches, nothing is journaled and the request ends
                // silently.
                var galaxyZone = ServerComponentKnownObjects.Instance.GalaxyPersistenceLayerProvider.Zone.FindZoneByZoneIndexAndPanelGuid(zoneNumber, controller.PanelGuid);
                if (galaxyZone != null) GalaxyServerComponent.GalaxyJournalHelperObject.JournalZoneStatusActivity(galaxyZone, Properties.Resources.JournalLogStateSubCode_BypassInputFailed, JournalType.Zone);
            }
        }

        /// <summary>
        /// A null array throws at the foreach. An empty array creates no buckets, so nothing is
        /// sent or journaled, although InitiatePanelComm still runs.
        /// </summary>
        internal void GroupBypassZone(GalaxyPanelController controller, int[] zoneNumbers)
        {
            if (controller.virtualKeypadMode) controller.RaiseLcdUpadateEvent("", true);
            // The outer key is always controller.PanelObjectId, so this holds at most one entry;
            // the inner key is the range bucket computed below.
            Dictionary<int, Dictionary<int, List<int>>> groupingByPanelAndExpander = new Dictionary<int, Dictionary<int, List<int>>>();
            foreach (var zn in zoneNumbers)
            {
                // Integer division buckets zones in ranges of 128: zones 0 to 127 give 0, 128 to
                // 255 give 1, and zone 130 gives 1. A chunk therefore never mixes zones from
                // different 128 ranges.
                int groupId = (zn / 128);
                if (!groupingByPanelAndExpander.ContainsKey(controller.PanelObjectId))
                {
                    groupingByPanelAndExpander[controller.PanelObjectId] = new Dictionary<int, List<int>>();
                }
                if (!groupingByPanelAndExpander[controller.PanelObjectId].ContainsKey(groupId))
                {
                    groupingByPanelAndExpander[controller.PanelObjectId].Add(groupId, new List<int>());
                }
                groupingByPanelAndExpander[controller.PanelObjectId][groupId].Add(zn);
            }
            // Called once for the whole batch, after grouping and before the first chunk.
            controller.InitiatePanelComm();
            foreach (var panel in groupingByPanelAndExpander.Keys)
            {
                foreach (var expander in groupingByPanelAndExpander[panel].Keys)
                {
                    var zoneNumberList = groupingByPanelAndExpander[panel][expander];
                    // Sorted in place so each chunk holds ascending numbers. Duplicates are kept,
                    // so a zone passed twice takes two slots.
                    zoneNumberList.Sort();
                    int i = 0;
                    while (i < zoneNumberList.Count)
                    {
                        int[] array;
                        // Tail chunk. With 19 zones, i=0 and i=8 take 8 each (0+8 and 8+8 do not
                        // exceed 19), and i=16 gives 24>19, so the last array holds the 3
                        // remaining zones.
                        if ((i + sendLimit) > zoneNumberList.Count)
                        {
                            array = new int[(zoneNumberList.Count - i)];
                            zoneNumberList.CopyTo(i, array, 0, zoneNumberList.Count - i);
                        }
                        else
                        {
                            array = new int[8];
                            zoneNumberList.CopyTo(i, array, 0, sendLimit);
                        }
                        Dictionary<string, Object> parameters = new Dictionary<string, object>()
                        {
                            {"AccountNumber", controller.AccountNumber},
                            {"ZoneNumberList", array}
                        };
                        // isOnline is read per chunk, so if it changes mid-loop, earlier chunks
                        // may be queued and later ones journaled.
                        if (controller.isOnline)
                        {
                            FunctionInfo funcInfo = controller.FormGalaxyCommand(CommandType.GroupBypassZoneCommand, parameters);
                            controller.InsertIntoTransactionQueue(funcInfo, 0);
                        }
                        else
                        {
                            // Lists the chunk's numbers for the journal text; zones 3, 5 and 9
                            // give " Zone Index 3,5,9" appended to the failure sub-code.
                            var comment = " Zone Index " + string.Join(",", array);
                            // The failure is journaled against the panel, not the individual
                            // zones, and the panel is looked up again for every offline chunk;
                            // with no panel record, nothing is logged.
                            var galaxyPanel = ServerComponentKnownObjects.Instance.GalaxyPersistenceLayerProvider.Panel.FindPanelByObjectId(controller.PanelObjectId);
                            if (galaxyPanel != null)
                                GalaxyServerComponent.GalaxyJournalHelperObject.JournalGroupCommandActivity(galaxyPanel, Properties.Resources.JournalLogStateSubCode_BypassInputFailed + comment, JournalType.Panel);
                        }
                        // Advances by a whole chunk; the loop ends once i reaches or passes Count,
                        // so the tail chunk is never re-sent.
                        i += sendLimit;
                    }
                }
            }

        }
        /// <summary>
        /// Same flow as BypassZone, but it sends ResetBypassedZoneCommand and journals
        /// ResetBypassedInputFailed when offline.
        /// </summary>
        internal void ResetZone(GalaxyPanelController controller, int zoneNumber)
        {
            if (controller.virtualKeypadMode) controller.RaiseLcdUpadateEvent("", true);
            Dictionary<string, Object> parameters = new Dictionary<string, object>()
                {
                    {"AccountNumber", controller.AccountNumber},
                    {"ZoneNumberList", zoneNumber}
                };
            controller.InitiatePanelComm();
            if (controller.isOnline)
            {
                FunctionInfo funcInfo = controller.FormGalaxyCommand(CommandType.ResetBypassedZoneCommand, parameters);
                controller.InsertIntoTransactionQueue(funcInfo, 0);
            }
            else
            {
                var galaxyZone = ServerComponentKnownObjects.Instance.GalaxyPersistenceLayerProvider.Zone.FindZoneByZoneIndexAndPanelGuid(zoneNumber, controller.PanelGuid);
                if (galaxyZone != null) GalaxyServerComponent.GalaxyJournalHelperObject.JournalZoneStatusActivity(galaxyZone, Properties.Resources.JournalLogStateSubCode_ResetBypassedInputFailed, JournalType.Zone);
            }
        }

        /// <summary>
        /// Same grouping and chunking as GroupBypassZone: buckets of 128 zones and chunks of
        /// sendLimit. It sends GroupResetBypassedZoneCommand, or journals ResetBypassedInputFailed
        /// per chunk when offline.
        /// </summary>
        internal void GroupResetZone(GalaxyPanelController controller, int[] zoneNumbers)
        {
            if (controller.virtualKeypadMode) controller.RaiseLcdUpadateEvent("", true);
            Dictionary<int, Dictionary<int, List<int>>> groupingByPanelAndExpander = new Dictionary<int, Dictionary<int, List<int>>>();
            foreach (var zn in zoneNumbers)
            {
                // Zones 0 to 127 fall in bucket 0, 128 to 255 in bucket 1.
                int groupId = (zn / 128);
                if (!groupingByPanelAndExpander.ContainsKey(controller.PanelObjectId))
                {
                    groupingByPanelAndExpander[controller.PanelObjectId] = new Dictionary<int, List<int>>();
                }
                if (!groupingByPanelAndExpander[controller.PanelObjectId].ContainsKey(groupId))
                {
                    groupingByPanelAndExpander[controller.PanelObjectId].Add(groupId, new List<int>());
                }
                groupingByPanelAndExpander[controller.PanelObjectId][groupId].Add(zn);
            }
            controller.InitiatePanelComm();
            foreach (var panel in groupingByPanelAndExpander.Keys)
            {
                foreach (var expander in groupingByPanelAndExpander[panel].Keys)
                {
                    var zoneNumberList = groupingByPanelAndExpander[panel][expander];
                    zoneNumberList.Sort();
                    int i = 0;
                    while (i < zoneNumberList.Count)
                    {
                        int[] array;
                        if ((i + sendLimit) > zoneNumberList.Count)
                        {
                            array = new int[(zoneNumberList.Count - i)];
                            zoneNumberList.CopyTo(i, array, 0, zoneNumberList.Count - i);
                        }
                        else
                        {
                            array = new int[8];
                            zoneNumberList.CopyTo(i, array, 0, sendLimit);
                        }
                        Dictionary<string, Object> parameters = new Dictionary<string, object>()
                        {
                            {"AccountNumber", controller.AccountNumber},
                            {"ZoneNumberList", array}
                        };
                        if (controller.isOnline)
                        {
                            // Each chunk becomes its own queued command, so a bucket of 19 zones
                            // queues three commands.
                            FunctionInfo funcInfo = controller.FormGalaxyCommand(CommandType.GroupResetBypassedZoneCommand, parameters);
                            controller.InsertIntoTransactionQueue(funcInfo, 0);
                        }
                        else
                        {
                            var comment = " Zone Index " + string.Join(",", array);
                            var galaxyPanel = ServerComponentKnownObjects.Instance.GalaxyPersistenceLayerProvider.Panel.FindPanelByObjectId(controller.PanelObjectId);
                            if (galaxyPanel != null)
                                GalaxyServerComponent.GalaxyJournalHelperObject.JournalGroupCommandActivity(galaxyPanel, Properties.Resources.JournalLogStateSubCode_ResetBypassedInputFailed + comment, JournalType.Panel);
                        }
                        i += sendLimit;
                    }
                }
            }
        }
        /// <param name="controller">Details: Panel controller</param>
        /// <param name="areaNumber">Details:corresponds to how many 'Areas' have been defined on panel.</param>
        /// <param name="armMode">Details: DisArm disarms the area, any other mode fully arms it</param>
        internal void PartitionArmDisarmAction(GalaxyPanelController controller, int areaNumber, ArmMode armMode)
        {
            if (controller.virtualKeypadMode) controller.RaiseLcdUpadateEvent("", true);
            // The area is sent as a string of the number minus one, a slash, and the number
            // itself: area 3 gives "2/3" and area 1 gives "0/1". Invariant culture keeps the
            // digits plain whatever the server locale.
            int PartNo = areaNumber - 1;
            string noPart = PartNo.ToString(CultureInfo.InvariantCulture) + "/" + areaNumber.ToString(CultureInfo.InvariantCulture);
            Dictionary<string, Object> parameters = new Dictionary<string, object>()
                {
                    {"AccountNumber", controller.AccountNumber},
                    {"AreaNumberList", noPart}
                };
            controller.InitiatePanelComm();
            if (controller.isOnline)
            {
                FunctionInfo funcInfo;
                // Only DisArm selects the disarm command; every other ArmMode value arms.
                if (armMode == ArmMode.DisArm)
                {
                    funcInfo = controller.FormGalaxyCommand(CommandType.DisarmSystemCommand, parameters);

                }
                else
                {
                    funcInfo = controller.FormGalaxyCommand(CommandType.ArmSystemCommand, parameters);
                }
                controller.InsertIntoTransactionQueue(funcInfo, 0);
            }
            else
            {
                // The offline lookup uses areaNumber itself, not the minus-one PartNo sent to the
                // panel.
                var galaxyPartition = ServerComponentKnownObjects.Instance.GalaxyPersistenceLayerProvider.Area.FindPartitionByPartitionNumberAndPanelGuid(areaNumber, controller.PanelGuid);
                if (galaxyPartition != null) GalaxyServerComponent.GalaxyJournalHelperObject.JournalAreaStatusActivity(galaxyPartition, armMode == ArmMode.DisArm ? Server.ServerComponent.Properties.Resources.JournalLogStateSubCode_DisarmSystemFailed : Server.ServerComponent.Properties.Resources.JournalLogStateSubCode_ArmSystemFailed, JournalType.Partition);
            }
        }

        /// <summary>
        /// Group arm or disarm with areas bucketed in ranges of 8. Unlike the single-area method,
        /// the numbers are sent as an int array without the minus-one string form.
        /// </summary>
        internal void PartitionGroupArmDisarmAction(GalaxyPanelController controller, int[] areaNumbers, ArmMode armMode)
        {
            if (controller.virtualKeypadMode) controller.RaiseLcdUpadateEvent("", true);
            Dictionary<int, Dictionary<int, List<int>>> groupingByPanelAndExpander = new Dictionary<int, Dictionary<int, List<int>>>();
            foreach (var Area in areaNumbers)
            {
                // Area 9 gives bucket 1 and areas 0 to 7 give bucket 0. A bucket of distinct areas
                // holds at most 8, so with sendLimit 8 each bucket goes out as one chunk unless
                // duplicates push it past 8.
                int groupId = (Area / 8);
                if (!groupingByPanelAndExpander.ContainsKey(controller.PanelObjectId))
                {
                    groupingByPanelAndExpander[controller.PanelObjectId] = new Dictionary<int, List<int>>();
                }
                if (!groupingByPanelAndExpander[controller.PanelObjectId].ContainsKey(groupId))
                {
                    groupingByPanelAndExpander[controller.PanelObjectId].Add(groupId, new List<int>());
                }
                groupingByPanelAndExpander[controller.PanelObjectId][groupId].Add(Area);
            }
            controller.InitiatePanelComm();
            foreach (var panel in groupingByPanelAndExpander.Keys)
            {
                foreach (var expander in groupingByPanelAndExpander[panel].Keys)
                {
                    var zoneNumberList = groupingByPanelAndExpander[panel][expander];
                    zoneNumberList.Sort();
                    int i = 0;
                    while (i < zoneNumberList.Count)
                    {
                        int[] array;
                        if ((i + sendLimit) > zoneNumberList.Count)
                        {
                            array = new int[(zoneNumberList.Count - i)];
                            zoneNumberList.CopyTo(i, array, 0, zoneNumberList.Count - i);
                        }
                        else
                        {
                            array = new int[8];
                            zoneNumberList.CopyTo(i, array, 0, sendLimit);
                        }
                        Dictionary<string, Object> parameters = new Dictionary<string, object>()
                        {
                            {"AccountNumber", controller.AccountNumber},
                            {"AreaNumberList", array}
                        };
                        if (controller.isOnline)
                        {
                            FunctionInfo funcInfo;
                            // The same arm mode applies to every chunk of the call.
                            if (armMode == ArmMode.DisArm)
                                funcInfo = controller.FormGalaxyCommand(CommandType.GroupDisarmSystemCommand, parameters);
                            else
                                funcInfo = controller.FormGalaxyCommand(CommandType.GroupArmSystemCommand, parameters);
                            controller.InsertIntoTransactionQueue(funcInfo, 0);
                        }
                        else
                        {
                            // Areas 1 and 2 give " Partition Number 1,2" appended to the arm or
                            // disarm failure sub-code.
                            var comment = " Partition Number " + string.Join(",", array);
                            var galaxyPanel = ServerComponentKnownObjects.Instance.GalaxyPersistenceLayerProvider.Panel.FindPanelByObjectId(controller.PanelObjectId);
                            if (galaxyPanel != null)
                                GalaxyServerComponent.GalaxyJournalHelperObject.JournalGroupCommandActivity(galaxyPanel, armMode == ArmMode.DisArm ? Server.ServerComponent.Properties.Resources.JournalLogStateSubCode_DisarmSystemFailed + comment : Server.ServerComponent.Properties.Resources.JournalLogStateSubCode_ArmSystemFailed + comment, JournalType.Panel);
                        }
                        i += sendLimit;
                    }
                }
            }
        }
        /// <param name="controller">Details: Panel controller</param>
        /// <param name="outputId">Details: Output id</param>
        /// <param name="active">Details: true = active else inactive</param>
        internal void OutputActiveInactiveAction(GalaxyPanelController controller, int outputId, bool active)
        {
            // Only this method catches exceptions. Failures in lookup or command building are
            // written to both the error and trace logs and are not rethrown, while the other
            // methods let exceptions reach the caller.
            try
            {
                if (controller.virtualKeypadMode) controller.RaiseLcdUpadateEvent("", true);
                Dictionary<string, Object> parameters = new Dictionary<string, object>()
                {
                    {"AccountNumber", controller.AccountNumber},
                    {"OutputNumberList", outputId}
                };
                controller.InitiatePanelComm();
                if (controller.isOnline)
                {
                    // active true selects OutputActiveCommand, and false selects
                    // OutputInActiveCommand.
                    FunctionInfo funcInfo = active ? controller.FormGalaxyCommand(CommandType.OutputActiveCommand, parameters) : controller.FormGalaxyCommand(CommandType.OutputInActiveCommand, parameters);
                    controller.InsertIntoTransactionQueue(funcInfo, 0);
                }
                else
                {
                    // Outputs are looked up by output index and PanelObjectId, whereas zones and
                    // areas use PanelGuid.
                    var galaxyOutput = ServerComponentKnownObjects.Instance.GalaxyPersistenceLayerProvider.Output.FindOutputObjectByOutputIndexAndDeviceId(outputId, controller.PanelObjectId);   
                    if (galaxyOutput != null) GalaxyServerComponent.GalaxyJournalHelperObject.JournalOutputFailActivity(galaxyOutput, active ? Server.ServerComponent.Properties.Resources.JournalLogStateSubCode_OutputActiveFailed : Server.ServerComponent.Properties.Resources.JournalLogStateSubCode_OutputInactiveFailed, JournalType.Output);
                }
            }
            catch (Exception ex)
            {
                var msg = string.Format(CultureInfo.InvariantCulture, "Exception: ControlOperations.OutputActiveInactiveAction().  Exception Details: {0}", ex.Message);
                GalaxyServerHelper.WriteErrorLog(msg);
                GalaxyServerHelper.WriteTraceLog(msg);
            }
        }
        /// <summary>
        /// Group output switching with outputs bucketed in ranges of 64, chunked by sendLimit, with
        /// no exception handling.
        /// </summary>
        internal void GropupOutputActiveInactiveAction(GalaxyPanelController controller, int[] outputNumbers, bool active)
        {
            if (controller.virtualKeypadMode) controller.RaiseLcdUpadateEvent("", true);
            Dictionary<int, Dictionary<int, List<int>>> groupingByPanelAndExpander = new Dictionary<int, Dictionary<int, List<int>>>();
            foreach (var output in outputNumbers)
            {
                // Output 70 gives bucket 1, and outputs 0 to 63 give bucket 0.
                int groupId = (output / 64);
                if (!groupingByPanelAndExpander.ContainsKey(controller.PanelObjectId))
                {
                    groupingByPanelAndExpander[controller.PanelObjectId] = new Dictionary<int, List<int>>();
                }
                if (!groupingByPanelAndExpander[controller.PanelObjectId].ContainsKey(groupId))
                {
                    groupingByPanelAndExpander[controller.PanelObjectId].Add(groupId, new List<int>());
                }
                groupingByPanelAndExpander[controller.PanelObjectId][groupId].Add(output);
            }
            controller.InitiatePanelComm();
            foreach (var panel in groupingByPanelAndExpander.Keys)
            {
                foreach (var expander in groupingByPanelAndExpander[panel].Keys)
                {
                    var zoneNumberList = groupingByPanelAndExpander[panel][expander];
                    zoneNumberList.Sort();
                    int i = 0;
                    while (i < zoneNumberList.Count)
                    {
                        int[] array;
                        if ((i + sendLimit) > zoneNumberList.Count)
                        {
                            array = new int[(zoneNumberList.Count - i)];
                            zoneNumberList.CopyTo(i, array, 0, zoneNumberList.Count - i);
                        }
                        else
                        {
                            array = new int[8];
                            zoneNumberList.CopyTo(i, array, 0, sendLimit);
                        }
                        Dictionary<string, Object> parameters = new Dictionary<string, object>()
                        {
                            {"AccountNumber", controller.AccountNumber},
                            {"OutputNumberList", array}
                        };
                        if (controller.isOnline)
                        {
                            FunctionInfo funcInfo = active ? controller.FormGalaxyCommand(CommandType.GroupOutputActiveCommand, parameters) : controller.FormGalaxyCommand(CommandType.GroupOutputInActiveCommand, parameters);
                            controller.InsertIntoTransactionQueue(funcInfo, 0);
                        }
                        else
                        {
                            // Outputs 4 and 6 give " Output Index 4,6" appended to the active or
                            // inactive failure sub-code.
                            var comment = " Output Index " + string.Join(",", array);
                            var galaxyPanel = ServerComponentKnownObjects.Instance.GalaxyPersistenceLayerProvider.Panel.FindPanelByObjectId(controller.PanelObjectId);
                            if (galaxyPanel != null)
                                GalaxyServerComponent.GalaxyJournalHelperObject.JournalGroupCommandActivity(galaxyPanel, active ? Server.ServerComponent.Properties.Resources.JournalLogStateSubCode_OutputActiveFailed + comment : Server.ServerComponent.Properties.Resources.JournalLogStateSubCode_OutputInactiveFailed + comment, JournalType.Panel);
                        }
                        // Moves to the next chunk of at most sendLimit outputs.
                        i += sendLimit;
                    }
                }
            }
        }
        /// <summary>
        /// Passes the keypad text through unchanged under SendKeyPadCommand. It skips the LCD
        /// update, the InitiatePanelComm call and the isOnline check used by the other methods, and
        /// has no offline journaling.
        /// </summary>
        internal void SendKeyPadCommand(GalaxyPanelController controller,string command)
        {
            Dictionary<string, Object> parameters = new Dictionary<string, object>()
                {
                    {"AccountNumber", controller.AccountNumber},
                    {"SendKeyPadCommand", command}
                };
            controller.SendKeyPadCommand(CommandType.KeypadCommand, parameters);
        }
    }
}
