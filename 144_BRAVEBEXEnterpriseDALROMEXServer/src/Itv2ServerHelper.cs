/*
 * Static helpers for the server component: logging, sending notifications over the client/server
 * connection, reading one setting from an XML file, and building space-filled byte arrays. Trace
 * output depends on the shared trace switch on Itv2ServerComponent, and error entries go through
 * that component's ErrorHandler. The config and array helpers catch their own exceptions, write
 * them to both logs, and return what they have so far instead of throwing.
 */
using System;
using LanneDex.CrossFire.Common.Core;
using LanneDex.CrossFire.Common.Objects;
using LanneDex.CrossFire.Common.DataServiceLayer;
using TORLEVO.Enterprise.Common.EventManagement;
using BRAVEBEX.Intrusion.Common.ITV2Objects;
using LanneDex.CrossFire.Common.ObjectDefinitions;
using System.Diagnostics;
using System.Globalization;
using System.IO;
using System.Xml;
using LanneDex.CrossFire.Common.ClientInterfaceLayer;

namespace BRAVEBEX.Enterprise.DALROMEX.ServerComponent
{
    public class Itv2ServerHelper
    {
        public static void WriteTraceLog(string messageToLog)
        {
            // With no switch configured, tracing is silently skipped.
            if (Itv2ServerComponent.DalromexTraceSwitch == null)
            {
                return;
            }

            // Only Verbose writes anything; every lower level, Error included, drops the message.
            switch (Itv2ServerComponent.DalromexTraceSwitch.Level)
            {
                case System.Diagnostics.TraceLevel.Off:
                    break;
                case System.Diagnostics.TraceLevel.Error:
                    break;
                case System.Diagnostics.TraceLevel.Warning:
                    break;
                case System.Diagnostics.TraceLevel.Info:
                    break;
                case System.Diagnostics.TraceLevel.Verbose:
                    System.Diagnostics.Trace.WriteLine(messageToLog);
                    break;
            }

        }

        public static void WriteErrorLog(string errorMessage)
        {
            Itv2ServerComponent.ErrorHandler.WriteLogEntry(errorMessage, System.Diagnostics.EventLogEntryType.Error);
        }

        public static ServerResult SendNotification(DataServiceObject dso, EventArgs eventArgs)
        {
            // The engine is addressed by the interface's full type name and asked to run "Notify"
            // with the object, the event args and true.
            ServerResult serverResult = ClientServerConnection.Instance.ServiceRequest
                (typeof(IClientInterfaceEngine).FullName, "Notify", new Object[] { dso, eventArgs, true });

            // Faults and exceptions are only traced, never thrown, so callers must inspect the
            // returned result themselves.
            if (serverResult.Fault != null)
            {
                Itv2ServerHelper.WriteTraceLog(serverResult.Fault.ToString());
            }
            if (serverResult.Exception != null)
            {
                Itv2ServerHelper.WriteTraceLog(serverResult.Exception.Message);
            }

            return serverResult;
        }

        public static object GetKeyValueFromConfigFile(string keyName)
        {
            object keyValue = null;

            try
            {
                System.String configFilePath = AppDomain.CurrentDomain.BaseDirectory;
                // Case-insensitive check: a base directory like "C:\App\ServerComponents\" is used
                // as is, while "C:\App\" gets the ServerComponents folder appended.
                if (!configFilePath.ToLower().EndsWith("servercomponents\\"))
                {
                    configFilePath += "\\ServerComponents";
                }

                // A null or empty key, or a missing file, returns null without logging anything.
                if (!String.IsNullOrEmpty(keyName) &&
                    File.Exists(configFilePath + "\\ITV2Configuration.xml"))
                {
                    XmlDocument xmlDoc = new XmlDocument();
                    xmlDoc.Load(configFilePath + "\\ITV2Configuration.xml");
                    XmlNode xmlNode = null;
                    XmlNodeList xmlNodes = xmlDoc.SelectNodes("configuration/appSettings/add");
                    // The first add element whose key matches exactly, case-sensitively, wins;
                    // later duplicates are ignored.
                    foreach (XmlNode candidateNode in xmlNodes)
                    {
                        XmlNode keyAttribute = candidateNode.Attributes != null ? candidateNode.Attributes.GetNamedItem("key") : null;
                        if (keyAttribute != null && keyAttribute.Value == keyName)
                        {
                            xmlNode = candidateNode;
                            break;
                        }
                    }
                    if (xmlNode != null && xmlNode.Attributes != null)
                    {
                        // A matching entry with no value attribute throws here; the catch logs it
                        // and null is returned.
                        keyValue = xmlNode.Attributes.GetNamedItem("value").Value;
                        return keyValue;
                    }
                }
            }
            catch (System.Exception Ex)
            {
                // Load or parse failures go to the error log and the trace log, and the caller
                // gets null.
                string sHelperMessage = string.Format(CultureInfo.InvariantCulture,
                    "Exception:  Itv2ServerHelper.GetKeyValueFromConfigFile().  Exception Details: {0}", Ex.Message);
                Itv2ServerHelper.WriteErrorLog(sHelperMessage);
                Itv2ServerHelper.WriteTraceLog(sHelperMessage);
            }
            return keyValue;
        }

        public static byte[] GetArrayWithBlanks(int size)
        {
            byte[] bX = null;
            // A negative size throws here, outside the try, so that exception reaches the caller.
            bX = new byte[size];

            try
            {
                for (int i = 0; i < size; i++)
                {
                    // Each byte becomes ASCII space, 32; size 3 gives {32, 32, 32}, and size 0
                    // gives an empty array.
                    bX[i] = (byte)' ';
                }
            }
            catch (System.Exception Ex)
            {
                string sLogMessage = string.Format(CultureInfo.InvariantCulture,
                    "Exception:  Itv2ServerHelper.GetArrayWithBlanks().  Exception Details: {0}", Ex.Message);
                Itv2ServerHelper.WriteErrorLog(sLogMessage);
                Itv2ServerHelper.WriteTraceLog(sLogMessage);
            }

            return bX;
        }
    }
}
