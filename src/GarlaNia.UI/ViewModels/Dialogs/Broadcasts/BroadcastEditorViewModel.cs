/*
 * Backs a dialog for adding or editing a broadcast. The constructor copies a Broadcast model into
 * bindable properties, and each property setter raises a change notification. CheckViewModel
 * accepts a non-blank name that no other broadcast already uses, comparing names in a normalized
 * form. ViewModelToModel then writes the edited values back to the model. In Undelete mode both
 * methods return false.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using GarlaNia.Model.Models;
using GarlaNia.UI.Properties;
using D23API.Base;
using D23API.Broadcasts.Models;
using WpfUtils.Windows.BaseViewModels.Dialogs;

namespace GarlaNia.UI.ViewModels.Dialogs.Broadcasts
{
    public sealed class BroadcastEditorViewModel : BaseEditorDialogViewModel
    {
        private readonly EditorDialogMode _editorMode;
        private readonly ICollection<string> _existingNames;
        public override string WindowTitle { get; set; }
        private string _name;
        public string Name
        {
            get => _name;
            set
            {
                _name = value;
                OnPropertyChanged();
            }
        }
        private string _description;
        public string Description
        {
            get => _description;
            set
            {
                _description = value;
                OnPropertyChanged();
            }
        }
        private TimeSpan _durationDefault;
        public TimeSpan DurationDefault
        {
            get => _durationDefault;
            set
            {
                _durationDefault = value;
                OnPropertyChanged();
            }
        }
        private int? _color;
        public int? Color
        {
            get => _color;
            set
            {
                _color = value;
                OnPropertyChanged();
            }
        }
        
        // --------------------------------------------
        // --------------------------------------------
        public BroadcastEditorViewModel(ICollection<string> existing_names, IBroadcast model = null, EditorDialogMode editor_mode = EditorDialogMode.Add)
        {
            _editorMode = editor_mode;
            // Names are trimmed, lowercased and stripped of spaces, so " Morning News " and
            // "morningnews" count as the same name.
            _existingNames = existing_names.Select(BroadcastNameCheckConverter).ToList();
            if (editor_mode != EditorDialogMode.Add && model != null)
            {
                // When editing, the model's own name is left out so that keeping the current name
                // is not seen as a duplicate. This filter matches names exactly, before they are
                // normalized.
                _existingNames = existing_names.Where(x => x != model.Name).Select(BroadcastNameCheckConverter).ToList();
            }

            WindowTitle = editor_mode == EditorDialogMode.Add ? Resources.str_BroadcastAddViewTitle : Resources.str_BroadcastEditViewTitle;
            // If the model is null or not a Broadcast, a new empty Broadcast is used instead, and
            // edits go to that new object rather than to the argument.
            Model = (model as Broadcast) ?? new Broadcast();
            ModelToViewModel();
        }

        // --------------------------------------------
        // --------------------------------------------
        private static string BroadcastNameCheckConverter(string name) => name?.Trim().ToLower().Replace(" ", string.Empty);

        // --------------------------------------------
        // --------------------------------------------
        protected override void ModelToViewModel()
        {
            Name = Model.Name;
            Description = Model.Description;
            DurationDefault = Model.DurationDefault;
            Color = Model.Color;
        }
        // --------------------------------------------
        // --------------------------------------------
        protected override bool CheckViewModel()
        {
            if (_editorMode == EditorDialogMode.Undelete)
            {
                return false;
            }

            if (string.IsNullOrWhiteSpace(Name))
            {
                return false;
            }

            // For example, entering "Morning News" fails when "morning news" already exists.
            return !_existingNames.Contains(BroadcastNameCheckConverter(Name));
        }
        // --------------------------------------------
        // --------------------------------------------
        protected override bool ViewModelToModel()
        {
            if (_editorMode == EditorDialogMode.Undelete)
            {
                return false;
            }

            // Only the name is trimmed when stored; the description is copied unchanged.
            Model.Name = Name.Trim();
            Model.Description = Description;
            Model.DurationDefault = DurationDefault;
            Model.Color = Color;
            return true;
        }
        // --------------------------------------------
        // --------------------------------------------
        public Broadcast Model
        {
            get;
        }
    }
}
