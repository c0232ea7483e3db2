/*
 * Registers the repository implementations with the Unity container so other modules can resolve
 * them through their interfaces. Registration runs in the constructor, after both arguments are
 * checked for null, so the mappings exist before Initialize is called.
 */
using System;
using Valrozo.ecDeclare.Infrastructure.Repositories;
using Valrozo.ecDeclare.Model;
using Microsoft.Practices.Prism.Modularity;
using Microsoft.Practices.Prism.Regions;
using Unity;
using Unity.Injection;
using Unity.Lifetime;
using Unity.Resolution;

namespace Valrozo.ecDeclare.Core.Wpf
{
	/// <summary>
	/// Defines Repositories module initializing and registration.
	/// </summary>
	public class RepositoriesModule : IModule
	{
		private readonly IUnityContainer container;
		private readonly IRegionManager regionManager;

		///<summary>
		/// Creates new instance of module.
		///</summary>
		/// <param name="container">The unity container.</param>
		/// <param name="regionManager">The region manager.</param>
		public RepositoriesModule(IUnityContainer container, IRegionManager regionManager)
		{
			if (container == null)
			{
				throw new ArgumentNullException("container", "container is null.");
			}

			if (regionManager == null)
			{
				throw new ArgumentNullException("regionManager", "regionManager is null.");
			}

			this.regionManager = regionManager;
			this.container = container;
			// Called only after both null checks pass, so the container is known to be non-null
			// here.
			RegisterServices(container);
		}

		/// <summary>
		/// Has no work to do, because the services were already registered in the constructor.
		/// </summary>
		public void Initialize()
		{
		}

		private static void RegisterServices(IUnityContainer container)
		{
			// No lifetime manager is given, so Unity's transient default applies and each resolve
			// builds a new repository.
			container.RegisterType<IDocumentRepository, DocumentRepository>();
			container.RegisterType<IDeclarationRepository, DeclarationRepository>();
			container.RegisterType<IStakeholderRepository, StakeholderRepository>();
		}
	}
}
