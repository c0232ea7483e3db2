namespace Valrozo.Infrastructure.UI
{
    using System.CodeDom.Compiler;
    using System.ComponentModel;
    using System.Diagnostics;
    using System.Globalization;
    using System.Resources;

    [GeneratedCode("System.Resources.Tools.StronglyTypedResourceBuilder", "2.0.0.0"), DebuggerNonUserCode]
    internal class LicensingResource {
        private static ResourceManager resourceMan;
        private static CultureInfo resourceCulture;

        internal LicensingResource() { }

        [EditorBrowsable(EditorBrowsableState.Advanced)]
        internal static ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    ResourceManager temp = new ResourceManager("Valrozo.Infrastructure.UI.Source.Licensing.LicensingResource", typeof(LicensingResource).Assembly);
                    resourceMan = temp;
                }
                return resourceMan;
            }
        }

        [EditorBrowsable(EditorBrowsableState.Advanced)]
        internal static CultureInfo Culture {
            get {
                return resourceCulture;
            }
            set {
                resourceCulture = value;
            }
        }

        internal static string CantDeleteFileMessage {
            get {
                return ResourceManager.GetString("CantDeleteFileMessage", resourceCulture);
            }
        }

        internal static string CompanyOwnerNameDifferFromLicenseMessage {
            get {
                return ResourceManager.GetString("CompanyOwnerNameDifferFromLicenseMessage", resourceCulture);
            }
        }

        internal static string DayOfEvaluationMessage {
            get {
                return ResourceManager.GetString("DayOfEvaluationMessage", resourceCulture);
            }
        }

        internal static string EvaluationMessage {
            get {
                return ResourceManager.GetString("EvaluationMessage", resourceCulture);
            }
        }

        internal static string EvaluationMessageInstructions {
            get {
                return ResourceManager.GetString("EvaluationMessageInstructions", resourceCulture);
            }
        }

        internal static string ExpiredEvaluationMessage {
            get {
                return ResourceManager.GetString("ExpiredEvaluationMessage", resourceCulture);
            }
        }

        internal static string InCorrectDataMessage {
            get {
                return ResourceManager.GetString("InCorrectDataMessage", resourceCulture);
            }
        }

        internal static string IndeterminedEvaluationPeriodMessage {
            get {
                return ResourceManager.GetString("IndeterminedEvaluationPeriodMessage", resourceCulture);
            }
        }

        internal static string InvalidLicense {
            get {
                return ResourceManager.GetString("InvalidLicense", resourceCulture);
            }
        }

        internal static string InvalidLicenseKeyMessage {
            get {
                return ResourceManager.GetString("InvalidLicenseKeyMessage", resourceCulture);
            }
        }

        internal static string MissingFieldsMessage {
            get {
                return ResourceManager.GetString("MissingFieldsMessage", resourceCulture);
            }
        }

        internal static string RegistrationFailureMessage {
            get {
                return ResourceManager.GetString("RegistrationFailureMessage", resourceCulture);
            }
        }
    }
}
