/*
 * Wraps one broadcast position model for the day grid and turns changes from the model and its
 * Broadcast into property notifications, collision checks and redraws of the attached position
 * view. The parent day view model handles selection and collisions, and its parent grid supplies
 * the model manager used by the broadcast editor. Arrow keys move the start time, and Dispose
 * unsubscribes both handlers and sets Disposed.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Windows;
using System.Windows.Documents;
using System.Windows.Input;
using BELTEZO.Plugins2017.BL.GarlaNia.Model.ModelExtensions;
using BELTEZO.Plugins2017.BL.GarlaNia.Model.Models.Positions;
using BELTEZO.Plugins2017.BL.GarlaNia.UI.Views.CustomControls;
using D23API.Broadcasts.Models;
using WpfUtils.Windows.BaseViewModels.Dialogs;
using BELTEZO.Plugins2017.BL.GarlaNia.UI.ViewModels.Dialogs;
using BELTEZO.Plugins2017.BL.GarlaNia.UI.ViewModels.Dialogs.Broadcasts;
using WpfUtils.Windows.BaseViewModels;
using WpfUtils.Notifiers;
using BELTEZO.Plugins2017.BL.GarlaNia.UI.ViewModels.CustomControls.Template;

namespace BELTEZO.Plugins2017.BL.GarlaNia.UI.ViewModels.CustomControls
{
    public abstract class BasePositionViewModel : BaseViewModel
    {
        #region Command
        
        public ICommand EditBroadcastCommand { get; }

        #endregion

        public bool UpdateResizableFramePositionEnable { get; set; } = true;

        public IBroadcastPosition Model { get; private set; }

        public BroadcastPositionView View { get; private set; }

        public BaseDayViewModel Parent { get; private set; }

        /// <summary>
        /// The position and its Broadcast both feed the same handler, so Model.Broadcast must
        /// already be set when this runs.
        /// </summary>
        protected BasePositionViewModel(IBroadcastPosition model, BaseDayViewModel parent = null)
        {
            Model = model ?? throw new ArgumentNullException(nameof(model));
            Parent = parent;

            Model.PropertyChanged += ModelOnPropertyChanged;
            Model.Broadcast.PropertyChanged += ModelOnPropertyChanged;

            EditBroadcastCommand = new RelayCommand(EditBroadcastClick);
        }

        public void SetView(BroadcastPositionView view)
        {
            View = view;
        }

        public void SetSelected(BaseViewModel view_model, bool add_to_selection)
        {
            Parent.SetSelected(view_model, add_to_selection);
        }

        /// <summary>
        /// Up moves the start one minute earlier and Down one minute later; with exactly Shift held
        /// the step is ten minutes, so 10:00 with Shift+Up becomes 09:50. Other keys are ignored.
        /// </summary>
        public override void OnKeyDown(Key key, ModifierKeys modifiers)
        {
            if (key == Key.Up)
            {
                Model.TimeStart -= modifiers == ModifierKeys.Shift ? TimeSpan.FromMinutes(10) : TimeSpan.FromMinutes(1);
            }
            else if (key == Key.Down)
            {
                Model.TimeStart += modifiers == ModifierKeys.Shift ? TimeSpan.FromMinutes(10) : TimeSpan.FromMinutes(1);
            }
        }

        /// <summary>
        /// Events are ignored until a view is attached. Property names are matched against this
        /// class's Name, TimeStart and Duration, so model or broadcast changes under those names
        /// are re-raised, and start or duration changes also rerun collisions; any property then
        /// redraws.
        /// </summary>
        private void ModelOnPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (View == null)
                return;

            switch (e.PropertyName)
            {
                case nameof(Name):
                    OnPropertyChanged(nameof(Name));
                    break;

                case nameof(TimeStart):
                    OnPropertyChanged(nameof(TimeStart));
                    OnSizeChanged();
                    break;

                case nameof(Duration):
                    OnPropertyChanged(nameof(Duration));
                    OnSizeChanged();
                    break;
            }

            RedrawView();
        }

        /// <summary>
        /// Collisions are recomputed for the whole parent day; the resize frame follows only when
        /// this position is selected and UpdateResizableFramePositionEnable is on.
        /// </summary>
        protected void OnSizeChanged()
        {
            Parent?.UpdateCollisions();
            
            if ((Selected) && (UpdateResizableFramePositionEnable))
                View?.UpdateResizableFramePosition();
        }

        /// <summary>
        /// Edits a clone, so cancelling leaves the shared Broadcast untouched. The editor gets the
        /// names of the network's broadcasts from the grid's model manager through Parent.Parent.
        /// Only a true result copies the clone back and sends the broadcast to the manager; false
        /// and null both return.
        /// </summary>
        protected void EditBroadcastClick()
        {
            IBroadcast argv = Model.Broadcast.Clone();
            var result =
               BroadcastDialogManager.ShowDialog(
                    new BroadcastEditorViewModel(Parent.Parent.ModelManager.GetBroadcasts(Parent.Parent.NetworkID, false).Select(x => x.Name).ToList(), argv, EditorDialogMode.Editor),
                    Window.GetWindow(View));

            if (result != true)
            {
                return;
            }

            Model.Broadcast.UpdateModel(argv);

            Parent.Parent.ModelManager.UpdateBroadcasts(
                    new List<IBroadcast>
                    {
                        Model.Broadcast
                    });
        }

        protected void RedrawView()
        {
            View?.Redraw();
        }

        #region Properties

        private bool _collision;
        public bool Collision
        {
            get { return _collision; }
            set
            {
                _collision = value;
                OnPropertyChanged(nameof(Collision));
            }
        }

        private int _nestingLevel;

        /// <summary>
        /// Redraws before notifying, so the view already shows the new level when listeners react.
        /// </summary>
        public int NestingLevel
        {
            get { return _nestingLevel; }
            set
            {
                _nestingLevel = value;
                RedrawView();

                OnPropertyChanged(nameof(NestingLevel));
            }
        }

        /// <summary>
        /// The Selected notification always fires; read-only positions, such as template ones, skip
        /// the view's select and deselect visuals.
        /// </summary>
        public override bool Selected
        {
            get { return _selected; }
            set
            {
                _selected = value;
                OnPropertyChanged(nameof(Selected));

                if (IsReadOnly)
                    return;

                if (_selected)
                    View?.OnSelect();
                else
                    View?.OnSelectLost();
            }
        }

        /// <summary>
        /// Name, TimeStart and Duration read and write the model directly; an equal value returns
        /// without writing or notifying.
        /// </summary>
        public string Name
        {
            get { return Model.Broadcast.Name; }
            set
            {
                if (value == Model.Broadcast.Name) return;
                Model.Broadcast.Name = value;
                OnPropertyChanged(nameof(Name));
            }
        }

        public TimeSpan TimeStart
        {
            get { return Model.TimeStart; }
            set
            {
                if (value.Equals(Model.TimeStart)) return;
                Model.TimeStart = value;
                OnPropertyChanged(nameof(TimeStart));
            }
        }

        public TimeSpan Duration
        {
            get { return Model.Duration; }
            set
            {
                if (value.Equals(Model.Duration)) return;
                Model.Duration = value;
                OnPropertyChanged(nameof(Duration));
            }
        }

        public bool Disposed { get; private set; }

        #endregion

        #region IDispose members

        /// <summary>
        /// Sets Disposed, unsubscribes from the model and its Broadcast, then drops Parent, View
        /// and Model; the Model check lets a second Dispose run without touching the handlers.
        /// </summary>
        public override void Dispose()
        {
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
