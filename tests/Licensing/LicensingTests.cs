/*
 * Tests the licensing screens against a per-user registry key and a temporary folder, both unique
 * to each test instance and removed in Dispose. The evaluation tests write a FirstUse value under
 * the generated monitor key before building EvaluationFormModel, so the model works from the day
 * the test chose. The registration test checks that an unaccepted key is refused and that no
 * licence file appears. The language test saves a GUI language choice and then builds a new
 * session to see that choice applied to the UI culture.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using Microsoft.Practices.Prism.Events;
using Microsoft.Win32;
using Unity;
using Valrozo.ecDeclare.Infrastructure;
using Valrozo.Infrastructure;
using Valrozo.Infrastructure.UI;
using Valrozo.Infrastructure.UI.Wpf;
using Valrozo.Tests.EcDeclare;
using Xunit;

namespace Valrozo.Tests.Licensing
{
    public class LicensingTests : IDisposable
    {
        /// <summary>
        /// A new GUID in the key name keeps test instances from sharing or overwriting each other's
        /// evaluation records.
        /// </summary>
        private readonly string monitorKey = "Valrozo.Tests." + Guid.NewGuid().ToString("N");
        private readonly string folder = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N"));

        public LicensingTests()
        {
            Directory.CreateDirectory(folder);
        }

        public void Dispose()
        {
            // Passing false stops DeleteSubKeyTree from throwing when a test never created the
            // key.
            Registry.CurrentUser.DeleteSubKeyTree(@"Software\" + monitorKey, false);
            // The recursive delete also removes the settings and licence files written into the
            // folder.
            Directory.Delete(folder, true);
        }

        [Fact]
        public void EvaluationDaysLeftAndContinuingFollowTheRecordedFirstUse()
        {
            // Day 40: the 30-day period is over, 5 days of the 45-day extension are left.
            EvaluationFormModel model = CreateEvaluationModelAtDay(40);
            Assert.Equal(0, model.DaysLeftInEvaluationPeriod);
            Assert.Equal(5, model.DaysLeftInExtendedEvaluationPeriod);
            Assert.True(model.CanContinueEvaluation);

            // The day after the extension the evaluation cannot go on.
            Registry.CurrentUser.DeleteSubKeyTree(@"Software\" + monitorKey);
            Assert.False(CreateEvaluationModelAtDay(46).CanContinueEvaluation);
        }

        [Fact]
        public void AnUnreadableEvaluationRecordStopsTheEvaluation()
        {
            using (RegistryKey key = Registry.CurrentUser.CreateSubKey(@"Software\" + monitorKey))
            {
                // This value does not parse as a date, and the assertions expect no days left and
                // no way to continue.
                key.SetValue("FirstUse", "not a date");
            }

            var model = new EvaluationFormModel(CreateSettings());
            Assert.Equal(0, model.DaysLeftInEvaluationPeriod);
            Assert.False(model.CanContinueEvaluation);
        }

        [Fact]
        public void RegistrationRefusesAKeyAndInstallsNoLicence()
        {
            var errors = new List<string>();
            var messages = new MessageBoxServiceDouble(errors);
            LicenseSettings settings = CreateSettings();
            // The session's UserInfo reports through the same message box double, so any error it
            // shows also lands in errors.
            var session = new UserSession(new UserInfo(messages), settings.SettingsFilePath);
            var model = new RegistrationFormModel(session, messages, settings);

            model.UserName = "Jo";
            model.CompanyName = "Acme";
            model.LicenseKey = "AAAA-BBBB-CCCC-DDDD";
            Assert.False(model.LicenseInformationIsValid);
            Assert.False(model.RegisterCommand.CanExecute(null));

            // The command is executed even though CanExecute is false, to check that it still
            // refuses: exactly one error, no licence file, and the user still evaluating.
            model.RegisterCommand.Execute(null);
            Assert.False(model.HasRegistered);
            Assert.Single(errors);
            Assert.False(File.Exists(settings.LicensePath));
            Assert.True(session.UserInfo.IsEvaluating);
        }

        [Fact]
        public void ChosenGuiLanguageIsSavedAndAppliedAtTheNextStart()
        {
            var messages = new MessageBoxServiceDouble(new List<string>());
            // Localization.xml is read from beside the test assembly, while the settings file goes
            // into this instance's folder.
            var settings = new GuiLanguageManagementSettings
            {
                LocalizationPath = Path.Combine(Path.GetDirectoryName(typeof(LicensingTests).Assembly.Location), "Localization.xml"),
                SettingsFilePath = Path.Combine(folder, "Settings.xml")
            };
            var session = new UserSession(new UserInfo(messages), settings.SettingsFilePath);
            var viewModel = new GuiLanguageSelectionWindowViewModel(new AvailableGuiLanguagesRepository(settings), session, new EventAggregator(), settings, messages);

            Assert.Contains(viewModel.LanguagesCollection, language => language.TwoLetterISOLanguageName == "de");
            // English is expected to be preselected, and the saved-language assertion confirms
            // that index 1 is German.
            Assert.Equal("en", viewModel.SelectedLanguage.TwoLetterISOLanguageName);
            viewModel.SelectedLanguage = viewModel.LanguagesCollection[1];
            viewModel.OKCommand.Execute(null);
            Assert.Equal("de", UserInfo.GetGuiLanguage(settings.SettingsFilePath));

            // The UI culture is process-wide, so it is saved here and set back in finally to keep
            // other tests unaffected.
            CultureInfo uiCulture = CultureInfo.CurrentUICulture;
            try
            {
                // A new session on the same settings file models the next application start.
                var nextStart = new UserSession(new UserInfo(messages), settings.SettingsFilePath);
                new GuiLanguageService(new UnityServiceProvider(new UnityContainer()), nextStart).InitializeGuiLanguage();
                Assert.Equal("de", CultureInfo.CurrentUICulture.TwoLetterISOLanguageName);
            }
            finally
            {
                Infralution.Localization.Wpf.CultureManager.UICulture = uiCulture;
            }
        }

        private EvaluationFormModel CreateEvaluationModelAtDay(int day)
        {
            using (RegistryKey key = Registry.CurrentUser.CreateSubKey(@"Software\" + monitorKey))
            {
                // The first use is dated day minus one days back, so today counts as the given
                // day; for day 40 the date is 39 days ago. The invariant culture keeps the stored
                // text independent of machine date settings.
                key.SetValue("FirstUse", DateTime.Today.AddDays(1 - day).ToString("yyyy-MM-dd", CultureInfo.InvariantCulture));
            }

            return new EvaluationFormModel(CreateSettings());
        }

        private LicenseSettings CreateSettings()
        {
            // The 30-day period and the 45-day extension are the numbers the day-count test is
            // traced against.
            return new LicenseSettings
            {
                ApplicationName = "Test",
                CanExpire = true,
                EvaluationMonitorKey = monitorKey,
                EvaluationPeriod = 30,
                ExtendedEvaluationPeriod = 45,
                LicenseParameters = "<parameters/>",
                LicensePath = Path.Combine(folder, "test.lic"),
                SettingsFilePath = Path.Combine(folder, "Settings.xml")
            };
        }
    }
}
