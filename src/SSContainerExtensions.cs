/*
 * Registers the logging types and the order response assembler with an Autofac builder, and
 * returns the same builder so calls can chain.
 */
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

            // This is an open generic registration: resolving ISSOrderResponseAssembler<T> for any
            // T yields OrderResponseAssembler<T> with the same T.
            builder
                .RegisterGeneric(typeof(OrderResponseAssembler<>))
                .As(typeof(ISSOrderResponseAssembler<>));

            return builder;
        }
    }
}
