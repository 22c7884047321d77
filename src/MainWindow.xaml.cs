using System.Windows;

namespace Torritix.RALTARIO
{
    /// <summary>
    /// The main window: the user's consent and the privacy statement.
    /// </summary>
    public partial class MainWindow : Window
    {
        /// <summary>
        /// Creates the window on the consent view model.
        /// </summary>
        public MainWindow()
        {
            InitializeComponent();
            Title = App.ApplicationInfo.Name;
            DataContext = App.Current.ViewModelLocator.UserConsentViewModel;
        }
    }
}
