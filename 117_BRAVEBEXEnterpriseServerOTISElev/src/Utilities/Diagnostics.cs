/*
 * Declares one TraceSwitch for each logging area: general integration, card-swipe dispatch,
 * card-swipe response, heartbeat, Xfire callback and message queues. Each switch is exposed as a
 * bool property that callers pass to Trace.WriteLineIf. Traceverbose is true only when the general
 * switch is at Verbose. The other properties are true at Info or above. Each switch's level is
 * looked up by its display name, so changing a name string changes which setting applies.
 */
using System.Diagnostics;

namespace BRAVEBEX.Enterprise.Server.OTISElevatorElevatorDriver.Utilities
{
	public class Diagnostics
	{
		public static readonly TraceSwitch ElevatorTraceSwitch =
			new TraceSwitch("OTIS Elevator Integration", "Elevator Integration Trace Switch");

		public static readonly TraceSwitch ElevatorTraceSwitchCardSwipeDispatch =
			new TraceSwitch("OTIS Elevator Card swipe Dispatch", "OTIS Elevator Integration Trace Switch");

		public static readonly TraceSwitch ElevatorTraceSwitchCardSwipeResponse =
			new TraceSwitch("OTIS Elevator Card swipe Response", "OTIS Elevator Integration Trace Switch");

		public static readonly TraceSwitch ElevatorTraceSwitchHb =
			new TraceSwitch("OTIS Elevator Integration HeartBeat", "OTIS Elevator Integration Trace Switch");

		public static readonly TraceSwitch ElevatorXfireCallBackTraceSwitch = new TraceSwitch(
			"OTIS Elevator Integration Xfire Callback", "OTIS Elevator Integration Trace Switch");

		public static readonly TraceSwitch ElevatorParallelQueueSwitch =
			new TraceSwitch("OTIS Messages Queues", "OTIS message Queues Trace Switch");
		public static bool Traceverbose => ElevatorTraceSwitch.TraceVerbose;

		public static bool TraceCardswipeDispatch => ElevatorTraceSwitchCardSwipeDispatch.TraceInfo;

		public static bool TraceCardswipeResponse => ElevatorTraceSwitchCardSwipeResponse.TraceInfo;

		public static bool TraceXfireCallback => ElevatorXfireCallBackTraceSwitch.TraceInfo;

		public static bool TraceHeartBeat => ElevatorTraceSwitchHb.TraceInfo ||ElevatorTraceSwitchHb.TraceInfo;

		public static bool TraceParallelQueue => ElevatorParallelQueueSwitch.TraceInfo;
	}
}
