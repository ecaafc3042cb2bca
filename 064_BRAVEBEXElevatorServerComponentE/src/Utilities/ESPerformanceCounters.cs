/*
 * Registers a Windows performance counter category named "Elevator System" and opens writable
 * handles to its counters for the rest of the server component. CreatePerformanceCounters deletes
 * any existing category of that name and recreates it with nine counter definitions, so it has to
 * run before UsePerformanceCounters, which builds one PerformanceCounter per registered name on
 * the local machine and stores it in a public static field. Callers then update those fields
 * directly, and a field stays null until UsePerformanceCounters reaches its assignment. Both
 * methods catch every exception and only trace its message when ElleTia.TRACEVERBOSE is true, so a
 * failure shows up later as a null field or a missing category.
 */
using System;
using System.Diagnostics;
using System.Globalization;

namespace BRAVEBEX.Elevator.ServerComponent.ElleTia.Utilities
{
    public class ESPerformanceCounters
    {
        //Peak Load Counter
        public static PerformanceCounter _CardSwipesPerSecond = null;
        /// <summary>
        /// _NetworkPerformanceAggregate is an AverageTimer32 counter and
        /// _AverageDurationBaseForCLMFetch is its AverageBase partner: a writer adds elapsed ticks
        /// to the first and the number of timed operations to the second, and the displayed value
        /// is the tick difference converted to seconds divided by the base difference.
        /// </summary>
        public static PerformanceCounter _NetworkPerformanceAggregate = null;
        public static PerformanceCounter _AverageDurationBaseForCLMFetch;

        //Process Queue Counter
        public static PerformanceCounter _ProcessQueueCounter = null;

        //Process Retry Counter
        public static PerformanceCounter _RetryCounter = null;

        /// <summary>
        /// Timer-and-base pair for the CPU &amp; Database aggregate; incrementing only one of the
        /// two skews the displayed average.
        /// </summary>
        public static PerformanceCounter _CPUDatabasePerformanceAggregate = null;
        public static PerformanceCounter _AverageDurationBaseForCPUDatabase;

        /// <summary>
        /// Timer-and-base pair for the TAT aggregate, opened under the same names that
        /// CreatePerformanceCounters registers.
        /// </summary>
        public static PerformanceCounter _TATPerformanceAggregate = null;
        public static PerformanceCounter _AverageDurationBaseForTAT;

        public static void CreatePerformanceCounters()
        {
            try
            {
                // The category is deleted first because PerformanceCounterCategory.Create throws
                // when the category already exists; this also throws away the definitions and
                // values left by an earlier run.
                if (PerformanceCounterCategory.Exists("Elevator System"))
                {
                    PerformanceCounterCategory.Delete("Elevator System");
                }

                // Order in this collection matters: each AverageBase entry must come directly
                // after the AverageTimer32 entry it serves, or creating the category fails.
                CounterCreationDataCollection CounterDatas = new CounterCreationDataCollection();

                #region "Peak Load Counters"

                // Add the counter.

                //1. Card Swipes per sec
                CounterCreationData _CardSwipesPerSecData = new CounterCreationData();
                _CardSwipesPerSecData.CounterName = "# of card swipes / sec";
                _CardSwipesPerSecData.CounterHelp = "Number of cards swiped per second";
                // RateOfCountsPerSecond32 shows the change in the raw count between two samples
                // divided by the seconds between them, so a writer just increments once per swipe;
                // 30 increments across a 10-second sample gap read as 3.
                _CardSwipesPerSecData.CounterType = PerformanceCounterType.RateOfCountsPerSecond32;
                CounterDatas.Add(_CardSwipesPerSecData);

                //2. Network Performance Counter
                CounterCreationData _NetworkPerformanceAggregateData = new CounterCreationData();
                _NetworkPerformanceAggregateData.CounterName = "Network Performance Aggregate";
                _NetworkPerformanceAggregateData.CounterHelp = "Network Performance Aggregate";
                // Must be followed immediately by its AverageBase entry below.
                _NetworkPerformanceAggregateData.CounterType = PerformanceCounterType.AverageTimer32;
                CounterDatas.Add(_NetworkPerformanceAggregateData);

                CounterCreationData _AverageDurationBaseForCLMFetchData = new CounterCreationData();
                _AverageDurationBaseForCLMFetchData.CounterName = "average time per clearancelandingmatrix base";
                _AverageDurationBaseForCLMFetchData.CounterHelp = "Average duration for fetching clearancelandingmatrix base per person";
                // Base for the network aggregate above; it counts how many timed operations the
                // aggregate's ticks cover.
                _AverageDurationBaseForCLMFetchData.CounterType = PerformanceCounterType.AverageBase;
                CounterDatas.Add(_AverageDurationBaseForCLMFetchData);

                //3. CPU & Database Performance Counter
                CounterCreationData _CPUDatabasePerformanceAggregateData = new CounterCreationData();
                _CPUDatabasePerformanceAggregateData.CounterName = "CPU & Database Performance Aggregate";
                _CPUDatabasePerformanceAggregateData.CounterHelp = "CPU & Database Performance Aggregate";
                // Second AverageTimer32 counter, again paired with the base entry that follows it.
                _CPUDatabasePerformanceAggregateData.CounterType = PerformanceCounterType.AverageTimer32;
                CounterDatas.Add(_CPUDatabasePerformanceAggregateData);

                CounterCreationData _AverageDurationBaseForCPUDatabaseData = new CounterCreationData();
                _AverageDurationBaseForCPUDatabaseData.CounterName = "average time for CPU DB base";
                _AverageDurationBaseForCPUDatabaseData.CounterHelp = "average time for CPU DB base";
                _AverageDurationBaseForCPUDatabaseData.CounterType = PerformanceCounterType.AverageBase;
                CounterDatas.Add(_AverageDurationBaseForCPUDatabaseData);

                //4. TAT Performance Counter
                CounterCreationData _TATPerformanceAggregateData = new CounterCreationData();
                _TATPerformanceAggregateData.CounterName = "TAT Performance Aggregate";
                _TATPerformanceAggregateData.CounterHelp = "TAT Performance Aggregate";
                // Third AverageTimer32 counter; its base is the next entry.
                _TATPerformanceAggregateData.CounterType = PerformanceCounterType.AverageTimer32;
                CounterDatas.Add(_TATPerformanceAggregateData);

                CounterCreationData _AverageDurationBaseForTATData = new CounterCreationData();
                _AverageDurationBaseForTATData.CounterName = "average time for TAT base";
                _AverageDurationBaseForTATData.CounterHelp = "average time for TAT base";
                _AverageDurationBaseForTATData.CounterType = PerformanceCounterType.AverageBase;
                CounterDatas.Add(_AverageDurationBaseForTATData);

                #endregion

                #region "Process Queue Counters"

                CounterCreationData _ProcessQueueCounterData = new CounterCreationData();
                _ProcessQueueCounterData.CounterName = "Process Queue Counter";
                _ProcessQueueCounterData.CounterHelp = "Process Queue Counter";
                // NumberOfItems64 is shown as its raw value, so this counter reports a current
                // level that writers raise and lower rather than a rate.
                _ProcessQueueCounterData.CounterType = PerformanceCounterType.NumberOfItems64;
                CounterDatas.Add(_ProcessQueueCounterData);

                #endregion

                #region "Process Retry Counters"

                CounterCreationData _RetryCounterData = new CounterCreationData();
                _RetryCounterData.CounterName = "Retry Counter";
                // Also shown as a raw 64-bit value.
                _RetryCounterData.CounterType = PerformanceCounterType.NumberOfItems64;
                CounterDatas.Add(_RetryCounterData);

                #endregion

                // Registers all nine definitions in a single call; if it throws, the category
                // stays deleted and UsePerformanceCounters will later refer to names that do not
                // exist.
                PerformanceCounterCategory.Create("Elevator System", "Performance Counters for Elevator System", CounterDatas);
            }
            catch (Exception ex)
            {
                // Only the message is traced, not the stack trace, and nothing is rethrown, so the
                // caller cannot tell that registration failed.
                String Details = string.Format(CultureInfo.InvariantCulture, "Exception:  ESPerformanceCounters.CreatePerformanceCounters().  Exception Details: {0}", ex.Message);
                Trace.WriteLineIf(ElleTia.TRACEVERBOSE, Details);
            }

        }
        public static void UsePerformanceCounters()
        {
            try
            {
                #region "Yearly Card Swipe Counters"

                // Category and counter names set here must match the strings registered in
                // CreatePerformanceCounters exactly.
                _CardSwipesPerSecond = new PerformanceCounter();
                _CardSwipesPerSecond.CategoryName = "Elevator System";
                _CardSwipesPerSecond.CounterName = "# of card swipes / sec"; ;
                // "." stands for the local machine, and ReadOnly = false is needed before any
                // Increment, IncrementBy or RawValue write through this handle.
                _CardSwipesPerSecond.MachineName = ".";
                _CardSwipesPerSecond.ReadOnly = false;

                _NetworkPerformanceAggregate = new PerformanceCounter();
                _NetworkPerformanceAggregate.CategoryName = "Elevator System";
                _NetworkPerformanceAggregate.CounterName = "Network Performance Aggregate";
                _NetworkPerformanceAggregate.MachineName = ".";
                _NetworkPerformanceAggregate.ReadOnly = false;
                // Each base counter gets its own writable handle so a caller can increment it
                // together with its timer counter.
                _AverageDurationBaseForCLMFetch = new PerformanceCounter();
                _AverageDurationBaseForCLMFetch.CategoryName = "Elevator System";
                _AverageDurationBaseForCLMFetch.CounterName = "average time per clearancelandingmatrix base";
                _AverageDurationBaseForCLMFetch.MachineName = ".";
                _AverageDurationBaseForCLMFetch.ReadOnly = false;

                _CPUDatabasePerformanceAggregate = new PerformanceCounter();
                _CPUDatabasePerformanceAggregate.CategoryName = "Elevator System";
                _CPUDatabasePerformanceAggregate.CounterName = "CPU & Database Performance Aggregate";
                _CPUDatabasePerformanceAggregate.MachineName = ".";
                _CPUDatabasePerformanceAggregate.ReadOnly = false;
                _AverageDurationBaseForCPUDatabase = new PerformanceCounter();
                _AverageDurationBaseForCPUDatabase.CategoryName = "Elevator System";
                _AverageDurationBaseForCPUDatabase.CounterName = "average time for CPU DB base";
                _AverageDurationBaseForCPUDatabase.MachineName = ".";
                _AverageDurationBaseForCPUDatabase.ReadOnly = false;

                _TATPerformanceAggregate = new PerformanceCounter();
                _TATPerformanceAggregate.CategoryName = "Elevator System";
                _TATPerformanceAggregate.CounterName = "TAT Performance Aggregate";
                _TATPerformanceAggregate.MachineName = ".";
                _TATPerformanceAggregate.ReadOnly = false;
                _AverageDurationBaseForTAT = new PerformanceCounter();
                _AverageDurationBaseForTAT.CategoryName = "Elevator System";
                _AverageDurationBaseForTAT.CounterName = "average time for TAT base";
                _AverageDurationBaseForTAT.MachineName = ".";
                _AverageDurationBaseForTAT.ReadOnly = false;

                #endregion

                #region "Process Queue Counters"

                // The queue and retry counters are raw values, so callers can set RawValue or
                // increment and decrement them.
                _ProcessQueueCounter = new PerformanceCounter();
                _ProcessQueueCounter.CategoryName = "Elevator System";
                _ProcessQueueCounter.CounterName = "Process Queue Counter";
                _ProcessQueueCounter.MachineName = ".";
                _ProcessQueueCounter.ReadOnly = false;

                #endregion

                #region "Process Retry Counters"

                _RetryCounter = new PerformanceCounter();
                _RetryCounter.CategoryName = "Elevator System";
                _RetryCounter.CounterName = "Retry Counter";
                _RetryCounter.MachineName = ".";
                _RetryCounter.ReadOnly = false;

                #endregion
            }
            catch (Exception ex)
            {
                // If a failure happens partway through, fields assigned before the failing step
                // keep their new handles and the rest keep their earlier value, which is null on
                // first use.
                String Details = string.Format(CultureInfo.InvariantCulture, "Exception:  ESPerformanceCounters.UsePerformanceCounters().  Exception Details: {0}", ex.Message);
                Trace.WriteLineIf(ElleTia.TRACEVERBOSE, Details);
            }
        }
               
    }
}
