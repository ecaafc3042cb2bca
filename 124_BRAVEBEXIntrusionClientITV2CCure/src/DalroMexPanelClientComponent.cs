/*
 * Binds the panel object type to the client framework: it supplies the edit control, builds the
 * table of executors (the actions offered for a panel), and picks the state icon shown for it.
 * RegisterExecutors layers panel actions over the base set and strips three view executors.
 * StateImage tries the base class image before falling back to the panel's own bitmaps from the
 * resource file.
 */
namespace BRAVEBEX.Intrusion.Client.ITV2CCureClient
{
    using System;
    using System.Drawing;
    using System.Windows.Forms;
    using LanneDex.CrossFire.Client.ClientComponentsFramework;
    using LanneDex.CrossFire.Client.Core;
    using BRAVEBEX.Intrusion.Common.ITV2CCureObjects;

    using PRM = BRAVEBEX.Intrusion.Client.ITV2CCureClient.Properties.Resources;

    /// <summary>
    /// The attribute ties this component to Itv2CCurePanel objects, names the framework edit
    /// executor as the default verb, and points both the icon and the image at the same resource
    /// name.
    /// </summary>
    [ClientComponent(typeof (Itv2CCurePanel), DefaultVerb = "LanneDex.CrossFire.Client.ClientComponentsFramework.EditExecutor", IconResourceName = "Panel16X16", ImageResourceName = "Panel16X16")]
    public class DalroMexPanelClientComponent : PlatformClientComponent
    {
        /// <summary>
        /// Retrieves the Client Component Edit User Interface.
        /// </summary>
        [ClientComponentEditUIAttribute]
        public Control ClientComponentEditUI
        {
            // Builds a fresh editor control on every read, so each caller gets a new instance and
            // no editor state is kept between reads.
            get { return new DalroMexPanelEditor(); }
        }

        /// <summary>
        /// Registers the dsc ITv2 Panel's executors.
        /// </summary>
        public override void RegisterExecutors()
        {
            // Base registration runs first, so the Remove calls below act on the table it has
            // already filled.
            base.RegisterExecutors();
            // Each entry is keyed by the executor's full type name, the same form of key the
            // Remove calls below spell out as literal strings.
            Executors.Add(typeof(SynchronizeAction).FullName, new SynchronizeAction());
            Executors.Add(typeof(SynchronizeToPanelAction).FullName, new SynchronizeToPanelAction());
            Executors.Add(typeof(ViewEncryptedTextAction).FullName, new ViewEncryptedTextAction());
            Executors.Add(typeof(VirtualKeyPad).FullName, new VirtualKeyPad());
            Executors.Add(typeof(Itv2PanelGlobalAwayArmAction).FullName, new Itv2PanelGlobalAwayArmAction());
            Executors.Add(typeof(Itv2PanelGlobalStayArmAction).FullName, new Itv2PanelGlobalStayArmAction());
            Executors.Add(typeof(Itv2PanelGlobalDisarmAction).FullName, new Itv2PanelGlobalDisarmAction());
            Executors.Add(typeof(EnableOpenCloseAction).FullName, new EnableOpenCloseAction());
            Executors.Add(typeof(DisableOpenCloseAction).FullName, new DisableOpenCloseAction());
            Executors.Add(typeof(PanelExportAction).FullName, new PanelExportAction());
            Executors.Add(typeof(PanelImportAction).FullName, new PanelImportAction());
            Executors.Add(typeof(FirmwareDownloadAction).FullName, new FirmwareDownloadAction());
            // Removing these three keys takes the view, popup view and view-current-tab executors
            // out of this component's table, whatever the base call put there under those names.
            Executors.Remove("LanneDex.CrossFire.Client.ClientComponentsFramework.ViewExecutor");
            Executors.Remove("LanneDex.CrossFire.Client.ClientComponentsFramework.PopupViewExecutor");
            Executors.Remove("LanneDex.CrossFire.Client.ClientComponentsFramework.ViewCurrentTabExecutor");
            this.Executors.Add(typeof(MaintenanceModeOnExecutor).FullName, new MaintenanceModeOnExecutor());
            this.Executors.Add(typeof(MaintenanceModeOffExecutor).FullName, new MaintenanceModeOffExecutor());
            Executors.Add(typeof(Itv2AssiocationPersonnel).FullName, new Itv2AssiocationPersonnel());

        }

        /// <summary>
        /// Returns the icon for a state value. With defaults false, the live monitor state of a
        /// single selected panel and the base class image take priority over the mapping below;
        /// with defaults true, the mapping is used directly.
        /// </summary>
        public override Image StateImage(int stateEnumValue, bool defaults)
        {
            if (!defaults)
            {
                // Only a selection of exactly one panel replaces the passed value with that
                // panel's MonitorState; with zero or several objects the caller's value is kept.
                if (DataObjects.Count == 1)
                {
                    if (DataObjects[0] is Itv2CCurePanel)
                    {
                        stateEnumValue = (int)(DataObjects[0] as Itv2CCurePanel).MonitorState;
                    }
                }
                // A non-null base image wins; a null one falls through to the resource lookups
                // below.
                Image toReturn = base.StateImage(stateEnumValue, false);
                if (toReturn != null)
                {
                    return toReturn;
                }
            }

            try
            {
                // Casting an int to an enum accepts any value, so a number that matches none of
                // these eight cases leaves the switch and is tried against the CommonImageState
                // mapping next.
                Itv2PanelMonitorState eventArgEnum = (Itv2PanelMonitorState)stateEnumValue;
                switch (eventArgEnum)
                {
                    case Itv2PanelMonitorState.Online:
                        return PRM.Itv2PanelOnline;

                    case Itv2PanelMonitorState.Offline:
                        return PRM.Itv2PanelOffline;

                    case Itv2PanelMonitorState.Disabled:
                        return PRM.Itv2PanelDisabled;

                    case Itv2PanelMonitorState.BatteryTrouble:
                        return PRM.Itv2PanelBatteryTrouble;

                    case Itv2PanelMonitorState.Synchronizing:
                        return PRM.Itv2PanelSynchronizing;

                    case Itv2PanelMonitorState.Tamper:
                        return PRM.Itv2PanelTamper;

                    case Itv2PanelMonitorState.Trouble:
                        return PRM.Itv2PanelTrouble;

                    case Itv2PanelMonitorState.PowerFail:
                        return PRM.Itv2PanelPowerFail;
                }
            }
            catch (Exception ex)
            {
                System.Diagnostics.Trace.WriteLine(ex.Message);
            }

            try
            {
                // The same number is read again as a CommonImageState; only Offline and Disabled
                // map here, and they reuse the panel offline and disabled bitmaps.
                CommonImageState eventArgEnum = (CommonImageState)stateEnumValue;
                switch (eventArgEnum)
                {
                    case CommonImageState.Offline:
                        return PRM.Itv2PanelOffline;

                    case CommonImageState.Disabled:
                        return PRM.Itv2PanelDisabled;
                }
            }
            catch (Exception ex)
            {
                System.Diagnostics.Trace.WriteLine(ex.Message);
            }

            // Neither enum matched, so the caller gets null and must handle a missing icon.
            return null;
        }
    }
}
