using System;
using System.Diagnostics;

namespace BRAVEBEX.Enterprise.Elevator.Common
{
    /// <summary>
    /// Parent class of any other Performance Counters
    /// </summary>
    public abstract class PerformanceCounters
    {

        /// <summary>
        /// Check whether the performance counter exists otherwise creates new Counter dataset.
        /// </summary>
        /// <param name="categoryName"></param>
        /// <param name="categoryHelp"></param>
        /// <param name="categoryType"></param>
        /// <param name="counterData"></param>
        public void CreatePerformanceCounters(string categoryName, string categoryHelp,
            PerformanceCounterCategoryType categoryType, CounterCreationDataCollection counterData)
        {
            // The category is created only if absent. Counters added to the collection later are
            // never registered on a machine that already has the category.
            if (!PerformanceCounterCategory.Exists(categoryName))
            {
                // Creating a category needs administrative rights and adds registry entries for
                // the whole machine.
                PerformanceCounterCategory.Create(categoryName, categoryHelp, categoryType, counterData);
            }
        }

        /// <summary>
        /// Create the Performancecounter mapping with the Elevator Performance Counters collection, allows it to read and write updated performance counter values
        /// </summary>
        /// <param name="categoryName"></param>
        /// <param name="counterName"></param>
        /// <returns></returns>
        public PerformanceCounter UsePerformanceCounters(string categoryName, string counterName)
        {
            try
            {
                // MachineName "." is the local machine. ReadOnly false is needed for Increment and
                // RawValue writes, and these fail on a category that is missing or read-only.
                return new PerformanceCounter
                {
                    CategoryName = categoryName,
                    CounterName = counterName,
                    MachineName = ".",
                    ReadOnly = false
                };
            }
            catch (Exception ex)
            {
                // A missing counter usually surfaces here as InvalidOperationException with no
                // inner exception, which is then rethrown as it is.
                if (ex.InnerException == null) throw;
                throw ex.InnerException;
            }
        }

    }
}
