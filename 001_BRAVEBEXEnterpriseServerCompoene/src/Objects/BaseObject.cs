/*
 * Base class adding an IsEnabled flag, false unless set, to each class deriving from it.
 */
using System.Xml.Serialization;

namespace BRAVEBEX.Enterprise.ServerCompoenent.ITV2ImportExport.Objects
{
    public class BaseObject
    {
        [XmlElement(ElementName = "IsEnabled")]
        public bool IsEnabled
        { get; set; }
    }
}
