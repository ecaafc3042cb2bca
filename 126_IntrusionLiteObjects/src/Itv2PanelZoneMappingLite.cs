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
    /// This class represents the Itv2PanelZoneMapping DSO
    /// </summary>
    [ClientDisplay(DisplayInDynamicView = false, ReadOnly = true, DescriptionId = "IntrusionLiteObjects.Itv2PanelZoneMappingLite", NotLoadOnDemand = true)]
    public class Itv2PanelZoneMappingLite : DsoLiteBase
    {
        /// <summary>
        /// Instantiates the Itv2PanelZoneMapping Client DSO
        /// </summary>
        public Itv2PanelZoneMappingLite() : base("BRAVEBEX.Intrusion.Common.ITV2Objects.Itv2PanelZoneMapping") { }

        /// <summary>
        /// Instantiates the Itv2PanelZoneMapping Client DSO
        /// </summary>
        /// <param name="dataObject">the Core DSO this object is based on</param>
        public Itv2PanelZoneMappingLite(CoreDSO dataObject) : base(dataObject, "BRAVEBEX.Intrusion.Common.ITV2Objects.Itv2PanelZoneMapping") { }

        /// <summary>
        /// Instantiates the Itv2PanelZoneMapping Client DSO
        /// </summary>
        public Itv2PanelZoneMappingLite(String type) : base(type) { }

        /// <summary>
        /// Instantiates the Itv2PanelZoneMapping Client DSO
        /// </summary>
        /// <param name="dataObject">the Core DSO this object is based on</param>
        /// <param name="type">the lite object type full name</param>
        public Itv2PanelZoneMappingLite(CoreDSO dataObject, string type) : base(dataObject, type) { }
       
        /// <summary>
        /// Required for lannedex client display purposes only ""
        /// </summary>
        [ClientDisplay(UserSelectable = true, DisplayInDynamicView = false, DisplayInDefaultDynamicView = false, DefaultDynamicViewDisplayIndex = 1)]
        public virtual int ObjectID
        {
            get
            {                
                // A missing field reads as Int32.MinValue, not 0, so an unset ID stays
                // distinguishable from a real zero.
                object fo = _dataObject["ObjectID"];
                if (fo == null)
                    return Int32.MinValue;
                // Unboxing requires a stored int exactly; any other numeric type throws
                // InvalidCastException.
                return (int)fo;
            }
            set { _dataObject["ObjectID"] = value; }
        }
                
        /// <summary>
        /// "The PanelID that maps to the corresponding Virtual ZoneNumber with VirtualZoneIndex"
        /// </summary>
        [ClientDisplay(UserSelectable = true, DisplayInDynamicView = false, DisplayInDefaultDynamicView = false, DefaultDynamicViewDisplayIndex = 2)]
        public virtual int PanelID
        {
            get
            {                
                // Same MinValue sentinel, so an unset panel never matches a real panel number.
                object fo = _dataObject["PanelID"];
                if (fo == null)
                    return Int32.MinValue;
                return (int)fo;
            }
            set { _dataObject["PanelID"] = value; }
        }
                
        /// <summary>
        /// "The VirtualZoneIndex that maps to a given Virtual ZoneNumber with PanelID"
        /// </summary>
        [ClientDisplay(UserSelectable = true, DisplayInDynamicView = false, DisplayInDefaultDynamicView = false, DefaultDynamicViewDisplayIndex = 3)]
        public virtual int VirtualZoneIndex
        {
            get
            {                
                // An unset VirtualZoneIndex reads as Int32.MinValue, keeping it apart from index
                // 0.
                object fo = _dataObject["VirtualZoneIndex"];
                if (fo == null)
                    return Int32.MinValue;
                return (int)fo;
            }
            set { _dataObject["VirtualZoneIndex"] = value; }
        }
                
        /// <summary>
        /// "The Virtual ZoneNumber mapping to a given a VirtualZoneIndex and PanelID"
        /// </summary>
        [ClientDisplay(UserSelectable = true, DisplayInDynamicView = false, DisplayInDefaultDynamicView = false, DefaultDynamicViewDisplayIndex = 4)]
        public virtual int ZoneNumber
        {
            get
            {                
                // An unset ZoneNumber reads as Int32.MinValue; display code sees that value rather
                // than an exception.
                object fo = _dataObject["ZoneNumber"];
                if (fo == null)
                    return Int32.MinValue;
                return (int)fo;
            }
            set { _dataObject["ZoneNumber"] = value; }
        }

    }
}
