/*
 * Holds one Autofac container, built once by the static constructor; each read of Scope opens a
 * new lifetime scope.
 */
using Autofac;

namespace DorriDor
{
    public static class SSDIContainer
    {
        private static readonly IContainer Container;

        static SSDIContainer() => Container = new ContainerBuilder().RegisterDependencies().Build();

        public static ILifetimeScope Scope => Container.BeginLifetimeScope();
    }
}
