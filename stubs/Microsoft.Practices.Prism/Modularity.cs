// Stand-in for Prism 4's modularity: the contract that a host calls to initialize a module.
namespace Microsoft.Practices.Prism.Modularity
{
    public interface IModule
    {
        void Initialize();
    }
}
