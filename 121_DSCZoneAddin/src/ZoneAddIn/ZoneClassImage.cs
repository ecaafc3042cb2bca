/*
 * Picks the state image for a zone from its current status. The constructor fills two parallel
 * arrays in which each index pairs an image key with a description key. RequiresImageRefresh
 * reports whether a change should trigger a redraw. LoadCustomImage turns the status into one of
 * those indexes through the private key enum and stores it in _currentKey.
 */
namespace ZoneAddIn

{

    public class ZoneClassImage : JALBERIO.Unified.Client.Core.MiscControls.StateImageBase
    {

        public ZoneClassImage() : base()
        {
            // Both arrays are indexed by the same key values. Index 0 (standard) and index 4
            // (normal) use the same image but different descriptions.
            base.StateImageKeys = new string[] { "_4232_Zone", "_4232_Zone_Unknown", "_4232_Zone_Disabled", "_4232_Zone_Open", "_4232_Zone", "_4232_Zone_Alarm", "_4232_Zone_Tamper", "_4232_Zone_ErrorFault" };
            base.StateImageDescriptionKeys = new string[] { "ACVS.Enterprise.Client.Core.Objects.IconStateStandard", "ZoneUnknown", "ZoneDisabled", "ZoneOpen", "ZoneNormal", "ZoneAlarm", "ZoneTamper", "ZoneFault" };
        }

        /// <summary>
        /// Any change to ZoneStatus forces a refresh. Other property changes are left to the base
        /// class to decide.
        /// </summary>
        public override bool RequiresImageRefresh(LanneDex.CrossFire.Common.DataServiceLayer.CoreDSO dataObject)
        {
            foreach (string changedProperty in dataObject.ChangedProperties)
            {
                if (("ZoneStatus".Equals(changedProperty)))
                {
                    return true;
                }
            }
            return base.RequiresImageRefresh(dataObject);
        }

        
        public override void LoadCustomImage()
        {
            if (_dataObject != null)
            {


                // The as cast gives null when the lite object is not a ZoneLite, which is handled
                // below.
                BRAVEBEX.Intrusion.Common.DSC.ClientObjectsLite.ZoneLite zl = JALBERIO.Unified.Client.Core.Misc.GuiStaticLibrary.GetLiteDsoFromCoreDso(_dataObject) as BRAVEBEX.Intrusion.Common.DSC.ClientObjectsLite.ZoneLite;

                // Choose image to display; an object that is not a ZoneLite shows the standard image
                if (zl == null)
                    _currentKey = 0;
                else if (zl.ZoneStatus == ConnectedPro.Common.DSC.Objects.DSCZoneStatus.NORMAL)
                    _currentKey = (int)key.ZoneNormal;
                else if (zl.ZoneStatus == ConnectedPro.Common.DSC.Objects.DSCZoneStatus.UNKNOWN)
                    _currentKey = (int)key.ZoneUnknown;
                else if (zl.ZoneStatus == ConnectedPro.Common.DSC.Objects.DSCZoneStatus.DISABLED)
                    _currentKey = (int)key.ZoneDisabled;
                else if (zl.ZoneStatus == ConnectedPro.Common.DSC.Objects.DSCZoneStatus.OPEN)
                    _currentKey = (int)key.ZoneOpen;
                else if (zl.ZoneStatus == ConnectedPro.Common.DSC.Objects.DSCZoneStatus.ALARM)
                    _currentKey = (int)key.ZoneAlarm;
                else if (zl.ZoneStatus == ConnectedPro.Common.DSC.Objects.DSCZoneStatus.TAMPER)
                    _currentKey = (int)key.ZoneTamper;
                else if (zl.ZoneStatus == ConnectedPro.Common.DSC.Objects.DSCZoneStatus.FAULT)
                    _currentKey = (int)key.ZoneFault;


            }
            else
            {
                // With no data object the standard image at index 0 is shown.
                _currentKey = 0;
            }
        }

        /// <summary>
        /// Each value is an index into the constructor's arrays. For example, ZoneAlarm = 5 selects
        /// "_4232_Zone_Alarm" and the "ZoneAlarm" description. Index 0 has no member here.
        /// </summary>
        private enum key
        {
            ZoneUnknown = 1,
            ZoneDisabled = 2,
            ZoneOpen = 3,
            ZoneNormal = 4,
            ZoneAlarm = 5,
            ZoneTamper = 6,
            ZoneFault = 7
        }
    }
}
