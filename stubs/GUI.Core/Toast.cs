// Stand-in for Torritix.GUI.Core.Toast, the maker's Windows toasts: built with the Windows Community Toolkit.
using System;
using Microsoft.Toolkit.Uwp.Notifications;

namespace Torritix.GUI.Core.Toast
{
    /// <summary>
    /// A toast with the app's name as its title whose click opens "{protocol}:Execute?toastName=...&amp;commandId=AppLaunch".
    /// </summary>
    public abstract class ToastContent
    {
        private readonly string _appName;
        private readonly string _protocol;
        private readonly string[] _lines;

        /// <summary>
        /// Creates the toast with its lines of text.
        /// </summary>
        protected ToastContent(string appName, string protocol, params string[] lines)
        {
            _appName = appName;
            _protocol = protocol;
            _lines = lines;
        }

        /// <summary>
        /// Shows the toast.
        /// </summary>
        public void Show()
        {
            ToastContentBuilder builder = new ToastContentBuilder().AddText(_appName);
            foreach (string line in _lines)
            {
                builder.AddText(line);
            }

            string toastName = GetType().Name.Substring(0, GetType().Name.Length - "Toast".Length);
            builder.SetProtocolActivation(new Uri(_protocol + ":Execute?toastName=" + toastName + "&commandId=AppLaunch")).Show();
        }
    }

    /// <summary>Updates are ready to download.</summary>
    public class DownloadReadyToast : ToastContent
    {
        /// <summary>Creates the toast.</summary>
        public DownloadReadyToast(string appName, string protocol, int updateCount)
            : base(appName, protocol, updateCount + " update(s) ready to download.")
        {
        }
    }

    /// <summary>Updates are ready to install.</summary>
    public class InstallReadyToast : ToastContent
    {
        /// <summary>Creates the toast.</summary>
        public InstallReadyToast(string appName, string protocol, int updateCount)
            : base(appName, protocol, updateCount + " update(s) ready to install.")
        {
        }

        /// <summary>Creates the toast with the BIOS update's message.</summary>
        public InstallReadyToast(string appName, string protocol, int updateCount, string biosMessage)
            : base(appName, protocol, updateCount + " update(s) ready to install.", biosMessage)
        {
        }
    }

    /// <summary>Updates will be installed with no deferral left.</summary>
    public class InstallReadyForcedToast : ToastContent
    {
        /// <summary>Creates the toast.</summary>
        public InstallReadyForcedToast(string appName, string protocol, int updateCount, string maximumDeferTime, int deferralCount)
            : base(appName, protocol, updateCount + " update(s) will be installed by " + maximumDeferTime + ".", deferralCount + " deferral(s) remaining.")
        {
        }
    }

    /// <summary>Updates are ready to install and can still be deferred.</summary>
    public class InstallReadyDeferredToast : ToastContent
    {
        /// <summary>Creates the toast.</summary>
        public InstallReadyDeferredToast(string appName, string protocol, int updateCount, string maximumDeferTime, int deferralCount)
            : base(appName, protocol, updateCount + " update(s) ready to install. Installation can be deferred until " + maximumDeferTime + ".", deferralCount + " deferral(s) remaining.")
        {
        }
    }

    /// <summary>A restart finishes the updates.</summary>
    public class RebootRequiredToast : ToastContent
    {
        /// <summary>Creates the toast.</summary>
        public RebootRequiredToast(string appName, string protocol)
            : base(appName, protocol, "Restart the computer to finish installing updates.")
        {
        }
    }

    /// <summary>Updates were installed.</summary>
    public class UpdatesAppliedToast : ToastContent
    {
        /// <summary>Creates the toast.</summary>
        public UpdatesAppliedToast(string appName, string protocol)
            : base(appName, protocol, "Updates were installed.")
        {
        }
    }

    /// <summary>A restart is scheduled.</summary>
    public class PersistentRestartScheduledToast : ToastContent
    {
        /// <summary>Creates the toast.</summary>
        public PersistentRestartScheduledToast(string appName, string protocol, string restartTime)
            : base(appName, protocol, "The computer will restart at " + restartTime + ".")
        {
        }

        /// <summary>Creates the toast with a message.</summary>
        public PersistentRestartScheduledToast(string appName, string protocol, string restartTime, string message)
            : base(appName, protocol, "The computer will restart at " + restartTime + ".", message)
        {
        }
    }

    /// <summary>A restart is scheduled and can still be deferred.</summary>
    public class DeferRestartScheduledToast : ToastContent
    {
        /// <summary>Creates the toast.</summary>
        public DeferRestartScheduledToast(string appName, string protocol, string restartTime, string message)
            : base(appName, protocol, "The computer will restart at " + restartTime + ".", message)
        {
        }
    }
}
