/*
 * Dialog that either adds a couple to a competition or moves one, chosen by the constructor flag,
 * and forwards the change to the devices through CommunicationHandler. The constructor fills the
 * dance list from the competition and builds the heat choices from the first heat string. OK
 * checks dance, heat and number in that order and marks the first missing one with a red border
 * while staying open. If all are set, it sends the request with 1-based dance and heat positions
 * and closes.
 */
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Media;
using mobileControl.Helper;
using mobileControl.XDServer;

namespace mobileControl
{
    ///     <summary>
    ///         Interaktionslogik für AddMoveCouple.xaml
    ///     </summary>
    public partial class AddMoveCouple
    {
        private readonly Model.Competition _competition;
        private readonly bool _modeAdd;

        public AddMoveCouple(Model.Competition competition, bool addCouple)
        {
            InitializeComponent();
            _competition = competition;

            ListDance.ItemsSource = competition.Dances;
            ListDance.DisplayMemberPath = "Name";
            ListDance.SelectedValuePath = "SortOrder";


            if (addCouple)
            {
                _modeAdd = true;
                Title = "Add a Couple";
            }
            else
            {
                _modeAdd = false;
                Title = "Move a Couple";
            }

            int heatCount = 0;
            if (competition.HeatStrings.Count > 0)
            {
                // The heat count is the number of parts TPSSplitter yields minus one; four parts
                // give "1. Heat" to "3. Heat". With no heat strings, or only one part, the heat
                // list stays empty and OK can never pass its heat check.
                heatCount = TpsHelper.TPSSplitter(competition.HeatStrings[0]).Count() - 1;
            }
            if (heatCount > 0)
            {
                List<string> lh = new List<string>();
                for (var i = 1; i <= heatCount; i++)
                {
                    lh.Add(string.Format("{0}. Heat", i));
                }
                ListHeat.ItemsSource = lh;
            }
        }

        private void btnCancel_Click(object sender, RoutedEventArgs e)
        {
            Close();
        }

        private void btnOk_Click(object sender, RoutedEventArgs e)
        {
            if (ListDance.SelectedIndex == -1)
            {
                ListDance.BorderBrush = new SolidColorBrush(Colors.Red);
                return;
            }
            if (ListHeat.SelectedIndex == -1)
            {
                ListHeat.BorderBrush = new SolidColorBrush(Colors.Red);
                return;
            }
            if (_modeAdd)
            {
                int number;
                if (!int.TryParse(txtNumber.Text, out number))
                {
                    txtNumber.BorderBrush = new SolidColorBrush(Colors.Red);
                    return;
                }
                // SingleOrDefault throws if more than one couple already has this number.
                var check = _competition.Couples.SingleOrDefault(c => c.Number == number);
                if (check == null)
                {
                    // Only a new number is added to the local model. An existing one is left
                    // unchanged, but the add is still sent below.
                    _competition.Couples.Add(new Model.Couple(_competition.Type == 1 ? null : _competition.Dances)
                                             {Number = number});
                }
                else
                {
                    MessageBox.Show(
                        "Couple allredy exists, but will resend couple to the devices", "Allready existing couple",
                        MessageBoxButton.OK, MessageBoxImage.Asterisk);
                }
                // Sends the typed text rather than the parsed number, and passes the dance as its
                // list position plus one rather than its SortOrder value.
                CommunicationHandler.AddCouple(_competition, txtNumber.Text, ListDance.SelectedIndex + 1,
                                               ListHeat.SelectedIndex + 1);
            }
            else
            {
                // Move mode only checks that the number parses; the local couple list is not
                // changed here.
                int number;
                if (!int.TryParse(txtNumber.Text, out number))
                {
                    txtNumber.BorderBrush = new SolidColorBrush(Colors.Red);
                    return;
                }

                CommunicationHandler.MoveCouple(_competition, txtNumber.Text, ListDance.SelectedIndex + 1,
                                                ListHeat.SelectedIndex + 1);
            }
            Close();
        }
    }
}
