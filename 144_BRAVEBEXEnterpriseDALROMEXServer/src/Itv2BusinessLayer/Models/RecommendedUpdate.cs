/*
 * The recommended firmware package in a FirmwareUpdateResponse: a package id and its
 * FirmwareDevice entries, serialized as packageId and firmwareDeviceList.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace BRAVEBEX.Enterprise.DALROMEX.ServerComponent.Itv2BusinessLayer.Models
{
    [DataContract(Name = "RecommendedUpdate")]
    public class RecommendedUpdate
    {
        [DataMember(Name = "packageId")]
        public string PackageId { get; set; }
        [DataMember(Name = "firmwareDeviceList")]
        public List<FirmwareDevice> FirmwareDeviceList { get; set; }
    }
}
