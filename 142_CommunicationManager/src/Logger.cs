using System;
using System.Diagnostics;
using System.Text;

namespace CommunicationManager
{
    /// <summary>
    /// Logger static class to log traces to the trace listener
    /// </summary>
    public static class Logger
    {
        /// <summary>
        /// Log the message passed using Trace - will appear as Communication Manager
        /// </summary>
        /// <param name="message">Message to log - will appear as Communication Manager:Timestamp, tab, Message, newline</param>
        public static void Log(String message)
        {
            //
            // Don't log the trace if the trace is not enabled
            if (!CommunicationManager.Instance.IsTraceEnabled)
                return;
            // The timestamp is local time in the current culture's default format, and the "\r\n"
            // adds an extra blank line after the line WriteLine already ends.
            Trace.WriteLine(String.Format("Communication Manager:{0}\t{1}\r\n", DateTime.Now, message));
        }

        /// <summary>
        /// Convert array of bytes to string representing hexadecimal form 
        /// </summary>
        /// <param name="data">Data as an array of bytes</param>
        /// <returns>Hexadecimal form byte string</returns>
        internal static string ConvertByteArrayToString(byte[] data)
        {
            // A null array gives an empty string instead of throwing.
            if (data == null) return String.Empty;
            StringBuilder byteString = new StringBuilder();
            foreach (byte b in data)
            {
                // Each byte becomes two hex digits plus a space, so { 0x0A, 0xFF } gives "0A FF "
                // with a trailing space.
                byteString.AppendFormat("{0:X2} ", b);
            }
            return byteString.ToString().ToUpperInvariant();
        }


    }
}
