namespace Valrozo.LabelGen.Presentation.Source.Viewers {
    /// <summary>
    ///   A strongly-typed resource class, for looking up localized strings, etc.
    /// </summary>
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "4.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    internal class ViewersResource {

        private static global::System.Resources.ResourceManager resourceMan;

        private static global::System.Globalization.CultureInfo resourceCulture;

        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal ViewersResource() {
        }

        /// <summary>
        ///   Returns the cached ResourceManager instance used by this class.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    resourceMan = new global::System.Resources.ResourceManager("Valrozo.LabelGen.Presentation.Source.Viewers.ViewersResource", typeof(ViewersResource).Assembly);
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
        ///   Looks up a localized string similar to LabelGen evaluation version.
        /// </summary>
        internal static string LabelgenEvaluatieCopanyname {
            get {
                return ResourceManager.GetString("LabelgenEvaluatieCopanyname", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to &lt; Design.
        /// </summary>
        internal static string LayoutBackwardText {
            get {
                return ResourceManager.GetString("LayoutBackwardText", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Design &gt;.
        /// </summary>
        internal static string LayoutForwardText {
            get {
                return ResourceManager.GetString("LayoutForwardText", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to &lt; Layout.
        /// </summary>
        internal static string NavigateBackwardText {
            get {
                return ResourceManager.GetString("NavigateBackwardText", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Output &gt;.
        /// </summary>
        internal static string NavigateForwardText {
            get {
                return ResourceManager.GetString("NavigateForwardText", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Step 2: design the label.
        /// </summary>
        internal static string ViewText {
            get {
                return ResourceManager.GetString("ViewText", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Step 1: choose a layout.
        /// </summary>
        internal static string ViewTextStep1 {
            get {
                return ResourceManager.GetString("ViewTextStep1", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Step 3: print or export the label.
        /// </summary>
        internal static string ViewTextStep3 {
            get {
                return ResourceManager.GetString("ViewTextStep3", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Change layout.
        /// </summary>
        internal static string WantToProcesCaption {
            get {
                return ResourceManager.GetString("WantToProcesCaption", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Do you want to choose another layout? Parts that the new layout holds keep their content..
        /// </summary>
        internal static string WantToProcesMessage {
            get {
                return ResourceManager.GetString("WantToProcesMessage", resourceCulture);
            }
        }
    }
}
