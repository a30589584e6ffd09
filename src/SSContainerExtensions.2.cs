using Autofac;

namespace DorriDor
{
    public static class SSContainerExtensions
    {
        public static ContainerBuilder RegisterDependencies(this ContainerBuilder builder)
        {
            builder.RegisterType<SSLoggerContext>().As<ISSLoggerContext>();
            builder.RegisterType<SSSerilogConfiguration>().As<ISSSimpleLogger>();
            builder.RegisterType<SSLoggerProperties>().As<ISSLoggerProperties>();
            builder.RegisterGeneric(typeof(OrderResponseAssembler<>))
                .As(typeof(ISSOrderResponseAssembler<>));
            return builder;
        }
    }
}
