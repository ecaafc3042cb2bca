/*
 * One entry of firmware update history as listed in FirmwareUpdateStatusResponse: timestamp, SIM
 * number, file and request id, start, update and finish times, a status code, a progress
 * percentage and a retry count. The times are plain strings, so no date format is enforced here.
 * Its JSON name requestID differs in case from requestId in the device models.
 */
using System.Runtime.Serialization;

namespace BRAVEBEX.Enterprise.DALROMEX.ServerComponent.Itv2BusinessLayer.Models
{
    [DataContract(Name = "HistoryRequest")]
    public class HistoryRequest
    {
        [DataMember(Name = "timestamp")]
        public string TimeStamp { get; set; }

        [DataMember(Name = "simNumber")]
        public string SIMNumber { get; set; }

        [DataMember(Name = "fileName")]
        public string FileName { get; set; }

        [DataMember(Name = "requestID")]
        public string RequestID { get; set; }

        [DataMember(Name = "startTime")]
        public string StartTime { get; set; }

        [DataMember(Name = "statusCode")]
        public int StatusCode { get; set; }

        [DataMember(Name = "percentage")]
        public int Percentage { get; set; }

        [DataMember(Name = "updateTime")]
        public string UpdateTime { get; set; }

        [DataMember(Name = "finishTime")]
        public string FinishTime { get; set; }

        [DataMember(Name = "retries")]
        public int Retries { get; set; }
    }
}
