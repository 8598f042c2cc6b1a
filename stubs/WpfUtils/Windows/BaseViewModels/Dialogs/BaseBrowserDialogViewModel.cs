// Stand-in for the maker's WpfUtils library: BaseBrowserDialogViewModel.
namespace WpfUtils.Windows.BaseViewModels.Dialogs
{
    /// <summary>
    /// Browser dialog: the view has its own Close button; closing yields true.
    /// </summary>
    public abstract class BaseBrowserDialogViewModel : BaseDialogViewModel
    {
        #region Override

        protected virtual void CloseClick()
        {
            CloseDialog(true);
        }

        #endregion
    }
}
