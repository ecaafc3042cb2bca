/*
 * Describes one panel user as XML: name, description, UserIndex, PanelId, the PIN and boolean
 * permission flags, plus the inherited IsEnabled. Each flag is false unless its element is present
 * and true.
 */
using System.Xml.Serialization;

namespace BRAVEBEX.Enterprise.ServerCompoenent.ITV2ImportExport.Objects
{
    public class PanelUserMap : BaseObject
    {
        [XmlElement(ElementName = "Name")]
        public string Name
        { get; set; }

        [XmlElement(ElementName = "Description")]
        public string Description
        { get; set; }

        /// <summary>
        /// UserIndex and PanelId stay 0 when their elements are missing from the XML.
        /// </summary>
        [XmlElement(ElementName = "UserIndex")]
        public int UserIndex
        { get; set; }

        [XmlElement(ElementName = "PanelId")]
        public int PanelId
        { get; set; }

        /// <summary>
        /// The PIN is a string, so leading zeros survive a round trip.
        /// </summary>
        [XmlElement(ElementName = "UserPin")]
        public string UserPin
        { get; set; }

        [XmlElement(ElementName = "IsBellSquack")]
        public bool IsBellSquack
        { get; set; }

        [XmlElement(ElementName = "IsDuressCode")]
        public bool IsDuressCode
        { get; set; }

        [XmlElement(ElementName = "IsOneTimeUse")]
        public bool IsOneTimeUse
        { get; set; }

        [XmlElement(ElementName = "IsRemoteAccess")]
        public bool IsRemoteAccess
        { get; set; }

        [XmlElement(ElementName = "IsSupervisor")]
        public bool IsSupervisor
        { get; set; }

        [XmlElement(ElementName = "IsZoneBypass")]
        public bool IsZoneBypass
        { get; set; }
    }
}
