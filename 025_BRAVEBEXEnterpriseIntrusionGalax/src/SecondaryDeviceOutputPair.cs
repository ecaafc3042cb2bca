/*
 * Subclass of SecondaryDeviceOutputLink in the Galaxy objects namespace; it declares no members of
 * its own.
 */
using LanneDex.CrossFire.Common.DataServiceLayer;
using LanneDex.CrossFire.Common.Core;

namespace BRAVEBEX.Enterprise.Intrusion.Galaxy.Common.Objects
{
    public class SecondaryDeviceOutputPair : BRAVEBEX.Enterprise.Common.IntrusionObjects.SecondaryDeviceOutputLink
    {
    }
}
