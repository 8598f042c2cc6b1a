/*
 * Code-behind for a canvas block covering part of a 1440-minute day: it sizes and places itself
 * from its model's start time and duration, scaled to the parent's height, and passes left or
 * right clicks to the view model's selection. The view model is cached from the data context and
 * cleared on unload. Redraw does nothing until the control is loaded and has a view model, and it
 * uses the size given by SetParentSizeAndRedraw.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using GarlaNia.UI.ViewModels.CustomControls.Blocks;

namespace GarlaNia.UI.Views.CustomControls
{
    public partial class BlockView
    {
        private BlockViewModel _viewModel;
        private Size _parentSize;
        private bool _loaded;

        public BlockView()
        {
            InitializeComponent();
            
            DataContextChanged += OnDataContextChanged;
            Loaded += OnLoaded;
            Unloaded += OnUnloaded;
            SizeChanged += OnSizeChanged;
            PreviewMouseDown += OnPreviewMouseDown;
        }

        private void OnPreviewMouseDown(object sender, MouseButtonEventArgs e)
        {
            // Other buttons, such as the middle one, are consumed without changing the selection.
            if(e.ChangedButton != MouseButton.Left && e.ChangedButton != MouseButton.Right)
            {
                e.Handled = true;
                return;
            }

            // Only Control held on its own extends the selection; Control combined with another
            // modifier does not.
            var extendSelection = Keyboard.Modifiers == ModifierKeys.Control;

            _viewModel?.SetSelected(_viewModel, extendSelection);

            e.Handled = true;
        }

        private void OnDataContextChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            _viewModel = DataContext as BlockViewModel;

            _viewModel?.SetView(this);
        }

        private void OnLoaded(object sender, RoutedEventArgs e)
        {
            _loaded = true;
            _viewModel = DataContext as BlockViewModel;

            Redraw();
        }

        private void OnUnloaded(object sender, RoutedEventArgs e)
        {
            _viewModel = null;
        }

        private void OnSizeChanged(object sender, SizeChangedEventArgs e)
        {
            UpdateContentVisibility(e);
        }

        public void SetParentSizeAndRedraw(Size new_size)
        {
            _parentSize = new_size;

            Redraw();
        }

        public void Redraw()
        {
            if (!_loaded) return;

            if (_viewModel == null) return;

            Width = BlockViewModel.BLOCK_VIEW_WIDTH;
            // With a 720-pixel parent, a 90-minute block is 720 / 1440 * 90 = 45 pixels tall; a
            // negative duration is clamped to 0.
            Height = Math.Max(0, _parentSize.Height / 1440 * _viewModel.Model.Duration.TotalMinutes);

            // A start past 1440 minutes pins the top to the parent's bottom edge.
            var top = Math.Min(_parentSize.Height, _parentSize.Height / 1440 * _viewModel.Model.TimeStart.TotalMinutes);
            
            Canvas.SetLeft(this, 0);
            Canvas.SetTop(this, top);
        }

        private void UpdateContentVisibility(SizeChangedEventArgs e)
        {
            TypeTextBlock.Visibility = e.NewSize.Height > 20 ? Visibility.Visible : Visibility.Hidden;
        }
    }
}
