/*
 * Base class for WPF commands: subclasses supply Execute, and CanExecute returns a private flag
 * that starts as true.
 */
using System;
using System.Windows.Input;

namespace NTCleaner
{
    public abstract class Command : ICommand
    {
        public event EventHandler CanExecuteChanged;
        public abstract void Execute(object parameter);

        private bool _canExecute = true;

        public bool CanExecute(object parameter)
        {
            return _canExecute;
        }
    }
}
