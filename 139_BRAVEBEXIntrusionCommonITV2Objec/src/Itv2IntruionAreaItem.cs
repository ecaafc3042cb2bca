/*
 * Declares an ITV2 kind of IntrusionGroupItem with no members of its own, so all state and
 * behavior are inherited.
 */
using LanneDex.CrossFire.Common.Core;
using LanneDex.CrossFire.Common.DataServiceLayer;
using BRAVEBEX.Enterprise.Common.IntrusionObjects;

#pragma warning disable 1591
namespace BRAVEBEX.Intrusion.Common.ITV2Objects
{
    public class Itv2IntruionAreaItem : IntrusionGroupItem
    {
        
    }
}
#pragma warning restore 1591
