using Torritix.Asimov.Update;

namespace Torritix.RALTARIO.ViewModels.Interface
{
    /// <summary>
    /// What the toasts are made from, and the action taken on one.
    /// </summary>
    public interface IToastResultViewModel
    {
        /// <summary>
        /// Gets or sets the name of the toast acted on.
        /// </summary>
        string ToastName { get; set; }

        /// <summary>
        /// Gets or sets the action taken on the toast.
        /// </summary>
        string CommandId { get; set; }

        /// <summary>
        /// Gets whether the action opens the program.
        /// </summary>
        bool ToastResult { get; }

        /// <summary>
        /// Gets how many updates the scan found.
        /// </summary>
        int UpdateCount { get; }

        /// <summary>
        /// Gets whether the scan found a BIOS update.
        /// </summary>
        bool isBiosUpdateAvailable { get; }

        /// <summary>
        /// Tells whether there are updates to tell of.
        /// </summary>
        bool CanCreateToast();

        /// <summary>
        /// Gets the scheduled custom notification, or null when there is none.
        /// </summary>
        CustomNotificationXML GetCustomNotificationDetails();
    }
}
