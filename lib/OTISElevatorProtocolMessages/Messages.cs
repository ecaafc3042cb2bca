// The OTIS destination-dispatch (DES/DEC) UDP message library that the OTIS driver (117)
// uses: the messages it builds (heartbeats, DEC allowed/authorized floors) and the ones it
// parses (DEC online, security credential data, PIN code, audit record). Only the code 0x40 for
// security credential data is named in the tree; the other codes and the field layouts are this
// library's choice. Every number is little-endian (117 reads packet ids and types with BitConverter).
//   unicast packet      = 0-3 packet id, 4-5 packet type, then the body (117 adds/strips the id)
//   acknowledgement     = 0-3 packet id answered, 4-5 MessageID.ACK, 6 ack type, 7-9 zero (built by 117)
//   heartbeat           = 0-1 packet type (HeartbeatV1/V2/V3), 2 ICD major version, 3 ICD minor version
//   with "encryption" on, a received packet starts with a 6-byte address header (0-3 sender IPv4,
//   4-5 port) before the packet id; a sent one with OtisHelper.FormHeader's header (117).
// Bodies (offsets after the 2-byte type):
//   DEC online           0 third octet of the DECs' subnet, 1 count n, 2.. n DEC ids (fourth octets) online
//   security credential  0 DEC subnet (third octet), 1 DEC id (fourth octet), 2-3 card data length in bits,
//                        4.. card data, (bits + 7) / 8 bytes, first bit in the high bit of the first byte
//   PIN code entry       0 PIN length n, 1.. n ASCII digits
//   audit record         0-3 credential number, 4-5 destination landing, 6 destination side (0 front,
//                        1 rear), 7 group id, 8 car id (0: no car assigned), 9 car direction / designation
//   allowed floors V1    0 operation mode, 1-32 front landings
//   allowed floors (V2)  0 operation mode, 1 flags (bit 0 audit records, bit 1 PIN entry), 2-33 front, 34-65 rear
//   authorized floors V1 0 operation mode, 1 credential valid, 2 special feature, 3-4 default floor,
//                        5-8 credential number, 9-40 front landings
//   authorized floors    0 operation mode, 1 credential valid, 2 special feature (user type), 3 default floor
//                        door (0 front, 1 rear), 4-5 default floor, 6-9 credential number, 10-41 front, 42-73 rear
// A landing set is 32 bytes, one bit a landing (landing n: byte n / 8, bit n % 8), as 117 builds it.
using System;
using System.Collections.Generic;
using System.Text;

namespace OTISElevatorProtocolMessages.Messages
{
    /// <summary>Packet types (bytes 4-5 of a unicast packet, 0-1 of a heartbeat).</summary>
    public enum PacketType : short
    {
        None = 0,
        Ack = 0x01,
        HeartbeatV1 = 0x10,
        HeartbeatV2 = 0x11,
        HeartbeatV3 = 0x12,
        DesIsOnlineReply = 0x20,
        DecIsOnlineReply = 0x21,
        DecOnlineEmergencyRequest = 0x30,
        SecurityCredentialData = 0x40,
        PinCodeEntry = 0x41,
        AuditData = 0x42,
        DecAllowedFloors = 0x50,
        DecAuthorizedFloors = 0x51,
    }

    /// <summary>Message ids the driver writes into the packets it builds itself.</summary>
    public enum MessageID : short
    {
        ACK = PacketType.Ack,
    }

    /// <summary>What an acknowledgement says (byte 6).</summary>
    public enum AckType : byte
    {
        Nak = 0,
        Ack = 1,
    }

    /// <summary>DEC operation mode (the kiosk's scheduled mode number, sent as one byte).</summary>
    public enum DECMode : byte
    {
        Default = 0,
    }

    /// <summary>Special-feature (user type) byte: 1 standard user, 2 ADA user, other bits per group.</summary>
    public enum DECSpecialFeature : byte
    {
        None = 0,
        Standard = 1,
        Ada = 2,
    }

    /// <summary>Shared reading/writing of the packet layouts above.</summary>
    internal static class Wire
    {
        public const int PacketIdLength = 4;
        public const int TypeLength = 2;
        public const int LandingSetLength = 32;
        public const int AddressHeaderLength = 6;

        public static byte[] Start(PacketType type, int bodyLength)
        {
            var data = new byte[TypeLength + bodyLength];
            Array.Copy(BitConverter.GetBytes((short)type), data, TypeLength);
            return data;
        }

        /// <summary>Offset of the body when the data starts with the 2-byte type, after skipping <paramref name="skip"/> bytes.</summary>
        public static int Body(byte[] data, int skip, PacketType expected)
        {
            if (data == null || data.Length < skip + TypeLength)
                return -1;
            return (PacketType)BitConverter.ToInt16(data, skip) == expected ? skip + TypeLength : -1;
        }

        public static byte[] LandingSet(byte[] source)
        {
            var set = new byte[LandingSetLength];
            if (source != null)
                Array.Copy(source, set, Math.Min(source.Length, LandingSetLength));
            return set;
        }

        public static byte[] Slice(byte[] data, int offset, int length)
        {
            var part = new byte[length];
            Array.Copy(data, offset, part, 0, length);
            return part;
        }

        public static uint CredentialNumber(string credentialNumber)
        {
            uint number;
            return uint.TryParse(credentialNumber, out number) ? number : 0;
        }
    }

    /// <summary>An acknowledgement of a packet (the driver builds them itself; used as a message type).</summary>
    public class AckNak
    {
        public Dictionary<string, object> ParseData(byte[] data, ref object arg)
        {
            if (data == null || data.Length < 7 || BitConverter.ToInt16(data, 4) != (short)MessageID.ACK)
                return null;
            return new Dictionary<string, object>
            {
                { "ID", BitConverter.ToInt32(data, 0) },
                { "AckType", (AckType)data[6] },
            };
        }
    }

    /// <summary>ICD 1 heartbeat.</summary>
    public class HeartBeatV1
    {
        public static byte[] CreateV1Heartbeat()
        {
            var data = Wire.Start(PacketType.HeartbeatV1, 2);
            data[2] = 1;
            return data;
        }
    }

    /// <summary>ICD 2 heartbeat, sent by the driver and by the dispatcher (DES).</summary>
    public class HeartBeatV2
    {
        public static byte[] CreateV2Heartbeat(byte minorVersion)
        {
            var data = Wire.Start(PacketType.HeartbeatV2, 2);
            data[2] = 2;
            data[3] = minorVersion;
            return data;
        }

        /// <summary>Major and minor ICD version of a heartbeat of any version, or null for other data.</summary>
        public Dictionary<string, object> ParseData(byte[] data, ref object arg)
        {
            if (data == null || data.Length < 4)
                return null;
            var type = (PacketType)BitConverter.ToInt16(data, 0);
            if (type != PacketType.HeartbeatV1 && type != PacketType.HeartbeatV2 && type != PacketType.HeartbeatV3)
                return null;
            return new Dictionary<string, object> { { "MajorVersion", (int)data[2] }, { "MinorVersion", (int)data[3] } };
        }
    }

    /// <summary>ICD 3 heartbeat.</summary>
    public class HeartBeatV3
    {
        public static byte[] CreateV3Heartbeat(byte minorVersion)
        {
            var data = Wire.Start(PacketType.HeartbeatV3, 2);
            data[2] = 3;
            data[3] = minorVersion;
            return data;
        }
    }

    /// <summary>
    /// The DES's list of DECs online ("DEC online / emergency request"). 117 passes the packet with
    /// its packet id still at the front.
    /// Keys: "ID" packet id, "3Octet" third octet of the DECs' subnet, "4Octet" Dictionary&lt;int, bool&gt;
    /// of the DEC ids (fourth octets) online.
    /// </summary>
    public class DECOnline
    {
        public int PacketId { get; set; }
        public byte ThirdOctet { get; set; }
        public IList<byte> OnlineDecIds { get; set; }

        public Dictionary<string, object> ParseData(byte[] data, ref object arg)
        {
            return Parse(data, 0);
        }

        internal static Dictionary<string, object> Parse(byte[] data, int skip)
        {
            var body = Wire.Body(data, skip + Wire.PacketIdLength, PacketType.DecOnlineEmergencyRequest);
            if (body < 0 || data.Length < body + 2)
                return null;
            int count = data[body + 1];
            if (data.Length < body + 2 + count)
                return null;
            var online = new Dictionary<int, bool>();
            for (int i = 0; i < count; i++)
                online[data[body + 2 + i]] = true;
            return new Dictionary<string, object>
            {
                { "ID", BitConverter.ToInt32(data, skip) },
                { "3Octet", (int)data[body] },
                { "4Octet", online },
            };
        }

        /// <summary>The packet as the DES sends it (packet id first).</summary>
        public byte[] PrepareData(ref object arg)
        {
            var ids = OnlineDecIds ?? new byte[0];
            var message = Wire.Start(PacketType.DecOnlineEmergencyRequest, 2 + ids.Count);
            message[2] = ThirdOctet;
            message[3] = (byte)ids.Count;
            for (int i = 0; i < ids.Count; i++)
                message[4 + i] = ids[i];
            var data = new byte[Wire.PacketIdLength + message.Length];
            Array.Copy(BitConverter.GetBytes(PacketId), data, Wire.PacketIdLength);
            Array.Copy(message, 0, data, Wire.PacketIdLength, message.Length);
            return data;
        }
    }

    /// <summary>DECOnline with the 6-byte address header in front (encryption on).</summary>
    public class DECOnlineEncryption
    {
        public Dictionary<string, object> ParseData(byte[] data, ref object arg)
        {
            return DECOnline.Parse(data, Wire.AddressHeaderLength);
        }
    }

    /// <summary>
    /// Card data read at a DEC's reader, forwarded by the DES (0x40). 117 passes it without the packet id.
    /// Keys: "decSubnet", "decId" (third and fourth octet of the DEC's address), "CardDataLength" (bits),
    /// "CredentialData" (the card data bytes as hex pairs joined by '-').
    /// </summary>
    public class DecSecurityCredentialData
    {
        public byte DecSubnet { get; set; }
        public byte DecId { get; set; }
        public int CardDataLength { get; set; }
        public byte[] CardData { get; set; }

        public Dictionary<string, object> ParseData(byte[] data, ref object arg)
        {
            return Parse(data, 0);
        }

        /// <summary>
        /// Encryption on: 117 has stripped 4 bytes from the front of header + packet id, so the two
        /// remaining header bytes and the packet id (6 bytes) come first.
        /// </summary>
        public Dictionary<string, object> ParseEncryptionData(byte[] data, ref object arg)
        {
            return Parse(data, Wire.AddressHeaderLength);
        }

        private static Dictionary<string, object> Parse(byte[] data, int skip)
        {
            var body = Wire.Body(data, skip, PacketType.SecurityCredentialData);
            if (body < 0 || data.Length < body + 4)
                return null;
            int bits = BitConverter.ToUInt16(data, body + 2);
            int bytes = (bits + 7) / 8;
            if (data.Length < body + 4 + bytes)
                return null;
            return new Dictionary<string, object>
            {
                { "decSubnet", (int)data[body] },
                { "decId", (int)data[body + 1] },
                { "CardDataLength", bits },
                { "CredentialData", BitConverter.ToString(data, body + 4, bytes) },
            };
        }

        /// <summary>The message without packet id (the sender puts its packet id in front).</summary>
        public byte[] PrepareData(ref object arg)
        {
            var card = CardData ?? new byte[0];
            var data = Wire.Start(PacketType.SecurityCredentialData, 4 + card.Length);
            data[2] = DecSubnet;
            data[3] = DecId;
            Array.Copy(BitConverter.GetBytes((ushort)CardDataLength), 0, data, 4, 2);
            Array.Copy(card, 0, data, 6, card.Length);
            return data;
        }
    }

    /// <summary>A PIN typed at a DEC. Keys: "pincode" (the digits as text).</summary>
    public class PinCodeMessage
    {
        public string PinCode { get; set; }

        public Dictionary<string, object> ParseData(byte[] data, ref object arg)
        {
            var body = Wire.Body(data, 0, PacketType.PinCodeEntry);
            if (body < 0 || data.Length < body + 1 || data.Length < body + 1 + data[body])
                return null;
            return new Dictionary<string, object> { { "pincode", Encoding.ASCII.GetString(data, body + 1, data[body]) } };
        }

        public byte[] PrepareData(ref object arg)
        {
            var pin = Encoding.ASCII.GetBytes(PinCode ?? string.Empty);
            var data = Wire.Start(PacketType.PinCodeEntry, 1 + pin.Length);
            data[2] = (byte)pin.Length;
            Array.Copy(pin, 0, data, 3, pin.Length);
            return data;
        }
    }

    /// <summary>
    /// A DEC's audit record of a call. Keys: "creadentialNumber", "destination", "destinationDirection",
    /// "groupId", "carId", "carDirection".
    /// </summary>
    public class DECAuditMessageV2
    {
        public Dictionary<string, object> ParseData(byte[] data, ref object arg)
        {
            var body = Wire.Body(data, 0, PacketType.AuditData);
            if (body < 0 || data.Length < body + 10)
                return null;
            return new Dictionary<string, object>
            {
                { "creadentialNumber", BitConverter.ToUInt32(data, body) },
                { "destination", (int)BitConverter.ToInt16(data, body + 4) },
                { "destinationDirection", (int)data[body + 6] },
                { "groupId", (int)data[body + 7] },
                { "carId", (int)data[body + 8] },
                { "carDirection", (int)data[body + 9] },
            };
        }
    }

    /// <summary>ICD 1: the landings a DEC offers without a card.</summary>
    public class DECAllowedFloorMessageV1
    {
        public byte[] AllowedFloors { get; set; }
        public DECMode OperationMode { get; set; }

        public byte[] PrepareData(ref object arg)
        {
            var data = Wire.Start(PacketType.DecAllowedFloors, 1 + Wire.LandingSetLength);
            data[2] = (byte)OperationMode;
            Array.Copy(Wire.LandingSet(AllowedFloors), 0, data, 3, Wire.LandingSetLength);
            return data;
        }
    }

    /// <summary>ICD 2: the front and rear landings a DEC offers without a card, and its options.</summary>
    public class DECAllowedFloorMapping
    {
        public byte[] AllowedFrontDoor { get; set; }
        public byte[] AllowedRearDoor { get; set; }
        public DECMode OperationMode { get; set; }
        public bool SecurityAuditRecordEnabled { get; set; }
        public bool PinCodeEnabled { get; set; }

        public byte[] PrepareData(ref object arg)
        {
            var data = Wire.Start(PacketType.DecAllowedFloors, 2 + 2 * Wire.LandingSetLength);
            data[2] = (byte)OperationMode;
            data[3] = (byte)((SecurityAuditRecordEnabled ? 1 : 0) | (PinCodeEnabled ? 2 : 0));
            Array.Copy(Wire.LandingSet(AllowedFrontDoor), 0, data, 4, Wire.LandingSetLength);
            Array.Copy(Wire.LandingSet(AllowedRearDoor), 0, data, 4 + Wire.LandingSetLength, Wire.LandingSetLength);
            return data;
        }
    }

    /// <summary>ICD 1: the call a card may make (front landings) and the card's default floor.</summary>
    public class DECAuthorizedFloorMessageV1
    {
        public byte[] AuthorizedFrontDoor { get; set; }
        public int DefaultFloor { get; set; }
        public DECMode OperationMode { get; set; }
        public string CredentialNumber { get; set; }
        public bool CredentialValid { get; set; }
        public DECSpecialFeature SpecialFeature { get; set; }

        public byte[] PrepareData(ref object arg)
        {
            var data = Wire.Start(PacketType.DecAuthorizedFloors, 9 + Wire.LandingSetLength);
            data[2] = (byte)OperationMode;
            data[3] = (byte)(CredentialValid ? 1 : 0);
            data[4] = (byte)SpecialFeature;
            Array.Copy(BitConverter.GetBytes((short)DefaultFloor), 0, data, 5, 2);
            Array.Copy(BitConverter.GetBytes(Wire.CredentialNumber(CredentialNumber)), 0, data, 7, 4);
            Array.Copy(Wire.LandingSet(AuthorizedFrontDoor), 0, data, 11, Wire.LandingSetLength);
            return data;
        }
    }

    /// <summary>
    /// ICD 2: the call a card may make at a DEC — front and rear landings its clearances allow, its
    /// default floor and side, user type, and whether the card was valid. ParseData reads it back
    /// (without packet id); keys: "OperationMode", "CredentialValid", "SpecialFeature",
    /// "DefaultFloorDoorType", "DefaultFloor", "CredentialNumber", "AuthorizedFrontDoor", "AuthorizedRearDoor".
    /// </summary>
    public class DECAuthorizedFloorMessage
    {
        public byte[] AuthorizedFrontDoor { get; set; }
        public byte[] AuthorizedRearDoor { get; set; }
        public int DefaultFloor { get; set; }
        public DECMode OperationMode { get; set; }
        public string CredentialNumber { get; set; }
        public byte SpecialFeatureByte { get; set; }
        public byte DefaultFloorDoorType { get; set; }
        public bool CredentialValid { get; set; }

        public byte[] PrepareData(ref object arg)
        {
            var data = Wire.Start(PacketType.DecAuthorizedFloors, 10 + 2 * Wire.LandingSetLength);
            data[2] = (byte)OperationMode;
            data[3] = (byte)(CredentialValid ? 1 : 0);
            data[4] = SpecialFeatureByte;
            data[5] = DefaultFloorDoorType;
            Array.Copy(BitConverter.GetBytes((short)DefaultFloor), 0, data, 6, 2);
            Array.Copy(BitConverter.GetBytes(Wire.CredentialNumber(CredentialNumber)), 0, data, 8, 4);
            Array.Copy(Wire.LandingSet(AuthorizedFrontDoor), 0, data, 12, Wire.LandingSetLength);
            Array.Copy(Wire.LandingSet(AuthorizedRearDoor), 0, data, 12 + Wire.LandingSetLength, Wire.LandingSetLength);
            return data;
        }

        public Dictionary<string, object> ParseData(byte[] data, ref object arg)
        {
            var body = Wire.Body(data, 0, PacketType.DecAuthorizedFloors);
            if (body < 0 || data.Length < body + 10 + 2 * Wire.LandingSetLength)
                return null;
            return new Dictionary<string, object>
            {
                { "OperationMode", (DECMode)data[body] },
                { "CredentialValid", data[body + 1] != 0 },
                { "SpecialFeature", data[body + 2] },
                { "DefaultFloorDoorType", data[body + 3] },
                { "DefaultFloor", (int)BitConverter.ToInt16(data, body + 4) },
                { "CredentialNumber", BitConverter.ToUInt32(data, body + 6).ToString() },
                { "AuthorizedFrontDoor", Wire.Slice(data, body + 10, Wire.LandingSetLength) },
                { "AuthorizedRearDoor", Wire.Slice(data, body + 10 + Wire.LandingSetLength, Wire.LandingSetLength) },
            };
        }
    }
}
