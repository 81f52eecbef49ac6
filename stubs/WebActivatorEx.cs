// Stand-in for WebActivatorEx, which NuGet does not serve here.
using System;
using System.Reflection;
using System.Web.Compilation;

[assembly: System.Web.PreApplicationStartMethod(typeof(WebActivatorEx.PreApplicationStartMethodAttribute), "Run")]

namespace WebActivatorEx
{
    public class PreApplicationStartMethodAttribute : Attribute
    {
        private readonly MethodInfo method;

        public PreApplicationStartMethodAttribute(Type type, string methodName)
        {
            method = type.GetMethod(methodName);
        }

        public static void Run()
        {
            // Has no Order property; the library sorts start methods by it.
            foreach (Assembly assembly in BuildManager.GetReferencedAssemblies())
                foreach (var start in assembly.GetCustomAttributes<PreApplicationStartMethodAttribute>())
                    start.method.Invoke(null, null);
        }
    }
}
