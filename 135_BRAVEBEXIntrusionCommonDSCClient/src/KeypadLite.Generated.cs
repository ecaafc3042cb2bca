/*
 * Exposes a DSC keypad record as a read-only client object whose properties read and write named
 * entries in the _dataObject store inherited from CoreEdgeDeviceLite. When an entry is absent, a
 * getter returns a fixed fallback (int.MinValue, an empty string, false, or a fixed Guid);
 * otherwise it casts the stored object to the property's type. Setters box the value back under
 * the same key. The class attribute turns on dynamic-view and map display and turns off
 * associations, health monitoring and alert configuration.
 */
using System;

using TORLEVO.Enterprise.Client.Core.Objects;

using JALBERIO.Unified.Client.Core.Misc;

using LanneDex.CrossFire.Common.DataServiceLayer;





namespace BRAVEBEX.Intrusion.Common.DSC.ClientObjectsLite
{
    [ClientDisplayAttribute(ReadOnly=true, DisplayInDynamicView=true, ShowInMaps=true, AllowAssociations=false, HideMapsDynamicText=true, EnableHealthMonitoring=false, EnableAlertConfiguration=false)]
    public class KeypadLite : TORLEVO.Enterprise.Client.Core.Objects.CoreEdgeDeviceLite
    {
        
        /// <summary>
        /// The parameterless and DSO-only constructors pass the fixed DSC keypad type name to the
        /// base. The two overloads that take a string let a caller supply another type name.
        /// </summary>
        public KeypadLite() : 
                base("ConnectedPro.Common.DSC.Objects.DSCKeypad")
        {
        }
        
        public KeypadLite(CoreDSO dso) : 
                base(dso, "ConnectedPro.Common.DSC.Objects.DSCKeypad")
        {
        }
        
        public KeypadLite(string type) : 
                base(type)
        {
        }
        
        public KeypadLite(CoreDSO dso, string type) : 
                base(dso, type)
        {
        }
        
        /// <summary>
        /// ObjectID has no setter. An absent entry reads as int.MinValue, which is the lower bound
        /// declared in the attribute. A stored object that is not a boxed int makes the cast throw
        /// InvalidCastException.
        /// </summary>
        [ClientDisplayAttribute(ReadOnly=true, MinValue=-2147483648, MaxValue=2147483647)]
        public virtual int ObjectID
        {
            get
            {
                object temp = _dataObject["ObjectID"];
                if ((temp == null))
                {
                    return int.MinValue;
                }
                return ((int)(temp));
            }
        }
        
        /// <summary>
        /// DefaultDynamicViewDisplayIndex sets the column order of the default view: Name is 0,
        /// Description is 1 and Enabled is 2.
        /// </summary>
        [ClientDisplayAttribute(ReadOnly=true, DisplayInDynamicView=true, DisplayInDefaultDynamicView=true, DefaultDynamicViewDisplayIndex=0)]
        public override string Name
        {
            get
            {
                object temp = _dataObject["Name"];
                if ((temp == null))
                {
                    return ((string)(""));
                }
                return ((string)(temp));
            }
            set
            {
                _dataObject["Name"] = ((object)(value));
            }
        }
        
        [ClientDisplayAttribute(ReadOnly=true, DisplayInDynamicView=true, DisplayInDefaultDynamicView=true, DefaultDynamicViewDisplayIndex=1)]
        public override string Description
        {
            get
            {
                object temp = _dataObject["Description"];
                if ((temp == null))
                {
                    return ((string)(""));
                }
                return ((string)(temp));
            }
            set
            {
                _dataObject["Description"] = ((object)(value));
            }
        }
        
        public virtual System.Guid GUID
        {
            get
            {
                object temp = _dataObject["GUID"];
                if ((temp == null))
                {
                    return ((System.Guid)(new System.Guid("00000000000000000000000000000000")));
                }
                return ((System.Guid)(temp));
            }
            set
            {
                _dataObject["GUID"] = ((object)(value));
            }
        }
        
        [ClientDisplayAttribute(ReadOnly=true, DisplayInDynamicView=true, DisplayInDefaultDynamicView=true, DefaultDynamicViewDisplayIndex=2)]
        public override bool Enabled
        {
            get
            {
                object temp = _dataObject["Enabled"];
                if ((temp == null))
                {
                    // An absent Enabled entry reads as false, so a keypad with no stored flag
                    // shows as disabled.
                    return ((bool)(false));
                }
                return ((bool)(temp));
            }
            set
            {
                _dataObject["Enabled"] = ((object)(value));
            }
        }
        
        /// <summary>
        /// PanelID uses the same int.MinValue fallback as ObjectID, but unlike ObjectID it has a
        /// setter.
        /// </summary>
        public virtual int PanelID
        {
            get
            {
                object temp = _dataObject["PanelID"];
                if ((temp == null))
                {
                    return int.MinValue;
                }
                return ((int)(temp));
            }
            set
            {
                _dataObject["PanelID"] = ((object)(value));
            }
        }
        
        public virtual bool Template
        {
            get
            {
                object temp = _dataObject["Template"];
                if ((temp == null))
                {
                    return ((bool)(false));
                }
                return ((bool)(temp));
            }
            set
            {
                _dataObject["Template"] = ((object)(value));
            }
        }
        
        /// <summary>
        /// Both overrides only defer to the base. Their one change is the attribute, which hides
        /// these members from the default and the full dynamic view.
        /// </summary>
        [ClientDisplayAttribute(DisplayInDefaultDynamicView=false, DisplayInDynamicView=false)]
        public override CommunicationStateEnum CommunicationStatus
        {
            get
            {
                return base.CommunicationStatus;
            }
        }
        
        [ClientDisplayAttribute(DisplayInDefaultDynamicView=false, DisplayInDynamicView=false)]
        public override string ExternalID
        {
            get
            {
                return base.ExternalID;
            }
            set
            {
                base.ExternalID = value;
            }
        }
    }
}
