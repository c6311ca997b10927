/*
 * Tab header control that shows caption text given at construction and tells subscribers when its
 * button is clicked.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Ink;
using System.Windows.Media.Animation;

namespace SimpleControls
{
  public partial class TabHeaderControl : UserControl
  {
    public event RoutedEventHandler CloseMeEvent;
    string header = String.Empty;

    public TabHeaderControl(string text)
    {
      // The caption is kept here and only copied into the label once the control loads.
      header = text;
      InitializeComponent();
    }

    private void UserControl_Loaded(object sender, RoutedEventArgs e)
    {
      Label.Text = header;
    }

    private void Button_Click(object sender, RoutedEventArgs e)
    {
      // Nothing is raised when no handler is attached; otherwise the click arguments are passed on
      // with this control as sender.
      if (CloseMeEvent != null)
        CloseMeEvent(this, e);
    }
  }
}
