using System;

namespace ITV2ProtocolLibrary.Helper
{
    /// <summary>
    /// Frame check of ITv2 packets. The CRC covers the bytes between the frame start (0x7e) and the
    /// CRC itself, before byte stuffing, and is sent as two bytes, high byte first, just before
    /// the frame end (0x7f). The algorithm is CRC-16/CCITT (polynomial 0x1021, initial value
    /// 0xFFFF, no reflection, no final XOR).
    /// </summary>
    public static class CrcHelper
    {
        private const ushort Polynomial = 0x1021;
        private const ushort InitialValue = 0xFFFF;

        public static ushort ComputeChecksum(byte[] data)
        {
            return ComputeChecksum(data, 0, data == null ? 0 : data.Length);
        }

        public static ushort ComputeChecksum(byte[] data, int offset, int count)
        {
            if (data == null)
            {
                throw new ArgumentNullException("data");
            }

            ushort crc = InitialValue;
            for (int i = offset; i < offset + count; i++)
            {
                crc ^= (ushort)(data[i] << 8);
                for (int bit = 0; bit < 8; bit++)
                {
                    crc = (crc & 0x8000) != 0 ? (ushort)((crc << 1) ^ Polynomial) : (ushort)(crc << 1);
                }
            }

            return crc;
        }

        /// <summary>
        /// The CRC of data as the two bytes that follow it in a frame (high byte first).
        /// </summary>
        public static byte[] ComputeChecksumBytes(byte[] data)
        {
            ushort crc = ComputeChecksum(data);
            return new[] { (byte)(crc >> 8), (byte)(crc & 0xFF) };
        }

        /// <summary>
        /// Checks a packet without its frame start and end bytes: the last two bytes must be the
        /// CRC of the bytes before them. A packet still in its stuffed (on-the-wire) form is
        /// checked after the 0x7d escapes are undone.
        /// </summary>
        public static bool IsValidCrc1(byte[] packetWithoutFrame)
        {
            if (packetWithoutFrame == null || packetWithoutFrame.Length < 3)
            {
                return false;
            }

            if (HasValidTrailingCrc(packetWithoutFrame))
            {
                return true;
            }

            if (Array.IndexOf(packetWithoutFrame, (byte)0x7d) < 0)
            {
                return false;
            }

            var framed = new byte[packetWithoutFrame.Length + 2];
            framed[0] = 0x7e;
            Buffer.BlockCopy(packetWithoutFrame, 0, framed, 1, packetWithoutFrame.Length);
            framed[framed.Length - 1] = 0x7f;
            byte[] decoded = MessageHelper.DecodeBytes(framed);
            if (decoded == null || decoded.Length < 5)
            {
                return false;
            }

            var unstuffed = new byte[decoded.Length - 2];
            Buffer.BlockCopy(decoded, 1, unstuffed, 0, unstuffed.Length);
            return HasValidTrailingCrc(unstuffed);
        }

        private static bool HasValidTrailingCrc(byte[] packet)
        {
            ushort crc = ComputeChecksum(packet, 0, packet.Length - 2);
            return packet[packet.Length - 2] == (byte)(crc >> 8) && packet[packet.Length - 1] == (byte)(crc & 0xFF);
        }
    }
}
