/*
 * Checks the broadcast editor's OK rule against the existing names passed to its constructor. A
 * refused OK leaves DialogResult null and leaves the model unwritten.
 */
using System;
using GarlaNia.Model.Models;
using GarlaNia.UI.ViewModels.Dialogs.Broadcasts;
using WpfUtils.Windows.BaseViewModels.Dialogs;
using Xunit;

namespace GarlaNia.Tests.ViewModels
{
    public class BroadcastEditorViewModelTests
    {
        [Fact]
        public void OkIsRefusedForAnEmptyNameOrANameRepeatedIgnoringCaseAndSpaces()
        {
            BroadcastEditorViewModel editor = new BroadcastEditorViewModel(new[] { "News", "Morning show" });

            editor.Name = " ";
            editor.OkClick();
            Assert.Null(editor.DialogResult);

            // Ignoring case, outer spaces and the doubled inner space, this matches an existing
            // name, so it is refused.
            editor.Name = "MORNING  Show ";
            editor.OkClick();
            Assert.Null(editor.DialogResult);

            editor.Name = " Evening show ";
            editor.DurationDefault = TimeSpan.FromMinutes(20);
            editor.OkClick();
            Assert.True(editor.DialogResult);
            // The saved name is trimmed.
            Assert.Equal("Evening show", editor.Model.Name);
            Assert.Equal(TimeSpan.FromMinutes(20), editor.Model.DurationDefault);
        }

        [Fact]
        public void EditedBroadcastKeepsItsOwnNameAndADeletedOneCannotBeSaved()
        {
            Broadcast news = new Broadcast { Name = "News", Description = "Hourly" };
            BroadcastEditorViewModel editor = new BroadcastEditorViewModel(new[] { "News", "Music" }, news, EditorDialogMode.Edit);

            // In Edit mode, the broadcast's own name in the list does not count as a repeat.
            editor.OkClick();
            Assert.True(editor.DialogResult);

            BroadcastEditorViewModel undelete = new BroadcastEditorViewModel(new[] { "News" }, news, EditorDialogMode.Undelete);
            undelete.Description = "Changed";
            // In Undelete mode OK is refused, and the edited description is not copied to the
            // model.
            undelete.OkClick();
            Assert.Null(undelete.DialogResult);
            Assert.Equal("Hourly", news.Description);
        }
    }
}
