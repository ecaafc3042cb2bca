/*
 * Request body asking for firmware information: a language id, a uid and a list of InputDevice
 * entries. InputDevice is declared in the same file and names a device type, its image files,
 * version and market. It also carries a softwareVariant member, which the response device models
 * lack.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace BRAVEBEX.Enterprise.DALROMEX.ServerComponent.Itv2BusinessLayer.Models
{
    [DataContract(Name = "FirmwareRequest")]
    public class FirmwareRequest
    {
        [DataMember(Name = "languageId")]
        public string LanguageId { get; set; }
        [DataMember(Name = "uid")]
        public string Uid { get; set; }
        [DataMember(Name = "inputDeviceList")]
        public List<InputDevice> InputDeviceList { get; set; }
    }

    [DataContract(Name = "InputDevice")]
    public class InputDevice
    {
        [DataMember(Name = "type")]
        public string Type { get; set; }
        [DataMember(Name = "imageFiles")]
        public List<ImageFile> ImageFiles { get; set; }
        [DataMember(Name = "version")]
        public string Version { get; set; }
        [DataMember(Name = "market")]
        public string Market { get; set; }
        [DataMember(Name = "softwareVariant")]
        public string SoftwareVariant { get; set; }
    }
}
