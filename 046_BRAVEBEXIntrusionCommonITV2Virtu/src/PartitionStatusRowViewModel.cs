/*
 * Represents one partition row: its name, number, colours, status image, next-action text and a
 * list of action buttons built from a status dictionary. The row's own command raises
 * ButtonClicked with the row as sender. Each action button's click first calls ArmPartition with
 * that button's Action and this row's PartitionNumber. It then re-raises ButtonClicked with the
 * button as sender. The parent view model tells these two cases apart by the sender type, so the
 * sender passed on each path matters.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;

using BRAVEBEX.Intrusion.Common.Interfaces;
using BRAVEBEX.Intrusion.Common.ITV2VirtualKeyPadImp.Annotations;

namespace BRAVEBEX.Intrusion.Common.ITV2VirtualKeyPad
{
    /// <summary>
    /// As a DependencyObject, the row belongs to the thread that creates it. The parent view model
    /// creates rows inside its UI-thread dispatcher call or in its constructor.
    /// </summary>
    public class PartitionStatusRowViewModel: DependencyObject, INotifyPropertyChanged
    {
        public event EventHandler ButtonClicked;
        private readonly IVkPartitionActionHandler _partitionActionHandler;

        

        private DelegateCommand<string> _clickCommand;

        public PartitionStatusRowViewModel(IVkPartitionActionHandler partitionActionHandler)
        {
            _partitionActionHandler = partitionActionHandler;
            ListOfAction = new List<VkButtonVm>();
            
            // The command's parameter is ignored, and Action is passed to SaveCommand_Execute,
            // which also ignores its argument and only raises ButtonClicked with this row as
            // sender. CanExecute is always true.
            _clickCommand = new DelegateCommand<string>(
                (s) =>
                {
                    SaveCommand_Execute(Action);
                },
                (s) =>
                {
                    return true;
                });
        }

        public DelegateCommand<string> ButtonClickCommand
        {
            get
            {
                return _clickCommand;
            }
        }

       

        private void SaveCommand_Execute(object arg)
        {
            ButtonClicked(this, EventArgs.Empty);
        }



        private string _input;
        /// <summary>
        /// Setting Input re-queries the command's CanExecute, which stays true whatever the input
        /// is.
        /// </summary>
        public string Input
        {
            get { return _input; }
            set
            {
                _input = value;
                _clickCommand.RaiseCanExecuteChanged();
            }
        }

        public string Name { get; set; }
        public object Action { get; set; }

        /// <summary>
        /// Clears Name, Action and the command, after which ButtonClickCommand returns null.
        /// </summary>
        public void Dispose()
        {
            Name = "";
            Action = null;
            _clickCommand = null;
        }
        public int PartitionNumber { get; set; }

        private ImageSource _statusImage;
        private List<VkButtonVm> _listOfActions;
        private SolidColorBrush _partitionStatuscolor;

        public ImageSource StatusImage { get
        {
            return _statusImage;
        }
            set
            {
                _statusImage = value;
                NotifyPropertyChanged("StatusImage");
            }
        }

        public string PartitionName { get; set; }

        public List<VkButtonVm> ListOfAction
        {
            get
            {
                return _listOfActions;
            }
            set
            {
                _listOfActions = value;
                NotifyPropertyChanged("ListOfAction");
            }
        }
        /// <summary>
        /// Rebuilds the action buttons from the dictionary. For example, two entries give two
        /// VkButtonVm objects, each with Name set to key.ToString(), Action set to the key itself
        /// and ActionIcon set to the value, and each wired to vm_ButtonClicked. The new list is
        /// assigned through ListOfAction, which announces it. Any exception, such as one from a
        /// null dictionary, is caught and discarded, and ListOfAction then keeps its previous list.
        /// </summary>
        public Dictionary<object, ImageSource> CurrentStatus
        {
            set
            {
                try
                {
                    Dictionary<object, ImageSource> status = value;

                    List<VkButtonVm> listOfAction = new List<VkButtonVm>();
                    foreach (VkButtonVm vm in status.Select(t => new VkButtonVm { Name = t.Key.ToString(), Action = t.Key,ActionIcon = t.Value}))
                    {
                        vm.ButtonClicked += vm_ButtonClicked;
                        listOfAction.Add(vm);
                    }
                    ListOfAction = listOfAction;
                }
                catch (Exception)
                {
                }
            }
        }

        public SolidColorBrush PartitionStatusColor
        {
            get
            {
                return _partitionStatuscolor;
            }
            set
            {
                _partitionStatuscolor = value;
                NotifyPropertyChanged("PartitionStatusColor");
            }
        }

        private Brush _foregroundColor;
        public Brush ForegroundColor
        {
            get {
                return _foregroundColor;
            }
            set {
                _foregroundColor = value;
                NotifyPropertyChanged("ForegroundColor");
            }
        }

        private string _nextAction;

        public string NextAction
        {
            get { return _nextAction; }
            set
            {
                _nextAction = value; NotifyPropertyChanged("NextAction");
            }
        }

        private bool _isarmDisarmEnabled;
        public bool IsArmDisarmButtonEnabled
        {
            get
            {
                return _isarmDisarmEnabled;
            }
            set
            {
                _isarmDisarmEnabled = value;
                NotifyPropertyChanged("IsArmDisarmButtonEnabled");
            }
        }

        /// <summary>
        /// For each subscriber, a DispatcherObject target owned by another thread gets a queued
        /// DataBind-priority call. Other targets are invoked synchronously on the current thread.
        /// </summary>
        private void NotifyPropertyChanged(string property)
        {
            PropertyChangedEventHandler handler = PropertyChanged;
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
        /// The button's Action and this row's PartitionNumber are sent to ArmPartition before the
        /// event is forwarded. Forwarding keeps the button as sender, which the parent treats
        /// differently from a click on the row itself.
        /// </summary>
        void vm_ButtonClicked(object sender, EventArgs e)
        {
            var vmVkButtonVm = sender as VkButtonVm;
            if (vmVkButtonVm != null) 
                _partitionActionHandler.ArmPartition(vmVkButtonVm.Action, PartitionNumber);
            ButtonClicked(sender, e);
        }
        public event PropertyChangedEventHandler PropertyChanged;


        /// <summary>
        /// Raises PropertyChanged synchronously on the calling thread with no dispatcher check,
        /// using the caller's member name by default.
        /// </summary>
        [NotifyPropertyChangedInvocator]
        protected virtual void OnPropertyChanged([CallerMemberName] string propertyName = null)
        {
            PropertyChangedEventHandler handler = PropertyChanged;
            if (handler != null) handler(this, new PropertyChangedEventArgs(propertyName));
        }

    }
}
