using System;
using System.Threading;
using BRAVEBEX.Enterprise.Server.RetryManagerLibrary;
using Xunit;

namespace Integrations.Tests
{
    public class RetryManagerTests
    {
        [Fact]
        public void TimeOutWatcher_CallsBackOnTimeOut_AndNotAfterRemove()
        {
            var watcher = new TimeOutWatcher();
            var fired = new ManualResetEventSlim();
            object firedData = null;
            var removedFired = false;
            var removed = watcher.AddToTimeOutWatcher("gone", 600, (data, id) => removedFired = true);
            watcher.AddToTimeOutWatcher("due", 100, (data, id) => { firedData = data; fired.Set(); });
            watcher.RemoveFromTimeOutWatcher(removed);

            Assert.True(fired.Wait(5000));
            Thread.Sleep(700);
            Assert.Equal("due", firedData);
            Assert.False(removedFired);
            Assert.Equal(0, watcher.Count());
            watcher.StopTimeOutManager();
        }

        [Fact]
        public void TimeOutWatcher_AnItemOverdueWhenTheWaitIsRecomputedFiresAtOnce()
        {
            var watcher = new TimeOutWatcher();
            // the watcher's thread is running before items come, as in a driver that made it at start-up
            Thread.Sleep(200);
            var clock = System.Diagnostics.Stopwatch.StartNew();
            long slowEnded = 0, lateFired = 0;
            var fired = new ManualResetEventSlim();
            // the first item's callback holds the watcher for a second; the second item falls due meanwhile
            watcher.AddToTimeOutWatcher("slow", 50, (data, id) => { Thread.Sleep(1000); slowEnded = clock.ElapsedMilliseconds; });
            watcher.AddToTimeOutWatcher("late", 100, (data, id) => { lateFired = clock.ElapsedMilliseconds; fired.Set(); });
            Thread.Sleep(900);
            // another item added while "late" is 800 ms overdue
            watcher.AddToTimeOutWatcher("far", 60000, (data, id) => { });

            Assert.True(fired.Wait(5000));
            Assert.True(lateFired - slowEnded < 400, "fired " + (lateFired - slowEnded) + " ms after the watcher was free");
            watcher.StopTimeOutManager();
        }
    }
}
