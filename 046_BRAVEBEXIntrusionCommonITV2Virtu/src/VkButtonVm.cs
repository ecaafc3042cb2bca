/*
 * A clickable action button model with a name, an action object and an icon. Its command ignores
 * the parameter, is always executable, and raises ButtonClicked with the button itself as sender.
 */
using System;
using System.Windows.Media;
using BRAVEBEX.Intrusion.Common.Interfaces;

namespace BRAVEBEX.Intrusion.Common.ITV2VirtualKeyPad
{
    public class VkButtonVm : IDisposable
    {
        public event EventHandler ButtonClicked;

        private DelegateCommand<string> _clickCommand;

        public VkButtonVm()
        {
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

        public ImageSource ActionIcon { get; set; }
        /// <summary>
        /// Clears Name, Action and the command reference, after which ButtonClickCommand returns
        /// null.
        /// </summary>
        public void Dispose()
        {
            Name = "";
            Action = null;
            _clickCommand = null;
        }
    }
}
