using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Xml.Linq;
using System.Xml.Serialization;
using Torritix.Asimov.Update;
using Torritix.Clarity.MVVM;
using Torritix.RALTARIO.ViewModels.Interface;

namespace Torritix.RALTARIO.ViewModels
{
    /// <summary>
    /// The update service's scan result and custom notification, and the action taken on a toast.
    /// </summary>
    public class ToastResultViewModel : ViewModel, IToastResultViewModel
    {
        private readonly string _dataFolder;

        /// <summary>
        /// Creates the view model on the update service's data folder.
        /// </summary>
        public ToastResultViewModel(string dataFolder)
        {
            _dataFolder = dataFolder;
        }

        /// <summary>
        /// Gets or sets the name of the toast acted on.
        /// </summary>
        public string ToastName { get; set; }

        /// <summary>
        /// Gets or sets the action taken on the toast.
        /// </summary>
        public string CommandId { get; set; }

        /// <summary>
        /// Gets whether the action opens the program.
        /// </summary>
        public bool ToastResult
        {
            get { return CommandId == "AppLaunch"; }
        }

        /// <summary>
        /// Gets how many updates the scan found.
        /// </summary>
        public int UpdateCount
        {
            get { return ScannedUpdates().Count(); }
        }

        /// <summary>
        /// Gets whether the scan found a BIOS update.
        /// </summary>
        public bool isBiosUpdateAvailable
        {
            get { return ScannedUpdates().Any(update => (string)update.Attribute("Type") == "BIOS"); }
        }

        /// <summary>
        /// Tells whether there are updates to tell of.
        /// </summary>
        public bool CanCreateToast()
        {
            return UpdateCount > 0;
        }

        /// <summary>
        /// Gets the scheduled custom notification, or null when there is none.
        /// </summary>
        public CustomNotificationXML GetCustomNotificationDetails()
        {
            string path = Path.Combine(_dataFolder, "CustomNotification.xml");
            if (!File.Exists(path))
            {
                return null;
            }

            using (FileStream stream = File.OpenRead(path))
            {
                return (CustomNotificationXML)new XmlSerializer(typeof(CustomNotificationXML)).Deserialize(stream);
            }
        }

        private IEnumerable<XElement> ScannedUpdates()
        {
            string path = Path.Combine(_dataFolder, "ScanResult.xml");
            return File.Exists(path) ? XDocument.Load(path).Descendants("Update") : Enumerable.Empty<XElement>();
        }
    }
}
