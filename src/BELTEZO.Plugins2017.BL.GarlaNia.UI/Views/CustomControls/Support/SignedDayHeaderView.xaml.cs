/*
 * Day header view that turns a mouse click into a selection request on its day view model, caching
 * that view model from DataContext on every change.
 */
using System.Windows;
using System.Windows.Input;
using BELTEZO.Plugins2017.BL.GarlaNia.UI.ViewModels.CustomControls;

namespace BELTEZO.Plugins2017.BL.GarlaNia.UI.Views.CustomControls.Support
{
    /// <summary>
    /// Interaction logic for SignedDayHeaderView.xaml
    /// </summary>
    public partial class SignedDayHeaderView
    {
        #region Construction and destruction methods

        public SignedDayHeaderView()
        {
            InitializeComponent();
            DataContextChanged += OnDataContextChanged;
        }

        #endregion

        #region Fields

        private BaseDayViewModel _viewModel;

        #endregion

        #region Event processing

        #region Main view events

        private void OnDataContextChanged(object sender, DependencyPropertyChangedEventArgs args)
        {
            // Null when DataContext is not a BaseDayViewModel; a click then only marks the event
            // handled and takes focus.
            _viewModel = DataContext as BaseDayViewModel;
        }

        #endregion

        #endregion

        private void UIElement_OnMouseDown(object sender, MouseButtonEventArgs e)
        {
            // Exact equality means Ctrl must be the only modifier; Ctrl+Shift counts as not
            // pressed.
            bool is_ctrl_pressed = Keyboard.Modifiers == ModifierKeys.Control;
            _viewModel?.SetSelected(_viewModel, is_ctrl_pressed);
            e.Handled = true;
            Focus();
        }
    }
}
