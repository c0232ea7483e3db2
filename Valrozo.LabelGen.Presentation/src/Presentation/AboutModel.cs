using System;
using System.Reflection;
using Valrozo.LabelGen.Infrastructure.UI;
using Valrozo.LabelGen.Presentation.Source.Forms.About;

namespace Valrozo.LabelGen.Presentation
{
  /// <summary>
  /// View Model for <see cref="About"/> class.
  /// </summary>
  public class AboutModel
  {
    /// <summary>
    /// Initializes a new instance of the <see cref="AboutModel"/> class.
    /// </summary>
    /// <param name="userSession">The User session.</param>
    /// <exception cref="ArgumentNullException"><paramref name="userSession"/> is null.</exception>
    public AboutModel(IUserSession userSession)
    {
      if (userSession == null)
      {
        throw new ArgumentNullException("userSession", "userSession is null.");
      }

      Assembly assembly = Assembly.GetEntryAssembly();
      Version version = assembly.GetName().Version;

      // Evaluation users get no user or company name; both stay null.
      if (userSession.UserInfo.IsEvaluating)
      {
        this.UsageMessage = AboutModelResource.EvaluationVersion;
      }
      else
      {
        this.UsageMessage = AboutModelResource.LicensedVersion;
        this.UserName = userSession.UserInfo.UserName;
        this.CompanyName = userSession.UserInfo.CompanyName;
      }

      this.Version = string.Format("{0} {1}.{2} (build {3})", assembly.GetName().Name, version.Major, version.Minor, version.ToString());
      this.Copyright = (Attribute.GetCustomAttribute(assembly, typeof(AssemblyCopyrightAttribute)) as AssemblyCopyrightAttribute).Copyright;
    }

    /// <summary>
    /// Gets the usage message.
    /// </summary>
    /// <value>
    /// The usage message.
    /// </value>
    public string UsageMessage { get; private set; }

    /// <summary>
    /// Gets the name of the copmany.
    /// </summary>
    /// <value>
    /// The name of the copmany.
    /// </value>
    public string CompanyName { get; private set; }

    /// <summary>
    /// Gets the copyright.
    /// </summary>
    /// <value>
    /// The copyright.
    /// </value>
    public string Copyright { get; private set; }

    /// <summary>
    /// Gets the name of the user.
    /// </summary>
    /// <value>
    /// The name of the user.
    /// </value>
    public string UserName { get; private set; }

    /// <summary>
    /// Gets the version.
    /// </summary>
    /// <value>
    /// The version.
    /// </value>
    public string Version { get; private set; }
  }
}
