using System;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows;
using HomeGrownMVVM.Model;

namespace HomeGrownMVVM.Helpers
{
    /// <summary>
    /// Builds a three-level tree from a list: first letter, then the main-level string, then the
    /// third-level string.
    /// </summary>
    public class TreeNodeListGenerator<T> where T : BasePresentationClass
    {
        #region properties to be set up from superclasses ...
        // where to put them
        public string FirstLevelGroupName { get; set; }
        public string FirstLevelImagePath { get; set; }

        public string SecondLevelGroupName { get; set; }
        public string SecondLevelImagePath { get; set; }

        public string ThirdLevelImagePath { get; set; }
        #endregion

        private readonly GetStringForLevel<T> firstLevel = null;  // typeof(string) but will allow for more complex processing ...
        private readonly GetStringForLevel<T> thirdLevel = null;

        public TreeNodeListGenerator(GetStringForLevel<T> firstLvl, GetStringForLevel<T> thirdLvl)
        {
            firstLevel = firstLvl;
            thirdLevel = thirdLvl;
        }

        private string GetStringForMainLevel(T item)
        {
            // could be much more complex here ...
            return firstLevel(item);
        }
        private string GetStringForThirdLevel(T item)
        {
            // could be much more complex here ...
           return thirdLevel(item);
        }

        // resulting output will show as:     ( using standard style for "Model.MyTreeListStyle")
        //  |- first letter of the main level string
        //       |- main level string
        //            |- third level string (tagged with the original item)
        //  
        public ObservableCollection<MyTreeNode> CreateSingleLetterNodes(ObservableCollection<T> fullList)
        {
            ObservableCollection<MyTreeNode> oc = new ObservableCollection<MyTreeNode>();

            // No letter yet, so the first run always gets a node.
            char? curChar = null;
            // The list must already be sorted by the main-level string; otherwise a letter that
            // shows up again later in the list gets a second node.
            foreach (T item in fullList)
            {
                // An empty main-level string throws here.
                char temp = GetStringForMainLevel(item)[0];
                if (temp != curChar)
                {
                    curChar = temp;
                    MyTreeNode aNode = new MyTreeNode(FormatSingleChar(temp), FirstLevelGroupName, FirstLevelImagePath);
                    // IndexOf looks the item up by equality, so if an equal item appears earlier
                    // in the list, the scan begins at that earlier position.
                    aNode.NestedNodeList = CreateSecondLevelNodes(temp, fullList, fullList.IndexOf(item));
                    oc.Add(aNode);
                }
            }

            return oc;
        }

        private string FormatSingleChar(char current)
        {
            return string.Format("-- {0} --", current);
        }

        // start is just an efficiency move (avoid starting loop at very beginning ...)
        private ObservableCollection<MyTreeNode> CreateSecondLevelNodes(char letter, ObservableCollection<T> fullList, int start)
        {
            ObservableCollection<MyTreeNode> oc = new ObservableCollection<MyTreeNode>();
            string curString = string.Empty;

            for (int i = start; i < fullList.Count; i++ )
            {
                T item = fullList[i];
                if (GetStringForMainLevel(item)[0].CompareTo(letter) != 0) // no longer same starting letter ...
                {
                    break;
                }

                string temp = GetStringForMainLevel(item);
                // Equal main strings that sit next to each other share one node; with the empty
                // starting value, an empty main string would already have thrown.
                if (temp.CompareTo(curString) != 0)
                {
                    curString = temp;
                    MyTreeNode aNode = new MyTreeNode(curString, SecondLevelGroupName, SecondLevelImagePath, 1);

                    aNode.NestedNodeList = CreateThirdLevelNodes(curString, fullList, fullList.IndexOf(item));
                    oc.Add(aNode);
                }
            }

            return oc;
        }


        private ObservableCollection<MyTreeNode> CreateThirdLevelNodes(string secondLevelString, ObservableCollection<T> fullList, int start)
        {
            ObservableCollection<MyTreeNode> oc = new ObservableCollection<MyTreeNode>();
            string curString = null; // an empty third string first in the run still gets a node

            for (int i = start; i < fullList.Count; i++)
            {
                T item = fullList[i];
                // The scan ends at the first item whose main string differs, so third-level nodes
                // cover only the run of equal main strings.
                if (GetStringForMainLevel(item).CompareTo(secondLevelString) != 0) // no longer same starting second_level string
                {
                    break;
                }

                string temp = GetStringForThirdLevel(item);
                // Only neighboring repeats are merged, so items with the same third string but
                // apart in the list each get a node; Tag holds the first item of each run.
                if (temp.CompareTo(curString) != 0)
                {
                    curString = temp;
                    MyTreeNode aNode = new MyTreeNode(curString, null, ThirdLevelImagePath, 0);
                    aNode.Tag = item; // go back to the original set of data
                    
                    oc.Add(aNode);
                }
            }

            return oc;
        }

    }
}
