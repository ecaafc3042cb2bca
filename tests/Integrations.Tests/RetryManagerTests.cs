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
    }
}
