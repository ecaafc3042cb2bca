// Journal message contract (027 JournalProxyBase routes to it; the journal
// message types 008, 011, 043, 053, 065, 080, 081, 086, 097, 098, 136, 140 implement it).
namespace BRAVEBEX.Intrusion.Common.JournalMessageContract
{
    /// <summary>
    /// A journal message type. The proxy creates one of each implementing type and hands it every
    /// helper whose MessageTypeProperty equals MessageType().
    /// </summary>
    public interface IJournalMessageContract
    {
        /// <summary>The message type string this contract handles.</summary>
        string MessageType();

        /// <summary>Which kind of contract this is; Printout contracts stop forwarding.</summary>
        ContractType MessageContractType { get; }

        /// <summary>Formats and sends the journal entry the helper describes.</summary>
        void JournalMessage(IJournalHelper journalHelper);
    }
}
