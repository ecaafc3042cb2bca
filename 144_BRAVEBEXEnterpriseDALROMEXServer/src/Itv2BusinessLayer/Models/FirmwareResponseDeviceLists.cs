/*
 * One device entry in a firmware download response, with the same members as FirmwareDevice plus a
 * request id, and all scalars kept as strings. Despite the plural name it describes a single
 * device. FirmwareDownloadResponse and SessionFirmwareDevices hold lists of it.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace BRAVEBEX.Enterprise.DALROMEX.ServerComponent.Itv2BusinessLayer.Models
{
    [DataContract(Name = "FirmwareResponseDeviceLists")]
    public class FirmwareResponseDeviceLists
    {
        /// <summary>
        /// Ties this entry to its download request; it is the one member FirmwareDevice lacks.
        /// </summary>
        [DataMember(Name = "requestId")]
        public string RequestId { get; set; }
        [DataMember(Name = "fileName")]
        public string FileName { get; set; }
        [DataMember(Name = "updateOrder")]
        public string UpdateOrder { get; set; }
        [DataMember(Name = "displayName")]
        public string DisplayName { get; set; }
        [DataMember(Name = "translatedDescription")]
        public string TranslatedDescription { get; set; }
        [DataMember(Name = "estimatedLocalUpdateTimeInMinutes")]
        public string EstimatedLocalUpdateTimeInMinutes { get; set; }
        [DataMember(Name = "type")]
        public string Type { get; set; }
        [DataMember(Name = "imageFiles")]
        public List<ImageFile> ImageFiles { get; set; }
        [DataMember(Name = "version")]
        public string Version { get; set; }
        [DataMember(Name = "market")]
        public string Market { get; set; }
    }
}
