namespace BRAVEBEX.Enterprise.DALROMEX.RENBELIXEventArgs
{
    using System;
    using System.Runtime.Serialization;
    using LanneDex.CrossFire.Common.Core;

    /// <summary>
    /// The contract namespace is LanneDex.CrossFire.Common.Core, not the CLR namespace. It
    /// shapes the serialized element names, so both ends must use the same one.
    /// </summary>
    [Serializable]
    [DataContract(Namespace = "LanneDex.CrossFire.Common.Core")]
    public class Itv2ExportEventArgs : EventArgs, IWSNotification
    {
        /// <summary>
        /// ITV2 Export Event Arguments
        /// </summary>
        /// <param name="objectType"></param>
        /// <param name="panelObjectId"></param>
        /// <param name="templateName"></param>
        public Itv2ExportEventArgs(
            Type objectType,
            int panelObjectId,
            string templateName)
        {
            // TemplateName is stored as passed, including null or empty.
            this.PanelObjectId = panelObjectId;
            this.TemplateName = templateName;
        }

        [DataMember]
        public int PanelObjectId
        {
            get;
            set;
        }

        [DataMember]
        public string TemplateName
        {
            get;
            set;
        }

        /// <summary>
        /// Receivers identify this event only by its full type name.
        /// </summary>
        public WSNotification ExtractWSNotification(INotifier sender, System.Globalization.CultureInfo culture)
        {
            return new WSNotification(sender.OptimizedObject, this.GetType().FullName);
        }
    }
}
