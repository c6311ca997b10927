/*
 * Code-behind for a tree view control that raises NotifyEvent on each selection change, with the
 * control as sender and the newly selected item, possibly null, as payload.
 */
using System.Windows;
using System.Windows.Controls;
using VvmScaffolding;

namespace HomeGrownMVVM.View
{
    public partial class GeneralPurposeTreeView : UserControl, IInforming
    {
        public GeneralPurposeTreeView()
        {
            InitializeComponent();
        }


        private void TreeView_SelectedItemChanged(object sender, RoutedPropertyChangedEventArgs<object> e)
        {
            if (NotifyEvent != null)
                NotifyEvent(this, new GenericEventArgs(e.NewValue, e));
        }

        public event NotifyEventHandler NotifyEvent;

    }
}
