/*
 * Lists the partitions of one device whose alarm-in-memory status is AlarmsInMemory, and tells the
 * UI when to list them again. Both GetTroubles and Troubles query the partitions by the data
 * object's ObjectID on each call and keep no cached state. GetTroubles returns name and status
 * pairs, while Troubles returns an alarm image mapped to a readable message. The constructor
 * subscribes to change notifications for the partition type, and each notification raises UpdateUi
 * so a listener can call either member again.
 */
namespace BRAVEBEX.Intrusion.Common.ITV2VirtualKeyPadImp
{
    using LanneDex.CrossFire.Common.ClientInterfaceLayer;
    using LanneDex.CrossFire.Common.Core;
    using LanneDex.CrossFire.Common.DataServiceLayer;
    using System;
    using System.Collections.Generic;
    using System.Windows.Media;
    using System.Windows.Media.Imaging;
    using BRAVEBEX.Enterprise.Common.IntrusionObjects;
    using BRAVEBEX.Intrusion.Common.ITV2Objects;

    public class AlarmHandler : Interfaces.ITroubleUiHandler
    {
        private readonly DataServiceObject _dso;

        public AlarmHandler(DataServiceObject dso)
        {
            _dso = dso;
            // The callback is registered for the partition type as a whole, so a change to any
            // partition raises UpdateUi, including partitions of other devices.
            ClientServerConnection.Instance.RegisterTypeClientCallback(typeof(ObjectChangedEventArgs), new[] { typeof(Itv2IntrusionPartition).FullName }, OnTimedEvent);
        }

        private void OnTimedEvent(object sender, EventArgs e)
        {
            UpdateUi?.Invoke(this, EventArgs.Empty);
        }

        public event EventHandler UpdateUi;

        public List<string[]> GetTroubles()
        {
            // ObjectID is read as text and parsed, so a missing or non-numeric value throws here
            // before any query is made.
            int deviceId = int.Parse(_dso["ObjectID"].ToString());
            object[] arguments = { deviceId };
            // The "as" cast turns any result that is not an IDataServiceCollection into null, and
            // the method then returns an empty list.
            var partitions = ClientServerConnection.Instance.FindCollection(typeof(Itv2IntrusionPartition), "DeviceID = ?", arguments) as IDataServiceCollection;

            var alarms = new List<string[]>();
            if (partitions != null)
            {
                foreach (var item in partitions)
                {
                    // Only the AlarmsInMemory status is reported. Other alarm-in-memory states
                    // are left out.
                    if (item is Itv2IntrusionPartition partition && partition.AlarmInMemoryStatus == PartitionAlarmInMemoryStatusEnum.AlarmsInMemory)
                    {
                        string partitionName = partition.Name;
                        string alarmStatus = partition.AlarmInMemoryStatus.ToString();
                        // Each entry is a two-element array holding the partition name and the
                        // status name, for example { "Area1", "AlarmsInMemory" }.
                        alarms.Add(new[] { partitionName, alarmStatus });
                    }
                }
            }

            return alarms;
        }

        public Dictionary<ImageSource, string> Troubles
        {
            get
            {
                int deviceId = int.Parse(_dso["ObjectID"].ToString());
                object[] arguments = { deviceId };
                var partitions = ClientServerConnection.Instance.FindCollection(typeof(Itv2IntrusionPartition), "DeviceID = ?", arguments) as IDataServiceCollection;

                var alarms = new Dictionary<ImageSource, string>();
                if (partitions != null)
                {
                    foreach (var item in partitions)
                    {
                        if (item is Itv2IntrusionPartition partition && partition.AlarmInMemoryStatus == PartitionAlarmInMemoryStatusEnum.AlarmsInMemory)
                        {
                            // A new image is built for each matching partition and used as that
                            // entry's key.
                            var source = new BitmapImage(new Uri("pack://application:,,,/BRAVEBEX.Intrusion.Common.ITV2VirtualKeyPad;component/Images/Itv2PartitionAlarm.png", UriKind.Absolute));
                            // For a partition named "Area1" the message reads "Partition Area1 has
                            // AlarmsInMemory".
                            alarms.Add(source, "Partition " + partition.Name + " has " + partition.AlarmInMemoryStatus.ToString());
                        }
                    }
                }

                return alarms;
            }
        }
    }
}
