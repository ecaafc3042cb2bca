/*
 * Runs commands through QueueProcessor and records each Process call in a shared log, so asserts
 * can check run order, retries and the count left in the queue. LoggingCommand reports completion
 * through ProcessingCompleted, passing on whether it still needs a response. It then signals a
 * CountdownEvent that each test sizes to the total number of runs it expects. Each test clears the
 * ThreadManager singleton by reflection before building its processor.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using BRAVEBEX.Enterprise.Server.ConcurrentQueueProcessor;
using Xunit;

namespace Integrations.Tests
{
    public class ConcurrentQueueProcessorTests
    {
        private class LoggingCommand : ICommand
        {
            private readonly string _name;
            private readonly bool _isResponseNeeded;
            private readonly List<string> _log;
            private readonly CountdownEvent _done;

            public LoggingCommand(string name, bool isResponseNeeded, List<string> log, CountdownEvent done)
            {
                _name = name;
                _isResponseNeeded = isResponseNeeded;
                _log = log;
                _done = done;
            }

            public int QueueIdentifier { get; set; }
            public int Timeout { get; set; }
            public int RetryCount { get; set; }
            public event EventHandler<CommandEventArguments> ProcessingCompleted;

            /// <summary>
            /// Logs first, then raises ProcessingCompleted, then signals, so by the time the
            /// countdown reaches zero every run's name is already in the log.
            /// </summary>
            public void Process()
            {
                lock (_log) { _log.Add(_name); }
                // The commands differ only in _isResponseNeeded: true for the one the first test
                // expects to be retried and failed, false for those that complete.
                ProcessingCompleted?.Invoke(this, new CommandEventArguments(_isResponseNeeded, 1, Timeout, QueueIdentifier));
                _done.Signal();
            }
        }

        [Fact]
        public void QueueProcessor_RunsInOrder_RetriesUnansweredThenFails_ResumeReleasesNext()
        {
            const int queueId = 7;
            // A driver shut down earlier in this test process stopped the process-wide thread manager;
            // start from a fresh one, as a new server process does.
            typeof(ThreadManager).GetField("_currentInstance", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Static).SetValue(null, null);
            var processor = new QueueProcessor();
            var log = new List<string>();
            // Four runs are expected: "ask" twice, then "first" and "second" once each.
            var done = new CountdownEvent(4);
            // "ask" gets no response: run, retried once after its timeout, then reported failed.
            var ask = new LoggingCommand("ask", true, log, done) { QueueIdentifier = queueId, Timeout = 100, RetryCount = 2 };
            var first = new LoggingCommand("first", false, log, done) { QueueIdentifier = queueId, Timeout = 5000, RetryCount = 1 };
            var second = new LoggingCommand("second", false, log, done) { QueueIdentifier = queueId, Timeout = 5000, RetryCount = 1 };
            object failedSender = null;
            List<string> logAtFailure = null;
            // The log is copied at failure time to prove no later command ran before "ask" failed.
            // ResumeNextInQueue is called here because the test expects the queue to go on only
            // after that call.
            processor.OperationFailed += (sender, e) =>
            {
                failedSender = sender;
                lock (log) { logAtFailure = new List<string>(log); }
                processor.ResumeNextInQueue(queueId);
            };

            processor.Enqueue(queueId, ask);
            processor.Enqueue(queueId, first);
            processor.Enqueue(queueId, second);

            Assert.True(done.Wait(5000));
            Assert.Same(ask, failedSender);
            Assert.Equal(new[] { "ask", "ask" }, logAtFailure);
            Assert.Equal(new[] { "ask", "ask", "first", "second" }, log);
            // Zero means the failed command and both later ones have all left the queue.
            Assert.Equal(0, processor.QueueCommandCount(queueId));
        }

        [Fact]
        public void QueueProcessor_ACommandEnqueuedAgainCompletesOnce_AndTheNextCommandStillRuns()
        {
            const int queueId = 8;
            typeof(ThreadManager).GetField("_currentInstance", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Static).SetValue(null, null);
            var processor = new QueueProcessor();
            var log = new List<string>();
            // Four runs: "again" twice plus the two commands queued behind it.
            var done = new CountdownEvent(4);
            var again = new LoggingCommand("again", false, log, done) { QueueIdentifier = queueId, Timeout = 5000, RetryCount = 1 };
            var next = new LoggingCommand("next", false, log, done) { QueueIdentifier = queueId, Timeout = 5000, RetryCount = 1 };
            var last = new LoggingCommand("last", false, log, done) { QueueIdentifier = queueId, Timeout = 5000, RetryCount = 1 };

            processor.Enqueue(queueId, again);
            // Waiting until one signal is taken makes the first run finish before the same
            // instance is enqueued a second time.
            Assert.True(SpinWait.SpinUntil(() => done.CurrentCount == 3, 5000));
            // The same instance sent again: its one completion releases only itself.
            processor.Enqueue(queueId, again);
            processor.Enqueue(queueId, next);
            processor.Enqueue(queueId, last);

            // The log is joined into the failure message, so a hang shows how far the queue got.
            Assert.True(done.Wait(5000), string.Join(",", log));
            Assert.Equal(new[] { "again", "again", "next", "last" }, log);
            Assert.Equal(0, processor.QueueCommandCount(queueId));
        }
    }
}
