/*
 * Starts the Silverlight application: the constructor hooks the startup, exit and
 * unhandled-exception handlers before loading the XAML, startup makes a WelcomePage the root
 * visual, and unhandled exceptions outside a debugger are marked handled and rethrown as a
 * JavaScript error in the hosting page.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Ink;
using System.Windows.Media.Animation;
using System.Diagnostics;
using System.Windows.Browser;

namespace HomeGrownMVVM
{
    public partial class App : Application
    {

        public App()
        {
            this.Startup += this.Application_Startup;
            this.Exit += this.Application_Exit;
            this.UnhandledException += this.Application_UnhandledException;

            InitializeComponent();
        }

        private void Application_Startup(object sender, StartupEventArgs e)
        {
            this.RootVisual = new WelcomePage();
        }

        private void Application_Exit(object sender, EventArgs e)
        {

        }
        private void Application_UnhandledException(object sender, ApplicationUnhandledExceptionEventArgs e)
        {
            // Under a debugger the exception is left unhandled so that it stops there.
            if (!Debugger.IsAttached)
            {
                e.Handled = true;
                Deployment.Current.Dispatcher.BeginInvoke(delegate { ReportErrorToDOM(e); });
            }
        }

        private void ReportErrorToDOM(ApplicationUnhandledExceptionEventArgs e)
        {
            try
            {
                string errMsg = e.ExceptionObject.Message + e.ExceptionObject.StackTrace;
                // Quotes become apostrophes and CRLF becomes a literal \n so the text stays inside
                // the double-quoted script string built below.
                errMsg = errMsg.Replace('"', '\'').Replace("\r\n", @"\n");

                System.Windows.Browser.HtmlPage.Window.Eval("throw new Error(\"Unhandled Error in Silverlight Application " + errMsg + "\");");
            }
            catch (Exception)
            {
            }
        }
    }
}
