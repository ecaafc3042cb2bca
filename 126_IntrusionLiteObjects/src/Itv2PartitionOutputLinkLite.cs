using System;
using System.Security.Cryptography;
using System.ComponentModel;
using LanneDex.CrossFire.Common.DataServiceLayer;
using ClientInterfaceLayer = LanneDex.CrossFire.Common.ClientInterfaceLayer.ClientServerConnection;
using System.ComponentModel.Design;
using JALBERIO.Unified.Client.Core.Misc;

namespace IntrusionLiteObjects
{
    /// <summary>
    /// This class represents the Itv2PartitionOutputLink DSO
    /// </summary>
    [ClientDisplay(DisplayInDynamicView = true, ReadOnly = true, DescriptionId = "IntrusionLiteObjects.Itv2PartitionOutputLinkLite", NotLoadOnDemand = true)]
    public class Itv2PartitionOutputLinkLite : DsoLiteBase
    {
        /// <summary>
        /// Instantiates the Itv2PartitionOutputLink Client DSO
        /// </summary>
        public Itv2PartitionOutputLinkLite() : base("BRAVEBEX.Enterprise.Common.IntrusionObjects.PartitionOutputLink") { }

        /// <summary>
        /// Instantiates the Itv2PartitionOutputLink Client DSO
        /// </summary>
        /// <param name="dataObject">the Core DSO this object is based on</param>
        public Itv2PartitionOutputLinkLite(CoreDSO dataObject) : base(dataObject, "BRAVEBEX.Enterprise.Common.IntrusionObjects.PartitionOutputLink") { }

        /// <summary>
        /// Instantiates the Itv2PartitionOutputLink Client DSO
        /// </summary>
        public Itv2PartitionOutputLinkLite(String type) : base(type) { }

        /// <summary>
        /// Instantiates the Itv2PartitionOutputLink Client DSO
        /// </summary>
        /// <param name="dataObject">the Core DSO this object is based on</param>
        /// <param name="type">the lite object type full name</param>
        public Itv2PartitionOutputLinkLite(CoreDSO dataObject, string type) : base(dataObject, type) { }
                
        /// <summary>
        /// "Required for lannedex client display purposes only"
        /// </summary>
        [ClientDisplay(UserSelectable = true, DisplayInDynamicView = false, DisplayInDefaultDynamicView = false, DefaultDynamicViewDisplayIndex = 1)]
        public virtual Guid GUID
        {
            get
            {                
                // A missing GUID reads as the all-zero GUID, the same value as Guid.Empty, so an
                // unset link compares equal to other unset ones.
                object fo = _dataObject["GUID"];
                if (fo == null)
                    return new Guid("00000000000000000000000000000000");                
                return (System.Guid)fo;
            }
            set { _dataObject["GUID"] = value; }
        }
                
        /// <summary>
        /// "Required for lannedex client display purposes only"
        /// </summary>
        [ClientDisplay(UserSelectable = true, DisplayInDynamicView = false, DisplayInDefaultDynamicView = false, DefaultDynamicViewDisplayIndex = 2)]
        public virtual int ObjectID
        {
            get
            {                
                // A missing ObjectID reads as Int32.MinValue so it cannot be confused with ID 0.
                object fo = _dataObject["ObjectID"];
                if (fo == null)
                    return Int32.MinValue;
                return (int)fo;
            }
            set { _dataObject["ObjectID"] = value; }
        }
                
        /// <summary>
        /// Denotes the DeviceID of the Itv2PartitionOutputLink
        /// </summary>
        [ClientDisplay(UserSelectable = true, DisplayInDynamicView = false, DisplayInDefaultDynamicView = false, DefaultDynamicViewDisplayIndex = 3)]
        public virtual int DeviceID
        {
            get
            {                
                // An unset DeviceID reads as Int32.MinValue rather than device 0.
                object fo = _dataObject["DeviceID"];
                if (fo == null)
                    return Int32.MinValue;
                return (int)fo;
            }
            set { _dataObject["DeviceID"] = value; }
        }
                
        /// <summary>
        /// Denotes the GUID of the Itv2PartitionOutputLink partition
        /// </summary>
        [ClientDisplay(UserSelectable = true, DisplayInDynamicView = false, DisplayInDefaultDynamicView = false, DefaultDynamicViewDisplayIndex = 4)]
        public virtual Guid PartitionGUID
        {
            get
            {                
                // A link with no partition set returns the all-zero GUID instead of throwing.
                object fo = _dataObject["PartitionGUID"];
                if (fo == null)
                    return new Guid("00000000000000000000000000000000");                
                return (System.Guid)fo;
            }
            set { _dataObject["PartitionGUID"] = value; }
        }
                
        /// <summary>
        /// Denotes the PartitionObjectType of the Itv2PartitionOutputLink
        /// </summary>
        [ClientDisplay(UserSelectable = true, DisplayInDynamicView = false, DisplayInDefaultDynamicView = false, DefaultDynamicViewDisplayIndex = 5)]
        public virtual string PartitionObjectType
        {
            get
            {                
                // A missing type name reads as an empty string, so callers never get null here.
                object fo = _dataObject["PartitionObjectType"];
                if (fo == null)
                    return string.Empty;
                return (string)fo;
            }
            set { _dataObject["PartitionObjectType"] = value; }
        }
                
        /// <summary>
        /// Required for lannedex client display purposes only ""
        /// </summary>
        [ClientDisplay(UserSelectable = true, DisplayInDynamicView = false, DisplayInDefaultDynamicView = false, DefaultDynamicViewDisplayIndex = 6)]
        public virtual Guid OutputGUID
        {
            get
            {                
                // A link with no output set returns the all-zero GUID instead of throwing.
                object fo = _dataObject["OutputGUID"];
                if (fo == null)
                    return new Guid("00000000000000000000000000000000");                
                return (System.Guid)fo;
            }
            set { _dataObject["OutputGUID"] = value; }
        }
                
        /// <summary>
        /// Denotes the OutputObjectType of the Itv2PartitionOutputLink
        /// </summary>
        [ClientDisplay(UserSelectable = true, DisplayInDynamicView = false, DisplayInDefaultDynamicView = false, DefaultDynamicViewDisplayIndex = 7)]
        public virtual string OutputObjectType
        {
            get
            {                
                // A missing output type reads as an empty string; the cast throws if the field
                // holds a non-string.
                object fo = _dataObject["OutputObjectType"];
                if (fo == null)
                    return string.Empty;
                return (string)fo;
            }
            set { _dataObject["OutputObjectType"] = value; }
        }
        
    }
}
