namespace Valrozo.ecDeclare.Infrastructure
{
    using System;
    using Valrozo.Infrastructure;

    /// <summary>
    /// A base class for user sessions.
    /// </summary>
    public class UserSessionBase: IUserSessionBase
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="UserSessionBase"/> class.
        /// </summary>
        /// <param name="userInfo">User info information.</param>
        /// <param name="settingsPath">Path where user-settings file is saved to/loaded from.</param>
        public UserSessionBase(UserInfo userInfo, string settingsPath)
        {
            if (userInfo == null)
            {
                throw new ArgumentNullException("userInfo", "userInfo is null.");
            }
            // Assigned before Load, so the property is set before the settings are read.
            this.UserInfo = userInfo;
            // Settings are loaded in the constructor, so a session exists only after Load has run.
            // settingsPath is passed on unchecked.
            this.UserInfo.Load(settingsPath);
        }

        /// <summary>
        /// Gets user info entity.
        /// </summary>
        public UserInfo UserInfo { get; private set; }
    }
}
