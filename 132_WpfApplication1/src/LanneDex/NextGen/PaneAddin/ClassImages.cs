/*
 * Picks which state icon a panel object shows in the client by reading the panel's lite object and
 * mapping its status fields to an index into parallel arrays of image keys and description keys.
 * PanelClassImage and PanelClassImageSource apply the same ordered status checks. The first works
 * through the _dataObject and _currentKey members of StateImageBase, and the second through
 * DataObject and CurrentKey of StateImageSourceBase. The source names PanelClassImage as its class
 * image type. DSCPanelHealthImage maps the panel's health state instead, and in every class the
 * enum values are the indexes into the arrays set in the constructors.
 */
using System;
using System.AddIn.Pipeline;
using System.Linq;

using System.Windows;
using JALBERIO.Unified.Client.Core.Misc;
using LanneDex.CrossFire.Common.DataServiceLayer;

using BRAVEBEX.Intrusion.Common.DSC.ClientObjectsLite;
using JALBERIO.Unified.Client.Core.MiscControls;


namespace LanneDex.NextGen.PaneAddin
{
    /// <summary>
    /// normal class image
    /// </summary>
    public class PanelClassImage : StateImageBase
    {
        /// <summary>
        /// Each value is an index into StateImageKeys and StateImageDescriptionKeys, and index 0 is
        /// left for the standard entry. Index 5 (panelTrouble) selects the sixth entries,
        /// _4233_IntrusionPanel_PowerFailure and panelPowerfail.
        /// </summary>
        private enum key
        {
            panelCommFail1 = 1,
            panelDisabled = 2,
            panelOnline1 = 3,
            panelOffline = 4,
            panelTrouble = 5,
            panelTamper = 6,
            panelUnknown = 7
        }

        public PanelClassImage()
        {
            // The two arrays are parallel and must keep the same order and length of eight, since
            // one key indexes both.
            StateImageKeys = new string[]
            { "_4233_IntrusionPanel", "_4233_IntrusionPanel_TelLineFail", "_4233_IntrusionPanel_Disabled", "_4233_IntrusionPanel_Online", "_4233_IntrusionPanel_Offline", "_4233_IntrusionPanel_PowerFailure",
                "_4233_IntrusionPanel_Tamper", "_4233_IntrusionPanel_Unknown" };

            StateImageDescriptionKeys = new string[]
            { "ACVS.Enterprise.Client.Core.Objects.IconStateStandard",
                "panelCommFail1", "panelDisabled", "panelOnline1", "panelOffline", "panelPowerfail", "panelTamper", "panelUnknown" };
        }

        /// <summary>
        /// Asks for a redraw when any changed property name is found in the status list. The test
        /// is a substring match on the comma-joined string, not an exact name match; when nothing
        /// matches, the base class decides.
        /// </summary>
        public override bool RequiresImageRefresh(CoreDSO dataObject)
        {
            string parameters = "CommnicationStatus,OnlineStatus,TroubleStatus,TamperStatus";

            foreach (String parameter in dataObject.ChangedProperties)
            {
                if (parameters.Contains(parameter)) return true;
            }

            return base.RequiresImageRefresh(dataObject);
        }

        public override void LoadCustomImage()
        {
            if (_dataObject != null)
            {
                // The cast yields null if the object is not a panel; the standard image is then
                // shown.
                PanelLite panel = GuiStaticLibrary.GetLiteDsoFromCoreDso(_dataObject) as PanelLite;
                // The checks run in priority order and the first match wins, so communication
                // trouble beats every online state. Trouble and tamper are reached only when
                // OnlineStatus is none of Disabled, Online, Offline or Unknown; for example, an
                // Online panel that is tampered gets key 3, not 6. When no branch matches,
                // _currentKey keeps its previous value.
                if (panel == null) _currentKey = 0;
                else if (panel.CommnicationStatus == ConnectedPro.Common.DSC.Objects.DSCPanelCommunicationStatus.Trouble) _currentKey = (int)key.panelCommFail1;
                else if (panel.OnlineStatus == ConnectedPro.Common.DSC.Objects.DSCPanelOnlineStatus.Disabled) _currentKey = (int)key.panelDisabled;
                else if (panel.OnlineStatus == ConnectedPro.Common.DSC.Objects.DSCPanelOnlineStatus.Online) _currentKey = (int)key.panelOnline1;
                else if (panel.OnlineStatus == ConnectedPro.Common.DSC.Objects.DSCPanelOnlineStatus.Offline) _currentKey = (int)key.panelOffline;
                else if (panel.OnlineStatus == ConnectedPro.Common.DSC.Objects.DSCPanelOnlineStatus.Unknown) _currentKey = (int)key.panelUnknown;
                else if (panel.TroubleStatus == ConnectedPro.Common.DSC.Objects.DSCPanelTroubleStatus.Trouble) _currentKey = (int)key.panelTrouble;
                else if (panel.TamperStatus == ConnectedPro.Common.DSC.Objects.DSCPanelTamperStatus.Tamper) _currentKey = (int)key.panelTamper;
            }
            else
                _currentKey = 0;
        }
    }

    /// <summary>
    /// normal class image source
    /// </summary>
    public class PanelClassImageSource : StateImageSourceBase
    {
        /// <summary>
        /// Same indexes as in PanelClassImage, and they must stay in step with StateImageKeys
        /// below.
        /// </summary>
        private enum key
        {
            panelCommFail1 = 1,
            panelDisabled = 2,
            panelOnline1 = 3,
            panelOffline = 4,
            panelTrouble = 5,
            panelTamper = 6,
            panelUnknown = 7
        }

        public PanelClassImageSource()
            : this(null)
        {
        }

        /// <summary>
        /// The as cast turns any argument that is not a CoreDSO into null, so such an argument is
        /// handled like the parameterless constructor.
        /// </summary>
        public PanelClassImageSource(Object dataObject)
            : this(dataObject as CoreDSO)
        {
            
        }

        public PanelClassImageSource(CoreDSO dataObject)  
            : base(dataObject)
        {
            // Only the descriptions are set here; the image keys come from the StateImageKeys
            // override, which builds a new array on each read.
            StateImageDescriptionKeys = new string[]
            { "ACVS.Enterprise.Client.Core.Objects.IconStateStandard",
                "panelCommFail1", "panelDisabled", "panelOnline1", "panelOffline", "panelPowerfail", "panelTamper", "panelUnknown" };
        }

        override public void LoadCustomImage()
        {
            if (DataObject != null)
            {
                PanelLite panel = GuiStaticLibrary.GetLiteDsoFromCoreDso(DataObject) as PanelLite;
                // Same ordered checks as PanelClassImage.LoadCustomImage, so both show the same
                // icon for the same panel and must be changed together.
                if (panel == null) CurrentKey = 0;
                else if (panel.CommnicationStatus == ConnectedPro.Common.DSC.Objects.DSCPanelCommunicationStatus.Trouble) CurrentKey = (int)key.panelCommFail1;
                else if (panel.OnlineStatus == ConnectedPro.Common.DSC.Objects.DSCPanelOnlineStatus.Disabled) CurrentKey = (int)key.panelDisabled;
                else if (panel.OnlineStatus == ConnectedPro.Common.DSC.Objects.DSCPanelOnlineStatus.Online) CurrentKey = (int)key.panelOnline1;
                else if (panel.OnlineStatus == ConnectedPro.Common.DSC.Objects.DSCPanelOnlineStatus.Offline) CurrentKey = (int)key.panelOffline;
                else if (panel.OnlineStatus == ConnectedPro.Common.DSC.Objects.DSCPanelOnlineStatus.Unknown) CurrentKey = (int)key.panelUnknown;
                else if (panel.TroubleStatus == ConnectedPro.Common.DSC.Objects.DSCPanelTroubleStatus.Trouble) CurrentKey = (int)key.panelTrouble;
                else if (panel.TamperStatus == ConnectedPro.Common.DSC.Objects.DSCPanelTamperStatus.Tamper) CurrentKey = (int)key.panelTamper;
            }
            else
                CurrentKey = 0;
        }

        public override string[] StateImageKeys
        {
            get
            {
                return new string[]
                { "_4233_IntrusionPanel", "_4233_IntrusionPanel_TelLineFail", "_4233_IntrusionPanel_Disabled", "_4233_IntrusionPanel_Online", "_4233_IntrusionPanel_Offline", "_4233_IntrusionPanel_PowerFailure",
                "_4233_IntrusionPanel_Tamper", "_4233_IntrusionPanel_Unknown" };
            }
        }

        /// <summary>
        /// Ties this source to PanelClassImage by that class's full type name.
        /// </summary>
        protected override string ClassImageTypeName 
        { 
            get { return typeof(PanelClassImage).FullName; } 
        }
    }



    public class DSCPanelHealthImage : StateImageBase
    {
        /// <summary>
        /// Values 0 to 3 index both arrays below, so the enum order must match their order of
        /// Unknown, AtRisk, Normal, DeviceAlert.
        /// </summary>
        private enum key
        {
            PanelHealthUnknown = 0,
            PanelHealthAtRisk,
            PanelHealthNormal,
            PanelHealthDeviceAlert
        }

        public DSCPanelHealthImage()
        {
            StateImageKeys = new string[]
            { 
                "_PanelHealth_Unknown",  
                "_PanelHealth_AtRisk", 
                "_PanelHealth_Normal", 
                "_PanelHealth_DeviceAlert"
            };

            StateImageDescriptionKeys = new string[]
            { 
                "HealthImageState_Unknown",  
                "HealthImageState_AtRisk", 
                "HealthImageState_Normal", 
                "HealthImageState_DeviceAlert"
            };
        }

       /// <summary>
       /// Unlike the panel image, a missing data object or a non-panel object returns early and
       /// leaves _currentKey unchanged rather than resetting it to 0.
       /// </summary>
       public override void LoadCustomImage()
        {
            if (_dataObject == null)
                return;

            PanelLite panel = GuiStaticLibrary.GetLiteDsoFromCoreDso(_dataObject) as PanelLite;
            if (panel == null)
                return;

            HealthStates hs = panel.HealthStatus;
            
            switch (hs)
            {
                case HealthStates.Unknown:
                    _currentKey = (int)key.PanelHealthUnknown;
                    break;

                case HealthStates.Normal:
                    _currentKey = (int)key.PanelHealthNormal;
                    break;

                case HealthStates.AtRisk:
                    _currentKey = (int)key.PanelHealthAtRisk;
                    break;

                case HealthStates.DeviceAlert:
                    _currentKey = (int)key.PanelHealthDeviceAlert;
                    break;

                // NotApplicable and any health state not listed leave the key set by an earlier
                // call, so the last real health state stays shown.
                case HealthStates.NotApplicable:
                    //retain the value
                    break;

            }
        }

    }

}
