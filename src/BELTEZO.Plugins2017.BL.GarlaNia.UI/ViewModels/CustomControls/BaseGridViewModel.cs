/*
 * Manages a set of broadcast day view models and keeps their day views and header views in step
 * with a grid view supplied through SetView. Days come in through CreateAndAddDayViewModel, which
 * picks the concrete day view model by the model's runtime type and attaches it. Days leave
 * through DetachAndDisposeDayViewModel or UnloadContent. Attaching and detaching also subscribe
 * and unsubscribe the day model's PropertyChanged, so date changes rerun the duplication hook.
 * View work is skipped while no view is set, so SetView must come first for day views to be built.
 * The grid also holds one selected item, routes keys to it and keeps a one-slot copy buffer for
 * positions.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Linq;
using System.Windows;
using System.Windows.Input;
using System.Windows.Threading;
using BELTEZO.Plugins2017.BL.GarlaNia.Model.ModelExtensions;
using BELTEZO.Plugins2017.BL.GarlaNia.Model.Models.Days;
using BELTEZO.Plugins2017.BL.GarlaNia.Model.Models.Positions;
using BELTEZO.Plugins2017.BL.GarlaNia.UI.ViewModels.CustomControls.Release;
using BELTEZO.Plugins2017.BL.GarlaNia.UI.Views.CustomControls;
using D23API.Base;
using D23API.Broadcasts.Models;
using WpfUtils.Notifiers;
using WpfUtils.Windows.BaseViewModels;
using BELTEZO.Plugins2017.BL.GarlaNia.Model.Managers;
using BELTEZO.Plugins2017.BL.GarlaNia.UI.ViewModels.CustomControls.Block;
using BELTEZO.Plugins2017.BL.GarlaNia.UI.ViewModels.CustomControls.Template;

namespace BELTEZO.Plugins2017.BL.GarlaNia.UI.ViewModels.CustomControls
{
    public abstract class BaseGridViewModel : BaseViewModel
    {
        public int? NetworkID
        {
            get;
            protected set;
        }

        /// <summary>
        /// Exposes the same DayViewModels collection (assigned in Initialize) as a read-only list;
        /// days are changed only through the attach and detach methods.
        /// </summary>
        public IReadOnlyList<BaseDayViewModel> Days { get; private set; }

        /// <summary>
        /// Both values are set by SetTimeLineScrollPosition from the scroll offset and viewport
        /// height, and stay zero until it is first called with a usable day height.
        /// </summary>
        public TimeSpan StartVisibleDayTime { get; protected set; }
        public TimeSpan DurationVisibleDayTime { get; protected set; }

        public IBroadcastModelManager ModelManager { get; }

        public ICommand AddDayCommand { get; private set; }
        public ICommand DeleteSelectedItemCommand { get; private set; }
        public ICommand SaveCommand { get; private set; }
        public ICommand CloneDayCommand { get; private set; }
        public ICommand CopyBroadcastPositionCommand { get; private set; }
        public ICommand PasteBroadcastPositionCommand { get; private set; }

        public BaseViewModel SelectedItem
        {
            get { return _selectedItem; }
            set
            {
                _selectedItem = value;
                OnPropertyChanged(nameof(SelectedItem));
            }
        }

        protected readonly ObservableCollection<BaseDayViewModel> DayViewModels =
            new ObservableCollection<BaseDayViewModel>();

        /// <summary>
        /// One-slot copy buffer filled by CopyBroadcastPositionClick; a newer copy replaces it and
        /// nothing in this class clears it, so the same copy can be pasted repeatedly.
        /// </summary>
        private IBroadcastPosition _copiedBroadcastPosition;

        protected BaseViewModel _selectedItem;
        protected IBaseGridView _view;
        protected List<IBroadcastDay> _model;
        /// <summary>
        /// Dispatcher of the thread that constructed the grid, captured once in the constructor.
        /// </summary>
        protected readonly Dispatcher UIDispatcher;

        protected BaseGridViewModel(IBroadcastModelManager model_manager)
        {
            ModelManager = model_manager ?? throw new ArgumentNullException(nameof(model_manager));
            UIDispatcher = Dispatcher.CurrentDispatcher;
            Initialize();
        }

        private void Initialize()
        {
            Days = DayViewModels;

            AddDayCommand = new RelayCommand(AddDayClick);
            DeleteSelectedItemCommand = new RelayCommand(DeleteSelectedItemClick, CanDeleteSelectedItemClick);
            SaveCommand = new RelayCommand(SaveClick);
            CloneDayCommand = new RelayCommand(CloneDayClick);
            CopyBroadcastPositionCommand = new RelayCommand(CopyBroadcastPositionClick);
            PasteBroadcastPositionCommand = new RelayCommand(PasteBroadcastPositionClick, CanPasteBroadcastPositionClick);

            // Every Add or Remove on DayViewModels then asks the view to Update; UnloadContent
            // detaches this handler for a while so it does not get one update per removed day.
            DayViewModels.CollectionChanged += DayViewModelsOnCollectionChanged;
        }

        public abstract void SaveContent();

        protected abstract void AddDayClick(object obj);

        protected abstract void SaveClick(object obj);

        protected abstract FrameworkElement CreateDayHeaderView(BaseDayViewModel view_model);

        public void SetView(IBaseGridView view)
        {
            _view = view;
        }

        /// <summary>
        /// Single selection: the previous item's Selected flag is cleared before the new one is
        /// set, and passing null just clears the selection.
        /// </summary>
        public void SetSelection(BaseViewModel view_model, bool add_to_selection)
        {
            if (SelectedItem != null)
            {
                SelectedItem.Selected = false;
            }

            SelectedItem = view_model;

            if (SelectedItem != null)
            {
                SelectedItem.Selected = true;
            }
        }

        /// <summary>
        /// Converts pixel scroll values into times of day, with day_height taken as the pixel
        /// height of a full 24-hour day. Example: day_height 2400, offset 600, visible_height 1200
        /// give a start of 600*86400/2400 = 21600 s (06:00) and a duration of 43200 s (12 h). A
        /// day_height under 0.1 in magnitude returns early and keeps the previous values, so the
        /// division never uses zero.
        /// </summary>
        public void SetTimeLineScrollPosition(double day_height, double offset, double visible_height)
        {
            if (Math.Abs(day_height) < 0.1)
                return;

            var seconds_in_day = 24*60*60;

            StartVisibleDayTime = TimeSpan.FromSeconds((offset*seconds_in_day)/day_height);
            DurationVisibleDayTime = TimeSpan.FromSeconds((visible_height*seconds_in_day)/day_height);
        }

        /// <summary>
        /// Delete is handled here rather than passed down, and takes the same path as
        /// DeleteSelectedItemCommand, so only release positions get removed; every other key goes
        /// to the selected item, which for positions nudges the start time.
        /// </summary>
        public override void OnKeyDown(Key key, ModifierKeys modifiers)
        {
            if (SelectedItem == null)
                return;

            if (key == Key.Delete)
            {
                DeleteSelectedItemClick(SelectedItem);
                return;
            }

            SelectedItem.OnKeyDown(key, modifiers);
        }

        protected BaseDayViewModel CreateAndAddDayViewModel(IBroadcastDay model)
        {
            BaseDayViewModel view_model;
            // Unsigned days get the template day view model and signed days the signed one; any
            // other IBroadcastDay throws NotSupportedException before anything is attached.
            if (model is BroadcastUnsignedDay)
                view_model = new BroadcastUnsignedDayViewModel(model as BroadcastUnsignedDay, this);
            else if (model is BroadcastSignedDay)
                view_model = new BroadcastSignedDayViewModel(model as BroadcastSignedDay, this);
            else
                throw new NotSupportedException();

            view_model.ParentWindow = ParentWindow;
            AttachDayViewModel(view_model);
            return view_model;
        }

        /// <summary>
        /// The Contains check keeps a day from being added or subscribed twice. View work runs only
        /// while a view is set: the day view (width 150) and the header view are created once and
        /// then reused, the day view is appended to the main panel, and UpdateHeaders puts the
        /// header panel into the same order.
        /// </summary>
        private void AttachDayViewModel(BaseDayViewModel view_model)
        {
            if (!DayViewModels.Contains(view_model))
            {
                DayViewModels.Add(view_model);
                view_model.Model.PropertyChanged += OnDayModelPropertyChanged;
                CheckDayDuplication();
            }

            if (_view != null)
            {
                if (view_model.View == null)
                {
                    view_model.SetView(new BroadcastDayView
                    {
                        DataContext = view_model,
                        Width = 150
                    });
                }

                if (view_model.HeaderView == null)
                {
                    view_model.SetHeaderView(CreateDayHeaderView(view_model));
                }

                _view.MainStackPanelControl.Children.Add(view_model.View);
                UpdateHeaders();
            }
        }

        /// <summary>
        /// Removes every day but leaves the grid usable. The collection handler is detached first
        /// so each removal does not trigger a view update; the panels are then cleared and updated
        /// once, the handler is reattached for later additions, and the scale is reset. ToList
        /// takes a snapshot because each detach removes from DayViewModels, which cannot change
        /// while it is being enumerated.
        /// </summary>
        protected void UnloadContent()
        {
            SelectedItem = null;

            DayViewModels.CollectionChanged -= DayViewModelsOnCollectionChanged;

            foreach (var model in DayViewModels.ToList())
            {
                DetachAndDisposeDayViewModel(model);
            }

            _view?.MainStackPanelControl.Children.Clear();
            _view?.Update();

            DayViewModels.CollectionChanged += DayViewModelsOnCollectionChanged;

            _view?.ResetScale();
        }

        /// <summary>
        /// Only release positions are deleted, through their parent day, which matches
        /// CanDeleteSelectedItemClick; any other argument is ignored.
        /// </summary>
        protected void DeleteSelectedItemClick(object obj)
        {
            switch (obj)
            {
                case BroadcastReleasePositionViewModel argv:
                    argv.Parent.DeletePosition(argv);
                    SelectedItem = null;
                    break;
            }
        }

        private bool CanDeleteSelectedItemClick(object obj)
        {
            switch (obj)
            {
                case BroadcastReleasePositionViewModel argv:
                    return true;
            }

            return false;
        }

        /// <summary>
        /// Stores a separate copy of the chosen position: a new model of the same kind is filled
        /// from the source with UpdateModel and then given the source's Broadcast. Any other
        /// argument, or a view model whose Model is not the expected type, leaves the previous copy
        /// in place.
        /// </summary>
        protected void CopyBroadcastPositionClick(object obj)
        {
            switch (obj)
            {
                case BroadcastTemplatePositionViewModel argv:
                    {
                        var model = argv.Model as BroadcastTemplatePosition;
                        if (model == null) return;

                        //Copy model;
                        _copiedBroadcastPosition = new BroadcastTemplatePosition().UpdateModel(model);
                        _copiedBroadcastPosition.Broadcast = argv.Model.Broadcast;
                    }
                    break;

                case BroadcastBlockPositionViewModel argv:
                    {
                        var model = argv.Model as BroadcastBlockPosition;
                        if (model == null) return;

                        //Copy model;
                        _copiedBroadcastPosition = new BroadcastBlockPosition().UpdateModel(model);
                        _copiedBroadcastPosition.Broadcast = argv.Model.Broadcast;
                    }
                    break;

                case BroadcastReleasePositionViewModel argv:
                    {
                        var model = argv.Model as BroadcastReleasePosition;
                        if (model == null) return;

                        //Copy model;
                        _copiedBroadcastPosition = new BroadcastReleasePosition().UpdateModel(model);
                        _copiedBroadcastPosition.Broadcast = argv.Model.Broadcast;
                    }
                    break;
            }
        }

        protected void PasteBroadcastPositionClick(object obj)
        {
            var copied = _copiedBroadcastPosition;
            if (copied == null) return;

            // A position as the target means pasting into the day that holds it.
            var argv_position = obj as BasePositionViewModel;
            if (argv_position != null) obj = argv_position.Parent;

            // Each day kind accepts one copied kind: unsigned days take template positions and
            // signed days take release positions, so block copies and mismatched kinds return
            // without change. Each paste builds a fresh model with Id 0 and Created state, so it
            // does not carry the source's identity and the buffer can be pasted again.
            switch (obj)
            {
                case BroadcastUnsignedDayViewModel argv:
                    {
                        var copied_template = copied as BroadcastTemplatePosition;
                        if (copied_template == null) return;

                        //Paste model;
                        var model = new BroadcastTemplatePosition().UpdateModel(copied_template);
                        model.Id = 0;
                        model.SetModelState(ModelStateEnum.Created, false);
                        model.Broadcast = copied.Broadcast;
                        argv.CreatePosition(model);

                    }
                    break;

                case BroadcastSignedDayViewModel argv:
                    {
                        var copied_push = copied as BroadcastReleasePosition;
                        if (copied_push == null) return;

                        //Paste model;
                        var model = new BroadcastReleasePosition().UpdateModel(copied_push);
                        model.Id = 0;
                        model.SetModelState(ModelStateEnum.Created, false);
                        model.Broadcast = copied.Broadcast;
                        argv.CreatePosition(model);
                    }
                    break;
            }
        }

        /// <summary>
        /// Enables paste for any day or position once something has been copied; whether the kinds
        /// match is only decided during the paste.
        /// </summary>
        protected bool CanPasteBroadcastPositionClick(object obj)
        {
            return (obj is BaseDayViewModel || obj is BasePositionViewModel) && _copiedBroadcastPosition != null;
        }

        protected void CloneDayClick(object obj)
        {
        }
        
        /// <summary>
        /// The day model is read before Dispose, so the caller still gets it back.
        /// </summary>
        protected IBroadcastDay DetachAndDisposeDayViewModel(BaseDayViewModel view_model)
        {
            DetachDayViewModel(view_model);

            var model = view_model.Model;
            view_model.Dispose();

            return model;
        }

        /// <summary>
        /// Each removal is guarded, so a day that was never attached, or whose views were never
        /// added to the panels, passes through without error. The unsubscribe balances the one made
        /// in AttachDayViewModel.
        /// </summary>
        private void DetachDayViewModel(BaseDayViewModel view_model)
        {
            if (DayViewModels.Contains(view_model))
            {
                DayViewModels.Remove(view_model);
                view_model.Model.PropertyChanged -= OnDayModelPropertyChanged;
            }

            if (_view != null)
            {
                if (view_model.View != null && _view.MainStackPanelControl.Children.Contains(view_model.View))
                {
                    _view.MainStackPanelControl.Children.Remove(view_model.View);
                }

                if (view_model.HeaderView != null && _view.HeaderStackPanelControl.Children.Contains(view_model.HeaderView))
                {
                    _view.HeaderStackPanelControl.Children.Remove(view_model.HeaderView);
                }
            }
        }

        /// <summary>
        /// Expects _view to be set. It walks the day views in main panel order and inserts the
        /// matching header at index i whenever the header panel is too short or holds a different
        /// header there. Headers beyond the day count are then cut off; for example, 2 day views
        /// and headers [A,B,C] end as [A,B].
        /// </summary>
        protected void UpdateHeaders()
        {
            var days_views = _view.MainStackPanelControl.Children.OfType<BroadcastDayView>().ToList();
            for (var i = 0; i < days_views.Count; i++)
            {
                var header = days_views[i].ViewModel.HeaderView;
                if (_view.HeaderStackPanelControl.Children.Count <= i || _view.HeaderStackPanelControl.Children[i] != header)
                    _view.HeaderStackPanelControl.Children.Insert(i, header);
            }

            if (_view.HeaderStackPanelControl.Children.Count > days_views.Count)
                _view.HeaderStackPanelControl.Children.RemoveRange(days_views.Count,
                    _view.HeaderStackPanelControl.Children.Count - days_views.Count);
        }

        protected void DayViewModelsOnCollectionChanged(object sender, NotifyCollectionChangedEventArgs args)
        {
            _view?.Update();
        }

        /// <summary>
        /// Does nothing here; it runs after each new day is attached and whenever a day's week day,
        /// month number, month day or week changes.
        /// </summary>
        protected virtual void CheckDayDuplication()
        {
        }

        private void OnDayModelPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            switch (e.PropertyName)
            {
                case nameof(IBroadcastDay.WeekDay):
                case nameof(IBroadcastDay.MonthNum):
                case nameof(IBroadcastDay.MonthDay):
                case nameof(IBroadcastDay.Week):
                    CheckDayDuplication();
                    break;
            }
        }

        #region IDisposable members

        /// <summary>
        /// Unloads the days first, while _view is still set, so their views leave the panels; only
        /// then are the grid's own references dropped.
        /// </summary>
        public override void Dispose()
        {
            UnloadContent();
            _model = null;
            _view = null;
        }

        #endregion
    }

}
