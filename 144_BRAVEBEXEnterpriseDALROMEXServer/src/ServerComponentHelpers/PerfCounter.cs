/*
 * Manages one Windows performance counter category for reporting received events, switched on or
 * off by a configuration key. The static constructor reads the "EnablePerfCounter" setting once.
 * Initialize then either rebuilds the category and opens a writable counter, or deletes the
 * category. Each of these steps catches its own exceptions, writes them to the error and trace
 * logs, and carries on instead of throwing. A failure therefore leaves the public counter field
 * null.
 */
using System;
using System.Diagnostics;
using System.Globalization;

namespace BRAVEBEX.Enterprise.DALROMEX.ServerComponent.ServerComponentHelpers
{
    public static class PerfCounter
    {
        #region Private declarations

        /// <summary>
        /// Stays false when reading the setting throws, because the static constructor's catch
        /// leaves the default in place.
        /// </summary>
        private static readonly Boolean _isConfigured;
        private const string PerfCounterCategory = "ITV2Driver";
        private const string NoOfEventsReceivedPerSecond = "Number of Events Received Per Second";
        #endregion Private declarations

        #region Public properties

        /// <summary>
        /// Null until UsePerformanceCounters succeeds, and stays null when counters are disabled,
        /// so callers must check it before use.
        /// </summary>
        public static PerformanceCounter NoOfEventsReceivedPerSecondSample;

        public static Boolean IsConfigured
        {
            get
            { return _isConfigured; }
        }

        #endregion Public properties

        #region Constructor, destructor

        static PerfCounter()
        {
            try
            {
                // The comparison is case-sensitive, so "True" or "true" disables counters; a null
                // lookup result throws here and ends up as false.
                _isConfigured = (ITV2ServerHelper.GetKeyValueFromConfigFile("EnablePerfCounter").Equals("TRUE"));
            }
            catch (Exception e)
            {
                var errorText = String.Format(CultureInfo.InvariantCulture, "Exception: PerfCounter.PerfCounter().  Exception Details: {0}", e.Message);
                ITV2ServerHelper.WriteErrorLog(errorText);
                ITV2ServerHelper.WriteTraceLog(errorText);
            }
        }

        #endregion Constructor, destructor

        #region Public members

        public static void Initialize()
        {
            
            try
            {
                // The category must exist before UsePerformanceCounters opens a counter in it,
                // which is why SetupCategory runs first.
                if (_isConfigured)
                {
                     SetupCategory();
                     UsePerformanceCounters();
                }
                else
                {
                    DeleteCounters();
                }
            }
            catch (Exception e)
            {
                var errorText = String.Format(CultureInfo.InvariantCulture, "Exception: PerfCounter.Initialize().  Exception Details: {0}", e.Message);
                ITV2ServerHelper.WriteErrorLog(errorText);
                ITV2ServerHelper.WriteTraceLog(errorText);
            }
        }

        public static Boolean SetupCategory()
        {
            
            try
            {
                // Deleting and recreating makes the category's counter set match this code, since
                // counters cannot be added to an existing category; earlier values are lost.
                if (PerformanceCounterCategory.Exists(PerfCounterCategory))
                {
                    PerformanceCounterCategory.Delete(PerfCounterCategory);
                }
                var cdc = new CounterCreationDataCollection();

                // NumberOfItems64 reports whatever raw value was last written, so any per-second
                // meaning comes from how callers update it.
                var noOfEventsPerSecond = new CounterCreationData() { CounterName = NoOfEventsReceivedPerSecond, CounterType = PerformanceCounterType.NumberOfItems64 };
                cdc.Add(noOfEventsPerSecond);
                PerformanceCounterCategory.Create(PerfCounterCategory, "Performance Counters for ITV2 Integration", cdc);
                // True only when the category was created; Initialize ignores this result and
                // continues either way.
                return true;

            }
            catch (Exception e)
            {
                var errorText = String.Format(CultureInfo.InvariantCulture, "Exception: PerfCounter.SetupCategory().  Exception Details: {0}", e.Message);
                ITV2ServerHelper.WriteErrorLog(errorText);
                ITV2ServerHelper.WriteTraceLog(errorText);
                return false;
            }
            
        }

        public static void UsePerformanceCounters()
        {
           
            try
            {

                // "." targets the local machine, and ReadOnly false allows the counter's value to
                // be written and incremented.
                NoOfEventsReceivedPerSecondSample = new PerformanceCounter
                {
                    CategoryName = PerfCounterCategory,
                    CounterName = NoOfEventsReceivedPerSecond,
                    MachineName = ".",
                    ReadOnly = false
                };
            }
            catch (Exception e)
            {
                var errorText = String.Format(CultureInfo.InvariantCulture, "Exception:  PerfCounter.UsePerformanceCounters().  Exception Details: {0}", e.Message);
                ITV2ServerHelper.WriteErrorLog(errorText);
                ITV2ServerHelper.WriteTraceLog(errorText);
            }
        }

        public static void DeleteCounters()
        {
           
            try
            {
                // The existence check makes this a no-op when the category is already absent,
                // instead of an exception that would be logged.
                if (PerformanceCounterCategory.Exists(PerfCounterCategory))
                {
                    PerformanceCounterCategory.Delete(PerfCounterCategory);
                }
            }
            catch (Exception e)
            {
                var errorText = String.Format(CultureInfo.InvariantCulture, "Exception: PerfCounter.DeleteCounters().  Exception Details: {0}", e.Message);
                ITV2ServerHelper.WriteErrorLog(errorText);
                ITV2ServerHelper.WriteTraceLog(errorText);
            }

        }

        #endregion Public members
    }
}
