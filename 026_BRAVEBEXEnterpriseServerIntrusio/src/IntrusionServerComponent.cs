/*
 * Abstract server component that hands out an intrusion journal helper for itself and carries a
 * settable panel processor; journaling runs the base component's handling first.
 */
using BRAVEBEX.Intrusion.Common.JournalMessageContract;

namespace BRAVEBEX.Enterprise.Server.IntrusionServerComponent
{
    public abstract class IntrusionServerComponent : BRAVEBEX.Enterprise.Common.BaseServerComponent.BaseServerComponent
    {
        public IntrusionJournalHelper JournalHelper
        {
            get
            {
                // The helper is looked up through Instance on every read instead of being kept in
                // a field.
                return IntrusionJournalHelper.Instance(this);
            }
        }

        public override void JournalMessage(IJournalHelper helper)
        {
            base.JournalMessage(helper);
            var intrusionHelper = IntrusionJournalHelper.Instance(this);
        }

        public PanelProcessor PanelProcessor { get; set; }
    }
}
