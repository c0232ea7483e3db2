/*
 * Gathers five child view models into one object for the data input view to bind to. Each child
 * arrives through the constructor, is checked for null and is then exposed through a read-only
 * property. The object never replaces or reloads any child afterwards.
 */
namespace Valrozo.ecDeclare.Core.Wpf {
    using System;

    using Valrozo.ecDeclare.Infrastructure;
    using Valrozo.Infrastructure;
    using Microsoft.Practices.Prism.Regions;
    using Microsoft.Practices.Prism.ViewModel;

    public class DataInputViewModel : NotificationObject {
        /// <summary>
        /// Every argument must be non-null. The checks run in the order written below, so when
        /// several arguments are null, the exception names the first one checked, not the first in
        /// the parameter list.
        /// </summary>
        public DataInputViewModel(
            IUserSession userSession,
            IRegionManager regionManager,
            ProjectViewModel projectViewModel,
            ProductViewModel productViewModel,
            StakeholdersViewModel stakeholdersViewModel,
            TestDocumentsViewModel testDocumentsViewModel,
           EssentialRequirementsViewModel essentialRequirements) {
            if (userSession == null) {
                throw new ArgumentNullException("userSession", "userSession is null.");
            }

            if (regionManager == null) {
                throw new ArgumentNullException("regionManager", "regionManager is null.");
            }

            if (projectViewModel == null) {
                throw new ArgumentNullException("projectViewModel", "projectViewModel is null.");
            }

            if (productViewModel == null) {
                throw new ArgumentNullException("productViewModel", "productViewModel is null.");
            }

            if (stakeholdersViewModel == null) {
                throw new ArgumentNullException("stakeholdersViewModel", "stakeholdersViewModel is null.");
            }

            if (essentialRequirements == null) {
                throw new ArgumentNullException("essentialRequirements", "essentialRequirements is null.");
            }

            if (testDocumentsViewModel == null) {
                throw new ArgumentNullException("testDocumentsViewModel", "testDocumentsViewModel is null.");
            }

            // The children are assigned only after every check has passed.
            this.ProjectViewModel = projectViewModel;
            this.ProductViewModel = productViewModel;
            this.StakeholdersViewModel = stakeholdersViewModel;
            this.TestDocumentsViewModel = testDocumentsViewModel;
            this.EssentialRequirementsViewModel = essentialRequirements;
        }

        /// <summary>
        /// The setters are private and run only in the constructor, before any binding can read
        /// them. That is why these properties raise no change notification.
        /// </summary>
        public EssentialRequirementsViewModel EssentialRequirementsViewModel {
            get;
            private set;
        }

        public ProductViewModel ProductViewModel {
            get;
            private set;
        }

        public ProjectViewModel ProjectViewModel {
            get;
            private set;
        }

        public StakeholdersViewModel StakeholdersViewModel {
            get;
            private set;
        }

        public TestDocumentsViewModel TestDocumentsViewModel {
            get;
            private set;
        }
    }
}
