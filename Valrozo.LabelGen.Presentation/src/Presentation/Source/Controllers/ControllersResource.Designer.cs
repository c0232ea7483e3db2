namespace Valrozo.LabelGen.Presentation.Source.Controllers {
    /// <summary>
    ///   A strongly-typed resource class, for looking up localized strings, etc.
    /// </summary>
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "4.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    internal class ControllersResource {

        private static global::System.Resources.ResourceManager resourceMan;

        private static global::System.Globalization.CultureInfo resourceCulture;

        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal ControllersResource() {
        }

        /// <summary>
        ///   Returns the cached ResourceManager instance used by this class.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    resourceMan = new global::System.Resources.ResourceManager("Valrozo.LabelGen.Presentation.Source.Controllers.ControllersResource", typeof(ControllersResource).Assembly);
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
        ///   Looks up a localized string similar to The file cannot be opened. It is missing, or no program is installed to open it..
        /// </summary>
        internal static string CantOpenFileMessage {
            get {
                return ResourceManager.GetString("CantOpenFileMessage", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Error.
        /// </summary>
        internal static string ErrorCaption {
            get {
                return ResourceManager.GetString("ErrorCaption", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to This label was made with an older version of LabelGen. It is saved in the new format under a new name, so the original file stays unchanged..
        /// </summary>
        internal static string ConvertionWarning {
            get {
                return ResourceManager.GetString("ConvertionWarning", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to (empty).
        /// </summary>
        internal static string Empty {
            get {
                return ResourceManager.GetString("Empty", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to The file '{0}' cannot be opened..
        /// </summary>
        internal static string FileCannotBeOpenedForUnknownReasons {
            get {
                return ResourceManager.GetString("FileCannotBeOpenedForUnknownReasons", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to The file '{0}' was made with a newer version of LabelGen and cannot be opened..
        /// </summary>
        internal static string FileCreatedWithNewerVersionOfThisApplication {
            get {
                return ResourceManager.GetString("FileCreatedWithNewerVersionOfThisApplication", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to The file '{0}' does not exist..
        /// </summary>
        internal static string FileDoesNotExistFormatString {
            get {
                return ResourceManager.GetString("FileDoesNotExistFormatString", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to The file '{0}' is not a valid LabelGen label..
        /// </summary>
        internal static string InvalidFileFormatMessage {
            get {
                return ResourceManager.GetString("InvalidFileFormatMessage", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to LabelGen.
        /// </summary>
        internal static string MessageCaption {
            get {
                return ResourceManager.GetString("MessageCaption", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to New label.
        /// </summary>
        internal static string NewProjectWindowsTitle {
            get {
                return ResourceManager.GetString("NewProjectWindowsTitle", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Save.
        /// </summary>
        internal static string SaveCaption {
            get {
                return ResourceManager.GetString("SaveCaption", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Do you want to save the changes to the label?.
        /// </summary>
        internal static string SaveChangesMessage {
            get {
                return ResourceManager.GetString("SaveChangesMessage", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Warning.
        /// </summary>
        internal static string WarningCaption {
            get {
                return ResourceManager.GetString("WarningCaption", resourceCulture);
            }
        }
    }
}
