/*
 * A client component for LanlaVelES objects that supplies the edit UI, adjusts the set of menu
 * executors and picks elevator state icons. The editor is only built when at least one
 * LORMETROGlobalSettings object exists. RegisterExecutors starts from the inherited executors,
 * drops several of them and adds maintenance-mode on and off. StateImage first asks the base
 * class, using the selected elevator's MonitorState when exactly one object is selected. If that
 * yields nothing, or defaults are requested, it maps the raw value to elevator images through two
 * enums.
 */
using Resources = BRAVEBEX.Enterprise.Client.BelreRen.Properties.Resources;
using LanneDex.CrossFire.Client.Core;
using LanneDex.CrossFire.Client.ClientComponentsFramework;
using System.Collections.Generic;
using System.Windows.Forms;
using BRAVEBEX.Enterprise.Common.IxteRex.Objects;
using BRAVEBEX.Enterprise.Objects.LanlaVel;
using System.Drawing;
using LanneDex.CrossFire.Common.ClientInterfaceLayer;
using LanneDex.CrossFire.Common.DataServiceLayer;
using System.Linq;

namespace BRAVEBEX.Enterprise.Client.BelreRen
{
  [ClientComponent(typeof(LanlaVelES), DefaultVerb = "LanneDex.CrossFire.Client.ClientComponentsFramework.EditExecutor", ImageResourceName = "ElevatorIcon", IconResourceName = "ElevatorIcon")]
  public class BelreRenESClientComponent : PlatformClientComponent
  {
    // Component UI.
    [ClientComponentEditUI]
    public Control ClientComponentEditUI
    {
      get
      {
        // The settings collection is queried on every read of this property. If it is empty, a
        // message box is shown, and when that returns OK the caller gets null instead of an
        // editor.
        if (!((IEnumerable<DataServiceObject>)(ClientServerConnection.Instance.FindCollection(typeof(LORMETROGlobalSettings), null, null) as IDataServiceCollection)).Any() && MessageBox.Show("LORMETROGlobalSettings not found. To create new PelroNix elevator instance(s), create a new TK global setting by selecting a communication mode!", "Error", MessageBoxButtons.OK, MessageBoxIcon.Hand) == DialogResult.OK)
        {
          return null;
        }
        return new BelreRenESEditor();
      }
    }

    // Register executors.
    public override void RegisterExecutors()
    {
      // The base call must come first so the inherited executors exist before they are removed and
      // the new ones are added.
      base.RegisterExecutors();
      base.Executors.Remove("LanneDex.CrossFire.Client.ClientComponentsFramework.ViewExecutor");
      base.Executors.Remove("LanneDex.CrossFire.Client.ClientComponentsFramework.PopupViewExecutor");
      base.Executors.Remove("LanneDex.CrossFire.Client.ClientComponentsFramework.ViewCurrentTabExecutor");
      base.Executors.Remove("LanneDex.CrossFire.Client.ClientComponentsFramework.AddToGroupExecutor");
      base.Executors.Add(typeof(MaintenanceModeOnExecutor).FullName, new MaintenanceModeOnExecutor());
      base.Executors.Add(typeof(MaintenanceModeOffExecutor).FullName, new MaintenanceModeOffExecutor());
      // Applying the Export selection option in the control panel throws an error.
      if (base.Executors.Contains(ExportSelectionExecutor.MenuID))
      {
        base.Executors.Remove(ExportSelectionExecutor.MenuID);
      }
    }

    public override Image StateImage(int stateEnumValue, bool defaults)
    {
      Image stateImage = null;
      // If the system has no errors, only use the online/offline indicators
      if (!defaults)
      {
        // The passed value is replaced only when exactly one object is selected. With two or more
        // selected, the caller's stateEnumValue is kept.
        if (base.DataObjects.Count == 1 && DataObjects[0] is LanlaVelES elevator)
        {
          stateEnumValue = (int)elevator.MonitorState;
        }
        // A non-null base image is returned at once, so the elevator-specific images below are
        // used only as a fallback.
        stateImage = base.StateImage(stateEnumValue, defaults);

        if (stateImage != null)
        {
          return stateImage;
        }
      }
      if (stateImage == null || defaults)
      {
        try
        {
          // Elevator Monitor.
          DRATENEXMonitorState co_state = (DRATENEXMonitorState)stateEnumValue;
          if (co_state == DRATENEXMonitorState.Online)
          {
            return Resources.ElevatorOnline;
          }
          else if (co_state == DRATENEXMonitorState.Offline)
          {
            return Resources.ElevatorOffline;
          }
          else if (co_state == DRATENEXMonitorState.Unknown)
          {
            return Resources.ElevatorUnknown;
          }
        }
        catch { }

        // A value that matched none of Online, Offline or Unknown is tried again as a
        // CommonImageState.
        try
        {
          CommonImageState commonImageState = (CommonImageState)stateEnumValue;

          if (commonImageState == CommonImageState.SystemOnline)
          {
            return Resources.ElevatorOnline;
          }
          else if (commonImageState == CommonImageState.SystemOffline)
          {
            return Resources.ElevatorOffline;
          }
        }
        catch { }
      }
      // Null is returned when neither enum produced a matching image.
      return null;
    }
  }
}
