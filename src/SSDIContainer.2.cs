using Autofac;

namespace DorriDor
{
    /// <summary>
    ///     Dependency Injection Container
    /// </summary>
    public static class SSDIContainer
    {
        private static readonly IContainer Container;

        static SSDIContainer()
        {
            var builder = new ContainerBuilder();
            builder
                .RegisterDependencies();

            Container = builder.Build();
        }

        public static ILifetimeScope Scope => Container.BeginLifetimeScope();
    }
}
