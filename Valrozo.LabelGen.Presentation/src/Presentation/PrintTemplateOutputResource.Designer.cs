namespace Valrozo.LabelGen.Presentation {
    /// <summary>
    ///   A strongly-typed resource class, for looking up localized strings, etc.
    /// </summary>
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "4.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    internal class PrintTemplateOutputResource {

        private static global::System.Resources.ResourceManager resourceMan;

        private static global::System.Globalization.CultureInfo resourceCulture;

        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal PrintTemplateOutputResource() {
        }

        /// <summary>
        ///   Returns the cached ResourceManager instance used by this class.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    resourceMan = new global::System.Resources.ResourceManager("Valrozo.LabelGen.Presentation.PrintTemplateOutputResource", typeof(PrintTemplateOutputResource).Assembly);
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
        ///   Looks up a localized string similar to Center the label in its area.
        /// </summary>
        internal static string CenterLabelCaption {
            get {
                return ResourceManager.GetString("CenterLabelCaption", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Print template.
        /// </summary>
        internal static string HeaderCaption {
            get {
                return ResourceManager.GetString("HeaderCaption", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Labels.
        /// </summary>
        internal static string LabelsCaption {
            get {
                return ResourceManager.GetString("LabelsCaption", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Order {0} labels.
        /// </summary>
        internal static string OrderWebsiteURLCaption {
            get {
                return ResourceManager.GetString("OrderWebsiteURLCaption", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Print....
        /// </summary>
        internal static string PrintCommandCaption {
            get {
                return ResourceManager.GetString("PrintCommandCaption", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Quantity:.
        /// </summary>
        internal static string QuantityCaption {
            get {
                return ResourceManager.GetString("QuantityCaption", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Manage templates....
        /// </summary>
        internal static string ShowPrintTemplateManagerCommandCaption {
            get {
                return ResourceManager.GetString("ShowPrintTemplateManagerCommandCaption", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Start at column:.
        /// </summary>
        internal static string StartAtColumnCaption {
            get {
                return ResourceManager.GetString("StartAtColumnCaption", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Start at row:.
        /// </summary>
        internal static string StartRowCaption {
            get {
                return ResourceManager.GetString("StartRowCaption", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Print.
        /// </summary>
        internal static string TabCaption {
            get {
                return ResourceManager.GetString("TabCaption", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to {0} page{1}.
        /// </summary>
        internal static string TotalPagesFormatString {
            get {
                return ResourceManager.GetString("TotalPagesFormatString", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to s.
        /// </summary>
        internal static string TotalPagesMultiplePagesPostfix {
            get {
                return ResourceManager.GetString("TotalPagesMultiplePagesPostfix", resourceCulture);
            }
        }
    }
}
