// Stand-in for the maker's WpfUtils library: RelayCommand.
using System;
using System.Windows.Input;

namespace WpfUtils.Notifiers
{
    /// <summary>
    /// ICommand that forwards Execute/CanExecute to delegates.
    /// </summary>
    public class RelayCommand : ICommand
    {
        #region Fields

        private readonly Action<object> _execute;
        private readonly Func<object, bool> _canExecute;

        #endregion

        #region Constructors

        public RelayCommand(Action execute, Func<bool> can_execute = null)
        {
            if (execute == null)
            {
                throw new ArgumentNullException(nameof(execute));
            }

            _execute = parameter => execute();
            if (can_execute != null)
            {
                _canExecute = parameter => can_execute();
            }
        }

        public RelayCommand(Action<object> execute, Func<object, bool> can_execute = null)
        {
            _execute = execute ?? throw new ArgumentNullException(nameof(execute));
            _canExecute = can_execute;
        }

        #endregion

        #region ICommand members

        /// <summary>
        /// Only subscribed to by WPF, so CommandManager is touched only when WPF runs.
        /// </summary>
        public event EventHandler CanExecuteChanged
        {
            add
            {
                CommandManager.RequerySuggested += value;
            }
            remove
            {
                CommandManager.RequerySuggested -= value;
            }
        }

        public bool CanExecute(object parameter)
        {
            return _canExecute == null || _canExecute(parameter);
        }

        public void Execute(object parameter)
        {
            _execute(parameter);
        }

        #endregion
    }
}
