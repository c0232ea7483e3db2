using System;
using Unity;
using Unity.Injection;
using Unity.Lifetime;
using Unity.Resolution;
using Valrozo.ecDeclare.Infrastructure;
using System.Reflection;

namespace Valrozo.ecDeclare.Core.Wpf
{
    public class AboutModel
    {
        public AboutModel(IUserSession userSession)
        {
            if (userSession == null)
            {
                throw new ArgumentNullException("userSession", "userSession is null.");
            }

            var entryAssembly = Assembly.GetEntryAssembly();
            var version = entryAssembly.GetName().Version;

            // In evaluation mode UserName and CompanyName stay null; only licensed sessions fill
            // them.
            if (userSession.UserInfo.IsEvaluating)
            {
                this.UsageMessage = AboutModelResource.Evaluation;
            }
            else
            {
                this.UsageMessage = AboutModelResource.Licensed;
                this.UserName = userSession.UserInfo.UserName;
                this.CompanyName = userSession.UserInfo.CompanyName;
            }

            this.Version = String.Format("{0} {1}.{2} (build {3})", entryAssembly.GetName().Name, version.Major, version.Minor, version.ToString());
            this.Copyright = (Attribute.GetCustomAttribute(entryAssembly, typeof(AssemblyCopyrightAttribute)) as AssemblyCopyrightAttribute).Copyright;
        }

        public string CompanyName { get; private set; }

        public string Copyright { get; private set; }

        public string UsageMessage { get; private set; }

        public string UserName { get; private set; }

        public string Version { get; private set; }
    }

}
