/*
 * Registers and connects the Windows performance counters for the elevator server.
 * CreatePerformanceCounters deletes any existing "Jalvaro Elevator System" category and recreates
 * it with several counters: a card-swipe rate, a queue counter, and timer/base pairs for network,
 * CPU-and-database and TAT durations, for both call-type and synchronization work.
 * UsePerformanceCounters then fills the static properties with writable counter objects bound to
 * those names on the local machine. The category must exist before any counter is first read or
 * written, because a PerformanceCounter only binds to its category on first use. Both methods log
 * an ArgumentException through Helper.WriteTraceLog and let other exceptions through.
 */
using System;
using System.Diagnostics;
using System.Globalization;

namespace BRAVEBEX.Enterprise.Elevator.Jalvaro.Server.ServerComponent {
	/// <summary>
	/// Static holders for the counters of the "Jalvaro Elevator System" category.
	/// CreatePerformanceCounters defines the category and UsePerformanceCounters configures these
	/// instances, so the counter names in both methods must stay identical.
	/// </summary>
	public static class PerformanceCounters {
		/// <summary>
		/// Rate counter: Windows divides the increments made between two samples by the seconds
		/// between them, so 30 increments over a 10 s interval read as 3 swipes per second.
		/// </summary>
		public static PerformanceCounter CardSwipesPerSecond { get; set; }

		/// <summary>
		/// AverageTimer32 numerator; it reads as an average only together with the
		/// AverageDurationBaseForGroupFetchForCallType base defined right after it in
		/// CreatePerformanceCounters.
		/// </summary>
		public static PerformanceCounter NetworkPerformanceAggregateForCallType { get; set; }

		/// <summary>
		/// Despite its name, this is the divisor for NetworkPerformanceAggregateForCallType. The
		/// displayed value is the timer's tick delta over the system frequency, divided by this
		/// counter's delta. For example, 0.6 s of ticks against 3 increments here reads 0.2 s.
		/// </summary>
		public static PerformanceCounter AverageDurationBaseForGroupFetchForCallType { get; set; }

		/// <summary>
		/// Numerator of the call-type CPU and database average; it is divided by
		/// AverageDurationBaseForCpuDatabaseCallType.
		/// </summary>
		public static PerformanceCounter CpuDatabasePerformanceAggregateForCallType { get; set; }

		public static PerformanceCounter AverageDurationBaseForCpuDatabaseCallType { get; set; }

		/// <summary>
		/// Numerator of the call-type TAT average; it is divided by
		/// AverageDurationBaseForTatCallType.
		/// </summary>
		public static PerformanceCounter TatPerformanceAggregateCallType { get; set; }

		public static PerformanceCounter AverageDurationBaseForTatCallType { get; set; }

		/// <summary>
		/// NumberOfItems64 shows its raw 64-bit value with no rate or averaging, so a sample reads
		/// whatever was last set, incremented or decremented.
		/// </summary>
		public static PerformanceCounter ProcessQueueCounter { get; set; }

		/// <summary>
		/// Synchronization counterpart of the call-type network timer; it is divided by
		/// AverageDurationBaseForPersonFetchForSync.
		/// </summary>
		public static PerformanceCounter NetworkPerformanceAggregateForSync { get; set; }

		public static PerformanceCounter AverageDurationBaseForPersonFetchForSync { get; set; }

		/// <summary>
		/// Numerator of the synchronization CPU and database average; it is divided by
		/// AverageDurationBaseForCpuDatabaseForSync.
		/// </summary>
		public static PerformanceCounter CpuDatabasePerformanceAggregateForSync { get; set; }

		public static PerformanceCounter AverageDurationBaseForCpuDatabaseForSync { get; set; }

		/// <summary>
		/// Numerator of the synchronization TAT average; it is divided by
		/// AverageDurationBaseForTatForSync.
		/// </summary>
		public static PerformanceCounter TatPerformanceAggregateForSync { get; set; }

		public static PerformanceCounter AverageDurationBaseForTatForSync { get; set; }

		/// <summary>
		/// Rebuilds the category from scratch, because counters cannot be added to a category that
		/// already exists. Running it discards the old definition together with any values held
		/// under it.
		/// </summary>
		public static void CreatePerformanceCounters() {
			try {
				// Create fails when the category already exists, so any previous definition is
				// removed first.
				if (PerformanceCounterCategory.Exists("Jalvaro Elevator System")) {
					PerformanceCounterCategory.Delete("Jalvaro Elevator System");
				}

				// Order in this collection matters: Windows pairs each AverageBase entry with the
				// AverageTimer32 entry directly before it.
				var col = new CounterCreationDataCollection();
				var dataForCardSwipesCounter = new CounterCreationData
													{
														CounterName = "# of card swipes / sec",
														CounterHelp = "Number of cards swiped per second",
														CounterType = PerformanceCounterType.RateOfCountsPerSecond32
													};
				col.Add(dataForCardSwipesCounter);

				//Event Server CallType
				var dataForNetworkPerformanceAggregateForCallTypeCounter = new CounterCreationData
													{
														CounterName = "Call Type - Network Performance Aggregate",
														CounterHelp = "Network Performance Aggregate",
														CounterType = PerformanceCounterType.AverageTimer32
													};
				col.Add(dataForNetworkPerformanceAggregateForCallTypeCounter);

				// Base for the network timer added just before it; its help text speaks of
				// dispatch time, but it supplies the divisor of that timer's average.
				var dataForAverageDurationBaseForGroupFetchForCallTypeCounter = new CounterCreationData
													{
														CounterName = "Call Type - average time of dispatch",
														CounterHelp = "Average time of dispatch",
														CounterType = PerformanceCounterType.AverageBase
													};
				col.Add(dataForAverageDurationBaseForGroupFetchForCallTypeCounter);

				var dataForCpuDatabasePerformanceAggregateForCallTypeCounter = new CounterCreationData
				{
					CounterName = "Call Type - CPU & Database Performance Aggregate",
					CounterHelp = "CPU & Database Performance Aggregate",
					CounterType = PerformanceCounterType.AverageTimer32
				};
				col.Add(dataForCpuDatabasePerformanceAggregateForCallTypeCounter);

				var dataForAverageDurationBaseForCpuDatabaseCallTypeCounter = new CounterCreationData
				{
					CounterName = "Call Type - average time for CPU DB base",
					CounterHelp = "Call Type - average time for CPU DB base",
					CounterType = PerformanceCounterType.AverageBase
				};
				col.Add(dataForAverageDurationBaseForCpuDatabaseCallTypeCounter);

				var dataForTatPerformanceAggregateCallTypeCounter = new CounterCreationData
				{
					CounterName = "Call Type - TAT Performance Aggregate",
					CounterHelp = "Call Type - TAT Performance Aggregate",
					CounterType = PerformanceCounterType.AverageTimer32
				};
				col.Add(dataForTatPerformanceAggregateCallTypeCounter);

				var dataForAverageDurationBaseForTatCallTypeTypeCounter = new CounterCreationData
				{
					CounterName = "Call Type - average time for TAT base",
					CounterHelp = "Call Type - average time for TAT base",
					CounterType = PerformanceCounterType.AverageBase
				};
				col.Add(dataForAverageDurationBaseForTatCallTypeTypeCounter);
				
				// Placed after the TAT base, so it sits between two complete timer/base pairs and
				// separates no timer from its base.
				var dataForProcessQueueCounter = new CounterCreationData
													{
														CounterName = "Process Queue Counter",
														CounterHelp = "Process Queue Counter",
														CounterType = PerformanceCounterType.NumberOfItems64
													};
				col.Add(dataForProcessQueueCounter);

				//Sync
				var dataForNetworkPerformanceAggregateForPersonFetchForSyncCounter = new CounterCreationData
				{
					CounterName = "Synchronization - Network Performance Aggregate",
					CounterHelp = "Synchronization - Network Performance Aggregate",
					CounterType = PerformanceCounterType.AverageTimer32
				};
				col.Add(dataForNetworkPerformanceAggregateForPersonFetchForSyncCounter);

				var dataForAverageDurationBaseForPersonFetchForSyncCounter = new CounterCreationData
				{
					CounterName = "Synchronization - average time of dispatch",
					CounterHelp = "Synchronization - Average duration for dispatching personnel records",
					CounterType = PerformanceCounterType.AverageBase
				};
				col.Add(dataForAverageDurationBaseForPersonFetchForSyncCounter);

				var dataForCpuDatabasePerformanceAggregateForSyncCounter = new CounterCreationData
				{
					CounterName = "Synchronization - CPU & Database Performance Aggregate",
					CounterHelp = "Synchronization - CPU & Database Performance Aggregate",
					CounterType = PerformanceCounterType.AverageTimer32
				};
				col.Add(dataForCpuDatabasePerformanceAggregateForSyncCounter);

				var dataForAverageDurationBaseForCpuDatabaseForSyncCounter = new CounterCreationData
				{
					CounterName = "Synchronization - average time for CPU DB base",
					CounterHelp = "Synchronization - average time for CPU DB base",
					CounterType = PerformanceCounterType.AverageBase
				};
				col.Add(dataForAverageDurationBaseForCpuDatabaseForSyncCounter);

				var dataForTatPerformanceAggregateForSyncCounter = new CounterCreationData
				{
					CounterName = "Synchronization - TAT Performance Aggregate",
					CounterHelp = "Synchronization - TAT Performance Aggregate",
					CounterType = PerformanceCounterType.AverageTimer32
				};
				col.Add(dataForTatPerformanceAggregateForSyncCounter);

				var dataForAverageDurationBaseForTatForSyncCounter = new CounterCreationData
				{
					CounterName = "Synchronization - average time for TAT base",
					CounterHelp = "Synchronization - average time for TAT base",
					CounterType = PerformanceCounterType.AverageBase
				};
				col.Add(dataForAverageDurationBaseForTatForSyncCounter);

				// SingleInstance means the counters carry no instance name. The whole collection
				// is registered in this one call, so if it throws, the category stays deleted and
				// is not recreated.
				PerformanceCounterCategory.Create("Jalvaro Elevator System", "Performance Counters for Jalvaro Elevator System",
												  PerformanceCounterCategoryType.SingleInstance, col);
			} catch (ArgumentException e) {
				// Only an ArgumentException is logged here; any other exception, including one
				// from Delete or Create, reaches the caller.
				Helper.WriteTraceLog(String.Format(CultureInfo.InvariantCulture, "Exception:  ESPerformanceCounters.CreatePerformanceCounters().  Exception Details: {0}", e.Message));
			}
		}

		/// <summary>
		/// Replaces every static counter with a new writable instance. Setting these properties
		/// does not check the category, so a missing category or mismatched name surfaces only on
		/// the counter's first read or write, as an InvalidOperationException.
		/// </summary>
		public static void UsePerformanceCounters() {
			try {
				// The parameterless constructor plus property assignment defers binding. The
				// braces below are a plain statement block, not an object initializer.
				CardSwipesPerSecond = new PerformanceCounter();
				{
					CardSwipesPerSecond.CategoryName = "Jalvaro Elevator System";
					CardSwipesPerSecond.CounterName = "# of card swipes / sec";
					// "." targets the local machine, which is where CreatePerformanceCounters
					// registered the category.
					CardSwipesPerSecond.MachineName = ".";
					// ReadOnly must be false for Increment, IncrementBy, Decrement or RawValue
					// assignment to be allowed on this instance.
					CardSwipesPerSecond.ReadOnly = false;
				}

				NetworkPerformanceAggregateForCallType = new PerformanceCounter();
				{
					NetworkPerformanceAggregateForCallType.CategoryName = "Jalvaro Elevator System";
					NetworkPerformanceAggregateForCallType.CounterName = "Call Type - Network Performance Aggregate";
					NetworkPerformanceAggregateForCallType.MachineName = ".";
					NetworkPerformanceAggregateForCallType.ReadOnly = false;
				}

				AverageDurationBaseForGroupFetchForCallType = new PerformanceCounter();
				{
					AverageDurationBaseForGroupFetchForCallType.CategoryName = "Jalvaro Elevator System";
					// The network timer's displayed average only moves when this base and that
					// timer both advance between two samples.
					AverageDurationBaseForGroupFetchForCallType.CounterName = "Call Type - average time of dispatch";
					AverageDurationBaseForGroupFetchForCallType.MachineName = ".";
					AverageDurationBaseForGroupFetchForCallType.ReadOnly = false;
				}

				CpuDatabasePerformanceAggregateForCallType = new PerformanceCounter();
				{
					CpuDatabasePerformanceAggregateForCallType.CategoryName = "Jalvaro Elevator System";
					CpuDatabasePerformanceAggregateForCallType.CounterName = "Call Type - CPU & Database Performance Aggregate";
					CpuDatabasePerformanceAggregateForCallType.MachineName = ".";
					CpuDatabasePerformanceAggregateForCallType.ReadOnly = false;
				}

				AverageDurationBaseForCpuDatabaseCallType = new PerformanceCounter();
				{
					AverageDurationBaseForCpuDatabaseCallType.CategoryName = "Jalvaro Elevator System";
					AverageDurationBaseForCpuDatabaseCallType.CounterName = "Call Type - average time for CPU DB base";
					AverageDurationBaseForCpuDatabaseCallType.MachineName = ".";
					AverageDurationBaseForCpuDatabaseCallType.ReadOnly = false;
				}

				TatPerformanceAggregateCallType = new PerformanceCounter();
				{
					TatPerformanceAggregateCallType.CategoryName = "Jalvaro Elevator System";
					TatPerformanceAggregateCallType.CounterName = "Call Type - TAT Performance Aggregate";
					TatPerformanceAggregateCallType.MachineName = ".";
					TatPerformanceAggregateCallType.ReadOnly = false;
				}

				AverageDurationBaseForTatCallType = new PerformanceCounter();
				{
					AverageDurationBaseForTatCallType.CategoryName = "Jalvaro Elevator System";
					AverageDurationBaseForTatCallType.CounterName = "Call Type - average time for TAT base";
					AverageDurationBaseForTatCallType.MachineName = ".";
					AverageDurationBaseForTatCallType.ReadOnly = false;
				}

				ProcessQueueCounter = new PerformanceCounter();
				{
					ProcessQueueCounter.CategoryName = "Jalvaro Elevator System";
					ProcessQueueCounter.CounterName = "Process Queue Counter";
					ProcessQueueCounter.MachineName = ".";
					ProcessQueueCounter.ReadOnly = false;
				}

				//Sync
				NetworkPerformanceAggregateForSync = new PerformanceCounter();
				{
					// The synchronization counters follow the same pattern, with each timer paired
					// with the base bound right after it.
					NetworkPerformanceAggregateForSync.CategoryName = "Jalvaro Elevator System";
					NetworkPerformanceAggregateForSync.CounterName = "Synchronization - Network Performance Aggregate";
					NetworkPerformanceAggregateForSync.MachineName = ".";
					NetworkPerformanceAggregateForSync.ReadOnly = false;
				}

				AverageDurationBaseForPersonFetchForSync = new PerformanceCounter();
				{
					AverageDurationBaseForPersonFetchForSync.CategoryName = "Jalvaro Elevator System";
					AverageDurationBaseForPersonFetchForSync.CounterName = "Synchronization - average time of dispatch";
					AverageDurationBaseForPersonFetchForSync.MachineName = ".";
					AverageDurationBaseForPersonFetchForSync.ReadOnly = false;
				}

				CpuDatabasePerformanceAggregateForSync = new PerformanceCounter();
				{
					CpuDatabasePerformanceAggregateForSync.CategoryName = "Jalvaro Elevator System";
					CpuDatabasePerformanceAggregateForSync.CounterName = "Synchronization - CPU & Database Performance Aggregate";
					CpuDatabasePerformanceAggregateForSync.MachineName = ".";
					CpuDatabasePerformanceAggregateForSync.ReadOnly = false;
				}

				AverageDurationBaseForCpuDatabaseForSync = new PerformanceCounter();
				{
					AverageDurationBaseForCpuDatabaseForSync.CategoryName = "Jalvaro Elevator System";
					AverageDurationBaseForCpuDatabaseForSync.CounterName = "Synchronization - average time for CPU DB base";
					AverageDurationBaseForCpuDatabaseForSync.MachineName = ".";
					AverageDurationBaseForCpuDatabaseForSync.ReadOnly = false;
				}

				TatPerformanceAggregateForSync = new PerformanceCounter();
				{
					TatPerformanceAggregateForSync.CategoryName = "Jalvaro Elevator System";
					TatPerformanceAggregateForSync.CounterName = "Synchronization - TAT Performance Aggregate";
					TatPerformanceAggregateForSync.MachineName = ".";
					TatPerformanceAggregateForSync.ReadOnly = false;
				}

				AverageDurationBaseForTatForSync = new PerformanceCounter();
				{
					AverageDurationBaseForTatForSync.CategoryName = "Jalvaro Elevator System";
					AverageDurationBaseForTatForSync.CounterName = "Synchronization - average time for TAT base";
					AverageDurationBaseForTatForSync.MachineName = ".";
					AverageDurationBaseForTatForSync.ReadOnly = false;
				}
			} catch (ArgumentException e) {
				// The message names UsePerformanceCounters, so the trace log shows which of the
				// two methods failed.
				Helper.WriteTraceLog(String.Format(CultureInfo.InvariantCulture, "Exception: PerformanceCounters.UsePerformanceCounters().  Exception Details: {0}", e.Message));
			}
		}
	}
}
