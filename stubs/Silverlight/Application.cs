// Stand-in for Silverlight's runtime (System.Windows, System.Windows.Threading): the application
// object, its dispatcher and MessageBox, with the host hooks that the plug-in stand-in uses to start
// and stop the program. What the real plug-in would show is written to the console instead.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Controls;
using System.Windows.Threading;

namespace System.Windows
{
    public delegate void StartupEventHandler(object sender, StartupEventArgs e);

    public class StartupEventArgs : EventArgs
    {
        internal StartupEventArgs()
        {
        }
    }

    public class ApplicationUnhandledExceptionEventArgs : EventArgs
    {
        public ApplicationUnhandledExceptionEventArgs(Exception ex, bool handled)
        {
            ExceptionObject = ex;
            Handled = handled;
        }

        public Exception ExceptionObject { get; set; }
        public bool Handled { get; set; }
    }

    public class ApplicationServiceContext
    {
        internal ApplicationServiceContext()
        {
        }
    }

    public interface IApplicationService
    {
        void StartService(ApplicationServiceContext context);
    }

    public class Application
    {
        private UIElement rootVisual;

        public Application()
        {
            Current = this;
            ApplicationLifetimeObjects = new List<object>();
        }

        public static Application Current { get; private set; }

        public IList ApplicationLifetimeObjects { get; private set; }

        /// <summary>
        /// The page that the plug-in shows; it is loaded as soon as it is set.
        /// </summary>
        public UIElement RootVisual
        {
            get { return rootVisual; }
            set
            {
                rootVisual = value;
                ((FrameworkElement)value).RaiseLoaded();
            }
        }

        public event StartupEventHandler Startup;
        public event EventHandler Exit;
        public event EventHandler<ApplicationUnhandledExceptionEventArgs> UnhandledException;

        public static void LoadComponent(object component, Uri resourceLocator)
        {
            XamlLoader.Load(component, resourceLocator);
        }

        /// <summary>
        /// Host hook: does what the plug-in does when a page opens the program: creates the
        /// application, starts its lifetime objects, raises Startup and runs the queued work.
        /// </summary>
        public static Application Start(Func<Application> create)
        {
            Dispatcher.Instance.Clear();
            ChildWindow.OpenWindows.Clear();
            Application app = create();
            foreach (IApplicationService service in app.ApplicationLifetimeObjects.OfType<IApplicationService>())
            {
                service.StartService(new ApplicationServiceContext());
            }
            Guard(() =>
            {
                if (app.Startup != null)
                {
                    app.Startup(app, new StartupEventArgs());
                }
            });
            Dispatcher.Instance.ProcessQueue();
            return app;
        }

        /// <summary>
        /// Host hook: the page is closed.
        /// </summary>
        public void Stop()
        {
            if (Exit != null)
            {
                Exit(this, EventArgs.Empty);
            }
        }

        /// <summary>
        /// Runs an event handler or queued work as the plug-in does: an exception goes to
        /// UnhandledException and is thrown on unless a handler marks it handled.
        /// </summary>
        internal static void Guard(Action action)
        {
            try
            {
                action();
            }
            catch (Exception ex)
            {
                var args = new ApplicationUnhandledExceptionEventArgs(ex, false);
                if (Current != null && Current.UnhandledException != null)
                {
                    Current.UnhandledException(Current, args);
                }
                if (!args.Handled)
                {
                    throw;
                }
            }
        }
    }

    public class Deployment : DependencyObject
    {
        private static readonly Deployment current = new Deployment();

        public static Deployment Current
        {
            get { return current; }
        }
    }

    public static class MessageBox
    {
        /// <summary>
        /// Writes the message to the plug-in's output in place of a dialog.
        /// </summary>
        public static void Show(string messageText)
        {
            Console.WriteLine("MessageBox: " + messageText);
        }
    }
}

namespace System.Windows.Threading
{
    public class Dispatcher
    {
        internal static readonly Dispatcher Instance = new Dispatcher();
        private readonly Queue<Action> queue = new Queue<Action>();

        public void BeginInvoke(Action a)
        {
            queue.Enqueue(a);
        }

        /// <summary>
        /// Host hook: the plug-in runs the queued work, and work that this work queues.
        /// </summary>
        public void ProcessQueue()
        {
            while (queue.Count > 0)
            {
                Application.Guard(queue.Dequeue());
            }
        }

        internal void Clear()
        {
            queue.Clear();
        }
    }
}
