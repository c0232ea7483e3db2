namespace Valrozo.Infrastructure
{
    using System.CodeDom.Compiler;
    using System.ComponentModel;
    using System.Diagnostics;
    using System.Globalization;
    using System.Resources;

    [GeneratedCode("System.Resources.Tools.StronglyTypedResourceBuilder", "2.0.0.0"), DebuggerNonUserCode]
    internal class CommandLineResource {
        private static ResourceManager resourceMan;
        private static CultureInfo resourceCulture;

        internal CommandLineResource() { }

        [EditorBrowsable(EditorBrowsableState.Advanced)]
        internal static ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    ResourceManager temp = new ResourceManager("Valrozo.Infrastructure.Source.Services.CommandLine.CommandLineResource", typeof(CommandLineResource).Assembly);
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

        internal static string InvalidValueMessage {
            get {
                return ResourceManager.GetString("InvalidValueMessage", resourceCulture);
            }
        }

        internal static string MissingArgumentMessage {
            get {
                return ResourceManager.GetString("MissingArgumentMessage", resourceCulture);
            }
        }

        internal static string MissingFileMessage {
            get {
                return ResourceManager.GetString("MissingFileMessage", resourceCulture);
            }
        }

        internal static string MissingValueMessage {
            get {
                return ResourceManager.GetString("MissingValueMessage", resourceCulture);
            }
        }
    }
}
