using System;
using System.Configuration;
using System.Configuration.Install;
using System.Diagnostics;
using System.Globalization;
using System.ServiceProcess;
using System.Text;
using System.Reflection;
using System.Collections.Specialized;
using LanneDex.CrossFire.Common.ClientInterfaceLayer;
using LanneDex.CrossFire.Common.Core;
using BRAVEBEX.Enterprise.Server.OTISElevatorElevatorDriver;


namespace OTISElevatorDriverService
{
    public partial class WindowsService : ServiceBase
    {
        private ErrorLogger _traceLogger;
        /// <summary>
        /// Serializes OnStart, both timer callbacks, OnStop and StartProcess. Monitor locks are
        /// re-entrant, so StartProcess can take this lock again while ConnectToServer already holds
        /// it.
        /// </summary>
        private object _lockObject = new object();
        /// <summary>
        /// Set only at the end of StartProcess, after Connect returns without throwing. Once it is
        /// true, ConnectToServer does nothing.
        /// </summary>
        private bool _loaded;
        private System.Threading.Timer _commTimer;
        private System.Threading.Timer _checkServiceTimer;

        private ServerComponent _driverInstance;

        public WindowsService()
        {
            InitializeComponent();
        }

        protected override void OnStart(string[] args)
        {
            lock (_lockObject)
            {
                try
                {
                    NameValueCollection settings = ConfigurationManager.AppSettings;
                    if (settings != null && settings.Count > 0)
                    {
                        foreach (string key in settings.AllKeys)
                        {
                            // Only the first key named exactly LaunchDebugger is examined.
                            // string.Equals is ordinal and case-sensitive, so the value must be
                            // exactly "1".
                            if (key.Equals("LaunchDebugger"))
                            {
                                if (settings[key].Equals("1"))             // 1 is debug enabled, any other values mean no debug
                                {
                                    Debugger.Launch();
                                }
                                break;
                            }
                        }
                    }

                    // Starts false, so a server service that is missing from the list counts the
                    // same as one that is not running.
                    bool serverComponentFrameWorkIsRunning = false;   // Variable to check whether server is up and running
                    // Get all the services running on the system
                    foreach (ServiceController sc in ServiceController.GetServices())
                    {
                        // Check service name

                        if (sc.ServiceName == "CrossFireServerComponentFramework")
                        {
                            if (sc.Status == ServiceControllerStatus.Running)
                            {
                                serverComponentFrameWorkIsRunning = true;
                                break;
                            }
                            
                        }
                    }
                    // Both timers fire at once (due time 0). The connect attempt repeats every
                    // second, and the server status check repeats every 20 seconds.
                    if (serverComponentFrameWorkIsRunning == true)  //Server is running then proceed
                    {
                        // Connect to the server
                        _commTimer = new System.Threading.Timer(new System.Threading.TimerCallback(ConnectToServer), null, 0, 1000);    // 1000 milliseconds =1

                        // Timer to check the status of the CrossFire server
                        _checkServiceTimer = new System.Threading.Timer(new System.Threading.TimerCallback(CheckServer), null, 0, 20000);

                    }
                    else //Server is not running
                    {
                        // With no running server service there is nothing to connect to, so the
                        // service stops itself.
                        Stop();
                    }
                }
                catch (Exception ex)
                {
                    // Exceptions are only traced, so OnStart still returns normally to the Service
                    // Control Manager.
                    Trace.WriteLine("OTISElevatorDriverWindowsService.OnStart got exception as " + ex.Message);
                }
            }
        }


        /// <summary>
        /// Runs when the logger reports a trace level change. Only static TraceSwitch fields
        /// declared directly on the driver's type are considered. The assembly full name must match
        /// exactly, and switches are matched by DisplayName.
        /// </summary>
        private void TraceSwitchEventHandler(string assemblyName, string switchName, int level)
        {
            try
            {
                // Requests that arrive before StartProcess assigns the driver, or after OnStop
                // clears it, are ignored.
                if (_driverInstance != null)
                {
                    System.Type driverType = _driverInstance.GetType();

                    if (driverType.Assembly.FullName == assemblyName)
                    {
                        //iterate through all the fields of the class to find the one with the TraceSwitch type
                        foreach (System.Reflection.FieldInfo field in driverType.GetFields(System.Reflection.BindingFlags.DeclaredOnly | System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.Static | System.Reflection.BindingFlags.GetField))
                        {
                            if (field.FieldType == typeof(System.Diagnostics.TraceSwitch))
                            {
                                TraceSwitch traceSwitch = null;
                                //get the value of the static field by invoking the static member
                                try
                                {
                                    // The target is null because the field is static.
                                    traceSwitch = (System.Diagnostics.TraceSwitch)driverType.InvokeMember(field.Name, BindingFlags.GetField | BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic, null, null, null);
                                }
                                catch (System.Exception)
                                {
                                    throw;
                                }

                                if (traceSwitch != null)
                                {
                                    if (traceSwitch.DisplayName == switchName)
                                    {
                                        // The TraceSwitch Level setter throws for a value outside
                                        // TraceLevel, and the outer catch traces it.
                                        traceSwitch.Level = (TraceLevel)level;
                                    }
                                }
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                Trace.WriteLine("OTISElevatorDriverWindowsService.TraceSwitchEventHandler got exception as " + ex.Message);
            }
        }
        /// <summary>
        /// Function to connect device driver to CrossFire server. 
        /// This function is called by a timer, which keep on attempting to connect from the server until its connected
        /// </summary>
        /// <param name="state"></param>
        private void ConnectToServer(Object state)
        {
            lock (_lockObject)
            {
                try
                {
                    // Ticks that were queued before the timer was disposed find _loaded set and
                    // return.
                    if (!_loaded)
                    {
                        // A false result leaves the timer running, so the connection is tried
                        // again one second later.
                        if (ClientServerConnection.Instance.ConnectToServer())
                        {
                            ClientServerConnection.Instance.HeartBeat = true;
                            ClientServerConnection.LostServerCommunication += ClientServerConnection_LostServerCommunication;
                            // Stops the one-second retries. StartProcess then runs while this lock
                            // is still held.
                            _commTimer.Dispose();
                            StartProcess();
                        }
                    }
                }
                catch (Exception ex)
                {
                    Trace.WriteLine("OTISElevatorDriverWindowsService.ConnectToServer got exception as " + ex.Message);
                }
            }
        }
        /// <summary>
        /// Function to check CrossFire server service is running or not
        /// This function is called by a timer every 20 seconds
        /// </summary>
        /// <param name="state"></param>
        private void CheckServer(Object state)
        {
            lock (_lockObject)
            {
                try
                {
                    // Starts true, unlike in OnStart. A server service that is missing from the
                    // list does not stop this one.
                    bool serverComponentFrameWorkIsRunning = true;       // Variable to check whether server is up and running

                    // Get all the services running on the system
                    foreach (ServiceController sc in ServiceController.GetServices())
                    {
                        // Check service name

                        if (sc.ServiceName == "CrossFireServerComponentFramework")
                        {
                            // Any status other than Running, including StartPending or Paused,
                            // stops this service.
                            if (sc.Status != ServiceControllerStatus.Running)
                            {
                                serverComponentFrameWorkIsRunning = false;
                            }
                            // The search ends at the first matching service, whatever its status.
                            break;
                        }
                    }
                    if (serverComponentFrameWorkIsRunning == false)
                    {
                        Stop();
                    }

                }
                catch (Exception ex)
                {
                    Trace.WriteLine("OTISElevatorDriverWindowsService.CheckServer got exception as " + ex.Message);
                }
            }
        }



        /// <summary>
        /// Event if there is a communication problem with the CrossFire server from client side
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void ClientServerConnection_LostServerCommunication(object sender, EventArgs e)
        {
            // Stops the service, which releases the driver and connection and reports the stop
            // to the Service Control Manager.
            Stop();
        }

        /// <summary>
        /// Releases the logger, the check timer, the driver and then the server connection, in that
        /// order. The timer and driver fields are set to null so a later call skips them.
        /// </summary>
        protected override void OnStop()
        {
            // Stop the service        
            lock (_lockObject)
            {
                try
                {
                    // Remove the error logger trace event
                    if (_traceLogger != null)
                    {
                        _traceLogger.Dispose();
                    }
                    // Remove the CrossFire server check timer
                    if (_checkServiceTimer != null)
                    {
                        _checkServiceTimer.Dispose();
                        _checkServiceTimer = null;
                    }
                    // Stop the driver
                    if (_driverInstance != null)
                    {
                        _driverInstance.Shutdown();
                        _driverInstance = null;
                    }
                    // Remove the Server connection
                    ClientServerConnection.Instance.Dispose();

                }
                catch (Exception ex)
                {
                    Trace.WriteLine("OTISElevatorDriverWindowsService.OnStop got exception as " + ex.Message);
                }
            }
        }
        #region Start Service
        /// <summary>
        /// Function start service which is called after connection with the CrossFire server
        /// </summary>
        private void StartProcess()
        {
            lock (_lockObject)
            {
                try
                {
                    // Get the instance of the error logger
                    _traceLogger = new ErrorLogger(true);
                    // Add the trace switch event
                    _traceLogger.TraceLevelUpdatedEvent += new ErrorLogger.TraceLevelUpdatedEventHandler(TraceSwitchEventHandler);
                    // Add the unhanlded execption event

                    AppDomain.CurrentDomain.UnhandledException += UnhandledExceptionEventHandler;
                    // Get the instance of the driver
                    _driverInstance = ElevatorDriver.Instance;
                    // Connect the driver
                    _driverInstance.Connect();

                    // Reached only when Connect returns without throwing.
                    _loaded = true;
                }
                catch (Exception ex)
                {
                    Trace.WriteLine("OTISElevatorDriverWindowsService.StartProcess got exception as " + ex.Message);
                    Stop();
                }
            }
        }
        #endregion
        #region Unhandled exception

        /// <summary>
        /// Writes the exception and every inner exception to the Application event log, then stops
        /// the service.
        /// </summary>
        public void UnhandledExceptionEventHandler(object sender, UnhandledExceptionEventArgs e)
        {
            // The format string has no placeholders, so this is just the fixed source name.
            string sourceName = string.Format(CultureInfo.InvariantCulture, "OTISElevator.Server");
            StringBuilder errMsg =
         new StringBuilder("\r\n\r\nUnhandledException logged by UnhandledExceptionModule.dll:\r\n\r\nappId=");
            // Retrieve AppId
            string appId = (string)AppDomain.CurrentDomain.GetData(".appId");
            // When no ".appId" data is set, the message keeps an empty "appId=".
            if (appId != null)
            {
                errMsg.Append(appId);
            }

            Exception currentEx = null;
            Exception logEx = null;
            currentEx = (Exception)e.ExceptionObject;

            if (currentEx != null)
            {
                logEx = currentEx;
            }

            // Walks the InnerException chain from outermost to innermost. Each level appends its
            // type, message and stack trace.
            while (logEx != null)
            {
                errMsg.AppendFormat("\r\n\r\ntype={0}\r\n\r\nmessage={1}\r\n\r\nstack=\r\n{2}\r\n\r\n",
                     logEx.GetType().FullName, logEx.Message, logEx.StackTrace);
                logEx = logEx.InnerException;
            }

            EventLog eLog = new EventLog();
            // The source is registered on first use. Creating an event source needs administrative
            // rights.
            if (!EventLog.SourceExists(sourceName))
            {
                EventLog.CreateEventSource(sourceName, "Application");
            }
            eLog.Source = sourceName;
            eLog.WriteEntry(errMsg.ToString(), EventLogEntryType.Error);
            Stop();
        }
        #endregion
    }
}
