/*
 * Draws one schedule block on the parent canvas: its top and height scale the block's start time
 * and duration so that 1440 minutes fill the height last passed to UpdateParentSize. Redraw does
 * nothing until Loaded has fired with a BlockViewModel in DataContext. A left or right press asks
 * the view model to select itself, and a short block hides its type label.
 */
using System;
using System.Windows;
using System.Windows.Input;
using System.Windows.Controls;
using BELTEZO.Plugins2017.BL.GarlaNia.UI.ViewModels.CustomControls;
using WpfUtils.CustomControls.Standard;


namespace BELTEZO.Plugins2017.BL.GarlaNia.UI.Views.CustomControls
{
    /// <summary>
    /// Interaction logic for BlockView.xaml
    /// </summary>
    public partial class BlockView
    {
        BlockViewModel _viewModel;
        private Size _parentSize;
        private bool _loaded;
        public BlockView()
        {
            InitializeComponent();
            this.DataContextChanged += OnDataContextChanged;
            this.Loaded += OnLoaded;
            this.Unloaded += OnUnloaded;
            this.SizeChanged += OnSizeChanged;
            this.PreviewMouseDown += OnPreviewMouseDown;
        }

        private void OnPreviewMouseDown(object sender, MouseButtonEventArgs e)
        {
            // Other buttons are marked handled too, so they are swallowed without touching the
            // selection.
            if (e.ChangedButton != MouseButton.Left && e.ChangedButton != MouseButton.Right)
            {
                e.Handled = true;
                return;
            }

            // This is an exact match, so Ctrl alone adds to the selection and Ctrl+Shift does not.
            var additive_select = Keyboard.Modifiers == ModifierKeys.Control;
            _viewModel?.SetSelected(_viewModel, additive_select);
            e.Handled = true;
        }

        private void OnDataContextChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            _viewModel = this.DataContext as BlockViewModel;
            _viewModel?.SetView(this);
        }

        private void OnLoaded(object sender, RoutedEventArgs e)
        {
            _loaded = true;
            // The view model is read again because OnUnloaded clears it, so a view that is loaded
            // again gets its model back without a new DataContext change.
            _viewModel = this.DataContext as BlockViewModel;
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

        public void UpdateParentSize(Size new_size)
        {
            _parentSize = new_size;
            Redraw();
        }

        public void Redraw()
        {
            if (!_loaded)
                return;

            if (_viewModel == null)
                return;

			var x = 0d;
            Width = 20;
            // Example: with a parent height of 720, a 90-minute block gets height 45, and a 10:00
            // start gets top 300.
            Height = Math.Max(0, _parentSize.Height / 1440.0 * _viewModel.Model.Duration.TotalMinutes);
            var y = Math.Min(_parentSize.Height, _parentSize.Height / 1440.0 * _viewModel.Model.TimeStart.TotalMinutes);
            Canvas.SetLeft(this, x + 0);
            Canvas.SetTop(this, y);
        }

        private void UpdateContentVisibility(SizeChangedEventArgs e)
        {
            TypeTextBlock.Visibility = e.NewSize.Height > 20 ? Visibility.Visible : Visibility.Hidden;
        }
    }
}
