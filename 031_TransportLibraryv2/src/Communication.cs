using System;

namespace TransportLibrary.v2
{
    /// <summary>
    /// Common base of every server and client connection in this library. The callbacks are plain
    /// delegate fields, so a caller may either assign one handler or add several with +=.
    /// </summary>
    public abstract class Communication
    {
        /// <summary>
        /// Raised with the connection or server on which the error happened. Errors are reported
        /// here rather than thrown to the caller.
        /// </summary>
        public Action<Communication, TransportLibraryException> ErrorOccured;

        /// <summary>
        /// Raised with the connection the bytes came from, the bytes and their count. A server
        /// raises its own DataReceived for the clients it created.
        /// </summary>
        public Action<ClientConnection, byte[], int> DataReceived;
    }
}
