namespace Valrozo.ecDeclare.Infrastructure.UI {
    /// <summary>
    ///   A strongly-typed resource class, for looking up localized strings, etc.
    /// </summary>
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "4.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    internal class ProjectControllerResource {
        
        private static global::System.Resources.ResourceManager resourceMan;
        
        private static global::System.Globalization.CultureInfo resourceCulture;
        
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal ProjectControllerResource() {
        }
        
        /// <summary>
        ///   Returns the cached ResourceManager instance used by this class.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("Valrozo.ecDeclare.Infrastructure.UI.Wpf.Source.Controllers.ProjectControllerResource", typeof(ProjectControllerResource).Assembly);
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
        ///   Looks up a localized string similar to ecDeclare.
        /// </summary>
        internal static string ApplicationName {
            get {
                return ResourceManager.GetString("ApplicationName", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to The file '{0}' cannot be opened. {1}.
        /// </summary>
        internal static string CannotOpenFileMessage {
            get {
                return ResourceManager.GetString("CannotOpenFileMessage", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to The file '{0}' cannot be saved..
        /// </summary>
        internal static string CannotSaveFileMessage {
            get {
                return ResourceManager.GetString("CannotSaveFileMessage", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Do you want to save the current declaration before it is closed?.
        /// </summary>
        internal static string CloseDocumentConfirmationMessage {
            get {
                return ResourceManager.GetString("CloseDocumentConfirmationMessage", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Export is not available in evaluation mode. Please register ecDeclare to export declarations..
        /// </summary>
        internal static string ExportNotAvailableInEvaluationMode {
            get {
                return ResourceManager.GetString("ExportNotAvailableInEvaluationMode", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to The file contains errors..
        /// </summary>
        internal static string FileContainsErrors {
            get {
                return ResourceManager.GetString("FileContainsErrors", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to The file has an invalid format or contains errors..
        /// </summary>
        internal static string InvalidFormatOrErrors {
            get {
                return ResourceManager.GetString("InvalidFormatOrErrors", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to New declaration.
        /// </summary>
        internal static string TemporaryNameForNewFile {
            get {
                return ResourceManager.GetString("TemporaryNameForNewFile", resourceCulture);
            }
        }
    }
}
