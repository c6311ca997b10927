using System.Windows;
using System.Windows.Controls;
using VvmScaffolding;
using HomeGrownMVVM.Model;

namespace HomeGrownMVVM.View
{
    public partial class RockView : UserControl, IInforming
    {
        public RockView()
        {
            InitializeComponent();
        }

        #region IInforming implementaion (DataGridView unrequested event handler)
        // internal event to be re_presented to ViewModel "upon request"
        private event NotifyEventHandler handler;

        // 1st hand contact with selecting an internal 'data' event (within an ItemDataGrid)
        private void DataGrid_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // Only additions are forwarded; a SelectionChanged from deselecting does nothing, and
            // only the first of several added items is sent.
            if ((handler != null) && (e.AddedItems.Count > 0))
            {
                handler(sender, new GenericEventArgs(e.AddedItems[0], e));
            }
        }

        // actual publically defined event for inclusion in moving the event up to the hosting ViewModel
        public event NotifyEventHandler NotifyEvent 
        { 
            // The public event forwards to the private delegate, so the view model's handler runs
            // from DataGrid_SelectionChanged.
            add
            {
                handler += value;
            }
            remove
            {
                handler -= value;
            }
        }

        #endregion
    }
}
