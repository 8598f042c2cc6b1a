// Stand-in for the maker's WpfUtils library: BaseSelectDialogViewModel.
using System.Windows.Input;
using WpfUtils.Notifiers;

namespace WpfUtils.Windows.BaseViewModels.Dialogs
{
    /// <summary>
    /// Select dialog: Select closes with true; Reset (when allowed) clears the choice and closes with true.
    /// </summary>
    public abstract class BaseSelectDialogViewModel : BaseDialogViewModel
    {
        #region Constructors

        protected BaseSelectDialogViewModel(bool can_reset)
        {
            CanReset = can_reset;
            SelectClickCommand = new RelayCommand(SelectClick, CanSelectClick);
            ResetClickCommand = new RelayCommand(ResetClick, () => CanReset);
        }

        #endregion

        #region Properties

        public bool CanReset { get; }

        public virtual string SelectButtonContent { get; } = "Select";

        public ICommand SelectClickCommand { get; }

        public ICommand ResetClickCommand { get; }

        #endregion

        #region Public methods

        public void SelectClick()
        {
            if (!CanSelectClick())
            {
                return;
            }

            CloseDialog(true);
        }

        public void ResetClick()
        {
            ResetSelectedItem();
            CloseDialog(true);
        }

        #endregion

        #region Override

        protected virtual bool CanSelectClick()
        {
            return true;
        }

        protected virtual void ResetSelectedItem()
        {
        }

        #endregion
    }
}
