// Stand-in for the maker's WpfUtils library: BaseEditorDialogViewModel.
using System.Windows.Input;
using WpfUtils.Notifiers;

namespace WpfUtils.Windows.BaseViewModels.Dialogs
{
    /// <summary>
    /// Editor dialog: OK copies the view model back to the model and closes with true.
    /// Subclasses call ModelToViewModel() themselves.
    /// </summary>
    public abstract class BaseEditorDialogViewModel : BaseDialogViewModel
    {
        #region Constructors

        protected BaseEditorDialogViewModel()
        {
            OkClickCommand = new RelayCommand(OkClick, CheckViewModel);
        }

        #endregion

        #region Properties

        public ICommand OkClickCommand { get; }

        #endregion

        #region Public methods

        public void OkClick()
        {
            if (!CheckViewModel())
            {
                return;
            }

            if (!ViewModelToModel())
            {
                return;
            }

            CloseDialog(true);
        }

        #endregion

        #region Override

        protected abstract void ModelToViewModel();

        protected abstract bool CheckViewModel();

        protected abstract bool ViewModelToModel();

        #endregion
    }
}
