/*
 * Day header view that caches its data context as a BaseDayViewModel and, on mouse down, calls
 * that view model's SetSelected with itself, marks the event handled and takes keyboard focus.
 */
using System.Windows;
using System.Windows.Input;
using GarlaNia.UI.ViewModels.CustomControls;

namespace GarlaNia.UI.Views.CustomControls.Support.Headers
{
    public partial class SignedDayHeaderView
    {
        private BaseDayViewModel _viewModel;
        public SignedDayHeaderView()
        {
            InitializeComponent();
            DataContextChanged += OnDataContextChanged;
        }

        private void OnDataContextChanged(object sender, DependencyPropertyChangedEventArgs args)
        {
            _viewModel = DataContext as BaseDayViewModel;
        }

        private void UIElement_OnMouseDown(object pSender, MouseButtonEventArgs e)
        {
            // Only Ctrl held alone turns on multi-select mode; Ctrl together with Shift counts as
            // a plain click.
            var multiMode = Keyboard.Modifiers == ModifierKeys.Control;
            _viewModel?.SetSelected(_viewModel, multiMode);

            e.Handled = true;
            Focus();
        }
    }
}
