// Stand-in for Infralution.Localization.Wpf (a commercial library, not served): only the CultureManager
// member the programs call. Setting UICulture sets the UI culture that resources are read in.
using System.Globalization;
using System.Threading;

namespace Infralution.Localization.Wpf
{
    public static class CultureManager
    {
        public static CultureInfo UICulture
        {
            set
            {
                Thread.CurrentThread.CurrentUICulture = value;
                CultureInfo.DefaultThreadCurrentUICulture = value;
            }
        }
    }
}
