// Stand-in for Autofac.WebApi2 (not served here): RegisterApiControllers and AutofacWebApiDependencyResolver,
// with one child lifetime scope per request.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Web.Http.Controllers;
using System.Web.Http.Dependencies;

namespace Autofac.Integration.WebApi
{
    public static class RegistrationExtensions
    {
        public static void RegisterApiControllers(this ContainerBuilder builder, params Assembly[] controllerAssemblies)
        {
            // Controllers live per lifetime scope and nothing is returned here, whereas
            // Autofac.WebApi2 registers them with InstancePerRequest and returns the registration
            // builder.
            builder.RegisterAssemblyTypes(controllerAssemblies)
                .Where(t => typeof(IHttpController).IsAssignableFrom(t) && !t.IsAbstract && t.Name.EndsWith("Controller", StringComparison.Ordinal))
                .InstancePerLifetimeScope();
        }
    }

    public class AutofacWebApiDependencyResolver : IDependencyResolver
    {
        private readonly ILifetimeScope scope;

        public AutofacWebApiDependencyResolver(ILifetimeScope container)
        {
            scope = container;
        }

        public object GetService(Type serviceType)
        {
            return scope.ResolveOptional(serviceType);
        }

        public IEnumerable<object> GetServices(Type serviceType)
        {
            var all = (IEnumerable<object>)scope.ResolveOptional(typeof(IEnumerable<>).MakeGenericType(serviceType));
            return all ?? Enumerable.Empty<object>();
        }

        public IDependencyScope BeginScope()
        {
            return new AutofacWebApiDependencyResolver(scope.BeginLifetimeScope());
        }

        public void Dispose()
        {
            scope.Dispose();
        }
    }
}
