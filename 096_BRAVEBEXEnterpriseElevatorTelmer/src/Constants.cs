namespace BRAVEBEX.Enterprise.Elevator.Telmerio.LiteObjects
{
    public static class Constants
    {
        /// <summary>
        /// Add-in identifiers are matched as exact strings, so renaming a value breaks the link to
        /// its add-in.
        /// </summary>
        public const string ElevatorAddin = "OtisElevatorAddin";
        public const string FloorAddin = "OtisFloorAddin";
        public const string DopAddin = "OtisDopAddin";
        public const string CopAddin = "CopAddin";
        public const string DLMAddin = "OtisDlmAddin"; // Destination Landing Matrix
        /// <summary>
        /// The GLM identifier uses a different prefix from the Otis ones; it must match the
        /// registered add-in name exactly.
        /// </summary>
        public const string GLMAddin = "VeldadexGlobalLandingMatrixAddin"; // Global Landing Matrix
        public const string CopClearanceAddin = "CopClearanceAddin";
        public const string UserTypeAddin = "UserTypeAddin";
        public const string OtisClearanceAddin = "OtisClearanceAddin";
		//needed for the journal plugin to get the message format since journal actions are dynamically loaded into the client.
		public const string JournalStateChangeMessageFormat = "ACVS.Enterprise.Common.Journal.JournalStateChange";
		/// <summary>
		/// Journal format names are resolved at run time by string, so a mismatch only shows when
		/// the journal message is loaded.
		/// </summary>
		public const string JournalActivityMessageFormat = "BRAVEBEX.Enterprise.Elevator.Veldadex.Victor.JournalMessageTypes.JournalVeldadexMessage";
		public const string JournalFloorActivityMessageFormat = "JournalElevatorMessage";
        public const string PersonalGroupAddin = "PersonalGroupAddin";
    }
}
