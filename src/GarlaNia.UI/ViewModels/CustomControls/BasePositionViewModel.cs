/*
 * Base view model for one broadcast position on a day. It wraps an IBroadcastPosition and its
 * Broadcast, exposes the name, start and duration for binding, and hands selection to the owning
 * BaseDayViewModel. Change events from both the position and its broadcast go through
 * ModelOnPropertyChanged, which raises the matching property; for time changes it also refreshes
 * template visibility and collisions on the day and marks the day as changed. Arrow keys move the
 * selection within the day or across days, or shift the start and duration by one or ten minutes.
 * SetView must be called before model changes are forwarded, and Dispose detaches the handlers.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Linq;
using System.Windows.Input;
using GarlaNia.Model.ModelExtensions;
using GarlaNia.Model.Models.Positions;
using GarlaNia.UI.ViewModels.Dialogs;
using GarlaNia.UI.ViewModels.Dialogs.Broadcasts;
using GarlaNia.UI.Views.CustomControls;
using CommonUtils;
using CommonUtils.Annotations;
using D23API.Broadcasts.Models;
using WpfUtils.Notifiers;
using WpfUtils.Windows.BaseViewModels;
using WpfUtils.Windows.BaseViewModels.Dialogs;
using RelayCommand = WpfUtils.Notifiers.RelayCommand;

namespace GarlaNia.UI.ViewModels.CustomControls
{
    public abstract class BasePositionViewModel : BaseViewModel
    {
        #region Fields

        private bool _collision;

        private int _nestingLevel;

        #endregion

        #region Props

        public IBroadcastPosition Model { get; private set; }
        public IPositionView View { get; private set; }
        public BaseDayViewModel Parent { get; private set; }

        public ICommand UnselectItemCommand { get; }
        public ICommand EditBroadcastCommand { get; }
        public ICommand CreateReleaseCommand { get; }
        public ICommand DeleteReleaseCommand { get; }

        #endregion

        #region Constructor

        /// <summary>
        /// Both arguments are required. Subscribing to Model.Broadcast as well lets a broadcast
        /// rename reach this view model through the same handler as position changes.
        /// </summary>
        protected BasePositionViewModel(IBroadcastPosition model, [NotNull] BaseDayViewModel parent)
        {
            Model = model ?? throw new ArgumentNullException(nameof(model));
            Parent = parent ?? throw new ArgumentNullException(nameof(parent));

            Model.PropertyChanged += ModelOnPropertyChanged;
            Model.Broadcast.PropertyChanged += ModelOnPropertyChanged;

            // Passing null with add_to_selection false asks the day to clear its selection.
            UnselectItemCommand = new RelayCommand(() => SetSelected(null, false), null);
            EditBroadcastCommand = new RelayCommand(EditBroadcastClick, null);
            CreateReleaseCommand = new RelayCommand(CreateReleaseClick, null);
            // Deleting is enabled only when the wrapped model is already a release position.
            DeleteReleaseCommand = new RelayCommand(DeleteReleaseClick, CanDeleteReleaseClick);
        }

        #endregion

        #region Common Props

        public bool Collision
        {
            get => _collision;
            set
            {
                if (_collision == value) return;
                _collision = value;
                OnPropertyChanged(nameof(Collision));
            }
        }

        public int NestingLevel
        {
            get => _nestingLevel;
            set
            {
                if (_nestingLevel == value) return;
                _nestingLevel = value;
                OnPropertyChanged(nameof(NestingLevel));
            }
        }

        #endregion

        #region SelectedItem

        /// <summary>
        /// Overrides the base selection so the view can react to selection changes.
        /// </summary>
        public override bool Selected
        {
            get => _selected;
            set
            {
                if (_selected == value) return;
                _selected = value;
                OnPropertyChanged(nameof(Selected));
                // The change notification is raised even for read-only positions, but only
                // editable ones call the view's OnSelect or OnSelectLost hooks.
                if (IsReadOnly) return;

                if (_selected) View?.OnSelect();
                else View?.OnSelectLost();
            }
        }

        #endregion

        #region Model Props

        public string Name
        {
            // When Broadcast is null, an empty string is returned so bindings never receive null.
            get => Model.Broadcast?.Name ?? string.Empty;
            set
            {
                if (value == Model.Broadcast.Name) return;
                Model.Broadcast.Name = value;
                OnPropertyChanged(nameof(Name));
            }
        }

        public TimeSpan TimeStart
        {
            get => Model.TimeStart;
            set
            {
                if (value.Equals(Model.TimeStart)) return;
                Model.TimeStart = value;
                OnPropertyChanged(nameof(TimeStart));
            }
        }

        public TimeSpan Duration
        {
            get => Model.Duration;
            set
            {
                if (value.Equals(Model.Duration)) return;
                Model.Duration = value;
                OnPropertyChanged(nameof(Duration));
            }
        }

        #endregion

        #region Init & Events

        public void SetView(IPositionView view) => View = view;

        /// <summary>
        /// Selection always goes through the day, so the day decides how this item joins or
        /// replaces the current selection.
        /// </summary>
        public void SetSelected(BaseViewModel view_model, bool add_to_selection)
        {
            Parent.SetSelected(view_model, add_to_selection);
        }

        /// <summary>
        /// Only exact modifier matches act; for example Ctrl+Shift+Up falls through every case and
        /// does nothing.
        /// </summary>
        public override void OnKeyDown(System.Windows.Input.Key key, ModifierKeys modifiers)
        {
            if (key == System.Windows.Input.Key.Up)
            {
                switch (modifiers)
                {
                    case ModifierKeys.None:
                        SelectPreviousPosition();
                        break;
                    case ModifierKeys.Control:
                        // Editing Model directly rather than TimeStart lets the model's
                        // PropertyChanged, if raised, update the bindings, collisions and
                        // HasChanges through ModelOnPropertyChanged.
                        Model.TimeStart -= TimeSpan.FromMinutes(1);
                        break;
                    case ModifierKeys.Shift:
                        Model.TimeStart -= TimeSpan.FromMinutes(10);
                        break;
                }
            }
            else if (key == System.Windows.Input.Key.Down)
            {
                switch (modifiers)
                {
                    case ModifierKeys.None:
                        SelectNextPosition();
                        break;
                    case ModifierKeys.Control:
                        Model.TimeStart += TimeSpan.FromMinutes(1);
                        break;
                    case ModifierKeys.Shift:
                        Model.TimeStart += TimeSpan.FromMinutes(10);
                        break;
                }
            }
            else if (key == System.Windows.Input.Key.Left)
            {
                switch (modifiers)
                {
                    case ModifierKeys.None:
                        SelectPreviousDayNeighborhoodPosition();
                        break;
                    case ModifierKeys.Control:
                        // Duration is clamped to at least one minute. For example, 30 seconds
                        // becomes 1 minute rather than going negative.
                        Model.Duration = Model.Duration > TimeSpan.FromMinutes(1) ? Model.Duration - TimeSpan.FromMinutes(1) : TimeSpan.FromMinutes(1);
                        break;
                    case ModifierKeys.Shift:
                        var duration = TimeSpan.FromMinutes(10);
                        // Subtracts ten minutes only when more than ten remain, otherwise sets
                        // exactly ten. For example, 15 min becomes 5 min, but 8 min becomes 10
                        // min.
                        Model.Duration = Model.Duration > duration ? Model.Duration - duration : duration;
                        break;
                }
            }
            else if (key == System.Windows.Input.Key.Right)
            {
                switch (modifiers)
                {
                    case ModifierKeys.None:
                        SelectNextDayNeighborhoodPosition();
                        break;
                    case ModifierKeys.Control:
                        Model.Duration += TimeSpan.FromMinutes(1);
                        break;
                    case ModifierKeys.Shift:
                        Model.Duration += TimeSpan.FromMinutes(10);
                        break;
                }
            }

            void SelectNextPosition()
            {
                // Positions are sorted by start time, so Up and Down follow the timeline rather
                // than collection order.
                var broadcasts = Parent.Broadcasts.OrderBy(x => x.TimeStart).ToList();
                // The index is clamped to the last item, so Down on the last position reselects
                // itself. If this position is not in the list, IndexOf gives -1 and the first
                // position is chosen.
                var i = Math.Min(broadcasts.IndexOf(this) + 1, broadcasts.Count - 1);
                var p = broadcasts[i];
                SetSelected(p, false);
            }

            void SelectPreviousPosition()
            {
                var broadcasts = Parent.Broadcasts.OrderBy(x => x.TimeStart).ToList();
                // The index is clamped to zero, so Up on the first position stays there.
                var i = Math.Max(broadcasts.IndexOf(this) - 1, 0);
                var p = broadcasts[i];
                SetSelected(p, false);
            }

            void SelectNextDayNeighborhoodPosition()
            {
                // Days come from the grid above the day (Parent.Parent), sorted by date.
                var days = Parent.Parent.Days.OrderBy(x => x.Model.Date).ToList();
                // On the last day the start index stays on the current day, so the search covers
                // that day.
                var startDayIndex = Math.Min(days.IndexOf(Parent) + 1, days.Count - 1);
                BasePositionViewModel p = null;
                // The loop walks forward until it reaches a day that has any position, skipping
                // empty days.
                for (int i = startDayIndex; i < days.Count; i++)
                {
                    var day = days[i];
                    // In the day's own collection order, this picks the first position starting at
                    // or after this one's start, or else the day's last position. For example, for
                    // a 10:00 position against a day with positions at 08:00 and 12:00, it picks
                    // 12:00.
                    p = day.Broadcasts.SkipWhile(x => x.TimeStart < TimeStart).FirstOrDefault()
                        ?? day.Broadcasts.LastOrDefault();
                    if (p is not null) break;
                }

                if (p is null) return;
                SetSelected(p, false);
            }

            void SelectPreviousDayNeighborhoodPosition()
            {
                var days = Parent.Parent.Days.OrderBy(x => x.Model.Date).ToList();
                // This mirrors the forward search, walking back toward the earliest day and
                // staying on the current day when it is already the first.
                var startDayIndex = Math.Max(days.IndexOf(Parent) - 1, 0);
                BasePositionViewModel p = null;
                for (int i = startDayIndex; i >= 0; i--)
                {
                    var day = days[i];
                    p = day.Broadcasts.SkipWhile(x => x.TimeStart < TimeStart).FirstOrDefault()
                        ?? day.Broadcasts.LastOrDefault();
                    if (p is not null) break;
                }

                if (p is null) return;
                SetSelected(p, false);
            }
        }

        /// <summary>
        /// Handles events from both the position and its broadcast. Nothing is forwarded until
        /// SetView has given this view model a view.
        /// </summary>
        internal virtual void ModelOnPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (View is null) return;

            switch (e.PropertyName)
            {
                case nameof(IBroadcast.Name):
                    OnPropertyChanged(nameof(Name));
                    break;
                case nameof(IBroadcastPosition.TimeStart):
                    OnPropertyChanged(nameof(TimeStart));
                    OnSizeChanged();
                    // Only time changes mark the day as modified, because they move or resize the
                    // block and can change collisions.
                    Parent.HasChanges = true;
                    break;
                case nameof(IBroadcastPosition.Duration):
                    OnPropertyChanged(nameof(Duration));
                    OnSizeChanged();
                    Parent.HasChanges = true;
                    break;
            }

            // The view is redrawn after every event, including property names that no case
            // handles.
            RedrawView();
        }

        /// <summary>
        /// Size or position changes affect the whole day, so template visibility and collisions are
        /// recomputed before this view is redrawn.
        /// </summary>
        protected void OnSizeChanged()
        {
            Parent?.UpdateTemplateVisibility();
            Parent?.UpdateCollisions();
            View?.Redraw();
        }

        #endregion

        #region Clicks

        protected void EditBroadcastClick()
        {
            // The dialog edits a clone, so cancelling leaves the live broadcast untouched.
            var broadcast = Model.Broadcast.Clone();
            // The editor receives the names of the network's broadcasts alongside the clone.
            var editor = new BroadcastEditorViewModel(Parent.Parent.ModelManager.GetBroadcasts(Parent.Parent.NetworkID, false)
                .Select(x => x.Name).ToList(), broadcast, EditorDialogMode.Edit);
            var owner = Process.GetCurrentProcess().MainWindowHandle;
            // The dialog is owned by the process's main window. Anything but a true result
            // abandons the edit.
            if (BroadcastDialogManager.ShowDialog(editor, owner) != true) return;

            // The confirmed values are copied back into the existing broadcast instance, which
            // keeps the subscriptions made in the constructor. The broadcast is then passed to
            // ModelManager.UpdateBroadcasts.
            Model.Broadcast.UpdateModel(broadcast);
            Parent.Parent.ModelManager.UpdateBroadcasts(new List<IBroadcast> { Model.Broadcast });
        }

        private void CreateReleaseClick()
        {
            // A release needs a network id, and a position that is already a release is not
            // converted again.
            if (Parent.Parent.NetworkID is null) return;
            if (Model is BroadcastReleasePosition) return;

            // The new release copies this position's broadcast, date and times, so it takes the
            // same slot.
            var release = new BroadcastReleasePosition
            {
                NetworkId = Parent.Parent.NetworkID.Value,
                Broadcast = Model.Broadcast,
                BroadcastId = Model.BroadcastId,
                Date = Model.Date,
                TimeStart = Model.TimeStart,
                Duration = Model.Duration,
                CreatedFromTemplate = true,
            };
            // The release is flagged as a new model state before the day takes it over.
            release.SetModelState(D23API.Base.ModelStateEnum.New, false);
            Parent.HasChanges = true;
            // The new release is added first and this position is removed afterwards, so this view
            // model is replaced in the day.
            Parent.CreatePosition(release);
            Parent.DeletePosition(this);
        }

        private void DeleteReleaseClick() => Parent.DeletePosition(this);

        private bool CanDeleteReleaseClick() => Model is BroadcastReleasePosition;

        protected void RedrawView() => View?.Redraw();

        #endregion

        #region Dispose

        public bool Disposed { get; private set; }

        /// <summary>
        /// Only the managed path does work. The handlers are removed from the same Model and
        /// Broadcast objects they were added to, before the references are cleared.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (!disposing) return;
            Disposed = true;

            if (Model != null)
            {
                Model.PropertyChanged -= ModelOnPropertyChanged;
                Model.Broadcast.PropertyChanged -= ModelOnPropertyChanged;
            }

            Parent = null;
            View = null;
            Model = null;
        }

        #endregion
    }
}
