using Torritix.RALTARIO.ViewModels.Base;

namespace Torritix.RALTARIO.ViewModels
{
    /// <summary>
    /// The user's consent as the main window shows it.
    /// </summary>
    public class UserConsentViewModel : UserConsentViewModelBase
    {
    }
}
