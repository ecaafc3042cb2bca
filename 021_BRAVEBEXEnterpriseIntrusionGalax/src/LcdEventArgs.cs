using LanneDex.CrossFire.Common.Core;
using System;
using System.Globalization;
using System.Runtime.Serialization;

namespace BRAVEBEX.Enterprise.Intrusion.Galaxy.Common.EventArgs
{
    /// <summary>
    /// The event object for Galaxy panel LCD message
    /// </summary>
    [Serializable]
    [DataContract(Namespace = "BRAVEBEX.Enterprise.Intrusion.Galaxy.Common.EventArgs")]
    public class LcdEventArgs : System.EventArgs, IWSNotification
    {
        /// <summary>
        /// Initializes a new instance of the LcdEventArgs class.
        /// </summary>
        /// <param name="message">The message being sent to LCD</param>
        /// <param name="panelStatus">The panel status, true-connection true</param>
        /// <param name="manualActionPerformed">Whether a manual action was performed</param>
        /// <param name="panelObjectID">The panel object ID</param>
        public LcdEventArgs(string message, bool panelStatus, bool manualActionPerformed, int panelObjectID)
        {
            // The values are stored exactly as passed. A null message is kept as null, and the
            // panel object ID is not checked.
            Message = message;
            // When true, this means the panel connection is up, as the parameter documentation
            // says.
            PanelStatus = panelStatus;
            ManualActionPerformed = manualActionPerformed;
            PanelObjectID = panelObjectID;
        }

        /// <summary>
        /// Gets or sets the message text
        /// </summary> 
        [DataMember]
        public string Message { get; set; }

        /// <summary>
        /// Gets or sets the panel status
        /// </summary> 
        [DataMember]
        public bool PanelStatus { get; set; }
        
        /// <summary>
        /// Gets or sets the manual actions status
        /// </summary> 
        [DataMember]
        public bool ManualActionPerformed { get; set; }

        /// <summary>
        /// Gets or sets the panel object ID
        /// </summary> 
        [DataMember]
        public int PanelObjectID { get; set; }

        #region Implementation of IWSNotification

        /// <summary>
        /// Gets the serialized notification
        /// </summary>
        /// <param name="sender">The notifier that sent this notification</param>
        /// <param name="culture">The culture information</param>
        /// <returns>The serialized notification that has been sent</returns>
        public WSNotification ExtractWSNotification(INotifier sender, CultureInfo culture)
        {
            // The notification carries only the sender's object and this type's full name.
            // Message, PanelStatus, ManualActionPerformed and PanelObjectID are not passed here,
            // and the culture is not used. Moving or renaming this class changes the type name
            // that clients receive.
            return new WSNotification(sender.OptimizedObject, this.GetType().FullName);
        }

        #endregion
    }
}
