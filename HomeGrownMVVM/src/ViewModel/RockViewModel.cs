/*
 * Supplies the rock data grid. LoadData turns every fake full record into a presentation row that
 * carries the full record in Details, sets InfoText to the count, and publishes the list. Events
 * from the view go to the base class first. When unhandled, a selected row opens a details child
 * window before the grid selection is cleared.
 */
using System;
using System.Linq;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using System.Collections.ObjectModel;
using VvmScaffolding;
using HomeGrownMVVM.Model;

namespace HomeGrownMVVM.ViewModel
{
    public class RockViewModel : BaseViewModel
    {
        #region data bound properties (to be returned from query, and bound to the details of the resulting Datagrid
        // this is what we want to display - but want to hide the full complexity of the actual data we are reprenting
        public ObservableCollection<PresntingRockData> DataToPresent
        {
            get { return dataToPresent; }
            set { dataToPresent = value; OnPropertyChanged("DataToPresent"); }
        }
        ObservableCollection<PresntingRockData> dataToPresent = null;
        #endregion

        public override void LoadData()
        {
            base.LoadData();

            // just generating simple (static) test data for now

            if (DataToPresent != null)
            {
                // Clears the old bound list before a new collection is assigned, so reloading
                // never leaves the previous rows in that list.
                DataToPresent.Clear();
            }
            ObservableCollection<CompleteRockData> fullList = DataProvider.FakeRockData();
            DataToPresent = ProcessData(fullList);
        }
        
        private ObservableCollection<PresntingRockData> ProcessData(ObservableCollection<CompleteRockData> fullList)
        {
            ObservableCollection<PresntingRockData> oc = new ObservableCollection<PresntingRockData>();
            foreach(CompleteRockData item in fullList)
            {
                PresntingRockData pd = new PresntingRockData()
                {
                    GroupName = item.GroupName,
                    AlbumName = item.AlbumName,
                    Category = item.Category,
                    Id = item.Id,
                    Details = item
                };
                oc.Add(pd);
            }
            // The count is taken after the loop, so it equals the number of full records, since no
            // row is filtered here.
            InfoText = string.Format("Found {0} records at {1}", oc.Count, DateTime.Now.ToShortTimeString());
            return oc;

        }


        protected override void InformingView_NotifyEvent(object sender, GenericEventArgs e)
        {
            base.InformingView_NotifyEvent(sender, e);

            if (e.Handled)
            {
                return;
            }

            // Only a presentation row carries Details; any other selected object skips the popup
            // but still clears the grid.
            PresntingRockData sparseData = e.Camel as PresntingRockData;
            if (sparseData != null)
            {
                // pop up a child window showing the details of the selected item
                ModelViewRelation mvReln = new ModelViewRelation("Details", "DetailsChildWindowView", "DetailsChildWindowViewModel", sparseData.Details);
                PopUpView(this, new ModelViewRelationEventArgs(mvReln));
            }

            DataGrid dataGrid = sender as DataGrid;
            if (dataGrid != null)
            {
                // Without clearing, choosing the already selected row again would raise no
                // selection change and open no window.
                dataGrid.SelectedItems.Clear();
            }
            return;
        }

    }
}
