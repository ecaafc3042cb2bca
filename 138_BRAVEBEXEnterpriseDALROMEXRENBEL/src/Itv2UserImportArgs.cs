/*
 * Holds the parameters of a user import across panels as serializable event data: an object id, an
 * on/off flag, a total count, per-key index lists, the panel ids and a list of blocks. The
 * constructor only copies its arguments into properties and checks none of them, so null
 * collections and any count pass through unchanged. ExtractWSNotification returns the sender's
 * OptimizedObject tagged with this type's full name.
 */
namespace BRAVEBEX.Enterprise.DALROMEX.RENBELIXEventArgs
{
    using System;
    using System.Collections.Generic;
    using System.Runtime.Serialization;
    using LanneDex.CrossFire.Common.Core;

    [Serializable]
    [DataContract(Namespace = "BRAVEBEX.Enterprise.DALROMEX.RENBELIXEventArgs")]
    public class Itv2UserImportArgs : EventArgs, IWSNotification
    {
        /// <summary>
        /// ITV2 Event Argument
        /// </summary>
        /// <param name="objectType"></param>
        /// <param name="objectID"></param>
        /// <param name="itv2userIndexIds"></param>
        /// <param name="inputStatus"></param>
        /// <param name="panelObjectIds"></param>
        /// <param name="inTotalusers"></param>
        /// <param name="inpartitionblocks"></param>
        public Itv2UserImportArgs(Type objectType,
                                    int objectID,
                                  Dictionary<int, List<int>> itv2userIndexIds,
                                  bool inputStatus, 
                                  List<int> panelObjectIds,
                                  int inTotalusers,
                                  List<int> inpartitionblocks)
        { 
            this.ObjectId = objectID;
            this.Itv2UserIndexIds = itv2userIndexIds;
            // The parameter names differ from the property names: inputStatus lands in
            // ImportEnabled, and inpartitionblocks lands in Itv2UserIndexBlocks.
            this.ImportEnabled = inputStatus;
            this.PanelObjectIds = panelObjectIds;
            this.TotalUsersToImport = inTotalusers;
            this.Itv2UserIndexBlocks = inpartitionblocks;
        }


        [DataMember]
        public int ObjectId
        {
            get;
            set;
        }

        [DataMember]
        public bool ImportEnabled
        {
            get;
            set;
        }

        /// <summary>
        /// TotalUsersToImport is stored as given; nothing here ties it to the number of entries in
        /// Itv2UserIndexIds.
        /// </summary>
        [DataMember]
        public int TotalUsersToImport
        {
            get;
            set;
        }

        /// <summary>
        /// Each key maps to its own list, and both the dictionary and its lists are the caller's
        /// instances, not copies.
        /// </summary>
        [DataMember]
        public Dictionary<int, List<int>> Itv2UserIndexIds
        {
            get;
            set;
        }

        [DataMember]
        public List<int> PanelObjectIds
        {
            get;
            set;
        }
        [DataMember]
        public List<int> Itv2UserIndexBlocks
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
