/*
 * Adapts a pair of typed delegates to WPF's ICommand: CanExecute and Execute convert the untyped
 * parameter to T, then call them. The UI is told to re-query CanExecute only when
 * RaiseCanExecuteChanged is called.
 */
using System;
using System.Windows.Input;

namespace BRAVEBEX.Intrusion.Common.ITV2VirtualKeyPad
{
    /// <summary>
    /// Command that calls the given delegates with the command parameter (converted to T).
    /// </summary>
    public class DelegateCommand<T> : ICommand
    {
        private readonly Action<T> _execute;
        private readonly Func<T, bool> _canExecute;

        public DelegateCommand(Action<T> execute, Func<T, bool> canExecute = null)
        {
            _execute = execute;
            _canExecute = canExecute;
        }

        public event EventHandler CanExecuteChanged;

        public bool CanExecute(object parameter)
        {
            return _canExecute == null || _canExecute(Convert(parameter));
        }

        public void Execute(object parameter)
        {
            _execute(Convert(parameter));
        }

        public void RaiseCanExecuteChanged()
        {
            CanExecuteChanged?.Invoke(this, EventArgs.Empty);
        }

        /// <summary>
        /// Only a parameter that is already a T passes through; anything else, including null,
        /// becomes default(T). For example, with T int, the string "5" yields 0.
        /// </summary>
        private static T Convert(object parameter)
        {
            return parameter is T value ? value : default(T);
        }
    }
}
