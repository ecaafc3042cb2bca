/*
 * Wraps one IZone as a bindable row with fault and open/close images, a name, an object ID, a
 * bypass/reset colour and the allowed action. It also provides a command that asks the zone
 * handler to bypass or reset the zone. The constructor copies all of these from the zone.
 * UpdateZone refreshes every value except AllowedAction. A click turns the AllowedAction text into
 * a BypassReset value and sends it with the current zone's number.
 */
using System;
using System.ComponentModel;
using System.Runtime.CompilerServices;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using BRAVEBEX.Intrusion.Common.Interfaces;
using BRAVEBEX.Intrusion.Common.ITV2VirtualKeyPadImp.Annotations;
using Binding = System.Windows.Data.Binding;
using CommandManager = System.Windows.Input.CommandManager;
using ICommand = System.Windows.Input.ICommand;

namespace BRAVEBEX.Intrusion.Common.ITV2VirtualKeyPad
{
    public class ZoneStatusRowsViewModel : INotifyPropertyChanged
    {
        private IZone zone;

        public ZoneStatusRowsViewModel(IZone zone, IVkZoneActionHandler zoneActionHandler)
        {
            // A null zone is rejected at once, before any property is assigned.
            if (zone == null) throw new ArgumentNullException("zone");
            this.zone = zone;
            _zoneActionHandler = zoneActionHandler;
            FaultStatus = zone.FaultStatus;
            OpenCloseStatus = zone.OpenCloseStatus;
            Name = zone.Name;
            ObjectId = zone.ObjectID;
            ZoneBypassResetColor = zone.ZoneBypassResetColor;
            AllowedAction = zone.AllowedAction;
            // The command ignores its string parameter, and its CanExecute always returns true.
            _clickCommand = new DelegateCommand<string>(
                    (s) =>
                    {
                        SaveCommand_Execute(AllowedAction);
                    },
                    (s) =>
                    {
                        return true;
                    });
        }

        /// <summary>
        /// The comparison is exact and case-sensitive: "Bypass" sends Bypass, while "bypass", any
        /// other text or null sends Reset. The zone number comes from the zone held now, which
        /// UpdateZone can replace.
        /// </summary>
        private void SaveCommand_Execute(Object action)
        {
            _zoneActionHandler.ByPassReset(AllowedAction == BypassReset.Bypass.ToString() ? BypassReset.Bypass : BypassReset.Reset,zone.ZoneNumber);
        }

        private ImageSource _faultstatus;
        public ImageSource FaultStatus
        {
            get
            {
                return _faultstatus;
            }
            set
            {
                _faultstatus = value;
            NotifyPropertyChanged("FaultStatus");
            }
        }

        private ImageSource _openCloseStatus;
        public ImageSource OpenCloseStatus
        {
            get
            {
                return _openCloseStatus;
            }
            set
            {
                _openCloseStatus = value;
            NotifyPropertyChanged("OpenCloseStatus");
            }
        }

        private string _name;

        public string Name
        {
            get
            {
                return _name;
            }
            set
            {
                _name = value;
            NotifyPropertyChanged("Name");
            }
        }


        public string AllowedAction
        {
            get
            {
                return allowedAction;
            }
            set
            {
                allowedAction = value;
            NotifyPropertyChanged("AllowedAction");
            }
        }

        /// <summary>
        /// Each subscriber is handled separately. DispatcherObject targets owned by another thread
        /// get an asynchronous DataBind-priority call, and the rest are invoked synchronously here.
        /// </summary>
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

        private DelegateCommand<string> _clickCommand;
        private readonly IVkZoneActionHandler _zoneActionHandler;
        private string allowedAction;

        public DelegateCommand<string> ButtonClickCommand
        {
            get
            {
                return _clickCommand;
            }
        }



        /// <summary>
        /// AllowedAction is not re-read, so a click keeps sending the action captured at
        /// construction, or one set directly, but for the new zone's number.
        /// </summary>
        public void UpdateZone(IZone zone)
        {
            this.zone = zone;
            FaultStatus = zone.FaultStatus;
            OpenCloseStatus = zone.OpenCloseStatus;
            Name = zone.Name;
            ObjectId = zone.ObjectID;
            ZoneBypassResetColor = zone.ZoneBypassResetColor;
        }

        /// <summary>
        /// A plain auto-property that raises no change notification.
        /// </summary>
        public int ObjectId { get; set; }
        private SolidColorBrush _zoneBypassResetcolor;

        public SolidColorBrush ZoneBypassResetColor
        {
            get
            {
                return _zoneBypassResetcolor;
            }
            set 
            {
                _zoneBypassResetcolor = value;
                NotifyPropertyChanged("ZoneBypassResetColor");
            }
        }

        public event PropertyChangedEventHandler PropertyChanged;


        /// <summary>
        /// Raises PropertyChanged synchronously on the calling thread, defaulting to the caller's
        /// member name.
        /// </summary>
        [NotifyPropertyChangedInvocator]
        protected virtual void OnPropertyChanged([CallerMemberName] string propertyName = null)
        {
            PropertyChangedEventHandler handler = PropertyChanged;
            if (handler != null) handler(this, new PropertyChangedEventArgs(propertyName));

        }
    }
}
