/*
 * Static helpers for the server component: logging, forwarding notifications to the client
 * interface engine, reading one appSettings value from ITV2Configuration.xml, building
 * space-filled byte buffers, and passing object updates and performance-counter actions through
 * shared objects. Trace output depends on Itv2ServerComponent's trace switch, and nothing is
 * traced when that switch is null. Errors go to its error handler. The config reader and the
 * buffer builder catch their own exceptions, log them to both sinks, and return whatever they had
 * built so far.
 */
using System;
using System.Globalization;
using System.IO;
using System.Xml;
using LanneDex.CrossFire.Common.Core;
using LanneDex.CrossFire.Common.ClientInterfaceLayer;
using LanneDex.CrossFire.Common.DataServiceLayer;
using LanneDex.CrossFire.Common.ObjectDefinitions;
using BRAVEBEX.Intrusion.Common.ITV2Objects;
using LanneDex.CrossFire.Common.Objects;
using BRAVEBEX.Enterprise.Common.IntrusionObjects;
using System.Diagnostics;
using System.Dynamic;
using BRAVEBEX.Enterprise.Common.AlarmFWObjects;
using BRAVEBEX.Enterprise.Common.BaseServerComponent;
using System.Security.Cryptography;
using BRAVEBEX.Enterprise.DALROMEX.ServerComponent.BulkOperations;

namespace BRAVEBEX.Enterprise.DALROMEX.ServerComponent
{
    public class ITV2ServerHelper
    {
        public static void WriteTraceLog(string messageToLog)
        {
            if (Itv2ServerComponent.DalromexTraceSwitch != null)
            {
                TraceLevel traceLevel = Itv2ServerComponent.DalromexTraceSwitch.Level;
                // Verbose is the highest trace level (4), so the first test adds nothing. Only a
                // switch set to Verbose lets the message through, and Info, Warning, Error and Off
                // all suppress it.
                if ((uint)traceLevel > 3U && traceLevel == TraceLevel.Verbose)
                {
                    Trace.WriteLine(messageToLog);
                }
            }
        }

        public static void WriteErrorLog(string errorMessage)
        {
            // Writes an Error entry to the event log whatever level the trace switch is set to.
            Itv2ServerComponent.ErrorHandler.WriteLogEntry(errorMessage, EventLogEntryType.Error);
        }                

        public static ServerResult SendNotification(DataServiceObject dso, EventArgs eventArgs)
        {
            // Invokes Notify on the client interface engine by type name, passing the data service
            // object, the event arguments and a literal true. Faults and exceptions reported in
            // the result are only traced here, and only at Verbose, so callers must inspect the
            // returned result themselves.
            ServerResult serverResult = ClientServerConnection
                .Instance.ServiceRequest(typeof(IClientInterfaceEngine).FullName,
                methodName: "Notify",
                parameters: new object[3]
                {
                    dso,
                    eventArgs,
                    true
                }
                );
            if (serverResult.Fault != null)
            {
                WriteTraceLog(serverResult.Fault.ToString());
            }
            if (serverResult.Exception != null)
            {
                WriteTraceLog(serverResult.Exception.Message);
            }
            return serverResult;
        }

        /// <summary>
        /// Get the value for a specified key name from ITV2Configuration.xml file
        /// </summary>
        public static object GetKeyValueFromConfigFile(string keyName)
        {
            object value = null;
            try
            {
                //Get the path to ServerComponent directory
                string serverComponentDir = AppDomain.CurrentDomain.BaseDirectory;
                // The path is lowercased before the check, so a base directory already ending in
                // ServerComponents\ in any casing is kept. Any other base gets the subfolder
                // appended.
                if (!serverComponentDir.ToLower().EndsWith(@"servercomponents\"))
                {
                    serverComponentDir = serverComponentDir + @"\ServerComponents";
                }

                // A null or empty key, or a missing file, skips all XML work and returns null
                // without logging.
                if (!String.IsNullOrEmpty(keyName) && File.Exists(serverComponentDir + @"\ITV2Configuration.xml"))
                {
                    XmlDocument xdoc = new XmlDocument();
                    xdoc.Load(serverComponentDir + @"\ITV2Configuration.xml");

                    XmlNode node = null;
                    XmlNodeList candidates = xdoc.SelectNodes("configuration/appSettings/add");
                    if (candidates != null)
                    {
                        // Keys are compared exactly and case-sensitively. If several add elements
                        // share a key, the first in document order wins.
                        foreach (XmlNode candidate in candidates)
                        {
                            XmlAttribute keyAttribute = candidate.Attributes != null ? candidate.Attributes["key"] : null;
                            if (keyAttribute != null && keyAttribute.Value == keyName)
                            {
                                node = candidate;
                                break;
                            }
                        }
                    }
                    if (node != null && node.Attributes != null)
                    {
                        // If the matched element has no value attribute, GetNamedItem yields null
                        // and this dereference throws. The catch below turns that into a logged
                        // error and a null return.
                        value = node.Attributes.GetNamedItem("value").Value;
                        return value;
                    }
                }
            }
            catch (Exception ex)
            {
                string errMsg = String.Format(CultureInfo.InvariantCulture, "Exception:  ITV2ServerHelper.GetKeyValueFromConfigFile().  Exception Details: {0}", ex.Message);
                ITV2ServerHelper.WriteErrorLog(errMsg);
                ITV2ServerHelper.WriteTraceLog(errMsg);
            }
            return value;
        }

        /// <summary>
        /// Fills every byte with 32, the ASCII space: size 3 gives {32, 32, 32}, and size 0 gives
        /// an empty array. A negative size throws at the allocation, which sits outside the try, so
        /// that exception reaches the caller unlogged.
        /// </summary>
        public static byte[] GetArrayWithBlanks(int size)
        {
            byte[] data = null;
            data = new byte[size];
            try
            {
                for (int i = 0; i < size; i++)
                {
                    data[i] = 32;
                }

            }
            catch (Exception ex)
            {
                string errMsg = string.Format(CultureInfo.InvariantCulture, "Exception:  ITV2ServerHelper.GetArrayWithBlanks().  Exception Details: {0}", ex.Message);
                ITV2ServerHelper.WriteErrorLog(errMsg);
                ITV2ServerHelper.WriteTraceLog(errMsg);
            }
            return data;

        }
    }     

    public static class ObjectHelper
    {
        public static void UpdateObject(ObjectKey objectKey, string[] prop, object[] args)
        {
            ClientServerConnection.Instance.UpdateObject(objectKey, prop, args);
        }

        /// <summary>
        /// The action runs only when the shared performance counter is configured and the action is
        /// non-null. Otherwise the call does nothing.
        /// </summary>
        public static void IncrementNoOfEventsReceivedPerSecond(Action customPerfCounterAction)
        {
            bool isPerfCounterConfigured = ServerComponentHelpers.PerfCounter.IsConfigured;

            if (isPerfCounterConfigured && customPerfCounterAction != null)
            {
                customPerfCounterAction();
            }
        }
    }
}
