using System;

namespace ITV2ProtocolLibrary.Exceptions
{
    /// <summary>
    /// Represents an exception raised by ProtocolLayer
    /// </summary>
    public class InvalidProtocolDataException : ApplicationException
    {
        /// <summary>
        /// Initialises a new instance of InvalidProtocolDataException
        /// </summary>		
        public InvalidProtocolDataException()
        {
        }

        /// <summary>
        /// Initialises a new instance of InvalidProtocolDataException
        /// </summary>		
        public InvalidProtocolDataException(string exceptionMessage) : base(exceptionMessage)
        {
        }
    }
}
