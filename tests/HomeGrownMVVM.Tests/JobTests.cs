/*
 * Runs the HomeGrownMVVM program through the PlugIn helper, which starts App as the host does,
 * clicks buttons found in the visual tree and then drains the dispatcher queue so queued work has
 * run before the asserts. Most tests start their own PlugIn, open one menu entry and check the
 * page's tabs, the opened view, its view model and any child window. Some read the console text
 * that PlugIn captures, which holds what the host prints, such as MessageBox texts and page
 * script. The application, dispatcher and open windows are shared by the whole process, which is
 * why PlugIn's assembly attribute turns off parallel tests. The last test wires the command
 * binders by hand without starting the program.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using HomeGrownMVVM.Model;
using HomeGrownMVVM.View;
using HomeGrownMVVM.ViewModel;
using SimpleControls;
using VvmScaffolding;
using Xunit;

namespace HomeGrownMVVM.Tests
{
    /// <summary>
    /// One test a job, through the program as the plug-in starts it.
    /// </summary>
    public class JobTests
    {
        [Fact]
        public void StartShowsClassicFirstThenTheConfiguredMenu()
        {
            var plugIn = new PlugIn();

            Assert.Same(plugIn.Page, plugIn.Page.DataContext);
            // The empty entry is the separator. It still appears as a button with empty content,
            // which is what ChoosingTheSeparatorOpensNothing clicks.
            string[] menu = { "Classic CD's", "Rock CD's", "", "Classic Query", "Composers Tree", "Rock Groups Tree" };
            Assert.Equal(menu, plugIn.Page.MenuItemsList.Select(m => m.DisplayName));
            Assert.Equal(menu, PlugIn.All<Button>(plugIn.Page).Select(b => b.Content));
            Assert.Equal(Visibility.Collapsed, plugIn.Page.ShowViewingArea);
        }

        [Fact]
        public void OpeningAnEntryAddsATabHeadedWithItsName()
        {
            var plugIn = new PlugIn();

            var view = plugIn.Open<RockView>("Rock CD's");

            TabItem tab = Assert.Single(plugIn.Page.TabPagesCollection);
            // The tab header is a TabHeaderControl, and its one TextBlock carries the entry's
            // display name.
            Assert.Equal("Rock CD's", PlugIn.All<TextBlock>((TabHeaderControl)tab.Header).Single().Text);
            Assert.IsType<RockViewModel>(view.DataContext);
            Assert.Equal(Visibility.Visible, plugIn.Page.ShowViewingArea);
        }

        [Fact]
        public void ChoosingTheSeparatorOpensNothing()
        {
            var plugIn = new PlugIn();

            PlugIn.Click(plugIn.Page, "");

            // The failure shows in a MessageBox. Its text reaches plugIn.Output only because the
            // host prints MessageBox texts and PlugIn redirected the console there.
            Assert.Contains("MessageBox: Fail to launch", plugIn.Output.ToString());
            Assert.Empty(plugIn.Page.TabPagesCollection);
            Assert.Equal(Visibility.Collapsed, plugIn.Page.ShowViewingArea);
        }

        [Fact]
        public void ClosingTheLastTabHidesTheViewingArea()
        {
            var plugIn = new PlugIn();
            plugIn.Open<ClassicView>("Classic CD's");
            TabItem classicTab = plugIn.Page.TopTabPage;
            plugIn.Open<RockView>("Rock CD's");

            // The "x" button in the top tab's header closes that tab. With Rock closed, Classic
            // becomes the top tab again and the viewing area stays visible. Closing it too empties
            // the collection and collapses the area.
            PlugIn.Click((UIElement)plugIn.Page.TopTabPage.Header, "x");
            Assert.Same(classicTab, Assert.Single(plugIn.Page.TabPagesCollection));
            Assert.Same(classicTab, plugIn.Page.TopTabPage);
            Assert.Equal(Visibility.Visible, plugIn.Page.ShowViewingArea);

            PlugIn.Click((UIElement)plugIn.Page.TopTabPage.Header, "x");
            Assert.Empty(plugIn.Page.TabPagesCollection);
            Assert.Equal(Visibility.Collapsed, plugIn.Page.ShowViewingArea);
        }

        [Fact]
        public void ClassicListShowsTheFourRecords()
        {
            CultureInfo before = CultureInfo.CurrentCulture;
            // Only the loading runs under a day-first culture. The purchase date must still come
            // out as 29 September 1997, so the data does not depend on the user's culture. The
            // finally restores the culture even if Open throws, so later tests are unaffected.
            CultureInfo.CurrentCulture = new CultureInfo("de-DE"); // day-first dates
            ClassicView view;
            try
            {
                view = new PlugIn().Open<ClassicView>("Classic CD's");
            }
            finally
            {
                CultureInfo.CurrentCulture = before;
            }

            var viewModel = (ClassicViewModel)view.DataContext;
            DataGrid grid = PlugIn.All<DataGrid>(view).Single();
            Assert.Same(viewModel.DataToPresent, grid.ItemsSource);
            Assert.Equal(new[] { "Beethoven", "Schumann", "Schubert", "Berlioz" }, viewModel.DataToPresent.Select(d => d.Composer));
            // The first TextBlock found depth-first in the view is the info line above the grid.
            Assert.StartsWith("Found 4 records at ", PlugIn.All<TextBlock>(view).First().Text);
            Assert.Equal(new DateTime(1997, 9, 29), ((CompleteClassicData)viewModel.DataToPresent[0].Details).PurchaseDate);
        }

        [Fact]
        public void RockListShowsTheFourRecords()
        {
            var view = new PlugIn().Open<RockView>("Rock CD's");

            var viewModel = (RockViewModel)view.DataContext;
            Assert.Same(viewModel.DataToPresent, PlugIn.All<DataGrid>(view).Single().ItemsSource);
            Assert.Equal(new[] { "Jethro Tull", "Deep Purpule", "Elton John", "Buddy Guy" }, viewModel.DataToPresent.Select(d => d.GroupName));
            Assert.StartsWith("Found 4 records at ", viewModel.InfoText);
        }

        [Fact]
        public void SelectingARowShowsItsDetailsUntilOk()
        {
            var view = new PlugIn().Open<ClassicView>("Classic CD's");
            DataGrid grid = PlugIn.All<DataGrid>(view).Single();

            // Selecting a row is enough to open the details window. The test also expects the
            // grid's selection to be cleared once the window is open.
            grid.SelectedItem = ((ClassicViewModel)view.DataContext).DataToPresent[0];

            var window = (DetailsChildWindowView)PlugIn.OnlyWindow();
            var details = (DetailsChildWindowViewModel)window.DataContext;
            Assert.Equal(101, ((CompleteClassicData)details.Details).Id);
            Assert.Equal("Details View of Beethoven, recording ID:101", details.InfoText);
            Assert.Contains("Composer: Beethoven", PlugIn.All<TextBlock>(window).Select(t => t.Text));
            Assert.Empty(grid.SelectedItems);

            // OK closes the window, and ChildWindow.OpenWindows is empty again.
            PlugIn.Click(window, "OK");
            Assert.Empty(ChildWindow.OpenWindows);
        }

        [Fact]
        public void QuerySubmitFillsTheEmbeddedClassicView()
        {
            var view = new PlugIn().Open<ClassicQueryView>("Classic Query");
            var viewModel = (ClassicQueryViewModel)view.DataContext;
            // The query view embeds one ClassicView in a ContentPresenter. That view shares the
            // query view model as its DataContext and stays collapsed until a query is submitted.
            ContentPresenter results = PlugIn.All<ContentPresenter>(view).Single();
            var embedded = (ClassicView)results.Content;
            Assert.Same(viewModel, embedded.DataContext);
            Assert.Equal(Visibility.Collapsed, results.Visibility);
            Assert.Equal("Type Your (pretend) Query in the box below", PlugIn.All<TextBlock>(view).First().Text);

            PlugIn.Click(view, "Submit");

            Assert.Equal(Visibility.Visible, results.Visibility);
            Assert.StartsWith(string.Format("Your Query Found {0} records at ", viewModel.DataToPresent.Count), viewModel.InfoText);
            // The test fixes no result count. It only checks that the count lies between none and
            // all four records and that it matches the number in the message.
            Assert.InRange(viewModel.DataToPresent.Count, 0, 4);
            Assert.Same(viewModel.DataToPresent, PlugIn.All<DataGrid>(embedded).Single().ItemsSource);
        }

        [Fact]
        public void ComposerTreeGroupsByLetterAndOpensALeaf()
        {
            var view = new PlugIn().Open<GeneralPurposeTreeView>("Composers Tree");
            var viewModel = (ClassicComposerTreeViewModel)view.DataContext;
            // The four composers are grouped by first letter: Beethoven and Berlioz under B,
            // Schumann and Schubert under S. That gives two main nodes.
            Assert.Equal(new[] { "-- B --", "-- S --" }, viewModel.DataToPresent.Select(n => n.DisplayName));
            Assert.StartsWith("Found 2 main nodes at ", viewModel.InfoText);
            TreeViewItem[] nodes = PlugIn.All<TreeViewItem>(view).ToArray();
            // All yields depth-first in pre-order, so nodes[0] is the first top-level node, "-- B
            // --", and its first Image is the violin icon.
            Assert.Equal("../../Images/violin.png", PlugIn.All<Image>(nodes[0]).First().Source.OriginalString);

            // A composer node only reports its number of compositions and opens no window. A leaf
            // such as Requiem clears InfoText and opens the details of its recording, 104 for
            // Berlioz.
            nodes.Single(n => ((MyTreeNode)n.DataContext).DisplayName == "Beethoven").IsSelected = true;
            Assert.Equal("Beethoven has 1 Compositions", viewModel.InfoText);
            Assert.Empty(ChildWindow.OpenWindows);

            nodes.Single(n => ((MyTreeNode)n.DataContext).DisplayName == "Requiem").IsSelected = true;
            Assert.Equal(string.Empty, viewModel.InfoText);
            Assert.Equal("Details View of Berlioz, recording ID:104", ((DetailsChildWindowViewModel)PlugIn.OnlyWindow().DataContext).InfoText);
        }

        [Fact]
        public void RockGroupTreeOpensAnAlbumLeaf()
        {
            var view = new PlugIn().Open<GeneralPurposeTreeView>("Rock Groups Tree");
            var viewModel = (RockGroupTreeViewModel)view.DataContext;
            // The four rock records give four main nodes. Selecting the album leaf "In Rock" opens
            // the details of album 202.
            Assert.StartsWith("Found 4 main nodes at ", viewModel.InfoText);

            PlugIn.All<TreeViewItem>(view).Single(n => ((MyTreeNode)n.DataContext).DisplayName == "In Rock").IsSelected = true;

            Assert.Equal("Details View of Deep Purpule, Album ID:202", ((DetailsChildWindowViewModel)PlugIn.OnlyWindow().DataContext).InfoText);
        }

        [Fact]
        public void AnUnhandledErrorIsReportedToThePageAndTheProgramGoesOn()
        {
            var plugIn = new PlugIn();

            // The throw happens inside queued work, so it surfaces only when ProcessQueue runs it.
            // The app reports it to the page as a script error, and opening a view afterwards
            // shows the program kept running.
            Deployment.Current.Dispatcher.BeginInvoke(() => { throw new InvalidOperationException("boom"); });
            Deployment.Current.Dispatcher.ProcessQueue();

            Assert.Contains("Page script: throw new Error(\"Unhandled Error in Silverlight Application boom", plugIn.Output.ToString());
            Assert.IsType<ClassicView>(plugIn.Open<ClassicView>("Classic CD's"));
        }

        [Fact]
        public void WebContextIsTheStartedLifetimeObject()
        {
            var plugIn = new PlugIn();

            // The started App holds exactly one lifetime object, and it is the same instance as
            // WebContext.Current.
            Assert.Same(Assert.Single(plugIn.App.ApplicationLifetimeObjects), WebContext.Current);
        }

        [Fact]
        public void BindersRunTheirCommandWithTheEventWrapped()
        {
            var received = new List<ParameterWrapper>();
            var command = new CommandBase(p => received.Add((ParameterWrapper)p));
            var page = new StackPanel();
            var grid = new DataGrid();
            var tree = new TreeView { ItemsSource = new[] { "node" } };
            // Each parameter is set before its command. The wrapper the command receives carries
            // that parameter, the sender and the event args.
            LoadedCommandBinder.SetCommandParameter(page, "loaded");
            LoadedCommandBinder.SetCommand(page, command);
            KeyDownCommandBinder.SetCommandParameter(page, "key");
            KeyDownCommandBinder.SetCommand(page, command);
            // Setting the KeyDown command to another command and back must leave one handler on
            // the page. The expected list has a single "key" entry for the one key press.
            KeyDownCommandBinder.SetCommand(page, new CommandBase(p => { }));
            KeyDownCommandBinder.SetCommand(page, command);
            SelectionChangedCommandBinder.SetCommandParameter(grid, "row");
            SelectionChangedCommandBinder.SetCommand(grid, command);
            SelectedItemChangedCommandBinder.SetCommandParameter(tree, "node");
            SelectedItemChangedCommandBinder.SetCommand(tree, command);

            // Making the page the RootVisual raises its Loaded event, so "loaded" is received
            // first.
            new Application().RootVisual = page;
            page.RaiseKeyDown(new KeyEventArgs());
            grid.SelectedItem = "row";
            ((TreeViewItem)VisualTreeHelper.GetChildren(tree).Single()).IsSelected = true;
            // An Executor for KeyDown is hooked straight onto the grid. The grid has no KeyDown
            // parameter, so the test expects the last wrapper to carry null with the grid as
            // sender.
            new Executor<KeyEventArgs>("KeyDown", d => command).CommandChanged(grid, null);
            grid.RaiseKeyDown(new KeyEventArgs());

            Assert.Equal(new object[] { "loaded", "key", "row", "node", null }, received.Select(w => w.Parameter));
            Assert.Equal(new object[] { page, page, grid, tree, grid }, received.Select(w => w.Sender));
            Assert.IsType<KeyEventArgs>(received[1].EventArgs);
            Assert.IsType<SelectionChangedEventArgs>(received[2].EventArgs);
        }
    }
}
