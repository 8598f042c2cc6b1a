/*
 * Builds an in-memory store with two networks and fourteen days of blocks each, then installs a
 * model manager over that store as the static model entry point. It then shows the plug-in's main
 * view in a WPF window. The store is filled before the manager is created, and the manager is
 * assigned before the application runs. The view model is created only after the window first
 * renders, and it is disposed when the window closes.
 */
using System;
using System.Windows;
using System.Windows.Media;
using GarlaNia.Model;
using GarlaNia.Model.Managers;
using GarlaNia.UI.ViewModels;
using GarlaNia.UI.Views;
using D23API.Broadcasts;

namespace GarlaNia.Host
{
    /// <summary>
    /// The host's part only: its data store with networks and blocks, the model entry point,
    /// and a window that shows the plug-in's main view.
    /// </summary>
    public static class Program
    {
        [STAThread]
        public static void Main()
        {
            BroadcastDataStore store = CreateStore();
            // The builder captures this one store, so every manager it produces works on the same
            // data; the next line uses it to create the first instance.
            AppModel.BroadcastModelManagerBuilder = () => new BroadcastModelManager(store);
            AppModel.BroadcastModelManager = AppModel.BroadcastModelManagerBuilder();

            Application application = new Application();
            // Registered in application-wide resources before any view is created, so views can
            // resolve the brush by this key.
            application.Resources["BroadcastDataGridLineBrush"] = new SolidColorBrush(Colors.LightGray);

            MainPluginView view = new MainPluginView();
            Window window = new Window { Title = "D2 - GarlaNia", Width = 1280, Height = 800, Content = view };
            // The ??= keeps any DataContext that is already set, and creation waits until the
            // window has drawn its content for the first time.
            window.ContentRendered += (sender, args) => view.DataContext ??= new MainPluginViewModel();
            // Disposes the view model only if it implements IDisposable; any other data context is
            // left alone.
            window.Closed += (sender, args) => (view.DataContext as IDisposable)?.Dispose();
            application.Run(window);
        }

        private static BroadcastDataStore CreateStore()
        {
            BroadcastDataStore store = new BroadcastDataStore();
            store.Networks.Add(new NetworkRow { Id = store.NewId(), Name = "Radio 1" });
            store.Networks.Add(new NetworkRow { Id = store.NewId(), Name = "Radio 2" });

            foreach (NetworkRow network in store.Networks)
            {
                // Day 0 is DateTime.Today and day 13 is thirteen days later, each with a 9:00 news
                // block of 15 minutes and an 18:00 advertising block of 10 minutes, so each
                // network gets 28 blocks and the store 56.
                for (int day = 0; day < 14; day++)
                {
                    DateTime date = DateTime.Today.AddDays(day);
                    store.Blocks.Add(new BlockRow { NetworkId = network.Id, Date = date, TypeName = "News", TimeStart = TimeSpan.FromHours(9), Duration = TimeSpan.FromMinutes(15) });
                    store.Blocks.Add(new BlockRow { NetworkId = network.Id, Date = date, TypeName = "Advertising", TimeStart = TimeSpan.FromHours(18), Duration = TimeSpan.FromMinutes(10) });
                }
            }

            return store;
        }
    }
}
