// Stand-in for the maker's WpfUtils library: common base of the dialog view models.
using System.Runtime.CompilerServices;
using System.Windows;
using System.Windows.Input;
using WpfUtils.Notifiers;

namespace WpfUtils.Windows.BaseViewModels.Dialogs
{
    /// <summary>
    /// Holds the dialog result and the attached window. Everything that touches WPF
    /// at run time lives in CloseWindow(), called only when a window is attached.
    /// </summary>
    public abstract class BaseDialogViewModel : BaseViewModel
    {
        #region Fields

        private Window _currentWindow;
        private bool _hasWindow;

        #endregion

        #region Constructors

        protected BaseDialogViewModel()
        {
            CancelClickCommand = new RelayCommand(CancelClick);
        }

        #endregion

        #region Properties

        public abstract string WindowTitle { get; set; }

        /// <summary>
        /// Window showing this view model; set by DialogWindow, cleared when it closes.
        /// </summary>
        public Window CurrentWindow
        {
            get
            {
                return _currentWindow;
            }
            set
            {
                _currentWindow = value;
                _hasWindow = value != null;
            }
        }

        public bool? DialogResult { get; protected set; }

        public ICommand CancelClickCommand { get; }

        #endregion

        #region Public methods

        public void CancelClick()
        {
            CloseDialog(false);
        }

        #endregion

        #region Auxiliary methods

        /// <summary>
        /// Stores the result and closes the window if one is attached.
        /// </summary>
        protected void CloseDialog(bool? dialog_result)
        {
            DialogResult = dialog_result;
            if (_hasWindow)
            {
                CloseWindow();
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void CloseWindow()
        {
            CurrentWindow.Close();
        }

        #endregion
    }
}
