/*
 * A zone wraps a ZoneConfiguration and a ZoneAttributes object, serialized as Configuration and
 * Attributes elements, and inherits IsEnabled.
 */
using System.Xml.Serialization;

namespace BRAVEBEX.Enterprise.ServerCompoenent.ITV2ImportExport.Objects
{
    public class Zone : BaseObject
    {

        private ZoneAttributes _attributes;
        private ZoneConfiguration _configuration;

        public Zone()
        {

        }

        /// <summary>
        /// Takes the configuration first, though it stores attributes first. Under the
        /// parameterless constructor both stay null until the XML supplies them, so readers must
        /// allow for either being missing.
        /// </summary>
        public Zone(ZoneConfiguration configuration, ZoneAttributes attributes)
        {
            this._attributes = attributes;
            this._configuration = configuration;
        }

        [XmlElement(ElementName = "Configuration")]
        public ZoneConfiguration Configuration
        {
            get { return _configuration; }
            set { _configuration = value; }
        }

        [XmlElement(ElementName = "Attributes")]
        public ZoneAttributes Attributes
        {
            get { return _attributes; }
            set { _attributes = value; }
        }

    }
}
