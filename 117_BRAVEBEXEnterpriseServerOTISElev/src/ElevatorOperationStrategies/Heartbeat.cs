using System;
using System.Collections.Generic;
using System.Collections.Concurrent;
using System.Diagnostics;
using System.Linq;
using System.Net;
using System.Globalization;

using LanneDex.CrossFire.Common.DataServiceLayer;

using OTISElevatorProtocolMessages.Messages;
using BRAVEBEX.Enterprise.Server.OTISElevatorElevatorDriver.CommunicationManager;
using BRAVEBEX.Enterprise.Server.OTISElevatorElevatorDriver.ElevatorOperationInterface;
using BRAVEBEX.Enterprise.Server.OTISElevatorElevatorDriver.Objects;
using BRAVEBEX.Enterprise.Server.OTISElevatorElevatorDriver.Utilities;
using BRAVEBEX.Enterprise.Common.OTISObjects.Objects;

using MonotonicClockLibrary;


using MessageContracts = BRAVEBEX.Intrusion.Common.JournalMessageContract;

namespace BRAVEBEX.Enterprise.Server.OTISElevatorElevatorDriver.ElevatorOperationStrategies
{
    /// <summary>
    /// Class for handling heartbeat data.
    /// Concurrent ensures that the resource is never locked and the most current data available is used at all times.
    /// </summary>
    [ElevatorOperationType(typeof(HeartBeatV2))]
    public class Heartbeat : ElevatorOperationStrategy
    {
        /// <summary>
        /// Strategy change overridden from the base class this function is called after every interpret result has been completed.
        /// </summary>
        /// <param name="packet">Result of the interpret class method invocation.</param>
        /// <param name="arg">Arguments such as IPEndpoint and ESManagedElementA .</param>
        public override void ProcessElevatorOperation(byte[] packet, object arg)
        {
            // Any failure below, including a missing dictionary key, a bad cast or an unknown
            // ObjectID, is logged and swallowed, so one bad heartbeat never stops the receiver.
            try
            {
                // A null argument means the heartbeat is silently ignored; nothing is logged.
                if (arg != null)
                {
                    // The caller must pass a Dictionary<object, object> holding "IPADDRESS" and
                    // "ESCollection"; a missing key throws and lands in the catch below.
                    Dictionary<object, object> szServerInfo = (Dictionary<object, object>)arg;

                    IPEndPoint clientEndPoint = (IPEndPoint)szServerInfo["IPADDRESS"];
                    ConcurrentDictionary<int, ElevatorSystem> dicElevatorSystemColn = (ConcurrentDictionary<int, ElevatorSystem>)szServerInfo["ESCollection"];

                    // The sender's IP address alone decides which elevator system the heartbeat
                    // belongs to.
                    if (clientEndPoint != null)
                    {
                        // The primary address is checked first, so if one address matches both a
                        // primary and a backup entry, the heartbeat counts as primary.
                        OTISES objEs = ElevatorSystemObject.FindElevatorSystemObjecByIpAddressPrimary(clientEndPoint.Address.ToString());
                        // A disabled system found by its primary address still falls through to
                        // the backup lookup.
                        if (objEs != null && objEs.Enabled)
                        {
                            //update the server link time
                            if (dicElevatorSystemColn != null)
                            {
                                // The indexer throws if ObjectID is not in the collection, and the
                                // online status below is then not updated.
                                dicElevatorSystemColn[objEs.ObjectID].LastHbRxedTimeServerA = MonotonicClockTimeSpan.Now();
                            }
                            //We know we have the correct ES and so we should set it to online.
                            if (objEs.CommunicationStatus != CommunicationStateEnum.Online)
                            {
                                // Called only on a state change, so repeated heartbeats from an
                                // online system do not set the status again.
                                ElevatorSystemObject.SetOnlineStatus(objEs, CommunicationStateEnum.Online,
                                            ElevatorSystemObject.ElevatorServerType.Primary);
                            }
                        }
                        else
                        {
                            // Reached when no enabled system has this primary address; the same
                            // address is then tried as a backup server.
                            OTISES objEssecondary = ElevatorSystemObject.FindElevatorSystemObjecByIpAddressBackup(clientEndPoint.Address.ToString());
                            // We are authenticating the Heartbeat message comes from other ES as well
                            if (objEssecondary != null && objEssecondary.Enabled)
                            {
                                //update the server link time
                                if (dicElevatorSystemColn != null)
                                {
                                    // Backup heartbeats go in the B timestamp, kept apart from the
                                    // primary's A timestamp.
                                    dicElevatorSystemColn[objEssecondary.ObjectID].LastHbRxedTimeServerB = MonotonicClockTimeSpan.Now();
                                }
                                //We know we have the correct ES and so we should set it to online.
                                if (objEssecondary.CommunicationStatus != CommunicationStateEnum.Online)
                                {
                                    // The status is marked as coming from the backup server,
                                    // unlike the primary branch above.
                                    ElevatorSystemObject.SetOnlineStatus(objEssecondary, CommunicationStateEnum.Online,
                                                ElevatorSystemObject.ElevatorServerType.Backup);
                                }
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // Only ex.Message is logged; the stack trace is not recorded.
                string traceMsg = string.Format(CultureInfo.InvariantCulture,
                    "Exception:  HeartBeat strategy  Exception Details: {0}", ex.Message);
                ElevatorDriver.ErrorHandler.WriteLogEntry(traceMsg, EventLogEntryType.Error);
                // The same text also goes to trace output, but only when verbose tracing is on.
                Trace.WriteLineIf(Diagnostics.Traceverbose, traceMsg);
            }
        }
    }
}
