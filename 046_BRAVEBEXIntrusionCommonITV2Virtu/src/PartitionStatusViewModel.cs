/*
 * Builds and exposes the partition rows and turns their clicks into actions or page changes. The
 * constructor builds rows for every partition from GetPartitions, then subscribes to UpdateUi and
 * records the current thread as the UI thread. Each UpdateUi carries a List<IPartition> as its
 * sender, and the array is rebuilt on that thread's dispatcher before PartitionStatusRows is
 * announced. A row click either raises ShowNextPage, raises ShowPreviousPage or disarms the
 * partition, depending on who sent the click and how many actions the row has. Choosing a row in
 * SelectedItem passes its number to the action handler.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Threading;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Media;

using BRAVEBEX.Intrusion.Common.Interfaces;

namespace BRAVEBEX.Intrusion.Common.ITV2VirtualKeyPad
{
    public class PartitionStatusViewModel : INotifyPropertyChanged
    {

        private readonly IVkPartitionActionHandler _partitionActionHandler;
        private readonly IVkPartitionUiHandler _partitionUiHandler;
        private int startIndex;
        private int noOfPartitions;

        private Thread uiThread;


        public event EventHandler ShowNextPage;

        public event EventHandler ShowPreviousPage;

        private PartitionStatusRowViewModel _selectedItem;

        private int noOfRowsPerPage = 4;
        public PartitionStatusViewModel(IVkPartitionActionHandler partitionActionHandler, IVkPartitionUiHandler partitionUiHandler)
        {
            _partitionActionHandler = partitionActionHandler;
            _partitionUiHandler = partitionUiHandler;
            // startIndex is still 0 here, so this first build covers every partition. It runs
            // directly on the constructing thread and raises no notification.
            noOfPartitions = partitionUiHandler.GetPartitions().Length;
            SetPartitionStatusRows(startIndex, noOfPartitions);
            _partitionUiHandler.UpdateUi += _partitionUiHandler_PropertyChanged;
            uiThread = System.Windows.Threading.Dispatcher.CurrentDispatcher.Thread;
        }

        /// <summary>
        /// A sender that is not a List&lt;IPartition&gt;, including null, clears the rows and
        /// returns before any notification is raised. Otherwise the rows are replaced synchronously
        /// on the recorded thread's dispatcher. If that thread has no dispatcher, nothing changes
        /// and nothing is announced.
        /// </summary>
        private void _partitionUiHandler_PropertyChanged(object sender, EventArgs eventArgs)
        {
            var list = sender as List<IPartition>;
            if (list == null)
            {
                PartitionStatusRows = null;
                return;
            }
            var dispatcher = System.Windows.Threading.Dispatcher.FromThread(uiThread);
            if (dispatcher != null)
            {
                dispatcher.Invoke(
                    () =>
                    {
                        // The rows are created inside the dispatcher call, so each
                        // DependencyObject-based row belongs to the UI thread.
                        PartitionStatusRows = new PartitionStatusRowViewModel[list.Count];
                        for (int i = 0; i < list.Count; i++)
                        {
                            var partition = list[i];
                            PartitionStatusRowViewModel profile = new PartitionStatusRowViewModel(_partitionActionHandler)
                            {
                                CurrentStatus = partition.ListCurrentStatusEnum,
                                PartitionStatusColor = new SolidColorBrush(partition.StatusColor),
                                PartitionName = partition.Name,
                                StatusImage = partition.StatusImage,
                                PartitionNumber = partition.Number,
                                NextAction = partition.NextAction,
								IsArmDisarmButtonEnabled = partition.IsPartitionArmDisarmEnabled,
                                ForegroundColor = partition.IsPartitionArmDisarmEnabled?Brushes.White:Brushes.Black,
                                
                            };
                            profile.ButtonClicked += OnArmDisarmClicked;
                            PartitionStatusRows[i] = profile;
                        }

                    });
                NotifyPropertyChanged("PartitionStatusRows");
            }
        }

        public event PropertyChangedEventHandler PropertyChanged;
        private void NotifyPropertyChanged(string property)
        {
            var handler = PropertyChanged;
            if (handler == null)
                return;
            Delegate[] dels = handler.GetInvocationList();

            foreach (Delegate del in dels)
            {
                var syncInvoke = del.Target as System.Windows.Threading.DispatcherObject;
                if (syncInvoke != null && !syncInvoke.CheckAccess())
                {
                    syncInvoke.Dispatcher.BeginInvoke(System.Windows.Threading.DispatcherPriority.DataBind, del, this, new PropertyChangedEventArgs(property));
                }
                else
                {
                    del.DynamicInvoke(this, new PropertyChangedEventArgs(property));
                }
            }
        }

        /// <summary>
        /// endindex is exclusive. With startindex 0 and endindex 3, the array has length 3 and
        /// partitions 0 to 2 land at positions i minus startindex. GetPartitions is called again on
        /// every pass, and endindex must not exceed the number of partitions it returns. The
        /// foreground brush is white when arm/disarm is enabled and black otherwise.
        /// </summary>
        private void SetPartitionStatusRows(int startindex, int endindex)
        {
            PartitionStatusRows = new PartitionStatusRowViewModel[endindex - startindex];
            for (int i = startindex; i < endindex; i++)
            {
                var partition = _partitionUiHandler.GetPartitions()[i];
                PartitionStatusRowViewModel profile = new PartitionStatusRowViewModel(_partitionActionHandler)
                {
                    CurrentStatus = partition.ListCurrentStatusEnum,
                    PartitionStatusColor = new SolidColorBrush(partition.StatusColor),
                    PartitionName = partition.Name,
                    StatusImage = partition.StatusImage,
                    PartitionNumber = partition.Number,
                    NextAction = partition.NextAction,
					IsArmDisarmButtonEnabled = partition.IsPartitionArmDisarmEnabled,
                    ForegroundColor = partition.IsPartitionArmDisarmEnabled ? Brushes.White : Brushes.Black
                };
                profile.ButtonClicked += OnArmDisarmClicked;
                PartitionStatusRows[i-startindex] = profile;
            }
        }

        /// <summary>
        /// When a partition row has several actions, the click opens the next page with the row as
        /// sender. A click on one of those action buttons arrives with a VkButtonVm as sender,
        /// after the row has already called ArmPartition, and goes back to the previous page. A row
        /// with at most one action, or an empty list from a null status, disarms the matching
        /// partition. An unmatched number, or a sender that is neither type, does nothing.
        /// </summary>
        private void OnArmDisarmClicked(object sender, EventArgs e)
        {
            if (sender is VkButtonVm)
            {
                ShowPreviousPage.Invoke(this, null);
                return;
            }

            var vm = sender as PartitionStatusRowViewModel;
            IPartition partition = _partitionUiHandler.GetPartitions().Where(f => vm != null && f.Number == vm.PartitionNumber).FirstOrDefault();
            if(partition != null && vm.ListOfAction.Count > 1)
            {
                ShowNextPage.Invoke(sender, null);
                return;
            }
            if (partition != null) 
                _partitionActionHandler.DisarmPartition(partition.Number);
        }


        /// <summary>
        /// Rebuilds from startIndex to the partition count captured at construction. It raises no
        /// change notification.
        /// </summary>
        public void SetPartitionStatusRows()
        {
            SetPartitionStatusRows(startIndex, noOfPartitions);
        }

        /// <summary>
        /// Assigning this auto-property raises nothing; changes are announced separately through
        /// NotifyPropertyChanged.
        /// </summary>
        public PartitionStatusRowViewModel[] PartitionStatusRows { get; set; }


        public PartitionStatusRowViewModel SelectedItem {
            get
            {
                return _selectedItem;
            }
            set
            {
                _selectedItem = value;
                // Pushes the selected area number to the action handler; a cleared selection
                // (null) leaves the handler's area as it was.
                if (_selectedItem != null)
                    _partitionActionHandler.SelectedPartition = _selectedItem.PartitionNumber;
            }
        }
    }
}
