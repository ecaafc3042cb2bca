using System;
using System.Diagnostics;
using System.Globalization;
using System.IO;
using System.Xml;
using LanneDex.CrossFire.Common.ClientInterfaceLayer;
using LanneDex.CrossFire.Common.Core;
using LanneDex.CrossFire.Common.DataServiceLayer;


namespace BRAVEBEX.Enterprise.DALROMEX.ServerComponent
{
    /// <summary>
    /// Server helper Class to the ITV2 Server Component Class
    /// </summary>
    public class NeoServerHelper
    {
        /// <summary>
        /// A method to print logs as per the test switch value 
        /// </summary>
        /// <param name="messageToLog">Message which is to be logged</param>
        public static void WriteTraceLog(string messageToLog)
        {
            // Tracing is skipped entirely until the switch is set.
            if (Itv2ServerComponent.DalromexTraceSwitch == null)
            {
                return;
            }
            switch (Itv2ServerComponent.DalromexTraceSwitch.Level)
            {
                case TraceLevel.Off:
                    break;

                case TraceLevel.Error:
                    break;

                case TraceLevel.Warning:
                    break;

                case TraceLevel.Info:
                    break;

                // Only the Verbose level writes the message; every lower level drops it.
                case TraceLevel.Verbose:
                    Trace.WriteLine(messageToLog);
                    break;

                default:
                    return;
            }
        }

        /// <summary>
        /// Writes the specified string into the error log.
        /// </summary>
        /// <param name="errorMessage">Message to be written</param>
        public static void WriteErrorLog(string errorMessage)
        {
            Itv2ServerComponent.ErrorHandler.WriteLogEntry(errorMessage, EventLogEntryType.Error);
        }

        /// <summary>
        /// Method used to send the server component system notifications
        /// </summary>
        /// <param name="dso">DSO object</param>
        /// <param name="eventArgs">EventArgs object</param>
        /// <returns>Server Result object</returns>
        public static ServerResult SendNotification(DataServiceObject dso, EventArgs eventArgs)
        {
            // The trailing true is passed to the Notify call as its third argument, after the DSO
            // and event args.
            ServerResult serverResult = ClientServerConnection.Instance.ServiceRequest(
                typeof(IClientInterfaceEngine).FullName, "Notify", new object[] { dso, eventArgs, true });

            // A fault and an exception are traced independently, so both may be logged for one
            // call. The result is returned either way, and callers must check it themselves.
            if (serverResult.Fault != null)
            {
                NeoServerHelper.WriteTraceLog(serverResult.Fault.ToString());
            }

            if (serverResult.Exception != null)
            {
                NeoServerHelper.WriteTraceLog(serverResult.Exception.Message);
            }

            return serverResult;
        }

        public static object GetKeyValueFromConfigFile(string keyName)
        {
            object value = null;
            try
            {
                string baseDirPath = AppDomain.CurrentDomain.BaseDirectory;
                // The lowercase check makes the match case-insensitive, so a base directory
                // already ending in ServerComponents\ is used as it is. Any other base gets
                // "\ServerComponents" appended, and the config file is then looked up inside that
                // folder.
                if (!baseDirPath.ToLower().EndsWith(@"servercomponents\"))
                {
                    baseDirPath = baseDirPath + "\\ServerComponents";
                }

                // A null or empty key, or a missing ITV2Configuration.xml, returns null without
                // logging anything.
                if (!String.IsNullOrEmpty(keyName) && File.Exists(baseDirPath + "\\ITV2Configuration.xml"))
                {
                    //Retrieves the details of required key from ITV2 Configuration file.
                    XmlDocument xmlDoc = new XmlDocument();
                    // With no resolver, external DTDs and entities referenced by the file are not
                    // fetched while loading.
                    xmlDoc.XmlResolver = null;
                    xmlDoc.Load(baseDirPath + "\\ITV2Configuration.xml");

                    XmlNode node = null;
                    XmlNodeList addNodes = xmlDoc.SelectNodes("configuration/appSettings/add");
                    if (addNodes != null)
                    {
                        foreach (XmlNode candidate in addNodes)
                        {
                            // The key comparison is exact and case-sensitive. The first matching
                            // add element wins, and later duplicates are ignored.
                            if (candidate.Attributes != null && candidate.Attributes["key"] != null && candidate.Attributes["key"].Value == keyName)
                            {
                                node = candidate;
                                break;
                            }
                        }
                    }
                    if (node != null && node.Attributes != null)
                    {
                        // GetNamedItem returns null when the matched add element has no value
                        // attribute, so reading Value throws. The catch below logs that, and the
                        // method returns null.
                        value = node.Attributes.GetNamedItem("value").Value;
                        return value;
                    }
                }
            }
            catch (Exception exp)
            {
                string expMessage = String.Format(CultureInfo.InvariantCulture, "Exception:  NeoServerHelper.GetKeyValueFromConfigFile().  Exception Details: {0}", exp.Message);
                NeoServerHelper.WriteErrorLog(expMessage);
                NeoServerHelper.WriteTraceLog(expMessage);
            }
            return value;
        }

        /// <summary>
        /// Method to logically separates values within a string, char or numeric data type.
        /// </summary>
        /// <param name="size">The size of array</param>
        /// <returns>Returns the array with specifed size and blanks within array location</returns>
        public static byte[] GetArrayWithBlanks(int size)
        {
            byte[] bytes = null;
            // A negative size throws here, before the try block, so the caller sees the exception.
            // A size of zero returns an empty array.
            bytes = new byte[size];

            try
            {
                // Every byte is set to 0x20, so a buffer of 4 becomes 20 20 20 20.
                for (int i = 0; i < size; ++i)
                {
                    //0x20
                    bytes[i] = 0x20;
                }
            }
            catch (Exception exp)
            {
                string expMessage = String.Format(CultureInfo.InvariantCulture, "Exception:  NeoServerHelper.GetArrayWithBlanks().  Exception Details: {0}", exp.Message);
                NeoServerHelper.WriteErrorLog(expMessage);
                NeoServerHelper.WriteTraceLog(expMessage);
            }
            return bytes;
        }
    }
}
