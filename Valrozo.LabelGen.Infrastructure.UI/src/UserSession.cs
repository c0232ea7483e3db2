using System;
using Valrozo.Infrastructure;
using Valrozo.LabelGen.Model;

namespace Valrozo.LabelGen.Infrastructure.UI
{
    /// <summary>
    /// Holds the user's information and the open project; raises CurrentProjectChanged, with the
    /// previous and the new project, whenever another project is assigned.
    /// </summary>
    public class UserSession : NotifyChangedBase, IUserSession
    {
        private Project currentProject;

        /// <summary>
        /// Initializes a new instance of the <see cref="UserSession"/> class.
        /// </summary>
        /// <param name="userInfo">The user information.</param>
        /// <exception cref="ArgumentNullException"><paramref name="userInfo"/> is null.</exception>
        public UserSession(UserInfo userInfo)
        {
            if (userInfo == null)
            {
                throw new ArgumentNullException("userInfo", "userInfo is null.");
            }

            this.UserInfo = userInfo;
        }

        /// <summary>
        /// Occurs when another project (or none) becomes the current one.
        /// </summary>
        public event EventHandler<CurrentProjectChangedEventArgs> CurrentProjectChanged;

        /// <summary>
        /// Gets the user information.
        /// </summary>
        public UserInfo UserInfo { get; private set; }

        /// <summary>
        /// Gets or sets the open project. Assigning the same project again raises nothing.
        /// </summary>
        public Project CurrentProject
        {
            get
            {
                return this.currentProject;
            }

            set
            {
                if (this.currentProject == value)
                {
                    return;
                }

                Project oldProject = this.currentProject;
                this.currentProject = value;
                EventHandler<CurrentProjectChangedEventArgs> handler = this.CurrentProjectChanged;
                if (handler != null)
                {
                    handler(this, new CurrentProjectChangedEventArgs(oldProject, value));
                }

                this.FirePropertyChanged("CurrentProject");
            }
        }
    }
}
