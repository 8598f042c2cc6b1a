/*
 * Code-behind for the main plugin view: when the data context becomes a MainPluginViewModel, the
 * view model receives this view and the process's main window handle. The settings button opens
 * its context menu below itself.
 */
using System.Diagnostics;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using GarlaNia.UI.ViewModels;
using WpfUtils.Windows.BaseViews;

namespace GarlaNia.UI.Views
{
    public partial class MainPluginView : BaseView
    {
        public MainPluginView()
        {
            InitializeComponent();
            
            DataContextChanged += OnDataContextChanged;
        }

        private void OnDataContextChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            if (!(DataContext is MainPluginViewModel viewModel)) return;

            viewModel.View = this;
            // The handle is the current process's main window, not the window hosting this
            // control.
            viewModel.ParentWindow = Process.GetCurrentProcess().MainWindowHandle;
        }

        private void CommonSettingsButton_OnClick(object sender, RoutedEventArgs e)
        {
            if (CommonSettingsButton.ContextMenu == null) return;
            
            CommonSettingsButton.ContextMenu.Placement = PlacementMode.Bottom;
            CommonSettingsButton.ContextMenu.PlacementTarget = sender as Button;
            // A context menu lives in its own popup outside the visual tree, so the data context
            // is copied across for its bindings to reach the view model.
            CommonSettingsButton.ContextMenu.DataContext = DataContext;
            CommonSettingsButton.ContextMenu.IsOpen = true;
        }
    }
}
