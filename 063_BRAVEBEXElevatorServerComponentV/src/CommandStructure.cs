/*
 * Carries one command message's details: sender and application message ids, send time, raw
 * command bytes, target IP address, message type, retry count, acknowledgment flag and optional
 * DOP and call details. The three constructors fill the shared core fields and differ only in the
 * optional extras they set; every other member keeps its default until a caller assigns it.
 * Disposal follows the standard pattern, and its managed-release step currently does nothing.
 */
using System;
using BRAVEBEX.Elevator.ServerComponent.Veldadex.Utilities;

namespace BRAVEBEX.Elevator.ServerComponent.Veldadex
{
    /// <summary>
    /// To hold command message detail, this handcover to PostMan
    /// </summary>
    public class CommandStructure : IDisposable
    {
        #region Public Properties
        public uint SenderMsgID
        {
            get;
            set;
        }

        public ushort ApplicationMsgType
        {
            get;
            set;
        }

        /// <summary>
        /// Taken from the constructor's timeStamp argument, not read from the clock here, so the
        /// caller decides what moment it records.
        /// </summary>
        public DateTime Sendtime
        {
            get;
            set;
        }

        /// <summary>
        /// No constructor sets this, so it starts false and only changes when a caller assigns it.
        /// </summary>
        public bool IsACKReceived
        {
            get;
            set;
        }

        /// <summary>
        /// The constructor stores the caller's array reference without copying it, so later edits
        /// to that array show up here.
        /// </summary>
        public byte[] CommandData
        {
            get;
            set;
        }

        /// <summary>
        /// Gets/sets number of Time Re Sending is done 
        /// </summary>
        public int NoOfSendReTry
        {
            // Starts at 0; nothing in this class increments it.
            get;
            set;
        }

        /// <summary>
        /// Gets/sets IPAddress of the device
        /// </summary>
        public string IPAddress
        {
            get;
            set;
        }

        /// <summary>
        /// Gets/sets name of the DOP
        /// </summary>
        public string DopName
        {
            get;
            set;
        }

        /// <summary>
        /// Gets/sets floor name of the DOP
        /// </summary>
        public string DopFloorName
        {
            get;
            set;
        }

        public Enums.MessageType MessageType
        {
            get;
            set;
        }

        public int PersonCallType
        {
            get;
            set;
        }

        /// <summary>
        /// Neither property is set by any constructor, so both stay 0 until assigned.
        /// </summary>
        public long InitCallTime { get; set; }
        public int ElevatorObjectId { get; set; }

        #endregion

        /// <summary>
        /// A public field set by no constructor; it stays null until a caller assigns it.
        /// </summary>
        public SharedRetryMessageCallBack TimeoutCallback;

        #region Construtor
        /// <summary>
        /// Leaves DopName and DopFloorName null and PersonCallType 0.
        /// </summary>
        public CommandStructure(uint senderMsgId, UInt16 applicationMsgType, DateTime timeStamp, byte[] CommandData, string IPAddress, Enums.MessageType messageType)
        {
            this.SenderMsgID = senderMsgId;
            this.ApplicationMsgType = applicationMsgType;
            this.Sendtime = timeStamp;
            this.CommandData = CommandData;
            this.IPAddress = IPAddress;
            this.MessageType = messageType;



        }

        public CommandStructure(uint senderMsgId, UInt16 applicationMsgType, DateTime timeStamp,
            byte[] CommandData, string IPAddress, Enums.MessageType messageType, string dopName, string dopFloorName)
        {
            this.SenderMsgID = senderMsgId;
            this.ApplicationMsgType = applicationMsgType;
            this.Sendtime = timeStamp;
            this.CommandData = CommandData;
            this.IPAddress = IPAddress;
            this.DopName = dopName;
            this.DopFloorName = dopFloorName;

            this.MessageType = messageType;
        }

        /// <summary>
        /// Sets PersonCallType but leaves the DOP names null.
        /// </summary>
        public CommandStructure(uint senderMsgId, UInt16 applicationMsgType, DateTime timeStamp, byte[] CommandData, string IPAddress, Enums.MessageType messageType, int personCallType)
        {
            this.SenderMsgID = senderMsgId;
            this.ApplicationMsgType = applicationMsgType;
            this.Sendtime = timeStamp;
            this.CommandData = CommandData;
            this.IPAddress = IPAddress;
            this.MessageType = messageType;
            this.PersonCallType = personCallType;

        }
        #endregion

        #region IDisposable Members

        public void Dispose()
        {
            // SuppressFinalize stops the finalizer from running again once Dispose has been called
            // explicitly.
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// Dispose managed and unmanaged resource.
        /// </summary>
        protected virtual void Dispose(bool disposing)
        {
            // Only Dispose() passes true; the finalizer passes false, so managed cleanup is
            // skipped during finalization.
            if (disposing)
            {
                // Free up the managed resources.
                this.ReleaseManagedResources();
            }
        }

        /// <summary>
        ///Release managed resources.
        /// </summary>
        private void ReleaseManagedResources()
        {
        }

        /// <summary>
        /// Destructor
        /// </summary>
        /// <remarks>
        /// Release the unmanaged resources and call Dispose method.
        /// </remarks>
        ~CommandStructure()
        {
            this.Dispose(false);
        }
        #endregion
    }
}
