// The parallel message queues the driver puts
// received packets and card swipes on. A collection of <count> workers takes items from one queue,
// in arrival order, and hands each to the processmessage handlers.
using System;
using System.Collections.Concurrent;
using System.Diagnostics;
using System.Threading;
using System.Threading.Tasks;

namespace BRAVEBEX.Enterprise.Server.OTISElevatorElevatorDriver.Utilities
{
    /// <summary>One item on a ParallelQueueCollection: the message (DesReceivedMessage, SendAck, ProcessLandingMatrix).</summary>
    public class ParallelStatusQueueObject
    {
        public object message { get; set; }
    }

    public class ParallelQueueCollection
    {
        private readonly BlockingCollection<ParallelStatusQueueObject> _queue = new BlockingCollection<ParallelStatusQueueObject>();

        /// <summary>Raised on a worker thread for each item taken off the queue.</summary>
        public event ProcessQueueMessage processmessage;

        /// <summary>Cancelling it stops the workers.</summary>
        public CancellationTokenSource CancellationTokenSource { get; private set; }

        public string Name { get; private set; }

        public ParallelQueueCollection(int count, string name)
        {
            Name = name;
            CancellationTokenSource = new CancellationTokenSource();
            for (int i = 0; i < Math.Max(1, count); i++)
                Task.Factory.StartNew(Work, TaskCreationOptions.LongRunning);
        }

        public void Enqueue(ParallelStatusQueueObject item)
        {
            if (!CancellationTokenSource.IsCancellationRequested)
                _queue.Add(item);
        }

        /// <summary>Drops the items not yet taken.</summary>
        public void Clear()
        {
            ParallelStatusQueueObject ignored;
            while (_queue.TryTake(out ignored)) { }
        }

        private void Work()
        {
            try
            {
                foreach (var item in _queue.GetConsumingEnumerable(CancellationTokenSource.Token))
                {
                    try
                    {
                        var handler = processmessage;
                        if (handler != null)
                            handler(item);
                    }
                    catch (Exception ex)
                    {
                        Trace.WriteLineIf(Diagnostics.Traceverbose, Name + ": " + ex.Message);
                    }
                }
            }
            catch (OperationCanceledException)
            {
            }
        }
    }

    /// <summary>The queues each ElevatorSystem keeps (index into its queue array).</summary>
    public enum QueueCollectionType
    {
        OutGoingACk = 0,
        CardSwipeMsg = 1,
        PinEntry = 2,
        HBMsg = 3,
        iStarCSMsg = 4,
        DecIncomingAcks = 5,
        Audit = 6,
        DecOnline = 7,
        DesIncomingAcks = 8,
    }

    /// <summary>A packet received from a DES or DEC, as queued on its elevator system.</summary>
    public class DesReceivedMessage
    {
        public object ipAddress { get; set; }
        public CommunicationManager.MessageObjectType msgtype { get; set; }
        public byte[] rxData { get; set; }
        public int size { get; set; }
        public bool encryption { get; set; }
    }

    /// <summary>An acknowledgement to send.</summary>
    public class SendAck
    {
        public string ip { get; set; }
        public CommunicationManager.MessageObjectType msgtype { get; set; }
        public int pcktid { get; set; }
    }

    /// <summary>A CCURE card swipe at a DEC door, queued on the elevator system for landing-matrix processing.</summary>
    public class ProcessLandingMatrix
    {
        public LanneDex.CrossFire.Common.Shared.JournalLogMessageTypes cardSwipeMessageType { get; set; }
        public int doorId { get; set; }
        public int esObjectId { get; set; }
        public long initCallTime { get; set; }
        public int KioskIndex { get; set; }
        public int kioskObjectID { get; set; }
        public uint personalId { get; set; }
    }
}
