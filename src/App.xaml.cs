using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows;
using System.Windows.Controls.Primitives;
using Torritix.Asimov.Configuration;
using Torritix.Asimov.Configuration.Provider;
using Torritix.Asimov.Configuration.Storage;
using Torritix.Asimov.FrameworkCore.Serialization;
using Torritix.Asimov.Logger;
using Torritix.Asimov.Logger.Classic.Extensions;
using Torritix.Asimov.ServiceShell.Configuration;
using Torritix.Asimov.Update;
using Torritix.Asimov.UserSettings.Configuration;
using Torritix.GUI.Core.TrayElements;
using Torritix.RALTARIO.Toast;
using Torritix.RALTARIO.TrayElements;
using Torritix.RALTARIO.ViewModels;

namespace Torritix.RALTARIO
{
    /// <summary>
    /// The program.
    /// </summary>
    public partial class App : Application
    {
        private static readonly ILog _logger = LogManager.GetLogger(typeof(App));
        private static readonly string[] _mandatoryToasts = { "CustomNotificationScheduled", "NewUpdatesReadyToApplyDeferredNotification", "SystemRebootScheduled", "SystemRestartDeferralScheduled" };

        /// <summary>
        /// Gets the running program.
        /// </summary>
        public static new App Current
        {
            get { return (App)Application.Current; }
        }

        /// <summary>
        /// Gets the program's assembly name.
        /// </summary>
        public static AssemblyName ApplicationInfo { get; } = typeof(App).Assembly.GetName();

        /// <summary>
        /// Gets the view models.
        /// </summary>
        public ViewModelLocator ViewModelLocator { get; } = new ViewModelLocator();

        /// <summary>
        /// Gets or sets whether the main window may open once a request is handled.
        /// </summary>
        public bool CanShowMainWindow { get; set; } = true;

        /// <summary>
        /// Gets or sets whether the program was started for a custom notification.
        /// </summary>
        public bool CustomNotificationScheduled { get; set; }

        /// <summary>
        /// Gets or sets the tray icon that shows the custom notification.
        /// </summary>
        public SysTrayIcon SystemTrayIcon { get; set; }

        /// <summary>
        /// Tells whether a toast is shown even when notifications are disabled.
        /// </summary>
        public static bool IsMandatoryToasts(string toastName)
        {
            return _mandatoryToasts.Contains(toastName, StringComparer.InvariantCultureIgnoreCase);
        }

        /// <summary>
        /// Tells whether a toast may be shown: not while the main window is open in this or another instance.
        /// </summary>
        public static bool CanCreateToast()
        {
            if (Current.MainWindow is MainWindow && Current.MainWindow.IsVisible)
            {
                return false;
            }

            Process current = Process.GetCurrentProcess();
            return !Process.GetProcessesByName(current.ProcessName).Any(process => process.Id != current.Id && process.MainWindowTitle == ApplicationInfo.Name);
        }

        /// <summary>
        /// Gets the program's resource of a key.
        /// </summary>
        public static T LoadResource<T>(string key)
        {
            return (T)Current.FindResource(key);
        }

        /// <summary>
        /// Gets how many restart deferrals remain, and the restart time five minutes from now.
        /// </summary>
        public static int RestartDeferRemaining(out string restartTime)
        {
            string timestamps = ServiceCfg.UpdateScheduler.DeferralRestartTimestamp;
            List<DateTime> deferrals = timestamps != string.Empty ? Json.Deserialize<List<DateTime>>(timestamps) : new List<DateTime>();
            restartTime = DateTime.Now.AddMinutes(5).ToString("MM/dd HH:mm", CultureInfo.InvariantCulture);
            return Math.Max(0, Settings.Schedule.DeferRestartCount - deferrals.Count);
        }

        /// <summary>
        /// Shows the splash screen until the program is ready.
        /// </summary>
        public void DisplaySplash()
        {
            new SplashScreen("Assets/splash.png").Show(true);
        }

        /// <summary>
        /// Binds the settings, then runs the request or the custom notification that the first argument names, or opens the main window.
        /// </summary>
        protected override void OnStartup(StartupEventArgs e)
        {
            base.OnStartup(e);
            ConfigManager.Configure(typeof(Settings), new FirstReadLastWriteSelector(new RegistryStorage("HKLM\\SOFTWARE\\TORRITIX\\RALTARIO\\Settings"), new RegistryStorage("HKCU\\SOFTWARE\\TORRITIX\\RALTARIO\\Settings")));
            ConfigManager.Configure(typeof(ServiceCfg), new FirstReadLastWriteSelector(new RegistryStorage("HKLM\\SOFTWARE\\TORRITIX\\UpdateService\\Service")));

            if (e.Args.Length == 0)
            {
                DisplaySplash();
                new MainWindow().Show();
            }
            else if (e.Args[0] == "CustomNotificationScheduled")
            {
                ShowCustomNotification();
            }
            else
            {
                HandleRequest(e.Args[0]);
            }
        }

        private void HandleRequest(string request)
        {
            try
            {
                Uri uri = new Uri(request);
                object result = new ToastPathHandlerFactory().GetUriPathHandler(uri.Scheme).Handle(uri);
                _logger.Info("Request " + request + " returned " + result);
            }
            catch (Exception ex)
            {
                _logger.Error("Request " + request + " failed", ex);
                Shutdown();
                return;
            }

            if (CanShowMainWindow || ViewModelLocator.ToastResultViewModel.ToastResult)
            {
                new MainWindow().Show();
            }
            else
            {
                Shutdown();
            }
        }

        private void ShowCustomNotification()
        {
            CustomNotificationScheduled = true;
            CustomNotificationXML details = ViewModelLocator.ToastResultViewModel.GetCustomNotificationDetails();
            if (details == null)
            {
                _logger.Info("No custom notification is scheduled.");
                Shutdown();
                return;
            }

            SystemTrayIcon = new SysTrayIcon { Icon = new System.Drawing.Icon(Path.Combine(AppContext.BaseDirectory, "Assets", "Toast", "app.ico")) };
            SystemTrayIcon.ForceCreate(false);
            SystemTrayIcon.ShowCustomBalloon(new ToasterCustomNotification { Heading = details.heading, Message = details.body }, PopupAnimation.Fade, null);
        }
    }
}
