/*
 * Maps protocol command types to factory delegates, so a dispatcher can obtain a fresh handler for
 * each incoming message. The constructor fills the map once. GetHandler looks a command up and
 * invokes its delegate, returning null when the command has none. Several commands share one
 * delegate. For example, all status requests, with or without RIO support, reach
 * StatusRequestHandler, while alarm, system, new-events and OEM identifier commands all reach
 * AlarmEventHandler.
 */
using System;
using System.Collections.Concurrent;

using GalaxyProtocolLibrary.Common;


namespace BRAVEBEX.Enterprise.Intrusion.Galaxy.Server.ServerComponent.BusinessLayer.Handlers
{
    internal class MessageHandlersFactory :IDisposable
    {
        /// <summary>
        /// Parameterless factory: each invocation builds a new handler, so no handler state carries
        /// over from one message to the next.
        /// </summary>
        internal delegate IHandler MessageDelegate();

        /// <summary>
        /// A concurrent dictionary, so lookups and further RegisterTypes calls from several threads
        /// need no extra lock.
        /// </summary>
        private readonly ConcurrentDictionary <CommandType, MessageDelegate> _registeredHandlers = new ConcurrentDictionary <CommandType, MessageDelegate>();

        internal MessageHandlersFactory()
        {
            // Registration runs in the constructor, so GetHandler works as soon as the factory
            // exists.
            RegisterTypes();
        }

        private IHandler CreateHandleForRequestForPanelId()
        {
            return new RequestForPanelIdHandler();
        }

        private IHandler CreateHandleForStatusRequest()
        {
            return new StatusRequestHandler();
        }

        private void RegisterTypes()
        {
            // The slot-format extended status request goes to the panel-id handler, which stores
            // the firmware version and panel model. Plain GetExtendedStatusRequest below goes to
            // the status handler instead.
            RegisterTypes(CommandType.GetExtendedStatusRequest_WithRIOSupport_SlotFormat, CreateHandleForRequestForPanelId);

            RegisterTypes(CommandType.GetZoneStatusRequest_WithRioSupport, CreateHandleForStatusRequest);
            RegisterTypes(CommandType.GetRezoneStatusRequest_WithRioSupport, CreateHandleForStatusRequest);
            RegisterTypes(CommandType.GetOutStatusRequest_WithRioSupport, CreateHandleForStatusRequest);
            RegisterTypes(CommandType.GetPartitionFlagStatusRequest_WithRioSupport, CreateHandleForStatusRequest);
            RegisterTypes(CommandType.GetMSLineStatusRequest_WithRioSupport, CreateHandleForStatusRequest);
            RegisterTypes(CommandType.GetAreaStatusRequest_WithRioSupport, CreateHandleForStatusRequest);
            RegisterTypes(CommandType.GetRIOFaultRequest_WithRioSupport, CreateHandleForStatusRequest);

            RegisterTypes(CommandType.GetRezoneStatusRequest, CreateHandleForStatusRequest);
            RegisterTypes(CommandType.GetPartitionFlagStatusRequest, CreateHandleForStatusRequest);
            RegisterTypes(CommandType.GetOutStatusRequest, CreateHandleForStatusRequest);
            RegisterTypes(CommandType.GetAreaStatusRequest, CreateHandleForStatusRequest);
            RegisterTypes(CommandType.GetMSLineStatusRequest, CreateHandleForStatusRequest);
            RegisterTypes(CommandType.GetRIOFaultRequest, CreateHandleForStatusRequest);
            RegisterTypes(CommandType.GetExtendedStatusRequest, CreateHandleForStatusRequest);

            RegisterTypes(CommandType.RioSwitchInformationProgramming, CreateHandleForRioSwitchInformationProgramming);
            RegisterTypes(CommandType.AreaInformationProgramming, CreateHandleForAreaInformationProgramming);
            RegisterTypes(CommandType.ZoneInformationProgramming, CreateHandleForZoneInformationProgramming);
            RegisterTypes(CommandType.OutputInformationProgramming, CreateHandleForOutputInformationProgramming);
            RegisterTypes(CommandType.UserInformationProgramming, CreateHandleForUserInformationProgramming);
            RegisterTypes(CommandType.AlarmEvent, CreateHandleForAlarmEvent);
            RegisterTypes(CommandType.SystemEvent, CreateHandleForAlarmEvent);
            // Event lines on the alarm channel are queued under the command they answer.
            RegisterTypes(CommandType.NewEventsCommand, CreateHandleForAlarmEvent);
            RegisterTypes(CommandType.OEMIdentifierCommand, CreateHandleForAlarmEvent);
        }

        private IHandler CreateHandleForUserInformationProgramming()
        {
            return new UserInformationProgrammingHandler();
        }       

        private IHandler CreateHandleForOutputInformationProgramming()
        {
            return new OutputInformationProgrammingHandler();
        }

        private IHandler CreateHandleForZoneInformationProgramming()
        {
            return new ZoneInformationProgrammingHandler();
        }

        private IHandler CreateHandleForAreaInformationProgramming()
        {
            return new AreaInformationProgrammingHandler();
        }

        private IHandler CreateHandleForRioSwitchInformationProgramming()
        {
            return new RioSwitchInformationProgrammingHandler();
        }

        private IHandler CreateHandleForAlarmEvent()
        {
            return new AlarmEventHandler();
        }

        /// <summary>
        /// TryAdd keeps the first delegate registered for a command. A later call with the same id
        /// returns false, which is ignored, so a registration cannot be replaced this way.
        /// </summary>
        internal void RegisterTypes(CommandType id, MessageDelegate message)
        {
            _registeredHandlers.TryAdd(id, message);
        }

        /// <summary>
        /// Invokes the stored delegate on each call, returning a new handler instance. An
        /// unregistered command yields null, which callers must check before calling Handle.
        /// </summary>
        internal IHandler GetHandler(CommandType id)
        {
            MessageDelegate registeredMessage;
            if (_registeredHandlers.TryGetValue(id, out registeredMessage))
            {
                return registeredMessage();
            }

            return null;
        }

        public void Dispose()
        {
        }
    }
}
