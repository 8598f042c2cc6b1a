/*
 * View model for one block on a day. It wraps an IBlock and redraws its BlockView whenever the
 * model raises any property change, once a view has been attached with SetView. Selection
 * requests, including clearing through UnselectItemCommand, are handed to the owning
 * BaseDayViewModel. Dispose unsubscribes from the model and drops the model, view and parent
 * references.
 */
using System.ComponentModel;
using GarlaNia.Model.Models;
using GarlaNia.UI.Views.CustomControls;
using D23API.Broadcasts.Models;
using WpfUtils.Notifiers;
using WpfUtils.Windows.BaseViewModels;
using RelayCommand = WpfUtils.Notifiers.RelayCommand;

namespace GarlaNia.UI.ViewModels.CustomControls.Blocks
{
    public class BlockViewModel : BaseViewModel
    {
        #region Const

        public const double BLOCK_VIEW_WIDTH = 20;

        #endregion

        #region Props

        public IBlock Model { get; private set; }
        public BlockView View { get; private set; }
        public BaseDayViewModel Parent { get; private set; }

        public System.Windows.Input.ICommand UnselectItemCommand { get; }

        #endregion

        #region Constructor

        public BlockViewModel(IBlock block, BaseDayViewModel parent = null)
        {
            Model = block;
            Parent = parent;

            Model.PropertyChanged += ModelOnPropertyChanged;
            UnselectItemCommand = new RelayCommand(() => SetSelected(null, false), null);
        }

        #endregion

        #region Init & Events

        public void SetView(BlockView view) => View = view;

        public void SetSelected(BaseViewModel view_model, bool add_to_selection)
        {
            Parent.SetSelected(view_model, add_to_selection);
        }

        /// <summary>
        /// The property name is ignored, so every change triggers a full redraw.
        /// </summary>
        private void ModelOnPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (View is null) return;
            RedrawView();
        }

        private void RedrawView() => View?.Redraw();

        #endregion

        #region Dispose

        /// <summary>
        /// The handler is detached before Model is cleared, so a disposed instance no longer
        /// receives model events.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (!disposing) return;

            if (Model != null)
            {
                Model.PropertyChanged -= ModelOnPropertyChanged;
            }

            Parent = null;
            View = null;
            Model = null;
        }

        #endregion
    }
}
