using System;
using BRAVEBEX.Enterprise.DALROMEX.ServerComponent.Itv2BusinessLayer.Handlers;
using ITV2ProtocolLibrary;

namespace BRAVEBEX.Enterprise.DALROMEX.ServerComponent.Itv2EventArguments
{
    /// <summary>
    /// Carries the result of handling one ITV2 message, together with the identifier of the command
    /// that produced it. Both properties are set only through the constructor, which takes the
    /// identifier first and the result second.
    /// </summary>
    internal class BusinessLogicOperationCompletedEventArgs : EventArgs
    {
        internal MessageHandlingReturnType ReturnValue { get; private set; }
        internal Itv2ProtocolCommonDefinition CommandIdentifier { get; private set; }

        internal BusinessLogicOperationCompletedEventArgs(Itv2ProtocolCommonDefinition commandIdentifier, MessageHandlingReturnType returnValue)
        {
            ReturnValue = returnValue;
            CommandIdentifier = commandIdentifier;
        }
    }
}
