using System.Windows.Input;

namespace Torritix.RALTARIO.ViewModels.Interface
{
    /// <summary>
    /// The user's consent and the privacy statement.
    /// </summary>
    public interface IUserConsentViewModel
    {
        /// <summary>
        /// Gets or sets the user's consent.
        /// </summary>
        bool UserConsent { get; set; }

        /// <summary>
        /// Gets whether the consent can be changed.
        /// </summary>
        bool IsUserConsentEnabled { get; }

        /// <summary>
        /// Gets the command that opens the privacy statement.
        /// </summary>
        ICommand LaunchPrivacyStatementCommand { get; }
    }
}
