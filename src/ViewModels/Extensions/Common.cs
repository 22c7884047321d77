using Torritix.Asimov.UserSettings.Configuration;

namespace Torritix.RALTARIO.ViewModels.Extensions
{
    /// <summary>
    /// Rules shared by the view models.
    /// </summary>
    public static class Common
    {
        /// <summary>
        /// Tells whether a setting's control is enabled: not while the settings are locked.
        /// </summary>
        public static bool IsControlEnabled()
        {
            return !Settings.General.LockSettings;
        }
    }
}
