/*
 * View model for the disclaimer window. Its flag reads and writes the user's hide-on-startup
 * setting. Its OK command raises FinishEditingEvent, which the window handles by closing itself.
 */
namespace Valrozo.ecDeclare.Core.Wpf {
    using System;

    using Microsoft.Practices.Prism.Commands;

    using Valrozo.ecDeclare.Infrastructure;
    using Valrozo.Infrastructure;
    using Valrozo.Infrastructure.UI.Wpf;

    public class DisclaimerWindowViewModel : ViewModelBase {
        private IUserSessionBase userSession;

        public event EventHandler<EventArgs> FinishEditingEvent;

        public DisclaimerWindowViewModel(IUserSessionBase userSession) {
            if (userSession == null) {
                throw new ArgumentNullException("userSession", "userSession is null.");
            }

            this.userSession = userSession;

            this.OKCommand = new DelegateCommand<EmptyCommandParameter>(this.OKCommandOnExecute);
        }

        /// <summary>
        /// The flag is not stored here. It reads and writes the user settings directly, so the
        /// value survives later sessions.
        /// </summary>
        public bool HideDisclaimerOnApplicationStartup {
            get {
                return this.userSession.UserInfo.HideDisclaimerOnApplicationStartup;
            }

            // Each set saves the whole settings object to the settings path immediately, so
            // toggling the flag twice saves the file twice.
            set {
                this.userSession.UserInfo.HideDisclaimerOnApplicationStartup = value;
                this.userSession.UserInfo.Save(PathHelper.SettingsPath);
            }
        }

        /// <summary>
        /// Gets the OK command.
        /// </summary>
        /// <value>
        /// The OK command.
        /// </value>
        public DelegateCommand<EmptyCommandParameter> OKCommand {
            get;
            private set;
        }

        /// <summary>
        /// The delegate is copied before the null check, so a handler removed between the check and
        /// the call cannot cause a call on null.
        /// </summary>
        protected virtual void OnFinishEditingEvent(EventArgs e) {
            var handler = this.FinishEditingEvent;
            if (handler != null) {
                handler(this, e);
            }
        }

        /// <summary>
        /// The parameter is ignored. Executing OK only signals that editing is finished.
        /// </summary>
        private void OKCommandOnExecute(EmptyCommandParameter args) {
            this.OnFinishEditingEvent(EventArgs.Empty);
        }
    }
}
