/*
 * Checks that the consent view model writes its consent value through to the general settings and
 * raises PropertyChanged, and that consent is enabled only while the settings are unlocked.
 */
using System.ComponentModel;
using Torritix.Asimov.UserSettings.Configuration;
using Torritix.RALTARIO.ViewModels.Base;
using Xunit;

namespace Torritix.RALTARIO.Tests
{
    public class UserConsentViewModelBaseTests
    {
        [Fact]
        public void SettingTheConsentWritesTheSettingAndTellsTheView()
        {
            UserConsentViewModelBase viewModel = new UserConsentViewModelBase();
            string changed = null;
            viewModel.PropertyChanged += (sender, e) => changed = e.PropertyName;

            // Setting the negation of the current setting makes sure the value really changes,
            // whatever state earlier runs left behind.
            viewModel.UserConsent = !Settings.General.UserConsent;

            Assert.Equal(viewModel.UserConsent, Settings.General.UserConsent);
            Assert.Equal("UserConsent", changed);
        }

        [Fact]
        public void ConsentIsDisabledWhileTheSettingsAreLocked()
        {
            UserConsentViewModelBase viewModel = new UserConsentViewModelBase();
            // The finally block clears the lock even when an assertion fails, since the setting is
            // shared and would otherwise keep consent disabled for later tests.
            try
            {
                Settings.General.LockSettings = true;
                Assert.False(viewModel.IsUserConsentEnabled);
                Settings.General.LockSettings = false;
                Assert.True(viewModel.IsUserConsentEnabled);
            }
            finally
            {
                Settings.General.LockSettings = false;
            }
        }
    }
}
