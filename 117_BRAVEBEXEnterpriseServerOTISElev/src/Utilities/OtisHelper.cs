// The address header of "encrypted" packets, the reason text of a failed-landing audit record, and
// the PIN decoding of the stored PINs.
using System;
using System.Net;

namespace BRAVEBEX.Enterprise.Server.OTISElevatorElevatorDriver.Utilities
{
    public static class OtisHelper
    {
        /// <summary>
        /// Header put in front of a packet sent through the local tunnel endpoint when encryption is
        /// on: 0-3 destination IPv4, 4-5 destination port (little-endian), 6-9 local (SS) IPv4.
        /// The layout is this file's choice.
        /// </summary>
        public static byte[] FormHeader(int port, string ssIpAddress, string destinationIpAddress)
        {
            var header = new byte[10];
            Array.Copy(IPAddress.Parse(destinationIpAddress).GetAddressBytes(), 0, header, 0, 4);
            Array.Copy(BitConverter.GetBytes((ushort)port), 0, header, 4, 2);
            Array.Copy(IPAddress.Parse(ssIpAddress).GetAddressBytes(), 0, header, 6, 4);
            return header;
        }

        /// <summary>
        /// Text of the direction/designation code an audit record carries when no car was
        /// assigned. The codes' meanings are not documented, so the text names the code.
        /// </summary>
        public static string GetReasonCodeCause(string destinationDesignation)
        {
            return "Reason code " + destinationDesignation;
        }

        /// <summary>
        /// Decodes a stored PIN: the same steps as 064's Helper.DecryptedPin (the suite's PIN
        /// scrambling), which 117 cannot reference. Values outside 0 to 999,999,999 are returned unchanged.
        /// </summary>
        public static int DecryptedPin(int rawPin, int objectId)
        {
            int pin = rawPin;
            if (rawPin < 0 || rawPin >= 1000000000)
                return rawPin;
            var digits = new int[9];
            for (int i = 0; i < 9; i++)
            {
                digits[8 - i] = pin % 10;
                pin /= 10;
            }
            var permutated = new[] { digits[0], digits[3], digits[6], digits[1], digits[4], digits[7], digits[2], digits[5], digits[8] };
            pin = 0;
            for (int i = 0; i < 9; i++)
                pin = pin * 10 + permutated[i];

            int lower = pin % 32000;
            int upper = (pin - lower) / 32000;
            int hashcode = 8861;
            lower = (lower - (upper % 417) * (upper % 253)) % 32000;
            if (lower < 0) lower += 32000;
            upper = (upper - lower % 337 * (lower % 149)) % 31250;
            if (upper < 0) upper += 31250;
            lower = (lower - ((upper + hashcode) * 387)) % 32000;
            if (lower < 0) lower += 32000;
            return lower + upper * 32000;
        }
    }
}
