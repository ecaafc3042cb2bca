/*
 * Carries a list of panel object ids together with a template id as serializable event data for an
 * import, and has the same WSNotification mapping as its sibling event-argument classes.
 */
namespace BRAVEBEX.Enterprise.DALROMEX.RENBELIXEventArgs
{
    using System;
    using System.Collections.Generic;
    using System.Runtime.Serialization;
    using LanneDex.CrossFire.Common.Core;
    [Serializable]
    [DataContract(Namespace = "BRAVEBEX.Enterprise.DALROMEX.RENBELIXEventArgs")]
    public class ImportEventArgs : EventArgs, IWSNotification
    {
        public ImportEventArgs(List<int> panelObjectIds, int templateId)
        {
            this.PanelObjectIds = panelObjectIds;
            this.TemplateId = templateId;

        }

        [DataMember]
        public List<int> PanelObjectIds
        {
            get;
            set;
        }

        [DataMember]
        public int TemplateId
        {
            get;
            set;
        }

        /// <summary>
        /// Public rather than explicit, so callers can invoke it on an ImportEventArgs without
        /// casting to IWSNotification.
        /// </summary>
        public WSNotification ExtractWSNotification(INotifier sender, System.Globalization.CultureInfo culture)
        {
            return new WSNotification(sender.OptimizedObject, this.GetType().FullName);
        }
    }
}
