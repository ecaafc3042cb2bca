using System;
using System.Diagnostics;

namespace MonotonicClockLibrary
{
    /// <summary>
    /// A point on a monotonic clock (Stopwatch timestamps), unaffected by changes to the system
    /// time. Callers take Now() and subtract two points to get the elapsed TimeSpan.
    /// </summary>
    public sealed class MonotonicClockTimeSpan
    {
        private static readonly double TimeSpanTicksPerTimestamp = (double)TimeSpan.TicksPerSecond / Stopwatch.Frequency;

        private readonly long _timestamp;

        private MonotonicClockTimeSpan(long timestamp)
        {
            _timestamp = timestamp;
        }

        public static MonotonicClockTimeSpan Now()
        {
            return new MonotonicClockTimeSpan(Stopwatch.GetTimestamp());
        }

        /// <summary>
        /// Time elapsed from <paramref name="earlier"/> to <paramref name="later"/>.
        /// </summary>
        public static TimeSpan operator -(MonotonicClockTimeSpan later, MonotonicClockTimeSpan earlier)
        {
            return TimeSpan.FromTicks((long)((later._timestamp - earlier._timestamp) * TimeSpanTicksPerTimestamp));
        }
    }
}
