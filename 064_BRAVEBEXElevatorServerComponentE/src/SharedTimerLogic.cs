/*
 * Keeps retry timers for packets sent to elevator system addresses on one shared TimeOutWatcher,
 * with a concurrent map from packet ID to the watcher's timer guid. AddToSharedTimer arms a timer.
 * When the timer fires, TimeOutWatcher_Callback resends the stored bytes through
 * CommunicationManager.SendMessageToES and re-arms, until the retry count passes the configured
 * limit and the entry is dropped. RemoveFromSharedTimer stops a packet's timer.
 * GetObjectFromSharedTimer reads the pending message to add card-swipe turnaround time to
 * performance counters, without stopping the timer.
 */
namespace BRAVEBEX.Elevator.ServerComponent.ElleTia
{
    using System;
    using System.Collections.Concurrent;
    using System.Collections.Generic;
    using System.Diagnostics;
    using System.Threading;
    using BRAVEBEX.Elevator.ServerComponent.ElleTia.Utilities;
    using BRAVEBEX.Enterprise.Server.RetryManagerLibrary;

    public class SharedTimerMessage
    {
        #region Variables
        /// <summary>
        /// Starts at 1 and rises by one on each resend. The callback resends only while it is no
        /// greater than AppConfigReader.NumberOfRetries.
        /// </summary>
        public int RetryTime;
        public uint PacketID;
        public string IpAddress;
        /// <summary>
        /// Must be a byte array by the time the timer fires, because the callback casts it to
        /// byte[] to resend it. Any other type throws inside the callback, which logs the error;
        /// the entry has already been removed by then and is not re-armed.
        /// </summary>
        public object Data;
        public Enums.MessageType Messagetype;
        /// <summary>
        /// Measured in DateTime.UtcNow ticks, because GetObjectFromSharedTimer subtracts it from
        /// the current UtcNow.Ticks.
        /// </summary>
        public long InitCallTime;
        #endregion
    }

    /// <summary>
    /// This class has functionality to provide services of timer to any other caller.
    /// Since there is only one instance of Timer for this service for all callers.
    /// </summary>
    public class SharedTimerLogic
    {
        #region Variables
        private TimeOutWatcher tow = new TimeOutWatcher();
        /// <summary>
        /// Maps packet ID to timer guid. ArmTimer's TryAdd keeps at most one pending timer per
        /// packet ID.
        /// </summary>
        private ConcurrentDictionary<uint, Guid> _sharedTimerDictionary;
        /// <summary>
        /// A public static field created together with the class. Callers share it, although the
        /// public constructor also allows separate instances with their own watcher.
        /// </summary>
        public static SharedTimerLogic Instance = new SharedTimerLogic();
        #endregion

        #region Public Members
        public TimeOutWatcher TimerCallback
        {
            get { return tow; }
        }
        #endregion

        #region Constructor
        public SharedTimerLogic()
        {
            _sharedTimerDictionary = new ConcurrentDictionary<uint, Guid>();
        }
        #endregion

        #region Public Methods

        /// <summary>
        /// Loops until the entry is removed or is no longer present, then removes the watcher timer
        /// under the guid it took out. If the ID is absent, the loop ends on its first check and no
        /// map entry is removed.
        /// </summary>
        public void RemoveFromSharedTimer(uint packetID)
        {
            try
            {
                Guid returnValue;
                while (_sharedTimerDictionary.TryRemove(packetID,out returnValue) == false)
                {
                    if (_sharedTimerDictionary.ContainsKey(packetID) == false)
                    {
                        break;
                    }
                }
                tow.RemoveFromTimeOutWatcher(returnValue);
            }
            catch (Exception ex)
            {
                string strMessage = string.Format(System.Globalization.CultureInfo.InvariantCulture, "Exception:  " +
                    "SharedTimerLogic.RemoveFromSharedTimer().  Exception Details: {0}", ex.Message);
                Trace.WriteLineIf(ElleTia.TRACEVERBOSE, strMessage);
            }
        }

        /// <summary>
        /// Looks up the pending message without removing it. For a card-swipe message, when both
        /// counters exist, it adds the elapsed ticks to the aggregate and one to its base; for
        /// example, an InitCallTime 40 ms before now adds 400,000 ticks. Stopping the timer is left
        /// to RemoveFromSharedTimer.
        /// </summary>
        public void GetObjectFromSharedTimer(uint packetId)
        {
            try
            {
                Guid returnValue;
                _sharedTimerDictionary.TryGetValue(packetId, out returnValue);
                SharedTimerMessage sharedTimer = (SharedTimerMessage)tow.GetObjectFromTimeOutWatcher(returnValue);
                if(sharedTimer != null && 
                    (sharedTimer.Messagetype == Enums.MessageType.CardSwipe) && 
                    (ESPerformanceCounters._TATPerformanceAggregate != null) &&
                    (ESPerformanceCounters._AverageDurationBaseForTAT != null))
                {
                    ESPerformanceCounters._TATPerformanceAggregate.IncrementBy(DateTime.UtcNow.Ticks - sharedTimer.InitCallTime);
                    ESPerformanceCounters._AverageDurationBaseForTAT.Increment();
                    ESPerformanceCounters._TATPerformanceAggregate.NextValue(); 
                }
            }
            catch (Exception ex)
            {
                string strMessage = string.Format(System.Globalization.CultureInfo.InvariantCulture, "Exception:  " +
                   "SharedTimerLogic.GetObjectFromSharedTimer().  Exception Details: {0}", ex.Message);
                Trace.WriteLineIf(ElleTia.TRACEVERBOSE, strMessage);
            }
        }

        /// <summary>
        /// Leaves Messagetype at None and InitCallTime at 0, so packets armed through this overload
        /// never feed the turnaround or retry counters.
        /// </summary>
        public void AddToSharedTimer(string ipAddress, object messageDataObject, uint packetID)
        {
            try
            {
                SharedTimerMessage sharedTimer = new SharedTimerMessage();
                sharedTimer = new SharedTimerMessage();
                sharedTimer.Data = messageDataObject;
                sharedTimer.PacketID = packetID;
                sharedTimer.RetryTime = 1;
                sharedTimer.IpAddress = ipAddress;
                ArmTimer(sharedTimer);

            }
            catch (Exception ex)
            {
                string strMessage = string.Format(System.Globalization.CultureInfo.InvariantCulture, "Exception:  " +
                   "SharedTimerLogic.AddToSharedTimer().  Exception Details: {0}", ex.Message);
                Trace.WriteLineIf(ElleTia.TRACEVERBOSE, strMessage);
            }
        }

        /// <summary>
        /// Card-swipe messages armed through this overload carry the start time that
        /// GetObjectFromSharedTimer measures from.
        /// </summary>
        public void AddToSharedTimer(string ipAddress, object messageDataObject, uint packetID, Enums.MessageType messageType, long initCallTime)
        {
            try
            {
                SharedTimerMessage sharedTimer = new SharedTimerMessage();
                sharedTimer = new SharedTimerMessage { Data = messageDataObject, 
                    PacketID = packetID, 
                    RetryTime = 1, 
                    IpAddress = ipAddress, 
                    Messagetype = messageType, 
                    InitCallTime = initCallTime };
                ArmTimer(sharedTimer);
            }
            catch (Exception ex)
            {
                string strMessage = string.Format(System.Globalization.CultureInfo.InvariantCulture, "Exception:  " +
                   "SharedTimerLogic.AddToSharedTimer().  Exception Details: {0}", ex.Message);
                Trace.WriteLineIf(ElleTia.TRACEVERBOSE, strMessage);
            }
        }

        /// <summary>
        /// Starts the packet's retry timer; a packet ID already pending keeps its timer and the new one is removed.
        /// </summary>
        private void ArmTimer(SharedTimerMessage sharedTimer)
        {
            Guid timerGuid = tow.AddToTimeOutWatcher(sharedTimer, 
                AppConfigReader.RetryTimeOutMilliseconds, new TimeOutWatcher.TimerFiredDelegate(TimeOutWatcher_Callback));
            if (_sharedTimerDictionary.TryAdd(sharedTimer.PacketID, timerGuid) == false)
            {
                tow.RemoveFromTimeOutWatcher(timerGuid);
            }
        }

        /// <summary>
        /// With NumberOfRetries set to 3, RetryTime values 1, 2 and 3 each pass the check, so the
        /// message is resent three times and RetryTime ends at 4. On the fourth timeout, 4 exceeds
        /// 3 and the entry is removed without another send. The same SharedTimerMessage object is
        /// re-armed each time, which is how RetryTime carries over between timeouts.
        /// </summary>
        private void TimeOutWatcher_Callback(object objectInfo, System.Guid guidValue)
        {
            SharedTimerMessage sharedTimer = (SharedTimerMessage)objectInfo;

            try
            {                
                if (sharedTimer.RetryTime <= AppConfigReader.NumberOfRetries)
                {
                    // The old entry is removed before the new add, because the packet ID key must
                    // be free for the TryAdd below.
                    RemoveFromSharedTimer(sharedTimer.PacketID);
                    // Raised before ArmTimer so the re-armed message carries the new count.
                    sharedTimer.RetryTime = sharedTimer.RetryTime + 1;
                    CommunicationManager.SendMessageToES(sharedTimer.IpAddress, (byte[])sharedTimer.Data);
                    #region Retry Counters
                    ArmTimer(sharedTimer);

                    // RetryTime is at least 2 after the increment, so each resend of a card-swipe
                    // message is counted once.
                    if (ESPerformanceCounters._RetryCounter != null 
                        && sharedTimer.Messagetype == Enums.MessageType.CardSwipe 
                        && sharedTimer.RetryTime > 1)
                    {
                        ESPerformanceCounters._RetryCounter.Increment();
                        ESPerformanceCounters._RetryCounter.NextValue();
                    }
                    #endregion
                }
                else
                {
                    // Final timeout: the entry is dropped and the message is not sent again.
                    RemoveFromSharedTimer(sharedTimer.PacketID);
                }
            }
            catch (Exception ex)
            {
                string strMessage = string.Format(System.Globalization.CultureInfo.InvariantCulture, "Exception:  " +
                    "SharedTimerLogic.TimeOutWatcher_Callback().  Exception Details: {0}", ex.Message);
                Trace.WriteLineIf(ElleTia.TRACEVERBOSE, strMessage);
            }
        }
        #endregion
    }

}
