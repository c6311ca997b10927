/*
 * Serves as the main page and as its own binding source. It builds a menu of view relations. When
 * the menu command fires with a relation, CreateAndInject creates the view and view model and
 * hands the view to InjectView, which wraps it in a closable tab and brings it to the front. The
 * viewing area is visible only while at least one tab is open. TabPagesCollection is created in
 * the Loaded handler, so menu selections depend on Loaded having run first.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using SimpleControls;
using VvmScaffolding;

namespace HomeGrownMVVM
{
    public partial class WelcomePage : UserControl, INotifyPropertyChanged
    {

        #region [ Bindables ]

        /// <summary>
        /// Starts collapsed because no tab is open yet.
        /// </summary>
        private Visibility showViewingArea = Visibility.Collapsed;
        public Visibility ShowViewingArea { get { return showViewingArea; }
            set
            {
                showViewingArea = value;
                OnPropertyChanged("ShowViewingArea");
            } }

        private ObservableCollection<ModelViewRelation> menuItemsList = null;
        public ObservableCollection<ModelViewRelation> MenuItemsList { get { return menuItemsList; } 
            set
            {
                menuItemsList = value;
                OnPropertyChanged("MenuItemsList");

            }
        }

        private ICommand menuItemSelectedCommand = null;
        public ICommand MenuItemSelectedCommand {
            get { return menuItemSelectedCommand; }
            set { menuItemSelectedCommand = value;
            OnPropertyChanged("MenuItemSelectedCommand");
            }
        }


        private ObservableCollection<TabItem> tabPagesCollection = null;
        public ObservableCollection<TabItem> TabPagesCollection {get { return tabPagesCollection; } set
        {
            tabPagesCollection = value;
            OnPropertyChanged("TabPagesCollection");

        }}

        private TabItem topTabPage = null;
        public TabItem TopTabPage { get { return topTabPage; } set
        {
            topTabPage = value;
            OnPropertyChanged("TopTabPage");

        } }


        #endregion [ Bindables ]

        #region [ cTor ]
        public WelcomePage()
        {
            // The command exists before the XAML loads and before DataContext is set.
            AssignCommandsBehavior();
            InitializeComponent();
        }

        void WelcomePage_Loaded(object sender, RoutedEventArgs e)
        {
            // The page binds to its own properties.
            DataContext = this;
            CreateMenuList();
            TabPagesCollection = new ObservableCollection<TabItem>();
        }

        #endregion [ cTor ]

        #region [ Methods ]

        private void AssignCommandsBehavior()
        {
            MenuItemSelectedCommand = new CommandBase(MenuItemSelected);
        }

        private void MenuItemSelected(object obj)
        {
            ModelViewRelation mv = obj as ModelViewRelation;
            if (mv != null)
            {
                // InjectView is given as the callback that receives the created view; its host
                // argument is not used.
                CreateAndInject.CreateAndBindViewAndViewModel(mv, InjectView, null, null);
            }
        }

        private void CreateMenuList()
        {
            // The Classic entry always comes first; configured entries follow in the order they
            // are returned.
            MenuItemsList = new ObservableCollection<ModelViewRelation>()
            {
                new ModelViewRelation("Classic CD's", "ClassicView")
            };

            List<ThreeSringHolder> views = AppSetting.GetMenuItems();
            foreach (ThreeSringHolder holder in views)
            {
              // An entry with neither a name nor a view becomes an empty relation; one without a
              // view model uses the two-argument relation; otherwise all three names are passed.
              if(string.IsNullOrEmpty(holder.Name) && string.IsNullOrEmpty(holder.View))
                  MenuItemsList.Add(new ModelViewRelation("",""));
              else if (string.IsNullOrEmpty(holder.ViewModel))
                    MenuItemsList.Add(new ModelViewRelation(holder.Name, holder.View));
              else
                    MenuItemsList.Add(new ModelViewRelation(holder.Name, holder.View, holder.ViewModel));
            }
        }



        #endregion  [ Methods ]

        #region [ INotifyPropertyChanged ]
        public event PropertyChangedEventHandler PropertyChanged;
        protected void OnPropertyChanged(String name)
        {
            // Copying the handler to a local guards against it being unsubscribed between the null
            // check and the call.
            PropertyChangedEventHandler handler = PropertyChanged;
            if (handler != null)
            {
                handler(this, new PropertyChangedEventArgs(name));
            }
        }

        #endregion [ INotifyPropertyChanged ]

        #region [ Proto-typed Tabs ]

        private TabItem InjectView(ModelViewRelation mvRelation, UIElement view, UIElement host)
        {
            // A null view yields no tab, so nothing is added, but the viewing area is still
            // refreshed and null is returned.
            TabItem tab = CreateTabPage(mvRelation.DisplayName, view);
            if (tab != null)
            {
                TabPagesCollection.Add(tab);
                TopTabPage = tab;
            }

            UpdateViwingArea();
            
            return tab;
        }

        private TabItem CreateTabPage(string header, UIElement view)
        {
            if (view == null)
                return null;

            TabHeaderControl headerControl = new TabHeaderControl(header);
            // The header's close event is how a tab gets removed.
            headerControl.CloseMeEvent += CloseTabItemEvent;
            TabItem ti = new TabItem
                             {
                                 Content = view, Header=headerControl, HorizontalAlignment=System.Windows.HorizontalAlignment.Stretch, 
                                 HorizontalContentAlignment=System.Windows.HorizontalAlignment.Stretch
                             };
            // The header's Tag points back to its tab so CloseTabItemEvent can find which tab to
            // remove.
            headerControl.Tag = ti;
            return ti;
        }

        private void CloseTabItemEvent(object sender, RoutedEventArgs e)
        {
            TabHeaderControl cp = sender as TabHeaderControl;
            if (cp != null)
            {
                TabItem ti = cp.Tag as TabItem;
                // Removing a tab that is not in the collection does nothing.
                TabPagesCollection.Remove(ti);
            }

            UpdateViwingArea();
        }

        private void UpdateViwingArea()
        {
            // E.g. closing the last tab drops the count to 0 and collapses the area.
            ShowViewingArea = TabPagesCollection.Count > 0 ? Visibility.Visible : Visibility.Collapsed;
        }
        #endregion [ Proto-typed Tabs ]


    }

}
