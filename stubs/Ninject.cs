// Stand-in for Ninject, Ninject.Web.Common and Ninject.MVC5, which no registry here serves: the
// kernel creates a class by resolving its constructor's parameters from the bindings, and what it
// can't create resolves to null, so MVC keeps its defaults. The HTTP modules do nothing.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using System.Web.Mvc;

namespace Ninject
{
    public interface IKernel : IDisposable
    {
        BindingToSyntax<T> Bind<T>();

        object TryGet(Type type);
    }

    public class BindingToSyntax<T>
    {
        internal StandardKernel Kernel;

        /// <summary>
        /// To and ToMethod return nothing in this stub, so no scope can follow them as in Ninject,
        /// and binding the same type again replaces the earlier binding.
        /// </summary>
        public void To<TImplementation>() where TImplementation : T
        {
            Kernel.Bindings[typeof(T)] = () => Kernel.TryGet(typeof(TImplementation));
        }

        public void ToMethod(Func<IKernel, T> method)
        {
            Kernel.Bindings[typeof(T)] = () => method(Kernel);
        }
    }

    public class StandardKernel : IKernel
    {
        internal readonly Dictionary<Type, Func<object>> Bindings = new Dictionary<Type, Func<object>>();

        public BindingToSyntax<T> Bind<T>()
        {
            return new BindingToSyntax<T> { Kernel = this };
        }

        public object TryGet(Type type)
        {
            Func<object> binding;
            if (Bindings.TryGetValue(type, out binding))
                return binding();
            var constructor = type.GetConstructors().OrderByDescending(c => c.GetParameters().Length).FirstOrDefault();
            if (!type.IsClass || type.IsAbstract || constructor == null)
                return null;
            var arguments = constructor.GetParameters().Select(p => TryGet(p.ParameterType)).ToArray();
            return arguments.Contains(null) ? null : constructor.Invoke(arguments);
        }

        public void Dispose()
        {
            Bindings.Clear();
        }
    }
}

namespace Ninject.Web.Common
{
    public class Bootstrapper
    {
        private static IKernel kernel;

        public IKernel Kernel
        {
            get { return kernel; }
        }

        public void Initialize(Func<IKernel> createKernelCallback)
        {
            kernel = createKernelCallback();
            // In this stub, a request for all services of a type always gets an empty array,
            // whereas Ninject.MVC5's resolver returns every instance bound to that type.
            DependencyResolver.SetResolver(kernel.TryGet, type => new object[0]);
        }

        public void ShutDown()
        {
            kernel.Dispose();
        }
    }

    public class OnePerRequestHttpModule : IHttpModule
    {
        public void Init(HttpApplication context)
        {
        }

        public void Dispose()
        {
        }
    }

    public class NinjectHttpModule : OnePerRequestHttpModule
    {
    }

    public class HttpApplicationInitializationHttpModule : OnePerRequestHttpModule
    {
    }
}
