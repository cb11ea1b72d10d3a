// Stand-in for Prism 4's DelegateCommand: an ICommand that runs an action when it can execute.
using System;
using System.Windows.Input;

namespace Microsoft.Practices.Prism.Commands
{
    public class DelegateCommand : ICommand
    {
        private readonly Action _executeMethod;
        private readonly Func<bool> _canExecuteMethod;

        /// <summary>
        /// A null executeMethod passes here, failing only at Execute; Prism's constructor throws
        /// ArgumentNullException.
        /// </summary>
        public DelegateCommand(Action executeMethod, Func<bool> canExecuteMethod = null)
        {
            _executeMethod = executeMethod;
            _canExecuteMethod = canExecuteMethod;
        }

        public event EventHandler CanExecuteChanged = delegate { };

        public bool CanExecute(object parameter)
        {
            return _canExecuteMethod == null || _canExecuteMethod();
        }

        public void Execute(object parameter)
        {
            _executeMethod();
        }

        public void RaiseCanExecuteChanged()
        {
            CanExecuteChanged(this, EventArgs.Empty);
        }
    }
}
