/*
 * Carries a keypad message for one panel, along with extra items and the GUID of the virtual
 * keypad it belongs to, as serializable event data. Panel ID, message and extra items are data
 * members. The keypad GUID has no DataMember attribute, so data-contract serialization leaves it
 * out. As a notification, it yields a WSNotification built only from the sender's optimized object
 * and this type's full name, without the message data.
 */
using System;
using System.Collections.ObjectModel;
using System.Globalization;
using System.Runtime.Serialization;

using LanneDex.CrossFire.Common.Core;

namespace BRAVEBEX.Enterprise.Common.IntrusionObjects {
    [DataContract(Namespace="BRAVEBEX.Enterprise.Common.IntrusionObjects")]
    [Serializable]
    public class KeypadSendEventArg : EventArgs, LanneDex.CrossFire.Common.Core.IWSNotification {
        private int _panelID;
        private string _message;
        private Collection<object> _miscItems;
        private Guid _virtualKeypadGuid;

        /// <summary>
        /// The misc collection is kept by reference, not copied, so later changes made by the
        /// caller show through MiscItems.
        /// </summary>
        public KeypadSendEventArg(Guid virtualKeypadGuid, int panelID, string msg, Collection<object> misc) {
            _panelID = panelID;
            _message = msg;
            _miscItems = misc;
            _virtualKeypadGuid = virtualKeypadGuid;
        }

        public Guid VirtualKeypadGuid {
            get { return _virtualKeypadGuid; }
            set { _virtualKeypadGuid = value; }
        }

        [DataMember]
        public int PanelID {
            get { return _panelID; }
            set { _panelID = value; }
        }
        [DataMember]
        public string Message {
            get { return _message; }
            set { _message = value; }
        }
        [DataMember]
        public Collection<object> MiscItems {
            get { return _miscItems; }
            set { _miscItems = value; }
        }

        #region IWSNotification Members

        /// <summary>
        /// The sender must not be null, because its OptimizedObject is read directly. The culture
        /// argument is not used.
        /// </summary>
        public WSNotification ExtractWSNotification(LanneDex.CrossFire.Common.Core.INotifier sender, CultureInfo culture) {
            // when server code is run - we need to have the optimized GUID specified.
            return new WSNotification(sender.OptimizedObject, this.GetType().FullName);
        }

        #endregion
    }
}
