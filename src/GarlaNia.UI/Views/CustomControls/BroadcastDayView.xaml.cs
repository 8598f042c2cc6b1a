/*
 * Hosts one broadcast day on a canvas for a view model that works with it through IDayView. Mouse
 * downs on the background rectangles select the day, and canvas resizes go to
 * BaseDayViewModel.UpdateChildSize. The view model adds, removes or clears child views through the
 * explicit IDayView members. Content is loaded on the first Loaded event only.
 */
using System;
using System.Windows;
using System.Windows.Input;
using GarlaNia.UI.ViewModels.CustomControls;

namespace GarlaNia.UI.Views.CustomControls
{
    public partial class BroadcastDayView : IDayView
    {
        private bool _loaded;

        private BaseDayViewModel _viewModel;

        public BroadcastDayView()
        {
            InitializeComponent();
            DataContextChanged += OnDataContextChanged;
            Loaded += OnLoaded;
            BackgroundRectangle.PreviewMouseDown += OnMouseDown;
            BackgroundSelectedRectangle.PreviewMouseDown += OnMouseDown;
            MainCanvas.SizeChanged += OnSizeChanged;
        }

        private void OnDataContextChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            _viewModel = DataContext as BaseDayViewModel;
        }

        private void OnLoaded(object sender, RoutedEventArgs e)
        {
            // Loaded can fire again when the control is re-added to the visual tree, and this flag
            // stops a second load.
            if (!_loaded)
            {
                _viewModel.LoadContent();
            }

            _loaded = true;
        }

        private void OnMouseDown(object sender, MouseButtonEventArgs e)
        {
            // Marked handled before the button check, so even middle-button clicks do not reach
            // elements further along the route.
            e.Handled = true;

            if (e.ChangedButton != MouseButton.Left && e.ChangedButton != MouseButton.Right)
            {
                return;
            }

            var ctrl_pressed = Keyboard.Modifiers == ModifierKeys.Control;

            _viewModel?.SetSelected(_viewModel, ctrl_pressed);

            Focus();
        }

        private void OnSizeChanged(object sender, SizeChangedEventArgs args)
        {
            _viewModel?.UpdateChildSize(args.NewSize);
        }

        void IDayView.AddPositionView(IPositionView view)
        {
            // A view that is not a UIElement cannot go on the canvas and is ignored.
            var elem = view as UIElement;
            if (elem == null)
            {
                return;
            }

            if (!MainCanvas.Children.Contains(elem))
            {
                MainCanvas.Children.Add(elem);
            }
        }

        void IDayView.AddBlockView(BlockView view)
        {
            if (!MainCanvas.Children.Contains(view))
            {
                MainCanvas.Children.Add(view);
            }

            // The block gets the current canvas size even when it was already a child.
            view.SetParentSizeAndRedraw(MainCanvas.RenderSize);
        }

        void IDayView.ClearChildren()
        {
            MainCanvas.Children.Clear();
        }

        void IDayView.RemoveChild(UIElement child)
        {
            // Removing an element that is not a child is a no-op.
            if (MainCanvas.Children.Contains(child))
            {
                MainCanvas.Children.Remove(child);
            }
        }
    }
}
