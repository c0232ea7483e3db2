/*
 * Registers the label repository, the label factory and two catalogue providers in a Unity
 * container, so that later resolutions of those interfaces get these concrete types. The
 * registration runs in the module constructor, as soon as the container builds the module, and
 * Initialize adds nothing. Each catalogue provider is built from one named resource set and a list
 * of XAML collection paths: one provider serves symbols and the other serves panel layouts.
 */
using Valrozo.LabelGen.Model;
using Microsoft.Practices.Prism.Modularity;
using Unity;
using Unity.Injection;
using Unity.Lifetime;
using Unity.Resolution;

namespace Valrozo.LabelGen.Infrastructure.Repositories
{
    public class InfrastructureRepositoriesModule : IModule
    {
        public InfrastructureRepositoriesModule(IUnityContainer container)
        {
            // No lifetime manager is given, so Unity creates a new repository and a new factory on
            // every resolve.
            container.RegisterType<ILabelDataRepository, LabelDataRepository>();
            container.RegisterType<ILabelFactory, LabelFactory>();
            // ContainerControlledLifetimeManager keeps one provider per container, so the symbol
            // collections live in a single shared instance. The outer object array makes the whole
            // CatalogusSource array one constructor argument. Passed alone, the covariant array
            // would be spread into separate parameters.
            container.RegisterType<ICatalogusProvider<SymbolInfo>, CatalogusProvider<SymbolInfo>>(
                new ContainerControlledLifetimeManager(),
                new InjectionConstructor(new object[]
                                             {
                                                 new CatalogusSource[]
                                                     {
                                                         new CatalogusSource("Valrozo.LabelGen.Resources", new[]
                                                                                  {
                                                                                      "Source.Symbols.MandatorySymbolsCollection.xaml",
                                                                                      "Source.Symbols.WarningSymbolsCollection.xaml",
                                                                                      "Source.Symbols.ProhibitionSymbolsCollection.xaml",
                                                                                      "Source.Symbols.GhsSymbolsCollection.xaml",
                                                                                  }) 
                                                     }
                                             }));
            // This follows the same pattern as the symbol provider, with the three layout
            // collections as its only source.
            container.RegisterType<ICatalogusProvider<LabelDefinition>, CatalogusProvider<LabelDefinition>>(
                new ContainerControlledLifetimeManager(),
                new InjectionConstructor(new object[]
                                             {
                                                 new CatalogusSource[]
                                                     {
                                                         new CatalogusSource("Valrozo.LabelGen.Resources", 
                                                             new[]
                                                                 {
                                                                     "Source.Layouts.SemiPanelsCollection.xaml", 
                                                                     "Source.Layouts.GhsPanelsCollection.xaml", 
                                                                     "Source.Layouts.PictogramOnlyPanelsCollection.xaml", 
                                                                 } ) 
                                                     }
                                             }));
        }

        public void Initialize() {}
    }
}
