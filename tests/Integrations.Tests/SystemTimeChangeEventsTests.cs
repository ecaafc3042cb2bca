/*
 * Checks that a burst of two clock changes makes SystemTimeChangeEvents notify subscribers of the
 * static SystemClockChanged event once, and not within the first second. The form's private
 * handler is invoked through reflection, and the handler is removed in finally because the event
 * outlives the form.
 */
using System;
using System.Reflection;
using System.Threading;
using BRAVEBEX.Enterprise.Server.SystemTimeChangeEvents;
using Xunit;

namespace Integrations.Tests
{
    public class SystemTimeChangeEventsTests
    {
        // Mono never raises SystemEvents.TimeChanged, so the form's own handler is called as the
        // event would call it.
        [Fact]
        public void ClockChangeBurst_NotifiesSubscribersOnceAfterTheWait()
        {
            int notified = 0;
            var done = new ManualResetEventSlim();
            SystemTimeChangeEvents.TimeChangedDelegate handler = () => { Interlocked.Increment(ref notified); done.Set(); };
            SystemTimeChangeEvents.SystemClockChanged += handler;
            try
            {
                using (var form = new SystemTimeChangeEvents())
                {
                    var onTimeChanged = typeof(SystemTimeChangeEvents).GetMethod("SystemEventsTimeChanged",
                        BindingFlags.Instance | BindingFlags.NonPublic);
                    onTimeChanged.Invoke(form, new object[] { null, EventArgs.Empty });
                    onTimeChanged.Invoke(form, new object[] { null, EventArgs.Empty });

                    // Nothing may arrive within the first second. It must arrive within the next
                    // five seconds, and the 200 ms pause gives a second notification time to show
                    // up before the count is checked.
                    Assert.False(done.Wait(1000));
                    Assert.True(done.Wait(5000));
                    Thread.Sleep(200);
                    Assert.Equal(1, notified);
                }
            }
            finally
            {
                SystemTimeChangeEvents.SystemClockChanged -= handler;
            }
        }
    }
}
