/*
 * Opens a dialog for a dialog view model by looking up its view type in a fixed table and placing
 * both in a DialogWindow. Owners can be given as a WPF Window or a native handle. A modal call
 * returns the view model's DialogResult after the window closes, and a non-modal call returns null
 * at once.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Interop;
using GarlaNia.UI.ViewModels.Dialogs.BroadcastPositions;
using GarlaNia.UI.ViewModels.Dialogs.BroadcastReleases;
using GarlaNia.UI.ViewModels.Dialogs.Broadcasts;
using GarlaNia.UI.ViewModels.Dialogs.BroadcastTemplates;
using GarlaNia.UI.Views.Dialogs.BroadcastPositions;
using GarlaNia.UI.Views.Dialogs.BroadcastReleases;
using GarlaNia.UI.Views.Dialogs.Broadcasts;
using GarlaNia.UI.Views.Dialogs.BroadcastTemplates;
using WpfUtils.Windows;
using WpfUtils.Windows.BaseViewModels.Dialogs;
using WpfUtils.Windows.BaseViews;

namespace GarlaNia.UI.ViewModels.Dialogs
{
    /// <summary>
    /// Показывает диалог: находит представление модели представления и открывает его в окне
    /// </summary>
    public static class BroadcastDialogManager
    {
        /// <summary>
        /// Keys are exact runtime types, so a view model type missing from the table, including a
        /// subclass of a listed one, throws KeyNotFoundException.
        /// </summary>
        private static readonly Dictionary<Type, Func<BaseView>> Views = new Dictionary<Type, Func<BaseView>>
        {
            { typeof(BroadcastBrowserViewModel), () => new BroadcastBrowserView() },
            { typeof(BroadcastEditorViewModel), () => new BroadcastEditorView() },
            { typeof(BroadcastExtendedEditorViewModel), () => new BroadcastExtendedEditorView() },
            { typeof(BroadcastSelectorViewModel), () => new BroadcastSelectorView() },
            { typeof(BroadcastPositionSelectorViewModel), () => new BroadcastPositionSelectorView() },
            { typeof(ReleasePositionSelectorViewModel), () => new ReleasePositionSelectorView() },
            { typeof(BroadcastTemplateEditorViewModel), () => new BroadcastTemplateEditorView() },
            { typeof(BroadcastReleaseEditorViewModel), () => new BroadcastReleaseEditorView() }
        };

        public static bool? ShowDialog(BaseDialogViewModel view_model, Window owner, bool modal = true)
        {
            // A new view is created on each call from the factory.
            DialogWindow window = new DialogWindow(Views[view_model.GetType()](), view_model) { Owner = owner };
            return Show(window, view_model, modal);
        }

        public static bool? ShowDialog(BaseDialogViewModel view_model, IntPtr owner, bool modal = true)
        {
            DialogWindow window = new DialogWindow(Views[view_model.GetType()](), view_model);
            // WindowInteropHelper sets a native window handle as the owner, for hosts that are not
            // WPF.
            new WindowInteropHelper(window).Owner = owner;
            return Show(window, view_model, modal);
        }

        private static bool? Show(DialogWindow window, BaseDialogViewModel view_model, bool modal)
        {
            // A non-modal window is shown and null is returned at once, with no result.
            if (!modal)
            {
                window.Show();
                return null;
            }

            window.ShowDialog();
            // The result is read after ShowDialog returns, from the view model rather than the
            // window.
            return view_model.DialogResult;
        }
    }
}
