/*
 * Trace helpers for the message classes. Every method writes through System.Diagnostics.Trace, but
 * only when the library's trace switch is at verbose level, so with a lower level all of them do
 * nothing. They cover parsed dictionaries, outgoing byte arrays, parse and prepare failures, and
 * the assembly and protocol versions.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Reflection;
using System.Text;

namespace ITV2ProtocolLibrary.Helper
{
    public static class LogHelper
    {
        public static void PrintParseValues(string message, Dictionary<string, object> values)
        {
            if (Itv2ProtocolLayer.Itv2ProtocolLibTraceSwitch.TraceVerbose)
            {
                StringBuilder sb = new StringBuilder();
                sb.AppendLine(message);
                foreach (KeyValuePair<string, object> keyValuePair in values)
                {
                    // Each dictionary entry gets its own line, with the value formatted by its
                    // ToString.
                    sb.AppendFormat("Key: {0}, Value: {1}{2}", keyValuePair.Key, keyValuePair.Value, Environment.NewLine);
                }
                Trace.WriteLine(sb);
            }
        }

        public static void PrintPrepareValue(string message, byte[] values)
        {
            if (Itv2ProtocolLayer.Itv2ProtocolLibTraceSwitch.TraceVerbose)
            {
                StringBuilder sb = new StringBuilder();
                sb.AppendLine(message);
                // The message text appears twice: once on its own line, and again in the "Message
                // Sent" line with the hex dump. A null array prints as an empty dump.
                sb.AppendFormat("Message Sent: {0}: {1}{2}", message, values != null ? Helper.PrintByteArrayAsString(values, 0, values.Length) : string.Empty, Environment.NewLine);
                Trace.WriteLine(sb);
            }
        }

        public static void WriteTraceLog(string messageToLog)
        {
            if (Itv2ProtocolLayer.Itv2ProtocolLibTraceSwitch.TraceVerbose)
            {
                Trace.WriteLine(messageToLog);
            }
        }

        public static void WriteTraceLogOnParseFailed(string messageName, Exception exception)
        {
            if (Itv2ProtocolLayer.Itv2ProtocolLibTraceSwitch.TraceVerbose)
            {
                // Only the exception message is logged, not its type or stack trace.
                Trace.WriteLine(string.Format("Parse data of {0} : Exception: {1}", messageName, exception.Message));
            }
        }

        public static void WriteTraceLogOnPrepareFailed(string messageName, Exception exception)
        {
            if (Itv2ProtocolLayer.Itv2ProtocolLibTraceSwitch.TraceVerbose)
            {
                Trace.WriteLine(string.Format("Prepare data of {0} : Exception: {1}", messageName, exception.Message));
            }
        }

        /// <summary>
        /// Goes through WriteTraceLog, so the version lines are also written only at verbose level.
        /// </summary>
        public static void PrintVersions(Itv2ProtocolVersion protocolVersion)
        {
            var assemblyVersion = Assembly.GetExecutingAssembly().GetName().Version.ToString();
            WriteTraceLog(string.Format("{0} : {1}", "Assembly Version", assemblyVersion));
            // Enum.GetName returns null for a value outside the enum, which string.Format prints
            // as an empty string.
            WriteTraceLog(string.Format("{0} : {1}", "Protocol Version", Enum.GetName(typeof(Itv2ProtocolVersion), protocolVersion)));
        }
    }
}
