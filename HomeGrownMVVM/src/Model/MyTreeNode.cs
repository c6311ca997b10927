using System;
using System.Collections.ObjectModel;
using System.ComponentModel;


namespace HomeGrownMVVM.Model {
  /// <summary>
  /// Tree node for the browser; a null NestedNodeList marks a leaf, which ToString reports as
  /// "Empty List".
  /// </summary>
  public class MyTreeNode : INotifyPropertyChanged {
    #region Properties
    private string displayName = string.Empty;
    /// <summary>
    /// Stays null until a list is assigned; readers must check for null before using Count.
    /// </summary>
    private ObservableCollection<MyTreeNode> nestedNodeList = null;
    //
    public string CollectionType { get; set; }
    public string ImageName {get; set;}
    public string BorderSize { get; set; }
    public BasePresentationClass Tag { get; set; }
    //
    public string DisplayName {
      get { return displayName; }
      set {
        displayName = value;
        OnPropertyChanged("DisplayName");
      }
    }
    public ObservableCollection<MyTreeNode> NestedNodeList {
      get { return nestedNodeList; }
      set {
        nestedNodeList = value;
        OnPropertyChanged("NestedNodeList");
      }
    }
    #endregion

    #region Constructors

    /// <summary>
    /// Default constructor with no args.
    /// </summary>
    public MyTreeNode() {
      this.CollectionType = string.Empty;
      this.ImageName = string.Empty;
      this.BorderSize = "0";
    }

    /// <summary>
    /// Constructor takes only name
    /// </summary>
    /// <param name="name">Display name of the item</param>
    public MyTreeNode(string name) {
      this.DisplayName = name;
      this.CollectionType = string.Empty;
      this.ImageName = string.Empty;
      this.BorderSize = "0";
    }

    /// <summary>
    /// Constructor takes name and collection type
    /// </summary>
    /// <param name="name">Display name of item</param>
    /// <param name="cType">Type of node's collection</param>
    public MyTreeNode(string name, string cType) {
      this.DisplayName = name;
      this.CollectionType = cType;
      this.ImageName = string.Empty;
      this.BorderSize = "0";
    }

    /// <summary>
    /// Constructor takes name, collection type and image name
    /// </summary>
    /// <param name="name">Display name of item</param>
    /// <param name="cType">Collection type of item</param>
    /// <param name="iName">Image name for the icon</param>
    public MyTreeNode(string name, string cType, string iName) {
      this.DisplayName = name;
      this.CollectionType = cType;
      this.ImageName = iName;
      this.BorderSize = "0";
    }

    /// <summary>
    /// Constructor takes all
    /// </summary>
    /// <param name="name">Display name of item</param>
    /// <param name="cType">Collection type of item</param>
    /// <param name="iName">Image name for the icon</param>
    /// <param name="border">Border size of the node</param>
    public MyTreeNode(string name, string cType, string iName, int border) {
      this.DisplayName = name;
      this.CollectionType = cType;
      this.ImageName = iName;
      // BorderSize is held as text, so the int is formatted; a border of 2 becomes "2".
      this.BorderSize = string.Format("{0}", border);
    }
    #endregion

    #region C_Events
    public event PropertyChangedEventHandler PropertyChanged;

    /// <summary>
    /// Copying the handler to a local before the null check avoids a race if the last subscriber
    /// detaches between check and call.
    /// </summary>
    protected void OnPropertyChanged(string name) {
      PropertyChangedEventHandler handler = PropertyChanged;
      if (handler != null) {
        handler(this, new PropertyChangedEventArgs(name));
      }
    }
    #endregion

    #region Overrides
    public override string ToString() {
      // For a node with three children of type "Rock" this gives "Rock + List of 3 items type
      // Rock" when DisplayName is "Rock".
      string collectionInfo = (this.NestedNodeList == null) ? "Empty List" : string.Format("List of {0} items type {1}", this.NestedNodeList.Count, this.CollectionType);
      return string.Format("{0} + {1}", DisplayName, collectionInfo);
    }
    #endregion
  }
}
