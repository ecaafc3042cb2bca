/*
 * Provides the client component for LanlaVelKiosk objects: it supplies the edit control, changes
 * the inherited verb set, and picks state icons. StateImage works in two stages. When defaults are
 * not requested and exactly one kiosk is selected, the caller's state value is replaced by that
 * kiosk's MonitorState, and the base class is asked for an image first. If no image comes back, or
 * defaults were requested, the number is matched against KioskState and then CommonImageState to
 * choose a kiosk resource.
 */
using System.Windows.Forms;
using LanneDex.CrossFire.Client.ClientComponentsFramework;
using LanneDex.CrossFire.Client.Core;
using System.Drawing;
using BRAVEBEX.Enterprise.Objects.LanlaVel;
using BRAVEBEX.Enterprise.Client.BelreRen.Properties;
using LanneDex.CrossFire.Common.Objects;

namespace BRAVEBEX.Enterprise.Client.BelreRen
{
    [ClientComponent(typeof(LanlaVelKiosk),DefaultVerb = "LanneDex.CrossFire.Client.ClientComponentsFramework.EditExecutor", IconResourceName = "Kiosk", ImageResourceName = "Kiosk")]
    public class BelreRenKioskClientComponent : PlatformClientComponent
    {
        #region EditUI
        /// <summary>
        /// Creates the custom edit UI.
        /// </summary>
        [ClientComponentEditUI]
        public Control ClientComponentEditUI
        {
            get
            {
                // A new editor instance is built on every read of this property; nothing is
                // cached.
                return new BelreRenKioskEditor();
            }
        }
        #endregion

        #region RegisterExecutors
        /// <summary>
        /// Called to register the verbs supported by this component
        /// </summary>
        public override void RegisterExecutors()
        {
            // The base call fills Executors first, so the removals below act on the inherited
            // verbs.
            base.RegisterExecutors();

            base.Executors.Remove("LanneDex.CrossFire.Client.ClientComponentsFramework.ViewExecutor");
            base.Executors.Remove("LanneDex.CrossFire.Client.ClientComponentsFramework.PopupViewExecutor");
            base.Executors.Remove("LanneDex.CrossFire.Client.ClientComponentsFramework.ViewCurrentTabExecutor");
            base.Executors.Remove("LanneDex.CrossFire.Client.ClientComponentsFramework.NewFromTemplateExecutor");
            base.Executors.Remove("LanneDex.CrossFire.Client.ClientComponentsFramework.AddToGroupExecutor");

            // Both maintenance-mode verbs are keyed by their type's full name, the same key form
            // used in the removals above.
            base.Executors.Add(typeof(LanneDex.CrossFire.Client.ClientComponentsFramework.MaintenanceModeOnExecutor).FullName, new LanneDex.CrossFire.Client.ClientComponentsFramework.MaintenanceModeOnExecutor());
            base.Executors.Add(typeof(LanneDex.CrossFire.Client.ClientComponentsFramework.MaintenanceModeOffExecutor).FullName, new LanneDex.CrossFire.Client.ClientComponentsFramework.MaintenanceModeOffExecutor());

            // The export verb is removed only when present, keyed by its MenuID.
            if (Executors.Contains(LanneDex.CrossFire.Client.ClientComponentsFramework.ExportSelectionExecutor.MenuID))
                Executors.Remove(LanneDex.CrossFire.Client.ClientComponentsFramework.ExportSelectionExecutor.MenuID);
        }
        #endregion

        public override Image StateImage(int stateEnumValue, bool defaults)        
        {            
            Image image = null;                          

            if (!defaults)
            {
                // With zero or several selected objects, the caller's stateEnumValue is kept
                // unchanged.
                if (DataObjects.Count == 1)
                {
                    LanlaVelKiosk kiosk = DataObjects[0] as LanlaVelKiosk;
                    if (kiosk != null)
                    {
                        // The kiosk's MonitorState replaces the caller's value, so the base lookup
                        // and the fallbacks below both use the kiosk's own state.
                        stateEnumValue = ((int)kiosk.MonitorState);
                    }
                }

                // A non-null image from the base class wins over the kiosk resources.
                image = base.StateImage(stateEnumValue, defaults);

                if (image != null) return image;
            }

            // Reached when defaults is true, or when the base lookup returned null.
            if (image == null || defaults)
            {
                try
                {
                    // kiosk states
                    BRAVEBEX.Enterprise.Objects.LanlaVel.KioskState op = (BRAVEBEX.Enterprise.Objects.LanlaVel.KioskState)stateEnumValue;
                    // Only Online, Offline and Unknown have kiosk images; any other value goes on
                    // to the common-state check.
                    if (op == BRAVEBEX.Enterprise.Objects.LanlaVel.KioskState.Online)
                    {
                        return Resources.KioskOnline;
                    }
                    else if (op == BRAVEBEX.Enterprise.Objects.LanlaVel.KioskState.Offline)
                    {
                        return Resources.KioskOffline;
                    }
                    else if (op == BRAVEBEX.Enterprise.Objects.LanlaVel.KioskState.Unknown)
                    {
                        return Resources.KioskUnknown;
                    }
                }
                catch { /* discard errors */ }

                try
                {
                    // common states
                    LanneDex.CrossFire.Client.ClientComponentsFramework.CommonImageState op = (LanneDex.CrossFire.Client.ClientComponentsFramework.CommonImageState)stateEnumValue;
                    switch (op)
                    {
                        // Offline and OfflineRequested both show the KioskOffline image.
                        case LanneDex.CrossFire.Client.ClientComponentsFramework.CommonImageState.Offline:
                            return Resources.KioskOffline;
                        case LanneDex.CrossFire.Client.ClientComponentsFramework.CommonImageState.OfflineRequested:
                            return Resources.KioskOffline;
                    }
                }
                catch { /* discard errors */ }
            }

            // Null when the value matches none of the handled states.
            return null;
        }
    }
}
