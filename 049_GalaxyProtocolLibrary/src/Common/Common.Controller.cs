using System;
using System.Linq;
using System.Reflection;

namespace GalaxyProtocolLibrary.Common
{
    /// <summary>
    /// Information about an event reported by the panel
    /// </summary>
    public class EventInfo
    {
        /// <summary>
        /// Account Number
        /// </summary>
        public int AccountNumber
        {
            get;
            set;
        }
        /// <summary>
        /// Date & Time of the event
        /// </summary>
        public DateTime DateTime
        {
            get;
            set;
        }
        /// <summary>
        /// Null when it is not set. Leaving it unset cannot be told apart from a missing modifier.
        /// </summary>
        public string GroupModifier
        {
            get;
            set;
        }
        /// <summary>
        /// User as modifier describes for which user this event occured
        /// </summary>
        public string UserModifier
        {
            get;
            set;
        }
        /// <summary>
        /// Null when it is not set. Leaving it unset cannot be told apart from a missing modifier.
        /// </summary>
        public string PeripheralModifier
        {
            get;
            set;
        }
        /// <summary>
        /// Event Code
        /// </summary>
        public string EventCode
        {
            get;
            set;
        }
        /// <summary>
        /// Zone Number
        /// </summary>
        public string ZoneNumber
        {
            // Kept as text, so leading zeros stay as the panel sent them.
            get;
            set;
        }
        /// <summary>
        /// Event Message
        /// </summary>
        public string EventMessage
        {
            get;
            set;
        }
        /// <summary>
        /// identifier User/Zone
        /// </summary>
        public string Identifier
        {
            get;
            set;
        }
        /// <summary>
        /// message as that came from panel
        /// </summary>
        public string ActualMessage
        {
            get;
            set;
        }
        /// <summary>
        /// Type Z - ZONE EVENTS/ U-USER EVENTS/ A-AREA EVENTS
        /// </summary>
        public string Type
        {
            // Held as a string, not a char; a check must compare against "Z", "U" or "A".
            get;
            set;
        }
        /// <summary>
        /// message format controller id
        /// </summary>
        public int ControllerID
        {
            // Defaults to 0 when not set.
            get;
            set;
        }
    }
}
