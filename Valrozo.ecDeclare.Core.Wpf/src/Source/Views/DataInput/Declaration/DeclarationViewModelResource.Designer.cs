namespace Valrozo.ecDeclare.Core.Wpf.Source.Views.DataInput.Declaration {
    /// <summary>
    ///  Strongly typed resource. Needed for localization.
    /// </summary>
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "4.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    internal class DeclarationViewModelResource {
        
        private static global::System.Resources.ResourceManager resourceMan;
        
        private static global::System.Globalization.CultureInfo resourceCulture;
        
        internal DeclarationViewModelResource() {
        }

        /// <summary>
        ///   Returns the cached ResourceManager instance used by this class.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("Valrozo.ecDeclare.Core.Wpf.Source.Views.DataInput.Declaration.DeclarationView" +
                            "ModelResource", typeof(DeclarationViewModelResource).Assembly);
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

        internal static string AuthorizedRepresentativeValue {
            get {
                return ResourceManager.GetString("AuthorizedRepresentativeValue", resourceCulture);
            }
        }
        
        internal static string AuthorizedRepresentativeValue1 {
            get {
                return ResourceManager.GetString("AuthorizedRepresentativeValue1", resourceCulture);
            }
        }
        
        internal static string BusinessLogoToolTipBody {
            get {
                return ResourceManager.GetString("BusinessLogoToolTipBody", resourceCulture);
            }
        }
        
        internal static string BusinessLogoToolTipHeader {
            get {
                return ResourceManager.GetString("BusinessLogoToolTipHeader", resourceCulture);
            }
        }
        
        internal static string Declaration {
            get {
                return ResourceManager.GetString("Declaration", resourceCulture);
            }
        }
        
        internal static string DeclarationTabHelpBody {
            get {
                return ResourceManager.GetString("DeclarationTabHelpBody", resourceCulture);
            }
        }
        
        internal static string DeclarationTabHelpHeader {
            get {
                return ResourceManager.GetString("DeclarationTabHelpHeader", resourceCulture);
            }
        }
        
        internal static string DeclarationTypeToolTipBody {
            get {
                return ResourceManager.GetString("DeclarationTypeToolTipBody", resourceCulture);
            }
        }
        
        internal static string DeclarationTypeToolTipHeader {
            get {
                return ResourceManager.GetString("DeclarationTypeToolTipHeader", resourceCulture);
            }
        }
        
        internal static string ImagesFilter {
            get {
                return ResourceManager.GetString("ImagesFilter", resourceCulture);
            }
        }
        
        internal static string Machinery2006IIAValue {
            get {
                return ResourceManager.GetString("Machinery2006IIAValue", resourceCulture);
            }
        }
        
        internal static string Machinery2006IIBValue {
            get {
                return ResourceManager.GetString("Machinery2006IIBValue", resourceCulture);
            }
        }
        
        internal static string ManufacturerValue {
            get {
                return ResourceManager.GetString("ManufacturerValue", resourceCulture);
            }
        }
        
        internal static string ManufacturerValue1 {
            get {
                return ResourceManager.GetString("ManufacturerValue1", resourceCulture);
            }
        }
        
        internal static string SignatureToolTipBody {
            get {
                return ResourceManager.GetString("SignatureToolTipBody", resourceCulture);
            }
        }
        
        internal static string SignatureToolTipHeader {
            get {
                return ResourceManager.GetString("SignatureToolTipHeader", resourceCulture);
            }
        }
        
        internal static string SignerToolTipBody {
            get {
                return ResourceManager.GetString("SignerToolTipBody", resourceCulture);
            }
        }
        
        internal static string SignerToolTipHeader {
            get {
                return ResourceManager.GetString("SignerToolTipHeader", resourceCulture);
            }
        }
        
        internal static string TechnicalfileToolTipBody {
            get {
                return ResourceManager.GetString("TechnicalfileToolTipBody", resourceCulture);
            }
        }
        
        internal static string TechnicalfileToolTipHeader {
            get {
                return ResourceManager.GetString("TechnicalfileToolTipHeader", resourceCulture);
            }
        }
        
        internal static string TechnicalResponsiblePersonValue {
            get {
                return ResourceManager.GetString("TechnicalResponsiblePersonValue", resourceCulture);
            }
        }
    }
}
