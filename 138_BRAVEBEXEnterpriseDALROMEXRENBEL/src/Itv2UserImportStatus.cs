/*
 * Reports import status as serializable event data: an object id, a text ImportEnabled value and
 * two integer-to-integer dictionaries. The constructor copies its arguments straight into
 * properties, and ExtractWSNotification wraps the sender's OptimizedObject with this type's full
 * name.
 */
namespace BRAVEBEX.Enterprise.DALROMEX.RENBELIXEventArgs
{
    using System;
    using System.Collections.Generic;
    using System.Runtime.Serialization;
    using LanneDex.CrossFire.Common.Core;

    [Serializable]
    [DataContract(Namespace = "BRAVEBEX.Enterprise.DALROMEX.RENBELIXEventArgs")]
    public class Itv2UserImportStatus : EventArgs, IWSNotification
    {
        /// <summary>
        /// Itv2UserImportStatus EventArguments
        /// </summary>
        /// <param name="objectType"></param>
        /// <param name="objectID"></param>
        /// <param name="importEnabled"></param>
        /// <param name="itv2userIndexIds"></param>
        /// <param name="panelObjectIds"></param>
        public Itv2UserImportStatus(Type objectType,
                                  int objectID,
                                  string importEnabled,
                                  Dictionary<int, int> itv2userIndexIds,
                                  Dictionary<int, int> panelObjectIds)
        {
            this.ObjectId = objectID;
            this.ImportEnabled = importEnabled;
            this.Itv2UserIndexIds = itv2userIndexIds;
            // The panelObjectIds argument is stored as Itv2PanelStatusIds; both dictionaries are
            // kept by reference, so the caller's later edits show through.
            this.Itv2PanelStatusIds = panelObjectIds;
        }

        [DataMember]
        public int ObjectId
        {
            get;
            set;
        }

        /// <summary>
        /// ImportEnabled is a string here, unlike the bool of the same name on Itv2UserImportArgs,
        /// so consumers cannot handle the two properties as the same type.
        /// </summary>
        [DataMember]
        public string ImportEnabled
        {
            get;
            set;
        }

        [DataMember]
        public Dictionary<int, int> Itv2UserIndexIds
        {
            get;
            set;
        }
        [DataMember]
        public Dictionary<int, int> Itv2PanelStatusIds
        {
            get;
            set;
        }

        public WSNotification ExtractWSNotification(INotifier sender, System.Globalization.CultureInfo culture)
        {
            return new WSNotification(sender.OptimizedObject, this.GetType().FullName);
        }
    }
}
