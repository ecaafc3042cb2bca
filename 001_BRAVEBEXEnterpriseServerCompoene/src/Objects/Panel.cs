/*
 * Root of the exported panel document, written by XmlSerializer as a Panel element. It holds lists
 * of partitions, zones and outputs; three lists of Link records that assign zones, outputs and
 * users to partitions; the user and Vz maps; and a single late-to-open control block. The class
 * only stores references, and nothing here checks that a link points at an existing partition,
 * zone or user.
 */
using System.Collections.Generic;
using System.Xml.Serialization;

namespace BRAVEBEX.Enterprise.ServerCompoenent.ITV2ImportExport.Objects
{
    [XmlRoot(ElementName = "Panel")]
    public class Panel
    {
        /// <summary>
        /// Each backing field is exposed by one property below. The attributes on that property,
        /// not the field name, decide the XML element name.
        /// </summary>
        private List<Partition> _partitions;
        private List<Zone> _zones;
        private List<Output> _outputs;
        private List<Link> _partitionZoneAssignments;
        private List<Link> _partitionOutputAssignments;
        private List<Link> _partitionUserAssignments;
        private List<PanelUserMap> _itv2PanelUserMapObjects;
        private List<PanelVzMap> _itv2PanelVzMapObjects;
        private PartitionLateToOpenControl _lateToOpenControl;

        /// <summary>
        /// Every list and the late-to-open control stay null here. XmlSerializer fills only the
        /// elements present in the input, so a missing Zones element leaves Zones null rather than
        /// empty.
        /// </summary>
        public Panel()
        {

        }

        /// <summary>
        /// Parameters come in a different order from the fields, with the user and Vz maps before
        /// the three assignment lists. The lists are stored by reference, so later changes the
        /// caller makes to them show up in this Panel.
        /// </summary>
        public Panel(List<Partition> partitions, List<Zone> zones, List<Output> outputs,
            List<PanelUserMap> itv2PanelUserMapObjects, List<PanelVzMap> itv2PanelVzMapObjects,
            List<Link> partitionZoneAssignments, List<Link> partitionOutputAssignments, List<Link> partitionUserAssignments, PartitionLateToOpenControl partitionLateToOpenControl)
        {
            this._partitions = partitions;
            this._zones = zones;
            this._outputs = outputs;
            this._partitionZoneAssignments = partitionZoneAssignments;
            this._partitionOutputAssignments = partitionOutputAssignments;
            this._partitionUserAssignments = partitionUserAssignments;
            this._itv2PanelUserMapObjects = itv2PanelUserMapObjects;
            this._itv2PanelVzMapObjects = itv2PanelVzMapObjects;
            this.LateToOpenControl = partitionLateToOpenControl;
        }

        [XmlArray(ElementName = "Partitions"), XmlArrayItem(ElementName = "Partition")]
        public List<Partition> Partitions
        {
            get { return _partitions; }
            set { _partitions = value; }
        }

        [XmlArray(ElementName = "Zones"), XmlArrayItem(ElementName = "Zone")]
        public List<Zone> Zones
        {
            get { return _zones; }
            set { _zones = value; }
        }

        [XmlArray(ElementName = "Outputs"), XmlArrayItem(ElementName = "Output")]
        public List<Output> Outputs
        {
            get { return _outputs; }
            set { _outputs = value; }
        }

        /// <summary>
        /// The property name is singular, while the XML element is PartitionZoneAssignments and
        /// each item is written as PartitionZoneAssignment.
        /// </summary>
        [XmlArray(ElementName = "PartitionZoneAssignments"), XmlArrayItem(ElementName = "PartitionZoneAssignment")]
        public List<Link> PartitionZoneAssignment
        {
            get { return _partitionZoneAssignments; }
            set { _partitionZoneAssignments = value; }
        }

        [XmlArray(ElementName = "PartitionOutputAssignments"), XmlArrayItem(ElementName = "PartitionOutputAssignment")]
        public List<Link> PartitionOutputAssignments
        {
            get { return _partitionOutputAssignments; }
            set { _partitionOutputAssignments = value; }
        }

        [XmlArray(ElementName = "PartitionUserAssignments"), XmlArrayItem(ElementName = "PartitionUserAssignment")]
        public List<Link> PartitionUserAssignments
        {
            get { return _partitionUserAssignments; }
            set { _partitionUserAssignments = value; }
        }

        [XmlElement(ElementName = "LateToOpenControl")]
        public PartitionLateToOpenControl LateToOpenControl
        {
            get { return _lateToOpenControl; }
            set { _lateToOpenControl = value; }
        }

        /// <summary>
        /// Array and item share the name PanelUserMap, so each entry appears as a PanelUserMap
        /// element nested inside an outer PanelUserMap element; PanelVzMap below follows the same
        /// pattern.
        /// </summary>
        [XmlArray(ElementName = "PanelUserMap"), XmlArrayItem(ElementName = "PanelUserMap")]
        public List<PanelUserMap> PanelUserMap
        {
            get { return _itv2PanelUserMapObjects; }
            set { _itv2PanelUserMapObjects = value; }
        }

        [XmlArray(ElementName = "PanelVzMap"), XmlArrayItem(ElementName = "PanelVzMap")]
        public List<PanelVzMap> PanelVzMap
        {
            get { return _itv2PanelVzMapObjects; }
            set { _itv2PanelVzMapObjects = value; }
        }

    }
}
