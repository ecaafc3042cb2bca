// Stand-in for the LanneDex NextGen journal log message formats (LanneDex.NextGen.Common.LogMessageFormats).
namespace LanneDex.NextGen.Common.LogMessageFormats
{
    /// <summary>Log type of a card-rejected journal entry.</summary>
    public class CardRejected { }

    /// <summary>Message format of card-rejected entries.</summary>
    public class CardRejectedFormat : LanneDex.CrossFire.Common.DataServiceLayer.MessageFormatBase
    {
        /// <summary>Resources holding the format's text.</summary>
        public virtual string ResourceName { get { return null; } }

        /// <summary>Why a card was rejected.</summary>
        public enum JournalLogCardRejectCode
        {
            RejectedUnknownReason = 0,
            CardholderClearanceNotApplicableAtThisSite,
            CardholderDeactivated,
            Controller,
            CredentialDisabled,
            CredentialExpired,
            CredentialLost,
            CredentialStolen,
            CredentialStolenStopped,
            InvalidCredential,
            JournalRejectCardExpired,
            JournalRejectCardIsLost,
            JournalRejectCardIsStolen,
            JournalRejectCredentialIsNotAssigned,
            JournalRejectInvalidFormat,
            JournalRejectPersInvalidClearance,
            JournalRejectPersonnelDisabled,
            PersonnelDisabled,
        }
    }
}
