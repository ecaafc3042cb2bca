using System;

namespace CommunicationManager
{
    /// <summary>
    /// Communication Manager Exception Class
    /// </summary>
    public class CommunicationManagerException : Exception
    {
        /// <summary>
        /// Constructor
        /// </summary>
        public CommunicationManagerException() { }
        /// <summary>
        /// Exception Constructor with Message
        /// </summary>
        /// <param name="message">Exception Message </param>
        public CommunicationManagerException(string message)
            : base(message) { }

        /// <summary>
        /// Excpetion Constructor with Message and Inner Exception
        /// </summary>
        /// <param name="message">Exception Message</param>
        /// <param name="e">Inner Excpetion </param>
        public CommunicationManagerException(string message, Exception e)
            : base(message, e) { }

        /// <summary>
        /// Additional Exception Information specified
        /// </summary>
        public string AdditionalExceptionInfo { get; set; }
    }
}
