namespace BRAVEBEX.Enterprise.Intrusion.Galaxy.Victor.GalaxyLiteObjects
{
    /// <summary>
    /// Module status of a Galaxy secondary device (RIO) as the client shows it. The values are the
    /// server's GalaxyDeviceModuleStatus numbers, which the device object stores as ModuleStatus;
    /// the ModuleStatus* names are the same values as the class images name them.
    /// </summary>
    public enum GalaxySecondaryDeviceModuleStatus
    {
        Unknown = 0,
        Tamper = 1,
        Normal = 2,
        Trouble = 3,
        ModuleMissing = 4,
        ModuleRestored = 5,
        ModuleStatusUnknown = Unknown,
        ModuleStatusTamper = Tamper,
        ModuleStatusNormal = Normal,
        ModuleStatusTrouble = Trouble,
        ModuleStatusMissing = ModuleMissing,
        ModuleStatusRestored = ModuleRestored,
    }
}
