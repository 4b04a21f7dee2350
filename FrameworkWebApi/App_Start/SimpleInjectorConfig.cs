using System;
using System.Web.Http;
using SimpleInjector;
using SimpleInjector.Integration.WebApi;

namespace FrameworkWebApi.App_Start
{
    /// <summary>
    /// Builds the container (scoped = per Web API request), registers the controllers and the caller's services.
    /// </summary>
    public static class SimpleInjectorConfig
    {
        public static void Initialize(HttpConfiguration config, Action<Container> register)
        {
            var container = new Container();
            container.Options.DefaultScopedLifestyle = new WebApiRequestLifestyle();
            container.RegisterWebApiControllers(config);
            register(container);
            container.Verify();
            config.DependencyResolver = new SimpleInjectorWebApiDependencyResolver(container);
        }
    }
}
