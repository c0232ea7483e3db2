/*
 * Exposes the current project's fulfilled essential requirements and whether their tab should be
 * shown. The declaration is loaded from the repository at construction and again on every current
 * project change, and each load raises a change notification for all properties. After a project
 * change, it also listens to that project's cached declaration, so that a change of declaration
 * type refreshes the visibility flag.
 */
namespace Valrozo.ecDeclare.Core.Wpf {
    using System;
    using System.ComponentModel;

    using Valrozo.ecDeclare.Infrastructure;
    using Valrozo.ecDeclare.Model;
    using Valrozo.Infrastructure.UI.Wpf;

    /// <summary>
    /// Tab for the essential requirements. It reloads the declaration whenever the current project
    /// changes and is only shown for partly completed machinery declarations.
    /// </summary>
    public class EssentialRequirementsViewModel : ViewModelBase {
        private Declaration declaration;
        private IDeclarationRepository declarationRepository;

        public EssentialRequirementsViewModel(IUserSession userSession, IDeclarationRepository declarationRepository) {
            if (userSession == null) {
                throw new ArgumentNullException("userSession", "userSession is null.");
            }

            if (declarationRepository == null) {
                throw new ArgumentNullException("declarationRepository", "declarationRepository is null.");
            }

            this.declarationRepository = declarationRepository;
            this.LoadAndSetData();
            // The subscription is made after the first load. The constructor therefore never
            // attaches to a declaration's PropertyChanged; that only happens on a project change.
            userSession.CurrentProjectChanged += this.UserSession_CurrentProjectChanged;
        }

        public EssentialRequirementsCollection EssentialRequirementsCollection {
            get {
                // This is null while no declaration is loaded.
                return this.declaration == null ? null : this.declaration.FulfilledEssentialRequirements;
            }
        }

        public static string HeaderInfo {
            get {
                return Source.Views.DataInput.EssentialRequirements.EssentialRequirementsResource.TabHeader;
            }
        }

        /// <summary>
        /// False when no declaration is loaded or the declaration type is anything other than
        /// Machinery2006PartlyCompletedMachine (the essential requirements list of Annex II B).
        /// </summary>
        public bool ShowView {
            get {
                return this.declaration != null && this.declaration.DeclarationType == DeclarationType.Machinery2006PartlyCompletedMachine;
            }
        }

        private void Declaration_PropertyChanged(object sender, PropertyChangedEventArgs e) {
            // Only the declaration type affects ShowView, so changes to any other property of the
            // declaration are ignored.
            if (e.PropertyName == "DeclarationType") {
                this.NotifyPropertyChanged("ShowView");
            }
        }

        private void LoadAndSetData() {
            this.declaration = this.declarationRepository.GetDeclaration();

            // A null property name tells bindings that every property may have changed. This
            // covers the collection and ShowView in one notification.
            this.NotifyPropertyChanged(null);
        }

        private void UserSession_CurrentProjectChanged(object sender, CurrentProjectChangedEventArgs e) {
            this.LoadAndSetData();

            // With no project, or no cached declaration, no handler is attached and later type
            // changes go unnoticed until the next project change.
            if (e.Project != null && e.Project.CachedDeclaration != null) {
                e.Project.CachedDeclaration.PropertyChanged += this.Declaration_PropertyChanged;
            }
        }
    }
}
