/*
 * Declares Sessionfirmwaredevice and Imagefiles as data contracts without explicit names, so they
 * serialize under the class and property names as written, such as ImageFileID. They mirror
 * FirmwareResponseDeviceLists and ImageFile, but here UpdateOrder and
 * EstimatedLocalUpdateTimeInMinutes are int and the image files are an array. Rootobject holds an
 * array of Sessionfirmwaredevice.
 */
using System;
using System.Runtime.Serialization;

namespace BRAVEBEX.Enterprise.DALROMEX.ServerComponent.Itv2BusinessLayer.Models
{
    [DataContract]
    public class Sessionfirmwaredevice
    {
        [DataMember]
        public string RequestId { get; set; }
        [DataMember]
        public string FileName { get; set; }
        [DataMember]
        public int UpdateOrder { get; set; }
        [DataMember]
        public string DisplayName { get; set; }
        [DataMember]
        public string TranslatedDescription { get; set; }
        [DataMember]
        public int EstimatedLocalUpdateTimeInMinutes { get; set; }
        [DataMember]
        public string Type { get; set; }
        [DataMember]
        public Imagefiles[] ImageFiles { get; set; }
        [DataMember]
        public string Version { get; set; }
        [DataMember]
        public string Market { get; set; }
    }
    [DataContract]
    public class Imagefiles
    {
        [DataMember]
        public string ImageFileID { get; set; }
        [DataMember]
        public string ImageFileVer { get; set; }
    }
}
