namespace Valrozo.Infrastructure
{
    using System.CodeDom.Compiler;
    using System.ComponentModel;
    using System.Diagnostics;
    using System.Globalization;
    using System.Resources;

    [GeneratedCode("System.Resources.Tools.StronglyTypedResourceBuilder", "2.0.0.0"), DebuggerNonUserCode]
    internal class ProjectFileVersionResource {
        private static ResourceManager resourceMan;
        private static CultureInfo resourceCulture;

        internal ProjectFileVersionResource() { }

        [EditorBrowsable(EditorBrowsableState.Advanced)]
        internal static ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    ResourceManager temp = new ResourceManager("Valrozo.Infrastructure.ProjectFileVersionResource", typeof(ProjectFileVersionResource).Assembly);
                    resourceMan = temp;
                }
                return resourceMan;
            }
        }

        internal static string InvalidApplicationMessage {
            get {
                return ResourceManager.GetString("InvalidApplicationMessage", resourceCulture);
            }
        }

        internal static string SavedWithPreviousVersionMessage {
            get {
                return ResourceManager.GetString("SavedWithPreviousVersionMessage", resourceCulture);
            }
        }

        internal static string SavedWithNewerVersionMessage {
            get {
                return ResourceManager.GetString("SavedWithNewerVersionMessage", resourceCulture);
            }
        }
    }
}
