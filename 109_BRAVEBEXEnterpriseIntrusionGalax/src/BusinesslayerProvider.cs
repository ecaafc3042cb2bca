/*
 * Routes a decoded panel response to the handler that MessageHandlersFactory returns for its
 * command type, and passes back that handler's result. Disposing the provider disposes the
 * factory.
 */
using System;
using System.Collections.Generic;
using GalaxyProtocolLibrary.Common;
using BRAVEBEX.Enterprise.Intrusion.Galaxy.Server.ServerComponent.BusinessLayer;
using BRAVEBEX.Enterprise.Intrusion.Galaxy.Server.ServerComponent.BusinessLayer.Handlers;

namespace BRAVEBEX.Enterprise.Intrusion.Galaxy.Server.ServerComponent
{
    /// <summary>
    /// This class provides entrypoint to  messagehandler<see cref="IHandler"/> to process response.  
    /// </summary>
    internal class BusinesslayerProvider : IDisposable
    {
        private readonly MessageHandlersFactory _messageHandlerFactory;

        internal BusinesslayerProvider()
        {
            _messageHandlerFactory = new MessageHandlersFactory();
        }

		/// <summary>
		/// Returns MessageHandlingReturnType.Default when values is null, without consulting the
		/// factory, or when no handler exists for the command. Otherwise it returns whatever Handle
		/// returns.
		/// </summary>
		internal MessageHandlingReturnType ProcessData(CommandType commandIdentifier, GalaxyLocalPanel galaxyPanel, Dictionary<string, object> values)
        {
            if (values != null)
            {
                var handler = _messageHandlerFactory.GetHandler(commandIdentifier);
                if (handler != null)
                {
                    return handler.Handle(galaxyPanel, values);
                }
            }
            return MessageHandlingReturnType.Default;
        }

        public void Dispose()
        {
            _messageHandlerFactory.Dispose();
        }
    }
}
