/*
 * Builds command 0x09 0x15 from a "VirtualZones" list of dictionaries. It writes the zone count as
 * a length-prefixed value. For each zone it then writes the zone number as a length-prefixed BCD
 * field, a status length of 1, and a single status byte with one bit set. Parameter must be a
 * Dictionary<string, object>, and the explicit cast throws for any other type.
 */
using System;
using System.Collections.Generic;
using ITV2ProtocolLibrary.Helper;

namespace ITV2ProtocolLibrary.Messages.V129
{
    public class VirtualZoneStatusMessage : BaseItv2ProtocolMessage
    {
        protected override void FillCommandAndCommandData()
        {
            if (Parameter == null)
            {
                throw new ArgumentNullException("Parameter", "Parameter should not be null.");
            }

            var parameters = (Dictionary<string, object>)Parameter;
            if (parameters == null)
            {
                throw new InvalidCastException("Unable to cast Parameter to type Dictionary<string, object>");
            }

            if (parameters != null)
            {
                Command = new byte[] { 0x09, 0x15 };
				var virtualZoneList = parameters["VirtualZones"] as List<Dictionary<string, object>>;
                var quantity = virtualZoneList.Count;

                var returnList = new List<byte>();

                // The count uses the same count-byte-then-value layout as the other fields, e.g. 3
                // zones give 01 03.
                var quantityBytes = Helper.Helper.VariableBytesFromNumericValue(quantity);
                returnList.AddRange(quantityBytes);

                foreach (var virtualZone in virtualZoneList)
                {
                    var virtualZoneNumber = (int)virtualZone["VirtualZoneNumber"];
                    double virtualZoneStatusByte = (double)virtualZone["VirtualZoneStatusByte"];
                    var virtualBcdBytesOfZoneNumber = new List<byte>();

                    // The field's byte count is appended after the BCD bytes, and the whole list
                    // is then reversed. The count byte therefore comes first, followed by the BCD
                    // bytes in reverse order.
                    virtualBcdBytesOfZoneNumber.AddRange(MessageHelper.GetBcdBytes(virtualZoneNumber));
                    virtualBcdBytesOfZoneNumber.Add((byte)virtualBcdBytesOfZoneNumber.Count);
                    virtualBcdBytesOfZoneNumber.Reverse();
                    returnList.AddRange(virtualBcdBytesOfZoneNumber);
                    // The length of the per-zone status that follows is written after each zone
                    // number.
                    returnList.Add(1);

                    // Status n becomes the single bit 2^(n - 1), so 1 gives 0x01 and 3 gives 0x04.
                    // A status of 0 gives 0.5, which the cast truncates to 0.
                    byte virtualStatusPerVirtualZone = (byte)Math.Pow(2, (virtualZoneStatusByte - 1));
                    returnList.Add(virtualStatusPerVirtualZone);
                }

                CommandData = returnList.ToArray();
            }
        }
    }
}
