using LanneDex.CrossFire.Common.Core;
using System;
using System.Globalization;
using System.Linq;
using System.Runtime.Serialization;

namespace BRAVEBEX.Enterprise.Intrusion.Galaxy.Common.EventArgs
{
    /// <summary>
    /// The event object for Galaxy panel keypad command
    /// </summary>
    [Serializable]
    [DataContract(Namespace = "BRAVEBEX.Enterprise.Intrusion.Galaxy.Common.EventArgs")]
    public class KeypadCommandEventArgs : System.EventArgs, IWSNotification
    {
        /// <summary>
        /// Initializes a new instance of the KeypadCommandEventArgs class.
        /// </summary>
        /// <param name="panelID">The panel ID</param>
        /// <param name="command">The command from IRE</param>
        public KeypadCommandEventArgs(int panelID, string command)
        {
            // No check is made on either value. A null or empty command is stored as it is.
            PanelID = panelID;
            Command = command;
        }

        /// <summary>
        /// Gets or sets the panel ID
        /// </summary> 
        [DataMember]
        public int PanelID { get; set; }

        /// <summary>
        /// Gets or sets the command
        /// </summary> 
        [DataMember]
        public string Command { get; set; }

        #region Implementation of IWSNotification

        /// <summary>
        /// Gets the serialized notification
        /// </summary>
        /// <param name="sender">The notifier that sent this notification</param>
        /// <param name="culture">The culture information</param>
        /// <returns>The serialized notification that has been sent</returns>
        public WSNotification ExtractWSNotification(INotifier sender, CultureInfo culture)
        {
            // Only the sender's object and this type's full name are sent. PanelID and Command do
            // not go in, and the culture is ignored. Renaming the class changes the name clients
            // see.
            return new WSNotification(sender.OptimizedObject, this.GetType().FullName);
        }

        #endregion
    }
}
