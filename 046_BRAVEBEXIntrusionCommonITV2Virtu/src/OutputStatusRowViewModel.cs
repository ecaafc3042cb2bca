/*
 * Wraps one IOutput as a bindable row holding its name, allowed action and status colour, plus a
 * command that asks the action handler to activate or deactivate that output. The constructor
 * copies those three values from the IOutput once. Later changes come only through the property
 * setters, while OutputType reads the output's ID live. Clicking the button parses AllowedAction
 * into the ActivateDeactivate enum and sends it with the output ID.
 */
using System;
using System.ComponentModel;
using System.Runtime.CompilerServices;
using System.Windows.Media;
using BRAVEBEX.Intrusion.Common.Interfaces;
using BRAVEBEX.Intrusion.Common.ITV2VirtualKeyPadImp.Annotations;

namespace BRAVEBEX.Intrusion.Common.ITV2VirtualKeyPad
{
    public class OutputStatusRowViewModel : INotifyPropertyChanged
    {
        private readonly IOutput _output;
        private readonly IVkOutputActionHandler _actionHandler;

        private DelegateCommand<string> _clickCommand;

        private string allowedAction;

        private SolidColorBrush _outputStatusColor;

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

        public OutputStatusRowViewModel(IOutput output, IVkOutputActionHandler actionHandler)
        {
            _output = output;
            _actionHandler = actionHandler;

            // These values are copied once from the output. Each setter raises PropertyChanged,
            // although subscribers are unlikely to exist yet during construction.
            Name = _output.OutputTypeName;
            AllowedAction = _output.AllowedAction;
            OutputStatusColor = _output.OutputStatusColor;
            // The command ignores its string parameter, and its CanExecute always returns true, so
            // the button is never disabled by the command.
            _clickCommand = new DelegateCommand<string>(
                    (s) =>
                    {
                        SaveCommand_Execute();
                    },
                    (s) =>
                    {
                        return true;
                    });
        }

        /// <summary>
        /// Enum.TryParse ignores case, so a lower-case spelling of a member name still matches. Its
        /// result is not checked: when AllowedAction fails to parse or is null, action keeps the
        /// enum's default value, and that value is still sent to the handler.
        /// </summary>
        private void SaveCommand_Execute()
        {
            ActivateDeactivate action;
            Enum.TryParse(AllowedAction, true, out action);
            _actionHandler.ActivateDeactivateOuput(_output.OutputID, action);
        }


        public object ButtonClickCommand
        {
            get
            {
                return _clickCommand;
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
        /// Each subscriber is handled on its own. Dispatcher-bound targets on another thread get an
        /// asynchronous DataBind-priority call, and all others are invoked synchronously here.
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
        /// This reads the live OutputID from the wrapped output rather than a copied value.
        /// </summary>
        public int OutputType { get { return _output.OutputID; } }

        public SolidColorBrush OutputStatusColor
        {
            get { return _outputStatusColor; }
            set { _outputStatusColor = value;
            NotifyPropertyChanged("OutputStatusColor");
            }
        }





        public event PropertyChangedEventHandler PropertyChanged;


        /// <summary>
        /// Unlike NotifyPropertyChanged, this raises PropertyChanged directly on the calling
        /// thread. The caller's member name is filled in when no name is passed.
        /// </summary>
        [NotifyPropertyChangedInvocator]
        protected virtual void OnPropertyChanged([CallerMemberName] string propertyName = null)
        {
            PropertyChangedEventHandler handler = PropertyChanged;
            if (handler != null) handler(this, new PropertyChangedEventArgs(propertyName));
        }
    }
}
