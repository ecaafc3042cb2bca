/*
 * Carries the outcome of a user validation as serializable event data: the object id, a message
 * text, an error flag and a parent object id. It converts itself into a WSNotification tagged with
 * its type name.
 */
namespace BRAVEBEX.Enterprise.DALROMEX.RENBELIXEventArgs
{
    using System;
    using System.Runtime.Serialization;
    using LanneDex.CrossFire.Common.Core;
    [Serializable]
    [DataContract(Namespace = "BRAVEBEX.Enterprise.DALROMEX.RENBELIXEventArgs")]
    public class Itv2UserValidationStatus : EventArgs, IWSNotification
    {
        public Itv2UserValidationStatus(Type objectType,
                                  int objectID,
                                  string msgText,
                                  bool errorCode, int parentId)
        {
            this.ObjectId = objectID;
            this.Message = msgText;
            // The bool argument errorCode is stored as IsError, and msgText is stored as Message.
            this.IsError = errorCode;
            // The status holds both its own object id and a parent object id, and both are
            // serialized.
            this.ParentObjectId = parentId;
        }

        [DataMember]
        public int ObjectId
        {
            get;
            set;
        }

        [DataMember]
        public string Message
        {
            get;
            set;
        }

        [DataMember]
        public bool IsError
        {
            get;
            set;
        }

        [DataMember]
        public int ParentObjectId
        {
            get;
            set;
        }

        public WSNotification ExtractWSNotification(
            INotifier sender,
            System.Globalization.CultureInfo culture)
        {
            return new WSNotification(sender.OptimizedObject, this.GetType().FullName);
        }
    }
}
