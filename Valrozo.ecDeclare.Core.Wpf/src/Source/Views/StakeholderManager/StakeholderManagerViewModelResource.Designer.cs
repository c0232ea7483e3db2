namespace Valrozo.ecDeclare.Core.Wpf.Source.Views.StakeholderManager {
    /// <summary>
    ///  Strongly typed resource. Needed for localization.
    /// </summary>
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "4.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    internal class StakeholderManagerViewModelResource {
        
        private static global::System.Resources.ResourceManager resourceMan;
        
        private static global::System.Globalization.CultureInfo resourceCulture;
        
        internal StakeholderManagerViewModelResource() {
        }

        /// <summary>
        ///   Returns the cached ResourceManager instance used by this class.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("Valrozo.ecDeclare.Core.Wpf.Source.Views.StakeholderManager.StakeholderManagerViewM" +
                            "odelResource", typeof(StakeholderManagerViewModelResource).Assembly);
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

        internal static string NameToolTipBody {
            get {
                return ResourceManager.GetString("NameToolTipBody", resourceCulture);
            }
        }
        
        internal static string NameToolTipHeader {
            get {
                return ResourceManager.GetString("NameToolTipHeader", resourceCulture);
            }
        }
        
        internal static string PositionToolTipBody {
            get {
                return ResourceManager.GetString("PositionToolTipBody", resourceCulture);
            }
        }
        
        internal static string PositionToolTipHeader {
            get {
                return ResourceManager.GetString("PositionToolTipHeader", resourceCulture);
            }
        }
    }
}
