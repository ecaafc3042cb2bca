/*
 * Defines the binary messages passed between the group side and ARGB, each one a class of fields
 * with matching properties plus a Serialize and/or DeSerialize method. Serialize hands the
 * instance and its exact type to ParseStructure.FormatBinStruct and returns that byte array.
 * DeSerialize has ParseStructure.ParseIt read a list of values from a BinaryReader, then
 * AssignValues.AssignVal copies them onto the instance. The mask messages read a fixed part first,
 * then one AccessMaskEntity per floor from the same reader. Each call builds its own helper
 * objects, so the classes share no state, and many directions throw NotSupportedException.
 */
using System;
using System.Collections;
using System.IO;
using BRAVEBEX.Elevator.Veldadex.ProtocolMessages.Utilities;
namespace BRAVEBEX.Elevator.Veldadex.ProtocolMessages
{
    #region Legacy Application

    /// <summary>
    /// This class defines COPOpen Message.
    /// Group send this message to ARGB for opening a Outgoing Call Panel.
    /// </summary>
    [Serializable]
    public class COPOpen
    {
        /// <summary>
        /// COPOpen has only Serialize and is not declared as iVELDADEXMessage, so it is built and
        /// sent but never read back through this class.
        /// </summary>
        private byte _elevatorid;
        private byte _groupid;
        private UInt16 _openTimeOut;
        private decimal _userId;
        private UInt16 _numberOfOpens;
        /// <summary>
        /// The constructor stores this array and NumberOfOpens exactly as given and never compares
        /// them. Keeping the array length and the count in step is left to the caller.
        /// </summary>
        private UInt32[] _openEvents;

        #region properties

        public byte ElevatorId
        {
            get
            {
                return _elevatorid;
            }
            set
            {
                _elevatorid = value;
            }
        }
        public byte GroupId
        {
            get
            {
                return _groupid;
            }
            set
            {
                _groupid = value;
            }
        }
        public UInt16 OpenTimeOut
        {
            get
            {
                return _openTimeOut;
            }
            set
            {
                _openTimeOut = value;
            }
        }
        public decimal UserId
        {
            get
            {
                return _userId;
            }
            set
            {
                _userId = value;
            }
        }
        public UInt16 NumberOfOpens
        {
            get
            {
                return _numberOfOpens;
            }
            set
            {
                _numberOfOpens = value;
            }
        }
        public UInt32[] OpenEvents
        {
            get
            {
                return _openEvents;
            }
            set
            {
                _openEvents = value;
            }
        }
        #endregion


        /// <summary>
        /// Construnctor with data initialization.
        /// </summary>
        /// <param name="elevatorid"></param>
        /// <param name="groupid"></param>
        /// <param name="openTimeOut"></param>
        /// <param name="userId"></param>
        /// <param name="numberOfOpens"></param>
        /// <param name="openEvents"></param>
        public COPOpen(byte elevatorid, byte groupid, UInt16 openTimeOut, decimal userId, UInt16 numberOfOpens, UInt32[] openEvents)
        {
            // Each value goes through its property setter, which only stores it; nothing is
            // range-checked. The array is kept by reference, so if the caller changes it before
            // Serialize, the change shows up in the output.
            ElevatorId = elevatorid;
            GroupId = groupid;
            OpenTimeOut = openTimeOut;
            UserId = userId;
            NumberOfOpens = numberOfOpens;
            OpenEvents = openEvents;
        }

        /// <summary>
        /// Serialization of the message type.
        /// </summary>
        /// <returns></returns>
        public byte[] Serialize()
        {
            try
            {

                // A fresh ParseStructure is made on every call, so nothing carries over between
                // serializations. typeof(COPOpen) is passed rather than GetType(), so an instance
                // of a derived class would still be formatted as a plain COPOpen.
                ParseStructure formatBinMessage = new ParseStructure();
                return formatBinMessage.FormatBinStruct(this, typeof(COPOpen));
            }
            catch (Exception e)
            {
                // The rethrow keeps only the caught message and the caught exception's own inner
                // exception. Callers therefore always see System.Exception, never the original
                // exception type or its stack.
                throw new Exception(e.Message, e.InnerException);
            }
        }
    }


    /// <summary>
    /// This class defines COPClosed Message.
    /// ARGB send this message to Group whenever COP is Closed.
    /// </summary>
    [Serializable]
    public class COPClosed : iVELDADEXMessage
    {

        /// <summary>
        /// COPClosed declares no constructor, so C# supplies a parameterless one. A receiver can
        /// write new COPClosed() and then call DeSerialize to fill every field from the wire.
        /// </summary>
        private byte _elevatorid;
        private byte _groupid;
        /// <summary>
        /// A byte, not a bool; the value is kept as read and is not reduced to true or false.
        /// </summary>
        private byte _isTimeoutExceeded;
        private UInt16 _destinationFloor;
        /// <summary>
        /// Stored and copied like every other field. No code in this class reads its value.
        /// </summary>
        private byte _reserved;
        /// <summary>
        /// A decimal here, unlike the integer fields around it; how many bytes it takes on the wire
        /// is decided inside ParseStructure.
        /// </summary>
        private decimal _userId;
        private byte _sides;



        #region properties
        public byte ElevatorId
        {
            get
            {
                return _elevatorid;
            }
            set
            {
                _elevatorid = value;
            }
        }
        public byte GroupId
        {
            get
            {
                return _groupid;
            }
            set
            {
                _groupid = value;
            }
        }
        public byte IsTimeoutExceeded
        {
            get
            {
                return _isTimeoutExceeded;
            }
            set
            {
                _isTimeoutExceeded = value;
            }
        }
        public UInt16 DestinationFloor
        {
            get
            {
                return _destinationFloor;
            }
            set
            {
                _destinationFloor = value;
            }
        }
        public byte Reserved
        {
            get
            {
                return _reserved;
            }
            set
            {
                _reserved = value;
            }
        }
        public decimal UserId
        {
            get
            {
                return _userId;
            }
            set
            {
                _userId = value;
            }
        }
        public byte Sides
        {
            get
            {
                return _sides;
            }
            set
            {
                _sides = value;
            }
        }
        #endregion



        /// <summary>
        /// Deserialize binary read data into object.
        /// </summary>
        /// <param name="binReader"></param>
        public void DeSerialize(BinaryReader binReader)
        {
            try
            {

                // ParseIt reads from wherever the reader now stands, and whatever it reads moves
                // the stream forward. A caller that has already read a header must pass the same
                // reader with the stream left just after it.
                ParseStructure parseStructure = new ParseStructure();
                ArrayList structdata = parseStructure.ParseIt(binReader, typeof(COPClosed));

                AssignValues assignStructure = new AssignValues();
                // AssignVal writes the parsed list back onto this same instance, so any earlier
                // field values are replaced. If parsing throws, the catch below runs before
                // AssignVal, and the instance is not written by this call.
                assignStructure.AssignVal(this, typeof(COPClosed), structdata);
            }
            catch (Exception e) { throw new Exception(e.Message, e.InnerException); }

        }

        /// <summary>
        /// Serialization is not supported for this message type.
        /// </summary>
        /// <returns></returns>
        public byte[] Serialize()
        {
            // COPClosed only ever travels toward the group side here. Calling Serialize always
            // throws, so never put it on a send path.
            throw new NotSupportedException();
        }
    }


    /// <summary>
    /// This class defines a single access mask entry.
    /// </summary>
    [Serializable]
    public class AccessMaskEntity : iVELDADEXMessage
    {

        /// <summary>
        /// A single 32-bit mask. The mask messages below use it to read one per-floor entry at a
        /// time.
        /// </summary>
        private UInt32 _accessMask;
        #region properties
        /// <summary>
        /// There is no explicit constructor, so the default one exists. That lets the per-floor
        /// loops write new AccessMaskEntity() with no arguments.
        /// </summary>
        public UInt32 AccessMask
        {
            get { return _accessMask; }
            set { _accessMask = value; }
        }
        #endregion


        /// <summary>
        /// Deserializing the bin data stream coming from wire.
        /// </summary>
        /// <param name="binReader"></param>
        public void DeSerialize(BinaryReader binReader)
        {

            try
            {
                // Each call reads exactly one entry's worth from the reader's current position.
                // Repeated calls on the same reader walk through consecutive entries.
                ParseStructure parseStructure = new ParseStructure();
                ArrayList structdata = parseStructure.ParseIt(binReader, typeof(AccessMaskEntity));

                AssignValues assignStructure = new AssignValues();
                assignStructure.AssignVal(this, typeof(AccessMaskEntity), structdata);
            }
            catch (Exception e) { throw new Exception(e.Message, e.InnerException); }

        }

        /// <summary>
        /// Serialization is not supported for this message type.
        /// </summary>
        /// <returns></returns>
        public byte[] Serialize()
        {
            // AccessMaskEntity is only used to read entries, so writing one always throws.
            throw new NotSupportedException();
        }
    }


    /// <summary>
    /// This class defines COPDefaultMask Message.
    /// ARGB send this message as an COP default mask change event.
    /// </summary>
    [Serializable]
    public class COPDefaultMask
    {
        /// <summary>
        /// COPDefaultMask has both DeSerialize and Serialize but is not declared as
        /// iVELDADEXMessage. It has no parameterless constructor, so an instance must be built with
        /// arguments before DeSerialize overwrites them.
        /// </summary>
        private byte _systemState;
        private byte _reserved;
        private byte _elevatorId;
        private byte _groupId;
        /// <summary>
        /// UInt16, so a message can announce up to 65535 floors. DeSerialize sizes the mask array
        /// from this value once it has been read.
        /// </summary>
        private UInt16 _numberOfFloors;
        private UInt32[] _accessMask;

        #region properties
        public byte SystemState
        {
            get { return _systemState; }
            set { _systemState = value; }
        }
        public byte Reserved
        {
            get { return _reserved; }
            set { _reserved = value; }
        }
        public byte ElevatorId
        {
            get { return _elevatorId; }
            set { _elevatorId = value; }
        }
        public byte GroupId
        {
            get { return _groupId; }
            set { _groupId = value; }
        }
        public UInt16 NumberOfFloors
        {
            get { return _numberOfFloors; }
            set { _numberOfFloors = value; }
        }
        public UInt32[] AccessMask
        {
            get { return _accessMask; }
            set
            {
                _accessMask = value;

            }
        }
        #endregion


        /// <summary>
        /// Constructor with data initializations.
        /// </summary>
        /// <param name="systemState"></param>
        /// <param name="reserved"></param>
        /// <param name="elevatorId"></param>
        /// <param name="groupId"></param>
        /// <param name="numberOfFloors"></param>
        /// <param name="accessMask"></param>
        public COPDefaultMask(byte systemState, byte reserved, byte elevatorId, byte groupId, UInt16 numberOfFloors, UInt32[] accessMask)
        {
            // All six values are stored as given. NumberOfFloors is not checked against
            // accessMask.Length, so the two can disagree until DeSerialize replaces the array.
            SystemState = systemState;
            Reserved = reserved;
            ElevatorId = elevatorId;
            GroupId = groupId;
            NumberOfFloors = numberOfFloors;
            AccessMask = accessMask;
        }

        /// <summary>
        /// Deserializing the bin data stream coming from wire.
        /// </summary>
        /// <param name="binReader"></param>
        public void DeSerialize(BinaryReader binReader)
        {
            try
            {

                // Reading happens in two stages on one reader. The fixed fields come first,
                // because NumberOfFloors has to be known before the per-floor masks that follow
                // can be read.
                ParseStructure parseStructure = new ParseStructure();
                ArrayList structdata = parseStructure.ParseIt(binReader, typeof(COPDefaultMask));

                AssignValues assignStructure = new AssignValues();
                assignStructure.AssignVal(this, typeof(COPDefaultMask), structdata);


                // The array is rebuilt from the NumberOfFloors value just read, and replaces
                // whatever array the constructor or AssignVal stored. With NumberOfFloors 3 it has
                // length 3; with 0 it is empty and the loop reads nothing more.
                _accessMask = new uint[NumberOfFloors];  //exactly same length as received message

                // Runs NumberOfFloors times. If the stream holds fewer entries than that, a read
                // inside AccessMaskEntity fails, and the exception is rewrapped by the catch
                // below.
                for (int i = 0; i < NumberOfFloors; i++)
                {
                    AccessMaskEntity accessMask = new AccessMaskEntity();
                    accessMask.DeSerialize(binReader);
                    // Only the UInt32 value is kept; each temporary AccessMaskEntity is dropped
                    // after its entry is read. For example, with NumberOfFloors 2 the second entry
                    // read lands in _accessMask[1].
                    _accessMask[i] = accessMask.AccessMask;
                }

            }
            catch (Exception e) { throw new Exception(e.Message, e.InnerException); }
        }

        /// <summary>
        /// Serialize object into byte array.
        /// </summary>
        /// <returns></returns>
        public byte[] Serialize()
        {
            try
            {
                ParseStructure formatBinMessage = new ParseStructure();

                // The instance is formatted as COPDefaultMask. Whatever the AccessMask array holds
                // when this runs is what FormatBinStruct is given, including an array replaced by
                // DeSerialize.
                return formatBinMessage.FormatBinStruct(this, typeof(COPDefaultMask));
            }
            catch (Exception e)
            {
                throw new Exception(e.Message, e.InnerException);
            }
        }
    }
    #endregion

    #region MsgChanges 09May2008

    #region Group Specific
    /// <summary>
    /// This class defines DestinationCall Message.
    /// Group send this message to ARGB for a Call type.
    /// </summary>
    [Serializable]
    public class DestinationCall : iVELDADEXMessage
    {
        /// <summary>
        /// DestinationCall is built on this side and sent. Its DeSerialize always throws, so it is
        /// never filled from the wire.
        /// </summary>
        private UInt16 _terminalid;
        private UInt16 _destinationCallType;
        private byte _callState;
        private decimal _userId;
        /// <summary>
        /// Floors and sides are single bytes in this message. COPClosed and the DOP closed message
        /// carry DestinationFloor as UInt16, so values do not always move between these types
        /// without narrowing.
        /// </summary>
        private byte _sourceFloor;
        private byte _sourceSide;
        private byte _destinationFloor;
        private byte _destinationSide;
        private byte _numberOfPassengers;
        private byte _lifts;

        #region properties
        public UInt16 Terminalid
        {
            get { return _terminalid; }
            set { _terminalid = value; }
        }
        public UInt16 DestinationCallType
        {
            get { return _destinationCallType; }
            set { _destinationCallType = value; }
        }
        public byte CallState
        {
            get { return _callState; }
            set { _callState = value; }
        }
        public decimal UserId
        {
            get { return _userId; }
            set { _userId = value; }
        }
        public byte SourceFloor
        {
            get { return _sourceFloor; }
            set { _sourceFloor = value; }
        }
        public byte SourceSide
        {
            get { return _sourceSide; }
            set { _sourceSide = value; }
        }
        public byte DestinationFloor
        {
            get { return _destinationFloor; }
            set { _destinationFloor = value; }
        }
        public byte DestinationSide
        {
            get { return _destinationSide; }
            set { _destinationSide = value; }
        }
        public byte NumberOfPassengers
        {
            get { return _numberOfPassengers; }
            set { _numberOfPassengers = value; }
        }
        public byte Lifts
        {
            get { return _lifts; }
            set { _lifts = value; }
        }
        #endregion


        /// <summary>
        /// Constructor with data initializations.
        /// </summary>
        /// <param name="terminalid"></param>
        /// <param name="destinationCallType"></param>
        /// <param name="callState"></param>
        /// <param name="userId"></param>
        /// <param name="sourceFloor"></param>
        /// <param name="sourceSide"></param>
        /// <param name="destinationFloor"></param>
        /// <param name="destinationSide"></param>
        /// <param name="numberOfPassengers"></param>
        /// <param name="lifts"></param>

        public DestinationCall(UInt16 terminalid, UInt16 destinationCallType, byte callState, decimal userId, byte sourceFloor, byte sourceSide, byte destinationFloor,
                 byte destinationSide, byte numberOfPassengers, byte lifts)
        {
            // Ten values, stored in the order of the parameter list. There is no parameterless
            // constructor, so every field must be supplied when the object is made.
            Terminalid = terminalid;
            DestinationCallType = destinationCallType;
            CallState = callState;
            UserId = userId;
            SourceFloor = sourceFloor;
            SourceSide = sourceSide;
            DestinationFloor = destinationFloor;
            DestinationSide = destinationSide;
            NumberOfPassengers = numberOfPassengers;
            Lifts = lifts;
        }

        /// <summary>
        /// Deserialization is not supported for this message type.
        /// </summary>
        /// <param name="binReader"></param>
        public void DeSerialize(BinaryReader binReader)
        {
            // Always throws; this message is send-only.
            throw new NotSupportedException();
        }

        /// <summary>
        /// Serialization of the message type.
        /// </summary>
        /// <returns></returns>
        public byte[] Serialize()
        {
            try
            {

                ParseStructure formatBinMessage = new ParseStructure();
                // The exact type is passed, so the output depends on DestinationCall's own fields
                // and not on the runtime type of the instance.
                return formatBinMessage.FormatBinStruct(this, typeof(DestinationCall));
            }
            catch (Exception e)
            {
                throw new Exception(e.Message, e.InnerException);
            }
        }
    }

    /// <summary>
    /// This class defines CallTypeSpecific Message.
    /// Holds the access mask for a call type.
    /// </summary>
    [Serializable]
    public class CallTypeSpecific : iVELDADEXMessage
    {
        /// <summary>
        /// Pairs a call type with a floor count and one mask per floor. Serialize is the only
        /// method here that produces output.
        /// </summary>
        private byte _callType;
        private UInt16 _numberOfFloors;
        private UInt32[] _accessMask;

        #region properties
        public byte CallType
        {
            get { return _callType; }
            set { _callType = value; }
        }
        public UInt16 NumberOfFloors
        {
            get { return _numberOfFloors; }
            set { _numberOfFloors = value; }
        }
        public UInt32[] AccessMask
        {
            get { return _accessMask; }
            set { _accessMask = value; }
        }
        #endregion


        /// <summary>
        /// Constructor with data initializations.
        /// </summary>
        /// <param name="callType"></param>
        /// <param name="numberOfFloors"></param>
        /// <param name="accessMask"></param>
        public CallTypeSpecific(byte callType, UInt16 numberOfFloors, UInt32[] accessMask)
        {
            // NumberOfFloors and accessMask.Length are stored without comparing them; the caller
            // keeps them consistent.
            CallType = callType;
            NumberOfFloors = numberOfFloors;
            AccessMask = accessMask;
        }

        public void DeSerialize(BinaryReader binReader)
        {
        }

       
        /// <summary>
        /// Serialize object into byte array.
        /// </summary>
        /// <returns></returns>
        public byte[] Serialize()
        {
            try
            {
                ParseStructure formatBinMessage = new ParseStructure();

                // The AccessMask array reaches FormatBinStruct by reference, as the constructor or
                // setter last stored it.
                return formatBinMessage.FormatBinStruct(this, typeof(CallTypeSpecific));
            }
            catch (Exception e)
            {
                throw new Exception(e.Message, e.InnerException);
            }
        }
    }

    #endregion

    #region DOP Specific
    /// <summary>
    /// This class defines DOPMessageEntity Message.
    /// </summary>
    [Serializable]
    public class DOPMessageEntity : iVELDADEXMessage
    {
        /// <summary>
        /// Identifies a panel by id and floor, together with a message id. It is built here and
        /// sent, never read back.
        /// </summary>
        private byte _dopId;
        private UInt16 _dopFloorId;
        private UInt16 _dopMessageId;

        public byte DOPId
        {
            get { return _dopId; }
            set { _dopId = value; }
        }

        public UInt16 DOPFloorId
        {
            get { return _dopFloorId; }
            set { _dopFloorId = value; }
        }

        public UInt16 DOPMessageId
        {
            get { return _dopMessageId; }
            set { _dopMessageId = value; }
        }

        /// <summary>
        /// The only constructor takes all three values, so none of them has a default.
        /// </summary>
        public DOPMessageEntity(byte dopId, UInt16 dopFloorId, UInt16 dopMessageId)
        {
            DOPId = dopId;
            DOPFloorId = dopFloorId;
            DOPMessageId = dopMessageId;
        }

        /// <summary>
        /// Deserialization is not supported for this message type.
        /// </summary>
        /// <param name="binReader"></param>
        public void DeSerialize(BinaryReader binReader)
        {
            // Always throws; DOPMessageEntity is send-only.
            throw new NotSupportedException();
        }

        /// <summary>
        /// Serialization of the message type.
        /// </summary>
        /// <returns></returns>
        public byte[] Serialize()
        {
            try
            {
                ParseStructure formatBinMessage = new ParseStructure();
                // Serialization is handed to ParseStructure with this exact type. Any exception
                // comes back as a plain System.Exception carrying the original message.
                return formatBinMessage.FormatBinStruct(this, typeof(DOPMessageEntity));
            }
            catch (Exception e)
            {
                throw new Exception(e.Message, e.InnerException);
            }
        }
    }

    /// <summary>
    /// This class defines DOPOpenEntity Message.
    /// Group send this message to ARGB for opening a Destination Operating Panel.
    /// </summary>
    [Serializable]
    public class DOPOpenEntity : iVELDADEXMessage
    {
        /// <summary>
        /// This mirrors COPOpen's layout, but keys the panel by DOPId and DOPFloorId instead of
        /// elevator and group ids.
        /// </summary>
        private byte _dopId;
        private UInt16 _dopFloorId;
        private UInt16 _openTimeOut;
        private decimal _userId;
        private UInt16 _numberOfOpens;
        private UInt32[] _openEvents;

        public byte DOPId
        {
            get { return _dopId; }
            set { _dopId = value; }
        }

        public UInt16 DOPFloorId
        {
            get { return _dopFloorId; }
            set { _dopFloorId = value; }
        }

        public UInt16 OpenTimeOut
        {
            get { return _openTimeOut; }
            set { _openTimeOut = value; }
        }

        public decimal UserId
        {
            get { return _userId; }
            set { _userId = value; }
        }

        public UInt16 NumberOfOpens
        {
            get { return _numberOfOpens; }
            set { _numberOfOpens = value; }
        }

        public UInt32[] OpenEvents
        {
            get { return _openEvents; }
            set { _openEvents = value; }
        }

        /// <summary>
        /// openEvents is kept by reference and its length is not checked against numberOfOpens.
        /// </summary>
        public DOPOpenEntity(byte dopId, UInt16 dopFloorId, UInt16 openTimeOut, decimal userId, UInt16 numberOfOpens, UInt32[] openEvents)
        {
            DOPId = dopId;
            DOPFloorId = dopFloorId;
            OpenTimeOut = openTimeOut;
            UserId = userId;
            NumberOfOpens = numberOfOpens;
            OpenEvents = openEvents;
        }

        /// <summary>
        /// Deserialization is not supported for this message type.
        /// </summary>
        /// <param name="binReader"></param>
        public void DeSerialize(BinaryReader binReader)
        {
            // Always throws; this message is only sent.
            throw new NotSupportedException();
        }

        /// <summary>
        /// Serialization of the message type.
        /// </summary>
        /// <returns></returns>
        public byte[] Serialize()
        {
            try
            {
                ParseStructure formatBinMessage = new ParseStructure();

                // Each call builds a new ParseStructure, so concurrent Serialize calls on
                // different instances share no helper state.
                return formatBinMessage.FormatBinStruct(this, typeof(DOPOpenEntity));
            }
            catch (Exception e)
            {
                throw new Exception(e.Message, e.InnerException);
            }
        }
    }

    /// <summary>
    /// This class defines DOPClosed Message.
    /// ARGB send this message to Group whenever DOP is Closed.
    /// </summary>
    [Serializable]
    public class DOPClosedEntity : iVELDADEXMessage
    {
        /// <summary>
        /// Received from ARGB only; Serialize throws. There is no explicit constructor, so new
        /// DOPClosedEntity() followed by DeSerialize is how an instance gets filled.
        /// </summary>
        private byte _dopId;
        private UInt16 _dopFloorId;
        private byte _isTimeoutExceeded;
        private UInt16 _destinationFloor;
        private byte _reserved;
        private byte _sides;
        private decimal _userId;
        /// <summary>
        /// The Int64 field is exposed as long Timestamp. These are the same type, so nothing is
        /// converted between the field and the property.
        /// </summary>
        private Int64 _timeStamp;

        public byte DopId
        {
            get { return _dopId; }
            set { _dopId = value; }

        }

        public UInt16 DopFloorId
        {
            get { return _dopFloorId; }
            set { _dopFloorId = value; }

        }

        public byte IsTimeoutExceeded
        {
            get { return _isTimeoutExceeded; }
            set { _isTimeoutExceeded = value; }
        }

        public UInt16 DestinationFloor
        {
            get { return _destinationFloor; }
            set { _destinationFloor = value; }
        }

        public byte Reserved
        {
            get { return _reserved; }
            set { _reserved = value; }
        }

        public byte Sides
        {
            get { return _sides; }
            set { _sides = value; }
        }

        public decimal UserId
        {
            get { return _userId; }
            set { _userId = value; }

        }

        public long Timestamp
        {
            get { return _timeStamp; }
            set { _timeStamp = value; }
        }
        /// <summary>
        /// Deserialize binary read data into object.
        /// </summary>
        /// <param name="binReader"></param>
        public void DeSerialize(BinaryReader binReader)
        {
            try
            {

                // The same two-stage read as the other receive-only messages. ParseIt consumes
                // this message's bytes from the reader, then AssignVal copies the resulting list
                // onto this instance.
                ParseStructure parseStructure = new ParseStructure();
                ArrayList structdata = parseStructure.ParseIt(binReader, typeof(DOPClosedEntity));

                AssignValues assignStructure = new AssignValues();
                assignStructure.AssignVal(this, typeof(DOPClosedEntity), structdata);
            }
            catch (Exception e) { throw new Exception(e.Message, e.InnerException); }

        }

        /// <summary>
        /// Serialization is not supported for this message type.
        /// </summary>
        /// <returns></returns>
        public byte[] Serialize()
        {
            // Always throws; the class is receive-only.
            throw new NotSupportedException();
        }
    }

    /// <summary>
    /// This class defines DOPDefaultMaskEntity Message.
    /// ARGB send this message as an DOP default mask change event.
    /// </summary>
    [Serializable]
    public class DOPDefaultMaskEntity : iVELDADEXMessage
    {
        /// <summary>
        /// Laid out like COPDefaultMask, but keyed by DopId and a UInt16 DopFloorId instead of
        /// elevator and group ids. The per-floor masks follow the fixed part on the wire.
        /// </summary>
        private byte _systemState;
        private byte _reserved;
        private byte _dopId;
        private UInt16 _dopFloorId;
        private UInt16 _numberOfFloors;
        private UInt32[] _accessMask;

        public byte SystemState
        {
            get { return _systemState; }
            set { _systemState = value; }
        }

        public byte Reserved
        {
            get { return _reserved; }
            set { _reserved = value; }
        }

        public byte DopId
        {
            get { return _dopId; }
            set { _dopId = value; }
        }

        public UInt16 DopFloorId
        {
            get { return _dopFloorId; }
            set { _dopFloorId = value; }
        }

        public UInt16 NumberOfFloors
        {
            get { return _numberOfFloors; }
            set { _numberOfFloors = value; }
        }

        public UInt32[] AccessMask
        {
            get { return _accessMask; }
            set { _accessMask = value; }
        }

        /// <summary>
        /// The constructor stores everything as given. DeSerialize later replaces AccessMask with
        /// an array sized from the NumberOfFloors value it reads.
        /// </summary>
        public DOPDefaultMaskEntity(byte systemState, byte reserved, byte dopId, UInt16 dopFloorId, UInt16 numberOfFloors,
                            UInt32[] accessMask)
        {
            SystemState = systemState;
            Reserved = reserved;
            DopId = dopId;
            DopFloorId = dopFloorId;
            NumberOfFloors = numberOfFloors;
            AccessMask = accessMask;
        }

        /// <summary>
        /// Deserializing the bin data stream coming from wire.
        /// </summary>
        /// <param name="binReader"></param>
        public void DeSerialize(BinaryReader binReader)
        {
            try
            {
                // The fixed part has to be read before the loop, since it is what supplies
                // NumberOfFloors.
                ParseStructure parseStructure = new ParseStructure();
                ArrayList structdata = parseStructure.ParseIt(binReader, typeof(DOPDefaultMaskEntity));

                AssignValues assignStructure = new AssignValues();
                assignStructure.AssignVal(this, typeof(DOPDefaultMaskEntity), structdata);


                // A fresh array of exactly NumberOfFloors entries. For example, a value of 5 gives
                // indexes 0 to 4, each filled by one loop pass.
                _accessMask = new uint[NumberOfFloors];  //exactly same length as received message

                // Each pass reads the next entry from the same reader, so the entries are taken in
                // stream order. If any read fails, the whole call throws, and _accessMask may
                // already be the new, partly filled array.
                for (int i = 0; i < NumberOfFloors; i++)
                {
                    AccessMaskEntity accessMask = new AccessMaskEntity();
                    accessMask.DeSerialize(binReader);
                    _accessMask[i] = accessMask.AccessMask;
                }

            }
            catch (Exception e) { throw new Exception(e.Message, e.InnerException); }
        }

        /// <summary>
        /// Serialize object into byte array.
        /// </summary>
        /// <returns></returns>
        public byte[] Serialize()
        {
            try
            {
                ParseStructure formatBinMessage = new ParseStructure();

                // Serialize sends whatever the fields hold when it runs. That includes an
                // AccessMask array filled by an earlier DeSerialize.
                return formatBinMessage.FormatBinStruct(this, typeof(DOPDefaultMaskEntity));
            }
            catch (Exception e)
            {
                throw new Exception(e.Message, e.InnerException);
            }
        }
    }

    /// <summary>
    /// This class defines DOPSpecificMask Message.
    /// ARGB send this message as an DOP specific mask change event.
    /// </summary>
    [Serializable]
    public class DOPSpecificMask : iVELDADEXMessage
    {
        /// <summary>
        /// Unlike the default-mask messages, this one carries no mask array. NumberOfFloors is a
        /// byte here, and DeSerialize reads no per-floor entries after the fixed part.
        /// </summary>
        private byte _systemState;
        private byte _dopId;
        private UInt16 _dopFloorId;
        private byte _numberOfFloors;

        public byte SystemState
        {
            get { return _systemState; }
            set { _systemState = value; }
        }
        public byte DopId
        {
            get { return _dopId; }
            set { _dopId = value; }
        }
        public UInt16 DopFloorId
        {
            get { return _dopFloorId; }
            set { _dopFloorId = value; }
        }
        public byte NumberOfFloors
        {
            get { return _numberOfFloors; }
            set { _numberOfFloors = value; }
        }

        /// <summary>
        /// There is no parameterless constructor, so a receiver has to construct with placeholder
        /// arguments before calling DeSerialize.
        /// </summary>
        public DOPSpecificMask(byte systemState, byte dopId, UInt16 dopFloorId, byte numberOfFloors)
        {
            SystemState = systemState;
            DopId = dopId;
            DopFloorId = dopFloorId;
            NumberOfFloors = numberOfFloors;
        }

        /// <summary>
        /// Deserializing the bin data stream coming from wire.
        /// </summary>
        /// <param name="binReader"></param>
        public void DeSerialize(BinaryReader binReader)
        {
            try
            {

                // Only the fixed fields are parsed. Any per-floor data that follows on the wire is
                // left in the reader for the caller to consume.
                ParseStructure parseStructure = new ParseStructure();
                ArrayList structdata = parseStructure.ParseIt(binReader, typeof(DOPSpecificMask));

                AssignValues assignStructure = new AssignValues();
                assignStructure.AssignVal(this, typeof(DOPSpecificMask), structdata);
            }
            catch (Exception e) { throw new Exception(e.Message, e.InnerException); }
        }

        /// <summary>
        /// Serialize object into byte array.
        /// </summary>
        /// <returns></returns>
        public byte[] Serialize()
        {
            try
            {
                ParseStructure formatBinMessage = new ParseStructure();

                // The class works in both directions: this method writes, and DeSerialize reads.
                return formatBinMessage.FormatBinStruct(this, typeof(DOPSpecificMask));
            }
            catch (Exception e)
            {
                throw new Exception(e.Message, e.InnerException);
            }
        }
    }

    /// <summary>
    /// This class defines DOPOrCOPGlobalDefaultMaskEntity Message.
    /// ARGB send this message as a global DOP or COP default mask change event.
    /// </summary>
    [Serializable]
    public class DOPOrCOPGlobalDefaultMaskEntity : iVELDADEXMessage
    {
        /// <summary>
        /// The global default mask has no panel or elevator identifiers, only state, a reserved
        /// byte, the floor count and the masks.
        /// </summary>
        private byte _systemState;
        private byte _reserved;
        private UInt16 _numberOfFloors;
        private UInt32[] _accessMask;

        public byte SystemState
        {
            get { return _systemState; }
            set { _systemState = value; }
        }

        public byte Reserved
        {
            get { return _reserved; }
            set { _reserved = value; }
        }

        public UInt16 NumberOfFloors
        {
            get { return _numberOfFloors; }
            set { _numberOfFloors = value; }
        }

        public UInt32[] AccessMask
        {
            get { return _accessMask; }
            set { _accessMask = value; }
        }

        /// <summary>
        /// The arguments are stored without validation; accessMask is kept by reference.
        /// </summary>
        public DOPOrCOPGlobalDefaultMaskEntity(byte systemState, byte reserved, UInt16 numberOfFloors, UInt32[] accessMask)
        {
            SystemState = systemState;
            Reserved = reserved;
            NumberOfFloors = numberOfFloors;
            AccessMask = accessMask;
        }

        /// <summary>
        /// Deserializing the bin data stream coming from wire.
        /// </summary>
        /// <param name="binReader"></param>
        public void DeSerialize(BinaryReader binReader)
        {
            try
            {
                // The fixed part is read first, and the value it supplies for NumberOfFloors
                // drives the loop below.
                ParseStructure parseStructure = new ParseStructure();
                ArrayList structdata = parseStructure.ParseIt(binReader, typeof(DOPOrCOPGlobalDefaultMaskEntity));

                AssignValues assignStructure = new AssignValues();
                assignStructure.AssignVal(this, typeof(DOPOrCOPGlobalDefaultMaskEntity), structdata);


                // Sized from the received count, so any array passed to the constructor is
                // discarded. A count of 0 yields an empty array and no further reads.
                _accessMask = new uint[NumberOfFloors];  //exactly same length as received message

                // Reads NumberOfFloors consecutive AccessMaskEntity records from the same reader,
                // storing each value at its loop index.
                for (int i = 0; i < NumberOfFloors; i++)
                {
                    AccessMaskEntity accessMask = new AccessMaskEntity();
                    accessMask.DeSerialize(binReader);
                    _accessMask[i] = accessMask.AccessMask;
                }

            }
            catch (Exception e) { throw new Exception(e.Message, e.InnerException); }
        }

        /// <summary>
        /// Serialize object into byte array.
        /// </summary>
        /// <returns></returns>
        public byte[] Serialize()
        {
            try
            {
                ParseStructure formatBinMessage = new ParseStructure();

                // The type passed is DOPOrCOPGlobalDefaultMaskEntity itself, so the formatter
                // works from this class's fields.
                return formatBinMessage.FormatBinStruct(this, typeof(DOPOrCOPGlobalDefaultMaskEntity));
            }
            catch (Exception e)
            {
                throw new Exception(e.Message, e.InnerException);
            }
        }
    }

    #endregion
    #endregion

    #region MsgChanges 13May2008
    /// <summary>
    /// Pairs an attribute id with a count and a byte array of lift ids. Only Serialize produces
    /// output.
    /// </summary>
    [Serializable]
    public class AttributeForLift : iVELDADEXMessage
    {
        private byte _attributeId;
        private byte _numberOfLifts;
        private byte[] _liftId;

        public byte AttributeId
        {
            get { return _attributeId; }
            set { _attributeId = value; }
        }
        /// <summary>
        /// This property reads and writes _numberOfLifts, and the constructor's numberOfLifts
        /// argument is stored through it.
        /// </summary>
        public byte NumberOfOpens
        {
            get { return _numberOfLifts; }
            set { _numberOfLifts = value; }
        }
        public byte[] LiftId
        {
            get { return _liftId; }
            set { _liftId = value; }
        }

        /// <summary>
        /// The third argument is stored as LiftId by reference. Its length is not compared with the
        /// count.
        /// </summary>
        public AttributeForLift(byte attributeId, byte numberOfLifts, byte[] openEvents)
        {
            AttributeId = attributeId;
            NumberOfOpens = numberOfLifts;
            LiftId = openEvents;
        }
        public void DeSerialize(BinaryReader binReader)
        {
        }
        /// <summary>
        /// Serialization of the message type.
        /// </summary>
        /// <returns></returns>
        public byte[] Serialize()
        {
            try
            {

                ParseStructure formatBinMessage = new ParseStructure();
                // FormatBinStruct is given AttributeForLift as the type, and the byte array as the
                // property currently holds it.
                return formatBinMessage.FormatBinStruct(this, typeof(AttributeForLift));
            }
            catch (Exception e)
            {
                throw new Exception(e.Message, e.InnerException);
            }
        }
    }

    /// <summary>
    /// Pairs an attribute id with a UInt16 count and an array of 32-bit values. It is used only for
    /// sending.
    /// </summary>
    [Serializable]
    public class AttributeForMask : iVELDADEXMessage
    {
        private byte _attributeId;
        private UInt16 _numberOfOpens;
        private UInt32[] _openEvents;

        public byte AttributeId
        {
            get { return _attributeId; }
            set { _attributeId = value; }
        }
        public UInt16 NumberOfOpens
        {
            get { return _numberOfOpens; }
            set { _numberOfOpens = value; }
        }
        public UInt32[] OpenEvents
        {
            get { return _openEvents; }
            set { _openEvents = value; }
        }

        /// <summary>
        /// The count and the array are stored independently, and no check ties one to the other.
        /// </summary>
        public AttributeForMask(byte attributeId, UInt16 numberOfOpens, UInt32[] openEvents)
        {
            AttributeId = attributeId;
            NumberOfOpens = numberOfOpens;
            OpenEvents = openEvents;
        }
        public void DeSerialize(BinaryReader binReader)
        {
        }
        /// <summary>
        /// Serialization of the message type.
        /// </summary>
        /// <returns></returns>
        public byte[] Serialize()
        {
            try
            {

                ParseStructure formatBinMessage = new ParseStructure();
                // Any exception from formatting reaches the caller as System.Exception with the
                // same message.
                return formatBinMessage.FormatBinStruct(this, typeof(AttributeForMask));
            }
            catch (Exception e)
            {
                throw new Exception(e.Message, e.InnerException);
            }
        }
    }

    /// <summary>
    /// Carries a call type id, an override flag, an attribute count and a data length. Nothing in
    /// this class computes the length from attribute contents.
    /// </summary>
    [Serializable]
    public class CallTypeAttributeForOpenDop : iVELDADEXMessage
    {
        private byte _callTypeId;
        private byte _callTypeOverride;
        private byte _numberOfAttributes;
        /// <summary>
        /// UInt16, so the declared length can range from 0 to 65535. The caller sets it; this class
        /// does not derive it.
        /// </summary>
        private UInt16 _attributeDataLength;

        public byte CallTypeId
        {
            get { return _callTypeId; }
            set { _callTypeId = value; }
        }
        public byte CallTypeOverride
        {
            get { return _callTypeOverride; }
            set { _callTypeOverride = value; }
        }
        public byte NumberOfAttributes
        {
            get { return _numberOfAttributes; }
            set { _numberOfAttributes = value; }
        }
        public UInt16 AttributeDataLength
        {
            get { return _attributeDataLength; }
            set { _attributeDataLength = value; }
        }


        /// <summary>
        /// All four values are stored as given. Because there is no parameterless constructor,
        /// every instance needs all four up front.
        /// </summary>
        public CallTypeAttributeForOpenDop(byte callTypeId, byte callTypeOverride, byte numberOfAttributes, UInt16 attributeDataLength)
        {
            CallTypeId = callTypeId;
            CallTypeOverride = callTypeOverride;
            NumberOfAttributes = numberOfAttributes;
            AttributeDataLength = attributeDataLength;
        }

        public void DeSerialize(BinaryReader binReader)
        {
        }

        /// <summary>
        /// Serialization of the message type.
        /// </summary>
        /// <returns></returns>
        public byte[] Serialize()
        {
            try
            {

                ParseStructure formatBinMessage = new ParseStructure();
                // Serialize only formats the four fixed fields as this class declares them; it
                // attaches no attribute payload.
                return formatBinMessage.FormatBinStruct(this, typeof(CallTypeAttributeForOpenDop));
            }
            catch (Exception e)
            {
                throw new Exception(e.Message, e.InnerException);
            }
        }
    }
    #endregion

    #region For ServiceRCGIF (12 Mar 09)
    /// <summary>
    /// Used both to read and to write a header. Both DeSerialize and Serialize work off the four
    /// fields below.
    /// </summary>
    [Serializable]
    public class HeaderEntity : iVELDADEXMessage
    {
        /// <summary>
        /// Kept as read or as set. No code in this class changes its behaviour based on this value.
        /// </summary>
        private byte _messageByteOrder;
        /// <summary>
        /// A 32-bit size, stored as given; this class neither computes nor checks it against any
        /// payload.
        /// </summary>
        private UInt32 _messageSize;
        private UInt16 _applicationID;
        private UInt16 _messageType;

        #region Public Properties
        /// <summary>
        /// Declaring the four-argument constructor removes C#'s implicit parameterless one. This
        /// explicit version keeps new HeaderEntity() followed by DeSerialize possible.
        /// </summary>
        public HeaderEntity()
        {
        }
	    /// <summary>
	    /// The values are assigned through the properties below, which only store them.
	    /// </summary>
	    public HeaderEntity(byte messageByteOrder, UInt32 messageSize, UInt16 applicationID, UInt16 messageType)
	    {
		    MessageByteOrder = messageByteOrder;
		    MessageSize = messageSize;
		    ApplicationID = applicationID;
		    MessageType = messageType;
	    }

	    public byte MessageByteOrder
	    {
		    get { return _messageByteOrder; }
		    set { _messageByteOrder = value; }
	    }
	    public UInt32 MessageSize
	    {
		    get { return _messageSize; }
		    set { _messageSize = value; }
	    }
	    public UInt16 ApplicationID
	    {
		    get { return _applicationID; }
		    set { _applicationID = value; }
	    }
	    public UInt16 MessageType
	    {
		    get { return _messageType; }
		    set { _messageType = value; }
	    }
	    #endregion	

        #region Public Methods
        /// <summary>
        /// Deserialize binary read data into object.
        /// </summary>
        /// <param name="binReader"></param>
        public void DeSerialize(BinaryReader binReader)
        {
            try
            {
                // Reads the header fields from the reader's current position and assigns them to
                // this instance. The reader is left wherever ParseIt stops, ready for the
                // sub-header or body that follows.
                ParseStructure parseStructure = new ParseStructure();
                ArrayList structdata = parseStructure.ParseIt(binReader, typeof(HeaderEntity));

                AssignValues assignStructure = new AssignValues();
                assignStructure.AssignVal(this, typeof(HeaderEntity), structdata);

            }
            catch (Exception e) { throw new Exception(e.Message, e.InnerException); }
        }
        /// <summary>
        /// Serialize object into byte array.
        /// </summary>
        /// <returns></returns>
        public byte[] Serialize()
        {
            try
            {

                ParseStructure formatBinMessage = new ParseStructure();

                // The output reflects the current property values. MessageSize is written as
                // stored and is not recalculated here.
                return formatBinMessage.FormatBinStruct(this, typeof(HeaderEntity));
            }
            catch (Exception e)
            {
                throw new Exception(e.Message, e.InnerException);
            }
        }
        #endregion
    }

    /// <summary>
    /// A second header block with type, version, message and response ids, and a timestamp. It can
    /// be both read and written.
    /// </summary>
    [Serializable]
    public class VeldadexRCGIFSubHeader1Entity : iVELDADEXMessage
    {
        private UInt16 _applicationMsgType;
        private UInt16 _protocolVersion;
        /// <summary>
        /// MessageID and ResponseID are both UInt32, and this class does not relate one to the
        /// other; callers set them.
        /// </summary>
        private UInt32 _messageID;
        private UInt32 _responseID;
        private Int64 _timeStamp;

        public UInt16 ApplicationMsgType
        {
            get { return _applicationMsgType; }
            set { _applicationMsgType = value; }
        }
        public UInt16 ProtocolVersion
        {
            get { return _protocolVersion; }
            set { _protocolVersion = value; }
        }
        public UInt32 MessageID
        {
            get { return _messageID; }
            set { _messageID = value; }
        }
        public UInt32 ResponseID
        {
            get { return _responseID; }
            set { _responseID = value; }
        }
        public Int64 TimeStamp
        {
            get { return _timeStamp; }
            set { _timeStamp = value; }
        }

        /// <summary>
        /// The explicit parameterless constructor is what allows reading into a new instance, since
        /// the five-argument constructor below would otherwise remove the implicit one.
        /// </summary>
        public VeldadexRCGIFSubHeader1Entity()
        {
        }
        /// <summary>
        /// The five values are stored as given; timeStamp stays a raw Int64 with no conversion.
        /// </summary>
        public VeldadexRCGIFSubHeader1Entity(UInt16 applicationMsgType, UInt16 protocolVersion, UInt32 messageID,
            UInt32 responseID, Int64 timeStamp)
        {
            ApplicationMsgType = applicationMsgType;
            ProtocolVersion = protocolVersion;
            MessageID = messageID;
            ResponseID = responseID;
            TimeStamp = timeStamp;
        }
        /// <summary>
        /// Deserialize binary read data into object.
        /// </summary>
        /// <param name="binReader"></param>
        public void DeSerialize(BinaryReader binReader)
        {
            try
            {
                // Same pattern as HeaderEntity: parse from the current reader position, then copy
                // the values onto this instance. It is normally called on the same reader directly
                // after the header.
                ParseStructure parseStructure = new ParseStructure();
                ArrayList structdata = parseStructure.ParseIt(binReader, typeof(VeldadexRCGIFSubHeader1Entity));

                AssignValues assignStructure = new AssignValues();
                assignStructure.AssignVal(this, typeof(VeldadexRCGIFSubHeader1Entity), structdata);
            }
            catch (Exception e) { throw new Exception(e.Message, e.InnerException); }
        }
        /// <summary>
        /// Serialize object into byte array.
        /// </summary>
        /// <returns></returns>
        public byte[] Serialize()
        {
            try
            {

                ParseStructure formatBinMessage = new ParseStructure();

                // Formats this exact type. Any failure comes back to the caller as
                // System.Exception carrying the original message and inner exception.
                return formatBinMessage.FormatBinStruct(this, typeof(VeldadexRCGIFSubHeader1Entity));
            }
            catch (Exception e)
            {
                throw new Exception(e.Message, e.InnerException);
            }
        }
    }

    #endregion
}
