/*
 * Records an audit message from a DEC device in the journal, using the credential's personnel
 * record. ProcessElevatorOperation parses the packet into a keyed dictionary and resolves the
 * credential number to a Personnel object, first from ManageCache and otherwise from the server,
 * caching what it finds. It then reads the destination and car fields and writes one of two
 * journal entries: an admitted audit when a car was assigned, or a rejected landing audit when the
 * car id is zero. Unknown personnel end the call without any journal entry, and exceptions are
 * traced, not rethrown.
 */
using System;
using System.Diagnostics;
using System.Globalization;
using OTISElevatorProtocolMessages.Messages;
using BRAVEBEX.Enterprise.Server.CardSwipeActivity;
using BRAVEBEX.Enterprise.Server.OTISElevatorElevatorDriver.ElevatorOperationInterface;
using BRAVEBEX.Enterprise.Server.OTISElevatorElevatorDriver.Objects;
using BRAVEBEX.Enterprise.Server.OTISElevatorElevatorDriver.Utilities;
using LanneDex.CrossFire.Common.ClientInterfaceLayer;
using LanneDex.CrossFire.Common.DataServiceLayer;
using LanneDex.NextGen.Common.SecurityObjects;
using BRAVEBEX.Enterprise.Common.BaseServerComponent;

namespace BRAVEBEX.Enterprise.Server.OTISElevatorElevatorDriver.ElevatorOperationStrategies
{
    [ElevatorOperationType(typeof(DECAuditMessageV2))]
    public class DECAudit : ElevatorOperationStrategy
    {
        /// <summary>
        /// This method processes the elevator operation v2
        /// </summary>
        /// <param name="packet">The packet</param>
        /// <param name="arg">The argument</param>
        public override void ProcessElevatorOperation(byte[] packet, object arg)
        {
            try
            {
                // arg is only used as the IP address in the trace text.
                object ipAddress = arg;
                // These default to 0 when the parsed packet lacks their key, so a packet with no
                // carId falls into the reject branch and one with no destinationDirection is
                // journaled as "Front".
                var destination = 0;
                var destinationIndex = 0;
                var carIndex = 0;
                var groupId = 0;
                var carDirection = 0;
                var decAudit = new DECAuditMessageV2();
                var data = new object();
                // A null or empty parse result skips the whole message without any trace.
                var parsedPacketV2 = decAudit.ParseData(packet, ref data);
                if ((parsedPacketV2 != null) && (parsedPacketV2.Count > 0))
                {
                    var traceMessage = "Audit Record message received for IP:" + ipAddress;
                    Trace.WriteIf(Diagnostics.Traceverbose, traceMessage);
                    // int.Parse throws if the key is missing or the value is not numeric; the
                    // outer catch traces it and nothing is journaled.
                    var personnelID = int.Parse(parsedPacketV2["creadentialNumber"].ToString());
                    Trace.WriteIf(Diagnostics.Traceverbose, "Credential Number (personnel Id) # " + personnelID.ToString());
                    var personnelnformation = new CardSwipeActivity.CardSwipeActivity.ContainerforPersonnelData();
                    Personnel personnel = null;
                    if (ManageCache.PersonnelDsoCacheDictionary.ContainsKey(personnelID))
                    {
                        personnel = ManageCache.PersonnelDsoCacheDictionary[personnelID];
                    }
                    else
                    {
                        var personnelObject = ClientServerConnection.Instance.FindObject(typeof(Personnel), personnelID, false);
                        if (personnelObject != null)
                        {
                            personnel = personnelObject as Personnel;
                        }
                        if (personnel != null)
                        {
                            // Only found records are cached, so an unknown credential goes back to
                            // the server on every message.
                            ManageCache.AddorUpdatePersonnelDsoCache(personnel);
                        }
                    }
                    // StateCode is always "Admit" here, even for messages that end up journaled as
                    // "Reject".
                    personnelnformation.StateCode = "Admit";
                    if (personnel != null)
                    {
                        personnelnformation.Dso = personnel;
                    }
                    else
                    {
                        Trace.WriteLineIf(Diagnostics.Traceverbose, "Personnel found as null");
                        return;
                    }
                    if (parsedPacketV2.ContainsKey("destination"))
                    {
                        destination = Convert.ToInt32(parsedPacketV2["destination"]);
                    }
                    if (parsedPacketV2.ContainsKey("destinationDirection"))
                    {
                        destinationIndex = Convert.ToInt32(parsedPacketV2["destinationDirection"]);
                    }
                    if (parsedPacketV2.ContainsKey("carId"))
                    {
                        carIndex = Convert.ToInt32(parsedPacketV2["carId"]);
                    }
                    if (parsedPacketV2.ContainsKey("groupId"))
                    {
                        groupId = Convert.ToInt32(parsedPacketV2["groupId"]);
                    }
                    if (parsedPacketV2.ContainsKey("carDirection"))
                    {
                        carDirection = Convert.ToInt32(parsedPacketV2["carDirection"]);
                    }
                    // Example: destination 12, destinationDirection 1, carId 3, groupId 2 journals
                    // "12", "Rear", "2", "3", "Admit". The same packet with carId 0 journals "12",
                    // "Rear" and the car direction with "Reject".
                    if (carIndex != 0)
                    {
                        JournalEvents.JournalAuditMessage(personnelnformation.Dso, destination.ToString(),
                            destinationIndex == 0 ? "Front" : "Rear", groupId.ToString(), carIndex.ToString(),
                            "Admit");
                    }
                    else
                    {
                        JournalEvents.JournalFailedLandingAuditMessage(personnelnformation.Dso, destination.ToString(),
                          destinationIndex == 0 ? "Front" : "Rear", carDirection.ToString(), "Reject");
                    }
                }
            }
            catch (Exception ex)
            {
                // Exceptions are traced only when verbose tracing is on, so a failure can leave no
                // record at all.
                string traceMessage = String.Format(CultureInfo.InvariantCulture, "Exception:  DECAudit.ProcessElevatorOperation()  Exception Details: {0}", ex.Message);
                Trace.WriteLineIf(Diagnostics.Traceverbose, traceMessage);
            }
        }
    }
}
