/*
 * Wraps one block model for a day view: any property change of the block redraws the attached
 * block view, selection is passed up to the parent day, and Dispose unsubscribes and drops the
 * references.
 */
using System.ComponentModel;
using D23API.Broadcasts.Models;
using WpfUtils.Windows.BaseViewModels;
using BELTEZO.Plugins2017.BL.GarlaNia.UI.Views.CustomControls;

namespace BELTEZO.Plugins2017.BL.GarlaNia.UI.ViewModels.CustomControls
{
    public class BlockViewModel : BaseViewModel
    {
        #region Constants
        public const double BLOCK_VIEW_WIDTH = 20;
        #endregion
        public IBlock Model { get; private set; }

        public BlockView View { get; private set; }

        public BaseDayViewModel Parent { get; private set; }

        /// <summary>
        /// block must be non-null, because its PropertyChanged is subscribed right away.
        /// </summary>
        public BlockViewModel(IBlock block, BaseDayViewModel parent = null)
        {
            Model = block;
            Parent = parent;

            Model.PropertyChanged += ModelOnPropertyChanged;
        }

        public void SetView(BlockView view)
        {
            View = view;
        }

        public void SetSelected(BaseViewModel view_model, bool add_to_selection)
        {
            Parent.SetSelected(view_model, add_to_selection);
        }

        /// <summary>
        /// Changes that arrive before SetView are ignored.
        /// </summary>
        private void ModelOnPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (View == null)
                return;

            RedrawView();
        }

        private void RedrawView()
        {
            View?.Redraw();
        }

        #region IDispose members

        public override void Dispose()
        {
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
