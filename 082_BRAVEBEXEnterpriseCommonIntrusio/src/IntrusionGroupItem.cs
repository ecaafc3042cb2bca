/*
 * An object link extended with a group name, held in a plain auto-property.
 */
using LanneDex.CrossFire.Common.ClientInterfaceLayer;

namespace BRAVEBEX.Enterprise.Common.IntrusionObjects
{
    public class IntrusionGroupItem : LanneDex.CrossFire.Common.DataServiceLayer.CoreObjectLink
    {
        public string GroupName { get; set; }
    }
}
