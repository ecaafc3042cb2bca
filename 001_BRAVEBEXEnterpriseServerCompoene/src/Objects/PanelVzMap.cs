/*
 * Pairs a VzIndex with a ZoneNumber, plus the inherited IsEnabled flag, as XML elements of the
 * same names.
 */
using System.Xml.Serialization;

namespace BRAVEBEX.Enterprise.ServerCompoenent.ITV2ImportExport.Objects
{
    public class PanelVzMap : BaseObject
    {
        [XmlElement(ElementName = "VzIndex")]
        public int VzIndex
        { get; set; }

        [XmlElement(ElementName = "ZoneNumber")]
        public int ZoneNumber
        { get; set; }
    }
}
