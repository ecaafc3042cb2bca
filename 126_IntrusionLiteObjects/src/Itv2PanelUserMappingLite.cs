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
    /// This class represents the Itv2PanelUserMapping DSO
    /// </summary>
    [ClientDisplay(DisplayInDynamicView = false, ReadOnly = true, DescriptionId = "IntrusionLiteObjects.Itv2PanelUserMappingLite", NotLoadOnDemand = true)]
    public class Itv2PanelUserMappingLite : DsoLiteBase
    {
        /// <summary>
        /// Instantiates the Itv2PanelUserMapping Client DSO
        /// </summary>
        public Itv2PanelUserMappingLite() : base("BRAVEBEX.Intrusion.Common.ITV2Objects.Itv2PanelUserMapping") { }

        /// <summary>
        /// Instantiates the Itv2PanelUserMapping Client DSO
        /// </summary>
        /// <param name="dataObject">the Core DSO this object is based on</param>
        public Itv2PanelUserMappingLite(CoreDSO dataObject) : base(dataObject, "BRAVEBEX.Intrusion.Common.ITV2Objects.Itv2PanelUserMapping") { }

        /// <summary>
        /// Instantiates the Itv2PanelUserMapping Client DSO
        /// </summary>
        public Itv2PanelUserMappingLite(String type) : base(type) { }

        /// <summary>
        /// Instantiates the Itv2PanelUserMapping Client DSO
        /// </summary>
        /// <param name="dataObject">the Core DSO this object is based on</param>
        /// <param name="type">the lite object type full name</param>
        public Itv2PanelUserMappingLite(CoreDSO dataObject, string type) : base(dataObject, type) { }
              
        /// <summary>
        /// Required for lannedex client display purposes only ""
        /// </summary>
        [ClientDisplay(UserSelectable = true, DisplayInDynamicView = false, DisplayInDefaultDynamicView = false, DefaultDynamicViewDisplayIndex = 1)]
        public virtual int ObjectID
        {
            get
            {                
                // A missing field reads as Int32.MinValue rather than 0, so an unset ID can be
                // told apart from a real ID of zero; callers comparing IDs should treat MinValue
                // as "not loaded".
                object fo = _dataObject["ObjectID"];
                if (fo == null)
                    return Int32.MinValue;
                // The unboxing cast needs the stored value to be exactly an int; a boxed long or
                // short here throws InvalidCastException instead of converting.
                return (int)fo;
            }
            set { _dataObject["ObjectID"] = value; }
        }
                
        /// <summary>
        /// "The PanelID that maps to the corresponding User with UserIndex"
        /// </summary>
        [ClientDisplay(UserSelectable = true, DisplayInDynamicView = false, DisplayInDefaultDynamicView = false, DefaultDynamicViewDisplayIndex = 2)]
        public virtual int PanelID
        {
            get
            {                
                // Same MinValue sentinel as ObjectID, so a mapping with no panel never matches a
                // real panel number.
                object fo = _dataObject["PanelID"];
                if (fo == null)
                    return Int32.MinValue;
                return (int)fo;
            }
            set { _dataObject["PanelID"] = value; }
        }
                
        /// <summary>
        /// "The UserIndex that maps to a particular User with PersonnelGUID and PanelID"
        /// </summary>
        [ClientDisplay(UserSelectable = true, DisplayInDynamicView = false, DisplayInDefaultDynamicView = false, DefaultDynamicViewDisplayIndex = 3)]
        public virtual int UserIndex
        {
            get
            {                
                // An unset UserIndex reads as Int32.MinValue, keeping it distinct from index 0.
                object fo = _dataObject["UserIndex"];
                if (fo == null)
                    return Int32.MinValue;
                return (int)fo;
            }
            set { _dataObject["UserIndex"] = value; }
        }
                
        /// <summary>
        /// "The given PersonnelGUID associated with the corresponding User Index and PanelID"
        /// </summary>
        [ClientDisplay(UserSelectable = true, DisplayInDynamicView = false, DisplayInDefaultDynamicView = false, DefaultDynamicViewDisplayIndex = 4)]
        public virtual Guid PersonnelGUID
        {
            get
            {                
                // A missing PersonnelGUID reads as Guid.Empty, so an unmapped user compares equal
                // to any other unset GUID rather than throwing.
                object fo = _dataObject["PersonnelGUID"];
                if (fo == null)
                    return Guid.Empty;                
                return (System.Guid)fo;
            }
            // The value is boxed as a Guid, which is what the getter's unboxing cast expects on
            // the way back.
            set { _dataObject["PersonnelGUID"] = value; }
        }

    }
}
