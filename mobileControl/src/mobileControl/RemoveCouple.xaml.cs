/*
 * A dialog that sends a couple-removal command for a couple number and a dance the user picks.
 * Invalid input turns the dance list or the number box red and keeps the dialog open. The command
 * is sent even when no couple in the competition has that number. The couple is removed from the
 * local list only when the first dance is chosen.
 */
using System.Linq;
using System.Windows;
using mobileControl.Model;
using mobileControl.XDServer;
using System.Windows.Media;

namespace mobileControl
{
    /// <summary>
    /// Interaktionslogik für RemoveCouple.xaml
    /// </summary>
    public partial class RemoveCouple : Window
    {
        /// <summary>
        /// competition
        /// </summary>
        private readonly Competition _competition;

        /// <summary>
        /// init from competition
        /// </summary>
        /// <param name="competition">competition ref</param>
        public RemoveCouple(Competition competition)
        {
            InitializeComponent();
            _competition = competition;

            ListDance.ItemsSource = competition.Dances;
            ListDance.DisplayMemberPath = "Name";
            ListDance.SelectedValuePath = "SortOrder";
        }

        private void btnCancel_Click(object sender, RoutedEventArgs e)
        {
            Close();
        }

        private void btnOk_Click(object sender, RoutedEventArgs e)
        {
            if (ListDance.SelectedIndex == -1)
            {
                // The red border is not reset by later clicks in this code.
                ListDance.BorderBrush = new SolidColorBrush(Colors.Red);
                return;
            }

            int nNumber;
            if (!int.TryParse(txtNumber.Text, out nNumber))
            {
                txtNumber.BorderBrush = new SolidColorBrush(Colors.Red);
                return;
            }

            // SingleOrDefault throws if two couples share the number.
            var couple = _competition.Couples.SingleOrDefault(n => n.Number == nNumber);
            if (couple == null)
            {
                MessageBox.Show(
                    "Couple not found in list but remove command will send (again?) to the devices", "Missing",
                    MessageBoxButton.OK, MessageBoxImage.Asterisk);
            }

            // The typed text is sent rather than nNumber, and the dance is sent as a 1-based
            // position, so the second entry goes out as 2.
            CommunicationHandler.RemoveCouple(_competition, txtNumber.Text, ListDance.SelectedIndex + 1);
            // Index 0 is the only choice that also drops the couple from the competition's own
            // list.
            if (couple != null && ListDance.SelectedIndex == 0)
            {
                _competition.Couples.Remove(couple);
            }

            Close();
        }
    }
}
