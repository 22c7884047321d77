// Stand-in for Torritix.Clarity.MVVM, the maker's MVVM library.
using System;
using System.ComponentModel;
using System.Windows.Input;

namespace Torritix.Clarity.MVVM
{
    /// <summary>
    /// A view model that tells its view of changed properties.
    /// </summary>
    public class ViewModel : INotifyPropertyChanged
    {
        /// <summary>
        /// Raised when a property changes.
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Runs the change, then tells the view that the property changed.
        /// </summary>
        protected void UpdateViewSetting(Action change, string propertyName)
        {
            change();
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }
    }

    /// <summary>
    /// A command that runs a delegate.
    /// </summary>
    public class DelegateCommand : ICommand
    {
        private readonly Action _execute;
        private readonly Func<bool> _canExecute;

        /// <summary>
        /// Creates the command.
        /// </summary>
        public DelegateCommand(Action execute, Func<bool> canExecute)
        {
            _execute = execute;
            _canExecute = canExecute;
        }

        /// <summary>
        /// Whether the command can run is asked anew each time, so this is never raised.
        /// </summary>
        public event EventHandler CanExecuteChanged
        {
            add { }
            remove { }
        }

        /// <summary>
        /// Tells whether the command can run.
        /// </summary>
        public bool CanExecute(object parameter)
        {
            return _canExecute();
        }

        /// <summary>
        /// Runs the command.
        /// </summary>
        public void Execute(object parameter)
        {
            _execute();
        }
    }
}
