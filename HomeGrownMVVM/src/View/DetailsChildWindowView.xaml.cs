/*
 * Code-behind for a dialog whose OK button sets DialogResult to true, which closes the ChildWindow
 * and reports acceptance.
 */
using System.Windows.Controls;
using System.Windows;

namespace HomeGrownMVVM.View {
  public partial class DetailsChildWindowView : ChildWindow {
    #region Constructor

    public DetailsChildWindowView() {
      InitializeComponent();
    }
    #endregion

    #region C_Events
    private void OKButton_Click(object sender, RoutedEventArgs e) {
      DialogResult = true;
    }
    #endregion


  }
}
