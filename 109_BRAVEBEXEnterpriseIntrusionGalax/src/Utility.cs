using System.Linq;

namespace BRAVEBEX.Enterprise.Intrusion.Galaxy.Server.ServerComponent
{
    using System;
    using System.Collections.Generic;

    using Common;

    /// <summary>
    /// Commonly used method library.Thiese were needed to use as delegates.
    /// </summary>
    public class Utility
    {
        #region methods
        private static bool Equals(byte[] source, byte[] separator, int index)
        {
            // True when separator matches source starting at index. A match that would run past
            // the end of source counts as no match.
            return !separator.Where((t, i) => index + i >= source.Length || source[index + i] != t).Any();
        }
        /// <summary>
        /// This method is used to seperate concatenated bytes by a specific delimiter.
        /// </summary>
        /// <param name="source">Input Source</param>
        /// <param name="separator">byte delimiter</param>
        /// <returns>list of byte arrays</returns>
        public static List<byte[]> SeparateAsListOfByteArray(byte[] source, byte[] separator)
        {
            // For example, source {1,0,2} with separator {0} gives {1,0} and {2}. The separator
            // stays as the last byte of each part except the last.
            var parts = new List<byte[]>();
            var index = 0;
            for (var i = 0; i < source.Length; i++)
            {
                if (Equals(source, separator, i))
                {
                    // The length i + 1 - index keeps the first separator byte in the part. With a
                    // multi-byte separator, only its first byte is kept.
                    var part = new byte[i + 1 - index];
                    Array.Copy(source, index, part, 0, part.Length);
                    parts.Add(part);
                    index = i + separator.Length;
                    // Skips the rest of the separator, so overlapping matches are not counted
                    // twice.
                    i += separator.Length - 1;
                }
            }

            // Always adds a final part. If source ends with the separator, that final part is
            // empty.
            var lastPart = new byte[source.Length - index];
            Array.Copy(source, index, lastPart, 0, lastPart.Length);
            parts.Add(lastPart);
            return parts;
        }
        #endregion
    }
}
