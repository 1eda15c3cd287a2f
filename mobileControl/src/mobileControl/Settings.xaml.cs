/*
 * A window for editing three application-wide flags held in mobileControlSettings.Default, which
 * is also its DataContext. OK copies the checkbox states into the settings and saves them, while
 * Cancel closes without saving.
 */
using System.Windows;

namespace mobileControl
{
    /// <summary>
    /// Interaction logic for Settings.xaml
    /// </summary>
    public partial class Settings : Window
    {
        /// <summary>
        /// constructor
        /// </summary>
        public Settings ()
        {
            InitializeComponent();
            DataContext = mobileControlSettings.Default;
        }

        private void btnOK_Click(object sender, RoutedEventArgs e)
        {
            // IsChecked is a nullable bool, so an indeterminate (null) box counts as false.
            mobileControlSettings.Default.AutoLoad = chkAutoLoad.IsChecked.HasValue && (bool)chkAutoLoad.IsChecked;
            mobileControlSettings.Default.AutoPrint = chkAutoPrint.IsChecked.HasValue && (bool)chkAutoPrint.IsChecked;
            mobileControlSettings.Default.AutoStart = chkAutoStart.IsChecked.HasValue && (bool)chkAutoStart.IsChecked;
            mobileControlSettings.Default.Save();
            Close();
        }

        private void btnCancel_Click(object sender, RoutedEventArgs e)
        {
            Close();
        }
    }
}
