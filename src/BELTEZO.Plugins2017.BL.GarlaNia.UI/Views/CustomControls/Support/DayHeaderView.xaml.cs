/*
 * Header for one day column. A mouse down selects the day through the BaseDayViewModel taken from
 * the DataContext, adding to the selection when only Control is held, then marks the event handled
 * and takes focus.
 */
using System.Runtime.CompilerServices;
using System.Windows.Input;
using BELTEZO.Plugins2017.BL.GarlaNia.UI.ViewModels.CustomControls;

namespace BELTEZO.Plugins2017.BL.GarlaNia.UI.Views.CustomControls.Support
{
	/// <summary>
	/// Логика взаимодействия для DayHeaderView.xaml
	/// </summary>
	public partial class DayHeaderView
	{
		private BaseDayViewModel _viewModel;

		public DayHeaderView()
		{
			InitializeComponent();
			DataContextChanged += OnDataContextChanged;
		}

		private void OnDataContextChanged(object sender, System.Windows.DependencyPropertyChangedEventArgs args)
		{
			_viewModel = DataContext as BaseDayViewModel;
		}

		private void UIElement_OnMouseDown(object sender, MouseButtonEventArgs e)
		{
			var use_multi_select = Keyboard.Modifiers == ModifierKeys.Control;

			_viewModel?.SetSelected(_viewModel, use_multi_select);

			e.Handled = true;
			Focus();
		}
	}
}
