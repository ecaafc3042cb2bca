/*
 * Carries an object id, two message strings, primary and backup port strings and a boolean state
 * as an event payload marked for both binary and data-contract serialization.
 * ExtractWSNotification builds its notification only from the sender's OptimizedObject and this
 * class's full type name, so the payload properties are not passed to it.
 */
using System;
using System.Globalization;
using System.Runtime.Serialization;
using LanneDex.CrossFire.Common.Core;

namespace BRAVEBEX.Enterprise.Elevator.Jalvaro.Common.EventArgs
{
    [Serializable]
    [DataContract(Namespace = "BRAVEBEX.Enterprise.Elevator.Jalvaro.Common.EventArgs")]
    public sealed class SecureZoneEventArgs : System.EventArgs, IWSNotification
    {

        /// <summary>
        /// esObjectId is stored as ObjectId; the strings are kept as given, with no null or format
        /// checks on the port values.
        /// </summary>
        public SecureZoneEventArgs(int esObjectId,string secureMessage,string freeMessage,string portNumber,string backupPortNumber, bool state)
        {
            this.ObjectId = esObjectId;
            SecureMessage = secureMessage;
            FreeMessage = freeMessage;
            PortNumber = portNumber;
            BackupPortNumber = backupPortNumber;
            State = state;
        }

        [DataMember]
        public int  ObjectId { get; set; }

        [DataMember]
        public string SecureMessage { get; set; }
        
        [DataMember]
        public string FreeMessage { get; set; }

        [DataMember]
        public string PortNumber { get; set; }

        [DataMember]
        public string BackupPortNumber { get; set; }

        [DataMember]
        public bool State { get; set; }

        #region Implementation of IWSNotification

        public WSNotification ExtractWSNotification(INotifier sender, CultureInfo culture)
        {
            // A null sender gives a null notification instead of an exception, so callers must
            // handle null.
            if (sender == null)
            {
                return null;
            }

            return new WSNotification(sender.OptimizedObject, this.GetType().FullName);
        }

        #endregion
    }
}
