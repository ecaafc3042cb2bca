using System;
using System.Collections.Generic;
using TransportLibrary.v2;
using ProtocolInterface;
using System.Threading.Tasks;
using BRAVEBEX.Enterprise.Server.ConcurrentTaskLibrary;

namespace CommunicationManager
{
    /// <summary>
    /// This is kingpin class of communication which will have the responsibility of creating the communication channel for different device on the communication medium dynamically.
    /// It will have all public methods which can be seen as a rest api for communication.
    /// </summary>
    public class CommunicationManager
    {
        /// <summary>
        /// Volatile so the double-checked lock in Instance cannot hand out a partly built object.
        /// </summary>
        private static volatile CommunicationManager _currentInstance;
        private static readonly object _instanceLock = new object();
        private Dictionary<Guid, DeviceManager> _deviceManagerCollection;
        private QueuedTaskScheduler _taskSchedular;

        /// <summary>
        /// Indicates if trace is enabled for channels other than default
        /// </summary>
        public bool IsTraceEnabled { get; set; } = false;

        /// <summary>
        /// The scheduler is built once per process. The high-priority queue is stored in a static
        /// property that every channel uses to schedule its workers.
        /// </summary>
        private CommunicationManager()
        {
            // Int32.MaxValue is passed as the scheduler's concurrency limit.
            _taskSchedular = new QueuedTaskScheduler(TaskScheduler.Default, Int32.MaxValue);
            TaskSchedulerHighPriority = _taskSchedular.ActivateNewQueue(0);
        }

        /// <summary>
        /// Singleton object of communication manager
        /// </summary>
        public static CommunicationManager Instance
        {
            get
            {
                if (_currentInstance == null)
                {
                    lock (_instanceLock)
                    {
                        if (_currentInstance == null)
                        {                          
                            // The device collection is set here rather than in the constructor.
                            // Access to it is not locked.
                            _currentInstance = new CommunicationManager
                            {
                                _deviceManagerCollection = new Dictionary<Guid, DeviceManager>()
                            };
                        }
                    }
                }

                return _currentInstance;
            }
        }

        /// <summary>
        /// Task factory for the concurrent execution
        /// </summary>
        public static TaskScheduler TaskSchedulerHighPriority { get; private set; }
        /// <summary>
        /// This function should be used to create a device manager with the mentioned settings
        /// This should be the first function to call before attempting to create any communication channel
        /// </summary>
        /// <param name="panelSettings">The settings of the panel for which a device manager has to be created</param>
        public void InitializePanel(DeviceSettings panelSettings)
        {
            try
            {
                var device = new DeviceManager(panelSettings);
                // Initializing the same DeviceId again replaces its DeviceManager. The old
                // manager's channels are dropped first.
                if (!_deviceManagerCollection.ContainsKey(panelSettings.DeviceId))
                {
                    _deviceManagerCollection.Add(panelSettings.DeviceId, device);
                }
                else //When panel is initialised continuously , by mistake of user
                {
                    _deviceManagerCollection[panelSettings.DeviceId].DropAllChannels();
                    _deviceManagerCollection[panelSettings.DeviceId] = device;
                }

            }
            catch (Exception e)
            {
                throw new CommunicationManagerException("Unable to create device manager for this context", e)
                {
                    AdditionalExceptionInfo = e.Message
                };
            }
        }

        /// <summary>
        /// This function should be used for the connection to intiated with the provided device with the provided settings for the provided protocol
        /// </summary>
        /// <param name="deviceId">The device with which a channel is required</param>
        /// <param name="channelSettings">Comunication channel settings object which should have connection type as its constraint</param>
        /// <param name="protocolLayer">The implemented instance of protocol layer which this channel should use</param>
        /// <returns>ChannelId is returned for unique determination of channel</returns>
        public Guid CreateChannel(Guid deviceId, CommunicationChannelSettings channelSettings, IProtocolLayer protocolLayer)
        {
            if (!_deviceManagerCollection.ContainsKey(deviceId))
            {
                throw new CommunicationManagerException($"Unable to find the device with id {deviceId}");
            }
            return _deviceManagerCollection[deviceId].CreateChannel(channelSettings, protocolLayer);
        }

        /// <summary>
        /// This function should be used to disconnect the channel which was connected for the first time
        /// </summary>
        /// <param name="commandContext">channelId for the channel with which a device should be disconnected</param>
        public void DropChannel(IDictionary<string, object> commandContext)
        {
            FindDeviceManager(commandContext).DropChannel(commandContext);
        }

        /// <summary>
        /// This function should be used to kill the device manager with the mentioned device context
        /// </summary>
        /// <param name="commandContext">deviceId to identify the device manager</param>
        public void DropPanel(IDictionary<string, object> commandContext)
        {
            // Without a DeviceId this does nothing. With an unknown id, the dictionary lookup
            // throws KeyNotFoundException.
            if (commandContext != null && commandContext.ContainsKey("DeviceId"))
            {
                FindDeviceManager(commandContext).DropAllChannels();
                _deviceManagerCollection.Remove((Guid)commandContext["DeviceId"]);
            }
        }

        /// <summary>
        /// This function should be used to switch the channel with the mentioned context to blocking-mode
        /// </summary>
        /// <param name="commandContext">deviceId and channelId to identify the channel</param>
        public bool EnterBlockingMode(IDictionary<string, object> commandContext)
        {
            return FindDeviceManager(commandContext).EnterBlockingMode(commandContext);
        }

        /// <summary>
        /// This function should be used to switch the channel with the mentioned context from blocking-mode back to non-blocking mode
        /// </summary>
        /// <param name="commandContext">deviceId and channelId to identify the channel</param>
        public void ExitBlockingMode(IDictionary<string, object> commandContext)
        {
            FindDeviceManager(commandContext).ExitBlockingMode(commandContext);
        }

        /// <summary>
        /// This function should be used to execute a action present in protocol commands from the panel details provided in the command context
        /// </summary>
        /// <param name="action">Action in the protocol implemented which has to be executed</param>
        /// <param name="commandContext">deviceId and channelId to identify the channel and command parameters specified by numerical constants declared in panel protocol assembly</param>
        public void ExecuteAction(string action, IDictionary<string, object> commandContext)
        {
            FindDeviceManager(commandContext).ExecuteAction(action, commandContext);
        }

        /// <summary>
        /// Legacy method which will be eventually removed. For the current implementation, use the overload with IDictionary&lt;string,object&gt; 
        /// </summary>
        public void ExecuteAction(string action, Guid deviceId, Guid channelId, IDictionary<string, object> commandParameters)
        {
        }

        /// <summary>
        /// Should be used to dispatch a message on a channel in blocking mode. 
        /// </summary>
        public void DispatchMessage(IProtocolMessage message, Guid deviceId, Guid channelId)
        {
              // An unknown deviceId throws KeyNotFoundException, not
              // CommunicationManagerException.
              FindDeviceManager(deviceId).DispatchMessage(message,channelId);
        }

        private DeviceManager FindDeviceManager(IDictionary<string, object> commandContext)
        {
            if (commandContext == null || !commandContext.ContainsKey("DeviceId"))
            {
                throw new CommunicationManagerException("Communication Manager :: command context should contain the DeviceId.");
            }
            // The value stored under "DeviceId" must be a boxed Guid, or the cast throws.
            return _deviceManagerCollection[(Guid)commandContext["DeviceId"]];
        }
        
        private DeviceManager FindDeviceManager(Guid deviceId)
        {
            return _deviceManagerCollection[deviceId];
        }
    }
}
