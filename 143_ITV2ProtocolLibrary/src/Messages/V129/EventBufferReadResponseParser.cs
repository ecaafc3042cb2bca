using System;

namespace ITV2ProtocolLibrary.Messages.V129
{
    using System.Collections.Generic;

    using ITV2ProtocolLibrary.Helper;

    /// <summary>
    /// Event Buffer Read Response parser.
    /// </summary>
    public class EventBufferReadResponseParser
    {
        #region Private Fields

        /// <summary>
        /// Date time stamp byte length.
        /// </summary>
        private const byte DateTimeStampLength = 0x04;

        /// <summary>
        /// Variable to track index of message.
        /// </summary>
        private int _trackIndex = 0;
        #endregion

        #region Constructor
        /// <summary>
        /// Initializes a new instance of the <see cref="EventBufferReadResponseParser"/> class.
        /// </summary>
        /// <param name="messageData">
        /// The message data.
        /// </param>
        public EventBufferReadResponseParser(byte[] messageData)
        {
            // The parse index starts at zero per instance, so each instance should be parsed only
            // once.
            this.MessageData = messageData;
        }
        #endregion

        #region Public Properties
        /// <summary>
        /// Gets or sets the message data.
        /// </summary>
        public byte[] MessageData { get; set; }

        /// <summary>
        /// This method is responsible to parse data received from 
        /// panel and return in the form of key as param and value 
        /// as param's value.
        /// </summary>
        /// <returns>
        /// Dictionary with parsed parameters and values for V129.
        /// </returns>
        public EventBufferReadResponse Parse()
        {
            // Fields that the data is too short to supply keep their defaults: null arrays, zero
            // ints and DateTime.MinValue.
            EventBufferReadResponse eventBufferReadResponse = new EventBufferReadResponse();

            if (this.MessageData != null)
            {
                // Get buffer ID .
                if (this.MessageData.Length > this._trackIndex + 1)
                {
                    // The guards use a strict "greater than", so each field is read only if at
                    // least one byte remains beyond it.
                    eventBufferReadResponse.BufferId = (BufferId)this.MessageData[this._trackIndex++];
                }

                // Get event number.
                if (this.MessageData.Length > this._trackIndex + 2)
                {
                    eventBufferReadResponse.EventNumber = new byte[]{this.MessageData[this._trackIndex++], this.MessageData[this._trackIndex++]};
                }

                // Get number of events.
                if (this.MessageData.Length > this._trackIndex + 2)
                {
                    eventBufferReadResponse.NoOfEvents = new byte[] { this.MessageData[this._trackIndex++], this.MessageData[this._trackIndex++] };
                }

                // Get timestamp
                if (this.MessageData.Length > this._trackIndex + DateTimeStampLength)
                {
                    byte[] timeStamp = new byte[DateTimeStampLength];
                    Array.Copy(this.MessageData, this._trackIndex, timeStamp, 0, DateTimeStampLength);
                    eventBufferReadResponse.DateTimeStamp = MessageHelper.ByteArrayToDateTime(timeStamp);
                }

                // move the index to flags field.
                this._trackIndex += DateTimeStampLength;

                // Get event flags.
                if (this.MessageData.Length > this._trackIndex + 1)
                {
                    // Every field after the flags byte is read without bounds checks. A truncated
                    // event throws IndexOutOfRangeException to the caller's catch.
                    byte eventFlag = MessageData[this._trackIndex++];
                    EventBufferEventFlags eventBufferEventFlags = new EventBufferEventFlags(eventFlag);
                    eventBufferReadResponse.Flags = new Dictionary<string, bool>
                                                        {
                                                            {
                                                                KeyConstants.IsEventIndexFieldUsed,
                                                                eventBufferEventFlags
                                                                    .IsEventIndexFieldUsed
                                                            },
                                                            {
                                                                KeyConstants.IsEventId2FieldUsed,
                                                                eventBufferEventFlags
                                                                    .IsEventId2FieldUsed
                                                            },
                                                            {
                                                                KeyConstants.IsEventIndex2FieldUsed,
                                                                eventBufferEventFlags
                                                                    .IsEventIndex2FieldUsed
                                                            },
                                                            {
                                                                KeyConstants.IsPartitionFieldUsed,
                                                                eventBufferEventFlags
                                                                    .IsPartitionFieldUsed
                                                            },
                                                            {
                                                                KeyConstants.IsLengthFieldUsed,
                                                                eventBufferEventFlags
                                                                    .IsLengthFieldUsed
                                                            },
                                                            {
                                                                KeyConstants.IsExtendedDataFieldUsed,
                                                                eventBufferEventFlags
                                                                    .IsExtendedDataFieldUsed
                                                            }
                                                        };

                    // Get event id.
                    eventBufferReadResponse.EventId = new byte[]{this.MessageData[this._trackIndex++], this.MessageData[this._trackIndex++]};

                    // Get event index.
                    if (eventBufferEventFlags.IsEventIndexFieldUsed)
                    {
                        eventBufferReadResponse.EventIndex = new byte[]{this.MessageData[this._trackIndex++], this.MessageData[this._trackIndex++]};
                    }

                    // Get event id2.
                    if (eventBufferEventFlags.IsEventId2FieldUsed)
                    {
                        // Id2 is length-prefixed and folded big-endian, for example length 2 with
                        // bytes 0x00 0x05 gives 5.
                        int eventId2Length = this.MessageData[this._trackIndex++];
                        int eventId2 = this.MessageData[this._trackIndex++];
                        for (int i = 1; i < eventId2Length; i++)
                        {
                            eventId2 <<= 8;
                            eventId2 += this.MessageData[this._trackIndex++];
                        }

                        eventBufferReadResponse.EventId2 = eventId2;
                    }

                    // Get event index 2.
                    if (eventBufferEventFlags.IsEventIndex2FieldUsed && eventBufferReadResponse.BufferId != BufferId.LifeStyleBufferEvent)
                    {
                        eventBufferReadResponse.EventIndex2 = new byte[]
                            {
                                this.MessageData[this._trackIndex++], this.MessageData[this._trackIndex++]
                            };
                    }

                    // Partition
                    if (eventBufferEventFlags.IsPartitionFieldUsed)
                    {
                        // The partition uses the same length-prefixed big-endian form as id2.
                        int partitionNoLength = this.MessageData[this._trackIndex++];
                        int partitionNo = this.MessageData[this._trackIndex++];

                        for (int i = 1; i < partitionNoLength; i++)
                        {
                            partitionNo <<= 8;
                            partitionNo += this.MessageData[this._trackIndex++];
                        }

                        eventBufferReadResponse.Partition = partitionNo;
                    }

                    // Get length.
                    if (eventBufferEventFlags.IsLengthFieldUsed)
                    {
                        // The index is advanced past the length byte, so extended data that is
                        // copied next starts after the length byte.
                        eventBufferReadResponse.Length = this.MessageData[this._trackIndex++];
                    }

                    // Get extend data.
                    if (eventBufferEventFlags.IsExtendedDataFieldUsed)
                    {
                        // With a length, exactly that many bytes are copied. Without one,
                        // everything to the end of the message is taken.
                        if (eventBufferReadResponse.Length.HasValue)
                        {
                            int eventLength = eventBufferReadResponse.Length.Value;

                            eventBufferReadResponse.ExtendedData = new byte[eventLength];
                            Array.Copy(this.MessageData, this._trackIndex, eventBufferReadResponse.ExtendedData, 0, eventLength);
                        }
                        else
                        {
                            // Length is calculated by exclude extended data length as current message is last if extended data is used
                            eventBufferReadResponse.ExtendedData = new byte[(this.MessageData.Length - this._trackIndex)];
                            Array.Copy(this.MessageData, this._trackIndex, eventBufferReadResponse.ExtendedData, 0, this.MessageData.Length - this._trackIndex);
                        }
                    }
                }
            }

            // Return Values
            return eventBufferReadResponse;
        }
        #endregion
    }

    /// <summary>
    /// Event buffer read response structure.
    /// </summary>
    public struct EventBufferReadResponse
    {
        /// <summary>
        /// Gets or sets buffer ID.
        /// </summary>
        public BufferId BufferId { get; set; }

        /// <summary>
        /// Gets or sets event number.
        /// </summary>
        public byte[] EventNumber { get; set; }

        /// <summary>
        /// Gets or sets number of events.
        /// </summary>
        public byte[] NoOfEvents { get; set; }

        /// <summary>
        /// Gets or sets date time stamp when panel event occur.
        /// </summary>
        public DateTime DateTimeStamp { get; set; }

        /// <summary>
        /// Gets or sets flags such as Index, Id2, Index2, Length, Extended data.
        /// </summary>
        public Dictionary<string, bool> Flags { get; set; }

        /// <summary>
        /// Gets or sets event id.
        /// </summary>
        public byte[] EventId { get; set; }

        /// <summary>
        /// Gets or sets event index.
        /// </summary>
        public byte[] EventIndex { get; set; }

        /// <summary>
        /// Gets or sets event id2.
        /// </summary>
        public int EventId2 { get; set; }

        /// <summary>
        /// Gets or sets event index2.
        /// </summary>
        public byte[] EventIndex2 { get; set; }

        /// <summary>
        /// Gets or sets partition.
        /// </summary>
        public int Partition { get; set; }

        /// <summary>
        /// Gets or sets length.
        /// </summary>
        public int? Length { get; set; }

        /// <summary>
        /// Gets or sets extended data.
        /// </summary>
        public byte[] ExtendedData { get; set; }

        /// <summary>
        /// The conversion lets Parse's result be assigned directly to the dictionary used by
        /// callers. BufferId is not among the keys.
        /// </summary>
        public static implicit operator Dictionary<string, object>(EventBufferReadResponse eventBufferReadResponse)
        {
            return new Dictionary<string, object>()
            {
                { KeyConstants.EventNumber, eventBufferReadResponse.EventNumber},
                { KeyConstants.NoOfEvents, eventBufferReadResponse.NoOfEvents },
                { KeyConstants.DateTimeStamp, eventBufferReadResponse.DateTimeStamp},
                { KeyConstants.Flags, eventBufferReadResponse.Flags },
                { KeyConstants.EventId, eventBufferReadResponse.EventId},
                { KeyConstants.EventIndex, eventBufferReadResponse.EventIndex },
                { KeyConstants.EventId2, eventBufferReadResponse.EventId2 },
                { KeyConstants.EventIndex2, eventBufferReadResponse.EventIndex2},
                { KeyConstants.Partition, eventBufferReadResponse.Partition },
                { KeyConstants.Length, eventBufferReadResponse.Length },
                { KeyConstants.ExtendedData, eventBufferReadResponse.ExtendedData},
            };
        }
    }

    /// <summary>
    /// Bit representation of an Event Buffer event flag.
    /// </summary>
    public struct EventBufferEventFlags
    {
        /// <summary>
        /// Add Even Index Field to message
        /// </summary>
        public bool IsEventIndexFieldUsed;

        /// <summary>
        /// Indicates Event Id 2 field used
        /// </summary>
        public bool IsEventId2FieldUsed;

        /// <summary>
        /// Indicate EventIndex 2 field used
        /// </summary>
        public bool IsEventIndex2FieldUsed;

        /// <summary>
        /// Indicate Partition Id Field is used
        /// </summary>
        public bool IsPartitionFieldUsed;

        /// <summary>
        /// Indicate extended data used
        /// </summary>
        public bool IsExtendedDataFieldUsed;

        /// <summary>
        /// Indicate length of message used
        /// </summary>
        public bool IsLengthFieldUsed;

        /// <summary>
        /// Parse all the event flags hiven by byte
        /// </summary>
        /// <param name="eventBufferEventFlags"></param>
        public EventBufferEventFlags(byte eventBufferEventFlags)
        {
            // Bit positions map as 0 = index, 1 = id2, 2 = index2, 3 = partition, 4 = extended
            // data, 5 = length. The bit order comes from ConvertByteToBitMask.
            bool[] reservByte = MessageHelper.ConvertByteToBitMask(eventBufferEventFlags);

            this.IsEventIndexFieldUsed = reservByte[0];
            this.IsEventId2FieldUsed = reservByte[1];
            this.IsEventIndex2FieldUsed = reservByte[2];
            this.IsPartitionFieldUsed = reservByte[3];
            this.IsExtendedDataFieldUsed = reservByte[4];
            this.IsLengthFieldUsed = reservByte[5];
        }
    }
}
