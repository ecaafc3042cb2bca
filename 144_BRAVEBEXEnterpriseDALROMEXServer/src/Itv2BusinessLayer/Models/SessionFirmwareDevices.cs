/*
 * Wraps a list of FirmwareResponseDeviceLists in a public field, which is serialized because it is
 * marked DataMember.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace BRAVEBEX.Enterprise.DALROMEX.ServerComponent.Itv2BusinessLayer.Models
{
    [DataContract]
    public class SessionFirmwareDevices
    {
        [DataMember]
        public List<FirmwareResponseDeviceLists> FirmwareDeviceList;
    }
}
