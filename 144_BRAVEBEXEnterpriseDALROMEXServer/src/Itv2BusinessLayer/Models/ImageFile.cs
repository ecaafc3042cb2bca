/*
 * Names one image file by id and version, both strings; FirmwareDevice, InputDevice and
 * FirmwareResponseDeviceLists hold lists of it.
 */
using System.Runtime.Serialization;

namespace BRAVEBEX.Enterprise.DALROMEX.ServerComponent.Itv2BusinessLayer.Models
{
    [DataContract(Name = "ImageFile")]
    public class ImageFile
    {
        [DataMember(Name = "imageFileId")]
        public string ImageFileId { get; set; }
        [DataMember(Name = "imageFileVer")]
        public string ImageFileVer { get; set; }
    }

}
