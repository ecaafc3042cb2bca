/*
 * Runs a driver as a Windows service that waits for a server component framework before loading.
 * OnStart checks that the framework service is running and then starts two timers. One retries the
 * client-server connection every second and, once connected, loads and connects the driver through
 * StartProcess. The other polls the framework service every 20 seconds and stops this service if
 * that service is present but not running. OnStart, OnStop, StartProcess and both timer callbacks
 * take _lockObject, so they never overlap, and losing server communication runs the OnStop
 * cleanup.
 */
using System;
using System.Collections.Specialized;
using System.Configuration;
using System.Diagnostics;
using System.Globalization;
using System.Reflection;
using System.ServiceProcess;
using System.Text;
using System.Threading;
using LanneDex.CrossFire.Common.ClientInterfaceLayer;
using LanneDex.CrossFire.Common.Core;

namespace PelvoLia
{
    public partial class WindowsService : ServiceBase
    {
        /// <summary>
        /// Monitor locks are reentrant, so StartProcess can lock again while ConnectToServer
        /// already holds this lock.
        /// </summary>
        private object _lockObject = new object();
        private ErrorLogger _traceLogger = null;
        /// <summary>
        /// Set only after the driver connects; ConnectToServer checks it so that ticks already
        /// queued when its timer is disposed do nothing.
        /// </summary>
        private bool _loaded = false;
        /// <summary>
        /// Fires every 1000 ms from start until the first successful server connection, when
        /// ConnectToServer disposes it.
        /// </summary>
        private Timer _commTimer;
        /// <summary>
        /// Fires every 20000 ms to poll the framework service and is disposed in OnStop.
        /// </summary>
        private Timer _checkServiceTimer;
        /// <summary>
        /// Created in StartProcess and shut down in OnStop; TraceSwitchEventHandler reflects over
        /// its runtime type.
        /// </summary>
        private LanneDex.CrossFire.Common.Core.ServerComponent _driverInstance = null;

        public WindowsService()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Attached to AppDomain.UnhandledException in StartProcess; writes the full exception
        /// chain to the Application event log, then stops the service.
        /// </summary>
        public void UnhandledExceptionEventHandler(object sender, UnhandledExceptionEventArgs e)
        {
            // log the event to the windows event log
            string diagSource = string.Format(CultureInfo.InvariantCulture, "BelreRenElevator.Server");
            StringBuilder sb = new StringBuilder("\r\n\r\nUnhandledException logged by UnhandledExceptionModule.dll:\r\n\r\nappId=");
            // The .appId value is appended only when the domain has one; otherwise the text ends
            // right after "appId=".
            string appId = (string)AppDomain.CurrentDomain.GetData(".appId");
            if (appId != null)
                sb.Append(appId);

            Exception ex = null;
            ex = (Exception)e.ExceptionObject;
            // Walks the InnerException chain, so an exception wrapping one inner exception yields
            // two type/message/stack blocks, outermost first.
            while (ex != null)
            {
                sb.AppendFormat("\r\n\r\ntype={0}\r\n\r\nmessage={1}\r\n\r\nstack=\r\n{2}\r\n\r\n",
                    ex.GetType().FullName, ex.Message, ex.StackTrace);
                ex = ex.InnerException;
            }

            // Write an entry into the log
            EventLog evtLog = new EventLog();
            evtLog.Source = diagSource;
            // The source is registered under the Application log only when it does not exist yet,
            // before the entry is written.
            if (!EventLog.SourceExists(diagSource))
            {
                EventLog.CreateEventSource(diagSource, "Application");
            }
            evtLog.WriteEntry(sb.ToString(), EventLogEntryType.Error);
            this.Stop();  // Fatal exception, terminating process
        }

        /// <summary>
        /// Optionally attaches a debugger, then either arms both timers or stops at once if the
        /// framework service is not running.
        /// </summary>
        protected override void OnStart(string[] args)
        {
            lock (_lockObject)
            {
                try
                {
                    NameValueCollection appSettings = ConfigurationManager.AppSettings;

                    if (appSettings != null && appSettings.Count > 0)
                    {
                        string[] appSettingsKeyList = appSettings.AllKeys;
                        foreach (string appSettingKey in appSettingsKeyList)
                        {
                            // The key match is case-sensitive, and any value other than exactly
                            // "1" leaves the debugger off.
                            if (appSettingKey.Equals("LaunchDebugger"))
                            {
                                if (appSettings[appSettingKey].Equals("1"))
                                    Debugger.Launch();
                                break;
                            }
                        }
                    }
                    bool isServerComponentServiceUp = false;
                    ServiceController[] services = ServiceController.GetServices();
                    foreach (ServiceController controller in services)
                    {
                        // The framework service must both exist and be Running; a missing service
                        // and a stopped one both lead to Stop.
                        if (controller.ServiceName == "CrossFireServerComponentFramework" && controller.Status==ServiceControllerStatus.Running)
                        {
                            isServerComponentServiceUp = true;
                            break;
                        }
                    }
                    if (isServerComponentServiceUp)
                    {
                        // A due time of 0 makes both callbacks run at once on thread pool threads,
                        // where they wait on _lockObject until OnStart releases it.
                        _commTimer = new System.Threading.Timer(new TimerCallback(this.ConnectToServer), null, 0, 1000);
                        _checkServiceTimer = new Timer(new TimerCallback(this.CheckServer), null, 0, 20000);
                    }
                    else
                        this.Stop();
                }
                catch (Exception ex)
                {
                    Trace.WriteLine("BelreRenElevatorDriverWindowsService.OnStart got exception as " + ex.Message);
                }
            }
        }

        /// <summary>
        /// Releases the logger, the check timer, the driver and the shared client-server connection
        /// under the lock, so no timer callback runs midway; it is also called directly when server
        /// communication is lost.
        /// </summary>
        protected override void OnStop()
        {
            lock (_lockObject)
            {
                try
                {
                    if (_traceLogger != null)
                        _traceLogger.Dispose();
                    if (_checkServiceTimer != null)
                    {
                        _checkServiceTimer.Dispose();
                        // Clearing the field keeps a repeated OnStop call from disposing the timer
                        // again.
                        _checkServiceTimer = null;
                    }
                    if (_driverInstance != null)
                    {
                        _driverInstance.Shutdown();
                        // Clearing the field means a second OnStop, such as lost communication
                        // followed by a service stop, does not shut the driver down twice.
                        _driverInstance = null;
                    }
                    // Disposes the shared ClientServerConnection.Instance that ConnectToServer
                    // connected.
                    ClientServerConnection.Instance.Dispose();
                }
                catch (Exception ex)
                {
                    Trace.WriteLine("BelreRenElevatorDriverWindowsService.OnStop got exception as " + ex.Message);
                }
            }
        }

        //starts the driver
        private void StartProcess()
        {
            // Runs only from ConnectToServer after a successful server connection, with the lock
            // already held.
            lock (_lockObject)
            {
                try
                {
                    _traceLogger = new ErrorLogger(true);
                    // Trace level changes reported by the logger are passed on to the driver's
                    // TraceSwitch fields through TraceSwitchEventHandler.
                    _traceLogger.TraceLevelUpdatedEvent += new ErrorLogger.TraceLevelUpdatedEventHandler(TraceSwitchEventHandler);
                    // The unhandled-exception handler is attached only here, so exceptions raised
                    // before the driver starts loading are not logged by it.
                    AppDomain.CurrentDomain.UnhandledException += new UnhandledExceptionEventHandler(this.UnhandledExceptionEventHandler);

                    // The concrete driver is created and held through its ServerComponent base
                    // type, then Connect is called on it.
                    _driverInstance = new BRAVEBEX.Elevator.ServerComponent.ElleTia.ElleTia();
                    _driverInstance.Connect();
                    // _loaded stays false if construction or Connect throws, and the service then
                    // stops, as the connection retry timer is already disposed.
                    _loaded = true;
                }
                catch (Exception ex)
                {
                    Trace.WriteLine("BelreRenElevatorDriverWindowsService.StartProcess got exception as " + ex.Message);
                    this.Stop();
                }
            }
        }

        //EventHandler for userSwitch modifications and level changes        
        private void TraceSwitchEventHandler(string assemblyName, string switchName, int level)
        {
            // Acts only when the event names the driver's own assembly; it then reads each static
            // TraceSwitch field declared on the driver type and sets the one whose DisplayName
            // equals switchName.
            try
            {
                if (_driverInstance != null)
                {
                    Type driverType = _driverInstance.GetType();
                    if (driverType.Assembly.FullName == assemblyName)
                    {
                        // DeclaredOnly limits the search to fields declared on the driver's own
                        // class, public and non-public alike, leaving out inherited ones.
                        FieldInfo[] fieldList = driverType.GetFields(BindingFlags.Static | BindingFlags.Public |
                            BindingFlags.NonPublic | BindingFlags.GetField | BindingFlags.DeclaredOnly);

                        TraceSwitch driverTraceSwitch;
                        foreach (FieldInfo fieldInfo in fieldList)
                        {
                            if (fieldInfo.FieldType == typeof(TraceSwitch))
                            {
                                driverTraceSwitch = null;
                                try //trying to get value of the static field            
                                {
                                    // The target is null because the field is static; its value is
                                    // read by name through reflection.
                                    driverTraceSwitch = (TraceSwitch)driverType.InvokeMember(fieldInfo.Name,
                                        BindingFlags.Static | BindingFlags.Public |
                                        BindingFlags.NonPublic | BindingFlags.GetField, null, null, null);
                                }
                                catch (Exception)
                                {
                                    throw;
                                }

                                if (driverTraceSwitch != null && driverTraceSwitch.DisplayName == switchName)
                                    driverTraceSwitch.Level = (TraceLevel)level;
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                Trace.WriteLine("BelreRenElevatorDriverWindowsService.TraceSwitchEventHandler got exception as " + ex.Message);
            }
        }

        //tries to connect to the server
        private void ConnectToServer(object state)
        {
            // When ConnectToServer on the shared connection returns false, nothing changes and the
            // next tick tries again a second later.
            lock (_lockObject)
            {
                try
                {
                    if (!_loaded)
                    {
                        if (ClientServerConnection.Instance.ConnectToServer())
                        {
                            //mark to for server component heartbeating
                            ClientServerConnection.Instance.HeartBeat = true;
                            // LostServerCommunication is a static event, so the handler is
                            // attached through the class.
                            ClientServerConnection.LostServerCommunication += new EventHandler(ClientServerConnection_LostServerCommunication);
                            // Disposing the timer inside its own callback stops later ticks.
                            _commTimer.Dispose();
                            //now that we are connected to the server - we can start the component
                            StartProcess();
                        }
                    }
                }
                catch (Exception ex)
                {
                    Trace.WriteLine("BelreRenElevatorDriverWindowsService.ConnectToServer got exception as " + ex.Message);
                }
            }
        }

        /// <summary>
        /// Every 20 seconds, stops this service when the framework service is found in any state
        /// other than Running; if it is Running or not installed, nothing happens.
        /// </summary>
        private void CheckServer(object state)
        {
            lock (_lockObject)
            {
                try
                {
                    bool isServerComponentServiceUp = false;
                    ServiceController[] services = ServiceController.GetServices();
                    foreach (ServiceController controller in services)
                    {
                        if (controller.ServiceName == "CrossFireServerComponentFramework")
                        {
                            // The flag is set only in the else branch, so for example a Stopped or
                            // StopPending status sets it and leads to Stop.
                            if (controller.Status == ServiceControllerStatus.Running)
                                break;
                            else
                            {
                                isServerComponentServiceUp = true;
                                break;
                            }
                        }
                    }
                    if (isServerComponentServiceUp)
                        this.Stop();
                }
                catch (Exception ex)
                {
                    Trace.WriteLine("BelreRenElevatorDriverWindowsService.CheckServer got exception as " + ex.Message);
                }
            }
        }

        /// <summary>
        /// Raised when the shared connection loses the server; it calls OnStop directly, which
        /// releases the driver and the connection without calling Stop.
        /// </summary>
        private void ClientServerConnection_LostServerCommunication(object sender, EventArgs e)
        {
            OnStop();
        }
    }
}
