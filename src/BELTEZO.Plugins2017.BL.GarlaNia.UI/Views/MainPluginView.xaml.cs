/*
 * Code-behind for the main plugin view that hands itself to the view model through its View
 * property whenever the data context becomes a MainPluginViewModel.
 */
using System.Windows;
using WpfUtils.Windows.BaseViews;
using BELTEZO.Plugins2017.BL.GarlaNia.UI.ViewModels;

namespace BELTEZO.Plugins2017.BL.GarlaNia.UI.Views
{
    /// <summary>
    /// Interaction logic for MainPluginView.xaml
    /// </summary>
    public partial class MainPluginView : BaseView
    {
        public MainPluginView() : base()
        {
            InitializeComponent();
            DataContextChanged += OnDataContextChanged;
        }

        private void OnDataContextChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            if (DataContext is MainPluginViewModel view_model)
                view_model.View = this;
        }
    }
}
