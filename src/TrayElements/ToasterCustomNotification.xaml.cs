/*
 * Implements a WPF user control shown as a system tray balloon for a custom notification. Four
 * string dependency properties carry the heading, message, balloon title and icon for binding. The
 * constructor mirrors the layout for right-to-left cultures and registers a closing handler with
 * the tray icon. When a custom notification is scheduled at construction time, it also hooks
 * mouse-down to open the main window. Clicks are forwarded to a caller-supplied delegate, hovering
 * keeps the balloon open until closing starts, and the OK button closes the balloon and shuts the
 * application down.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Input;
using Torritix.GUI.Core.Interop;
using Torritix.GUI.Core.TrayElements;
using Torritix.RALTARIO.ViewModels;
using Torritix.Asimov.Logger;
using Torritix.Asimov.Logger.Classic.Extensions;

namespace Torritix.RALTARIO.TrayElements
{
    /// <summary>
    /// Interaction logic for ToasterCustomNotification.xaml
    /// </summary>
    public partial class ToasterCustomNotification : UserControl
    {
        private static readonly ILog _logger = LogManager.GetLogger(typeof(ToasterCustomNotification));

        /// <summary>
        /// Each property is registered with an empty-string default. The registered names must
        /// match the CLR wrapper properties below for XAML bindings to resolve.
        /// </summary>
        public static readonly DependencyProperty HeadingProperty = DependencyProperty.Register("Heading", typeof(string), typeof(ToasterCustomNotification), new FrameworkPropertyMetadata(""));
        public static readonly DependencyProperty MessageProperty = DependencyProperty.Register("Message", typeof(string), typeof(ToasterCustomNotification), new FrameworkPropertyMetadata(""));
        public static readonly DependencyProperty BalloonTitleProperty = DependencyProperty.Register("BalloonTitle", typeof(string), typeof(ToasterCustomNotification), new FrameworkPropertyMetadata(""));
        public static readonly DependencyProperty BalloonIconProperty = DependencyProperty.Register("BalloonIcon", typeof(string), typeof(ToasterCustomNotification), new FrameworkPropertyMetadata(""));

        /// <summary>
        /// Set once the balloon starts closing and never reset. From then on, mouse-enter no longer
        /// extends the close timer.
        /// </summary>
        private bool isClosing = false;

        public ViewModelLocator ViewModelLocator { get; }

        public delegate void ToasterClickedDelegate();

        /// <summary>
        /// This is a public delegate field and stays null until a caller assigns it. Assigning
        /// replaces any earlier target, while += combines several.
        /// </summary>
        public ToasterClickedDelegate OnToasterClicked;

        public ToasterCustomNotification()
        {
            InitializeComponent();

            // The culture is checked only once, at construction, so a later change to the UI
            // culture does not re-mirror the control.
            if (System.Threading.Thread.CurrentThread.CurrentUICulture.TextInfo.IsRightToLeft)
            {
                this.FlowDirection = System.Windows.FlowDirection.RightToLeft;
            }

            SysTrayIcon.AddBalloonClosingHandler(this, OnBalloonClosing);
            // Overwrites the empty default title with the application name.
            BalloonTitle = App.ApplicationInfo.Name;

            // The flag is read only in the constructor. Changing it later neither adds nor removes
            // the launch handler.
            if (App.Current.CustomNotificationScheduled == true)
            {
                this.MouseDown += LaunchApp;
            }
        }

        public void ToasterClicked()
        {
            // The null-conditional call makes a click with no subscriber a no-op.
            OnToasterClicked?.Invoke();
        }

        public string Heading
        {
            get { return (string)GetValue(HeadingProperty); }
            set { SetValue(HeadingProperty, value); }
        }

        public string Message
        {
            get { return (string)GetValue(MessageProperty); }
            set { SetValue(MessageProperty, value); }
        }

        public string BalloonTitle
        {
            get { return (string)GetValue(BalloonTitleProperty); }
            set { SetValue(BalloonTitleProperty, value); }
        }

        public string BalloonIcon
        {
            get { return (string)GetValue(BalloonIconProperty); }
            set { SetValue(BalloonIconProperty, value); }
        }

        private void OnBalloonClosing(object sender, RoutedEventArgs e)
        {

            // Do immediate shutdown of this balloon
            e.Handled = true;
            // Once marked as closing, Grid_MouseEnter stops resetting the close timer, so the
            // fade-out can finish.
            isClosing = true;
        }

        private void AlmostAnywhere_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            ToasterClicked();
        }

        private void OkButton_Click(object sender, RoutedEventArgs e)
        {
            ((Popup)this.Parent).IsOpen = false;
            // Hide the balloon
            SysTrayIcon.GetParentTaskbarIcon(this).CloseBalloon();
            // The log line includes the button's displayed text.
            _logger.Info("Closing ObveLia Client because " + OkButtonText.Text + " was selected in toast.");
            // The dispatcher runs Shutdown on the UI thread and Invoke waits until it has run.
            App.Current.Dispatcher.Invoke(App.Current.Shutdown);
        }

        private void Grid_MouseEnter(object sender, MouseEventArgs e)
        {
            // Hovering normally restarts the balloon's close timer. After closing has begun, it
            // must not restart, or the closing balloon would be held open.
            if (isClosing)
            {
                return;
            }

            // Extend the balloon close time
            SysTrayIcon.GetParentTaskbarIcon(this).ResetBalloonCloseTimer();
        }

        /// <summary>
        /// The parent is cast to Popup, so the control must be hosted directly in one.
        /// </summary>
        private void OnFadeOutCompleted(object sender, EventArgs e)
        {
            ((Popup)this.Parent).IsOpen = false;
        }

        private void LaunchApp(object sender, System.EventArgs e)
        {
            LaunchGUI();
        }

        private void LaunchGUI()
        {

            // An existing MainWindow is reused. Any other window type, or none, shows the splash
            // and creates a new MainWindow.
            if (App.Current.MainWindow == null || !(App.Current.MainWindow is MainWindow))
            {
                App.Current.DisplaySplash();
                App.Current.MainWindow = new MainWindow();
            }

            // Restores, pins topmost and activates the window, then also calls the native
            // SetForegroundWindow on its handle.
            App.Current.MainWindow.WindowState = WindowState.Normal;
            App.Current.MainWindow.Topmost = true;
            App.Current.MainWindow.Activate();
            App.Current.MainWindow.Show();
            WinApi.SetForegroundWindow(new System.Windows.Interop.WindowInteropHelper(App.Current.MainWindow).Handle);    // Brings the specified window to the foreground and activates it.
            // The tray icon is closed and its reference on App is cleared once the main window is
            // up.
            App.Current.SystemTrayIcon.CloseBalloon();
            App.Current.SystemTrayIcon.Close();
            App.Current.SystemTrayIcon = null;
        }
    }
}
