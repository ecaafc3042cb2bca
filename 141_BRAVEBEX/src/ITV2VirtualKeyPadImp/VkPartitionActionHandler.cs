/*
 * Sends arm and disarm requests for one partition of the device to the client interface engine as
 * "Notify" service requests. Each request carries the device data object and an event built from
 * its ObjectID, the partition number and Pin. ArmPartition takes any mode whose text is a
 * PartitionArmedStateEnum name and sends Disarm through DisarmPartition. Pin must be set before
 * either call.
 */
using LanneDex.CrossFire.Common.ClientInterfaceLayer;
using Interfaces = BRAVEBEX.Intrusion.Common.Interfaces;

namespace ITV2VirtualKeyPadImp
{
    using System;
    using LanneDex.CrossFire.Common.DataServiceLayer;
    using BRAVEBEX.Enterprise.DALROMEX.RENBELIXEventArgs;
    using BRAVEBEX.Intrusion.Common.ITV2Objects;

    public class VkPartitionActionHandler : Interfaces.IVkPartitionActionHandler
    {
        private readonly DataServiceObject _dataServiceObject;

        public VkPartitionActionHandler(DataServiceObject dataServiceObject)
        {
            _dataServiceObject = dataServiceObject;
        }

        public string Pin { get; set; }

        public void ArmPartition<T>(T mode, int partitionNumber)
        {
            // The mode is matched by its ToString text, so a string "StayArm" or another enum's
            // StayArm value both become StayArm. If parsing fails, armmode keeps the enum's
            // default value and is processed like any other state.
            Enum.TryParse(mode.ToString(), out PartitionArmedStateEnum armmode);
            // Arming with Disarm is sent as a disarm request rather than an arm request with a Disarm
            // state.
            if (armmode == PartitionArmedStateEnum.Disarm)
            {
                DisarmPartition(partitionNumber);
                return;
            }

            // ObjectID is unboxed with a direct (int) cast, so it must be stored as a boxed int.
            // Any other type throws InvalidCastException.
            var args = new PartitionArmEventArgs(null, (int)_dataServiceObject["ObjectID"], partitionNumber, Pin, armmode);
            ClientServerConnection.Instance.ServiceRequest(
                typeof(LanneDex.CrossFire.Common.ClientInterfaceLayer.IClientInterfaceEngine).FullName, "Notify",
                new object[] { _dataServiceObject, args, true });
        }

        public void DisarmPartition(int partitionNumber)
        {
            var args = new PartitionDisarmEventArgs(null, (int)_dataServiceObject["ObjectID"], partitionNumber, Pin);
            ClientServerConnection.Instance.ServiceRequest(
                typeof(LanneDex.CrossFire.Common.ClientInterfaceLayer.IClientInterfaceEngine).FullName, "Notify",
                new object[] { _dataServiceObject, args, true });
        }

        public int SelectedPartition { get; set; }
    }
}
