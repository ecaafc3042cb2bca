/*
 * Response to a firmware update query: one RecommendedUpdate holding a package id and its device
 * list, plus operation status, status code and two messages. Here the status and code are strings,
 * not bool and int.
 */
using System.Runtime.Serialization;

namespace BRAVEBEX.Enterprise.DALROMEX.ServerComponent.Itv2BusinessLayer.Models
{
    [DataContract(Name = "FirmwareUpdateResponse")]
    public class FirmwareUpdateResponse
    {
        [DataMember(Name = "recommendedUpdate")]
        public RecommendedUpdate RecommendedUpdate { get; set; }
        [DataMember(Name = "operationStatus")]
        public string OperationStatus { get; set; }
        [DataMember(Name = "statusCode")]
        public string StatusCode { get; set; }
        [DataMember(Name = "statusMessage")]
        public string StatusMessage { get; set; }
        [DataMember(Name = "extendedStatusMessage")]
        public string ExtendedStatusMessage { get; set; }
    }
}
