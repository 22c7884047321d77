// Stand-in for the maker's user settings, service and common configuration values.
using Torritix.Asimov.Configuration;

namespace Torritix.Asimov.UserSettings.Configuration
{
    /// <summary>
    /// The user's settings.
    /// </summary>
    public static class Settings
    {
        /// <summary>
        /// The general settings.
        /// </summary>
        public static class General
        {
            private static readonly ConfigValue<bool> _userConsent = new ConfigValue<bool>(typeof(Settings), "UserConsent", false);
            private static readonly ConfigValue<bool> _lockSettings = new ConfigValue<bool>(typeof(Settings), "LockSettings", false);

            /// <summary>
            /// Gets or sets whether the user consents.
            /// </summary>
            public static bool UserConsent
            {
                get { return _userConsent; }
                set { _userConsent.Value = value; }
            }

            /// <summary>
            /// Gets or sets whether the settings are locked.
            /// </summary>
            public static bool LockSettings
            {
                get { return _lockSettings; }
                set { _lockSettings.Value = value; }
            }
        }

        /// <summary>
        /// The schedule settings.
        /// </summary>
        public static class Schedule
        {
            private static readonly ConfigValue<bool> _disableNotification = new ConfigValue<bool>(typeof(Settings), "DisableNotification", false);
            private static readonly ConfigValue<int> _deferRestartInterval = new ConfigValue<int>(typeof(Settings), "DeferRestartInterval", 1);
            private static readonly ConfigValue<int> _deferRestartCount = new ConfigValue<int>(typeof(Settings), "DeferRestartCount", 3);

            /// <summary>
            /// Gets whether notifications are disabled.
            /// </summary>
            public static bool DisableNotification
            {
                get { return _disableNotification; }
            }

            /// <summary>
            /// Gets the hours a restart is deferred by.
            /// </summary>
            public static int DeferRestartInterval
            {
                get { return _deferRestartInterval; }
            }

            /// <summary>
            /// Gets how many times a restart may be deferred.
            /// </summary>
            public static int DeferRestartCount
            {
                get { return _deferRestartCount; }
            }
        }
    }
}

namespace Torritix.Asimov.ServiceShell.Configuration
{
    /// <summary>
    /// The update service's configuration.
    /// </summary>
    public static class ServiceCfg
    {
        /// <summary>
        /// The update scheduler's values.
        /// </summary>
        public static class UpdateScheduler
        {
            /// <summary>The latest time the installation can be deferred to.</summary>
            public static readonly ConfigValue<string> MaximumDeferralInstallTime = new ConfigValue<string>(typeof(ServiceCfg), "MaximumDeferralInstallTime", "");
            /// <summary>The interval between installation deferrals.</summary>
            public static readonly ConfigValue<string> DeferralInstallInterval = new ConfigValue<string>(typeof(ServiceCfg), "DeferralInstallInterval", "");
            /// <summary>The JSON list of the deferral notifications' times.</summary>
            public static readonly ConfigValue<string> DeferralNotificationsTimestamp = new ConfigValue<string>(typeof(ServiceCfg), "DeferralNotificationsTimestamp", "");
            /// <summary>The JSON list of the restart deferrals' times.</summary>
            public static readonly ConfigValue<string> DeferralRestartTimestamp = new ConfigValue<string>(typeof(ServiceCfg), "DeferralRestartTimestamp", "");
        }
    }
}

namespace Torritix.Asimov.ObveLia.Configuration
{
    /// <summary>
    /// The configuration common to the maker's programs.
    /// </summary>
    public static class CommonCfg
    {
        /// <summary>The privacy statement's address.</summary>
        public static readonly ConfigValue<string> TorritixPrivacyStatementUrl = new ConfigValue<string>(typeof(CommonCfg), "TorritixPrivacyStatementUrl", "https://www.torritix.com/privacy");
    }
}
