/*
 * Bundles a user name, a password and a list of object ids as serializable event data, and
 * produces a WSNotification from the sender and its own type name.
 */
namespace BRAVEBEX.Enterprise.DALROMEX.RENBELIXEventArgs
{
    using System;
    using System.Collections.Generic;
    using System.Runtime.Serialization;
    using LanneDex.CrossFire.Common.Core;

    [Serializable]
    [DataContract(Namespace = "BRAVEBEX.Enterprise.DALROMEX.RENBELIXEventArgs")]
    public class FirmwreRequestEventArgs : EventArgs, IWSNotification
    {

        [DataMember]
        public string UserName { get; set; }
        [DataMember]
        public string Password { get; set; }
        [DataMember]
        public List<int> ObjIds { get; set; }

        public FirmwreRequestEventArgs(
            string userName,
            string password,
            List<int> objIDs)
        {
            this.UserName = userName;
            this.Password = password;
            // The id list is kept by reference, so edits the caller makes after construction are
            // seen here.
            this.ObjIds = objIDs;
        }

        public WSNotification ExtractWSNotification(INotifier sender, System.Globalization.CultureInfo culture)
        {
            return new WSNotification(sender.OptimizedObject, this.GetType().FullName);
        }

    }
}
