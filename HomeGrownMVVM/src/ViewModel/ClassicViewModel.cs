/*
 * Loads unsorted classic recordings into a flat collection of presentation items bound through
 * DataToPresent and reports the record count in InfoText. It also reacts to view notifications:
 * unless the base class handles the event, a selected presentation item opens a details popup, and
 * a DataGrid sender has its selection cleared.
 */
using System;
using System.Collections.ObjectModel;
using System.Linq;
using HomeGrownMVVM.Model;
using VvmScaffolding;

namespace HomeGrownMVVM.ViewModel
{
    public class ClassicViewModel : BaseViewModel
    {
        #region [ Bindings ]

        private ObservableCollection<PresntingClassicData> dataToPresent = null;
        public ObservableCollection<PresntingClassicData> DataToPresent
        {
            get{return dataToPresent;}
            set
            {
                dataToPresent = value;
                OnPropertyChanged("DataToPresent");
            }
        }

#endregion [ Bindings ]
        public override void LoadData()
        {
            base.LoadData();

            if(DataToPresent != null)
                DataToPresent.Clear();
            // The flat list comes from FakeClassicData, not from the sorted source the tree view
            // models use.
            ObservableCollection<CompleteClassicData> rawList = DataProvider.FakeClassicData();
            DataToPresent = ProcessData(rawList);
        }

        private ObservableCollection<PresntingClassicData> ProcessData(ObservableCollection<CompleteClassicData> fullList)
        {
            ObservableCollection<PresntingClassicData> temp = new ObservableCollection<PresntingClassicData>();
            foreach (CompleteClassicData item in fullList)
            {
                  PresntingClassicData presentingItem = new PresntingClassicData()
                  {
                      Details = item,
                      Composer = item.ComposerName,
                      Composition = item.CompositionName,
                      Conductor = item.Conductor,
                      Orquestra = item.Orquestra,
                      Id = item.Id
                  };
                temp.Add(presentingItem);
            }
            // Here the count is of records, e.g. 'Found 12 records at 3:45 PM'.
            InfoText = string.Format("Found {0} records at {1}",temp.Count, DateTime.Now.ToShortTimeString());
            return temp;
        }



        protected override void InformingView_NotifyEvent(object sender, GenericEventArgs e)
        {
            // hand back to the base first in case it can utilize the event first
            base.InformingView_NotifyEvent(sender, e);
            if (e.Handled)
                return;

            PresntingClassicData camel = e.Camel as PresntingClassicData;
            if(camel != null)
            {
                // The full record, not the presentation item, is passed to the details view model.
                ModelViewRelation model = new ModelViewRelation("Details", "DetailsChildWindowView", "DetailsChildWindowViewModel", camel.Details);
                PopUpView(this, new ModelViewRelationEventArgs(model));
            }
            // The grid's selection is emptied whenever a DataGrid is the sender, even when no
            // popup was opened.
            System.Windows.Controls.DataGrid grid = sender as System.Windows.Controls.DataGrid;
            if (grid != null)
                grid.SelectedItems.Clear(); 


        }
    }
}
