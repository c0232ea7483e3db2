namespace Valrozo.Infrastructure.UI
{
    using System;
    using System.Diagnostics;

    using Infralution.Licensing;

    using Valrozo.Infrastructure.UI.Wpf;
    using Microsoft.Practices.Prism.Commands;

    /// <summary>
    /// View model for the evaluation form.
    /// </summary>
    public class EvaluationFormModel
    {
        /// <summary>
        /// Occurs when the view should be closed.
        /// </summary>
        public event EventHandler<EventArgs> CloseDialogRequest;
        
        /// <summary>
        /// Reads the license settings once. The evaluation state is computed here and not refreshed
        /// while the instance lives.
        /// </summary>
        public EvaluationFormModel(ILicenseSettings licenseSettings)
        { 
            if (licenseSettings == null)
            {
                throw new ArgumentNullException("licenseSettings", "licenseSettings is null.");
            }

            // The monitor key is the only setting with no default; without it the evaluation state
            // cannot be read.
            if (string.IsNullOrEmpty(licenseSettings.EvaluationMonitorKey))
            {
                throw new ArgumentException("evaluationMonitorKey is null or empty.", "evaluationMonitorKey");
            }

            // Exit is the starting result, so closing the dialog without a command reads as a
            // request to quit.
            this.RequiredAction = EvaluationFormResult.ExitApplication;

            this.ApplicationName = string.IsNullOrEmpty(licenseSettings.ApplicationName) ? "?" : licenseSettings.ApplicationName;
            this.InternetDomain = string.IsNullOrEmpty(licenseSettings.InternetDomain) ? "?" : licenseSettings.InternetDomain;
            // A period of zero or less falls back to 30 days.
            this.EvaluationPeriod = licenseSettings.EvaluationPeriod > 0 ? licenseSettings.EvaluationPeriod : 30;
            // The extended period is never shorter than the base period. For example, settings of
            // 30 and 20 give 30 for both.
            this.ExtendedEvaluationPeriod = licenseSettings.ExtendedEvaluationPeriod > this.EvaluationPeriod ? licenseSettings.ExtendedEvaluationPeriod : this.EvaluationPeriod;
            this.CanExpire = licenseSettings.CanExpire;
            this.EvaluationMonitor = new RegistryEvaluationMonitor(licenseSettings.EvaluationMonitorKey);
            this.EvaluationMessage = string.Format(LicensingResource.EvaluationMessageInstructions, this.ApplicationName);
            // Must run after CanExpire, the periods and the monitor are set, because it reads all
            // of them.
            this.CheckIfEvaluationCanBeContinued();
            this.LogoPath = licenseSettings.LogoPath;

            this.RegisterCommand = new DelegateCommand<EmptyCommandParameter>(this.OnRegisterCommandExecute, OnCanRegisterCommand);
            this.ExitCommand = new DelegateCommand<EmptyCommandParameter>(this.OnExitCommandExecute, OnCanExitCommand);
            this.ContinueEvaluationCommand = new DelegateCommand<EmptyCommandParameter>(this.OnContinueEvaluationCommandExecute, this.OnCanContinueEvaluationCommand);
            this.BuyCommand = new DelegateCommand<EmptyCommandParameter>(this.OnBuyCommandExecute);
            this.MoreInformationCommand = new DelegateCommand<EmptyCommandParameter>(this.OnMoreInformationCommandExecute);
        }


        /// <summary>
        /// Gets the application name.
        /// </summary>
        /// <value>
        /// The application name.
        /// </value>
        public string ApplicationName
        {
            get;
            private set;
        }

        /// <summary>
        /// Gets the buy command.
        /// </summary>
        /// <value>
        /// The buy command.
        /// </value>
        public DelegateCommand<EmptyCommandParameter> BuyCommand
        {
            get;
            private set;
        }

        /// <summary>
        /// Gets a value indicating whether this instance can continue evaluation.
        /// </summary>
        /// <value>
        /// <c>true</c> if this instance can continue evaluation; otherwise, <c>false</c>.
        /// </value>
        public bool CanContinueEvaluation
        {
            get;
            private set;
        }

        /// <summary>
        /// Gets a value indicating whether this instance can expire.
        /// </summary>
        /// <value>
        /// <c>true</c> if this instance can expire; otherwise, <c>false</c>.
        /// </value>
        public bool CanExpire
        {
            get;
            private set;
        }

        /// <summary>
        /// Gets the continue evaluation command.
        /// </summary>
        /// <value>
        /// The continue evaluation command.
        /// </value>
        public DelegateCommand<EmptyCommandParameter> ContinueEvaluationCommand
        {
            get;
            private set;
        }

        /// <summary>
        /// Gets the days left in evaluation period.
        /// </summary>
        /// <value>
        /// The days left in evaluation period.
        /// </value>
        public int DaysLeftInEvaluationPeriod
        {
            get
            {
                // An invalid or absent monitor reports no days left.
                if (this.EvaluationMonitor == null || this.EvaluationMonitor.Invalid)
                {
                    return 0;
                }

                // Never negative: 35 days in use with a 30-day period gives 0, and 12 days gives
                // 18.
                if (this.EvaluationMonitor.DaysInUse >= this.EvaluationPeriod)
                {
                    return 0;
                }

                return this.EvaluationPeriod - this.EvaluationMonitor.DaysInUse;
            }
        }

        /// <summary>
        /// Gets the days left in extended evaluation period.
        /// </summary>
        /// <value>
        /// The days left in extended evaluation period.
        /// </value>
        public int DaysLeftInExtendedEvaluationPeriod
        {
            get
            {
                if (this.EvaluationMonitor == null || this.EvaluationMonitor.Invalid)
                {
                    return 0;
                }

                // Same rule against the extended period: 40 days in use with a 45-day extension
                // gives 5.
                if (this.EvaluationMonitor.DaysInUse >= this.ExtendedEvaluationPeriod)
                {
                    return 0;
                }

                return this.ExtendedEvaluationPeriod - this.EvaluationMonitor.DaysInUse;
            }
        }

        /// <summary>
        /// Gets the evaluation message.
        /// </summary>
        /// <value>
        /// The evaluation message.
        /// </value>
        public string EvaluationMessage
        {
            get;
            private set;
        }

        /// <summary>
        /// Gets the evaluation monitor.
        /// </summary>
        /// <value>
        /// The evaluation monitor.
        /// </value>
        internal EvaluationMonitor EvaluationMonitor
        {
            get;
            private set;
        }

        /// <summary>
        /// Gets the evaluation period.
        /// </summary>
        /// <value>
        /// The evaluation period.
        /// </value>
        public int EvaluationPeriod
        {
            get;
            private set;
        }
        
        /// <summary>
        /// Gets the eval period message.
        /// </summary>
        /// <value>
        /// The eval period message.
        /// </value>
        public string EvaluationPeriodMessage
        {
            get;
            private set;
        }

        /// <summary>
        /// Gets the extended evaluation period.
        /// </summary>
        /// <value>
        /// The extended evaluation period.
        /// </value>
        public int ExtendedEvaluationPeriod
        {
            get;
            private set;
        }

        /// <summary>
        /// Gets the internet domain.
        /// </summary>
        /// <value>
        /// The internet domain.
        /// </value>
        public string InternetDomain
        {
            get;
            private set;
        }

        /// <summary>
        /// Gets the logo path.
        /// </summary>
        /// <value>
        /// The logo path.
        /// </value>
        public string LogoPath
        {
            get;
            private set;
        }

        /// <summary>
        /// Gets the more information command.
        /// </summary>
        /// <value>
        /// The more information command.
        /// </value>
        public DelegateCommand<EmptyCommandParameter> MoreInformationCommand
        {
            get;
            private set;
        }

        /// <summary>
        /// Gets the register command.
        /// </summary>
        /// <value>
        /// The register command.
        /// </value>
        public DelegateCommand<EmptyCommandParameter> RegisterCommand
        {
            get;
            private set;
        }

        /// <summary>
        /// Gets the required action.
        /// 
        /// If set to <see cref="EvaluationFormResult.ExitApplication"/>, the application should exit.
        /// If set to <see cref="EvaluationFormResult.Register"/>, the save license screen should be displayed.
        /// If set to <see cref="EvaluationFormResult.ContinueEvaluation"/>, the application should continue freely, new days are added to the evaluation period.
        /// 
        /// </summary>
        /// <value>
        /// The required action.
        /// </value>
        public EvaluationFormResult RequiredAction
        {
            get;
            private set;
        }

        /// <summary>
        /// Exit application.
        /// </summary>
        public DelegateCommand<EmptyCommandParameter> ExitCommand
        {
            get;
            private set;
        }

        /// <summary>
        /// Asks the view to close; RequiredAction is set before this is raised so handlers can read
        /// it.
        /// </summary>
        protected virtual void OnCloseDialogRequestRaised(EventArgs e)
        {
            EventHandler<EventArgs> handler = this.CloseDialogRequest;
            if (handler != null)
            {
                handler(this, e);
            }
        }

        #region Command handlers

        /// <summary>
        /// Called when the contiue evaluation command can execute.
        /// </summary>
        /// <param name="arg">The arg.</param>
        private bool OnCanContinueEvaluationCommand(EmptyCommandParameter arg)
        {
            return true;
        }

        /// <summary>
        /// Determines whether the exit command can execute.
        /// </summary>
        /// <param name="obj"></param>
        /// <returns>
        /// Always true.
        /// </returns>
        private static bool OnCanExitCommand(EmptyCommandParameter obj)
        {
            return true;
        }

        /// <summary>
        /// Determines whether the register command can execute.
        /// </summary>
        /// <param name="obj"></param>
        /// <returns>
        /// Always true.
        /// </returns>
        private static bool OnCanRegisterCommand(EmptyCommandParameter obj)
        {
            return true;
        }

        /// <summary>
        /// Determines whether the evaluation can be continued and sets the evaluation period message.
        /// </summary>
        private void CheckIfEvaluationCanBeContinued()
        {
            // Starts from "cannot continue" with the indeterminate message, which remains when
            // there is no monitor.
            this.CanContinueEvaluation = false;
            this.EvaluationPeriodMessage = LicensingResource.IndeterminedEvaluationPeriodMessage;

            if (this.EvaluationMonitor != null)
            {
                // A non-expiring evaluation can always continue, and its message shows the
                // first-use date and days in use.
                if (!this.CanExpire)
                {
                    this.CanContinueEvaluation = true;
                    this.EvaluationPeriodMessage = string.Format(
                        LicensingResource.EvaluationMessage,
                        this.EvaluationMonitor.FirstUseDate,
                        this.EvaluationMonitor.DaysInUse,
                        this.ApplicationName);
                }
                else
                {
                    // Continuing is allowed up to and including the last extended day, as long as
                    // the monitor is valid. With 45 extended days, day 45 is allowed and day 46 is
                    // not.
                    this.CanContinueEvaluation = this.EvaluationMonitor.DaysInUse <= this.ExtendedEvaluationPeriod && !this.EvaluationMonitor.Invalid;

                    // Checked first, so an invalid monitor, whose days-left values are always 0,
                    // also gets the expired message.
                    if (this.DaysLeftInExtendedEvaluationPeriod == 0)
                    {
                        this.EvaluationPeriodMessage = LicensingResource.ExpiredEvaluationMessage;
                    }
                    else if (this.DaysLeftInEvaluationPeriod == 0)
                    {
                        this.EvaluationPeriodMessage = string.Format(LicensingResource.DayOfEvaluationMessage, this.EvaluationMonitor.DaysInUse, this.ExtendedEvaluationPeriod);
                    }
                    else
                    {
                        this.EvaluationPeriodMessage = string.Format(LicensingResource.DayOfEvaluationMessage, this.EvaluationMonitor.DaysInUse, this.ExtendedEvaluationPeriod);
                    }
                }
            }
        }

        /// <summary>
        /// Called when the buy command executes.
        /// </summary>
        /// <param name="obj">The obj.</param>
        private void OnBuyCommandExecute(EmptyCommandParameter obj)
        {
            // The application name is inserted into the purchase link as it is, without encoding.
            Process.Start(string.Format("http://www.vendor.example/AppHub/purchase/{0}", this.ApplicationName));
        }

        /// <summary>
        /// Called when the continue evaluation command executes.
        /// </summary>
        /// <param name="obj">The obj.</param>
        private void OnContinueEvaluationCommandExecute(EmptyCommandParameter obj)
        {
            // Continue is always enabled here; whether evaluation may go on is given by
            // CanContinueEvaluation, not by the command.
            this.RequiredAction = EvaluationFormResult.ContinueEvaluation;
            this.OnCloseDialogRequestRaised(EventArgs.Empty);
        }

        /// <summary>
        /// Called when the exit command executes.
        /// </summary>
        /// <param name="obj">The obj.</param>
        private void OnExitCommandExecute(EmptyCommandParameter obj)
        {
            this.RequiredAction = EvaluationFormResult.ExitApplication;
            this.OnCloseDialogRequestRaised(EventArgs.Empty);
        }

        /// <summary>
        /// Called when the more information command executes.
        /// </summary>
        /// <param name="obj">The obj.</param>
        private void OnMoreInformationCommandExecute(EmptyCommandParameter obj)
        {
            Process.Start(string.Format("http://www.{0}", this.InternetDomain));
        }

        /// <summary>
        /// Called when the register command executes.
        /// </summary>
        /// <param name="obj">The obj.</param>
        private void OnRegisterCommandExecute(EmptyCommandParameter obj)
        {
            this.RequiredAction = EvaluationFormResult.Register;
            this.OnCloseDialogRequestRaised(EventArgs.Empty);
        }

        #endregion
    }
}
