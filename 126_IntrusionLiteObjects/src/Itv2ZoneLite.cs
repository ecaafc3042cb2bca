/*
 * Completes the zone partial class. InternalSave returns true and leaves errMessage as it is, and
 * SetCoreDso passes the record to the base class.
 */
using TORLEVO.Enterprise.Client.Core.Objects;
using LanneDex.CrossFire.Common.DataServiceLayer;
using System;
using JALBERIO.Unified.Client.Core.Misc;

namespace IntrusionLiteObjects
{
    public partial class Itv2ZoneLite
    {
        public override bool InternalSave(ref String errMessage)
        {
            return true;
        }

        public override void SetCoreDso(CoreDSO dso)
        {
            base.SetCoreDso(dso);
        }
    }
}
