// Stand-in for the maker's WpfUtils library: BaseView.
using System.Windows.Controls;

namespace WpfUtils.Windows.BaseViews
{
    /// <summary>
    /// Root element of the plug-in's dialog views.
    /// </summary>
    public class BaseView : UserControl
    {
        #region Constructors

        public BaseView()
        {
        }

        #endregion
    }
}
