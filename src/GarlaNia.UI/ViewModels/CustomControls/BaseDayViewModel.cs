/*
 * Presents one broadcast day: the constructor wraps each position of the day model not marked
 * Delete in a view model chosen by model type, and each block in a BlockViewModel. LoadContent
 * later builds their views, which reach the screen only if SetView came first. Creating and
 * deleting positions each rerun UpdateTemplateVisibility and then UpdateCollisions, which share
 * the hidden-template set. New releases come from a selector dialog.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Input;
using GarlaNia.Model.ModelExtensions;
using GarlaNia.Model.Models.Positions;
using GarlaNia.UI.Support.IntervalHelpers;
using GarlaNia.UI.ViewModels.CustomControls.Blocks;
using GarlaNia.UI.ViewModels.CustomControls.Grids;
using GarlaNia.UI.ViewModels.CustomControls.Positions;
using GarlaNia.UI.ViewModels.Dialogs;
using GarlaNia.UI.ViewModels.Dialogs.BroadcastPositions;
using GarlaNia.UI.Views.CustomControls;
using D23API.Base;
using D23API.Broadcasts.Models;
using WpfUtils.Windows.BaseViewModels;
using RelayCommand = WpfUtils.Notifiers.RelayCommand;

namespace GarlaNia.UI.ViewModels.CustomControls
{
    public abstract class BaseDayViewModel : BaseViewModel
    {
        #region Fields

        /// <summary>
        /// Only UpdateCollisions keeps this list sorted by start time; new items are appended and
        /// move into place on its next call.
        /// </summary>
        private readonly List<BasePositionViewModel> _broadcasts = new List<BasePositionViewModel>();

        private readonly List<BlockViewModel> _blocks = new List<BlockViewModel>();

        /// <summary>
        /// Holds the templates collapsed by a release of the same broadcast; they are kept out of
        /// the collision pass, and their Collision flag is forced false.
        /// </summary>
        private readonly HashSet<BasePositionViewModel> _hiddenTemplates = new HashSet<BasePositionViewModel>();

        private bool _hasChanges;

        private bool _loaded;

        #endregion

        #region Props

        public IBroadcastDay Model { get; }
        public BroadcastCalendarGridViewModel Parent { get; private set; }
        public IDayView View { get; private set; }
        public UIElement HeaderView { get; private set; }

        /// <summary>
        /// Позиции дня, упорядоченные по времени начала
        /// </summary>
        public IReadOnlyList<BasePositionViewModel> Broadcasts => _broadcasts;

        public ICommand AddPositionCommand { get; }

        public bool HasChanges
        {
            get => _hasChanges;
            set
            {
                if (_hasChanges == value) return;
                _hasChanges = value;
                OnPropertyChanged(nameof(HasChanges));
            }
        }

        #endregion

        #region Constructor

        protected BaseDayViewModel(IBroadcastDay model, BroadcastCalendarGridViewModel parent)
        {
            Model = model ?? throw new ArgumentNullException(nameof(model));
            Parent = parent;

            foreach (var position in Model.Positions.Where(x => x.ModelState != ModelStateEnum.Delete))
            {
                AddPositionViewModel(position);
            }

            foreach (var block in Model.Blocks)
            {
                _blocks.Add(new BlockViewModel(block, this));
            }

            AddPositionCommand = new RelayCommand(AddPositionClick, () => !IsReadOnly);

            // Hidden templates are settled first because the collision pass skips them.
            UpdateTemplateVisibility();
            UpdateCollisions();
        }

        #endregion

        #region Init & Events

        public void SetView(IDayView view) => View = view;

        public void SetHeaderView(UIElement view) => HeaderView = view;

        public void SetSelected(BaseViewModel view_model, bool add_to_selection)
        {
            Parent?.SetSelection(view_model, add_to_selection);
        }

        /// <summary>
        /// Создаёт представления позиций и блоков, когда представление дня загружено
        /// </summary>
        public void LoadContent()
        {
            _loaded = true;

            foreach (var view_model in _broadcasts)
            {
                // The |= can only turn read-only on: a read-only day forces it on every position,
                // and a position that is already read-only stays so.
                view_model.IsReadOnly |= IsReadOnly;
                AddPositionView(view_model);
            }

            foreach (var block in _blocks)
            {
                // Setting DataContext makes BlockView register itself with the block view model
                // through SetView.
                var view = new BlockView { DataContext = block };
                View?.AddBlockView(view);
            }

            // This runs again now that views exist, so templates hidden at construction are also
            // collapsed on screen.
            UpdateTemplateVisibility();
            UpdateCollisions();
        }

        public void UpdateChildSize(Size new_size)
        {
            foreach (var view_model in _broadcasts)
            {
                view_model.View?.SetParentSizeAndRedraw(new_size);
            }

            foreach (var block in _blocks)
            {
                block.View?.SetParentSizeAndRedraw(new_size);
            }
        }

        #endregion

        #region Positions

        /// <summary>
        /// This method does not set HasChanges itself; AddPositionClick sets it before calling.
        /// </summary>
        public void CreatePosition(IBroadcastPosition model)
        {
            // The model is added to the day first; the new view model sits at the end of
            // _broadcasts until the sort in UpdateCollisions.
            Model.Positions.Add(model);

            var view_model = AddPositionViewModel(model);
            if (_loaded)
            {
                view_model.IsReadOnly |= IsReadOnly;
                AddPositionView(view_model);
            }

            UpdateTemplateVisibility();
            UpdateCollisions();
            SetSelected(view_model, false);
        }

        /// <summary>
        /// Сохранённый выпуск остаётся в модели дня в состоянии Delete, чтобы сохранение дня его удалило;
        /// новый выпуск и позиция шаблона убираются из модели
        /// </summary>
        public void DeletePosition(BasePositionViewModel view_model)
        {
            // A release loaded as Clone or Update is switched to Delete; a New release, or a
            // template or block position, is removed outright.
            if (view_model.Model is BroadcastReleasePosition release && release.ModelState != ModelStateEnum.New)
            {
                release.SetModelState(ModelStateEnum.Delete, false);
            }
            else
            {
                Model.Positions.Remove(view_model.Model);
            }

            if (view_model.Selected)
            {
                SetSelected(null, false);
            }

            _broadcasts.Remove(view_model);
            _hiddenTemplates.Remove(view_model);
            if (view_model.View != null)
            {
                RemovePositionView(view_model.View);
            }

            view_model.Dispose();
            HasChanges = true;

            UpdateTemplateVisibility();
            UpdateCollisions();
        }

        public void UpdateCollisions()
        {
            // List.Sort is not stable, so positions with equal start times may swap places between
            // calls.
            _broadcasts.Sort((a, b) => a.Model.TimeStart.CompareTo(b.Model.TimeStart));

            // Hidden templates are not passed to the pass below, so their flag is reset here
            // instead of keeping an earlier value.
            foreach (var hidden in _hiddenTemplates)
            {
                hidden.Collision = false;
            }

            // Where keeps the sorted order, so the extension gets the visible positions by start
            // time.
            _broadcasts.Where(x => !_hiddenTemplates.Contains(x)).ToList().UpdateCollisions();
        }

        /// <summary>
        /// Скрывает позицию шаблона, пока её перекрывает выпуск той же передачи
        /// </summary>
        public void UpdateTemplateVisibility()
        {
            var releases = _broadcasts.OfType<BroadcastReleasePositionViewModel>().ToList();
            foreach (var template in _broadcasts.OfType<BroadcastTemplatePositionViewModel>())
            {
                var template_interval = new Interval(template.TimeStart, template.Duration);
                // Matching is by BroadcastId, so a release of another broadcast never hides the
                // template, however much it overlaps.
                var hidden = releases.Any(x => x.Model.BroadcastId == template.Model.BroadcastId
                                               && (template_interval.IsIntersect(new Interval(x.TimeStart, x.Duration))
                                                   || template_interval.IsInclusion(new Interval(x.TimeStart, x.Duration))));

                // The set is updated both ways, so a template shows again once its covering
                // release is deleted.
                if (hidden) _hiddenTemplates.Add(template);
                else _hiddenTemplates.Remove(template);

                if (template.View != null)
                {
                    // Collapsed means the template is neither drawn nor hit-tested.
                    SetPositionViewVisible(template.View, !hidden);
                }
            }
        }

        private BasePositionViewModel AddPositionViewModel(IBroadcastPosition model)
        {
            // Anything that is neither a release nor a template position, including an unknown
            // type, becomes a block position view model.
            BasePositionViewModel view_model = model switch
            {
                BroadcastReleasePosition => new BroadcastReleasePositionViewModel(model, this),
                BroadcastTemplatePosition => new BroadcastTemplatePositionViewModel(model, this),
                _ => new BroadcastBlockPositionViewModel(model, this)
            };

            _broadcasts.Add(view_model);
            return view_model;
        }

        private void AddPositionView(BasePositionViewModel view_model)
        {
            var view = new BroadcastPositionView { DataContext = view_model };
            view_model.SetView(view);
            // Without a day view, the view is created and linked to its view model but never
            // shown.
            View?.AddPositionView(view);
        }

        private void RemovePositionView(IPositionView view)
        {
            if (view is UIElement element)
            {
                View?.RemoveChild(element);
            }
        }

        private static void SetPositionViewVisible(IPositionView view, bool visible)
        {
            if (view is UIElement element)
            {
                element.Visibility = visible ? Visibility.Visible : Visibility.Collapsed;
            }
        }

        #endregion

        #region Clicks

        private void AddPositionClick()
        {
            // If there is no parent grid or no network is chosen, the command does nothing.
            if (Parent?.NetworkID is null) return;

            // FindStartTime gets a copy of the sorted positions, a one-minute step and the visible
            // day start; a null result falls back to that start.
            var time_start = _broadcasts.ToList().FindStartTime(TimeSpan.FromMinutes(1), Parent.StartVisibleDayTime)
                             ?? Parent.StartVisibleDayTime;
            var selector = new BroadcastPositionSelectorViewModel(
                Parent.ModelManager.GetBroadcasts(Parent.NetworkID, false).ToList(), time_start);
            // Only an explicit true goes on; false or null cancels with no changes.
            if (BroadcastDialogManager.ShowDialog(selector, ParentWindow) != true) return;

            var release = new BroadcastReleasePosition
            {
                NetworkId = Parent.NetworkID.Value,
                Broadcast = selector.SelectedBroadcast,
                BroadcastId = selector.SelectedBroadcast.Id,
                Date = Model.Date,
                TimeStart = selector.TimeStart,
                Duration = selector.Duration,
            };
            // State New makes DeletePosition drop the release from the model instead of marking it
            // Delete.
            release.SetModelState(ModelStateEnum.New, false);
            HasChanges = true;
            CreatePosition(release);
        }

        #endregion

        #region Dispose

        protected override void Dispose(bool disposing)
        {
            if (!disposing) return;

            // Children are disposed before the lists are cleared; the day model and its positions
            // are left as they are.
            foreach (var view_model in _broadcasts) view_model.Dispose();
            foreach (var block in _blocks) block.Dispose();

            _broadcasts.Clear();
            _blocks.Clear();
            _hiddenTemplates.Clear();

            Parent = null;
            View = null;
            HeaderView = null;
        }

        #endregion
    }
}
