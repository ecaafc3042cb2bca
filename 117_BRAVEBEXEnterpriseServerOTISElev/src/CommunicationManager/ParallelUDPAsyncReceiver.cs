using System;
using System.Diagnostics.CodeAnalysis;
using System.Net.Sockets;
using System.Runtime.CompilerServices;

using LanneDex.CrossFire.Common.DataServiceLayer;
using LanneDex.NextGen.Common.SecurityObjectDefinitions;




using static BRAVEBEX.Enterprise.Elevator.Common.Enums;

using BRAVEBEX.Enterprise.Server.ConcurrentTaskLibrary;
using BRAVEBEX.Enterprise.Server.OTISElevatorElevatorDriver.Utilities;

using MessageContracts = BRAVEBEX.Intrusion.Common.JournalMessageContract;
using BRAVEBEX.Enterprise.Server.OTISElevatorElevatorDriver.Objects;

namespace BRAVEBEX.Enterprise.Server.OTISElevatorElevatorDriver.CommunicationManager
{
    /// <summary>
    /// This enum specifies the DType of messages sent to the strategy module.
    /// </summary>
    public enum MessageObjectType
    {
        /// <summary>
        /// The receiver passes one of these kinds with each packet so the right handler is chosen.
        /// </summary>
        Heartbeat,
        /// <summary>
        /// This kind is for cryptographic messages.
        /// </summary>
        DesUnicast,//it is for cryptomessage
        DECUnicast,
    }
    /// <summary>
    /// Delegate for hanling data receipt events.
    /// </summary>
    public delegate void HandlerDataReceived(Object source, byte[] rxData, int size, MessageObjectType message, bool encryption);

}
