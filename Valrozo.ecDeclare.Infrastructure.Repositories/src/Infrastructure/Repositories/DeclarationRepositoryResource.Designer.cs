namespace Valrozo.ecDeclare.Infrastructure.Repositories.Source.Repositories {
    /// <summary>
    ///   A strongly-typed resource class, for looking up localized strings, etc.
    /// </summary>
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "4.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    internal class DeclarationRepositoryResource {
        
        private static global::System.Resources.ResourceManager resourceMan;
        
        private static global::System.Globalization.CultureInfo resourceCulture;
        
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal DeclarationRepositoryResource() {
        }
        
        /// <summary>
        ///   Returns the cached ResourceManager instance used by this class.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("Valrozo.ecDeclare.Infrastructure.Repositories.Source.Repositories.DeclarationRepositoryResource", typeof(DeclarationRepositoryResource).Assembly);
                    resourceMan = temp;
                }
                return resourceMan;
            }
        }
        
        /// <summary>
        ///   Overrides the current thread's CurrentUICulture property for all
        ///   resource lookups using this strongly typed resource class.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Globalization.CultureInfo Culture {
            get {
                return resourceCulture;
            }
            set {
                resourceCulture = value;
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to The declaration data could not be read from the project file..
        /// </summary>
        internal static string ErrorWhileReadingDeclarationData {
            get {
                return ResourceManager.GetString("ErrorWhileReadingDeclarationData", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to The image could not be read..
        /// </summary>
        internal static string OpenSignatureImageError {
            get {
                return ResourceManager.GetString("OpenSignatureImageError", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to The image could not be saved in the project file..
        /// </summary>
        internal static string SignatureSaveError {
            get {
                return ResourceManager.GetString("SignatureSaveError", resourceCulture);
            }
        }
    }
}
