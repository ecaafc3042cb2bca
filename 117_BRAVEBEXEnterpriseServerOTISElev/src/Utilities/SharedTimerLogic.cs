// 117's own class (064 and 102 hold classes of the same name for their own drivers,
// with other members): the retry timer for packets sent to a DEC. The driver keeps each sent packet in
// SharedTimerDictionary by packet id; when RetryTimeOutMilliseconds have passed since its
// ReceivedTime (the time it was last sent) the packet's TimeoutCallback runs (it resends or removes
// the packet). An acknowledgement removes the packet from the dictionary.
using System;
using System.Collections.Concurrent;
using System.Diagnostics;
using System.Linq;
using System.Threading;

namespace BRAVEBEX.Enterprise.Server.OTISElevatorElevatorDriver.Utilities
{
    /// <summary>One packet awaiting its acknowledgement.</summary>
    public class SharedTimerMessage
    {
        public int PacketId { get; set; }
        public byte[] Data { get; set; }
        public string IpAddress { get; set; }
        /// <summary>Resends made so far.</summary>
        public int RetryTime { get; set; }
        public bool Encryption { get; set; }
        /// <summary>UTC time the packet was last sent.</summary>
        public DateTime ReceivedTime { get; set; }
        public bool Acked { get; set; }
        public SharedTimerMessageCallBack TimeoutCallback { get; set; }
    }

    public class SharedTimerLogic
    {
        private readonly int _retryTimeOutMilliseconds;
        private readonly Timer _timer;
        private int _checking;

        public ConcurrentDictionary<int, SharedTimerMessage> SharedTimerDictionary { get; private set; }

        public SharedTimerLogic(OtisAppconfigReader configReader)
        {
            SharedTimerDictionary = new ConcurrentDictionary<int, SharedTimerMessage>();
            _retryTimeOutMilliseconds = Math.Max(1, (int)configReader.RetryTimeOutMilliseconds);
            int period = Math.Max(10, Math.Min(_retryTimeOutMilliseconds / 4, 250));
            _timer = new Timer(_ => CheckTimeouts(), null, period, period);
        }

        public void RemoveFromSharedTimer(int packetId)
        {
            SharedTimerMessage removed;
            SharedTimerDictionary.TryRemove(packetId, out removed);
        }

        private void CheckTimeouts()
        {
            if (Interlocked.Exchange(ref _checking, 1) == 1) return;
            try
            {
                var now = DateTime.UtcNow;
                foreach (var message in SharedTimerDictionary.Values.ToArray())
                {
                    if ((now - message.ReceivedTime).TotalMilliseconds < _retryTimeOutMilliseconds)
                        continue;
                    try
                    {
                        if (message.TimeoutCallback != null)
                            message.TimeoutCallback(message);
                        else
                            RemoveFromSharedTimer(message.PacketId);
                    }
                    catch (Exception ex)
                    {
                        Trace.WriteLineIf(Diagnostics.Traceverbose, "SharedTimerLogic: " + ex.Message);
                    }
                }
            }
            finally
            {
                Interlocked.Exchange(ref _checking, 0);
            }
        }
    }
}
