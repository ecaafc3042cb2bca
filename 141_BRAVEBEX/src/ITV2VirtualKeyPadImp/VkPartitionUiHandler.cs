/*
 * Provides the partitions of one device to the UI and pushes a refreshed list on each trigger.
 * OnTimedEvent queries the device's partitions and raises UpdateUi with the list as sender. It
 * runs on change notifications for partitions or panels, on each timer tick once the timer is
 * started, and each time Partitions is set. GetPartitions sorts the partitions by name and stores
 * them in a static array that all instances share.
 */
using Interfaces = BRAVEBEX.Intrusion.Common.Interfaces;

namespace ITV2VirtualKeyPadImp
{
    using LanneDex.CrossFire.Common.ClientInterfaceLayer;
    using LanneDex.CrossFire.Common.Core;
    using LanneDex.CrossFire.Common.DataServiceLayer;
    using System;
    using System.Collections;
    using System.Collections.Generic;
    using System.Collections.Specialized;
    using System.Linq;
    using BRAVEBEX.Intrusion.Common.ITV2Objects;
    using Timer = System.Timers.Timer;

    public class VkPartitionUiHandler : Interfaces.IVkPartitionUiHandler
    {
        private readonly DataServiceObject _dso;
        private Timer aTimer;
        /// <summary>
        /// Static, so every instance reads and writes the same array, and the last GetPartitions or
        /// set on any handler wins.
        /// </summary>
        private static Interfaces.IPartition[] _partitions;

        public VkPartitionUiHandler(DataServiceObject dso)
        {
            _dso = dso;
            ClientServerConnection.Instance.RegisterTypeClientCallback(
                typeof(ObjectChangedEventArgs).FullName,
                new[] { typeof(Itv2IntrusionPartition).FullName },
                OnTimedEvent);
            ClientServerConnection.Instance.RegisterTypeClientCallback(
                typeof(ObjectChangedEventArgs).FullName,
                new[] { typeof(Itv2IntrusionPanel).FullName },
                OnTimedEvent);
        }

        int _selectedPartition;
        public int SelectedPartition
        {
            get => _selectedPartition;
            set => _selectedPartition = value;
        }

        public Interfaces.IPartition[] Partitions
        {
            get => _partitions;
            set
            {
                _partitions = value;
                // Setting the array also runs a full query and raises UpdateUi at once, so
                // GetPartitions raises UpdateUi as well.
                OnTimedEvent(null, null);
            }
        }

        private void OnTimedEvent(object sender, EventArgs eventArgs)
        {
            int deviceId = int.Parse(_dso["ObjectID"].ToString());
            var partitions = ClientServerConnection.Instance.FindCollection(typeof(Itv2IntrusionPartition), "DeviceID = ?", new object[] { deviceId }) as IDataServiceCollection;

            var parts = new List<Interfaces.IPartition>();
            // A null or empty result still raises UpdateUi, with an empty list.
            if (partitions != null && partitions.Count > 0)
            {
                // OfType skips any item that is not an Itv2IntrusionPartition.
                parts.AddRange(partitions.OfType<Itv2IntrusionPartition>());
            }

            UpdateUi?.Invoke(parts, EventArgs.Empty);
        }

        public IDictionary GetArmEnumsButtonStringMap()
        {
            // OrderedDictionary keeps the order AwayArm, StayArm, Disarm. Each key is the enum
            // value and each value is its name, and ArmPartition can parse that name back.
            return new OrderedDictionary(3)
            {
                { PartitionArmedStateEnum.AwayArm, PartitionArmedStateEnum.AwayArm.ToString() },
                { PartitionArmedStateEnum.StayArm, PartitionArmedStateEnum.StayArm.ToString() },
                { PartitionArmedStateEnum.Disarm, PartitionArmedStateEnum.Disarm.ToString() },
            };
        }

        public event EventHandler UpdateUi;

        public Interfaces.IPartition[] GetPartitions()
        {
            int deviceId = int.Parse(_dso["ObjectID"].ToString());
            object[] arguments = { deviceId };
            var partitions = ClientServerConnection.Instance.FindCollection(typeof(Itv2IntrusionPartition), "DeviceID = ?", arguments) as IDataServiceCollection;
            if (partitions != null)
            {
                var lstPartitions = partitions.Select(item => item as Interfaces.IPartition).ToList();
                if (lstPartitions != null)
                {
                    // Partitions are ordered by Name ascending before they are stored.
                    var sortedPartitions = lstPartitions.OrderBy(item => item.Name);
                    if (sortedPartitions != null)
                    {
                        Partitions = sortedPartitions.ToArray();
                    }
                }
            }

            // If the query returns null, the previously stored static array is returned unchanged.
            return Partitions;
        }

        public void IntitializeTimer()
        {
            // The null check keeps repeated calls from creating a second timer or adding the
            // handler twice.
            if (aTimer == null)
            {
                aTimer = new Timer(10000);
                aTimer.Elapsed += OnTimedEvent;
                // The 10000 ms given to the constructor is overwritten here, so the timer fires
                // every 2 seconds. Elapsed is raised on a thread-pool thread, so UpdateUi is also
                // raised off the UI thread.
                aTimer.Interval = 2000;
                aTimer.Enabled = true;
            }
        }

        public void DisposeTimer()
        {
        }
    }
}
