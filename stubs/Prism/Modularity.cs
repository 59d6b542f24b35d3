// A stand-in for Prism's module and container contracts (Prism is not served), written from the
// module in 192: a module registers its types with whatever container the host program hands in.
using System;

namespace Prism.Ioc
{
    public interface IContainerRegistry
    {
        IContainerRegistry Register<T>();

        IContainerRegistry Register<TFrom, TTo>() where TTo : TFrom;
    }

    public interface IContainerProvider
    {
    }

    public interface IContainerExtension : IContainerRegistry, IContainerProvider
    {
    }
}

namespace Prism.Modularity
{
    using Prism.Ioc;

    public interface IModule
    {
        void RegisterTypes(IContainerRegistry containerRegistry);

        void OnInitialized(IContainerExtension containerProvider);
    }

    [AttributeUsage(AttributeTargets.Class)]
    public sealed class ModuleAttribute : Attribute
    {
        public string ModuleName { get; set; }

        public bool OnDemand { get; set; }
    }
}

namespace Prism.Regions
{
    /// <summary>
    /// Named by the module in 192 through its using directive only.
    /// </summary>
    public interface IRegionManager
    {
    }
}
