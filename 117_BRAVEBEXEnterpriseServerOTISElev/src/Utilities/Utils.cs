/*
 * Declares two callback delegate types that return nothing: one takes a ParallelStatusQueueObject
 * to process a queued message, the other takes a SharedTimerMessage when a timer fires.
 */
using System.Net.Sockets;

using LanneDex.NextGen.Common.LogMessageFormats;
using LanneDex.CrossFire.Common.Core;
using LanneDex.NextGen.Common.SecurityObjectDefinitions;

using BRAVEBEX.Enterprise.Elevator.Common;

using BRAVEBEX.Enterprise.Server.OTISElevatorElevatorDriver.Objects;

namespace BRAVEBEX.Enterprise.Server.OTISElevatorElevatorDriver.Utilities
{
    public delegate void ProcessQueueMessage(ParallelStatusQueueObject objQueueObject);
    public delegate void SharedTimerMessageCallBack(SharedTimerMessage objecTimerMessage);
}
