// The property names the driver's cache look-ups use.
namespace BRAVEBEX.Enterprise.Server.OTISElevatorElevatorDriver.Objects
{
    /// <summary>Property names of the clearance / default landing-matrix objects.</summary>
    internal static class CLMStrings
    {
        public const string ClearanceID = "ClearanceID";
        public const string ClearanceIndex = "ClearanceIndex";
        public const string ElevatorObjectID = "ElevatorObjectID";
        public const string KioskGUID = "KioskGUID";
    }

    /// <summary>Property names every stored object has.</summary>
    internal static class CoreDSOStrings
    {
        public const string ObjectID = "ObjectID";
    }

    /// <summary>Property names of the personnel-clearance pair.</summary>
    internal static class PersonnelStrings
    {
        public const string PersonnelID = "PersonnelID";
        public const string ClearanceID = "ClearanceID";
    }
}
