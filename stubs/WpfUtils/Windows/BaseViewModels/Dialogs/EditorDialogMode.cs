// Stand-in for the maker's WpfUtils library: EditorDialogMode.
namespace WpfUtils.Windows.BaseViewModels.Dialogs
{
    public enum EditorDialogMode
    {
        Add,
        Edit,
        Undelete
    }
}
