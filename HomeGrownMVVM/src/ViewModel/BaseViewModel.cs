using System;
using System.Linq;
using System.Windows;
using System.ComponentModel;
using System.Windows.Browser;
using VvmScaffolding;
using System.Windows.Controls;

namespace HomeGrownMVVM.ViewModel
{
    /// <summary>
    /// Base for the view models: raises property change notices, routes tag-driven view injection
    /// and pops up child windows for views that subscribe.
    /// </summary>
    public abstract class BaseViewModel : IBaseViewModel, INotifyPropertyChanged
    {
        #region "set up for INotify"
        public event PropertyChangedEventHandler PropertyChanged;

        protected void OnPropertyChanged(string name)
        {
            DoesPropertyExist(name);
            // Copying the delegate first means a handler removed on another thread between the
            // null check and the call cannot leave a null to invoke.
            PropertyChangedEventHandler handler = PropertyChanged;
            if (handler != null)
            {
                handler(this, new PropertyChangedEventArgs(name));
            }
        }

        /// <summary>
        /// Only compiled into DEBUG builds, so a misspelled property name shows a message box
        /// during development and costs nothing in release.
        /// </summary>
        [System.Diagnostics.Conditional("DEBUG")]
        private void DoesPropertyExist(string name)
        {
            // GetProperty finds public properties only, so notifying for a non-public property
            // also triggers the message.
            if (this.GetType().GetProperty(name) == null)
            {
                MessageBox.Show(string.Format("PropertyCahnged failed:\n\n{0} is not a property name for {1}",
                    name, this));
            }
        }
        #endregion

        public string InfoText
        {
            get { return infoText; }
            set { infoText = value; OnPropertyChanged("InfoText"); }
        }
        private string infoText = string.Empty;

        public System.Windows.Input.ICommand SubmitCommand
        {
            get
            {
                return submitCommand;
            }
            set
            {
                submitCommand = value;
                OnPropertyChanged("SubmitCommand");
            }
        }
        private System.Windows.Input.ICommand submitCommand = null;

        public BaseViewModel()
        {
            Initialize();
        }

        private void Initialize()
        {
            // add Initialization that is the same for all derived view models
        }

        // allow dervived classes to verride (if they want to)
        public virtual void LoadData()
        {
        }

        #region IBaseViewModel region
        /////
        /// This Region contains (most of ) the IBaseViewModel implementaion where this ViewModel hosts the
        /// UI interfaces 
        /////

        /// <summary>
        /// Where a View can find the "Raw" data to be displayed
        /// </summary>
        public object ModelData
        {
            get { return modelData; }
            set { modelData = value; }
        }
        private object modelData;

        /// <summary>
        /// ViewModel fills this in to let the view know who to request data from
        /// </summary>
        public IDirectData DirectDataToView
        {
            get { return directData; }
            set { directData = value; }
        }
        private IDirectData directData;

        /// <summary>
        /// when a view becomes an IInforming ("I have an event I will generate: you want to subscribe to it so you can react to it.")
        ///    --- you need take care of subscribing (and, hence, handling) the event
        /// </summary>
        /// <param name="informingView"></param>
        public void Subscribe(IInforming informingView)
        {
            if (informingView != null)
            {
                // Each call adds another handler, so subscribing the same view twice makes every
                // notice run twice.
                informingView.NotifyEvent += new NotifyEventHandler(InformingView_NotifyEvent);
            }
        }

        protected virtual void InformingView_NotifyEvent(object sender, GenericEventArgs e)
        {
            // e.Camel may be a FrameworkElement whose Tag string tells us which view (and view model) to inject;
            // anything else is left unhandled for derived view models

            FrameworkElement element = e.Camel as FrameworkElement;

            if (element != null)
            {
                string tag = element.Tag as string;
                if (!string.IsNullOrEmpty(tag))
                {
                    // Marked handled as soon as a non-empty tag is seen, even if the tag turns out
                    // malformed, so derived view models skip their own handling for any tagged
                    // element.
                    e.Handled = true;

                    char[] delimChars = { '[', ']', ' ' };
                    // Trim strips brackets and spaces at the ends; Split then uses the same
                    // characters, so "[RockView RockViewModel]" gives two parts.
                    tag = tag.Trim(delimChars);
                    string[] tagParts = tag.Split(delimChars, StringSplitOptions.RemoveEmptyEntries);

                    ModelViewRelation mvReln = null;
                    switch (tagParts.Length)
                    {
                        // With one part the view model name "this" is passed, which asks
                        // CreateAndInject to bind the view to this view model.
                        case 1:  // "[View]"
                            mvReln = new ModelViewRelation("Dynamic View", tagParts[0], "this");
                            break;
                        case 2:  // "[View ViewModel]"
                            mvReln = new ModelViewRelation("Dynamic View", tagParts[0], tagParts[1]);
                            break;
                        // A tag with zero or three or more parts leaves mvReln null, and that null
                        // is still passed to CreateAndInject.
                        default: // not correctly formed tag (so nothing to make work ...)
                            break;
                    }

                    // create and bind the view and view model, injecting the view into the host element
                    CreateAndInject.CreateAndBindViewAndViewModel(mvReln, InjectTheView, element, this);
                }
            }
        }

        private UIElement InjectTheView(ModelViewRelation mvRelation, UIElement view, UIElement host)
        {
            ContentPresenter cp = host as ContentPresenter;
            // The view only appears when the host is a ContentPresenter; any other host receives
            // nothing, but the view is still returned.
            if ((cp != null) && (view != null))
            {
                cp.Content = view;
            }
            return view;
        }

        #endregion

        #region ILaunchChild
        /////
        /// This Region contains the subscribing to ILaunchChild: ability to popup a child view
        /////

        /// <summary>
        /// when a view becomes an ILaunchChild ("I can Launch a Child View - be it ChildWindow, ...")
        ///    --- you need take care of subscribing (and, hence, handling) the event
        /// </summary>
        /// <param name="launchingView"></param>
        public void Subscribe(ILaunchChild launchingView)
        {
            if (launchingView != null)
            {
                launchingView.LaunchChildEvent += new LaunchChildEventHandler(LaunchingView_LaunchChildEvent);
            }
        }

        /// <summary>
        /// pops up the child view described by the event's ModelViewRelation
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected virtual void LaunchingView_LaunchChildEvent(object sender, ModelViewRelationEventArgs e)
        {
            PopUpView(sender, e);
        }

        public void PopUpView(object sender, ModelViewRelationEventArgs e)
        {
            // No host and no view model are passed; ShowDetails only needs the created view.
            CreateAndInject.CreateAndBindViewAndViewModel(e.Holder, ShowDetails, null, null);
        }

        public ChildWindow ShowDetails(ModelViewRelation mvRelation, UIElement view, UIElement host)
        {
            ChildWindow cw = view as ChildWindow;
            // A view that is not a ChildWindow is never shown, and null is returned.
            if (cw != null)
            {
                cw.Show(); // derived class have set up dependency/data binding
            }
            return cw;
        }
        #endregion
    }
}
