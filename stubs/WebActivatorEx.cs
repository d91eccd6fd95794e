// Stand-in for WebActivatorEx, which no registry here serves: System.Web's own
// PreApplicationStartMethod runs the start methods that its attributes name on this assembly,
// and the shutdown methods run when the application's domain is unloaded.
using System;
using System.Linq;

[assembly: System.Web.PreApplicationStartMethod(typeof(WebActivatorEx.ActivationManager), "Run")]

namespace WebActivatorEx
{
    [AttributeUsage(AttributeTargets.Assembly, AllowMultiple = true)]
    public class PreApplicationStartMethodAttribute : Attribute
    {
        public PreApplicationStartMethodAttribute(Type type, string methodName)
        {
            Run = () => type.GetMethod(methodName).Invoke(null, null);
        }

        public Action Run { get; private set; }
    }

    [AttributeUsage(AttributeTargets.Assembly, AllowMultiple = true)]
    public class ApplicationShutdownMethodAttribute : PreApplicationStartMethodAttribute
    {
        public ApplicationShutdownMethodAttribute(Type type, string methodName) : base(type, methodName)
        {
        }
    }

    public static class ActivationManager
    {
        public static void Run()
        {
            var attributes = typeof(ActivationManager).Assembly.GetCustomAttributes(typeof(PreApplicationStartMethodAttribute), false);
            foreach (PreApplicationStartMethodAttribute start in attributes.Where(a => !(a is ApplicationShutdownMethodAttribute)))
                start.Run();
            AppDomain.CurrentDomain.DomainUnload += delegate
            {
                foreach (ApplicationShutdownMethodAttribute stop in attributes.OfType<ApplicationShutdownMethodAttribute>())
                    stop.Run();
            };
        }
    }
}
