// Stand-in for Prism (the composite application library), written from its callers: a module is
// built through the container and then initialized once.
namespace Microsoft.Practices.Prism.Modularity
{
    public interface IModule
    {
        void Initialize();
    }
}
