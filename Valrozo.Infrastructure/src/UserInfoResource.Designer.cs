namespace Valrozo.Infrastructure
{
    using System.CodeDom.Compiler;
    using System.ComponentModel;
    using System.Diagnostics;
    using System.Globalization;
    using System.Resources;

    [GeneratedCode("System.Resources.Tools.StronglyTypedResourceBuilder", "2.0.0.0"), DebuggerNonUserCode]
    internal class UserInfoResource {
        private static ResourceManager resourceMan;
        private static CultureInfo resourceCulture;

        internal UserInfoResource() { }

        [EditorBrowsable(EditorBrowsableState.Advanced)]
        internal static ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    ResourceManager temp = new ResourceManager("Valrozo.Infrastructure.Source.UserSession.UserInfoResource", typeof(UserInfoResource).Assembly);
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

        internal static string CannotLoadSettingsMessage {
            get {
                return ResourceManager.GetString("CannotLoadSettingsMessage", resourceCulture);
            }
        }

        internal static string CannotSaveSettingsMessage {
            get {
                return ResourceManager.GetString("CannotSaveSettingsMessage", resourceCulture);
            }
        }

        internal static string ErrorMessageCaption {
            get {
                return ResourceManager.GetString("ErrorMessageCaption", resourceCulture);
            }
        }
    }
}
