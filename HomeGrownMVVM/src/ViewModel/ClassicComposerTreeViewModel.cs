/*
 * Loads sorted classic recordings, wraps each record in a presentation item, and has
 * TreeNodeListGenerator group them into a three-level tree bound through DataToPresent. The
 * composer and composition getters are handed to the generator as the keys for the first two
 * levels, and they are virtual so a subclass can change the grouping. View notifications are
 * offered to the base class first. If the base leaves them unhandled, a selected node's child
 * count goes to InfoText, and a node tagged with a presentation item opens a details popup.
 */
using System;
using System.Collections.ObjectModel;
using System.Collections.Generic;
using HomeGrownMVVM.Helpers;
using HomeGrownMVVM.Model;
using VvmScaffolding;

namespace HomeGrownMVVM.ViewModel
{
    public class ClassicComposerTreeViewModel : BaseViewModel
    {
        #region [ Bindings ]

        private ObservableCollection<MyTreeNode> dataToPresent = null;
        public ObservableCollection<MyTreeNode> DataToPresent
        {
            get { return dataToPresent; }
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

            if (DataToPresent != null)
                DataToPresent.Clear();

            List<CompleteClassicData> rawList = DataProvider.FakeSortedClassicData();
            DataToPresent = ProcessData(rawList);
        }

        private ObservableCollection<MyTreeNode> ProcessData(List<CompleteClassicData> fullList)
        {
            // Each presentation item keeps the full record in Details, which is what the details
            // popup later receives.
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

            TreeNodeListGenerator<PresntingClassicData> tnlg = new TreeNodeListGenerator<PresntingClassicData>(GetComoserName, GetCompositionName)
                                                                   {
                                                                       FirstLevelGroupName = "Composers",
                                                                       FirstLevelImagePath = "../../Images/violin.png",
                                                                       SecondLevelGroupName = "Compositions",
                                                                       SecondLevelImagePath = "../../Images/composer.png",
                                                                       ThirdLevelImagePath = "../../Images/MusicalNote.png" 
                                                                   };
            ObservableCollection<MyTreeNode> mynodes = tnlg.CreateSingleLetterNodes(temp);
            // The count is of top-level nodes only, not of records.
            InfoText = string.Format("Found {0} main nodes at {1}", mynodes.Count, DateTime.Now.ToShortTimeString());
            return mynodes;
        }



        public virtual string GetComoserName(PresntingClassicData item)
        {
            return item.Composer;
        }

        public virtual string GetCompositionName(PresntingClassicData item)
        {
            return item.Composition;
        }


        protected override void InformingView_NotifyEvent(object sender, GenericEventArgs e)
        {
            // hand back to the base first in case it can utilize the event first
            base.InformingView_NotifyEvent(sender, e);
            if (e.Handled)
                return;

            MyTreeNode node = e.Camel as MyTreeNode;
            // A null selection or a node without a nested list clears the status text; otherwise
            // it reads like 'Bach has 3 Compositions', built from the node's name, child count and
            // collection type.
            if(node != null && node.NestedNodeList != null)
                 InfoText = string.Format("{0} has {1} {2}",node.DisplayName, node.NestedNodeList.Count, node.CollectionType);
            else 
                InfoText = string.Empty;
            if(node != null)
            {
            // Only nodes whose Tag holds a presentation item open the popup; nodes with any other
            // Tag only update the text.
            BasePresentationClass presentationNode = node.Tag as BasePresentationClass;
            if (presentationNode != null)
            {
                // The relation names the popup view and view model by string and carries the full
                // record as its data.
                ModelViewRelation model = new ModelViewRelation("Details", "DetailsChildWindowView", "DetailsChildWindowViewModel", presentationNode.Details);
                PopUpView(this, new ModelViewRelationEventArgs(model));
            }
                      }

            }

    }

}
