/*
 * Tests the extended broadcast editor dialog against an in-memory store. Each test builds a store
 * with one News template and routes the app model's manager factory to it. It then drives the
 * editor's commands and checks the broadcast list, the selection and the model states. The last
 * test follows OkClick through to the store.
 */
using System;
using System.Linq;
using GarlaNia.Model;
using GarlaNia.Model.Managers;
using GarlaNia.UI.ViewModels.Dialogs.Broadcasts;
using D23API.Base;
using D23API.Broadcasts;
using Xunit;

namespace GarlaNia.Tests.ViewModels
{
    public class BroadcastExtendedEditorViewModelTests
    {
        /// <summary>
        /// xUnit creates a new class instance for each test, so every test starts from its own
        /// store.
        /// </summary>
        private readonly BroadcastDataStore _store = HostStore.Create();

        public BroadcastExtendedEditorViewModelTests()
        {
            _store.AddTemplate(HostStore.News, TimeSpan.FromHours(8), new DateTime(2026, 1, 1));
            // The factory is set before any editor is built, so the editor loads this test's store
            // and not one left over from an earlier test.
            AppModel.BroadcastModelManagerBuilder = () => new BroadcastModelManager(_store);
        }

        [Fact]
        public void NewBroadcastsGetFreeNamesOfTheSelectedNetwork()
        {
            BroadcastExtendedEditorViewModel editor = new BroadcastExtendedEditorViewModel();

            editor.AddBroadcastCommand.Execute(null);
            editor.AddBroadcastCommand.Execute(null);

            // The two stored broadcasts come first. The second added broadcast gets the suffix 1
            // because the base name is already taken.
            Assert.Equal(new[] { "News", "Music", "New broadcast", "New broadcast 1" }, editor.Broadcasts.Select(x => x.Name));
            Assert.Same(editor.Broadcasts.Last(), editor.SelectedBroadcast);
            Assert.All(editor.Broadcasts.Skip(2), x => Assert.Equal(ModelStateEnum.New, x.ModelState));
        }

        [Fact]
        public void DeletingANewBroadcastDropsItAndAStoredOneIsMarkedDeleted()
        {
            BroadcastExtendedEditorViewModel editor = new BroadcastExtendedEditorViewModel();
            editor.AddBroadcastCommand.Execute(null);

            // The new broadcast is still selected, so deleting it removes it outright.
            editor.DeleteBroadcastCommand.Execute(null);
            Assert.Equal(2, editor.Broadcasts.Count);

            editor.SelectedBroadcast = editor.Broadcasts.First();
            editor.DeleteBroadcastCommand.Execute(null);
            // A stored broadcast stays in the list flagged Delete so the save can remove it.
            Assert.Equal(ModelStateEnum.Delete, editor.Broadcasts.First().ModelState);
            Assert.Same(editor.Broadcasts.Last(), editor.SelectedBroadcast);
        }

        [Fact]
        public void DeletingTheLastBroadcastClearsTheTemplateList()
        {
            BroadcastExtendedEditorViewModel editor = new BroadcastExtendedEditorViewModel();
            editor.SelectedBroadcast = editor.Broadcasts.Last();
            editor.DeleteBroadcastCommand.Execute(null);
            Assert.Single(editor.BroadcastTemplates);

            editor.DeleteBroadcastCommand.Execute(null);

            Assert.Null(editor.SelectedBroadcast);
            Assert.Empty(editor.BroadcastTemplates);
        }

        [Fact]
        public void OkSavesTheBroadcastsAndTheTemplatesOfEveryBroadcastThroughTheManager()
        {
            BroadcastExtendedEditorViewModel editor = new BroadcastExtendedEditorViewModel();
            editor.AddBroadcastCommand.Execute(null);
            editor.SelectedBroadcast = editor.Broadcasts.First();
            editor.SelectedBroadcast.Name = "Morning news";
            // Single works here because News has only the template added in the constructor.
            editor.SelectedTemplate = editor.BroadcastTemplates.Single();
            editor.DeleteTemplateCommand.Execute(null);
            // Selection moves off News before OK, so the save must still reach the templates of
            // broadcasts that are not selected.
            editor.SelectedBroadcast = editor.Broadcasts.Last();

            editor.OkClick();

            Assert.True(editor.DialogResult);
            Assert.Equal("Morning news", _store.Broadcasts.Single(x => x.Id == HostStore.News).Name);
            Assert.Equal(HostStore.Network, _store.Broadcasts.Single(x => x.Name == "New broadcast").NetworkId);
            Assert.Empty(_store.TemplatePositions);
        }
    }
}
