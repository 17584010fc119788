/*
 * Wraps a Castle Windsor kernel built from XML configuration that ConfigResource reads from the
 * application's config file. One shared instance is created when the class is first used, so
 * configuration loads then, and Resolve<T> hands lookups to that kernel.
 */
namespace IOCDayTwo
{
    using System;
    using Castle.MicroKernel;
    using Castle.Windsor;
    using Castle.Windsor.Installer;
    using Castle.Core.Resource;
    using Castle.Windsor.Configuration.Interpreters;

    public class CastleContainer
    {
        /// <summary>
        /// Built by the static initializer, so configuration errors appear on first access to the
        /// class; the setter can swap in another container.
        /// </summary>
        private static CastleContainer instance = new CastleContainer();

        public static CastleContainer Instance
        {
            get { return instance; }
            set { instance = value; }
        }

        private IKernel kernel;

        public CastleContainer()
        {
            ConfigResource resource = new ConfigResource();
            XmlInterpreter interpreter = new XmlInterpreter(resource);
            WindsorContainer container = new  WindsorContainer(interpreter);
            kernel = container.Kernel;
        }

        public static void CreateKernel()
        {
        }

        #region Methods


        public T Resolve<T>()
        {
            // Throws if T has no registered component.
            return kernel.Resolve<T>();
        }

        private object Resolve(Type service)
        {
            return kernel.Resolve(service);
        }

        private object Resolve(string key)
        {
            return kernel.Resolve<object>(key);
        }
        /// <summary>
        /// Disposing the kernel also releases the components it tracks, so later Resolve calls on
        /// this instance are not usable.
        /// </summary>
        public void  Dispose()
        {
            kernel.Dispose();
        }

        #endregion
    }
}
