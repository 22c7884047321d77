// Stand-in for Torritix.GUI.Core.TrayElements, the maker's tray icon: H.NotifyIcon's TaskbarIcon.
using H.NotifyIcon;

namespace Torritix.GUI.Core.TrayElements
{
    /// <summary>
    /// The program's icon in the system tray.
    /// </summary>
    public class SysTrayIcon : TaskbarIcon
    {
        /// <summary>
        /// Removes the icon from the tray.
        /// </summary>
        public void Close()
        {
            Dispose();
        }
    }
}
