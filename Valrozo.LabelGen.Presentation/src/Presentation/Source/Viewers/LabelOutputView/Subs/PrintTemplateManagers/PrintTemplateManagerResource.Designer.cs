namespace Valrozo.LabelGen.Presentation.Source.Viewers.LabelOutputView.Subs.PrintTemplateManagers {
    /// <summary>
    ///   A strongly-typed resource class, for looking up localized strings, etc.
    /// </summary>
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "4.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    internal class PrintTemplateManagerResource {

        private static global::System.Resources.ResourceManager resourceMan;

        private static global::System.Globalization.CultureInfo resourceCulture;

        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal PrintTemplateManagerResource() {
        }

        /// <summary>
        ///   Returns the cached ResourceManager instance used by this class.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    resourceMan = new global::System.Resources.ResourceManager("Valrozo.LabelGen.Presentation.Source.Viewers.LabelOutputView.Subs.PrintTemplateManagers.PrintTemplateManagerResource", typeof(PrintTemplateManagerResource).Assembly);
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
        ///   Looks up a localized string similar to Cancel.
        /// </summary>
        internal static string CancelCommandCaption {
            get {
                return ResourceManager.GetString("CancelCommandCaption", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Delete.
        /// </summary>
        internal static string DeleteButtonText {
            get {
                return ResourceManager.GetString("DeleteButtonText", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Edit....
        /// </summary>
        internal static string EditButtonText {
            get {
                return ResourceManager.GetString("EditButtonText", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to New....
        /// </summary>
        internal static string NewButtonText {
            get {
                return ResourceManager.GetString("NewButtonText", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Restore defaults.
        /// </summary>
        internal static string RestoreButtonText {
            get {
                return ResourceManager.GetString("RestoreButtonText", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Restore defaults.
        /// </summary>
        internal static string RestoreToDefaultsConfirmationCaption {
            get {
                return ResourceManager.GetString("RestoreToDefaultsConfirmationCaption", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Replace all print templates by the default templates? Your own templates are lost..
        /// </summary>
        internal static string RestoreToDefaultsConfirmationText {
            get {
                return ResourceManager.GetString("RestoreToDefaultsConfirmationText", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Save.
        /// </summary>
        internal static string SaveCommandCaption {
            get {
                return ResourceManager.GetString("SaveCommandCaption", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Print templates.
        /// </summary>
        internal static string WindowsTitle {
            get {
                return ResourceManager.GetString("WindowsTitle", resourceCulture);
            }
        }
    }
}
