/*
 * Code-behind for a broadcast browser view that turns a row double-click into the view model's
 * edit command, running it only when the command reports it can execute.
 */
using System.Windows.Input;
using BELTEZO.Plugins2017.BL.GarlaNia.UI.ViewModels.Dialogs.Broadcasts;
using WpfUtils.Windows.BaseViews;

namespace BELTEZO.Plugins2017.BL.GarlaNia.UI.Views.Dialogs.Broadcasts
{

	/// <summary>
	/// Interaction logic for BroadcastBrowserView.xaml
	/// </summary>
	public partial class BroadcastBrowserView : BaseView
	{
		public BroadcastBrowserView() : base()
		{
			InitializeComponent();
		}

		private void BroadcastRow_DoubleClick(object sender, MouseButtonEventArgs e)
		{
			if (!(DataContext is BroadcastBrowserViewModel model))
				return;

			if (model.EditClickCommand.CanExecute())
				model.EditClickCommand.Execute();
		}
	}
}
