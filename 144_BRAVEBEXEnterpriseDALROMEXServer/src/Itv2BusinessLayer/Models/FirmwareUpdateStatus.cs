/*
 * Request body for a firmware update status query, carrying only a uid string.
 */
using System.Runtime.Serialization;

namespace BRAVEBEX.Enterprise.DALROMEX.ServerComponent.Itv2BusinessLayer.Models
{
    [DataContract(Name = "FirmwareUpdateStatus")]
    public class FirmwareUpdateStatus
    {
        [DataMember(Name = "uid")]
        public string Uid { get; set; }
    }
}
