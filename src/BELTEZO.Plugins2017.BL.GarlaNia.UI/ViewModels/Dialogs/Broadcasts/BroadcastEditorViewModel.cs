/*
 * Backs the add, edit and view dialog for one broadcast. It copies the model into bindable
 * properties, checks the edited name, and writes the values back. Names are compared after
 * trimming, lowercasing and removing spaces, so "My Show" and " myshow" count as equal. In Edit or
 * View mode the model's own name is removed from the taken list, so keeping the name passes the
 * check. View mode fails both the check and the write-back.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using BELTEZO.Plugins2017.BL.GarlaNia.Model.Models;
using D23API.Broadcasts.Models;
using WpfUtils.Windows.BaseViewModels.Dialogs;

namespace BELTEZO.Plugins2017.BL.GarlaNia.UI.ViewModels.Dialogs.Broadcasts
{
	public sealed class BroadcastEditorViewModel : BaseEditorDialogViewModel
	{
		// MEMBERS: Data.
		private readonly EditorDialogMode _editorMode;
		private readonly ICollection<string> _existingNames;

		// MEMBERS: Binding variables.
		private string _name;
		private string _description;
		private TimeSpan _durationDefault;
		private int? _color;

		// BASE OVERRIDES
		public override string WindowTitle { get; set; }


		// AUTO PROPERTIES
		public Broadcast Model { get; }


		// CONSTRUCTOR
		public BroadcastEditorViewModel(ICollection<string> existing_names, IBroadcast model = null, EditorDialogMode editor_mode = EditorDialogMode.Add)
		{
			// Data setup.
			_editorMode = editor_mode;
			_existingNames = existing_names.Select(BroadcastNameCheckConverter).ToList();
			if (editor_mode != EditorDialogMode.Add && model != null)
				_existingNames = _existingNames.Where(x => x != BroadcastNameCheckConverter(model.Name)).ToList();

			// Styling.
			WindowTitle = editor_mode == EditorDialogMode.Add ? Properties.Resources.str_BroadcastAddViewTitle : Properties.Resources.str_BroadcastEditViewTitle;

			// With no model, or an IBroadcast that is not a Broadcast, a new Broadcast is edited
			// and exposed as Model for the caller to add.
			Model = model as Broadcast ?? new Broadcast();
			ModelToViewModel();
		}

		private static string BroadcastNameCheckConverter(string name)
		{
			// A null name gives null, which matches only a null entry in the taken names.
			return name?.Trim().ToLower().Replace(" ", string.Empty);
		}


		// BASE OVERRIDES
		protected override void ModelToViewModel()
		{
			Name = Model.Name;
			Description = Model.Description;
			DurationDefault = Model.DurationDefault;
			Color = Model.Color;
		}

		protected override bool CheckViewModel()
		{
			if (_editorMode == EditorDialogMode.View)
				return false;

			// Name valid?
			if (string.IsNullOrWhiteSpace(Name))
				return false;

			// Name unique?
			if (_existingNames.Contains(BroadcastNameCheckConverter(Name)))
				return false;

			return true;
		}

		protected override bool ViewModelToModel()
		{
			// In View mode the model is left unchanged.
			if (_editorMode == EditorDialogMode.View)
				return false;

			Model.Name = Name.Trim(); // <-- Must be trimmed here, as the check uses the trimmed text!
			Model.Description = Description;
			Model.DurationDefault = DurationDefault;
			Model.Color = Color;

			return true;
		}


		// OBSERVER PROPERTIES
		public string Name
		{
			get => _name;
			set
			{
				_name = value;
				OnPropertyChanged();
			}
		}

		public string Description
		{
			get => _description;
			set
			{
				_description = value;
				OnPropertyChanged();
			}
		}

		public TimeSpan DurationDefault
		{
			get => _durationDefault;
			set
			{
				_durationDefault = value; 
				OnPropertyChanged();
			}
		}

		public int? Color
		{
			get => _color;
			set
			{
				_color = value;
				OnPropertyChanged();
			}
		}
	}
}
