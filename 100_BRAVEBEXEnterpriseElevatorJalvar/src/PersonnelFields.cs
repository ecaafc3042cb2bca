using System.ComponentModel;
using LanneDex.NextGen.Common.SecurityObjects;
using BRAVEBEX.Enterprise.Elevator.Jalvaro.Common.Objects;

namespace BRAVEBEX.Enterprise.Elevator.Jalvaro.CCURE.Objects
{
    /// <summary>
    /// Personnel - Extensions for just some of person fields
    /// </summary>
    public enum PersonnelFields
    {
        /// <summary>
        /// None 
        /// </summary>
        None = 0,
        /// <summary>
        /// Personnel type ID
        /// </summary>
        [Description("Personnel Type")]
        PersonnelTypeID = 1,

        /// <summary>
        /// Alternate shunt (ADA)
        /// </summary>
        [Description("Alternate Shunt(ADA)")]
        AlternateShunt = 2,

        /// <summary>
        /// Noticed field
        /// </summary>
        [Description("Noticed")]
        Noticed = 3,

        /// <summary>
        /// Disabled field
        /// </summary>
        [Description("Disabled")]
        Disabled = 4,

        /// <summary>
        /// APBExempt field
        /// </summary>
        [Description("Antipassback Exempt")]
        APBExempt = 5,

        /// <summary>
        /// APBEvent field
        /// </summary>
        [Description("Activates Antipassback Event")]
        APBEvent = 6,

        /// <summary>
        /// IntrusionZoneAdmin field
        /// </summary>
        [Description("Intrusion Zone Administrator")]
        IntrusionZoneAdmin = 7,

        /// <summary>
        /// KeypadCommandAdmin field
        /// </summary>
        [Description("Keypad Commands Administrator")]
        KeypadCommandAdmin = 8,

        /// <summary>
        /// Escort Option
        /// </summary>
        [Description("Escort Option")]
        EscortOption = 9,

        /// <summary>
        /// Inactivity Exempt
        /// </summary>
        [Description("Inactivity Exempt")]
        InactivityExempt = 10,

        /// <summary>
        /// Can Perform Guard Tour
        /// </summary>
        [Description("Can Perform Guard Tour")]
        CanPerformGuardTour = 11,

        /// <summary>
        /// ADAPINExempt
        /// </summary>
        [Description("PIN Exempt(ADA)")]
        ADAPINExempt = 12,

        /// <summary>
        /// OnWatchList
        /// </summary>
        [Description("On WatchList")]
        OnWatchList = 13,

    }
}
