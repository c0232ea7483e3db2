/*
 * Keeps the user's current project and announces each change through two events, adding project
 * tracking on top of the inherited session base.
 */
namespace Valrozo.ecDeclare.Infrastructure
{
    using Valrozo.Infrastructure;
    using System;
    using System.ComponentModel;

    public class UserSession : UserSessionBase, IUserSession, IUserSessionBase
    {
        private Project currentProject;

        public event EventHandler<CurrentProjectChangedEventArgs> CurrentProjectChanged;

        /// <summary>
        /// Raised only through NotifyPropertyChanged in this class.
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged;

        public UserSession(UserInfo userInfo, string settingsPath) : 
            base(userInfo, settingsPath)
        {
        }

        protected void NotifyPropertyChanged(string propertyName)
        {
            this.OnPropertyChanged(new PropertyChangedEventArgs(propertyName));
        }

        protected virtual void OnCurrentProjectChangedRaised(CurrentProjectChangedEventArgs e)
        {
            this.CurrentProjectChanged?.Invoke(this, e);
        }

        protected void OnPropertyChanged(PropertyChangedEventArgs args)
        {
            this.PropertyChanged?.Invoke(this, args);
        }

        public Project CurrentProject
        {
            get
            {
                return this.currentProject;
            }
            set
            {
                // This is a reference comparison, since Project defines no equality; assigning the
                // same instance, or null when already null, raises nothing.
                if (this.currentProject == value)
                {
                    return;
                }
                this.currentProject = value;
                // CurrentProjectChanged fires before PropertyChanged, and its args carry the new
                // value, which is null when the project is cleared.
                this.OnCurrentProjectChangedRaised(new CurrentProjectChangedEventArgs(this.CurrentProject));
                this.NotifyPropertyChanged("CurrentProject");
            }
        }
    }
}
