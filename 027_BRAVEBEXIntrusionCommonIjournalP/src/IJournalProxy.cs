/*
 * Defines the call through which a filled journal helper is dispatched.
 */
using BRAVEBEX.Intrusion.Common.JournalMessageContract;

namespace BRAVEBEX.Intrusion.Common.IjournalProxy
{
    public interface IJournalProxy
    {
        void JournalMessage(IJournalHelper helper);

    }
}
