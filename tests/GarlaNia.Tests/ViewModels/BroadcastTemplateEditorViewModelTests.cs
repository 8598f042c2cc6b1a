/*
 * Tests that the template editor edits the template it was given. OK is refused while the end date
 * is before the start date, and a valid OK copies the edited fields back.
 */
using System;
using GarlaNia.Model.Models.Positions;
using GarlaNia.UI.ViewModels.Dialogs.BroadcastTemplates;
using Xunit;

namespace GarlaNia.Tests.ViewModels
{
    public class BroadcastTemplateEditorViewModelTests
    {
        [Fact]
        public void OkWritesTheTemplateAndRefusesAnEndDateBeforeTheStartDate()
        {
            BroadcastTemplatePosition template = new BroadcastTemplatePosition { StartDate = new DateTime(2026, 12, 10), Duration = TimeSpan.FromMinutes(10) };
            BroadcastTemplateEditorViewModel editor = new BroadcastTemplateEditorViewModel(template);

            editor.EndDate = new DateTime(2026, 12, 9);
            editor.OkClick();
            // A refused OK leaves DialogResult null rather than false.
            Assert.Null(editor.DialogResult);

            editor.EndDate = new DateTime(2026, 12, 31);
            // The value 9 is an index into BroadcastDayWeekDayNameList, checked below against its
            // day-range name.
            editor.WeekDayView = 9;
            editor.TimeStart = TimeSpan.FromHours(7);
            editor.OkClick();

            Assert.True(editor.DialogResult);
            // The values land on the template object that was passed in.
            Assert.Equal((new DateTime(2026, 12, 31), 9, TimeSpan.FromHours(7)), (template.EndDate, template.WeekDayView, template.TimeStart));
            Assert.Equal("Saturday - Sunday", BroadcastTemplateEditorViewModel.BroadcastDayWeekDayNameList[template.WeekDayView]);
        }
    }
}
