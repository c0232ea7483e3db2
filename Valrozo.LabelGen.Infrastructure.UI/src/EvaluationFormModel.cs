using Infralution.Licensing;
using Microsoft.Practices.Composite.Presentation.Commands;
using System;
using System.Diagnostics;
using Microsoft.Practices.Composite.Presentation.Events;

namespace Valrozo.LabelGen.Infrastructure.UI
{
    /// <summary>
    /// viewmodel for the EvaluationForm
    /// </summary>
    public class EvaluationFormModel 
    {
        /// <summary>
        /// Event to raise when a dialog should be closed
        /// </summary>
        public event EventHandler<EventArgs> CloseDialogRequest;

        /// <summary>
        /// Initializes a new instance of the class.
        /// </summary>
        /// <param name="applicationName">Name of the application.</param>
        /// <param name="internetDomain">The internet domain.</param>
        /// <param name="evaluationMonitorKey">The evaluation monitor key.</param>
        /// <param name="canExpire">if set to <c>true</c> means that the application can expire, otherwise it runs unlimited.</param>
        /// <param name="evaluationPeriod">The evaluation period.</param>
        /// <param name="extendedEvaluationPeriod">The extended evaluation period.</param>
        /// <exception cref="T:System.ArgumentException">
        /// applicationName is null or empty. or
        /// evaluationMonitorkey is null or empty.
        /// </exception>
        public EvaluationFormModel(string applicationName, string internetDomain, string evaluationMonitorKey, bool canExpire, int evaluationPeriod, int extendedEvaluationPeriod)
        {
            // Application name, monitor key and internet domain are all required. None has a
            // default.
            if (string.IsNullOrEmpty(applicationName))
            {
                throw new ArgumentException("applicationName is null or empty.", "applicationName");
            }

            if (string.IsNullOrEmpty(evaluationMonitorKey))
            {
                throw new ArgumentException("evaluationMonitorKey is null or empty.", "evaluationMonitorKey");
            }

            if (string.IsNullOrEmpty(internetDomain))
            {
                throw new ArgumentException("internetDomain is null or empty.", "internetDomain");
            }

            // Defaults to exit, so closing the dialog without choosing a command ends the
            // application.
            RequiredAction = EvaluationFormResult.ExitApplication;
            ApplicationName = applicationName;
            InternetDomain = internetDomain;
            // A period of zero or less falls back to 30 days.
            EvaluationPeriod = evaluationPeriod <= 0 ? 30 : evaluationPeriod;
            // The extended period is never shorter than the base period. For example, 30 and 20
            // give 30 for both.
            ExtendedEvaluationPeriod = extendedEvaluationPeriod <= EvaluationPeriod ? EvaluationPeriod : extendedEvaluationPeriod;
            CanExpire = canExpire;
            // Registry-backed monitor keyed by evaluationMonitorKey. It supplies the first use
            // date, days in use and the invalid flag.
            EvaluationMonitor = new RegistryEvaluationMonitor(evaluationMonitorKey);

            // The application name fills placeholder {0} of the instructions text.
            EvaluationMessage = string.Format(Source.Licensing.LicensingResource.EvaluationMessageInstructions, ApplicationName);            

            // Must run after the periods, CanExpire and the monitor are set, because it reads them
            // all.
            CheckIfEvaluationCanBeContinued();
            // Created after the evaluation check. Every command here is always enabled.
            RegisterCommand = new DelegateCommand<EmptyCommandParameter>(OnRegisterCommandExecute, OnCanRegisterCommand);
            ExitCommand = new DelegateCommand<EmptyCommandParameter>(OnExitCommandExecute, OnCanExitCommand);
            ContinueEvaluationCommand = new DelegateCommand<EmptyCommandParameter>(OnContinueEvaluationCommandExecute, OnCanContinueEvaluationCommand);

            BuyCommand = new DelegateCommand<EmptyCommandParameter>(OnBuyCommandExecute);
            MoreInformationCommand = new DelegateCommand<EmptyCommandParameter>(OnMoreInformationCommandExecute);
        }

        /// <summary>
        /// Gets the internet domain.
        /// </summary>
        /// <value>
        /// The internet domain.
        /// </value>
        public string InternetDomain { get; private set; }

        /// <summary>
        /// Gets the name of the application.
        /// </summary>
        /// <value>The name of the application.</value>
        public string ApplicationName { get; private set; }

        /// <summary>
        /// Gets the buy now command.
        /// </summary>
        /// <value>The buy now command.</value>
        public DelegateCommand<EmptyCommandParameter> BuyCommand { get; private set; }

        /// <summary>
        /// Gets the more information command.
        /// </summary>
        /// <value>The more information command.</value>
        public DelegateCommand<EmptyCommandParameter> MoreInformationCommand { get; private set; }

        /// <summary>
        /// Gets a value indicating whether this instance can continue evaluation.
        /// </summary>
        /// <value>
        ///   <c>true</c> if this instance can continue evaluation; otherwise, <c>false</c>.
        /// </value>
        public bool CanContinueEvaluation { get; private set; }

        /// <summary>
        /// Gets a value indicating whether this instance can expire.
        /// </summary>
        /// <value><c>true</c> if this instance can expire; otherwise, <c>false</c>.</value>
        public bool CanExpire { get; private set; }

        /// <summary>
        /// Gets the continue evaluation command.
        /// </summary>
        /// <value>The continue evaluation command.</value>
        public DelegateCommand<EmptyCommandParameter> ContinueEvaluationCommand { get; private set; }

        /// <summary>
        /// Gets the days left in evaluation period.
        /// </summary>
        /// <value>The days left in evaluation period.</value>
        public int DaysLeftInEvaluationPeriod
        {
            get 
            {
                // No monitor or an invalid one reports no days left.
                if (EvaluationMonitor == null || EvaluationMonitor.Invalid)
                {
                    return 0;
                }

                // Clamped at zero. For example, a period of 30 with 12 days in use gives 18, and
                // with 35 days gives 0.
                return EvaluationMonitor.DaysInUse >= EvaluationPeriod ? 0 : (EvaluationPeriod - EvaluationMonitor.DaysInUse);
            }
        }

        /// <summary>
        /// Gets the days left in extended evaluation period.
        /// </summary>
        /// <value>The days left in extended evaluation period.</value>
        public int DaysLeftInExtendedEvaluationPeriod
        {
            get
            {
                // No monitor or an invalid one reports no days left.
                if (EvaluationMonitor == null || EvaluationMonitor.Invalid)
                {
                    return 0;
                }

                // Same clamp against the extended period. For example, 60 with 45 days in use
                // gives 15.
                return EvaluationMonitor.DaysInUse >= ExtendedEvaluationPeriod ? 0 : (ExtendedEvaluationPeriod - EvaluationMonitor.DaysInUse);
            }
        }

        /// <summary>
        /// Gets the evaluation message.
        /// </summary>
        /// <value>The evaluation message.</value>
        public string EvaluationMessage { get; private set; }

        /// <summary>
        /// Gets the evaluation monitor.
        /// </summary>
        /// <value>The evaluation monitor.</value>
        public EvaluationMonitor EvaluationMonitor { get; private set; }

        /// <summary>
        /// Gets the evaluation period.
        /// </summary>
        /// <value>The evaluation period.</value>
        public int EvaluationPeriod { get; private set; }

        /// <summary>
        /// Gets the evaluation period message.
        /// </summary>
        /// <value>The evaluation period message.</value>
        public string EvaluationPeriodMessage { get; private set; }

        /// <summary>
        /// Gets the exit command.
        /// </summary>
        /// <value>The exit command.</value>
        public DelegateCommand<EmptyCommandParameter> ExitCommand { get; private set; }

        /// <summary>
        /// The extended evaluation period.
        /// </summary>
        public int ExtendedEvaluationPeriod { get; private set; }

        /// <summary>
        /// Gets the register now command.
        /// </summary>
        /// <value>The register now command.</value>
        public DelegateCommand<EmptyCommandParameter> RegisterCommand { get; private set; }

        /// <summary>
        /// Gets the required action.
        /// </summary>
        /// <value>The required action.</value>
        public EvaluationFormResult RequiredAction { get; private set; }

        /// <summary>
        /// Raises the <see cref="CloseDialogRequest" /> event.
        /// </summary>
        protected virtual void OnCloseDialogRequestRaised(EventArgs e)
        {
            // Copied to a local so a handler removed between the null check and the call is not
            // invoked on null.
            EventHandler<EventArgs> handler = CloseDialogRequest;
            if (handler != null)
            {
                handler(this, e);
            }
        }

        /// <summary>
        /// Checks the if evaluation can be continued.
        /// </summary>
        private void CheckIfEvaluationCanBeContinued()
        {
            // Starts as not continuable with the undetermined message. These values stay when
            // there is no monitor.
            CanContinueEvaluation = false;
            EvaluationPeriodMessage = Source.Licensing.LicensingResource.IndeterminedEvaluationPeriodMessage;

            if (EvaluationMonitor != null)
            {
                // When the evaluation cannot expire, continuing is always allowed, and the message
                // shows the first use date, days in use and application name.
                if (!CanExpire)
                {
                    CanContinueEvaluation = true;
                    EvaluationPeriodMessage = string.Format(
                        Source.Licensing.LicensingResource.EvaluationMessage, 
                        EvaluationMonitor.FirstUseDate,
                        EvaluationMonitor.DaysInUse,
                        ApplicationName);
                }
                else
                {
                    // Allows continuing up to and including the last day of the extended period.
                    // An invalid monitor always blocks continuing.
                    CanContinueEvaluation = EvaluationMonitor.DaysInUse <= ExtendedEvaluationPeriod && !EvaluationMonitor.Invalid;

                    // Checked first, because no days left in the extended period also means no
                    // days left in the base period.
                    if (DaysLeftInExtendedEvaluationPeriod == 0)
                    {
                        EvaluationPeriodMessage = Source.Licensing.LicensingResource.ExpiredEvaluationMessage;
                    }
                    else if (DaysLeftInEvaluationPeriod == 0)
                    {
                        EvaluationPeriodMessage = string.Format(Source.Licensing.LicensingResource.DayOfEvaluationMessage, EvaluationMonitor.DaysInUse, ExtendedEvaluationPeriod);
                    }
                    else
                    {
                        EvaluationPeriodMessage = string.Format(Source.Licensing.LicensingResource.DayOfEvaluationMessage, EvaluationMonitor.DaysInUse, ExtendedEvaluationPeriod);
                    }
                }
            }
        }

        #region Command handlers
        private void OnBuyCommandExecute(EmptyCommandParameter obj)
        {
            // Opens the purchase page in the default browser, with the application name appended
            // to the path.
            Process.Start("http://www.vendor.example/AppHub/purchase/" + ApplicationName);
        }

        /// <summary>
        /// Called when the user wants more information.
        /// </summary>
        /// <param name="obj">The obj.</param>
        private void OnMoreInformationCommandExecute(EmptyCommandParameter obj)
        {
            Process.Start("http://www." + InternetDomain);
        }

        /// <summary>
        /// Determines whether this instance can continue evaluation command execute.
        /// </summary>
        /// <param name="arg">The arg.</param>
        /// <returns></returns>
        private bool OnCanContinueEvaluationCommand(EmptyCommandParameter arg)
        {
            return true;
        }

        /// <summary>
        ///  Determines whether this instance can exit command execute.
        /// </summary>
        /// <param name="arg">The arg.</param>
        /// <returns></returns>
        private bool OnCanExitCommand(EmptyCommandParameter arg)
        {
            return true;
        }

        /// <summary>
        /// Called when [can register now command execute].
        /// </summary>
        /// <param name="arg">The arg.</param>
        /// <returns></returns>
        private bool OnCanRegisterCommand(EmptyCommandParameter arg)
        {
            return true;
        }

        /// <summary>
        /// Called when the continue evaluation  command executes.
        /// </summary>
        /// <param name="obj">The obj.</param>
        private void OnContinueEvaluationCommandExecute(EmptyCommandParameter obj)
        {
            // Set before raising the close request, so the view's ShowDialog returns this choice.
            RequiredAction = EvaluationFormResult.ContinueEvaluation;
            OnCloseDialogRequestRaised(EventArgs.Empty);
        }

        /// <summary>
        /// Called when the  exit command executes..
        /// </summary>
        private void OnExitCommandExecute(EmptyCommandParameter obj)
        {
            // Set before raising the close request, so the view's ShowDialog returns this choice.
            RequiredAction = EvaluationFormResult.ExitApplication;
            OnCloseDialogRequestRaised(EventArgs.Empty);
        }

        /// <summary>
        /// Called when the register  command executes.
        /// </summary>
        private void OnRegisterCommandExecute(EmptyCommandParameter obj)
        {
            // Set before raising the close request, so the view's ShowDialog returns this choice.
            RequiredAction = EvaluationFormResult.Register;
            OnCloseDialogRequestRaised(EventArgs.Empty);
        }
        #endregion Command handlers
    }
}
