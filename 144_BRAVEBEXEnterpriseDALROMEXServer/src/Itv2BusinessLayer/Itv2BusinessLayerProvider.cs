/*
 * Routes an incoming ITV2 command to the handler that the factory supplies for its identifier, and
 * returns that handler's result. When no handler exists or the handler throws, it returns
 * MessageHandlingReturnType.Default instead. Dispose passes disposal on to the factory, so the
 * factory lives as long as this provider.
 */
using System;
using System.Collections.Generic;
using BRAVEBEX.Enterprise.DALROMEX.ServerComponent.Itv2BusinessLayer.Handlers;
using BRAVEBEX.Enterprise.DALROMEX.ServerComponent.Itv2BusinessLayer.Models;
using ITV2ProtocolLibrary;
using BRAVEBEX.Enterprise.DALROMEX.ServerComponent.ServerComponentHelpers;

namespace BRAVEBEX.Enterprise.DALROMEX.ServerComponent.Itv2BusinessLayer
{
    internal class Itv2BusinesslayerProvider : IDisposable
    {
        private readonly MessageHandlersFactory _messageHandlerFactory;

        internal Itv2BusinesslayerProvider()
        {
            _messageHandlerFactory = new MessageHandlersFactory();
        }

        internal MessageHandlingReturnType ProcessData(Itv2ProtocolCommonDefinition commandIdentifier, Itv2LocalPanel itv2Panel,
                                                       Dictionary<string, object> values)
        {
            // A null handler is not treated as an error; it simply leads to the Default result at
            // the end.
            IHandler handlingObject = _messageHandlerFactory.GetHandler(commandIdentifier);
            
            try
            {
                if (handlingObject != null)                
                    return handlingObject.Handle(itv2Panel, values);                
            }
            catch (Exception ex)
            {
                // An exception from Handle is logged against the panel name and swallowed, so the
                // caller gets Default instead of the exception.
                Utility.LogException(ex, "Itv2BusinesslayerProvider : ProcessData()", itv2Panel.Name);
            }

            return MessageHandlingReturnType.Default;
        }


        #region IDisposable Members

        public void Dispose()
        {
            _messageHandlerFactory.Dispose();
        }

        #endregion
    }
}
