/*
 * Code-behind for a view that raises NotifyEvent when its ContentPresenter loads, passing the
 * presenter as both sender and payload to whatever listens, such as a view model.
 */
using System.Windows;
using System.Windows.Controls;
using VvmScaffolding;

namespace HomeGrownMVVM.View
{
    public partial class ClassicQueryView : UserControl, IInforming
    {


        public ClassicQueryView()
        {
            InitializeComponent();
        }


        public event NotifyEventHandler NotifyEvent;

        private void ContentPresenter_Loaded(object sender, RoutedEventArgs e)
        {
            if (NotifyEvent != null)
                NotifyEvent(sender, new GenericEventArgs(sender, e));
        }

    }
}
