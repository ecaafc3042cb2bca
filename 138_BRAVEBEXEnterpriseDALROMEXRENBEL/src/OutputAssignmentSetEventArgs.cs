/*
 * Carries a panel Guid and a map from integer keys to lists of integers describing output
 * assignments as serializable event data, with the usual WSNotification mapping by type name.
 */
namespace BRAVEBEX.Enterprise.DALROMEX.RENBELIXEventArgs
{
    using System;
    using System.Collections.Generic;
    using System.Runtime.Serialization;
    using LanneDex.CrossFire.Common.Core;

    /// <summary>
    /// Like a few siblings, this uses the LanneDex.CrossFire.Common.Core contract namespace.
    /// Changing it alters the serialized element names.
    /// </summary>
    [Serializable]
    [DataContract(Namespace = "LanneDex.CrossFire.Common.Core")]
    public class OutputAssignmentSetEventArgs : EventArgs, IWSNotification
    {
        public OutputAssignmentSetEventArgs(Type objectType,Guid panelGuid, 
                                    Dictionary<int, List<int>> assignedOutputs)
        {
           
            // The assignedOutputs argument is stored as AssignedPartitionsToOutput; the dictionary
            // and its lists are shared with the caller rather than copied.
            this.AssignedPartitionsToOutput = assignedOutputs;
            // Guid is a value type, so PanelGuid holds its own copy.
            this.PanelGuid = panelGuid;
        }

        [DataMember]
        public int PartitionNumber { get; set; }

        [DataMember]
        public Dictionary<int,List<int>> AssignedPartitionsToOutput { get; set; }

        [DataMember]
        public Guid PanelGuid { get; set; }

        public WSNotification ExtractWSNotification(INotifier sender, System.Globalization.CultureInfo culture)
        {
            return new WSNotification(sender.OptimizedObject, this.GetType().FullName);
        }
    }
}
