using System;
using System.Linq;

namespace BRAVEBEX.Enterprise.Elevator.Jalvaro.Server.ProtocolMessages
{
    /// <summary>
    /// Helper methods for building messages
    /// </summary>
    public static class Helper
    {
        /// <summary>
        /// Combines the specified arrays to one array
        /// </summary>
        /// <param name="arrays"></param>
        /// <returns></returns>
        public static byte[] Combine(params byte[][] arrays)
        {
            // Each array length is summed before the null check below, so a null argument, or a
            // null element, fails here and the check that follows never gets to act.
            var combined = new byte[arrays.Sum(a => a.Length)];
            var offset = 0;

          
            if (arrays != null)
            { 
                foreach (var data in arrays)
                {
                    // Arrays are copied in argument order, so the header passed first stays in
                    // front of the body.
                    Buffer.BlockCopy(data, 0, combined, offset, data.Length);
                    offset += data.Length;
                }
            }

            return combined;

        }
    }
}
