using System;

namespace ITV2ProtocolLibrary.Exceptions
{
    /// <summary>
    /// Represents an exception raised by ProtocolLayer
    /// </summary>
    public class NotSupportedImplementation : ApplicationException
    {
        /// <summary>
        /// Initialises a new instance of NotSupportedImplementation
        /// </summary>		
        public NotSupportedImplementation()
        {
        }

        /// <summary>
        /// Initialises a new instance of NotSupportedImplementation
        /// </summary>		
        public NotSupportedImplementation(string exceptionMessage) : base(exceptionMessage)
        {
        }
    }
}
