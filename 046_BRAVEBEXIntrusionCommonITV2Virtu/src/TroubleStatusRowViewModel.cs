/*
 * Holds one trouble entry for binding: an icon and its status text. Each setter announces its own
 * change through a dispatcher-aware notifier.
 */
using System;
using System.ComponentModel;
using System.Runtime.CompilerServices;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;


using BRAVEBEX.Intrusion.Common.Interfaces;
using BRAVEBEX.Intrusion.Common.ITV2VirtualKeyPadImp.Annotations;


namespace BRAVEBEX.Intrusion.Common.ITV2VirtualKeyPad
{
    public class TroubleStatusRowViewModel : INotifyPropertyChanged
    {
        private string _troubleStatus;
        private ImageSource _statusIcon;
        public ImageSource StatusIcon
        {
            get
            {
                return _statusIcon;
            }
            set
            {
                _statusIcon = value;
            NotifyPropertyChanged("StatusIcon");
            }
        }

        public string TroubleStatus
        {
            get
            {
                return _troubleStatus;
            }
            set
            {
                _troubleStatus = value;
            NotifyPropertyChanged("TroubleStatus");
            }
        }

        public event PropertyChangedEventHandler PropertyChanged;


        /// <summary>
        /// Raises PropertyChanged synchronously on the calling thread. The property name defaults
        /// to the caller's member name.
        /// </summary>
        [NotifyPropertyChangedInvocator]
        protected virtual void OnPropertyChanged([CallerMemberName] string propertyName = null)
        {
            PropertyChangedEventHandler handler = PropertyChanged;
            if (handler != null) handler(this, new PropertyChangedEventArgs(propertyName));

        }

        /// <summary>
        /// For each subscriber, a call to a DispatcherObject target owned by another thread is
        /// queued at DataBind priority. Every other subscriber is called synchronously on the
        /// current thread.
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
    }
}
