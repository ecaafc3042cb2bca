/*
 * Declares three access modes; the first two are implicitly 0 and 1, and the third is set to 2
 * explicitly.
 */
namespace BRAVEBEX.Enterprise.DALROMEX.ServerComponent.ServerComponentHelpers
{
    public enum ReadWriteAccessEnum
    {
        ReadOnlyMode,
        ReadWriteModeOnly,
        FullConfigurationMode = 2,
    }
}
