/*
 * Plain data record that links a parent item to a child item, each side described by three strings
 * (type, field and data), plus a BaseLinkId tag. Panel keeps three lists of it for
 * partition-to-zone, partition-to-output and partition-to-user assignments. XmlSerializer writes
 * every property under an element of its own name.
 */
using System.Xml.Serialization;

namespace BRAVEBEX.Enterprise.ServerCompoenent.ITV2ImportExport.Objects
{
    public class Link
    {
        /// <summary>
        /// Parameterless constructor that XmlSerializer needs to rebuild the object; it leaves all
        /// seven strings null, BaseLinkId included, until the XML sets them.
        /// </summary>
        public Link()
        {

        }

        /// <summary>
        /// All six link strings are positional and of the same type, so swapped parent and child
        /// arguments compile without error. BaseLinkId falls back to "Default" only through this
        /// constructor, so a Link built here differs from one deserialized without a BaseLinkId
        /// element: the first holds "Default", the second null.
        /// </summary>
        public Link(string parentLinkTypeParam, string parentLinkFieldParam, string parentLinkDataParam, 
            string childLinkTypeParam, string childLinkFieldParam, string childLinkDataParam, string baseLinkId = "Default")
        {
            this.parentlinkType = parentLinkTypeParam;
            this.parentLinkField = parentLinkFieldParam;
            this.parentLinkData = parentLinkDataParam;
            this.childLinkType = childLinkTypeParam;
            this.childLinkField = childLinkFieldParam;
            this.childLinkData = childLinkDataParam;
            this.baseLinkId = baseLinkId;
        }

        [XmlElement(ElementName = "ParentLinkType")]
        public string ParentLinkType
        {
            get { return parentlinkType; }
            set { parentlinkType = value; }
        }

        [XmlElement(ElementName = "ParentLinkField")]
        public string ParentLinkField
        {
            get { return parentLinkField; }
            set { parentLinkField = value; }
        }

        [XmlElement(ElementName = "ParentLinkData")]
        public string ParentLinkData
        {
            get { return parentLinkData; }
            set { parentLinkData = value; }
        }

        [XmlElement(ElementName = "ChildLinkType")]
        public string ChildLinkType
        {
             get { return childLinkType; }
            set { childLinkType = value; }
        }

        [XmlElement(ElementName = "ChildLinkField")]
        public string ChildLinkField
        {
            get { return childLinkField; }
            set { childLinkField = value; }
        }

        [XmlElement(ElementName = "ChildLinkData")]
        public string ChildLinkData
        {
            get { return childLinkData; }
            set { childLinkData = value; }
        }

        [XmlElement(ElementName = "BaseLinkId")]
        public string BaseLinkId
        {
            get { return baseLinkId; }
            set { baseLinkId = value; }
        }
        private string parentlinkType;
        private string parentLinkField;
        private string parentLinkData;
        private string childLinkType;
        private string childLinkField;
        private string childLinkData;
        private string baseLinkId;
    }
}
