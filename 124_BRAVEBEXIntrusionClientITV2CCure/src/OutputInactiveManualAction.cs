
/*
 * Defines a configurable manual action that sets an ITV2 output inactive by wrapping an
 * Itv2OutputInactiveCommand as the base class's action object.
 */
using LanneDex.CrossFire.Common.Actions;
using LanneDex.CrossFire.Common.DataServiceLayer;
using LanneDex.CrossFire.Client.Actions;

using LanneDex.CrossFire.Common.ClientInterfaceLayer;
using LanneDex.CrossFire.Common.Interfaces;

using LanneDex.NextGen.Common.SecurityObjects;

using LanneDex.NextGen.Common.SecurityObjectDefinitions;

using BRAVEBEX.Intrusion.Common.ITV2CCureObjects;
using BRAVEBEX.Enterprise.Common.IntrusionEventArgs;

namespace BRAVEBEX.Intrusion.Client.ITV2CCureClient
{
  public class OutputInactiveManualAction : SetPropertyActionBase, IActionConfiguration
  {
    public OutputInactiveManualAction()
    {
      // Held as SetProperty so the base class can store it; TargetType restricts it to
      // Itv2CCureOutput objects and ConfigurationType points back to this class by full type name.
      SetProperty actionObject = new Itv2OutputInactiveCommand();
      actionObject.TargetType = typeof(Itv2CCureOutput).FullName;
      actionObject.ConfigurationType = typeof(OutputInactiveManualAction).FullName;

      base.ActionObject = actionObject;
    }

    /// <summary>
    /// Overridden only to return the base editor unchanged.
    /// </summary>
    public override System.Windows.Forms.Control Editor
    {
      get 
      {
        return base.Editor;
      }
    }
  }
}
