/*
 * Builds the Windows toast notifications for a single URI scheme. The factory hands back a generic
 * path handler typed with the nested RALTARIOCentennialProvider. Create turns an incoming toast
 * name into one concrete toast. Before anything else it checks the user's disable setting and
 * App.CanCreateToast. It then maps several incoming names onto a smaller set of toasts, and most
 * update toasts are also gated by the shared toast result view model. Execute records a toast
 * action in that same view model and returns its result. The view model is captured once per
 * provider instance, so Create and Execute on one provider share its state.
 */
using Torritix.Asimov.Configuration;
using Torritix.Asimov.Configuration.Provider;
using Torritix.Asimov.Configuration.Storage;
using Torritix.Asimov.FrameworkCore.RequestHandler;
using Torritix.Asimov.Logger;
using Torritix.Asimov.Logger.Classic.Extensions;
using Torritix.Asimov.ServiceShell.Configuration;
using Torritix.Asimov.Update;
using Torritix.Asimov.UserSettings.Configuration;
using Torritix.RALTARIO.ViewModels.Interface;
using Torritix.GUI.Core.Toast;
using System;
using System.Globalization;
using Windows.UI.Notifications;

namespace Torritix.RALTARIO.Toast
{
    /// <summary>
    /// Handles toast notification(s) initiated from external source(s).
    /// </summary>
    public sealed class ToastPathHandlerFactory : IUriPathHandlerFactory
    {
        /// <summary>
        /// Gets the URI path handler.
        /// </summary>
        /// <param name="schema">The schema.</param>
        /// <returns>IUriPathHandler.</returns>
        /// <exception cref="System.ArgumentException"></exception>
        public IUriPathHandler GetUriPathHandler(string schema)
        {
            // The comparison is exact and case-sensitive. Any other value, including null, falls
            // through to the exception below.
            if (schema == "raltario.centennial")
            {
                // No provider instance is created here. Only the provider's type is passed to the
                // generic handler as a type argument.
                return new UriPathHandler<RALTARIOCentennialProvider>();
            }

            // The message names both the rejected scheme and this factory's full type name.
            throw new ArgumentException("'" + schema + "' schema is not supported by '" + GetType().FullName + "'");
        }

        /// <summary>
        ///  Handles toast notification(s) initiated from centennial.
        /// </summary>
        public class RALTARIOCentennialProvider
        {
            /// <summary>
            /// The logger is static, so every provider instance shares it.
            /// </summary>
            private static readonly ILog _logger = LogManager.GetLogger(typeof(RALTARIOCentennialProvider));
            /// <summary>
            /// This initializer runs when the provider is constructed, so App.Current and its
            /// ViewModelLocator must already exist at that point. Every later Create and Execute
            /// call on this instance reads and writes this same view model.
            /// </summary>
            private IToastResultViewModel _toastResultViewModel = App.Current.ViewModelLocator.ToastResultViewModel;
            /// <summary>
            /// Creates a new instance of the toast using the specified toast name.
            /// </summary>
            /// <param name="toastName">Toast to be used.</param>
            /// <returns>Result in a string.</returns>
            public object Create(string toastName)
            {
                // Only the branches that reach the single Show call near the end assign this.
                // Every other branch returns first, which keeps it definitely assigned.
                ToastContent toastContent;
                //If first toast triggered before singletonMutex is released in Centennial, Prevent launch of main window.
                App.Current.CanShowMainWindow = false;
                // Main-window display is blocked just before this point, so it is already off even
                // on paths that end up showing no toast.
                _logger.Info("Toast Requested : " + toastName);
                // The system notification setting is only logged. It does not change which path
                // Create takes.
                NotificationSetting toastSetting = ToastNotificationManager.CreateToastNotifier().Setting;
                _logger.Info($"System notification setting is {toastSetting}");

                // When the user has disabled notifications, every toast is suppressed except the
                // names App.IsMandatoryToasts accepts. This path returns true, which is the same
                // value a shown toast produces.
                if (Settings.Schedule.DisableNotification && !App.IsMandatoryToasts(toastName))
                {
                    _logger.Info("Notifications are disabled. No need to create " + toastName + " toast");
                    return true;
                }

                //CustomNotificationScheduled, NewUpdatesToDownload, NewUpdatesReadyToApply, RebootRequired, FirstScanAfterOOBE

                if (App.CanCreateToast())
                {
                    // The name match is case-insensitive. This branch builds its toast directly
                    // with the toolkit builder instead of a ToastContent, so it never reaches the
                    // Show call at the end and falls through to return true.
                    if (string.Equals(toastName, "CustomNotificationScheduled", StringComparison.InvariantCultureIgnoreCase))
                    {
                        // Any exception from fetching the details or building the toast is logged
                        // and swallowed. Create still returns true in that case.
                        try
                        {
                            _logger.Info("Getting Custom Notification Scheduled toast content");
                            // A null result means there is nothing to display. That case is only
                            // logged.
                            CustomNotificationXML customNotificationXML = _toastResultViewModel.GetCustomNotificationDetails();
                            if (customNotificationXML != null)
                            {
                                _logger.Info("Applying Custom Notification Scheduled toast format");
                                // Builds an Alarm-scenario toast with the heading wrapped to at
                                // most two lines, an empty text line as a spacer, and the body
                                // centered in title style inside an adaptive group. It has one
                                // localized OK button carrying the argument action=OK, and Show
                                // displays it immediately.
                                new Microsoft.Toolkit.Uwp.Notifications.ToastContentBuilder()
                                    .SetToastScenario(Microsoft.Toolkit.Uwp.Notifications.ToastScenario.Alarm)
                                    .AddText(customNotificationXML.heading, hintMaxLines: 2, hintWrap: true)
                                    .AddAppLogoOverride(new Uri("ms-appx:///Assets/Toast/app.ico"))
                                    .AddText("")
                                    .AddVisualChild(new Microsoft.Toolkit.Uwp.Notifications.AdaptiveGroup()
                                    {
                                        Children =
                                        {
                                          new Microsoft.Toolkit.Uwp.Notifications.AdaptiveSubgroup()
                                          {
                                              Children =
                                              {
                                                  new Microsoft.Toolkit.Uwp.Notifications.AdaptiveText()
                                                  {
                                                      Text = customNotificationXML.body,
                                                      HintStyle = Microsoft.Toolkit.Uwp.Notifications.AdaptiveTextStyle.Title,
                                                      HintWrap = true,
                                                      HintAlign= Microsoft.Toolkit.Uwp.Notifications.AdaptiveTextAlign.Center,
                                                  },
                                              }
                                          }
                                        }
                                    }).AddButton(new Microsoft.Toolkit.Uwp.Notifications.ToastButton().SetContent(App.LoadResource<string>("localOKButton")).AddArgument("action", "OK"))
                                    .Show();
                            }
                            else
                            {
                                _logger.Info("Custom notification content is null.");
                            }
                        }
                        catch (Exception ex)
                        {
                            // The log message is generic, so the detail is only in the logged
                            // exception.
                            _logger.Error("Error", ex);
                        }
                    }
                    else
                    {
                        // Map scan results options to V3 GUI supported ones
                        if (String.Equals(toastName, "NewUpdatesToDownload", StringComparison.InvariantCultureIgnoreCase) ||
                            String.Equals(toastName, "MeteredConnection", StringComparison.InvariantCultureIgnoreCase))
                        {
                            // Both NewUpdatesToDownload and MeteredConnection become the single
                            // DownloadReady toast.
                            toastName = "DownloadReady";

                            // The view model's own CanCreateToast gates this toast. When it
                            // refuses, Create returns true without showing anything.
                            if (_toastResultViewModel.CanCreateToast())
                            {
                                toastContent = new DownloadReadyToast(App.ApplicationInfo.Name, Constants.Client.ClientProtocol, _toastResultViewModel.UpdateCount);
                            }
                            else
                            {
                                return true;
                            }
                        }
                        else if (String.Equals(toastName, "NewUpdatesReadyToApply", StringComparison.InvariantCultureIgnoreCase))
                        {
                            toastName = "InstallReady";

                            if (_toastResultViewModel.CanCreateToast())
                            {
                                // A pending BIOS update selects the constructor overload that
                                // takes an extra reboot message. That message comes from WPF
                                // application resources, and FindResource throws if the key is
                                // absent.
                                if (_toastResultViewModel.isBiosUpdateAvailable)
                                {
                                    string biosRebootToastMessage = string.Format((string)System.Windows.Application.Current.FindResource("localBiosRebootRequired"));
                                    toastContent = new InstallReadyToast(App.ApplicationInfo.Name, Constants.Client.ClientProtocol, _toastResultViewModel.UpdateCount, biosRebootToastMessage);
                                }
                                else
                                {
                                    toastContent = new InstallReadyToast(App.ApplicationInfo.Name, Constants.Client.ClientProtocol, _toastResultViewModel.UpdateCount);
                                }
                            }
                            else
                            {
                                return true;
                            }
                        }
                        else if (String.Equals(toastName, "NewUpdatesReadyToApplyDeferredNotification", StringComparison.InvariantCultureIgnoreCase))
                        {
                            // The deferred variant also becomes InstallReady. It chooses between a
                            // forced and a deferred toast based on the recorded deferral
                            // timestamps.
                            toastName = "InstallReady";

                            if (_toastResultViewModel.CanCreateToast())
                            {
                                _logger.Info("instantiating Registry Access For toast.");
                                // ServiceCfg is pointed at a machine registry storage on every
                                // call. This must happen before the ServiceCfg reads below.
                                ConfigManager.Configure(typeof(ServiceCfg), new FirstReadLastWriteSelector(new RegistryStorage("HKLM\\SOFTWARE\\TORRITIX\\UpdateService\\Service")));

                                // The maximum deferral install time stays a string and is passed
                                // through unparsed to whichever toast is built.
                                ConfigValue<string> maximumDeferTime = ServiceCfg.UpdateScheduler.MaximumDeferralInstallTime;
                                ConfigValue<string> deferInterval = ServiceCfg.UpdateScheduler.DeferralInstallInterval;
                                // The stored value is a JSON array of DateTime. An empty string
                                // skips deserialization and gives an empty list, so "nothing
                                // recorded" never reaches the null check.
                                var deferralNotificationsTimestamp = (string)ServiceCfg.UpdateScheduler.DeferralNotificationsTimestamp != string.Empty ? Torritix.Asimov.FrameworkCore.Serialization.Json.Deserialize<System.Collections.Generic.List<DateTime>>((string)ServiceCfg.UpdateScheduler.DeferralNotificationsTimestamp) : new System.Collections.Generic.List<DateTime>();

                                // A null list only arises when deserialization of a non-empty
                                // value yields null.
                                if (deferralNotificationsTimestamp == null)
                                {
                                    _logger.Error("Invalid values of deferral intervals/deferral count cannot generate the toast notifications");
                                    // Apart from FirstScanAfterOOBE, this is the only path in
                                    // Create that returns false.
                                    return false;
                                }
                                else
                                {
                                    // Zero recorded timestamps selects the forced toast, which
                                    // therefore always receives a count of 0. For example, a list
                                    // holding two timestamps builds InstallReadyDeferredToast with
                                    // a count of 2.
                                    if (deferralNotificationsTimestamp.Count < 1)
                                    {
                                        toastContent = new InstallReadyForcedToast(App.ApplicationInfo.Name, Constants.Client.ClientProtocol, _toastResultViewModel.UpdateCount, (string)maximumDeferTime, deferralNotificationsTimestamp.Count);
                                    }
                                    else
                                    {
                                        toastContent = new InstallReadyDeferredToast(App.ApplicationInfo.Name, Constants.Client.ClientProtocol, _toastResultViewModel.UpdateCount, (string)maximumDeferTime, deferralNotificationsTimestamp.Count);
                                    }
                                }
                            }
                            else { return true; }
                        }
                        // wait until reboot is required
                        else if ((String.Equals(toastName, "RebootRequired", StringComparison.InvariantCultureIgnoreCase)) ||
                            (String.Equals(toastName, "UpdatesAppliedRequiresReboot", StringComparison.InvariantCultureIgnoreCase)) ||
                            (String.Equals(toastName, "BIOSUpdatedRequiresReboot", StringComparison.InvariantCultureIgnoreCase)))
                        {
                            // Three incoming names collapse into one reboot toast. This toast is
                            // not gated by the view model's CanCreateToast.
                            toastName = "RebootRequired";
                            toastContent = new RebootRequiredToast(App.ApplicationInfo.Name, Constants.Client.ClientProtocol);
                        }
                        else if (String.Equals(toastName, "UpdatesApplied", StringComparison.InvariantCultureIgnoreCase))
                        {
                            // This name passes through unchanged and is not gated by the view
                            // model.
                            toastContent = new UpdatesAppliedToast(App.ApplicationInfo.Name, Constants.Client.ClientProtocol);
                        }
                        else if (String.Equals(toastName, "FirstScanAfterOOBE", StringComparison.InvariantCultureIgnoreCase))
                        {
                            // skip creating the toast, but instead give a command to launch the app
                            _toastResultViewModel.CommandId = "AppLaunch";
                            // No toast is shown for this name. Instead the CommandId of
                            // "AppLaunch" is left in the shared view model, and Create returns
                            // false.
                            return false;
                        }
                        else if (String.Equals(toastName, "SystemRebootScheduled", StringComparison.InvariantCultureIgnoreCase))
                        {
                            // Scheduled reboot time is 5 minutes from now.
                            DateTime dt = DateTime.Now.AddMinutes(5);

                            // The time is formatted with the invariant culture as month/day and
                            // 24-hour time. A call at 09:58 shows 10:03. A call at 23:58 shows
                            // 00:03 together with the next day's month and day.
                            toastContent = new PersistentRestartScheduledToast(App.ApplicationInfo.Name, Constants.Client.ClientProtocol, dt.ToString("MM/dd HH:mm", CultureInfo.InvariantCulture));
                        }
                        else if (String.Equals(toastName, "SystemRestartDeferralScheduled", StringComparison.InvariantCultureIgnoreCase))
                        {
                            // Returns the number of restart deferrals left and outputs the restart
                            // time string shown in the toast.
                            var remainingDef = App.RestartDeferRemaining(out string restartTime);
                            string deferralRemainingMsg = string.Empty;

                            // With 0 deferrals left, the persistent restart toast is shown with
                            // the remaining-count message formatted with 0. Otherwise the defer
                            // toast is used, with {0} as the count and {1} as
                            // Settings.Schedule.DeferRestartInterval. For example, 2 left gives
                            // the deferred-notification text filled with 2 and the configured
                            // interval.
                            if (remainingDef == 0)
                            {
                                deferralRemainingMsg = string.Format(App.LoadResource<string>("localDeferralsRemainingMessage"), remainingDef);
                                toastContent = new PersistentRestartScheduledToast(App.ApplicationInfo.Name, Constants.Client.ClientProtocol, restartTime, deferralRemainingMsg);
                            }
                            else
                            {
                                deferralRemainingMsg = string.Format(App.LoadResource<string>("localDeferredNotificationMessage"), remainingDef, Settings.Schedule.DeferRestartInterval);
                                toastContent = new DeferRestartScheduledToast(App.ApplicationInfo.Name, Constants.Client.ClientProtocol, restartTime, deferralRemainingMsg);
                            }
                        }
                        else
                        {
                            // An unrecognized name shows nothing and still returns true.
                            return true;
                        }

                        // This is the single display point for every branch that built a
                        // ToastContent.
                        toastContent.Show();
                    }
                }
                else
                {
                    // When App.CanCreateToast refuses, nothing is shown and Create still returns
                    // true.
                    _logger.Info("GUI is active. No need to create " + toastName + " toast");
                }
                // True covers both shown and skipped toasts. Only the two paths noted above return
                // false.
                return true;
            }

            /// <summary>
            /// Handles the toast action.
            /// </summary>
            /// <param name="toastName">Name of the toast.</param>
            /// <param name="commandId">The command identifier.</param>
            /// <returns>Result in a string.</returns>
            public object Execute(string toastName, string commandId)
            {
                // The toast name and command id are both stored before ToastResult is read, so the
                // returned value is read while the view model holds this action's values.
                _toastResultViewModel.ToastName = toastName;
                _toastResultViewModel.CommandId = commandId;
                return _toastResultViewModel.ToastResult;
            }
        }
    }
}
