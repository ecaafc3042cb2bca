/*
 * Identifies a user to remove from programming as serializable event data: the object id, the user
 * number and the user's object id. It maps itself to a WSNotification tagged with its full type
 * name.
 */
namespace BRAVEBEX.Enterprise.DALROMEX.RENBELIXEventArgs
{
    using System;
    using System.Runtime.Serialization;
    using LanneDex.CrossFire.Common.Core;

    /// <summary>
    /// Serialized under the LanneDex.CrossFire.Common.Core contract namespace, as
    /// UserProgrammingEventArgs is.
    /// </summary>
    [Serializable]
    [DataContract(Namespace = "LanneDex.CrossFire.Common.Core")]
    public class UserUnprogrammeEventArgs : EventArgs, IWSNotification
    {
        /// <summary>
        /// UserUnprogrammeEventArgs Constructor
        /// </summary>
        /// <param name="objectType"></param>
        /// <param name="objectId"></param>
        /// <param name="userNumber"></param>
        /// <param name="userObjectID"></param>
        public UserUnprogrammeEventArgs(Type objectType,
            int objectId,
            int userNumber, int userObjectID)
        {
            this.ObjectId = objectId;
            this.UserNumber = userNumber;
            // UserNumber and UserObjectID are stored side by side with no check that they agree,
            // and both go into the serialized form.
            this.UserObjectID = userObjectID;
        }

        [DataMember]
        public int ObjectId { get; set; }

        [DataMember]
        public int UserNumber { get; set; }

        [DataMember]
        public int UserObjectID { get; set; }

        /// <summary>
        /// Explicit implementation; call it through an IWSNotification reference.
        /// </summary>
        WSNotification IWSNotification.ExtractWSNotification(INotifier sender, System.Globalization.CultureInfo culture)
        {
            return new WSNotification(sender.OptimizedObject, this.GetType().FullName);
        }
    }
}
