// Stand-in for Torritix.Asimov.Update, the maker's update library: the custom notification's file.
using System.Xml.Serialization;

namespace Torritix.Asimov.Update
{
    /// <summary>
    /// A custom notification as CustomNotification.xml holds it.
    /// </summary>
    [XmlRoot("CustomNotification")]
    public class CustomNotificationXML
    {
        /// <summary>The notification's heading.</summary>
        public string heading;
        /// <summary>The notification's message.</summary>
        public string body;
    }
}
