using System;

namespace BRAVEBEX.Elevator.ServerComponent.ElleTia.Utilities
{
    /// <summary>
    /// This class will store all the Xfire callbacks to a queue where it will be dequeued in seq and processed.
    /// This class will facilitate the transaction funcationality at the xfire end.
    /// </summary>
    internal class LocalXfireEvents
    {
        /// <summary>
        /// Numeric values of the kinds a queued callback can carry; only the credential, personnel
        /// and personnel-clearance pair kinds are dispatched, any other kind is dequeued and
        /// dropped.
        /// </summary>
        internal enum XfireEventType
        {
            PersonnelCreated = 0,
            PersonnelDeleted = 1,
            CredentialCreated = 2,
            CredentialUpdated = 3,
            CredentialDeleted = 4,
            PersonnelClearancePairCreated = 5,
            PersonnelClearancePairDeleted = 6,
            ReaderCreated = 7,
            ReaderDeleted = 8,
            ClearanceCreated = 9,
            ClearanceDeleted = 10,
            DoorCreated = 11,
            DoorDeleted = 12,
            GroupMemberCreated = 13,
            GroupMemberDeleted = 14
        }

        /// <summary>
        /// Decides which handler ProcessXfireEvent passes Sender and Args to.
        /// </summary>
        public XfireEventType EventType { get; set; }
        public object Sender { get; set; }
        public EventArgs Args { get; set; }
    }
}
