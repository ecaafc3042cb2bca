/*
 * Nested enums that classify personnel journal results: why a credential was rejected, and whether
 * the result concerns clearance, credential, schedule or admission. Each value is set explicitly.
 */
namespace BRAVEBEX.Elevator.ServerComponent.ElleTia.Utilities
{
    public class CommonEnum
    {
        public enum JournalPersonnelRejectedReasonMessageType
        {
            Disabled = 0,
            DisabledByInactivity = 1,
            Lost = 2,
            Stolen = 3,
            Expired = 4,
            None = 5
        }

        public enum JournalPersonnelRejectedMessageType
        {
            Clearance = 0,
            Credential = 1,
            Schedule = 2,
            Admitted = 3
        }
    }
}
