// Stand-in for Torritix.GUI.Core.Interop, the maker's Windows API calls.
using System;
using System.Runtime.InteropServices;

namespace Torritix.GUI.Core.Interop
{
    /// <summary>
    /// Calls into user32.
    /// </summary>
    public static class WinApi
    {
        /// <summary>
        /// Brings a window to the foreground and activates it.
        /// </summary>
        [DllImport("user32.dll")]
        [return: MarshalAs(UnmanagedType.Bool)]
        public static extern bool SetForegroundWindow(IntPtr hWnd);
    }
}
