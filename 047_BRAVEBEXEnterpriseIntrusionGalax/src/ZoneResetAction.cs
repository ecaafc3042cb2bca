/*
 * ZoneResetAction adds nothing to ResetZoneClientComponent; it is the type registered for zone
 * Reset.
 */
using LanneDex.CrossFire.Common.Actions;
using BRAVEBEX.Enterprise.Intrusion.Galaxy.CCure.GalaxyCCureObjects;
using LanneDex.CrossFire.Common.Interfaces;
using System.Windows.Forms;
using LanneDex.CrossFire.Client.Actions;


namespace BRAVEBEX.Enterprise.Intrusion.Galaxy.CCure.GalaxyCCureClient
{
    public class ZoneResetAction : ResetZoneClientComponent
    {
    }
}
