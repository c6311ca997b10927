/*
 * Unit tests that pin down the rules and error paths of the command binders, the tree generator,
 * view and view-model injection, menu and setting reads, command notifications and the details
 * view model. Several tests swap process-wide state first. Console output is redirected so a test
 * can look for the "MessageBox:" text the code under test writes. The current directory is changed
 * so the menu file is found, then restored.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.IO;
using System.Linq;
using System.Windows.Controls;
using System.Windows.Input;
using HomeGrownMVVM.Helpers;
using HomeGrownMVVM.Model;
using HomeGrownMVVM.View;
using HomeGrownMVVM.ViewModel;
using VvmScaffolding;
using Xunit;

namespace HomeGrownMVVM.Tests
{
    /// <summary>
    /// The rules and error paths that the jobs rest on.
    /// </summary>
    public class RuleTests
    {
        /// <summary>
        /// Test double for a view: Raise wraps the object in GenericEventArgs, fires NotifyEvent
        /// and hands back the same args, so a test can read the Handled flag the subscriber set.
        /// </summary>
        private class InformingView : IInforming
        {
            public event NotifyEventHandler NotifyEvent;

            public GenericEventArgs Raise(object camel)
            {
                var e = new GenericEventArgs(camel);
                // Invoked without a null check, so a subscriber must be attached (as Subscribe
                // does) before Raise is called, or this throws.
                NotifyEvent(this, e);
                return e;
            }
        }

        [Fact]
        public void BinderSkipsARefusedCommandAndReportsAMissingEvent()
        {
            var output = new StringWriter();
            Console.SetOut(output);
            bool ran = false;
            var page = new StackPanel();

            // The can-execute delegate returns false, so the key press below must not run the
            // action and ran stays false.
            KeyDownCommandBinder.SetCommand(page, new CommandBase(p => ran = true, p => false));
            page.RaiseKeyDown(new KeyEventArgs());
            // A StackPanel has no SelectedItemChanged event, so binding here is expected to report
            // that through the console message rather than throw.
            SelectedItemChangedCommandBinder.SetCommand(page, new CommandBase(p => ran = true));

            Assert.False(ran);
            Assert.Contains("MessageBox: missing types for Event [SelectedItemChanged]", output.ToString());
        }

        [Fact]
        public void TreeGeneratorBuildsThreeLevelsAndMergesNeighbouringRepeats()
        {
            // Five items, where the first two are identical neighbours. Bach and Brahms share the
            // letter B and Chopin gives C, so two letter nodes are expected.
            var items = new ObservableCollection<PresntingClassicData>
            {
                new PresntingClassicData { Composer = "Bach", Composition = "Mass" },
                new PresntingClassicData { Composer = "Bach", Composition = "Mass" },
                new PresntingClassicData { Composer = "Bach", Composition = "Suite" },
                new PresntingClassicData { Composer = "Brahms", Composition = "Requiem" },
                new PresntingClassicData { Composer = "Chopin", Composition = "Nocturne" }
            };
            var generator = new TreeNodeListGenerator<PresntingClassicData>(i => i.Composer, i => i.Composition)
            {
                FirstLevelGroupName = "Composers",
                SecondLevelGroupName = "Compositions"
            };

            ObservableCollection<MyTreeNode> letters = generator.CreateSingleLetterNodes(items);

            Assert.Equal(new[] { "-- B --", "-- C --" }, letters.Select(n => n.DisplayName));
            Assert.Equal("Composers", letters[0].CollectionType);
            Assert.Equal(new[] { "Bach", "Brahms" }, letters[0].NestedNodeList.Select(n => n.DisplayName));
            MyTreeNode bach = letters[0].NestedNodeList[0];
            Assert.Equal("Compositions", bach.CollectionType);
            // The adjacent duplicate "Mass" entries collapse into one leaf, leaving Mass and Suite
            // under Bach.
            Assert.Equal(new[] { "Mass", "Suite" }, bach.NestedNodeList.Select(n => n.DisplayName));
            // The merged leaf keeps the first of the repeated items as its Tag.
            Assert.Same(items[0], bach.NestedNodeList[0].Tag);
            // Leaves, the third level, carry no nested list at all rather than an empty one.
            Assert.Null(bach.NestedNodeList[0].NestedNodeList);
        }

        [Fact]
        public void TagWithViewAndViewModelInjectsANewPairAndAnUntaggedElementIsLeftAlone()
        {
            var viewModel = new ClassicViewModel();
            var view = new InformingView();
            viewModel.Subscribe(view);
            // The Tag names a view and a view model in brackets. Handling it should put a new
            // RockView into Content with a new RockViewModel as its DataContext.
            var tagged = new ContentPresenter { Tag = "[RockView RockViewModel]" };
            var untagged = new ContentPresenter();

            Assert.True(view.Raise(tagged).Handled);
            // Without a Tag the event is left unhandled and Content stays null.
            Assert.False(view.Raise(untagged).Handled);

            Assert.IsType<RockViewModel>(((RockView)tagged.Content).DataContext);
            Assert.Null(untagged.Content);
        }

        [Fact]
        public void RelationNamesTheViewModelBySuffixAndABlankNameIsAnInvalidSeparator()
        {
            // The view name gains the View namespace, and the view-model name is the view name
            // plus "Model" in the ViewModel namespace.
            var entry = new ModelViewRelation("Classic CD's", "ClassicView");
            // An empty name marks a separator line. It is expected to be invalid, with width 2 and
            // thickness "1", while a valid entry has width 0.
            var separator = new ModelViewRelation("", "");

            Assert.Equal("HomeGrownMVVM.View.ClassicView", entry.ViewName);
            Assert.Equal("HomeGrownMVVM.ViewModel.ClassicViewModel", entry.ViewModelName);
            Assert.True(entry.IsValid);
            Assert.Equal(0, entry.SeparatorWidth);
            Assert.False(separator.IsValid);
            Assert.Equal(2, separator.SeparatorWidth);
            Assert.Equal("1", separator.SeparatorThicknes);
        }

        [Fact]
        public void SettingIsTypedAndFallsBackOnABadValue()
        {
            // The configured value is read as an int, so the default 12 is ignored.
            Assert.Equal(3, AppSetting.GetAppSetting<int>("QueryRandomizer", 12));
            // This setting does not parse as an int, so the supplied default 7 comes back instead
            // of an exception.
            Assert.Equal(7, AppSetting.GetAppSetting<int>("ViewPath", 7));
        }

        [Fact]
        public void MenuScanEndsAtTheFirstOtherElement()
        {
            // GetMenuItems reads this file from the current directory, so the test writes it into
            // a fresh temporary folder.
            string folder = Directory.CreateTempSubdirectory().FullName;
            File.WriteAllText(Path.Combine(folder, "ServiceReferences.ClientConfig"),
                "<configuration><appSettings><add key='k' value='v' /></appSettings><MenuItem Name='A' View='AView' />"
                + "<MenuItem Name='B' View='BView' ViewModel='BModel' /><Other /><MenuItem Name='C' View='CView' /></configuration>");
            // The current directory is process-wide, so it is restored in finally even if the read
            // throws.
            string before = Environment.CurrentDirectory;
            List<ThreeSringHolder> items;
            try
            {
                Environment.CurrentDirectory = folder;
                items = AppSetting.GetMenuItems();
            }
            finally
            {
                Environment.CurrentDirectory = before;
            }

            // Reading stops at the Other element, so C, which comes after it, is never returned.
            Assert.Equal(new[] { "A", "B" }, items.Select(i => i.Name));
            // A menu item without a ViewModel attribute gets null, not an empty string.
            Assert.Null(items[0].ViewModel);
            Assert.Equal("BModel", items[1].ViewModel);
        }

        [Fact]
        public void CanExecuteChangedIsRaisedOnlyWhenTheValueChanges()
        {
            bool allowed = true;
            int raised = 0;
            var command = new CommandBase(p => { }, p => allowed);
            command.CanExecuteChanged += (s, e) => raised++;

            command.CanExecute(null);
            command.CanExecute(null);
            // The first check counts as a change and raises once. The second returns the same
            // value and raises nothing.
            Assert.Equal(1, raised);

            allowed = false;
            Assert.False(command.CanExecute(null));
            // Flipping the result to false is a new value, so the event fires a second time.
            Assert.Equal(2, raised);
        }

        [Fact]
        public void CommandWithoutActionShowsAMessage()
        {
            var output = new StringWriter();
            Console.SetOut(output);

            // A command built with a null action is expected to show a message on Execute rather
            // than throw.
            new CommandBase(null).Execute(null);

            Assert.Contains("MessageBox: Command is not assigned", output.ToString());
        }

        [Fact]
        public void DetailsOfOtherDataLeaveInfoTextButShowTheData()
        {
            var viewModel = new DetailsChildWindowViewModel { ModelData = "other" };

            // For data that is not recognised, the test expects InfoText to stay empty while
            // Details still shows the raw data.
            viewModel.LoadData();

            Assert.Equal(string.Empty, viewModel.InfoText);
            Assert.Equal("other", viewModel.Details);
        }
    }
}
