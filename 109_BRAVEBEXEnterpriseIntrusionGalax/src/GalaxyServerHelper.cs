namespace BRAVEBEX.Enterprise.Intrusion.Galaxy.Server.ServerComponent
{
    using System;
    using System.Diagnostics;
    using System.Globalization;
    using System.IO;
    using LanneDex.CrossFire.Common.ClientInterfaceLayer;
    using LanneDex.CrossFire.Common.Core;
    using LanneDex.CrossFire.Common.DataServiceLayer;
    using System.Xml;
    /// <summary>
    /// Used to Define the commonly used methods in the Galaxy Server Component
    /// </summary>
    public class GalaxyServerHelper
    {
        #region Constants

        /// <summary>
        /// Property string for GalaxyTamperMessage
        /// </summary>
        public const string Property = "GalaxyTamperMessage";
        #endregion

        #region Methods

        /// <summary>
        /// Method to Write the Trace log
        /// </summary>
        /// <param name="messageToLog">The log message</param>
        public static void WriteTraceLog(string messageToLog)
        {
            // Writes only when the switch exists and is exactly Verbose. Any lower level, or a
            // switch not yet created, drops the message.
            if (GalaxyServerComponent.GalaxyTraceSwitch != null && GalaxyServerComponent.GalaxyTraceSwitch.Level.Equals(TraceLevel.Verbose))
            {
                Trace.WriteLine(messageToLog);
            }
        }

        /// <summary>
        /// Method to Write the Actions Trace log
        /// </summary>
        /// <param name="messageToLog">The log message</param>
        public static void WriteActionsTraceLog(string messageToLog)
        {
            if (GalaxyServerComponent.GalaxyActionTraceSwitch != null && GalaxyServerComponent.GalaxyActionTraceSwitch.Level.Equals(TraceLevel.Verbose))
            {
                Trace.WriteLine(messageToLog);
            }
        }

        /// <summary>
        /// Method to Write the Panel Communication Trace log
        /// </summary>
        /// <param name="messageToLog">The log message</param>
        public static void WriteCommunicationTraceLog(string messageToLog)
        {
            if (GalaxyServerComponent.GalaxyPanelCommTraceSwitch != null &&
                GalaxyServerComponent.GalaxyPanelCommTraceSwitch.Level.Equals(TraceLevel.Verbose))
            {
                Trace.WriteLine(messageToLog);
            }
        }

        /// <summary>
        /// Method to Write the Error log
        /// </summary>
        /// <param name="errorMessage">The error message</param>
        public static void WriteErrorLog(string errorMessage)
        {
            var erroHandler = GalaxyServerComponent.ErrorHandler;
            // Unlike the trace methods there is no null check, so this throws if ErrorHandler has
            // not been set.
            erroHandler.WriteLogEntry(errorMessage, EventLogEntryType.Error);
        }

        /// <summary>
        /// Method to Send the notification to all client connection within the application
        /// </summary>
        /// <param name="dso">The DestinationServerObject</param>
        /// <param name="eventArgs">EventArgs of Notify Command</param>
        /// <returns>Returns ServerResult</returns>
        public static ServerResult SendNotification(DataServiceObject dso, EventArgs eventArgs)
        {
            // The third argument true is passed to the Notify service as it stands. Faults and
            // exceptions are only traced, and the result goes back to the caller unchanged.
            var result = ClientServerConnection.Instance.ServiceRequest(
                typeof(IClientInterfaceEngine).FullName, 
                "Notify", 
                new object[] { dso, eventArgs, true });
            if (result.Fault != null)
            {
                WriteTraceLog(result.Fault.ToString());
            }

            if (result.Exception != null)
            {
                WriteTraceLog(result.Exception.Message);
            }

            return result;
        }
        /// <summary>
        /// for retrieving config values from config file
        /// </summary>
        /// <param name="keyName"></param>
        /// <returns></returns>
        public static object GetKeyValueFromConfigFile(string keyName)
        {
              
            object  objKeyValue=null;
            try
            {
                var path = AppDomain.CurrentDomain.BaseDirectory;
                // The base directory normally ends with a backslash. Appending with a leading
                // backslash gives a double separator, which Windows path APIs accept. The
                // ServerComponents folder is added unless the base already points at it.
                if(!path.EndsWith("ServerComponents\\"))
                    {
                        path = path +@"\ServerComponents";
                    }
                if (!string.IsNullOrEmpty(keyName))
                {
                    if (File.Exists(path + @"\GalaxyConfiguration.xml"))
                    {
                        XmlDocument configFileDoc = new XmlDocument();
                        configFileDoc.Load(path + @"\GalaxyConfiguration.xml");

                        // The key is put into the XPath expression as text. A key containing a
                        // single quote makes the expression invalid, and that failure is caught
                        // and logged below.
                        XmlNode nodeForKeyValue = configFileDoc.SelectSingleNode("configuration/appSettings/add[@key='" + keyName + "']");
                        if (nodeForKeyValue != null && nodeForKeyValue.Attributes != null)
                        {
                            // If the node has no value attribute, GetNamedItem returns null. The
                            // resulting exception is caught, and null is returned.
                            objKeyValue = nodeForKeyValue.Attributes.GetNamedItem("value").Value;
                            return objKeyValue;
                        }
                }
                    
                }
            }

            catch (Exception ex)
            {
                string information = string.Format(
                    CultureInfo.InvariantCulture,
                    "Exception:  GalaxyServerHelper.GetKeyValueFromConfigFile().  Exception Details: {0}",
                    ex.Message);
                GalaxyServerHelper.WriteErrorLog(information);
                GalaxyServerHelper.WriteTraceLog(information);
            }
            // Returns null for an empty key, a missing file, a missing key or any failure.
            // Otherwise it returns the attribute text as a string boxed in object.
            return objKeyValue;
        }

        /// <summary>
        /// Get byte array with blank values
        /// </summary>
        /// <param name="size">Size of byte array</param>
        /// <returns>returns a byte array with blank(' ') values</returns>
        public static byte[] GetArrayWithBlanks(int size)
        {
            byte[] returnArray = null;
            // A negative size throws here, outside the try block. A size of zero returns an empty
            // array.
            returnArray = new byte[size];
            try
            {
                for (int index = 0; index < size; index++)
                {
                    // Every byte is 0x20, the ASCII space.
                    returnArray[index] = Convert.ToByte(' ');
                }
            }
            catch (Exception ex)
            {
                string information = string.Format(
                    CultureInfo.InvariantCulture,
                    "Exception:  GalaxyServerHelper.GetArrayWithBlanks().  Exception Details: {0}",
                    ex.Message);

                GalaxyServerHelper.WriteErrorLog(information);
                GalaxyServerHelper.WriteTraceLog(information);
            }

            return returnArray;
        }
        #endregion
    }
}
