/*
 * Holds per-connection protocol state that message classes read and update through the object
 * context passed to PrepareData and ParseData: sequence counters, the negotiated version, buffer
 * sizes, encryption flags and keys.
 */
using System.Security.Cryptography;
using ITV2ProtocolLibrary.Helper;

namespace ITV2ProtocolLibrary
{
    public class Itv2ProtocolLayerContext
    {
        /// <summary>
        /// Set to zero, together with the other two counters, when a message being prepared sets
        /// IsOpenSession.
        /// </summary>
        public uint HostSequenceNumber{ get; internal set; }
        public uint RemoteSequenceNumber { get; set; }
        public uint AppSequenceNumber { get; internal set; }
        public bool IsReceivedSeqNumberZero { get; set; }
        public bool IsEncryptionEnabled { get; set; }
        public bool IsRequestAccessSent { get; set; }
        public Itv2ProtocolVersion ProtocolVersion { get; set; } = Itv2ProtocolVersion.Unknown;
        public int RxBufferSize { get; set; }
        public int TxBufferSize { get; set; }
        public int EncyrptionType { get; set; }
        public int DeviceID { get; set; }
        public RijndaelManaged LocalInitEncryptionKey { get; set; }
        public RijndaelManaged RemoteInitEncryptionKey { get; set; }
        public byte[] PreEncryptionData { get; set; }
        public byte[] PostEncryptionData { get; set; }
        public byte[] KeyUsedToSend { get; set; }
        /// <summary>
        /// Filled when a RequestAccessMessage is prepared under Type2 encryption.
        /// </summary>
        public RijndaelManaged Type2EncryptionKey { get; set; }
    }
}
