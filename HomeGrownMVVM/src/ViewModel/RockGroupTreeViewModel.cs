/*
 * Loads sorted rock records, wraps each in a presentation item, and has TreeNodeListGenerator
 * build a three-level tree bound through DataToPresent. Group name and then album name serve as
 * the keys for the first two levels. The two key getters are virtual, so a subclass can regroup
 * the tree. View notifications go to the base class first; if still unhandled, the selected node's
 * child count goes to InfoText, and a node tagged with a presentation item opens a details popup.
 */
using System;
using System.Collections.ObjectModel;
using System.Collections.Generic;
using HomeGrownMVVM.Helpers;
using HomeGrownMVVM.Model;
using VvmScaffolding;

namespace HomeGrownMVVM.ViewModel
{
    public class RockGroupTreeViewModel : BaseViewModel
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
            List<CompleteRockData> rawList = DataProvider.FakeSortedRockData();
            DataToPresent = ProcessData(rawList);
        }

        private ObservableCollection<MyTreeNode> ProcessData(List<CompleteRockData> fullList)
        {
            ObservableCollection<PresntingRockData> temp = new ObservableCollection<PresntingRockData>();
            foreach (CompleteRockData item in fullList)
            {
                // Details keeps the full record so the popup can show more than the copied fields.
                PresntingRockData presentingItem = new PresntingRockData()
                {
                    Details = item,
                    GroupName = item.GroupName,
                    AlbumName = item.AlbumName,
                    Category = item.Category,
                    Id = item.Id
                };
                temp.Add(presentingItem);
            }
            // Group names and image paths decorate the three levels of nodes.
            TreeNodeListGenerator<PresntingRockData> tnlg = new TreeNodeListGenerator<PresntingRockData>(GetGroupName, GetAlbumName)
            {
                FirstLevelGroupName = "Performers",
                FirstLevelImagePath = "../../Images/folder.png",
                SecondLevelGroupName = "Albums",
                SecondLevelImagePath = "../../Images/elvis.png",
                ThirdLevelImagePath = "../../Images/Guitar.png"
            };
            ObservableCollection<MyTreeNode> mynodes = tnlg.CreateSingleLetterNodes(temp);
            // Counts top-level nodes, not records.
            InfoText = string.Format("Found {0} main nodes at {1}", mynodes.Count, DateTime.Now.ToShortTimeString());
            return mynodes;
        }


        public virtual string GetAlbumName(PresntingRockData item)
        {
            return item.AlbumName;
        }

        public virtual string GetGroupName(PresntingRockData item)
        {
            return item.GroupName;
        }


        protected override void InformingView_NotifyEvent(object sender, GenericEventArgs e)
        {
            // hand back to the base first in case it can utilize the event first
            base.InformingView_NotifyEvent(sender, e);
            if (e.Handled)
                return;

            MyTreeNode node = e.Camel as MyTreeNode;
            // A null selection or a node with no nested list clears the status; otherwise it reads
            // like '<group> has 4 Albums'.
            if (node != null && node.NestedNodeList != null)
                InfoText = string.Format("{0} has {1} {2}", node.DisplayName, node.NestedNodeList.Count, node.CollectionType);
            else
                InfoText = string.Empty;
            if (node != null)
            {
                // Only a Tag that is a presentation item opens the popup; other nodes just update
                // the text.
                BasePresentationClass presentationNode = node.Tag as BasePresentationClass;
                if (presentationNode != null)
                {
                    // The popup's view model receives the full record through the relation.
                    ModelViewRelation model = new ModelViewRelation("Details", "DetailsChildWindowView", "DetailsChildWindowViewModel", presentationNode.Details);
                    PopUpView(this, new ModelViewRelationEventArgs(model));
                }
            }

        }

    }

}
