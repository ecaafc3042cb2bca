/*
 * Request to start firmware downloads for a uid, with the request ids as one string and the
 * FirmwareDevice entries to fetch. The lower-case properties serialize as requestIds and uid.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace BRAVEBEX.Enterprise.DALROMEX.ServerComponent.Itv2BusinessLayer.Models
{
    [DataContract(Name = "StartDownloadRequest")]
    public class StartDownloadRequest
    {
        [DataMember(Name = "requestIds")]
        public string requestIds { get; set; }
        [DataMember(Name = "uid")]
        public string uid { get; set; }
        [DataMember(Name = "firmwareDeviceList")]
        public List<FirmwareDevice> FirmwareDeviceList { get; set; }
    }
}
