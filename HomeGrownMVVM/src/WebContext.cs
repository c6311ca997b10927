using System.Security.Principal;
using System.ServiceModel.DomainServices.Client.ApplicationServices;


namespace HomeGrownMVVM
{
    /// <summary>
    /// Client context for RIA Services application services; sealed, with one instance shared
    /// through Current.
    /// </summary>
    public sealed class WebContext : WebContextBase
    {
        public WebContext()
        {
        }

        /// <summary>
        /// Provides a strongly-typed instance of the WebContext object.
        /// </summary>
        public static new WebContext Current
        {
            // The cast throws if the shared context is not a WebContext, and yields null while no
            // context is set.
            get { return (WebContext)WebContextBase.Current; }
        }
    }
}
