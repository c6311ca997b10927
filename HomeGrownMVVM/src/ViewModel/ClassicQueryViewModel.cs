/*
 * Drives a pretend query screen. LoadData must run first, since it sets up the submit command,
 * loads the fake full records and reads how strongly results are thinned. Each Submit rebuilds the
 * presented list from a random subset of those records and reports the count. Selecting a
 * presented row opens a details child window over its full record.
 */
using System;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Collections.ObjectModel;
using VvmScaffolding;
using HomeGrownMVVM.Model;

namespace HomeGrownMVVM.ViewModel
{
    public class ClassicQueryViewModel : BaseViewModel
    {
        #region data bound properties (to be returned from query, and bound to the details of the resulting Datagrid
        public string QueryText
        {
            get { return queryText; }
            set { queryText = value; OnPropertyChanged("QueryText"); }
        }
        private string queryText = null;


        public Visibility ShowQueryResults
        {
            get { return showQueryResults; }
            set { showQueryResults = value; OnPropertyChanged("ShowQueryResults"); }
        }
        private Visibility showQueryResults = Visibility.Collapsed;

        // this is what we want to display - but want to hide the full complexity of the actual data we are reprenting
        public ObservableCollection<PresntingClassicData> DataToPresent
        {
            get { return dataToPresent; }
            set { dataToPresent = value; OnPropertyChanged("DataToPresent"); }
        }
        ObservableCollection<PresntingClassicData> dataToPresent = null;
        #endregion

        public override void LoadData()
        {
            base.LoadData();

            // just generating simple (static) test data for now

            SubmitCommand = new CommandBase(Submit);

            // Empties any list already bound, so old results vanish until the next Submit replaces
            // the whole collection.
            if (DataToPresent != null)
            {
                DataToPresent.Clear();
            }
            fullList = DataProvider.FakeClassicData();

            //--- want to "mimic" a select query by returning a random subset of the items
            randomizer = AppSetting.GetAppSetting<int>("QueryRandomizer", 12);
            // Zero would make the modulo in ProcessData divide by zero, so it is raised to 1; a
            // value of 1 keeps no rows at all, because every number modulo 1 is 0.
            randomizer = (randomizer == 0) ? 1 : randomizer;

            QueryText = "Type Your (pretend) Query in the box below";
        }

        ObservableCollection<CompleteClassicData> fullList = null;
        Random rand = new Random(DateTime.Now.Second);
        int randomizer = 2;

        private void Submit(object obj)
        {
            ShowQueryResults = Visibility.Visible;
            DataToPresent = ProcessData(fullList);
            InfoText = string.Format("Your Query Found {0} records at {1}", DataToPresent.Count, DateTime.Now.ToShortTimeString());
        }

        private ObservableCollection<PresntingClassicData> ProcessData(ObservableCollection<CompleteClassicData> fList)
        {
            ObservableCollection<PresntingClassicData> oc = new ObservableCollection<PresntingClassicData>();
            foreach(CompleteClassicData item in fList)
            {
                // rand.Next() is never negative, so the remainder runs from 0 to randomizer minus
                // 1 and an item is dropped only on 0; with randomizer 12, about 11 of every 12
                // items are kept, each draw independent.
                if (rand.Next() % randomizer > 0)
                {
                    // Details keeps the complete record, so the details window can show what the
                    // grid hides.
                    PresntingClassicData pd = new PresntingClassicData()
                    {
                        Composer = item.ComposerName,
                        Composition = item.CompositionName,
                        Conductor = item.Conductor,
                        Orquestra = item.Orquestra,
                        Id = item.Id,
                        Details = item
    
                    };
                    oc.Add(pd);
                }
            }
            return oc;
        }


        protected override void InformingView_NotifyEvent(object sender, GenericEventArgs e)
        {
            base.InformingView_NotifyEvent(sender, e);

            // The base class already injected a view for a tagged element, so nothing more is done
            // here.
            if (e.Handled)
            {
                return;
            }

            PresntingClassicData sparseData = e.Camel as PresntingClassicData;
            if (sparseData != null)
            {
                // pop up a child window showing the details of the selected item
                ModelViewRelation mvReln = new ModelViewRelation("Details", "DetailsChildWindowView", "DetailsChildWindowViewModel", sparseData.Details);
                PopUpView(this, new ModelViewRelationEventArgs(mvReln));
            }

            DataGrid dataGrid = sender as DataGrid;
            if (dataGrid != null)
            {
                // Clearing the selection lets the same row be picked again as a new selection,
                // which reopens its details.
                dataGrid.SelectedItems.Clear();
            }
            return;

        }

    }
}
