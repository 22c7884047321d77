using System;
using System.IO;
using Torritix.RALTARIO.ViewModels.Interface;

namespace Torritix.RALTARIO.ViewModels
{
    /// <summary>
    /// Holds the program's view models.
    /// </summary>
    public class ViewModelLocator
    {
        /// <summary>
        /// Gets the view model of the toasts, on the update service's data folder.
        /// </summary>
        public IToastResultViewModel ToastResultViewModel { get; } = new ToastResultViewModel(Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData), "Torritix", "UpdateService"));

        /// <summary>
        /// Gets the view model of the user's consent.
        /// </summary>
        public IUserConsentViewModel UserConsentViewModel { get; } = new UserConsentViewModel();
    }
}
