/*
 * Same shape as FirmwareDownloadResponse, but it holds an array of Sessionfirmwaredevice and gives
 * no explicit member names, so members serialize under their property names as written.
 */
using System.Runtime.Serialization;

namespace BRAVEBEX.Enterprise.DALROMEX.ServerComponent.Itv2BusinessLayer.Models
{
    [DataContract]
    public class Rootobject
    {
        [DataMember]
        public Sessionfirmwaredevice[] SessionFirmwareDevices { get; set; }
        [DataMember]
        public bool OperationStatus { get; set; }
        [DataMember]
        public int StatusCode { get; set; }
        [DataMember]
        public string StatusMessage { get; set; }
        [DataMember]
        public string ExtendedStatusMessage { get; set; }
    }
}
