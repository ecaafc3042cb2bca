/*
 * Result of a firmware download request: a list of FirmwareResponseDeviceLists entries plus the
 * outcome as a bool flag, an int status code and two messages. Unlike FirmwareUpdateResponse, the
 * flag and code here are typed rather than strings.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace BRAVEBEX.Enterprise.DALROMEX.ServerComponent.Itv2BusinessLayer.Models
{
    [DataContract(Name = "FirmwareDownloadResponse")]
    public class FirmwareDownloadResponse
    {
        [DataMember(Name = "sessionFirmwareDevices")]
        public List<FirmwareResponseDeviceLists> SessionFirmwareDevices { get; set; }
        [DataMember(Name = "operationStatus")]
        public bool OperationStatus { get; set; }
        [DataMember(Name = "statusCode")]
        public int StatusCode { get; set; }
        [DataMember(Name = "statusMessage")]
        public string StatusMessage { get; set; }
        [DataMember(Name = "extendedStatusMessage")]
        public string ExtendedStatusMessage { get; set; }
    }
}
