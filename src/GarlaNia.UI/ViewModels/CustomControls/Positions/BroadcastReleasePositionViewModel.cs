/*
 * Position view model for release positions that adds the editable Theme and Description. Its
 * change handler extends the base one: changes to theme or description are treated like time
 * changes, raising the property, refreshing the day's layout and collisions and marking the day
 * changed.
 */
using System.ComponentModel;
using GarlaNia.Model.Models.Positions;
using GarlaNia.UI.Views.CustomControls;
using D23API.Broadcasts.Models;

namespace GarlaNia.UI.ViewModels.CustomControls.Positions;

public class BroadcastReleasePositionViewModel : BasePositionViewModel
{
    /// <summary>
    /// If Model is not a BroadcastReleasePosition, the getter returns null and the setter does
    /// nothing.
    /// </summary>
    public string Theme
    {
        get => (Model as BroadcastReleasePosition)?.Theme;
        set
        {
            if (Model is not BroadcastReleasePosition m) return;
            // Notification is raised only when the value actually changes.
            if (value == m.Theme) return;
            m.Theme = value;
            OnPropertyChanged(nameof(Theme));
        }
    }

    public string Description
    {
        get => (Model as BroadcastReleasePosition)?.Description;
        set
        {
            if (Model is not BroadcastReleasePosition m) return;
            if (value == m.Description) return;
            m.Description = value;
            OnPropertyChanged(nameof(Description));
        }
    }
    
    public BroadcastReleasePositionViewModel(IBroadcastPosition model, BaseDayViewModel parent = null) : base(model, parent)
    {
    }

    /// <summary>
    /// This replaces the base handler rather than calling it, so the name and time cases are
    /// repeated here. Events are ignored until a view is set, and also when the model is not a
    /// release.
    /// </summary>
    internal override void ModelOnPropertyChanged(object sender, PropertyChangedEventArgs e)
    {
        if (View is null) return;
        if (Model is not BroadcastReleasePosition) return;

        switch (e.PropertyName)
        {
            case nameof(IBroadcast.Name):
                OnPropertyChanged(nameof(Name));
                break;
            case nameof(IBroadcastPosition.TimeStart):
                OnPropertyChanged(nameof(TimeStart));
                OnSizeChanged();
                Parent.HasChanges = true;
                break;
            case nameof(IBroadcastPosition.Duration):
                OnPropertyChanged(nameof(Duration));
                OnSizeChanged();
                Parent.HasChanges = true;
                break;
            case nameof(BroadcastReleasePosition.Theme):
                OnPropertyChanged(nameof(Theme));
                // A theme or description change is treated as a size change, presumably because
                // the text affects what the view draws.
                OnSizeChanged();
                Parent.HasChanges = true;
                break;
            case nameof(BroadcastReleasePosition.Description):
                OnPropertyChanged(nameof(Description));
                OnSizeChanged();
                Parent.HasChanges = true;
                break;
        }

        RedrawView();
    }
}
