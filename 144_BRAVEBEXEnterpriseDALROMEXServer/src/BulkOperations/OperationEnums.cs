/*
 * Lists the kinds of bulk operation, each with an explicit number from 1 to 5.
 */
namespace BRAVEBEX.Enterprise.DALROMEX.ServerComponent.BulkOperations
{
    internal enum OperationEnums
    {
        Synchronization = 1,
        FirmwareDownload = 2,
        ImportConfiguration = 3,
        Unknown = 4,
        FetchStatus = 5
    }
}
