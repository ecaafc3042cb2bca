/*
 * Exposes an array of output rows for binding and rebuilds it whenever the UI handler raises
 * UpdateUi. The constructor subscribes to UpdateUi, builds the first rows from GetOutputs, and
 * then records the constructing thread as the thread to marshal later rebuilds onto. Each UpdateUi
 * carries the new output list as its sender. The rows are rebuilt synchronously on that thread's
 * dispatcher, and then the OutputStatusRows change is announced. Every row gets the same action
 * handler, so a click on any row goes straight to it.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Runtime.CompilerServices;
using System.Threading;
using System.Windows;
using System.Windows.Controls;

using BRAVEBEX.Intrusion.Common.Interfaces;

namespace BRAVEBEX.Intrusion.Common.ITV2VirtualKeyPad
{
    public class CommandOutputViewModel : INotifyPropertyChanged
    {
        public CommandOutputViewModel(IVkOutputActionHandler actionHandler, IVkOutputUiHandler uiHandler)
        {
            _actionHandler = actionHandler;
            _uiHandler = uiHandler;
            _uiHandler.UpdateUi += _uiHandler_UpdateUi;
            Initialize();
            // The current thread is captured after Initialize. The UpdateUi handler looks up this
            // thread's dispatcher to run each rebuild on it.
            uiThread = System.Windows.Threading.Dispatcher.CurrentDispatcher.Thread;
        }

        /// <summary>
        /// The sender must be a List&lt;IOutput&gt;. Any other sender, including null, is ignored:
        /// the rows are not rebuilt and no notification is raised. If the recorded thread has no
        /// dispatcher, the old rows stay, but OutputStatusRows is still announced.
        /// </summary>
        private void _uiHandler_UpdateUi(object sender, EventArgs e)
        {
            var list = sender as List<IOutput>;

            if (list != null)
            {
                var dispatcher = System.Windows.Threading.Dispatcher.FromThread(uiThread);
                if (dispatcher != null)
                    dispatcher.Invoke(
                        () =>
                        {
                            _outputStatusRows = new OutputStatusRowViewModel[list.Count];

                            for (var i = 0; i < list.Count; i++)
                            {
                                _outputStatusRows[i] = new OutputStatusRowViewModel(list[i], _actionHandler);
                            }
                        });
            NotifyPropertyChanged("OutputStatusRows"); }
            
        }

        private readonly IVkOutputActionHandler _actionHandler;
        private readonly IVkOutputUiHandler _uiHandler;

        private OutputStatusRowViewModel[] _outputStatusRows;
        private Thread uiThread;
        public event PropertyChangedEventHandler PropertyChanged;
        /// <summary>
        /// Delivers the change to each subscriber separately. A subscriber whose target is a
        /// DispatcherObject owned by another thread has the call queued asynchronously at DataBind
        /// priority. Every other subscriber is called synchronously on the current thread.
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
        /// <summary>
        /// Replaces the array with one row per output, in GetOutputs order. It raises no change
        /// notification itself.
        /// </summary>
        public void Initialize()
        {
            var outputs = _uiHandler.GetOutputs();
            _outputStatusRows = new OutputStatusRowViewModel[outputs.Count];

            for (var i = 0; i < outputs.Count; i++)
            {
                _outputStatusRows[i] = new OutputStatusRowViewModel(outputs[i], _actionHandler);
            }
        }

        public OutputStatusRowViewModel[] OutputStatusRows
        {
            get { return _outputStatusRows; }
        }


        public object SelectedItem { get { throw new NotImplementedException(); } }
    }
}
