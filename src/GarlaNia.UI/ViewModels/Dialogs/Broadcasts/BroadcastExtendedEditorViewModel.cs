/*
 * Edits the broadcasts of one network together with their template positions in a single dialog,
 * holding every change in memory until the dialog is confirmed. Initialize loads the networks,
 * picks the first, and merges that network's broadcasts with the broadcasts referenced by its
 * template positions. The full template list lives in _templates, while BroadcastTemplates shows
 * only those of the selected broadcast and is refilled whenever SelectedBroadcast changes. New
 * items are marked New and removed ones marked Delete rather than dropped, except never-saved
 * broadcasts, which are removed outright. On confirmation every broadcast name must be non-blank,
 * then broadcasts and templates are saved through the manager.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows.Input;
using GarlaNia.Model;
using GarlaNia.Model.Managers;
using GarlaNia.Model.Models;
using GarlaNia.Model.Models.Positions;
using GarlaNia.Model.ModelExtensions;
using GarlaNia.UI.Properties;
using GarlaNia.UI.ViewModels.Dialogs.BroadcastReleases;
using GarlaNia.UI.ViewModels.Dialogs.BroadcastTemplates;
using CommonUtils.Collections;
using D23API.Base;
using D23API.Broadcasts.Models;
using WpfUtils.Notifiers;
using WpfUtils.Windows.BaseViewModels.Dialogs;

namespace GarlaNia.UI.ViewModels.Dialogs.Broadcasts
{
    public class BroadcastExtendedEditorViewModel : BaseEditorDialogViewModel
    {
        private readonly IBroadcastModelManager _modelManager;
        private IBroadcast _selectedBroadcast;
        private BroadcastTemplatePosition _selectedTemplate;
        private int _selectedNetworkId;
        /// <summary>
        /// Holds every template position of the network and is the list saved in ViewModelToModel;
        /// BroadcastTemplates only shows the part of it belonging to the selected broadcast.
        /// </summary>
        private List<BroadcastTemplatePosition> _templates = new List<BroadcastTemplatePosition>();
        public override string WindowTitle { get; set; }
        public ICommand AddBroadcastCommand { get; private set; }
        public ICommand DeleteBroadcastCommand { get; private set; }
        public ICommand AddTemplateCommand { get; private set; }
        public ICommand EditTemplateCommand { get; private set; }
        public ICommand DeleteTemplateCommand { get; private set; }
        public ICommand ShowReleasesCommand { get; private set; }
        /// <summary>
        /// Only raises a change notification; broadcasts and templates are loaded once in
        /// Initialize for the first network and are not reloaded when this value changes.
        /// </summary>
        public int SelectedNetworkId
        {
            get => _selectedNetworkId;
            set
            {
                if (value == _selectedNetworkId)
                {
                    return;
                }

                _selectedNetworkId = value;
                OnPropertyChanged();
            }
        }
        public IBroadcast SelectedBroadcast
        {
            get => _selectedBroadcast;
            set
            {
                if (Equals(value, _selectedBroadcast))
                {
                    return;
                }

                _selectedBroadcast = value;
                // The template list is refilled before the notification, so anything reacting to
                // SelectedBroadcast already sees the matching templates.
                UpdateBroadcastTemplates();

                OnPropertyChanged();
            }
        }
        // -------------------------------------------------
        // -------------------------------------------------
        private void UpdateBroadcastTemplates()
        {
            BroadcastTemplates.Clear();
            if (SelectedBroadcast == null) return;
            // Templates are picked by the Broadcast they reference, so ones marked Delete are
            // still listed; a null _templates leaves the list empty.
            _templates?.Where(x => x.Broadcast == SelectedBroadcast).ToList().ForEach(BroadcastTemplates.Add);
        }
        public BroadcastTemplatePosition SelectedTemplate
        {
            get => _selectedTemplate;
            set
            {
                if (Equals(value, _selectedTemplate))
                {
                    return;
                }

                _selectedTemplate = value;
                OnPropertyChanged();
            }
        }
        // -------------------------------------------------
        // -------------------------------------------------
        public ObservableCollection<KeyValuePair<int, string>> Networks { get; } = new ObservableCollection<KeyValuePair<int, string>>();
        // -------------------------------------------------
        // -------------------------------------------------
        public TrulyObservableCollection<IBroadcast> Broadcasts { get; }  = new TrulyObservableCollection<IBroadcast>();
        public TrulyObservableCollection<BroadcastTemplatePosition> BroadcastTemplates { get; }  = new TrulyObservableCollection<BroadcastTemplatePosition>();
        // -------------------------------------------------
        // -------------------------------------------------
        public BroadcastExtendedEditorViewModel()
        {
            _modelManager = AppModel.BroadcastModelManagerBuilder();
            Initialize();
        }
        // -------------------------------------------------
        // -------------------------------------------------
        private void Initialize()
        {
            WindowTitle = Resources.str_BroadcastEditViewTitle;
            AddBroadcastCommand = new RelayCommand(AddBroadcast);
            DeleteBroadcastCommand = new RelayCommand(DeleteBroadcast, CanDeleteBroadcast);
            ShowReleasesCommand = new RelayCommand(ShowReleases);
            AddTemplateCommand = new RelayCommand(AddTemplate);
            EditTemplateCommand = new RelayCommand(EditTemplate, CanEditTemplate);
            DeleteTemplateCommand = new RelayCommand(DeleteTemplate, CanDeleteTemplate);
            // Networks
            Networks.Clear();
            Broadcasts.Clear();
            BroadcastTemplates.Clear();
            _modelManager.GetNetworks()?.ToList().ForEach(Networks.Add);
            // With no networks the dialog stays empty and SelectedNetworkId keeps its default of
            // zero.
            if (!Networks.Any()) return;
            SelectedNetworkId = Networks.First().Key;

            // Broadcasts
            var broadcasts = _modelManager.GetBroadcasts(SelectedNetworkId, false)?.ToList() ?? new List<IBroadcast>();
            // Broadcasts referenced by template positions are appended, so one that GetBroadcasts
            // did not return still appears; Distinct then drops repeated entries according to the
            // items' equality.
            _templates = _modelManager.GetTemplatePositions(SelectedNetworkId)?.ToList();
            if (_templates != null)
            {
                broadcasts.AddRange(_templates.Select(x => x.Broadcast));
            }

            broadcasts.Distinct().ToList().ForEach(Broadcasts.Add);
            // Selection starts on the first broadcast not marked Delete, which through the setter
            // also fills BroadcastTemplates.
            SelectedBroadcast = Broadcasts.FirstOrDefault(x => x.ModelState != ModelStateEnum.Delete);
        }
        // -------------------------------------------------
        // -------------------------------------------------
        private void AddBroadcast()
        {
            var name = "New broadcast";
            var baseName = name;
            var index = 1;
            // Finds an unused name by numbering: with "New broadcast" and "New broadcast 1" taken,
            // index goes 1 then 2 and the result is "New broadcast 2". Names of broadcasts marked
            // Delete still count as taken.
            while (Broadcasts.Any(x => x.Name == name))
            {
                name = $"{baseName} {index++}";
            }
            // The broadcast exists only in memory, marked New, until ViewModelToModel saves it.
            var broadcast = new Broadcast { Name = name, NetworkId = SelectedNetworkId, DurationDefault = TimeSpan.FromMinutes(10), ModelState = ModelStateEnum.New};
            Broadcasts.Add(broadcast);
            SelectedBroadcast = broadcast;
        }
        // -------------------------------------------------
        // -------------------------------------------------
        private void DeleteBroadcast()
        {
            if (SelectedBroadcast == null)
            {
                return;
            }

            // A broadcast still marked New was never saved, so it and its templates are removed
            // from memory outright; any other is only marked Delete and stays listed so the save
            // can act on it.
            if (SelectedBroadcast.ModelState == ModelStateEnum.New)
            {
                _templates?.RemoveAll(x => x.Broadcast == SelectedBroadcast);
                Broadcasts.Remove(SelectedBroadcast);
            }
            else
            { 
                SelectedBroadcast?.SetModelState(ModelStateEnum.Delete);
            }

            // Selection moves to the first broadcast not marked Delete, or to null when none is
            // left, which empties the template list.
            SelectedBroadcast = Broadcasts.FirstOrDefault(x => x.ModelState != ModelStateEnum.Delete);
        }
        // -------------------------------------------------
        // -------------------------------------------------
        private void ShowReleases()
        {
            // Release editing needs a concrete Broadcast; other IBroadcast implementations are
            // ignored.
            if (!(SelectedBroadcast is Broadcast broadcast))
            {
                return;
            }

            BroadcastDialogManager.ShowDialog(new BroadcastReleaseEditorViewModel(broadcast), CurrentWindow, false);
        }
        // -------------------------------------------------
        // -------------------------------------------------
        private bool CanDeleteBroadcast()
        {
            return SelectedBroadcast != null;
        }
        // -------------------------------------------------
        // -------------------------------------------------
        private void AddTemplate()
        {
            if (SelectedBroadcast == null)
            {
                return;
            }

            // The template starts on today's date with no end date and a 10-minute duration, tied
            // to the selected broadcast both by Id and by reference.
            var template = new BroadcastTemplatePosition { BroadcastId = SelectedBroadcast.Id, Broadcast = SelectedBroadcast, StartDate = DateTime.Now.Date, EndDate = null, Duration = TimeSpan.FromMinutes(10)};
            if (BroadcastDialogManager.ShowDialog(new BroadcastTemplateEditorViewModel(template), CurrentWindow) != true)
            {
                return;
            }
            // Only a confirmed dialog marks it New and adds it to both _templates, which is saved,
            // and BroadcastTemplates, which is shown.
            template.SetModelState(ModelStateEnum.New);

            _templates?.Add(template);
            BroadcastTemplates.Add(template);
            SelectedTemplate = template;
        }
        // -------------------------------------------------
        // -------------------------------------------------
        private void EditTemplate()
        {
            if (SelectedTemplate == null)
            {
                return;
            }
            // The dialog edits the live template, so a copy is kept first; only an explicit false
            // result restores it, and any other result keeps the edits.
            var backup = new BroadcastTemplatePosition().UpdateModel(SelectedTemplate);
            if (BroadcastDialogManager.ShowDialog(new BroadcastTemplateEditorViewModel(SelectedTemplate), CurrentWindow) == false)
            {
                SelectedTemplate.UpdateModel(backup);
            }
        }
        // -------------------------------------------------
        // -------------------------------------------------
        private bool CanEditTemplate()
        {
            return SelectedTemplate != null;
        }
        // -------------------------------------------------
        // -------------------------------------------------
        private void DeleteTemplate()
        {
            // Templates are only marked Delete and stay in both lists, ones marked New included;
            // selection moves to the first non-deleted template still in view.
            SelectedTemplate?.SetModelState(ModelStateEnum.Delete);
            SelectedTemplate = BroadcastTemplates.FirstOrDefault(x => x.ModelState != ModelStateEnum.Delete);
        }
        // -------------------------------------------------
        // -------------------------------------------------
        private bool CanDeleteTemplate()
        {
            return SelectedTemplate != null;
        }

        // --------------------------------------------
        // --------------------------------------------
        protected override void ModelToViewModel()
        {
        }
        // --------------------------------------------
        // --------------------------------------------
        protected override bool CheckViewModel()
        {
            // Every broadcast, including ones marked Delete, must have a non-blank name for the
            // dialog to be accepted.
            return Broadcasts.ToList().All(CheckBroadcast);
        }
        // -------------------------------------------------
        // -------------------------------------------------
        private bool CheckBroadcast(IBroadcast broadcast)
        {
            return !string.IsNullOrWhiteSpace(broadcast.Name);
        }
        // -------------------------------------------------
        // -------------------------------------------------
        protected override bool ViewModelToModel()
        {
            // Broadcasts are saved first; because of the short-circuit &&, templates are saved
            // only when the broadcast update returns true.
            return _modelManager.UpdateBroadcasts(Broadcasts) && _modelManager.UpdateTemplatePositions(_templates);
        }
    }
}
