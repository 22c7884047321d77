/*
 * Checks how the toast result view model reads ScanResult.xml and CustomNotification.xml from a
 * data folder, counts updates, spots a BIOS update, decides whether a toast may be created and
 * maps the command id to a result.
 */
using System;
using System.IO;
using Torritix.RALTARIO.ViewModels;
using Xunit;

namespace Torritix.RALTARIO.Tests
{
    public sealed class ToastResultViewModelTests : IDisposable
    {
        /// <summary>
        /// xUnit builds a new instance for each test, so every test gets its own empty temporary
        /// folder, and Dispose deletes it recursively afterwards.
        /// </summary>
        private readonly string _dataFolder = Directory.CreateTempSubdirectory().FullName;

        public void Dispose()
        {
            Directory.Delete(_dataFolder, true);
        }

        [Fact]
        public void CountsTheScannedUpdatesAndSeesABiosUpdate()
        {
            // There are three Update elements and one has no Type attribute; all three are
            // counted, and the one typed BIOS sets the BIOS flag.
            File.WriteAllText(Path.Combine(_dataFolder, "ScanResult.xml"),
                "<ScanResult><Updates><Update Type=\"Driver\" /><Update Type=\"BIOS\" /><Update /></Updates></ScanResult>");
            ToastResultViewModel viewModel = new ToastResultViewModel(_dataFolder);

            Assert.Equal(3, viewModel.UpdateCount);
            Assert.True(viewModel.isBiosUpdateAvailable);
            Assert.True(viewModel.CanCreateToast());
        }

        [Fact]
        public void WithoutFilesHasNoUpdatesAndNoNotification()
        {
            // The folder is empty, so neither XML file exists and the view model must fall back to
            // zero updates, no toast and a null notification.
            ToastResultViewModel viewModel = new ToastResultViewModel(_dataFolder);

            Assert.Equal(0, viewModel.UpdateCount);
            Assert.False(viewModel.isBiosUpdateAvailable);
            Assert.False(viewModel.CanCreateToast());
            Assert.Null(viewModel.GetCustomNotificationDetails());
        }

        [Fact]
        public void ReadsTheCustomNotification()
        {
            File.WriteAllText(Path.Combine(_dataFolder, "CustomNotification.xml"),
                "<CustomNotification><heading>Maintenance</heading><body>Save your work by 6 PM.</body></CustomNotification>");

            var details = new ToastResultViewModel(_dataFolder).GetCustomNotificationDetails();

            Assert.Equal("Maintenance", details.heading);
            Assert.Equal("Save your work by 6 PM.", details.body);
        }

        [Theory]
        [InlineData("AppLaunch", true)]
        [InlineData("Dismiss", false)]
        public void ToastResultIsTrueOnlyForAppLaunch(string commandId, bool expected)
        {
            // The toast name stays the same in both cases, so only the command id decides the
            // result: AppLaunch gives true and Dismiss gives false.
            ToastResultViewModel viewModel = new ToastResultViewModel(_dataFolder) { ToastName = "InstallReady", CommandId = commandId };

            Assert.Equal(expected, viewModel.ToastResult);
        }
    }
}
