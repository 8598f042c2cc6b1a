/*
 * Edits the broadcasts of one network and their template positions in a dialog. Initialize loads
 * the networks and picks the first one. It then merges that network's broadcasts with those
 * referenced by its templates and selects the first broadcast not marked Deleted. Each time the
 * selected broadcast changes, BroadcastTemplates is refilled from the full _templates list. Adding
 * and deleting only change ModelState on objects held in memory. ViewModelToModel then passes
 * Broadcasts and _templates to the model manager, and CheckViewModel requires every broadcast name
 * to be non-blank.
 */
#region Usings

using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows.Input;
using CommonUtils;
using CommonUtils.Collections;
using BELTEZO.Plugins2017.BL.GarlaNia.Model;
using BELTEZO.Plugins2017.BL.GarlaNia.Model.Managers;
using BELTEZO.Plugins2017.BL.GarlaNia.Model.ModelExtensions;
using BELTEZO.Plugins2017.BL.GarlaNia.Model.Models;
using BELTEZO.Plugins2017.BL.GarlaNia.Model.Models.Positions;
using BELTEZO.Plugins2017.BL.GarlaNia.UI.ViewModels.Dialogs.BroadcastTemplates;
using D23API.Base;
using D23API.Broadcasts.Models;
using WpfUtils.Notifiers;
using WpfUtils.Windows.BaseViewModels.Dialogs;
using Resources = BELTEZO.Plugins2017.BL.GarlaNia.UI.Properties.Resources;

#endregion

namespace BELTEZO.Plugins2017.BL.GarlaNia.UI.ViewModels.Dialogs.Broadcasts
{
    public class BroadcastExtendedEditorViewModel: BaseEditorDialogViewModel
    {
        #region Fields

        /// <summary>
        /// Comes from AppModel's builder in the constructor; it supplies networks, broadcasts and
        /// templates, and receives the edits for saving.
        /// </summary>
        readonly IBroadcastModelManager _modelManager;

        IBroadcast _selectedBroadcast;
        BroadcastTemplatePosition _selectedTemplate;
        int _selectedNetworkId;
        /// <summary>
        /// Holds every template of the loaded network, while BroadcastTemplates shows only the
        /// selected broadcast's share; it becomes null when GetTemplatePositions returns null.
        /// </summary>
        List<BroadcastTemplatePosition> _templates = new List<BroadcastTemplatePosition>();

        #endregion


        #region Properties

        public override string WindowTitle { get; set; }

        public TrulyObservableCollection<IBroadcast> Broadcasts { get; } = new TrulyObservableCollection<IBroadcast>();
        public TrulyObservableCollection<BroadcastTemplatePosition> BroadcastTemplates { get; } = new TrulyObservableCollection<BroadcastTemplatePosition>();
        public ObservableCollection<KeyValuePair<int, string>> Networks { get; } = new ObservableCollection<KeyValuePair<int, string>>();

        public ICommand AddBroadcastCommand { get; private set; }
        public ICommand DeleteBroadcastCommand { get; private set; }

        public ICommand AddTemplateCommand { get; private set; }
        public ICommand EditTemplateCommand { get; private set; }
        public ICommand DeleteTemplateCommand { get; private set; }


        /// <summary>
        /// Changing this does not reload anything; Initialize uses it to load data, and
        /// AddBroadcast stamps it on new broadcasts.
        /// </summary>
        public int SelectedNetworkId
        {
            get { return _selectedNetworkId; }
            set
            {
                if (value == _selectedNetworkId) return;
                _selectedNetworkId = value;
                OnPropertyChanged();
            }

        }

        public IBroadcast SelectedBroadcast
        {
            get { return _selectedBroadcast; }
            set
            {
                // The template list is refilled before the notification is raised, and setting the
                // same broadcast again does no refill.
                if (Equals(value, _selectedBroadcast)) return;
                _selectedBroadcast = value;
                UpdateBroadcastTemplates();
                OnPropertyChanged();
            }
        }

        void UpdateBroadcastTemplates()
        {
            BroadcastTemplates.Clear();

            // Clearing first means switching broadcasts leaves no stale rows; with no selection or
            // no templates the list stays empty.
            if (SelectedBroadcast == null || _templates == null)
                return;

            // No ModelState filter is applied, so templates marked Deleted are still shown.
            _templates
                .Where(x => x.Broadcast == SelectedBroadcast)
                .ToList()
                .ForEach(BroadcastTemplates.Add);
        }

        public BroadcastTemplatePosition SelectedTemplate
        {
            get { return _selectedTemplate; }
            set
            {
                if (Equals(value, _selectedTemplate)) return;
                _selectedTemplate = value;
                OnPropertyChanged();
            }
        }
        #endregion


        #region Initialization

        /// <summary>
        /// Ctor
        /// </summary>
        public BroadcastExtendedEditorViewModel()
        {
            _modelManager = AppModel.BroadcastModelManagerBuilder();

            Initialize();
        }

        void Initialize()
        {
            WindowTitle = Resources.str_BroadcastEditViewTitle;

            AddBroadcastCommand = new RelayCommand(AddBroadcast);
            DeleteBroadcastCommand = new RelayCommand(DeleteBroadcast, CanDeleteBroadcast);

            AddTemplateCommand = new RelayCommand(AddTemplate);
            EditTemplateCommand = new RelayCommand(EditTemplate, CanEditTemplate);
            DeleteTemplateCommand = new RelayCommand(DeleteTemplate, CanDeleteTemplate);

            Networks.Clear();
            Broadcasts.Clear();
            BroadcastTemplates.Clear();

            var networks = _modelManager.GetNetworks();
            // A null result leaves Networks empty, and the early return below then skips loading
            // broadcasts and templates.
            networks?.ToList().ForEach(Networks.Add);

            if (!Networks.Any())
                return;

            // Only the first network is loaded; with networks keyed 3 and 7, only network 3's data
            // appears.
            SelectedNetworkId = Networks.First().Key;

            var broadcasts = _modelManager.GetBroadcasts(SelectedNetworkId)?.ToList() ?? new List<IBroadcast>();

            _templates = _modelManager.GetTemplatePositions(SelectedNetworkId)?.ToList();

            if (_templates != null)
            {
                // A broadcast referenced only by a template is added, so it still appears in the
                // list.
                broadcasts.AddRange(_templates.Select(x => x.Broadcast));
            }

            // Distinct drops duplicates from the merge and keeps first occurrences, so loaded
            // broadcasts come before those that appear only in templates.
            broadcasts.Distinct().ToList().ForEach(Broadcasts.Add);


            // Setting this runs UpdateBroadcastTemplates through the setter.
            SelectedBroadcast = Broadcasts.FirstOrDefault(x => x.ModelState != ModelStateEnum.Deleted);
        }
        #endregion

        #region Broadcast Commands

        void AddBroadcast()
        {
            var name = "New broadcast";

            // Names of broadcasts marked Deleted also count. If "New broadcast" and "New broadcast
            // 1" exist, the loop tries "New broadcast 1" and settles on "New broadcast 2".
            if (Broadcasts.Any(x => x.Name == name))
            {
                var n = name;

                int i = 1;
                do
                {
                    name = $"{n} {i++}";
                } while (Broadcasts.Any(x => x.Name == name));
            }


            var broadcast = new Broadcast
            {
                Name = name,
                NetworkId = SelectedNetworkId,
                DurationDefault = TimeSpan.FromMinutes(10),
            };
            // Marks the broadcast as new; it lives only in Broadcasts until ViewModelToModel runs.
            broadcast.ModelState = ModelStateEnum.Created;

            Broadcasts.Add(broadcast);

            SelectedBroadcast = broadcast;
        }

        void DeleteBroadcast()
        {
            // Deletion only sets a mark; the item stays in Broadcasts, so UpdateBroadcasts still
            // receives it. Selection moves to the first unmarked broadcast, or null.
            SelectedBroadcast?.SetModelState(ModelStateEnum.Deleted);
            SelectedBroadcast = Broadcasts.FirstOrDefault(x => x.ModelState != ModelStateEnum.Deleted);
        }

        bool CanDeleteBroadcast()
        {
            return SelectedBroadcast != null;
        }
        #endregion


        #region Broadcast template Commands

        void AddTemplate()
        {
            if (SelectedBroadcast == null)
                return;

            // Defaults are a start of today, no end date and 10 minutes.
            var template = new BroadcastTemplatePosition
            {
                Broadcast = SelectedBroadcast,
                StartDate = DateTime.Now.Date,
                EndDate = null,
                Duration = TimeSpan.FromMinutes(10),
            };

            var result = BroadcastDialogManager.ShowDialog(new BroadcastTemplateEditorViewModel(template), CurrentWindow);

            // Only a true result adds the template; false or null discards it.
            if (result != true)
                return;

            template.SetModelState(ModelStateEnum.Created);
            _templates?.Add(template);
            BroadcastTemplates.Add(template);
            SelectedTemplate = template;
        }

        void EditTemplate()
        {
            if (SelectedTemplate == null)
                return;

            // The editor gets the live object, so this copy restores it on a false result; a null
            // result keeps whatever was edited.
            var backup = new BroadcastTemplatePosition().UpdateModel(SelectedTemplate);

            if (BroadcastDialogManager.ShowDialog(new BroadcastTemplateEditorViewModel(SelectedTemplate), CurrentWindow) == false)
            {
                SelectedTemplate.UpdateModel(backup);
            }
        }

        bool CanEditTemplate()
        {
            return SelectedTemplate != null;
        }

        void DeleteTemplate()
        {
            SelectedTemplate?.SetModelState(ModelStateEnum.Deleted);
            // Picks the first template of the current broadcast not marked Deleted, or null.
            SelectedTemplate = BroadcastTemplates.FirstOrDefault(x => x.ModelState != ModelStateEnum.Deleted);
        }

        bool CanDeleteTemplate()
        {
            return SelectedTemplate != null;
        }

        #endregion


        protected override void ModelToViewModel()
        {
        }

        protected override bool CheckViewModel()
        {
            // A broadcast named "  " fails this check, and so does the whole dialog.
            return Broadcasts.ToList().All(CheckBroadcast);
        }

        bool CheckBroadcast(IBroadcast broadcast)
        {
            return !string.IsNullOrWhiteSpace(broadcast.Name);
        }

        protected override bool ViewModelToModel()
        {
            // Because && short-circuits, templates are saved only if saving the broadcasts returns
            // true; a null _templates is passed on as is.
            return _modelManager.UpdateBroadcasts(Broadcasts) && _modelManager.UpdateTemplatePositions(_templates);
        }
    }
}
