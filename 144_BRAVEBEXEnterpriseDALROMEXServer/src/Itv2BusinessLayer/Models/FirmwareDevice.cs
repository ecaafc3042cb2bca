/*
 * Describes one firmware package for a device as a serializable data contract: file name, update
 * order, display name, translated description, estimated update time, type, image files, version
 * and market. Every scalar is held as a string, including the update order and the minutes
 * estimate, so callers must parse them. RecommendedUpdate and StartDownloadRequest both hold lists
 * of it.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace BRAVEBEX.Enterprise.DALROMEX.ServerComponent.Itv2BusinessLayer.Models
{
    [DataContract(Name = "FirmwareDevice")]
    public class FirmwareDevice
    {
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
