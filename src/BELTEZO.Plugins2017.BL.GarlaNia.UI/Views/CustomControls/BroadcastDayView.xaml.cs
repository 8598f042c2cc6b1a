/*
 * Hosts one broadcast day on a canvas. It takes its BaseDayViewModel from the DataContext and
 * registers itself with it, and that view model then pushes position and block views back in
 * through AddPositionView and AddBlockView. Canvas size changes go to the view model, and a mouse
 * down on the day selects it.
 */
using System.Windows;
using System.Windows.Input;
using BELTEZO.Plugins2017.BL.GarlaNia.UI.ViewModels.CustomControls;
using BELTEZO.Plugins2017.BL.GarlaNia.UI.Views.CustomControls.Support;

namespace BELTEZO.Plugins2017.BL.GarlaNia.UI.Views.CustomControls
{
	/// <summary>
	///     Логика взаимодействия для BroadcastDayView.xaml
	/// </summary>
	public partial class BroadcastDayView
	{
		public BaseDayViewModel ViewModel { get; private set; }

		public BroadcastDayView()
		{
			InitializeComponent();
			DataContextChanged += OnDataContextChanged;

			Loaded += OnLoaded;
		}

		private void OnLoaded(object sender, RoutedEventArgs e)
		{
			// Content is requested only once the control is loaded, after a data context change
			// has set ViewModel.
			ViewModel.LoadContent();
		}

		private void OnDataContextChanged(object sender, DependencyPropertyChangedEventArgs args)
		{
			ViewModel = DataContext as BaseDayViewModel;
			ViewModel?.SetView(this);
		}

		private void Canvas_OnSizeChanged(object sender, SizeChangedEventArgs args)
		{
			ViewModel?.UpdateChildSize(args.NewSize);
		}

		private void Day_OnMouseDown(object sender, MouseButtonEventArgs e)
		{
			// Only Control held on its own turns the click into a multi-select; Control with Shift
			// does not.
			var use_multi_select = Keyboard.Modifiers == ModifierKeys.Control;

			ViewModel?.SetSelected(ViewModel, use_multi_select);

			Focus();
			e.Handled = true;
		}

		public void AddPositionView(BroadcastPositionView view)
		{
			if (!MainCanvas.Children.Contains(view))
			{
				MainCanvas.Children.Add(view);
			}

			// The current canvas size is passed even when the view was already a child, so a
			// repeated call still resizes it.
			view.UpdateParentSize(MainCanvas.RenderSize);
		}

		public void AddBlockView(BlockView view)
		{
			if (!MainCanvas.Children.Contains(view))
			{
				MainCanvas.Children.Add(view);
			}

			view.UpdateParentSize(MainCanvas.RenderSize);
		}
	}
}
