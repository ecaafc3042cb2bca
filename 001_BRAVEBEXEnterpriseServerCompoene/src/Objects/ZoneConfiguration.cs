/*
 * Pairs a zone number with a zone type for XML serialization, writing ZoneType under the element
 * name ZoneDefinition.
 */
using System.Xml.Serialization;

namespace BRAVEBEX.Enterprise.ServerCompoenent.ITV2ImportExport.Objects
{
    public class ZoneConfiguration
    {
        private int _zoneNumber;
        private int _zoneType;

        public ZoneConfiguration()
        {
        }

        /// <summary>
        /// Takes the type first and the number second, the reverse of the property order.
        /// </summary>
        public ZoneConfiguration(int zoneType, int zoneNumber)
        {
            _zoneType = zoneType;
            _zoneNumber = zoneNumber;
        }


        public int ZoneNumber
        {
            get { return _zoneNumber; }
            set { _zoneNumber = value; }
        }

        /// <summary>
        /// Changing ElementName alters the XML read and written; renaming the property does not.
        /// </summary>
        [XmlElement(ElementName = "ZoneDefinition")]
        public int ZoneType
        {
            get { return _zoneType; }
            set { _zoneType = value; }
        }
    }
}
