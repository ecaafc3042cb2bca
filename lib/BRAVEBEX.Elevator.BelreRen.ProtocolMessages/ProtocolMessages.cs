// The BelreRen/TK elevator-system (ES) UDP message library that ElleTia (064) uses.
// Every frame is little-endian (064 reads the packet id and command with BitConverter):
//   data frame  = header (14 bytes) + body:  0-3 PacketID, 4-5 Command, 6 GroupNumber, 7 LandingNumber,
//                 8 ObjectNumber, 9 FrontRearFlag, 10-13 ObjectID
//   AckNak      = 7 bytes:  0-3 PacketID (of the frame answered), 4-5 Command (AckNak), 6 Response
//   HeartBeat   = 3 bytes:  0-1 Command (HeartBeat), 2 GroupNumber
using System;

namespace BRAVEBEX.Elevator.BelreRen.ProtocolMessages
{
    /// <summary>Command codes (bytes 4-5 of a data frame or an AckNak).</summary>
    public enum TKCommands : ushort
    {
        None = 0,
        AckNak = 1,
        HeartBeat = 2,
        ESStatus = 3,
        PinEntry = 4,
        DispatchEvent = 5,
        ESEvent = 6,
        SWVersionResponse = 7,
        ESConfiguration = 8,
        CardSwipe = 9,
        RegisterCall = 10,
        RequestSWVersion = 11,
    }

    /// <summary>The response an AckNak carries: NO_ERROR acknowledges, any other value refuses.</summary>
    public enum TKErrorCodes : byte
    {
        NO_ERROR = 0,
        OUT_OF_RANGE = 1,
        InvalidMessageSize = 2,
        InvalidGroupNumber = 3,
        INVALID_MESSAGE_PROTOCOL = 4,
    }

    /// <summary>The 14-byte header of every data frame.</summary>
    public class TKMessageHeader
    {
        public const int Size = 14;

        public TKMessageHeader(TKCommands command) { Command = command; }

        public uint PacketID { get; set; }
        public TKCommands Command { get; set; }
        public byte GroupNumber { get; set; }
        public byte LandingNumber { get; set; }
        public byte ObjectNumber { get; set; }
        public byte FrontRearFlag { get; set; }
        public uint ObjectID { get; set; }

        /// <summary>Writes the header into the first 14 bytes of the frame.</summary>
        public void Serialize(byte[] frame)
        {
            Array.Copy(BitConverter.GetBytes(PacketID), 0, frame, 0, 4);
            Array.Copy(BitConverter.GetBytes((ushort)Command), 0, frame, 4, 2);
            frame[6] = GroupNumber;
            frame[7] = LandingNumber;
            frame[8] = ObjectNumber;
            frame[9] = FrontRearFlag;
            Array.Copy(BitConverter.GetBytes(ObjectID), 0, frame, 10, 4);
        }

        public byte[] Serialize()
        {
            var frame = new byte[Size];
            Serialize(frame);
            return frame;
        }

        /// <summary>Reads the header from the first 14 bytes of the frame (throws on a shorter one).</summary>
        public void DeSerialize(byte[] frame)
        {
            if (frame == null || frame.Length < Size) throw new ArgumentException("A TK data frame is at least " + Size + " bytes.", "frame");
            PacketID = BitConverter.ToUInt32(frame, 0);
            Command = (TKCommands)BitConverter.ToUInt16(frame, 4);
            GroupNumber = frame[6];
            LandingNumber = frame[7];
            ObjectNumber = frame[8];
            FrontRearFlag = frame[9];
            ObjectID = BitConverter.ToUInt32(frame, 10);
        }
    }

    /// <summary>Acknowledgement (Response NO_ERROR) or refusal of the frame with PacketID.</summary>
    public class AckNak
    {
        public const int Size = 7;

        public uint PacketID { get; set; }
        public TKErrorCodes Response { get; set; }

        public byte[] Serialize()
        {
            var frame = new byte[Size];
            Array.Copy(BitConverter.GetBytes(PacketID), 0, frame, 0, 4);
            Array.Copy(BitConverter.GetBytes((ushort)TKCommands.AckNak), 0, frame, 4, 2);
            frame[6] = (byte)Response;
            return frame;
        }

        public void DeSerialize(byte[] frame)
        {
            if (frame == null || frame.Length < Size) throw new ArgumentException("An AckNak is " + Size + " bytes.", "frame");
            PacketID = BitConverter.ToUInt32(frame, 0);
            Response = (TKErrorCodes)frame[6];
        }
    }

    /// <summary>The heartbeat both ends send on the heartbeat ports; the ES names its group.</summary>
    public class HeartBeat
    {
        public const int Size = 3;

        public byte GroupNumber { get; set; }

        public byte[] Serialize()
        {
            var frame = new byte[Size];
            Array.Copy(BitConverter.GetBytes((ushort)TKCommands.HeartBeat), 0, frame, 0, 2);
            frame[2] = GroupNumber;
            return frame;
        }

        public void DeSerialize(byte[] frame)
        {
            if (frame == null || frame.Length < Size) throw new ArgumentException("A heartbeat is " + Size + " bytes.", "frame");
            GroupNumber = frame[2];
        }
    }

    /// <summary>A data frame: the header, then the body each message lays out.</summary>
    public abstract class TKMessage
    {
        protected TKMessage(TKCommands command) { TkMessageHeader = new TKMessageHeader(command); }

        public TKMessageHeader TkMessageHeader { get; private set; }

        protected virtual int BodySize { get { return 0; } }
        protected virtual void WriteBody(byte[] frame, int offset) { }
        protected virtual void ReadBody(byte[] frame, int offset) { }

        public byte[] Serialize()
        {
            var frame = new byte[TKMessageHeader.Size + BodySize];
            TkMessageHeader.Serialize(frame);
            WriteBody(frame, TKMessageHeader.Size);
            return frame;
        }

        public void DeSerialize(byte[] frame)
        {
            TkMessageHeader.DeSerialize(frame);
            if (frame.Length < TKMessageHeader.Size + BodySize) throw new ArgumentException("The " + GetType().Name + " frame is too short.", "frame");
            ReadBody(frame, TKMessageHeader.Size);
        }
    }
}

namespace BRAVEBEX.Elevator.BelreRen.ProtocolMessages.TKMessages
{
    /// <summary>ES status of the kiosk (header ObjectID) at a landing: Status 0 connecting, 1 not connected, else connected.</summary>
    public class ESStatus : TKMessage
    {
        public ESStatus() : base(TKCommands.ESStatus) { }
        public byte Status { get; set; }
        protected override int BodySize { get { return 1; } }
        protected override void WriteBody(byte[] frame, int offset) { frame[offset] = Status; }
        protected override void ReadBody(byte[] frame, int offset) { Status = frame[offset]; }
    }

    /// <summary>A PIN entered at a kiosk: a length byte, then the PIN digits.</summary>
    public class PinEntry : TKMessage
    {
        public PinEntry() : base(TKCommands.PinEntry) { pincode = new byte[0]; }
        public byte[] pincode { get; set; }
        protected override int BodySize { get { return 1 + (pincode == null ? 0 : pincode.Length); } }
        protected override void WriteBody(byte[] frame, int offset)
        {
            frame[offset] = (byte)(pincode == null ? 0 : pincode.Length);
            if (pincode != null) Array.Copy(pincode, 0, frame, offset + 1, pincode.Length);
        }
        protected override void ReadBody(byte[] frame, int offset)
        {
            int length = Math.Min(frame[offset], frame.Length - offset - 1);
            pincode = new byte[length];
            Array.Copy(frame, offset + 1, pincode, 0, length);
        }
    }

    /// <summary>A landing selected by a user: UserID (4), DestinationLanding, DestinationSide.</summary>
    public class DispatchEvent : TKMessage
    {
        public DispatchEvent() : base(TKCommands.DispatchEvent) { }
        public uint UserID { get; set; }
        public byte DestinationLanding { get; set; }
        public byte DestinationSide { get; set; }
        protected override int BodySize { get { return 6; } }
        protected override void WriteBody(byte[] frame, int offset)
        {
            Array.Copy(BitConverter.GetBytes(UserID), 0, frame, offset, 4);
            frame[offset + 4] = DestinationLanding;
            frame[offset + 5] = DestinationSide;
        }
        protected override void ReadBody(byte[] frame, int offset)
        {
            UserID = BitConverter.ToUInt32(frame, offset);
            DestinationLanding = frame[offset + 4];
            DestinationSide = frame[offset + 5];
        }
    }

    /// <summary>An ES event (only its header is read).</summary>
    public class ESEvent : TKMessage
    {
        public ESEvent() : base(TKCommands.ESEvent) { }
    }

    /// <summary>The ES software-version answer (only its header is read).</summary>
    public class SWVersionResponse : TKMessage
    {
        public SWVersionResponse() : base(TKCommands.SWVersionResponse) { }
    }

    /// <summary>Configuration sent to a kiosk: the operation (DED) mode and the 32-byte landing matrix (one bit a landing).</summary>
    public class ESConfiguration : TKMessage
    {
        public const int LandingMatrixSize = 32;
        public ESConfiguration() : base(TKCommands.ESConfiguration) { LandingMatrix = new byte[LandingMatrixSize]; }
        public byte DedMode { get; set; }
        public byte[] LandingMatrix { get; set; }
        protected override int BodySize { get { return 1 + LandingMatrixSize; } }
        protected override void WriteBody(byte[] frame, int offset)
        {
            frame[offset] = DedMode;
            if (LandingMatrix != null) Array.Copy(LandingMatrix, 0, frame, offset + 1, Math.Min(LandingMatrix.Length, LandingMatrixSize));
        }
        protected override void ReadBody(byte[] frame, int offset)
        {
            DedMode = frame[offset];
            LandingMatrix = new byte[LandingMatrixSize];
            Array.Copy(frame, offset + 1, LandingMatrix, 0, LandingMatrixSize);
        }
    }

    /// <summary>A card swiped at a kiosk (header ObjectID), sent to the ES with the user's landings.</summary>
    public class CardSwipe : TKMessage
    {
        public CardSwipe() : base(TKCommands.CardSwipe) { LandingMatrix = new byte[ESConfiguration.LandingMatrixSize]; }
        public uint UserID { get; set; }
        public byte SwipeValidity { get; set; }
        public byte SpecialFeatures { get; set; }
        public byte SelectedElevator { get; set; }
        public byte CarPreference { get; set; }
        public byte[] LandingMatrix { get; set; }
        protected override int BodySize { get { return 8 + ESConfiguration.LandingMatrixSize; } }
        protected override void WriteBody(byte[] frame, int offset)
        {
            Array.Copy(BitConverter.GetBytes(UserID), 0, frame, offset, 4);
            frame[offset + 4] = SwipeValidity;
            frame[offset + 5] = SpecialFeatures;
            frame[offset + 6] = SelectedElevator;
            frame[offset + 7] = CarPreference;
            if (LandingMatrix != null) Array.Copy(LandingMatrix, 0, frame, offset + 8, Math.Min(LandingMatrix.Length, ESConfiguration.LandingMatrixSize));
        }
        protected override void ReadBody(byte[] frame, int offset)
        {
            UserID = BitConverter.ToUInt32(frame, offset);
            SwipeValidity = frame[offset + 4];
            SpecialFeatures = frame[offset + 5];
            SelectedElevator = frame[offset + 6];
            CarPreference = frame[offset + 7];
            LandingMatrix = new byte[ESConfiguration.LandingMatrixSize];
            Array.Copy(frame, offset + 8, LandingMatrix, 0, ESConfiguration.LandingMatrixSize);
        }
    }

    /// <summary>A destination call registered for a user at a kiosk (header ObjectID): the landing and side asked for.</summary>
    public class RegisterCall : TKMessage
    {
        public RegisterCall() : base(TKCommands.RegisterCall) { }
        public uint UserID { get; set; }
        public byte SwipeValidity { get; set; }
        public byte DestinationLanding { get; set; }
        public byte DestinationSide { get; set; }
        public byte SpecialFeatures { get; set; }
        public byte SelectedElevator { get; set; }
        public byte CarPreference { get; set; }
        public byte WalkTime { get; set; }
        public byte SubGroup { get; set; }
        protected override int BodySize { get { return 12; } }
        protected override void WriteBody(byte[] frame, int offset)
        {
            Array.Copy(BitConverter.GetBytes(UserID), 0, frame, offset, 4);
            frame[offset + 4] = SwipeValidity;
            frame[offset + 5] = DestinationLanding;
            frame[offset + 6] = DestinationSide;
            frame[offset + 7] = SpecialFeatures;
            frame[offset + 8] = SelectedElevator;
            frame[offset + 9] = CarPreference;
            frame[offset + 10] = WalkTime;
            frame[offset + 11] = SubGroup;
        }
        protected override void ReadBody(byte[] frame, int offset)
        {
            UserID = BitConverter.ToUInt32(frame, offset);
            SwipeValidity = frame[offset + 4];
            DestinationLanding = frame[offset + 5];
            DestinationSide = frame[offset + 6];
            SpecialFeatures = frame[offset + 7];
            SelectedElevator = frame[offset + 8];
            CarPreference = frame[offset + 9];
            WalkTime = frame[offset + 10];
            SubGroup = frame[offset + 11];
        }
    }

    /// <summary>Asks the ES for its software version (header only).</summary>
    public class RequestSWVersion : TKMessage
    {
        public RequestSWVersion() : base(TKCommands.RequestSWVersion) { }
    }
}
