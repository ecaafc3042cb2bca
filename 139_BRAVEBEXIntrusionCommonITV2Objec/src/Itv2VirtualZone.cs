using System;
using LanneDex.CrossFire.Common.Core;
using LanneDex.CrossFire.Common.DataServiceLayer;
using System.Runtime.Serialization;
using System.Xml.Serialization;

namespace BRAVEBEX.Intrusion.Common.ITV2Objects
{
    /// <summary>
    /// Purpose: Object representing a ITv2 Virtual Zone
    /// </summary>
    [DataContract(Namespace = "BRAVEBEX.Intrusion.Common.ITV2Objects")]
    public class Itv2VirtualZone : Itv2IntrusionZone
    {
        // Grammar and non grammar data

        public override string Name
        {
            get
            {
                object objResult = this["Name"];
                // A null name reads as an empty string, so ToString never returns null.
                if (objResult == null)
                    return ("");
                return ((string)objResult);
            }
            set
            {
                this["Name"] = value;
            }
        }
        
        // Instance variables and properties

        // Constuctor
        public Itv2VirtualZone() : base() { }

        // Private methods

        // Public Methods
        public override string ToString()
        {
            return Name;
        }

        // Properties
    }
}
