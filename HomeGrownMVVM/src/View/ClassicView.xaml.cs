/*
 * Code-behind for a user control that raises NotifyEvent with the first newly selected grid item
 * and passes the original selection arguments along.
 */
using System.Windows.Controls;
using VvmScaffolding;
using System.Windows;

namespace HomeGrownMVVM.View {
  public partial class ClassicView : UserControl, IInforming {

    #region Constructor
    public ClassicView() {
      InitializeComponent();
    }
    #endregion

    #region C_Events

    private void DataGrid_SelectionChanged(object sender, SelectionChangedEventArgs e) {
      // Nothing is raised when there are no subscribers or when a change only removes items.
      if (NotifyEvent != null && e.AddedItems.Count > 0) {
        NotifyEvent(sender, new GenericEventArgs(e.AddedItems[0], e));
      }
    }
    #endregion

    #region Interface
    public event NotifyEventHandler NotifyEvent;
    #endregion
  }
}
