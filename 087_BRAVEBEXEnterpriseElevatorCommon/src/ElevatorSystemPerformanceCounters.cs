/*
 * Defines a single-instance Windows performance counter category named "Elevator System" and
 * exposes one writable PerformanceCounter property for each of its ten counters. The constructor
 * hands the counter definitions to the base class, which creates the category only when it does
 * not exist yet, and then binds every property to its counter by category and counter name.
 * Binding must come after registration, and the names in both steps must match exactly. An
 * existing category is left untouched, so edited definitions only apply once it is deleted and
 * recreated.
 */
using System;
using System.Diagnostics;
using System.Security;

namespace BRAVEBEX.Enterprise.Elevator.Common
{
    /// <summary>
    /// performance counters for the elevator
    /// </summary>
    public class ElevatorSystemPerformanceCounters : PerformanceCounters
    {
        /// <summary>
        /// Rate counter: each Increment counts one swipe and readers see the change per second, so
        /// 50 increments within a 10-second sample show as 5.
        /// </summary>
        public PerformanceCounter CardSwipesPerSecond { get; set; }
       
        /// <summary>
        /// Average timer: callers add elapsed Stopwatch ticks here and increment
        /// AverageDurationBaseForClmFetch once per operation.
        /// </summary>
        public PerformanceCounter NetworkPerformanceAggregate { get; set; }

        /// <summary>
        /// Serves as the base of NetworkPerformanceAggregate, because it directly follows that
        /// counter in the creation list.
        /// </summary>
        public PerformanceCounter AverageDurationBaseForClmFetch { get; set; }

        /// <summary>
        /// These three hold raw 64-bit item counts displayed as written, with no rate or average
        /// applied.
        /// </summary>
        public PerformanceCounter AckCounter { get; set; }
        public PerformanceCounter ProcessQueueCounter { get; set; }
        public PerformanceCounter RetryCounter { get; set; }

        /// <summary>
        /// Divided by AverageDurationBaseForCpuDatabase to give the average CPU and database time
        /// per operation.
        /// </summary>
        public PerformanceCounter CpuDatabasePerformanceAggregate { get; set; }

        public PerformanceCounter AverageDurationBaseForCpuDatabase { get; set; }

        /// <summary>
        /// Paired with AverageDurationBaseForTat in the same way.
        /// </summary>
        public PerformanceCounter TatPerformanceAggregate { get; set; }

        public PerformanceCounter AverageDurationBaseForTat { get; set; }

        public ElevatorSystemPerformanceCounters()
        {
            try
            {
                // Registration must come before the binding call, which looks counters up by name
                // inside this category.
                this.CreatePerformanceCounters("Elevator System", "Performance Counters for Elevator System",
                    PerformanceCounterCategoryType.SingleInstance, this.CreationPerormanceDataCollection());
                this.UsePerformanceCounters();
            }
            catch (Exception ex)
            {
                // Rethrows the inner exception when there is one, otherwise the original exception
                // with its stack trace.
                if (ex.InnerException == null) throw;
                throw ex.InnerException;
            }
        }

        /// <summary>
        /// Holds performance counterdata for elevator system
        /// </summary>
        /// <returns>Returns collection of counterdata</returns>
        public CounterCreationDataCollection CreationPerormanceDataCollection()
        {
            // Order in this collection matters: Windows treats each AverageBase entry as the base
            // of the counter directly before it, so every average timer and its base must stay
            // adjacent.
            var counterDataCollection = new CounterCreationDataCollection();

            var noOfCardSwipesPerSecond = new CounterCreationData
            {
                CounterName = "# of card swipes / sec",
                CounterHelp = "Number of cards swiped per second",
                CounterType = PerformanceCounterType.RateOfCountsPerSecond32
            };
            counterDataCollection.Add(noOfCardSwipesPerSecond);

            var networkPerformanceAggregate = new CounterCreationData
            {
                CounterName = "Network Performance Aggregate",
                CounterHelp = "Network Performance Aggregate",
                CounterType = PerformanceCounterType.AverageTimer32
            };
            counterDataCollection.Add(networkPerformanceAggregate);

            // Base for the Network Performance Aggregate entry directly above it.
            var avgTCpuDatabase = new CounterCreationData
            {
                CounterName = "Average time per clearancelandingmatrix base",
                CounterHelp = "Average duration for fetching clearancelandingmatrix base per person",
                CounterType = PerformanceCounterType.AverageBase
            };

            counterDataCollection.Add(avgTCpuDatabase);

            // Shown value is ticks added divided by base increments over a sample: two operations
            // totalling 30 ms add 30 ms of ticks and 2 to the base, giving 15 ms.
            var cpuDatabasePerformanceAggregate = new CounterCreationData
            {
                CounterName = "CPU & Database Performance Aggregate",
                CounterHelp = "CPU & Database Performance Aggregate",
                CounterType = PerformanceCounterType.AverageTimer32
            };
            counterDataCollection.Add(cpuDatabasePerformanceAggregate);

            var avgTCpuDatabaseBase = new CounterCreationData
            {
                CounterName = "average time for CPU DB base",
                CounterHelp = "average time for CPU DB base",
                CounterType = PerformanceCounterType.AverageBase
            };

            counterDataCollection.Add(avgTCpuDatabaseBase);

            var tatPerformanceAggregate = new CounterCreationData
            {
                CounterName = "TAT Performance Aggregate",
                CounterHelp = "TAT Performance Aggregate",
                CounterType = PerformanceCounterType.AverageTimer32
            };
            counterDataCollection.Add(tatPerformanceAggregate);

            var avgTTatBase = new CounterCreationData
            {
                CounterName = "average time for TAT base",
                CounterHelp = "average time for TAT base",
                CounterType = PerformanceCounterType.AverageBase
            };

            counterDataCollection.Add(avgTTatBase);


            // Shows the raw value, so callers can Increment, Decrement or set RawValue directly,
            // for example to track queue length.
            var processQueue = new CounterCreationData
            {
                CounterName = "Process Queue Counter",
                CounterHelp = "Process Queue Counter",
                CounterType = PerformanceCounterType.NumberOfItems64
            };

            counterDataCollection.Add(processQueue);


            var retryCounter = new CounterCreationData
            {
                CounterName = "Retry Counter",
                CounterHelp = "Retry Counter",
                CounterType = PerformanceCounterType.NumberOfItems64
            };

            counterDataCollection.Add(retryCounter);


            var ackCount = new CounterCreationData
            {
                CounterName = "Ack Count",
                CounterHelp = "Ack Count",
                CounterType = PerformanceCounterType.NumberOfItems64
            };

            counterDataCollection.Add(ackCount);

            // Ten definitions in all, each bound to exactly one property in
            // UsePerformanceCounters.
            return counterDataCollection;
        }

        /// <summary>
        /// Calls parent PerformanceCounters UsePerformance counters and maps its its counterdata
        /// </summary>
        public void UsePerformanceCounters()
        {
            // Each name must match a CounterName from CreationPerormanceDataCollection exactly,
            // since the counter is found by category and counter name.
            this.CardSwipesPerSecond = this.UsePerformanceCounters("Elevator System", "# of card swipes / sec");
            this.NetworkPerformanceAggregate = this.UsePerformanceCounters("Elevator System", "Network Performance Aggregate");
            this.AverageDurationBaseForClmFetch = this.UsePerformanceCounters("Elevator System",  "Average time per clearancelandingmatrix base");
            this.ProcessQueueCounter = this.UsePerformanceCounters("Elevator System", "Process Queue Counter");
            this.RetryCounter = this.UsePerformanceCounters("Elevator System", "Retry Counter");
            this.CpuDatabasePerformanceAggregate = this.UsePerformanceCounters("Elevator System",
                "CPU & Database Performance Aggregate");
            this.AverageDurationBaseForCpuDatabase = this.UsePerformanceCounters("Elevator System",  "average time for CPU DB base");
            this.TatPerformanceAggregate = this.UsePerformanceCounters("Elevator System", "TAT Performance Aggregate");
            this.AverageDurationBaseForTat = this.UsePerformanceCounters("Elevator System",  "average time for TAT base");
            this.AckCounter = this.UsePerformanceCounters("Elevator System", "Ack Count");
        }
    }
}
