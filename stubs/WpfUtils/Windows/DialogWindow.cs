// Stand-in for the maker's WpfUtils library: DialogWindow.
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using WpfUtils.Windows.BaseViewModels.Dialogs;
using WpfUtils.Windows.BaseViews;

namespace WpfUtils.Windows
{
    /// <summary>
    /// Hosts a dialog view with a button bar chosen by the view model type.
    /// The caller sets Owner, shows it and then reads view_model.DialogResult.
    /// </summary>
    public class DialogWindow : Window
    {
        #region Fields

        private readonly BaseDialogViewModel _viewModel;

        #endregion

        #region Constructors

        public DialogWindow(BaseView view, BaseDialogViewModel view_model)
        {
            if (view == null)
            {
                throw new ArgumentNullException(nameof(view));
            }

            _viewModel = view_model ?? throw new ArgumentNullException(nameof(view_model));

            view.DataContext = view_model;
            DataContext = view_model;
            SetBinding(TitleProperty, new Binding(nameof(BaseDialogViewModel.WindowTitle)));
            SizeToContent = SizeToContent.WidthAndHeight;
            WindowStartupLocation = WindowStartupLocation.CenterOwner;
            ResizeMode = ResizeMode.CanResizeWithGrip;

            var dock_panel = new DockPanel { LastChildFill = true };
            var button_bar = CreateButtonBar(view_model);
            if (button_bar != null)
            {
                DockPanel.SetDock(button_bar, Dock.Bottom);
                dock_panel.Children.Add(button_bar);
            }

            dock_panel.Children.Add(view);
            Content = dock_panel;

            view_model.CurrentWindow = this;
            Closed += OnClosed;
        }

        #endregion

        #region Event processing

        private void OnClosed(object sender, EventArgs e)
        {
            Closed -= OnClosed;
            _viewModel.CurrentWindow = null;
        }

        #endregion

        #region Auxiliary methods

        private static Panel CreateButtonBar(BaseDialogViewModel view_model)
        {
            StackPanel bar;
            if (view_model is BaseEditorDialogViewModel editor)
            {
                bar = CreateBar();
                var ok_button = CreateButton("OK");
                ok_button.IsDefault = true;
                ok_button.Command = editor.OkClickCommand;
                bar.Children.Add(ok_button);
            }
            else if (view_model is BaseSelectDialogViewModel selector)
            {
                bar = CreateBar();
                var select_button = CreateButton(null);
                select_button.IsDefault = true;
                select_button.SetBinding(ContentControl.ContentProperty, new Binding(nameof(BaseSelectDialogViewModel.SelectButtonContent)));
                select_button.Command = selector.SelectClickCommand;
                bar.Children.Add(select_button);

                var reset_button = CreateButton("Reset");
                reset_button.Command = selector.ResetClickCommand;
                reset_button.Visibility = selector.CanReset ? Visibility.Visible : Visibility.Collapsed;
                bar.Children.Add(reset_button);
            }
            else
            {
                // Browser (and any other) dialogs bring their own buttons.
                return null;
            }

            var cancel_button = CreateButton("Cancel");
            cancel_button.IsCancel = true;
            cancel_button.Command = view_model.CancelClickCommand;
            bar.Children.Add(cancel_button);
            return bar;
        }

        private static StackPanel CreateBar()
        {
            return new StackPanel
            {
                Orientation = Orientation.Horizontal,
                HorizontalAlignment = HorizontalAlignment.Right,
                Margin = new Thickness(4)
            };
        }

        private static Button CreateButton(object content)
        {
            return new Button
            {
                Content = content,
                MinWidth = 75,
                Margin = new Thickness(4),
                Padding = new Thickness(8, 2, 8, 2)
            };
        }

        #endregion
    }
}
