/*
 * Answer to a firmware update status query: a list of HistoryRequest entries serialized under the
 * name history, with a bool operation status and an int status code.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace BRAVEBEX.Enterprise.DALROMEX.ServerComponent.Itv2BusinessLayer.Models
{
    [DataContract(Name = "FirmwareUpdateStatusResponse")]
    public class FirmwareUpdateStatusResponse
    {
        [DataMember(Name = "history")]
        public List<HistoryRequest> HistoryRequests { get; set; }

        [DataMember(Name = "operationStatus")]
        public bool OperationStatus { get; set; }

        [DataMember(Name = "statusCode")]
        public int StatusCode { get; set; }
    }
}
