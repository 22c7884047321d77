/*
 * Backs a view's user consent checkbox. The checked state reads and writes
 * Settings.General.UserConsent, with writes going through UpdateViewSetting. The enabled state
 * comes from Common.IsControlEnabled. A lazily built command opens the configured privacy
 * statement URL through the shell and logs any failure instead of throwing.
 */
using System;
using System.Diagnostics;
using System.Windows.Input;
using Torritix.Asimov.Configuration.Storage;
using Torritix.Asimov.ObveLia.Configuration;
using Torritix.Asimov.Logger;
using Torritix.Asimov.Logger.Classic.Extensions;
using Torritix.Asimov.UserSettings.Configuration;
using Torritix.Clarity.MVVM;
using Torritix.RALTARIO.ViewModels.Extensions;
using Torritix.RALTARIO.ViewModels.Interface;

namespace Torritix.RALTARIO.ViewModels.Base
{
    public class UserConsentViewModelBase : ViewModel, IUserConsentViewModel
    {
        /// <summary>
        /// Gets or sets the User Consent value.
        /// </summary>
        public bool UserConsent
        {
            // Re-reads the setting on every get and casts it to bool, so nothing is cached here.
            get { return (bool)Settings.General.UserConsent; }
            set
            {
                // The write is wrapped in UpdateViewSetting with the property name "UserConsent".
                // That name must match this property's name.
                UpdateViewSetting(() =>
                {
                    Settings.General.UserConsent = value;
                }, "UserConsent");
            }

        }

        /// <summary>
        /// A boolean to indicate if the user consent checkbox should be enabled
        /// </summary>
        public bool IsUserConsentEnabled
        {
            get
            {
                return Common.IsControlEnabled();
            }
        }

        /// <summary>
        /// Gets the privacy statement link url.
        /// </summary>
        protected string PrivacyStatementLinkUrl
        {
            // Read from configuration on each access, so the command always opens the current
            // value.
            get { return (string)CommonCfg.TorritixPrivacyStatementUrl; }
        }

        private DelegateCommand _privacyLinkCommand;
        /// <summary>
        /// Gets the command that opens the privacy statement.
        /// </summary>
        public ICommand LaunchPrivacyStatementCommand
        {
            get
            {
                // The command is created on first access and then reused, so bindings always get
                // the same instance.
                _privacyLinkCommand = _privacyLinkCommand ?? new DelegateCommand(DoLaunchPrivacyStatement, CanLaunchPrivacyStatement);

                return _privacyLinkCommand;
            }
        }

        protected readonly ILog _logger = LogManager.GetLogger(typeof(UserConsentViewModelBase)); 

        public UserConsentViewModelBase()
        {
        }

        private void DoLaunchPrivacyStatement()
        {
            try
            {
                // UseShellExecute is set so the URL opens with the system's default handler. On
                // .NET Core that property defaults to false, and starting a URL fails without it.
                Process.Start(new ProcessStartInfo(PrivacyStatementLinkUrl) { UseShellExecute = true });
            }
            catch (Exception ex)
            {
                // The URL is attached to the exception's data so it appears with the logged error.
                ex.Data.Add("URL", this.PrivacyStatementLinkUrl);
                _logger.Error(ex.Message, ex);
            }
        }

        private bool CanLaunchPrivacyStatement()
        {         
            // Always returns true, so the command can always be executed.
            return true;
        }
    }
}
