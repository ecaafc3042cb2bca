/*
 * Mirrors the handler's trouble collection as an array of rows. It builds the array in the
 * constructor and again on every UpdateUi. Each rebuild after construction runs synchronously on
 * the dispatcher of the thread that built the view model, and then announces Troubles.
 */
using System;
using System.ComponentModel;
using System.Threading;
using System.Windows;
using System.Windows.Controls;

using BRAVEBEX.Intrusion.Common.Interfaces;

namespace BRAVEBEX.Intrusion.Common.ITV2VirtualKeyPad
{
    public class TroubleStatusViewModel : INotifyPropertyChanged
    {
        public event PropertyChangedEventHandler PropertyChanged;
        public TroubleStatusViewModel(ITroubleUiHandler handler)
        {
            _handler = handler;
            _handler.UpdateUi += _handler_UpdateUi;
            Initialize();
            uiThread = System.Windows.Threading.Dispatcher.CurrentDispatcher.Thread;
        }

        private void _handler_UpdateUi(object sender, EventArgs e)
        {
            var dispatcher = System.Windows.Threading.Dispatcher.FromThread(uiThread);
            if (dispatcher != null)
                dispatcher.Invoke(Initialize);
        }

        private readonly ITroubleUiHandler _handler;
        private Thread uiThread;

        /// <summary>
        /// One row is created per entry, in the collection's enumeration order, with the key as the
        /// icon and the value as the text. PropertyChanged is raised directly, not marshalled.
        /// Later rebuilds come in through the dispatcher, so they already run on the UI thread.
        /// </summary>
        private void Initialize()
        {
            var troubles = _handler.Troubles;
            Troubles = new TroubleStatusRowViewModel[troubles.Count];
            var i = 0;
            foreach (var pair in troubles)
            {
                Troubles[i] = new TroubleStatusRowViewModel
                {
                    TroubleStatus = pair.Value,
                    StatusIcon = pair.Key
                };
                i++;
            }
            var handler = PropertyChanged;
            if (handler != null)
                handler(this, new PropertyChangedEventArgs("Troubles"));
        }

        public TroubleStatusRowViewModel[] Troubles { get; set; }

        public object SelectedItem { get; set; }


    }
}
