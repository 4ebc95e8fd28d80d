/*
 * Adapts a pair of delegates to ICommand so handlers can be bound as commands; with no canExecute
 * delegate the command is always enabled.
 */
using System;
using System.Windows.Input;

namespace QuaveNix
{
    public class RelayCommand : ICommand
    {
        private Action<object> execute;
        private Func<object, bool> canExecute;

        /// <summary>
        /// Subscribers go to CommandManager.RequerySuggested, so WPF re-asks CanExecute on its own
        /// input-driven requery rather than on demand.
        /// </summary>
        public event EventHandler CanExecuteChanged
        {
            add { CommandManager.RequerySuggested += value; }
            remove { CommandManager.RequerySuggested -= value; }
        }

        public RelayCommand(Action<object> execute, Func<object, bool> canExecute = null)
        {
            this.execute = execute;
            this.canExecute = canExecute;
        }

        public bool CanExecute(object parameter)
        {
            return this.canExecute == null || this.canExecute(parameter);
        }

        public void Execute(object parameter)
        {
            this.execute(parameter);
        }
    }
}
